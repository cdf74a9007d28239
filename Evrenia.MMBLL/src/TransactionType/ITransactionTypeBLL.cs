/*
 * Declares one operation that returns a criteria-based list of transaction types as a string for
 * the logged-in session.
 */
using System.ServiceModel;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.TransactionType;

namespace Evrenia.MMBLL.TransactionType
{
    /// <summary>
    /// ITransactionTypeBLL - TransactionType Business Layer
    /// </summary>
    public interface ITransactionTypeBLL
    {
        [OperationContract]
        string GetSelectListTransactionType(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    }
}
