// Stand-in for UnityEngine.ParticleSystem and the old ParticleEmitter (Unity engine): inert, keeping the values
// set on them. No particle is emitted or simulated; a system plays from Play until Stop, and keeps the particles
// SetParticles gives it.
namespace UnityEngine
{
    public enum ParticleSystemSimulationSpace
    {
        Local = 0,
    }

    public class ParticleSystem : Component
    {
        public struct Particle
        {
            public Vector3 position { get; set; }
        }

        Particle[] m_Particles = new Particle[0];
        bool m_Playing;

        public bool enableEmission { get; set; } = true;
        public int maxParticles { get; set; } = 1000;
        public ParticleSystemSimulationSpace simulationSpace { get; set; }

        public bool isPlaying { get { return m_Playing; } }
        public bool isStopped { get { return !m_Playing; } }

        ParticleSystem[] Targets(bool withChildren)
        {
            return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
        }

        public void Play() { Play(true); }

        public void Play(bool withChildren)
        {
            foreach (ParticleSystem ps in Targets(withChildren))
                ps.m_Playing = true;
        }

        public void Stop()
        {
            foreach (ParticleSystem ps in Targets(true))
                ps.m_Playing = false;
        }

        public int GetParticles(Particle[] particles)
        {
            int n = System.Math.Min(particles.Length, m_Particles.Length);
            System.Array.Copy(m_Particles, particles, n);
            return n;
        }

        public void SetParticles(Particle[] particles, int size)
        {
            m_Particles = new Particle[System.Math.Min(size, maxParticles)];
            System.Array.Copy(particles, m_Particles, m_Particles.Length);
        }
    }

    /// <summary>The old particle emitter.</summary>
    public class ParticleEmitter : Component
    {
        public bool emit { get; set; } = true;
    }
}
