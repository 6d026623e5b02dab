/*
 * Resolves coded-word placeholders. The third word of the tag is looked up in CodedWords, then
 * optionally upper-cased and wrapped in a color tag, as set in EngineSettings.
 */
using System;

using UnityEngine;

using FictionEngine.Engine;
using Helper.Serialization;

namespace FictionEngine.Engine.MatchResolvers
{
	public class CodedWordResolver : FictionMatchResolver
	{
		private string m_hex;
		private bool m_toUpper;
		private bool m_overrideColor;
		
		
		public CodedWordResolver()
		{
			m_type = Animator.StringToHash ( "coded" );

			// Settings are read once here, so later changes to EngineSettings do not reach an
			// existing resolver.
			m_hex = UnityEngine.ColorUtility.ToHtmlStringRGB(((SerializableColor)EngineSettings.instance.fields["Coded Words Color"]).color);
			m_toUpper = (bool)EngineSettings.instance.fields["Coded Words To Upper"];
			m_overrideColor = (bool)EngineSettings.instance.fields["Coded Words Custom Color"];
		}
		
		
		
		
		public override string Resolve (string[] parameters)
		{
			string v = CodedWords.instance.GetWordValue ( parameters[2] );
			
			if ( m_toUpper )
			{
				v = v.ToUpper();
			}
			
			
			if ( m_overrideColor )
			{
				v = string.Format("<color=#{0}>{1}</color>", m_hex, v);
			}
			
			return v;
		}
	}
}
