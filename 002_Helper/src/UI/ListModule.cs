/*
 * Abstract component offering an empty virtual OnSelection hook that takes an IListItem.
 */
using UnityEngine;

namespace Helper.UI
{
    public abstract class ListModule : MonoBehaviour
    {
        public virtual void OnSelection(IListItem item)
        {
        }
    }
}
