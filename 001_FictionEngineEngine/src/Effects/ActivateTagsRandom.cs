/*
 * Effect that adds all the listed tags at once, with a chance given by percent as a fraction from
 * 0 to 1.
 */
using System;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace FictionEngine.Engine.Effects
{
	[Serializable]
	public class ActivateTagsRandom : Effect
    {
        #region ReverseAccess
        public int[] hashedTags
        {
            get;
            set;
        }

        public float percent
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


        public ActivateTagsRandom()
        {
        }


        protected override void Behavior()
        {
            base.Behavior();

            float r = UnityEngine.Random.value;

            // Random.value lies in [0, 1], so a percent of 0.25 passes about a quarter of the time
            // and a percent of 1 always passes.
            if ( percent >= r )
            {
                story.AddTags(hashedTags, mask);
            }
        }
    }
}
