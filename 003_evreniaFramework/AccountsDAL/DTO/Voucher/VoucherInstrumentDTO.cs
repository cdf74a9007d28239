namespace Evrenia.AccountsDAL.DTO.Voucher
{
    /// <summary>
    /// One payment instrument line of a voucher.
    /// </summary>
    public class VoucherInstrumentDTO
    {
    }
}
