/*
 * Menu action that quits the application after the base Execute.
 */
using UnityEngine;

namespace Helper.UI
{
    public class QuitApplicationAction : MenuAction
    {
        public override void Execute()
        {
            base.Execute();
            Application.Quit();
        }
    }
}
