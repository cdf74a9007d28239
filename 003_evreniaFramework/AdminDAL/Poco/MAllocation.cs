using System;

namespace Evrenia.AdminDAL.Poco
{
    /// <summary>
    /// An allocation master: what a document or cost is allocated against.
    /// </summary>
    [Serializable]
    public class MAllocation
    {
        #region Private Variables

        private int id;
        private string name;
        private string shortname;
        #endregion

        #region Public Properties

        public virtual int Id { get { return id; } set { id = value; } }
        public virtual string Name { get { return name; } set { name = value; } }
        public virtual string ShortName { get { return shortname; } set { shortname = value; } }
        #endregion
    }
}
