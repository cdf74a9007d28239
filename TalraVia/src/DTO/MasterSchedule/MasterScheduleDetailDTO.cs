/*
 * Holds one line of a master schedule: item and SKU, source object, date range, quantities, party,
 * allocation, reference, MRP run and audit stamps. The line repeats its header's id, code and
 * name, and nothing ties those to a parent MasterScheduleDTO. Days, daily, total, planned and
 * balance quantities are stored independently. Whoever fills the line must keep them consistent.
 */
using System;


namespace TalraVia.DTO.MasterSchedule
{
    /// <summary>
    /// Many id fields start at -1 rather than 0, while MasterScheduleDetailSourceObjectId,
    /// MasterScheduleDetailSlNo and MasterScheduleId start at 0. Check each field's default before
    /// testing for "unset".
    /// </summary>
    public class MasterScheduleDetailDTO
    {
        private int masterscheduledetailid;
        public int MasterScheduleDetailId
        {
            get { return masterscheduledetailid; }
            set { masterscheduledetailid = value; }
        }
        private int masterscheduleid;
        public int MasterScheduleId
        {
            get { return masterscheduleid; }
            set { masterscheduleid = value; }
        }
        private string masterschedulecode;
        public string MasterScheduleCode
        {
            get { return masterschedulecode; }
            set { masterschedulecode = value; }
        }
        private string masterschedulename;
        public string MasterScheduleName
        {
            get { return masterschedulename; }
            set { masterschedulename = value; }
        }
        /// <summary>
        /// Starts at 0. Nothing here assigns or checks serial numbers, so two lines of one header
        /// can hold the same number.
        /// </summary>
        private int masterscheduledetailslno;
        public int MasterScheduleDetailSlNo
        {
            get { return masterscheduledetailslno; }
            set { masterscheduledetailslno = value; }
        }
        /// <summary>
        /// Starts at -1, like SKUId, PartyId and AllocationId. A line with no item carries -1, not
        /// 0.
        /// </summary>
        private int itemid = -1;
        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }
        private string itemcode;
        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }
        private string itemname;
        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }
        private string itemshortname;
        public string ItemShortName
        {
            get { return itemshortname; }
            set { itemshortname = value; }
        }
        private int skuid = -1;
        public int SKUId
        {
            get { return skuid; }
            set { skuid = value; }
        }
        private string skuname;
        public string SKUName
        {
            get { return skuname; }
            set { skuname = value; }
        }
        private string skucode;
        public string SKUCode
        {
            get { return skucode; }
            set { skucode = value; }
        }
        /// <summary>
        /// Stored as a raw byte with no range check. Its meaning and its link to SourceObjectTypeId
        /// are left to the calling code.
        /// </summary>
        private byte masterscheduledetailsourcetype;
        public byte MasterScheduleDetailSourceType
        {
            get { return masterscheduledetailsourcetype; }
            set { masterscheduledetailsourcetype = value; }
        }
        /// <summary>
        /// Starts at -1. By contrast, MasterScheduleDetailSourceObjectId below starts at 0, so a
        /// line with no source reads type -1 and object 0.
        /// </summary>
        private int sourceobjecttypeid = -1;
        public int SourceObjectTypeId
        {
            get { return sourceobjecttypeid; }
            set { sourceobjecttypeid = value; }
        }
        private string sourceobjecttypecode;
        public string SourceObjectTypeCode
        {
            get { return sourceobjecttypecode; }
            set { sourceobjecttypecode = value; }
        }
        private string sourceobjecttypename;
        public string SourceObjectTypeName
        {
            get { return sourceobjecttypename; }
            set { sourceobjecttypename = value; }
        }
       private int masterscheduledetailsourceobjectid;
        public int MasterScheduleDetailSourceObjectId
        {
            get { return masterscheduledetailsourceobjectid; }
            set { masterscheduledetailsourceobjectid = value; }
        }
        /// <summary>
        /// Both range dates read DateTime.MinValue until set. Nothing checks that DateFrom is on or
        /// before DateTo, or that Days matches the gap between them.
        /// </summary>
        private DateTime masterscheduledetaildatefrom;
        public DateTime MasterScheduleDetailDateFrom
        {
            get { return masterscheduledetaildatefrom; }
            set { masterscheduledetaildatefrom = value; }
        }
        private DateTime masterscheduledetaildateto;
        public DateTime MasterScheduleDetailDateTo
        {
            get { return masterscheduledetaildateto; }
            set { masterscheduledetaildateto = value; }
        }
        /// <summary>
        /// A short, so the day count tops out at 32767. It is stored, not counted from the dates.
        /// </summary>
        private short masterscheduledetaildays;
        public short MasterScheduleDetailDays
        {
            get { return masterscheduledetaildays; }
            set { masterscheduledetaildays = value; }
        }
        /// <summary>
        /// The quantities are doubles, unlike the decimal quantities in MasterScheduleDetailsDTO.
        /// Binary rounding applies: 0.1 + 0.2 gives 0.30000000000000004, not 0.3, so exact equality
        /// tests on sums can fail.
        /// </summary>
        private double masterscheduledetaildailyquantity;
        public double MasterScheduleDetailDailyQuantity
        {
            get { return masterscheduledetaildailyquantity; }
            set { masterscheduledetaildailyquantity = value; }
        }
        /// <summary>
        /// Not computed from Days and DailyQuantity. With Days 5 and DailyQuantity 10, this still
        /// reads 0 until the caller sets 50.
        /// </summary>
        private double masterscheduledetailtotalquantity;
        public double MasterScheduleDetailTotalQuantity
        {
            get { return masterscheduledetailtotalquantity; }
            set { masterscheduledetailtotalquantity= value; }
        }
        private double masterscheduledetailplannedquantity;
        public double MasterScheduleDetailPlannedQuantity
        {
            get { return masterscheduledetailplannedquantity; }
            set { masterscheduledetailplannedquantity= value; }
        }
        /// <summary>
        /// Also stored, not derived. Total 100 and Planned 40 do not make this read 60 unless the
        /// caller sets it.
        /// </summary>
        private double masterscheduledetailbalancequantity;
        public double MasterScheduleDetailBalanceQuantity
        {
            get { return masterscheduledetailbalancequantity; }
            set { masterscheduledetailbalancequantity= value; }
        }
        private int partyid = -1;
        public int PartyId
        {
            get { return partyid; }
            set { partyid = value; }
        }
        private string partycode;
        public string PartyCode
        {
            get { return partycode; }
            set { partycode = value; }
        }
        private string partyname;
        public string PartyName
        {
            get { return partyname; }
            set { partyname = value; }
        }
        private int allocationid = -1;
        public int AllocationId
        {
            get { return allocationid; }
            set { allocationid = value; }
        }
        private string allocationname;
        public string AllocationName
        {
            get { return allocationname; }
            set { allocationname = value; }
        }
        /// <summary>
        /// Starts at -1, like MasterScheduleDetailMRPRunId below. A line not tied to a task or run
        /// reads -1.
        /// </summary>
        private int masterscheduledetailtaskid = -1;
        public int MasterScheduleDetailTaskId
        {
            get { return masterscheduledetailtaskid; }
            set { masterscheduledetailtaskid = value; }
        }
        private string masterscheduledetailremarks;
        public string MasterScheduleDetailRemarks
        {
            get { return masterscheduledetailremarks; }
            set { masterscheduledetailremarks = value; }
        }
        /// <summary>
        /// Virtual, so a subclass can change how this byte is read or stored.
        /// </summary>
        private byte masterscheduledetailrelief;
        public virtual byte MasterScheduleDetailRelief
        {
            get { return masterscheduledetailrelief; }
            set { masterscheduledetailrelief = value; }
        }
        private string masterscheduledetailreferencenumber;
        public string MasterScheduleDetailReferenceNumber
        {
            get { return masterscheduledetailreferencenumber; }
            set { masterscheduledetailreferencenumber = value; }
        }
        /// <summary>
        /// No initializer, so this reads DateTime.MinValue when no reference date is given.
        /// </summary>
        private DateTime masterscheduledetailreferencedate;
        public DateTime MasterScheduleDetailReferenceDate
        {
            get { return masterscheduledetailreferencedate; }
            set { masterscheduledetailreferencedate = value; }
        }
        private int masterscheduledetailmrprunid = -1;
        public int MasterScheduleDetailMRPRunId
        {
            get { return masterscheduledetailmrprunid; }
            set { masterscheduledetailmrprunid = value; }
        }
        /// <summary>
        /// Starts at -1, so a line whose creator was never set is told apart from user id 0.
        /// </summary>
        private int masterscheduledetailcreatedbyid = -1;
        public int MasterScheduleDetailCreatedById
        {
            get { return masterscheduledetailcreatedbyid; }
            set { masterscheduledetailcreatedbyid = value; }
        }
        /// <summary>
        /// Stamped with local DateTime.Now when the object is built, not when it is saved. A line
        /// built and saved later keeps the earlier time unless the caller overwrites it. The same
        /// holds for the modified time below.
        /// </summary>
        private DateTime masterscheduledetailcreatedon = DateTime.Now;
        public DateTime MasterScheduleDetailCreatedOn
        {
            get { return masterscheduledetailcreatedon; }
            set { masterscheduledetailcreatedon = value; }
        }
        private int masterscheduledetailmodifiedbyid = -1;
        public int MasterScheduleDetailModifiedById
        {
            get { return masterscheduledetailmodifiedbyid; }
            set { masterscheduledetailmodifiedbyid = value; }
        }
        private DateTime masterscheduledetailmodifiedon = DateTime.Now;
        public DateTime MasterScheduleDetailModifiedOn
        {
            get { return masterscheduledetailmodifiedon; }
            set { masterscheduledetailmodifiedon = value; }
        }
    }
}
