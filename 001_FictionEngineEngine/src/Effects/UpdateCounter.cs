/*
 * Effect that forwards a counter update to the story: the hash, a value (or another counter's hash
 * when valueIsCounter is true) and the operator character. The constructor leaves operatorToUse at
 * '\0' until it is set.
 */
using System;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using FictionEngine.Engine;

namespace FictionEngine.Engine.Effects
{
	[Serializable]
	public class UpdateCounter : Effect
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
		
		
		public char operatorToUse
		{
			get;
			set;
		}

		
		
		public bool valueIsCounter
		{
			get;
			set;
		}
		#endregion
		
		
		public UpdateCounter()
		{
		}
		
		
		protected override void Behavior()
		{
			base.Behavior();
			story.UpdateCounter ( hash, effectValue, valueIsCounter, operatorToUse );
		}
	}
}
