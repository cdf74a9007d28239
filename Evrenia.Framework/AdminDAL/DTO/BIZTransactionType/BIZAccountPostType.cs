namespace Evrenia.AdminDAL.DTO.BIZTransactionType
{
    /// <summary>
    /// When a document of a business transaction type posts to accounts (ACCOUNTPOSTTYPE,
    /// MMHead.IsAccountPosting).
    /// </summary>
    public enum BIZAccountPostType : byte
    {
        Never = 0,
        Manual = 3
    }
}
