/*
 * Holds one stock ledger entry as a plain data object with no behaviour: every private field is
 * read and written directly by a virtual property. An entry ties an organization unit, a
 * transaction type, a location (Store, WorkCenter or PartyBranch alongside a Byte LocationType),
 * an Item and an SKU to a set of quantities, units, rates and costs. The source record is
 * referenced loosely by an Entity type plus an Int32 id, once for ObjectType and once for
 * ObjectDetailType. Nothing here computes or checks one value from another; quantities, factors
 * and posted totals stay exactly as the caller sets them.
 */
using Evrenia.AccountsDAL.Poco;
using Evrenia.AdminDAL.Poco;
using Evrenia.FrameworkDAL.Poco.Entity;
using Evrenia.FrameworkDAL.Poco.UOM;
using System;

namespace TalraVia.Poco
{
    public class StockLedger
    {
        #region PRIVATE MEMBERS

        private Int32 id;
        private String stockledgernumber;
        /// <summary>
        /// DateTime fields are value types, so an entry never has a null date; an unset one reads
        /// as DateTime.MinValue.
        /// </summary>
        private DateTime stockledgerdate;
        private String referencenumber;
        private DateTime referencedate;
        private OrganizationUnit ou;
        private BIZTransactionType biztransactiontype;
        /// <summary>
        /// ObjectType and ObjectId point at the source record as a type plus id, not an object
        /// reference, so this class can't resolve or check it; an unset ObjectId reads as 0.
        /// </summary>
        private Entity objecttype;
        private Int32 objectid;
        /// <summary>
        /// LocationType is a Byte kept beside three separate location references, and this class
        /// doesn't tie its value to which of Store, WorkCenter or PartyBranch is filled.
        /// </summary>
        private Byte locationtype;
        private MAllocation allocation;
        private Store store;
        private WorkCenter workcenter;
        private PartyBranch partybranch;
        private Item item;
        private SKU sku;
        /// <summary>
        /// StockPostType and MaterialOwnershipType are Bytes with no range check here, so any value
        /// from 0 to 255 is stored as given.
        /// </summary>
        private Byte stockposttype;
        private Byte materialownershiptype;
        /// <summary>
        /// TransactionQuantity, UOM, ConversionFactor and Quantity are four separate stored fields;
        /// nothing here derives one from the others, so changing one leaves the rest as they were.
        /// </summary>
        private Double transactionquantity;
        private UOM uom;
        private Double conversionfactor;
        private Double quantity;
        private Double packquantity;
        private Pack pack;
        private Double weight;
        private Currency currency;
        /// <summary>
        /// Rate, RateConversionFactor, Currency and RatePerUOM are likewise independent values, and
        /// no conversion is applied between them here.
        /// </summary>
        private Double rateconversionfactor;
        private Double rate;
        private UOM rateperuom;
        /// <summary>
        /// Cost, PostedCost and PostedValue, like MaterialCost, ProcessCost and ChargesCost further
        /// down, are each held on their own; this class keeps no sum or relation between them.
        /// </summary>
        private Double cost;
        private Double postedcost;
        private Double postedvalue;
        /// <summary>
        /// Good, rejected, rework and other quantities aren't checked against Quantity here, so
        /// their total may differ from it.
        /// </summary>
        private Double goodquantity;
        private Double rejectedquantity;
        private Double reworkquantity;
        private Double otherquantity;
        private Double transactionactualquantity;
        private Double actualquantity;
        private UOM transactionuom;
        /// <summary>
        /// ObjectDetailType and ObjectDetailId reference a detail record in the same loose
        /// type-plus-id way as ObjectType and ObjectId.
        /// </summary>
        private Entity objectdetailtype;
        private Int32 objectdetailid;
        private Byte deliverytype;
        private Double materailcost;
        private Double processcost;
        private Double chargescost;
        private Double revenue;
        private IndentDetail indentdetail;
        /// <summary>
        /// The GC fields sit beside PostedCost and PostedValue with their own conversion value, and
        /// no conversion is applied between them here.
        /// </summary>
        private Double gccurrencyconversion;
        private Double postedcostgc;
        private Double postedvaluegc;

        #endregion

        #region PUBLIC MEMBERS

        /// <summary>
        /// All public properties only pass values through to the fields above, and all are virtual,
        /// so a derived type may override them.
        /// </summary>
        public virtual int Id { get { return id; } set { id = value; } }
        public virtual string StockLedgerNumber { get { return stockledgernumber; } set { stockledgernumber = value; } }
        public virtual DateTime StockLedgerDate { get { return stockledgerdate; } set { stockledgerdate = value; } }
        public virtual string ReferenceNumber { get { return referencenumber; } set { referencenumber = value; } }
        public virtual DateTime ReferenceDate { get { return referencedate; } set { referencedate = value; } }
        public virtual OrganizationUnit OU { get { return ou; } set { ou = value; } }
        public virtual BIZTransactionType BizTransactionType { get { return biztransactiontype; } set { biztransactiontype = value; } }
        public virtual Entity ObjectType { get { return objecttype; } set { objecttype = value; } }
        public virtual Int32 ObjectId { get { return objectid; } set { objectid = value; } }
        public virtual Byte LocationType { get { return locationtype; } set { locationtype = value; } }
        public virtual MAllocation Allocation { get { return allocation; } set { allocation = value; } }
        public virtual Store Store { get { return store; } set { store = value; } }
        public virtual WorkCenter WorkCenter { get { return workcenter; } set { workcenter = value; } }
        public virtual PartyBranch PartyBranch { get { return partybranch; } set { partybranch = value; } }
        public virtual Item Item { get { return item; } set { item = value; } }
        public virtual SKU SKU { get { return sku; } set { sku = value; } }
        public virtual Byte StockPostType { get { return stockposttype; } set { stockposttype = value; } }
        public virtual Byte MaterialOwnershipType { get { return materialownershiptype; } set { materialownershiptype = value; } }
        public virtual Double TransactionQuantity { get { return transactionquantity; } set { transactionquantity = value; } }
        public virtual UOM UOM { get { return uom; } set { uom = value; } }
        public virtual Double ConversionFactor { get { return conversionfactor; } set { conversionfactor = value; } }
        public virtual Double Quantity { get { return quantity; } set { quantity = value; } }
        public virtual Double PackQuantity { get { return packquantity; } set { packquantity = value; } }
        public virtual Pack Pack { get { return pack; } set { pack = value; } }
        public virtual Double Weight { get { return weight; } set { weight = value; } }
        public virtual Currency Currency { get { return currency; } set { currency = value; } }
        public virtual Double RateConversionFactor { get { return rateconversionfactor; } set { rateconversionfactor = value; } }
        public virtual Double Rate { get { return rate; } set { rate = value; } }
        public virtual UOM RatePerUOM { get { return rateperuom; } set { rateperuom = value; } }
        public virtual Double Cost { get { return cost; } set { cost = value; } }
        public virtual Double PostedCost { get { return postedcost; } set { postedcost = value; } }
        public virtual Double PostedValue { get { return postedvalue; } set { postedvalue = value; } }
        public virtual Double GoodQuantity { get { return goodquantity; } set { goodquantity = value; } }
        public virtual Double RejectedQuantity { get { return rejectedquantity; } set { rejectedquantity = value; } }
        public virtual Double ReworkQuantity { get { return reworkquantity; } set { reworkquantity = value; } }
        public virtual Double OtherQuantity { get { return otherquantity; } set { otherquantity = value; } }
        public virtual Double TransactionActualQuantity { get { return transactionactualquantity; } set { transactionactualquantity = value; } }
        public virtual Double ActualQuantity { get { return actualquantity; } set { actualquantity = value; } }
        public virtual UOM TransactionUOM { get { return transactionuom; } set { transactionuom = value; } }
        public virtual Entity ObjectDetailType { get { return objectdetailtype; } set { objectdetailtype = value; } }
        public virtual Int32 ObjectDetailId { get { return objectdetailid; } set { objectdetailid = value; } }
        public virtual Byte DeliveryType { get { return deliverytype; } set { deliverytype = value; } }
        /// <summary>
        /// MaterialCost is backed by the materailcost field declared above, so the property and
        /// field names differ when tracing stored data.
        /// </summary>
        public virtual Double MaterialCost { get { return materailcost; } set { materailcost = value; } }
        public virtual Double ProcessCost { get { return processcost; } set { processcost = value; } }
        public virtual Double ChargesCost { get { return chargescost; } set { chargescost = value; } }
        public virtual Double Revenue { get { return revenue; } set { revenue = value; } }
        public virtual IndentDetail IndentDetail { get { return indentdetail; } set { indentdetail = value; } }
        public virtual Double GCCurrencyConversion { get { return gccurrencyconversion; } set { gccurrencyconversion = value; } }
        public virtual Double PostedCostGC { get { return postedcostgc; } set { postedcostgc = value; } }
        public virtual Double PostedValueGC { get { return postedvaluegc; } set { postedvaluegc = value; } }

        #endregion
    }
}
