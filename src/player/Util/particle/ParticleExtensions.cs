using UnityEngine;

namespace player.Util.particle
{
    public static class ParticleExtensions
    {
        /// <summary>
        /// Plays every particle system on the object and its children.
        /// </summary>
        public static void Play(this GameObject go)
        {
            foreach (ParticleSystem particle in go.GetComponentsInChildren<ParticleSystem>())
            {
                particle.Play();
            }
        }
    }
}
