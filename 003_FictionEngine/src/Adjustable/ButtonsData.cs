using System;
using FictionEngine.Template.Classic;

namespace FictionEngine.Adjustable
{
    /// <summary>
    /// Implementation of the AnimationData class from the Engine.
    /// </summary>
    [CustomData(typeof(Buttons))]
    [Serializable]
    public class ButtonsData : AnimationData
    {
        /// <summary> The path to the buttons's template. </summary>
        public string templatePath { get; set; }
        /// <summary> The number of footprints in the buttons. </summary>
        public int buttonsNumber { get; set; }
        /// <summary> The margin at the top in the view. </summary>
        public int topPadding { get; set; }
        /// <summary> The margin at the bottom in the view. </summary>
        public int bottomPadding { get; set; }

        /// <summary>
        /// The path starts empty instead of null. buttonsNumber and both paddings default to 0.
        /// </summary>
        public ButtonsData()
        {
            templatePath = String.Empty;
        }
    }
}
