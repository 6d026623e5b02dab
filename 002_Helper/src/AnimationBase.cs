using UnityEngine;
using System.Collections;
using System;

namespace Helper {

    namespace Animation {

        /// <summary>
        /// Base class for animations
        /// </summary>
        public abstract class AnimationBase : MonoBehaviour {

            /// <summary>
            /// Type of animation
            /// </summary>
            public enum Type { None, Loop }

            /// <summary>
            /// Animation progress
            /// </summary>
            private float m_progress = 0.0f;

            /// <summary>
            /// Progress target
            /// </summary>
            private float m_targetProgress = 0.0f;
            
            /// <summary>
            /// Animation speed
            /// </summary>
            private float m_speed = 0.0f;

            /// <summary>
            /// Whether the animation must play once loaded
            /// </summary>
            [SerializeField]
            private bool m_playAtStart = false;

            /// <summary>
            /// Animation duration
            /// </summary>
            [SerializeField]
            private float m_duration = 1.0f;

            /// <summary>
            /// Animation curve
            /// </summary>
            [SerializeField]
            private AnimationCurve m_curve = AnimationCurve.Linear(0, 0, 1, 1);

            /// <summary>
            /// Animation delay
            /// </summary>
            [SerializeField]
            private float m_delay = 0.0f;

            /// <summary>
            /// Animation type
            /// </summary>
            [SerializeField]
            private Type m_type = Type.None;

            /// <summary>
            /// Loop delay
            /// </summary>
            [SerializeField]
            private float m_loopDelay = 0.0f;

            /// <summary>
            /// Animation callback
            /// </summary>
            private Action m_callback;
        
            /// <summary>
            /// Delay counter
            /// </summary>
            private float m_delayTimer = 0.0f;
        
            /// <summary>
            /// Get current progress
            /// </summary>
            public float progress {

                // Progress is the raw 0 to 1 position passed through the curve, so a curve that
                // overshoots gives values outside 0 to 1.
                get { return m_curve.Evaluate(m_progress); }
            }

            /// <summary>
            /// Called once
            /// </summary>
            protected virtual void Awake() {

                // Stays disabled until Play or Rewind unless set to play at start, so Update does
                // no work while idle.
                enabled = m_playAtStart;            
            }

            /// <summary>
            /// Called once, af first frame
            /// </summary>
            protected virtual void Start() {

                // Origin values are captured before the first play, from the state the object has
                // at its first frame.
                SetValues();

                // A zero duration leaves the speed at zero, so the progress never moves.
                if (m_duration != 0.0f) {

                    // Speed is progress per second; a duration of 2 gives 0.5, so progress reaches
                    // 1 after two seconds.
                    m_speed = 1 / m_duration;

                }

                if (m_playAtStart) {

                    Play();
                }
            }

            /// <summary>
            /// Initialize the animation with a Hastable
            /// </summary>
            /// <param name="hastable">The hastable</param>
            public virtual void Initialize(Hashtable hastable) {

                // Each key is optional and the stored value must have the exact boxed type, for
                // example a float for "Duration"; an int there fails the cast.
                if (hastable.Contains("Duration")) {

                    m_duration = (float)hastable["Duration"];

                    m_speed = 1 / m_duration;
                }

                if (hastable.Contains("Curve"))
                    m_curve = (AnimationCurve)hastable["Curve"];

                if (hastable.Contains("Delay"))
                    m_delay = (float)hastable["Delay"];

                if (hastable.Contains("Type"))
                    m_type = (Type)hastable["Type"];

                if (hastable.Contains("Loop Delay"))
                    m_loopDelay = (float)hastable["Loop Delay"];
            }

            /// <summary>
            /// When you need to update animation values, like original values
            /// </summary>
            protected virtual void SetValues() { }

            /// <summary>
            /// Reset the animation progress
            /// </summary>
            public virtual void ResetProgress() {

                m_progress = 0.0f;
            }

            /// <summary>
            /// Reset all parameters
            /// </summary>
            public void ResetAll() {

                ResetProgress();
                SetValues();
            }

            /// <summary>
            /// Play the animation
            /// </summary>
            public void Play() {

                Play(null);
            }

            /// <summary>
            /// Play the animation
            /// </summary>
            /// <param name="callback">The callback</param>
            public void Play(Action callback) {

                // Play and Rewind share one progress value: Play drives it towards 1 and Rewind
                // towards 0 from wherever it currently is.
                m_targetProgress = 1.0f;
                enabled = true;

                m_callback = callback;

                // The start delay applies only when starting from the beginning; resuming from the
                // middle begins moving at once.
                if (progress == 0.0f) {

                    m_delayTimer = m_delay;
                }
            }

            /// <summary>
            /// Rewind the animation
            /// </summary>
            public void Rewind() {

                Rewind(null);
            }
            /// <summary>
            /// Rewind the animation
            /// </summary>
            /// <param name="callback">The callback</param>
            public void Rewind(Action callback) {

                m_targetProgress = 0.0f;
                enabled = true;

                m_callback = callback;

                // Mirrors Play: the delay applies only when rewinding from the fully played end.
                if (progress == 1.0f) {

                    m_delayTimer = m_delay;
                }
                
            }

            /// <summary>
            /// Called once per frame if the behaviour is enabled
            /// </summary>
            protected virtual void Update() {

                // While the delay is running the progress is frozen; the countdown happens in
                // FixedUpdate, not here.
                if (m_delayTimer > 0.0f) { }
                else {

                    m_progress = Mathf.MoveTowards(m_progress, m_targetProgress, m_speed * Time.deltaTime);

                    // Completion needs an exact match with the target, which MoveTowards gives
                    // once the remaining gap is smaller than one step.
                    if (m_progress == m_targetProgress) {

                        OnComplete();
                    }
                }
            }

            /// <summary>
            /// Called at every fixed time step
            /// </summary>
            private void FixedUpdate() {

                if (m_delayTimer > 0.0f) {

                    m_delayTimer -= Time.deltaTime;
                }
            }

            /// <summary>
            /// Called when once the animation is done
            /// </summary>
            protected virtual void OnComplete() {
            
                // Disabled before the callback runs, so a callback that calls Play or Rewind turns
                // the animation back on.
                enabled = false;

                if (m_callback != null)
                    m_callback();

                switch (m_type) {

                    // A looping animation restarts from zero, keeps the same callback and waits
                    // the loop delay instead of the start delay.
                    case Type.Loop: {

                        ResetProgress();
                        Play(m_callback);
                        m_delayTimer = m_loopDelay;

                    }
                    break;
                }
            }

            /// <summary>
            /// Destroy the component
            /// </summary>
            private void Destroy() {

                Destroy(this);
            }

            /// <summary>
            /// Make the transition between two animations
            /// </summary>
            /// <param name="from">From animation</param>
            /// <param name="to">To animation</param>
            /// <param name="callback">Action to perform once both animations are done</param>
            public static void Transition(AnimationBase from, AnimationBase to, System.Action callback) {

                // The target animation is appended to the callback so it plays only after the
                // source has finished rewinding, after the given callback.
                callback += to.Play;

                from.Rewind(callback);
            }

            /// <summary>
            /// Create a component dynamically
            /// </summary>
            /// <typeparam name="T">Animation type</typeparam>
            /// <param name="gameObject">The game object containing the animation</param>
            /// <param name="hastable">Hashtable containing the parameters</param>
            /// <param name="destroyOnComplete">Whether the component must be destroyed after completion</param>
            /// <returns>Return the component</returns>
            public static T Create<T>(GameObject gameObject, Hashtable hastable, bool destroyOnComplete = true) where T : AnimationBase {

                // An existing component of the same type is reused and reset, so repeated calls do
                // not stack components.
                T animation = (T)gameObject.GetComponent(typeof(T));

                if (animation == null)

                    animation = (T)gameObject.AddComponent(typeof(T));

                else

                    animation.ResetAll();

                // The hashtable is applied after the reset, so its values overwrite the serialized
                // settings for this run.
                animation.Initialize(hastable);

                // The destroying callback removes the component on completion; with a looping type
                // it runs after every cycle.
                if (destroyOnComplete)

                    animation.Play(animation.Destroy);

                else

                    animation.Play();

                return animation;
            }
        }

    }

}
