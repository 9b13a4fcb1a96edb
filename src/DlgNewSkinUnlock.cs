/*
 * Shows a popup announcing a newly available car or road skin and lets the player equip it. Show
 * reads the config from its first message, plus an optional second message that is either a claim
 * callback or a car colour. An EndlessBReward is marked unlocked and saved, then swapped in
 * skinConfig for the car or road tail it grants, so UseSkin later sees the concrete config. The
 * two Set methods choose which preview is shown and fill in the texts. Show switches LightManager
 * to SetSkin and Close switches it back to SetPlay.
 */
using Barrier;
using Control;
using DG.Tweening;
using jalriNor.Excel;
using Song;
using Song.Unity;
using Song.Unity.UI;
using System;
using System.Linq;
using UnityEngine;
using jalriNor;
using jalriNor.Cs;
using jalriNor.Devs;
using jalriNor.Unity.GameObjects;

public class DlgNewSkinUnlock : PopUpUIForm
{
    /// <summary>
    /// Holds a CarConfig or a RoadTailConfig after Show; an EndlessBReward stays here only when its
    /// reward_type is neither 0 nor 1, and then UseSkin changes nothing.
    /// </summary>
    public object skinConfig;

    public UISprite skinIcon;

    private DisplayRoad displayRoad;
    private DisplayCar displayCar;
    private UILabel lbUnlockContext;
    private UILabel lbTitle;
    private Action onClaim;

    /// <summary>
    /// Colour passed to the road preview; it is reset to BLUE on each Show.
    /// </summary>
    private ColorState carColor;

    public override void Awake()
    {
        base.Awake();
        Type.showType = UIFormShowType.ReverseChange;
        skinIcon = Song.Unity.UnityHelper.FindTheChildNode(gameObject, "pifu").GetComponent<UISprite>();
        lbTitle = transform.FindComponent<UILabel>("tanchuang4/lb_title");
        displayRoad = GetComponentInChildren<DisplayRoad>();
        displayCar = GetComponentInChildren<DisplayCar>();
        lbUnlockContext = gameObject.FindChildRecursive("lb_unlock_context").GetComponent<UILabel>();
    }

    public override void Show(params object[] messages)
    {
        base.Show(messages);
        // Both values are reset on every Show so a callback or colour from an earlier showing is
        // not reused.
        carColor = ColorState.BLUE;
        onClaim = null;
        if (messages.Length > 0)
        {
            skinConfig = messages[0];
            // The second message is read only when exactly two are given, e.g. Show(config,
            // callback) sets onClaim and Show(config, ColorState) sets carColor; with three
            // messages neither is read.
            if (messages.Length == 2 && messages[1] is Action)
            {
                onClaim = messages[1] as Action;
            }
            if (messages.Length == 2 && messages[1] is ColorState)
            {
                carColor = messages[1] is ColorState ? ((ColorState)messages[1]) : ColorState.BLUE;
            }

            LightManager.Instance.SetSkin();

            if (skinConfig is CarConfig)
            {
                var config = (CarConfig)skinConfig;
                SetCarConfig(config, config.unlockContext);
            }
            else if (skinConfig is RoadTailConfig)
            {
                var config = (RoadTailConfig)skinConfig;
                SetRoadConfig(config, config.unlockContext);
            }
            else if (skinConfig is EndlessBReward)
            {
                var config = skinConfig as EndlessBReward;
                // The reward itself is marked unlocked and saved before the item it grants.
                config.unlock = true;
                GameModel.Instance.model.Update(config);
                // reward_type 0 grants a car and 1 a road tail; any other value shows no preview.
                if (config.reward_type == 0)
                {
                    var itemConfig = GameModel.Instance.GetCar(config.reward_id);
                    itemConfig.unlock = true;
                    GameModel.Instance.model.Update(itemConfig);
                    skinConfig = itemConfig;
                    // The unlock text comes from the reward's UnlockContext, not from the car's
                    // own field.
                    SetCarConfig(itemConfig, config.UnlockContext);
                }
                else if (config.reward_type == 1)
                {
                    var itemConfig = GameModel.Instance.GetRoadTail(config.reward_id);
                    itemConfig.unlock = true;
                    skinConfig = itemConfig;
                    GameModel.Instance.model.Update(itemConfig);
                    SetRoadConfig(itemConfig, config.UnlockContext);
                }
            }
            // The sound plays only when at least one message was given.
            SoundManager.Instance.PlaySound(SoundURL.FX_REWARD);
        }
        // The sprite name is set by the Set methods, but the icon is hidden after every Show, so
        // only the DisplayCar or DisplayRoad preview is visible.
        skinIcon.gameObject.SetActive(false);
    }

    private void SetCarConfig(CarConfig config, string unlockContext)
    {
        lbTitle.text = "GET NEW CAR";
        skinIcon.spriteName = config.iconName;
        jalriNor.Devs.Logger.D("unlock " + config.id + ", " + config.iconName);
        // Exactly one preview is active at a time; SetRoadConfig does the reverse.
        displayCar.gameObject.SetActive(true);
        displayRoad.gameObject.SetActive(false);
        displayCar.LoadCar(config, false, "unlock_skin");
        lbUnlockContext.text = Game.GlobalData.DlgColorText(unlockContext);

        // For gold skins the text is replaced by the price in NGUI colour markup, e.g. unlockCount
        // 500 gives "[ff4c11]500[-] [6b949e]gold[-]".
        if (config.type == "gold")
        {
            lbUnlockContext.text = string.Format("[ff4c11]{0}[-] [6b949e]gold[-]", config.unlockCount);
        }
    }

    public void SetRoadConfig(RoadTailConfig config, string unlockContext)
    {
        lbTitle.text = "GET NEW ROAD";
        jalriNor.Devs.Logger.D("unlock " + config.id + ", " + config.iconName);
        skinIcon.spriteName = config.iconName;
        displayRoad.gameObject.SetActive(true);
        displayCar.gameObject.SetActive(false);
        // The road preview is drawn with the currently equipped car and the colour taken from
        // Show.
        displayRoad.LoadRoadTail(config, GameModel.Instance.GetEquipCarConfig(), carColor);
        lbUnlockContext.text = Game.GlobalData.DlgColorText(unlockContext);

        if (config.type == "gold")
        {
            lbUnlockContext.text = string.Format("[ff4c11]{0}[-] [6b949e]gold[-]", config.unlockCount);
        }
    }

    public override void Close()
    {
        base.Close();
        // Clears the PageChallengeWin click freeze whenever this popup closes.
        PageChallengeWin.frozeClick = false;
        LightManager.Instance.SetPlay();
    }

    /// <summary>
    /// The back key is ignored, so the use button is the only way out of this popup.
    /// </summary>
    public override void ClickBackKey()
    {
    }

    /// <summary>
    /// A car writes its id to car_config; a road tail writes both its road and its tail id.
    /// </summary>
    public void UseSkin()
    {
        if (skinConfig != null)
        {
            if (skinConfig is CarConfig)
            {
                GameContext.Instance.car_config = ((CarConfig)skinConfig).id;
            }
            else if (skinConfig is RoadTailConfig)
            {
                var config = (RoadTailConfig)skinConfig;
                GameContext.Instance.road_config = config.roadID;
                GameContext.Instance.tail_config = config.tailID;
            }
        }
    }

    public override void OnClick(GameObject go)
    {
        switch (go.name)
        {
            case "Game_skin_use":
                UseSkin();
                // Unity's SendMessage calls any method named UseSkin on the components of this
                // GameObject.
                SendMessage("UseSkin", "use_skin");
                // Only the noEffectShow path closes this popup by name and runs onClaim; the other
                // path goes back through UIManager.Last and never calls onClaim.
                if (noEffectShow)
                {
                    UIManager.Instance.Close("DlgNewSkinUnlock");
                    if (onClaim != null) { onClaim(); }
                }
                else
                {
                    UIManager.Instance.Last();
                }
                break;

            default:
                break;
        }
    }

    public override void OnDrag(GameObject go, Vector2 delta)
    {
    }

    public override void OnPress(GameObject go, bool pressed)
    {
    }

    public override void OnHover(GameObject go, bool isOver)
    {
    }
}
