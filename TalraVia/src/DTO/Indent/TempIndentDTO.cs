/*
 * Carries one wide record of indent, detail, routing, allocation and resource-plan values as a
 * mutable property bag, with a private backing field behind each public property. Every getter
 * returns its field and every setter stores the value unchanged, so the class does no validation,
 * conversion or derivation and keeps no state beyond its fields. Any int field whose name ends in
 * id starts at -1. Other ints, decimals, shorts, bytes and the long start at 0, DateTimes at
 * DateTime.MinValue, and strings at null, except Label. Properties may be set in any order,
 * because no property reads or changes another.
 */
using System;

namespace TalraVia.DTO.Indent
{
    /// <summary>
    /// There is no constructor, so every instance begins from the field initializers below. An id
    /// that is left unset reads -1, but so does one set explicitly to -1, so this class alone
    /// cannot tell those two cases apart.
    /// </summary>
    public class TempIndentDTO
    {
        #region Fields
        /// <summary>
        /// Declared as long rather than int, so it can hold counts above 2,147,483,647. It has no
        /// initializer and reads 0 until assigned, and no other member of the class reads or
        /// updates it.
        /// </summary>
        private long numberofrecords;
        public long NumberOfRecords
        {
            get
            {
                return numberofrecords;
            }
            set
            {
                numberofrecords = value;
            }

        }



        /// <summary>
        /// The -1 initializer makes an id that was never assigned read back as -1 instead of 0.
        /// This holds for every int field here whose name ends in id, but not for PlanDuration,
        /// PlanStartTime or PlannedTime, which start at 0.
        /// </summary>
        private int indentid = -1;
        private string indentindentnumber;
        /// <summary>
        /// DateTime is a value type, so neither this nor any other date field here can be null.
        /// Unassigned, it reads DateTime.MinValue (1 January 0001, midnight), which is the only
        /// sign that it was never set.
        /// </summary>
        private System.DateTime indentindentdate;
        private string indentreferencenumber;
        private System.DateTime indentreferencedate;
        private int nestingplanid = -1;
        /// <summary>
        /// A short holds -32,768 to 32,767, and the same applies to AmendmentSlno, Slno,
        /// ResourceSlno and PlannedNumberOfMachines. An int must be cast to fit, and in an
        /// unchecked context an out-of-range value wraps: 40,000 becomes 40,000 - 65,536 = -25,536.
        /// </summary>
        private short version;
        /// <summary>
        /// This byte code accepts any value from 0 to 255 with no range check and starts at 0. The
        /// same is true of IndentType, IsBatchRequired, Status, Priority, IndentBeamType and
        /// ReleaseStatus.
        /// </summary>
        private byte indentnature;
        private byte indenttype;
        private string nestingplancode;
        private int indentdetailid = -1;
        private int mmdetailid = -1;
        private int skuid = -1;
        private string skuname;
        private int itemid = -1;
        private string itemcode;
        private string itemname;
        private int processid = -1;
        private string processcode;
        private string processname;
        /// <summary>
        /// Starts at 0 like every decimal field here. This quantity and PlannedQuantity are stored
        /// separately, so setting one leaves the other unchanged.
        /// </summary>
        private decimal indentdetailplannedquantity;
        private short plannednumberofmachines;
        /// <summary>
        /// Kept as a byte rather than a bool, so values other than 0 and 1 are stored exactly as
        /// given. Any code that reads this as a flag has to decide how to treat those other values.
        /// </summary>
        private byte isbatchrequired;
        private System.DateTime expectedfirstdeliverydate;
        private System.DateTime expectedcompletiondate;
        private System.DateTime receivedon;
        private string indentremarks;
        private string changeremarks;
        private byte status;
        private int createdbyid = -1;
        /// <summary>
        /// Nothing here stamps CreatedOn or ModifiedOn when an instance is created or changed. Each
        /// keeps whatever the caller assigns, or DateTime.MinValue if nothing is assigned.
        /// </summary>
        private System.DateTime createdon;
        private int modifiedbyid = -1;
        private System.DateTime modifiedon;
        private short amendmentslno;
        private int biztransactiontypeid = -1;
        private int ouid = -1;
        private int periodid = -1;
        private int partybranchid = -1;
        private int workcenterid = -1;
        private int receivedbyid = -1;
        private int changereasonid = -1;
        private int combineindentid = -1;
        private short slno;
        private decimal plannedquantity;
        private decimal rate;
        private byte priority;
        private string remarks;
        private byte indentbeamtype;
        private decimal revisedwidth;
        private decimal meterperprice;
        private decimal weavepick;
        private decimal weavewidth;
        private System.DateTime releasedate;
        private byte releasestatus;
        private int routingdetailid = -1;
        private int linktypeid = -1;
        private int indentdetaildocumentid = -1;
        private int processgroupid = -1;
        private int workplandetailid = -1;



        private int routingid = -1;

        private int machineid = -1;


        private int beamlotid = -1;


        private int machinetypeid = -1;

        private int allcationid = -1;
        private int taskid = -1;
        private int callid = -1;
        private int generateallocationid = -1;


        private int indentresourceid = -1;
        private short resourceslno;
        /// <summary>
        /// PlanDuration, PlanStartTime and PlannedTime are plain ints with no initializer. They
        /// start at 0 rather than -1, so a 0 read back may mean either unset or a real zero.
        /// </summary>
        private int planduration;
        private System.DateTime planstartdate;
        private int planstarttime;
        /// <summary>
        /// PlanStartDate with PlanStartTime, and PlannedDate with PlannedTime, form two separate
        /// date-and-int pairs. The class never combines a date with its time and never checks that
        /// the two pairs agree.
        /// </summary>
        private System.DateTime planneddate;
        private int plannedtime;
        private int billofresourceid = -1;
        private int resourcetypeid = -1;
        private int employeeid = -1;
        private int resourceid = -1;
        private int calenderdetailid = -1;
        /// <summary>
        /// This is the only string field with a non-null default. Label reads as a zero-length
        /// string before any set, while every other string property reads null until assigned.
        /// </summary>
        private string label = "";
        #endregion

        #region Properties
        public string Label
        { get { return label; } set { label = value; } }

        public int IndentId
        {
            get { return indentid; }
            set { indentid = value; }
        }
        public string IndentIndentNumber
        {
            get { return indentindentnumber; }
            set { indentindentnumber = value; }
        }
        public System.DateTime IndentIndentDate
        {
            get { return indentindentdate; }
            set { indentindentdate = value; }
        }
        public string IndentReferenceNumber
        {
            get { return indentreferencenumber; }
            set { indentreferencenumber = value; }
        }
        public System.DateTime IndentReferenceDate
        {
            get { return indentreferencedate; }
            set { indentreferencedate = value; }
        }
        public int NestingPlanId
        {
            get { return nestingplanid; }
            set { nestingplanid = value; }
        }
        public short Version
        {
            get { return version; }
            set { version = value; }
        }
        public byte IndentNature
        {
            get { return indentnature; }
            set { indentnature = value; }
        }
        public byte IndentType
        {
            get { return indenttype; }
            set { indenttype = value; }
        }

        public string NestingPlanCode
        {
            get { return nestingplancode; }
            set { nestingplancode = value; }
        }
        /// <summary>
        /// IndentDetailId, IndentDetailDocumentId and WorkPlanDetailId are stored independently of
        /// IndentId. The class does not check that these ids relate to one another.
        /// </summary>
        public int IndentDetailId
        {
            get { return indentdetailid; }
            set { indentdetailid = value; }
        }
        public int MMDetailId
        {
            get { return mmdetailid; }
            set { mmdetailid = value; }
        }
        public int SKUId
        {
            get { return skuid; }
            set { skuid = value; }
        }

        public string SKUName
        {
            get { return skuname; }
            set { skuname = value; }
        }
        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }

        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }

        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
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
        public decimal IndentDetailPlannedQuantity
        {
            get { return indentdetailplannedquantity; }
            set { indentdetailplannedquantity = value; }
        }
        public short PlannedNumberOfMachines
        {
            get { return plannednumberofmachines; }
            set { plannednumberofmachines = value; }
        }
        public byte IsBatchRequired
        {
            get { return isbatchrequired; }
            set { isbatchrequired = value; }
        }
        public System.DateTime ExpectedFirstDeliveryDate
        {
            get { return expectedfirstdeliverydate; }
            set { expectedfirstdeliverydate = value; }
        }
        public System.DateTime ExpectedCompletionDate
        {
            get { return expectedcompletiondate; }
            set { expectedcompletiondate = value; }
        }
        public System.DateTime ReceivedOn
        {
            get { return receivedon; }
            set { receivedon = value; }
        }
        /// <summary>
        /// IndentRemarks, ChangeRemarks and Remarks are three separate strings, none derived from
        /// another, and each stays null until set.
        /// </summary>
        public string IndentRemarks
        {
            get { return indentremarks; }
            set { indentremarks = value; }
        }
        public string ChangeRemarks
        {
            get { return changeremarks; }
            set { changeremarks = value; }
        }
        public byte Status
        {
            get { return status; }
            set { status = value; }
        }
        public int CreatedById
        {
            get { return createdbyid; }
            set { createdbyid = value; }
        }
        public System.DateTime CreatedOn
        {
            get { return createdon; }
            set { createdon = value; }
        }
        public int ModifiedById
        {
            get { return modifiedbyid; }
            set { modifiedbyid = value; }
        }
        public System.DateTime ModifiedOn
        {
            get { return modifiedon; }
            set { modifiedon = value; }
        }
        public short AmendmentSlno
        {
            get { return amendmentslno; }
            set { amendmentslno = value; }
        }
        public int BizTransactionTypeId
        {
            get { return biztransactiontypeid; }
            set { biztransactiontypeid = value; }
        }
        public int OUId
        {
            get { return ouid; }
            set { ouid = value; }
        }
        public int PeriodId
        {
            get { return periodid; }
            set { periodid = value; }
        }
        public int PartyBranchId
        {
            get { return partybranchid; }
            set { partybranchid = value; }
        }
        public int WorkCenterId
        {
            get { return workcenterid; }
            set { workcenterid = value; }
        }
        public int ReceivedById
        {
            get { return receivedbyid; }
            set { receivedbyid = value; }
        }
        public int ChangeReasonId
        {
            get { return changereasonid; }
            set { changereasonid = value; }
        }
        public int CombineIndentId
        {
            get { return combineindentid; }
            set { combineindentid = value; }
        }
        public short Slno
        {
            get { return slno; }
            set { slno = value; }
        }
        /// <summary>
        /// This setter accepts zero, negative and fractional amounts alike, because neither it nor
        /// any other member checks the value.
        /// </summary>
        public decimal PlannedQuantity
        {
            get { return plannedquantity; }
            set { plannedquantity = value; }
        }
        public decimal Rate
        {
            get { return rate; }
            set { rate = value; }
        }
        public byte Priority
        {
            get { return priority; }
            set { priority = value; }
        }
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }
        public byte IndentBeamType
        {
            get { return indentbeamtype; }
            set { indentbeamtype = value; }
        }
        public decimal RevisedWidth
        {
            get { return revisedwidth; }
            set { revisedwidth = value; }
        }
        /// <summary>
        /// MeterPerPrice is stored as given and is not computed from Rate, RevisedWidth, WeavePick,
        /// WeaveWidth or any quantity. Each of these decimals is set on its own by the caller.
        /// </summary>
        public decimal MeterPerPrice
        {
            get { return meterperprice; }
            set { meterperprice = value; }
        }
        public decimal WeavePick
        {
            get { return weavepick; }
            set { weavepick = value; }
        }
        public decimal WeaveWidth
        {
            get { return weavewidth; }
            set { weavewidth = value; }
        }
        public System.DateTime ReleaseDate
        {
            get { return releasedate; }
            set { releasedate = value; }
        }
        public byte ReleaseStatus
        {
            get { return releasestatus; }
            set { releasestatus = value; }
        }
        public int RoutingDetailId
        {
            get { return routingdetailid; }
            set { routingdetailid = value; }
        }
        public int LinkTypeId
        {
            get { return linktypeid; }
            set { linktypeid = value; }
        }
        public int IndentDetailDocumentId
        {
            get { return indentdetaildocumentid; }
            set { indentdetaildocumentid = value; }
        }
        public int ProcessGroupId
        {
            get { return processgroupid; }
            set { processgroupid = value; }
        }
        public int WorkPlanDetailId
        {
            get { return workplandetailid; }
            set { workplandetailid = value; }
        }

        public int RoutingId
        {
            get { return routingid; }
            set { routingid = value; }
        }

        public int MachineId
        {
            get { return machineid; }
            set { machineid = value; }
        }


        public int BeamLotId
        {
            get { return beamlotid; }
            set { beamlotid = value; }
        }


        public int MachineTypeId
        {
            get { return machinetypeid; }
            set { machinetypeid = value; }
        }

        /// <summary>
        /// AllcationId and GenerateAllocationId are separate fields. Writing one leaves the other
        /// at its previous value, which is -1 if it was never set.
        /// </summary>
        public int AllcationId
        {
            get { return allcationid; }
            set { allcationid = value; }
        }


        public int TaskId
        {
            get { return taskid; }
            set { taskid = value; }
        }


        public int CallId
        {
            get { return callid; }
            set { callid = value; }
        }


        public int GenerateAllocationId
        {
            get { return generateallocationid; }
            set { generateallocationid = value; }
        }

        public int IndentResourceId
        {
            get { return indentresourceid; }
            set { indentresourceid = value; }
        }


        public short ResourceSlno
        {
            get { return resourceslno; }
            set { resourceslno = value; }
        }


        /// <summary>
        /// The int is returned exactly as stored, and the class attaches no unit to it and does no
        /// conversion.
        /// </summary>
        public int PlanDuration
        {
            get { return planduration; }
            set { planduration = value; }
        }
        public System.DateTime PlanStartDate
        {
            get { return planstartdate; }
            set { planstartdate = value; }
        }
        public int PlanStartTime
        {
            get { return planstarttime; }
            set { planstarttime = value; }
        }
        public System.DateTime PlannedDate
        {
            get { return planneddate; }
            set { planneddate = value; }
        }

        public int PlannedTime
        {
            get { return plannedtime; }
            set { plannedtime = value; }
        }

        public int BillOfResourceId
        {
            get { return billofresourceid; }
            set { billofresourceid = value; }
        }
        public int ResourceTypeId
        {
            get { return resourcetypeid; }
            set { resourcetypeid = value; }
        }
        public int EmployeeId
        {
            get { return employeeid; }
            set { employeeid = value; }
        }
        public int ResourceId
        {
            get { return resourceid; }
            set { resourceid = value; }
        }
        /// <summary>
        /// Like the other ids, this reads -1 until set. No method here resets ids to -1, so an
        /// instance that is reused keeps every id it was last given unless each one is reassigned.
        /// </summary>
        public int CalenderDetailId
        {
            get { return calenderdetailid; }
            set { calenderdetailid = value; }
        }
        #endregion
    }
}
