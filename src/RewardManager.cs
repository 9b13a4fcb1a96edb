/*
 * Turns progress counters into queued rewards and shows them one at a time. Whenever one of four
 * tracked counters changes, or CheckRewards is called, OnToggle rescans every car, road tail and
 * gold config and compares the counter stored under each one's type with its unlockCount. Cars and
 * road tails are marked unlocked and saved at that point, while gold configs are only queued and
 * are paid and unlocked when shown. Enqueue drops same-class, same-id duplicates and puts certain
 * types at the front, and the two Show methods pop the head and route it by its runtime type.
 */
using DG.Tweening;
using game;
using Song.Unity;
using Song.Unity.UI;
using System.Collections.Generic;
using UnityEngine;
using jalriNor;
using jalriNor.UI;
using jalriNor.Cs;
using jalriNor.Excel;
using game.mode;

public class RewardManager : SingletonScript<RewardManager>
{
    private Sequence seq;
    /// <summary>
    /// Pending rewards, head first; it is typed as object, so every reader tests entries against
    /// CarConfig, RoadTailConfig, GoldConfig and EndlessBReward.
    /// </summary>
    private LinkedList<object> unlockSkins = new LinkedList<object>();

    public override void Awake()
    {
        base.Awake();
        // All four counters share one handler because OnToggle ignores which key changed and
        // always rescans everything.
        GameContext.Instance.RegisterKvListener<int>("classic_complete_count", OnToggle);
        GameContext.Instance.RegisterKvListener<int>("revive_count", OnToggle);
        GameContext.Instance.RegisterKvListener<int>("login_finish_count", OnToggle);
        GameContext.Instance.RegisterKvListener<int>("level_finish_count", OnToggle);
    }

    private void OnDestroy()
    {
        // Unregisters the same four keys and handler as Awake so a destroyed instance is no longer
        // called back.
        GameContext.Instance.UnregisterKvListener<int>("classic_complete_count", OnToggle);
        GameContext.Instance.UnregisterKvListener<int>("revive_count", OnToggle);
        GameContext.Instance.UnregisterKvListener<int>("login_finish_count", OnToggle);
        GameContext.Instance.UnregisterKvListener<int>("level_finish_count", OnToggle);
    }

    public bool HasRewards()
    {
        return unlockSkins.Count > 0;
    }

    public object PeekNextReward()
    {
        // Reading does not remove the entry; null means the queue is empty.
        if (unlockSkins.Count == 0) return null;
        return unlockSkins.First.Value;
    }

    public void TestAddReward()
    {
        // Expects at least one road tail and two gold configs in the model, since fewer would
        // throw on indexing.
        List<RoadTailConfig> roadTails = SingletonScript<GameModel>.Instance.model.SelectAll<RoadTailConfig>();
        Enqueue(roadTails[0]);

        List<GoldConfig> golds = SingletonScript<GameModel>.Instance.model.SelectAll<GoldConfig>();
        Enqueue(golds[1]);
    }

    public void CheckRewards()
    {
        // The arguments are placeholders: OnToggle never reads key, oldValue or newValue, so this
        // just forces a full rescan.
        OnToggle(string.Empty, 0, 0);
    }

    public void ShowRewardInstant(System.Action onClaim=null)
    {
        // Does nothing on an empty queue; the head is removed before display, so each queued
        // reward is shown once by either Show method.
        if (unlockSkins.Count > 0)
        {
            object skin = unlockSkins.First.Value;
            unlockSkins.RemoveFirst();
            if (skin is GoldConfig)
            {
                // Gold opens no dialog here: it is credited directly, and it is the only path in
                // this method that receives onClaim.
                ShowGoldReward(skin, onClaim);
            }
            else if (skin is EndlessBReward)
            {
                ShowEndlessBReward(skin);
            }
            else
                SingletonScript<UIManager>.Instance.Show("DlgNewSkinUnlock", skin);
        }
    }

    /// <summary>
    /// Same dequeue and routing as ShowRewardInstant, except plain skins go through
    /// ShowNoSideEffect, which also gets onClaim; EndlessBReward entries still never see onClaim.
    /// </summary>
    public void ShowRewardNoSideEffect(System.Action onClaim)
    {
        if (unlockSkins.Count > 0)
        {
            object skin = unlockSkins.First.Value;
            unlockSkins.RemoveFirst();
            if (skin is GoldConfig)
            {
                ShowGoldReward(skin, onClaim);
            }
            else if (skin is EndlessBReward)
            {
                ShowEndlessBReward(skin);
            }
            else
                SingletonScript<UIManager>.Instance.ShowNoSideEffect("DlgNewSkinUnlock", skin, onClaim);
        }
    }

    private void ShowGoldReward(object skin, System.Action onClaim)
    {
        // Crediting, setting unlock and saving through model.Update happen here rather than in
        // OnToggle, so a gold config keeps qualifying on every rescan until it is shown, and
        // Enqueue's duplicate check keeps it from being queued twice meanwhile.
        GoldConfig gold = (GoldConfig)skin;
        DataManager.Instance.AddGold(gold.RewardCount);
        gold.unlock = true;
        SingletonScript<GameModel>.Instance.model.Update(gold);
        if (onClaim!=null)
        {
            // onClaim runs one second later through a DOTween sequence instead of immediately.
            DOTween.Sequence().AppendInterval(1).AppendCallback(() => {
                onClaim();
            });
        }
    }

    private void ShowEndlessBReward(object obj)
    {
        EndlessBReward reward = obj as EndlessBReward;
        // reward_type 0 and 1 both open the unlock dialog; 2 pays RewardCount gold and marks it
        // unlocked with no dialog; any other value does nothing, although the reward has already
        // left the queue.
        if (reward.reward_type == 0)
        {
            SingletonScript<UIManager>.Instance.Show("DlgNewSkinUnlock", reward);
        }
        else if (reward.reward_type == 1)
        {
            SingletonScript<UIManager>.Instance.Show("DlgNewSkinUnlock", reward);
        }
        else if (reward.reward_type == 2)
        {
            DataManager.Instance.AddGold(reward.RewardCount);
            reward.unlock = true;
            SingletonScript<GameModel>.Instance.model.Update(reward);
        }
    }

    public void OnToggle(string key, int oldValue, int newValue, params object[] messages)
    {
        // Skips cars already unlocked and those whose type has no stored counter. Example: with
        // unlockCount 5, a counter of 4 leaves the car locked, and once it reaches 5 the car is
        // unlocked, saved and queued.
        List<CarConfig> carList = SingletonScript<GameModel>.Instance.model.SelectAll<CarConfig>();
        for (int i = 0; i < carList.Count; i++)
        {
            CarConfig car = carList[i];
            if (car.unlock)
                continue;
            if (GameContext.Instance.ContainsKvPref(car.type))
            {
                int pref = GameContext.Instance.GetKvPref<int>(car.type);
                if (pref >= car.unlockCount)
                {
                    car.unlock = true;
                    SingletonScript<GameModel>.Instance.model.Update(car);

                    // Items of type gold are unlocked and saved but never queued, so they produce
                    // no popup.
                    if (car.type != "gold")
                    {
                        Enqueue(car);
                    }

                }
            }
        }

        // Road tails follow exactly the same rules as cars.
        List<RoadTailConfig> roadList = SingletonScript<GameModel>.Instance.model.SelectAll<RoadTailConfig>();
        for (int i = 0; i < roadList.Count; i++)
        {
            RoadTailConfig road = roadList[i];
            if (road.unlock)
                continue;
            if (GameContext.Instance.ContainsKvPref(road.type))
            {
                int pref = GameContext.Instance.GetKvPref<int>(road.type);
                if (pref >= road.unlockCount)
                {
                    road.unlock = true;
                    SingletonScript<GameModel>.Instance.model.Update(road);

                    if (road.type != "gold")
                    {
                        Enqueue(road);
                    }
                }
            }
        }

        //resolve gold
        List<GoldConfig> goldList = SingletonScript<GameModel>.Instance.model.SelectAll<GoldConfig>();
        // Gold configs are only queued here and stay locked until ShowGoldReward runs.
        for (int i = 0; i < goldList.Count; i++)
        {
            GoldConfig gold = goldList[i];
            if (gold.unlock)
                continue;
            if (GameContext.Instance.ContainsKvPref(gold.type))
            {
                int pref = GameContext.Instance.GetKvPref<int>(gold.type);
                if (pref >= gold.unlockCount)
                {
                    Enqueue(gold);
                }
            }
        }

    }

    /// <summary>
    /// Skips config when an entry of the same class with the same id (ID for EndlessBReward) is
    /// already queued; objects of different classes never count as duplicates.
    /// </summary>
    public void Enqueue(object config)
    {
        bool contains = false;

        // Linear scan over the whole queue until a match is found.
        LinkedList<object>.Enumerator it = unlockSkins.GetEnumerator();
        while (it.MoveNext())
        {
            object nodeValue = it.Current;

            if (nodeValue is CarConfig && config is CarConfig)
            {
                CarConfig car = nodeValue as CarConfig;
                CarConfig another = config as CarConfig;
                if (car.id == another.id)
                {
                    contains = true;
                    break;
                }
            }

            if (nodeValue is RoadTailConfig && config is RoadTailConfig)
            {
                RoadTailConfig road = nodeValue as RoadTailConfig;
                RoadTailConfig another = config as RoadTailConfig;
                if (road.id == another.id)
                {
                    contains = true;
                    break;
                }
            }

            if (nodeValue is GoldConfig && config is GoldConfig)
            {
                GoldConfig gold = nodeValue as GoldConfig;
                GoldConfig another = config as GoldConfig;
                if (gold.id == another.id)
                {
                    contains = true;
                    break;
                }
            }

            if (nodeValue is EndlessBReward && config is EndlessBReward)
            {
                EndlessBReward reward = nodeValue as EndlessBReward;
                EndlessBReward another = config as EndlessBReward;
                if (reward.ID == another.ID)
                {
                    contains = true;
                    break;
                }
            }
        }

        // Anything that is not gold, car or road tail is given the type endless_b_level and
        // therefore goes to the front.
        if (!contains)
        {
            string type;
            if (config is GoldConfig)
            {
                GoldConfig gold = config as GoldConfig;
                type = gold.type;
            }
            else if (config is CarConfig)
            {
                CarConfig car = config as CarConfig;
                type = car.type;
            }
            else if (config is RoadTailConfig)
            {
                RoadTailConfig road = config as RoadTailConfig;
                type = road.type;
            }
            else
            {
                type = "endless_b_level";
            }
            // Front types use AddFirst, so the newest of them is shown first: with [A] queued,
            // adding P then Q gives [Q, P, A]. All other types append in arrival order.
            if (type == "endless_b_level"
                || type == "classic_complete_count"
                || type == "endless_best_score"
                )
            {
                unlockSkins.AddFirst(config);
            }
            else
            {
                unlockSkins.AddLast(config);
            }
        }
    }
}
