// Stand-in for UnityEngine.Animator, AnimatorStateInfo, Animation, AnimationState, AnimationClip and WrapMode
// (Unity engine): inert, keeping the values set on them. Animation states are kept by name; nothing is sampled.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Once = 1,
        Loop = 2,
        PingPong = 4,
        Default = 0,
        ClampForever = 8,
        Clamp = 1,
    }

    public enum PlayMode
    {
        StopSameLayer = 0,
        StopAll = 4,
    }

    public class AnimationClip : Object
    {
        public float length { get; set; }
        public float frameRate { get; set; } = 60f;
        public WrapMode wrapMode { get; set; }
        public bool legacy { get; set; }
    }

    public class AnimationState
    {
        public string name { get; set; }
        public AnimationClip clip { get; set; }
        public bool enabled { get; set; }
        public float weight { get; set; }
        public float speed { get; set; } = 1f;
        public float time { get; set; }
        public WrapMode wrapMode { get; set; }
        public int layer { get; set; }
        public float length { get { return clip != null ? clip.length : 0f; } }

        public float normalizedTime
        {
            get { return length > 0f ? time / length : 0f; }
            set { time = value * length; }
        }
    }

    public class Animation : Behaviour, IEnumerable
    {
        List<AnimationState> m_States = new List<AnimationState>();

        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }
        public bool animatePhysics { get; set; }

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState s in m_States)
                    if (s.enabled) return true;
                return false;
            }
        }

        /// <summary>The state of that name; a state appears when first asked for.</summary>
        public AnimationState this[string name]
        {
            get
            {
                foreach (AnimationState s in m_States)
                    if (s.name == name) return s;
                var state = new AnimationState { name = name, clip = clip != null && clip.name == name ? clip : new AnimationClip { name = name }, wrapMode = wrapMode };
                m_States.Add(state);
                return state;
            }
        }

        public int GetClipCount() { return m_States.Count; }

        public void AddClip(AnimationClip clip, string newName) { this[newName].clip = clip; }

        public bool Play() { return clip != null && Play(clip.name); }

        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

        public bool Play(string animation, PlayMode mode)
        {
            AnimationState state = this[animation];
            foreach (AnimationState s in m_States)
                s.enabled = false;
            state.enabled = true;
            state.weight = 1f;
            state.time = 0f;
            return true;
        }

        public void CrossFade(string animation) { Play(animation); }

        public void CrossFade(string animation, float fadeLength) { Play(animation); }

        public void Stop()
        {
            foreach (AnimationState s in m_States)
            {
                s.enabled = false;
                s.time = 0f;
            }
        }

        public void Stop(string name)
        {
            this[name].enabled = false;
            this[name].time = 0f;
        }

        public bool IsPlaying(string name) { return this[name].enabled; }

        public void Sample() { }

        public IEnumerator GetEnumerator() { return m_States.GetEnumerator(); }
    }

    public struct AnimatorStateInfo
    {
        public int fullPathHash { get; set; }
        public int shortNameHash { get; set; }
        public float normalizedTime { get; set; }
        public float length { get; set; }
        public bool loop { get; set; }

        public bool IsName(string name) { return Animator.StringToHash(name) == shortNameHash || Animator.StringToHash(name) == fullPathHash; }
    }

    public enum AnimatorUpdateMode
    {
        Normal = 0,
        AnimatePhysics = 1,
        UnscaledTime = 2,
    }

    public class Animator : Behaviour
    {
        Dictionary<string, object> m_Parameters = new Dictionary<string, object>();
        int m_State;

        public float speed { get; set; } = 1f;
        public bool applyRootMotion { get; set; }
        public AnimatorUpdateMode updateMode { get; set; }
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public static int StringToHash(string name) { return name == null ? 0 : name.GetHashCode(); }

        T Get<T>(string name)
        {
            object value;
            return m_Parameters.TryGetValue(name, out value) ? (T)value : default(T);
        }

        public void SetTrigger(string name) { m_Parameters[name] = true; }
        public void ResetTrigger(string name) { m_Parameters[name] = false; }
        public void SetBool(string name, bool value) { m_Parameters[name] = value; }
        public bool GetBool(string name) { return Get<bool>(name); }
        public void SetFloat(string name, float value) { m_Parameters[name] = value; }
        public float GetFloat(string name) { return Get<float>(name); }
        public void SetInteger(string name, int value) { m_Parameters[name] = value; }
        public int GetInteger(string name) { return Get<int>(name); }

        public void Play(string stateName) { Play(stateName, -1, 0f); }
        public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }
        public void Play(string stateName, int layer, float normalizedTime) { m_State = StringToHash(stateName); }
        public void CrossFade(string stateName, float transitionDuration) { Play(stateName); }
        public void Rebind() { m_State = 0; }

        /// <summary>The state last played, at its start.</summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { fullPathHash = m_State, shortNameHash = m_State };
        }
    }

    public class RuntimeAnimatorController : Object
    {
    }
}
