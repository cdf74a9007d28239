namespace Evrenia.AdminDAL.CustomeCode.BizTransactionType
{
    /// <summary>
    /// Ids of the business transaction classes (BIZTRANSACTIONCLASSID) that code picks by name.
    /// </summary>
    public enum BizTransactionTypeClasses
    {
        /// <summary>Work order made in house.</summary>
        WorkOrderForInHouse = -1399999916,
        /// <summary>Work order given to a subcontractor (subcontract indent).</summary>
        WorkOrderForSubcontract = -1399999908
    }
}
