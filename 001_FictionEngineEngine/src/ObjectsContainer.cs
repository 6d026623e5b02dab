/*
 * Serializable wrapper around an object array that starts with an empty array rather than null.
 */
using System;

namespace FictionEngine.Engine
{
    [Serializable]
    public sealed class ObjectsContainer
    {
        public object[] objects
        {
            get;
            set;
        }


        #region Constructor
        public ObjectsContainer()
        {
            objects = new object[0];
        }
        #endregion
    }
}
