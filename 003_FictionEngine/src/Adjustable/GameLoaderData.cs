using System;
using FictionEngine.Template.Classic;

namespace FictionEngine.Adjustable
{
    /// <summary>
    /// GameLoader adjustable object.
    /// </summary>
    [CustomData(typeof(GameLoader))]
    [Serializable]
    public class GameLoaderData : AdjustableObjectData
    {
        /// <summary> The name of the .dll use to setup the data of the player. </summary>
        public string file { get; set; }
        /// <summary> The player number. </summary>
        public int player { get; set; }
        /// <summary> The language in which the scene is write. </summary>
        public int lang { get; set; }
        /// <summary> The number of punchlines at the beginning. </summary>
        public int startMaxPunchlines { get; set; }
        /// <summary> Remove save when the game start ? </summary>
        public bool removeSaveAtStart { get; set; }

        /// <summary>
        /// A new game starts with 4 punchlines unless this is configured otherwise. player, lang
        /// and removeSaveAtStart default to 0 or false.
        /// </summary>
        public GameLoaderData()
        {
            startMaxPunchlines = 4;
            file = String.Empty;
        }
    }
}
