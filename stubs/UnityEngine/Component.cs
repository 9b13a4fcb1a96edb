// Stand-in for UnityEngine.Component and Behaviour (Unity engine): the parts of a GameObject,
// with the component lookups, messages and the old Unity 4 shortcut properties the code uses.

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject
        {
            get { return m_GameObject; }
        }

        public Transform transform
        {
            get { return m_GameObject == null ? null : m_GameObject.transform; }
        }

        public string tag
        {
            get { return m_GameObject.tag; }
            set { m_GameObject.tag = value; }
        }

        /// <summary>Old API shortcuts: GetComponent of that type.</summary>
        public Renderer renderer
        {
            get { return GetComponent<Renderer>(); }
        }

        public Collider collider
        {
            get { return GetComponent<Collider>(); }
        }

        public Animation animation
        {
            get { return GetComponent<Animation>(); }
        }

        public T GetComponent<T>()
        {
            return m_GameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return m_GameObject.GetComponentInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return m_GameObject.GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return m_GameObject.GetComponentsInChildren<T>(includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return m_GameObject.GetComponentInParent<T>();
        }

        public void SendMessage(string methodName)
        {
            m_GameObject.SendMessage(methodName);
        }

        public void SendMessage(string methodName, object value)
        {
            m_GameObject.SendMessage(methodName, value);
        }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                    return;
                m_Enabled = value;
                var mb = this as MonoBehaviour;
                if (mb != null)
                    UnityPlayer.Refresh(mb);
            }
        }
    }
}
