using System;
using jalriNor.Datas.Sqlites.Orm.Attributes;
using jalriNor.Datas.Sqlites.Orm;

namespace jalriNor.Excel
{
	/// <summary>
	/// Per road id, whether the trail on it takes the light colour.
	/// </summary>
	[Serializable]
	public class RoadTailColor : jalriNor.Datas.Sqlites.Orm.IDataItem<string> 
	{
		[Column( IsPrimaryKey = true )]
		public string id;
		[Column( Upgrade = true )]
		public bool tail_color;
		/// <summary>
		/// Equality is by id only; the cast throws for other types.
		/// </summary>
		public override bool Equals(object obj) 
		{
			return id.Equals(((RoadTailColor)obj).id);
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
