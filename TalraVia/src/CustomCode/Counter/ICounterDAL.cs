/*
 * Declares counter queries, each driven by criteria and a login. GetCounterSelectList and
 * CounterOpenClose return CounterDTO rows. Close amounts, transactions, opened transactions and
 * cashier transfer all return CounterOperationClosingDTO rows.
 */
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using TalraVia.DTO.Counter;
using Evrenia.FrameworkDAL.DTO.Criteria;
using TalraVia.DTO.CounterOperation;

namespace TalraVia.CustomCode.Counter
{
    public interface ICounterDAL
    {

        List<CounterDTO> GetCounterSelectList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        List<CounterOperationClosingDTO> GetCounterCloseAmount(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        List<CounterOperationClosingDTO> GetCounterTransactions(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        List<CounterOperationClosingDTO> GetCounterOpenedTransactions(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        List<CounterDTO> CounterOpenClose(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        List<CounterOperationClosingDTO> GetCashierTransfer(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        
    }
}
