namespace Evrenia.FrameworkDAL.Constant
{
    /// <summary>Pack types of a pack number.</summary>
    public enum PackTypeConstant
    {
        Master = 0,
        Child = 1
    }

    /// <summary>Status of a pack number.</summary>
    public enum PackNumberPackStatus
    {
        None = 0
    }

    /// <summary>How a lot detail moves the stock of its lot.</summary>
    public enum LotDetailStockPostTypeConstant
    {
        Receipt = 0,
        Issue = 1,
        ReceiptCommodity = 2
    }

    /// <summary>How a business transaction type gets its document numbers.</summary>
    public static class AutoNumberTypeConstant
    {
        public const byte Manual = 0;
        public const byte Auto = 1;
    }

    /// <summary>Stock ledger values of an MM document line.</summary>
    public static class MMIMappingConstant
    {
        /// <summary>STOCKLEDGERLOCATIONTYPE of a store.</summary>
        public const byte Store = 0;
        /// <summary>STOCKLEDGERSTOCKPOSTTYPE of a receipt.</summary>
        public const byte StockIn = 0;
        /// <summary>ISSTOCKPOST of a document whose stock is not posted.</summary>
        public const byte StockPostedNone = 0;
    }

    /// <summary>Yes and no as stored in the MM settings.</summary>
    public static class MMSetConstant
    {
        public static class YesOrNO
        {
            public const byte No = 0;
            public const byte Yes = 1;
        }
    }

    /// <summary>Event and pending-posting values of the stored procedures.</summary>
    public static class SPConstant
    {
        public static class EventLogEvents
        {
            public const int SPAdd = 1;
            public const int SPUpdate = 2;
            public const int SPDelete = 3;
        }

        public static class PendingPostingTypes
        {
            public const byte Default = 0;
        }
    }
}
