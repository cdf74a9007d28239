/*
 * Gathers indent header fields, an indent detail, process, work centre, incharge, item and SKU,
 * release state, planned start and end, lead time and report-format fields into one object of
 * settable properties. StoreId, AllocationId and IndentResourceTypeId start at -1 instead of 0,
 * and the expected first delivery date starts at construction time, so an untouched instance
 * differs from one where these were set to 0 or MinValue. Nothing derives one field from another.
 */
using System;

namespace TalraVia.DTO.Indent
{
    public class WorkOrderResourcePendingDTO
    {
        #region Properties

        private int indentid;
        public int IndentId
        {
            get { return indentid; }
            set { indentid = value; }
        }
        private DateTime indentdate;

        public DateTime IndentDate
        {
            get { return indentdate; }
            set { indentdate = value; }
        }

        private string indentnumber;

        public string IndentNumber
        {
            get { return indentnumber; }
            set { indentnumber = value; }
        }
        private string referencenumber;

        public string ReferenceNumber
        {
            get { return referencenumber; }
            set { referencenumber = value; }
        }

        /// <summary>
        /// ReferenceDate defaults to DateTime.MinValue, so an unset reference date reads as year 1
        /// rather than null, and callers that need "no date" must test for that value.
        /// </summary>
        private DateTime referencedate;

        public DateTime ReferenceDate
        {
            get { return referencedate; }
            set { referencedate = value; }
        }

        private int nature;
        public int Nature
        {
            get { return nature; }
            set { nature = value; }
        }
        private int processid;

        public int ProcessId
        {
            get { return processid; }
            set { processid = value; }
        }
        private string processcode;

        public string ProcessCode
        {
            get { return processcode; }
            set { processcode = value; }
        }
        private string processname;

        public string ProcessName
        {
            get { return processname; }
            set { processname = value; }
        }
       
        private int workcenterid;

        public int WorkCenterId
        {
            get { return workcenterid; }
            set { workcenterid = value; }
        }
        private string workcentercode;

        public string WorkCenterCode
        {
            get { return workcentercode; }
            set { workcentercode = value; }
        }
        private string workcentername;

        public string WorkCenterName
        {
            get { return workcentername; }
            set { workcentername = value; }
        }
        private int inchargeid;

        public int InchargeId
        {
            get { return inchargeid; }
            set { inchargeid = value; }
        }
        private string inchargecode;

        public string InchargeCode
        {
            get { return inchargecode; }
            set { inchargecode = value; }
        }
        private string inchargename;

        public string InchargeName
        {
            get { return inchargename; }
            set { inchargename = value; }
        }

        /// <summary>
        /// IndentDetailId sits in the same object as IndentId, and nothing here confirms that the
        /// detail belongs to that indent.
        /// </summary>
        private int indentdetailid;
        public int IndentDetailId
        {
            get { return indentdetailid; }
            set { indentdetailid = value; }
        }
        private int itemid;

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

        /// <summary>
        /// PlannedQuantity is a decimal and defaults to 0. Base-ten fractions stay exact, so 0.1
        /// plus 0.2 equals exactly 0.3.
        /// </summary>
        private decimal plannedquantity;

        public decimal PlannedQuantity
        {
            get { return plannedquantity; }
            set { plannedquantity = value; }
        }

        private DateTime releasedate;

        public DateTime ReleaseDate
        {
            get { return releasedate; }
            set { releasedate = value; }
        }

        /// <summary>
        /// ReleaseStatus is a byte (0 to 255), and ReleaseDate is a separate field, so setting one
        /// does not update the other.
        /// </summary>
        private byte releasestatus;

        public byte ReleaseStatus
        {
            get { return releasestatus; }
            set { releasestatus = value; }
        }
        private int nestingplanid;

        public int NestingPlanId
        {
            get { return nestingplanid; }
            set { nestingplanid = value; }
        }

        private string nestingplancode;

        public string NestingPlanCode
        {
            get { return nestingplancode; }
            set { nestingplancode = value; }
        }

        private int skuid;

        public int SKUId
        {
            get { return skuid; }
            set { skuid = value; }
        }
        private string skucode;

        public string SKUCode
        {
            get { return skucode; }
            set { skucode = value; }
        }
        private string skuname;

        public string SKUName
        {
            get { return skuname; }
            set { skuname = value; }
        }
        private int documentdetailid;

        public int DocumentDetailId
        {
            get { return documentdetailid; }
            set { documentdetailid = value; }
        }
        private string documentnumber;

        public string DocumentNumber
        {
            get { return documentnumber; }
            set { documentnumber = value; }
        }
        /// <summary>
        /// StoreId starts at -1 rather than 0, so code that checks for -1 can tell an unassigned
        /// store from a store whose id is 0.
        /// </summary>
        private int storeid = -1;

        public int StoreId
        {
            get { return storeid; }
            set { storeid = value; }
        }
        /// <summary>
        /// AllocationId also starts at -1 and keeps that value until a caller assigns one.
        /// </summary>
        private int allocationid = -1;

        public int AllocationId
        {
            get { return allocationid; }
            set { allocationid = value; }
        }

        /// <summary>
        /// The work centre start time and the plan start and end times are shorts (at most 32767),
        /// held apart from their DateTime dates. Nothing here combines a date with its time or
        /// checks that the end follows the start.
        /// </summary>
        private short workcenterstarttime;

        public short WorkCenterStartTime
        {
            get { return workcenterstarttime; }
            set { workcenterstarttime = value; }
        }


        private DateTime indentresourceplanstartdate;

        public DateTime IndentResourcePlanStartDate
        {
            get { return indentresourceplanstartdate; }
            set { indentresourceplanstartdate = value; }
        }
        private short indentresourceplanstarttime;

        public short IndentResourcePlanStartTime
        {
            get { return indentresourceplanstarttime; }
            set { indentresourceplanstarttime = value; }
        }

        private DateTime indentresourceplanenddate;

        public DateTime IndentResourcePlanEndDate
        {
            get { return indentresourceplanenddate; }
            set { indentresourceplanenddate = value; }
        }
        private short indentresourceplanendtime;

        public short IndentResourcePlanEndTime
        {
            get { return indentresourceplanendtime; }
            set { indentresourceplanendtime = value; }
        }
        /// <summary>
        /// MFGLeadTime is a decimal and WorkingMinutes a short, and neither is used here to compute
        /// the plan dates.
        /// </summary>
        private decimal mfgleadtime;

        public decimal MFGLeadTime
        {
            get { return mfgleadtime; }
            set { mfgleadtime = value; }
        }
        private short workingminutes;

        public short WorkingMinutes
        {
            get { return workingminutes; }
            set { workingminutes = value; }
        }
        /// <summary>
        /// Unlike the other dates, this one is set to DateTime.Now when the object is built, using
        /// the local clock of the process that builds it. Two instances built a moment apart
        /// therefore hold different values until a caller assigns one.
        /// </summary>
        private DateTime indentexpectedfirstdeliverydate = DateTime.Now;

        public DateTime IndentExpectedFirstDeliveryDate
        {
            get { return indentexpectedfirstdeliverydate; }
            set { indentexpectedfirstdeliverydate = value; }
        }

        /// <summary>
        /// IndentResourceTypeId starts at -1, like StoreId and AllocationId, while RoutingId and
        /// IndentResourceId below start at 0.
        /// </summary>
        private int indentresourcetypeid = -1;

        public int IndentResourceTypeId
        {
            get { return indentresourcetypeid; }
            set { indentresourcetypeid = value; }
        }
        private int routingid;

        public int RoutingId
        {
            get { return routingid; }
            set { routingid = value; }
        }
        private int indentresourceid;

        public int IndentResourceId
        {
            get { return indentresourceid; }
            set { indentresourceid = value; }
        }
        /// <summary>
        /// The transaction type, class and sub-class ids are three separate ints, and nothing ties
        /// the sub-class to the class or the class to the type.
        /// </summary>
        private int biztransactiontypeid;

        public int BIZTransactionTypeId
        {
            get { return biztransactiontypeid; }
            set { biztransactiontypeid = value; }
        }
        private int biztransactionclassid;

        public int BIZTransactionClassId
        {
            get { return biztransactionclassid; }
            set { biztransactionclassid = value; }
        }
        private int biztransactionsubclassid;

        public int BIZTransactionSubClassId
        {
            get { return biztransactionsubclassid; }
            set { biztransactionsubclassid = value; }
        }
        /// <summary>
        /// ReportFormatId, FileName and SourceName are plain fields like the rest; FileName and
        /// SourceName start as null.
        /// </summary>
        private int reportformatid;

        public int ReportFormatId
        {
            get { return reportformatid; }
            set { reportformatid = value; }
        }
        private string filename;

        public string FileName
        {
            get { return filename; }
            set { filename = value; }
        }
        private string sourcename;

        public string SourceName
        {
            get { return sourcename; }
            set { sourcename = value; }
        }
        /// <summary>
        /// SlNo is a short that defaults to 0, and nothing here assigns it in sequence.
        /// </summary>
        private short slno;

        public short SlNo
        {
            get { return slno; }
            set { slno = value; }
        }

        #endregion
    }
}
