using FictionEngine.Adjustable;

namespace FictionEngine.Template.Classic
{
    /// <summary>
    /// The flow of messages and pictures.
    /// </summary>
    public interface IFlow : IAdjustableObject
    {
        void AddMessage(string text, string skin);

        void AddPicture(string path, string skin);
    }
}
