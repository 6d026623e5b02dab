/*
 * Contract for UI list entries: each exposes its object and RectTransform, raises onSelection with
 * itself, and reacts when another entry is selected.
 */
using UnityEngine;
using System;

namespace Helper.UI
{
	public interface IListItem
	{
		#region Public Properties
		GameObject gameObject { get; }
		RectTransform rectTransform { get; }
		#endregion

		#region Events
		event Action<IListItem> onSelection;
		#endregion

		#region Methods
		void SetActive(bool value);
		void Destroy();
		void OnOtherItemSelection ();
		object GetValue();
		#endregion
	}
}
