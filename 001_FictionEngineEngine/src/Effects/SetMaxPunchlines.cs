/*
 * Effect that copies number into the story's maxPunchlines; a new instance carries 4 until number
 * is set.
 */
using System;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace FictionEngine.Engine.Effects
{
	[Serializable]
	public class SetMaxPunchlines : Effect
	{
		#region ReverseAccess
		public int number
		{
			get;
			set;
		}
		#endregion
		
		
		public SetMaxPunchlines()
		{
			number = 4;
		}
		
		
		protected override void Behavior()
		{
			base.Behavior();
			
			story.maxPunchlines = number;
		}
	}
}
