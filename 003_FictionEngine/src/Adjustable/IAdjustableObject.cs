namespace FictionEngine.Adjustable
{
    /// <summary>
    /// An object configured from its data in the engine settings.
    /// </summary>
    public interface IAdjustableObject
    {
        /// <summary>
        /// Set the object up from its data.
        /// </summary>
        void Initialize(AdjustableObjectData data);
    }
}
