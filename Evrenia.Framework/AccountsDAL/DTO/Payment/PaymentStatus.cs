namespace Evrenia.AccountsDAL.DTO.Payment
{
    /// <summary>
    /// The state of a payment document (PaymentDTO.PaymentStatus).
    /// </summary>
    public static class PaymentStatus
    {
        public const byte Saved = 1;
        public const byte Approved = 2;
    }
}
