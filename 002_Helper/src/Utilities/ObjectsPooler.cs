/*
 * Scene singleton that keeps disabled copies of prefabs and hands them out by prefab name. Awake
 * fills each pool with its instance count of copies under the pooler; Instantiate reactivates and
 * unparents the first inactive copy, growing the pool by a wave when none is free, and Destroy
 * hands a copy back. The pooler never destroys copies, so pools only grow.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Helper.Utilities
{
	public class ObjectsPooler : MonoBehaviour 
	{
		#region Public Types
		[System.Serializable]
		public class Pool
		{
			public GameObject prefab;
			public int instances = 10;
		}
		#endregion

		#region Private Variables
	    private static ObjectsPooler m_instance;
	    [SerializeField]
	    private Pool[] m_pools;
	    /// <summary>
	    /// Parallel to m_pools: m_objects[i] holds the copies of m_pools[i].prefab.
	    /// </summary>
	    private List<List<GameObject>> m_objects;
		#endregion

		#region Public Properties
	    public static ObjectsPooler instance
	    {
	        get
	        {
				if (m_instance == null) 
				{
					// Prefers a pooler already in the scene, whose pools come from the Inspector,
					// over creating an empty one.
					m_instance = FindObjectOfType<ObjectsPooler> ();
					if (m_instance == null) m_instance = new GameObject ("Pooler").AddComponent<ObjectsPooler> ();
				}
				return m_instance;
			}
	    }
		public Pool[] pools { get { return m_pools; } }
		#endregion

		#region MonoBehaviour Methods
		private void Awake()
		{
			// Singleton (the getter may already hold this object when another script read it first).
			if (m_instance == null || m_instance == this) 
			{
				m_instance = this;
			} else {
				DestroyImmediate (gameObject);
				return;
			}
			Initialize ();
		}
		#endregion

		#region Private Methods
		private void Initialize()
		{
			m_objects = new List<List<GameObject>> ();
			// For each pool.
			for (int i = 0; i < m_pools.Length; i++) 
			{
				m_objects.Add (new List<GameObject> ());
				// Instantiating objects and disables them.
				for (int j = 0; j < m_pools [i].instances; j++) 
				{
					m_objects [i].Add (Instantiate (m_pools [i].prefab));
					m_objects [i][j].transform.SetParent (transform);
					m_objects [i][j].SetActive (false);
				}
			}
		}
		#endregion

		#region Public Methods
	    /// <summary>
	    /// The string parameter picks this overload; calls with a GameObject inside the class reach
	    /// Object.Instantiate instead. base.name names the pooler, since name here is the
	    /// parameter.
	    /// </summary>
	    public GameObject Instantiate(string name)
	    {
	        int pool = FindObjectByName(name);
			if (pool == -1) 
			{
				Debug.LogWarning ("[" + GetType () + "] " + base.name + " : " + name + " doesn't exist.");
				return null;
			}
			// Looking for an inactive one.
	        for (int i = 0; i < m_objects[pool].Count; i++) 
	        {
	            if (!m_objects[pool][i].activeSelf) 
	            {
	                m_objects[pool][i].SetActive(true);
	                m_objects[pool][i].transform.SetParent(null);
	                // DontRequireReceiver lets copies without an OnPoolEnable method pass
	                // silently.
	                m_objects[pool][i].SendMessage("OnPoolEnable", null, SendMessageOptions.DontRequireReceiver);
	                return m_objects[pool][i];
	            }
	        }
			// If no inactive object is founded then we instantiate a new wave.
	        InstantiateNewWave(name);
			// Finally, we give an object from this new wave.
	        return Instantiate(name);
	    }

	    public void Destroy(GameObject toDestroy)
	    {
	        toDestroy.transform.SetParent(transform);
	        toDestroy.SetActive(false);
	    }
		#endregion

		#region Private Methods
		private int FindObjectByName(string name)
		{
			for (int i = 0; i < m_pools.Length; i++) 
			{
				// Compares the prefab's own name, so duplicate names resolve to the first pool.
				if (m_pools [i].prefab.name == name) return i;
			}
			return -1;
		}

	    private void InstantiateNewWave(string name)
	    {
			// Example: with instances 10 and all 10 copies active, the pool grows to 20 and the
			// caller's recursion returns index 10. An instances of 0 still adds one copy.
			int pool = FindObjectByName (name);
			// A wave holds at least one object, so the caller always finds one in it.
			for (int i = 0; i < System.Math.Max (1, m_pools[pool].instances); i++) 
			{
				m_objects [pool].Add (Instantiate (m_pools [pool].prefab));
				m_objects [pool][m_objects[pool].Count - 1].transform.SetParent (transform);
				m_objects [pool][m_objects[pool].Count - 1].SetActive (false);
			}
		}
		#endregion
	}
}
