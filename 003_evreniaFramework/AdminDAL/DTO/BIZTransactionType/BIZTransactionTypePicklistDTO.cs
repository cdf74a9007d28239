using System;

namespace Evrenia.AdminDAL.DTO.BIZTransactionType
{
    /// <summary>
    /// A transaction type as offered in a select list.
    /// </summary>
    public class BIZTransactionTypePicklistDTO
    {
    }
}
