using UnityEngine;
using Helper.Utilities;
using UnityEngine.UI;

namespace FictionEngine.Template.Classic
{
    // Chunk of the message system, only drawn while visible on screen

    public class Chunk : MonoBehaviour
    {

        #region Variables

        /// <summary>
        /// Pixels of slack beyond the screen edges so a chunk redraws slightly before it scrolls
        /// into view.
        /// </summary>
        private const int m_safetyMargin = 20;

        private MessagesCreator m_creator;
        private Message[] m_messages;
        private int m_current;
        private int m_id;
        private bool m_visible;
        private RectTransform m_rectTransform;

        #endregion

        #region Properties

        /// <summary>
        /// Get the RectTransform component. (read only)
        /// </summary>
        public RectTransform rectTransform
        {

            get { return m_rectTransform; }

        }

        /// <summary>
        /// Tell if it's visible on screen.
        /// </summary>
        public bool visible
        {

            get { return m_visible; }

        }

        #endregion

        #region Methods

        // Sets references
        private void Awake()
        {

            m_rectTransform = GetComponent<RectTransform>();
            m_creator = FindObjectOfType<MessagesCreator>();

        }

        /// <summary>
        /// Initializes Datas.
        /// </summary>
        public void Initialize(int length, int id)
        {

            m_current = 0;
            m_messages = new Message[length];
            m_visible = false;
            m_id = id;
            // The id appears only in the object name, for the hierarchy.
            gameObject.name = "Chunk_" + m_id;

        }

        /// <summary>
        /// Tell if it's the chunk is full of pagination objects.
        /// </summary>
        public bool IsFull()
        {

            // Capacity is fixed by the length given to Initialize; adding past it throws.
            return m_current >= m_messages.Length;

        }

        /// <summary>
        /// Add a pagination object (and save it's margin).
        /// </summary>
        /// <param name="obj">The object to add.</param>
        /// <param name="margin">The vertical, bottom and horizontal spacing between obj and the edges of the chunk (x: top, y: bottom, z: horizontal).</param>
        /// <param name="infos">The information to save to predict the chunks to come.</param>
        /// <returns>Returns the added height (only the object and it's bottom spacing in  this chunk).</returns>
        public float AddObject(RectTransform obj, Vector3 margin, string[] infos)
        {

            // Visibility is refreshed first, so a chunk entering the screen redraws its saved
            // messages before the new object is stacked.
            UpdateVisible();
            return InternalAddObject(obj, margin, true, infos);

        }

        // Add a pagination object
        private float InternalAddObject(RectTransform obj, Vector3 margin, bool updateMessagesArray, string[] infos)
        {

            float previousHeight = rectTransform.rect.height;
            // Top anchors and a top pivot let objects stack downward with negative y offsets.
            obj.anchorMin = new Vector2(obj.anchorMin.x, 1);
            obj.anchorMax = new Vector2(obj.anchorMax.x, 1);
            obj.pivot = new Vector2(obj.pivot.x, 1);
            obj.SetParent(rectTransform);
            obj.localScale = Vector3.one;
            obj.anchoredPosition3D = Vector3.zero;

            // The next object starts at the current height plus its top margin. Example: 100 of
            // height with a top margin of 8 gives y -8 less 100, which is -108.
            float currentHeigth = rectTransform.rect.height;
            currentHeigth += margin.x;
            float posX = 0;
            // Left-pivoted objects move right by the margin and right-pivoted ones move left;
            // centered ones stay at 0.
            if (obj.pivot.x == 0)
            {

                posX = margin.z;

            }
            if (obj.pivot.x == 1)
            {

                posX = -margin.z;

            }
            obj.anchoredPosition = new Vector2(posX, -currentHeigth);
            float newHeight = currentHeigth + obj.rect.height + margin.y;
            rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, newHeight);

            if (updateMessagesArray)
            {

                string content = string.Empty;
                // For a message, the text is read back from the created object; for a picture,
                // infos[2] holds the resource path. Other types store an empty content.
                switch (infos[0])
                {

                    case "Message":

                        content = obj.GetComponentInChildren<Text>().text;
                        break;

                    case "Picture":

                        content = infos[2];
                        break;
                }
                m_messages[m_current] = new Message(infos[0], content, infos[1]);
                m_current++;

            }
            
            // The height grew by top margin, object height and bottom margin, so the caller can
            // advance its total.
            return newHeight - previousHeight;

        }

        /// <summary>
        /// Makes the chunk artificially grow by the given height. (Prediction mechanism)
        /// </summary>
        /// <param name="height">The height to add.</param>
        /// <param name="margin">The vertical, bottom and horizontal spacing between apending object and the edges of the chunk (x: top, y: bottom, z: horizontal).</param>
        /// <param name="infos">The information that have been saved to predict the chunks to come.</param>
        public float SimulateAddObject(float height, Vector3 margin, string[] infos)
        {

            // Save current height
            float previousHeight = rectTransform.rect.height;

            // Modify height
            float newHeight = rectTransform.rect.height + margin.x + height + margin.y;
            rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, newHeight);

            // Update array
            m_messages[m_current] = new Message(infos[0], infos[2], infos[1]);
            m_current++;

            // Return difference
            return newHeight - previousHeight;

        }

        /// <summary>
        /// Tells if the chunk is on visible on screen.
        /// </summary>
        public bool IsVisible()
        {

            Rect screenRect = ScreenRect(rectTransform);
            // The check uses the y of the chunk's pivot point and subtracts the height from it; it
            // does not test the horizontal position.
            if (screenRect.y < -m_safetyMargin || screenRect.y - screenRect.height > Screen.height + m_safetyMargin)
            {

                return false;

            }
            return true;

        }

        // Check if is visible every frame
        private void Update()
        {

            UpdateVisible();

        }

        // Update the visibility of the chunk and exectute action on enter/exit in view
        private void UpdateVisible()
        {

            bool visible = IsVisible();
            if (visible && !m_visible)
            {

                OnEnterScreen();

            }
            else if (!visible && m_visible)
            {

                OnExitScreen();

            }
            m_visible = visible;

        }

        // Redraw all children when enter the screen
        private void OnEnterScreen()
        {

            // The height is reset to zero because InternalAddObject stacks from the current
            // height, so redrawing rebuilds the same layout.
            rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 0);
            for (int i = 0; i < m_messages.Length; i++)
            {

                if (m_messages[i] != null)
                {

                    Vector3 margin = Vector3.zero;
                    RectTransform t = null;
                    switch (m_messages[i].type)
                    {

                        case "Message":

                            t = m_creator.Create(ObjectsPooler.instance.Instantiate("Message"), m_messages[i].content, m_messages[i].skin, (int)rectTransform.rect.width, out margin, false);
                            break;
                        
                        case "Picture":

                            Sprite spr = Resources.Load<Sprite>(m_messages[i].content);
                            t = m_creator.Create(ObjectsPooler.instance.Instantiate("Picture"), spr, m_messages[i].skin, (int)rectTransform.rect.width, out margin, false);
                            break;

                    }
                    // The redraw passes false so the saved records are not added again. A record of
                    // another type has no object to draw.
                    if (t != null)
                    {
                        InternalAddObject(t, margin, false, null);
                    }

                }

            }

        }

        // Destroy all children when exit the screen
        private void OnExitScreen()
        {

            // Iterating backward keeps the indexes valid while children are removed and returned
            // to the pool. The saved records stay for the next redraw.
            for (int i = transform.childCount - 1; i >= 0; i--)
            {

                ObjectsPooler.instance.Destroy(transform.GetChild(i).gameObject);

            }

        }

        /// <summary>
        /// Get the screen rect of an element depending on his canvas.
        /// </summary>
        public Rect ScreenRect(RectTransform transform)
        {

            Vector2 screenMin, screenMax;
            screenMin = RectTransformUtility.WorldToScreenPoint(Camera.main, transform.position);
            // The far corner is the position plus the size scaled to world units; absolute values
            // keep the size positive in any direction.
            screenMax = RectTransformUtility.WorldToScreenPoint(Camera.main, transform.position + Vector3.Scale(transform.rect.size, transform.lossyScale));
            Vector2 size;
            size.x = Mathf.Abs(screenMax.x - screenMin.x);
            size.y = Mathf.Abs(screenMax.y - screenMin.y);
            return new Rect(screenMin, size);
            
        }

        // Debug infos in the inspector
        public override string ToString()
        {

            string content = "Visible : " + m_visible;
            Rect screenRect = ScreenRect(rectTransform);
            content += "\nTop Position : " + screenRect.y;
            content += "\nBottom Position : " + (screenRect.y - screenRect.height);
            content += "\nRect Height : " + screenRect.height;
            return content;

        }

        #endregion

        #region Classes

        // Handle objects that are displayed in the message system
        private class Message
        {

            public Message(string type, string content, string skin)
            {

                this.type = type;
                this.content = content;
                this.skin = skin;

            }

            public string type { get; set; }
            public string content { get; set; }
            public string skin { get; set; }

        }

        #endregion

    }

}
