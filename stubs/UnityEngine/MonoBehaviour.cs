// Stand-in for UnityEngine.MonoBehaviour (Unity engine): the script base class. The message calls
// (Awake, OnEnable, Start, Update, ...) are made by UnityPlayer; coroutines run on the frame loop.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_Live;
        internal bool m_Started;

        /// <summary>Runs to the first yield now; null (with an error) on an inactive object, as in Unity.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (m_GameObject == null || !m_GameObject.activeInHierarchy || !m_GameObject.InScene)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine);
            UnityPlayer.coroutines.Add(co);
            co.Step();
            return co;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.m_Owner == this)
                routine.m_Done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (var co in UnityPlayer.coroutines)
                if (co.m_Owner == this)
                    co.m_Done = true;
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
