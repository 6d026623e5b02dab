using UnityEngine;
using FictionEngine.Adjustable;
using Helper.Animation;
using Helper.Utilities;

namespace FictionEngine.Template.Classic
{
    // Base class for ALL backgrounds items of the classic template (main background, character, effects...)
    // Give the abililty to display a scrolling background and queue items so they perform one after an other

    [RequireComponent(typeof(RectTransform))]
    public class BackgroundItem : MonoBehaviour, IAdjustableObject, IRecoveryBehavior
    {
        
        private RectTransform m_rectTransform;
        private bool m_spriteMode;
        private string m_last;
        private bool m_initialize;
        private bool m_noTransition;

        private bool m_recovery;
        private string m_toLoadAfterRecovery;
        private string m_currentName;
        private BackgroundAnimation m_animation;

        protected string eventName;

        /// <summary>
        /// Tell if it uses sprites.
        /// </summary>
        public bool spriteMode
        {

            get { return m_spriteMode; }

        }

        /// <summary>
        /// Get the RectTransform component. (read only)
        /// </summary>
        public RectTransform rectTransform
        {

            get { return m_rectTransform; }

        }

        /// <summary>
        /// Get the current background name.
        /// </summary>
        public string currentName
        {

            get { return m_currentName; }

        }

        /// <summary>
        /// Get the last background name.
        /// </summary>
        public string last
        {

            get { return m_last; }

        }

        /// <summary>
        /// Is the background item is busy the first it's skin or not.
        /// </summary>
        protected bool initialize
        {

            get { return m_initialize; }

        }

        /// <summary>
        /// Skip the transition animation.
        /// </summary>
        protected bool noTransition
        {

            get { return m_noTransition; }
            set { m_noTransition = value; }

        }

        // Sets references
        protected virtual void Awake()
        {

            m_rectTransform = GetComponent<RectTransform>();
            m_last = string.Empty;
            m_initialize = true;

        }

        // Initialize datas from the engine
        public virtual void Initialize(AdjustableObjectData data)
        {

            BackgroundItemData background;

            try
            {

                background = (BackgroundItemData)data;

            }
            catch (System.InvalidCastException e)
            {

                throw e;

            }

            // The animation type comes from data; if the added component is not a
            // BackgroundAnimation, m_animation is null and OnChange will fail on it.
            m_animation = gameObject.AddComponent(background.animation) as BackgroundAnimation;
            if (m_animation != null)
            {

                m_animation.Initialize(background.data);

            }
            // The first Change goes through the initialize branch of OnChange, so the start image
            // is set with no transition.
            Change(background.start);

        }

        // Call to to freeze all the pooled objects (Like a scene loading)
        public virtual void OnStartRecovery()
        {

            m_recovery = true;

        }

        // Call to to inform that a disabling is over (Like a scene loading)
        public virtual void OnEndRecovery()
        {

            m_recovery = false;
            if (!string.IsNullOrEmpty(m_toLoadAfterRecovery))
            {

                Change(m_toLoadAfterRecovery);
                m_toLoadAfterRecovery = null;

            }

        }

        // Directly change the path to fetch for the background (automatically called)
        public void Change(string path)
        {

            // During recovery only the latest requested path is kept and loaded in OnEndRecovery.
            if (m_recovery)
            {

                m_toLoadAfterRecovery = path;
                return;

            }

            // Repeating the current path does nothing; Hide empties m_last so the same path can be
            // shown again.
            if (m_last == path)
            {

                return;

            }

            UnityEngine.Object obj;
            // Once one texture has been seen, every later load asks for a Sprite; otherwise any
            // asset type is loaded and a Texture2D is reloaded as a Sprite.
            if (m_spriteMode)
            {

                obj = Resources.Load<Sprite>(path);

            }
            else
            {

                obj = Resources.Load(path);
                if (obj is Texture2D)
                {

                    obj = Resources.Load<Sprite>(path);
                    m_spriteMode = true;

                }

            }
            // A path that fails to load changes nothing, and m_last keeps its old value.
            if (obj != null)
            {

                m_last = path;
                m_currentName = obj.name;
                OnChange(obj);
                
            }
            
        }

        public void Hide()
        {

            if (m_animation != null)
            {

                m_animation.Rewind();

            }
            // Clearing m_last lets a later Change to the previous path run again.
            m_last = string.Empty;

        }

        // Called at the changing of the background
        protected virtual void OnChange(UnityEngine.Object obj)
        {

            // The first image is set directly and clears the initialize flag, so later changes use
            // transitions.
            if (m_initialize)
            {

                m_animation.Set(obj);
                m_initialize = false;

            }
            else if (m_noTransition)
            {

                // noTransition applies only once and is reset after use.
                m_animation.NoTransition(obj);
                m_noTransition = false;

            }
            else
            {

                m_animation.MakeTransition(obj, OnSwitch, OnComplete);

            }
            
        }

        // Called at the switching of the background, during the transition
        protected virtual void OnSwitch()
        {



        }

        // Called when the transition is complete
        protected virtual void OnComplete()
        {



        }

    }

}
