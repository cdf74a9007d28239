namespace Evrenia.AdminDAL.Poco.Document
{
    /// <summary>
    /// Object (header) type ids that link a document to where it came from (TMMHEAD.OBJECTTYPEID,
    /// MMDETAIL.ALLOTEDHEADERTYPEID). Chosen values.
    /// </summary>
    public enum Document
    {
        MMCostingToMM = -1899990001,
        MMCostingToQuotation = -1899990002,
        MMEnquiry = -1899990003
    }
}
