using System;
using System.Reflection;

using System.Text.RegularExpressions;

using UnityEngine;

using Helper.Utilities;

namespace FictionEngine.Engine {
    /// <summary>
    /// Replaces each &lt;...&gt; markup in text with the output of the resolver whose type matches.
    /// </summary>
    public static class FictionRegex {
        #region Variables
        private static MatchEvaluator s_evaluator;
        private static FictionMatchResolver[] s_resolvers;

        private static bool s_initialized = false;

        /// <summary>
        /// Matches everything from '&lt;' up to the next '&gt;'. This also catches rich-text tags
        /// such as &lt;color=...&gt;, which the parse below leaves as they are.
        /// </summary>
        private static string s_pattern = "<[^>]+>";
        #endregion



        #region Main Methods
        private static void Init() {
            if ( s_evaluator == null )
                s_evaluator = new MatchEvaluator ( Apply );

            // Resolvers are created once, through reflection, from every FictionMatchResolver
            // subclass in the listed assemblies.
            if ( s_resolvers == null )
                s_resolvers = AppUtility.GetSubClassInstancesOf<FictionMatchResolver> (new string[] {"FictionEngine.Engine", "Assembly-CSharp"});

            s_initialized = true;
        }



        public static string Substitute(string input) {
            if ( !s_initialized ) {
                Init ( );
            }


            return Regex.Replace ( input, s_pattern, s_evaluator );
        }
        #endregion



        #region Method Resolving
        private static string Apply(Match match) {
            // Splits on spaces, so the second word must be an integer type. Resolvers such as
            // CodedWordResolver read their argument from the third word. A tag with no space or
            // no integer second word is a rich-text tag and stays in the text.
            string[] parameters = match.Value.Split ( ' ' );

            int type;
            if ( parameters.Length < 2 || !int.TryParse ( parameters [ 1 ], out type ) )
                return match.Value;

            for ( int i = 0; i < s_resolvers.Length; i++ )
                if ( type == s_resolvers [ i ].type ) {
                    return s_resolvers [ i ].Resolve ( parameters );
                }

            // Markup with no matching resolver is removed from the text.
            return string.Empty;
        }
        #endregion
    }
}
