/*
 * Carries one nesting plan record as a flat set of settable properties, each reading and writing
 * its own private field with no checks or conversion. Plan-level values (plan code and date, sheet
 * item and SKU, weights, wastage, who prepared and approved) sit beside values for a single detail
 * line (detail id, serial number, item and SKU, quantity, weight, remarks). A plan with several
 * detail lines therefore needs several instances, each repeating the plan values. No property is
 * derived from another, so callers must keep related figures consistent themselves.
 */
using System;

namespace TalraVia.DTO.NestingPlan
{
    public class DocumentNestingPlanDTO
    {
        /// <summary>
        /// Fields that are never assigned keep their type defaults: zero for numbers, null for
        /// strings and DateTime.MinValue for the two dates. The getters return those defaults
        /// unchanged.
        /// </summary>
        private int nestingplanid;
        private string nestingplancode;
        private DateTime plandate;
        /// <summary>
        /// PlanType and the detail-level type are stored as byte, so only values 0 to 255 fit. The
        /// meaning of each value is not defined in this class.
        /// </summary>
        private byte plantype;
        private int sheetitemid;
        private string sheetitemcode;
        private string sheetitemname;
        private int sheetskuid;
        private string sheetskucode;
        private string sheetskuname;
        private string sheetdimension;
        private string referencenumber;
        private DateTime referencedate;
        private double sheetweight;
        private double totalcomponentweight;
        /// <summary>
        /// Wastage and its percentage are stored as given rather than computed from sheetweight and
        /// totalcomponentweight, so changing either weight does not update them.
        /// </summary>
        private double wastage;
        private double wastagepercentage;
        /// <summary>
        /// The preparer and the approver are each held three ways (id, code, name), and nothing
        /// keeps the three in agreement.
        /// </summary>
        private int planpreparedbyId;
        private string planpreparedbycode;
        private string planpreparedbyname;
        private int planapprovedbyid;
        private string planapprovedbycode;
        private string planapprovedbyname;
        /// <summary>
        /// From here down, the fields describe one detail line of the plan rather than the plan
        /// itself.
        /// </summary>
        private int nestingplandetailid;
        private short slno;
        private byte type;
        private int itemid;
        private string itemcode;
        private string itemname;
        private int skuid;
        private string skucode;
        private string skuname;
        /// <summary>
        /// Quantity is a short, so a detail line holds at most 32767. Assigning a larger int needs
        /// an explicit cast, and in an unchecked context that cast wraps rather than fails.
        /// </summary>
        private short quantity;
        private double weight;
        /// <summary>
        /// totalweight is stored independently of weight and quantity; nothing here multiplies
        /// them.
        /// </summary>
        private double totalweight;
        private string remarks;
        private string dimension;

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

        /// <summary>
        /// This setter stores any value it is given, including DateTime.MinValue, with no fallback
        /// substitution.
        /// </summary>
        public DateTime PlanDate
        {
            get { return plandate; }
            set { plandate = value; }
        }

        public byte PlanType
        {
            get { return plantype; }
            set { plantype = value; }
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

        public int SheetSKUId
        {
            get { return sheetskuid; }
            set { sheetskuid = value; }
        }

        public string SheetSKUCode
        {
            get { return sheetskucode; }
            set { sheetskucode = value; }
        }

        public string SheetSKUName
        {
            get { return sheetskuname; }
            set { sheetskuname = value; }
        }

        public string SheetDimension
        {
            get { return sheetdimension; }
            set { sheetdimension = value; }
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

        public double SheetWeight
        {
            get { return sheetweight; }
            set { sheetweight = value; }
        }

        public double TotalComponentWeight
        {
            get { return totalcomponentweight; }
            set { totalcomponentweight = value; }
        }

        public double Wastage
        {
            get { return wastage; }
            set { wastage = value; }
        }

        public double WastagePercentage
        {
            get { return wastagepercentage; }
            set { wastagepercentage = value; }
        }

        public int PlanPreparedById
        {
            get { return planpreparedbyId; }
            set { planpreparedbyId = value; }
        }

        public string PlanPreparedByCode
        {
            get { return planpreparedbycode; }
            set { planpreparedbycode = value; }
        }

        public string PlanPreparedByName
        {
            get { return planpreparedbyname; }
            set { planpreparedbyname = value; }
        }

        public int PlanApprovedById
        {
            get { return planapprovedbyid; }
            set { planapprovedbyid = value; }
        }

        public string PlanApprovedByCode
        {
            get { return planapprovedbycode; }
            set { planapprovedbycode = value; }
        }

        public string PlanApprovedByName
        {
            get { return planapprovedbyname; }
            set { planapprovedbyname = value; }
        }

        public int NestingPlanDetailId
        {
            get { return nestingplandetailid; }
            set { nestingplandetailid = value; }
        }

        /// <summary>
        /// SlNo is a short serial number for the detail line. Nothing here enforces uniqueness or
        /// ordering within a plan.
        /// </summary>
        public short SlNo
        {
            get { return slno; }
            set { slno = value; }
        }

        public byte Type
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

        public short Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }

        public double Weight
        {
            get { return weight; }
            set { weight = value; }
        }

        public double TotalWeight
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
    }
}
