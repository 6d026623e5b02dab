using UnityEngine;
using UnityEngine.UI;
using System;

namespace Helper {
    namespace UI {

        /// <summary>
        /// Text that can create parts that can be modified, the text must be a little variation of the original
        /// </summary>
        [RequireComponent(typeof(Text))]
        public class EditableText : MonoBehaviour {

            /// <summary>
            /// Editable part
            /// </summary>
            [Serializable]
            public class EditablePart {

                /// <summary>
                /// Update key
                /// </summary>
                public string key;

                /// <summary>
                /// Target text
                /// </summary>
                public string target;

                /// <summary>
                /// Current target text
                /// </summary>
                public string currentTarget {
                    get; set;
                }

                /// <summary>
                /// Reset the target text
                /// </summary>
                public void Reset() {

                    currentTarget = target;
                }
            }

            /// <summary>
            /// Editable parts
            /// </summary>
            public EditablePart[] parts;

            /// <summary>
            /// The Text component
            /// </summary>
            private Text m_text;

            /// <summary>
            /// Called once
            /// </summary>
            private void Awake() {

                m_text = GetComponent<Text>();

                // Only multi-language text raises a language change, which resets the tracked
                // parts.
                if (m_text is MultilangText) {

                    (m_text as MultilangText).onLangChanged += OnLangChanged;
                }

                // Run once at start so each part begins tracking its configured target text.
                OnLangChanged(string.Empty);
            }

            /// <summary>
            /// Replace a part of the text
            /// </summary>
            /// <param name="key">Part key</param>
            /// <param name="text">New text</param>
            public void UpdatePart(string key, string text) {

                for (int k = 0; k < parts.Length; k++) {

                    if (parts[k].key == key) {

                        // Replace changes every occurrence of the current text, not just the part;
                        // the new text is then tracked for the next update.
                        m_text.text = m_text.text.Replace(parts[k].currentTarget, text);

                        parts[k].currentTarget = text;
                    }
                }
            }

            /// <summary>
            /// Called when lang change, reset parts
            /// </summary>
            /// <param name="text">New text</param>
            private void OnLangChanged(string text) {

                for (int k = 0; k < parts.Length; k++) {

                    parts[k].Reset();
                }
            }
        }
    }

}
