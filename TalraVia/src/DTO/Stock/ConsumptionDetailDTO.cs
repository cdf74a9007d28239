/*
 * Carries consumption report figures in two row shapes: ConsumptionDetailDTO, which adds item, SKU
 * and unit fields and can be used wherever a ReportPaginationDTO is expected, and
 * ConsumptionSummaryDTO, a standalone row with a record count and a display label. Every property
 * is a plain get/set over a private field, with no validation, rounding or derived values, so each
 * object holds exactly what the code filling it assigned. The Total properties sit on each row
 * object as independent fields. Nothing here adds row figures into them, so whoever fills the rows
 * must also set the totals.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Stock
{
    /// <summary>
    /// All quantities and values here are double, so sums taken from these properties carry binary
    /// rounding: 0.1 plus 0.2 yields 0.30000000000000004, whereas the decimal fields of the other
    /// stock report DTOs in this namespace would give 0.3.
    /// </summary>
    public class ConsumptionDetailDTO : ReportPaginationDTO
    {
        #region Variables

        /// <summary>
        /// After the empty constructor, Id, ItemId, SkuId and Type read 0 and every string property
        /// reads null, so a row that was never filled cannot be told apart from one holding zero
        /// IDs.
        /// </summary>
        private int id;
        private string code;
        private string name;
        private int itemid;
        private string itemcode;
        private string itemname;
        private int skuid;
        private string skucode;
        private string skuname;
        private string uom;
        /// <summary>
        /// Issue and good-issue figures are separate fields; setting IssueQuantity leaves
        /// IssueGoodQuantity untouched, and neither is checked against the other.
        /// </summary>
        private double issuequantity;
        private double issuegoodquantity;
        private double issuevalue;
        private double issuegoodvalue;
        /// <summary>
        /// PostedCost and PostedValue are stored independently and PostedValue is not worked out
        /// from PostedCost and a quantity, so with PostedCost 2.5 and IssueQuantity 4 it still
        /// reads 0 until it is set.
        /// </summary>
        private double postedcost;
        private double postedvalue;
        private int type;

        /// <summary>
        /// The totals are stored on each row rather than once per report, so every row may carry
        /// its own values, and nothing keeps them in step with the row fields or with each other.
        /// </summary>
        private double totalissuevalue;
        private double totalissuegoodvalue;
        private double totalpostedvalue;
        private double totalissuequantity;
        private double totalissuegoodquantity;
        public int Id
        {
            get { return this.id; }
            set { this.id = value; }
        }

        public string Code
        {
            get { return this.code; }
            set { this.code = value; }
        }

        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }
        public int ItemId
        {
            get { return this.itemid; }
            set { this.itemid = value; }
        }

        public string ItemCode
        {
            get { return this.itemcode; }
            set { this.itemcode = value; }
        }

        public string ItemName
        {
            get { return this.itemname; }
            set { this.itemname = value; }
        }
        public int SkuId
        {
            get { return this.skuid; }
            set { this.skuid = value; }
        }
        public string SkuCode
        {
            get { return this.skucode; }
            set { this.skucode = value; }
        }

        public string SkuName
        {
            get { return this.skuname; }
            set { this.skuname = value; }
        }

        public string UOM
        {
            get { return this.uom; }
            set { this.uom = value; }
        }
        public double IssueQuantity
        {
            get { return this.issuequantity; }
            set { this.issuequantity = value; }
        }

        public double IssueGoodQuantity
        {
            get { return this.issuegoodquantity; }
            set { this.issuegoodquantity = value; }
        }

        public double IssueValue
        {
            get { return this.issuevalue; }
            set { this.issuevalue = value; }
        }

        public double IssueGoodValue
        {
            get { return this.issuegoodvalue; }
            set { this.issuegoodvalue = value; }
        }

        public double PostedCost
        {
            get { return this.postedcost; }
            set { this.postedcost = value; }
        }

        public double PostedValue
        {
            get { return this.postedvalue; }
            set { this.postedvalue = value; }
        }

        public int Type
        {
            get { return this.type; }
            set { this.type = value; }
        }
        #endregion Variables

        #region Constructor
        /// <summary>
        /// The parameterless constructor sets nothing, so callers fill the object through its
        /// property setters in any order.
        /// </summary>
        public ConsumptionDetailDTO()
        {
        }
        #endregion Constructor

        public double TotalIssueValue
        {
            get { return totalissuevalue; }
            set { totalissuevalue = value; }
        }

        public double TotalIssueGoodValue
        {
            get { return totalissuegoodvalue; }
            set { totalissuegoodvalue = value; }
        }

        public double TotalPostedValue
        {
            get { return totalpostedvalue; }
            set { totalpostedvalue = value; }
        }

        public double TotalIssueQuantity
        {
            get { return totalissuequantity; }
            set { totalissuequantity = value; }
        }

        public double TotalIssueGoodQuantity
        {
            get { return totalissuegoodquantity; }
            set { totalissuegoodquantity = value; }
        }
    }

    /// <summary>
    /// Has no base class, so unlike ConsumptionDetailDTO it cannot be passed where a
    /// ReportPaginationDTO is expected; it drops the item, SKU and unit fields and adds
    /// NumberOfRecords and Label.
    /// </summary>
    public class ConsumptionSummaryDTO
    {
        #region Variables

        private int id;
        private string code;
        private string name;
        /// <summary>
        /// Double and double name the same System.Double type, so this field behaves exactly like
        /// its neighbours.
        /// </summary>
        private Double issuequantity;
        private double issuegoodquantity;
        private double issuevalue;
        private double issuegoodvalue;
        private double postedcost;
        private int type;
        /// <summary>
        /// Stored as long, so NumberOfRecords can go past the int limit of 2,147,483,647 without
        /// overflowing.
        /// </summary>
        private long numberofrecords;

        /// <summary>
        /// Starts as an empty string, so Label on a new instance is not null; it becomes null only
        /// if a caller assigns null through the setter.
        /// </summary>
        private string label = "";

        public int Id
        {
            get { return this.id; }
            set { this.id = value; }
        }

        public string Code
        {
            get { return this.code; }
            set { this.code = value; }
        }

        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        public double IssueQuantity
        {
            get { return this.issuequantity; }
            set { this.issuequantity = value; }
        }

        public double IssueGoodQuantity
        {
            get { return this.issuegoodquantity; }
            set { this.issuegoodquantity = value; }
        }

        public double IssueValue
        {
            get { return this.issuevalue; }
            set { this.issuevalue = value; }
        }

        public double IssueGoodValue
        {
            get { return this.issuegoodvalue; }
            set { this.issuegoodvalue = value; }
        }

        public double PostedCost
        {
            get { return this.postedcost; }
            set { this.postedcost = value; }
        }

        public int Type
        {
            get { return this.type; }
            set { this.type = value; }
        }

        public long NumberOfRecords
        {
            get { return this.numberofrecords; }
            set { this.numberofrecords = value; }
        }
        #endregion Variables

        public string Label
        {
            get { return this.label; }
            set { this.label = value; }
        }

        #region Constructor
        public ConsumptionSummaryDTO()
        {
        }
        #endregion Constructor

        private double totalissuevalue;
        private double totalissuegoodvalue;
        /// <summary>
        /// Named TotalPostedCost here but TotalPostedValue on ConsumptionDetailDTO, so code that
        /// copies totals between the two classes by property name must map this pair by hand.
        /// </summary>
        private double totalpostedcost;
        private double totalissuequantity;
        private double totalissuegoodquantity;

        public double TotalIssueValue
        {
            get { return totalissuevalue; }
            set { totalissuevalue = value; }
        }

        public double TotalIssueGoodValue
        {
            get { return totalissuegoodvalue; }
            set { totalissuegoodvalue = value; }
        }

        public double TotalPostedCost
        {
            get { return totalpostedcost; }
            set { totalpostedcost = value; }
        }

        public double TotalIssueQuantity
        {
            get { return totalissuequantity; }
            set { totalissuequantity = value; }
        }

        public double TotalIssueGoodQuantity
        {
            get { return totalissuegoodquantity; }
            set { totalissuegoodquantity = value; }
        }
    }
}
