namespace Evrenia.AccountsDAL.Poco
{
    /// <summary>
    /// Event ids of the postings of documents to accounts, for the event trigger and the mail.
    /// </summary>
    public static class DocumentPostingType
    {
        public enum DocumentPosingTypeEnum
        {
            StockToAccountPosting = -1299992103
        }
    }
}
