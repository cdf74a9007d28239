/*
 * Describes one row of allocation-wise BOM production. It holds the allocation, the produced item,
 * its BOM code and name, one child item with its unit code, several decimal quantities and a list
 * of detail report rows. All properties read and write their fields directly. None of the
 * quantities is derived from the others inside this class, so any relation between calculated,
 * issued, net and final quantity is up to the code that fills the object.
 */
using System.Collections.Generic;

namespace TalraVia.DTO.Production
{
    public class AllocationWiseBOMProductionDTO
    {
        #region Private Variables
        private int allocationid;
        private string allocationname;
        private int itemid;
        private string itemcode;
        private string itemname;
        private string bomcode;
        private string bomname;
        private int childitemid;
        private string childitemcode;
        private string childitemname;
        /// <summary>
        /// Quantities are decimal, so values such as 0.1 are stored exactly, without binary
        /// floating-point rounding. Each defaults to 0.
        /// </summary>
        private decimal perproductionquantity;
        private decimal finalquantity;
        private decimal calculatedquantity;
        private decimal issuedquantity;
        private decimal netquantity;
        private decimal quantity;
        /// <summary>
        /// DetailPerProductionQuantity is a separate field from PerProductionQuantity; setting one
        /// leaves the other unchanged.
        /// </summary>
        private decimal detailperproductionquantity;
        /// <summary>
        /// The unit code is plain text, held without any conversion of the quantities.
        /// </summary>
        private string uomcode;

        /// <summary>
        /// The detail list starts as null, not empty. Code that iterates it checks for null or
        /// assigns a list first.
        /// </summary>
        private IList<AllocationWiseProductionDetailReportDTO> allocationproductiondetailarray;
        #endregion

        #region Public Properties

        public IList<AllocationWiseProductionDetailReportDTO> AllocationProductionDetailArray
        {
            get { return allocationproductiondetailarray; }
            set { allocationproductiondetailarray = value; }
        }

        public int AllocationId
        {
            get { return allocationid; }
            set { allocationid = value; }
        }
        public string AllocationName
        {
            get { return allocationname; }
            set { allocationname = value; }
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

        public int ChildItemId
        {
            get { return childitemid; }
            set { childitemid = value; }
        }
        public string ChildItemCode
        {
            get { return childitemcode; }
            set { childitemcode = value; }
        }
        public string ChildItemName
        {
            get { return childitemname; }
            set { childitemname = value; }
        }

        public string BOMCode
        {
            get { return bomcode; }
            set { bomcode = value; }
        }
        public string BOMName
        {
            get { return bomname; }
            set { bomname = value; }
        }

        public string UOMCode
        {
            get { return uomcode; }
            set { uomcode = value; }
        }

        public decimal PerProductionQuantity
        {
            get { return perproductionquantity; }
            set { perproductionquantity = value; }
        }

        public decimal FinalQuantity
        {
            get { return finalquantity; }
            set { finalquantity = value; }
        }

        public decimal CalculatedQuantity
        {
            get { return calculatedquantity; }
            set { calculatedquantity = value; }
        }

        public decimal IssuedQuantity
        {
            get { return issuedquantity; }
            set { issuedquantity = value; }
        }

        public decimal NetQuantity
        {
            get { return netquantity; }
            set { netquantity = value; }
        }

        public decimal Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }

        public decimal DetailPerProductionQuantity
        {
            get { return detailperproductionquantity; }
            set { detailperproductionquantity = value; }
        }

        #endregion
    }
}
