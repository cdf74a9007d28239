/*
 * Serializable read model of an allocation for reports: its identity and text fields plus nested
 * views of its allocation type and party. The party view comes from the accounts reporting
 * namespace. Every property is a virtual get/set over a private field.
 */
using System;

namespace Evrenia.AdminDAL.Poco.Reporting
{
    /// <summary>
    /// Read-only view of an allocation, nested in report entities.
    /// </summary>
    [Serializable]
    public class MAllocationReport
    {
        #region Private Variables

        private int id;
        private string code;
        private string name;
        private string shortname;
        private string description;
        /// <summary>
        /// Both nested views are null until assigned and nothing here loads them, so readers of
        /// fields such as AllocationType.Name must allow for a missing one.
        /// </summary>
        private AllocationTypeReport allocationtype;
        private Evrenia.AccountsDAL.Poco.Reporting.PartyReport allocationparty;
        #endregion

        #region Public Properties

        public virtual int Id { get { return id; } set { id = value; } }
        public virtual string Code { get { return code; } set { code = value; } }
        public virtual string Name { get { return name; } set { name = value; } }
        public virtual string ShortName { get { return shortname; } set { shortname = value; } }
        public virtual string Description { get { return description; } set { description = value; } }
        public virtual AllocationTypeReport AllocationType { get { return allocationtype; } set { allocationtype = value; } }
        /// <summary>
        /// The party the allocation is made for.
        /// </summary>
        public virtual Evrenia.AccountsDAL.Poco.Reporting.PartyReport AllocationParty { get { return allocationparty; } set { allocationparty = value; } }
        #endregion
    }
}
