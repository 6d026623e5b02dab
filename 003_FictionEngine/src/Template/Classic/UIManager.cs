using System.Collections.Generic;
using FictionEngine.Adjustable;
using FictionEngine.Engine;
using UnityEngine;

namespace FictionEngine.Template.Classic
{
    /// <summary>
    /// Offers the player's choices on the buttons once the queue has shown what came before,
    /// puts the other characters' lines in the queue, shows the feedbacks and keeps the flow
    /// above the buttons and the feedbacks.
    /// </summary>
    public class UIManager : FictionStateObject, IUIManager
    {
        #region Fields

        /// <summary> Hash code of another character's line in the queue. </summary>
        private static readonly int m_addMessageHash = Animator.StringToHash("AddMessage");

        private Queue m_queue;
        private IButtons m_buttons;
        private Flow m_flow;
        private FeedbacksContainer m_feedbacks;
        private RectTransform m_feedbacksTransform;
        private float m_flowHeight;

        private int m_margin;
        private bool m_tapToHide;

        /// <summary> The choices waiting for the queue to be shown. </summary>
        private IFictionObject[] m_waiting;
        /// <summary> The choices on the buttons: selecting one of them is this player's click. </summary>
        private IFictionObject[] m_offered;
        /// <summary> The feedbacks shown, hidden by a tap when tapToHide is set. </summary>
        private readonly List<GameObject> m_shown = new List<GameObject>();

        #endregion

        #region Properties

        /// <summary>
        /// The space between the bottom and the buttons.
        /// </summary>
        protected virtual int buttonsMargin
        {
            get { return m_margin; }
        }

        #endregion

        #region Public

        /// <summary>
        /// Finds the buttons, the flow and the feedbacks container, and adds the feedbacks named
        /// in the data to the container.
        /// </summary>
        public virtual void Initialize(AdjustableObjectData data)
        {
            UIManagerData ui;

            try
            {
                ui = (UIManagerData)data;
            }
            catch (System.InvalidCastException e)
            {
                Debug.LogError(e.Message);
                return;
            }

            m_margin = ui.margin;
            m_tapToHide = ui.tapToHide;

            m_queue = FindObjectOfType<Queue>();
            m_buttons = (IButtons)FindObjectOfType(typeof(Buttons));
            m_flow = FindObjectOfType<Flow>();
            m_feedbacks = FindObjectOfType<FeedbacksContainer>();
            m_feedbacksTransform = m_feedbacks.GetComponent<RectTransform>();
            m_flowHeight = m_flow.rectTransform.rect.height;

            for (int i = 0; i < ui.feedbacks.Length; i++)
            {
                GameObject feedback = Instantiate(Resources.Load(ui.feedbacks[i]) as GameObject);

                m_feedbacks.Add(feedback);

                // The input required feedback shows while the queue waits for the player's tap.
                if (ui.feedbacks[i] == ui.inputRequiredFeedback)
                {
                    GraphicFeedback graphic = feedback.GetComponent<GraphicFeedback>();

                    m_queue.WaitForInput += graphic.SetActive;
                    graphic.SetActive(false);
                }
            }

            m_buttons.MoveTo(new Vector2(0, buttonsMargin));
        }

        /// <summary>
        /// Show a feedback.
        /// </summary>
        public void ShowFeedback(GameObject feedback)
        {
            feedback.SetActive(true);

            if (m_tapToHide)
            {
                m_shown.Add(feedback);
            }
        }

        /// <summary>
        /// Hides the feedbacks shown when tapToHide is set.
        /// </summary>
        public void OnTap()
        {
            for (int i = 0; i < m_shown.Count; i++)
            {
                m_shown[i].SetActive(false);
            }

            m_shown.Clear();
        }

        /// <summary>
        /// On this player's turn to choose, the choices wait for the queue.
        /// </summary>
        public override void MoveNext(IFictionObject[] objects, bool isThisPlayerTurn, bool autoSelect)
        {
            base.MoveNext(objects, isThisPlayerTurn, autoSelect);

            if (isThisPlayerTurn && !autoSelect)
            {
                m_waiting = objects;
            }
        }

        /// <summary>
        /// A punchline that appears and was not clicked here goes to the queue as a line.
        /// </summary>
        public override void OnSelect(IFictionObject obj)
        {
            base.OnSelect(obj);

            CustomPunchline punchline = obj as CustomPunchline;

            if (punchline != null && punchline.appears && (m_offered == null || System.Array.IndexOf(m_offered, obj) < 0))
            {
                m_queue.Add(m_addMessageHash, punchline.GetText(), punchline.skin);
            }

            m_offered = null;
        }

        #endregion

        #region Monobehaviours

        private void Update()
        {
            if (m_waiting != null && m_queue.idle)
            {
                m_offered = m_waiting;
                m_waiting = null;

                m_buttons.SetButtons(m_offered);
                m_buttons.Show(true);
            }

            if (m_flow != null)
            {
                Layout();
            }
        }

        /// <summary>
        /// Stacks the feedbacks above the buttons and the flow above them, a margin apart (both
        /// have their pivot at the bottom).
        /// </summary>
        private void Layout()
        {
            float bottom = buttonsMargin + m_buttons.GetHeight() + m_margin;

            m_feedbacksTransform.anchoredPosition = new Vector2(m_feedbacksTransform.anchoredPosition.x, bottom);
            bottom += m_feedbacks.GetHeight();

            RectTransform flow = m_flow.rectTransform;

            flow.anchoredPosition = new Vector2(flow.anchoredPosition.x, bottom);
            flow.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, m_flowHeight - bottom);
        }

        #endregion
    }
}
