	/*
	 * Base for story objects such as nodes, carrying child ids, tag conditions, counters, effects,
	 * a priority, a player mask and an onlyOnce flag. Initialize must run before its effects are
	 * played, since it gives each effect the story. Select marks the object used only when
	 * onlyOnce is set. The used flag is left out of serialization and saved separately through
	 * GetPersistentData and SetPersistentData.
	 */
	using System;

using UnityEngine;

namespace FictionEngine.Engine
{
    [Serializable]
    public abstract class FictionObject : IFictionObject
    {
        /// <summary>
        /// Boxed into an object by GetPersistentData. SetPersistentData casts it back, so passing
        /// any other type throws InvalidCastException.
        /// </summary>
        [Serializable]
        public struct PersistentData
        {
            public PersistentData(bool used)
            {
                this.used = used;
            }

            public bool used { get; set; }
        }


        [NonSerialized]
        private bool m_used;

        public bool used
        {
            get
            {
                return m_used;
            }
        }

        private int[] m_children;
        private Tag[] m_hashedTags;
        private Counter[] m_counters;
        private FictionEngine.Engine.Effects.Effect[] m_effects;
        private bool m_isPlayerInput;


        #region Constructor
        public FictionObject()
        {
            m_used = false;

            priority = 0;
            onlyOnce = false;
            mask = new PlayersMask();
            // -1 sets every bit, so the mask covers all players.
            mask.value = -1;
        }
        #endregion


        public int[] children
        {
            get
            {
                return m_children;
            }
        }

        public Tag[] hashedTags
        {
            get
            {
                return m_hashedTags;
            }
        }

        public Counter[] counters
        {
            get
            {
                return m_counters;
            }
        }

        public FictionEngine.Engine.Effects.Effect[] effects
        {
            get
            {
                return m_effects;
            }
        }

        public bool isPlayerInput
        {
            get
            {
                return m_isPlayerInput;
            }
        }

        public byte priority
        {
            get;
            set;
        }
        public bool onlyOnce
        {
            get;
            set;
        }
        public PlayersMask mask
        {
            get;
            set;
        }


        public virtual void Initialize(IStory story, int language)
        {
            // Initialize Effects
            if (effects != null)
            {
                for (int i = 0; i < effects.Length; i++)
                {
                    effects[i].Initialize(story, language);
                }
            }
        }



        public void Select()
        {
            if (onlyOnce)
                m_used = true;
        }


        /// <summary>
        /// Only non-inverse tags count; a tag marked inverse never makes this return true.
        /// </summary>
        public bool IsTaged(int tag)
        {
            if (hashedTags == null) return false;

            for (int i = 0; i < hashedTags.Length; i++)
            {
                if (!hashedTags[i].inverse)
                    if (hashedTags[i].hash == tag)
                        return true;
            }

            return false;
        }

        /// <summary>
        /// Strict comparison, so equal priorities give false in both directions.
        /// </summary>
        public bool HasPriorityOver(IFictionObject other)
        {
            return priority > other.priority;
        }



        public virtual object GetPersistentData()
        {
            return new PersistentData(used);
        }


        public virtual void SetPersistentData(object data)
        {
			PersistentData d = (PersistentData)data;
			
			m_used = d.used;
        }
    }
}
