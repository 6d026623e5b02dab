/*
 * Base class for story effects. Initialize stores the story that every effect talks to. Play
 * either runs the derived Behavior at once or, when delayed is non-zero, hands the effect to the
 * story's queue. Clone builds a new instance of the runtime type and copies public properties and
 * public fields by reflection. The private story reference is therefore not carried over, and a
 * clone needs Initialize before it is played.
 */
using System;

using System.Reflection;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace FictionEngine.Engine.Effects
{
    [Serializable]
    public abstract class Effect : ICloneable
    {
        /// <summary>
        /// Kept out of serialized data; only Initialize sets it.
        /// </summary>
        [NonSerialized]
        private IStory m_story;



        /// <summary>
        /// Number of turns to wait before Behavior runs; 0 means play immediately.
        /// </summary>
        public byte delayed
        {
            get;
            set;
        }


        protected IStory story
        {
            get
            {
                return m_story;
            }
        }


        #region Constructor
        public Effect()
        {
        }
        #endregion


        public virtual void Initialize(IStory story, int language)
        {
            m_story = story;
        }



        /// <summary>
        /// Invoke the Effect
        /// </summary>
        public void Play()
        {
            Play(false);
        }


        public void Play(bool ignoreDelay)
        {
            if ( delayed == 0 | ignoreDelay )
            {
                Behavior();
            }
            else
            {
                // EffectsQueue.Update replays queued effects with Play(true), which bypasses this
                // branch.
                story.AddEffectToQueue ( this );
            }
        }



        /// <summary>
        /// Effect of this method is defined in each derived types.
        /// </summary>
        protected virtual void Behavior()
        {
        }



        #region Unity Methods
        public object Clone()
        {
            return CreateCopy();
        }


        private object CreateCopy()
        {
            // Activator.CreateInstance needs a public parameterless constructor on the runtime
            // type.
            object obj = Activator.CreateInstance(GetType());
            obj = CopyProperties(this, obj);
            obj = CopyFields(this, obj);
            return obj;
        }

        private object CopyProperties(object from, object to)
        {
            if (from.GetType() != to.GetType())
            {
                Debug.LogError("Can't copy properties because types are not the same");
                return null;
            }

            PropertyInfo[] properties = from.GetType().GetProperties();

            for (int i = 0; i < properties.Length; i++)
            {
                // Primitives such as int, char, byte, bool and float, as well as strings, are
                // assigned directly. Arrays get a shallow Array.Clone, so the copy has its own
                // array but shares its elements.
                if (properties[i].PropertyType.IsPrimitive || properties[i].PropertyType == typeof(string))
                {
                    properties[i].SetValue(to, properties[i].GetValue(from, null), null);
                }
                else if (properties[i].PropertyType.IsArray)
                {
                    properties[i].SetValue(to, ((System.Array)properties[i].GetValue(from, null)).Clone(), null);
                }
                else
                {
                    // Any other type, such as PlayersMask, is copied member by member into the
                    // object the target already holds rather than replaced.
                    properties[i].SetValue(to, CopyProperties(properties[i].GetValue(from, null), properties[i].GetValue(to, null)), null);
                }
            }

            return to;
        }


        private object CopyFields(object from, object to)
        {
            if (from.GetType() != to.GetType())
            {
                Debug.LogError("Can't copy fields because types are not the same");
                return null;
            }

            // GetFields without flags returns only public fields, so the private m_story is
            // skipped.
            FieldInfo[] fields = from.GetType().GetFields();

            for (int i = 0; i < fields.Length; i++)
            {
                if (fields[i].FieldType.IsPrimitive || fields[i].FieldType == typeof(string))
                {
                    fields[i].SetValue(to, fields[i].GetValue(from));
                }
                else if (fields[i].FieldType.IsArray)
                {
                    fields[i].SetValue(to, ((System.Array)fields[i].GetValue(from)).Clone());
                }
                else
                {
                    fields[i].SetValue(to, CopyProperties(fields[i].GetValue(from), fields[i].GetValue(to)));
                }
            }

            return to;
        }
        #endregion
    }
}
