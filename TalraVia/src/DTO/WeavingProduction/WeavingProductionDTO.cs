/*
 * Holds one weaving production header as plain get/set properties and carries its detail rows in a
 * List<WeavingProductionDetailDTO>, so one object can move a header together with its lines. No
 * member computes, validates or updates another, and the stored totals are not derived from the
 * detail list. Most fields start at their C# defaults. The six Alloted ids start at -1, and the
 * detail list starts empty.
 */
using System;
using System.Collections.Generic;

namespace TalraVia.DTO.WeavingProduction
{
    public class WeavingProductionDTO
    {
        #region Weaving Detail Members

        private int weavingproductionid;
        private DateTime weavingproductiondate;
        /// <summary>
        /// OUId, OUCode and OUName are stored separately, as are the transaction type, work center,
        /// process and shift values. Changing an id leaves its code and name as they were.
        /// </summary>
        private int ouid;
        private string oucode;
        private string ouname;
        private int biztransactiontypeid;
        private string biztransactiontypecode;
        private string biztransactiontypename;
        /// <summary>
        /// The number and reference number are independent strings that start null. ReferenceDate
        /// is separate from WeavingProductionDate, and nothing here checks or formats either
        /// number.
        /// </summary>
        private string weavingproductionnumber;
        private string weavingproductionreferencenumber;
        private DateTime weavingproductionreferencedate;
        private int workcenterid;
        private string workcentercode;
        private string workcentername;
        private int processid;
        private string processcode;
        private string processname;
        private int shiftid;
        private string shiftcode;
        private string shiftdescription;
        /// <summary>
        /// Shift start and end are separate DateTimes with no ordering check, so an end earlier
        /// than the start is stored as given. Both read DateTime.MinValue until they are set.
        /// </summary>
        private DateTime weavingproductionshiftstartdatetime;
        private DateTime weavingproductionshiftenddatetime;
        /// <summary>
        /// The totals are doubles assigned directly. For example, after two detail rows are added,
        /// both totals still hold whatever was last set, because nothing here recalculates them
        /// from WeavingProductionDetailArray.
        /// </summary>
        private double weavingproductiontotalcalculatedpicks;
        private double weavingproductiontotalcalculatedmeters;
        private string weavingproductionremarks;
        /// <summary>
        /// The six Alloted ids start at -1 instead of 0, so a new header reports -1 for each until
        /// it is set. AllotedForProcessOrDespatch is a byte with no initialiser and starts at 0.
        /// </summary>
        private int allotedbiztransactiontypeid = -1;
        private int allotedbiztransactionclassid = -1;
        private int allotedheadertypeid = -1;
        private int allotedheaderobjectid = -1;
        private int allotedobjecttypeid = -1;
        private int allotedobjectid = -1;
        private byte allotedforprocessordespatch;
        /// <summary>
        /// The created and modified audit values are plain fields that nothing here stamps. They
        /// stay 0 and DateTime.MinValue until they are assigned.
        /// </summary>
        private int weavingproductioncreatedbyid;
        private DateTime weavingproductioncreatedon;
        private int weavingproductionmodifiedbyid;
        private DateTime weavingproductionmodifiedon;
        /// <summary>
        /// SortOrder and Version are short (-32768 to 32767) and Status is a byte (0 to 255), and
        /// all three start at 0. Nothing here changes them when other fields change.
        /// </summary>
        private short weavingproductionsortorder;
        private byte weavingproductionstatus;
        private short weavingproductionversion;
        /// <summary>
        /// Initialised to an empty list, so a new header can take detail rows through Add without a
        /// list being assigned first.
        /// </summary>
        private List<WeavingProductionDetailDTO> weavingproductiondetail = new List<WeavingProductionDetailDTO>();

        #endregion Weaving Detail Members

        #region Weaving Detail Members Properties

        public int WeavingProductionId
        {
            get { return weavingproductionid; }
            set { weavingproductionid = value; }
        }
        public DateTime WeavingProductionDate
        {
            get { return weavingproductiondate; }
            set { weavingproductiondate = value; }
        }
        public int OUId
        {
            get { return ouid; }
            set { ouid = value; }
        }
        public string OUCode
        {
            get { return oucode; }
            set { oucode = value; }
        }
        public string OUName
        {
            get { return ouname; }
            set { ouname = value; }
        }
        public int BizTransactionTypeId
        {
            get { return biztransactiontypeid; }
            set { biztransactiontypeid = value; }
        }
        public string BizTransactionTypeCode
        {
            get { return biztransactiontypecode; }
            set { biztransactiontypecode = value; }
        }
        public string BizTransactionTypeName
        {
            get { return biztransactiontypename; }
            set { biztransactiontypename = value; }
        }
        public string WeavingProductionNumber
        {
            get { return weavingproductionnumber; }
            set { weavingproductionnumber = value; }
        }
        public string WeavingProductionReferenceNumber
        {
            get { return weavingproductionreferencenumber; }
            set { weavingproductionreferencenumber = value; }
        }
        public DateTime WeavingProductionReferenceDate
        {
            get { return weavingproductionreferencedate; }
            set { weavingproductionreferencedate = value; }
        }
        public int WorkCenterId
        {
            get { return workcenterid; }
            set { workcenterid = value; }
        }
        public string WorkCenterCode
        {
            get { return workcentercode; }
            set { workcentercode = value; }
        }
        public string WorkCenterName
        {
            get { return workcentername; }
            set { workcentername = value; }
        }
        public int ProcessId
        {
            get { return processid; }
            set { processid = value; }
        }
        public string ProcessCode
        {
            get { return processcode; }
            set { processcode = value; }
        }
        public string ProcessName
        {
            get { return processname; }
            set { processname = value; }
        }
        public int ShiftId
        {
            get { return shiftid; }
            set { shiftid = value; }
        }
        public string ShiftCode
        {
            get { return shiftcode; }
            set { shiftcode = value; }
        }
        public string ShiftDescription
        {
            get { return shiftdescription; }
            set { shiftdescription = value; }
        }
        public DateTime WeavingProductionShiftStartDateTime
        {
            get { return weavingproductionshiftstartdatetime; }
            set { weavingproductionshiftstartdatetime = value; }
        }
        public DateTime WeavingProductionShiftEndDateTime
        {
            get { return weavingproductionshiftenddatetime; }
            set { weavingproductionshiftenddatetime = value; }
        }
        public double WeavingProductionTotalCalculatedPicks
        {
            get { return weavingproductiontotalcalculatedpicks; }
            set { weavingproductiontotalcalculatedpicks = value; }
        }
        public double WeavingProductionTotalCalculatedMeters
        {
            get { return weavingproductiontotalcalculatedmeters; }
            set { weavingproductiontotalcalculatedmeters = value; }
        }
        public string WeavingProductionRemarks
        {
            get { return weavingproductionremarks; }
            set { weavingproductionremarks = value; }
        }
        public int AllotedBizTransactionTypeId
        {
            get { return allotedbiztransactiontypeid; }
            set { allotedbiztransactiontypeid = value; }
        }
        public int AllotedBizTransactionClassId
        {
            get { return allotedbiztransactionclassid; }
            set { allotedbiztransactionclassid = value; }
        }
        public int AllotedHeaderTypeId
        {
            get { return allotedheadertypeid; }
            set { allotedheadertypeid = value; }
        }
        public int AllotedHeaderObjectId
        {
            get { return allotedheaderobjectid; }
            set { allotedheaderobjectid = value; }
        }
        public int AllotedObjectTypeId
        {
            get { return allotedobjecttypeid; }
            set { allotedobjecttypeid = value; }
        }
        public int AllotedObjectId
        {
            get { return allotedobjectid; }
            set { allotedobjectid = value; }
        }
        public byte AllotedForProcessOrDespatch
        {
            get { return allotedforprocessordespatch; }
            set { allotedforprocessordespatch = value; }
        }
        public int WeavingProductionCreatedById
        {
            get { return weavingproductioncreatedbyid; }
            set { weavingproductioncreatedbyid = value; }
        }
        public DateTime WeavingProductionCreatedOn
        {
            get { return weavingproductioncreatedon; }
            set { weavingproductioncreatedon = value; }
        }
        public int WeavingProductionModifiedById
        {
            get { return weavingproductionmodifiedbyid; }
            set { weavingproductionmodifiedbyid = value; }
        }
        public DateTime WeavingProductionModifiedOn
        {
            get { return weavingproductionmodifiedon; }
            set { weavingproductionmodifiedon = value; }
        }
        public short WeavingProductionSortOrder
        {
            get { return weavingproductionsortorder; }
            set { weavingproductionsortorder = value; }
        }
        public byte WeavingProductionStatus
        {
            get { return weavingproductionstatus; }
            set { weavingproductionstatus = value; }
        }
        public short WeavingProductionVersion
        {
            get { return weavingproductionversion; }
            set { weavingproductionversion = value; }
        }
        /// <summary>
        /// The getter hands out the stored list itself, so calling Add or Remove on the result
        /// changes this header's details. The setter replaces the list reference and accepts null,
        /// after which the getter returns null.
        /// </summary>
        public List<WeavingProductionDetailDTO> WeavingProductionDetailArray
        {
            get { return weavingproductiondetail; }
            set { weavingproductiondetail = value; }
        }

        #endregion Weaving Detail Members Properties
    }
}
