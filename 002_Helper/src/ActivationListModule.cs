using UnityEngine;

namespace Helper {
    namespace UI {

        /// <summary>
        /// A module for a List class to activate/deactivate objects when a condition is given
        /// </summary>
        public class ActivationListModule : ListModule {

            /// <summary>
            /// Whether it must start activated
            /// </summary>
            public bool startActive = false;

            /// <summary>
            /// Called once
            /// </summary>
            private void Awake() {

                // The object is shown or hidden at load before any selection happens.
                gameObject.SetActive(startActive);
            }

            /// <summary>
            /// Called when the selected item in the list changes
            /// </summary>
            /// <param name="item">Selected item</param>
            public override void OnSelection(IListItem item) {

                base.OnSelection(item);

                // Visible only while an item is selected; a null selection hides it.
                if (item == null) {

                    gameObject.SetActive(false);

                } else {

                    gameObject.SetActive(true);
                }
            }
        }

    }
}
