/*
 * Runs the in-play screen for a classic level: it shows the level tip, keeps a score label and a
 * countdown in step with the game, and holds the level behind a tap-to-start overlay. Awake caches
 * the labels and subscribes to the shared "level_score" value, and OnDestroy drops that
 * subscription. Show chooses between resetting to the overlay and going straight back to the
 * in-play layout, based on the isBegin flag. Only TapBegin sets that flag, so a level counts as
 * begun from the first tap until the next Show that passes a level.
 */
using DG.Tweening;
using jalriNor.Cs;
using jalriNor.Devs;
using jalriNor.Excel;
using Song.Unity;
using Song.Unity.UI;
using Song.Utils;
using jalriNor.Unity.GameObjects;

public class PageInGameClassic : FullScreenUIForm {
    public UILabel lbTarget;
    public UILabel lbCountDown;
    public UILabel lbScore;
    public UnityEngine.GameObject goCountDown;
    public UnityEngine.GameObject goScore, goTap,btnStartBg;
    private float time;
    private bool isBegin;
    private Sequence seqScoreScale;

    public override void Awake() {
        base.Awake();
        showBanner = false;
        Type.showType = UIFormShowType.Normal;
        this.lbTarget = this.gameObject.FindTheChildNode("classic_level_target_score").GetComponent<UILabel>();
        this.lbCountDown = this.gameObject.FindTheChildNode("classic_level_count_down_time").GetComponent<UILabel>();
        this.lbScore = this.gameObject.FindTheChildNode("classic_level_score").GetComponent<UILabel>();
        this.goScore = this.gameObject.FindTheChildNode("classic_level_score").gameObject;
        this.goTap = this.gameObject.FindTheChildNode("classic_level_start").gameObject;
        this.btnStartBg = this.gameObject.FindTheChildNode("classic_level_bg").gameObject;
        this.goCountDown = this.gameObject.FindTheChildNode("classic_level_count_down").gameObject;
        // Must stay paired with the unregister in OnDestroy, or GameContext keeps a callback into
        // a destroyed form.
        Singleton<GameContext>.Instance.RegisterKvListener<int>("level_score", OnScoreChange);
    }

    void OnDestroy() {
        Singleton<GameContext>.Instance.UnregisterKvListener<int>("level_score", OnScoreChange);
    }

    void OnScoreChange(string key, int oldValue, int newValue, params object[] messages) {
        // The new score is wrapped in an NGUI colour tag and followed by the mission target, e.g.
        // 35 of 100 shows as the tagged 35, then /100.
        this.lbScore.text =  string.Format("[ffff00]{0}[-]/{1}",newValue, SingletonScript<Control.GameManager>.Instance.currentGameMode.MissionScore);
        // Killing the previous pulse first keeps quick score changes from stacking scale tweens
        // that would leave the label stuck above its normal size.
        if (seqScoreScale != null) {
            seqScoreScale.Kill();
        }
        // The pulse grows to 1.2 and then returns to 1.0, taking 0.1 s for each step.
        seqScoreScale = DOTween.Sequence().Append(lbScore.transform.DOScale(1.2f,0.1f)).Append(lbScore.transform.DOScale(1.0f, 0.1f));
    }

    public override void Show(params object[] messages) {
        base.Show(messages);
        DoodlePlatform.SetBanner(false);
        // A passed level, or a level not yet started, resets the page to the overlay. A bare Show
        // during a started level restores the in-play layout instead.
        if (messages.Length > 0 || !isBegin) {
            isBegin = false;
            if (messages.Length > 0) {
                // messages[0] must be a ClassicLevel, or the cast throws.
                var tip = ((ClassicLevel)messages[0]).tip.Replace("\n", string.Empty);
                if (!DoodlePlatform.isTestA())
                {
                    tip = tip.Replace("keys", "candies");
                }
                this.lbTarget.text = tip;
            }
            this.goScore.SetActive(false);
            btnStartBg.SetActive(true);
            this.goTap.SetActive(true);
            // The score starts at 0 against the mission target, because no listener call has
            // arrived yet for this level.
            this.lbScore.text = string.Format("[ffff00]0[-]/{0}", SingletonScript<Control.GameManager>.Instance.currentGameMode.MissionScore);
        } else {
            TapBegin();
        }
        this.goCountDown.SetActive(SingletonScript<Control.GameManager>.Instance.IsTimeMode());
        // Resetting the accumulator and refreshing at once keeps the countdown from showing a
        // stale value for up to a second.
        time = 0;
        UpdateTime();
        SingletonScript<UIManager>.Instance.Show("FixedScoreTextEffect");
        SingletonScript<UIManager>.Instance.Show("FixedBtnPause");
        if (Release.openUIDebug) {
            SingletonScript<UIManager>.Instance.Show("FixedDebug");
            SingletonScript<UIManager>.Instance.Show("FixedSkipLevel");
        }
    }

    void UpdateTime() {
        // The remaining time is truncated to whole units. For example, a MissionTime of 60 and a
        // GameTime of 12.7 give 47.3, which shows as 47.
        this.lbCountDown.text = WSTimer.TickFormat((long)(SingletonScript<Control.GameManager>.Instance.currentGameMode.MissionTime - SingletonScript<Control.GameManager>.Instance.currentGameMode.GameTime), 2);
    }

    void Update() {
        this.time += UnityEngine.Time.deltaTime;
        // The label is refreshed at most once per second, and setting time back to 0 drops any
        // overshoot past 1.
        if (this.time >= 1) {
            UpdateTime();
            this.time = 0;
        }
    }

    public override void OnClick(UnityEngine.GameObject go) {
        Logger.D("on click");
        switch (go.name) {
            case "classic_level_bg":
                // TapBegin runs before StartGame, so the overlay is already hidden when the game
                // starts.
                TapBegin();
                SingletonScript<Control.GameManager>.Instance.StartGame();
            break;
        }
    }

    public override void OnFront() {
        base.OnFront();
        // Before the start tap the overlay stays, so the player can still start the level.
        if (isBegin) {
            TapBegin();
        }
    }

    void TapBegin() {
        // Later Show and OnFront calls read this flag to skip the overlay.
        isBegin = true;
        this.goTap.SetActive(false);
        btnStartBg.SetActive(false);
        this.goScore.SetActive(true);
        SingletonScript<UIManager>.Instance.Show("FixedScoreTextEffect");
    }

    public override void OnDrag(UnityEngine.GameObject go, UnityEngine.Vector2 delta) { }
    public override void OnPress(UnityEngine.GameObject go, bool pressed) { }
    public override void OnHover(UnityEngine.GameObject go, bool isOver) { }

}
