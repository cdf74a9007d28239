namespace Evrenia.FrameworkDAL.Constant
{
    /// <summary>GB4Transaction.Status of a document: 0 entered, 1 approved (verified), 2 cancelled.</summary>
    public enum StatusConstants
    {
        ENTERED = 0,
        APPROVED = 1,
        CANCELLED = 2
    }
}
