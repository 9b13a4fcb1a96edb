using System;
using jalriNor.Datas.Sqlites.Orm.Attributes;
using jalriNor.Datas.Sqlites.Orm;

namespace jalriNor.Excel
{
	/// <summary>
	/// Speed mode level row; complete is what GetCurSpeedCount counts.
	/// </summary>
	[Serializable]
	public class SpeedLevel : jalriNor.Datas.Sqlites.Orm.IDataItem<string> 
	{
		[Column( IsPrimaryKey = true )]
		public string id;
		[Column( Upgrade = true )]
		public int levelIndex;
		[Column( Upgrade = true )]
		public int gameMode;
		[Column( Upgrade = true )]
		public string tip;
		/// <summary>
		/// complete has no Upgrade flag.
		/// </summary>
		public bool complete;
		/// <summary>
		/// Equality is by id only; the cast throws for other types.
		/// </summary>
		public override bool Equals(object obj) 
		{
			return id.Equals(((SpeedLevel)obj).id);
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
