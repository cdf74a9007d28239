/*
 * Carries one row of an item cost sheet report. It holds item, SKU, category, type, group and unit
 * descriptors, the analysis and date range covered, BOM and duty-table details, and cost splits
 * per row (material, in-house process, subcontract process, charges, revenue, total). Next to
 * these sit All-prefixed totals and level values, plus a list of total rows in CostingTotal. Every
 * scalar is a plain get/set property with no calculation, so totals and percentages hold exactly
 * what was stored. CostingTotal starts as null, unlike the lists in CostingDTO.
 */
using System;
using System.Collections.Generic;

namespace TalraVia.DTO.Costing
{
    /// <summary>
    /// [Serializable] covers the costingtotal field declared at the end too, so a non-null
    /// CostingTotal is serialized with the row, and its list and element objects take part in the
    /// same serialization.
    /// </summary>
    [Serializable()]
    public class ItemCostSheetReportDTO
    {
        #region  Variables
        private int itemid;
        private string itemcode;
        private string itemname;
        private int skuid;
        /// <summary>
        /// PreviousSkuId is an independent int next to SkuId; nothing here relates the two, and
        /// both start at 0.
        /// </summary>
        private int previousskuid;
        private string skucode;
        private string skuname;
        private string analysiscode;
        private string analysisname;
        /// <summary>
        /// FromDate and ToDate default to DateTime.MinValue, and nothing checks that FromDate is
        /// not after ToDate.
        /// </summary>
        private DateTime fromdate;
        private DateTime todate;
        private string nestingplancode;
        /// <summary>
        /// Type, BomType and NestingPlanCode are free strings with no fixed set of values.
        /// </summary>
        private string type;
        private string bomtype;
        /// <summary>
        /// Quantity, ProductionQty and NetQuantity are separate decimals, none computed from
        /// another; setting Quantity to 5 leaves NetQuantity at its earlier value.
        /// </summary>
        private decimal quantity;
        private string itemcategorycode;
        private string itemcategoryname;
        private string uomcode;
        /// <summary>
        /// MaterialCost, ProcessCostInHouse, ProcessCostSubcontract, Charges and Revenue are
        /// independent of Total. With 100, 20, 10, 5 and 0 stored, Total still reads whatever was
        /// set, not 135.
        /// </summary>
        private decimal materialcost;
        private decimal processcostinhouse;
        private decimal processcostsubcontract;
        private decimal charges;
        private decimal revenue;
        private decimal total;
        /// <summary>
        /// The All-prefixed fields are a separate group of four (material cost, charges, revenue,
        /// total), with no in-house or subcontract counterparts, and they are not summed from the
        /// fields of the row.
        /// </summary>
        private decimal allmaterialcost;
        private decimal allcharges;
        private decimal allrevenue;
        private decimal alltotal;
        /// <summary>
        /// ReportType is a plain int; no enumeration is declared here, so any value is accepted.
        /// </summary>
        private int reporttype;
        private decimal productionqty;
        private string itemtypecode;
        private string itemtypename;
        private string itemgroupcode;
        private string itemgroupname;
        /// <summary>
        /// ValueLevel1Percentage is stored, not derived from ValueLevel1, so a value of 25 can sit
        /// beside a percentage of 0.
        /// </summary>
        private decimal valuelevel1;
        private decimal valuelevel1percentage;
        /// <summary>
        /// Level is a byte from 0 to 255; a larger int needs a cast that wraps in an unchecked
        /// context, e.g. 300 becomes 44.
        /// </summary>
        private byte level;
        /// <summary>
        /// MValue, ProductMaterialCost and MaterialCost are three distinct decimal fields, and
        /// setting one leaves the others unchanged.
        /// </summary>
        private decimal mvalue;
        private decimal productmaterialcost;
        /// <summary>
        /// ChildUOM is a separate string from UOMCode, and nothing keeps the two alike.
        /// </summary>
        private string childuom;
        /// <summary>
        /// The duty-table pair and the GST duty-table pair each hold a code and a name as strings,
        /// filled independently of each other.
        /// </summary>
        private string dutytablecode;
        private string dutytablename;
        private string gstdutytablecode;
        private string gstdutytablename;
        /// <summary>
        /// itemmrprate and mrprate back two separate properties, ItemMRPRate and MRPRate; writing
        /// one never changes the other.
        /// </summary>
        private decimal itemmrprate;
        /// <summary>
        /// The BOM version appears twice, as the string BOMVersionName and as the int BOMVersion,
        /// and the two are not kept in step.
        /// </summary>
        private string bomversionname;
        /// <summary>
        /// BOMItemId, BOMItemCode, BOMItemName and BOMSKUId describe a second item next to ItemId,
        /// ItemCode, ItemName and SkuId, with no link between the two groups.
        /// </summary>
        private int bomitemid;
        private string bomitemcode;
        private string bomitemname;
        private int bomskuid;
        private decimal netquantity;
        private decimal weight;
        private decimal mrprate;
        private int bomversion;
        private int itemtypeid;
        /// <summary>
        /// CostAnalysisId is an int apart from the AnalysisCode and AnalysisName strings; setting
        /// one does not fill the others.
        /// </summary>
        private int costanalysisid;
        #endregion

        #region Constructors
        public ItemCostSheetReportDTO()
        {

        }
        #endregion

        #region DTOProperties

        /// <summary>
        /// The properties do not follow the order of the fields; the field list above is the
        /// quicker map of what the row holds.
        /// </summary>
        public string ItemGroupCode
        {
            get
            {
                return itemgroupcode;
            }
            set
            {
                itemgroupcode = value;
            }
        }
        public string ItemGroupName
        {
            get
            {
                return itemgroupname;
            }
            set
            {
                itemgroupname = value;
            }
        }
        public decimal ValueLevel1
        {
            get
            {
                return valuelevel1;
            }
            set
            {
                valuelevel1 = value;
            }
        }
        public decimal ValueLevel1Percentage
        {
            get
            {
                return valuelevel1percentage;
            }
            set
            {
                valuelevel1percentage = value;
            }
        }
        public int ItemId
        {
            get
            {
                return itemid;
            }
            set
            {
                itemid = value;
            }
        }

        public string ItemCode
        {
            get
            {
                return itemcode;
            }
            set
            {
                itemcode = value;
            }
        }

        public string ItemName
        {
            get
            {
                return itemname;
            }
            set
            {
                itemname = value;
            }
        }

        public int SkuId
        {
            get
            {
                return skuid;
            }
            set
            {
                skuid = value;
            }
        }
        public int PreviousSkuId
        {
            get
            {
                return previousskuid;
            }
            set
            {
                previousskuid = value;
            }
        }

        public string SkuCode
        {
            get
            {
                return skucode;
            }
            set
            {
                skucode = value;
            }
        }

        public string SkuName
        {
            get
            {
                return skuname;
            }
            set
            {
                skuname = value;
            }
        }

        public string AnalysisCode
        {
            get
            {
                return analysiscode;
            }
            set
            {
                analysiscode = value;
            }
        }

        public string AnalysisName
        {
            get
            {
                return analysisname;
            }
            set
            {
                analysisname = value;
            }
        }

        public DateTime FromDate
        {
            get
            {
                return fromdate;
            }
            set
            {
                fromdate = value;
            }
        }

        public DateTime ToDate
        {
            get
            {
                return todate;
            }
            set
            {
                todate = value;
            }
        }

        public string NestingPlanCode
        {
            get
            {
                return nestingplancode;
            }
            set
            {
                nestingplancode = value;
            }
        }

        public string Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }

        public string BomType
        {
            get
            {
                return bomtype;
            }
            set
            {
                bomtype = value;
            }
        }

        public decimal Quantity
        {
            get
            {
                return quantity;
            }
            set
            {
                quantity = value;
            }
        }

        public string ItemCategoryCode
        {
            get
            {
                return itemcategorycode;
            }
            set
            {
                itemcategorycode = value;
            }
        }

        public string ItemCategoryName
        {
            get
            {
                return itemcategoryname;
            }
            set
            {
                itemcategoryname = value;
            }
        }

        public string UOMCode
        {
            get
            {
                return uomcode;
            }
            set
            {
                uomcode = value;
            }
        }

        public decimal MaterialCost
        {
            get
            {
                return materialcost;
            }
            set
            {
                materialcost = value;
            }
        }

        public decimal ProcessCostInHouse
        {
            get
            {
                return processcostinhouse;
            }
            set
            {
                processcostinhouse = value;
            }
        }

        public decimal ProcessCostSubcontract
        {
            get
            {
                return processcostsubcontract;
            }
            set
            {
                processcostsubcontract = value;
            }
        }

        public decimal Charges
        {
            get
            {
                return charges;
            }
            set
            {
                charges = value;
            }
        }

        public decimal Revenue
        {
            get
            {
                return revenue;
            }
            set
            {
                revenue = value;
            }
        }

        public decimal Total
        {
            get
            {
                return total;
            }
            set
            {
                total = value;
            }
        }

        public decimal AllMaterialCost
        {
            get
            {
                return allmaterialcost;
            }
            set
            {
                allmaterialcost = value;
            }
        }

        public decimal AllCharges
        {
            get
            {
                return allcharges;
            }
            set
            {
                allcharges = value;
            }
        }

        public decimal AllRevenue
        {
            get
            {
                return allrevenue;
            }
            set
            {
                allrevenue = value;
            }
        }

        public decimal AllTotal
        {
            get
            {
                return alltotal;
            }
            set
            {
                alltotal = value;
            }
        }

        public int ReportType
        {
            get
            {
                return reporttype;
            }
            set
            {
                reporttype = value;
            }
        }

        public decimal ProductionQty
        {
            get
            {
                return productionqty;
            }
            set
            {
                productionqty = value;
            }
        }

        public string ItemTypeCode
        {
            get
            {
                return itemtypecode;
            }
            set
            {
                itemtypecode = value;
            }
        }

        public string ItemTypeName
        {
            get
            {
                return itemtypename;
            }
            set
            {
                itemtypename = value;
            }
        }


        public byte Level
        {
            get
            {
                return level;
            }
            set
            {
                level = value;
            }
        }

        public decimal MValue
        {
            get
            {
                return mvalue;
            }
            set
            {
                mvalue = value;
            }
        }

        public decimal ProductMaterialCost
        {
            get
            {
                return productmaterialcost;
            }
            set
            {
                productmaterialcost = value;
            }
        }

        public string ChildUOM
        {
            get
            {
                return childuom;
            }
            set
            {
                childuom = value;
            }
        }

        public string DutyTableCode
        {
            get
            {
                return dutytablecode;
            }
            set
            {
                dutytablecode = value;
            }
        }

        public string DutyTableName
        {
            get
            {
                return dutytablename;
            }
            set
            {
                dutytablename = value;
            }
        }

        public string GSTDutyTableCode
        {
            get
            {
                return gstdutytablecode;
            }
            set
            {
                gstdutytablecode = value;
            }
        }

        public string GSTDutyTableName
        {
            get
            {
                return gstdutytablename;
            }
            set
            {
                gstdutytablename = value;
            }
        }

        public decimal ItemMRPRate
        {
            get
            {
                return itemmrprate;
            }
            set
            {
                itemmrprate = value;
            }
        }

        public string BOMVersionName
        {
            get
            {
                return bomversionname;
            }
            set
            {
                bomversionname = value;
            }
        }

        public int CostAnalysisId
        {
            get
            {
                return costanalysisid;
            }
            set
            {
                costanalysisid = value;
            }
        }

        public int BOMVersion
        {
            get
            {
                return bomversion;
            }
            set
            {
                bomversion = value;
            }
        }

        public int BOMItemId
        {
            get
            {
                return bomitemid;
            }
            set
            {
                bomitemid = value;
            }
        }

        public string BOMItemCode
        {
            get
            {
                return bomitemcode;
            }
            set
            {
                bomitemcode = value;
            }
        }

        public string BOMItemName
        {
            get
            {
                return bomitemname;
            }
            set
            {
                bomitemname = value;
            }
        }

        public int BOMSKUId
        {
            get
            {
                return bomskuid;
            }
            set
            {
                bomskuid = value;
            }
        }

        public decimal NetQuantity
        {
            get
            {
                return netquantity;
            }
            set
            {
                netquantity = value;
            }
        }

        public decimal Weight
        {
            get
            {
                return weight;
            }
            set
            {
                weight = value;
            }
        }

        public decimal MRPRate
        {
            get
            {
                return mrprate;
            }
            set
            {
                mrprate = value;
            }
        }

        public int ItemTypeId
        {
            get
            {
                return itemtypeid;
            }
            set
            {
                itemtypeid = value;
            }
        }
        #endregion

        #region Costing total        
        /// <summary>
        /// costingtotal has no initializer, so CostingTotal returns null until something assigns
        /// it; iterating it before then throws NullReferenceException.
        /// </summary>
        private IList<ItemCostSheetReportDTOTotalDTO> costingtotal;
        /// <summary>
        /// The declared type is IList, so any implementation can be assigned, including an array;
        /// calling Add on an assigned array throws NotSupportedException.
        /// </summary>
        public IList<ItemCostSheetReportDTOTotalDTO> CostingTotal
        {
            get
            {
                return costingtotal;
            }
            set
            {
                costingtotal = value;
            }
        }
        #endregion
    }
}
