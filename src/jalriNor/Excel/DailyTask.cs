/*
 * Describes one daily task row. GameModel reads and writes its claim and availability flags, and
 * uses Day, Sort and Task to pick tasks.
 */
using System;
using jalriNor.Datas.Sqlites.Orm.Attributes;
using jalriNor.Datas.Sqlites.Orm;

namespace jalriNor.Excel
{
	[Serializable]
	public class DailyTask : jalriNor.Datas.Sqlites.Orm.IDataItem<string> 
	{
		[Column( IsPrimaryKey = true )]
		public string id;
		[Column( Upgrade = true )]
		public int Sort;
		/// <summary>
		/// Tasks sharing a Day form a group; an "Above" task in the group becomes claimable only
		/// after the others are claimed.
		/// </summary>
		[Column( Upgrade = true )]
		public int Day;
		[Column( Upgrade = true )]
		public string TaskName;
		[Column( Upgrade = true )]
		public string Task;
		/// <summary>
		/// NowValue, IsAvailable and IsClaim carry no Column attribute; UpdateDailyTask rewrites
		/// IsAvailable on every row.
		/// </summary>
		public int NowValue;
		[Column( Upgrade = true )]
		public int Target;
		public bool IsAvailable;
		public bool IsClaim;
		[Column( Upgrade = true )]
		public int RewardType;
		[Column( Upgrade = true )]
		public string Value;
		public override bool Equals(object obj) 
		{
			return id.Equals(((DailyTask)obj).id);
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
