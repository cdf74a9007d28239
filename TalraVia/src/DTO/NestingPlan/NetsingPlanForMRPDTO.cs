/*
 * Pairs a sheet item and SKU with one child item and SKU, their weights and the child quantity,
 * plus an item id and two names, as plain settable values. Nothing is derived: child weight is not
 * computed from quantity, and no relation between the sheet and child ids is checked.
 */
#region 'Refrences'


#endregion

namespace TalraVia.DTO.NestingPlan
{
    public class NetsingPlanForMRPDTO
    {
        #region 'members'

        private int sheetitemid;
        private int sheetskuid;
        private double sheetweight;
        private int childitemid;
        private int childskuid;
        /// <summary>
        /// Child quantity is a double, so fractional quantities fit, unlike the short quantity in
        /// NestingPlanDetailDTO.
        /// </summary>
        private double childquantity;
        private double childweight;
        private int itemid;
        private string itemname;
        private string childparentitemname;

        #endregion

        #region 'Constructors'

        /// <summary>
        /// An empty constructor, equivalent to the default one: ids and numbers start at 0 and
        /// names at null.
        /// </summary>
        public NetsingPlanForMRPDTO()
        {
        }

        #endregion

        #region Public

        public int SheetItemId
        {
            get { return sheetitemid; }
            set { sheetitemid = value; }
        }

        public int SheetSkuId
        {
            get { return sheetskuid; }
            set { sheetskuid = value; }
        }

        public double SheetWeight
        {
            get { return sheetweight; }
            set { sheetweight = value; }
        }

        public int ChildItemId
        {
            get { return childitemid; }
            set { childitemid = value; }
        }

        public int ChildSkuId
        {
            get { return childskuid; }
            set { childskuid = value; }
        }

        public double ChildQuantity
        {
            get { return childquantity; }
            set { childquantity = value; }
        }

        public double ChildWeight
        {
            get { return childweight; }
            set { childweight = value; }
        }

        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }

        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }

        public string ChildParentItemName
        {
            get { return childparentitemname; }
            set { childparentitemname = value; }
        }

        #endregion
    }
}
