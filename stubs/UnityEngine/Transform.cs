// Stand-in for UnityEngine's Transform (Unity engine, not rebuilt): TRS hierarchy with world/local conversion and child management.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum Space
    {
        World = 0, Self = 1
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal List<Transform> m_Children = new List<Transform>();
        private Vector3 m_LocalPosition;
        private Quaternion m_LocalRotation = Quaternion.identity;
        private Vector3 m_LocalScale = Vector3.one;

        protected internal Transform()
        {
        }

        public bool hasChanged { get; set; } = true;

        public Vector3 localPosition
        {
            get => m_LocalPosition;
            set => (m_LocalPosition, hasChanged) = (value, true);
        }

        public Quaternion localRotation
        {
            get => m_LocalRotation;
            set => (m_LocalRotation, hasChanged) = (value.normalized, true);
        }

        public Vector3 localScale
        {
            get => m_LocalScale;
            set => (m_LocalScale, hasChanged) = (value, true);
        }

        public Vector3 position
        {
            get => m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition);
            set => localPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation;
            set => localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        public Vector3 localEulerAngles
        {
            get => m_LocalRotation.eulerAngles;
            set => localRotation = Quaternion.Euler(value);
        }

        public Vector3 right
        {
            get => rotation * Vector3.right;
            set => rotation = Quaternion.FromToRotation(Vector3.right, value);
        }

        public Vector3 up
        {
            get => rotation * Vector3.up;
            set => rotation = Quaternion.FromToRotation(Vector3.up, value);
        }

        public Vector3 forward
        {
            get => rotation * Vector3.forward;
            set => rotation = Quaternion.LookRotation(value);
        }

        public Transform parent
        {
            get => m_Parent;
            set => SetParent(value, true);
        }

        public Vector3 lossyScale => m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale);
        public Transform root => m_Parent == null ? this : m_Parent.root;
        public int childCount => m_Children.Count;

        public Vector3 TransformPoint(Vector3 position) => TransformVector(position, true);
        public Vector3 TransformPoint(float x, float y, float z) => TransformPoint(new Vector3(x, y, z));
        public Vector3 InverseTransformPoint(Vector3 position) => InverseTransformVector(position, true);
        public Vector3 InverseTransformPoint(float x, float y, float z) => InverseTransformPoint(new Vector3(x, y, z));
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
        public Vector3 TransformDirection(float x, float y, float z) => TransformDirection(new Vector3(x, y, z));
        public Vector3 TransformVector(Vector3 vector) => TransformVector(vector, false);
        public Vector3 InverseTransformVector(Vector3 vector) => InverseTransformVector(vector, false);

        // Local TRS: scale, then rotate, then translate (points only); repeated up the parent chain.
        private Vector3 TransformVector(Vector3 v, bool point)
        {
            v = m_LocalRotation * Vector3.Scale(m_LocalScale, v) + (point ? m_LocalPosition : Vector3.zero);
            return m_Parent == null ? v : m_Parent.TransformVector(v, point);
        }

        private Vector3 InverseTransformVector(Vector3 v, bool point)
        {
            v = Quaternion.Inverse(m_LocalRotation) * ((m_Parent == null ? v : m_Parent.InverseTransformVector(v, point)) - (point ? m_LocalPosition : Vector3.zero));
            return DivScale(v, m_LocalScale);
        }

        private static Vector3 DivScale(Vector3 v, Vector3 s) => new Vector3(s.x != 0f ? v.x / s.x : 0f, s.y != 0f ? v.y / s.y : 0f, s.z != 0f ? v.z / s.z : 0f);

        public void Translate(Vector3 translation) => Translate(translation, Space.Self);
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z), Space.Self);
        public void Translate(float x, float y, float z, Space relativeTo) => Translate(new Vector3(x, y, z), relativeTo);
        public void Translate(Vector3 translation, Space relativeTo) => position += relativeTo == Space.World ? translation : TransformDirection(translation);
        public void Translate(Vector3 translation, Transform relativeTo) => position += relativeTo != null ? relativeTo.TransformDirection(translation) : translation;
        public void Rotate(Vector3 eulers) => Rotate(eulers, Space.Self);
        public void Rotate(float xAngle, float yAngle, float zAngle) => Rotate(new Vector3(xAngle, yAngle, zAngle), Space.Self);
        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo) => Rotate(new Vector3(xAngle, yAngle, zAngle), relativeTo);
        public void Rotate(Vector3 eulers, Space relativeTo) => Rotate(Quaternion.Euler(eulers), relativeTo);
        public void Rotate(Vector3 axis, float angle) => Rotate(Quaternion.AngleAxis(angle, axis), Space.Self);
        public void Rotate(Vector3 axis, float angle, Space relativeTo) => Rotate(Quaternion.AngleAxis(angle, axis), relativeTo);

        private void Rotate(Quaternion q, Space relativeTo)
        {
            if (relativeTo == Space.Self)
            {
                localRotation = m_LocalRotation * q;
            }
            else
            {
                rotation = q * rotation;
            }
        }

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == m_Parent)
            {
                return;
            }
            if (parent != null && parent.IsChildOf(this))
            {
                Debug.LogError("Cannot make '" + name + "' a child of itself or of one of its children.");
                return;
            }
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            bool wasActive = m_GameObject.activeInHierarchy;
            DetachRaw();
            if (parent != null)
            {
                AttachRaw(parent);
            }
            if (worldPositionStays)
            {
                (position, rotation, localScale) = (wp, wr, parent == null ? ws : DivScale(ws, parent.lossyScale));
            }
            hasChanged = true;
            if (wasActive != m_GameObject.activeInHierarchy)
            {
                EngineLoop.RefreshTree(m_GameObject);
            }
        }

        internal void AttachRaw(Transform parent)
        {
            m_Parent = parent;
            parent.m_Children.Add(this);
        }

        internal void DetachRaw()
        {
            m_Parent?.m_Children.Remove(this);
            m_Parent = null;
        }

        internal void TakeOver(Transform old)
        {
            (m_LocalPosition, m_LocalRotation, m_LocalScale, m_Parent, m_Children) = (old.m_LocalPosition, old.m_LocalRotation, old.m_LocalScale, old.m_Parent, old.m_Children);
            if (m_Parent != null)
            {
                m_Parent.m_Children[m_Parent.m_Children.IndexOf(old)] = this;
            }
            m_Children.ForEach(child => child.m_Parent = this);
        }

        internal override void ResetForClone(GameObject owner)
        {
            base.ResetForClone(owner);
            (m_Parent, m_Children) = (null, new List<Transform>());
        }

        public Transform GetChild(int index) => index >= 0 && index < m_Children.Count ? m_Children[index] : throw new UnityException("Transform child out of bounds");
        public bool IsChildOf(Transform parent) => ReferenceEquals(this, parent) || m_Parent != null && m_Parent.IsChildOf(parent);
        public IEnumerator GetEnumerator() => m_Children.ToArray().GetEnumerator();

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/').Where(p => p.Length > 0))
            {
                t = t?.m_Children.FirstOrDefault(child => child.name == part);
            }
            return t;
        }
    }
}
