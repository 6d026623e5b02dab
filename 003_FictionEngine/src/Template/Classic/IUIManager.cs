using FictionEngine.Adjustable;
using UnityEngine;

namespace FictionEngine.Template.Classic
{
    /// <summary>
    /// Lays the interface out and shows the feedbacks.
    /// </summary>
    public interface IUIManager : IAdjustableObject
    {
        void ShowFeedback(GameObject feedback);

        /// <summary>
        /// Called on the player's tap on the screen.
        /// </summary>
        void OnTap();
    }
}
