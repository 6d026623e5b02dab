/*
 * Base for menu actions; Execute does nothing unless a subclass overrides it.
 */
using UnityEngine;

namespace Helper.UI
{
    public class MenuAction : MonoBehaviour
    {
        public virtual void Execute() { }
    }
}
