// Stand-in for Unity's Transform and RectTransform: the object hierarchy and local/world placement.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        [NonSerialized] Transform m_Parent;
        [SerializeField] Vector3 m_LocalPosition;
        [SerializeField] Quaternion m_LocalRotation = Quaternion.identity;
        [SerializeField] Vector3 m_LocalScale = Vector3.one;

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Transform root => m_Parent is null ? this : m_Parent.root;

        /// <summary>
        /// Read-only in this stub, unlike Unity, where assigning parent reparents the object.
        /// </summary>
        public Transform parent => m_Parent;

        /// <summary>Keeps the local placement (Unity's worldPositionStays false).</summary>
        internal void SetParent(Transform value)
        {
            if (ReferenceEquals(value, m_Parent)) return;
            bool was = gameObject.activeInHierarchy;
            m_Parent?.children.Remove(this);
            m_Parent = value;
            value?.children.Add(this);
            if (gameObject.inScene && was != gameObject.activeInHierarchy) PlayerLoop.Refresh(gameObject);
        }

        public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
        public Quaternion localRotation { get => m_LocalRotation; set => m_LocalRotation = value; }
        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }

        public Vector3 lossyScale => m_Parent is null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale);

        public Vector3 position
        {
            get => m_Parent is null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition);
            set => m_LocalPosition = m_Parent is null ? value : m_Parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => m_Parent is null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation;
            set => m_LocalRotation = m_Parent is null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
        }

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale, v = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
        }
    }

    /// <summary>Every object's transform is a RectTransform here (UI and scene objects alike).</summary>
    public class RectTransform : Transform
    {
        /// <summary>
        /// Here this is only localPosition; in Unity it is measured from the anchors' reference
        /// point, so the two agree only when the anchors and pivot line up with the parent's pivot.
        /// </summary>
        public Vector3 anchoredPosition3D { get => localPosition; set => localPosition = value; }
    }
}
