namespace Evrenia.AccountsDAL.DTO.Voucher
{
    /// <summary>
    /// A voucher as a pick-list row: its id and number.
    /// </summary>
    public class VoucherPicklistDTO
    {
        int id;
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        string vouchernumber;
        public string VoucherNumber
        {
            get { return vouchernumber; }
            set { vouchernumber = value; }
        }
    }
}
