/*
 * Extends Flow so messages and pictures that name no skin get a configured style. Initialize runs
 * the base setup first, then reads the style and the show-only-last flag from MobileFlowData.
 * AddMessage and AddPicture call Clear before adding whenever that flag is set.
 */
using FictionEngine.Adjustable;
using UnityEngine;

namespace FictionEngine.Template.Classic
{
    /// <summary>
    /// The mobile flow: a style for the messages that name no skin, and the option to show only
    /// the last message or picture.
    /// </summary>
    public class MobileFlow : Flow
    {
        #region Fields

        private string m_style;
        private bool m_displayOnlyLast;

        #endregion

        #region Public

        public override void Initialize(AdjustableObjectData data)
        {
            base.Initialize(data);

            MobileFlowData mobile;

            try
            {
                mobile = (MobileFlowData)data;
            }
            catch (System.InvalidCastException e)
            {
                Debug.LogError(e.Message);
                // When the data is not MobileFlowData, the base setup has already run, but the
                // style stays null and displayOnlyLast stays false.
                return;
            }

            m_style = mobile.style;
            m_displayOnlyLast = mobile.displayOnlyLast;
        }

        public override void AddMessage(string text, string skin)
        {
            if (m_displayOnlyLast)
            {
                Clear();
            }

            // A null or empty skin takes the style: a skin of "" uses m_style, while "Mara" is
            // passed on unchanged.
            base.AddMessage(text, string.IsNullOrEmpty(skin) ? m_style : skin);
        }

        public override void AddPicture(string path, string skin)
        {
            if (m_displayOnlyLast)
            {
                Clear();
            }

            base.AddPicture(path, string.IsNullOrEmpty(skin) ? m_style : skin);
        }

        #endregion
    }
}
