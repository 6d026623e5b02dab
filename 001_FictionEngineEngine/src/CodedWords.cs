/*
 * Holds the game's coded words. Each entry read from the Fiction Engine/CodedWords XML resource
 * becomes a CodedWord with a key, a generated coded form and the translations for one language. On
 * Awake the single CodedWords component builds a generator from the type stored in EngineSettings.
 * It then creates one CodedWord per XML entry, passing the generator's output for the key and the
 * current story language. GetWordValue shows the coded form until UpdateTraduction selects a
 * translation, and from then on shows that translation. EngineSettings and Story.current must be
 * ready before Awake runs.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

using System.Xml;

using Helper.Serialization;
using Helper.Utilities;

namespace FictionEngine.Engine
{
	public class CodedWord
	{
		private string m_key;
		private string m_coded;

		private string m_currentTrad;
		private string[] m_traductions;



		/// <summary>
		/// Reads the child of "values" whose position equals lang and copies its children's text in
		/// order. The array is sized from the first language's child count. If no child sits at
		/// position lang, nothing is copied and every entry stays null.
		/// </summary>
		public CodedWord(XmlNode node,string coded, int lang) 
		{
			m_coded = coded;

			m_key = node ["key"].InnerText;

			m_traductions = new string[node ["values"].FirstChild.ChildNodes.Count];

			int i = 0;
			foreach(XmlNode n in node ["values"])
			{
				if(i == lang)
				{
					int j=0;
					foreach(XmlNode n2 in n)
					{
						m_traductions[j++] = n2.InnerText;
					}

					break;
				}

				++i;
			}
		}

		public string key{
			get{
				return m_key;
			}
		}

		public string coded{
			get{
				return m_coded;
			}
		}

		public string trad{
			get{
				return m_currentTrad;
			}
		}

		/// <summary>
		/// Renvoi la trad seulement ou le code seulement
		/// </summary>
		/// <returns>The value.</returns>
		public string GetValue()
		{
			// m_currentTrad stays null until SetTraduction runs, so a fresh word returns its coded
			// form.
			if ( !string.IsNullOrEmpty ( trad ) )
				return trad;
			else
				return coded;
		}

		/// <summary>
		/// Met è jour la trad du mot.
		/// </summary>
		/// <param name="index">Index.</param>
		public void SetTraduction(int index)
		{
			// Out-of-range indexes pick the nearest end: with 3 translations, index 7 gives entry
			// 2 and -1 gives entry 0.
			m_currentTrad = m_traductions [ Mathf.Clamp ( index , 0, m_traductions.Length - 1 ) ];
		}
	}


	public class CodedWords : MonoBehaviour
	{
		private static CodedWords s_instance = null;

		/// <summary>
		/// Finds an existing component or creates a GameObject with one. AddComponent runs Awake at
		/// once, so the words are loaded before the getter returns.
		/// </summary>
		public static CodedWords instance
		{
			get
			{
				if ( s_instance == null )
				{
					s_instance = FindObjectOfType<CodedWords>();
					
					if ( s_instance == null )
					{
						s_instance = new GameObject( "Coded Words" ).AddComponent<CodedWords>();
					}
				}
				
				return s_instance;
			}
		}
		
		
		
		private CodedWord[] m_words;
		private ICodedWordsGenerator m_generator;
		
		
		
		/// <summary>
		/// Builds a separate array from the same resource without touching the singleton. Coded
		/// forms are empty and translations come from the first language.
		/// </summary>
		public static CodedWord[] Get()
		{
			TextAsset ta = Resources.Load<TextAsset> ( "Fiction Engine/CodedWords" );
			
			XmlDocument doc = new XmlDocument ();
			doc.LoadXml ( ta.text );
			
			XmlNode root = doc.SelectSingleNode ( "/CodedWordsContainer/words" );

			CodedWord[] words = new CodedWord[root.ChildNodes.Count];
			
			int i=0;
			foreach ( XmlNode node in root )
			{
				words[i++] = new CodedWord ( node, string.Empty,0 );
			}

			return words;
		}


		
		#region MonoBehaviour Methods
		// Use this for initialization
		private void Awake ()
		{
			
			// A second instance destroys its own GameObject and stops, so only the first one loads
			// the words. The getter may already hold this object when another script read it first.
			if ( s_instance == null || s_instance == this )
			{
				s_instance = this;
			}
			else
			{
				DestroyImmediate ( gameObject );
				return;
			}
			
			
			
			// Get Generator!
			m_generator = Activator.CreateInstance(((Type)EngineSettings.instance.fields["Coded Words Generator Type"])) as ICodedWordsGenerator;
			
			
			
			// Get Coded Words!
			TextAsset ta = Resources.Load<TextAsset> ( "Fiction Engine/CodedWords" );
			
			XmlDocument doc = new XmlDocument ();
			doc.LoadXml ( ta.text );
			
			XmlNode root = doc.SelectSingleNode ( "/CodedWordsContainer/words" );
			
			m_words = new CodedWord[root.ChildNodes.Count];
			
			int i=0;
			foreach ( XmlNode node in root )
			{
				// Each key goes through the generator once here; the coded form is not regenerated
				// later.
				m_words[i++] = new CodedWord ( node, GenerateCoded ( node ["key"].InnerText ) , Story.current.currentLang);
			}
		}
		#endregion
		
		
		
		#region Public Access
		/// <summary>
		/// Linear search by key. The first match wins, and a missing key gives an empty string.
		/// </summary>
		public string GetWordValue(string key)
		{
			for ( int i = 0; i < m_words.Length; i++ )
            {
                if (m_words[i].key == key)
                    return m_words[i].GetValue();
            }

			return string.Empty;
		}



		/// <summary>
		/// Unlike GetWordValue this does not stop at the first match, so every entry sharing the
		/// key gets the same index.
		/// </summary>
		public void UpdateTraduction (string key, int index)
		{
			for ( int i = 0; i < m_words.Length; i++ )
            {
                if (m_words[i].key == key)
                    m_words[i].SetTraduction( index );
            }
		}
		#endregion
		
		
		#region Generation
		private string GenerateCoded(string from)
		{
			return m_generator.Generate ( from );
		}
		#endregion
	}
}
