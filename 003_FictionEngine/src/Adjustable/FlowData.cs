using System;

namespace FictionEngine.Adjustable
{
    /// <summary>
    /// Implementation of the AnimationData class from the Engine.
    /// </summary>
    [Serializable]
    public class FlowData : AnimationData
    {
        
    }
}
