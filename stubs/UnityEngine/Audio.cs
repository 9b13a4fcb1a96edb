// Stand-in for UnityEngine.AudioSource and AudioClip (Unity engine): silent, keeping the values set on them;
// a source plays from Play until Stop or Pause.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
    }
}
