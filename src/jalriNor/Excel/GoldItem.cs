using System;
using jalriNor.Datas.Sqlites.Orm.Attributes;
using jalriNor.Datas.Sqlites.Orm;

namespace jalriNor.Excel
{
	/// <summary>
	/// Shop product row, one per shop slot in table order; type is "gold", "life_count" or
	/// "adfree".
	/// </summary>
	[Serializable]
	public class GoldItem : jalriNor.Datas.Sqlites.Orm.IDataItem<string> 
	{
		[Column( IsPrimaryKey = true )]
		public string id;
		[Column( Upgrade = true )]
		public string type;
		[Column( Upgrade = true )]
		public int count;
		[Column( Upgrade = true )]
		public string price_dollars;
		/// <summary>
		/// Equality is by id only; the cast throws for other types.
		/// </summary>
		public override bool Equals(object obj) 
		{
			return id.Equals(((GoldItem)obj).id);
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
