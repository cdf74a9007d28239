/*
 * Holds one row of a stock movement report that extends ReportPaginationDTO: item, SKU and store
 * identity, opening and closing stock, inward and outward movements split by source,
 * physical-count figures, volumes and report-wide totals. Every property reads and writes its own
 * private field with no computation, validation or link to any other property, so the closing,
 * difference and total figures hold only what the filling code assigns. Quantity and value fields
 * are decimal, so sums of them avoid binary rounding. Id starts at -1 rather than 0, and the
 * period dates and price are stored as text without parsing.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Evrenia.DevadminDAL.DTO.Base;


namespace TalraVia.DTO.Stock
{
    /// <summary>
    /// Because every figure is independent storage, the filling code decides which of the
    /// overlapping properties it uses, for example PurchaseReturn versus PurchaseReturnQty, or
    /// TransferOut versus BranchTransferOut and StockTransferOutQty; nothing here copies one into
    /// another.
    /// </summary>
    public class GodownStockReportDTO : ReportPaginationDTO
    {

        #region Variables

        /// <summary>
        /// Defaults to -1 instead of 0, so a row built with the empty constructor can be told apart
        /// from one given Id 0; checks for an unfilled row must compare against -1.
        /// </summary>
        private int id = -1;
        private string code;
        private string name;
        private int itemid;
        private string itemcode;
        private string itemname;
        private int skuid;
        private string skucode;
        private string skuname;
        private int storeid;
        private string storecode;
        private string storename;
        /// <summary>
        /// Opening, inward, outward and closing figures are separate fields: with OpeningStock 10,
        /// InwardQuantity 5 and OutwardQuantity 3 the object still reports ClosingStock 0 until a
        /// caller assigns 12 or any other value, because no balance is worked out here.
        /// </summary>
        private decimal openingstock;
        private decimal openingvalue;
        private decimal inwardquantity;
        private decimal inwardpostedvalue;
        private decimal outwardquantity;
        private decimal outwardpostedvalue;
        private decimal closingstock;
        private decimal closingvalue;
        /// <summary>
        /// The unit of measure is free text, and this class has no unit ID beside it.
        /// </summary>
        private string uom;
        private int type;
        /// <summary>
        /// A byte, so SKUApplicable holds any value from 0 to 255 rather than a true/false flag,
        /// and every value in that range is accepted.
        /// </summary>
        private byte skuapplicable;
        /// <summary>
        /// Price is a string, not a decimal, so it is neither parsed nor summed here and keeps
        /// whatever formatting the filling code gives it.
        /// </summary>
        private string price;
        /// <summary>
        /// Rows left unset all share SortOrder 0, so the order among them is left to whatever sort
        /// the caller applies.
        /// </summary>
        private int sortorder;
        private decimal salesreturn;
        private decimal purchasereturn;
        private decimal adjustmentplus;
        private decimal adjustmentminus;
        private decimal transferin;
        private decimal transferout;
        private decimal tripload;
        private decimal tripunload;
        private decimal arrival;
        private decimal sales;
        private decimal undelivered;
        /// <summary>
        /// CalculatedStock is stored, not computed; it is not derived from any of the movement
        /// fields.
        /// </summary>
        private decimal calculatedstock;
        private string itemdescription;
        private decimal production;
        private decimal workorderproduction;
        private decimal salesinvoice;
        private decimal adjustmentplusvalue;
        private decimal adjustmentminusvalue;
        private decimal prestockadj;
        private decimal prestockadjvalue;
        private decimal arrivalvalue;
        private decimal othersales;
        private decimal othersalesvalue;
        /// <summary>
        /// Cost is kept apart from every value field; no value property here multiplies a quantity
        /// by it.
        /// </summary>
        private decimal cost;
        /// <summary>
        /// Physical figures are stored apart from the book figures: with ClosingStock 12 and
        /// PhysicalQty 11, DifferenceQty stays 0 until the caller assigns a difference, since no
        /// subtraction happens in this class.
        /// </summary>
        private decimal physicaloutward;
        private decimal physicalinward;
        private decimal physicalstock;
        private decimal physicalqty;
        private decimal physicalvalue;
        private decimal differenceqty;
        private decimal differencevalue;
        /// <summary>
        /// Period bounds are strings, so nothing here checks that they hold dates or that the from
        /// value comes before the to value, and comparing them as strings orders them by
        /// characters, not by calendar.
        /// </summary>
        private string periodfromdate;
        private string periodtodate;
        private decimal issueqty;
        private decimal issuevalue;
        private decimal branchtransferin;
        private decimal branchtransferout;
        private decimal physicalclosing;
        /// <summary>
        /// Each field ending in gc is a separate decimal next to its counterpart without the
        /// suffix. Setting OpeningValue does not change OpeningValueGC, and the class keeps no
        /// ratio between them.
        /// </summary>
        private decimal openingvaluegc;
        private decimal salesdcqty;
        private decimal salesdcvalue;
        private decimal salesdcgcvalue;
        private decimal transferinvalue;
        private decimal transferinvaluegc;
        private decimal purchasereturnqty;
        private decimal purchasereturnvalue;
        private decimal purchasereturnvaluegc;
        private decimal minqty;
        private decimal minvalue;
        private decimal minvaluegc;
        private decimal stocktransferoutqty;
        private decimal stocktransferoutvalue;
        private decimal stocktransferoutvaluegc;
        private decimal closingvaluegc;
        private decimal outwardconsumptionquantity;
        private decimal outwardconsumptionpostedvalue;
        private decimal rejectionqty;
        private decimal rejectionvalue;
        private decimal salesinvoicevalue;
        private decimal productionvalue;
        private decimal salesreturnvalue;
        /// <summary>
        /// Volume fields are a third measure alongside quantities and values, and each is set
        /// independently of the matching quantity.
        /// </summary>
        private decimal openingvolume;
        private decimal productionvolume;
        private decimal stockinwards;
        private decimal salesreturnvolume;
        private decimal salesvolume;
        private decimal stockoutwards;
        private decimal rejectionvolume;
        private decimal closingvolume;
        private decimal workorderproductionvalue;
        /// <summary>
        /// These totals are per-row fields like the rest, so each row can carry report-wide totals,
        /// and nothing sums ClosingValue or the adjustment and physical values across rows into
        /// them.
        /// </summary>
        private decimal totalclosingvalue;
        private decimal totaladjustmentplusvalue;
        private decimal totaladjustmentminusvalue;
        private decimal totalphysicalvalue;
        private decimal debitnoteqty;
        private decimal debitnotevalue;

        /// <summary>
        /// BranchTransferIn and BranchTransferOut are distinct from TransferIn and TransferOut; a
        /// figure written to one pair does not appear in the other.
        /// </summary>
        public decimal BranchTransferIn
        {
            get { return branchtransferin; }
            set { branchtransferin = value; }
        }

        public decimal BranchTransferOut
        {
            get { return branchtransferout; }
            set { branchtransferout = value; }
        }

        /// <summary>
        /// Stored and returned exactly as given, null included.
        /// </summary>
        public string PeriodFromDate
        {
            get { return this.periodfromdate; }
            set { this.periodfromdate = value; }
        }

        public string PeriodToDate
        {
            get { return this.periodtodate; }
            set { this.periodtodate = value; }
        }

        /// <summary>
        /// Not computed from PhysicalQty and ClosingStock; it holds only what is assigned.
        /// </summary>
        public decimal DifferenceQty
        {
            get { return this.differenceqty; }
            set { this.differenceqty = value; }
        }

        public decimal DifferenceValue
        {
            get { return this.differencevalue; }
            set { this.differencevalue = value; }
        }

        public decimal PhysicalQty
        {
            get { return physicalqty; }
            set { physicalqty = value; }
        }

        public decimal PhysicalValue
        {
            get { return physicalvalue; }
            set { physicalvalue = value; }
        }

        public decimal Cost
        {
            get { return this.cost; }
            set { this.cost = value; }
        }

        public decimal ArrivalValue
        {
            get { return this.arrivalvalue; }
            set { this.arrivalvalue = value; }
        }

        public decimal OtherSales
        {
            get { return this.othersales; }
            set { this.othersales = value; }
        }

        public decimal OtherSalesValue
        {
            get { return this.othersalesvalue; }
            set { this.othersalesvalue = value; }
        }

        public decimal PreStockAdj
        {
            get { return this.prestockadj; }
            set { this.prestockadj = value; }
        }

        public decimal PreStockAdjValue
        {
            get { return this.prestockadjvalue; }
            set { this.prestockadjvalue = value; }
        }

        public decimal UnDelivered
        {
            get { return this.undelivered; }
            set { this.undelivered = value; }
        }

        public decimal CalculatedStock
        {
            get { return this.calculatedstock; }
            set { this.calculatedstock = value; }
        }

        /// <summary>
        /// Returns null on a new instance, since the field has no initializer.
        /// </summary>
        public string Price
        {
            get { return this.price; }
            set { this.price = value; }
        }

        public int SortOrder
        {
            get { return this.sortorder; }
            set { this.sortorder = value; }
        }

        /// <summary>
        /// Reads -1 until set, because of the field initializer.
        /// </summary>
        public int Id
        {
            get { return this.id; }
            set { this.id = value; }
        }

        public string Code
        {
            get { return this.code; }
            set { this.code = value; }
        }

        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }
        public int ItemId
        {
            get { return this.itemid; }
            set { this.itemid = value; }
        }

        public string ItemCode
        {
            get { return this.itemcode; }
            set { this.itemcode = value; }
        }

        public string ItemName
        {
            get { return this.itemname; }
            set { this.itemname = value; }
        }
        /// <summary>
        /// Spelled SKUId here but SkuId on ConsumptionDetailDTO, so code matching properties by
        /// exact, case-sensitive name treats them as different members.
        /// </summary>
        public int SKUId
        {
            get { return this.skuid; }
            set { this.skuid = value; }
        }
        public string SKUCode
        {
            get { return this.skucode; }
            set { this.skucode = value; }
        }

        public string SKUName
        {
            get { return this.skuname; }
            set { this.skuname = value; }
        }

        public int StoreId
        {
            get { return this.storeid; }
            set { this.storeid = value; }
        }

        public string StoreCode
        {
            get { return this.storecode; }
            set { this.storecode = value; }
        }

        public string StoreName
        {
            get { return this.storename; }
            set { this.storename = value; }
        }

        /// <summary>
        /// OpeningStock, OpeningValue, OpeningValueGC and OpeningVolume are four independent fields
        /// for the opening position.
        /// </summary>
        public decimal OpeningStock
        {
            get { return this.openingstock; }
            set { this.openingstock = value; }
        }

        public decimal OpeningValue
        {
            get { return this.openingvalue; }
            set { this.openingvalue = value; }
        }

        public decimal InwardQuantity
        {
            get { return this.inwardquantity; }
            set { this.inwardquantity = value; }
        }

        public decimal InwardPostedValue
        {
            get { return this.inwardpostedvalue; }
            set { this.inwardpostedvalue = value; }
        }

        public decimal OutwardQuantity
        {
            get { return this.outwardquantity; }
            set { this.outwardquantity = value; }
        }

        public decimal OutwardPostedValue
        {
            get { return this.outwardpostedvalue; }
            set { this.outwardpostedvalue = value; }
        }

        /// <summary>
        /// ClosingStock is plain storage; the opening and movement fields are never combined into
        /// it here.
        /// </summary>
        public decimal ClosingStock
        {
            get { return this.closingstock; }
            set { this.closingstock = value; }
        }

        public decimal ClosingValue
        {
            get { return this.closingvalue; }
            set { this.closingvalue = value; }
        }

        public string UOM
        {
            get { return this.uom; }
            set { this.uom = value; }
        }

        public int Type
        {
            get { return this.type; }
            set { this.type = value; }
        }

        /// <summary>
        /// No check is made beyond the byte type itself, so assigning 2 stores 2.
        /// </summary>
        public byte SKUApplicable
        {
            get { return this.skuapplicable; }
            set { this.skuapplicable = value; }
        }

        /// <summary>
        /// SalesReturn and SalesReturnValue, like the other quantity and value pairs, are set
        /// separately; the value is not worked out from the quantity and Cost.
        /// </summary>
        public decimal SalesReturn
        {
            get { return this.salesreturn; }
            set { this.salesreturn = value; }
        }

        /// <summary>
        /// PurchaseReturn and PurchaseReturnQty are two separate decimal properties; either or both
        /// may be filled, and they are not kept equal.
        /// </summary>
        public decimal PurchaseReturn
        {
            get { return this.purchasereturn; }
            set { this.purchasereturn = value; }
        }


        public decimal AdjustmentPlus
        {
            get { return this.adjustmentplus; }
            set { this.adjustmentplus = value; }
        }

        public decimal AdjustmentMinus
        {
            get { return this.adjustmentminus; }
            set { this.adjustmentminus = value; }
        }

        public decimal TransferIn
        {
            get { return this.transferin; }
            set { this.transferin = value; }
        }

        public decimal TransferOut
        {
            get { return this.transferout; }
            set { this.transferout = value; }
        }

        /// <summary>
        /// TripLoad and TripUnLoad are independent; neither is netted against the other.
        /// </summary>
        public decimal TripLoad
        {
            get { return this.tripload; }
            set { this.tripload = value; }
        }

        public decimal TripUnLoad
        {
            get { return this.tripunload; }
            set { this.tripunload = value; }
        }

        public decimal Arrival
        {
            get { return this.arrival; }
            set { this.arrival = value; }
        }

        /// <summary>
        /// Sales, SalesInvoice, SalesDCQty and SalesVolume are separate fields, so any total of
        /// sales depends on which of them the filling code used.
        /// </summary>
        public decimal Sales
        {
            get { return this.sales; }
            set { this.sales = value; }
        }

        public string ItemDescription
        {
            get { return this.itemdescription; }
            set { this.itemdescription = value; }
        }

        public decimal Production
        {
            get { return this.production; }
            set { this.production = value; }
        }

        public decimal WorkOrderProduction
        {
            get { return this.workorderproduction; }
            set { this.workorderproduction = value; }
        }

        public decimal SalesInvoice
        {
            get { return this.salesinvoice; }
            set { this.salesinvoice = value; }
        }

        public decimal AdjustmentPlusValue
        {
            get { return this.adjustmentplusvalue; }
            set { this.adjustmentplusvalue = value; }
        }

        public decimal AdjustmentMinusValue
        {
            get { return this.adjustmentminusvalue; }
            set { this.adjustmentminusvalue = value; }
        }

        public decimal PhysicalStock
        {
            get { return this.physicalstock; }
            set { this.physicalstock = value; }
        }

        public decimal PhysicalInward
        {
            get { return this.physicalinward; }
            set { this.physicalinward = value; }
        }

        public decimal PhysicalOutward
        {
            get { return this.physicaloutward; }
            set { this.physicaloutward = value; }
        }

        public decimal PhysicalClosing
        {
            get { return this.physicalclosing; }
            set { this.physicalclosing = value; }
        }


        public decimal OpeningValueGC
        {
            get { return this.openingvaluegc; }
            set { this.openingvaluegc = value; }
        }

        public decimal SalesDCQty
        {
            get { return this.salesdcqty; }
            set { this.salesdcqty = value; }
        }

        public decimal SalesDCValue
        {
            get { return this.salesdcvalue; }
            set { this.salesdcvalue = value; }
        }

        public decimal SalesDCGCValue
        {
            get { return this.salesdcgcvalue; }
            set { this.salesdcgcvalue = value; }
        }

        public decimal TransferInValue
        {
            get { return this.transferinvalue; }
            set { this.transferinvalue = value; }
        }

        public decimal TransferInValueGC
        {
            get { return this.transferinvaluegc; }
            set { this.transferinvaluegc = value; }
        }

        public decimal PurchaseReturnQty
        {
            get { return this.purchasereturnqty; }
            set { this.purchasereturnqty = value; }
        }

        public decimal PurchaseReturnValue
        {
            get { return this.purchasereturnvalue; }
            set { this.purchasereturnvalue = value; }
        }

        public decimal PurchaseReturnValueGC
        {
            get { return this.purchasereturnvaluegc; }
            set { this.purchasereturnvaluegc = value; }
        }

        /// <summary>
        /// MINQty, MINValue and MINValueGC follow the same quantity, value and GC-value pattern as
        /// the purchase-return and transfer-out groups, with each field stored on its own.
        /// </summary>
        public decimal MINQty
        {
            get { return this.minqty; }
            set { this.minqty = value; }
        }

        public decimal MINValue
        {
            get { return this.minvalue; }
            set { this.minvalue = value; }
        }

        public decimal MINValueGC
        {
            get { return this.minvaluegc; }
            set { this.minvaluegc = value; }
        }

        public decimal StockTransferOutQty
        {
            get { return this.stocktransferoutqty; }
            set { this.stocktransferoutqty = value; }
        }

        public decimal StockTransferOutValue
        {
            get { return this.stocktransferoutvalue; }
            set { this.stocktransferoutvalue = value; }
        }

        public decimal StockTransferOutValueGC
        {
            get { return this.stocktransferoutvaluegc; }
            set { this.stocktransferoutvaluegc = value; }
        }
        public decimal ClosingValueGC
        {
            get { return this.closingvaluegc; }
            set { this.closingvaluegc = value; }
        }

        public decimal OutwardConsumptionQuantity
        {
            get { return this.outwardconsumptionquantity; }
            set { this.outwardconsumptionquantity = value; }
        }

        public decimal OutwardConsumptionPostedValue
        {
            get { return this.outwardconsumptionpostedvalue; }
            set { this.outwardconsumptionpostedvalue = value; }
        }

        public decimal RejectionQty
        {
            get { return this.rejectionqty; }
            set { this.rejectionqty = value; }
        }

        public decimal RejectionValue
        {
            get { return this.rejectionvalue; }
            set { this.rejectionvalue = value; }
        }

        public decimal SalesInvoiceValue
        {
            get { return this.salesinvoicevalue; }
            set { this.salesinvoicevalue = value; }
        }

        public decimal ProductionValue
        {
            get { return this.productionvalue; }
            set { this.productionvalue = value; }
        }

        public decimal SalesReturnValue
        {
            get { return this.salesreturnvalue; }
            set { this.salesreturnvalue = value; }
        }

        public decimal OpeningVolume
        {
            get { return this.openingvolume; }
            set { this.openingvolume = value; }
        }

        public decimal ProductionVolume
        {
            get { return this.productionvolume; }
            set { this.productionvolume = value; }
        }

        public decimal StockInwards
        {
            get { return this.stockinwards; }
            set { this.stockinwards = value; }
        }

        public decimal SalesReturnVolume
        {
            get { return this.salesreturnvolume; }
            set { this.salesreturnvolume = value; }
        }

        public decimal SalesVolume
        {
            get { return this.salesvolume; }
            set { this.salesvolume = value; }
        }

        /// <summary>
        /// Spelled Stockoutwards while its inward counterpart is StockInwards, so code matching by
        /// case-sensitive name must use this exact casing.
        /// </summary>
        public decimal Stockoutwards
        {
            get { return this.stockoutwards; }
            set { this.stockoutwards = value; }
        }

        public decimal RejectionVolume
        {
            get { return this.rejectionvolume; }
            set { this.rejectionvolume = value; }
        }

        public decimal ClosingVolume
        {
            get { return this.closingvolume; }
            set { this.closingvolume = value; }
        }

        public decimal WorkOrderProductionValue
        {
            get { return this.workorderproductionvalue; }
            set { this.workorderproductionvalue = value; }
        }

        /// <summary>
        /// Defaults to 0 like the other totals, so a row not given totals reports zeros rather than
        /// missing values.
        /// </summary>
        public decimal TotalClosingValue
        {
            get { return this.totalclosingvalue; }
            set { this.totalclosingvalue = value; }
        }

        public decimal TotalAdjustmentPlusValue
        {
            get { return this.totaladjustmentplusvalue; }
            set { this.totaladjustmentplusvalue = value; }
        }

        public decimal TotalAdjustmentMinusValue
        {
            get { return this.totaladjustmentminusvalue; }
            set { this.totaladjustmentminusvalue = value; }
        }

        public decimal TotalPhysicalValue
        {
            get { return this.totalphysicalvalue; }
            set { this.totalphysicalvalue = value; }
        }
        /// <summary>
        /// IssueQty and IssueValue are decimal here, while ConsumptionDetailDTO keeps IssueQuantity
        /// and IssueValue as double, so copying between them needs an explicit conversion.
        /// </summary>
        public decimal IssueQty
        {
            get { return issueqty; }
            set { issueqty = value; }
        }

        public decimal IssueValue
        {
            get { return issuevalue; }
            set { issuevalue = value; }
        }

        /// <summary>
        /// Debit-note figures follow the same quantity and value pairing as the other movements,
        /// each set on its own.
        /// </summary>
        public decimal DebitNoteQty
        {
            get { return this.debitnoteqty; }
            set { this.debitnoteqty = value; }
        }

        public decimal DebitNoteValue
        {
            get { return this.debitnotevalue; }
            set { this.debitnotevalue = value; }
        }
        #endregion Variables

        #region Constructor
        /// <summary>
        /// Does nothing, so after construction the only non-default state is Id at -1 from its
        /// initializer; every other number is 0 and every string null.
        /// </summary>
        public GodownStockReportDTO()
        {

        }
        #endregion Constructor
    }
}
