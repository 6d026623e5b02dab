/*
 * Builds the scene for the template named in the engine settings, then passes each optional
 * settings entry to the component that uses it. Awake loads the template prefab from Resources and
 * instantiates it into m_template. Start, which Unity runs after Awake, checks that field first,
 * so a missing template skips all configuration. Each entry is checked with ContainsKey, cast to
 * AdjustableObjectData and passed to Initialize. The component then removes itself, so setup runs
 * once.
 */
using FictionEngine.Adjustable;
using FictionEngine.Engine;
using FictionEngine.Template.Classic.BackgroundAnimations;
using UnityEngine;

namespace FictionEngine.Template.Classic
{
    /// <summary>
    /// This class is use to create all needed object of a given template
    /// with respect to the engine settings.
    /// </summary>
    public class ConfigurationFactory : MonoBehaviour
    {
        #region Fields

        /// <summary> The template gameobject. </summary>
        private GameObject m_template;

        #endregion

        #region Monobehaviours

        /// <summary>
        /// Create the gameobject needed by the chosen template.
        /// </summary>
        private void Awake()
        {
            EngineSettings settings  = EngineSettings.instance;
            
            // Both keys are read without ContainsKey, so they must exist in the engine settings.
            string template          = (string) settings.fields["Template"];
            string templatesFolder   = (string) settings.fields["Templates Folder"];

            // The path joins the folder directly to the template name; the 'as' cast yields null
            // for a missing asset or one that is not a GameObject.
            GameObject obj = Resources.Load(templatesFolder + template) as GameObject;
            
            // Start checks m_template and skips every setting when no template was loaded.
            if (obj == null)
            {
                Debug.LogError("There is no template " + template + " in the folder Resources/" + templatesFolder);
                return;
            }
            
            // The components that Start later finds by type or name come from this clone.
            m_template = Instantiate(obj);
        }

        /// <summary>
        /// Assign data from the engine settings to the already existing objects in the scene.
        /// Then, destroy itself.
        /// </summary>
        private void Start()
        {
            if(m_template == null)
            {
                return;
            }
            
            EngineSettings settings  = EngineSettings.instance;
            
            if(settings.fields.ContainsKey("Right Margin"))
            {
                int right = (int) settings.fields["Right Margin"];
                // Left Margin is read unchecked, so it must be present whenever Right Margin is.
                int left  = (int) settings.fields["Left Margin"];

                RectTransform content = GameObject.Find("Content").GetComponent<RectTransform>();
                
                // The content loses both margins in width; for example, right 20 and left 60
                // shrink it by 80.
                int diffX = right + left;
                content.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, content.rect.width - diffX);
                
                // Half the difference shifts it: (60 - 20) / 2 = 20 moves it 20 units right;
                // integer division drops an odd remainder.
                int margin = (left - right) / 2;
                content.anchoredPosition = new Vector2(content.anchoredPosition.x + margin, content.anchoredPosition.y);
            }
            
            if (settings.fields.ContainsKey("UI Manager Data"))
            {
                // A lookup by type also matches components derived from UIManager; the result is
                // used through IUIManager.
                IUIManager manager = (IUIManager) FindObjectOfType(typeof(UIManager));
                
                manager.Initialize((AdjustableObjectData) settings.fields["UI Manager Data"]);
            }
            
            if (settings.fields.ContainsKey("Flow Data"))
            {
                IFlow flow = (IFlow) FindObjectOfType(typeof(Flow));
                
                flow.Initialize((AdjustableObjectData) settings.fields["Flow Data"]);
            }

            if (settings.fields.ContainsKey("Buttons Data"))
            {
                IButtons buttons = (IButtons) FindObjectOfType(typeof(Buttons));
                
                buttons.Initialize((AdjustableObjectData) settings.fields["Buttons Data"]);
            }
            
            if (settings.fields.ContainsKey("Background Data"))
            {
                // Background and Character are found by GameObject name and both carry a
                // BackgroundItem, so the two entries configure the same component type.
                BackgroundItem background = GameObject.Find("Background").GetComponent<BackgroundItem>();
                
                background.Initialize((AdjustableObjectData) settings.fields["Background Data"]);
            }
            
            if (settings.fields.ContainsKey("Character Data"))
            {
                BackgroundItem backgroundItem = GameObject.Find("Character").GetComponent<BackgroundItem>();
                
                backgroundItem.Initialize((AdjustableObjectData) settings.fields["Character Data"]);
            }
            
            if (settings.fields.ContainsKey("Loader Data"))
            {
                GameLoader loader = FindObjectOfType<GameLoader>();
            
                loader.Initialize((AdjustableObjectData) settings.fields["Loader Data"]);
            }
            
            if (settings.fields.ContainsKey("Kinematics Loader Data"))
            {
                KinematicsLoader loader = FindObjectOfType<KinematicsLoader>();
            
                loader.Initialize((AdjustableObjectData) settings.fields["Kinematics Loader Data"]);
            }
            
            if (settings.fields.ContainsKey("Music Manager Data"))
            {
                MusicManager manager = FindObjectOfType<MusicManager>();
            
                manager.Initialize((AdjustableObjectData) settings.fields["Music Manager Data"]);
            }
            
            // Only this component is destroyed, not its GameObject; the early return above leaves
            // it in place when no template loaded.
            DestroyImmediate(this);
        }
        
        #endregion
    }
}
