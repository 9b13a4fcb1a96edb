/*
 * Makes the car flash by turning all cached renderers on and off in turn while blinking is
 * running. Each toggle happens when acc reports true and time is not paused. The renderers array
 * must be filled, either in the inspector or by CachedRenderer, before Update or SetBlink touches
 * it. At a time scale of zero the car is forced visible.
 */
using UnityEngine;

namespace Car
{
    public class CarBlink : brinenor.unity.extension.BaseMonoBehaviour
    {
        public Renderer[] renderers;

        TimeAcc acc = new TimeAcc(0.1f, false);
        bool nextVisible = true;
        bool running;

        public void CachedRenderer()
        {
            renderers = GetComponentsInChildren<Renderer>();
        }

        void Update()
        {
            // Each pass applies nextVisible to every renderer and then flips it, so the renderers
            // alternate between shown and hidden.
            if (running && acc.Update() && renderers != null && Time.timeScale > 0)
            {
                for (int i = 0; i < renderers.Length; i++)
                {
                    renderers[i].enabled = nextVisible;
                }
                nextVisible = !nextVisible;
            }
            // While paused, the toggle above is skipped; this restores visibility if the pause
            // caught the car in its hidden phase.
            if (Time.timeScale == 0 && !nextVisible)
            {
                for (int i = 0; i < renderers.Length; i++)
                {
                    renderers[i].enabled = true;
                }
                nextVisible = true;
            }
        }

        /// <summary>
        /// Turning blinking off re-enables every renderer, so the car never stays hidden.
        /// </summary>
        public void SetBlink(bool running)
        {
            this.running = running;
            if (!running)
            {
                for (int i = 0; i < renderers.Length; i++)
                {
                    renderers[i].enabled = true;
                }
            }
        }
    }
}
