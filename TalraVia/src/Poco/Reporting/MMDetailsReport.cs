using System.Collections.Generic;
using System;
using Evrenia.FrameworkDAL.Poco.Reporting;
using Evrenia.AdminDAL.Poco.Reporting;
using Evrenia.LogisticsDAL.Poco.Reporting;
using TalraVia.Poco.Reporting;

namespace TalraVia.Poco.Reporting
{
    /// <summary>
    /// This class stores the the detail level data for duty taxs that were not prepended.
    /// </summary>
    public class MMDetailItemLevelDutyTaxReport
    {
        private int id; private MMHeadItemLevelDutyTaxReport headdocument; private short slno; private string productdescription; private double transactionquantity; private Evrenia.FrameworkDAL.Poco.Reporting.UOMReport transactionuom; private byte itemexcesstype; private double itemexcesspercentage; private double transactionactualquantity; private byte quantityconversiontype; private double quantityconversion; private double actualquantity; private byte stockposttype; private double itempostedquantity; private double packquantity; private PackReport pack; private double transactionrate; private Evrenia.FrameworkDAL.Poco.Reporting.UOMReport transactionrateuom; private byte rateconversiontype; private double rateconversion; private double ratefc; private ItemReport item; private SKUReport sku; private Evrenia.AdminDAL.Poco.Reporting.CurrencyReport transactioncurrency; private double transactioncurrencyconversion; private double rate; private double discountpercentage; private double discountamount; private double itembasiccost; private double itemminus; private double itemplus; private double itemmotherminus; private double itemmotherplus; private double itemnetvalue; private double itemrealisationvalue; private double itemnetcost; private double itempostedcost; private string remarks; private byte kittype; private int kitid; private byte isgeneratedline; private double itemgrossweight; private double itembasicvalue; private int loadingslipid; private short gracedays; private DateTime requireddeliverydate; private DateTime plandeliverydate; private RoutingReport routing; private ChargeReport detailcharges; private double goodquantity; private double rejectedquantity; private double reworkquantity; private double otherquantity; private double stockonhand; private string binnumber; private int predocumentid; private string predocumentnumber; private DateTime predocumentdate; private int prepredocumentid; private string prepredocumentnumber; private DateTime prepredocumentdate; private IList<MMChargesReport> mmchargesdetails;private IList<MMScheduleReport> mmschedule;private IList<CostCenterAllocationReport> mmcostcenterallocation;private IList<MMDetailProcessReport> mmdetailprocess;private IList<DutyTaxView> dutytaxviewdetail;

        /// <summary>
        /// Id
        /// </summary>
        public virtual int Id { get { return id; } set { id = value; } }
        /// <summary>
        /// Document Id
        /// </summary>
        public virtual MMHeadItemLevelDutyTaxReport HeadDocument { get { return headdocument; } set { headdocument = value; } }
        /// <summary>
        /// Sl No
        /// </summary>
        public virtual short SlNo { get { return slno; } set { slno = value; } }
        /// <summary>
        /// Product Description
        /// </summary>
        public virtual string ProductDescription { get { return productdescription; } set { productdescription = value; } }
        /// <summary>
        /// Transaction Quantity
        /// </summary>
        public virtual double TransactionQuantity { get { return transactionquantity; } set { transactionquantity = value; } }
        /// <summary>
        /// Transaction UOM
        /// </summary>
        public virtual Evrenia.FrameworkDAL.Poco.Reporting.UOMReport TransactionUOM { get { return transactionuom; } set { transactionuom = value; } }
        /// <summary>
        /// Item Excess Type
        /// </summary>
        public virtual byte ItemExcessType { get { return itemexcesstype; } set { itemexcesstype = value; } }
        /// <summary>
        /// Item Excess Percentage
        /// </summary>
        public virtual double ItemExcessPercentage { get { return itemexcesspercentage; } set { itemexcesspercentage = value; } }
        /// <summary>
        /// Transaction Actual Quantity
        /// </summary>
        public virtual double TransactionActualQuantity { get { return transactionactualquantity; } set { transactionactualquantity = value; } }
        /// <summary>
        /// Quantity Conversion Type
        /// </summary>
        public virtual byte QuantityConversionType { get { return quantityconversiontype; } set { quantityconversiontype = value; } }
        /// <summary>
        /// Quantity Conversion
        /// </summary>
        public virtual double QuantityConversion { get { return quantityconversion; } set { quantityconversion = value; } }
        /// <summary>
        /// Actual Quantity
        /// </summary>
        public virtual double ActualQuantity { get { return actualquantity; } set { actualquantity = value; } }
        /// <summary>
        /// Stock Post Type
        /// </summary>
        public virtual byte StockPostType { get { return stockposttype; } set { stockposttype = value; } }
        /// <summary>
        /// Item Posted Quantity
        /// </summary>
        public virtual double ItemPostedQuantity { get { return itempostedquantity; } set { itempostedquantity = value; } }
        /// <summary>
        /// Pack Quantity
        /// </summary>
        public virtual double PackQuantity { get { return packquantity; } set { packquantity = value; } }
        /// <summary>
        /// Pack
        /// </summary>
        public virtual PackReport Pack { get { return pack; } set { pack = value; } }
        /// <summary>
        /// Transaction Rate
        /// </summary>
        public virtual double TransactionRate { get { return transactionrate; } set { transactionrate = value; } }
        /// <summary>
        /// Transaction Rate UOM
        /// </summary>
        public virtual Evrenia.FrameworkDAL.Poco.Reporting.UOMReport TransactionRateUOM { get { return transactionrateuom; } set { transactionrateuom = value; } }
        /// <summary>
        /// Rate Conversion Type
        /// </summary>
        public virtual byte RateConversionType { get { return rateconversiontype; } set { rateconversiontype = value; } }
        /// <summary>
        /// Rate Conversion
        /// </summary>
        public virtual double RateConversion { get { return rateconversion; } set { rateconversion = value; } }
        /// <summary>
        /// Rate F C
        /// </summary>
        public virtual double RateFC { get { return ratefc; } set { ratefc = value; } }
        /// <summary>
        /// Item
        /// </summary>
        public virtual ItemReport Item { get { return item; } set { item = value; } }
        /// <summary>
        /// S K U
        /// </summary>
        public virtual SKUReport SKU { get { return sku; } set { sku = value; } }
        /// <summary>
        /// Transaction Currency
        /// </summary>
        public virtual Evrenia.AdminDAL.Poco.Reporting.CurrencyReport TransactionCurrency { get { return transactioncurrency; } set { transactioncurrency = value; } }
        /// <summary>
        /// Transaction Currency Conversion
        /// </summary>
        public virtual double TransactionCurrencyConversion { get { return transactioncurrencyconversion; } set { transactioncurrencyconversion = value; } }
        /// <summary>
        /// Rate
        /// </summary>
        public virtual double Rate { get { return rate; } set { rate = value; } }
        /// <summary>
        /// Discount Percentage
        /// </summary>
        public virtual double DiscountPercentage { get { return discountpercentage; } set { discountpercentage = value; } }
        /// <summary>
        /// Discount Amount
        /// </summary>
        public virtual double DiscountAmount { get { return discountamount; } set { discountamount = value; } }
        /// <summary>
        /// Item Basic Cost
        /// </summary>
        public virtual double ItemBasicCost { get { return itembasiccost; } set { itembasiccost = value; } }
        /// <summary>
        /// Item Minus
        /// </summary>
        public virtual double ItemMinus { get { return itemminus; } set { itemminus = value; } }
        /// <summary>
        /// Item Plus
        /// </summary>
        public virtual double ItemPlus { get { return itemplus; } set { itemplus = value; } }
        /// <summary>
        /// Item Mother Minus
        /// </summary>
        public virtual double ItemMotherMinus { get { return itemmotherminus; } set { itemmotherminus = value; } }
        /// <summary>
        /// Item Mother Plus
        /// </summary>
        public virtual double ItemMotherPlus { get { return itemmotherplus; } set { itemmotherplus = value; } }
        /// <summary>
        /// Item Net Value
        /// </summary>
        public virtual double ItemNetValue { get { return itemnetvalue; } set { itemnetvalue = value; } }
        /// <summary>
        /// Item Realisation Value
        /// </summary>
        public virtual double ItemRealisationValue { get { return itemrealisationvalue; } set { itemrealisationvalue = value; } }
        /// <summary>
        /// Item Net Cost
        /// </summary>
        public virtual double ItemNetCost { get { return itemnetcost; } set { itemnetcost = value; } }
        /// <summary>
        /// Item Posted Cost
        /// </summary>
        public virtual double ItemPostedCost { get { return itempostedcost; } set { itempostedcost = value; } }
        /// <summary>
        /// Remarks
        /// </summary>
        public virtual string Remarks { get { return remarks; } set { remarks = value; } }
        /// <summary>
        /// Kit Type
        /// </summary>
        public virtual byte KitType { get { return kittype; } set { kittype = value; } }
        /// <summary>
        /// Kit Id
        /// </summary>
        public virtual int KitId { get { return kitid; } set { kitid = value; } }
        /// <summary>
        /// Is Generated Line
        /// </summary>
        public virtual byte IsGeneratedLine { get { return isgeneratedline; } set { isgeneratedline = value; } }
        /// <summary>
        /// Item Gross Weight
        /// </summary>
        public virtual double ItemGrossWeight { get { return itemgrossweight; } set { itemgrossweight = value; } }
        /// <summary>
        /// Item Basic Value
        /// </summary>
        public virtual double ItemBasicValue { get { return itembasicvalue; } set { itembasicvalue = value; } }
        /// <summary>
        /// Loading Slip Id
        /// </summary>
        public virtual int LoadingSlipId { get { return loadingslipid; } set { loadingslipid = value; } }
        /// <summary>
        /// Grace Days
        /// </summary>
        public virtual short GraceDays { get { return gracedays; } set { gracedays = value; } }
        /// <summary>
        /// Required Delivery Date
        /// </summary>
        public virtual DateTime RequiredDeliveryDate { get { return requireddeliverydate; } set { requireddeliverydate = value; } }
        /// <summary>
        /// Plan Delivery Date
        /// </summary>
        public virtual DateTime PlanDeliveryDate { get { return plandeliverydate; } set { plandeliverydate = value; } }
        /// <summary>
        /// Routing
        /// </summary>
        public virtual RoutingReport Routing { get { return routing; } set { routing = value; } }
        /// <summary>
        /// Detail Charges
        /// </summary>
        public virtual ChargeReport DetailCharges { get { return detailcharges; } set { detailcharges = value; } }
        /// <summary>
        /// Good Quantity
        /// </summary>
        public virtual double GoodQuantity { get { return goodquantity; } set { goodquantity = value; } }
        /// <summary>
        /// Rejected Quantity
        /// </summary>
        public virtual double RejectedQuantity { get { return rejectedquantity; } set { rejectedquantity = value; } }
        /// <summary>
        /// Rework Quantity
        /// </summary>
        public virtual double ReworkQuantity { get { return reworkquantity; } set { reworkquantity = value; } }
        /// <summary>
        /// Other Quantity
        /// </summary>
        public virtual double OtherQuantity { get { return otherquantity; } set { otherquantity = value; } }
        /// <summary>
        /// Stock On Hand
        /// </summary>
        public virtual double StockOnHand { get { return stockonhand; } set { stockonhand = value; } }
        /// <summary>
        /// Bin Number
        /// </summary>
        public virtual string BinNumber { get { return binnumber; } set { binnumber = value; } }
        /// <summary>
        /// Pre Document Id
        /// </summary>
        public virtual int PreDocumentId { get { return predocumentid; } set { predocumentid = value; } }
        /// <summary>
        /// Pre Document Number
        /// </summary>
        public virtual string PreDocumentNumber { get { return predocumentnumber; } set { predocumentnumber = value; } }
        /// <summary>
        /// Pre Document Date
        /// </summary>
        public virtual DateTime PreDocumentDate { get { return predocumentdate; } set { predocumentdate = value; } }
        /// <summary>
        /// Pre Pre Document Id
        /// </summary>
        public virtual int PrePreDocumentId { get { return prepredocumentid; } set { prepredocumentid = value; } }
        /// <summary>
        /// Pre Pre Document Number
        /// </summary>
        public virtual string PrePreDocumentNumber { get { return prepredocumentnumber; } set { prepredocumentnumber = value; } }
        /// <summary>
        /// Pre Pre Document Date
        /// </summary>
        public virtual DateTime PrePreDocumentDate { get { return prepredocumentdate; } set { prepredocumentdate = value; } }
        /// <summary>
        /// M M Charges Detail
        /// </summary>
        public virtual IList<MMChargesReport> MMChargesDetailArray { get { return mmchargesdetails; } set { mmchargesdetails = value; } }
        /// <summary>
        /// M M Schedule Array
        /// </summary>
        public virtual IList<MMScheduleReport> MMScheduleArray { get { return mmschedule; } set { mmschedule = value; } }
        /// <summary>
        /// M M Cost Center Allocation Array
        /// </summary>
        public virtual IList<CostCenterAllocationReport> MMCostCenterAllocationArray { get { return mmcostcenterallocation; } set { mmcostcenterallocation = value; } }
        /// <summary>
        /// M M Detail Process Array
        /// </summary>
        public virtual IList<MMDetailProcessReport> MMDetailProcessArray { get { return mmdetailprocess; } set { mmdetailprocess = value; } }
        /// <summary>
        /// Duty Tax View Detail
        /// </summary>
        public virtual IList<DutyTaxView> DutyTaxViewDetailArray { get { return dutytaxviewdetail; } set { dutytaxviewdetail = value; } }}

    /// <summary>
    /// This class stores the the document details associated with linking and unlinking documents.
    /// </summary>
    public class MMDetailPendingReport
    {
        /// <summary>
        /// This class repeats most of the detail line's fields, but it refers to its document only
        /// by the integer DocumentId, with no head object. It carries only the schedule list.
        /// Charges, cost centre allocation, process and duty/tax lists are not present, and neither
        /// are rejected, rework or other quantities, stock on hand, bin number or the
        /// earlier-document references. In their place it adds gross value, cost value, net and
        /// tare weight, and the FC amounts next to the base ones. Nothing here keeps a base amount
        /// and its FC counterpart in step, so each must be set on its own. For example, setting
        /// ItemNetValue leaves ItemNetValueFC at whatever it held before, which is zero on a new
        /// object. The defaults are the same as for the detail line: zero for numbers,
        /// DateTime.MinValue for dates, and null for strings, report objects and MMScheduleArray. A
        /// DocumentId of zero therefore cannot be told apart from one that was never set.
        /// </summary>
        private int id; private int documentid; private short slno; private string productdescription; private double transactionquantity; private Evrenia.FrameworkDAL.Poco.Reporting.UOMReport transactionuom; private byte itemexcesstype; private double itemexcesspercentage; private double transactionactualquantity; private byte quantityconversiontype; private double quantityconversion; private double actualquantity; private byte stockposttype; private double itempostedquantity; private double packquantity; private PackReport pack; private double transactionrate; private Evrenia.FrameworkDAL.Poco.Reporting.UOMReport transactionrateuom; private byte rateconversiontype; private double rateconversion; private double ratefc; private ItemReport item; private SKUReport sku; private Evrenia.AdminDAL.Poco.Reporting.CurrencyReport transactioncurrency; private double transactioncurrencyconversion; private double rate; private double discountpercentage; private double discountamount; private double itembasiccost; private double itemminus; private double itemplus; private double itemmotherminus; private double itemmotherplus; private double itemnetvalue; private double itemrealisationvalue; private double itemnetcost; private double itempostedcost; private string remarks; private byte kittype; private int kitid; private byte isgeneratedline; private double itemgrossweight; private double itembasicvalue; private int loadingslipid; private short gracedays; private DateTime requireddeliverydate; private DateTime plandeliverydate; private RoutingReport routing; private double itemgrossvalue; private double itemgrossvaluefc; private double itembasicvaluefc; private double itemamountplusfc; private double itemamountminusfc; private double itemotheramountplusfc; private double itemotheramountminusfc; private double itemcostvalue; private double itemnetweight; private double itemtareweight; private double itemcostvaluefc; private double itemrealisationvaluefc; private double itemnetvaluefc; private double goodquantity; private IList<MMScheduleReport> mmschedule;

        /// <summary>
        /// Id
        /// </summary>
        public virtual int Id { get { return id; } set { id = value; } }
        /// <summary>
        /// Document Id
        /// </summary>
        public virtual int DocumentId { get { return documentid; } set { documentid = value; } }
        /// <summary>
        /// Sl No
        /// </summary>
        public virtual short SlNo { get { return slno; } set { slno = value; } }
        /// <summary>
        /// Product Description
        /// </summary>
        public virtual string ProductDescription { get { return productdescription; } set { productdescription = value; } }
        /// <summary>
        /// Transaction Quantity
        /// </summary>
        public virtual double TransactionQuantity { get { return transactionquantity; } set { transactionquantity = value; } }
        /// <summary>
        /// Transaction U O M
        /// </summary>
        public virtual Evrenia.FrameworkDAL.Poco.Reporting.UOMReport TransactionUOM { get { return transactionuom; } set { transactionuom = value; } }
        /// <summary>
        /// Item Excess Type
        /// </summary>
        public virtual byte ItemExcessType { get { return itemexcesstype; } set { itemexcesstype = value; } }
        /// <summary>
        /// Item Excess Percentage
        /// </summary>
        public virtual double ItemExcessPercentage { get { return itemexcesspercentage; } set { itemexcesspercentage = value; } }
        /// <summary>
        /// Transaction Actual Quantity
        /// </summary>
        public virtual double TransactionActualQuantity { get { return transactionactualquantity; } set { transactionactualquantity = value; } }
        /// <summary>
        /// Quantity Conversion Type
        /// </summary>
        public virtual byte QuantityConversionType { get { return quantityconversiontype; } set { quantityconversiontype = value; } }
        /// <summary>
        /// Quantity Conversion
        /// </summary>
        public virtual double QuantityConversion { get { return quantityconversion; } set { quantityconversion = value; } }
        /// <summary>
        /// Actual Quantity
        /// </summary>
        public virtual double ActualQuantity { get { return actualquantity; } set { actualquantity = value; } }
        /// <summary>
        /// Stock Post Type
        /// </summary>
        public virtual byte StockPostType { get { return stockposttype; } set { stockposttype = value; } }
        /// <summary>
        /// Item Posted Quantity
        /// </summary>
        public virtual double ItemPostedQuantity { get { return itempostedquantity; } set { itempostedquantity = value; } }
        /// <summary>
        /// Pack Quantity
        /// </summary>
        public virtual double PackQuantity { get { return packquantity; } set { packquantity = value; } }
        /// <summary>
        /// Pack
        /// </summary>
        public virtual PackReport Pack { get { return pack; } set { pack = value; } }
        /// <summary>
        /// Transaction Rate
        /// </summary>
        public virtual double TransactionRate { get { return transactionrate; } set { transactionrate = value; } }
        /// <summary>
        /// Transaction Rate U O M
        /// </summary>
        public virtual Evrenia.FrameworkDAL.Poco.Reporting.UOMReport TransactionRateUOM { get { return transactionrateuom; } set { transactionrateuom = value; } }
        /// <summary>
        /// Rate Conversion Type
        /// </summary>
        public virtual byte RateConversionType { get { return rateconversiontype; } set { rateconversiontype = value; } }
        /// <summary>
        /// Rate Conversion
        /// </summary>
        public virtual double RateConversion { get { return rateconversion; } set { rateconversion = value; } }
        /// <summary>
        /// Rate F C
        /// </summary>
        public virtual double RateFC { get { return ratefc; } set { ratefc = value; } }
        /// <summary>
        /// Item
        /// </summary>
        public virtual ItemReport Item { get { return item; } set { item = value; } }
        /// <summary>
        /// S K U
        /// </summary>
        public virtual SKUReport SKU { get { return sku; } set { sku = value; } }
        /// <summary>
        /// Transaction Currency
        /// </summary>
        public virtual Evrenia.AdminDAL.Poco.Reporting.CurrencyReport TransactionCurrency { get { return transactioncurrency; } set { transactioncurrency = value; } }
        /// <summary>
        /// Transaction Currency Conversion
        /// </summary>
        public virtual double TransactionCurrencyConversion { get { return transactioncurrencyconversion; } set { transactioncurrencyconversion = value; } }
        /// <summary>
        /// Rate
        /// </summary>
        public virtual double Rate { get { return rate; } set { rate = value; } }
        /// <summary>
        /// Discount Percentage
        /// </summary>
        public virtual double DiscountPercentage { get { return discountpercentage; } set { discountpercentage = value; } }
        /// <summary>
        /// Discount Amount
        /// </summary>
        public virtual double DiscountAmount { get { return discountamount; } set { discountamount = value; } }
        /// <summary>
        /// Item Basic Cost
        /// </summary>
        public virtual double ItemBasicCost { get { return itembasiccost; } set { itembasiccost = value; } }
        /// <summary>
        /// Item Minus
        /// </summary>
        public virtual double ItemMinus { get { return itemminus; } set { itemminus = value; } }
        /// <summary>
        /// Item Plus
        /// </summary>
        public virtual double ItemPlus { get { return itemplus; } set { itemplus = value; } }
        /// <summary>
        /// Item Mother Minus
        /// </summary>
        public virtual double ItemMotherMinus { get { return itemmotherminus; } set { itemmotherminus = value; } }
        /// <summary>
        /// Item Mother Plus
        /// </summary>
        public virtual double ItemMotherPlus { get { return itemmotherplus; } set { itemmotherplus = value; } }
        /// <summary>
        /// Item Net Value
        /// </summary>
        public virtual double ItemNetValue { get { return itemnetvalue; } set { itemnetvalue = value; } }
        /// <summary>
        /// Item Realisation Value
        /// </summary>
        public virtual double ItemRealisationValue { get { return itemrealisationvalue; } set { itemrealisationvalue = value; } }
        /// <summary>
        /// Item Net Cost
        /// </summary>
        public virtual double ItemNetCost { get { return itemnetcost; } set { itemnetcost = value; } }
        /// <summary>
        /// Item Posted Cost
        /// </summary>
        public virtual double ItemPostedCost { get { return itempostedcost; } set { itempostedcost = value; } }
        /// <summary>
        /// Remarks
        /// </summary>
        public virtual string Remarks { get { return remarks; } set { remarks = value; } }
        /// <summary>
        /// Kit Type
        /// </summary>
        public virtual byte KitType { get { return kittype; } set { kittype = value; } }
        /// <summary>
        /// Kit Id
        /// </summary>
        public virtual int KitId { get { return kitid; } set { kitid = value; } }
        /// <summary>
        /// Is Generated Line
        /// </summary>
        public virtual byte IsGeneratedLine { get { return isgeneratedline; } set { isgeneratedline = value; } }
        /// <summary>
        /// Item Gross Weight
        /// </summary>
        public virtual double ItemGrossWeight { get { return itemgrossweight; } set { itemgrossweight = value; } }
        /// <summary>
        /// Item Basic Value
        /// </summary>
        public virtual double ItemBasicValue { get { return itembasicvalue; } set { itembasicvalue = value; } }
        /// <summary>
        /// Loading Slip Id
        /// </summary>
        public virtual int LoadingSlipId { get { return loadingslipid; } set { loadingslipid = value; } }
        /// <summary>
        /// Grace Days
        /// </summary>
        public virtual short GraceDays { get { return gracedays; } set { gracedays = value; } }
        /// <summary>
        /// Required Delivery Date
        /// </summary>
        public virtual DateTime RequiredDeliveryDate { get { return requireddeliverydate; } set { requireddeliverydate = value; } }
        /// <summary>
        /// Plan Delivery Date
        /// </summary>
        public virtual DateTime PlanDeliveryDate { get { return plandeliverydate; } set { plandeliverydate = value; } }
        /// <summary>
        /// Routing
        /// </summary>
        public virtual RoutingReport Routing { get { return routing; } set { routing = value; } }
        /// <summary>
        /// Item Gross Value
        /// </summary>
        public virtual double ItemGrossValue { get { return itemgrossvalue; } set { itemgrossvalue = value; } }
        /// <summary>
        /// Item Gross Value F C
        /// </summary>
        public virtual double ItemGrossValueFC { get { return itemgrossvaluefc; } set { itemgrossvaluefc = value; } }
        /// <summary>
        /// Item Basic Value F C
        /// </summary>
        public virtual double ItemBasicValueFC { get { return itembasicvaluefc; } set { itembasicvaluefc = value; } }
        /// <summary>
        /// Item Amount Plus F C
        /// </summary>
        public virtual double ItemAmountPlusFC { get { return itemamountplusfc; } set { itemamountplusfc = value; } }
        /// <summary>
        /// Item Amount Minus F C
        /// </summary>
        public virtual double ItemAmountMinusFC { get { return itemamountminusfc; } set { itemamountminusfc = value; } }
        /// <summary>
        /// Item Other Amount Plus F C
        /// </summary>
        public virtual double ItemOtherAmountPlusFC { get { return itemotheramountplusfc; } set { itemotheramountplusfc = value; } }
        /// <summary>
        /// Item Other Amount Minus F C
        /// </summary>
        public virtual double ItemOtherAmountMinusFC { get { return itemotheramountminusfc; } set { itemotheramountminusfc = value; } }
        /// <summary>
        /// Item Cost Value
        /// </summary>
        public virtual double ItemCostValue { get { return itemcostvalue; } set { itemcostvalue = value; } }
        /// <summary>
        /// Item Net Weight
        /// </summary>
        public virtual double ItemNetWeight { get { return itemnetweight; } set { itemnetweight = value; } }
        /// <summary>
        /// Item Tare Weight
        /// </summary>
        public virtual double ItemTareWeight { get { return itemtareweight; } set { itemtareweight = value; } }
        /// <summary>
        /// Item Cost Value F C
        /// </summary>
        public virtual double ItemCostValueFC { get { return itemcostvaluefc; } set { itemcostvaluefc = value; } }
        /// <summary>
        /// Item Realisation Value F C
        /// </summary>
        public virtual double ItemRealisationValueFC { get { return itemrealisationvaluefc; } set { itemrealisationvaluefc = value; } }
        /// <summary>
        /// Item Net Value F C
        /// </summary>
        public virtual double ItemNetValueFC { get { return itemnetvaluefc; } set { itemnetvaluefc = value; } }
        /// <summary>
        /// Good Quantity
        /// </summary>
        public virtual double GoodQuantity { get { return goodquantity; } set { goodquantity = value; } }
        /// <summary>
        /// M M Schedule Array
        /// </summary>
        public virtual IList<MMScheduleReport> MMScheduleArray { get { return mmschedule; } set { mmschedule = value; } }}

    /// <summary>
    /// This data represents the processes to be taken in the detail level in
    /// the documents
    /// </summary>
    public class MMDetailProcessReport
    {
        /// <summary>
        /// A process row points back to its detail line only through the integer DocumentDetailId,
        /// not an object reference. Because of this, MMDetailProcessArray on a detail line and
        /// DocumentDetailId here are not kept in step by this class. Process and SubProcess share
        /// the type ProcessReport, so either can hold any process, and both start as null.
        /// ProcessMode and IsProcessType are bytes that accept any value from 0 to 255, and Rate is
        /// a double that defaults to zero. This Rate is separate from the Rate on the detail line.
        /// </summary>
        private int id; private int documentdetailid; private short slno; private ProcessReport process; private ProcessTypeReport processtype; private ProcessReport subprocess; private byte processmode; private byte isprocesstype; private double rate;
        /// <summary>
        /// Id
        /// </summary>
        public virtual int Id { get { return id; } set { id = value; } }
        /// <summary>
        /// Document Detail Id
        /// </summary>
        public virtual int DocumentDetailId { get { return documentdetailid; } set { documentdetailid = value; } }
        /// <summary>
        /// Sl No
        /// </summary>
        public virtual short SlNo { get { return slno; } set { slno = value; } }
        /// <summary>
        /// Process
        /// </summary>
        public virtual ProcessReport Process { get { return process; } set { process = value; } }
        /// <summary>
        /// Process Type
        /// </summary>
        public virtual ProcessTypeReport ProcessType { get { return processtype; } set { processtype = value; } }
        /// <summary>
        /// Sub Process
        /// </summary>
        public virtual ProcessReport SubProcess { get { return subprocess; } set { subprocess = value; } }
        /// <summary>
        /// Process Mode
        /// </summary>
        public virtual byte ProcessMode { get { return processmode; } set { processmode = value; } }
        /// <summary>
        /// Is Process Type
        /// </summary>
        public virtual byte IsProcessType { get { return isprocesstype; } set { isprocesstype = value; } }
        /// <summary>
        /// Rate
        /// </summary>
        public virtual double Rate { get { return rate; } set { rate = value; } }}
}
