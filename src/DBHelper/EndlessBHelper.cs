/*
 * Static queries over the EndlessBReward table in GameModel's model: the highest reward level, the
 * reward range around a level, lookup by reward id, and the first earned but unclaimed reward.
 * Each method re-reads the whole table and scans it in table order.
 */
using System.Collections.Generic;
using UnityEngine;
using Song.Unity;
using jalriNor.Excel;

namespace DBHelper
{
    public class EndlessBHelper
    {
        /// <summary>
        /// -1 means not yet computed. An empty table leaves it at -1, so the scan repeats on every
        /// read.
        /// </summary>
        static int mMaxRewardLevel = -1;
        public static int MaxRewardLevel
        {
            get 
            {
                if (mMaxRewardLevel == -1)
                {
                    List<EndlessBReward> rewards = SingletonScript<GameModel>.Instance.model.SelectAll<EndlessBReward>();
                    for (int i = 0; i < rewards.Count; ++i)
                    {
                        mMaxRewardLevel = Mathf.Max(mMaxRewardLevel, rewards[i].level);
                    }
                }
                return mMaxRewardLevel; 
            }
        }

        public static EndlessBReward GetUnClaimReward(int curLevel)
        {
            List<EndlessBReward> rewards = SingletonScript<GameModel>.Instance.model.SelectAll<EndlessBReward>();

            for (int i = 0; i < rewards.Count; ++i)
            {
                EndlessBReward reward = rewards[i];
                // The first pass re-applies every reward already marked unlocked: type 1 unlocks a
                // road tail, type 0 a car, and other types do nothing.
                if (!reward.unlock)
                {
                    continue;
                }
                if (reward.reward_type == 1)
                {
                    SingletonScript<GameModel>.Instance.UnlockRoadTail(reward.reward_id);
                }
                else if (reward.reward_type == 0)
                {
                    SingletonScript<GameModel>.Instance.UnlockCar(reward.reward_id);
                }
                    
            }
                
            // Returns the first reward in table order below curLevel that is not unlocked, or
            // null. With levels 3, 5 and 8, only 3 unlocked and curLevel 6, it returns the level 5
            // reward.
            for (int i = 0; i < rewards.Count; ++i)
            {
                EndlessBReward reward = rewards[i];
                if (reward.level < curLevel && !reward.unlock)
                {
                    return reward;
                }
            }

            return null;
        }

        // [~curLevel)
        public static int RewardLevelBegin(int curLevel)
        {
            int beginLevel = 0;

            List<EndlessBReward> rewards = SingletonScript<GameModel>.Instance.model.SelectAll<EndlessBReward>();

            for (int i = 0; i < rewards.Count; ++i)
            {
                EndlessBReward reward = rewards[i];

                if (reward.level < curLevel && reward.level > beginLevel)
                {
                    beginLevel = reward.level;
                }
            }

            // The result is one past the highest reward level below curLevel, or 0 when there is
            // none. Levels 3, 5, 8 with curLevel 6 give 5 + 1 = 6; curLevel 3 gives 0.
            if (beginLevel > 0)
            {
                ++beginLevel;
            }
            return beginLevel;
        }
        // [curLevel~
        public static int NextRewardLevel(int curLevel)
        {
            // Starts at the maximum and shrinks to the smallest reward level at or above curLevel.
            // With levels 3, 5 and 8, curLevel 6 gives 8, 5 gives 5 and 9 gives 8.
            int maxLevel = MaxRewardLevel;

            List<EndlessBReward> rewards = SingletonScript<GameModel>.Instance.model.SelectAll<EndlessBReward>();

            for (int i = 0; i < rewards.Count; ++i)
            {
                EndlessBReward reward = rewards[i];

                if (reward.level >= curLevel && reward.level < maxLevel)
                {
                    maxLevel = reward.level;
                }
            }

            return maxLevel;
        }

        public static EndlessBReward GetCarRoad(string id)
        {
            List<EndlessBReward> rewards = SingletonScript<GameModel>.Instance.model.SelectAll<EndlessBReward>();

            for (int i = 0; i < rewards.Count; ++i)
            {
                if (rewards[i].reward_id == id)
                {
                    return rewards[i];
                }
            }


            return null;
        }
    }
}
