using System;
using jalriNor.Datas.Sqlites.Orm.Attributes;
using jalriNor.Datas.Sqlites.Orm;

namespace jalriNor.Excel
{
	/// <summary>
	/// Trail row: path is the in-game trail prefab, uiPath the preview one.
	/// </summary>
	[Serializable]
	public class TailConfig : jalriNor.Datas.Sqlites.Orm.IDataItem<string> 
	{
		[Column( IsPrimaryKey = true )]
		public string id;
		[Column( Upgrade = true )]
		public int sort;
		[Column( Upgrade = true )]
		public string iconName;
		[Column( Upgrade = true )]
		public string path;
		[Column( Upgrade = true )]
		public string uiPath;
		/// <summary>
		/// unlock and isCheck carry no Upgrade flag, unlike the config columns.
		/// </summary>
		public bool unlock;
		public bool isCheck;
		/// <summary>
		/// Equality is by id only; the cast throws for other types.
		/// </summary>
		public override bool Equals(object obj) 
		{
			return id.Equals(((TailConfig)obj).id);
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
