/*
 * Lets effects act on the running story: its counters, the tags of the players a mask picks,
 * delayed effects and the loaded file; Story implements it.
 */
using FictionEngine.Engine.Effects;

namespace FictionEngine.Engine
{
	/// <summary>
	/// The story as its effects see it.
	/// </summary>
	public interface IStory
	{
		int currentLang { get; }
		int maxPunchlines { get; set; }
		/// <summary>
		/// In Story, false keeps the turn with the current player at the next player input, after
		/// which it is set back to true.
		/// </summary>
		bool switchPlayerNextTurn { get; set; }

		void AddCounter(int hash, int value, bool valueIsCounter, char behavior, int min, int max);
		void UpdateCounter(int hash, int value, bool valueIsCounter, char operatorToUse);
		void RemoveCounter(int hash);

		void AddTags(int[] tags, PlayersMask mask);
		void RemoveTags(int[] tags, PlayersMask mask);
		void BanishTags(int[] tags, PlayersMask mask);

		void AddEffectToQueue(Effect effect);
		void LoadFile(string file, int lang);
	}
}
