/*
 * Sizes the name panel on the main background to fit its text: the panel width is its fixed
 * padding plus the text's preferred width, with a separate rule when the name is empty.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FictionEngine.Template.Classic
{
    // Handle the background name diplay on the main background

    public class BackgroundName : MonoBehaviour
    {

        #region Variables

        [ConditionalHide("hideOnEmptyName", hideInInspector = true, inverse = true)]
        public int emptyWidth;
        
        public bool hideOnEmptyName = true;

        private RectTransform m_rectTransform;
        private Text m_text;

        private float m_margin = 0;

        #endregion

        #region Methods

        // Sets references
        private void Awake()
        {

            m_rectTransform = GetComponent<RectTransform>();
            m_text = GetComponentInChildren<Text>();
            // Padding around the text, read once from the layout; a 300-wide panel holding a
            // 260-wide text gives 40.
            m_margin = m_rectTransform.rect.width - m_text.rectTransform.rect.width;

        }

        /// <summary>
        /// Show the new path on screen.
        /// </summary>
        public void Set(string name)
        {

            float width = m_margin;
            if (string.IsNullOrEmpty(name))
            {

                name = string.Empty;
                // An empty name drops the padding: the base width becomes 0, or emptyWidth when
                // hideOnEmptyName is false, and the empty text's preferred width is added on top.
                if (hideOnEmptyName)
                {

                    width = 0;

                }
                else
                {

                    width = emptyWidth;

                }
                

            }
            

            m_text.text = name;
            width += m_text.preferredWidth;
            m_rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width);

        }

        #endregion

    }

}
