/*
 * Serializable record of an allocation master with its identity, links, validity dates, rates and
 * audit stamps. Apart from the AllocationType object, every link is held as a plain integer id, so
 * nothing here loads or checks the referenced record. Every property is a virtual get/set over its
 * own field with no validation.
 */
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
        /// <summary>
        /// The only link held as an object; its type comes from the accounts layer, not this
        /// namespace, and it is null until assigned.
        /// </summary>
        private Evrenia.AccountsDAL.Poco.AllocationType allocationtype;
        private string code;
        private string description;
        /// <summary>
        /// Integer ids default to 0, so an unset link and a link to id 0 look the same to readers.
        /// </summary>
        private int parentallocationid;
        private int objecttypeid;
        private int objectid;
        private int organizationunitid;
        private int partyid;
        private int currencyid;
        private int inchargeid;
        private int costcenterid;
        /// <summary>
        /// DateTime fields default to DateTime.MinValue; nothing here checks that FromDate is not
        /// after ToDate.
        /// </summary>
        private DateTime fromdate;
        private DateTime todate;
        /// <summary>
        /// Rate and ExpectedPerHour are binary doubles, so decimal amounts may not be stored
        /// exactly.
        /// </summary>
        private double rate;
        private double expectedperhour;
        /// <summary>
        /// Flags are stored as bytes rather than bool, and their allowed values are not enforced
        /// here.
        /// </summary>
        private byte iscapital;
        private int numberofdata;
        private int sortorder;
        private byte status;
        /// <summary>
        /// Version is a plain short; nothing in this class increments it when the record changes.
        /// </summary>
        private short version;
        /// <summary>
        /// Audit stamps for who created and last modified the record and when; nothing in this
        /// class sets them.
        /// </summary>
        private int createdbyid;
        private DateTime createdon;
        private int modifiedbyid;
        private DateTime modifiedon;
        #endregion

        #region Public Properties

        public virtual int Id { get { return id; } set { id = value; } }
        public virtual string Name { get { return name; } set { name = value; } }
        public virtual string ShortName { get { return shortname; } set { shortname = value; } }
        public virtual Evrenia.AccountsDAL.Poco.AllocationType AllocationType { get { return allocationtype; } set { allocationtype = value; } }
        public virtual string Code { get { return code; } set { code = value; } }
        public virtual string Description { get { return description; } set { description = value; } }
        public virtual int ParentAllocationId { get { return parentallocationid; } set { parentallocationid = value; } }
        /// <summary>The entity of the document the allocation was made for (ObjectId its id).</summary>
        public virtual int ObjectTypeId { get { return objecttypeid; } set { objecttypeid = value; } }
        public virtual int ObjectId { get { return objectid; } set { objectid = value; } }
        public virtual int OrganizationUnitId { get { return organizationunitid; } set { organizationunitid = value; } }
        public virtual int PartyId { get { return partyid; } set { partyid = value; } }
        public virtual int CurrencyId { get { return currencyid; } set { currencyid = value; } }
        public virtual int InchargeId { get { return inchargeid; } set { inchargeid = value; } }
        public virtual int CostCenterId { get { return costcenterid; } set { costcenterid = value; } }
        public virtual DateTime FromDate { get { return fromdate; } set { fromdate = value; } }
        public virtual DateTime ToDate { get { return todate; } set { todate = value; } }
        public virtual double Rate { get { return rate; } set { rate = value; } }
        public virtual double ExpectedPerHour { get { return expectedperhour; } set { expectedperhour = value; } }
        public virtual byte IsCapital { get { return iscapital; } set { iscapital = value; } }
        public virtual int NumberOfData { get { return numberofdata; } set { numberofdata = value; } }
        public virtual int SortOrder { get { return sortorder; } set { sortorder = value; } }
        public virtual byte Status { get { return status; } set { status = value; } }
        public virtual short Version { get { return version; } set { version = value; } }
        public virtual int CreatedById { get { return createdbyid; } set { createdbyid = value; } }
        public virtual DateTime CreatedOn { get { return createdon; } set { createdon = value; } }
        public virtual int ModifiedById { get { return modifiedbyid; } set { modifiedbyid = value; } }
        public virtual DateTime ModifiedOn { get { return modifiedon; } set { modifiedon = value; } }
        #endregion
    }
}
