using UnityEngine;
using UnityEngine.UI;

namespace Helper {
    namespace UI { 

        /// <summary>
        /// Button for validation that disable if some items have no value
        /// </summary>
        [RequireComponent(typeof(Button))]
        public class ConfirmValueButton : MonoBehaviour {

            /// <summary>
            /// Related items
            /// </summary>
            public Item[] items;

            /// <summary>
            /// The Button component
            /// </summary>
            private Button m_button;

            /// <summary>
            /// Called once
            /// </summary>
            private void Awake() {

                m_button = GetComponent<Button>();

                for (int k = 0; k < items.Length; k++) {

                    // Subscribing before the first check keeps the button state in step with every
                    // later change.
                    items[k].OnChange += OnItemChanged;
                }

                // Set once now so the button starts disabled if any item has no value yet.
                SetButton();
            }

            /// <summary>
            /// Called when destroyed
            /// </summary>
            private void OnDestroy() {

                for (int k = 0; k < items.Length; k++) {

                    items[k].OnChange -= OnItemChanged;
                }
            }

            /// <summary>
            /// Called when one of the items changes
            /// </summary>
            private void OnItemChanged() {

                SetButton();
            }

            /// <summary>
            /// Set the button active or not
            /// </summary>
            private void SetButton() {

                // Enabled by default and turned off if any single item has a null value; with no
                // items it stays enabled.
                m_button.interactable = true;

                for (int k = 0; k < items.Length; k++) {

                    if (items[k].value == null) m_button.interactable = false;
                }
            }

        }

    }

}
