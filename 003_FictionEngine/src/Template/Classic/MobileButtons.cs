/*
 * Lays out the base Buttons as a vertical stack: each button spans the container's width and hangs
 * from its top edge, and after every refresh the active ones are placed one under another with a
 * fixed gap and the container's height is set to the stack's total.
 */
using UnityEngine;
using UnityEngine.UI;
using FictionEngine.Adjustable;
using Helper.Animation;
using Helper.Utilities;

namespace FictionEngine.Template.Classic
{
    // Pointend Button

    public class MobileButtons : Buttons
    {

        #region Variables

        private int m_between;

        #endregion

        // Initialize datas from the engine
        public override void Initialize(AdjustableObjectData data)
        {

            base.Initialize(data);

            MobileButtonsData mobile;

            try
            {

                mobile = (MobileButtonsData)data;

            }
            catch (System.InvalidCastException e)
            {

                Debug.LogError(e.Message);
                return;

            }

            m_between = mobile.betweenButtons;
            for (int i = 0; i < buttons.Length; i++)
            {

                buttons[i].rectTransform.pivot = new Vector2(0.5f, 1);
                buttons[i].rectTransform.anchorMin = Vector2.up;
                buttons[i].rectTransform.anchorMax = Vector2.one;
                buttons[i].rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, rectTransform.rect.width);
                
            }

            // With the pivot at the bottom centre and height 0, the container sits at its anchor
            // and grows upward as InternalSetButtons sets its height.
            rectTransform.pivot = new Vector2(0.5f, 0);
            rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 0);
            rectTransform.anchoredPosition = Vector2.zero;

        }

        protected override void InternalSetButtons()
        {

            base.InternalSetButtons();

            int currentHeight = 0;
            for (int i = 0; i < buttons.Length; i++)
            {

                if (buttons[i].gameObject.activeSelf)
                {

                    buttons[i].rectTransform.anchoredPosition = new Vector2(buttons[i].rectTransform.anchoredPosition.x, currentHeight);
                    // Example: heights 80 and 60 with a gap of 10 put the buttons at 0 and -90 and
                    // end at -160, so the container is 160 tall, trailing gap included; inactive
                    // buttons take no space.
                    currentHeight -= (int)buttons[i].rectTransform.rect.height + m_between;

                }

            }
            rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, Mathf.Abs(currentHeight));

        }

    }

}
