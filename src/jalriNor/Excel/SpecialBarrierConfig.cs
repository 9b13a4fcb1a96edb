using System;
using jalriNor.Datas.Sqlites.Orm.Attributes;
using jalriNor.Datas.Sqlites.Orm;

namespace jalriNor.Excel
{
	/// <summary>
	/// Special obstacle prefabs with a red, yellow and green variant, each given by name and path;
	/// preAllocSize is the pool size read with it.
	/// </summary>
	[Serializable]
	public class SpecialBarrierConfig : jalriNor.Datas.Sqlites.Orm.IDataItem<string> 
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
			return id.Equals(((SpecialBarrierConfig)obj).id);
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
