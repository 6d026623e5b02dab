using System;

namespace FictionEngine.Adjustable
{
    /// <summary>
    /// Base of the settings data that the engine settings hand to an adjustable object.
    /// </summary>
    [Serializable]
    public abstract class AdjustableObjectData
    {
    }
}
