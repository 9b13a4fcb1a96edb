/*
 * Describes one daily bonus row keyed by id, holding an award type and a count, with equality on
 * id alone.
 */
using System;
using jalriNor.Datas.Sqlites.Orm.Attributes;
using jalriNor.Datas.Sqlites.Orm;

namespace jalriNor.Excel
{
	[Serializable]
	public class DailyBonus : jalriNor.Datas.Sqlites.Orm.IDataItem<string> 
	{
		[Column( IsPrimaryKey = true )]
		public string id;
		[Column( Upgrade = true )]
		public string awardType;
		[Column( Upgrade = true )]
		public int count;
		public override bool Equals(object obj) 
		{
			return id.Equals(((DailyBonus)obj).id);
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
