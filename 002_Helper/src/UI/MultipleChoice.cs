/*
 * Single-choice picker over the Buttons under this object. The chosen button is made
 * non-interactable, and its index becomes the item's value.
 */
using UnityEngine;

using UnityEngine.UI;

namespace Helper.UI
{
    public class MultipleChoice : Item
    {
        private Button[] m_buttons;
        public int defaultButton = 0;

        private void Awake()
        {
            m_buttons = GetComponentsInChildren<Button>();
        }

        private void Start()
        {
            for (int i = 0; i < m_buttons.Length; i++)
            {
                // A copy of the loop index, so each listener selects its own button instead of the
                // final value of i.
                int value = i;
                m_buttons[i].onClick.AddListener(() =>
                {
                    Select(value);
                });
            }
            // defaultButton must be a valid index into the buttons, or Select throws.
            Select(defaultButton);
        }

        private void Select(int index)
        {
            for (int i = 0; i < m_buttons.Length; i++)
            {
                m_buttons[i].interactable = true;
            }
            m_buttons[index].interactable = false;
            m_value = index;

            Change();
        }
    }
}
