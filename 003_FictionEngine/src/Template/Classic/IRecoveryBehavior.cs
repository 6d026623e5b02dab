namespace FictionEngine.Template.Classic
{
    /// <summary>
    /// An object told when the replay of a saved game starts and ends.
    /// </summary>
    public interface IRecoveryBehavior
    {
        void OnStartRecovery();

        void OnEndRecovery();
    }
}
