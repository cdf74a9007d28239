#region NameSpaces

using System.Collections.Generic;
using System.ServiceModel;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.ItemStock;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using TalraVia.DTO.Item;
#endregion

namespace Evrenia.MMBLL.ItemStock
{
    #region ItemStockBLL - Interface
    /// <summary>
    /// This is the class by which we will write the business logics for ItemStock.
    /// </summary>
    public interface IItemStockBLL
    {      
        /// <summary>
        /// GetCriticalItemStock
        /// </summary>
        /// <param name="PartyBranchId"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        [OperationContract]
        string GetCriticalItemStock(int PartyBranchId, LoginDTO LoginDTO);

        /// <summary>
        /// Get Item Stock On Critera Select
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        [OperationContract]
        string GetItemStockOnCriteria(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// DeleteItemStockOnStore
        /// </summary>
        /// <param name="ItemStockDTOs"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        [OperationContract]
        bool DeleteItemStockOnStore(List<ItemStockDTO> ItemStockDTOs, LoginDTO LoginDTO);
        
        /// <summary>
        /// GetItemStockDetail
        /// </summary>
        /// <param name="StoreId"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        [OperationContract]
        string GetItemStockDetail(int StoreId, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// Save Item stock Based on Update
        /// </summary>
        /// <param name="ItemStockDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        [OperationContract]
        bool SaveItemStockBasedOnUpdate(List<ItemStockDTO> ItemStockDTO, LoginDTO LoginDTO);
        /// <summary>
        /// Get Item Stock Report
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        [OperationContract]
        string GetItemStockReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        
        //Item Stock For Dynamic Picklist
        [OperationContract]
        string GetSelectListItemStock(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);       
        
        /// <summary>
        /// Save OpeningStock Based On Item Saving
        /// </summary>
        /// <param name="ItemDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        [OperationContract]
        bool SaveItemStockBasedOnItemSave(ItemDTO ItemDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL SameTransaction = null);

        /// <summary>
        /// Mirrors GetItemStockDetail, taking StoreId as a separate int ahead of the criteria
        /// rather than inside CriteriaDTO. A caller therefore passes the store twice over if the
        /// criteria also filter by store, and the two must agree. The result is a single string
        /// with no paging arguments, so the whole matching set for the store is returned at once.
        /// It also has no Count flag, unlike the paged stock reports in this contract. Changing its
        /// parameter order breaks every caller that binds by position.
        /// </summary>
        [OperationContract]
        string GetCycleStockDetail(int StoreId, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        
        /// <summary>
        /// ItemStockBulkPosting
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        [OperationContract]
        string ItemStockBulkPosting(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// GetItemStockBinNumberPicklist
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        [OperationContract]
        string GetItemStockBinNumberPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// GetUnAssigedBin
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <param name="Count"></param>
        /// <returns></returns>
        [OperationContract]
        string GetUnAssignedBin(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        /// <summary>
        /// GetUnAssigedItem
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <param name="Count"></param>
        /// <returns></returns>
        [OperationContract]
        string GetUnAssignedItem(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        /// <summary>
        /// GetItemStockForItem
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        [OperationContract]
        string GetItemStockForItem(int ItemId, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        
    }
    #endregion
}
