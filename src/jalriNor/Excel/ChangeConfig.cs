/*
 * Describes one change configuration row keyed by id, which GameModel.GetChange looks up.
 */
using System;
using jalriNor.Datas.Sqlites.Orm.Attributes;
using jalriNor.Datas.Sqlites.Orm;

namespace jalriNor.Excel
{
	[Serializable]
	public class ChangeConfig : jalriNor.Datas.Sqlites.Orm.IDataItem<string> 
	{
		[Column( IsPrimaryKey = true )]
		public string id;
		[Column( Upgrade = true )]
		public string name;
		[Column( Upgrade = true )]
		public int preAllocSize;
		/// <summary>
		/// Each of red, yellow and green has Short, Double and Long variants, each stored as a name
		/// and path pair, giving 18 such fields.
		/// </summary>
		[Column( Upgrade = true )]
		public string redNameShort;
		[Column( Upgrade = true )]
		public string redPathShort;
		[Column( Upgrade = true )]
		public string redNameDouble;
		[Column( Upgrade = true )]
		public string redPathDouble;
		[Column( Upgrade = true )]
		public string redNameLong;
		[Column( Upgrade = true )]
		public string redPathLong;
		[Column( Upgrade = true )]
		public string yellowNameShort;
		[Column( Upgrade = true )]
		public string yellowPathShort;
		[Column( Upgrade = true )]
		public string yellowNameDouble;
		[Column( Upgrade = true )]
		public string yellowPathDouble;
		[Column( Upgrade = true )]
		public string yellowNameLong;
		[Column( Upgrade = true )]
		public string yellowPathLong;
		[Column( Upgrade = true )]
		public string greenNameShort;
		[Column( Upgrade = true )]
		public string greenPathShort;
		[Column( Upgrade = true )]
		public string greenNameDouble;
		[Column( Upgrade = true )]
		public string greenPathDouble;
		[Column( Upgrade = true )]
		public string greenNameLong;
		[Column( Upgrade = true )]
		public string greenPathLong;
		/// <summary>
		/// Equality compares only id, ignoring all the name and path fields.
		/// </summary>
		public override bool Equals(object obj) 
		{
			return id.Equals(((ChangeConfig)obj).id);
		}
		/// <summary>
		/// Set the Data Id.
		/// </summary>
		[Column( Ignore = true )]
		virtual public string DataId {
			// Reading or writing DataId reads or writes id directly.
			get {
				return id;
			}
			set {
				id = value;
			}
		}
	}
}
