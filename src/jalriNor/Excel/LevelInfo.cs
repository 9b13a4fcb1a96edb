using System;
using jalriNor.Datas.Sqlites.Orm.Attributes;
using jalriNor.Datas.Sqlites.Orm;

namespace jalriNor.Excel
{
	/// <summary>
	/// Level row known by its id alone.
	/// </summary>
	[Serializable]
	public class LevelInfo : jalriNor.Datas.Sqlites.Orm.IDataItem<string> 
	{
		[Column( IsPrimaryKey = true )]
		public string id;
		/// <summary>
		/// Equality is by id only; the cast throws for other types.
		/// </summary>
		public override bool Equals(object obj) 
		{
			return id.Equals(((LevelInfo)obj).id);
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
