/*
 * Declares stock data access: critical stock for a party branch, stock lists and details per
 * store, a paged stock report, bin-number picklists, the unassigned bin and item screens, and
 * per-item stock lookups. Every member takes the caller's LoginDTO.
 */
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.ItemStock;
using System.Collections.Generic;
using TalraVia.DTO.Item;
using Evrenia.FrameworkDAL.DTO.Criteria;
using TalraVia.DTO.BinMaster;

namespace TalraVia.CustomCode.ItemStock
{
    public interface IItemStockDAL
    {
        List<CriticalItemStockDTO> GetCriticalItemStock(int PartyBranchId, LoginDTO LoginDTO);

        List<ItemStockDTO> GetItemStock(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        
        /// <summary>
        /// Takes a whole list of ItemStockDTO rows to delete and reports the outcome as a bool.
        /// </summary>
        bool DeleteItemStockOnStore(List<ItemStockDTO> ItemStockDTOs, LoginDTO LoginDTO);

        /// <summary>
        /// Returns a string and takes the store, item, UOM and SKU ids as separate ints.
        /// </summary>
        string SaveItemStockBasedOnUpdate(int StoreId, int ItemId, int UOMId, int SKUId, LoginDTO LoginDTO);

        List<ItemStockDTO> GetItemStockDetail(int StoreId, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        
        List<ItemStockReportDTO> GetItemStockReport(int FirstNumber, int MaxResult, 
           CriteriaDTO CriteriaDTO,
           LoginDTO LoginDTO, bool Count = false);

        List<ItemStockDTO> GetCycleStockDetail(int StoreId, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        List<ItemStockBinNumberPicklistDTO> GetItemStockBinNumberPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        #region Unassigned Bin Screen
        List<UnAssignedBinDTO> GetUnAssignedBin(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        List<UnAssignedItemDTO> GetUnAssignedItem(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        #endregion

        /// <summary>
        /// GetItemStockForItem is overloaded: with a CriteriaDTO it returns ItemStockForItemDTO
        /// rows, and with a StoreId int it returns ItemStoreBinDTO rows. The argument types
        /// therefore decide which result a caller receives.
        /// </summary>
        List<ItemStockForItemDTO> GetItemStockForItem(int ItemId, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        List<ItemStoreBinDTO> GetItemStockForItem(int ItemId, int StoreId, LoginDTO LoginDTO);
    }
}
