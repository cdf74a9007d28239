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
        private Evrenia.AccountsDAL.Poco.AllocationType allocationtype;
        private string code;
        #endregion

        #region Public Properties

        public virtual int Id { get { return id; } set { id = value; } }
        public virtual string Name { get { return name; } set { name = value; } }
        public virtual string ShortName { get { return shortname; } set { shortname = value; } }
        public virtual Evrenia.AccountsDAL.Poco.AllocationType AllocationType { get { return allocationtype; } set { allocationtype = value; } }
        public virtual string Code { get { return code; } set { code = value; } }
        #endregion
    }
}
