/*
 * Declares operations that post, delete and repost stock to accounts from a CriteriaDTO, each
 * returning bool.
 */
using System.ServiceModel;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;

namespace Evrenia.MMBLL.StockToVoucher
{
    public interface IStockToVoucherLL
    {
        [OperationContract]
        bool StockToAccountPost(CriteriaDTO CriteriaDTO,LoginDTO LoginDTO);

        [OperationContract]
        bool StockToAccountDelete(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        [OperationContract]
        bool StockToAccountRepost(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// The one member without OperationContract. It is scoped to one DocumentId and
        /// CostCategoryId and uses the caller's Generic instance.
        /// </summary>
        bool StockToAccountPostTransactionWise(int DocumentId, int CostCategoryId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL Generic);

        /// <summary>
        /// Takes only a CostCategoryId and the login, with no criteria.
        /// </summary>
        [OperationContract]
        bool StockToAccountPostDailyBasisThroughScheduler(int CostCategoryId, LoginDTO LoginDTO);
          
    }
}
