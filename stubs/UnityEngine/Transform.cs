// Stand-in for UnityEngine (Unity 2018): Transform and RectTransform (hierarchy, Find, local/world position,
// rotation, scale). Written from the project's callers; not Unity's code.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        [SerializeField] Vector3 m_LocalPosition;
        [SerializeField] Quaternion m_LocalRotation = Quaternion.identity;
        [SerializeField] Vector3 m_LocalScale = Vector3.one;
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();

        #region Hierarchy
        /// <summary>
        /// Read-only in this stub, unlike Unity, where assigning parent reparents the transform as
        /// SetParent(value, true) does.
        /// </summary>
        public Transform parent { get { return _parent; } }
        public Transform root { get { return _parent == null ? this : _parent.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == _parent) return;
            Vector3 pos = position, scale = lossyScale; Quaternion rot = rotation;
            GameObject.ChangeActive(gameObject, () =>
            {
                if (_parent != null) _parent.children.Remove(this);
                _parent = p;
                if (p != null) p.children.Add(this);
            });
            if (!worldPositionStays) return;
            position = pos; rotation = rot;
            Vector3 ps = p == null ? Vector3.one : p.lossyScale;
            localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
        }
        /// <summary>Finds a child by name or by a path of names ("A/B"), inactive ones included.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                if (part == "") continue;
                t = t.children.Find(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }
        #endregion

        #region Position, rotation, scale
        public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
        public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
        public Vector3 position
        {
            get { return _parent == null ? m_LocalPosition : _parent.TransformPoint(m_LocalPosition); }
            set { m_LocalPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return _parent == null ? m_LocalRotation : _parent.rotation * m_LocalRotation; }
            set { m_LocalRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }
        /// <summary>
        /// Read-only in this stub, unlike Unity, where setting eulerAngles sets the world rotation.
        /// </summary>
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
        public Vector3 lossyScale { get { return _parent == null ? m_LocalScale : Vector3.Scale(_parent.lossyScale, m_LocalScale); } }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 inParent = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, p);
            return _parent == null ? inParent : _parent.TransformPoint(inParent);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 inParent = _parent == null ? p : _parent.InverseTransformPoint(p);
            Vector3 v = Quaternion.Inverse(m_LocalRotation) * (inParent - m_LocalPosition);
            return new Vector3(Div(v.x, m_LocalScale.x), Div(v.y, m_LocalScale.y), Div(v.z, m_LocalScale.z));
        }

        public void Translate(float x, float y, float z, Space relativeTo = Space.Self) { Translate(new Vector3(x, y, z), relativeTo); }
        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            position += relativeTo == Space.World ? translation : rotation * translation;
        }
        public void Rotate(Vector3 axis, float angle, Space relativeTo = Space.Self)
        {
            if (relativeTo == Space.Self) m_LocalRotation = m_LocalRotation * Quaternion.AngleAxis(angle, axis);
            else rotation = Quaternion.AngleAxis(angle, axis) * rotation;
        }
        /// <summary>Turns the object by angle degrees about a world axis through a world point.</summary>
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
        #endregion

        static float Div(float a, float b) { return b == 0 ? 0 : a / b; }
    }

    /// <summary>Every GameObject of the stand-in carries a RectTransform, so that UI code finds one everywhere.</summary>
    public class RectTransform : Transform
    {
        [SerializeField] Vector2 m_SizeDelta = new Vector2(100, 100);
        public Vector2 sizeDelta { get { return m_SizeDelta; } set { m_SizeDelta = value; } }
    }
}
