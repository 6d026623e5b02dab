/*
 * Crossfade background transition using a second object named Transition, created in Set under the
 * same parent with the same size and kept hidden between transitions. Progress sets this object's
 * alpha from 0.5 to 1 and the other's from 0.5 to 0, so at the midpoint, progress 0, both are half
 * visible. In sprite mode the new sprite goes into the other image; at the midpoint the two
 * sprites are swapped and the sibling order changes, and the other object is hidden again at the
 * end.
 */
using UnityEngine;
using UnityEngine.UI;
using Helper.Utilities;

namespace FictionEngine.Template.Classic
{
    #region CrossFade

    [RequireComponent(typeof(CanvasGroup))]
    public class CrossFade : BackgroundAnimation
    {
        private CanvasGroup m_group;

        #region References
        private CanvasGroup m_other;
        private RectTransform m_rOtherTransform;
        private Image m_otherImage;
        #endregion

        #region Classes methods
        protected override void Awake()
        {
            base.Awake();

            m_group = GetComponent<CanvasGroup>();

            type = Type.Classic;
        }

        public override void Set(Object start)
        {
            base.Set(start);

            //Create this
            m_other = new GameObject("Transition").AddComponent<CanvasGroup>();
            m_other.gameObject.layer = LayerMask.NameToLayer("UI");

            if (spriteMode)
            {
                m_otherImage = m_other.gameObject.AddComponent<Image>();
                m_otherImage.type = Image.Type.Simple;
                m_otherImage.preserveAspect = true;
                m_otherImage.raycastTarget = false;
            }

            m_rOtherTransform = m_other.GetComponent<RectTransform>();

            m_rOtherTransform.SetParent(transform.parent);
            m_rOtherTransform.anchoredPosition3D = Vector3.zero;
            m_rOtherTransform.localScale = Vector3.one;
            m_rOtherTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, rectTransform.rect.width);
            m_rOtherTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, rectTransform.rect.height);

            m_other.gameObject.SetActive(false);
        }

        public override void MakeTransition(Object to, System.Action onSwitch, System.Action onComplete)
        {
            base.MakeTransition(to, onSwitch, onComplete);

            // During the exit the other object is drawn just above this one, so the incoming
            // sprite fades in on top.
            m_rOtherTransform.SetSiblingIndex(rectTransform.GetSiblingIndex() + 1);
            if (spriteMode)
            {
                m_otherImage.sprite = (Sprite)to;
            }

            m_other.gameObject.SetActive(true);
            m_other.alpha = 0;
        }

        protected override void Update()
        {
            base.Update();

            // At progress 0 both groups are half transparent; at 1 this one is opaque and the
            // other invisible.
            m_group.alpha = Mathf.Lerp(0.5f, 1f, progress);

            if (m_other.gameObject.activeSelf)
            {
                m_other.alpha = Mathf.Lerp(0.5f, 0f, progress);
            }
        }

        protected override void OnSwitch()
        {
            base.OnSwitch();

            if (spriteMode)
            {
                Sprite tmp = image.sprite;
                image.sprite = m_otherImage.sprite;
                m_otherImage.sprite = tmp;
            }

            // The other object now holds the outgoing sprite; moving it to this object's index
            // puts it just below, so the old image fades out underneath the new one.
            m_rOtherTransform.SetSiblingIndex(rectTransform.GetSiblingIndex());
        }

        protected override void OnEnd()
        {
            base.OnEnd();

            m_other.gameObject.SetActive(false);
        }
        #endregion
    }
    #endregion
}
