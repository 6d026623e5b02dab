using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace FictionEngine.Template.Classic
{

    // Punchline to select an option by button

    [RequireComponent(typeof(RectTransform))]
    [RequireComponent(typeof(Button))]
    public class FictionButton : MonoBehaviour
    {

        #region Variables

        private RectTransform m_rectTransform;
        private Button m_button;
        private Image m_recipient;
        private GameSystem m_system;
        private Queue m_queue;
        private Recipients m_recipients;

        private Text m_text;
        private CustomPunchline m_current;

        private int m_top;
        private int m_bottom;

        #endregion

        private int m_addPlayerMessageHash = Animator.StringToHash("AddPlayerMessage");

        #region Properties

        /// <summary>
        /// Get the RectTransform component. (read only)
        /// </summary>
        public RectTransform rectTransform
        {

            get { return m_rectTransform; }

        }

        /// <summary>
        /// Get the Button component. (read only)
        /// </summary>
        public Button button
        {

            get { return m_button; }

        }

        #endregion

        #region Methods

        // Sets references
        private void Awake()
        {

            m_rectTransform = GetComponent<RectTransform>();
            m_button = GetComponent<Button>();
            m_text = GetComponentInChildren<Text>();

            Transform recipient = transform.FindChild("Recipient");
            if (recipient != null)
            {

                m_recipient = recipient.GetComponent<Image>();

            }

            if (m_text == null)
            {

                Debug.LogError("Text component is missing !");

            }

            m_system = FindObjectOfType<GameSystem>();
            m_queue = FindObjectOfType<Queue>();
            m_recipients = FindObjectOfType<Recipients>();

        }

        /// <summary>
        /// Initialize datas from the engine. 
        /// </summary>
        /// <param name="topPadding">The space to put between the top of the button and the text inside.</param>
        /// <param name="bottomPadding">The space to put between the text and the bottom of the button.</param>
        public void Initialize(int topPadding, int bottomPadding)
        {

            m_top = topPadding;
            m_bottom = bottomPadding;

        }

        /// <summary>
        /// Modify the button with the content of the object. 
        /// </summary>
        /// <param name="obj">The punchline object to use.</param>
        public void Set(CustomPunchline obj)
        {

            m_current = obj;
            m_text.text = obj.GetText();
            // Without a Recipient child or a Recipients object in the scene, the icon is left
            // unchanged.
            if (m_recipient != null && m_recipients != null)
            {

                // A recipient of -1 means no icon; an index out of range gives a null sprite.
                m_recipient.enabled = obj.recipient != -1;
                if (m_recipient.enabled)
                {

                    m_recipient.sprite = m_recipients.GetRecipientTexture(obj.recipient);

                }

            }
            // The height fits the text plus both paddings. Example: 50 of text with top 10 and
            // bottom 20 gives 80.
            rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, m_text.preferredHeight + m_top + m_bottom);

            // This centers the text between unequal paddings. Top 10 and bottom 20 shifts it up by
            // 5; integer division drops halves.
            int pos = (m_bottom - m_top) / 2;
            m_text.rectTransform.anchoredPosition = new Vector2(m_text.rectTransform.anchoredPosition.x, pos);
            
        }

        // Called when the button is clicked (automatically called)
        public void OnClick()
        {

            System.Action action = null;
            // Only punchlines that appear in the conversation pass a callback that adds the
            // player's message.
            if (m_current.appears)
            {

                action = DisplayMessage;

            }
            m_system.Select(m_current, action);

        }

        /// <summary>
        /// Make the button active or not.
        /// </summary>
        public void SetActive(bool value)
        {

            gameObject.SetActive(value);

        }

        // Add a player message with the content (Action set if the punchline appears in the message system)
        private void DisplayMessage()
        {

            m_queue.Add(m_addPlayerMessageHash, m_current.GetText(), m_current.skin);

        }

        #endregion

    }

}
