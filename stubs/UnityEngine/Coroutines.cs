// Stand-in for Unity's coroutine types (Unity engine): Coroutine, YieldInstruction, WaitForSeconds
// (scaled time), CustomYieldInstruction and AsyncOperation.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public void Reset()
        {
        }
    }

    /// <summary>
    /// An operation that completes over two frames: progress 0.9 at the end of the first, then its
    /// work is done and isDone is set.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        internal Action m_Complete;
        int m_Frames;

        public bool isDone { get; private set; }
        public float progress { get; private set; }

        internal AsyncOperation(Action complete)
        {
            m_Complete = complete;
            UnityPlayer.operations.Add(this);
        }

        /// <summary>Called at the end of each frame; true once done.</summary>
        internal bool Advance()
        {
            if (++m_Frames == 1)
            {
                progress = 0.9f;
                return false;
            }
            if (m_Complete != null)
                m_Complete();
            progress = 1f;
            isDone = true;
            return true;
        }
    }

    /// <summary>A running coroutine: a stack of enumerators (nested IEnumerator yields) and what it waits for.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        object m_Wait;
        float m_ResumeAt;
        int m_LastStep = -1;
        internal bool m_Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Stack.Push(routine);
        }

        /// <summary>Whether it may go on now (once a frame, after Update).</summary>
        internal bool Ready()
        {
            if (m_Done || m_LastStep == Time.frameCount)
                return false;
            if (m_Wait is WaitForSeconds)
                return Time.time + 1e-4f >= m_ResumeAt;
            if (m_Wait is Coroutine)
                return ((Coroutine)m_Wait).m_Done;
            if (m_Wait is AsyncOperation)
                return ((AsyncOperation)m_Wait).isDone;
            return true;
        }

        internal void Step()
        {
            m_LastStep = Time.frameCount;
            while (!m_Done)
            {
                if (m_Owner.m_Destroyed || !m_Owner.m_GameObject.activeInHierarchy)
                {
                    m_Done = true;
                    return;
                }
                var top = m_Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    m_Done = true;
                    return;
                }
                if (!more)
                {
                    m_Stack.Pop();
                    if (m_Stack.Count == 0)
                        m_Done = true;
                    continue;
                }
                var current = top.Current;
                if (current is IEnumerator)
                {
                    m_Stack.Push((IEnumerator)current);
                    continue;
                }
                m_Wait = current;
                if (current is WaitForSeconds)
                    m_ResumeAt = Time.time + ((WaitForSeconds)current).m_Seconds;
                return;
            }
        }
    }
}
