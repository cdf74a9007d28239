/*
 * Holds one detail line of a document: quantities and their conversions, several rates, a cost and
 * value build-up, delivery dates, good, rejected, rework and other quantities, and links to up to
 * two earlier documents. Every property only reads or writes its field, and no figure is derived
 * here. ActualQuantity, ItemNetValue and the like hold exactly what the caller stored. The line
 * also carries lists of MMChargesReport, MMScheduleReport, CostCenterAllocationReport,
 * MMDetailProcessReport and DutyTaxView entries.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.Poco.Reporting;
using Evrenia.AdminDAL.Poco.Reporting;

namespace TalraVia.Poco.Reporting
{
    public class MMDetailDutyTaxReport 
    {
        # region private declaration
        private int id;
        private int documentid;
        private short slno;
        private string productdescription;
        /// <summary>
        /// transactionquantity, itemexcesspercentage, transactionactualquantity,
        /// quantityconversion, actualquantity and itempostedquantity are independent doubles.
        /// Setting one never recalculates another, so a change to one is not reflected in the rest.
        /// </summary>
        private double transactionquantity;
        /// <summary>
        /// transactionuom and transactionrateuom are two separate UOMReport references, so the
        /// quantity's unit and the rate's unit need not be the same object.
        /// </summary>
        private UOMReport transactionuom;
        /// <summary>
        /// itemexcesstype, quantityconversiontype, stockposttype, rateconversiontype, kittype and
        /// isgeneratedline are bytes holding 0 to 255. The class gives their values no meaning and
        /// accepts any of them.
        /// </summary>
        private byte itemexcesstype;
        private double itemexcesspercentage;
        private double transactionactualquantity;
        private byte quantityconversiontype;
        private double quantityconversion;
        private double actualquantity;
        private byte stockposttype;
        private double itempostedquantity;
        private double packquantity;
        /// <summary>
        /// pack and packquantity are stored separately, and no count is taken from the pack.
        /// </summary>
        private PackReport pack;
        private double transactionrate;
        private UOMReport transactionrateuom;
        private byte rateconversiontype;
        private double rateconversion;
        /// <summary>
        /// ratefc, transactionrate and rate are separate doubles alongside rateconversion and
        /// transactioncurrencyconversion, and none is computed from the others here.
        /// </summary>
        private double ratefc;
        private ItemReport item;
        private SKUReport sku;
        private CurrencyReport transactioncurrency;
        private double transactioncurrencyconversion;
        private double rate;
        /// <summary>
        /// The percentage and the amount are not tied together, so a line can carry a percentage
        /// with a zero amount, or the reverse.
        /// </summary>
        private double discountpercentage;
        private double discountamount;
        /// <summary>
        /// The cost and value fields from itembasiccost to itempostedcost are plain doubles. The
        /// plus and minus figures are kept as given and never summed into itemnetvalue or
        /// itemnetcost.
        /// </summary>
        private double itembasiccost;
        private double itemminus;
        private double itemplus;
        private double itemmotherminus;
        private double itemmotherplus;
        private double itemnetvalue;
        private double itemrealisationvalue;
        private double itemnetcost;
        private double itempostedcost;
        private string remarks;
        private byte kittype;
        private int kitid;
        private byte isgeneratedline;
        private double itemgrossweight;
        private double itembasicvalue;
        private int loadingslipid;
        /// <summary>
        /// Int16, so GraceDays holds -32768 to 32767.
        /// </summary>
        private Int16 gracedays;
        /// <summary>
        /// requireddeliverydate, plandeliverydate, predocumentdate and prepredocumentdate are value
        /// types that read as DateTime.MinValue when never set. There is no null to mark a missing
        /// date.
        /// </summary>
        private DateTime requireddeliverydate;
        private DateTime plandeliverydate;
        private RoutingReport routing;
        private ChargeReport detailcharges;
        /// <summary>
        /// The good, rejected, rework and other quantities are stored independently, and nothing
        /// checks that they add up to any other quantity on the line.
        /// </summary>
        private double goodquantity;
        private double rejectedquantity;
        private double reworkquantity;
        private double otherquantity;
        /// <summary>
        /// These have the same names and types as fields in ItemStockReport, but they belong to
        /// this line, and nothing here links them to an ItemStockReport object.
        /// </summary>
        private double stockonhand;
        private string binnumber;
        /// <summary>
        /// Earlier documents are kept as two id, number and date triples, pre and pre-pre, so at
        /// most two levels back can be recorded. An unset id reads as 0 and an unset date as
        /// DateTime.MinValue.
        /// </summary>
        private int predocumentid;
        private string predocumentnumber;
        private DateTime predocumentdate;
        private int prepredocumentid;
        private string prepredocumentnumber;
        private DateTime prepredocumentdate;
        /// <summary>
        /// The lists start as null, not empty. Calling Add on MMChargesDetailArray or any other
        /// list property before a list has been assigned throws NullReferenceException.
        /// </summary>
        private IList<MMChargesReport> mmchargesdetails;
        private IList<MMScheduleReport> mmschedule;
        private IList<CostCenterAllocationReport> mmcostcenterallocation;
        private IList<MMDetailProcessReport> mmdetailprocess;
        private IList<DutyTaxView> dutytaxviewdetail;
        # endregion

        #region public declaration
        /// <summary>
        /// This setter and the other list setters store the caller's list reference as it is, so
        /// later changes to that list show through this object.
        /// </summary>
        public virtual IList<DutyTaxView> DutyTaxViewDetailArray
        {
            get { return dutytaxviewdetail; }
            set { dutytaxviewdetail = value; }
        }
        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }
        public virtual int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }
        /// <summary>
        /// A short, so SlNo only holds -32768 to 32767.
        /// </summary>
        public virtual short SlNo
        {
            get { return slno; }
            set { slno = value; }
        }
        public virtual string ProductDescription
        {
            get { return productdescription; }
            set { productdescription = value; }
        }
        public virtual double TransactionQuantity
        {
            get { return transactionquantity; }
            set { transactionquantity = value; }
        }
        public virtual UOMReport TransactionUOM
        {
            get { return transactionuom; }
            set { transactionuom = value; }
        }
        public virtual byte ItemExcessType
        {
            get { return itemexcesstype; }
            set { itemexcesstype = value; }
        }
        public virtual double ItemExcessPercentage
        {
            get { return itemexcesspercentage; }
            set { itemexcesspercentage = value; }
        }
        public virtual double TransactionActualQuantity
        {
            get { return transactionactualquantity; }
            set { transactionactualquantity = value; }
        }
        public virtual byte QuantityConversionType
        {
            get { return quantityconversiontype; }
            set { quantityconversiontype = value; }
        }
        public virtual double QuantityConversion
        {
            get { return quantityconversion; }
            set { quantityconversion = value; }
        }
        public virtual double ActualQuantity
        {
            get { return actualquantity; }
            set { actualquantity = value; }
        }
        public virtual byte StockPostType
        {
            get { return stockposttype; }
            set { stockposttype = value; }
        }
        public virtual double ItemPostedQuantity
        {
            get { return itempostedquantity; }
            set { itempostedquantity = value; }
        }
        public virtual double PackQuantity
        {
            get { return packquantity; }
            set { packquantity = value; }
        }
        public virtual PackReport Pack
        {
            get { return pack; }
            set { pack = value; }
        }
        public virtual double TransactionRate
        {
            get { return transactionrate; }
            set { transactionrate = value; }
        }
        public virtual UOMReport TransactionRateUOM
        {
            get { return transactionrateuom; }
            set { transactionrateuom = value; }
        }
        public virtual byte RateConversionType
        {
            get { return rateconversiontype; }
            set { rateconversiontype = value; }
        }
        public virtual double RateConversion
        {
            get { return rateconversion; }
            set { rateconversion = value; }
        }
        public virtual double RateFC
        {
            get { return ratefc; }
            set { ratefc = value; }
        }
        /// <summary>
        /// The line reaches the item's master data, such as tariffs, units and groups, through this
        /// ItemReport. It is null until set.
        /// </summary>
        public virtual ItemReport Item
        {
            get { return item; }
            set { item = value; }
        }
        public virtual SKUReport SKU
        {
            get { return sku; }
            set { sku = value; }
        }
        /// <summary>
        /// Unlike MMChargesReport.Currency, setting this only stores the reference and builds no
        /// words.
        /// </summary>
        public virtual CurrencyReport TransactionCurrency
        {
            get { return transactioncurrency; }
            set { transactioncurrency = value; }
        }
        public virtual double TransactionCurrencyConversion
        {
            get { return transactioncurrencyconversion; }
            set { transactioncurrencyconversion = value; }
        }
        public virtual double Rate
        {
            get { return rate; }
            set { rate = value; }
        }
        public virtual double DiscountPercentage
        {
            get { return discountpercentage; }
            set { discountpercentage = value; }
        }
        public virtual double DiscountAmount
        {
            get { return discountamount; }
            set { discountamount = value; }
        }
        public virtual double ItemBasicCost
        {
            get { return itembasiccost; }
            set { itembasiccost = value; }
        }
        public virtual double ItemMinus
        {
            get { return itemminus; }
            set { itemminus = value; }
        }
        public virtual double ItemPlus
        {
            get { return itemplus; }
            set { itemplus = value; }
        }
        public virtual double ItemMotherMinus
        {
            get { return itemmotherminus; }
            set { itemmotherminus = value; }
        }
        public virtual double ItemMotherPlus
        {
            get { return itemmotherplus; }
            set { itemmotherplus = value; }
        }
        public virtual double ItemNetValue
        {
            get { return itemnetvalue; }
            set { itemnetvalue = value; }
        }
        public virtual double ItemRealisationValue
        {
            get { return itemrealisationvalue; }
            set { itemrealisationvalue = value; }
        }
        public virtual double ItemNetCost
        {
            get { return itemnetcost; }
            set { itemnetcost = value; }
        }
        public virtual double ItemPostedCost
        {
            get { return itempostedcost; }
            set { itempostedcost = value; }
        }
        public virtual string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }
        public virtual byte KitType
        {
            get { return kittype; }
            set { kittype = value; }
        }
        public virtual int KitId
        {
            get { return kitid; }
            set { kitid = value; }
        }
        public virtual byte IsGeneratedLine
        {
            get { return isgeneratedline; }
            set { isgeneratedline = value; }
        }
        public virtual double ItemGrossWeight
        {
            get { return itemgrossweight; }
            set { itemgrossweight = value; }
        }
        public virtual double ItemBasicValue
        {
            get { return itembasicvalue; }
            set { itembasicvalue = value; }
        }
        public virtual int LoadingSlipId
        {
            get { return loadingslipid; }
            set { loadingslipid = value; }
        }
        public virtual Int16 GraceDays
        {
            get { return gracedays; }
            set { gracedays = value; }
        }
        public virtual DateTime RequiredDeliveryDate
        {
            get { return requireddeliverydate; }
            set { requireddeliverydate = value; }
        }
        public virtual DateTime PlanDeliveryDate
        {
            get { return plandeliverydate; }
            set { plandeliverydate = value; }
        }
        public virtual RoutingReport Routing
        {
            get { return routing; }
            set { routing = value; }
        }
        /// <summary>
        /// A single ChargeReport that is separate from the MMChargesDetailArray list. Neither one
        /// is built from the other.
        /// </summary>
        public virtual ChargeReport DetailCharges
        {
            get { return detailcharges; }
            set { detailcharges = value; }
        }
        public virtual double GoodQuantity
        {
            get { return goodquantity; }
            set { goodquantity = value; }
        }
        public virtual double RejectedQuantity
        {
            get { return rejectedquantity; }
            set { rejectedquantity = value; }
        }
        public virtual double ReworkQuantity
        {
            get { return reworkquantity; }
            set { reworkquantity = value; }
        }
        public virtual double OtherQuantity
        {
            get { return otherquantity; }
            set { otherquantity = value; }
        }
        public virtual double StockOnHand
        {
            get { return stockonhand; }
            set { stockonhand = value; }
        }
        public virtual string BinNumber
        {
            get { return binnumber; }
            set { binnumber = value; }
        }
        public virtual int PreDocumentId
        {
            get { return predocumentid; }
            set { predocumentid = value; }
        }
        public virtual string PreDocumentNumber
        {
            get { return predocumentnumber; }
            set { predocumentnumber = value; }
        }
        public virtual DateTime PreDocumentDate
        {
            get { return predocumentdate; }
            set { predocumentdate = value; }
        }
        public virtual int PrePreDocumentId
        {
            get { return prepredocumentid; }
            set { prepredocumentid = value; }
        }
        public virtual string PrePreDocumentNumber
        {
            get { return prepredocumentnumber; }
            set { prepredocumentnumber = value; }
        }
        public virtual DateTime PrePreDocumentDate
        {
            get { return prepredocumentdate; }
            set { prepredocumentdate = value; }
        }
        /// <summary>
        /// Each MMChargesReport in this list builds its amount-in-words text only when its own
        /// Currency is assigned. Adding it to the list does not trigger that.
        /// </summary>
        public virtual IList<MMChargesReport> MMChargesDetailArray
        {
            get { return mmchargesdetails; }
            set { mmchargesdetails = value; }
        }
        public virtual IList<MMScheduleReport> MMScheduleArray
        {
            get { return mmschedule; }
            set { mmschedule = value; }
        }
        public virtual IList<CostCenterAllocationReport> MMCostCenterAllocationArray
        {
            get { return mmcostcenterallocation; }
            set { mmcostcenterallocation = value; }
        }
        public virtual IList<MMDetailProcessReport> MMDetailProcessArray
        {
            get { return mmdetailprocess; }
            set { mmdetailprocess = value; }
        }
        #endregion  
    }
}
