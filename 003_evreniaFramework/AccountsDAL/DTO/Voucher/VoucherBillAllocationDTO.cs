namespace Evrenia.AccountsDAL.DTO.Voucher
{
    /// <summary>
    /// One bill that a voucher amount is set off against.
    /// </summary>
    public class VoucherBillAllocationDTO
    {
    }
}
