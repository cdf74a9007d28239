using System;

namespace Evrenia.AdminDAL.Poco
{
    /// <summary>
    /// An organisation unit (company, plant, branch) that documents and masters belong to.
    /// </summary>
    [Serializable]
    public class OrganizationUnit
    {
        #region Private Variables

        private int id;
        private string code;
        private string name;
        private Currency currency;
        #endregion

        #region Public Properties

        public virtual int Id { get { return id; } set { id = value; } }
        public virtual string Code { get { return code; } set { code = value; } }
        public virtual string Name { get { return name; } set { name = value; } }
        /// <summary>
        /// Base currency of the unit: stock and accounts are valued in it.
        /// </summary>
        public virtual Currency Currency { get { return currency; } set { currency = value; } }
        #endregion
    }
}
