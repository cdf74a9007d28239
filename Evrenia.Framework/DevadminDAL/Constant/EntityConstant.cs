namespace Evrenia.DevadminDAL.Constant
{
    /// <summary>
    /// Codes the transaction entities store.
    /// </summary>
    public static class EntityConstant
    {
        /// <summary>
        /// Status of a transaction row (GB4Transaction.Status), numbered as Gb4EnumDTO.Status.
        /// </summary>
        public enum TransactionStatus { Entered = 0, Confirmed = 1, Deleted = 2, Amended = 3 }
    }
}
