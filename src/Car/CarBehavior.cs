/*
 * Plays short DOTween animations on the car and its camera: a decaying bounce when the car hits a
 * colour platform, a camera pull-in with a wide field of view, and the reactions to a landing.
 * Each animation is kept in a Sequence field, so that Clear can kill them all. JumpPlatform and
 * FlyEffect call Clear before they start, which also resets isJump. CarManager reads isJump to
 * ignore block collisions while the bounce runs, and this class in turn animates the camera and
 * car transform that CarManager owns on the same object.
 */
using DG.Tweening;
using Song.Unity;
using UnityEngine;
using Control;
using Game;

namespace Car
{
    [RequireComponent(typeof(CarManager))]
    public class CarBehavior : brinenor.unity.extension.BaseMonoBehaviour
    {
        /// <summary>
        /// True only while a JumpPlatform bounce is running; Clear, the bounce's final callback and
        /// OnFlyFinished reset it.
        /// </summary>
        public bool isJump;

        /// <summary>
        /// Resting local height of the car model. The bounce settles back to it, and CarManager
        /// uses it as the y value in OnMoveInput and Reset.
        /// </summary>
        public float carOffsetY = 0.2f;

        CarManager manager;

        /// <summary>
        /// Handles to the running sequences; Clear kills each one and nulls the field, so a second
        /// Clear does nothing more.
        /// </summary>
        Sequence tweenJumpPlatform;
        Sequence tweenRotate;
        Sequence tweenFov;
        Sequence tweenMoveY;
        Sequence tweenMoveZ;

        /// <summary>
        /// Camera local position taken in Start; FlyEffect moves away from it and back to it.
        /// </summary>
        public Vector3 originCameraLocalPos;

        void Awake()
        {
            manager = GetComponent<CarManager>();
        }

        // Use this for initialization
        void Start()
        {
            // Read in Start rather than Awake so that manager is already set and the camera has
            // not yet been moved by any tween.
            originCameraLocalPos = manager.transMainCamera.transform.localPosition;
        }

        /// <summary>
        /// Reacts to a landing: it turns off the stage jump effect and plays the landing
        /// appearance. Unless the game has finished, it also resumes spline following, shakes the
        /// camera for 0.2 s with strength 0.5, and announces a new road.
        /// </summary>
        void OnLanded()
        {
            var follower = manager.follower;
            var appearance = manager.apperance;
            var camera = manager.transMainCamera;
            appearance.StageJumpEffectOff();
            appearance.Luodi();

            if (!GameManager.Instance.isGameFinished)
            {
                follower.autoFollow = true;
                follower.Restart();
                camera.transform.DOShakePosition(0.2f, 0.5f, 30, 90f, false);
                GameEventHandler.Instance.Notify(game.mode.GameEvent.OnNewRoad);
            }
        }

        void OnFlyFinished()
        {
            isJump = false;
            manager.apperance.trailOpen = true;
        }

        /// <summary>
        /// Bounces the car in three linear hops of shrinking size: up to 1 over 0.2 s and down in
        /// about 0.067 s, then 0.3 above carOffsetY over 0.05 s each way, then 0.15 above it over
        /// 0.025 s each way, for about 0.42 s in all.
        /// </summary>
        public void JumpPlatform()
        {
            // Clear runs first so that an earlier bounce or camera tween does not fight this one;
            // because it sets isJump false, the flag is set again below.
            Clear();

            // The trail is hidden for the bounce and reopened in the final callback.
            manager.apperance.trailOpen = false;
            var carTrans = manager.carTrans;
            Vector3 localPosition = carTrans.localPosition;
            // Snaps the car to y 0 so that the first hop always starts from the ground.
            localPosition.y = 0;
            carTrans.localPosition = localPosition;
            float plus = 0;
            float time0 = 0.2f;
            float time1 = 0.05f;
            float time2 = 0.025f;
            isJump = true;
            tweenJumpPlatform = DOTween.Sequence()
            .Append(carTrans.transform.DOLocalMoveY(1 + plus, time0).SetEase(Ease.Linear))
            .Append(carTrans.DOLocalMoveY(carOffsetY, time0 / 3f).SetEase(Ease.Linear))
            .Append(carTrans.DOLocalMoveY(carOffsetY + 0.3f + plus, time1).SetEase(Ease.Linear))
            .Append(carTrans.DOLocalMoveY(carOffsetY, time1).SetEase(Ease.Linear))
            .Append(carTrans.DOLocalMoveY(carOffsetY + 0.15f + plus, time2).SetEase(Ease.Linear))
            .Append(carTrans.DOLocalMoveY(carOffsetY, time2).SetEase(Ease.Linear))
            .AppendCallback(() =>
            {
                // Clear kills with complete set to false, so an interrupted bounce never reaches
                // this callback: the trail stays closed and ChangeColorLanded is not sent.
                isJump = false;
                manager.apperance.trailOpen = true;
                GameEventHandler.Instance.Notify(game.mode.GameEvent.ChangeColorLanded);
            });
        }

        /// <summary>
        /// Pulls the camera to two thirds of its original local y and z while the field of view
        /// widens to 110 over 0.51 s, then returns both over 1.02 s. For example, an origin y of 3
        /// dips to 2 and then goes back to 3.
        /// </summary>
        void FlyEffect()
        {
            float duration = 0.51f;
            float txDuration = 1.02f;
            float scale = 0.6666667f;

            Clear();
            tweenMoveY = DOTween.Sequence()
                .Append(Camera.main.transform.DOLocalMoveY(originCameraLocalPos.y * scale, duration))
                .Append(Camera.main.transform.DOLocalMoveY(originCameraLocalPos.y, txDuration));

            tweenMoveZ = DOTween.Sequence()
                .Append(Camera.main.transform.DOLocalMoveZ(originCameraLocalPos.z * scale, duration))
                .Append(Camera.main.transform.DOLocalMoveZ(originCameraLocalPos.z, txDuration));

            tweenFov = DOTween.Sequence()
                .Append(Camera.main.DOFieldOfView(110, duration))
                .Append(Camera.main.DOFieldOfView(GameConfig.InitFov, txDuration));
        }

        /// <summary>
        /// Kills every stored sequence without completing it, so none of their callbacks fire, and
        /// clears isJump.
        /// </summary>
        public void Clear()
        {
            isJump = false;
            if (tweenJumpPlatform != null)
            {
                tweenJumpPlatform.Kill(false);
                tweenJumpPlatform = null;
            }
            if (tweenRotate != null)
            {
                tweenRotate.Kill(false);
                tweenRotate = null;
            }
            if (tweenFov != null)
            {
                tweenFov.Kill(false);
                tweenFov = null;
            }
            if (tweenMoveY != null)
            {
                tweenMoveY.Kill(false);
                tweenMoveY = null;
            }
            if (tweenMoveZ != null)
            {
                tweenMoveZ.Kill(false);
                tweenMoveZ = null;
            }
        }
    }
}
