/*
 * Effect that asks the story to add the listed tag hashes for the players selected by mask, after
 * the base behavior runs.
 */
using System;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace FictionEngine.Engine.Effects
{
	[Serializable]
	public class ActivateTags : Effect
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
		
		
		public ActivateTags()
		{
		}
		
		
		protected override void Behavior()
		{
			base.Behavior();
			story.AddTags ( hashedTags, mask );
		}
	}
}
