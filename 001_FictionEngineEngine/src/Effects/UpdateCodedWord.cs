/*
 * Effect that selects translation index for the coded word key through the CodedWords singleton
 * rather than the story; CodedWords clamps the index.
 */
using System;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using FictionEngine.Engine;

namespace FictionEngine.Engine.Effects
{
	[Serializable]
	public class UpdateCodedWord : Effect
	{
		public string key{
			get;
			set;
		}

		public int index{
			get;
			set;
		}



		public UpdateCodedWord()
		{
		}
		
		
		protected override void Behavior()
		{
			base.Behavior();

			CodedWords.instance.UpdateTraduction ( key, index );
		}
	}
}
