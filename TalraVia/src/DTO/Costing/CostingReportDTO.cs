/*
 * Holds the figures for one costing result as a plain mutable object. It carries identifiers for
 * an item and SKU, a date range, quantities, three parallel sets of six cost and revenue figures
 * (unprefixed, Previous and All), version labels and six lists of nested rows. Every public
 * property reads or writes exactly one private field with no check, conversion or calculation, so
 * whatever a caller stores is what every later reader sees. The class fills in nothing itself:
 * numbers start at 0, strings and lists at null and both dates at DateTime.MinValue, and values
 * reach the object only through its setters.
 */
using System;
using System.Collections.Generic;

namespace TalraVia.DTO.Costing
{
    /// <summary>
    /// No constructor is declared, so only the implicit parameterless one exists, and a new
    /// instance carries only default values until each property is assigned. Instances compare by
    /// reference, since no equality members are overridden here.
    /// </summary>
    public class CostingReportDTO
    {
        /// <summary>
        /// The item and SKU identifiers are independent values. Setting ItemId does not touch
        /// ItemCode or ItemName, so a caller that changes one must also set the matching code and
        /// name, or the object will describe two different records at once.
        /// </summary>
        int itemid;
        string itemcode;
        string itemname;
        int skuid;
        /// <summary>
        /// PreviousSkuId sits next to SkuId as a separate value. It starts at 0, and nothing in
        /// this class links it to SkuId or to the Previous cost figures further down.
        /// </summary>
        int previousskuid;
        string skucode;
        string skuname;
        string analysiscode;
        string analysisname;
        /// <summary>
        /// Both dates default to DateTime.MinValue when left unset. Each date is stored as given,
        /// including its Kind, and any ordering between FromDate and ToDate is left to whoever
        /// fills the object.
        /// </summary>
        DateTime fromdate;
        DateTime todate;
        string nestingplancode;
        /// <summary>
        /// Type and BomType are free strings here, while TCostingProcessReportDTO in this document
        /// keeps its Type as an int. Code that moves a type value between the two classes must
        /// convert it rather than assign it.
        /// </summary>
        string type;
        string bomtype;
        /// <summary>
        /// Quantity and ProductionQty further down are separate decimals. Setting one leaves the
        /// other unchanged, and neither is used to scale the cost fields.
        /// </summary>
        decimal quantity;
        string itemcategorycode;
        string itemcategoryname;
        string uomcode;
        /// <summary>
        /// The first block of six decimals holds the unprefixed figures, and Total is not computed
        /// from the five values before it. With MaterialCost 100, ProcessCostInHouse 40,
        /// ProcessCostSubcontract 10, Charges 5 and Revenue 20, Total still reads whatever was last
        /// assigned, or 0 if nothing was.
        /// </summary>
        decimal materialcost;
        decimal processcostinhouse;
        decimal processcostsubcontract;
        decimal charges;
        decimal revenue;
        decimal total;
        /// <summary>
        /// The Previous block mirrors the first block field for field. Its values are stored
        /// independently, so copying a current result into it takes six separate assignments.
        /// </summary>
        decimal previousmaterialcost;
        decimal previousprocesscostinhouse;
        decimal previousprocesscostsubcontract;
        decimal previouscharges;
        decimal previousrevenue;
        decimal previoustotal;
        /// <summary>
        /// The All block is a third copy of the same six figures. The class does not add the
        /// current and previous blocks into it, so AllTotal stays 0 until it is set directly.
        /// </summary>
        decimal allmaterialcost;
        decimal allprocesscostinhouse;
        decimal allprocesscostsubcontract;
        decimal allcharges;
        decimal allrevenue;
        decimal alltotal;
        /// <summary>
        /// ReportType accepts any int with no range check, and an object on which it was never set
        /// reports 0.
        /// </summary>
        int reporttype;
        decimal productionqty;
        string itemtypecode;
        string itemtypename;
        /// <summary>
        /// BOMVersion is a string while RoutingVersion is a 16-bit short, so the two version values
        /// cannot be assigned to one another without conversion.
        /// </summary>
        string bomversion;
        /// <summary>
        /// A short holds -32768 to 32767. Assigning an int to it needs an explicit cast, and in the
        /// default unchecked context a cast of 40000 stores -25536.
        /// </summary>
        short routingversion;

        /// <summary>
        /// The six lists start as null. A caller that iterates MaterialNormal or any sibling list
        /// before it is assigned gets a NullReferenceException, so readers must check for null
        /// unless the filler always assigns a list, even an empty one.
        /// </summary>
        IList<ProcessDetailExpandedReportDTO> materialnormal;
        IList<ProcessDetailExpandedReportDTO> materialnormalexpanded;
        IList<ProcessDetailExpandedReportDTO> materialdetail;
        IList<ProcessDetailExpandedReportDTO> materialdetailexpanded;
        /// <summary>
        /// CostingDetail takes CostingForNestingItemDTO rows. ProcessCost takes
        /// ProcessCostReportDTO rows, the class defined next in this document.
        /// </summary>
        IList<CostingForNestingItemDTO> costingdetail;
        IList<ProcessCostReportDTO> processcost;

        public int ItemId
        {
            // DebuggerStepThrough tells the debugger to step over this accessor rather than into
            // it. The same attribute sits on every getter and setter in this document, so stepping
            // through code that fills these objects does not stop inside them.
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.itemid;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.itemid = value;
            }
        }
        public string ItemCode
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.itemcode;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.itemcode = value;
            }
        }
        public string ItemName
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.itemname;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.itemname = value;
            }
        }
        public int SkuId
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.skuid;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.skuid = value;
            }
        }
        public int PreviousSkuId
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.previousskuid;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.previousskuid = value;
            }
        }
        public string SkuCode
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.skucode;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.skucode = value;
            }
        }
        public string SkuName
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.skuname;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.skuname = value;
            }
        }
        /// <summary>
        /// AnalysisCode and AnalysisName pair up the same way as the item and SKU codes and names.
        /// Both start null, so any string operation on them needs a null check whenever the filler
        /// skipped them.
        /// </summary>
        public string AnalysisCode
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.analysiscode;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.analysiscode = value;
            }
        }
        public string AnalysisName
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.analysisname;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.analysisname = value;
            }
        }
        public DateTime FromDate
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.fromdate;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.fromdate = value;
            }
        }
        public DateTime ToDate
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.todate;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.todate = value;
            }
        }
        public string NestingPlanCode
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.nestingplancode;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.nestingplancode = value;
            }
        }
        public string Type
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.type;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.type = value;
            }
        }
        public string BomType
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.bomtype;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.bomtype = value;
            }
        }
        public decimal Quantity
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.quantity;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.quantity = value;
            }
        }
        public string ItemCategoryCode
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.itemcategorycode;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.itemcategorycode = value;
            }
        }
        public string ItemCategoryName
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.itemcategoryname;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.itemcategoryname = value;
            }
        }
        /// <summary>
        /// UOMCode is the only unit field in this class, and it is a code string. There is no unit
        /// id here, unlike TCostingMaterialReportDTO, which carries both UOMId and UOMCode.
        /// </summary>
        public string UOMCode
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.uomcode;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.uomcode = value;
            }
        }
        /// <summary>
        /// Decimal keeps base-10 amounts exact, so a cost of 0.10 added ten times by a consumer
        /// sums to exactly 1.00, which a double would not guarantee. No rounding is applied on set.
        /// </summary>
        public decimal MaterialCost
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.materialcost;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.materialcost = value;
            }
        }
        public decimal ProcessCostInHouse
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.processcostinhouse;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.processcostinhouse = value;
            }
        }
        public decimal ProcessCostSubcontract
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.processcostsubcontract;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.processcostsubcontract = value;
            }
        }
        public decimal Charges
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.charges;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.charges = value;
            }
        }
        public decimal Revenue
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.revenue;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.revenue = value;
            }
        }
        public decimal Total
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.total;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.total = value;
            }
        }
        public decimal PreviousMaterialCost
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.previousmaterialcost;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.previousmaterialcost = value;
            }
        }
        public decimal PreviousProcessCostInHouse
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.previousprocesscostinhouse;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.previousprocesscostinhouse = value;
            }
        }
        public decimal PreviousProcessCostSubcontract
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.previousprocesscostsubcontract;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.previousprocesscostsubcontract = value;
            }
        }
        public decimal PreviousCharges
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.previouscharges;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.previouscharges = value;
            }
        }
        public decimal PreviousRevenue
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.previousrevenue;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.previousrevenue = value;
            }
        }
        public decimal PreviousTotal
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.previoustotal;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.previoustotal = value;
            }
        }
        public decimal AllMaterialCost
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.allmaterialcost;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.allmaterialcost = value;
            }
        }
        public decimal AllProcessCostInHouse
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.allprocesscostinhouse;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.allprocesscostinhouse = value;
            }
        }
        public decimal AllProcessCostSubcontract
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.allprocesscostsubcontract;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.allprocesscostsubcontract = value;
            }
        }
        public decimal AllCharges
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.allcharges;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.allcharges = value;
            }
        }
        public decimal AllRevenue
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.allrevenue;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.allrevenue = value;
            }
        }
        public decimal AllTotal
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.alltotal;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.alltotal = value;
            }
        }        
        public int ReportType
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.reporttype;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.reporttype = value;
            }
        }       
        public decimal ProductionQty
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.productionqty;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.productionqty = value;
            }
        }       
        /// <summary>
        /// ItemTypeCode and ItemTypeName also appear on ProcessCostReportDTO. Each class keeps its
        /// own copy, so setting one does not update the other.
        /// </summary>
        public string ItemTypeCode
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.itemtypecode;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.itemtypecode = value;
            }
        }
        public string ItemTypeName
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.itemtypename;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.itemtypename = value;
            }
        }
        public string BOMVersion
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.bomversion;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.bomversion = value;
            }
        }        
        /// <summary>
        /// RoutingVersion is declared as Int16, the same type as the short field behind it, so no
        /// conversion happens inside the accessors.
        /// </summary>
        public Int16 RoutingVersion
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.routingversion;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.routingversion = value;
            }
        }
       
        /// <summary>
        /// The setter stores the caller's list reference itself, not a copy. Rows added to that
        /// list afterwards, whether by the caller or by a reader of this property, appear through
        /// both.
        /// </summary>
        public IList<ProcessDetailExpandedReportDTO> MaterialNormal
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.materialnormal;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.materialnormal = value;
            }
        }
        /// <summary>
        /// MaterialNormal and MaterialNormalExpanded share the element type
        /// ProcessDetailExpandedReportDTO, as do MaterialDetail and MaterialDetailExpended. Each
        /// pair uses two separate fields, and nothing here derives the expanded list from the plain
        /// one.
        /// </summary>
        public IList<ProcessDetailExpandedReportDTO> MaterialNormalExpanded
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.materialnormalexpanded;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.materialnormalexpanded = value;
            }
        }
        public IList<ProcessDetailExpandedReportDTO> MaterialDetail
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.materialdetail;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.materialdetail = value;
            }
        }
        /// <summary>
        /// MaterialDetailExpended is backed by the materialdetailexpanded field, so a text search
        /// for either spelling finds only one side of the pair.
        /// </summary>
        public IList<ProcessDetailExpandedReportDTO> MaterialDetailExpended
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.materialdetailexpanded;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.materialdetailexpanded = value;
            }
        }
        public IList<CostingForNestingItemDTO> CostingDetail
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.costingdetail;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.costingdetail = value;
            }
        }
        public IList<ProcessCostReportDTO> ProcessCost
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.processcost;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.processcost = value;
            }
        }      
    }
}
