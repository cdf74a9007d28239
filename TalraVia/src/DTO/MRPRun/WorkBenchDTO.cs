/*
 * Carries one planning row as plain properties with no logic: the master schedule and run it
 * belongs to, the item, SKU and unit, the planning quantities and dates, and the planned action
 * with its optional links. Each optional link starts as an id of -1 with an empty name, while
 * every other id starts at 0. The links are store, allocation, task, business transaction type,
 * party, party branch, alternate BOM and alternate routing. Quantities are doubles and the
 * material cost is a decimal. No property derives its value from another.
 */
using System;
namespace TalraVia.DTO.MRPRun
{
    public class WorkBenchDTO
    {
        /// <summary>
        /// The master schedule, the MRP header and the run are each held as id, code and name, or
        /// id, date and type. None of these is looked up or checked here.
        /// </summary>
        private int masterscheduleid;
        private string masterschedulecode;
        private string masterschedulename;
        private int mrpid;
        private string mrpcode;
        private string mrpname;
        private int mrprunid;
        private DateTime mrprundate;
        /// <summary>
        /// The run type is a raw byte with no values defined in this class.
        /// </summary>
        private byte mrpruntype;
        private int mrprundetailid;
        /// <summary>
        /// The low level code is a byte, so it ranges from 0 to 255.
        /// </summary>
        private byte lowlevelcode;
        /// <summary>
        /// Planning quantities are doubles, so a value like 0.1 + 0.2 may not equal 0.3 exactly.
        /// Compare them with a tolerance rather than ==.
        /// </summary>
        private double grossrequirement;
        private double allocation;
        private double scheduledreceipts;
        /// <summary>
        /// NetRequirement is stored as assigned. It is not recomputed from GrossRequirement,
        /// Allocation, ScheduledReceipts or SOH when those change.
        /// </summary>
        private double netrequirement;
        /// <summary>
        /// OriginalPlannedQuantity sits beside PlannedOrderReceipts and ImplementedQuantity, and
        /// setting any one of them leaves the others as they were.
        /// </summary>
        private double originalplannedquantity;
        private double plannedorderreceipts;
        private double plannedorderreleases;                
        private double soh;
        /// <summary>
        /// Two lead times are kept. LeadTime is for this row and ItemLotSize/ItemLeadTime come from
        /// the item. Both are Int16, and neither is copied into the other.
        /// </summary>
        private Int16 leadtime;
        private DateTime requiredperiod;
        private int itemid;
        private string itemcode;
        private string itemname;
        /// <summary>
        /// ItemMakeOrBuy and IsMakeOrBuy are two separate byte fields. Nothing here keeps them
        /// equal.
        /// </summary>
        private byte itemmakeorbuy;
        private Int16 itemleadtime;
        private byte ismakeorbuy;
        private double itemlotsize;
        private int skuid;
        private string skucode;
        private string skuname;
        private int mrpactionid;
        private int objectid;
        /// <summary>
        /// An int rather than a bool, so any integer is accepted, not only 0 and 1.
        /// </summary>
        private int isfirmplan;
        /// <summary>
        /// The planned start, order and due dates are not checked against each other. A due date
        /// earlier than the start date is stored as given.
        /// </summary>
        private DateTime plannedstartdate;
        private DateTime plannedorderdate;
        private DateTime plannedduedate;
        /// <summary>
        /// Plan type, planned action, plan status and release type are raw bytes that default to 0.
        /// </summary>
        private byte plantype;
        private byte plannedaction;
        private byte planstatus;
        private byte releasetype;
        /// <summary>
        /// Starts at -1 rather than the int default of 0, so a row that was never given a store
        /// reads -1. Code that tests for 0 will not treat it as unset.
        /// </summary>
        private int storeid = -1;
        /// <summary>
        /// Link names start as empty strings rather than null, so calling string methods on them in
        /// a fresh object does not throw.
        /// </summary>
        private string storename = "";
        private int allocationid = -1;
        private string allocationname = "";
        private int taskid = -1;
        private string taskname = "";
        private int biztransactiontypeid = -1;
        private string biztransactiontypename = "";
        /// <summary>
        /// The party and party branch follow the same -1 and empty name defaults as the store.
        /// Nothing checks that the branch belongs to the party.
        /// </summary>
        private int partyid = -1;
        private string partyname = "";
        private int partybranchid = -1;
        private string partybranchname = "";
        /// <summary>
        /// The alternate BOM id is paired with a version name, not a code or plain name, and starts
        /// at -1 with an empty string.
        /// </summary>
        private int alternatebomid = -1;
        private string alternatebomversionname = "";
        private int alternateroutingid = -1;
        private string alternateroutingname = "";
        private double implementedquantity;
        private string mrpactionremarks;
        /// <summary>
        /// The unit of measure id starts at 0, and its code and name start as null, unlike the -1
        /// and empty string defaults of the optional links above.
        /// </summary>
        private int uomid;
        private string uomcode;
        private string uomname;
        /// <summary>
        /// Compression days is an Int16, while safety days is a double and can hold fractions such
        /// as 1.5.
        /// </summary>
        private Int16 compressiondays;
        private double safetydays;
        /// <summary>
        /// The material cost is decimal, unlike the double quantities, so mixing the two in
        /// arithmetic needs an explicit conversion.
        /// </summary>
        private decimal materialtotalcost;
        /// <summary>
        /// Starts at 1, the only field here with a positive default. A new object reads 1 until it
        /// is changed.
        /// </summary>
        private int isonlyparent = 1;
        /// <summary>
        /// Returns the Int16 held in compressiondays, which is 0 until set.
        /// </summary>
        public Int16 CompressionDays

        {

            get { return compressiondays; }

            set { compressiondays = value; }

        }
        public int MasterScheduleId

        {

            get { return masterscheduleid; }

            set { masterscheduleid = value; }

        }
        public string MasterScheduleCode

        {

            get { return masterschedulecode; }

            set { masterschedulecode = value; }

        }
        public string MasterScheduleName

        {

            get { return masterschedulename; }

            set { masterschedulename = value; }

        }
        public int MRPId

        {

            get { return mrpid; }

            set { mrpid = value; }

        }
        public string MRPCode

        {

            get { return mrpcode; }

            set { mrpcode = value; }

        }
        public string MRPName

        {

            get { return mrpname; }

            set { mrpname = value; }

        }
        public int MRPRunId

        {

            get { return mrprunid; }

            set { mrprunid = value; }

        }
        public DateTime MRPRunDate

        {

            get { return mrprundate; }

            set { mrprundate = value; }

        }
        public byte MRPRunType

        {

            get { return mrpruntype; }

            set { mrpruntype = value; }

        }
        public int MRPRunDetailId

        {

            get { return mrprundetailid; }

            set { mrprundetailid = value; }

        }
        public byte LowLevelCode

        {

            get { return lowlevelcode; }

            set { lowlevelcode = value; }

        }
        public double GrossRequirement

        {

            get { return grossrequirement; }

            set { grossrequirement = value; }

        }
        public double Allocation

        {

            get { return allocation; }

            set { allocation = value; }

        }
        public double ScheduledReceipts

        {

            get { return scheduledreceipts; }

            set { scheduledreceipts = value; }

        }
        public double NetRequirement

        {

            get { return netrequirement; }

            set { netrequirement = value; }

        }
        public double OriginalPlannedQuantity

        {

            get { return originalplannedquantity; }

            set { originalplannedquantity = value; }

        }
        public double PlannedOrderReceipts

        {

            get { return plannedorderreceipts; }

            set { plannedorderreceipts = value; }

        }
        public double PlannedOrderReleases

        {

            get { return plannedorderreleases; }

            set { plannedorderreleases = value; }

        }
        
        public double SOH

        {

            get { return soh; }

            set { soh = value; }

        }

        public Int16 LeadTime

        {

            get { return leadtime; }

            set { leadtime = value; }

        }

        public DateTime RequiredPeriod

        {

            get { return requiredperiod; }

            set { requiredperiod = value; }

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

        public byte ItemMakeOrBuy

        {

            get { return itemmakeorbuy; }

            set { itemmakeorbuy = value; }

        }

        public Int16 ItemLeadTime

        {

            get { return itemleadtime; }

            set { itemleadtime = value; }

        }
        public byte IsMakeOrBuy

        {

            get { return ismakeorbuy; }

            set { ismakeorbuy = value; }

        }
        public double ItemLotSize

        {

            get { return itemlotsize; }

            set { itemlotsize = value; }

        }

        public int SKUId

        {

            get { return skuid; }

            set { skuid = value; }

        }

        public string SKUCode

        {

            get { return skucode; }

            set { skucode = value; }

        }

        public string SKUName

        {

            get { return skuname; }

            set { skuname = value; }

        }

        public int MRPActionId

        {

            get { return mrpactionid; }

            set { mrpactionid = value; }

        }

        public int ObjectId

        {

            get { return objectid; }

            set { objectid = value; }

        }

        /// <summary>
        /// Because the type is int, a check such as IsFirmPlan == 1 misses other non-zero values a
        /// caller might store.
        /// </summary>
        public int IsFirmPlan

        {

            get { return isfirmplan; }

            set { isfirmplan = value; }

        }

        public DateTime PlannedStartDate

        {

            get { return plannedstartdate; }

            set { plannedstartdate = value; }

        }

        public DateTime PlannedOrderDate

        {

            get { return plannedorderdate; }

            set { plannedorderdate = value; }

        }

        public DateTime PlannedDueDate

        {

            get { return plannedduedate; }

            set { plannedduedate = value; }

        }

        public byte PlanType

        {

            get { return plantype; }

            set { plantype = value; }

        }

        public byte PlannedAction

        {

            get { return plannedaction; }

            set { plannedaction = value; }

        }

        public byte PlanStatus

        {

            get { return planstatus; }

            set { planstatus = value; }

        }

        public byte ReleaseType

        {

            get { return releasetype; }

            set { releasetype = value; }

        }
        /// <summary>
        /// Reads -1 until assigned. Assigning 0 is stored as 0 and is not turned back into -1.
        /// </summary>
        public int StoreId

        {

            get { return storeid; }

            set { storeid = value; }

        }

        public string StoreName

        {

            get { return storename; }

            set { storename = value; }

        }

        public int AllocationId

        {

            get { return allocationid; }

            set { allocationid = value; }

        }

        public string AllocationName

        {

            get { return allocationname; }

            set { allocationname = value; }

        }

        public int TaskId

        {

            get { return taskid; }

            set { taskid = value; }

        }

        public string TaskName

        {

            get { return taskname; }

            set { taskname = value; }

        }

        public int BizTransactionTypeId

        {

            get { return biztransactiontypeid; }

            set { biztransactiontypeid = value; }

        }

        public string BizTransactionTypeName

        {

            get { return biztransactiontypename; }

            set { biztransactiontypename = value; }

        }

        public int PartyId

        {

            get { return partyid; }

            set { partyid = value; }

        }

        public string PartyName

        {

            get { return partyname; }

            set { partyname = value; }

        }

        public int PartyBranchId

        {

            get { return partybranchid; }

            set { partybranchid = value; }

        }

        public string PartyBranchName

        {

            get { return partybranchname; }

            set { partybranchname = value; }

        }

        public int AlternateBOMId

        {

            get { return alternatebomid; }

            set { alternatebomid = value; }

        }

        public string AlternateBOMVersionName

        {

            get { return alternatebomversionname; }

            set { alternatebomversionname = value; }

        }

        public int AlternateRoutingId

        {

            get { return alternateroutingid; }

            set { alternateroutingid = value; }

        }

        public string AlternateRoutingName

        {

            get { return alternateroutingname; }

            set { alternateroutingname = value; }

        }
        /// <summary>
        /// ImplementedQuantity is stored separately from the planned quantities and is not limited
        /// by them.
        /// </summary>
        public double ImplementedQuantity

        {

            get { return implementedquantity; }

            set { implementedquantity = value; }

        }

        public string MRPActionRemarks

        {

            get { return mrpactionremarks; }

            set { mrpactionremarks = value; }

        }

        public int UOMId

        {

            get { return uomid; }

            set { uomid = value; }

        }

        public string UOMName

        {

            get { return uomname; }

            set { uomname = value; }

        }

        public string UOMCode

        {

            get { return uomcode; }

            set { uomcode = value; }

        }

        /// <summary>
        /// A double, so fractional days are kept as given.
        /// </summary>
        public double SafetyDays

        {

            get { return safetydays; }

            set { safetydays = value; }

        }

        public decimal MaterialTotalCost

        {

            get { return materialtotalcost; }

            set { materialtotalcost = value; }

        }
        /// <summary>
        /// Reads 1 on a fresh object because of the field initializer.
        /// </summary>
        public int IsOnlyParent
        {

            get { return isonlyparent; }

            set { isonlyparent = value; }

        }

    }
}
