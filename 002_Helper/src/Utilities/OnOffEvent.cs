/*
 * Stores a switch state and, on each Execute, raises onExecute with the state and then onOn or
 * onOff; the parameterless overload flips the stored state first.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Helper.Utilities
{
	public class OnOffEvent : MonoBehaviour 
	{
		#region Public Types
		[System.Serializable]
		public class BoolEvent : UnityEvent<bool> {}
		#endregion

		#region Public Variables
		public BoolEvent onExecute;
		public UnityEvent onOn;
		public UnityEvent onOff;
		public bool on = true;
		#endregion

		#region Public methods
		public void Execute()
		{
			on = !on;
			Execute (on);
		}

		public void Execute(bool on)
		{
			this.on = on;
			onExecute.Invoke (on);
			if (on)
				onOn.Invoke ();
			else 
				onOff.Invoke ();
		}
		#endregion
	}
}
