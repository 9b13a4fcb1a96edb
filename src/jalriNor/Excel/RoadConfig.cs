using System;
using jalriNor.Datas.Sqlites.Orm.Attributes;
using jalriNor.Datas.Sqlites.Orm;

namespace jalriNor.Excel
{
	/// <summary>
	/// Road skin row: the preview road prefab and the in-game road material.
	/// </summary>
	[Serializable]
	public class RoadConfig : jalriNor.Datas.Sqlites.Orm.IDataItem<string> 
	{
		[Column( IsPrimaryKey = true )]
		public string id;
		[Column( Upgrade = true )]
		public string iconName;
		[Column( Upgrade = true )]
		public string uiPath;
		[Column( Upgrade = true )]
		public string mPath;
		/// <summary>
		/// Equality is by id only; the cast throws for other types.
		/// </summary>
		public override bool Equals(object obj) 
		{
			return id.Equals(((RoadConfig)obj).id);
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
