/*
 * Effect that asks the story to declare a counter with a starting value, or with another counter's
 * value when valueIsCounter is set, along with a behavior code and min and max bounds.
 */
using System;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace FictionEngine.Engine.Effects
{
	[Serializable]
	public class ActivateCounter : Effect
	{
		#region ReverseAccess
		public int hash
		{
			get;
			set;
		}



		public int effectValue
		{
			get;
			set;
		}



		public bool valueIsCounter
		{
			get;
			set;
		}


		public char behavior
		{
			get;
			set;
		}
		
		
		public int min
		{
			get;
			set;
		}


		public int max
		{
			get;
			set;
		}
		#endregion
		
		
		public ActivateCounter()
		{
			behavior = 'n';
		}
		
		
		protected override void Behavior()
		{
			base.Behavior();
			
			story.AddCounter ( hash,effectValue, valueIsCounter, behavior, min, max );
		}
	}
}
