// Stand-in for UnityEngine.AudioSource, AudioClip and AudioListener (Unity engine): silent, keeping the values
// set on them; a source plays until stopped (a non-looping source stops when its clip's length has passed).
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; }
        public int samples { get; set; }
        public int channels { get; set; } = 1;
        public int frequency { get; set; } = 44100;
        public bool isReadyToPlay { get { return true; } }
    }

    public class AudioSource : Behaviour
    {
        bool m_Playing;
        bool m_Paused;
        float m_StartTime;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public int priority { get; set; } = 128;
        public bool ignoreListenerPause { get; set; }
        public bool ignoreListenerVolume { get; set; }
        public float spatialBlend { get; set; }

        public float time
        {
            get { return m_Playing ? Time.time - m_StartTime : 0f; }
            set { m_StartTime = Time.time - value; }
        }

        /// <summary>True from Play until Stop (or until a non-looping clip has run its length).</summary>
        public bool isPlaying
        {
            get
            {
                if (m_Playing && !m_Paused && !loop && clip != null && clip.length > 0f && Time.time - m_StartTime >= clip.length)
                    m_Playing = false;
                return m_Playing && !m_Paused;
            }
        }

        public void Play()
        {
            m_Playing = true;
            m_Paused = false;
            m_StartTime = Time.time;
        }

        public void Play(ulong delay) { Play(); }

        public void Stop()
        {
            m_Playing = false;
            m_Paused = false;
        }

        public void Pause() { m_Paused = true; }

        public void UnPause() { m_Paused = false; }

        public void PlayOneShot(AudioClip clip) { }

        public void PlayOneShot(AudioClip clip, float volumeScale) { }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }
}
