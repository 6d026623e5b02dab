/*
 * Drives a progress value between 0 and 1 each frame while the component is enabled, moving toward
 * 1 after Play or 0 after Rewind and exposing it through an animation curve. The component starts
 * disabled and only runs after Play or Rewind, then disables itself and fires a one-shot
 * completion callback once the target is reached. Subclasses read progress in their own Update
 * after calling the base.
 */
using UnityEngine;

namespace FictionEngine.Template.Classic
{
    #region AnimationBase

    public class AnimationBase : MonoBehaviour
    {
        public System.Action OnCompleteEvent;

        public float duration;
        public AnimationCurve curve;

        private float m_progress;
        private float m_targetProgress;
        private float m_speed;

        public bool inverseCurveOnRewind { get; set; }

        public float progress
        {
            get
            {
                // With inverseCurveOnRewind set during a rewind, the curve is mirrored: at raw
                // 0.25 it is evaluated at 0.75 and the result is flipped back, so the easing looks
                // the same in both directions.
                float progress = inverseCurveOnRewind && m_targetProgress == 0 ? 1 - m_progress : m_progress;

                progress = curve.Evaluate(progress);
                return inverseCurveOnRewind && m_targetProgress == 0 ? 1 - progress : progress;
            }
        }
        public float targetProgress { get { return m_targetProgress; } }

        protected virtual void Awake()
        {
            enabled = false;
        }

        protected virtual void Start()
        {

        }

        #region Class methods
        public virtual void Initialize(float duration, AnimationCurve curve)
        {
            this.duration = duration;
            this.curve = curve;

            // Progress units per second: duration 2 gives 0.5, so a full run takes 2 seconds.
            m_speed = 1 / duration;
        }

        public virtual void Play(params object[] objs)
        {
            enabled = true;

            m_targetProgress = 1;

            // A zero duration jumps straight to the end, so the next Update completes at once.
            if (duration == 0)
            {
                m_progress = 1;
            }
        }

        protected virtual void Rewind()
        {
            enabled = true;

            m_targetProgress = 0;

            if (duration == 0)
            {
                m_progress = 0;
            }
        }

        public virtual void SetProgress(float value)
        {
            m_progress = value;
        }
        #endregion

        #region Events
        protected virtual void Update()
        {
            m_progress = Mathf.MoveTowards(m_progress, m_targetProgress, m_speed * Time.deltaTime);

            if (m_progress == m_targetProgress)
            {
                OnComplete();
            }
        }

        protected virtual void OnComplete()
        {
            enabled = false;

            if (OnCompleteEvent != null)
            {
                OnCompleteEvent();
            }

            OnCompleteEvent = null;
        }
        #endregion
    }
    #endregion
}
