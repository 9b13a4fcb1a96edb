/*
 * Gives the game read and write access to its SQLite configuration and progress tables through a
 * nested Model, which Awake creates and every other member uses. Most members are linear scans
 * over SelectAll results. Lookups by id, levelIndex or Sort return the first match or null, and
 * each counter pairs a total row count with a count of rows flagged complete or unlocked. Unlock
 * methods set a flag and persist it with Update, while the Check and HasUncheck pairs track which
 * unlocked items have been acknowledged. Reward progress combines sorted unlock thresholds from
 * three config tables with a per-type counter read from PlayerPrefs.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;
using jalriNor.Datas.Sqlites.Orm;
using Song;
using player;
using Song.Unity;
using System.Collections.Generic;
using System.Linq;


public class GameModel : SingletonScript<GameModel> {
	public Model model;
	/// <summary>
	/// Static, so every Model instance shares one generator; it is created on the first
	/// NewGenerator call.
	/// </summary>
	static jalriNor.Datas.Sqlites.Orm.Generator sGenerator;
	/// <summary>
	/// Keyed by reward type; GetRewardUnlockCondition returns an entry from here, when one exists,
	/// instead of rebuilding it.
	/// </summary>
	Dictionary<string, List<int>> rewardCondition = new Dictionary<string, List<int>>();

	/// <summary>
	/// base.Awake runs before the model is created. In unit-test mode the classic level targets are
	/// validated at once, and a malformed one throws during Awake.
	/// </summary>
	public override void Awake () {
		base.Awake();
		model = new Model();
		if (Release.unitTest) {
			TestRegClassicLevelDesc();
		}
	}

	/// <summary>
	/// True as soon as any daily task row is unclaimed; false when the table is empty or every row
	/// is claimed.
	/// </summary>
	public bool HasDailyTaskUnClaim() {
		var all = model.SelectAll<jalriNor.Excel.DailyTask>();
		for (int i = 0 ; i < all.Count; i++) {
			var v = all[i];
			if (!v.IsClaim) {
				return  true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns the first unclaimed task in table order that can be claimed now and whose id is not
	/// in exclude, or null; a null exclude skips nothing. A task whose Task is "Above" qualifies
	/// only once every other task on the same Day is claimed, and any other task defers to
	/// Release.IsTaskClaimable. Example: Day 2 has rows a, b and an "Above" row c; with a claimed
	/// and b not, c is passed over until b is claimed.
	/// </summary>
	public jalriNor.Excel.DailyTask GetDailyTaskClaimableDay(HashSet<string> exclude = null) {
		var all = model.SelectAll<jalriNor.Excel.DailyTask>();
		for (int i = 0 ; i < all.Count; i++) {
			var v = all[i];
			if (v.IsClaim) {
				continue;
			}
			if (v.Task.Equals("Above")) {
				bool dirty = false;
				for (int j = 0; j < all.Count; j++) {
					var vv = all[j];
					if (vv.Day == v.Day && !vv.id.Equals(v.id)) {
						if (!vv.IsClaim) {
							dirty = true;
							break;
						}
					}
				}
				if (!dirty) {
					if (exclude == null || !exclude.Contains(v.id)) {
						return v;
					}
				}
			} else {
				if (Release.IsTaskClaimable(v)) {
					if (exclude == null || !exclude.Contains(v.id)) {
						return v;
					}
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Returns the Day of the first unclaimed row in table order, or 0 when no row is unclaimed.
	/// </summary>
	public int GetDailyTaskFirstUnClaim() {
		var all = model.SelectAll<jalriNor.Excel.DailyTask>();
		for (int i = 0 ; i < all.Count; i++) {
			var v = all[i];
			if (!v.IsClaim) {
				return v.Day;
			}
		}
		return 0;
	}

	/// <summary>
	/// Matches on the Sort column, not on list position; the first match wins and null means none.
	/// </summary>
	public jalriNor.Excel.DailyTask GetDailyTask(int sort) {
		var all = model.SelectAll<jalriNor.Excel.DailyTask>();
		for (int i = 0 ; i < all.Count; i++) {
			var v = all[i];
			if (v.Sort == sort) {
				return v;
			}
		}
		return null;
	}

	/// <summary>
	/// Regex.Split keeps captured groups, so a target with one tagged span splits into text, span,
	/// text (3 parts) and one with two spans splits into 5. Any other count throws with the level
	/// id.
	/// </summary>
	void TestRegClassicLevelDesc() {
		Regex reg = new Regex(@"\[FFFF00\](.+?)\[-\]");
		var all = model.SelectAll<jalriNor.Excel.ClassicLevel>();
		for (int i = 0; i < all.Count; i++) {
			var v = all[i];
			var groups = reg.Split(v.target);
			if (groups.Length != 3 && groups.Length != 5)
				throw new Exception(string.Format("ClassicLevel {0} 描述格式错误", v.id));
		}
	}

	/// <summary>
	/// Null when the car id stored in GameContext matches no car row.
	/// </summary>
	public jalriNor.Excel.CarConfig GetEquipCarConfig() {
		return GetCar(jalriNor.Cs.Singleton<GameContext>.Instance.car_config);
	}

	/// <summary>下次解锁奖励类型需要的数量</summary>
	public int NextUnlockCount(string type) {
		// Thresholds arrive distinct and ascending, and the counter is the PlayerPrefs int stored
		// under the type string itself, 0 if never set. Example: thresholds [3, 10, 20] with a
		// count of 10 give 20; a count of 25 gives 21, one past the last threshold.
		var list = GetRewardUnlockCondition(type);
		var unlockCount = PlayerPrefs.GetInt(type);
		for (int i = 0; i < list.Count; i++) {
			if (list[i] > unlockCount) {
				return list[i];
			}
		}

		return player.Util.ArrayHelper.Last<int>(list) + 1;
	}

	/// <summary>
	/// 奖励类型达成进度
	/// </summary>
	public float GetRewardProgress(string type) {
		var list = GetRewardUnlockCondition(type);
		var unlockCount = PlayerPrefs.GetInt(type);
		int i = 0;
		// i ends as the number of thresholds already reached, so list[i] is the next one still
		// ahead.
		for (; i < list.Count && unlockCount >= list[i]; i++) { }
		// An empty list also returns 1 here, because the count test is true and stops evaluation
		// before Last is called.
		if (i >= list.Count || unlockCount >= player.Util.ArrayHelper.Last<int>(list)) {
			return 1F;
		}
		// Progress is measured within the current step, from the previous threshold (0 for the
		// first) to the next. Example: thresholds [3, 10, 20] with a count of 12 give i = 2, step
		// 12 - 10 = 2, max 20 - 10 = 10, result 0.2.
		float step = unlockCount - (i != 0 ? list[i - 1] : 0);
		float max = list[i] - (i != 0 ? list[i - 1] : 0);
		return step / max;
	}

	/// <summary>
	/// Gathers unlockCount from every GoldConfig, CarConfig and RoadTailConfig row whose type
	/// equals unlockType, then drops duplicates and sorts ascending, an order that NextUnlockCount
	/// and GetRewardProgress rely on. A type with no matching rows yields an empty list.
	/// </summary>
	public List<int> GetRewardUnlockCondition(string unlockType) {
		List<int> conditions = null;
		// A list found in rewardCondition is returned as is, so callers share that instance and
		// must not modify it.
		rewardCondition.TryGetValue(unlockType, out conditions);
		if (conditions != null) {
			return conditions;
		}
		conditions = new List<int>();

		var goldListConfig = model.SelectAll<jalriNor.Excel.GoldConfig>();
		for (int i = 0; i < goldListConfig.Count; i++) {
			if (goldListConfig[i].type.Equals(unlockType)) {
				conditions.Add(goldListConfig[i].unlockCount);	
			}
		}

		var carListConfig = model.SelectAll<jalriNor.Excel.CarConfig>();
		for (int i = 0; i < carListConfig.Count; i++) {
			if (carListConfig[i].type.Equals(unlockType)) {
				conditions.Add(carListConfig[i].unlockCount);
			}
		}

		var roadTailConfigList = model.SelectAll<jalriNor.Excel.RoadTailConfig>();
		for (int i = 0; i < roadTailConfigList.Count; i++) {
			if (roadTailConfigList[i].type.Equals(unlockType)) {
				conditions.Add(roadTailConfigList[i].unlockCount);
			}
		}

		// Removing duplicates keeps every step width in GetRewardProgress above zero.
		conditions = conditions.Distinct().ToList();
		conditions.Sort();

		return conditions;
	}


	/// <summary>
	/// Returns tail_color of the row whose id equals road_id, or true when no row matches.
	/// </summary>
	public bool GetTailColorIsLight(string road_id) {
		var config = model.SelectAll<jalriNor.Excel.RoadTailColor>();
		for (int i = 0; i < config.Count; i++) {
			if (config[i].id == road_id)
				return config[i].tail_color;
		}
		return true;
	}

	/// <summary>
	/// Linear scan by id that returns the first match or null; GetSpecialBarrier, GetChange,
	/// GetSpeedUp, GetLevel, GetTail, GetCar, GetRoad and GetRoadTail follow the same pattern.
	/// </summary>
	public jalriNor.Excel.BarrierConfig GetBarrier(string id) {
		var configs = this.model.SelectAll<jalriNor.Excel.BarrierConfig>();
		for (int i = 0; i < configs.Count; i++) {
			var v = configs[i];
			if (v.id.Equals(id)) {
				return v;
			}
		}
		return null;
	}

	public jalriNor.Excel.SpecialBarrierConfig GetSpecialBarrier(string id) {
		var configs = this.model.SelectAll<jalriNor.Excel.SpecialBarrierConfig>();
		for (int i = 0; i < configs.Count; i++) {
			var v = configs[i];
			if (v.id.Equals(id)) {
				return v;
			}
		}
		return null;
	}

	public jalriNor.Excel.ChangeConfig GetChange(string id) {
		var configs = this.model.SelectAll<jalriNor.Excel.ChangeConfig>();
		for (int i = 0; i < configs.Count; i++) {
			var v = configs[i];
			if (v.id.Equals(id)) {
				return v;
			}
		}
		return null;
	}

	public jalriNor.Excel.SpeedUpConfig GetSpeedUp(string id) {
		var configs = this.model.SelectAll<jalriNor.Excel.SpeedUpConfig>();
		for (int i = 0; i < configs.Count; i++) {
			var v = configs[i];
			if (v.id.Equals(id)) {
				return v;
			}
		}
		return null;
	}

	public List<jalriNor.Excel.ClassicLevel> GetClassicLevels() {
		return this.model.SelectAll<jalriNor.Excel.ClassicLevel>();
	}

	/// <summary>
	/// Max counts all rows and Cur counts only rows with complete set; the speed and word pairs
	/// below split the same way.
	/// </summary>
	public int GetMaxClassicCount() {
		return this.model.SelectAll<jalriNor.Excel.ClassicLevel>().Count;
	}

	public int GetCurClassicCount() {
		var configs = this.model.SelectAll<jalriNor.Excel.ClassicLevel>();
		int count = 0;
		for (int i = 0; i < configs.Count; i++) {
			if (configs[i].complete) {
				count++;
			}
		}
		return count;
	}

	public int GetMaxSpeedCount() {
		return this.model.SelectAll<jalriNor.Excel.SpeedLevel>().Count;
	}

	public int GetCurSpeedCount() {
		var configs = this.model.SelectAll<jalriNor.Excel.SpeedLevel>();
		int count = 0;
		for (int i = 0; i < configs.Count; i++) {
			if (configs[i].complete) {
				count++;
			}
		}
		return count;
	}

	public int GetMaxWordCount() {
		return this.model.SelectAll<jalriNor.Excel.WordLevel>().Count;
	}

	public int GetCurWordCount() {
		var configs = this.model.SelectAll<jalriNor.Excel.WordLevel>();
		int count = 0;
		for (int i = 0; i < configs.Count; i++) {
			if (configs[i].complete) {
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// Overall level counts are simply the classic level counts.
	/// </summary>
	public int GetMaxLevelCount() {
		return GetMaxClassicCount();
	}

	public int GetCurLevelCount() {
		return GetCurClassicCount();
	}

	/// <summary>
	/// For cars and road tails, Cur counts rows with unlock set, and the skin counts below add the
	/// two tables together.
	/// </summary>
	public int GetMaxCarCount() {
		return this.model.SelectAll<jalriNor.Excel.CarConfig>().Count;
	}

	public int GetCurCarCount() {
		var configs = this.model.SelectAll<jalriNor.Excel.CarConfig>();
		int count = 0;
		for (int i = 0; i < configs.Count; i++) {
			if (configs[i].unlock) {
				count++;
			}
		}
		return count;
	}

	public int GetMaxRoadTailCount() {
		return this.model.SelectAll<jalriNor.Excel.RoadTailConfig>().Count;
	}

	public int GetCurRoadTailCount() {
		var configs = this.model.SelectAll<jalriNor.Excel.RoadTailConfig>();
		int count = 0;
		for (int i = 0; i < configs.Count; i++) {
			if (configs[i].unlock) {
				count++;
			}
		}
		return count;
	}

	public int GetMaxSkinCount() {
		return GetMaxCarCount() + GetMaxRoadTailCount();
	}

	public int GetCurSkinCount() {
		return GetCurCarCount() + GetCurRoadTailCount();
	}

	public jalriNor.Excel.LevelInfo GetLevel(string levelId) {
		var configs = model.SelectAll<jalriNor.Excel.LevelInfo>();
		for (int i = 0; i < configs.Count; i++) {
			var v = configs[i];
			if (v.id.Equals(levelId)) {
				return v;
			}
		}
		return null;
	}

	/// <summary>
	/// id is used as a position in the returned list, not as a key; a value outside 0 to Count - 1
	/// throws ArgumentOutOfRangeException.
	/// </summary>
	public jalriNor.Excel.GoldItem GetGoldItem(int id) {
		var configs = model.SelectAll<jalriNor.Excel.GoldItem>();
		return configs[id];
	}

	public jalriNor.Excel.TailConfig GetTail(string id) {
		var configs = this.model.SelectAll<jalriNor.Excel.TailConfig>();
		for (int i = 0; i < configs.Count; i++) {
			var v = configs[i];
			if (v.id.Equals(id)) {
				return v;
			}
		}
		return null;
	}

	public jalriNor.Excel.CarConfig GetCar(string id) {
		var configs = model.SelectAll<jalriNor.Excel.CarConfig>();
		for (int i = 0; i < configs.Count; i++) {
			var v = configs[i];
			if (v.id.Equals(id)) {
				return v;
			}
		}
		return null;
	}

	public jalriNor.Excel.RoadConfig GetRoad(string id) {
		var configs = model.SelectAll<jalriNor.Excel.RoadConfig>();
		for (int i = 0; i < configs.Count; i++) {
			var v = configs[i];
			if (v.id.Equals(id)) {
				return v;
			}
		}
		return null;
	}

	public jalriNor.Excel.RoadTailConfig GetRoadTail(string id) {
		var configs = this.model.SelectAll<jalriNor.Excel.RoadTailConfig>();
		for (int i = 0; i < configs.Count; i++) {
			var v = configs[i];
			if (v.id.Equals(id)) {
				return v;
			}
		}
		return null;
	}

	/// <summary>
	/// An unknown id is ignored. Only unlock changes, so the road tail keeps being reported by
	/// HasRoadTailUncheck until CheckRoadTail marks it.
	/// </summary>
	public void UnlockRoadTail(string id) {
		var roadTail = GetRoadTail(id);
		if (roadTail != null) {
			roadTail.unlock = true;
			this.model.Update(roadTail);
		}
	}

	/// <summary>
	/// An unknown id is ignored; the car stays reported by HasCarUncheck until CheckCar runs.
	/// </summary>
	public void UnlockCar(string id) {
		var carConfig = GetCar(id);
		if (carConfig != null) {
			carConfig.unlock = true;
			this.model.Update(carConfig);
		}
	}

	/// <summary>
	/// Matches levelIndex rather than id or list position; GetSpeedLevel and GetWordLevel do the
	/// same for their tables.
	/// </summary>
	public jalriNor.Excel.ClassicLevel GetClassicLevel(int levelIndex) {
		var configs = model.SelectAll<jalriNor.Excel.ClassicLevel>();
		for (int i = 0; i < configs.Count; i++) {
			var v = configs[i];
			if (v.levelIndex == levelIndex) {
				return v;
			}
		}
		return null;
	}

	/// <summary>
	/// Marks every unlocked, unacknowledged car as checked and writes each changed row, so
	/// afterwards HasCarUncheck is false until another car is unlocked.
	/// </summary>
	public void CheckCar() {
		var carConfig = this.model.SelectAll<jalriNor.Excel.CarConfig>();
		for (int i = 0; i < carConfig.Count; i++) {
			var v = carConfig[i];
			if (v.unlock && !v.isCheck) {
				v.isCheck = true;
				this.model.Update(v);
			}
		}
	}

	public bool HasCarUncheck() {
		var carConfig = this.model.SelectAll<jalriNor.Excel.CarConfig>();
		for (int i = 0; i < carConfig.Count; i++) {
			var v = carConfig[i];
			if (v.unlock && !v.isCheck) {
				return true;
			}
		}
		return false;
	}

	public bool HasRoadTailUncheck() {
		var roadTail = this.model.SelectAll<jalriNor.Excel.RoadTailConfig>();
		for (int i = 0; i < roadTail.Count; i++) {
			var v = roadTail[i];
			if (v.unlock && !v.isCheck) {
				return true;
			}
		}
		return false;
	}

	public bool CheckRoadTail() {
		var roadTail = this.model.SelectAll<jalriNor.Excel.RoadTailConfig>();
		for (int i = 0; i < roadTail.Count; i++) {
			var v = roadTail[i];
			if (v.unlock && !v.isCheck) {
				v.isCheck = true;
				this.model.Update(v);
			}
		}
		return false;
	}

	public bool HasTailUncheck() {
		var tailConfigs = this.model.SelectAll<jalriNor.Excel.TailConfig>();
		for (int i = 0; i < tailConfigs.Count; i++) {
			var v = tailConfigs[i];
			if (v.unlock && !v.isCheck) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Covers cars and road tails only; TailConfig rows checked by HasTailUncheck are not included.
	/// </summary>
	public bool HasSkinUncheck() {
		return HasCarUncheck() || HasRoadTailUncheck();
	}

	public jalriNor.Excel.SpeedLevel GetSpeedLevel(int levelIndex) {
		var configs = model.SelectAll<jalriNor.Excel.SpeedLevel>();
		for (int i = 0; i < configs.Count; i++) {
			var v = configs[i];
			if (v.levelIndex == levelIndex) {
				return v;
			}
		}
		return null;
	}


	public jalriNor.Excel.WordLevel GetWordLevel(int levelIndex) {
		var configs = model.SelectAll<jalriNor.Excel.WordLevel>();
		for (int i = 0; i < configs.Count; i++) {
			var v = configs[i];
			if (v.levelIndex == levelIndex) {
				return v;
			}
		}
		return null;
	}

	/// <summary>
	/// Sets IsAvailable only on rows whose Day equals daily_task_count minus one, clears it on all
	/// others, and writes every row back. Example: a count of 3 makes the Day 2 tasks available.
	/// </summary>
	public void UpdateDailyTask() {
		var dailyTasks = model.SelectAll<jalriNor.Excel.DailyTask>();
		var currentDay = jalriNor.Cs.Singleton<GameContext>.Instance.daily_task_count;
		for (int i = 0; i < dailyTasks.Count; i++) {
			var dailyTask = dailyTasks[i];
			dailyTask.IsAvailable = (dailyTask.Day == currentDay - 1);
			this.model.Update(dailyTask);
		}
	}

	/// <summary>
	/// Binds the ORM base to the SpeedCar.db database and to the shared generator.
	/// </summary>
	public class Model : SqliteOrmModel {

		public Model() : base() {
		}


		override protected string GetDbName() {
			return "SpeedCar.db";
		}

		/// <summary>
		/// Creates the static generator on first use and hands that same instance to every Model.
		/// </summary>
		override protected Generator NewGenerator() {
			if (sGenerator == null) {
				sGenerator = new jalriNor.Excel.SpeedCarGenerator();
			}
			return sGenerator;
		}
	}
}
