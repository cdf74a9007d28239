namespace Evrenia.AdminDAL.Poco
{
    /// <summary>
    /// Business transaction class ids (BIZTransactionType.BIZTransactionTypeClassId) the indent
    /// save branches on. MaterialIssue is the issue class of the given SQL.
    /// </summary>
    public enum BIZTransactionTypeClassHardCoded
    {
        MaterialIssue = -1799999917,
        Bom = -1299992111,
        MFGHdr = -1299992112,
        ProductionChange = -1299992114,
        ProductionIssue = -1299992115
    }
}
