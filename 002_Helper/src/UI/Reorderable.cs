/*
 * Element that is shown or hidden through an optional animation and reports each state change
 * through OnChange, which ReorderablesManager uses to restack the elements. A MoveToUI on the same
 * object, reused or added at Awake, is exposed for that restacking. The active flag flips as soon
 * as SetActive is called, before any hide animation ends, so restacking already leaves out an
 * element that is still fading.
 */
using UnityEngine;
using System;

using Helper.Animation;

namespace Helper.UI
{
    public class Reorderable : MonoBehaviour
    {
        public event Action OnChange;
        public AnimationBase animation;
        public bool startActive = false;

        private bool m_active;
        public bool active
        {
            get
            {
                return m_active;
            }
        }
        private MoveToUI m_moveTo;
        public MoveToUI moveTo
        {
            get
            {
                return m_moveTo;
            }
        }
        private RectTransform m_rectTransform;
        public RectTransform rectTransform
        {
            get
            {
                return m_rectTransform;
            }
        }

        private void Awake()
        {
            m_rectTransform = GetComponent<RectTransform>();
            m_moveTo = GetComponent<MoveToUI>();
            if(m_moveTo == null)
            {
                m_moveTo = gameObject.AddComponent<MoveToUI>();
            }
        }

        void Start()
        {
            // Every element starts hidden. m_active is forced to false so the guard in SetActive
            // lets startActive show the element and raise OnChange.
            gameObject.SetActive(false);
            if(startActive)
            {
                m_active = false;
                SetActive(true);
            }
        }

        public void SetActive(bool value)
        {
            // A call with the current state does nothing and raises no OnChange.
            if (m_active == value)
                return;

            if(value)
            {
                gameObject.SetActive(true);
                if (animation != null)
                    animation.Play();
            }
            else
            {
                if (animation != null)
                {
                    animation.Rewind(() =>
                    {
                        gameObject.SetActive(false);
                    });
                }
                else
                {
                    gameObject.SetActive(false);
                }
            }

            m_active = value;

            if(OnChange != null)
            {
                OnChange();
            }
        }

        /// <summary>
        /// Reports only the active flag, for example "active : True".
        /// </summary>
        public override string ToString()
        {
            return "active : " + m_active.ToString();
        }
    }
}
