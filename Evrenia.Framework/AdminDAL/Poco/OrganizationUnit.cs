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
        private string shortname;
        private Company company;
        private Branch branch;
        private Division division;
        #endregion

        #region Public Properties

        public virtual int Id { get { return id; } set { id = value; } }
        public virtual string Code { get { return code; } set { code = value; } }
        public virtual string Name { get { return name; } set { name = value; } }
        /// <summary>
        /// Base currency of the unit: stock and accounts are valued in it.
        /// </summary>
        public virtual Currency Currency { get { return currency; } set { currency = value; } }
        public virtual string ShortName { get { return shortname; } set { shortname = value; } }
        public virtual Company Company { get { return company; } set { company = value; } }
        public virtual Branch Branch { get { return branch; } set { branch = value; } }
        public virtual Division Division { get { return division; } set { division = value; } }
        #endregion
    }
}
