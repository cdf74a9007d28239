/*
 * Carries one allocation record with the same source and alloted id/code/name fields as
 * AllocationDTO, but holds every quantity as decimal. It adds warp type, label and repeats,
 * delivery date, design number, a B-document reference with its pending quantity, predecessor
 * document numbers, serial and amendment numbers, stock and purchase units of measure, and a stock
 * position quantity. Every property stores and returns its private field unchanged, and
 * AllocationTotalQuantity is a plain public field, so the class enforces no relation between
 * fields. Defaults come only from field initializers evaluated at construction.
 */
using System;

namespace TalraVia.DTO.Allocation
{
    /// <summary>
    /// Only the implicit parameterless constructor exists, so a new instance carries exactly the
    /// initializer defaults below until its setters are called.
    /// </summary>
    public class AllocationNewDTO
    {
        /// <summary>
        /// Fields written with = -1 start at -1, while the rest of the declaration starts at 0. For
        /// example, a new object reads BizTransactionTypeId as -1 but AllocationId as 0.
        /// </summary>
        private int allocationid, biztransactiontypeid = -1, objectheadertypeid = -1, objecttypeid = -1, allocationobjectheaderid, allocationobjectid, allocationtype, allocationnature, allotedbiztransactiontypeid = -1;
        private int allotedbiztransactionclassid = -1, allotedheadertypeid = -1, allocationallotedheaderid, allotedobjecttypeid = -1, allocationallotedobjectid, processid = -1, priority;
        private int allotedallocationid = -1, headerdetailid = -1, skuid = -1, skucolorid = -1, skucountid = -1;
        private int itemid = -1;
        private int partybranchid = -1;
        /// <summary>
        /// These strings start null, unlike those on the headername line, which start as "", so
        /// string methods on them throw NullReferenceException before assignment.
        /// </summary>
        private string biztransactiontypecode, biztransactiontypename, objectheadertypecode, objectheadertypename, objecttypecode, objecttypename;
        private string allotedbiztransactiontypecode, allotedbiztransactiontypename, allotedheadertypecode, allotedheadertypename, allotedobjecttypecode, allotedobjecttypename, processcode, processname;
        private string headername = "", refnumber = "", skucode = "", skuname = "", skucolorname = "", skucountname = "", itemcode = "", itemname = "", machinetypename = "", partyname = "", partybranchname = "", processforitemcode = "", processforitemname = "";
        /// <summary>
        /// UtcNow is read separately for each field, so both dates begin as the UTC creation time
        /// and may differ by a few ticks.
        /// </summary>
        private DateTime headerdate = DateTime.UtcNow, refdate = DateTime.UtcNow;
        /// <summary>
        /// Decimal keeps base-10 fractions exact, so 0.1M + 0.2M equals 0.3M. allocationquantity
        /// and actualquantity have no initializer and start at 0.
        /// </summary>
        private decimal allocationquantity, allocationrejectedquantity = 0, allocationreworkquantity = 0, allocationotherquantity = 0, actualquantity;
        private string workcentername;
        /// <summary>
        /// warptypeid and labelid start at 0, not -1 like the ids above, so 0 is what an unset warp
        /// type or label reads.
        /// </summary>
        private int warptypeid, labelid;
        private string warptypecode, warptypename, labelcode, labelname;
        /// <summary>
        /// Because this is a short, Repeats holds -32768 to 32767. Assigning a larger int needs an
        /// explicit cast, which wraps in an unchecked context; for example, (short)40000 gives
        /// -25536.
        /// </summary>
        private short repeats;
        private int workcenterid = -1;
        private int receivedbyid = -1;
        private string receivedbyname;
        private int processforitemid = -1, machinetypeid = -1, partyid = -1;
        /// <summary>
        /// Like the header dates, this starts at the UTC construction time rather than
        /// DateTime.MinValue.
        /// </summary>
        private DateTime deliverydate = DateTime.UtcNow;
        private string designno = "";
        /// <summary>
        /// Starts at -1, unlike the B-document ids on the next line, which start at 0.
        /// </summary>
        private int mmdetailid = -1;
        private int bdocumentid, bdocumentdetailid;
        private string bdocumentnumber;
        /// <summary>
        /// Has no initializer, so BDocumentDate reads DateTime.MinValue until set, while the other
        /// dates start at the construction time.
        /// </summary>
        private DateTime bdocumentdate;
        /// <summary>
        /// This is a public field, not a property, so property reflection such as
        /// Type.GetProperties does not list it. Its 0.00M initializer keeps a scale of two, so
        /// ToString gives "0.00" rather than "0".
        /// </summary>
        public decimal AllocationTotalQuantity = 0.00M;
        /// <summary>
        /// Starts at 0 and is not derived here from AllocationTotalQuantity or any allocated
        /// quantity.
        /// </summary>
        private decimal bpendingquantity = 0;
        /// <summary>
        /// Starts at -1, with its name at "", in line with the other -1 reference ids.
        /// </summary>
        private int documentallocationid = -1;
        private string documentallocationname = "";
        private string headreferencenumber = "";
        private string prepredocumentnumber;
        /// <summary>
        /// A short starting at 0. SlNo and the int AmendmentSlNo, also 0, are counters this class
        /// never increments.
        /// </summary>
        private short slno = 0;
        private string modifiedby;
        private int stockuomid;
        private string stockuomcode;
        private string stockuomname;
        private int purchaseuomid;
        private string purchaseuomcode;
        private string purchaseuomname;
        private string predocumentnumber;
        private string predocumentmodifiedby;
        private int amendmentslno = 0;
        /// <summary>
        /// Starts at 0 and is never computed here from stock or allocation values.
        /// </summary>
        private decimal stockpositionquantity = 0;

        /// <summary>
        /// These expose the warp type and label fields unchanged; their ids read 0 when unset.
        /// </summary>
        public int WarpTypeId { get { return warptypeid; } set { warptypeid = value; } }
        public string WarpTypeCode { get { return warptypecode; } set { warptypecode = value; } }
        public string WarpTypeName { get { return warptypename; } set { warptypename = value; } }
        public int LabelId { get { return labelid; } set { labelid = value; } }
        public string LabelCode { get { return labelcode; } set { labelcode = value; } }
        public string LabelName { get { return labelname; } set { labelname = value; } }
        /// <summary>
        /// Stores the short as given, so negative repeat counts are accepted.
        /// </summary>
        public short Repeats { get { return repeats; } set { repeats = value; } }

        public int AllocationId { get { return allocationid; } set { allocationid = value; } }
        public int BizTransactionTypeId { get { return biztransactiontypeid; } set { biztransactiontypeid = value; } }
        public string BizTransactionTypeCode { get { return biztransactiontypecode; } set { biztransactiontypecode = value; } }
        public string BizTransactionTypeName { get { return biztransactiontypename; } set { biztransactiontypename = value; } }
        public int ObjectHeaderTypeId { get { return objectheadertypeid; } set { objectheadertypeid = value; } }
        public string ObjectHeaderTypeCode { get { return objectheadertypecode; } set { objectheadertypecode = value; } }
        public string ObjectHeaderTypeName { get { return objectheadertypename; } set { objectheadertypename = value; } }
        public int AllocationObjectHeaderId { get { return allocationobjectheaderid; } set { allocationobjectheaderid = value; } }
        public int ObjectTypeId { get { return objecttypeid; } set { objecttypeid = value; } }
        public string ObjectTypeCode { get { return objecttypecode; } set { objecttypecode = value; } }
        public string ObjectTypeName { get { return objecttypename; } set { objecttypename = value; } }
        public int AllocationObjectId { get { return allocationobjectid; } set { allocationobjectid = value; } }
        public int AllocationType { get { return allocationtype; } set { allocationtype = value; } }
        public int AllocationNature { get { return allocationnature; } set { allocationnature = value; } }
        public int AllotedBizTransactionTypeId { get { return allotedbiztransactiontypeid; } set { allotedbiztransactiontypeid = value; } }
        public string AllotedBizTransactionTypeCode { get { return allotedbiztransactiontypecode; } set { allotedbiztransactiontypecode = value; } }
        public string AllotedBizTransactionTypeName { get { return allotedbiztransactiontypename; } set { allotedbiztransactiontypename = value; } }
        public int AllotedBizTransactionClassId { get { return allotedbiztransactionclassid; } set { allotedbiztransactionclassid = value; } }
        public int AllotedHeaderTypeId { get { return allotedheadertypeid; } set { allotedheadertypeid = value; } }
        public string AllotedHeaderTypeCode { get { return allotedheadertypecode; } set { allotedheadertypecode = value; } }
        public string AllotedHeaderTypeName { get { return allotedheadertypename; } set { allotedheadertypename = value; } }
        public int AllocationAllotedHeaderId { get { return allocationallotedheaderid; } set { allocationallotedheaderid = value; } }
        public int AllotedObjectTypeId { get { return allotedobjecttypeid; } set { allotedobjecttypeid = value; } }
        public string AllotedObjectTypeCode { get { return allotedobjecttypecode; } set { allotedobjecttypecode = value; } }
        public string AllotedObjectTypeName { get { return allotedobjecttypename; } set { allotedobjecttypename = value; } }
        public int AllocationAllotedObjectId { get { return allocationallotedobjectid; } set { allocationallotedobjectid = value; } }
        /// <summary>
        /// Each quantity property passes its decimal through unchanged and accepts negatives. No
        /// total is kept across the four allocation quantities.
        /// </summary>
        public decimal AllocationQuantity { get { return allocationquantity; } set { allocationquantity = value; } }
        public decimal AllocationRejectedQuantity { get { return allocationrejectedquantity; } set { allocationrejectedquantity = value; } }
        public decimal AllocationReworkQuantity { get { return allocationreworkquantity; } set { allocationreworkquantity = value; } }
        public decimal AllocationOtherQuantity { get { return allocationotherquantity; } set { allocationotherquantity = value; } }
        public int ProcessId { get { return processid; } set { processid = value; } }
        public string ProcessCode { get { return processcode; } set { processcode = value; } }
        public string ProcessName { get { return processname; } set { processname = value; } }
        public int AllotedAllocationId { get { return allotedallocationid; } set { allotedallocationid = value; } }
        public string HeaderName { get { return headername; } set { headername = value; } }
        public DateTime HeaderDate { get { return headerdate; } set { headerdate = value; } }
        public string RefNumber { get { return refnumber; } set { refnumber = value; } }
        public DateTime RefDate { get { return refdate; } set { refdate = value; } }
        public int HeaderDetailId { get { return headerdetailid; } set { headerdetailid = value; } }
        public int SKUId { get { return skuid; } set { skuid = value; } }
        public string SKUCode { get { return skucode; } set { skucode = value; } }
        public string SKUName { get { return skuname; } set { skuname = value; } }
        public int SKUColorId { get { return skucolorid; } set { skucolorid = value; } }
        public string SKUColorName { get { return skucolorname; } set { skucolorname = value; } }
        public int SKUCountId { get { return skucountid; } set { skucountid = value; } }
        public string SKUCountName { get { return skucountname; } set { skucountname = value; } }
        public int ItemId { get { return itemid; } set { itemid = value; } }
        public string ItemCode { get { return itemcode; } set { itemcode = value; } }
        public string ItemName { get { return itemname; } set { itemname = value; } }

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
        /// Reads 0 until set, because its field has no initializer.
        /// </summary>
        public decimal ActualQuantity { get { return actualquantity; } set { actualquantity = value; } }
        public int Priority { get { return priority; } set { priority = value; } }
        /// <summary>
        /// Returns the construction-time UTC value until set; a later value keeps its own
        /// DateTimeKind.
        /// </summary>
        public DateTime DeliveryDate { get { return deliverydate; } set { deliverydate = value; } }
        public string DesignNo { get { return designno; } set { designno = value; } }
        public int MMDetailId { get { return mmdetailid; } set { mmdetailid = value; } }

        public int WorkCenterId { get { return workcenterid; } set { workcenterid = value; } }
        public string WorkCenterName { get { return workcentername; } set { workcentername = value; } }
        public int ReceivedbyId { get { return receivedbyid; } set { receivedbyid = value; } }
        public string ReceivedbyName { get { return receivedbyname; } set { receivedbyname = value; } }
        /// <summary>
        /// Both B-document ids read 0 until set, unlike MMDetailId, which reads -1.
        /// </summary>
        public int BDocumentId { get { return bdocumentid; } set { bdocumentid = value; } }
        public int BDocumentDetailId { get { return bdocumentdetailid; } set { bdocumentdetailid = value; } }
        public string BDocumentNumber { get { return bdocumentnumber; } set { bdocumentnumber = value; } }
        public DateTime BDocumentDate { get { return bdocumentdate; } set { bdocumentdate = value; } }
        /// <summary>
        /// This value is independent of AllocationQuantity, so any rule that allocation must not
        /// exceed pending has to be kept by the caller.
        /// </summary>
        public decimal BPendingQuantity { get { return bpendingquantity; } set { bpendingquantity = value; } }

        public string PrePreDocumentNumber { get { return prepredocumentnumber; } set { prepredocumentnumber = value; } }
        public short SlNo { get { return slno; } set { slno = value; } }
        public int DocumentAllocationId { get { return documentallocationid; } set { documentallocationid = value; } }
        public string DocumentAllocationName { get { return documentallocationname; } set { documentallocationname = value; } }
        public string ModifiedBy { get { return modifiedby; } set { modifiedby = value; } }
        public string HeadReferenceNumber { get { return headreferencenumber; } set { headreferencenumber = value; } }

        /// <summary>
        /// Stock and purchase units are separate id/code/name triples with no conversion factor
        /// stored, so no quantity here is rescaled when either unit changes.
        /// </summary>
        public int StockUOMId { get { return stockuomid; } set { stockuomid = value; } }
        public string StockUOMCode { get { return stockuomcode; } set { stockuomcode = value; } }
        public string StockUOMName { get { return stockuomname; } set { stockuomname = value; } }

        public int PurchaseUOMId { get { return purchaseuomid; } set { purchaseuomid = value; } }
        public string PurchaseUOMCode { get { return purchaseuomcode; } set { purchaseuomcode = value; } }
        public string PurchaseUOMName { get { return purchaseuomname; } set { purchaseuomname = value; } }
        public string PreDocumentNumber { get { return predocumentnumber; } set { predocumentnumber = value; } }
        public string PreDocumentModifiedBy { get { return predocumentmodifiedby; } set { predocumentmodifiedby = value; } }
        public int AmendmentSlNo { get { return amendmentslno; } set { amendmentslno = value; } }
        /// <summary>
        /// Starts at 0 and is stored as given, like the other quantities.
        /// </summary>
        public decimal StockPositionQuantity { get { return stockpositionquantity; } set { stockpositionquantity = value; } }
    }
}
