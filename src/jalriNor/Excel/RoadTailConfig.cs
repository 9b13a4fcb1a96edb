using System;
using jalriNor.Datas.Sqlites.Orm.Attributes;
using jalriNor.Datas.Sqlites.Orm;

namespace jalriNor.Excel
{
	/// <summary>
	/// Road skin as sold: a road paired with a trail; unlockCount feeds the reward thresholds for
	/// its type.
	/// </summary>
	[Serializable]
	public class RoadTailConfig : jalriNor.Datas.Sqlites.Orm.IDataItem<string> 
	{
		[Column( IsPrimaryKey = true )]
		public string id;
		[Column( Upgrade = true )]
		public int sort;
		[Column( Upgrade = true )]
		public string roadID;
		[Column( Upgrade = true )]
		public string tailID;
		[Column( Upgrade = true )]
		public string iconName;
		[Column( Upgrade = true )]
		public string type;
		[Column( Upgrade = true )]
		public string unlockContext;
		[Column( Upgrade = true )]
		public int unlockCount;
		/// <summary>
		/// unlock and isCheck carry no Upgrade flag; isCheck marks an unlocked skin as already
		/// seen.
		/// </summary>
		public bool unlock;
		public bool isCheck;
		/// <summary>
		/// Equality is by id only; the cast throws for other types.
		/// </summary>
		public override bool Equals(object obj) 
		{
			return id.Equals(((RoadTailConfig)obj).id);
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
