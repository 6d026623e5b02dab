using UnityEngine;
using UnityEngine.UI;
using FictionEngine.Adjustable;
using FictionEngine.Engine;
using Helper.Animation;
using Helper.Utilities;

namespace FictionEngine.Template.Classic
{
    // Pointend Button

    [RequireComponent(typeof(RectTransform))]
    public abstract class Buttons : MonoBehaviour, IAdjustableObject, IButtons
    {

        #region Variables

        private RectTransform m_rectTransform;
        private FictionButton[] m_buttons;
        private bool m_visible;
        private IFictionObject[] m_waiting;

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
        /// Get the different buttons. (read only)
        /// </summary>
        protected FictionButton[] buttons
        {

            get { return m_buttons; }
        }

        /// <summary>
        /// Get the visiblity of the buttons. (read only)
        /// </summary>
        public bool visible
        {

            get { return m_visible; }

        }

        /// <summary>
        /// The animation to play. 
        /// </summary>
        public AnimationBase animation { get; set; }

        #endregion

        // Sets references
        private void Awake()
        {

            m_rectTransform = GetComponent<RectTransform>();
            
        }

        // Initialize datas from the engine
        public virtual void Initialize(AdjustableObjectData data)
        {

            ButtonsData buttons;

            try
            {

                buttons = (ButtonsData)data;

            }
            catch (System.InvalidCastException e)
            {

                Debug.LogError(e.Message);
                return;

            }

            // The animation component type comes from data; the cast throws if that type is not an
            // AnimationBase.
            animation = (AnimationBase)gameObject.AddComponent(buttons.animation);
            animation.Initialize(buttons.duration, buttons.serializableCurve.curve);
            m_buttons = new FictionButton[buttons.buttonsNumber];
            GameObject buttonObj = Resources.Load(buttons.templatePath) as GameObject;
            for (int i = 0; i < m_buttons.Length; i++)
            {

                FictionButton button = Instantiate<GameObject>(buttonObj).GetComponent<FictionButton>();
                button.rectTransform.SetParent(m_rectTransform);
                button.rectTransform.anchoredPosition3D = Vector3.zero;
                button.rectTransform.localScale = Vector3.one;
                button.gameObject.SetActive(false);
                // The container's OnClick is added before the button's own, so the buttons hide
                // before the selection is sent.
                button.button.onClick.AddListener(OnClick);
                button.button.onClick.AddListener(button.OnClick);
                button.Initialize(buttons.topPadding, buttons.bottomPadding);
                m_buttons[i] = button;

            }
            // The buttons start hidden and not interactable.
            Show(false);

        }

        /// <summary>
        /// Retrieve a set of fiction objects sent by the engine to display them into buttons.
        /// </summary>
        public virtual void SetButtons(IFictionObject[] objs)
        {

            m_waiting = objs;
            // While the animation is running, filling the buttons waits for its completion event
            // so the contents do not change mid-animation.
            if (animation.enabled)
            {

                // This replaces any previous callback; only the latest set waits, since m_waiting
                // is overwritten.
                animation.OnCompleteEvent = InternalSetButtons;

            }
            else
            {

                InternalSetButtons();

            }

        }

        protected virtual void InternalSetButtons()
        {

            for (int i = 0; i < m_buttons.Length; i++)
            {

                // Extra buttons are hidden; objects beyond the button count are dropped. Every
                // object must be a CustomPunchline or the cast throws.
                if (i < m_waiting.Length)
                {

                    m_buttons[i].SetActive(true);
                    m_buttons[i].Set((CustomPunchline)m_waiting[i]);

                }
                else
                {

                    m_buttons[i].SetActive(false);

                }

            }
            m_waiting = null;

        }

        /// <summary>
        /// Make the buttons not interactable (they must have already been set). It's useful in online context.
        /// </summary>
        /// <param name="value">True for make the buttons active and false for make them unactive.</param>
        public void SetButtonsActive(bool value)
        {

            for (int i = 0; i < m_buttons.Length; i++)
            {

                m_buttons[i].SetActive(value);

            }

        }

        // Called when a button is clicked into the buttons
        public void OnClick()
        {

            Show(false);

        }

        /// <summary>
        /// Play the animation to during the display of the buttons.
        /// </summary>
        /// <param name="value">True for show the buttons and false for hide them.</param>
        public virtual void Show(bool value)
        {

            m_visible = value;
            for (int i = 0; i < m_buttons.Length; i++)
            {

                m_buttons[i].button.interactable = value;

            }
            animation.Play(value);

        }

        /// <summary>
        /// Move instantly the buttons to the desired position.
        /// </summary>
        public virtual void MoveTo(Vector2 position)
        {

            rectTransform.anchoredPosition = position;

        }

        /// <summary>
        /// Get the height.
        /// </summary>
        public virtual float GetHeight()
        {

            // Hidden buttons count as zero height for layout.
            return m_visible ? m_rectTransform.rect.height : 0;

        }

    }

}
