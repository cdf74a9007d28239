/*
 * Holds one allocation record as a flat set of fields. A source side has a business transaction
 * type, an object header and an object. An alloted side has the same shape. Around them sit
 * process, SKU, item, party, work center and quantity details. Every member is a private field
 * behind a get/set property that returns and stores the value with no check or conversion, so the
 * object keeps no rule between fields. Defaults come only from field initializers, which run once
 * when the object is constructed.
 */
using System;

namespace TalraVia.DTO.Allocation
{
    /// <summary>
    /// Only the implicit parameterless constructor exists, so an object initializer that sets some
    /// properties leaves all others at the field defaults below.
    /// </summary>
    public class AllocationDTO
    {
        /// <summary>
        /// Fields in one declaration take different defaults: those written with = -1 start at -1,
        /// while allocationid, allocationobjectheaderid, allocationobjectid, allocationtype,
        /// allocationnature, allocationallotedheaderid, allocationallotedobjectid and priority
        /// start at the int default 0. For example, a new object reads ProcessId as -1 but
        /// AllocationObjectId as 0, so a test for an unassigned id has to use the right value for
        /// each field.
        /// </summary>
        private int allocationid, biztransactiontypeid = -1, objectheadertypeid = -1, objecttypeid = -1, allocationobjectheaderid, allocationobjectid, allocationtype, allocationnature, allotedbiztransactiontypeid = -1;
        private int allotedbiztransactionclassid = -1, allotedheadertypeid = -1, allocationallotedheaderid, allotedobjecttypeid = -1, allocationallotedobjectid, processid = -1, priority;
        private int allotedallocationid = -1, headerdetailid = -1, skuid = -1, skucolorid = -1, skucountid = -1;
        private int itemid = -1;
        private int partybranchid = -1;
        /// <summary>
        /// These code and name strings have no initializer and start as null, so calling Length or
        /// Trim on them before assignment throws NullReferenceException. The strings on the
        /// headername line start as "" instead.
        /// </summary>
        private string biztransactiontypecode, biztransactiontypename, objectheadertypecode, objectheadertypename, objecttypecode, objecttypename;
        private string allotedbiztransactiontypecode, allotedbiztransactiontypename, allotedheadertypecode, allotedheadertypename, allotedobjecttypecode, allotedobjecttypename, processcode, processname;
        private string headername = "", refnumber = "", skucode = "", skuname = "", skucolorname = "", skucountname = "", itemcode = "", itemname = "",  machinetypename = "", partyname = "", partybranchname = "", processforitemcode="", processforitemname="";
        /// <summary>
        /// DateTime.UtcNow is read separately for each field at construction, so both dates begin
        /// as the UTC creation time rather than DateTime.MinValue and may differ by a few ticks. A
        /// value set later keeps its own DateTimeKind, because the setter does not convert it.
        /// </summary>
        private DateTime  headerdate = DateTime.UtcNow, refdate = DateTime.UtcNow;
        /// <summary>
        /// Quantities are double, so fractional sums can carry binary rounding; for example, 0.1 +
        /// 0.2 gives 0.30000000000000004. actualquantity has no initializer but, as a field, also
        /// starts at 0.
        /// </summary>
        private double allocationquantity = 0, allocationrejectedquantity = 0, allocationreworkquantity = 0, allocationotherquantity = 0,actualquantity;
        /// <summary>
        /// This is the only decimal quantity. Moving values between it and the double fields needs
        /// an explicit cast, and casting a NaN, infinite or out-of-range double to decimal throws
        /// OverflowException.
        /// </summary>
        private decimal allocationqtyforchecking = 0;
        private string workcentername;
        private int workcenterid = -1;
         private int receivedbyid = -1;
        private string receivedbyname;
        private int processforitemid = -1, machinetypeid = -1, partyid = -1;

        /// <summary>
        /// Starts at 0 like the other double quantities, and nothing here ties it to
        /// AllocationQuantity.
        /// </summary>
        private double allocationfreequantity = 0;


        /// <summary>
        /// Like every property in the class, the getter returns the field and the setter stores the
        /// value as given, with no sign, range or null check.
        /// </summary>
        public int AllocationId { get { return allocationid; }set { allocationid = value; } }
        public int BizTransactionTypeId { get { return biztransactiontypeid; }set { biztransactiontypeid = value; } }
        public string BizTransactionTypeCode { get { return biztransactiontypecode; }set { biztransactiontypecode = value; } }
        public string BizTransactionTypeName { get { return biztransactiontypename; }set { biztransactiontypename = value; } }
        public int ObjectHeaderTypeId { get { return objectheadertypeid; }set { objectheadertypeid = value; } }
        public string ObjectHeaderTypeCode { get { return objectheadertypecode; }set { objectheadertypecode = value; } }
        public string ObjectHeaderTypeName { get { return objectheadertypename; }set { objectheadertypename = value; } }
        public int AllocationObjectHeaderId { get { return allocationobjectheaderid; }set { allocationobjectheaderid = value; } }
        public int ObjectTypeId { get { return objecttypeid; }set { objecttypeid = value; } }
        public string ObjectTypeCode { get { return objecttypecode; }set { objecttypecode = value; } }
        public string ObjectTypeName { get { return objecttypename; }set { objecttypename = value; } }
        public int AllocationObjectId { get { return allocationobjectid; }set { allocationobjectid = value; } }
        public int AllocationType { get { return allocationtype; }set { allocationtype = value; } }
        public int AllocationNature { get { return allocationnature; }set { allocationnature = value; } }
        public int AllotedBizTransactionTypeId { get { return allotedbiztransactiontypeid; }set { allotedbiztransactiontypeid = value; } }
        public string AllotedBizTransactionTypeCode { get { return allotedbiztransactiontypecode; }set { allotedbiztransactiontypecode = value; } }
        public string AllotedBizTransactionTypeName { get { return allotedbiztransactiontypename; }set { allotedbiztransactiontypename = value; } }
        public int AllotedBizTransactionClassId { get { return allotedbiztransactionclassid; }set { allotedbiztransactionclassid = value; } }
        public int AllotedHeaderTypeId { get { return allotedheadertypeid; }set { allotedheadertypeid = value; } }
        public string AllotedHeaderTypeCode { get { return allotedheadertypecode; }set { allotedheadertypecode = value; } }
        public string AllotedHeaderTypeName { get { return allotedheadertypename; }set { allotedheadertypename = value; } }
        public int AllocationAllotedHeaderId { get { return allocationallotedheaderid; }set { allocationallotedheaderid = value; } }
        public int AllotedObjectTypeId { get { return allotedobjecttypeid; }set { allotedobjecttypeid = value; } }
        public string AllotedObjectTypeCode { get { return allotedobjecttypecode; }set { allotedobjecttypecode = value; } }
        public string AllotedObjectTypeName { get { return allotedobjecttypename; }set { allotedobjecttypename = value; } }
        public int AllocationAllotedObjectId { get { return allocationallotedobjectid; }set { allocationallotedobjectid = value; } }
        /// <summary>
        /// The four allocation quantities are independent fields, and no total is computed from
        /// them. Any limit, such as rejected plus rework not exceeding the allocated amount, has to
        /// be kept by the code that sets them.
        /// </summary>
        public double AllocationQuantity { get { return allocationquantity; }set { allocationquantity = value; } }
        public double AllocationRejectedQuantity { get { return allocationrejectedquantity; }set { allocationrejectedquantity = value; } }
        public double AllocationReworkQuantity { get { return allocationreworkquantity; }set { allocationreworkquantity = value; } }
        public double AllocationOtherQuantity { get { return allocationotherquantity; }set { allocationotherquantity = value; } }
        public int ProcessId { get { return processid; }set { processid = value; } }
        public string ProcessCode { get { return processcode; }set { processcode = value; } }
        public string ProcessName { get { return processname; }set { processname = value; } }
        public int AllotedAllocationId { get { return allotedallocationid; }set { allotedallocationid = value; } }
        public string HeaderName { get { return headername; }set { headername = value; } }
        public DateTime HeaderDate { get { return headerdate; }set { headerdate = value; } }
        public string RefNumber { get { return refnumber; }set { refnumber = value; } }
        public DateTime RefDate { get { return refdate; }set { refdate = value; } }
        public int HeaderDetailId { get { return headerdetailid; }set { headerdetailid = value; } }
        public int SKUId { get { return skuid; }set { skuid = value; } }
        public string SKUCode { get { return skucode; }set { skucode = value; } }
        public string SKUName { get { return skuname; }set { skuname = value; } }
        public int SKUColorId { get { return skucolorid; }set { skucolorid = value; } }
        public string SKUColorName { get { return skucolorname; }set { skucolorname = value; } }
        public int SKUCountId { get { return skucountid; }set { skucountid = value; } }
        public string SKUCountName { get { return skucountname; }set { skucountname = value; } }
        public int ItemId { get { return itemid; }set { itemid = value; } }
        public string ItemCode { get { return itemcode; }set { itemcode = value; } }
         public string ItemName { get { return itemname; }set { itemname = value; } }

        //for indend material Allocation
         public int ProcessForItemId { get { return processforitemid; } set { processforitemid = value; } }
         public string ProcessForItemCode { get { return processforitemcode; } set { processforitemcode = value; } }
         public string ProcessForItemName { get { return processforitemname; } set { processforitemname = value; } }
         public int MachineTypeId { get { return machinetypeid; } set { machinetypeid = value; } }
         public string MachineTypeName { get { return machinetypename; } set { machinetypename = value; } }
         public int PartyId { get { return partyid; } set { partyid = value; } }
         public string PartyName { get { return partyname; } set { partyname = value; } }
         public int PartyBranchId { get { return partybranchid; } set { partybranchid = value; } }
         public string PartyBranchName { get { return partybranchname; } set { partybranchname = value; } }


         /// <summary>
         /// Returns 0 until set, since its field has no initializer.
         /// </summary>
         public double ActualQuantity { get { return actualquantity; } set { actualquantity = value; } }
         public int Priority { get { return priority; } set { priority = value; } }

         public int WorkCenterId { get { return workcenterid; } set { workcenterid = value; } }
         public string WorkCenterName { get { return workcentername; } set { workcentername = value; } }
         public int ReceivedbyId { get { return receivedbyid; } set { receivedbyid = value; } }
         public string ReceivedbyName { get { return receivedbyname; } set { receivedbyname = value; } }
         public decimal AllocationQtyForChecking { get { return allocationqtyforchecking; } set { allocationqtyforchecking = value; } }

         /// <summary>
         /// A double stored as given; negative values are kept unchanged.
         /// </summary>
         public double AllocationFreeQuantity { get { return allocationfreequantity; } set { allocationfreequantity = value; } }
    }
}
