// Stand-in for UnityEngine.Transform (Unity engine): a real hierarchy with local position,
// rotation and scale, the world values worked out through the parents, and Find by name or path.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        Vector3 m_LocalPosition = Vector3.zero;
        Quaternion m_LocalRotation = Quaternion.identity;
        Vector3 m_LocalScale = Vector3.one;

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(parent, m_Parent))
                return;
            var position = this.position;
            var rotation = this.rotation;
            var scale = lossyScale;
            if (m_Parent != null)
                m_Parent.m_Children.Remove(this);
            m_Parent = parent;
            if (parent != null)
                parent.m_Children.Add(this);
            if (worldPositionStays)
            {
                this.position = position;
                this.rotation = rotation;
                var parentScale = parent == null ? Vector3.one : parent.lossyScale;
                m_LocalScale = new Vector3(Div(scale.x, parentScale.x), Div(scale.y, parentScale.y), Div(scale.z, parentScale.z));
            }
            UnityPlayer.RefreshTree(gameObject);
        }

        static float Div(float a, float b)
        {
            return b == 0f ? 0f : a / b;
        }

        public Transform root
        {
            get { return m_Parent == null ? this : m_Parent.root; }
        }

        public int childCount
        {
            get { return m_Children.Count; }
        }

        public Transform GetChild(int index)
        {
            return m_Children[index];
        }

        public int GetSiblingIndex()
        {
            // A root object always gives 0 here; Unity gives its place among the scene's root
            // objects.
            return m_Parent == null ? 0 : m_Parent.m_Children.IndexOf(this);
        }

        public IEnumerator GetEnumerator()
        {
            return m_Children.ToArray().GetEnumerator();
        }

        /// <summary>
        /// The child of that name, or a path "a/b"; on a placeholder object a missing child is
        /// created (a placeholder too), otherwise null.
        /// </summary>
        public Transform Find(string name)
        {
            var t = this;
            foreach (var part in name.Split('/'))
            {
                Transform next = null;
                foreach (var c in t.m_Children)
                    if (c.gameObject.name == part)
                    {
                        next = c;
                        break;
                    }
                if (next == null)
                {
                    if (!t.gameObject.IsPlaceholder)
                        return null;
                    UnityPlayer.suspend++;
                    var go = new GameObject(part);
                    go.IsPlaceholder = true;
                    go.layer = t.gameObject.layer;
                    go.transform.SetParent(t, false);
                    UnityPlayer.suspend--;
                    next = go.transform;
                }
                t = next;
            }
            return t;
        }

        /// <summary>Old API name of Find.</summary>
        public Transform FindChild(string name)
        {
            return Find(name);
        }

        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return m_LocalRotation; }
            set { m_LocalRotation = value; }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return m_LocalRotation.eulerAngles; }
            set { m_LocalRotation = Quaternion.Euler(value); }
        }

        public Vector3 position
        {
            get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
            set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
            set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        /// <summary>
        /// Internal here, while Unity makes lossyScale public.
        /// </summary>
        internal Vector3 lossyScale
        {
            get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
            set { rotation = Quaternion.LookRotation(value); }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        public Vector3 TransformPoint(Vector3 position)
        {
            var p = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, position);
            return m_Parent == null ? p : m_Parent.TransformPoint(p);
        }

        public Vector3 InverseTransformPoint(Vector3 position)
        {
            var p = m_Parent == null ? position : m_Parent.InverseTransformPoint(position);
            p = Quaternion.Inverse(m_LocalRotation) * (p - m_LocalPosition);
            return new Vector3(Div(p.x, m_LocalScale.x), Div(p.y, m_LocalScale.y), Div(p.z, m_LocalScale.z));
        }

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(float x, float y, float z)
        {
            position += rotation * new Vector3(x, y, z);
        }

        /// <summary>Turns about the object's own axes by Euler angles in degrees.</summary>
        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            m_LocalRotation = m_LocalRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        public void LookAt(Vector3 worldPosition)
        {
            var dir = worldPosition - position;
            if (dir.sqrMagnitude > 0f)
                rotation = Quaternion.LookRotation(dir);
        }
    }
}
