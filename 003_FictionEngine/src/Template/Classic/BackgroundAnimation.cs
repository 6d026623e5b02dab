/*
 * Shows a background, either a sprite in an added Image or a copy of a GameObject placed as a
 * child, and animates transitions between backgrounds with a progress value driven each frame.
 * MakeTransition stores the new content and runs the exit; when the exit reaches its midpoint
 * target, OnSwitch swaps the content, the switch callback fires and the entry plays back to 1,
 * where OnEnd and the completion callback run. Classic types go 1 to 0 and back, Cumulate types go
 * 1 to 2 and then restart at 0. Subclasses turn progress into motion or fading and swap what is
 * displayed.
 */
using UnityEngine;
using UnityEngine.UI;

using FictionEngine.Adjustable;

namespace FictionEngine.Template.Classic
{
    #region BackgroundAnimation

    [RequireComponent(typeof(RectTransform))]
    public abstract class BackgroundAnimation : MonoBehaviour
    {
        /// <summary>
        /// Classic runs out and back over the same range (1 to 0, then 0 to 1); Cumulate keeps
        /// moving forward (1 to 2, then restarting at 0 up to 1).
        /// </summary>
        public enum Type { Classic, Cumulate }

        private float m_speed;
        private AnimationCurve m_curve;

        private float m_progress;
        private System.Action m_switchCallback;
        private System.Action m_completeCallback;

        protected float progressTarget { get; private set; }
        protected Type type { get; set; }

        protected Object from { get; private set; }
        protected Object to { get; private set; }

        public bool spriteMode { get; private set; }
        public bool transitioning { get; private set; }

        #region References

        protected Image image { get; set; }
        protected GameObject lastGo { get; set; }

        private RectTransform m_rectTransform;
        public RectTransform rectTransform { get { return m_rectTransform; } }
        #endregion

        /// <summary>
        /// Above 1, which only a Cumulate exit reaches, the curve is applied to the excess and
        /// offset by 1, so 1.5 reads as 1 plus the curve at 0.5.
        /// </summary>
        public float progress { get { return m_progress > 1 ? 1 + m_curve.Evaluate(m_progress - 1) : m_curve.Evaluate(m_progress); } }

        protected virtual void Awake()
        {
            enabled = false;
            m_rectTransform = GetComponent<RectTransform>();
        }

        protected virtual void Start()
        {

        }

        #region Method
        public virtual void Initialize(BackgroundAnimationData data)
        {
            // Progress units per second: a duration of 0.5 gives 2.
            m_speed = 1 / data.duration;
            m_curve = data.curve.curve;
        }

        public virtual void Set(Object start)
        {
            from = start;

            // spriteMode is only ever set to true, so once a sprite has been given this instance
            // stays in sprite mode for later calls.
            if (start is Sprite)
            {
                spriteMode = true;
            }

            if (spriteMode)
            {
                //Add component
                image = gameObject.AddComponent<Image>();
                image.type = Image.Type.Simple;
                image.preserveAspect = true;
                image.raycastTarget = false;

                //Set sprite and dimension
                Sprite sprite = (Sprite)start;
                // Width follows the sprite's aspect at the current height: a 200 by 100 sprite in
                // a rect 300 high makes it 600 wide.
                float aspect = sprite.rect.width / sprite.rect.height;

                m_rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, m_rectTransform.rect.height * aspect); //Aspect
                image.sprite = sprite;
            }
            else
            {
                GameObject go = (GameObject)start;
                RectTransform rect = go.GetComponent<RectTransform>();

                // In object mode the rect takes the source's width, and the copy is parented with
                // zero offset and unit scale so it sits at this rect's origin.
                m_rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, rect.rect.width); //Dimension

                //Create copy, set parent and dimension
                GameObject copy = Instantiate(go);
                RectTransform rectCopy = copy.GetComponent<RectTransform>();

                rectCopy.SetParent(m_rectTransform);
                rectCopy.anchoredPosition3D = Vector3.zero;
                rectCopy.localScale = Vector3.one;

                lastGo = copy; //Last gameObject reference.
            }

            // An object named None stands for no background and leaves progress unchanged (0 on a
            // fresh instance); anything else starts fully shown at 1.
            if (start.name != "None") //First background
            {
                m_progress = 1;
            }
        }

        public virtual void NoTransition(Object obj)
        {
            // Swaps the content at once without animating; in object mode the previous copy is
            // destroyed and a new copy is placed the same way as in Set.
            if (spriteMode)
            {
                image.sprite = (Sprite)obj;
            }
            else
            {
                Destroy(lastGo);

                //Create copy, set parent and dimension
                GameObject copy = Instantiate((GameObject)obj);
                RectTransform rect = copy.GetComponent<RectTransform>();

                rect.SetParent(m_rectTransform);
                rect.anchoredPosition3D = Vector3.zero;
                rect.localScale = Vector3.one;

                lastGo = copy; //Last gameObject reference.
            }
        }

        public virtual void MakeTransition(Object to, System.Action onSwitch, System.Action onComplete)
        {
            // Only starts the exit: the new content and both callbacks are kept until OnComplete
            // reaches the midpoint and the end.
            this.to = to;

            m_switchCallback = onSwitch;
            m_completeCallback = onComplete;
            transitioning = true;

            Rewind();
        }

        public virtual void Play()
        {
            enabled = true;

            progressTarget = 1;

            // After a Cumulate exit ended at 2, the entry restarts from 0, so the motion continues
            // in the same direction instead of reversing.
            if (type == Type.Cumulate)
            {
                m_progress = 0;
            }
        }

        public virtual void Rewind()
        {
            enabled = true;

            switch (type)
            {
                case Type.Classic:
                    progressTarget = 0;
                    break;

                case Type.Cumulate:
                    // Raising progress to at least 1 makes the exit always cover the full 1 to 2
                    // range, even from a partly entered background.
                    if (m_progress < 1)
                    {
                        m_progress = 1;
                    }

                    progressTarget = 2;
                    break;
            }
        }
        #endregion

        #region Events
        protected virtual void Update()
        {
            // MoveTowards lands exactly on the target, so the equality test below ends the run.
            m_progress = Mathf.MoveTowards(m_progress, progressTarget, m_speed * Time.deltaTime);

            if (m_progress == progressTarget)
            {
                OnComplete();
            }
        }

        private void OnComplete()
        {
            enabled = false;

            // Outside a transition, a plain Play or Rewind only disables the component on
            // completion.
            if (transitioning)
            {
                // Reaching 0 or 2 is the midpoint: the content switches, and the animation then
                // plays back in unless the new background is None, which ends the transition here.
                if (progressTarget == 0 || progressTarget == 2) //Rewind -> Start
                {
                    OnSwitch();

                    if (m_switchCallback != null)
                    {
                        m_switchCallback();
                    }

                    if (from.name != "None")
                    {
                        Play();
                    }
                    else
                    {
                        // Setting the target to 1 before recursing sends the second OnComplete
                        // into the end branch, so OnEnd and the completion callback still run
                        // while progress stays at 0 or 2.
                        progressTarget = 1;
                        OnComplete();
                    }
                }
                else //End
                {
                    // transitioning is cleared first, so OnEnd and the completion callback already
                    // see the transition as finished.
                    transitioning = false;
                    OnEnd();

                    if (m_completeCallback != null)
                    {
                        m_completeCallback();
                    }
                }
            }
        }

        /// <summary>
        /// The base switch only moves the incoming object into from; subclasses swap what is
        /// displayed after calling it.
        /// </summary>
        protected virtual void OnSwitch()
        {
            from = to;
        }

        protected virtual void OnEnd()
        {

        }
        #endregion

        /// <summary>
        /// Debug text with the target and the curved progress, for example target : 1 then progress
        /// : 1 on the next line.
        /// </summary>
        public override string ToString()
        {
            string result = "target : " + progressTarget;
            result += "\nprogress : " + progress;

            return result;
        }
    }
    #endregion
}
