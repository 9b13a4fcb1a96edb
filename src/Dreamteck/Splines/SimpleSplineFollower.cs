using System;
using UnityEngine;

namespace Dreamteck.Splines
{
    /// <summary>
    /// Moves this object along its user's road by speed units a second while autoFollow is on,
    /// calling onMidReached at half the road and onEndReached at its end.
    /// </summary>
    public class SimpleSplineFollower : MonoBehaviour
    {
        public SimpleSplineUser user;
        public float speed;
        public float curDistance;
        public bool autoFollow;
        public Action onMidReached;
        public Action onEndReached;

        bool midReached;

        public bool HasSplineUser
        {
            get { return user != null; }
        }

        public Transform UserTransform
        {
            get { return user.transform; }
        }

        public float RoadDistance
        {
            get { return user.RoadDistance; }
        }

        public void Restart()
        {
            SetDistance(0f);
        }

        public void SetDistance(float distance)
        {
            curDistance = distance;
            midReached = distance >= RoadDistance / 2f;
            UpdatePosition();
        }

        void Update()
        {
            if (!autoFollow)
            {
                return;
            }
            curDistance = Mathf.Min(curDistance + speed * Time.deltaTime, RoadDistance);
            UpdatePosition();
            if (!midReached && curDistance >= RoadDistance / 2f)
            {
                midReached = true;
                onMidReached();
            }
            // The handler may put this follower on the next road.
            if (curDistance >= RoadDistance)
            {
                onEndReached();
            }
        }

        protected virtual void UpdatePosition()
        {
            transform.position = user.GetPosition(curDistance);
            transform.rotation = Quaternion.LookRotation(user.GetDirection(curDistance));
        }
    }
}
