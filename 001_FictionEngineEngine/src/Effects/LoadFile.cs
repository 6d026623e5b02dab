/*
 * Effect that makes the story load the named file in its current language, then unloads
 * unreferenced assets and runs a garbage collection.
 */
using System;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using FictionEngine.Engine;

namespace FictionEngine.Engine.Effects
{
	[Serializable]
	public class LoadFile : Effect
	{
		public string file;
		
		
		
		public LoadFile ( )
		{
			file = string.Empty;
		}
		
		
		
		protected override void Behavior ()
		{
			base.Behavior ();
			
			story.LoadFile ( file,story.currentLang );
			
			Resources.UnloadUnusedAssets();
			GC.Collect ( );
		}
	}
}
