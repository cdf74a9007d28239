namespace Evrenia.AccountsDAL.DTO.PreVoucher
{
    /// <summary>
    /// The accounting entry prepared for a document line (a deferral plan) before it is posted as a voucher: which document and line it belongs to and the business transaction it posts under.
    /// </summary>
    public class PreVoucherDTO
    {
        int prevoucherid;
        public int PreVoucherId
        {
            get { return prevoucherid; }
            set { prevoucherid = value; }
        }

        int postbiztransactionid;
        public int PostBizTransactionId
        {
            get { return postbiztransactionid; }
            set { postbiztransactionid = value; }
        }

        int objectheadertypeid;
        public int ObjectHeaderTypeId
        {
            get { return objectheadertypeid; }
            set { objectheadertypeid = value; }
        }

        int prevoucherobjectheaderid;
        public int PreVoucherObjectHeaderId
        {
            get { return prevoucherobjectheaderid; }
            set { prevoucherobjectheaderid = value; }
        }

        int objecttypeid;
        public int ObjectTypeId
        {
            get { return objecttypeid; }
            set { objecttypeid = value; }
        }

        int prevoucherobjectid;
        public int PreVoucherObjectId
        {
            get { return prevoucherobjectid; }
            set { prevoucherobjectid = value; }
        }
    }
}
