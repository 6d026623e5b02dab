/*
 * Persistent singleton owning a Tmp folder under Application.persistentDataPath: reading path
 * recreates the folder whenever it is missing, and quitting deletes it with everything inside.
 */
using UnityEngine;
using System.IO;

namespace Helper.Utilities
{
	public class TemporaryFolder : MonoBehaviour 
	{
		private static TemporaryFolder m_instance;
		private string m_path;

		/// <summary>
		/// Adding the component runs Awake during AddComponent, so m_path is set before the getter
		/// returns.
		/// </summary>
		public static TemporaryFolder instance { get { if (m_instance == null) { m_instance = new GameObject ("Tmp").AddComponent<TemporaryFolder> (); } return m_instance; } }
		public string path 
		{ 
			get 
			{ 
				if (!Directory.Exists (m_path)) 
				{
					Directory.CreateDirectory (m_path);
				}
				return m_path; 
			} 
		}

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
			// Initializing the path.
			m_path = Application.persistentDataPath + "/Tmp/";
		}

		private void OnApplicationQuit()
		{
			if (Directory.Exists (m_path)) 
			{
				Directory.Delete (m_path, true);
			}
		}
	}
}
