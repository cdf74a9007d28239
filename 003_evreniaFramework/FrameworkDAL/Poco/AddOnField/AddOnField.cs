using System;

namespace Evrenia.FrameworkDAL.Poco.AddOnField
{
    /// <summary>
    /// An add-on field: a user-defined field of an entity.
    /// </summary>
    [Serializable]
    public class AddOnField
    {
        #region Fields
        private int id;
        #endregion

        #region Properties
        public virtual int Id { get { return id; } set { id = value; } }
        #endregion
    }
}
