using UnityEngine;
using System;

namespace Helper {
    namespace UI {

        public class ConditionalItem : MonoBehaviour {

            /// <summary>
            /// Conditions class
            /// </summary>
            [Serializable]
            public class Condition {

                /// <summary>
                /// Related item
                /// </summary>
                public Item item;

                /// <summary>
                /// Not the expected value
                /// </summary>
                public bool not;

                /// <summary>
                /// Expected value
                /// </summary>
                public string value;

                /// <summary>
                /// Is the condition true
                /// </summary>
                /// <returns>True if valid</returns>
                public bool IsTrue() {

                    // A null value never satisfies a condition, not even a negated one; values are
                    // compared as strings.
                    return item.value != null && (not ? item.value.ToString() != value : item.value.ToString() == value);
                }
            }
            
            /// <summary>
            /// Conditions to make the item visible
            /// </summary>
            [SerializeField]
            private Condition[] m_conditions;

            /// <summary>
            /// The reorderable item
            /// </summary>
            private Reorderable m_item;

            /// <summary>
            /// Called once
            /// </summary>
            private void Awake() {

                // Without this component the conditions are still tracked but the visibility is
                // never changed.
                m_item = GetComponent<Reorderable>();

                for(int k = 0; k < m_conditions.Length; k++) {
                
                    // Every condition needs an item set, or subscribing throws here.
                    m_conditions[k].item.OnChange += OnConditionChange;
                }
            }

            /// <summary>
            /// Called when destroyed
            /// </summary>
            private void OnDestroy() {

                for (int k = 0; k < m_conditions.Length; k++) {

                    m_conditions[k].item.OnChange -= OnConditionChange;
                }
            }

            /// <summary>
            /// Called when the value of a condition item changes
            /// </summary>
            private void OnConditionChange() {

                bool show = true;


                // All conditions must hold; with no conditions the item is shown.
                for (int k = 0; k < m_conditions.Length; k++) {

                    if (!m_conditions[k].IsTrue()) {

                        show = false;
                    }
                }

                if (m_item != null)

                    m_item.SetActive(show);
            }
        }

    }

}
