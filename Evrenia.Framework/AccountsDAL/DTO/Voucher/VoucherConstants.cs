namespace Evrenia.AccountsDAL.DTO.Voucher
{
    /// <summary>
    /// The side of a voucher line (VoucherDetailDetailType, TVOUCHERDETAIL.DETAILTYPE).
    /// </summary>
    public static class VoucherDetailType
    {
        public const byte Debit = 0;
        public const byte Credit = 1;
    }

    /// <summary>
    /// The state of a voucher (VoucherStatus, TVOUCHER.STATUS): pending approval, or approved.
    /// </summary>
    public static class VoucherStatus
    {
        public const byte Pending = 0;
        public const byte Approved = 1;
    }

    /// <summary>
    /// How a document is paid (its mode of payment).
    /// </summary>
    public static class ModeOfPayment
    {
        public const byte Cash = 0;
        public const byte Credit = 1;
    }
}
