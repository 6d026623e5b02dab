/*
 * Adds one integer, betweenButtons, to the buttons settings, tied to MobileButtons.
 */
using System;
using FictionEngine.Template.Classic;

namespace FictionEngine.Adjustable
{
    [CustomData(typeof(MobileButtons))]
    [Serializable]
    public class MobileButtonsData : ButtonsData
    {
        public int betweenButtons { get; set; }
    }
}
