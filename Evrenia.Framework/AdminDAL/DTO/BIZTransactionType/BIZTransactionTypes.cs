namespace Evrenia.AdminDAL.DTO.BIZTransactionType
{
    /// <summary>
    /// Business transaction classes (MBIZTRANSACTIONTYPE.BIZTRANSACTIONCLASSID) that documents are generated
    /// into from a costing. Chosen values.
    /// </summary>
    public enum BIZTransactionTypes
    {
        MMRequisition = -1799990001,
        MMQuotation = -1799990002
    }
}
