namespace Evrenia.FrameworkDAL.DTO.Login
{
    /// <summary>LoginDTO.DatabaseType values.</summary>
    public enum DBType
    {
        MSSql = 0,
        Oracle = 1,
        PostgreSQL = 2
    }

    /// <summary>BIZTransactionClass.StockPostType: 0 brings stock in, 1 takes it out.</summary>
    public enum StockPost
    {
        NonStockPost = 0,
        StockPost = 1
    }

    /// <summary>How a business transaction class posts stock.</summary>
    public enum StockPostType
    {
        Input = 0,
        Output = 1,
        DoubleEntry = 2,
        Wip = 3,
        Off = 4
    }

    /// <summary>How a lot detail moves the quantity of its lot.</summary>
    public enum TransactionStockPost
    {
        Plus = 0,
        Minus = 1,
        NoTransaction = 2,
        PlusWip = 3,
        MinusWip = 4
    }

    /// <summary>Where a lot number comes from.</summary>
    public enum LotNumbering
    {
        New = 0,
        ProductionIntend = 1,
        ProductionNo = 2
    }

    /// <summary>The sign a lot detail is marked with.</summary>
    public enum LotMark
    {
        None = 0,
        MarkPos = 1,
        MarkNeg = 2
    }

    /// <summary>What a lot tag is for.</summary>
    public enum LotTag
    {
        Save = 0
    }

    /// <summary>The store a received quantity goes to by its quality.</summary>
    public enum MMHeadQuality
    {
        GoodsStore = 0,
        RejectedStore = 1,
        ReworkStore = 2,
        OtherStore = 3
    }

    /// <summary>The batch type of a routing step.</summary>
    public enum RoutingBatchtype
    {
        BatchType = 0,
        BatchTypeIn = 1,
        BatchTypeOut = 2
    }
}

namespace Evrenia.FrameworkDAL.DTO.Login
{
    /// <summary>LoginDTO.SourceType: where a call comes from (0 a form; WEBAPI chosen value).</summary>
    public enum SourceType
    {
        Form = 0,
        WEBAPI = 1
    }
}
