/*
 * Effect that activates a random subset of the listed tags. It shuffles the index positions and
 * hands the tags at the first number of them to the story for the masked players.
 */
using System;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace FictionEngine.Engine.Effects
{
	[Serializable]
	public class ActivateTagsAmongst : Effect
	{
		public int number = 0;
		
		
		
		#region ReverseAccess
		public int[] hashedTags
		{
			get;
			set;
		}
		
		public PlayersMask mask;
		#endregion
		
		
		public ActivateTagsAmongst()
		{
		}
		
		
		protected override void Behavior()
		{
			base.Behavior();
			
			int[] positions = new int[hashedTags.Length];
			
			for ( int o = 0; o < positions.Length; o++ )
			{
				positions[o] = o;
			}
			
			// Each slot swaps with any slot, itself included, so the indexes stay a permutation
			// and no tag is picked twice.
			for ( int o = 0; o < positions.Length; o++ )
			{
				int rando = UnityEngine.Random.Range ( 0, positions.Length );
				
				int temp = positions[o];
				positions[o] = positions[rando];
				positions[rando] = temp;
			}
			
			
			
			// Si d = 2, alors que l = 4, doit prendre 2....
			int l = Mathf.Min ( number, hashedTags.Length );
			
			// A number larger than the list takes every tag in shuffled order; a number of 0 sends
			// an empty array.
			int[] pickedTags = new int[l];
			
			for ( int o = 0; o < l; o++ )
			{
				pickedTags[o] = hashedTags[positions[o]];
			}
			
			story.AddTags ( pickedTags, mask );
		}
	}
}
