using UnityEngine;
using System;

namespace FictionEngine.Template.Classic
{
    // Handle a set of ids with their associated emojis, referenced from punchlines, messages and alert messages

    public class Recipients : MonoBehaviour
    {

        [Serializable]
        public class Recipient
        {

            public string name;
            public Sprite texture;

        }

        // The different recipients
        [SerializeField]
        private Recipient[] m_recipients;

        /// <summary>
        /// Get the set of recipients. (read only)
        /// </summary>
        public Recipient[] recipients
        {

            get { return m_recipients; }

        }

        /// <summary>
        /// Get the recipients with a recipient name.
        /// </summary>
        /// <param name="name">The name of the recipient to fetch.</param>
        public Sprite GetRecipientTexture(string name)
        {

            // A linear search returns the first matching name, or null when none matches.
            for (int i=0; i<m_recipients.Length; i++)
            {

                if (name == m_recipients[i].name)
                {

                    return m_recipients[i].texture;

                }

            }

            return null;

        }

        /// <summary>
        /// Get the recipient with an index. 
        /// </summary>
        /// <param name="index">The index of the recipient to fetch.</param>
        public Sprite GetRecipientTexture(int index)
        {

            // Out-of-range indexes, including -1 for "none", return null instead of throwing.
            if (index < 0 || index >= m_recipients.Length)
            {

                return null;

            }

            return m_recipients[index].texture;

        }

    }

}
