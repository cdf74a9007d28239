/*
 * Declares the MMHead data access operations that MMHeadDAL provides: item where-used, loading one
 * document for an item, building a cancel batch, the order-booking picklist, and two updates.
 */
using System.Collections.Generic;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using TalraVia.DTO.MMHead;
using Evrenia.FrameworkDAL.DTO.Criteria;
namespace TalraVia
{
    public interface IMMHeadDAL
    {
        List<MMItemWhereUsedDTO> GetMMWhereUsedBasedItem(int ItemId, LoginDTO LoginDTO);
        IList<MMHead> GetMMHeadForItem(int DocumentId, int ItemId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericLazy = null);
        string CancelMMHead(int DocumentId, LoginDTO LoginDTO);
        IList<MMHeadPicklistDTO> OrderBookingMultiPickList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        /// <summary>
        /// The optional DAL parameters let these writes run inside a transaction that the caller
        /// owns.
        /// </summary>
        bool UpdateBalanceQuantityForDocument(LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL SameTransaction = null);
        bool UpdateItemRateFromInventory(int ItemId, double Rate, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL SameTransaction = null);
    }
}
