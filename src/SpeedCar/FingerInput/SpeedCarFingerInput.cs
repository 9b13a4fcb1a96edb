using Control;
using Song.Unity;
using UnityEngine;

namespace SpeedCar.FingerInput
{
    /// <summary>
    /// Steering by finger: a drag on the screen arrives as the OnDrag message (delta in pixels) and
    /// is passed on in the next Update as a share of the screen width to CarManager.OnMoveInput.
    /// </summary>
    public class SpeedCarFingerInput : SingletonComponent<SpeedCarFingerInput>
    {
        float deltaX;

        void OnDrag(Vector2 delta)
        {
            deltaX += delta.x / Screen.width;
        }

        void Update()
        {
            if (deltaX != 0f)
            {
                SingletonScript<GameManager>.Instance.Car.OnMoveInput(deltaX);
                deltaX = 0f;
            }
        }

        /// <summary>
        /// Drops a drag not yet passed on, so it cannot move the car of the next run.
        /// </summary>
        public void Reset()
        {
            deltaX = 0f;
        }
    }
}
