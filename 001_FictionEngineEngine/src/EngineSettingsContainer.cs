/*
 * Serializable holder for the settings dictionary that EngineSettings loads. The dictionary starts
 * empty and is reached through the returned reference.
 */
using System;
using System.Collections.Generic;

namespace FictionEngine.Engine
{
    [Serializable]
    public class EngineSettingsContainer
    {
        private Dictionary<string, object> m_fields;

        public Dictionary<string, object> fields
        {
            get
            {
                return m_fields;
            }
        }



        public EngineSettingsContainer()
        {
            m_fields = new Dictionary<string, object>();
        }
    }
}
