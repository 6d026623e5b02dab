using UnityEngine;
using FictionEngine.Engine;
using UnityEngine.UI;

namespace FictionEngine.Template.Classic
{
    // Behavior refering any kind of feedback, they can be regrouped to use the system of FeedbackContainer

    public class GraphicFeedback : MonoBehaviour
    {

        /// <summary>
        /// Make the feedback active or not.
        /// </summary>
        public void SetActive(bool value)
        {

            // This signature matches the queue's input-wait event, so it can be subscribed
            // directly.
            gameObject.SetActive(value);

        }

    }

}
