/*
 * Resolves counter placeholders by hashing the tag's third word and returning that counter's value
 * from the current story as text.
 */
using UnityEngine;

using FictionEngine.Engine;

namespace FictionEngine.Engine.MatchResolvers
{
	public class CounterResolver : FictionMatchResolver
	{
		public CounterResolver( )
		{
			m_type = Animator.StringToHash ( "counter" );
		}
		
		
		public override string Resolve (string[] parameters)
		{
			return Story.current.GetCounterValue(Animator.StringToHash ( parameters[2] )).ToString();
		}
	}
}
