namespace TalraVia.Constant.ObjectDetail
{
    /// <summary>
    /// BIZTRANSACTIONCLASS.STOCKPOSTTYPE (and BIZTRANSACTIONTYPE.TRANSFERSTOCKPOSTTYPE): which way a
    /// document moves stock. NoStock posts nothing; BothMovement and NIL are transfers.
    /// </summary>
    public enum ObjectStockPostingType
    {
        FromHere = 0,
        ToHere = 1,
        NoStock = 2,
        BothMovement = 3,
        NIL = 4
    }

    /// <summary>
    /// BIZTRANSACTIONTYPE.ISMOVEMENTTYPE of a movement type.
    /// </summary>
    public enum ObjectMovementMaterial
    {
        Ok = 1
    }

    /// <summary>
    /// BIZTRANSACTIONCLASS.ISWIPPOSTING of a class that posts work in progress.
    /// </summary>
    public enum ObjectIsWipPosting
    {
        Ok = 1
    }

    /// <summary>
    /// BIZTRANSACTIONTYPE.ISSUETYPE of an issue from the store.
    /// </summary>
    public enum ObjectStockIssueType
    {
        FromRepository = 2
    }
}
