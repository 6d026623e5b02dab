using System;
using FictionEngine.Template.Classic;

namespace FictionEngine.Adjustable
{
    /// <summary>
    /// UIManager adjustable object. 
    /// </summary>
    [Serializable]
    public class UIManagerData : AdjustableObjectData
    {
        /// <summary> The feedbacks message displays in the UI. </summary>
        public string[] feedbacks;
        
        /// <summary>
        /// The array starts empty instead of null, so it can be iterated without a check. margin
        /// defaults to 0.
        /// </summary>
        public UIManagerData()
        {
            feedbacks = new string[0];
        }
        
        /// <summary> The horizontal and vertical space at which interfaces will be distant one another. </summary>
        public int margin { get; set; }
        /// <summary> Is the message item hide by simple tap ? </summary>
        public bool tapToHide { get; set; }
        /// <summary> The index of the input required feedback. </summary>
        public string inputRequiredFeedback { get; set; }
    }
}
