/*
 * Pulls a ParticleSystem's live particles toward a target each frame. Awake caches the system and
 * a buffer sized to maxParticles. While the system plays, Update copies the particles out, lerps
 * each one toward target's localPosition and writes them back. Play(Transform) sets the target,
 * switches the system to local simulation space and starts playback if it is stopped.
 */
using UnityEngine;
using brinenor.unity.extension;

namespace UiScripts
{
    public class ParticleMove : BaseMonoBehaviour
    {
        private ParticleSystem ps;
        private ParticleSystem.Particle[] arrPar;
        private int arrCount;
        public Transform target;
        public float speed = 0.03f;
        // Use this for initialization

        void Awake()
        {
            ps = GetComponent<ParticleSystem>();
            arrPar = new ParticleSystem.Particle[ps.maxParticles];
        }

        // Update is called once per frame
        void Update()
        {
            if (target && ps && ps.isPlaying)
            {
                arrCount = ps.GetParticles(arrPar);
                Vector3 targetPos = target.localPosition;
                for (int i = 0; i < arrCount; i++)
                {

                    // Each frame closes a fixed fraction of the gap: speed 0.03 moves a particle
                    // that is 10 units away by 0.3, so particles slow near the target and the rate
                    // depends on frame rate.
                    arrPar[i].position = Vector3.Lerp(arrPar[i].position, targetPos, speed);
                }
                ps.SetParticles(arrPar, arrCount);
            }
        }

        public void Play()
        {
            if(ps.isStopped)
            {
                ps.Play(true);
            }
        }

        public void SetTarget(Transform target)
        {
            this.target = target;
            ps.simulationSpace= ParticleSystemSimulationSpace.Local;
        }

        public void Play(Transform transform)
        {
            SetTarget(transform);
            Play();
        }
    }
}
