using System.Collections.Generic;
using Evrenia.AdminDAL.DTO.BIZTransactionType;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.AdminDAL.CustomeCode.BizTransactionType
{
    /// <summary>
    /// Reads the settings of the business transaction types (MBIZTRANSACTIONTYPE).
    /// </summary>
    public interface IBizTransactionTypeDAL
    {
        /// <summary>
        /// The selection settings of the type: the level its source types are drawn from and the
        /// class, subclass or transaction picked there.
        /// </summary>
        List<BIZTransactionTypeSelectionDTO> GetBizTransactionTypeSelectionDetails(int BizTransactionTypeId, LoginDTO LoginDTO);

        /// <summary>
        /// The transaction types of a class, a subclass or a transaction; pass -1 for the two
        /// levels that are not used.
        /// </summary>
        List<BIZTransactionTypeIdDTO> GetBizTransactionTypeBasedOnSelection(int BizTransactionClassId, int BizTransactionSubClassId, int BizTransactionId, LoginDTO LoginDTO);
    }
}
