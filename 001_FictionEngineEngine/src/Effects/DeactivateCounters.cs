/*
 * Effect that removes each listed counter by hash, with one story call per hash in array order. An
 * empty array removes nothing.
 */
using System;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using FictionEngine.Engine;

namespace FictionEngine.Engine.Effects
{
	[Serializable]
	public class DeactivateCounters : Effect
	{
		#region ReverseAccess
		public int[] hashedCounters
		{
			get;
			set;
		}
		#endregion
		
		
		public DeactivateCounters()
		{
		}
		
		
		protected override void Behavior()
		{
			base.Behavior();
			
			for ( int i = 0; i < hashedCounters.Length ; i++ )
            {
                story.RemoveCounter(hashedCounters[i]);
            }
		}
	}
}
