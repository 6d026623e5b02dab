// A stand-in for the Unity engine (not the engine itself): events and pointer messages.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>Listeners added at run time (Instantiate does not copy them).</summary>
    [Serializable]
    public abstract partial class UnityEventBase
    {
        [NonSerialized] private List<Delegate> m_listeners;

        /// <summary>The listeners, made anew after a copy that skipped them.</summary>
        internal List<Delegate> listeners
        {
            get { return m_listeners ?? (m_listeners = new List<Delegate>()); }
        }
    }

    [Serializable]
    public partial class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (Delegate d in listeners.ToArray())
                ((UnityAction)d)();
        }
    }

    [Serializable]
    public partial class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            listeners.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (Delegate d in listeners.ToArray())
                ((UnityAction<T0>)d)(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>Base of the UI components: their messages are overridable.</summary>
    public abstract partial class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake()
        {
        }

        protected virtual void Start()
        {
        }

        protected virtual void OnDestroy()
        {
        }
    }

    /// <summary>What a pointer event carries (nothing is read from it here).</summary>
    public partial class PointerEventData
    {
    }

    /// <summary>Receives the pointer events sent to its object (Host.Click sends down and up).</summary>
    public partial class EventTrigger : MonoBehaviour
    {
        public virtual void OnPointerDown(PointerEventData eventData)
        {
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
        }

        public virtual void OnPointerEnter(PointerEventData eventData)
        {
        }

        public virtual void OnPointerExit(PointerEventData eventData)
        {
        }
    }
}
