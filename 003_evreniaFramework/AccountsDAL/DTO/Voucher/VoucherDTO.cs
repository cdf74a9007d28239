namespace Evrenia.AccountsDAL.DTO.Voucher
{
    /// <summary>
    /// A voucher as it travels between the layers.
    /// </summary>
    public class VoucherDTO
    {
    }
}
