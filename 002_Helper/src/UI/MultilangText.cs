/*
 * Text component whose string comes from a language file shared by all instances. ChangeLanguage
 * loads the XML text asset at Resources path Data/Text/<language>, keeps its root Text node in a
 * static field and notifies every live instance. Each instance then reloads the entry at its
 * index. Instances subscribe in Awake and unsubscribe in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml;
using System;

namespace Helper.UI
{
    public class MultilangText : Text
    {
        private static XmlNode m_node;

        public event Action<string> onLangChanged;

        private static event Action s_onLangChange;
        /// <summary>
        /// When the asset is missing, only an error is logged; the previous language and every
        /// displayed text stay as they were.
        /// </summary>
        public static void ChangeLanguage(string language)
        {
            TextAsset textAsset = Resources.Load<TextAsset>("Data/Text/" + language);
            if (textAsset == null)
            {
                Debug.LogError("Missing Data/Text/" + language + ".xml");
            }
            else
            {
                XmlDocument xDocument = new XmlDocument();
                xDocument.LoadXml(textAsset.text);
                m_node = xDocument.SelectSingleNode("Text");
                if (s_onLangChange != null)
                    s_onLangChange();
            }
        }

        public int index;

        /// <summary>
        /// Returns the text of the value element inside the child at index. Before any language is
        /// loaded, or for an out-of-range index, it returns an empty string. Example: index 0 reads
        /// the first child under Text.
        /// </summary>
        public static string GetTextAtIndex(int index)
        {
            if (m_node == null || index < 0 || index >= m_node.ChildNodes.Count)
                return string.Empty;

            return m_node.ChildNodes[index]["value"].InnerText;
        }

        protected override void Awake()
        {
            base.Awake();
            s_onLangChange += UpdateText;
            UpdateText();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            s_onLangChange -= UpdateText;
        }

        private void UpdateText()
        {
            text = GetTextAtIndex(index);
            if (onLangChanged != null)
                onLangChanged(text);
        }
    }
}
