using System;
using jalriNor.Datas.Sqlites.Orm.Attributes;
using jalriNor.Datas.Sqlites.Orm;

namespace jalriNor.Excel
{
	/// <summary>
	/// Gold reward row: once the counter named by type reaches unlockCount, RewardCount gold is
	/// paid and unlock set.
	/// </summary>
	[Serializable]
	public class GoldConfig : jalriNor.Datas.Sqlites.Orm.IDataItem<string> 
	{
		[Column( IsPrimaryKey = true )]
		public string id;
		[Column( Upgrade = true )]
		public string type;
		[Column( Upgrade = true )]
		public int unlockCount;
		[Column( Upgrade = true )]
		public int RewardCount;
		/// <summary>
		/// unlock has no Upgrade flag; it is set when the gold is paid.
		/// </summary>
		public bool unlock;
		/// <summary>
		/// Equality is by id only; the cast throws for other types.
		/// </summary>
		public override bool Equals(object obj) 
		{
			return id.Equals(((GoldConfig)obj).id);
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
