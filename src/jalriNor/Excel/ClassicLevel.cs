/*
 * Describes one classic level row, keyed by id but also located by levelIndex. It carries the
 * complete flag counted by GameModel and a target text checked in unit-test mode.
 */
using System;
using jalriNor.Datas.Sqlites.Orm.Attributes;
using jalriNor.Datas.Sqlites.Orm;

namespace jalriNor.Excel
{
	[Serializable]
	public class ClassicLevel : jalriNor.Datas.Sqlites.Orm.IDataItem<string> 
	{
		[Column( IsPrimaryKey = true )]
		public string id;
		/// <summary>
		/// GameModel.GetClassicLevel searches this value, not id or list position.
		/// </summary>
		[Column( Upgrade = true )]
		public int levelIndex;
		[Column( Upgrade = true )]
		public int giftIcon;
		[Column( Upgrade = true )]
		public string name;
		[Column( Upgrade = true )]
		public string levelInfo;
		/// <summary>
		/// firstStart and complete carry no Column attribute; GetCurClassicCount counts rows with
		/// complete set.
		/// </summary>
		public bool firstStart;
		public bool complete;
		/// <summary>
		/// Must contain one or two tagged spans, or the unit-test check in GameModel.Awake throws.
		/// </summary>
		[Column( Upgrade = true )]
		public string target;
		[Column( Upgrade = true )]
		public string tip;
		[Column( Upgrade = true )]
		public int gameMode;
		[Column( Upgrade = true )]
		public int maxScore;
		[Column( Upgrade = true )]
		public float maxTime;
		public override bool Equals(object obj) 
		{
			return id.Equals(((ClassicLevel)obj).id);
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
