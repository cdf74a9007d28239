/*
 * Holds one row of an indent status register report. It has field groups for the current document,
 * a preceding and a pre-preceding document, an adjusting document and a second allocation
 * document, each with ids, numbers, dates and quantities. It also has item, SKU, party branch,
 * work centre, schedule, delivery, currency and pending-quantity columns. It derives from
 * ReportPaginationDTO, so members declared there are also available on each row. Every property is
 * a direct get/set over one private field. Nothing here derives pending, adjusted or total figures
 * from one another; each is stored as given.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Indent
{
    /// <summary>
    /// Fields here have no -1 sentinels. Numbers start at 0, strings at null and dates at
    /// DateTime.MinValue, so an unassigned date is indistinguishable from a row whose date really
    /// is DateTime.MinValue.
    /// </summary>
    public class IndentStatusRegisterReportDTO : ReportPaginationDTO
    {
        private string prepredocumentnumber;  
        private DateTime prepredocumentdate;
        private string  predocumentnumber;  
        private DateTime predocumentdate;
        /// <summary>
        /// Quantities, rate and value in this class are decimal, so base-10 fractions are stored
        /// exactly, unlike the double quantities in IndentResourceDTO.
        /// </summary>
        private decimal predocquantity;
        private int documentid;
        private string biztransactiontypename;
        private string biztransactiontypecode;
        private string documentnumber;
        private DateTime documentdate;
        private string itemtype;
        private int itemid;
        private string itemcode;
        private string itemname;
        private int skuid;
        private string skucode;
        private string skuname;
        /// <summary>
        /// Decimal and decimal name the same type, so these mixed spellings carry no difference in
        /// behaviour.
        /// </summary>
        private Decimal documentquantity;
        private int adjbiztransactiontypeid;
        private string adjbiztransactiontypename;
        private string adjbiztransactiontypecode;
        private DateTime adjdocumentdate;
        private string adjdocumentnumber;
        /// <summary>
        /// The adjustment quantity is independent of DocumentQuantity; no arithmetic links them
        /// here.
        /// </summary>
        private Decimal adjquantity;
        private int secondallocbiztransactiontypeid;
        private string secondallocbiztransactiontypename;
        private string secondallocbiztransactiontypecode;
        private DateTime secondallocdocumentdate;
        private string secondallocdocumentnumber;
        /// <summary>
        /// The second allocation group mirrors the adjustment group with its own id, code, name,
        /// date, number and quantity fields.
        /// </summary>
        private Decimal secondallocadjquantity;
        private string partybranchname;
        private string workcentername;
        private string uomcode;
        private int partybranchid;
        private int workcenterid;
        /// <summary>
        /// The field named type backs the Type property, which is distinct from the string
        /// ItemType.
        /// </summary>
        private int type;
        private decimal rate;
        /// <summary>
        /// The field basicvalue backs the property named Value, so the field and property names do
        /// not match.
        /// </summary>
        private decimal basicvalue;
        private int adjobjectheadertypeid;
        private int adjdocumentid;
        private int adjobjecttypeid;
        private int adjdocumentdetailid;
        private int allotmentlevel;
        /// <summary>
        /// Age, Age1 and Total are independent ints; none is calculated from the dates in this row.
        /// </summary>
        private int age;
        private int age1;
        private int total;
        /// <summary>
        /// The serial number is a string here, unlike the int serial numbers in IndentResourceDTO
        /// and IndentResourceReportDTO.
        /// </summary>
        private string slno;
        private string partyreferencenumber;
        private DateTime partyreferencedate;
        private DateTime scheduledate;
        private Decimal schedulequantity;
        private string status;
        private DateTime requireddeliverydate;
        private string modeofdelivery;
        private string currentstatus;
        private DateTime adjpartyreferencedate;
        /// <summary>
        /// The field ff backs the property FF and is stored as given.
        /// </summary>
        private string ff;
        /// <summary>
        /// docnumber is separate from documentnumber, so setting DocNumber leaves DocumentNumber
        /// unchanged, and the reverse is also true.
        /// </summary>
        private string docnumber;
        private int documentdetailid;
        private int secondallocdocumentid;
        private int predocumentid;
        private int prepredocumentid;
        private string currencycode;
        private Decimal adjpendingquantity;
        /// <summary>
        /// The field and property keep the spelling Secod, so any code that refers to them by name
        /// must use that spelling.
        /// </summary>
        private Decimal secodadjpendingquantity;
        private Decimal pendingquantity;

        /// <summary>
        /// Properties are listed in a different order from their fields; the order has no effect on
        /// behaviour.
        /// </summary>
        public string FF { get => ff; set => ff = value; }
        public DateTime AdjPartyReferenceDate { get => adjpartyreferencedate; set => adjpartyreferencedate = value; }
        public string CurrentStatus { get => currentstatus; set => currentstatus = value; }
        public string ModeOfDelivery { get => modeofdelivery; set => modeofdelivery = value; }
        public DateTime RequiredDeliveryDate { get => requireddeliverydate; set => requireddeliverydate = value; }
        public string Status { get => status; set => status = value; }
        public Decimal ScheduleQuantity { get => schedulequantity; set => schedulequantity = value; }
        public DateTime ScheduleDate { get => scheduledate; set => scheduledate = value; }
        public string PartyReferenceNumber { get => partyreferencenumber; set => partyreferencenumber = value; }
        public DateTime PartyReferenceDate { get => partyreferencedate; set => partyreferencedate = value; }
        public string SlNo { get => slno; set => slno = value; }
        public int Age { get => age; set => age = value; }
        public int Age1 { get => age1; set => age1 = value; }
        public int Total { get => total; set => total = value; }
        public string DocNumber { get => docnumber; set => docnumber = value; }
        public int AdjObjectHeaderTypeId { get => adjobjectheadertypeid; set => adjobjectheadertypeid = value; }
        public int AdjDocumentId { get => adjdocumentid; set => adjdocumentid = value; }
        public int AdjObjectTypeId { get => adjobjecttypeid; set => adjobjecttypeid = value; }
        public int AdjDocumentDetailId { get => adjdocumentdetailid; set => adjdocumentdetailid = value; }
        public int AllotmentLevel { get => allotmentlevel; set => allotmentlevel = value; }
        public int DocumentDetailId { get => documentdetailid; set => documentdetailid = value; }
        public decimal Rate { get => rate; set => rate = value; }
        /// <summary>
        /// Value reads and writes basicvalue.
        /// </summary>
        public decimal Value { get => basicvalue; set => basicvalue = value; }
        public string PrePreDocumentNumber { get => prepredocumentnumber; set => prepredocumentnumber = value; }
        public DateTime PrePreDocumentDate { get => prepredocumentdate; set => prepredocumentdate = value; }
        public string PreDocumentNumber { get => predocumentnumber; set => predocumentnumber = value; }
        public DateTime PreDocumentDate { get => predocumentdate; set => predocumentdate = value; }
        public int DocumentId { get => documentid; set => documentid = value; }
        public string BIZTransactionTypeName { get => biztransactiontypename; set => biztransactiontypename = value; }
        public string BIZTransactionTypeCode { get => biztransactiontypecode; set => biztransactiontypecode = value; }
        public string DocumentNumber { get => documentnumber; set => documentnumber = value; }
        public DateTime DocumentDate { get => documentdate; set => documentdate = value; }
        public string ItemType { get => itemtype; set => itemtype = value; }
        /// <summary>
        /// Type is an int, while ItemType is a string; setting one does not affect the other.
        /// </summary>
        public int Type { get => type; set => type = value; }
        public int ItemId { get => itemid; set => itemid = value; }
        public string ItemCode { get => itemcode; set => itemcode = value; }
        public string ItemName { get => itemname; set => itemname = value; }
        public int SKUId { get => skuid; set => skuid = value; }
        public string SKUCode { get => skucode; set => skucode = value; }
        public string SKUName { get => skuname; set => skuname = value; }
        public decimal DocumentQuantity { get => documentquantity; set => documentquantity = value; }
        public int AdjBIZTransactionTypeId { get => adjbiztransactiontypeid; set => adjbiztransactiontypeid = value; }
        public string AdjBIZTransactionTypeName { get => adjbiztransactiontypename; set => adjbiztransactiontypename = value; }
        public string AdjBIZTransactionTypeCode { get => adjbiztransactiontypecode; set => adjbiztransactiontypecode = value; }
        public DateTime AdjDocumentDate { get => adjdocumentdate; set => adjdocumentdate = value; }
        public string AdjDocumentNumber { get => adjdocumentnumber; set => adjdocumentnumber = value; }
        public decimal AdjQuantity { get => adjquantity; set => adjquantity = value; }
        public decimal PreDocQuantity { get => predocquantity; set => predocquantity = value; }
        public int SecondAllocBIZTransactionTypeId { get => secondallocbiztransactiontypeid; set => secondallocbiztransactiontypeid = value; }
        public string SecondAllocBIZTransactionTypeName { get => secondallocbiztransactiontypename; set => secondallocbiztransactiontypename = value; }
        public string SecondAllocBIZTransactionTypeCode { get => secondallocbiztransactiontypecode; set => secondallocbiztransactiontypecode = value; }
        public DateTime SecondAllocDocumentDate { get => secondallocdocumentdate; set => secondallocdocumentdate = value; }
        public string SecondAllocDocumentNumber { get => secondallocdocumentnumber; set => secondallocdocumentnumber = value; }
        public decimal SecondAllocAdjQuantity { get => secondallocadjquantity; set => secondallocadjquantity = value; }
        public string PartyBranchName { get => partybranchname; set => partybranchname = value; }
        public string WorkCenterName { get => workcentername; set => workcentername = value; }
        public string UOMCode { get => uomcode; set => uomcode = value; }
        public int PartyBranchId { get => partybranchid; set => partybranchid = value; }
        public int WorkCenterId { get => workcenterid; set => workcenterid = value; }
        public int SecondAllocDocumentId { get => secondallocdocumentid; set => secondallocdocumentid = value; }
        public int PreDocumentId { get => predocumentid; set => predocumentid = value; }
        public int PrePreDocumentId { get => prepredocumentid; set => prepredocumentid = value; }
        public string CurrencyCode { get => currencycode; set => currencycode = value; }
        public decimal AdjPendingQuantity { get => adjpendingquantity; set => adjpendingquantity = value; }
        /// <summary>
        /// SecodAdjPendingQuantity, AdjPendingQuantity and PendingQuantity are three independent
        /// decimals, and none is derived from another.
        /// </summary>
        public decimal SecodAdjPendingQuantity { get => secodadjpendingquantity; set => secodadjpendingquantity = value; }
        public decimal PendingQuantity { get => pendingquantity; set => pendingquantity = value; }
    }
}
