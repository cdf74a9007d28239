/*
 * Carries one row of a production costing report, with the report kind held in the ReportType int.
 * The row names an item and SKU with category, type and unit, and splits its cost into material,
 * in-house process, subcontract process, charges and revenue. Those heads repeat for a previous
 * SKU, for an all-levels figure, for a split share and, partly, for the parent row. Further groups
 * hold bill-of-material tree position, sheet material weights and waste, routing process timings
 * and per-resource detail lines, plus filter ids and a date range. Every property is a plain
 * pass-through to one private field with no validation or arithmetic, so totals and splits are
 * stored exactly as supplied.
 */
using System;

namespace TalraVia.DTO.Costing
{
    public class PCostingDetailAndSummaryReportDTO
    {
        #region Public Properties

        /// <summary>
        /// The region titled Public Properties also holds these private backing fields. Each field
        /// is reached only through its matching property, and a few fields have names that differ
        /// from their properties.
        /// </summary>
        private int itemid;
        private string itemcode;
        private string itemname;
        private int skuid;
        /// <summary>
        /// Step and Stage are two separate string fields that nothing here relates. The Stage
        /// property is declared first in the class even though its field comes later.
        /// </summary>
        private string step;
        /// <summary>
        /// PreviousSkuId goes with the Previous cost group, which repeats the five current cost
        /// heads and a total. Neither set is derived from the other.
        /// </summary>
        private int previousskuid;
        private string skucode;
        private string skuname;
        private string analysiscode;
        private string analysisname;
        private DateTime fromdate;
        private DateTime todate;
        private string nestingplancode;
        private string type;
        private string bomtype;
        private decimal quantity;
        private string itemcategorycode;
        private string itemcategoryname;
        private string uomcode;
        private decimal materialcost;
        private decimal processcostinhouse;
        private decimal processcostsubcontract;
        private decimal charges;
        private decimal revenue;
        /// <summary>
        /// Total is stored, not summed. With MaterialCost 100, ProcessCostInHouse 40,
        /// ProcessCostSubcontract 10, Charges 5 and Revenue 0, Total stays 0 until the filler
        /// assigns it, and whether revenue adds to or reduces the total is not decided in this
        /// class.
        /// </summary>
        private decimal total;
        private decimal previousmaterialcost;
        private decimal previousprocesscostinhouse;
        private decimal previousprocesscostsubcontract;
        private decimal previouscharges;
        private decimal previousrevenue;
        private decimal previoustotal;
        /// <summary>
        /// The All group repeats the same five cost heads and a total as a third parallel set. Its
        /// values are independent of the current and Previous sets.
        /// </summary>
        private decimal allmaterialcost;
        private decimal allprocesscostinhouse;
        private decimal allprocesscostsubcontract;
        private decimal allcharges;
        private decimal allrevenue;
        private decimal alltotal;
        /// <summary>
        /// ReportType accepts any int with no range check. An unset value reads as 0.
        /// </summary>
        private int reporttype;
        private string stage;
        private decimal productionqty;
        private string itemtypecode;
        private string itemtypename;
        private int slno;
        /// <summary>
        /// Level is a byte and holds 0 to 255. A cast from an int level wraps in an unchecked
        /// context, so 256 becomes 0.
        /// </summary>
        private byte level;
        /// <summary>
        /// The parent group repeats identity, quantity and unit for the parent row. Its cost fields
        /// cover only process, subcontract process, charges and revenue, plus previous process,
        /// charges and revenue, with no parent material cost or total.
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
        /// ParentProcessCost and ParentSubContractProcessCost are split, but the previous parent
        /// figures keep a single process cost with no subcontract counterpart.
        /// </summary>
        private decimal parentprocesscost;
        private decimal parentsubcontractprocesscost;
        private decimal parentcharges;
        private decimal parentrevenue;
        private decimal parentpreviousprocesscost;
        private decimal parentpreviouscharges;
        private decimal parentpreviousrevenue;
        private int uomid;
        private string uomname;
        private string itemortemplate;
        private decimal cost;
        /// <summary>
        /// mvalue backs the Value property. The field and property names differ, so a search by
        /// field name will not find the property.
        /// </summary>
        private decimal mvalue;
        /// <summary>
        /// TreeCode and LevelCode are free strings with no format check. Any ordering by tree
        /// position that uses them compares text.
        /// </summary>
        private string treecode;
        private string levelcode;
        /// <summary>
        /// The Split group is a fourth set of the five cost heads, stored as given.
        /// splitreveneucost backs SplitReveneuCost, which name-based binding must spell exactly as
        /// written.
        /// </summary>
        private decimal splitmaterialcost;
        private decimal splitprocesscostinhouse;
        private decimal splitprocesscostsubcontract;
        private decimal splitchargescost;
        private decimal splitreveneucost;
        /// <summary>
        /// FilterItemId and FilterSkuId are kept apart from ItemId and SkuId, so a row can carry
        /// filter ids that differ from its own ids. FromDate and ToDate are non-nullable DateTime
        /// values that read as MinValue when unset.
        /// </summary>
        private int filteritemid;
        private int filterskuid;
        private int sheetitemid;
        private string sheetitemcode;
        private string sheetitemname;
        /// <summary>
        /// Sheet weights are stored, not computed. Weight 2.5 with Quantity 4 leaves TotalWeight at
        /// 0 until the filler assigns 10, and the waste figures and SheetRate are likewise never
        /// derived here.
        /// </summary>
        private decimal sheetweight;
        private decimal weight;
        private decimal totalweight;
        private decimal totalwasteforitem;
        /// <summary>
        /// totalwasteforperquantity backs TotalWastePerQuantity. The field and property names
        /// differ.
        /// </summary>
        private decimal totalwasteforperquantity;
        private decimal sheetrate;
        private int processid;
        private string processcode;
        private string processname;
        private string locationtype;
        /// <summary>
        /// LotSize, SetupTime, ManufacturingTime and CycleTime are decimals with no unit of their
        /// own. TimeUom carries the unit only as text, and nothing here converts between units.
        /// </summary>
        private decimal lotsize;
        private decimal setuptime;
        private decimal manufacturingtime;
        private decimal cycletime;
        /// <summary>
        /// The detail group describes one resource line under a process. It has its own slno, unit
        /// and process ids, separate from the row-level Slno, UomId and ProcessId.
        /// </summary>
        private int detailslno;
        private string detailtype;
        private int detailresourcetypeid;
        private string detailresourcetypecode;
        private string detailresourcetypename;
        private decimal detailresourcecost;
        private int detailuomid;
        private string detailuomcode;
        private string detailuomname;
        private decimal detailnumber;
        private decimal detailworkload;
        /// <summary>
        /// DetailDuration is a string while DetailNumber and DetailWorkLoad are decimals, so a
        /// duration needs parsing before any arithmetic.
        /// </summary>
        private string detailduration;
        /// <summary>
        /// DetailValue is not computed from DetailNumber, DetailWorkLoad or DetailResourceCost.
        /// Each one holds only what was assigned.
        /// </summary>
        private decimal detailvalue;
        private int detailprocessid;
        private string detailprocesscode;
        private string detailprocessname;
        private int detailroutingoperationid;
        private string timeuom;

        /// <summary>
        /// Stage comes first among the properties, but its backing field is declared further down
        /// with the report-type fields.
        /// </summary>
        public string Stage
        {
            get { return stage; }
            set { stage = value; }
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

        public int SkuId
        {
            get { return skuid; }
            set { skuid = value; }
        }

        public int PreviousSkuId
        {
            get { return previousskuid; }
            set { previousskuid = value; }
        }

        public string Step
        {
            get { return step; }
            set { step = value; }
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
        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        public string BomType
        {
            get { return bomtype; }
            set { bomtype = value; }
        }

        public decimal Quantity
        {
            get { return quantity; }
            set { quantity = value; }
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

        public string UOMCode
        {
            get { return uomcode; }
            set { uomcode = value; }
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

        public int ReportType
        {
            get { return reporttype; }
            set { reporttype = value; }
        }

        public decimal ProductionQty
        {
            get { return productionqty; }
            set { productionqty = value; }
        }

        public int Slno
        {
            get { return slno; }
            set { slno = value; }
        }

        /// <summary>
        /// Setting Level needs a byte value, so callers holding an int level must cast it. Values
        /// above 255 wrap unless the cast is checked.
        /// </summary>
        public byte Level
        {
            get { return level; }
            set { level = value; }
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

        public int UomId
        {
            get { return uomid; }
            set { uomid = value; }
        }

        public string UomName
        {
            get { return uomname; }
            set { uomname = value; }
        }

        public string ItemOrTemplate
        {
            get { return itemortemplate; }
            set { itemortemplate = value; }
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


        /// <summary>
        /// FilterItemId defaults to 0 when unset, which is the same value as an ItemId that was
        /// never filled.
        /// </summary>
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
        /// SplitReveneuCost is the property name as written. Mappings by member name must use this
        /// spelling to fill it.
        /// </summary>
        public decimal SplitReveneuCost
        {
            get { return splitreveneucost; }
            set { splitreveneucost = value; }
        }

        public int SheetItemId
        {
            get { return sheetitemid; }
            set { sheetitemid = value; }
        }

        public string SheetItemCode
        {
            get { return sheetitemcode; }
            set { sheetitemcode = value; }
        }

        public string SheetItemName
        {
            get { return sheetitemname; }
            set { sheetitemname = value; }
        }

        public decimal SheetWeight
        {
            get { return sheetweight; }
            set { sheetweight = value; }
        }

        public decimal Weight
        {
            get { return weight; }
            set { weight = value; }
        }

        public decimal TotalWeight
        {
            get { return totalweight; }
            set { totalweight = value; }
        }

        public decimal TotalWasteForItem
        {
            get { return totalwasteforitem; }
            set { totalwasteforitem = value; }
        }

        /// <summary>
        /// TotalWastePerQuantity reads and writes totalwasteforperquantity, so the property and
        /// field names do not match word for word.
        /// </summary>
        public decimal TotalWastePerQuantity
        {
            get { return totalwasteforperquantity; }
            set { totalwasteforperquantity = value; }
        }

        public decimal SheetRate
        {
            get { return sheetrate; }
            set { sheetrate = value; }
        }

        public int ProcessId
        {
            get { return processid; }
            set { processid = value; }
        }

        public string ProcessCode
        {
            get { return processcode; }
            set { processcode = value; }
        }

        public string ProcessName
        {
            get { return processname; }
            set { processname = value; }
        }

        public string LocationType
        {
            get { return locationtype; }
            set { locationtype = value; }
        }

        public decimal LotSize
        {
            get { return lotsize; }
            set { lotsize = value; }
        }

        public decimal SetupTime
        {
            get { return setuptime; }
            set { setuptime = value; }
        }
        public decimal ManufacturingTime
        {
            get { return manufacturingtime; }
            set { manufacturingtime = value; }
        }

        public decimal CycleTime
        {
            get { return cycletime; }
            set { cycletime = value; }
        }

        public int DetailSlno
        {
            get { return detailslno; }
            set { detailslno = value; }
        }

        public string DetailType
        {
            get { return detailtype; }
            set { detailtype = value; }
        }
        public int DetailResourceTypeId
        {
            get { return detailresourcetypeid; }
            set { detailresourcetypeid = value; }
        }

        public string DetailResourceTypeCode
        {
            get { return detailresourcetypecode; }
            set { detailresourcetypecode = value; }
        }

        public string DetailResourceTypeName
        {
            get { return detailresourcetypename; }
            set { detailresourcetypename = value; }
        }

        public decimal DetailResourceCost
        {
            get { return detailresourcecost; }
            set { detailresourcecost = value; }
        }

        public int DetailUomId
        {
            get { return detailuomid; }
            set { detailuomid = value; }
        }

        public string DetailUomCode
        {
            get { return detailuomcode; }
            set { detailuomcode = value; }
        }

        public string DetailUomName
        {
            get { return detailuomname; }
            set { detailuomname = value; }
        }

        public decimal DetailNumber
        {
            get { return detailnumber; }
            set { detailnumber = value; }
        }

        public decimal DetailWorkLoad
        {
            get { return detailworkload; }
            set { detailworkload = value; }
        }

        /// <summary>
        /// The duration text is stored unchanged, with no check that it matches TimeUom or
        /// DetailUomCode.
        /// </summary>
        public string DetailDuration
        {
            get { return detailduration; }
            set { detailduration = value; }
        }

        public decimal DetailValue
        {
            get { return detailvalue; }
            set { detailvalue = value; }
        }

        public int DetailProcessId
        {
            get { return detailprocessid; }
            set { detailprocessid = value; }
        }

        public string DetailProcessCode
        {
            get { return detailprocesscode; }
            set { detailprocesscode = value; }
        }

        public string DetailProcessName
        {
            get { return detailprocessname; }
            set { detailprocessname = value; }
        }

        public int DetailRoutingOperationId
        {
            get { return detailroutingoperationid; }
            set { detailroutingoperationid = value; }
        }

        public string TimeUom
        {
            get { return timeuom; }
            set { timeuom = value; }
        }

        /// <summary>
        /// Cost and Value are two independent decimals. Setting one does not change the other, and
        /// neither is tied to Total.
        /// </summary>
        public decimal Cost
        {
            get { return cost; }
            set { cost = value; }
        }

        /// <summary>
        /// Value reads and writes mvalue rather than a field named value, because value is the
        /// setter's implicit parameter name.
        /// </summary>
        public decimal Value
        {
            get { return mvalue; }
            set { mvalue = value; }
        }

        /// <summary>
        /// ItemTypeCode and ItemTypeName are declared last among the properties, but their fields
        /// sit beside ProductionQty. Both are plain strings that default to null.
        /// </summary>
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
        #endregion
    }
}
