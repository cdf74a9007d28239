/*
 * Declares shared stock routines that save, delete, post and list stock for an EntityId. DTO and
 * POCO arrive as object, so implementations must cast them to concrete types. Every member takes
 * the caller's GenericDal. The alias inside the namespace binds ProductCost to the Poco type used
 * by TempCost.
 */
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using TalraVia.DTO.Stock;
using TalraVia.Poco;
using TalraVia.DTO.Item;

namespace Evrenia.MMBLL.Stock
{
    using ProductCost = TalraVia.Poco.ProductCost;
    public interface IStockLib
    {
        bool StockSave(object DTO, object POCO, int StockTag, int EntityId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal,int openstocktag=0,bool IsBatchPost=false);

        bool StockDelete(object DTO, int EntityId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal);
       
        bool StockLedgerPosting(object DTO, int EntityId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal);

        bool StockBatchSave(object POCO, int StockTag, int EntityId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal, int openstocktag = 0, bool IsBatchPost = false);

        /// <summary>
        /// This non-generic StockNewSave takes the source POCO as an object. The generic overload
        /// below drops that argument and takes the type through T instead. Both return a list of
        /// StockLedgerDTO and share the same optional trailing arguments.
        /// </summary>
        List<StockLedgerDTO> StockNewSave(object DTO, object POCO, int StockTag, int EntityId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal, int openstocktag = 0, bool IsBatchPost = false, List<ProductCost> TempCost = null);

        List<StockLedgerDTO> StockNewSave<T>(object DTO, int StockTag, int EntityId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal,int openstocktag=0,bool IsBatchPost=false, List<ProductCost> TempCost = null);

        List<ItemListForStockDTO> ItemListForStock(object DTO, int EntityId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal);
    }
}
