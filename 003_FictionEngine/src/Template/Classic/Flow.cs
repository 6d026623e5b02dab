using FictionEngine.Adjustable;
using Helper.Utilities;
using UnityEngine;

namespace FictionEngine.Template.Classic
{
    /// <summary>
    /// The flow of messages and pictures: each one is taken from the pooler, filled by the
    /// MessagesCreator and stacked in the current chunk of the content, which scrolls to it.
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public class Flow : MonoBehaviour, IFlow
    {
        #region Fields

        /// <summary> The scrolled content that holds the chunks. </summary>
        [SerializeField]
        private RectTransform m_content;
        /// <summary> How many messages a chunk holds. </summary>
        [SerializeField]
        private int m_chunkLength = 10;

        private RectTransform m_rectTransform;
        private MessagesCreator m_creator;
        private AnimationBase m_animation;

        private Chunk m_chunk;
        private int m_chunks;
        private float m_height;

        #endregion

        #region Properties

        /// <summary>
        /// Get the RectTransform component. (read only)
        /// </summary>
        public RectTransform rectTransform
        {
            get { return m_rectTransform; }
        }

        #endregion

        #region Monobehaviours

        private void Awake()
        {
            m_rectTransform = GetComponent<RectTransform>();
            m_creator = FindObjectOfType<MessagesCreator>();
        }

        #endregion

        #region Public

        /// <summary>
        /// Adds the scrolling animation to the content.
        /// </summary>
        public virtual void Initialize(AdjustableObjectData data)
        {
            FlowData flow;

            try
            {
                flow = (FlowData)data;
            }
            catch (System.InvalidCastException e)
            {
                Debug.LogError(e.Message);
                return;
            }

            m_animation = (AnimationBase)m_content.gameObject.AddComponent(flow.animation);
            m_animation.Initialize(flow.duration, flow.serializableCurve.curve);
        }

        public virtual void AddMessage(string text, string skin)
        {
            Vector3 margin;
            RectTransform message = m_creator.Create(ObjectsPooler.instance.Instantiate("Message"), text, skin, (int)width, out margin, true);

            Add(message, margin, new string[] { "Message", skin, text });
        }

        public virtual void AddPicture(string path, string skin)
        {
            Vector3 margin;
            Sprite sprite = Resources.Load<Sprite>(path);
            RectTransform picture = m_creator.Create(ObjectsPooler.instance.Instantiate("Picture"), sprite, skin, (int)width, out margin, true);

            Add(picture, margin, new string[] { "Picture", skin, path });
        }

        #endregion

        #region Protected

        /// <summary>
        /// Returns every object to the pooler and removes the chunks.
        /// </summary>
        protected void Clear()
        {
            for (int i = m_content.childCount - 1; i >= 0; i--)
            {
                Transform chunk = m_content.GetChild(i);

                for (int j = chunk.childCount - 1; j >= 0; j--)
                {
                    ObjectsPooler.instance.Destroy(chunk.GetChild(j).gameObject);
                }

                chunk.SetParent(null);
                Destroy(chunk.gameObject);
            }

            m_chunk = null;
            m_height = 0;
        }

        #endregion

        #region Private

        private float width
        {
            get { return m_content.rect.width; }
        }

        /// <summary>
        /// Stacks the object in the current chunk (a new one when it is full) and scrolls to it.
        /// </summary>
        private void Add(RectTransform obj, Vector3 margin, string[] infos)
        {
            if (m_chunk == null || m_chunk.IsFull())
            {
                NewChunk();
            }

            m_height += m_chunk.AddObject(obj, margin, infos);
            m_content.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, m_height);

            // The content's top rises until its bottom meets the flow's.
            m_animation.Play(new Vector2(m_content.anchoredPosition.x, System.Math.Max(0, m_height - m_rectTransform.rect.height)));
        }

        private void NewChunk()
        {
            RectTransform chunk = new GameObject("Chunk").AddComponent<RectTransform>();

            chunk.anchorMin = new Vector2(0.5f, 1);
            chunk.anchorMax = new Vector2(0.5f, 1);
            chunk.pivot = new Vector2(0.5f, 1);
            chunk.SetParent(m_content);
            chunk.localScale = Vector3.one;
            chunk.anchoredPosition = new Vector2(0, -m_height);
            chunk.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width);
            chunk.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 0);

            m_chunk = chunk.gameObject.AddComponent<Chunk>();
            m_chunk.Initialize(m_chunkLength, m_chunks++);
        }

        #endregion
    }
}
