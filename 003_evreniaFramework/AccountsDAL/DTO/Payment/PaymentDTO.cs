namespace Evrenia.AccountsDAL.DTO.Payment
{
    /// <summary>
    /// A payment document (TPAYMENT), as far as it is looked up by type, OU, period and reference number.
    /// </summary>
    public class PaymentDTO
    {
        int biztransactiontypeid;
        public int BizTransactionTypeId
        {
            get { return biztransactiontypeid; }
            set { biztransactiontypeid = value; }
        }

        int ouid;
        public int OUId
        {
            get { return ouid; }
            set { ouid = value; }
        }

        int periodid;
        public int PeriodId
        {
            get { return periodid; }
            set { periodid = value; }
        }

        string paymentreferencenumber;
        public string PaymentReferenceNumber
        {
            get { return paymentreferencenumber; }
            set { paymentreferencenumber = value; }
        }
    }
}
