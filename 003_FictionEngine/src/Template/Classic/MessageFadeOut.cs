/*
 * Fades its object out in a third of a second from the moment it starts, taking the alpha from 1
 * to 0, then destroys both itself and the CanvasGroup it used.
 */
using System.Collections;
using UnityEngine;

namespace FictionEngine.Template.Classic
{
    [RequireComponent(typeof(CanvasGroup))]
    public class MessageFadeOut : MonoBehaviour
    {
        // Use this for initialization
        private IEnumerator Start()
        {
            CanvasGroup group = GetComponent<CanvasGroup>();
            group.alpha = 1;
            // Ignoring parent groups keeps this fade independent of the alpha of any enclosing
            // CanvasGroup.
            group.ignoreParentGroups = true;

            float progress = 0;

            while (progress != 1)
            {
                progress = Mathf.MoveTowards(progress, 1, Time.deltaTime * 3);
                group.alpha = Mathf.Lerp(1f, 0f, progress);

                yield return null;
            }

            Destroy(this);
            Destroy(group);
        }
    }
}
