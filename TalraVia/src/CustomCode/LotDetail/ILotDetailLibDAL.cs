/*
 * Declares lot-detail operations: deleting details by business transaction and object identifiers,
 * consuming lots FIFO for production and for MMHead goods, deleting such FIFO lots, and loading an
 * AutoFifoLotDTO list. Both consume methods return AutoFifoLotDTO lists, the same type
 * AutoLotFifoLoadService accepts, and take an optional IGenericLazyLoadingFrameDAL.
 */
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Lot;

namespace TalraVia.CustomCode.LotDetail
{
    public interface ILotDetailLibDAL
    {
        #region Delete
        /// <summary>
        /// Identifies the rows to delete by five ids together: business transaction type, object
        /// header type, object header, object type and object.
        /// </summary>
        string DeleteLotDetails(int BizTransactionTypeId, int ObjectHeaderTypeId,
                                   int ObjectHeaderId, int ObjectTypeId, int ObjectId);
        #endregion Delete

        #region SaveLot

        // for production confirmation
        List<AutoFifoLotDTO> AutoConsumeFifoLotForProduction(int IndentId, int StoreId, double ProductionQty,
            LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL Generic = null);


        List<AutoFifoLotDTO> AutoConsumeFifoLotForMMHead(int ItemId, int SkuId, int OUId, int StoreId, double GoodQty,
            LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL Generic = null);

        /// <summary>
        /// Generic has no default here, unlike in the consume methods, so every caller must pass an
        /// IGenericLazyLoadingFrameDAL argument explicitly, even if null.
        /// </summary>
        void DeleteFIFOLot(int OuId, int ObjectHeaderId, int ObjectHeaderTypeId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL Generic);

        string AutoLotFifoLoadService(List<AutoFifoLotDTO> ParamAutoFifoLotDTOs, LoginDTO LoginDTO);
        #endregion
    }
}
