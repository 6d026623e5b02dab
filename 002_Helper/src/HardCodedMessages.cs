using UnityEngine;
using System.Xml;

namespace Helper {
    namespace UI {

        /// <summary>
        /// Manage hardcoded messages requiered for popups and others alerts
        /// </summary>
        public static class HardCodedMessages {

            /// <summary>
            /// Xml reader
            /// </summary>
            private static XmlNode m_node;

            /// <summary>
            /// Get a message from its type
            /// </summary>
            /// <param name="type">Message type</param>
            /// <returns>The localized message</returns>
            public static string GetMessage(string type) {

                if (m_node == null) {

                    // Loaded and parsed once, then cached for all later lookups.
                    TextAsset text = Resources.Load<TextAsset>("Data/Text/system");
                    XmlDocument xml = new XmlDocument();
                    // With no resolver, external references in the file are not fetched.
                    xml.XmlResolver = null;
                    xml.LoadXml(text.text);

                    m_node = xml.SelectSingleNode("Messages");
                }

                // Without a Messages root, every lookup returns an empty string.
                if (m_node == null) return string.Empty;
                
                // The first message is the fallback for unknown types; the file needs at least one
                // entry with a value.
                int value = int.Parse(m_node.ChildNodes[0]["value"].InnerText);

                foreach (XmlNode chunk in m_node) {

                    // Every child needs a type element; if types repeat, the last match wins.
                    if (chunk["type"].InnerText == type) {

                        value = int.Parse(chunk["value"].InnerText);
                    }
                }

                // The value is a text index, not the message itself.
                return MultilangText.GetTextAtIndex(value);
            }
        }

    }

}
