using System;

namespace Evrenia.AdminDAL.Poco
{
    /// <summary>
    /// A department of an organisation unit.
    /// </summary>
    [Serializable]
    public class Department
    {
        #region Private Variables

        private int id;
        #endregion

        #region Public Properties

        public virtual int Id { get { return id; } set { id = value; } }
        #endregion
    }
}
