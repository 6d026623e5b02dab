/*
 * Effect that asks the story to banish the listed tag hashes for the players selected by mask,
 * after the base behavior runs.
 */
using System;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace FictionEngine.Engine.Effects
{
	[Serializable]
	public class BanishTags : Effect
	{
		#region ReverseAccess
		public int[] hashedTags
		{
			get;
			set;
		}
		
		public PlayersMask mask
		{
			get;
			set;
		}
		#endregion
		
		
		public BanishTags()
		{
		}
		
		
		protected override void Behavior()
		{
			base.Behavior();
			story.BanishTags ( hashedTags, mask );
		}
	}
}
