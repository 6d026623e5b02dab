/*
 * Menu action that, after the base Execute, asks ApplicationManager to load the scene named in
 * m_name.
 */
using UnityEngine;

using Helper.Utilities;

namespace Helper.UI
{
    public class LoadSceneAction : MenuAction
    {
        [SerializeField]
        private string m_name;

        public override void Execute()
        {
            base.Execute();
            ApplicationManager.instance.LoadScene(m_name);
        }
    }
}
