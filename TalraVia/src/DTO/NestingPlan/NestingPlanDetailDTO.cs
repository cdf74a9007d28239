/*
 * Models one line of a nesting plan: its position and type, the item and SKU it refers to,
 * quantity, weights, dimension, run length and duration, the part it comes from, and five decimals
 * D1 to D5. Each line repeats its plan's id and code, which this class does not keep in step with
 * any NestingPlanDTO holding it in NestingPlanDetailArray. Most properties wrap private fields; a
 * few are auto-properties whose initializers set starting values, two of them to -1.
 */
#region 'Refrences'


#endregion

namespace TalraVia.DTO.NestingPlan
{
    /// <summary>
    ///     Class for NestingPlanDetail.
    /// </summary>
    public class NestingPlanDetailDTO
    {
        #region 'members'

        private int nestingplandetailid;
        private int nestingplanid;
        private string nestingplancode;
        /// <summary>
        /// The serial number within the plan is a short; nothing here keeps serial numbers unique
        /// or contiguous across lines.
        /// </summary>
        private short nestingplandetailslno;
        private byte nestingplandetailtype;
        private int itemid;
        private string itemcode;
        private string itemname;
        private int itemstockuomid;
        private string itemstockuomname;
        private int itemmaterialaccountid;
        private int skuid;
        private string skuname;
        private string skucode;
        /// <summary>
        /// Quantity is a short, capped at 32767; assigning a larger int needs a cast and wraps in
        /// an unchecked context.
        /// </summary>
        private short nestingplandetailquantity;
        private double nestingplandetailweight;
        /// <summary>
        /// Total weight is stored, not derived: for quantity 4 and weight 2.5 the class does not
        /// produce 10, so the caller must set it.
        /// </summary>
        private double nestingplandetailtotalweight;
        private string nestingplandetailremarks;
        private string nestingplandetaildimension;
        private double itemstock;
        private string partnumber;
        private string partname;
        private string particulars;
        private string partdrawingnumber;
        private decimal d1;
        private decimal d2;
        private decimal d3;
        private decimal d4;
        private decimal d5;

        #endregion

        #region Public

        public int NestingPlanDetailId
        {
            get { return nestingplandetailid; }
            set { nestingplandetailid = value; }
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

        public short NestingPlanDetailSlNo
        {
            get { return nestingplandetailslno; }
            set { nestingplandetailslno = value; }
        }

        public byte NestingPlanDetailType
        {
            get { return nestingplandetailtype; }
            set { nestingplandetailtype = value; }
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

        public int ItemStockUOMId
        {
            get { return itemstockuomid; }
            set { itemstockuomid = value; }
        }

        public string ItemStockUOMName
        {
            get { return itemstockuomname; }
            set { itemstockuomname = value; }
        }

        public int ItemMaterialAccountId
        {
            get { return itemmaterialaccountid; }
            set { itemmaterialaccountid = value; }
        }

        /// <summary>
        /// Starts at -1, unlike the field-backed int ids, which start at 0; a new instance never
        /// reports 0 here until someone sets it.
        /// </summary>
        public int DefaultBOMId { get; set; } = -1;


        public int SKUId
        {
            get { return skuid; }
            set { skuid = value; }
        }

        public string SKUName
        {
            get { return skuname; }
            set { skuname = value; }
        }

        public string SKUCode
        {
            get { return skucode; }
            set { skucode = value; }
        }

        public short NestingPlanDetailQuantity
        {
            get { return nestingplandetailquantity; }
            set { nestingplandetailquantity = value; }
        }

        public double NestingPlanDetailWeight
        {
            get { return nestingplandetailweight; }
            set { nestingplandetailweight = value; }
        }

        public double NestingPlanDetailTotalWeight
        {
            get { return nestingplandetailtotalweight; }
            set { nestingplandetailtotalweight = value; }
        }

        public string NestingPlanDetailRemarks
        {
            get { return nestingplandetailremarks; }
            set { nestingplandetailremarks = value; }
        }

        public string NestingPlanDetailDimension
        {
            get { return nestingplandetaildimension; }
            set { nestingplandetaildimension = value; }
        }

        public double ItemStock
        {
            get { return itemstock; }
            set { itemstock = value; }
        }

        /// <summary>
        /// Run length and duration each have a per-line and a total value, all starting at zero and
        /// independent; totals are not recomputed from quantity.
        /// </summary>
        public double NestingPlanDetailRunLength { get; set; } = 0;

        public double NestingPlanDetailTotalRunLength { get; set; } = 0;

        public short NestingPlanDetailDuration { get; set; } = 0;

        public short NestingPlanDetailTotalDuration { get; set; } = 0;

        /// <summary>
        /// Also starts at -1 rather than 0, like DefaultBOMId.
        /// </summary>
        public int IndentMaterialPartId { get; set; } = -1;

        /// <summary>
        /// Part number, name, particulars and drawing number are free strings with no link enforced
        /// to ItemId.
        /// </summary>
        public string PartNumber
        {
            get { return partnumber; }
            set { partnumber = value; }
        }

        public string PartName
        {
            get { return partname; }
            set { partname = value; }
        }

        public string Particulars
        {
            get { return particulars; }
            set { particulars = value; }
        }

        public string PartDrawingNumber
        {
            get { return partdrawingnumber; }
            set { partdrawingnumber = value; }
        }

        /// <summary>
        /// D1 to D5 are five independent decimals starting at 0; this class attaches no rule to
        /// them.
        /// </summary>
        public decimal D1
        {
            get { return d1; }
            set { d1 = value; }
        }

        public decimal D2
        {
            get { return d2; }
            set { d2 = value; }
        }

        public decimal D3
        {
            get { return d3; }
            set { d3 = value; }
        }

        public decimal D4
        {
            get { return d4; }
            set { d4 = value; }
        }

        public decimal D5
        {
            get { return d5; }
            set { d5 = value; }
        }

        #endregion
    }
}
