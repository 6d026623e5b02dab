/*
 * Shrinks the object toward the target scale while it is pressed, and restores it on release or
 * when the pointer leaves, using a Scale animation added at Awake.
 */
using UnityEngine;
using UnityEngine.EventSystems;

using Helper.Animation;
using System.Collections;

namespace Helper.UI
{
    public class ScalableButton : EventTrigger
    {
        public Vector3 target = new Vector3(.9f, .9f, 1f);
        private Scale m_animation;

        void Awake()
        {
            m_animation = gameObject.AddComponent<Scale>();

            // Duration is 0.1 s. target is read here, so later changes to the field have no
            // effect.
            Hashtable hastable = new Hashtable();
            hastable.Add("Duration", .1f);
            hastable.Add("Curve", CreateEaseOutCurve());
            hastable.Add("Target", target);

            m_animation.Initialize(hastable);
        }

        void OnDisable()
        {
            m_animation.ResetProgress();
        }

        public override void OnPointerDown(PointerEventData eventData)
        {
            base.OnPointerDown(eventData);
            m_animation.Play();
        }

        public override void OnPointerUp(PointerEventData eventData)
        {
            base.OnPointerUp(eventData);
            m_animation.Rewind();
        }

        public override void OnPointerExit(PointerEventData eventData)
        {
            base.OnPointerExit(eventData);
            m_animation.Rewind();
        }

        /// <summary>
        /// Starts with a slope of tan(60°), about 1.73, and ends flat, so the scale changes fastest
        /// at first and settles at the end.
        /// </summary>
        public AnimationCurve CreateEaseOutCurve()
        {
            float tangent = Mathf.Tan(Mathf.PI / 3);
            AnimationCurve curve = new AnimationCurve();
            curve.AddKey(new Keyframe(0, 0, tangent, tangent));
            curve.AddKey(new Keyframe(1, 1, 0, 0));
            return curve;
        }
    }
}
