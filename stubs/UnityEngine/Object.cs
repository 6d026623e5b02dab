// A stand-in for the Unity engine (not the engine itself): objects and game objects, written from the project's calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Base of every engine object; a destroyed object compares equal to null.</summary>
    public partial class Object
    {
        #region Fields
        [NonSerialized] internal bool m_destroyed;
        [NonSerialized] private string m_name = "";
        [NonSerialized] private readonly int m_id = ++s_lastId;
        private static int s_lastId;
        #endregion

        #region Properties
        /// <summary>The object's name; a component shares its game object's name.</summary>
        public virtual string name
        {
            get { return m_name; }
            set { m_name = value; }
        }
        #endregion

        #region Methods
        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (other != null && ReferenceEquals(o, null))
                return false;
            return this == o;
        }

        public override int GetHashCode()
        {
            return m_id;
        }

        internal static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.m_destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn)
                return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        /// <summary>Destroys the object at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (!IsNull(obj))
                Runtime.pending.Add(obj);
        }

        /// <summary>Destroys the object at once.</summary>
        public static void DestroyImmediate(Object obj)
        {
            Runtime.DestroyNow(obj);
        }

        /// <summary>Keeps the object's root when a scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
            if (go != null)
                go.transform.root.gameObject.m_kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (Object o in Runtime.FindAll(type))
                return o;
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> list = new List<T>();
            foreach (Object o in Runtime.FindAll(typeof(T)))
                list.Add((T)o);
            return list.ToArray();
        }

        /// <summary>Copies a game object with its children and components (or a component's game object, or an asset).</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Clone(original);
        }
        #endregion
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    /// <summary>A node of the scene: a transform, components, an active flag.</summary>
    public sealed partial class GameObject : Object
    {
        #region Fields
        [NonSerialized] internal List<Component> m_components = new List<Component>();
        [NonSerialized] internal bool m_activeSelf = true;
        [NonSerialized] internal bool m_kept;
        [NonSerialized] internal bool m_asset;
        public int layer;
        #endregion

        #region Constructors
        public GameObject(string name)
        {
            this.name = name;
            Transform t = new Transform();
            t.m_gameObject = this;
            m_components.Add(t);
            Runtime.objects.Add(this);
        }

        /// <summary>Builds an empty object with no transform (used by Instantiate).</summary>
        internal GameObject(bool bare)
        {
            Runtime.objects.Add(this);
        }
        #endregion

        #region Properties
        public Transform transform
        {
            get { return (Transform)m_components[0]; }
        }

        public bool activeSelf
        {
            get { return m_activeSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (m_destroyed || !m_activeSelf)
                    return false;
                Transform p = transform.m_parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        /// <summary>Active in the scene: not destroyed, active in hierarchy, not a registered asset.</summary>
        internal bool live
        {
            get { return activeInHierarchy && !transform.root.gameObject.m_asset; }
        }
        #endregion

        #region Methods
        public void SetActive(bool value)
        {
            if (m_activeSelf == value)
                return;
            bool was = live;
            m_activeSelf = value;
            bool now = live;
            if (!was && now)
                Runtime.Activate(this);
            else if (was && !now)
                Runtime.Deactivate(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>Adds a component (and those it requires); on an active object its Awake and OnEnable run at once.</summary>
        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform))
                return transform;
            bool rect = typeof(RectTransform).IsAssignableFrom(type);
            if (rect || typeof(EventSystems.UIBehaviour).IsAssignableFrom(type) || typeof(Canvas).IsAssignableFrom(type) || typeof(CanvasGroup).IsAssignableFrom(type))
            {
                if (!(transform is RectTransform))
                    ReplaceTransform(new RectTransform());
                if (rect)
                    return transform;
            }
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(req.m_type) == null)
                    AddComponent(req.m_type);
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_gameObject = this;
            m_components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && live)
                Runtime.Wake(mb);
            return c;
        }

        internal void ReplaceTransform(Transform t)
        {
            Transform old = transform;
            t.m_gameObject = this;
            t.CopyFrom(old);
            t.m_children = old.m_children;
            foreach (Transform child in t.m_children)
                child.m_parent = t;
            t.m_parent = old.m_parent;
            if (old.m_parent != null)
                old.m_parent.m_children[old.m_parent.m_children.IndexOf(old)] = t;
            old.m_destroyed = true;
            m_components[0] = t;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_components)
            {
                if (!c.m_destroyed && type.IsInstanceOfType(c))
                    return c;
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in m_components)
            {
                if (!c.m_destroyed && c is T)
                    list.Add((T)(object)c);
            }
            return list.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return transform.GetComponentInChildren<T>(includeInactive);
        }

        /// <summary>Calls the named method on every script of this object.</summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool found = false;
            foreach (Component c in m_components.ToArray())
            {
                if (c is MonoBehaviour && !c.m_destroyed)
                    found |= Runtime.Call((MonoBehaviour)c, methodName, value, true);
            }
            if (!found && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>Finds an active object by name.</summary>
        public static GameObject Find(string name)
        {
            // Only the object's own name is matched in this stub, unlike Unity, where a name that
            // contains '/' is followed as a path through the hierarchy.
            return Runtime.objects.Find(go => go.live && go.name == name);
        }
        #endregion
    }
}
