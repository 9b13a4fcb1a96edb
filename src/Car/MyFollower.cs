/*
 * Spline follower that also yaws the car model as it slides sideways. After each base position
 * update, NewTurn compares carTrans's local x with the value from the previous update. No real
 * change turns the car back to straight, while a leftward or rightward step tweens a yaw that
 * grows with the step, capped at 24 degrees. dir and lastGap decide whether a new tween is started
 * or the current one keeps running. If no car transform is assigned, the one holding the first
 * child BoxCollider is used.
 */
using UnityEngine;
using Dreamteck.Splines;
using DG.Tweening;
using brinenor.unity.extension;
namespace Car
{
    public class MyFollower : SimpleSplineFollower
    {
        public enum DirEnum
        {
            Forward = 0,

            Left = 1,

            Right = 2,
        }
        public Transform carTrans;
        public DirEnum dir;
        Vector3 euler = Vector3.zero;
        float offset;
        float lastY;
        float lastX;
        Tweener tweenRotate;

        void Awake()
        {
            if (carTrans == null)
            {
                var bc = transform.GetComponentInChildren<BoxCollider>();
                if (bc)
                {
                    carTrans = bc.transform;
                }
            }
        }

        /// <summary>
        /// The turn is evaluated only after the base class has placed the follower, so it reacts to
        /// the latest sideways offset.
        /// </summary>
        protected override void UpdatePosition()
        {
            base.UpdatePosition();

            NewTurn();
        }

        /// <summary>
        /// Scaled sideways step of the last update, or 0 when going straight; it is compared with
        /// the new step to decide on a re-tween.
        /// </summary>
        float lastGap = 0;

        void NewTurn()
        {
            Vector3 localPosition = carTrans.transform.localPosition;

            var x = localPosition.x;
            euler.x = euler.z = euler.y = 0f;
            float time = 0.2f;
            float add = 24;
            // A local x change under 0.01 counts as straight ahead.
            if (Mathf.Abs(x - lastX) < 0.01)
            {
                //正前方
                if (dir != DirEnum.Forward)
                {
                    KillRot();
                    // Straightening takes 0.1 s and starts only on the switch into Forward, not on
                    // every straight update.
                    tweenRotate = carTrans.DOLocalRotate(Vector3.zero, 0.1f);
                    dir = DirEnum.Forward;
                }
                lastGap = 0;
            }
            else
            {

                // The sideways step is scaled by 1.5. For example, a step of 0.4 gives dis 0.6 and
                // a yaw of 24 × 0.6 = 14.4 degrees; any step of 0.667 or more reaches the
                // 24-degree cap.
                float dis = Mathf.Abs(x - lastX) * 1.5f;
                if (x < lastX)
                {
                    // A new tween starts only on a switch to Left or when the step grows; a
                    // shrinking step leaves the larger angle in place until the car goes straight.
                    if (dir != DirEnum.Left || dis > lastGap)
                    {
                        KillRot();
                        //往左
                        float y = Mathf.Clamp(360 - add * dis, 360 - add, 360);

                        tweenRotate = carTrans.DOLocalRotate(new Vector3(0, y, 0), time);
                        dir = DirEnum.Left;

                    }
                }
                else
                {
                    if (dir != DirEnum.Right || dis > lastGap)
                    {
                        KillRot();
                        //往右
                        float y = Mathf.Clamp(add * dis, 0, add);

                        tweenRotate = carTrans.DOLocalRotate(new Vector3(0, y, 0), time);
                        dir = DirEnum.Right;

                    }
                }
                // Stored whether or not a tween was restarted, so the next comparison uses the
                // latest step.
                lastGap = dis;
            }

            lastX = x;
        }

        /// <summary>
        /// Stops the rotation tween without completing it, so the next rotation starts from the
        /// current angle.
        /// </summary>
        void KillRot()
        {
            if (tweenRotate != null)
            {
                tweenRotate.Kill(false);
            }
        }

        /// <summary>
        /// 已废弃
        /// </summary>
        void OldTurn()
        {
            //转弯效果
            Vector3 euler_angles = transform.eulerAngles;
            if (Mathf.Abs(euler_angles.y - lastY) < 0.01)
            {
                dir = DirEnum.Forward;
            }
            else
            {
                dir = DirEnum.Forward;
                if (transform.eulerAngles.y > lastY)
                {//往右
                    dir = DirEnum.Right;
                }
                else if (transform.eulerAngles.y < lastY)
                { 
                    dir = DirEnum.Left;
                }
            }


            lastY = transform.eulerAngles.y;
            euler.x = euler.z = 0;
            switch (dir)
            {
                case DirEnum.Forward:
                    euler.y = 0;
                    break;
                case DirEnum.Left:
                    euler.y = 355;
                    break;
                case DirEnum.Right:
                    euler.y = 5;
                    break;
            }
        }
    }
}
