/*
 * Saves a production record by handing the production data, the login and an optional shared
 * data-access object to SaveProductionFineTuned, and returns that call's string result. Helper
 * objects are created up front and released in the finally block. On failure, a rollback step runs
 * only when no shared object was supplied, and the exception is then rethrown.
 */
using System;
using TalraVia.DTO.Production;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.Poco;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.CustomCode.Production;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.AdminDAL.CustomeCode.VnoGeneration;
using IFramecommfunction=Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Frame = Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.AdminDAL.Poco;
using Evrenia.MMBLL.Stock;
using TalraVia.DTO.Stock;
using Evrenia.MMBLL.Allocation;
using TalraVia.DTO.NCR;
using Evrenia.MMBLL.NCR;

namespace Evrenia.MMBLL.Production
{
    public partial class ProductionBLL : IProductionBLL
    {
        /// <summary>
        /// SameTransaction is passed through unchanged, and its null or non-null value decides the
        /// rollback step on failure.
        /// </summary>
        public string SaveProduction(ProductionDTO ProductionDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL SameTransaction = null)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            IFramecommfunction.ICommonFunctionFrameDAL iCommFunc = new IFramecommfunction.CommonFunctionFrameDAL();
            IFillFrameDLLEventLogDTO iFillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();
            IVnoGenerationDLL iVnoGenerationDLL = new VnoGenerationDLL();
            ProductionDAL iProductionDAL = new ProductionDAL();
            IStockLib iStockLib = new StockLib();
            IStockLedgerBLL iStockLedgerBLL = new StockLedgerBLL();
            IAllocationLib iAllocationLib = new AllocationLib();
            INCRBLL iNCRBLL = new NCRBLL();

            try
            {
                #region Production Dispatch
                // The same three arguments go straight through, so any exception from the
                // fine-tuned save reaches the catch below.
                return SaveProductionFineTuned(ProductionDTO, LoginDTO, SameTransaction);
                #endregion

            }
            catch (Exception ex)
            {
                // Rollback is attempted only when no shared transaction was supplied, so a caller
                // that passed one keeps control of undoing its own work.
                if (SameTransaction == null)
                {
                    if (GenericLazyLoadingFrameDAL != null)
                    {
                        GenericLazyLoadingFrameDAL.Rollback();
                    }
                }
                // The exception is rethrown after the rollback step, so callers still see the
                // failure.
                throw ex;
            }
            finally
            {
                // Every local reference is cleared whether the save returned or threw.
                GenericLazyLoadingFrameDAL = null;
                iCommFunc = null;
                iFillFrameDLLEventLogDTO = null;
                iVnoGenerationDLL = null;
                iProductionDAL = null;
                iStockLib = null;
                iStockLedgerBLL = null;
                iAllocationLib = null;
                iNCRBLL = null;
            }
        }
    }
}
