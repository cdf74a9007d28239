/*
 * Holds the data for one product costing detail report entry. It covers item, Parent, SKU and unit
 * identity, cost figures in plain, Parent, Split, Previous and All groups, and filter, analysis,
 * date and category fields. Every value lives in a private field behind a plain get/set property,
 * so the class does no arithmetic, rounding or validation, and a caller may fill and read it in
 * any order. Numbers start at zero, strings at null and the two dates at DateTime.MinValue until
 * set. Totals are stored rather than computed, so they match their parts only if the caller sets
 * them that way.
 */
using System;

namespace TalraVia.DTO.Costing
{
    /// <summary>
    /// Each property reads and writes only its own field, so one assignment never changes any other
    /// property of the object.
    /// </summary>
    public class ProductCostingDetailCustomReportDTO
    {        

        private int slno;
        private byte level;
        private int itemid;
        private string itemcode;
        private string itemname;

        /// <summary>
        /// The Parent fields hold a second, separate set of identity, quantity and unit data.
        /// Nothing reads ItemId, UomId or Quantity to fill them, so each must be assigned on its
        /// own.
        /// </summary>
        private int parentitemid;
        private string parentitemcode;
        private string parentitemname;
        private decimal parentquantity;
        private int parentuomid;
        private string parentuomcode;
        private string parentuomname;
        private string parenttype;
        private string parentitemortemplate;
        /// <summary>
        /// The Parent cost figures are independent decimals that stay 0 until set. The
        /// ParentPrevious ones are not worked out from ParentProcessCost, ParentCharges or
        /// ParentRevenue.
        /// </summary>
        private decimal parentprocesscost;
        private decimal parentsubcontractprocesscost;
        private decimal parentcharges;
        private decimal parentrevenue;
        private decimal parentpreviousprocesscost;
        private decimal parentpreviouscharges;
        private decimal parentpreviousrevenue;

        /// <summary>
        /// SkuId, SkuCode and SkuName are assigned separately, so an id and its code or name can
        /// disagree; the class never looks one up from another.
        /// </summary>
        private int skuid;
        private string skucode;
        private string skuname;

        private int uomid;
        private string uomcode;
        private string uomname;
        /// <summary>
        /// Type and ItemOrTemplate are free text with no allowed set of values enforced here, and
        /// they are kept apart from ParentType and ParentItemOrTemplate.
        /// </summary>
        private string type;
        private string itemortemplate;

        /// <summary>
        /// Cost, Quantity and Value are stored independently. Setting Cost to 5 and Quantity to 2
        /// leaves Value at 0 until a caller sets it, because no property multiplies them.
        /// </summary>
        private decimal cost;
        private decimal quantity;
        private decimal mvalue;

        /// <summary>
        /// TreeCode and LevelCode are strings with no format check, so any ordering or grouping
        /// built on them depends entirely on what callers write.
        /// </summary>
        private string treecode;
        private string levelcode;
        /// <summary>
        /// The five current cost figures are separate from Total, and changing MaterialCost or
        /// Charges here never updates Total.
        /// </summary>
        private decimal materialcost;
        private decimal processcostinhouse;
        private decimal processcostsubcontract;
        private decimal charges;
        private decimal revenue;

        private string itemtypecode;
        private string itemtypename;

        /// <summary>
        /// The Split figures are another set of the same five cost kinds, none derived from
        /// MaterialCost or the other current figures.
        /// </summary>
        private decimal splitmaterialcost;
        private decimal splitprocesscostinhouse;
        private decimal splitprocesscostsubcontract;
        private decimal splitchargescost;
        private decimal splitreveneucost;
        
        /// <summary>
        /// FilterItemId, FilterSkuId and PreviousSkuId are plain ints defaulting to 0. The class
        /// neither compares them with ItemId or SkuId nor uses them itself.
        /// </summary>
        private int filteritemid;
        private int filterskuid;
        private int previousskuid;
        private string analysiscode;
        private string analysisname;
        /// <summary>
        /// FromDate and ToDate default to DateTime.MinValue and are not checked against each other,
        /// so a range with ToDate earlier than FromDate is stored as given.
        /// </summary>
        private DateTime fromdate;
        private DateTime todate;
        /// <summary>
        /// NestingPlanCode and BomType are free text and stay null until set.
        /// </summary>
        private string nestingplancode;
        private string bomtype;

        /// <summary>
        /// ItemCategoryCode and ItemCategoryName are set separately from ItemTypeCode and
        /// ItemTypeName, and none of them is looked up from ItemId.
        /// </summary>
        private string itemcategorycode;
        private string itemcategoryname;

        private decimal total;

        /// <summary>
        /// The Previous figures mirror the five current kinds plus a total, each set on its own.
        /// PreviousTotal is not their sum unless a caller makes it so.
        /// </summary>
        private decimal previousmaterialcost;
        private decimal previousprocesscostinhouse;
        private decimal previousprocesscostsubcontract;
        private decimal previouscharges;
        private decimal previousrevenue;
        private decimal previoustotal;

        /// <summary>
        /// The All figures follow the same pattern as the Previous group; nothing here adds current
        /// and previous values into them.
        /// </summary>
        private decimal allmaterialcost;
        private decimal allprocesscostinhouse;
        private decimal allprocesscostsubcontract;
        private decimal allcharges;
        private decimal allrevenue;
        private decimal alltotal;

        private int reporttype;
        private decimal productionqty;

        /// <summary>
        /// Slno is only stored and nothing in the class assigns it, so entries keep 0 unless a
        /// caller numbers them.
        /// </summary>
        public int Slno
        {
            get { return slno; }
            set { slno = value; }
        }
        /// <summary>
        /// Level is a byte, so it holds 0 to 255. A caller with an int must cast: 300 wraps to 44
        /// in an unchecked cast and throws OverflowException in a checked one.
        /// </summary>
        public byte Level
        {
            get { return level; }
            set { level = value; }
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

        public int ParentItemId
        {
            get { return parentitemid; }
            set { parentitemid = value; }
        }
        public string ParentItemCode
        {
            get { return parentitemcode; }
            set { parentitemcode = value; }
        }
        public string ParentItemName
        {
            get { return parentitemname; }
            set { parentitemname = value; }
        }
        public decimal ParentQuantity
        {
            get { return parentquantity; }
            set { parentquantity = value; }
        }
        public int ParentUomId
        {
            get { return parentuomid; }
            set { parentuomid = value; }
        }
        public string ParentUomCode
        {
            get { return parentuomcode; }
            set { parentuomcode = value; }
        }
        public string ParentUomName
        {
            get { return parentuomname; }
            set { parentuomname = value; }
        }

        public string ParentType
        {
            get { return parenttype; }
            set { parenttype = value; }
        }
        public string ParentItemOrTemplate
        {
            get { return parentitemortemplate; }
            set { parentitemortemplate = value; }
        }
        public decimal ParentProcessCost
        {
            get { return parentprocesscost; }
            set { parentprocesscost = value; }
        }
        public decimal ParentSubContractProcessCost
        {
            get { return parentsubcontractprocesscost; }
            set { parentsubcontractprocesscost = value; }
        }
        public decimal ParentCharges
        {
            get { return parentcharges; }
            set { parentcharges = value; }
        }
        public decimal ParentRevenue 
        {
            get { return parentrevenue; }
            set { parentrevenue = value; }
        }
        public decimal ParentPreviousProcessCost
        {
            get { return parentpreviousprocesscost; }
            set { parentpreviousprocesscost = value; }
        }
        public decimal ParentPreviousCharges
        {
            get { return parentpreviouscharges; }
            set { parentpreviouscharges = value; }
        }
        public decimal ParentPreviousRevenue
        {
            get { return parentpreviousrevenue; }
            set { parentpreviousrevenue = value; }
        }

        public int SkuId
        {
            get { return skuid; }
            set { skuid = value; }
        }
        public string SkuCode
        {
            get { return skucode; }
            set { skucode = value; }
        }
        public string SkuName
        {
            get { return skuname; }
            set { skuname = value; }
        }

        public int UomId
        {
            get { return uomid; }
            set { uomid = value; }
        }
        public string UomCode
        {
            get { return uomcode; }
            set { uomcode = value; }
        }
        public string UomName
        {
            get { return uomname; }
            set { uomname = value; }
        }

        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        public string ItemOrTemplate
        {
            get { return itemortemplate; }
            set { itemortemplate = value; }
        }
        public decimal Cost
        {
            get { return cost; }
            set { cost = value; }
        }
        public decimal Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }
        /// <summary>
        /// Value is the public name of mvalue. It is the only property in this class whose field
        /// name differs by more than letter case.
        /// </summary>
        public decimal Value
        {
            get { return mvalue; }
            set { mvalue = value; }
        }
        public string TreeCode
        {
            get { return treecode; }
            set { treecode = value; }
        }
        public string LevelCode
        {
            get { return levelcode; }
            set { levelcode = value; }
        }
        public decimal MaterialCost
        {
            get { return materialcost; }
            set { materialcost = value; }
        }
        public decimal ProcessCostInHouse
        {
            get { return processcostinhouse; }
            set { processcostinhouse = value; }
        }

        public decimal ProcessCostSubcontract
        {
            get { return processcostsubcontract; }
            set { processcostsubcontract = value; }
        }
        public decimal Charges
        {
            get { return charges; }
            set { charges = value; }
        }

        public decimal Revenue
        {
            get { return revenue; }
            set { revenue = value; }
        }
        public int FilterItemId
        {
            get { return filteritemid; }
            set { filteritemid = value; }
        }
        public int FilterSkuId
        {
            get { return filterskuid; }
            set { filterskuid = value; }
        }
        public string ItemTypeCode
        {
            get { return itemtypecode; }
            set { itemtypecode = value; }
        }
        public string ItemTypeName
        {
            get { return itemtypename; }
            set { itemtypename = value; }
        }
        public decimal SplitMaterialCost
        {
            get { return splitmaterialcost; }
            set { splitmaterialcost = value; }
        }
        public decimal SplitProcessCostInHouse
        {
            get { return splitprocesscostinhouse; }
            set { splitprocesscostinhouse = value; }
        }
        public decimal SplitProcessCostSubcontract
        {
            get { return splitprocesscostsubcontract; }
            set { splitprocesscostsubcontract = value; }
        }
        public decimal SplitChargesCost
        {
            get { return splitchargescost; }
            set { splitchargescost = value; }
        }
        /// <summary>
        /// SplitReveneuCost keeps this spelling as its public name, so any code that reads it by
        /// name must match it exactly.
        /// </summary>
        public decimal SplitReveneuCost
        {
            get { return splitreveneucost; }
            set { splitreveneucost = value; }
        }
        public int PreviousSkuId
        {
            get { return previousskuid; }
            set { previousskuid = value; }
        }
        public string AnalysisCode
        {
            get { return analysiscode; }
            set { analysiscode = value; }
        }
        public string AnalysisName
        {
            get { return analysisname; }
            set { analysisname = value; }
        }
        public DateTime FromDate
        {
            get { return fromdate; }
            set { fromdate = value; }
        }
        public DateTime ToDate
        {
            get { return todate; }
            set { todate = value; }
        }
        public string NestingPlanCode
        {
            get { return nestingplancode; }
            set { nestingplancode = value; }
        }
        public string BomType
        {
            get { return bomtype; }
            set { bomtype = value; }
        }

        public string ItemCategoryCode
        {
            get { return itemcategorycode; }
            set { itemcategorycode = value; }
        }
        public string ItemCategoryName
        {
            get { return itemcategoryname; }
            set { itemcategoryname = value; }
        }

        /// <summary>
        /// Total is stored, not summed. With MaterialCost 10 and Charges 5 it still reads 0 until a
        /// caller sets it to 15 or any other value.
        /// </summary>
        public decimal Total
        {
            get { return total; }
            set { total = value; }
        }

        public decimal PreviousMaterialCost
        {
            get { return previousmaterialcost; }
            set { previousmaterialcost = value; }
        }
        public decimal PreviousProcessCostInHouse
        {
            get { return previousprocesscostinhouse; }
            set { previousprocesscostinhouse = value; }
        }

        public decimal PreviousProcessCostSubcontract
        {
            get { return previousprocesscostsubcontract; }
            set { previousprocesscostsubcontract = value; }
        }
        public decimal PreviousCharges
        {
            get { return previouscharges; }
            set { previouscharges = value; }
        }

        public decimal PreviousRevenue
        {
            get { return previousrevenue; }
            set { previousrevenue = value; }
        }
        public decimal PreviousTotal
        {
            get { return previoustotal; }
            set { previoustotal = value; }
        }

        public decimal AllMaterialCost
        {
            get { return allmaterialcost; }
            set { allmaterialcost = value; }
        }
        public decimal AllProcessCostInHouse
        {
            get { return allprocesscostinhouse; }
            set { allprocesscostinhouse = value; }
        }

        public decimal AllProcessCostSubcontract
        {
            get { return allprocesscostsubcontract; }
            set { allprocesscostsubcontract = value; }
        }
        public decimal AllCharges
        {
            get { return allcharges; }
            set { allcharges = value; }
        }

        public decimal AllRevenue
        {
            get { return allrevenue; }
            set { allrevenue = value; }
        }
        public decimal AllTotal
        {
            get { return alltotal; }
            set { alltotal = value; }
        }

        /// <summary>
        /// ReportType is a bare int with no named values and no range check, so any integer is
        /// accepted.
        /// </summary>
        public int ReportType
        {
            get { return reporttype; }
            set { reporttype = value; }
        }

        /// <summary>
        /// ProductionQty is separate from Quantity and ParentQuantity, and no property reads any of
        /// them.
        /// </summary>
        public decimal ProductionQty
        {
            get { return productionqty; }
            set { productionqty = value; }
        }
    }
}
