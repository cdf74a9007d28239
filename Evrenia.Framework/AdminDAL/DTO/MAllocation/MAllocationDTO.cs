/*
 * Carries one allocation's values as private fields behind get/set properties that do no checking
 * or conversion, so every value later code reads is exactly what the filler assigned, including
 * unset defaults.
 */
using System;

namespace Evrenia.AdminDAL.DTO.MAllocation
{
    /// <summary>
    /// An allocation (MALLOCATION) as the BLL fills it before converting it to the MAllocation Poco.
    /// </summary>
    public class MAllocationDTO
    {
        #region Private Variables

        private int mallocationid;
        private string mallocationname;
        private string mallocationshortname;
        private string mallocationdescription;
        private int allocationtypeid;
        /// <summary>
        /// Starts at 0 when never assigned, not at the -1 that ParentAllocationId uses for no
        /// parent, so whoever fills the object must set -1 explicitly; mallocationobjectid two
        /// lines down behaves the same way.
        /// </summary>
        private int parentallocationid;
        private int objecttypeid;
        private int mallocationobjectid;
        private int organizationunitid;
        private int mallocationpartyid;
        private int currencyid;
        private int inchargeid;
        private int mallocationcostcenterid;
        /// <summary>
        /// Both date fields start at DateTime.MinValue when never assigned, and nothing here checks
        /// that the from date falls on or before the to date.
        /// </summary>
        private DateTime mallocationfromdate;
        private DateTime mallocationtodate;
        /// <summary>
        /// Rates are binary doubles, so decimal amounts can drift: storing 0.1 + 0.2 here reads
        /// back as 0.30000000000000004.
        /// </summary>
        private double mallocationrate;
        private double mallocationexpectedperhour;
        /// <summary>
        /// The byte flags accept any value from 0 to 255 through their setters; what each value
        /// means is decided only by the code that reads it.
        /// </summary>
        private byte mallocationiscapital;
        private byte mallocationstatus;
        private int mallocationsortorder;
        private int mallocationnumberofdata;
        /// <summary>
        /// A short spans -32768 to 32767, so an unchecked cast of a larger int wraps: (short)32768
        /// stores -32768.
        /// </summary>
        private short mallocationversion;
        #endregion

        #region Public Properties

        /// <summary>
        /// Each property reads and writes its own field directly, with no null check or validation,
        /// so a value read back always equals the last one assigned.
        /// </summary>
        public int MAllocationId { get { return mallocationid; } set { mallocationid = value; } }
        public string MAllocationName { get { return mallocationname; } set { mallocationname = value; } }
        public string MAllocationShortName { get { return mallocationshortname; } set { mallocationshortname = value; } }
        public string MAllocationDescription { get { return mallocationdescription; } set { mallocationdescription = value; } }
        public int AllocationTypeId { get { return allocationtypeid; } set { allocationtypeid = value; } }
        /// <summary>
        /// -1 for an allocation with no parent.
        /// </summary>
        public int ParentAllocationId { get { return parentallocationid; } set { parentallocationid = value; } }
        /// <summary>
        /// Entity type of the source document.
        /// </summary>
        public int ObjectTypeId { get { return objecttypeid; } set { objecttypeid = value; } }
        /// <summary>
        /// Id of the source document (or its line); -1 for none.
        /// </summary>
        public int MAllocationObjectId { get { return mallocationobjectid; } set { mallocationobjectid = value; } }
        public int OrganizationUnitId { get { return organizationunitid; } set { organizationunitid = value; } }
        public int MAllocationPartyId { get { return mallocationpartyid; } set { mallocationpartyid = value; } }
        public int CurrencyId { get { return currencyid; } set { currencyid = value; } }
        public int InchargeId { get { return inchargeid; } set { inchargeid = value; } }
        public int MAllocationCostCenterId { get { return mallocationcostcenterid; } set { mallocationcostcenterid = value; } }
        public DateTime MAllocationFromDate { get { return mallocationfromdate; } set { mallocationfromdate = value; } }
        public DateTime MAllocationToDate { get { return mallocationtodate; } set { mallocationtodate = value; } }
        public double MAllocationRate { get { return mallocationrate; } set { mallocationrate = value; } }
        public double MAllocationExpectedPerHour { get { return mallocationexpectedperhour; } set { mallocationexpectedperhour = value; } }
        public byte MAllocationIsCapital { get { return mallocationiscapital; } set { mallocationiscapital = value; } }
        public byte MAllocationStatus { get { return mallocationstatus; } set { mallocationstatus = value; } }
        public int MAllocationSortOrder { get { return mallocationsortorder; } set { mallocationsortorder = value; } }
        public int MAllocationNumberOfData { get { return mallocationnumberofdata; } set { mallocationnumberofdata = value; } }
        public short MAllocationVersion { get { return mallocationversion; } set { mallocationversion = value; } }
        #endregion
    }
}
