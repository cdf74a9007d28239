using System;

namespace Evrenia.AccountsDAL.Poco
{
    /// <summary>
    /// A category of tax deducted at source that an account falls under.
    /// </summary>
    [Serializable]
    public class TDSCategory
    {
        #region "Class Variables"

        private int id;
        private string code;
        private string name;

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }
        public virtual string Code { get { return code; } set { this.code = value; } }
        public virtual string Name { get { return name; } set { this.name = value; } }

        #endregion
    }
}
