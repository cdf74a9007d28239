/*
 * Flattens a nesting plan header and a single detail line into one object for reporting, adds
 * fields for grand totals, and inherits whatever ReportPaginationDTO provides. Each instance holds
 * one set of detail fields, so a plan with three lines needs three instances to show them all.
 * Every property is a plain get/set; none computes a total or copies values between header and
 * detail fields. Compared with NestingPlanDTO, weights use decimal instead of double, plan and
 * detail types are strings, and times are ints.
 */
#region

using System;
using Evrenia.DevadminDAL.DTO.Base;

#endregion

namespace TalraVia.DTO.NestingPlan
{
    public class NestingPlanReportDTO : ReportPaginationDTO
    {
        #region 'members'

        private int nestingplanid;
        private string nestingplancode;
        private DateTime plandate;
        /// <summary>
        /// Plan type is text here, whereas NestingPlanDTO holds it as a byte; this class does no
        /// conversion between them.
        /// </summary>
        private string type;
        private int itemid;
        private string itemcode;
        private string itemname;
        private int skuid;
        private string skucode;
        private string skuname;
        private string sheetdimension;
        /// <summary>
        /// Sheet weight is decimal here but double in NestingPlanDTO; converting a double needs an
        /// explicit cast, which throws OverflowException for NaN, infinity or values beyond
        /// decimal's range.
        /// </summary>
        private decimal sheetweight;
        private string lotnumber;
        private string packnumber;
        private string referencenumber;
        private DateTime referencedate;
        private string filereference;
        /// <summary>
        /// An int, wider than the short nesting time in NestingPlanDTO, so any short value copies
        /// in without loss.
        /// </summary>
        private int nestingtime;
        private decimal planrunlength;
        private string planremarks;
        /// <summary>
        /// Total component weight, wastage and wastage percentage are independent decimals; none is
        /// derived from sheet weight here.
        /// </summary>
        private decimal totalcomponentweight;
        private decimal wastagepercentage;
        private decimal wastage;
        /// <summary>
        /// Preparer and approver appear only as code and name; this class has no field for the ids
        /// that NestingPlanDTO holds.
        /// </summary>
        private string preparedbycode;
        private string preparedbyname;
        private string approvedbyname;
        private string approvedbycode;
        /// <summary>
        /// From slno onward the fields describe one detail line; detailitemid and detailskuid are
        /// separate from the header's itemid and skuid, so header and line values never overwrite
        /// each other.
        /// </summary>
        private int slno;
        private string detailtype;
        private int detailitemid;
        private string detailitemcode;
        private string detailitemname;
        private int detailskuid;
        private string detailskucode;
        private string detailskuname;
        /// <summary>
        /// Quantity is an int, so a short detail quantity such as 32767 fits unchanged.
        /// </summary>
        private int quantity;
        private decimal weight;
        /// <summary>
        /// Line total weight is stored as supplied; for quantity 3 and weight 1.5 nothing here
        /// makes it 4.5.
        /// </summary>
        private decimal totalweight;
        private string remarks;
        private string dimension;
        /// <summary>
        /// Run length and duration, per line and in total, are stored values, not sums over other
        /// rows.
        /// </summary>
        private decimal runlength;
        private decimal totalrunlength;
        private int duration;
        private int totalduration;
        /// <summary>
        /// totalsumweight and totalweightsum are two distinct fields; setting one leaves the other
        /// at its old value (0 on a new instance), and the same holds for the two duration totals.
        /// </summary>
        private decimal totalsumweight;
        private decimal totalweightsum;
        private decimal totalsumrunlength;
        private int totalsumduration;
        private int totaldurationsum;

        #endregion

        #region 'property'

        /// <summary>
        /// Grand totals are not accumulated by this class; whoever builds the rows must fill them,
        /// and each instance carries its own copy.
        /// </summary>
        public decimal TotalSumWeight
        {
            get { return totalsumweight; }
            set { totalsumweight = value; }
        }

        public decimal TotalWeightSum
        {
            get { return totalweightsum; }
            set { totalweightsum = value; }
        }

        public decimal TotalSumRunLength
        {
            get { return totalsumrunlength; }
            set { totalsumrunlength = value; }
        }

        public int TotalSumDuration
        {
            get { return totalsumduration; }
            set { totalsumduration = value; }
        }

        public int TotalDurationSum
        {
            get { return totaldurationsum; }
            set { totaldurationsum = value; }
        }

        public int NestingPlanId
        {
            get { return nestingplanid; }
            set { nestingplanid = value; }
        }

        public string NestingPlanCode
        {
            get { return nestingplancode; }
            set { nestingplancode = value; }
        }

        public DateTime PlanDate
        {
            get { return plandate; }
            set { plandate = value; }
        }

        public string Type
        {
            get { return type; }
            set { type = value; }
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

        public int SKUId
        {
            get { return skuid; }
            set { skuid = value; }
        }

        public string SKUCode
        {
            get { return skucode; }
            set { skucode = value; }
        }

        public string SKUName
        {
            get { return skuname; }
            set { skuname = value; }
        }

        public string SheetDimension
        {
            get { return sheetdimension; }
            set { sheetdimension = value; }
        }

        public decimal SheetWeight
        {
            get { return sheetweight; }
            set { sheetweight = value; }
        }

        public string LotNumber
        {
            get { return lotnumber; }
            set { lotnumber = value; }
        }

        public string PackNumber
        {
            get { return packnumber; }
            set { packnumber = value; }
        }

        public string ReferenceNumber
        {
            get { return referencenumber; }
            set { referencenumber = value; }
        }

        public DateTime ReferenceDate
        {
            get { return referencedate; }
            set { referencedate = value; }
        }

        public string FileReference
        {
            get { return filereference; }
            set { filereference = value; }
        }

        public int NestingTime
        {
            get { return nestingtime; }
            set { nestingtime = value; }
        }

        public decimal PlanRunLength
        {
            get { return planrunlength; }
            set { planrunlength = value; }
        }

        public string PlanRemarks
        {
            get { return planremarks; }
            set { planremarks = value; }
        }

        public decimal TotalComponentWeight
        {
            get { return totalcomponentweight; }
            set { totalcomponentweight = value; }
        }

        public decimal WastagePercentage
        {
            get { return wastagepercentage; }
            set { wastagepercentage = value; }
        }

        public decimal Wastage
        {
            get { return wastage; }
            set { wastage = value; }
        }

        public string PreparedByCode
        {
            get { return preparedbycode; }
            set { preparedbycode = value; }
        }

        public string PreparedByName
        {
            get { return preparedbyname; }
            set { preparedbyname = value; }
        }

        public string ApprovedByCode
        {
            get { return approvedbycode; }
            set { approvedbycode = value; }
        }

        public string ApprovedByName
        {
            get { return approvedbyname; }
            set { approvedbyname = value; }
        }

        public int SlNo
        {
            get { return slno; }
            set { slno = value; }
        }

        public string DetailType
        {
            get { return detailtype; }
            set { detailtype = value; }
        }

        public int DetailItemId
        {
            get { return detailitemid; }
            set { detailitemid = value; }
        }

        public string DetailItemCode
        {
            get { return detailitemcode; }
            set { detailitemcode = value; }
        }

        public string DetailItemName
        {
            get { return detailitemname; }
            set { detailitemname = value; }
        }

        public int DetailSKUId
        {
            get { return detailskuid; }
            set { detailskuid = value; }
        }

        public string DetailSKUCode
        {
            get { return detailskucode; }
            set { detailskucode = value; }
        }

        public string DetailSKUName
        {
            get { return detailskuname; }
            set { detailskuname = value; }
        }

        public int Quantity
        {
            get { return quantity; }
            set { quantity = value; }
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

        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }

        public string Dimension
        {
            get { return dimension; }
            set { dimension = value; }
        }

        public decimal RunLength
        {
            get { return runlength; }
            set { runlength = value; }
        }

        public decimal TotalRunLength
        {
            get { return totalrunlength; }
            set { totalrunlength = value; }
        }

        public int Duration
        {
            get { return duration; }
            set { duration = value; }
        }

        public int TotalDuration
        {
            get { return totalduration; }
            set { totalduration = value; }
        }

        #endregion
    }
}
