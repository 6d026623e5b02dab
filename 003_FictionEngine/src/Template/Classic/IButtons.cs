using FictionEngine.Adjustable;
using FictionEngine.Engine;
using UnityEngine;

namespace FictionEngine.Template.Classic
{
    /// <summary>
    /// The buttons that offer the player's choices.
    /// </summary>
    public interface IButtons : IAdjustableObject
    {
        void SetButtons(IFictionObject[] objs);

        void Show(bool value);

        void MoveTo(Vector2 position);

        float GetHeight();
    }
}
