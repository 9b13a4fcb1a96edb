/*
 * Switches between a separate skin-display light and the car's own light, keeping exactly one of
 * them on. Start caches the car from GameManager and selects play lighting.
 */
using Control;
using Song.Unity;
using UnityEngine;

namespace Control
{
    public class LightManager : SingletonScript<LightManager>
    {
        public Light skinCarLight;

        CarManager player;

        void Start()
        {
            player = SingletonScript<GameManager>.Instance.Car;
            SetPlay();
        }

        public void SetSkin()
        {
            skinCarLight.gameObject.SetActive(true);
            player.apperance.SetLight(false);
        }
        public void SetPlay()
        {
            skinCarLight.gameObject.SetActive(false);
            player.apperance.SetLight(true);
        }

    }
}
