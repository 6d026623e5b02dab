// A stand-in for the Unity engine (not the engine itself): components, scripts and transforms, written from the project's calls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A part attached to a game object.</summary>
    public partial class Component : Object
    {
        [NonSerialized] internal GameObject m_gameObject;

        public GameObject gameObject
        {
            get { return m_gameObject; }
        }

        public Transform transform
        {
            get { return m_gameObject.transform; }
        }

        public override string name
        {
            get { return m_gameObject.name; }
            set { m_gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return m_gameObject.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return m_gameObject.GetComponent(type);
        }

        /// <summary>Searches this object, then its children depth first (active ones unless includeInactive).</summary>
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> list = new List<T>();
            Collect(transform, includeInactive, list);
            return list.ToArray();
        }

        private static void Collect<T>(Transform t, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy)
                return;
            foreach (Component c in t.gameObject.m_components)
            {
                if (!c.m_destroyed && c is T)
                    list.Add((T)(object)c);
            }
            foreach (Transform child in t.m_children.ToArray())
                Collect(child, includeInactive, list);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.m_parent)
            {
                if (!t.gameObject.activeInHierarchy)
                    continue;
                T c = t.gameObject.GetComponent<T>();
                if (c != null)
                    return c;
            }
            return default(T);
        }
    }

    /// <summary>A component that can be enabled or disabled.</summary>
    public partial class Behaviour : Component
    {
        [SerializeField] private bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                    return;
                m_Enabled = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (mb != null && mb.m_awoken && m_gameObject.live)
                {
                    if (value)
                        Runtime.Enable(mb);
                    else
                        Runtime.Disable(mb);
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_Enabled && !m_destroyed && m_gameObject.activeInHierarchy; }
        }
    }

    /// <summary>A script: its messages (Awake, OnEnable, Start, Update...) are found by name and run by the host's frames.</summary>
    public partial class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool m_awoken;
        [NonSerialized] internal bool m_onEnableCalled;
        [NonSerialized] internal bool m_started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Runtime.StartCoroutine(this, routine);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return Runtime.StartCoroutine(this, Runtime.Invoke(this, methodName) as IEnumerator);
        }
    }

    /// <summary>Position, scale and place in the hierarchy (no rotation).</summary>
    public partial class Transform : Component
    {
        #region Fields
        [NonSerialized] internal Transform m_parent;
        [NonSerialized] internal List<Transform> m_children = new List<Transform>();
        [SerializeField] private Vector3 m_LocalPosition;
        [SerializeField] private Vector3 m_LocalScale = Vector3.one;
        #endregion

        #region Properties
        public virtual Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        public Vector3 position
        {
            get { return m_parent == null ? localPosition : m_parent.position + Vector3.Scale(m_parent.lossyScale, localPosition); }
            set
            {
                if (m_parent == null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 s = m_parent.lossyScale;
                Vector3 d = value - m_parent.position;
                localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
            }
        }

        public Vector3 lossyScale
        {
            get { return m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale); }
        }

        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get { return m_parent == null ? this : m_parent.root; }
        }

        public int childCount
        {
            get { return m_children.Count; }
        }
        #endregion

        #region Methods
        internal virtual void CopyFrom(Transform other)
        {
            m_LocalPosition = other.localPosition;
            m_LocalScale = other.m_LocalScale;
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        /// <summary>Moves this transform under another (or to the root); activation follows the new parent.</summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == m_parent)
                return;
            GameObject go = gameObject;
            bool was = go.live;
            Vector3 pos = position;
            Vector3 scale = lossyScale;
            if (m_parent != null)
                m_parent.m_children.Remove(this);
            m_parent = parent;
            if (parent != null)
                parent.m_children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                Vector3 s = parent == null ? Vector3.one : parent.lossyScale;
                localScale = new Vector3(s.x == 0 ? 0 : scale.x / s.x, s.y == 0 ? 0 : scale.y / s.y, s.z == 0 ? 0 : scale.z / s.z);
            }
            bool now = go.live;
            if (!was && now)
                Runtime.Activate(go);
            else if (was && !now)
                Runtime.Deactivate(go);
        }

        public Transform GetChild(int index)
        {
            return m_children[index];
        }

        /// <summary>Finds a direct child by name.</summary>
        public Transform FindChild(string n)
        {
            return m_children.Find(c => c.name == n);
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }

        public void SetSiblingIndex(int index)
        {
            if (m_parent == null)
                return;
            List<Transform> list = m_parent.m_children;
            list.Remove(this);
            list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
        }

        public int GetSiblingIndex()
        {
            return m_parent == null ? 0 : m_parent.m_children.IndexOf(this);
        }
        #endregion
    }

    /// <summary>A transform with a rectangle: anchors, pivot, size, position against its parent's rectangle.</summary>
    public partial class RectTransform : Transform
    {
        public enum Axis
        {
            Horizontal,
            Vertical
        }

        #region Fields
        [SerializeField] private Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
        [SerializeField] private Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
        [SerializeField] private Vector2 m_Pivot = new Vector2(0.5f, 0.5f);
        [SerializeField] private Vector2 m_SizeDelta = new Vector2(100f, 100f);
        [SerializeField] private Vector2 m_AnchoredPosition;
        [SerializeField] private float m_Z;
        #endregion

        #region Properties
        public Vector2 anchorMin { get { return m_AnchorMin; } set { m_AnchorMin = value; } }
        public Vector2 anchorMax { get { return m_AnchorMax; } set { m_AnchorMax = value; } }
        public Vector2 pivot { get { return m_Pivot; } set { m_Pivot = value; } }
        public Vector2 anchoredPosition { get { return m_AnchoredPosition; } set { m_AnchoredPosition = value; } }

        public Vector3 anchoredPosition3D
        {
            get { return new Vector3(m_AnchoredPosition.x, m_AnchoredPosition.y, m_Z); }
            set
            {
                m_AnchoredPosition = new Vector2(value.x, value.y);
                m_Z = value.z;
            }
        }

        /// <summary>The parent's rectangle; a root canvas (or a root without a rect parent) gets the screen.</summary>
        private Rect parentRect
        {
            get
            {
                RectTransform p = m_parent as RectTransform;
                if (p != null)
                    return p.rect;
                return new Rect(0f, 0f, Screen.width, Screen.height);
            }
        }

        /// <summary>The rectangle in local space, relative to the pivot.</summary>
        public Rect rect
        {
            get
            {
                Vector2 size;
                if (m_parent == null && m_gameObject.GetComponent<Canvas>() != null)
                    size = new Vector2(Screen.width, Screen.height);
                else
                    size = Vector2.Scale(parentRect.size, m_AnchorMax - m_AnchorMin) + m_SizeDelta;
                return new Rect(-m_Pivot.x * size.x, -m_Pivot.y * size.y, size.x, size.y);
            }
        }

        public override Vector3 localPosition
        {
            get
            {
                Rect pr = parentRect;
                Vector2 anchor = m_AnchorMin + Vector2.Scale(m_AnchorMax - m_AnchorMin, m_Pivot);
                Vector2 p = pr.min + Vector2.Scale(pr.size, anchor) + m_AnchoredPosition;
                return new Vector3(p.x, p.y, m_Z);
            }
            set
            {
                Rect pr = parentRect;
                Vector2 anchor = m_AnchorMin + Vector2.Scale(m_AnchorMax - m_AnchorMin, m_Pivot);
                m_AnchoredPosition = new Vector2(value.x, value.y) - pr.min - Vector2.Scale(pr.size, anchor);
                m_Z = value.z;
            }
        }
        #endregion

        #region Methods
        internal override void CopyFrom(Transform other)
        {
            localScale = other.localScale;
            localPosition = other.localPosition;
        }

        /// <summary>Sets the width or height, keeping anchors and pivot.</summary>
        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            int i = (int)axis;
            Vector2 d = m_SizeDelta;
            d[i] = size - parentRect.size[i] * (m_AnchorMax[i] - m_AnchorMin[i]);
            m_SizeDelta = d;
        }
        #endregion
    }
}
