using System;

namespace FictionEngine.Template.Classic
{
    /// <summary>
    /// Loads and saves the game's data: the seed, the player and the path of choices.
    /// </summary>
    public interface IDataManager
    {
        /// <summary>
        /// Load the data, then hand it to the callback.
        /// </summary>
        void Load(Action<GameData> callback);

        /// <summary>
        /// Is the path empty ?
        /// </summary>
        bool IsEmpty();

        /// <summary>
        /// The indexes chosen so far.
        /// </summary>
        int[] GetPath();

        /// <summary>
        /// Save a choice; the callback gets an error, or null or empty on success.
        /// </summary>
        void Save(int index, Action<string> callback);

        void RemoveLast();

        void Reset();

        void CreateCheckpoint(string name);

        void LoadCheckpoint(string name);
    }
}
