namespace Evrenia.AccountsDAL.Poco
{
    /// <summary>
    /// Whether an account keeps its amounts bill by bill (Account.BillAllocationType).
    /// </summary>
    public static class AccountBillAllocationType
    {
        public const byte NoBillAllocation = 0;
        public const byte BillByBill = 1;
    }

    /// <summary>
    /// The kind of a ledger account (Account.Type).
    /// </summary>
    public static class AccountType
    {
        public const byte GeneralAccountType = 0;
        public const byte PartyAccountType = 1;
        public const byte TaxAccountType = 2;
    }
}
