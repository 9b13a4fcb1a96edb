/*
 * Describes one car row: display and asset fields, a type and unlockCount that feed GameModel's
 * reward thresholds, and unlock and isCheck flags that GameModel updates and persists.
 */
using System;
using jalriNor.Datas.Sqlites.Orm.Attributes;
using jalriNor.Datas.Sqlites.Orm;

namespace jalriNor.Excel
{
	[Serializable]
	public class CarConfig : jalriNor.Datas.Sqlites.Orm.IDataItem<string> 
	{
		[Column( IsPrimaryKey = true )]
		public string id;
		[Column( Upgrade = true )]
		public int sort;
		[Column( Upgrade = true )]
		public string name;
		[Column( Upgrade = true )]
		public string pathRed;
		[Column( Upgrade = true )]
		public string pathYellow;
		[Column( Upgrade = true )]
		public string pathGreen;
		[Column( Upgrade = true )]
		public string iconName;
		[Column( Upgrade = true )]
		public string type;
		[Column( Upgrade = true )]
		public string unlockContext;
		/// <summary>
		/// unlock and isCheck carry no Column attribute. UnlockCar sets unlock and CheckCar later
		/// sets isCheck, so unlock true with isCheck false marks a car not yet acknowledged.
		/// </summary>
		public bool unlock;
		public bool isCheck;
		[Column( Upgrade = true )]
		public int unlockCount;
		/// <summary>
		/// Equality compares only id.
		/// </summary>
		public override bool Equals(object obj) 
		{
			return id.Equals(((CarConfig)obj).id);
		}
		/// <summary>
		/// Set the Data Id.
		/// </summary>
		[Column( Ignore = true )]
		virtual public string DataId {
			get {
				return id;
			}
			set {
				id = value;
			}
		}
	}
}
