/*
 * Carries one stock ledger entry: its number, dates and reference, the organisation unit, the
 * transaction and object types, and the store, work center or party branch involved. It also
 * carries the item, SKU, colour, count and pack, and the quantities, conversion factors, rates,
 * costs, values and GC-suffixed figures. Each property is a plain get/set over a private field,
 * with no validation and nothing computed between fields. Most id fields start at -1, and both
 * date fields start at the UTC time at which the instance was created. Numeric amounts are double,
 * unlike the decimal fields of StockLedgerAbstractReportDTO, so moving values between the two
 * types needs an explicit cast.
 */
using System;

namespace TalraVia.DTO.Stock
{
    public class StockLedgerDTO
    {
        /// <summary>
        /// stockledgerid has no start value, so it is 0 on a new instance. Most of the other id
        /// fields start at -1, which means a check for an unset StockLedgerId must compare against
        /// 0.
        /// </summary>
        int stockledgerid;
        string stockledgerstockledgernumber;
        /// <summary>
        /// Each initializer runs once per object, when it is constructed. Two entries created a
        /// second apart get dates a second apart unless these fields are later assigned, and the
        /// value's Kind is Utc.
        /// </summary>
        DateTime stockledgerstockledgerdate= DateTime.UtcNow;
        string stockledgerreferencenumber;
        DateTime stockledgerreferencedate = DateTime.UtcNow;
        /// <summary>
        /// This -1 start value is shared by the other id fields from here on, except stockledgerid
        /// and biztransactiontypebiztransactiontypeclassid, which default to 0.
        /// </summary>
        int ouid = -1;
        string oucode;
        string ouname;
        int biztransactiontypeid = -1;
        string biztransactiontypecode;
        string biztransactiontypename;
        /// <summary>
        /// Unlike the ids around it, this class id has no -1 start value and is 0 on a new
        /// instance.
        /// </summary>
        int biztransactiontypebiztransactiontypeclassid;
        /// <summary>
        /// The byte fields such as this one, the location type and the post and ownership types
        /// default to 0 when not set.
        /// </summary>
        byte biztransactiontypenogenerationtype;
        int objecttypeid = -1;
        string objecttypecode;
        string objecttypename;
        int stockledgerobjectid = -1;
        byte stockledgerlocationtype;
        int allocationid = -1;
        int storeid = -1;
        string storecode;
        string storename;
        int workcenterid = -1;
        string workcentercode;
        string workcentername;
        int partybranchid = -1;
        string partybranchcode;
        string partybranchname;
        int itemid = -1;
        string itemcode;
        string itemname;
        int skuid = -1;
        string skuname;
        string skucode;
        int skucolorid = -1;
        string skucolorname;
        int skucountid = -1;
        string skucountname;
        byte stockledgerstockposttype;
        byte stockledgermaterialownershiptype;
        /// <summary>
        /// Quantities, factors, rates and costs are double, so they carry binary floating-point
        /// rounding. For example, 0.1 + 0.2 does not equal 0.3 exactly.
        /// </summary>
        double stockledgertransactionquantity;
        int uomid = -1;
        string uomcode;
        string uomname;
        /// <summary>
        /// The conversion factor and the converted quantities are stored side by side. The class
        /// never multiplies one by another.
        /// </summary>
        double stockledgerconversionfactor;
        double stockledgerquantity;
        double stockledgerpackquantity;
        int packid = -1;
        string packcode;
        string packname;
        double stockledgerweight;
        int currencyid = -1;
        string currencycode;
        double stockledgerrateconversionfactor;
        double stockledgerrate;
        int rateperuomid = -1;
        string rateperuomcode;
        string rateperuomname;
        double stockledgercost;
        double stockledgerpostedcost;
        double stockledgerpostedvalue;
        double stockledgergoodquantity;
        double stockledgerrejectedquantity;
        double stockledgerreworkquantity;
        double stockledgerotherquantity;
        double stockledgertransactionactualquantity;
        double stockledgeractualquantity;
        /// <summary>
        /// The explicit 0 here matches the default that a byte would get anyway, as does
        /// stockledgerdeliverytype below.
        /// </summary>
        byte stockledgeritemtype = 0;
        int transactionuomid = -1;
        string transactionuomcode;
        string transactionuomname;
        double stockledgeroldquantity;
        int objectdetailtypeid = -1;
        string objectdetailtypecode;
        string objectdetailtypename;
        int stockledgerobjectdetailid = -1;
        byte stockledgerdeliverytype = 0;
        int previousid = -1;
        int previoustypeid = -1;
        /// <summary>
        /// This field, spelled materail as it stands, backs the StockLedgerMaterialCost property
        /// further down.
        /// </summary>
        double stockledgermaterailcost;
        double stockledgerprocesscost;
        double stockledgerchargescost;
        double stockledgerrevenue;
        int indentdetailid = -1;
        int genallocationid = -1;
        /// <summary>
        /// The GC conversion rate and the GC cost and value are separate fields. Changing the rate
        /// does not update PostedCostGC or PostedValueGC.
        /// </summary>
        double gccurrencyconversion;
        double postedcostgc;
        double postedvaluegc;

        /// <summary>
        /// Returns 0 until assigned.
        /// </summary>
        public int StockLedgerId { get { return stockledgerid; } set { stockledgerid = value; } }
        /// <summary>
        /// The setter stores the string as given, with no trimming or null check.
        /// </summary>
        public string StockLedgerStockLedgerNumber { get { return stockledgerstockledgernumber; } set {
                stockledgerstockledgernumber = value;
            } }
        /// <summary>
        /// On a new instance this returns the moment the object was constructed, not the time of
        /// the read.
        /// </summary>
        public DateTime StockLedgerStockLedgerDate { get { return stockledgerstockledgerdate; } set { stockledgerstockledgerdate = value; } }
        public string StockLedgerReferenceNumber { get { return stockledgerreferencenumber; } set { stockledgerreferencenumber = value; } }
        /// <summary>
        /// Also starts at the UTC construction time, set independently of
        /// StockLedgerStockLedgerDate. The two can differ slightly because each initializer reads
        /// the clock on its own.
        /// </summary>
        public DateTime StockLedgerReferenceDate { get { return stockledgerreferencedate; } set { stockledgerreferencedate = value; } }
        public int OUId { get { return ouid; } set { ouid = value; } }
        public string OUCode { get { return oucode; } set { oucode = value; } }
        public string OUName { get { return ouname; } set { ouname = value; } }
        public int BizTransactionTypeId { get { return biztransactiontypeid; } set { biztransactiontypeid = value; } }
        public string BizTransactionTypeCode { get { return biztransactiontypecode; } set { biztransactiontypecode = value; } }
        public string BizTransactionTypeName { get { return biztransactiontypename; } set { biztransactiontypename = value; } }
        public int BizTransactionTypeBIZTransactionTypeClassId { get { return biztransactiontypebiztransactiontypeclassid; } set { biztransactiontypebiztransactiontypeclassid = value; } }
        public byte BizTransactionTypeNOGenerationType { get { return biztransactiontypenogenerationtype; } set { biztransactiontypenogenerationtype = value; } }
        public int ObjectTypeId { get { return objecttypeid; } set { objecttypeid = value; } }
        public string ObjectTypeCode { get { return objecttypecode; } set { objecttypecode = value; } }
        public string ObjectTypeName { get { return objecttypename; } set { objecttypename = value; } }
        public int StockLedgerObjectId { get { return stockledgerobjectid; } set { stockledgerobjectid = value; } }
        public byte StockLedgerLocationType { get { return stockledgerlocationtype; } set { stockledgerlocationtype = value; } }
        public int AllocationId { get { return allocationid; } set { allocationid = value; } }
        public int StoreId { get { return storeid; } set { storeid = value; } }

        public string StoreCode { get { return storecode; } set { storecode = value; } }
        public string StoreName { get { return storename; } set { storename = value; } }

        public int WorkCenterId { get { return workcenterid; } set { workcenterid = value; } }
        public string WorkCenterCode { get { return workcentercode; } set { workcentercode = value; } }
        public string WorkCenterName { get { return workcentername; } set { workcentername = value; } }
        public int PartyBranchId { get { return partybranchid; } set { partybranchid = value; } }
        public string PartyBranchCode { get { return partybranchcode; } set { partybranchcode = value; } }
        public string PartyBranchName { get { return partybranchname; } set { partybranchname = value; } }
        public int ItemId { get { return itemid; } set { itemid = value; } }
        public string ItemCode { get { return itemcode; } set { itemcode = value; } }
        public string ItemName { get { return itemname; } set { itemname = value; } }
        public int SKUId { get { return skuid; } set { skuid = value; } }
        public string SKUName { get { return skuname; } set { skuname = value; } }
        public string SKUCode { get { return skucode; } set { skucode = value; } }
        public int SKUColorId { get { return skucolorid; } set { skucolorid = value; } }
        public string SKUColorName { get { return skucolorname; } set { skucolorname = value; } }
        public int SKUCountId { get { return skucountid; } set { skucountid = value; } }
        public string SKUCountName { get { return skucountname; } set { skucountname = value; } }
        public byte StockLedgerStockPostType { get { return stockledgerstockposttype; } set { stockledgerstockposttype = value; } }
        public byte StockLedgerMaterialOwnershipType { get { return stockledgermaterialownershiptype; } set { stockledgermaterialownershiptype = value; } }
        /// <summary>
        /// The transaction quantity is not derived from the others. With TransactionQuantity 10 and
        /// ConversionFactor 12, StockLedgerQuantity stays 0 until the caller assigns 120 itself.
        /// </summary>
        public double StockLedgerTransactionQuantity { get { return stockledgertransactionquantity; } set { stockledgertransactionquantity = value; } }
        public int UOMId { get { return uomid; } set { uomid = value; } }
        public string UOMCode { get { return uomcode; } set { uomcode = value; } }
        public string UOMName { get { return uomname; } set { uomname = value; } }
        public double StockLedgerConversionFactor { get { return stockledgerconversionfactor; } set { stockledgerconversionfactor = value; } }
        public double StockLedgerQuantity { get { return stockledgerquantity; } set { stockledgerquantity = value; } }
        public double StockLedgerPackQuantity { get { return stockledgerpackquantity; } set { stockledgerpackquantity = value; } }
        public int PackId { get { return packid; } set { packid = value; } }
        public string PackCode { get { return packcode; } set { packcode = value; } }
        public string PackName { get { return packname; } set { packname = value; } }
        public double StockLedgerWeight { get { return stockledgerweight; } set { stockledgerweight = value; } }
        public int CurrencyId { get { return currencyid; } set { currencyid = value; } }
        public string CurrencyCode { get { return currencycode; } set { currencycode = value; } }
        /// <summary>
        /// This rate conversion factor is independent of StockLedgerConversionFactor and of
        /// GCCurrencyConversion. Nothing here links the three.
        /// </summary>
        public double StockLedgerRateConversionFactor { get { return stockledgerrateconversionfactor; } set { stockledgerrateconversionfactor = value; } }
        public double StockLedgerRate { get { return stockledgerrate; } set { stockledgerrate = value; } }
        public int RatePerUOMId { get { return rateperuomid; } set { rateperuomid = value; } }
        public string RatePerUOMCode { get { return rateperuomcode; } set { rateperuomcode = value; } }
        public string RatePerUOMName { get { return rateperuomname; } set { rateperuomname = value; } }
        /// <summary>
        /// Cost, posted cost and posted value are three separate stored numbers. None is computed
        /// from rate and quantity here.
        /// </summary>
        public double StockLedgerCost { get { return stockledgercost; } set { stockledgercost = value; } }
        public double StockLedgerPostedCost { get { return stockledgerpostedcost; } set { stockledgerpostedcost = value; } }
        public double StockLedgerPostedValue { get { return stockledgerpostedvalue; } set { stockledgerpostedvalue = value; } }
        /// <summary>
        /// The good, rejected, rework and other quantities are not checked against
        /// StockLedgerQuantity. Their sum can differ from it.
        /// </summary>
        public double StockLedgerGoodQuantity { get { return stockledgergoodquantity; } set { stockledgergoodquantity = value; } }
        public double StockLedgerRejectedQuantity { get { return stockledgerrejectedquantity; } set { stockledgerrejectedquantity = value; } }
        public double StockLedgerReworkQuantity { get { return stockledgerreworkquantity; } set { stockledgerreworkquantity = value; } }
        public double StockLedgerOtherQuantity { get { return stockledgerotherquantity; } set { stockledgerotherquantity = value; } }
        /// <summary>
        /// The actual quantities are stored separately from the transaction and ledger quantities
        /// above, with no link between them.
        /// </summary>
        public double StockLedgerTransactionActualQuantity { get { return stockledgertransactionactualquantity; } set { stockledgertransactionactualquantity = value; } }
        public double StockLedgerActualQuantity { get { return stockledgeractualquantity; } set { stockledgeractualquantity = value; } }
        public byte StockLedgerItemType { get { return stockledgeritemtype; } set { stockledgeritemtype = value; } }
        public int TransactionUOMId { get { return transactionuomid; } set { transactionuomid = value; } }
        public string TransactionUOMCode { get { return transactionuomcode; } set { transactionuomcode = value; } }
        public string TransactionUOMName { get { return transactionuomname; } set { transactionuomname = value; } }
        /// <summary>
        /// Holds whatever was assigned. It is not filled automatically when StockLedgerQuantity
        /// changes.
        /// </summary>
        public double StockLedgerOldQuantity { get { return stockledgeroldquantity; } set { stockledgeroldquantity = value; } }
        public int ObjectDetailTypeId { get { return objectdetailtypeid; } set { objectdetailtypeid = value; } }
        public string ObjectDetailTypeCode { get { return objectdetailtypecode; } set { objectdetailtypecode = value; } }
        public string ObjectDetailTypeName { get { return objectdetailtypename; } set { objectdetailtypename = value; } }
        public int StockLedgerObjectDetailId { get { return stockledgerobjectdetailid; } set { stockledgerobjectdetailid = value; } }
        public byte StockLedgerDeliveryType { get { return stockledgerdeliverytype; } set { stockledgerdeliverytype = value; } }
        /// <summary>
        /// Both previous-entry fields start at -1 and hold whatever the caller assigns.
        /// </summary>
        public int PreviousId { get { return previousid; } set { previousid = value; } }
        public int PreviousTypeId { get { return previoustypeid; } set { previoustypeid = value; } }
        /// <summary>
        /// Reads and writes the field named stockledgermaterailcost.
        /// </summary>
        public double StockLedgerMaterialCost { get { return stockledgermaterailcost; } set { stockledgermaterailcost = value; } }
        public double StockLedgerProcessCost { get { return stockledgerprocesscost; } set { stockledgerprocesscost = value; } }
        public double StockLedgerChargesCost { get { return stockledgerchargescost; } set { stockledgerchargescost = value; } }
        public double StockLedgerRevenue { get { return stockledgerrevenue; } set { stockledgerrevenue = value; } }
        /// <summary>
        /// Like most ids here, IndentDetailId and GenAllocationId return -1 until set.
        /// </summary>
        public int IndentDetailId { get { return indentdetailid; } set { indentdetailid = value; } }
        public int GenAllocationId { get { return genallocationid; } set { genallocationid = value; } }
        /// <summary>
        /// Only these three GC properties are virtual, so a derived type can override just them.
        /// The other properties cannot be overridden.
        /// </summary>
        public virtual double GCCurrencyConversion { get { return gccurrencyconversion; } set { gccurrencyconversion = value; } }
        public virtual double PostedCostGC { get { return postedcostgc; } set { postedcostgc = value; } }
        public virtual double PostedValueGC { get { return postedvaluegc; } set { postedvaluegc = value; } }
    }
}
