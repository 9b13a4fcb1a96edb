// Stand-in for UnityEngine.ParticleSystem and the old particle components ParticleEmitter, ParticleRenderer,
// ParticleAnimator (Unity engine): inert, keeping the values set on them. No particle is emitted or simulated;
// a system plays from Play until Stop, and keeps the particles SetParticles gives it.
namespace UnityEngine
{
    public enum ParticleSystemSimulationSpace
    {
        Local = 0,
        World = 1,
    }

    public class ParticleSystem : Component
    {
        public struct Particle
        {
            public Vector3 position { get; set; }
            public Vector3 velocity { get; set; }
            public float lifetime { get; set; }
            public float startLifetime { get; set; }
            public float size { get; set; }
            public float rotation { get; set; }
            public Color32 color { get; set; }
        }

        Particle[] m_Particles = new Particle[0];
        bool m_Playing;
        bool m_Paused;

        public bool enableEmission { get; set; } = true;
        public float emissionRate { get; set; } = 10f;
        public int maxParticles { get; set; } = 1000;
        public ParticleSystemSimulationSpace simulationSpace { get; set; }
        public float duration { get; set; } = 5f;
        public bool loop { get; set; } = true;
        public bool playOnAwake { get; set; } = true;
        public float playbackSpeed { get; set; } = 1f;
        public float startDelay { get; set; }
        public float startLifetime { get; set; } = 5f;
        public float startSpeed { get; set; } = 5f;
        public float startSize { get; set; } = 1f;
        public float startRotation { get; set; }
        public Color startColor { get; set; } = Color.white;
        public float gravityModifier { get; set; }
        public float time { get; set; }
        public int particleCount { get { return m_Particles.Length; } }

        public bool isPlaying { get { return m_Playing && !m_Paused; } }
        public bool isPaused { get { return m_Paused; } }
        public bool isStopped { get { return !m_Playing && !m_Paused; } }

        ParticleSystem[] Targets(bool withChildren)
        {
            return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
        }

        public void Play() { Play(true); }

        public void Play(bool withChildren)
        {
            foreach (ParticleSystem ps in Targets(withChildren))
            {
                ps.m_Playing = true;
                ps.m_Paused = false;
            }
        }

        public void Stop() { Stop(true); }

        public void Stop(bool withChildren)
        {
            foreach (ParticleSystem ps in Targets(withChildren))
            {
                ps.m_Playing = false;
                ps.m_Paused = false;
            }
        }

        public void Pause() { Pause(true); }

        public void Pause(bool withChildren)
        {
            foreach (ParticleSystem ps in Targets(withChildren))
                if (ps.m_Playing) ps.m_Paused = true;
        }

        public void Clear() { Clear(true); }

        public void Clear(bool withChildren)
        {
            foreach (ParticleSystem ps in Targets(withChildren))
                ps.m_Particles = new Particle[0];
        }

        public bool IsAlive() { return IsAlive(true); }

        public bool IsAlive(bool withChildren)
        {
            foreach (ParticleSystem ps in Targets(withChildren))
                if (ps.m_Playing || ps.m_Particles.Length > 0) return true;
            return false;
        }

        public void Emit(int count) { }

        public void Simulate(float t) { }

        public void Simulate(float t, bool withChildren, bool restart) { }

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
        public bool enabled { get; set; } = true;
        public bool emit { get; set; } = true;
        public float minSize { get; set; } = 0.1f;
        public float maxSize { get; set; } = 0.1f;
        public float minEnergy { get; set; } = 3f;
        public float maxEnergy { get; set; } = 3f;
        public float minEmission { get; set; } = 50f;
        public float maxEmission { get; set; } = 50f;
        public bool useWorldSpace { get; set; } = true;
        public int particleCount { get { return 0; } }

        public void Emit() { }
        public void Emit(int count) { }
        public void ClearParticles() { }
    }

    public class ParticleRenderer : Renderer
    {
    }

    public class ParticleAnimator : Component
    {
        public bool autodestruct { get; set; }
        public bool doesAnimateColor { get; set; } = true;
        public Color[] colorAnimation { get; set; } = new Color[5];
    }
}
