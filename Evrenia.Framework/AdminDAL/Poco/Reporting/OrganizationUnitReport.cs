/*
 * Serializable read model of an organisation unit for reports: identity and name fields, a lock
 * date, and nested views of its company, branch, division and currency. All properties are virtual
 * get/set pairs over private fields with no logic.
 */
using System;

namespace Evrenia.AdminDAL.Poco.Reporting
{
    /// <summary>
    /// Read-only view of an organisation unit, nested in report entities.
    /// </summary>
    [Serializable]
    public class OrganizationUnitReport
    {
        #region Private Variables

        private int id;
        private string code;
        private string name;
        private string shortname;
        /// <summary>
        /// DisplayName, Name and ShortName are three separately stored strings; none is derived
        /// from another.
        /// </summary>
        private string displayname;
        /// <summary>
        /// Left unset, the lock date is DateTime.MinValue.
        /// </summary>
        private DateTime overlockdate;
        /// <summary>
        /// The nested views are null until assigned, so readers of their fields must allow for a
        /// missing one.
        /// </summary>
        private CompanyReport company;
        private BranchReport branch;
        private DivisionReport division;
        private CurrencyReport currency;
        #endregion

        #region Public Properties

        public virtual int Id { get { return id; } set { id = value; } }
        public virtual string Code { get { return code; } set { code = value; } }
        public virtual string Name { get { return name; } set { name = value; } }
        public virtual string ShortName { get { return shortname; } set { shortname = value; } }
        public virtual string DisplayName { get { return displayname; } set { displayname = value; } }
        /// <summary>
        /// Documents dated on or before this date are locked for the unit.
        /// </summary>
        public virtual DateTime OverLockDate { get { return overlockdate; } set { overlockdate = value; } }
        public virtual CompanyReport Company { get { return company; } set { company = value; } }
        public virtual BranchReport Branch { get { return branch; } set { branch = value; } }
        public virtual DivisionReport Division { get { return division; } set { division = value; } }
        /// <summary>
        /// The unit's home currency.
        /// </summary>
        public virtual CurrencyReport Currency { get { return currency; } set { currency = value; } }
        #endregion
    }
}
