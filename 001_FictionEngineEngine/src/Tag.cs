using System;

namespace FictionEngine.Engine
{
	/// <summary>
	/// A tag condition of a story object: the tag's hash, and whether the player must not have it.
	/// </summary>
	[Serializable]
	public class Tag
	{
		public int hash
		{
			get;
			set;
		}

		public bool inverse
		{
			get;
			set;
		}
	}
}
