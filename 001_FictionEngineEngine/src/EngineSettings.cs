/*
 * Single settings component. On Awake it deserializes the binary Fiction Engine/Settings resource
 * into an EngineSettingsContainer and exposes its string-keyed fields, from which CodedWords and
 * CodedWordResolver read their setup. The first instance survives scene loads, and later ones
 * destroy themselves.
 */
using UnityEngine;

using Helper.Utilities;

namespace FictionEngine.Engine
{
    public class EngineSettings : MonoBehaviour
    {
        public static EngineSettings m_instance;


        /// <summary>
        /// Creating the component through AddComponent runs Awake immediately, so fields is filled
        /// before the getter returns.
        /// </summary>
        public static EngineSettings instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = FindObjectOfType<EngineSettings>();

                    if (m_instance == null)
                    {
                        m_instance = new GameObject("Engine Settings").AddComponent<EngineSettings>();
                    }
                }

                return m_instance;
            }
        }



        private System.Collections.Generic.Dictionary<string, object> m_fields;

        public System.Collections.Generic.Dictionary<string, object> fields
        {
            get
            {
                return m_fields;
            }
        }



        #region MonoBehaviour Methods
        private void Awake()
        {
            // The getter may already hold this object when another script read it first.
            if (m_instance == null || m_instance == this)
            {
                m_instance = this;
                DontDestroyOnLoad(gameObject);
            }
            else
            {
                DestroyImmediate(gameObject);
                return;
            }



            EngineSettingsContainer container;
            DataManager.LoadBinaryData((Resources.Load("Fiction Engine/Settings") as TextAsset).bytes, out container);

            // fields is null until this line runs. Values are stored as object, and readers cast
            // them to the type they expect.
            m_fields = container.fields;
        }
        #endregion
    }
}
