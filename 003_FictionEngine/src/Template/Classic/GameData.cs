using System;
using System.Collections.Generic;

namespace FictionEngine.Template.Classic
{
    /// <summary>
    /// The game's data of a player, saved by the data managers.
    /// </summary>
    [Serializable]
    public class GameData
    {
        #region Fields

        /// <summary> The seed of the game. </summary>
        public int seed;
        /// <summary> The player number. </summary>
        public int player;
        /// <summary> The indexes of the footprints chosen so far. </summary>
        public List<int> path;
        /// <summary> The file used to setup the data of the player. </summary>
        public string file;
        /// <summary> Other values saved with the game. </summary>
        public Dictionary<string, object> additionalFields;

        #endregion

        /// <summary>
        /// The lists are always created so loading and saving never see null collections. seed and
        /// player stay 0.
        /// </summary>
        public GameData()
        {
            path             = new List<int>();
            additionalFields = new Dictionary<string, object>();
        }

        /// <summary>
        /// The seed is fixed at creation, so a reloaded game replays the same random choices.
        /// </summary>
        public GameData(int seed, int player, string file)
        {
            this.seed        = seed;
            this.player      = player;
            this.file        = file;
            path             = new List<int>();
            additionalFields = new Dictionary<string, object>();
        }
    }
}
