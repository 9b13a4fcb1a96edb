/*
 * Central car controller: it wires together the follower, appearance, blink, behavior and camera,
 * and turns input, collisions and boosts into speed, position and effect changes. Most gameplay
 * handlers return early unless Play has set isPlaying. The base speed sits in speed, while
 * temporary boosts change follower.speed directly and are undone when their sequence in
 * seqSpeedUps ends. The camera follows the car sideways at half its local x, and its field of view
 * is driven by the static seqFov. Reset puts the car, camera and speed effects back to their
 * starting state.
 */
using UnityEngine;
using DG.Tweening;
using Dreamteck.Splines;
using Car;
using Control;
using Game;
using game.mode;
using UI.UIForms;
using jalriNor.Cs;
using Sd.EventCenter;
using Song.Unity.UI;
using SpeedCar.FingerInput;
using System.Collections.Generic;
using Song.Unity;

[RequireComponent(typeof(CarBlink))]
[RequireComponent(typeof(CarBehavior))]
[RequireComponent(typeof(CarApperance))]
public class CarManager : MonoBehaviour
{
    public MyFollower follower;

    public CarApperance apperance;
    public CarBlink blink;
    public CarBehavior behavior;

    /// <summary>
    /// Last value given to Speed, kept unclamped; follower.speed holds the clamped value.
    /// </summary>
    float speed;

    /// <summary>
    /// Static, so every CarManager shares and replaces the same field-of-view sequence.
    /// </summary>
    static Sequence seqFov;
    Tweener tweenChangeLane;

    /// <summary>
    /// Write-only. In classic mode the lower bound is 40 instead of MinSpeed, so a value of 30
    /// gives the follower 40 while speed still stores 30.
    /// </summary>
    public float Speed
    {
        set
        {
            speed = value;
            if (GameManager.Instance.currentGameMode == ClassicModeController.Instance)
            {
                follower.speed = Mathf.Clamp(value, 40, GameConfig.MaxSpeed);
            }
            else
            {
                follower.speed = Mathf.Clamp(value, GameConfig.MinSpeed, GameConfig.MaxSpeed);
            }
            if (apperance != null)
            {
                apperance.SetTailSpeed(speed);
            }
        }
    }

    /// <summary>
    /// Serialized so it shows in the inspector; Awake forces it to false.
    /// </summary>
    [SerializeField]
    bool isPlaying;

    public bool IsPlaying { get { return isPlaying; } }
    public Camera transMainCamera;
    public Transform carTrans;

    public Vector3 originCameraLocalPos;
    public LevelSection curLevelSection;
    public int mapIdx;

    SplineComputer computer;

    List<Sequence> seqSpeedUps = new List<Sequence>();

    /// <summary>
    /// Expects the given spline to carry a LevelSection. It points the follower at that section and
    /// restarts it, and in UI debug mode outside the MeshBuilder scene it shows the road's root
    /// name.
    /// </summary>
    public SplineComputer CurSplineComputer
    {
        set
        {
            curLevelSection = value.GetComponent<LevelSection>();
            if (follower)
            {
                follower.user = curLevelSection;
            }
            else
            {
                Debug.LogError("follower null");
            }
            follower.Restart();
            if (Release.openUIDebug)
            {
                if (Application.loadedLevelName != "MeshBuilder")
                {
                    if (UIManager.Instance)
                    {
                        FixedDebug fd = UIManager.Instance.GetPage<FixedDebug>();
                        if (fd)
                        {
                            fd.SetRoadName(value.transform.root.name);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Fills any reference left unset in the inspector from this object, and falls back to
    /// Camera.main for the camera, before hooking the end and mid callbacks.
    /// </summary>
    void Awake()
    {
        if (follower == null)
            follower = GetComponent<MyFollower>();
        if (apperance == null)
            apperance = GetComponent<CarApperance>();
        if (blink == null)
            blink = GetComponent<CarBlink>();
        if (behavior == null)
            behavior = GetComponent<CarBehavior>();
        if (transMainCamera == null)
            transMainCamera = Camera.main;
        isPlaying = false;

        if (follower)
        {
            follower.onEndReached = OnEndReached;
            follower.onMidReached = OnMidReached;
        }
    }

    void Start()
    {
        // Camera origin taken before any tween moves it; Reset puts the camera back here.
        originCameraLocalPos = transMainCamera.transform.localPosition;
        apperance.InitCarApperance();
    }

    /// <summary>
    /// Must be called before the gameplay handlers do anything, since they check isPlaying.
    /// </summary>
    public void Play()
    {
        follower.autoFollow = true;
        isPlaying = true;
        apperance.Play();
        SetCollider(true);
        apperance.trailOpen = true;

    }

    public void SetCollider(bool enable)
    {
        // Uses the first child BoxCollider, which is also the one MyFollower finds its car
        // transform from.
        var col = gameObject.GetComponentInChildren<BoxCollider>();
        col.enabled = enable;
    }

    public void Stop()
    {
        follower.autoFollow = false;
        isPlaying = false;
        apperance.Stop();
        apperance.trailOpen = false;
        SpeedCarFingerInput.Instance.Reset();
        // Also ends every pending speed boost and its visuals; the field of view is left as is.
        ClearSpeedSeq2Effect();
    }

    void OnMidReached()
    {

    }

    /// <summary>
    /// Stops following and marks the direction as Forward without rotating the model. From launch,
    /// the game mode handles the road end. Otherwise the next map is generated and set at once, so
    /// the bridge check below reads the new section.
    /// </summary>
    void OnEndReached()
    {
        follower.autoFollow = false;
        follower.dir = MyFollower.DirEnum.Forward;

        if (Singleton<GlobalData>.Instance.isFromLaunch)
        {
            GameManager.Instance.currentGameMode.OnRoadEndReach();
        }
        else
        {
            StageManager.Instance.GenerateMap();
            CurSplineComputer = StageManager.Instance.GetNextMap().Road;
        }

        if (!curLevelSection.isBridge)
        {
            mapIdx++;
            EventCenter.Broadcast(Sd.EventCenter.EventType.Bridges);
        }
    }

    /// <summary>
    /// Only moves the car while it is playing on a spline.
    /// </summary>
    public void OnMoveInput(float deltaX)
    {
        if (follower == null || !follower.HasSplineUser)
        {
            return;
        }
        if (!IsPlaying)
        {
            return;
        }

        // Turns an input delta into a sideways move. For example, a half L3 width of 3 and an
        // input of 0.1 give 3 × 0.1 × 2 × 2.597 ≈ 1.56, which is then clamped to ±half the road
        // width.
        deltaX = curLevelSection.GetHalfL3Width() * deltaX
            * 2f //两侧各走的距离
            * 2.5974026f;//速度

        Vector3 localPosition = carTrans.transform.localPosition;

        float halfRoadWidth = curLevelSection.GetHalfRoadWidth();
        localPosition.x = Mathf.Clamp(carTrans.transform.localPosition.x + deltaX, -halfRoadWidth, halfRoadWidth);
        localPosition.y = behavior.carOffsetY;
        SetCarPosition(localPosition);
    }

    /// <summary>
    /// The camera tracks the car at half its sideways offset: a car x of 2 puts the camera at x 1.
    /// </summary>
    void SetCarPosition(Vector3 position)
    {
        carTrans.localPosition = position;
        var pos = transMainCamera.transform.localPosition;
        pos.x = carTrans.transform.localPosition.x / 2f;
        transMainCamera.transform.localPosition = pos;
    }

    /// <summary>
    /// Repeats the camera tracking every physics step, so moves that bypass SetCarPosition, such as
    /// lane tweens, are followed too.
    /// </summary>
    void FixedUpdate()
    {
        var pos = transMainCamera.transform.localPosition;
        pos.x = carTrans.transform.localPosition.x / 2f;
        transMainCamera.transform.localPosition = pos;
    }

    public void SetCarLane(int lane)
    {
        Vector3 localPosition = carTrans.transform.localPosition;
        if (curLevelSection.laneType == LevelSection.LaneType.L3)
        {
            // L3 roads allow lanes 0 to 2 with spacing of road width / 2; others allow 0 to 3 with
            // width / 3. For example, a width of 6 on L3 gives x of -3, 0 and 3, the last at the
            // edge.
            lane = Mathf.Clamp(lane, 0, 2);
        }
        else
        {
            lane = Mathf.Clamp(lane, 0, 3);
        }
        // Lanes other than L3 are spaced at a third of the width, so a width of 6 gives x of -3,
        // -1, 1 and 3.
        localPosition.x = -curLevelSection.GetHalfRoadWidth() + curLevelSection.GetRoadWidth() / (curLevelSection.laneType == LevelSection.LaneType.L3 ? 2 : 3) * lane;
        // The lane move targets y 0.1, not carOffsetY.
        localPosition.y = 0.1f;
        if (tweenChangeLane != null)
        {
            tweenChangeLane.Kill(false);
            tweenChangeLane = null;
        }
        // Each lane change replaces any unfinished one and takes 0.2 s.
        tweenChangeLane = carTrans.DOLocalMove(localPosition, 0.2f);
    }

    /// <summary>
    /// Restores the start state: map index, input, trail, shield, car pose, camera position and
    /// field of view. It also re-enables the Animators that FailedCrashEffect froze and clears jump
    /// and boost tweens. Speed goes back to MinSpeed, and ResetFov runs last, after the speed-up
    /// visuals have been turned off.
    /// </summary>
    public void Reset()
    {
        mapIdx = 0;
        SpeedCarFingerInput.Instance.Reset();
        apperance.trailOpen = false;
        apperance.SetHudun(false);
        carTrans.transform.localPosition = Vector3.zero + new Vector3(0, behavior.carOffsetY, 0);
        carTrans.transform.localEulerAngles = Vector3.zero;
        transMainCamera.transform.localPosition = originCameraLocalPos;
        transMainCamera.fieldOfView = GameConfig.InitFov;

        var anis = GetComponentsInChildren<Animator>();
        foreach (var ani in anis)
        {
            ani.enabled = true;
        }

        behavior.Clear();
        apperance.Reset();
        ClearSpeedSeq2Effect(false);
        Speed = GameConfig.MinSpeed;
        GameManager.Instance.Unvincible = false;
        ResetFov();
    }

    /// <summary>
    /// Shakes the camera for 0.8 s with strength 0.8, freezes every child Animator and shows the
    /// explosion.
    /// </summary>
    public void FailedCrashEffect()
    {
        transMainCamera.transform.DOShakePosition(0.8f, 0.8f, 30, 90f, false);
        var anis = GetComponentsInChildren<Animator>();
        foreach (var ani in anis)
        {
            ani.enabled = false;
        }
        apperance.SetBoom(true);
    }

    /// <summary>
    /// Hitting a colour platform both bounces the car and changes its colour.
    /// </summary>
    public void OnChangeColor(ColorState color)
    {
        if (!isPlaying)
            return;
        behavior.JumpPlatform();
        apperance.CollideChange(color);
    }

    public void OnCollideBucket(ColorState colorState)
    {
        if (!isPlaying)
            return;
        apperance.CollideBucket(colorState);
    }

    /// <summary>
    /// A gas of the car's own colour gives a lasting speed gain and a short effect; a different
    /// colour fails the run only in the launch flow.
    /// </summary>
    public void OnCollideGas(ColorState color)
    {
        if (!isPlaying)
            return;
        if (color == apperance.ColorState)
        {
            AddSpeed(GameConfig.gasAddSpeed);
            SpeedEffect(0.5f, 60f);
            GameEventHandler.Instance.Notify(game.mode.GameEvent.CollideGas);
            MessageCenter.SendMessage("addspeed", null);
        }
        else if (Singleton<GlobalData>.Instance.isFromLaunch)
        {
            GameManager.Instance.OnFail();
        }
    }

    public void OnMiss(ColorState barrierColor, bool avoidScore)
    {
        if (!isPlaying)
            return;


        apperance.CollideMiss(barrierColor, avoidScore);
    }

    public void OnCollideBlock()
    {
        // Blocks are ignored while the platform bounce runs.
        if (!isPlaying || behavior.isJump)
            return;


        if (Singleton<GlobalData>.Instance.isFromLaunch)
        {
            GameManager.Instance.OnFail();
        }
    }

    /// <summary>
    /// Unlike the other handlers, this does not check isPlaying.
    /// </summary>
    public void OnCoin()
    {
        apperance.OnCoin();
        GameEventHandler.Instance.Notify(game.mode.GameEvent.CollideCoin);
    }

    public void OnEndPoint()
    {
        if (!isPlaying)
            return;
        GameEventHandler.Instance.Notify(game.mode.GameEvent.OnEndPoint);
    }

    /// <summary>
    /// Ends all running boosts first; that also resets follower.speed from speed, then the
    /// permanent gain is clamped to the speed range.
    /// </summary>
    public void AddSpeed(float add)
    {
        ClearSpeedSeq2Effect();
        Speed = Mathf.Clamp(speed + add, GameConfig.MinSpeed, GameConfig.MaxSpeed);
    }

    /// <summary>
    /// Temporary boost: follower.speed rises by speedAdd up to speedMax, and only the increase
    /// actually applied is taken off again. For example, 60 plus 20 with a maximum of 70 gives 70,
    /// so add is 10, and 60 returns after duration. speed itself is not changed.
    /// </summary>
    public void OnSpeedUp(float speedAdd, float speedMax, float duration = 0.5f)
    {
        if (!isPlaying)
            return;
        GameEventHandler.Instance.Notify(GameEvent.SpeedUp);
        var old = follower.speed;
        follower.speed = Mathf.Min(follower.speed + speedAdd, speedMax);

        apperance.SetTailSpeed(follower.speed);
        var add = follower.speed - old;
        SpeedEffect(duration, targetFov: 85f, finished: () =>
        {
            follower.speed -= add;
            apperance.SetTailSpeed(follower.speed);
        });
    }

    /// <summary>
    /// Sets the follower to 140 for 2 s with a field of view of 100, then removes the added amount;
    /// motion blur is turned on here and not turned off.
    /// </summary>
    public void CrossBridge()
    {
        if (!isPlaying)
            return;
        GameEventHandler.Instance.Notify(GameEvent.SpeedUp);
        var old = follower.speed;
        follower.speed = 140f;
        apperance.SetTailSpeed(follower.speed);
        var add = follower.speed - old;

        apperance.SetMotionBlur(true);
        SpeedEffect(2f, targetFov: 100f,
            finished: () =>
            {
                follower.speed -= add;
                apperance.SetTailSpeed(follower.speed);
            });
    }

    /// <summary>
    /// Overlapping effects queue up; each ending removes its own entry, and the visuals end only
    /// when none are left. The FOV reaches its target over half the duration, then eases back to 60
    /// over 3.5× the duration. seqFov is static, so all cars share it.
    /// </summary>
    public void SpeedEffect(float duration = 0.5f, float targetFov = 65, System.Action finished = null)
    {
        apperance.SpeedUpEffect();

        GameManager.Instance.SpeedUpStart();

        // Declared before it is assigned so the callback can remove this very sequence from the
        // list.
        Sequence seq = null;
        seq = DOTween.Sequence()
            .AppendInterval(duration)
            .AppendCallback(() =>
            {
                if (finished != null)
                    finished();
                seqSpeedUps.Remove(seq);
                if (seqSpeedUps.Count == 0)
                {
                    apperance.SpeedUpEffectOff();
                    GameManager.Instance.SpeedUpEnd();
                }
            });
        seqSpeedUps.Add(seq);
        float in_time = 2.0f;
        float out_time = duration * 0.5f;
        float keep_time = duration * 3.5f;
        // The earlier field-of-view sequence is killed without completing, so the new one starts
        // from the current field of view.
        if (seqFov != null)
        {
            seqFov.Kill();
        }
        seqFov = DOTween.Sequence()
            .Append(Camera.main.DOFieldOfView(targetFov, out_time))
            .Append(Camera.main.DOFieldOfView(GameConfig.InitFov, keep_time));
    }

    /// <summary>
    /// Kills pending boosts without firing their finished actions, so their speed subtractions
    /// never run. Setting Speed to speed then restores the follower to the base speed instead. The
    /// field of view is reset only when asked.
    /// </summary>
    public void ClearSpeedSeq2Effect(bool resetFov = false)
    {

        for (int i = 0; i < seqSpeedUps.Count; i++)
        {
            seqSpeedUps[i].Kill();
        }
        seqSpeedUps.Clear();
        apperance.SpeedUpEffectOff();
        GameManager.Instance.SpeedUpEnd();
        Speed = speed;
        if (resetFov)
            ResetFov();
    }

    /// <summary>
    /// Stops any running field-of-view sequence and snaps the camera to the initial field of view.
    /// </summary>
    public void ResetFov()
    {
        if (seqFov != null)
        {
            seqFov.Kill();
            seqFov = null;
        }
        transMainCamera.fieldOfView = GameConfig.InitFov;
    }

    /// <summary>
    /// Narrows the field of view to 48 over 2 s, replacing any speed-up field-of-view sequence.
    /// </summary>
    public void ClassicWinFovEffect()
    {
        if (seqFov != null)
        {
            seqFov.Kill();
        }
        seqFov = DOTween.Sequence()
            .Append(Camera.main.DOFieldOfView(48, 2f));
    }
}
