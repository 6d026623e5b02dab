using System;
using System.Collections;
using Helper.Animation;
using UnityEngine;
using UnityEngine.UI;

namespace FictionEngine.Template.Classic
{
    /// <summary>
    /// Fills a pooled message or picture and sizes it in the style of its skin.
    /// </summary>
    public class MessagesCreator : MonoBehaviour
    {
        #region Types

        /// <summary>
        /// A named style: the side, the colour of the bubble, the margins and the padding.
        /// </summary>
        [Serializable]
        public class Skin
        {
            public string name;
            /// <summary> On the right side, else on the left. </summary>
            public bool right;
            public Color color = new Color(1, 1, 1, 1);
            /// <summary> x: top, y: bottom, z: horizontal. </summary>
            public Vector3 margin;
            /// <summary> The space between the bubble's edges and the text. </summary>
            public int padding;
        }

        #endregion

        #region Fields

        /// <summary> The skins; the first one is used when a name matches none. </summary>
        [SerializeField]
        private Skin[] m_skins;
        /// <summary> The duration of the fade in of a new message. </summary>
        [SerializeField]
        private float m_fadeDuration = 0.3f;

        #endregion

        #region Public

        /// <summary>
        /// Fill a message with the text.
        /// </summary>
        /// <param name="obj">The pooled message.</param>
        /// <param name="text">The text.</param>
        /// <param name="skin">The name of the skin.</param>
        /// <param name="width">The width available.</param>
        /// <param name="margin">The skin's margin (x: top, y: bottom, z: horizontal).</param>
        /// <param name="animate">Fade the message in ?</param>
        public RectTransform Create(GameObject obj, string text, string skin, int width, out Vector3 margin, bool animate)
        {
            Skin s = Find(skin);
            Text content = obj.GetComponentInChildren<Text>();
            int padding = s.padding * 2;

            content.text = text;
            float textWidth = Mathf.Min(content.preferredWidth, width - s.margin.z - padding);

            content.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, textWidth);

            return Set(obj, s, textWidth + padding, content.preferredHeight + padding, out margin, animate);
        }

        /// <summary>
        /// Fill a picture with the sprite, as wide as it fits.
        /// </summary>
        public RectTransform Create(GameObject obj, Sprite sprite, string skin, int width, out Vector3 margin, bool animate)
        {
            Skin s = Find(skin);
            Image image = obj.GetComponentInChildren<Image>();

            image.sprite = sprite;
            float pictureWidth = Mathf.Min(sprite.rect.width, width - s.margin.z);

            return Set(obj, s, pictureWidth, pictureWidth * sprite.rect.height / sprite.rect.width, out margin, animate);
        }

        #endregion

        #region Private

        private Skin Find(string name)
        {
            for (int i = 0; i < m_skins.Length; i++)
            {
                if (m_skins[i].name == name)
                {
                    return m_skins[i];
                }
            }

            return m_skins[0];
        }

        /// <summary>
        /// Sizes the object, puts it on its skin's side, colours its bubble and fades it in.
        /// </summary>
        private RectTransform Set(GameObject obj, Skin skin, float width, float height, out Vector3 margin, bool animate)
        {
            RectTransform rect = obj.GetComponent<RectTransform>();
            float side = skin.right ? 1 : 0;

            rect.anchorMin = new Vector2(side, rect.anchorMin.y);
            rect.anchorMax = new Vector2(side, rect.anchorMax.y);
            rect.pivot = new Vector2(side, rect.pivot.y);
            rect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width);
            rect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);

            Graphic bubble = obj.GetComponent<Graphic>();

            if (bubble != null)
            {
                bubble.color = skin.color;
            }

            CanvasGroup group = obj.GetComponent<CanvasGroup>();

            if (group != null)
            {
                group.alpha = animate ? 0 : 1;

                if (animate)
                {
                    Hashtable tween = new Hashtable();

                    tween.Add("Duration", m_fadeDuration);
                    tween.Add("Target", 1f);
                    Helper.Animation.AnimationBase.Create<CanvasFade>(obj, tween);
                }
            }

            margin = skin.margin;

            return rect;
        }

        #endregion
    }
}
