/*
 * Builds the game's default config rows in code. The constructor passes one set of rows per table
 * to AddTable, and small static factories fill in the repeated fields of each row, such as sort
 * numbers, icon names and prefab or material paths, from its id. Each factory parses the sort
 * number from the digits after a fixed-length prefix, so ids must keep that prefix. Rows refer to
 * each other by id: road skins name road and trail rows, daily-task prizes name the "car31" to
 * "car37" rows, and reward rows name car and road skin ids.
 */
using System.Collections.Generic;
using jalriNor.Datas.Sqlites.Orm;

namespace jalriNor.Excel
{
	/// <summary>
	/// The config rows of SpeedCar.db. Ids meet across tables: cars "carN" (the daily-task cars
	/// "car31" to "car37"), roads "roadN", trails "tailN", road skins "road_tailN" pairing them,
	/// and the equipped and config ids GameContext starts with. Unlock types are the counter names
	/// GameContext keeps, or "gold" for a price and "Task" for a task or bonus prize.
	/// </summary>
	public class SpeedCarGenerator : Generator
	{
		public SpeedCarGenerator()
		{
			// Only car1 starts unlocked, so it is also marked as seen (isCheck). Rows of type
			// "Task" have unlockCount 0 because a prize grants them, not a counter.
			AddTable(
				Car("car1", "gold", 0, "", true),
				Car("car2", "gold", 300, ""),
				Car("car3", "endless_best_score", 1000, "Pass endless level [FFFF00]5[-]"),
				Car("car4", "classic_complete_count", 2, "Complete [FFFF00]2[-] challenges"),
				Car("car5", "level_finish_count", 10, "Finish [FFFF00]10[-] games"),
				Car("car6", "login_finish_count", 3, "Play on [FFFF00]3[-] days"),
				Car("car7", "revive_count", 3, "Revive [FFFF00]3[-] times"),
				Car("car8", "Task", 0, "Daily bonus of day [FFFF00]6[-]"),
				Car("car31", "Task", 0, "Daily task of day [FFFF00]1[-]"),
				Car("car32", "Task", 0, "Daily task of day [FFFF00]2[-]"),
				Car("car33", "Task", 0, "Daily task of day [FFFF00]3[-]"),
				Car("car34", "Task", 0, "Daily task of day [FFFF00]4[-]"),
				Car("car35", "Task", 0, "Daily task of day [FFFF00]5[-]"),
				Car("car36", "Task", 0, "Daily task of day [FFFF00]6[-]"),
				Car("car37", "Task", 0, "Daily task of day [FFFF00]7[-]"));
			AddTable(Road("road1"), Road("road2"), Road("road3"));
			AddTable(Tail("tail1", true), Tail("tail2", false), Tail("tail3", false));
			// road_tail4 reuses road2 with tail3, so a road or trail id may appear in more than
			// one skin. Each roadID and tailID must match a row in the two tables above.
			AddTable(
				RoadTail("road_tail1", "road1", "tail1", "gold", 0, "", true),
				RoadTail("road_tail2", "road2", "tail2", "gold", 500, ""),
				RoadTail("road_tail3", "road3", "tail3", "endless_best_score", 2000, "Pass endless level [FFFF00]15[-]"),
				RoadTail("road_tail4", "road2", "tail3", "login_finish_count", 5, "Play on [FFFF00]5[-] days"));
			// Keyed by road id rather than skin id; one row per road row above.
			AddTable(
				new RoadTailColor { id = "road1", tail_color = true },
				new RoadTailColor { id = "road2", tail_color = false },
				new RoadTailColor { id = "road3", tail_color = true });
			// These types are the same counter names the cars and skins unlock on. For example,
			// gold3 pays 100 once endless_best_score reaches 500.
			AddTable(
				new GoldConfig { id = "gold1", type = "classic_complete_count", unlockCount = 1, RewardCount = 50 },
				new GoldConfig { id = "gold2", type = "level_finish_count", unlockCount = 3, RewardCount = 50 },
				new GoldConfig { id = "gold3", type = "endless_best_score", unlockCount = 500, RewardCount = 100 });
			// The shop rows are listed in slot order. The "adfree" row uses count 1 and its own
			// type instead of a coin amount.
			AddTable(
				new GoldItem { id = "coin1", type = "gold", count = 500, price_dollars = "$0.99" },
				new GoldItem { id = "coin2", type = "gold", count = 1200, price_dollars = "$1.99" },
				new GoldItem { id = "coin3", type = "gold", count = 3000, price_dollars = "$4.99" },
				new GoldItem { id = "coin4", type = "gold", count = 7000, price_dollars = "$9.99" },
				new GoldItem { id = "adfree", type = "adfree", count = 1, price_dollars = "$2.99" });
			// day6 gives a car instead of gold: awardType holds the car id "car8", whose own row
			// is of type "Task".
			AddTable(
				new DailyBonus { id = "day1", awardType = "gold", count = 50 },
				new DailyBonus { id = "day2", awardType = "gold", count = 100 },
				new DailyBonus { id = "day3", awardType = "gold", count = 150 },
				new DailyBonus { id = "day4", awardType = "gold", count = 200 },
				new DailyBonus { id = "day5", awardType = "gold", count = 300 },
				new DailyBonus { id = "day6", awardType = "car8", count = 1 });
			// Seven days of three tasks; Sort is day * 3 + slot and the third task's prize is a car.
			var tasks = new List<DailyTask>();
			for (int day = 0; day < 7; day++)
			{
				tasks.Add(Task(day, 0, "Bridges", 5, 0, "50"));
				tasks.Add(Task(day, 1, "Grade_Win", 1, 0, "100"));
				// The parentheses make day + 1 an integer before it is appended. For day 0 this
				// gives "car31" and for day 6 "car37"; without them day 0 would give "car301".
				tasks.Add(Task(day, 2, "Above", 1, 1, "car3" + (day + 1)));
			}
			AddTable(tasks.ToArray());
			// Each level is one below the number shown in its text (4 for "level 5"). The
			// reward_type pairs with the other fields: 0 comes with a car id, 1 with a road skin
			// id, and 2 with an empty id and a RewardCount.
			AddTable(
				new EndlessBReward { ID = "1", level = 4, reward_type = 0, reward_id = "car3", type = "endless_b_level", UnlockContext = "Pass endless level [FFFF00]5[-]" },
				new EndlessBReward { ID = "2", level = 9, reward_type = 2, reward_id = "", type = "endless_b_level", RewardCount = 200, UnlockContext = "Pass endless level [FFFF00]10[-]" },
				new EndlessBReward { ID = "3", level = 14, reward_type = 1, reward_id = "road_tail3", type = "endless_b_level", UnlockContext = "Pass endless level [FFFF00]15[-]" });
			// gameMode is the Control.GameMode value the level is played in: 1 laps, 2 score, both against time.
			AddTable(
				new ClassicLevel { id = "classic1", levelIndex = 1, name = "LEVEL 1", levelInfo = "Map0_1,Map1_1", firstStart = true, target = "Drive [FFFF00]3[-] roads in [FFFF00]60[-] seconds", tip = "Drive 3 roads in 60 seconds", gameMode = 1, maxScore = 3, maxTime = 60 },
				new ClassicLevel { id = "classic2", levelIndex = 2, giftIcon = 1, name = "LEVEL 2", levelInfo = "Map1_1,Map2_1", firstStart = true, target = "Score [FFFF00]8[-] points", tip = "Score 8 points in 60 seconds", gameMode = 2, maxScore = 8, maxTime = 60 },
				new ClassicLevel { id = "classic3", levelIndex = 3, name = "LEVEL 3", levelInfo = "Map2_2,Map3_1", firstStart = true, target = "Collect [FFFF00]8[-] keys", tip = "Collect 8 keys in 90 seconds", gameMode = 2, maxScore = 8, maxTime = 90 });
			// levelInfo is a comma-separated list of map names; endless ids are the strings "0"
			// and "1".
			AddTable(new Endless { id = "0", levelInfo = "Map0_1,Map1_1" }, new Endless { id = "1", levelInfo = "Map1_2,Map2_1,Map3_1" });
			AddTable(new SpeedLevel { id = "speed1", levelIndex = 1, gameMode = 4, tip = "Reach top speed" });
			AddTable(new WordLevel { id = "word1", levelIndex = 1 });
			AddTable(new LevelInfo { id = "level1" });
			AddTable(Word("Spanner"), Word("Hammer"));
			AddTable(new BarrierConfig
			{
				id = "barrier1", name = "candy", preAllocSize = 15,
				redName = "redBarrier_candy", redPath = "Prefabs/Barrier/redBarrier_candy",
				yellowName = "yellowBarrier_candy", yellowPath = "Prefabs/Barrier/yellowBarrier_candy",
				greenName = "blueBarrier_candy", greenPath = "Prefabs/Barrier/blueBarrier_candy",
			});
			AddTable(new SpecialBarrierConfig
			{
				id = "special1", preAllocSize = 5,
				redName = "redBarrierSpecial_cake", redPath = "Prefabs/Barrier/redBarrierSpecial_cake",
				yellowName = "yellowBarrierSpecial_cake", yellowPath = "Prefabs/Barrier/yellowBarrierSpecial_cake",
				greenName = "blueBarrierSpecial_cake", greenPath = "Prefabs/Barrier/blueBarrierSpecial_cake",
			});
			// Each colour has a short, a double and a long variant. The long one points at the
			// "_new" prefab.
			AddTable(new ChangeConfig
			{
				id = "change1", name = "change", preAllocSize = 3,
				redNameShort = "redChangeShort", redPathShort = "Prefabs/Change/redChangeShort",
				redNameDouble = "redChangeDouble", redPathDouble = "Prefabs/Change/redChangeDouble",
				redNameLong = "redChange_new", redPathLong = "Prefabs/Change/redChange_new",
				yellowNameShort = "yellowChangeShort", yellowPathShort = "Prefabs/Change/yellowChangeShort",
				yellowNameDouble = "yellowChangeDouble", yellowPathDouble = "Prefabs/Change/yellowChangeDouble",
				yellowNameLong = "yellowChange_new", yellowPathLong = "Prefabs/Change/yellowChange_new",
				greenNameShort = "greenChangeShort", greenPathShort = "Prefabs/Change/greenChangeShort",
				greenNameDouble = "greenChangeDouble", greenPathDouble = "Prefabs/Change/greenChangeDouble",
				greenNameLong = "greenChange_new", greenPathLong = "Prefabs/Change/greenChange_new",
			});
			AddTable(new SpeedUpConfig { id = "speedup1", preAllocSize = 5, prefabName = "speedUp", prefabPath = "Prefabs/Barrier/speedUp" });
		}

		/// <summary>
		/// The id must be "car" followed by digits, or int.Parse throws a FormatException. For
		/// "car31": sort 31, name "CAR31", icon "che_31", and red prefab "Prefabs/Car/car31_red".
		/// isCheck copies unlock, so a car that starts unlocked is never shown as new.
		/// </summary>
		static CarConfig Car(string id, string type, int unlockCount, string unlockContext, bool unlock = false)
		{
			return new CarConfig
			{
				id = id, sort = int.Parse(id.Substring(3)), name = id.ToUpper(), iconName = "che_" + id.Substring(3),
				pathRed = "Prefabs/Car/" + id + "_red", pathYellow = "Prefabs/Car/" + id + "_yellow", pathGreen = "Prefabs/Car/" + id + "_green",
				type = type, unlockCount = unlockCount, unlockContext = unlockContext, unlock = unlock, isCheck = unlock,
			};
		}

		/// <summary>
		/// For "road2" this gives icon "icon_road2", preview "Prefabs/UIRoad/road2" and material
		/// "Materials/Road/road2".
		/// </summary>
		static RoadConfig Road(string id)
		{
			return new RoadConfig { id = id, iconName = "icon_" + id, uiPath = "Prefabs/UIRoad/" + id, mPath = "Materials/Road/" + id };
		}

		/// <summary>
		/// The id must be "tail" followed by digits; "tail2" gets sort 2 and path
		/// "Prefabs/Tail/tail2".
		/// </summary>
		static TailConfig Tail(string id, bool unlock)
		{
			return new TailConfig
			{
				id = id, sort = int.Parse(id.Substring(4)), iconName = "icon_" + id,
				path = "Prefabs/Tail/" + id, uiPath = "Prefabs/UITail/" + id, unlock = unlock, isCheck = unlock,
			};
		}

		/// <summary>
		/// "road_tail" is nine characters long, so "road_tail4" gets sort 4; any other prefix
		/// length makes int.Parse fail or read the wrong digits.
		/// </summary>
		static RoadTailConfig RoadTail(string id, string roadID, string tailID, string type, int unlockCount, string unlockContext, bool unlock = false)
		{
			return new RoadTailConfig
			{
				id = id, sort = int.Parse(id.Substring(9)), roadID = roadID, tailID = tailID, iconName = "icon_" + id,
				type = type, unlockCount = unlockCount, unlockContext = unlockContext, unlock = unlock, isCheck = unlock,
			};
		}

		/// <summary>
		/// day and slot are zero-based here but one-based in the id and the title. For day 2 and
		/// slot 1 this gives id "task3_2", Sort 7 and TaskName "DAY 3".
		/// </summary>
		static DailyTask Task(int day, int slot, string task, int target, int rewardType, string value)
		{
			return new DailyTask
			{
				id = string.Format("task{0}_{1}", day + 1, slot + 1), Sort = day * 3 + slot, Day = day, TaskName = "DAY " + (day + 1),
				Task = task, Target = target, RewardType = rewardType, Value = value,
			};
		}

		/// <summary>
		/// The display word is lowercased for the id and kept as it is in the names. "Spanner"
		/// gives id "spanner", redName "redSpanner" and path "Prefabs/Word/redSpanner".
		/// </summary>
		static WordConfig Word(string word)
		{
			return new WordConfig
			{
				id = word.ToLower(), preAllocSize = 3,
				redName = "red" + word, redPath = "Prefabs/Word/red" + word,
				yellowName = "yellow" + word, yellowPath = "Prefabs/Word/yellow" + word,
				greenName = "green" + word, greenPath = "Prefabs/Word/green" + word,
			};
		}
	}
}
