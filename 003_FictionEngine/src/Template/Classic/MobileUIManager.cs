namespace FictionEngine.Template.Classic
{
    /// <summary>
    /// The mobile layout: the buttons lie on the bottom edge.
    /// </summary>
    public class MobileUIManager : UIManager
    {
        #region Properties

        protected override int buttonsMargin
        {
            get { return 0; }
        }

        #endregion
    }
}
