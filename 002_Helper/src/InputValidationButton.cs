using UnityEngine;
using UnityEngine.UI;

namespace Helper {
    namespace UI {

        /// <summary>
        /// Button that deactivate if the text of input validation component is empty, or have an error
        /// </summary>
        [RequireComponent(typeof(Button))]
        public class InputValidationButton : MonoBehaviour {

            /// <summary>
            /// Input validations
            /// </summary>
            public InputValidation[] inputs;

            /// <summary>
            /// Input fields
            /// </summary>
            public InputField[] fields;

            /// <summary>
            /// The button component
            /// </summary>
            private Button m_button;

            /// <summary>
            /// Called once
            /// </summary>
            private void Awake() {

                m_button = GetComponent<Button>();

                // Starts disabled until the first Update checks the fields.
                m_button.interactable = false;
            }

            /// <summary>
            /// Called once per frame if the behaviour is enabled
            /// </summary>
            private void Update() {

                // Checked every frame, so no change events are needed from the fields.
                m_button.interactable = !AreFieldsEmpty() && !Errors();
            }

            /// <summary>
            /// Are the fields empty
            /// </summary>
            /// <returns>True if any field is empty</returns>
            private bool AreFieldsEmpty() {

                for (int k = 0; k < inputs.Length; k++) {

                    // Inactive validators are ignored, so hidden optional fields never block the
                    // button.
                    if(inputs[k].gameObject.activeSelf && string.IsNullOrEmpty(inputs[k].inputField.text)) return true;
                }

                for (int k = 0; k < fields.Length; k++) {

                    // Plain fields are always checked, whether active or not.
                    if (string.IsNullOrEmpty(fields[k].text)) return true;
                }

                return false;
            }

            /// <summary>
            /// Are there any errors in the validators
            /// </summary>
            /// <returns>True if any errors</returns>
            private bool Errors() {

                for (int k = 0; k < inputs.Length; k++) {

                    // Only active validators count towards errors.
                    if (inputs[k].gameObject.activeSelf && inputs[k].error) return true;
                }

                return false;
            }
        }


    }

}
