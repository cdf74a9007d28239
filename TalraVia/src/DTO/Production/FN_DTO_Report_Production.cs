/*
 * Holds the rows of several production and work-order reports as plain data carriers. Each class
 * derives from ReportPaginationDTO and adds only private fields behind public get/set properties.
 * No class here computes, validates or converts anything: every setter stores its value as given
 * and every getter returns it unchanged, so balances, variances, totals, costs and durations must
 * be filled in by whoever builds the object. The classes share no state and need no call order. An
 * unset member keeps its C# default, which is 0 for numbers, null for strings and
 * DateTime.MinValue for dates. Only WorkOrderIssueRegisterDTO starts with a non-default member, an
 * empty list.
 */
using System;
using System.Collections.Generic;
using Evrenia.DevadminDAL.DTO.Base;
using TalraVia.DTO.MMHead;

namespace TalraVia.DTO.Production
{
    /// <summary>
    /// Report row keyed by work order and indent. It holds item and SKU identity together with
    /// order, produced, required, issued and variance quantities and an issued-status text.
    /// Quantities are decimal, so sums of fractional amounts such as 0.1 + 0.2 come out exactly
    /// 0.3, with no binary rounding error.
    /// </summary>
    public class WOIssuedStatusReportDTD : ReportPaginationDTO
    {
        #region Private
        /// <summary>
        /// The Detail* fields form a second item and SKU identity for the row, separate from itemid
        /// through skuname below. Whoever fills the row must set both groups, because neither is
        /// copied from the other.
        /// </summary>
        private int detailitemid;
        private string detailitemcode;
        private string detailitemname;
        private int detailskuid;
        private string detailskucode;
        private string detailskuname;
        private int itemid;
        private string itemcode;
        private string itemname;
        private int skuid;
        private string skucode;
        private string skuname;
        /// <summary>
        /// Stored as given. No code here keeps it equal to a difference of the other quantities, so
        /// a caller that changes OrderQuantity or IssueQuantity must reset this value too.
        /// </summary>
        private decimal pendingquantity;
        private string workordernumber;
        /// <summary>
        /// When unset, this reads DateTime.MinValue (01/01/0001 00:00:00) rather than null, because
        /// DateTime is a value type. Code that needs a "no date" case must compare against that
        /// value.
        /// </summary>
        private System.DateTime workorderdate;
        private int indentdetailid;
        private string materialtype;
        private int allotedobjectid;
        private decimal orderquantity;
        private decimal producedquantity;
        /// <summary>
        /// The per-unit figure is kept apart from requiredquantity. For example,
        /// RequiredPerQuantity 2.5 with OrderQuantity 40 does not make RequiredQuantity 100 here;
        /// the caller sets each one.
        /// </summary>
        private decimal requiredperquantity;
        private decimal requiredquantity;
        private decimal issuequantity;
        private decimal indentfinalquantity;
        /// <summary>
        /// Accepts any decimal, negative included, because the setter has no range check.
        /// </summary>
        private decimal variancequantity;
        /// <summary>
        /// Free text that the setter accepts even when null or empty; nothing here ties it to the
        /// quantities above.
        /// </summary>
        private string issuedstatus;
        private string indentnumber;
        private DateTime indentdate;
        private int combineindentid;
        #endregion

        #region Public
        public int CombineIndentId { get { return combineindentid; } set { combineindentid = value; } }
        public string IndentNumber { get { return indentnumber; } set { indentnumber = value; } }
        public DateTime IndentDate { get { return indentdate; } set { indentdate = value; } }

        public string WorkOrderNumber { get { return workordernumber; } set { workordernumber = value; } }
        public DateTime WorkOrderDate { get { return workorderdate; } set { workorderdate = value; } }

        public int DetailItemId { get { return detailitemid; } set { detailitemid = value; } }
        public string DetailItemCode { get { return detailitemcode; } set { detailitemcode = value; } }
        public string DetailItemName { get { return detailitemname; } set { detailitemname = value; } }
        public int DetailSKUId { get { return detailskuid; } set { detailskuid = value; } }
        public string DetailSKUCode { get { return detailskucode; } set { detailskucode = value; } }
        public string DetailSKUName { get { return detailskuname; } set { detailskuname = value; } }
        public int ItemId { get { return itemid; } set { itemid = value; } }
        public string ItemCode { get { return itemcode; } set { itemcode = value; } }
        public string ItemName { get { return itemname; } set { itemname = value; } }
        public int SKUId { get { return skuid; } set { skuid = value; } }
        public string SKUCode { get { return skucode; } set { skucode = value; } }
        public string SKUName { get { return skuname; } set { skuname = value; } }
        public int IndentDetailId { get { return indentdetailid; } set { indentdetailid = value; } }
        public int AllotedObjectId { get { return allotedobjectid; } set { allotedobjectid = value; } }


        public decimal PendingQuantity { get { return pendingquantity; } set { pendingquantity = value; } }
        public string MaterialType { get { return materialtype; } set { materialtype = value; } }
        public decimal OrderQuantity { get { return orderquantity; } set { orderquantity = value; } }
        public decimal ProducedQuantity { get { return producedquantity; } set { producedquantity = value; } }
        public decimal RequiredPerQuantity { get { return requiredperquantity; } set { requiredperquantity = value; } }
        public decimal RequiredQuantity { get { return requiredquantity; } set { requiredquantity = value; } }
        public decimal IssueQuantity { get { return issuequantity; } set { issuequantity = value; } }
        public decimal IndentFinalQuantity { get { return indentfinalquantity; } set { indentfinalquantity = value; } }
        public decimal VarianceQuantity { get { return variancequantity; } set { variancequantity = value; } }
        public string IssuedStatus { get { return issuedstatus; } set { issuedstatus = value; } }

        #endregion
    }
    /// <summary>
    /// Stock-transfer report row per indent, item and SKU. Balance is an independent field: setting
    /// FinalQuantity to 100 and Issued to 60 leaves Balance at its old value (0 on a fresh object)
    /// until 40 is stored explicitly.
    /// </summary>
    public class WOPlanStockTransferReportDTO : ReportPaginationDTO
    {
        #region Private
        private int indentid;
        private string indentnumber;
        private System.DateTime indentdate;
        private int itemid;
        private string itemcode;
        private string itemname;
        private int skuid;
        private string skucode;
        private string skuname;
        private decimal finalquantity;
        private decimal issued;
        private decimal balance;
        #endregion
        #region Public
        public int IndentId { get { return indentid; } set { indentid = value; } }
        public string IndentNumber { get { return indentnumber; } set { indentnumber = value; } }
        public DateTime IndentDate { get { return indentdate; } set { indentdate = value; } }
        public string ItemCode { get { return itemcode; } set { itemcode = value; } }
        public string ItemName { get { return itemname; } set { itemname = value; } }
        public int ItemId { get { return itemid; } set { itemid = value; } }
        public string SKUCode { get { return skucode; } set { skucode = value; } }
        public string SKUName { get { return skuname; } set { skuname = value; } }
        public int SKUId { get { return skuid; } set { skuid = value; } }
        public decimal FinalQuantity { get { return finalquantity; } set { finalquantity = value; } }
        public decimal Issued { get { return issued; } set { issued = value; } }
        public decimal Balance { get { return balance; } set { balance = value; } }
        #endregion
    }
    /// <summary>
    /// Quality report row that pairs one production record (number, dates, good, rejected, rework
    /// and other quantities) with one measured parameter and its work center, SKU, unit of measure
    /// and LOV type. The properties use full get/set blocks, but they behave like the one-line ones
    /// elsewhere. Whether or not the `this.` prefix is used, each one refers to the same private
    /// field.
    /// </summary>
    public class WOProductionWithQualityParameterDTO : ReportPaginationDTO

    {
        #region Private
        private string productionnumber;
        private System.DateTime productiondate;
        private string indentnumber;
        private System.DateTime indentdate;
        private string itemcode;
        private string itemname;
        private int itemid;
        private decimal productionquantity;
        private decimal goodquantity;
        private decimal rejectedquantity;
        private decimal reworkquantity;
        private decimal otherquantity;
        /// <summary>
        /// Held as one decimal with no sign or range check, so negative and positive values are
        /// both accepted. Nothing here computes it from ProductionQuantity and the split
        /// quantities.
        /// </summary>
        private decimal excessshortageqty;

        private string parametercode;
        private string parametername;
        /// <summary>
        /// Standard, Actual, Minimum and Maximum are stored independently. Nothing enforces Minimum
        /// &lt;= Maximum or checks Actual against the band, so Actual 12.4 with Minimum 10 and
        /// Maximum 12 is accepted as is, and ParameterStatus is not updated from it.
        /// </summary>
        private decimal standard;
        private decimal actual;
        private decimal minimum;
        private decimal maximum;
        private int parameterid;
        private string remarks;
        /// <summary>
        /// These four dates are DateTime, while the matching starttime, endtime, prodstarttime and
        /// prodendtime fields below are plain ints. The class never merges a date with its int
        /// time, so the two halves of each moment are set and read separately.
        /// </summary>
        private System.DateTime startdate;
        private System.DateTime enddate;
        private System.DateTime prodstartdate;
        private System.DateTime prodenddate;
        /// <summary>
        /// The transaction type and the LOV type are each held as code and name strings, with
        /// lovtypeid as an int. Nothing looks up a name from its code, so the pair can disagree if
        /// only one is set.
        /// </summary>
        private string biztransactiontypecode;
        private string biztransactiontypename;
        private string lovtypecode;
        private string lovtypename;
        private int lovtypeid;
        /// <summary>
        /// An int, so an unset sample number reads 0, which cannot be told apart from an explicit
        /// 0.
        /// </summary>
        private int samplenumber;
        private int workcenterid;
        private string workcentercode;
        private string workcentername;
        private int skuid;
        private string skucode;
        private string skuname;
        /// <summary>
        /// These ints have no unit or range check in this class; any int, negative included, is
        /// stored as given.
        /// </summary>
        private int starttime;
        private int endtime;
        private int prodstarttime;
        private int prodendtime;

        /// <summary>
        /// The unit-of-measure code and name are two plain strings; setting one leaves the other
        /// unchanged.
        /// </summary>
        private string uomcode;
        private string uomname;
        /// <summary>
        /// Status text stored as given. It is not computed from Actual against Minimum and Maximum.
        /// </summary>
        private string parameterstatus;
        #endregion
        public int WorkCenterId
        {
            get
            {
                return workcenterid;
            }
            set
            {
                this.workcenterid = value;
            }
        }

        public string WorkCenterCode
        {
            get
            {
                return workcentercode;
            }
            set
            {
                this.workcentercode = value;
            }
        }

        public string WorkCenterName
        {
            get
            {
                return workcentername;
            }
            set
            {
                this.workcentername = value;
            }
        }
        public int SKUId
        {
            get
            {
                return skuid;
            }
            set
            {
                this.skuid = value;
            }
        }

        public string SKUCode
        {
            get
            {
                return skucode;
            }
            set
            {
                this.skucode = value;
            }
        }

        public string SKUName
        {
            get
            {
                return skuname;
            }
            set
            {
                this.skuname = value;
            }
        }
        public System.DateTime StartDate
        {
            get
            {
                return startdate;
            }
            set
            {
                this.startdate = value;
            }
        }

        public System.DateTime EndDate
        {
            get
            {
                return enddate;
            }
            set
            {
                this.enddate = value;
            }
        }

        /// <summary>
        /// Only the int part of the start; reading a full start moment takes both StartDate and
        /// StartTime.
        /// </summary>
        public int StartTime
        {
            get
            {
                return starttime;
            }
            set
            {
                this.starttime = value;
            }
        }

        public int EndTime
        {
            get
            {
                return endtime;
            }
            set
            {
                this.endtime = value;
            }
        }
        public int ProdStartTime
        {
            get
            {
                return prodstarttime;
            }
            set
            {
                this.prodstarttime = value;
            }
        }

        public int ProdEndTime
        {
            get
            {
                return prodendtime;
            }
            set
            {
                this.prodendtime = value;
            }
        }


        public int SampleNumber
        {
            get
            {
                return samplenumber;
            }
            set
            {
                this.samplenumber = value;
            }
        }

        public int LOVTypeId
        {
            get
            {
                return lovtypeid;
            }
            set
            {
                this.lovtypeid = value;
            }
        }

        public string LOVTypeCode
        {
            get
            {
                return lovtypecode;
            }
            set
            {
                this.lovtypecode = value;
            }
        }

        public string LOVTypeName
        {
            get
            {
                return lovtypename;
            }
            set
            {
                this.lovtypename = value;
            }
        }
        public string BiztransactionTypeCode
        {
            get
            {
                return biztransactiontypecode;
            }
            set
            {
                this.biztransactiontypecode = value;
            }
        }

        public string BiztransactionTypeName
        {
            get
            {
                return biztransactiontypename;
            }
            set
            {
                this.biztransactiontypename = value;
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
                this.itemid = value;
            }
        }
        public string ItemCode
        {
            get
            {
                return this.itemcode;
            }
            set
            {
                this.itemcode = value;
            }
        }
        public string ItemName
        {
            get
            {
                return this.itemname;
            }
            set
            {
                this.itemname = value;
            }
        }

        public decimal ProductionQuantity
        {
            get
            {
                return productionquantity;
            }
            set
            {
                this.productionquantity = value;
            }
        }
        public decimal GoodQuantity
        {
            get
            {
                return goodquantity;
            }
            set
            {
                this.goodquantity = value;
            }
        }

        public decimal RejectedQuantity
        {
            get
            {
                return rejectedquantity;
            }
            set
            {
                this.rejectedquantity = value;
            }
        }
        public decimal ReworkQuantity
        {
            get
            {
                return reworkquantity;
            }
            set
            {
                this.reworkquantity = value;
            }
        }
        public decimal OtherQuantity
        {
            get
            {
                return otherquantity;
            }
            set
            {
                this.otherquantity = value;
            }
        }
        public decimal ExcessShortageQty
        {
            get
            {
                return excessshortageqty;
            }
            set
            {
                this.excessshortageqty = value;
            }
        }
        public string ProductionNumber
        {
            get
            {
                return productionnumber;
            }
            set
            {
                this.productionnumber = value;
            }
        }

        public string IndentNumber
        {
            get
            {
                return indentnumber;
            }
            set
            {
                this.indentnumber = value;
            }
        }
        public System.DateTime IndentDate
        {
            get
            {
                return indentdate;
            }
            set
            {
                this.indentdate = value;
            }
        }

        public System.DateTime ProductionDate
        {
            get
            {
                return productiondate;
            }
            set
            {
                this.productiondate = value;
            }
        }
        public System.DateTime ProdStartDate
        {
            get
            {
                return prodstartdate;
            }
            set
            {
                this.prodstartdate = value;
            }
        }

        public System.DateTime ProdEndDate
        {
            get
            {
                return prodenddate;
            }
            set
            {
                this.prodenddate = value;
            }
        }
        public decimal Minimum
        {
            get
            {
                return minimum;
            }
            set
            {
                this.minimum = value;
            }
        }

        public decimal Maximum
        {
            get
            {
                return maximum;
            }
            set
            {
                this.maximum = value;
            }
        }

        public decimal Standard
        {
            get
            {
                return standard;
            }
            set
            {
                this.standard = value;
            }
        }

        public decimal Actual
        {
            get
            {
                return actual;
            }
            set
            {
                this.actual = value;
            }
        }

        public int ParameterId
        {
            get
            {
                return parameterid;
            }
            set
            {
                this.parameterid = value;
            }
        }

        public string ParameterCode
        {
            get
            {
                return parametercode;
            }
            set
            {
                this.parametercode = value;
            }
        }

        public string ParameterName
        {
            get
            {
                return parametername;
            }
            set
            {
                this.parametername = value;
            }
        }

        public string Remarks
        {
            get
            {
                return remarks;
            }
            set
            {
                this.remarks = value;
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
                this.uomcode = value;
            }
        }

        public string UOMName
        {
            get
            {
                return uomname;
            }
            set
            {
                this.uomname = value;
            }
        }

        public string ParameterStatus
        {
            get
            {
                return parameterstatus;
            }
            set
            {
                this.parameterstatus = value;
            }
        }
    }
    /// <summary>
    /// Product-level progress row per combined indent, allocation and item, with Planned, Produced,
    /// Rejected, InProcess and BalanceQuantity as separate decimals. BalanceQuantity is not
    /// derived: with Planned 500, Produced 320, Rejected 20 and InProcess 60, it stays 0 on a fresh
    /// object until the caller stores a value.
    /// </summary>
    public class WOProductLevelDTO : ReportPaginationDTO
    {
        #region Private
        private int combineindentid;
        private string indentnumber;
        /// <summary>
        /// A count held as an int; no check keeps it at zero or above.
        /// </summary>
        private int noofprocess;
        private int allocationid;
        private string allocationname;
        private int itemid;
        private string itemcode;
        private string itemname;
        private System.DateTime startdate;
        private System.DateTime enddate;
        private decimal planned;
        private decimal produced;
        private decimal rejected;
        private decimal inprocess;
        private decimal balancequantity;
        #endregion
        #region Public
        public int CombineIndentId { get { return combineindentid; } set { combineindentid = value; } }
        public string IndentNumber { get { return indentnumber; } set { indentnumber = value; } }
        public int NoofProcess { get { return noofprocess; } set { noofprocess = value; } }
        public int AllocationId { get { return allocationid; } set { allocationid = value; } }
        public string AllocationName { get { return allocationname; } set { allocationname = value; } }
        public int ItemId { get { return itemid; } set { itemid = value; } }
        public string ItemCode { get { return itemcode; } set { itemcode = value; } }
        public string ItemName { get { return itemname; } set { itemname = value; } }
        public DateTime StartDate { get { return startdate; } set { startdate = value; } }
        public DateTime EndDate { get { return enddate; } set { enddate = value; } }
        public decimal Planned { get { return planned; } set { planned = value; } }
        public decimal Produced { get { return produced; } set { produced = value; } }
        public decimal Rejected { get { return rejected; } set { rejected = value; } }
        public decimal InProcess { get { return inprocess; } set { inprocess = value; } }
        public decimal BalanceQuantity { get { return balancequantity; } set { balancequantity = value; } }
        #endregion
    }
    /// <summary>
    /// Resource-usage summary row that joins indent, item, SKU, process and resource identity with
    /// duration, rate and cost figures, plus a second Final* set of durations and cost. Nothing
    /// sums rows into the Final* members; each row's values are set directly.
    /// </summary>
    public class WOResourcewiseUsageSummaryDTO : ReportPaginationDTO
    {
        #region Private
        private string indentnumber;
        private System.DateTime indentdate;
        /// <summary>
        /// A short, so it holds only -32768 to 32767. An int such as 40000 must be cast to fit, and
        /// an unchecked (short)40000 becomes -25536 before it reaches this field.
        /// </summary>
        private short slno;
        private int itemid;
        private int skuid;
        private string itemcode;
        private string itemname;
        private string skucode;
        private string skuname;
        /// <summary>
        /// plannedquantity has its own plannedqtyuom* fields, and cost has costuom* fields; the
        /// class does no conversion between units.
        /// </summary>
        private decimal plannedquantity;
        private decimal qtyproduced;
        private string processname;
        private int resourceid;
        private string resourcecode;
        private string resourcename;
        /// <summary>
        /// An integer duration with no unit fixed by this class. The string calldurationtotal is a
        /// separate field, so changing one never reformats or reparses the other.
        /// </summary>
        private int totalduration;
        /// <summary>
        /// Rate and cost have no link: a Rate of 150 with a TotalDuration of 2 does not make Cost
        /// 300 here.
        /// </summary>
        private decimal rate;
        private decimal cost;
        /// <summary>
        /// Three independent ints with no carry. Mins 90 stays 90 rather than becoming one more Hrs
        /// and Mins 30, and nothing keeps them in step with totalduration.
        /// </summary>
        private int days;
        private int hrs;
        private int mins;
        private int plannedqtyuomid;
        private string plannedqtyuomcode;
        private string plannedqtyuomname;
        private string costuomcode;
        private string costuomname;
        private string resourcenature;
        /// <summary>
        /// The call* strings sit beside the int durations of similar name, with no conversion
        /// between them, so each must be set on its own when either changes.
        /// </summary>
        private string calldurationtotal;
        private string callstoppageduration;
        private int stoppageduration;
        private int indentid;
        /// <summary>
        /// The Final* durations and finalcost are separate from totalduration, stoppageduration and
        /// cost; nothing here accumulates one set from the other.
        /// </summary>
        private int finalstoppageduration;
        private int finaltotalduration;
        private string callfinaltotalduration;
        private string callfinalstoppageduration;
        private decimal finalcost;
        private DateTime startdate;
        private DateTime enddate;
        #endregion
        #region Public
        public int FinalTotalDuration { get { return finaltotalduration; } set { finaltotalduration = value; } }
        public int FinalStoppageDuration { get { return finalstoppageduration; } set { finalstoppageduration = value; } }
        public string CallFinalTotalDuration { get { return callfinaltotalduration; } set { callfinaltotalduration = value; } }
        public string CallFinalStoppageDuration { get { return callfinalstoppageduration; } set { callfinalstoppageduration = value; } }
        public decimal FinalCost { get { return finalcost; } set { finalcost = value; } }
        public int IndentId { get { return indentid; } set { indentid = value; } }
        public string CallStoppageDuration { get { return callstoppageduration; } set { callstoppageduration = value; } }
        public int StoppageDuration { get { return stoppageduration; } set { stoppageduration = value; } }
        public string CallDurationTotal { get { return calldurationtotal; } set { calldurationtotal = value; } }
        public string IndentNumber { get { return indentnumber; } set { indentnumber = value; } }
        public DateTime IndentDate { get { return indentdate; } set { indentdate = value; } }
        public short SlNo { get { return slno; } set { slno = value; } }
        public int ItemId { get { return itemid; } set { itemid = value; } }
        /// <summary>
        /// SkuId, SkuCode and SkuName are cased differently from SKUId, SKUCode and SKUName in the
        /// other classes. C# names are case-sensitive, so code that matches members by exact name
        /// across these types treats them as different.
        /// </summary>
        public int SkuId { get { return skuid; } set { skuid = value; } }
        public string ItemCode { get { return itemcode; } set { itemcode = value; } }
        public string ItemName { get { return itemname; } set { itemname = value; } }
        public string SkuCode { get { return skucode; } set { skucode = value; } }
        public string SkuName { get { return skuname; } set { skuname = value; } }
        public decimal PlannedQuantity { get { return plannedquantity; } set { plannedquantity = value; } }
        public decimal QtyProduced { get { return qtyproduced; } set { qtyproduced = value; } }
        public string ProcessName { get { return processname; } set { processname = value; } }
        public int ResourceId { get { return resourceid; } set { resourceid = value; } }
        public string ResourceCode { get { return resourcecode; } set { resourcecode = value; } }
        public string ResourceName { get { return resourcename; } set { resourcename = value; } }
        public int TotalDuration { get { return totalduration; } set { totalduration = value; } }
        public decimal Rate { get { return rate; } set { rate = value; } }
        public decimal Cost { get { return cost; } set { cost = value; } }
        public int Days { get { return days; } set { days = value; } }
        public int Hrs { get { return hrs; } set { hrs = value; } }
        public int Mins { get { return mins; } set { mins = value; } }
        public int PlannedQtyUOMId { get { return plannedqtyuomid; } set { plannedqtyuomid = value; } }
        public string PlannedQtyUOMCode { get { return plannedqtyuomcode; } set { plannedqtyuomcode = value; } }
        public string PlannedQtyUOMName { get { return plannedqtyuomname; } set { plannedqtyuomname = value; } }
        public string CostUomCode { get { return costuomcode; } set { costuomcode = value; } }
        public string CostUomName { get { return costuomname; } set { costuomname = value; } }
        public string ResourceNature { get { return resourcenature; } set { resourcenature = value; } }
        public DateTime StartDate { get { return startdate; } set { startdate = value; } }
        public DateTime EndDate { get { return enddate; } set { enddate = value; } }
        #endregion
    }
    /// <summary>
    /// Issue-register row for an indent's items. It holds quantity, cost and value, a set of Adj*
    /// members, totals, the output item, and a list of advance-amount details.
    /// </summary>
    public class WorkOrderIssueRegisterDTO : ReportPaginationDTO
    {
        #region Private
        private int indentid;
        private int biztransactiontypeid;
        private string biztransactiontypename;
        private string indentnumber;
        private System.DateTime indentdate;

        private string itemtype;

        private int itemid;
        private string itemcode;
        private string itemname;
        private int skuid;
        private string skucode;
        private string skuname;
        private string uomcode;
        private decimal quantity;
        private decimal itemcost;
        private decimal itemvalue;
        /// <summary>
        /// The Adj* fields hold their own transaction type, document number, date and quantity,
        /// apart from the indent's. When never set they keep 0, null and DateTime.MinValue, so
        /// readers need to check for those defaults.
        /// </summary>
        private int adjbiztransactiontypeid;
        private string adjbiztransactiontypename;
        private System.DateTime adjdocumentdate;
        private string adjdocumentnumber;
        private decimal adjquantity;
        /// <summary>
        /// Totals are stored, not summed from quantity, itemcost and itemvalue. For example,
        /// Quantity 10 and ItemCost 4.5 do not set TotalItemCost to 45 here.
        /// </summary>
        private decimal totalitemcost;
        private decimal totalitemvalue;
        private string outputitemcode;
        private string outputitemname;

        #endregion
        #region Public
        public int IndentId { get { return indentid; } set { indentid = value; } }
        #region BIZTransType
        /// <summary>
        /// This region groups only the name; the matching id is exposed further down as
        /// BIZTransactionTypeId. Region directives affect editor folding only, not behavior.
        /// </summary>
        public string BIZTransactionTypeName { get { return biztransactiontypename; } set { biztransactiontypename = value; } }
        #endregion
        public string IndentNumber { get { return indentnumber; } set { indentnumber = value; } }
        public DateTime IndentDate { get { return indentdate; } set { indentdate = value; } }

        public string ItemType { get { return itemtype; } set { itemtype = value; } }

        public int ItemId { get { return itemid; } set { itemid = value; } }
        public string ItemCode { get { return itemcode; } set { itemcode = value; } }
        public string ItemName { get { return itemname; } set { itemname = value; } }
        public int SKUId { get { return skuid; } set { skuid = value; } }
        public string SKUCode { get { return skucode; } set { skucode = value; } }
        public string SKUName { get { return skuname; } set { skuname = value; } }
        public string UOMCode { get { return uomcode; } set { uomcode = value; } }
        public decimal Quantity { get { return quantity; } set { quantity = value; } }
        public decimal ItemCost { get { return itemcost; } set { itemcost = value; } }
        public decimal ItemValue { get { return itemvalue; } set { itemvalue = value; } }

        public int BIZTransactionTypeId { get { return biztransactiontypeid; } set { biztransactiontypeid = value; } }

        public int AdjBIZTransactionTypeId { get { return adjbiztransactiontypeid; } set { adjbiztransactiontypeid = value; } }
        public string AdjBIZTransactionTypeName { get { return adjbiztransactiontypename; } set { adjbiztransactiontypename = value; } }
        public DateTime AdjDocumentDate { get { return adjdocumentdate; } set { adjdocumentdate = value; } }
        public string AdjDocumentNumber { get { return adjdocumentnumber; } set { adjdocumentnumber = value; } }
        public decimal AdjQuantity { get { return adjquantity; } set { adjquantity = value; } }
        public decimal TotalItemCost { get { return totalitemcost; } set { totalitemcost = value; } }
        public decimal TotalItemValue { get { return totalitemvalue; } set { totalitemvalue = value; } }
        public string OutputItemCode { get { return outputitemcode; } set { outputitemcode = value; } }
        public string OutputItemName { get { return outputitemname; } set { outputitemname = value; } }

        /// <summary>
        /// Starts as an empty List, so a fresh object returns a non-null list that callers can add
        /// to at once. The setter accepts any IList, null included, and stores that same reference,
        /// so a list assigned by a caller is shared with this object.
        /// </summary>
        private IList<AdvanceAmountDetailsDTO> advanceamountdetailsdto = new List<AdvanceAmountDetailsDTO>();
        /// <summary>
        /// Virtual, so a derived class can replace the getter and setter. C# allows the property to
        /// share its name with its element type.
        /// </summary>
        public virtual IList<AdvanceAmountDetailsDTO>
   AdvanceAmountDetailsDTO
        {
            get { return advanceamountdetailsdto; }
            set { advanceamountdetailsdto = value; }
        }
        #endregion
    }
    /// <summary>
    /// Material-consumption row for an indent or combined indent. It lists an item and SKU with
    /// category, allocation, party work center, IO type, and quantity, cost and value figures.
    /// TotalCost, TotalValue, FinalTotalCost and FinalTotalValue are four separate decimals that
    /// nothing here links.
    /// </summary>
    public class WorkOrderMaterialConsumptionDTO : ReportPaginationDTO
    {
        #region Private
        private string indentnumber;
        private System.DateTime indentdate;
        private decimal plannedquantity;
        private string uomcode;
        /// <summary>
        /// Stored as given; this class never checks it against a fixed set of values.
        /// </summary>
        private string iotype;
        private string itemcode;
        private string itemname;
        private string skucode;
        private string skuname;
        private decimal goodquantity;
        private decimal totalcost;
        private decimal totalvalue;
        private string allocationname;
        private string description;
        private decimal producedquantity;
        private int itemid;
        private int skuid;
        private int categoryid;
        private string categorycode;
        private string categoryname;
        private string partyworkcentercode;
        private string partyworkcentername;
        private decimal finaltotalcost;
        private decimal finaltotalvalue;
        private int combineindentid;
        /// <summary>
        /// The indentitem* fields name an item apart from itemid, itemcode and itemname. The two
        /// sets are independent and can differ.
        /// </summary>
        private int indentitemid;
        private string indentitemcode;
        private string indentitemname;
        private int indentid;
        #endregion

        #region Public
        /// <summary>
        /// IndentId and CombineIndentId are separate ints. An unset one reads 0, which this class
        /// does not distinguish from a real id of 0.
        /// </summary>
        public int IndentId { get { return indentid; } set { indentid = value; } }
        public int CombineIndentId { get { return combineindentid; } set { combineindentid = value; } }
        public string IndentNumber { get { return indentnumber; } set { indentnumber = value; } }
        public DateTime IndentDate { get { return indentdate; } set { indentdate = value; } }
        public decimal PlannedQuantity { get { return plannedquantity; } set { plannedquantity = value; } }
        public decimal ProducedQuantity { get { return producedquantity; } set { producedquantity = value; } }
        public string UOMCode { get { return uomcode; } set { uomcode = value; } }


        public int CategoryId { get { return categoryid; } set { categoryid = value; } }
        public string CategoryCode { get { return categorycode; } set { categorycode = value; } }
        public string CategoryName { get { return categoryname; } set { categoryname = value; } }

        public int ItemId { get { return itemid; } set { itemid = value; } }
        public string ItemCode { get { return itemcode; } set { itemcode = value; } }
        public string ItemName { get { return itemname; } set { itemname = value; } }

        public int SKUId { get { return skuid; } set { skuid = value; } }
        public string SKUCode { get { return skucode; } set { skucode = value; } }
        public string SKUName { get { return skuname; } set { skuname = value; } }

        public decimal GoodQuantity { get { return goodquantity; } set { goodquantity = value; } }
        public decimal TotalCost { get { return totalcost; } set { totalcost = value; } }
        public decimal TotalValue { get { return totalvalue; } set { totalvalue = value; } }


        public string IOType { get { return iotype; } set { iotype = value; } }
        public string AllocationName { get { return allocationname; } set { allocationname = value; } }
        public string Description { get { return description; } set { description = value; } }
        public string PartyWorkCenterCode { get { return partyworkcentercode; } set { partyworkcentercode = value; } }
        public string PartyWorkCenterName { get { return partyworkcentername; } set { partyworkcentername = value; } }
        public decimal FinalTotalCost { get { return finaltotalcost; } set { finaltotalcost = value; } }
        public decimal FinalTotalValue { get { return finaltotalvalue; } set { finaltotalvalue = value; } }
        public int IndentItemId { get { return indentitemid; } set { indentitemid = value; } }
        public string IndentItemCode { get { return indentitemcode; } set { indentitemcode = value; } }
        public string IndentItemName { get { return indentitemname; } set { indentitemname = value; } }
        #endregion
    }
}
