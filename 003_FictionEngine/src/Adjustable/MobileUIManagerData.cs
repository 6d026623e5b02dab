using System;
using FictionEngine.Template.Classic;
using UnityEngine;

namespace FictionEngine.Adjustable
{
    /// <summary>
    /// Adds no fields; it only ties the inherited UIManagerData settings to MobileUIManager.
    /// </summary>
    [CustomData(typeof(MobileUIManager))]
    [Serializable]
    public class MobileUIManagerData : UIManagerData
    {

    }
}
