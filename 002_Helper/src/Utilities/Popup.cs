/*
 * Persistent singleton dialog loaded from the Prefabs/Popup resource that shows a message with
 * either an OK button or confirm and cancel buttons. Activate sets the text, shows the chosen
 * buttons and resizes the panel; enabling waits a frame, then plays the animations. Any button, or
 * a click on the background, calls Validate or Cancel, which raise OnValidation, pass true or
 * false to the callback and hide the dialog, and Deactivate finally disables it with all its
 * buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using Helper.Animation;
using System.Collections;
using System;

namespace Helper.Utilities
{
	public class Popup : MonoBehaviour 
	{
		public enum Type
		{
			MessageBox,
			ValidationBox
		};

		#region Private Variables
		private static Popup m_instance;
		[SerializeField]
		private Button m_ok;
		[SerializeField]
		private Button m_confirm;
		[SerializeField]
		private Button m_cancel;
		[SerializeField]
		private Button m_background;
		[SerializeField]
		private Text m_text;
		[SerializeField]
		private RectTransform m_popupRectTransform;
		[SerializeField]
		private AnimationBase[] m_animations;
		private Action<bool> m_callback;
		private float m_buttonHeight;
		#endregion

		#region Public Events
		/// <summary>Raised when the popup shows.</summary>
		public event Action OnDisplay;
		/// <summary>Raised when the popup is answered (confirmed or cancelled).</summary>
		public event Action OnValidation;
		#endregion

		#region Public Properties
		/// <summary>
		/// Returns null when the prefab is absent from Resources; Instantiate runs Awake, which
		/// already assigns m_instance.
		/// </summary>
		public static Popup instance
		{ 
			get 
			{ 
				if (m_instance == null) 
				{ 
					GameObject go = Resources.Load<GameObject> ("Prefabs/Popup");
					if (go != null) 
					{
						m_instance = Instantiate (go).GetComponent<Popup> ();
					}
				} 
				return m_instance; 
			} 
		}
		#endregion

		#region MonoBehaviour Methods
		private void Awake()
		{
			// Singleton.
			if (m_instance == null) 
			{
				m_instance = this;
				DontDestroyOnLoad (gameObject);
			}
			else
			{
				DestroyImmediate(gameObject);
				return;
			}
			// Adding listeners.
			m_ok.onClick.AddListener (Validate);
			m_confirm.onClick.AddListener (Validate);
			m_cancel.onClick.AddListener (Cancel);
			m_background.onClick.AddListener (Cancel);
			// Getting the value of the y size.
			m_buttonHeight = m_ok.GetComponent<RectTransform> ().rect.height;
			// Hiding the popup.
			Deactivate ();
		}

		private void OnEnable()
		{
			// Started by name so it runs on every enable, including each Activate that switches
			// the inactive dialog on.
			StartCoroutine ("Wait");
		}

		private IEnumerator Wait()
		{
			// We need to wait for at least one frame at the pop up activation. Otherwise the size wouldn't be 
			// correct.
			yield return null;
			// Playing animations.
			for (int i = 0; i < m_animations.Length; i++) 
			{
				m_animations [i].Play ();
			}
		}
		#endregion

		#region Public Methods
		public void Activate(string message)
		{
			Activate (message, Type.MessageBox);
		}

		public void Activate(string message, Type type)
		{
			Activate (message, type, null);
		}

		public void Activate(string message, Type type, Action<bool> callback)
		{
			// Enabling first schedules OnEnable's delayed animations; because Deactivate hid every
			// button, only the chosen type's buttons end up visible.
			gameObject.SetActive (true);
			m_callback = callback;
			m_text.text = message;
			// Activating one of the pop up's type.
			switch (type) 
			{
			case Type.MessageBox:
				m_ok.gameObject.SetActive (true);
				break;
			case Type.ValidationBox:
				m_confirm.gameObject.SetActive (true);
				m_cancel.gameObject.SetActive (true);
				break;
			}
			// Updating the size of the pop up.
			m_text.rectTransform.SetSizeWithCurrentAnchors (RectTransform.Axis.Vertical, m_text.preferredHeight);
			// Height adds the text offset twice, the text, 20 units and one button row: with y
			// -30, preferredHeight 100 and buttons 40 high, 60 + 100 + 20 + 40 = 220.
			float height = Mathf.Abs(m_text.rectTransform.anchoredPosition.y) * 2 + m_text.preferredHeight + 20 + m_buttonHeight;
			m_popupRectTransform.SetSizeWithCurrentAnchors (RectTransform.Axis.Vertical, height);
			OnDisplay?.Invoke ();
		}
		#endregion

		#region Private Methods
		private void Hide()
		{
			// With no animation to rewind, nothing calls Deactivate at the end of one.
			if (m_animations.Length == 0)
			{
				Deactivate ();
			}
			for (int i = 0; i < m_animations.Length; i++) 
			{
				if (i == 0) 
				{
					// Only the first animation's rewind carries Deactivate; the others rewind
					// without a callback.
					m_animations [i].Rewind (Deactivate);
				} 
				else 
				{
					m_animations [i].Rewind ();
				}
			}
		}

		private void Validate()
		{
			// OnValidation fires before the callback. The stored callback comes from the latest
			// Activate, or is null for the shorter overloads.
			OnValidation?.Invoke ();
			if (m_callback != null) 
			{
				m_callback.Invoke (true);
			}
			Hide ();
		}

		private void Cancel()
		{
			OnValidation?.Invoke ();
			if (m_callback != null) 
			{
				m_callback.Invoke (false);
			}
			Hide ();
		}

		private void Deactivate()
		{
			m_ok.gameObject.SetActive (false);
			m_confirm.gameObject.SetActive (false);
			m_cancel.gameObject.SetActive (false);
			gameObject.SetActive (false);
		}
		#endregion
	}
}
