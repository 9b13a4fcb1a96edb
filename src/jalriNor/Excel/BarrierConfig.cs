/*
 * Describes one barrier configuration row, keyed by id and holding a name and path pair for each
 * of red, yellow and green; GameModel.GetBarrier finds rows by id.
 */
using System;
using jalriNor.Datas.Sqlites.Orm.Attributes;
using jalriNor.Datas.Sqlites.Orm;

namespace jalriNor.Excel
{
	[Serializable]
	public class BarrierConfig : jalriNor.Datas.Sqlites.Orm.IDataItem<string> 
	{
		[Column( IsPrimaryKey = true )]
		public string id;
		[Column( Upgrade = true )]
		public string name;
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
		/// Equality compares only id, so rows that share a key count as equal even when other
		/// fields differ.
		/// </summary>
		public override bool Equals(object obj) 
		{
			return id.Equals(((BarrierConfig)obj).id);
		}
		/// <summary>
		/// Set the Data Id.
		/// </summary>
		[Column( Ignore = true )]
		virtual public string DataId {
			get {
				return id;
			}
			// DataId is the id field under another name, so setting it changes the primary key.
			set {
				id = value;
			}
		}
	}
}
