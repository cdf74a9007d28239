/*
 * Counter operation upkeep (list, fetch, delete, save) plus queries for close amounts,
 * transactions, opened transactions, open/close and cashier transfers. Only save returns a
 * SuccessDTO; the criteria-based queries return strings.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.SucessORErrorDTO;
using TalraVia.DTO.CounterOperation;

namespace Evrenia.MMBLL.CounterOperation
{
    public interface ICounterOperationBLL
    {
        string GetSelectListCounterOperation(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);//New
        /// <summary>
        /// The parameter is spelled CounterOperaionId here and in DeleteCounterOperation, and named
        /// arguments must use that exact spelling.
        /// </summary>
        string GetCounterOperation(int CounterOperaionId, LoginDTO LoginDTO);//New
        bool DeleteCounterOperation(int CounterOperaionId, LoginDTO LoginDTO);//New
        SuccessDTO SaveCounterOperation(CounterOperationDTO CounterOperationDTO, LoginDTO LoginDTO);//New
        string GetCounterCloseAmount(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);//New
        string GetCounterTransactions(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);//New
        string GetCounterOpenedTransactions(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);//New
        string CounterOpenClose(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);//New
        string GetCashierTransafer(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);//New
    }
}
