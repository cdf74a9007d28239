using System;

namespace Evrenia.AdminDAL.Poco
{
    /// <summary>
    /// A working calendar.
    /// </summary>
    [Serializable]
    public class Calendar
    {
        #region Private Variables

        private int id;
        #endregion

        #region Public Properties

        public virtual int Id { get { return id; } set { id = value; } }
        #endregion
    }
}
