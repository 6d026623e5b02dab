/*
 * Node with a text that, when flagged dynamic, has its placeholders replaced by FictionRegex on
 * every GetText call; otherwise the stored text is returned as it is. ToString returns the same
 * text.
 */
using System;

namespace FictionEngine.Engine
{
    [Serializable]
    public class Punchline : Node
    {
		#region Constructor
		public Punchline()
		{
			m_text = string.Empty;
		}
		#endregion
		
		
		
		#region Variables		
		private string m_text;
		private bool m_hasDynamicText;
		#endregion
		
		
		
		public virtual string GetText()
		{
#pragma warning disable RECS0016 // 'if' statement can be re-written as '?:' conditional expression
			if (!m_hasDynamicText) {
				return m_text;
			} else {
				return FictionRegex.Substitute ( m_text );
			}
#pragma warning restore RECS0016 // 'if' statement can be re-written as '?:' conditional expression
		}
		
		
		public override string ToString ()
		{
			return GetText ();
		}
    }
}
