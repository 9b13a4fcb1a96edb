/*
 * Spins the object about its local x axis at speed degrees per second, scaled by Time.deltaTime.
 */
using UnityEngine;
using brinenor.unity.extension;
using game.mode;
using Control;
using DG.Tweening;

namespace Car
{
    public class SpeedCarWheel : BaseMonoBehaviour
    {
        public float speed = 10;

        // Update is called once per frame
        void Update()
        {
            transform.Rotate(speed * Time.deltaTime, 0, 0);
        }
    }

}
