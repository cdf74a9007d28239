/*
 * Carries one voucher line: its detail and voucher ids, the account id, code and name, the debit
 * and credit amounts, and its bill allocations. Properties only store values, and nothing checks
 * that one of DR or CR is zero or that the allocations match the amounts.
 */
using System.Collections.Generic;

namespace TalraVia.DTO.MMHead
{
    public class MMHeadLinkVoucherDTO
    {
        private int voucherdetailid;
        public int VoucherDetailId
        {
            get { return voucherdetailid; }
            set { voucherdetailid = value; }
        }

        private int voucherid;
        public int VoucherId
        {
            get { return voucherid; }
            set { voucherid = value; }
        }


        private int voucheraccountid;
        public int VoucherAccountId
        {
            get { return voucheraccountid; }
            set { voucheraccountid = value; }
        }

        private string accountcode;
        public string AccountCode
        {
            get { return accountcode; }
            set { accountcode = value; }
        }


        private string accountname;
        public string AccountName
        {
            get { return accountname; }
            set { accountname = value; }
        }


        private decimal dr;
        public decimal DR
        {
            get { return dr; }
            set { dr = value; }
        }

        private decimal cr;
        public decimal CR
        {
            get { return cr; }
            set { cr = value; }
        }

        /// <summary>
        /// Starts as an empty list, so callers can Add to it without a null check. The setter keeps
        /// whatever list reference is passed, including null.
        /// </summary>
        private List<MMHeadVoucherBillAllocationDTO> billallocation = new List<MMHeadVoucherBillAllocationDTO>();
        public virtual List<MMHeadVoucherBillAllocationDTO> BillAllocation
        {
            get { return billallocation; }
            set { billallocation = value; }
        }

    }
}
