/*
 * Declares stock valuation entry points: one driven by a StockValuationFilterDTO, one by a
 * CriteriaDTO, and three per-transaction variants keyed by an MMHeadDTO. All of them return bool.
 */
using TalraVia.DTO.Stock;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.MMHead;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;

namespace Evrenia.MMBLL.Stock
{
    public interface IStockValuation
    {
        bool StockValuationBLL(StockValuationFilterDTO StockValuationFilterDTO, LoginDTO LoginDTO);
        bool StockValautionDuringTranasaction(MMHeadDTO MMHeadDTO, LoginDTO LoginDTO);
        bool StkValuationDuringTransactionAsynch(MMHeadDTO MMHeadDTO, LoginDTO LoginDTO);
        /// <summary>
        /// Only this per-transaction variant takes an IGenericLazyLoadingFrameDAL, so it runs on
        /// the caller's data-access instance.
        /// </summary>
        bool StkValuationDuringTransactionSynchronous(MMHeadDTO MMHeadDTO, LoginDTO LoginDTO,IGenericLazyLoadingFrameDAL Generic);
        bool StockValuationCriteriaBLL(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    }
}
