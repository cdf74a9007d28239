/*
 * Carries one cost-centre split of a voucher line as plain get/set pairs; it names its line
 * through VoucherLineId, and the class does not check that the splits of a line add up to that
 * line's amount.
 */
namespace Evrenia.AccountsDAL.DTO.Voucher
{
    /// <summary>
    /// The share of a voucher line allocated to one cost centre of a cost category.
    /// </summary>
    public class VoucherCostCenterDTO
    {
        int vouchercostcenterid;
        public int VoucherCostCenterId
        {
            get { return vouchercostcenterid; }
            set { vouchercostcenterid = value; }
        }

        int voucherlineid;
        public int VoucherLineId
        {
            get { return voucherlineid; }
            set { voucherlineid = value; }
        }

        int vouchercostcenterslno;
        public int VoucherCostCenterSlno
        {
            get { return vouchercostcenterslno; }
            set { vouchercostcenterslno = value; }
        }

        int costcategoryid;
        public int CostCategoryId
        {
            get { return costcategoryid; }
            set { costcategoryid = value; }
        }

        /// <summary>
        /// A second serial number, kept apart from VoucherCostCenterSlno; the two are separate
        /// fields, so setting one leaves the other unchanged.
        /// </summary>
        int vouchercostcentercostcategoryslno;
        public int VoucherCostCenterCostCategorySlno
        {
            get { return vouchercostcentercostcategoryslno; }
            set { vouchercostcentercostcategoryslno = value; }
        }

        int costcenterid;
        public int CostCenterId
        {
            get { return costcenterid; }
            set { costcenterid = value; }
        }

        /// <summary>
        /// Held as a double, so a sum of several splits may differ from the exact decimal total in
        /// its last digits.
        /// </summary>
        double vouchercostcenterallocatedamount;
        public double VoucherCostCenterAllocatedAmount
        {
            get { return vouchercostcenterallocatedamount; }
            set { vouchercostcenterallocatedamount = value; }
        }
    }
}
