using System.Collections.Generic;
using UnityEngine;

namespace FictionEngine.Template.Classic
{
    /// <summary>
    /// A singleton object that contains some settings setup for a player.
    /// Each player will then have its own instance of this object.
    /// </summary>
    public class PlayerSettings : MonoBehaviour
    {
        #region Fields

        /// <summary> The singleton instance. </summary>
        private static PlayerSettings m_instance;
        /// <summary> The settings associated with some values. </summary>
        private Dictionary<string, object> m_values;

        #endregion

        #region Properties
            
        /// <summary>
        /// Get the singleton instance.
        /// </summary>
        public static PlayerSettings instance
        {
            // Created on demand, so a scene without a Player Settings object still gets one the
            // first time anything reads this property.
            get
            {
                // A destroyed instance compares equal to null in Unity, so a fresh object is also
                // made after the old one is gone.
                if (m_instance == null)
                {
                    m_instance = new GameObject("Player Settings").AddComponent<PlayerSettings>();
                }
                return m_instance;
            }
        }

        #endregion

        #region Monobehaviour

        /// <summary>
        /// Make the object not destroyable.
        /// </summary>
        private void Awake()
        {
            // The first instance to wake survives scene loads. Any later copy is removed at once,
            // so a scene can carry its own object without duplicating settings.
            if (m_instance == null)
            {
                m_instance = this;
                DontDestroyOnLoad(gameObject);
            }
            else
            {
                // Return before the dictionary is made, so the discarded copy never holds values.
                DestroyImmediate(gameObject);
                return;
            }
            
            // The dictionary is created only here. Add, Get and Contains therefore rely on Awake
            // having run on the surviving instance.
            m_values = new Dictionary<string, object>();
        }
        
        #endregion

        #region Public

        /// <summary>
        /// Add a new value to the settings.
        /// 
        /// This value can be loaded from any scenes.
        /// </summary>
        /// <param name="key">The name of the value.</param>
        /// <param name="value">The value to save.</param>
        public void Add(string key, object value)
        {
            // Adding a key that already exists overwrites its value instead of throwing, so
            // callers can store the same key repeatedly.
            if (!m_values.ContainsKey(key))
            {
                m_values.Add(key, value);
            }
            else
            {
                m_values[key] = value;
            }
        }
        
        /// <summary>
        /// Get the value of a setting.
        /// </summary>
        /// <param name="key">The name of the value.</param>
        /// <returns>Corresponding value or null if the setting doesn't exist.</returns>
        public object Get(string key)
        {
            // Get gives null both for a missing key and for a key stored with null. Use Contains
            // to tell the two apart.
            return m_values.ContainsKey(key) ? m_values[key] : null;
        }

        /// <summary>
        /// Check if a setting exists.
        /// </summary>
        /// <param name="key">The name of the value.</param>
        /// <returns>True if the setting exists, false otherwise.</returns>
        public bool Contains(string key)
        {
            return m_values.ContainsKey(key);
        }
        
        #endregion
    }
}
