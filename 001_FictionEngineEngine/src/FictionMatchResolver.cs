/*
 * Base for placeholder resolvers; FictionRegex picks the one whose type equals the tag's second
 * word.
 */
using UnityEngine;

namespace FictionEngine.Engine
{
	public abstract class FictionMatchResolver
	{
		protected int m_type;


		public int type
		{
			get
			{
				return m_type;
			}
		}


		public abstract string Resolve(string[] parameters);
	}
}
