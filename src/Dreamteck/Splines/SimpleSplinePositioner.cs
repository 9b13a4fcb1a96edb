using UnityEngine;

namespace Dreamteck.Splines
{
    /// <summary>
    /// Places this object on its user's road, facing along it, whenever position is set: by
    /// distance, or by percent of the road length.
    /// </summary>
    public class SimpleSplinePositioner : MonoBehaviour
    {
        public SimpleSplineUser user;
        public SplinePositioner.Mode mode = SplinePositioner.Mode.Distance;
        public float _position;

        public float position
        {
            get { return _position; }
            set
            {
                _position = value;
                float distance = mode == SplinePositioner.Mode.Percent ? value * user.RoadDistance : value;
                transform.position = user.GetPosition(distance);
                transform.rotation = Quaternion.LookRotation(user.GetDirection(distance));
            }
        }

        public void SetDistance(float distance)
        {
            mode = SplinePositioner.Mode.Distance;
            position = distance;
        }
    }
}
