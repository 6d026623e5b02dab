using FictionEngine.Engine;
using UnityEngine;

namespace FictionEngine.Template.Classic
{
    /// <summary>
    /// Implementation of the Punchline class in the Engine.
    /// </summary>
    [System.Serializable]
    public class CustomPunchline : Punchline
    {
        #region Properties

        /// <summary> Recipient of the punchline. </summary>
        public sbyte recipient { get; set; }
        /// <summary> The skin use to display message. </summary>
        public string skin
        {
            get;
            set;
        }
        /// <summary> Is the punchline appears in the StoryTelling ? </summary>
        public bool appears { get; set; }
        /// <summary> The priority of the button if BotControlled by the BotModule </summary>
        public byte botPriority { get; set; }
        
        #endregion

        /// <summary>
        /// Substract the recipient by one so the index correspond to the real player index.
        /// </summary>
        public override void Initialize(IStory story, int language)
        {
            base.Initialize(story, language);

            // Stored recipients count from 1, so the value is shifted to a 0-based index. The
            // default of 0 becomes -1. Each call to Initialize shifts it again, so it must run
            // only once per punchline.
            recipient--;
        }

        public CustomPunchline()
        {
            recipient = 0;
            appears = true;
            // 128 sits in the middle of the byte range 0 to 255.
            botPriority = 128;
        }
    }
}
