/*
 * Invokes onClick on the frame the Escape key is released, polled every Update while enabled.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Helper.Utilities
{
	public class EscapeButton : MonoBehaviour 
	{
		#region Public Variables
		public UnityEvent onClick;
		#endregion

		#region Event Management
		private void Update()
		{
			if (Input.GetKeyUp (KeyCode.Escape)) 
			{
				onClick.Invoke ();
			}
		}
		#endregion
	}
}
