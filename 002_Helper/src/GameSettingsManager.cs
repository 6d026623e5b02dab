using UnityEngine;
using System.Collections.Generic;
using Helper.Utilities;
using System.IO;

namespace Helper {
    namespace UI {

        /// <summary>
        /// Manage game settings savings, triggers Save() when a game setting change
        /// </summary>
        public class GameSettingsManager : MonoBehaviour {

            /// <summary>
            /// Save file name / path
            /// </summary>
            [SerializeField]
            private string m_filePath;

            /// <summary>
            /// Game settings
            /// </summary>
            [SerializeField]
            private Setting[] m_settings;

            /// <summary>
            /// Setting values
            /// </summary>
            private Dictionary<string, object> m_dictionary;

            /// <summary>
            /// Called when during de awake
            /// </summary>
            private void Awake() {

                // The name set in the editor is made relative to the persistent folder, so it must
                // not already be a full path.
                m_filePath = Application.persistentDataPath + "/" + m_filePath;
            }

            /// <summary>
            /// Called once, at first frame
            /// </summary>
            private void Start() {

                // Loaded before subscribing, so the values set while loading do not trigger saves.
                Load();

                for (int k = 0; k < m_settings.Length; k++) {

                    m_settings[k].onChanged += Save;
                }
            }

            /// <summary>
            /// Called when component disabled
            /// </summary>
            private void OnDisable() {

                // Also saves whenever the component is disabled, including when the object is
                // destroyed.
                Save();
            }

            /// <summary>
            /// Save game settings
            /// </summary>
            public void Save() {

                if (m_dictionary == null) m_dictionary = new Dictionary<string, object>();

                for (int k = 0; k < m_settings.Length; k++) {

                    // Settings are stored under their object names, so two settings with the same
                    // name share one entry.
                    if (m_dictionary.ContainsKey(m_settings[k].name))

                        m_dictionary[m_settings[k].name] = m_settings[k].value;

                    else

                        m_dictionary.Add(m_settings[k].name, m_settings[k].value);
                }

                DataManager.SaveBinaryData(m_filePath, m_dictionary);
            }

            /// <summary>
            /// Load game settings
            /// </summary>
            public void Load() {

                // With no file the settings keep their current values and the dictionary stays
                // empty until the first save.
                if (!File.Exists(m_filePath)) return;

                DataManager.LoadBinaryData(m_filePath, out m_dictionary);

                for (int k = 0; k < m_settings.Length; k++) {

                    // Stored entries with no matching setting are left in the dictionary and
                    // written back on the next save.
                    foreach (KeyValuePair<string, object> pair in m_dictionary) {

                        if (pair.Key == m_settings[k].name) {

                            m_settings[k].InitializeValue(pair.Value);
                        }
                    }
                }
            }
        }

    }

}
