/*
 * Tracks one player's active tags and banned tags by hash. Banning removes a tag from the active
 * list, and AddTag refuses it from then on, while a plain removal leaves it addable.
 * ContainsAllTagS checks a set of tag conditions against the active list.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace FictionEngine.Engine
{
    public class Player
    {
        #region Constructor
        public Player()
        {
            m_activeTags = new List<int>();
            m_banTags = new List<int>();
        }
        #endregion



        #region Variables
        private List<int> m_activeTags;
        private List<int> m_banTags;


        /// <summary>
        /// Conditions on the Start tag are skipped by ContainsAllTagS, so they always pass.
        /// </summary>
        private readonly int m_startHash = Animator.StringToHash("Start");
        #endregion



        #region Tag Manipulation
        public void AddTag(int tag)
        {
            // Duplicates and banned tags are ignored without a message.
            if (m_activeTags.Contains(tag) || m_banTags.Contains(tag)) return;

            m_activeTags.Add(tag);
        }


        public void AddTags(int[] tags)
        {
            if (tags == null) return;

            for (int i = 0; i < tags.Length; i++)
            {
                AddTag(tags[i]);
            }
        }
        #endregion



        #region Tag Banishing
        public void BanishTag(int tag)
        {
            if (!m_banTags.Contains(tag))
            {
                m_banTags.Add(tag);

                RemoveTag(tag);
            }
        }


        public void BanishTags(int[] tags)
        {
            if (tags == null) return;

            for (int i = 0; i < tags.Length; i++)
            {
                BanishTag(tags[i]);
            }
        }
        #endregion



        #region Tag Removal
        public void RemoveTag(int tag)
        {
            if (!m_activeTags.Contains(tag)) return;

            m_activeTags.Remove(tag);
        }


        public void RemoveTags(int[] tags)
        {
            for (int i = 0; i < tags.Length; i++)
            {
                RemoveTag(tags[i]);
            }
        }
        #endregion



        #region Tag Validation
        public bool ContainsTag(Tag tag)
        {
            bool c = m_activeTags.Contains(tag.hash);

            // An inverse tag asks for absence, so it passes when the hash is not active.
            if (!tag.inverse)
                return c;
            else
                return !c;
        }

        /// <summary>
        /// Null means no conditions and passes. Example: conditions A and inverse B pass with
        /// active tags {A} and fail with {A, B}.
        /// </summary>
        public bool ContainsAllTagS(Tag[] tags)
        {
            if (tags == null) return true;

            for (int i = 0; i < tags.Length; i++)
            {
                if (tags[i].hash == m_startHash)
                    continue;
                else
                {
                    if (!ContainsTag(tags[i]))
                        return false;
                }
            }

            return true;
        }
        #endregion
    }
}
