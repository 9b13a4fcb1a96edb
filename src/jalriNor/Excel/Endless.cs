/*
 * Describes one endless-mode row keyed by id, holding a levelInfo string, with equality on id
 * alone.
 */
using System;
using jalriNor.Datas.Sqlites.Orm.Attributes;
using jalriNor.Datas.Sqlites.Orm;

namespace jalriNor.Excel
{
	[Serializable]
	public class Endless : jalriNor.Datas.Sqlites.Orm.IDataItem<string> 
	{
		[Column( IsPrimaryKey = true )]
		public string id;
		[Column( Upgrade = true )]
		public string levelInfo;
		public override bool Equals(object obj) 
		{
			return id.Equals(((Endless)obj).id);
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
