/*
 * Effect that removes a random subset of the listed tags. It shuffles the positions 0 to length-1,
 * keeps the first number of them and asks the story to remove the tags at those positions for the
 * masked players.
 */
using System;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace FictionEngine.Engine.Effects
{
	[Serializable]
	public class DeactivateTagsAmongst : Effect
	{
		#region ReverseAccess
		public int[] hashedTags
		{
			get;
			set;
		}
		
		
		public int number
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
		
		
		public DeactivateTagsAmongst()
		{
		}
		
		
		protected override void Behavior()
		{
			base.Behavior();
			
			
			int[] positions = new int[hashedTags.Length];

            for (int o = 0; o < positions.Length; o++)
            {
                positions[o] = o;
            }

            // Swapping each slot with a random slot keeps every index exactly once, so the same
            // tag is never picked twice.
            for (int o = 0; o < positions.Length; o++)
            {
                int rando = UnityEngine.Random.Range(0, positions.Length);

                int temp = positions[o];
                positions[o] = positions[rando];
                positions[rando] = temp;
            }



            // Si d = 2, alors que l = 4, doit prendre 2....
            int l = Mathf.Min(number, hashedTags.Length);

            // The length is capped by the list size: with 4 tags and a number of 6, all 4 are
            // removed in shuffled order.
            int[] pickedTags = new int[l];

            for (int o = 0; o < l; o++)
            {
                pickedTags[o] = hashedTags[positions[o]];
            }

            story.RemoveTags(pickedTags, mask);
		}
	}
}
