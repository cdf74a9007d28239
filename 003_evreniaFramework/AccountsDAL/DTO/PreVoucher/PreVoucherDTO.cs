namespace Evrenia.AccountsDAL.DTO.PreVoucher
{
    /// <summary>
    /// The accounting entry prepared for a document before it is posted as a voucher.
    /// </summary>
    public class PreVoucherDTO
    {
    }
}
