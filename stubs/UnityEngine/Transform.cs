// Stand-in for UnityEngine.Transform and RectTransform: parent, children and local values. There is
// no world maths: position is localPosition, and rotation is one stored set of euler angles.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        [SerializeField] Vector3 m_LocalPosition;
        [SerializeField] Vector3 m_LocalScale = Vector3.one;
        [SerializeField] Vector3 m_EulerAngles;

        public Transform parent { get => m_Parent; set => SetParent(value); }

        /// <summary>Moves this under parent (null: a scene root). Values stay as they are.</summary>
        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            Reparent(parent);
            PlayerLoop.AwakeTree(gameObject);
        }

        // Changes the hierarchy only; no messages.
        internal void Reparent(Transform parent)
        {
            if (ReferenceEquals(parent, m_Parent)) return;
            if (m_Parent is null) PlayerLoop.RemoveRoot(gameObject);
            else m_Parent.m_Children.Remove(this);
            m_Parent = parent;
            if (parent is null) PlayerLoop.AddRoot(gameObject);
            else parent.m_Children.Add(this);
        }

        public Transform GetChild(int index) => m_Children[index];
        public int childCount => m_Children.Count;

        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
        public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
        public Vector3 position { get => m_LocalPosition; set => m_LocalPosition = value; }
        public Vector3 localEulerAngles { get => m_EulerAngles; set => m_EulerAngles = value; }
        public Vector3 eulerAngles { get => m_EulerAngles; set => m_EulerAngles = value; }
        public Quaternion rotation { get => Quaternion.Euler(m_EulerAngles); set => m_EulerAngles = value.eulerAngles; }
        public Quaternion localRotation { get => Quaternion.Euler(m_EulerAngles); set => m_EulerAngles = value.eulerAngles; }
    }

    public class RectTransform : Transform
    {
        [SerializeField] Vector2 m_SizeDelta;
        [SerializeField] Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

        /// <summary>x and y of localPosition.</summary>
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        public Vector2 sizeDelta { get => m_SizeDelta; set => m_SizeDelta = value; }
        public Vector2 pivot { get => m_Pivot; set => m_Pivot = value; }
    }
}
