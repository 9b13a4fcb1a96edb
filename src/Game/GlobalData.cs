using System.Collections.Generic;
using UnityEngine;
using jalriNor.Cs;
using jalriNor.Unity;
using player.Util;

namespace Game
{
    /// <summary>
    /// State of this session that is not saved, and the reward figures worked out from the tables
    /// and the player's counters.
    /// </summary>
    public class GlobalData : Singleton<GlobalData>
    {
        /// <summary>
        /// Set once the game scene is entered through the launch scene.
        /// </summary>
        public bool isFromLaunch;
        /// <summary>
        /// While set, taps and the back key are ignored.
        /// </summary>
        public bool frozeClick;
        public bool isFirstLoginToday;

        /// <summary>
        /// Dialogs show the table texts' highlighted spans in their own colour.
        /// </summary>
        public static string DlgColorText(string text)
        {
            return text.Replace("[FFFF00]", "[ff4c11]");
        }

        public bool HasClassicReward()
        {
            return HasReward("classic_complete_count");
        }

        public bool HasEndlessReward()
        {
            return HasReward("endless_best_score");
        }

        /// <summary>
        /// The endless score of the next reward threshold above the best score.
        /// </summary>
        public int nextEndlessRewardScore
        {
            get { return GameModel.Instance.NextUnlockCount("endless_best_score"); }
        }

        /// <summary>
        /// How many maps the current endless B level runs through.
        /// </summary>
        public int endlessLevelCount
        {
            get { return GlobalSingletonScript<Config.JsonConfig.JsonConfig>.Instance.endlessJson.GetMaps(GameContext.Instance.endless_b_level).Length; }
        }

        /// <summary>
        /// Coins paid at the end of an endless run: one for every ten points scored.
        /// </summary>
        public int getEndlessRewardCoin()
        {
            return GameContext.Instance.level_score / 10;
        }

        /// <summary>
        /// True while the counter of this unlock type has not passed its last reward threshold.
        /// </summary>
        private bool HasReward(string type)
        {
            List<int> conditions = GameModel.Instance.GetRewardUnlockCondition(type);
            return PlayerPrefs.GetInt(type) <= conditions.Last();
        }
    }
}
