using System;

namespace FictionEngine.Adjustable
{
    /// <summary>
    /// Names the adjustable object that a data class configures.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class CustomDataAttribute : Attribute
    {
        #region Properties

        /// <summary> The type of the configured object. </summary>
        public Type type { get; private set; }

        #endregion

        public CustomDataAttribute(Type type)
        {
            this.type = type;
        }
    }
}
