using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Text.RegularExpressions;

namespace Helper {
    namespace UI {

        /// <summary>
        /// Manage InputField component validation
        /// </summary>
        public class InputValidation : MonoBehaviour {

            /// <summary>
            /// Pattern to test
            /// </summary>
            public string pattern;

            /// <summary>
            /// Actions after error detection
            /// </summary>
            public UnityEvent onShowErrorMessage;

            /// <summary>
            /// Actions after error detection
            /// </summary>
            public UnityEvent onHideErrorMessage;

            /// <summary>
            /// Error ?
            /// </summary>
            protected bool m_error = false;

            /// <summary>
            /// The input field
            /// </summary>
            private InputField m_inputField;

            /// <summary>
            /// Timer
            /// </summary>
            private float m_timer = 0.0f;

            /// <summary>
            /// Error boolean
            /// </summary>
            public bool error {
                get {

                    return m_error;
                }
            }

            /// <summary>
            /// The input field
            /// </summary>
            public InputField inputField {
                get {

                    return m_inputField;
                }
            }

            /// <summary>
            /// Called once
            /// </summary>
            protected virtual void Awake() {

                m_inputField = GetComponentInChildren<InputField>();
            }

            /// <summary>
            /// Called once, at first frame
            /// </summary>
            protected virtual void Start() {

                // Listeners are added in Start, so the field found in Awake must exist among the
                // children by then.
                m_inputField.onEndEdit.AddListener(OnLostFocus);
                m_inputField.onValueChanged.AddListener(OnValueChanged);

                // Update runs only while typing, to time the pause after the last key.
                enabled = false;
            }

            /// <summary>
            /// Called when the value change
            /// </summary>
            /// <param name="text">New text</param>
            public virtual void OnValueChanged(string text) {

                // Checked quietly while typing; the error message shows only once typing stops or
                // focus is lost.
                m_error = !IsValid(text, false);

                enabled = true;

                // Each keystroke restarts the one-second pause timer.
                m_timer = 0.0f;
            }

            /// <summary>
            /// Called when the input field lost the focus
            /// </summary>
            /// <param name="text">New text</param>
            public virtual void OnLostFocus(string text) {

                // Leaving the field empty always counts as an error, even when the pattern accepts
                // empty text.
                if (string.IsNullOrEmpty(text)) {

                    m_error = true;

                } else {

                    m_error = !IsValid(text, true);
                }

                enabled = false;
            }

            /// <summary>
            /// Called when we think the user has finished typing
            /// </summary>
            protected virtual void OnStopWriting() {

                m_error = !IsValid(m_inputField.text, true);
            }

            /// <summary>
            /// Is the input text valid ?
            /// </summary>
            /// <param name="text">The text</param>
            /// <param name="errorMessage">Show error message ?</param>
            /// <returns>True if it has no error</returns>
            protected virtual bool IsValid(string text, bool errorMessage) {

                // Any previous error message is hidden first so only the latest result is shown.
                onHideErrorMessage.Invoke();

                // IsMatch finds a match anywhere in the text unless the pattern is anchored with ^
                // and $.
                if (!Regex.IsMatch(text, pattern)) {

                    if (errorMessage) {

                        onShowErrorMessage.Invoke();
                    }

                    return false;

                }else return true;
            }

            /// <summary>
            /// Called once per frame if the behaviour is enabled
            /// </summary>
            protected virtual void Update() {

                m_timer += Time.deltaTime;

                // After more than one second without a keystroke, the text is checked with the
                // message shown, and Update stops.
                if (m_timer > 1.0f) {

                    OnStopWriting();

                    enabled = false;
                }
            }
        }

    }

}
