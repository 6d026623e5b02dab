namespace FictionEngine.Template.Classic
{
    /// <summary>
    /// The current language of the game.
    /// </summary>
    public class Language
    {
        #region Fields

        /// <summary> The singleton instance. </summary>
        private static Language m_instance;

        #endregion

        #region Properties

        /// <summary>
        /// Get the singleton instance.
        /// </summary>
        public static Language instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new Language();
                }
                return m_instance;
            }
        }

        /// <summary> The index of the current language (0 is the first). </summary>
        public int index { get; set; }

        #endregion
    }
}
