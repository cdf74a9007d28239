using System;

namespace Evrenia.AdminDAL.Poco
{
    /// <summary>
    /// One day or slot of a working calendar.
    /// </summary>
    [Serializable]
    public class CalendarDetail
    {
        #region Private Variables

        private int id;
        #endregion

        #region Public Properties

        public virtual int Id { get { return id; } set { id = value; } }
        #endregion
    }
}
