/*
 * Effect that asks the story to remove the listed tags for the players selected by mask, after the
 * base behavior runs.
 */
using System;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace FictionEngine.Engine.Effects
{
	[Serializable]
	public class DeactivateTags : Effect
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
		
		public DeactivateTags ( )
		{
		}
		
		protected override void Behavior()
		{
			base.Behavior ( );
			story.RemoveTags ( hashedTags, mask );
		}
	}
}
