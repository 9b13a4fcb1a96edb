/*
 * Shows the settings popup, mirroring four on/off settings and the barrier_object choice held in
 * GameContext. Clicks only change GameContext values; the listeners registered in Awake then
 * update the buttons and icons, so the view follows the stored state. UpdateUI replays the current
 * values through the same handlers. Show records barrier_object, and leaving through the back key,
 * the close label or the credits button reloads the barrier ball only if that value changed.
 * OnDestroy removes each listener that Awake added.
 */
using Control;
using jalriNor.Excel;
using Song;
using DorraTo.Util;
using Song.Unity;
using Song.Unity.UI;
using System;
using System.Linq;
using UnityEngine;
using jalriNor;
using jalriNor.Cs;
using jalriNor.Unity.GameObjects;

public class DlgSetting : PopUpUIForm
{
    private GameObject btnSoundOff;
    private GameObject btnMusicOff;
    private GameObject btnNotifyOff;
    private GameObject btnShockOff;
    private GameObject btnCan;

    private GameObject iconSoundOff;
    private GameObject iconMusicOff;
    private GameObject iconNotifyOff;
    private GameObject iconShockOff;
    private GameObject iconCanKey;
    private GameObject iconSoundOn;
    private GameObject iconMusicOn;
    private GameObject iconNotifyOn;
    private GameObject iconShockOn;
    private GameObject iconKeyCan;

    private UISprite iconKeyOn;
    private UISprite iconCanOn;

    private UILabel lbVersion;

    /// <summary>
    /// Value of barrier_object when the popup was shown, compared against it by ApplayObject.
    /// </summary>
    private int originBarrierType;

    public override void Awake()
    {
        base.Awake();
        Type.showType = UIFormShowType.ReverseChange;
        GameContext.Instance.RegisterKvListener<bool>("setting_sound", OnToggle);
        GameContext.Instance.RegisterKvListener<bool>("setting_music", OnToggle);
        GameContext.Instance.RegisterKvListener<bool>("setting_notify", OnToggle);
        GameContext.Instance.RegisterKvListener<bool>("setting_shock", OnToggle);
        GameContext.Instance.RegisterKvListener<int>("barrier_object", BarrierObjectListener);

        iconKeyOn = gameObject.FindComponent<UISprite>("icon_can_key");
        iconCanOn = gameObject.FindComponent<UISprite>("icon_key_can");
        // Outside the isTestA variant the two switch sprites get different sprite names.
        if (!DoodlePlatform.isTestA())
        {
            iconKeyOn.spriteName = "zhaunhuan_3";
            iconCanOn.spriteName = "zhuanhuan_4";
        }
        lbVersion = transform.FindComponent<UILabel>("lb_version");

        btnSoundOff = Song.Unity.UnityHelper.FindTheChildNode(gameObject, "shengyin_x").gameObject;
        btnMusicOff = Song.Unity.UnityHelper.FindTheChildNode(gameObject, "yinyue_x").gameObject;
        btnNotifyOff = Song.Unity.UnityHelper.FindTheChildNode(gameObject, "tongzhi_x").gameObject;
        btnShockOff = Song.Unity.UnityHelper.FindTheChildNode(gameObject, "zhengdong_x").gameObject;
        btnCan = gameObject.FindChildRecursive("btn_can").gameObject;
        iconKeyCan = gameObject.FindChildRecursive("icon_key_can").gameObject;
        iconCanKey = gameObject.FindChildRecursive("icon_can_key").gameObject;

        iconSoundOff = Song.Unity.UnityHelper.FindTheChildNode(gameObject, "shengyin_off").gameObject;
        iconMusicOff = Song.Unity.UnityHelper.FindTheChildNode(gameObject, "yinyue_off").gameObject;
        iconNotifyOff = Song.Unity.UnityHelper.FindTheChildNode(gameObject, "tongzhi_off").gameObject;
        iconShockOff = Song.Unity.UnityHelper.FindTheChildNode(gameObject, "zhengdong_off").gameObject;

        iconSoundOn = Song.Unity.UnityHelper.FindTheChildNode(gameObject, "shengyin_on").gameObject;
        iconMusicOn = Song.Unity.UnityHelper.FindTheChildNode(gameObject, "yinyue_on").gameObject;
        iconNotifyOn = Song.Unity.UnityHelper.FindTheChildNode(gameObject, "tongzhi_on").gameObject;
        iconShockOn = Song.Unity.UnityHelper.FindTheChildNode(gameObject, "zhengdong_on").gameObject;
        // The version prefix is "V" outside the isTestA variant and "v" inside it, e.g. "V" plus
        // the version name.
        lbVersion.text = (!DoodlePlatform.isTestA() ? "V" : "v") + DoodlePlatform.getVersionName();
        iconNotifyOn.SetActive(false);
        iconNotifyOff.SetActive(false);
    }

    public override void Show(params object[] messages)
    {
        base.Show(messages);
        originBarrierType = GameContext.Instance.barrier_object;
    }

    /// <summary>
    /// A new value of 0 shows the left-key icon and hides the "can" button, any other value
    /// shows the opposite.
    /// </summary>
    void BarrierObjectListener(string key, int oldValue, int newValue, params object[] messages)
    {
        bool isLeftKey = newValue == 0;
        iconCanKey.SetActive(isLeftKey);
        iconKeyCan.SetActive(!isLeftKey);
        btnCan.SetActive(!isLeftKey);
    }

    void OnDestroy()
    {
        // Matches each RegisterKvListener in Awake, so the GameContext singleton keeps no handlers
        // of a destroyed form.
        GameContext.Instance.UnregisterKvListener<bool>("setting_sound", OnToggle);
        GameContext.Instance.UnregisterKvListener<bool>("setting_music", OnToggle);
        GameContext.Instance.UnregisterKvListener<bool>("setting_notify", OnToggle);
        GameContext.Instance.UnregisterKvListener<bool>("setting_shock", OnToggle);
        GameContext.Instance.UnregisterKvListener<int>("barrier_object", BarrierObjectListener);
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
        bool sound = GameContext.Instance.GetKvPref<bool>("setting_sound");
        bool music = GameContext.Instance.GetKvPref<bool>("setting_music");
        bool notify = GameContext.Instance.GetKvPref<bool>("setting_notify");
        bool shock = GameContext.Instance.GetKvPref<bool>("setting_shock");
        // The same value is passed as old and new, because the handlers read only newValue.
        OnToggle("setting_sound", sound, sound);
        OnToggle("setting_music", music, music);
        OnToggle("setting_notify", notify, notify);
        OnToggle("setting_shock", shock, shock);
        int barrier_object = GameContext.Instance.barrier_object;
        BarrierObjectListener("barrier_object", barrier_object, barrier_object);
        // After the refresh, every child whose name contains "tongzhi" or "yinyong" is hidden,
        // inactive ones included, which overrides what OnToggle just showed for the notify
        // setting.
        foreach (var child in GetComponentsInChildren<Transform>(true))
        {
            if (child.gameObject.name.Contains("tongzhi"))
                GameObjectHelper.SetActive(child, false);
            if (child.gameObject.name.Contains("yinyong"))
                GameObjectHelper.SetActive(child, false);
        }
    }

    void OnToggle(string key, bool oldValue, bool newValue, params object[] messages )
    {
        switch (key)
        {
            case "setting_sound":
                btnSoundOff.SetActive(!newValue);
                iconSoundOff.SetActive(!newValue);
                iconSoundOn.SetActive(newValue);
                break;
            case "setting_music":
                btnMusicOff.SetActive(!newValue);
                iconMusicOff.SetActive(!newValue);
                iconMusicOn.SetActive(newValue);
                break;
            case "setting_notify":
                btnNotifyOff.SetActive(!newValue);
                iconNotifyOff.SetActive(!newValue);
                iconNotifyOn.SetActive(newValue);
                // Each notify update, including the replay from UpdateUI, also passes the value to
                // the platform.
                DoodlePlatform.SetNotifiSwitch(newValue);
                break;
            case "setting_shock":
                btnShockOff.SetActive(!newValue);
                iconShockOff.SetActive(!newValue);
                iconShockOn.SetActive(newValue);
                break;
        }
    }

    public override void ClickBackKey()
    {
        base.ClickBackKey();
        ApplayObject();
    }

    void ApplayObject()
    {
        // Compares with the snapshot from Show, e.g. opening at 0 and toggling twice ends at 0
        // again and reloads nothing.
        if (GameContext.Instance.barrier_object != originBarrierType)
        {
            GameManager.Instance.currentGameMode.ReloadBarrierBall();

        }
    }

    public override void OnClick(GameObject go)
    {
        switch (go.name)
        {
            case "Setting_Label_x":
                ClickBackKey();
                break;
            case "shengyin_t":
                GameContext.Instance.setting_sound = !GameContext.Instance.setting_sound;
                break;
            case "yinyue_t":
                GameContext.Instance.setting_music = !GameContext.Instance.setting_music;
                break;
            case "tongzhi_t":
                GameContext.Instance.setting_notify = !GameContext.Instance.setting_notify;
                break;
            case "zhengdong_t":
                GameContext.Instance.setting_shock = !GameContext.Instance.setting_shock;
                break;
            case "yinyong_t":
                // Pending barrier changes are applied before the credits dialog opens.
                ApplayObject();
                UIManager.Instance.Show("DlgCredits");
                break;
            case "zhuanhuan_t":
                // Any value other than 0 switches to 0, e.g. 1 becomes 0 and 2 also becomes 0; 0
                // becomes 1.
                if (GameContext.Instance.barrier_object == 0)
                {
                    GameContext.Instance.barrier_object = 1;
                }
                else
                {
                    GameContext.Instance.barrier_object = 0;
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
