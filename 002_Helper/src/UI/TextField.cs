/*
 * Item whose value follows the InputField under it: every edit stores the current text in m_value
 * and calls Change.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Helper.UI
{
    public class TextField : Item
    {
        private InputField m_field;

        private void Awake()
        {
            m_field = GetComponentInChildren<InputField>();
            m_field.onValueChanged.AddListener(OnValueChange);
        }

        private void OnValueChange(string text)
        {
            m_value = text;
            Change();
        }
    }
}
