using FictionEngine.Engine.Effects;

namespace FictionEngine.Engine
{
	/// <summary>
	/// A story object as the story and the game see it.
	/// </summary>
	public interface IFictionObject
	{
		int[] children { get; }
		Tag[] hashedTags { get; }
		Counter[] counters { get; }
		Effect[] effects { get; }
		bool isPlayerInput { get; }
		bool used { get; }
		byte priority { get; }
		PlayersMask mask { get; }

		void Initialize(IStory story, int language);
		void Select();
		bool IsTaged(int tag);
		bool HasPriorityOver(IFictionObject other);
	}
}
