/*
 * Persistent singleton that switches scenes behind PlaneFader's black fade, optionally through a
 * scene named Loading, and ties master volume to the fade. It stays disabled except during a
 * switch, so Update only adjusts volume then; both completion paths disable it again once the
 * fade-out ends.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using System;
using System.Collections;

namespace Helper.Utilities
{
	public class ApplicationManager : MonoBehaviour 
	{
		#region Private Variables
	    private static ApplicationManager m_instance;
		private AsyncOperation m_async;
		private AudioMixer m_audioMixer;
		#endregion

		#region Public Properties
		public static ApplicationManager instance { get { if (m_instance == null) { m_instance = new GameObject("Application").AddComponent<ApplicationManager>(); } return m_instance; } }
		public float progress { get { if (m_async == null) { return 0; } return m_async.progress; } }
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
			m_audioMixer = Resources.Load<AudioMixer> ("Default");
			enabled = false;
	    }
		#endregion

		#region Public Methods
		public void LoadScene(string name)
		{
			LoadScene (name, true);
		}

		public void LoadScene(string name, bool async)
		{
			enabled = true;
			PlaneFader.instance.FadeIn (() => 
			{
				// Without a Loading scene in the build, or with async false, the target loads
				// directly.
				if (async && Application.CanStreamedLevelBeLoaded("Loading")) 
				{
					SceneManager.LoadScene ("Loading");
					StartCoroutine (LoadSceneCoroutine(name));
				}
				else
				{
					SceneManager.LoadScene (name);
					Resources.UnloadUnusedAssets ();
					System.GC.Collect ();
					PlaneFader.instance.FadeOut (() => 
					{
						enabled = false;
					});
				}
			});
		}
		#endregion

		#region Private Methods
		private IEnumerator LoadSceneCoroutine(string name)
		{
			// Waits one frame so the Loading scene's synchronous load completes first; this object
			// survives both loads.
			yield return null;
			m_async = SceneManager.LoadSceneAsync (name);
			yield return m_async;
			Resources.UnloadUnusedAssets ();
			System.GC.Collect ();
			PlaneFader.instance.FadeOut (() => 
			{
				enabled = false;
			});
		}
		#endregion

		#region Events Management
		private void Update()
		{
			// Skipped without a Default mixer in Resources. At fade progress 0.25, Mathf.Lerp(-80,
			// 0, 0.75) gives -20; Lerp clamps, so progress 1 gives -80.
			if (m_audioMixer == null) { return; }
			// Managing intensity parameter.
			m_audioMixer.SetFloat ("MasterVolume", Mathf.Lerp(-80, 0, 1 - PlaneFader.instance.progress));
		}
		#endregion
	}
}
