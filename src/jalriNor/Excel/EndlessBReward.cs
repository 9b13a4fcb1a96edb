/*
 * Describes one endless reward row. Unlike the other rows, its key field is the uppercase ID, and
 * both DataId and Equals go through that field.
 */
using System;
using jalriNor.Datas.Sqlites.Orm.Attributes;
using jalriNor.Datas.Sqlites.Orm;

namespace jalriNor.Excel
{
	[Serializable]
	public class EndlessBReward : jalriNor.Datas.Sqlites.Orm.IDataItem<string> 
	{
		[Column( IsPrimaryKey = true )]
		public string ID;
		[Column( Upgrade = true )]
		public int level;
		[Column( Upgrade = true )]
		public int reward_type;
		[Column( Upgrade = true )]
		public string reward_id;
		[Column( Upgrade = true )]
		public string type;
		[Column( Upgrade = true )]
		public int RewardCount;
		/// <summary>
		/// unlock carries no Column attribute, unlike the surrounding fields.
		/// </summary>
		public bool unlock;
		[Column( Upgrade = true )]
		public string UnlockContext;
		/// <summary>
		/// Equality compares only ID.
		/// </summary>
		public override bool Equals(object obj) 
		{
			return ID.Equals(((EndlessBReward)obj).ID);
		}
		/// <summary>
		/// Set the Data Id.
		/// </summary>
		[Column( Ignore = true )]
		virtual public string DataId {
			get {
				return ID;
			}
			set {
				ID = value;
			}
		}
	}
}
