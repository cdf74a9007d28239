using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Item;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using TalraVia.DTO.Indent;
namespace Evrenia.MMBLL.Item
{
    #region Itembll - Interface
    /// <summary>
    /// This is the class by which we will write the business logics for Item.
    /// </summary>
    public interface IItemBLL
    {

        /// <summary>
        /// GetSelectListItem
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        [OperationContract]
        string GetSelectListItem(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsCount = false);

        /// <summary>
        /// GetSelectListItemProtoBuf
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        [OperationContract]
        string GetSelectListItemProtoBuf(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsCount = false);

        /// <summary>
        /// Variant of GetSelectListItem with the same paging arguments and optional count flag. The
        /// result is still a plain string, so the caller has to know which serialization this
        /// variant produces before reading it.
        /// </summary>
        [OperationContract]
        string GetSelectListItemFastSerailization(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsCount = false);

        /// <summary>
        /// Another variant with the same paging signature. Callers choose one of these select-list
        /// operations by name, so keep their parameters in step when any one of them changes.
        /// </summary>
        [OperationContract]
        string GetSelectListItemNew(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsCount = false);
         
        /// <summary>
        /// Unlike its siblings, this returns a typed list of ItemPickListDTONew instead of a
        /// string. ItemPickListDTONew therefore has to stay serializable by whatever the service
        /// binding uses, and its shape is part of the contract.
        /// </summary>
        [OperationContract]
        List<ItemPickListDTONew> GetSelectListItemObject(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsCount = false);
        

        /// <summary>
        /// Same paging arguments as the other select-list operations, with the result handed back
        /// as a string.
        /// </summary>
        [OperationContract]
        string GetSelectListDecompress(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsCount = false);


        /// <summary>
        /// GetItemStockForStore
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="FromNumber"></param>
        /// <param name="ToNumber"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(GenericException))]
        string GetItemStockForStore(CriteriaDTO CriteriaDTO, int FromNumber, int ToNumber, LoginDTO LoginDTO);


        /// <summary>
        /// Takes only the item id and reports the outcome as a boolean. Callers must check the
        /// returned value, because a false result is not raised as a fault.
        /// </summary>
        [OperationContract]
        bool DeleteItemFeatureOnItem(int ItemId, LoginDTO LoginDTO);

        /// <summary>
        /// DeleteItem
        /// </summary>
        /// <param name="ItemId"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        [OperationContract]
        bool DeleteItem(int ItemId, LoginDTO LoginDTO);
 
        /// <summary>
        /// DeleteItemWhereUsed
        /// </summary>
        /// <param name="ItemId"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        [OperationContract]
        bool DeleteItemWhereUsed(int ItemId, LoginDTO LoginDTO);
        
        /// <summary>
        /// GetItem
        /// </summary>
        /// <param name="ItemId"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        [OperationContract]
        string GetItem(int ItemId, LoginDTO LoginDTO);

        /// <summary>
        /// Save
        /// </summary>
        /// <param name="ItemDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        [OperationContract]
        int Save(ItemDTO ItemDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL SameTransaction = null);
        

        /// <summary>
        /// Item lookup driven entirely by CriteriaDTO, with no paging arguments, so every match
        /// comes back in one string.
        /// </summary>
        [OperationContract]
        string GetItemDetailsFromTransaction(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// Carries no OperationContract attribute, so it is not part of the service contract and
        /// can only be called in-process through the interface.
        /// </summary>
        string GetItemSelectlistFromQuery(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// Links a routing to an item by their two ids. The result is returned as a string rather
        /// than a boolean or an id.
        /// </summary>
        [OperationContract]
        string UpdateRouting(int RoutingId, int ItemId, LoginDTO LoginDTO);

        /// <summary>
        /// Carries no OperationContract attribute, so it is in-process only. Orderbyfield is passed
        /// through as a string. Count defaults to false, and like every C# optional value it is
        /// filled in by the calling code at compile time.
        /// </summary>
        string GetItemMasterReportDetails(int FromNumber, int ToNumber, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, string Orderbyfield, bool Count = false);

        /// <summary>
        /// GetNestingItemRouting
        /// </summary>
        /// <param name="ListItemDTOs"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        string GetNestingItemRouting(List<ListItemDTO> ListItemDTOs, LoginDTO LoginDTO);

        /// <summary>
        /// Returns indents directly as a typed List&lt;IndentDTO&gt;. The two biztransaction type
        /// ids come as separate arguments, so a caller must pass the work-order id first and the
        /// subcontract id second.
        /// </summary>
        [OperationContract]
        List<IndentDTO> GetNestingItemRoutingForMRP(List<ListItemDTO> ListItemDTOs, int WorkOrderBiztransactionTypeId, int SubContractBiztransactionTypeId, LoginDTO LoginDTO);

        /// <summary>
        /// GenerateCatgeoryWiseWO
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        [OperationContract]
        string GenerateCatgeoryWiseWO(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);


        /// <summary>
        /// Single-item lookup by id, returned as a string.
        /// </summary>
        [OperationContract]
        string GetItemWhereUsed(int ItemId, LoginDTO LoginDTO);

        /// <summary>
        /// item status report
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        [OperationContract]
        string ItemStatusReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// GetNestingPlanItem
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        [OperationContract]
        string GetNestingPlanItem(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// Get Details from Item OU and Item
        /// </summary>
        /// <param name="ItemId"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        [OperationContract]
        string GetDetailsFromItemOu(int ItemId, LoginDTO LoginDTO);

        /// <summary>
        /// Get ItemSelectlist from OU in Item
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        [OperationContract]
        string GetItemSelectlistFromOU(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);


        /// <summary>
        /// ItemOuListReport
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        [OperationContract]
        string ItemOuListReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        /// <summary>
        /// Get DIMItemCategory from DIMOU For Dynamic PickList
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        [OperationContract]
        string DIMItemCategorySelectList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// Get Dimitem Sub Category From Dim Item Category For Dynamic PickList
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        [OperationContract]
        string DIMItemSubCategorySelectList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// Get Dimitem Group From Dimitem Sub Category For Dynamic PickList
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        [OperationContract]
        string DIMItemGroupSelectList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// Get Dimitem Barand From Dimitem OU For DynamicPickList
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        [OperationContract]
        string DIMItemBrandSelectList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// Get Dimitem Model From Dimitem Barand For Dynamic PickList
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        [OperationContract]
        string DIMItemModelSelectList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// Get DimOu From DimItem Model For Dynamic PickList
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        [OperationContract]
        string DIMOuSelectList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// Invoice Generated Report
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        [OperationContract]
        string InvoiceGeneratedReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        /// <summary>
        /// Item Master List Addon Report
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        [OperationContract]
        string ItemMasterListAddonReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// Paged report with an optional Count flag that defaults to false.
        /// </summary>
        [OperationContract]
        string ExchangeItemReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        /// <summary>
        /// Paged, but unlike most reports here it takes no Count flag.
        /// </summary>
        [OperationContract]
        string GetDocumentHistoryForRate(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// Returns an int rather than a string, which sets it apart from the lookups around it.
        /// </summary>
        [OperationContract]
        int AssemblyBOM(AssemblyBOMItemDTO AssemblyBOMItemDTO, LoginDTO LoginDTO);

        /// <summary>
        /// Takes BOM detail rows as a list. BOMDetailDTO is written with its full namespace because
        /// its namespace is not among the using directives of this file.
        /// </summary>
        [OperationContract]
        string FindDuplicateofAssemblyBOM(List<TalraVia.DTO.BOM.BOMDetailDTO> BOMDetailDTOs, LoginDTO LoginDTO);

        /// <summary>
        /// Paged lookup with no Count flag.
        /// </summary>
        [OperationContract]
        string GetItemDetailsQualityParameter(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// Unpaged. Every row matching the criteria comes back in one string.
        /// </summary>
        [OperationContract]
        string GetItemsFromMMDetail(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// Saves a list of item details in one call and reports the outcome as a boolean.
        /// </summary>
        [OperationContract]
        bool NewSaveItemDetails(List<ItemDetailDTO> ItemDetailDTOs, LoginDTO LoginDTO);

        [OperationContract]
        string GetItemCriteria(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        [OperationContract]
        string GetItemSelectListCriteria(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);


        /// <summary>
        /// Paged report with an optional Count flag defaulting to false.
        /// </summary>
        [OperationContract]
        string GetItemNearingExpiry(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        [OperationContract]
        string GetWhereUsedItemDetailReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        [OperationContract]
        string GetRawMaterialStockReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);


        /// <summary>
        /// Unpaged lookup from criteria alone, returned as a string.
        /// </summary>
        [OperationContract]
        string GetSlabRateFromQuantity(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        [OperationContract]
        string GetCycleStockReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        [OperationContract]
        string GetItemAliasDetailReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        [OperationContract]
        string GetItemWithSkuList(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        [OperationContract]
        string GetItemFrequecy(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        [OperationContract]
        string GetSelectListItemDocumentWise(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        [OperationContract]
        string GetMultipleSkuWiseItemDetails(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        [OperationContract]
        string GetMultipleItemWiseItemDetails(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        [OperationContract]
        string GetParameterSetList(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        /// <summary>
        /// Type is the first argument, ahead of the paging pair. Keep that order, because every
        /// caller binds these arguments by position.
        /// </summary>
        [OperationContract]
        string GetItemQualityandSpecificationDataSheet(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        [OperationContract]
        string GetItemWipStock(int ItemId, LoginDTO LoginDTO);

        [OperationContract]
        string GetItemBasedOnDocument(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// Type and ItemId are both plain ints next to each other, so swapping them at a call site
        /// still compiles.
        /// </summary>
        [OperationContract]
        string GetItemWithDynamicAddon(int Type, int ItemId, LoginDTO LoginDTO);

        /// <summary>
        /// Takes a dedicated ItemDimensionPostDTO rather than CriteriaDTO.
        /// </summary>
        [OperationContract]
        string GetItemDimensionCalculate(ItemDimensionPostDTO ItemDimensionPostDTO, LoginDTO LoginDTO);

        [OperationContract]
        string GetShapeSelectList(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        [OperationContract]
        string GetMaterialSelectList(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// Takes a list of ItemAverageRateDTO and returns a single string for the whole batch.
        /// </summary>
        [OperationContract]
        string GetItemAverageRate(List<ItemAverageRateDTO> ItemAverageRateDTOs, LoginDTO LoginDTO);

    }
    #endregion
}
