/*
 * Shows the hand feedback while the Queue waits for input: Start ties SetActive to WaitForInput
 * and hides it until the first event.
 */
using UnityEngine;
using System.Collections;

namespace FictionEngine.Template.Classic
{

    // Hand feedback during a pending input

    public class PlayerInputFeedback : GraphicFeedback
    {

        private void Start()
        {

            Queue queue = FindObjectOfType<Queue>();
            queue.WaitForInput += SetActive;
            SetActive(false);

        }

    }

}
