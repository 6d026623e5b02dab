/*
 * Persistent singleton canvas with a full-screen black Image whose Fade component darkens the
 * screen for scene switches. FadeIn shows the plane and plays the fade, and FadeOut rewinds it and
 * hides the plane, each handing its callback to the Fade. progress exposes the Fade's progress,
 * which ApplicationManager reads for volume.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Helper.Animation;

namespace Helper.Utilities
{
	[RequireComponent(typeof(Canvas))]
	public class PlaneFader : MonoBehaviour 
	{
		#region Private Variables
	    private static PlaneFader m_instance;
		private Fade m_fade;
		#endregion

		#region Public Properties
		public static PlaneFader instance { get { if (m_instance == null) { m_instance = new GameObject ("Plane Fader").AddComponent<PlaneFader> (); } return m_instance; } }
		public float progress { get { return m_fade.progress; } }
		#endregion

		#region MonoBehaviour Methods
		private void Awake ()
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
			// Initializing the fader.
			Canvas canvas = GetComponent<Canvas> ();
			canvas.renderMode = RenderMode.ScreenSpaceOverlay;
			// A high sorting order draws the overlay above canvases with lower orders.
			canvas.sortingOrder = 1000;
			// Creating a black plane which will fade in/ out to change between scenes.
			Image black = new GameObject ("Black").AddComponent<Image> ();
			black.rectTransform.SetParent (transform);
			black.rectTransform.anchoredPosition3D = Vector3.zero;
			black.rectTransform.localScale = Vector3.one;
			// Sized from the screen once in Awake, so later resolution changes do not resize the
			// plane.
			black.rectTransform.SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, Screen.width);
			black.rectTransform.SetSizeWithCurrentAnchors (RectTransform.Axis.Vertical, Screen.height);
			black.color = new Color (0, 0, 0, 0);
			// Adding a fader on this plane.
			m_fade = black.gameObject.AddComponent<Fade>();
			var hash = new System.Collections.Hashtable();
			hash.Add ("Duration", 0.5f);
			hash.Add ("Curve", AnimationCurve.EaseInOut (0, 0, 1, 1));
			hash.Add ("Target", 1.0f);
			m_fade.Initialize (hash);
			// The plane stays inactive until FadeIn, so it draws nothing while unused.
			black.gameObject.SetActive (false);
	    }
		#endregion

		#region Public Methods
		public void FadeIn(Action callback)
		{
			m_fade.gameObject.SetActive (true);
			m_fade.Play (callback);
		}

		public void FadeOut(Action callback)
		{
			// Appended to the delegate, so the caller's callback runs first when Rewind invokes
			// it, and a null callback still gets the hide step.
			callback += () => 
			{
				m_fade.gameObject.SetActive (false);
			};
			m_fade.Rewind (callback);
		}
		#endregion
	}
}
