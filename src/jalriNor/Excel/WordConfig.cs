using System;
using jalriNor.Datas.Sqlites.Orm.Attributes;
using jalriNor.Datas.Sqlites.Orm;

namespace jalriNor.Excel
{
	/// <summary>
	/// Word pickup prefabs in red, yellow and green, each given by name and path.
	/// </summary>
	[Serializable]
	public class WordConfig : jalriNor.Datas.Sqlites.Orm.IDataItem<string> 
	{
		[Column( IsPrimaryKey = true )]
		public string id;
		[Column( Upgrade = true )]
		public int preAllocSize;
		[Column( Upgrade = true )]
		public string redName;
		[Column( Upgrade = true )]
		public string redPath;
		[Column( Upgrade = true )]
		public string yellowName;
		[Column( Upgrade = true )]
		public string yellowPath;
		[Column( Upgrade = true )]
		public string greenName;
		[Column( Upgrade = true )]
		public string greenPath;
		/// <summary>
		/// Equality is by id only; the cast throws for other types.
		/// </summary>
		public override bool Equals(object obj) 
		{
			return id.Equals(((WordConfig)obj).id);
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
