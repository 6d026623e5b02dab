/*
 * Holds one tab's optional Button, its Content child and its AnimationBase for TabsManager. Select
 * makes the button non-interactable, and Deselect restores it.
 */
using UnityEngine;
using UnityEngine.UI;

using Helper.Animation;

namespace Helper.UI
{
    public class Tab : MonoBehaviour
    {
        [SerializeField]
        private Button m_button;
        public Button button
        {
            get
            {
                return m_button;
            }
        }

        private GameObject m_content;
        public GameObject content
        {
            get
            {
                return m_content;
            }
        }

        [SerializeField]
        private AnimationBase m_animation;
        public AnimationBase animation
        {
            get
            {
                return m_animation;
            }
        }

        void Awake()
        {
            if(m_button == null)
            {
                Transform t = transform.FindChild("Button");
                if (t != null)
                {
                    m_button = t.GetComponent<Button>();
                }
            }
            // A child named Content is required; without it this line throws.
            m_content = transform.FindChild("Content").gameObject;

            if(m_animation == null)
            {
                // Falls back to an AnimationBase on the same object; TabsManager uses the
                // animation without a null check.
                m_animation = GetComponent<AnimationBase>();
            }
        }

        public void Select()
        {
            if (m_button != null)
            {
                m_button.interactable = false;
            }
        }

        public void Deselect()
        {
            if (m_button != null)
            {
                m_button.interactable = true;
            }
        }
    }
}
