namespace TalraVia.Constant.Stock
{
    /// <summary>
    /// MMDETAIL.STOCKPOSTTYPE of a document line: a plain line, an input (IC issue) or an output
    /// (IC receipt).
    /// </summary>
    public enum MaterialPostingType
    {
        Positive = 0,
        ICIssue = 1,
        ICReceipt = 2
    }

    /// <summary>
    /// STOCKPOSITION.STOCKPOSTTYPE: whether a position row takes stock off or puts it on.
    /// </summary>
    public enum PostingType
    {
        Negative = 0,
        Positive = 1
    }

    /// <summary>
    /// STOCKLEDGER.LOCATIONTYPE of stock held in an own store.
    /// </summary>
    public enum StockLocationType
    {
        Own = 0
    }

    /// <summary>
    /// The StockTag passed to the stock save: Tag1 marks a re-save of an existing document.
    /// </summary>
    public enum StockTags
    {
        Tag1 = 1
    }
}
