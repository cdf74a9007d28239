/*
 * Holds one pending bill row, each property a direct read and write of its own field, with no
 * logic between them.
 */
namespace Evrenia.AccountsDAL.DTO.Voucher
{
    /// <summary>
    /// A pending bill of an account, as read to allocate an imported voucher line against it.
    /// </summary>
    public class VoucherBillAllocationThroughCSVDTO
    {
        int billallocationlineid;
        public int BillAllocationLineId
        {
            get { return billallocationlineid; }
            set { billallocationlineid = value; }
        }

        int accountid;
        public int AccountId
        {
            get { return accountid; }
            set { accountid = value; }
        }

        /// <summary>
        /// OU of the bill, kept beside AccountId; the class does not check that both are set.
        /// </summary>
        int ouid;
        public int OUId
        {
            get { return ouid; }
            set { ouid = value; }
        }

        string detailnumber;
        public string DetailNumber
        {
            get { return detailnumber; }
            set { detailnumber = value; }
        }

        string voucherreferencenumber;
        public string VoucherReferenceNumber
        {
            get { return voucherreferencenumber; }
            set { voucherreferencenumber = value; }
        }

        /// <summary>
        /// The pending amount is a decimal while VoucherFullAmount is a double, so comparing or
        /// subtracting the two needs an explicit cast, e.g. (decimal)VoucherFullAmount -
        /// VoucherPendingAmount.
        /// </summary>
        decimal voucherpendingamount;
        public decimal VoucherPendingAmount
        {
            get { return voucherpendingamount; }
            set { voucherpendingamount = value; }
        }

        double voucherfullamount;
        public double VoucherFullAmount
        {
            get { return voucherfullamount; }
            set { voucherfullamount = value; }
        }
    }
}
