/*
 * A plain data holder for one product cost record, with private fields and a get/set property for
 * each. Every property reads or overwrites its field directly, with no checks and no computed
 * values. The fields fall into groups: identity (OU, item, SKU, unit), material-side costs,
 * buy-side costs and conversions, sell-side rates, cost analysis, and paging and label values.
 * Totals such as the material total cost or the total sale rate are never worked out from their
 * parts, so the code that fills the object must keep them consistent.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;
using Evrenia.FrameworkDAL.DTO.Login;

namespace TalraVia.DTO.ProductCost
{
    /// <summary>
    /// Full product cost record covering material, process, charges, buy and sell sides for one
    /// item and SKU over a date range.
    /// </summary>
    public class ProductCostDTO
    {
        /// <summary>
        /// Each int id here starts at 0 and each code or name string starts at null, so a new
        /// object refers to nothing until a caller sets it.
        /// </summary>
        private int productcostid = 0;
        private int ouid = 0;
        /// <summary>
        /// Code and name are stored apart from OUId; setting the id does not update them, so all
        /// three must be filled together.
        /// </summary>
        private string oucode;
        private string ouname;
        /// <summary>
        /// ProductCostType is a bare int with no range check, so any value is kept exactly as
        /// given.
        /// </summary>
        private int productcosttype = 0;
        private int itemid = 0;
        private string itemcode;
        private string itemname;
        private int skuid = 0;
        private string skucode;
        private string skuname;
        private decimal productcostquantity = 0;
        /// <summary>
        /// UOMId and BuyUOMId are separate fields, and nothing checks that ProductCostUOMConversion
        /// matches the pair that is set.
        /// </summary>
        private int uomid = 0;
        private string uomcode;
        private string uomname;
        /// <summary>
        /// From and to dates default to DateTime.MinValue; a record with unset dates covers no real
        /// range.
        /// </summary>
        private DateTime productcostfromdate;
        /// <summary>
        /// The to date is never compared with the from date, so a range that ends before it starts
        /// is stored as given.
        /// </summary>
        private DateTime productcosttodate;
        /// <summary>
        /// ProductCostMaterialTotalCost is not summed from the material, process and charges costs
        /// next to it; it holds only what the caller writes.
        /// </summary>
        private decimal productcostmaterialcost = 0;
        private decimal productcostmaterialprocesscost = 0;
        private decimal productcostmaterialchargescost = 0;
        private decimal productcostmaterialvenue = 0;
        private decimal productcostmaterialtotalcost = 0;
        /// <summary>
        /// The inclusive base rate is a separate stored value, not derived from
        /// ProductCostBaseRate.
        /// </summary>
        private decimal productcostbaserate = 0;
        private decimal productcostbaserateinclusive = 0;
        /// <summary>
        /// CurrencyId has no explicit default and so starts at 0, like the other ids.
        /// </summary>
        private int currencyid;
        /// <summary>
        /// Currency code and name stay null until set, even while CurrencyId reads 0.
        /// </summary>
        private string currencycode;
        private string currencyname;
        /// <summary>
        /// The currency and unit conversion factors default to 0, so any code that divides by them
        /// must check for zero first.
        /// </summary>
        private decimal productcostcurrencyconversion = 0;

        private int buyuomid = 0;
        private string buyuomcode;
        private string buyuomname;
        private decimal productcostuomconversion = 0;
        /// <summary>
        /// Like the material side, ProductCostTotalCost is stored, not summed from the process,
        /// charges and revenue fields.
        /// </summary>
        private decimal productcostprocesscost = 0;
        private decimal productcostchargescost = 0;
        private decimal productcostrevenue = 0;
        private decimal productcosttotalcost = 0;
        /// <summary>
        /// The buy and sell charge ids are plain ints that default to 0, with no link to the sell
        /// charges amount.
        /// </summary>
        private int productcostbuychargeid = 0;
        /// <summary>
        /// The backing field name differs from ProductCostSellChargeId; renaming one needs care so
        /// the property still maps to this field.
        /// </summary>
        private int productcostsellchargedid = 0;
        /// <summary>
        /// Sell rate, sell charges, the inclusive sell rate and the total sale rate are four
        /// independent values, and none is worked out from the others.
        /// </summary>
        private decimal productcostsellrate = 0;
        private decimal productcostsellcharges = 0;
        private decimal productcostsellrateinclusive = 0;
        private decimal productcosttotalsalerate = 0;
        /// <summary>
        /// MRP and realisation are stored side by side, but nothing here compares them with each
        /// other or with the sale rate.
        /// </summary>
        private decimal productcostmrp = 0;
        private decimal productcostrealisation = 0;
        /// <summary>
        /// The cost analysis id, code and name follow the same pattern as the other groups and must
        /// be set together.
        /// </summary>
        private int costanalysisid = 0;
        private string costanalysiscode;
        private string costanalysisname;
        


        /// <summary>
        /// Serial number and record count are long, sized for row numbers and totals from paged
        /// queries.
        /// </summary>
        private long productcostslno = 0;

        /// <summary>
        /// The in-house and subcontract process costs are double, unlike the decimal costs above,
        /// so mixing the two needs an explicit cast and may round.
        /// </summary>
        private double productcostmaterialinhouseprocesscost = 0;
        private double productcostmaterialsubcontractprocesscost = 0;
        /// <summary>
        /// Adding the double values can give a slightly different result from the decimal ones, for
        /// example 0.1 + 0.2 is 0.30000000000000004 as double but 0.3 as decimal, so compare them
        /// with a tolerance.
        /// </summary>
        private double productcostinhouseprocesscost = 0;
        private double productcostsubcontractprocesscost = 0;
        /// <summary>
        /// NumberOfRecords is held on each object, and nothing here keeps the copies on different
        /// objects in step.
        /// </summary>
        private long numberofrecords = 0;
        /// <summary>
        /// Label starts as an empty string, not null, so callers can append to it without a null
        /// check.
        /// </summary>
        private string label = "";

        /// <summary>
        /// Each property simply passes through to its field, so null strings, negative amounts and
        /// zero conversion factors are all accepted without error.
        /// </summary>
        public int ProductCostId { get => productcostid; set => productcostid = value; }
        public int OUId { get => ouid; set => ouid = value; }
        public string OUCode { get => oucode; set => oucode = value; }
        public string OUName { get => ouname; set => ouname = value; }
        public int ProductCostType { get => productcosttype; set => productcosttype = value; }
        public int ItemId { get => itemid; set => itemid = value; }
        public string ItemCode { get => itemcode; set => itemcode = value; }
        public string ItemName { get => itemname; set => itemname = value; }
        public int SKUId { get => skuid; set => skuid = value; }
        public string SKUCode { get => skucode; set => skucode = value; }
        public string SKUName { get => skuname; set => skuname = value; }
        public decimal ProductCostQuantity { get => productcostquantity; set => productcostquantity = value; }
        public int UOMId { get => uomid; set => uomid = value; }
        public string UOMCode { get => uomcode; set => uomcode = value; }
        public string UOMName { get => uomname; set => uomname = value; }
        /// <summary>
        /// Because the dates default to DateTime.MinValue, code that filters by date should treat
        /// that value as unset rather than as a real start.
        /// </summary>
        public DateTime ProductCostFromDate { get => productcostfromdate; set => productcostfromdate = value; }
        public DateTime ProductCostToDate { get => productcosttodate; set => productcosttodate = value; }
        public decimal ProductCostMaterialCost { get => productcostmaterialcost; set => productcostmaterialcost = value; }
        public decimal ProductCostMaterialProcessCost { get => productcostmaterialprocesscost; set => productcostmaterialprocesscost = value; }
        public decimal ProductCostMaterialChargesCost { get => productcostmaterialchargescost; set => productcostmaterialchargescost = value; }
        public decimal ProductCostMaterialVenue { get => productcostmaterialvenue; set => productcostmaterialvenue = value; }
        public decimal ProductCostMaterialTotalCost { get => productcostmaterialtotalcost; set => productcostmaterialtotalcost = value; }
        public decimal ProductCostBaseRate { get => productcostbaserate; set => productcostbaserate = value; }
        public decimal ProductCostBaseRateInclusive { get => productcostbaserateinclusive; set => productcostbaserateinclusive = value; }
        public int CurrencyId { get => currencyid; set => currencyid = value; }
        public string CurrencyCode { get => currencycode; set => currencycode = value; }
        public string CurrencyName { get => currencyname; set => currencyname = value; }
        /// <summary>
        /// A zero conversion stored here is accepted as is; the setter does not reject it.
        /// </summary>
        public decimal ProductCostCurrencyConversion { get => productcostcurrencyconversion; set => productcostcurrencyconversion = value; }
        public int BuyUOMId { get => buyuomid; set => buyuomid = value; }
        public string BuyUOMCode { get => buyuomcode; set => buyuomcode = value; }
        public string BuyUOMName { get => buyuomname; set => buyuomname = value; }
        public decimal ProductCostUOMConversion { get => productcostuomconversion; set => productcostuomconversion = value; }
        public decimal ProductCostProcessCost { get => productcostprocesscost; set => productcostprocesscost = value; }
        public decimal ProductCostChargesCost { get => productcostchargescost; set => productcostchargescost = value; }
        public decimal ProductCostRevenue { get => productcostrevenue; set => productcostrevenue = value; }
        public decimal ProductCostTotalCost { get => productcosttotalcost; set => productcosttotalcost = value; }
        public int ProductCostBuyChargeId { get => productcostbuychargeid; set => productcostbuychargeid = value; }
        /// <summary>
        /// The getter and setter both use productcostsellchargedid, so reading after writing
        /// returns the same value despite the different spelling.
        /// </summary>
        public int ProductCostSellChargeId { get => productcostsellchargedid; set => productcostsellchargedid = value; }
        public decimal ProductCostSellRate { get => productcostsellrate; set => productcostsellrate = value; }
        public decimal ProductCostSellCharges { get => productcostsellcharges; set => productcostsellcharges = value; }
        public decimal ProductCostSellRateInclusive { get => productcostsellrateinclusive; set => productcostsellrateinclusive = value; }
        public decimal ProductCostTotalSaleRate { get => productcosttotalsalerate; set => productcosttotalsalerate = value; }
        public decimal ProductCostMRP { get => productcostmrp; set => productcostmrp = value; }

        public decimal ProductCostRealisation { get => productcostrealisation; set => productcostrealisation = value; }
        public int CostAnalysisId { get => costanalysisid; set => costanalysisid = value; }
        public string CostAnalysisCode { get => costanalysiscode; set => costanalysiscode = value; }
        public string CostAnalysisName { get => costanalysisname; set => costanalysisname = value; }

        public long ProductCostSlNo { get => productcostslno; set => productcostslno = value; }
        public long NumberOfRecords { get => numberofrecords; set => numberofrecords = value; }
        /// <summary>
        /// Assigning null replaces the empty-string default, so Label is free of null only while no
        /// caller sets it to null.
        /// </summary>
        public string Label { get => label; set => label = value; }

        public double ProductCostMaterialInhouseProcessCost { get => productcostmaterialinhouseprocesscost; set => productcostmaterialinhouseprocesscost = value; }
        /// <summary>
        /// This property name spells "process" in lower case, unlike
        /// ProductCostSubcontractProcessCost, so any case-sensitive mapping by name must use this
        /// exact spelling.
        /// </summary>
        public double ProductCostMaterialSubcontractprocessCost { get => productcostmaterialsubcontractprocesscost; set => productcostmaterialsubcontractprocesscost = value; }
        public double ProductCostInhouseProcessCost { get => productcostinhouseprocesscost; set => productcostinhouseprocesscost = value; }
        public double ProductCostSubcontractProcessCost { get => productcostsubcontractprocesscost; set => productcostsubcontractprocesscost = value; }
    }
}
