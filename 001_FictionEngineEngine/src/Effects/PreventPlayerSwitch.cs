/*
 * Effect that sets the story's switchPlayerNextTurn flag to false when it runs.
 */
using System;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace FictionEngine.Engine.Effects
{
	[Serializable]
	public class PreventPlayerSwitch : Effect
	{
		public PreventPlayerSwitch()
		{
		}
		
		
		protected override void Behavior()
		{
			base.Behavior();
			story.switchPlayerNextTurn = false;
		}
	}
}
