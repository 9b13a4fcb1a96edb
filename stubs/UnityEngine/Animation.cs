// Stand-in for UnityEngine.Animator, Animation, AnimationState, AnimationClip and WrapMode (Unity engine):
// inert, keeping the values set on them. Animation states are kept by name; nothing is sampled.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Loop = 2,
    }

    public class AnimationClip : Object
    {
        public float length { get; set; }
    }

    public class AnimationState
    {
        public string name { get; set; }
        public AnimationClip clip { get; set; }
        public bool enabled { get; set; }
        public float weight { get; set; }
        public float time { get; set; }
        public WrapMode wrapMode { get; set; }
        public float length { get { return clip != null ? clip.length : 0f; } }

        public float normalizedTime
        {
            get { return length > 0f ? time / length : 0f; }
            set { time = value * length; }
        }
    }

    public class Animation : Behaviour
    {
        List<AnimationState> m_States = new List<AnimationState>();

        public AnimationClip clip { get; set; }

        /// <summary>The state of that name; a state (with a blank clip of that name) appears when first asked for.</summary>
        public AnimationState this[string name]
        {
            get
            {
                foreach (AnimationState s in m_States)
                    if (s.name == name) return s;
                var state = new AnimationState { name = name, clip = new AnimationClip { name = name } };
                m_States.Add(state);
                return state;
            }
        }

        public void Stop()
        {
            foreach (AnimationState s in m_States)
            {
                s.enabled = false;
                s.time = 0f;
            }
        }
    }

    public class Animator : Behaviour
    {
        public void Play(string stateName) { }
    }
}
