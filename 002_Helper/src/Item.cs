using UnityEngine;

namespace Helper {
    namespace UI {

        /// <summary>
        /// Manage item status, like text or an icon
        /// </summary>
        public abstract class Item : MonoBehaviour {

            /// <summary>
            /// The item value
            /// </summary>
	        protected object m_value = null;

            /// <summary>
            /// Change event
            /// </summary>
            public event System.Action OnChange;

            /// <summary>
            /// Get the value
            /// </summary>
            public object value {
                get {

                    // Subclasses set the field directly, then call Change to notify listeners.
                    return m_value;
                }
            }

            /// <summary>
            /// Triggers the change event
            /// </summary>
            protected void Change() {

                // The check avoids calling the event when nothing has subscribed.
                if (OnChange != null) {

                    OnChange();
                }
            }

        }

    }

}
