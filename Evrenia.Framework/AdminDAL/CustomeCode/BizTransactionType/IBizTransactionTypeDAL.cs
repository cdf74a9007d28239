using System.Collections.Generic;
using Evrenia.AdminDAL.DTO.BIZTransactionType;
using Evrenia.FrameworkDAL.DTO.Criteria;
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

        /// <summary>
        /// The settings of one type (ids, code and flags); null when no type has the id.
        /// </summary>
        BIZTransactionTypeDTO GetBIZTransactionTypeDTONew(int BizTransactionTypeId, LoginDTO LoginDTO);

        /// <summary>
        /// The types that meet the criteria (class, subclass, transaction, OU, period, code ...).
        /// </summary>
        List<BIZTransactionTypePicklistDTO> GetBizTransactionTypeBasedOnCriteria(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// The types that meet the criteria and that the user may use: rights are held per
        /// organisation unit and period, so those set for the login's work unit and period.
        /// </summary>
        List<BIZTransactionTypePicklistDTO> GetBizTransactionTypeBasedOnRights(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    }
}
