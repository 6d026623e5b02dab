/*
 * Single component that keeps a list of stories, each added once; the instance getter creates it
 * on demand. Unlike EngineSettings, it is not marked to survive scene loads.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace FictionEngine.Engine
{
	public class FictionEngineDebug : MonoBehaviour
	{
		private static FictionEngineDebug m_instance = null;
		
		public static FictionEngineDebug instance
		{
			get
			{
				if ( m_instance == null )
				{
					m_instance = FindObjectOfType<FictionEngineDebug>();
					
					if ( m_instance == null )
					{
						m_instance = new GameObject( "Debug" ).AddComponent<FictionEngineDebug>();
					}
				}
				
				return m_instance;
			}
		}
		
		
		
		
		private List<IStory> m_stories;
		
		
		public List<IStory> stories
		{
			get
			{
				return m_stories;
			}
		}
		
		
		
		#region MonoBehaviour Methods
		private void Awake()
		{
			// The getter may already hold this object when another script read it first.
			if ( m_instance == null || m_instance == this )
			{
				m_instance = this;
			}
			else
			{
				DestroyImmediate(gameObject);
				return;
			}
			
			
			// The list is created here, so stories is null until Awake has run.
			m_stories = new List<IStory>();
		}
		#endregion
		
		
		
		#region Main Methods
		public void AddStory(IStory story)
		{
			// List.Contains uses the story type's Equals, which compares references unless
			// overridden.
			if ( !m_stories.Contains ( story ) )
			{
				m_stories.Add ( story );
			}
		}
		#endregion
	}
}
