/*
 * Base class for a list entry driven by a Button on the same object. A click disables the button
 * and raises onSelection with the item itself. The List answers by calling OnOtherItemSelection on
 * the other entries, which re-enables their buttons, so only the selected entry is unclickable.
 * SetActive shows or hides the entry through the optional animation, with OnActivate and
 * OnDeactivate as the end hooks.
 */
using UnityEngine;
using System;

using UnityEngine.UI;

using Helper.Animation;

namespace Helper.UI
{
    [RequireComponent(typeof(Button))]
    public abstract class ListItem : MonoBehaviour, IListItem
    {
        public event Action<IListItem> onSelection;
        public AnimationBase animation;

        private RectTransform m_rectTransform;
        public RectTransform rectTransform
        {
            get
            {
                return m_rectTransform;
            }
        }

        private Button m_button;

        protected virtual void Awake()
        {
            m_rectTransform = GetComponent<RectTransform>();
            m_button = GetComponent<Button>();
            m_button.onClick.AddListener(OnSelection);
        }

        /// <summary>
        /// The button and the object are enabled even when hiding. The object is turned off only in
        /// OnDeactivate, either after the rewind ends or at once when there is no animation.
        /// </summary>
        public virtual void SetActive(bool value)
        {
            m_button.interactable = true;
            gameObject.SetActive(true);
            if (value)
            {
                if (animation != null)
                    animation.Play(OnActivate);
                else
                    OnActivate();
            }
            else
            {
                if (animation != null)
                    animation.Rewind(OnDeactivate);
                else
                    OnDeactivate();
            }
        }

        protected virtual void OnActivate()
        {

        }
        /// <summary>
        /// An override that replaces this must still hide the object itself, or a removed entry
        /// stays visible.
        /// </summary>
        protected virtual void OnDeactivate()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Only hides the entry and resets its button; the GameObject is not destroyed.
        /// </summary>
        public virtual void Destroy()
        {
            m_button.interactable = true;
            gameObject.SetActive(false);
        }

        GameObject IListItem.gameObject
        {
            get
            {
                return gameObject;
            }
        }

        public virtual void OnOtherItemSelection()
        {
            m_button.interactable = true;
        }

        protected void OnSelection()
        {
            m_button.interactable = false;
            if (onSelection != null)
                onSelection(this);
        }

        /// <summary>
        /// The default payload is null; subclasses override this to return their own data.
        /// </summary>
        public virtual object GetValue()
        {
            return null;
        }
    }
}
