using UnityEngine;
using UnityEngine.UI;

namespace Helper {
    namespace UI { 

        /// <summary>
        /// A dropdown for managing user settings
        /// </summary>
        [RequireComponent(typeof(Dropdown))]
        public abstract class DropDownSetting : Setting {

            /// <summary>
            /// The Dropdown component
            /// </summary>
            protected Dropdown m_dropdown;

            /// <summary>
            /// Called once
            /// </summary>
            protected virtual void Awake() {

                m_dropdown = GetComponent<Dropdown>();

                // The listener is added before reading the value, and the first value is stored
                // without raising the change event.
                m_dropdown.onValueChanged.AddListener(OnValueChanged);

                value = m_dropdown.value;
            }

            /// <summary>
            /// Initialize the value
            /// </summary>
            /// <param name="value">The value</param>
            public override void InitializeValue(object value) {
            
                base.InitializeValue(value);

                // The stored value must be an int, or the cast throws.
                m_dropdown.value = (int)value;
            }

            /// <summary>
            /// Called when the dropdown value changes
            /// </summary>
            /// <param name="value">The new value</param>
            protected virtual void OnValueChanged(int value) {

                // The setting value is updated before the change event, so listeners such as the
                // settings save read the new value.
                this.value = value;

                OnChanged();
            }

        }

    }

}
