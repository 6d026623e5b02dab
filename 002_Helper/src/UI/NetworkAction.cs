/*
 * Menu action base for requests that report back later. Execute disables the Button on the same
 * object if there is one and affectButton is set. Callback routes a result to onError when the
 * error string is non-empty, and to onResponse otherwise. Listeners added in Awake re-enable the
 * button on either outcome.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.Events;
using System;

namespace Helper.UI
{
    public abstract class NetworkAction : MenuAction
    {
        [Serializable]
        public class ServerError : UnityEvent<string>
        {
        }
        public ServerError onError;
        [Serializable]
        public class ServerResponse : UnityEvent<object>
        {
        }
        public ServerResponse onResponse;
        [Space]
        public bool affectButton = true;

        private Button m_button;

        /// <summary>
        /// The re-enabling listeners are added only when a Button was found and affectButton is set
        /// at this point.
        /// </summary>
        protected virtual void Awake()
        {
            m_button = GetComponent<Button>();
            if (m_button != null && affectButton)
            {
                onResponse.AddListener((response) =>
                {
                    UpdateButton();
                });

                onError.AddListener((error) =>
                {
                    UpdateButton();
                });
            }
        }

        public override void Execute()
        {
            base.Execute();
            if (m_button != null && affectButton)
            {
                m_button.interactable = false;
            }
        }

        public virtual void SetFromJson(object json)
        {
        }

        private void UpdateButton()
        {
            if(m_button != null && affectButton)
            {
                m_button.interactable = true;
            }
        }

        /// <summary>
        /// A null or empty error counts as success, so onResponse fires even when response is null.
        /// </summary>
        protected virtual void Callback(string error, object response)
        {
            if(!string.IsNullOrEmpty(error))
            {
                onError.Invoke(error);
            }
            else
            {
                onResponse.Invoke(response);
            }
        }
    }
}
