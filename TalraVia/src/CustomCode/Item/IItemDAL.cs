/*
 * Declares the data-access contract for items. It covers stock by SKU and store, item picklists,
 * routing and BOM indent building, product cost and a long run of paged reports. Most members take
 * the caller's LoginDTO beside their filter. Most reports share one shape: a CriteriaDTO filter, a
 * FirstNumber/MaxResult row window and, for many, an optional Count flag.
 */
using System.Collections;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Item;
using TalraVia.Poco.Reporting;
using Evrenia.FrameworkDAL.DTO.Criteria;
using TalraVia.DTO.Indent;
using TalraVia.DTO.Routing;
using TalraVia.Poco;
using TalraVia.DTO.ItemCategory;
using TalraVia.DTO.ItemSubCategory;
using TalraVia.DTO.ItemGroup;
using TalraVia.DTO.ItemBrand;
using TalraVia.DTO.Model;
using Evrenia.AdminDAL.DTO.OrganizationUnit;

namespace TalraVia.CustomCode.Item
{
    public interface IItemDAL
    {
        /// <summary>
        /// Bounds the result with FromNumber and ToNumber, a different pair from the
        /// FirstNumber/MaxResult used by the reports below, so the two pairs should not be assumed
        /// to mean the same thing.
        /// </summary>
        List<ItemStockStoreDTO> GetItemStockBasedOnSKUSTORE(CriteriaDTO CriteriaDTO, int FromNumber, int ToNumber, LoginDTO LoginDTO);

        /// <summary>
        /// Returns bool, unlike the other deletes in this contract, which return string.
        /// </summary>
        bool DeleteItemFeatureOnItem(int ItemId, LoginDTO LoginDTO);

        /// <summary>
        /// Takes only the item id and no LoginDTO, so no caller context reaches the implementation
        /// through this signature.
        /// </summary>
        string DeleteItemDetail(int ItemId);

        List<ItemDetailsDTO> GetItemDetailsFromTransaction(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        List<ItemPicklistDTO> GetItemSelectlistFromQuery(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// Needs both an item id and a SKU id, and yields an IList of ProductCost entities from
        /// TalraVia.Poco rather than a DTO list.
        /// </summary>
        IList<ProductCost> GetProductCost(int ItemId, int SKUId, LoginDTO LoginDTO);

        string UpdateRouting(int RoutingId, int ItemId, LoginDTO LoginDTO);

        /// <summary>
        /// Takes LoginDTO before the paging arguments, unlike the other reports, plus an ordering
        /// field passed as a plain string; Count is false unless the caller sets it.
        /// </summary>
        IList<TalraVia.Poco.Reporting.ItemMasterReport> GetItemMasterReport(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, int FromNumber, int ToNumber, string Orderbyfield, bool Count = false);

        /// <summary>
        /// FirstLevelRequired is an int, not a bool, and defaults to 1, so a caller that omits it
        /// passes 1.
        /// </summary>
        List<IndentDTO> GetRouting(int RoutingVersionId, int SKUId, double Quantity, int Position, int UOMId,int inhousebiz, int subconbiz,LoginDTO LoginDTO, int FirstLevelRequired = 1);


        /// <summary>
        /// The three BOMIndent variants share RoutingVersionId, SKUId, the
        /// inhousebiztype/subconbiztype pair and DefaultBomId, and all return IndentDTO lists, so a
        /// change to that shared set touches every variant.
        /// </summary>
        List<IndentDTO> BOMIndent(int RoutingVersionId, int SKUId, double Quantity, int inhousebiztype, int subconbiztype, int DefaultBomId, LoginDTO LoginDTO);


        /// <summary>
        /// Has no Quantity argument; the per-category input arrives in the RoutingCategorywiseDTO
        /// list instead.
        /// </summary>
        List<IndentDTO> BOMIndentCategoryWise(List<RoutingCategorywiseDTO> RoutingCategorywiseDTOs, int RoutingVersionId, int SKUId, int inhousebiztype, int subconbiztype, int DefaultBomId, LoginDTO LoginDTO);


        /// <summary>
        /// Adds RoutingDetailId to the arguments BOMIndent takes.
        /// </summary>
        List<IndentDTO> BOMIndentWipWorkOrder(int RoutingVersionId, int RoutingDetailId, int SKUId, double Quantity, int inhousebiztype, int subconbiztype, int DefaultBomId, LoginDTO LoginDTO);

        List<ItemStatusReportDTO> ItemStatusReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO,
          LoginDTO LoginDTO);

        List<ItemPicklistDTO> GetNestingPlanItem(CriteriaDTO CriteriaDTO,
            LoginDTO LoginDTO);

        /// <summary>
        /// This lookup and the next return the same ItemPickListDTONew shape: this one filters by a
        /// CriteriaDTO, the next by a single item code string.
        /// </summary>
        List<ItemPickListDTONew> GetItemPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        List<ItemPickListDTONew> GetItemPicklists(string ItemCode, LoginDTO LoginDTO);


        /// <summary>
        /// Returns ContractTempDTO rows named in full from TalraVia.DTO.MMHead, since that
        /// namespace is not among the using directives.
        /// </summary>
        IList<TalraVia.DTO.MMHead.ContractTempDTO> LoadMMHeadForInvoice(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);


        List<ItemPicklistDTO> GetItemSelectlistFromItemOU(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO,
            LoginDTO LoginDTO);

        /// <summary>
        /// Count is optional and false unless the caller sets it; the interface leaves its effect
        /// to the implementing class, as for every report below that carries it.
        /// </summary>
        List<ItemOuListDTO> ItemOuListReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO,
            bool Count = false);

        /// <summary>
        /// Each DIM select list takes only a CriteriaDTO and LoginDTO and returns its own picklist
        /// type, one for each of category, subcategory, group, brand, model and organization unit.
        /// </summary>
        List<ItemCategoryPicklistDTO> DIMItemCategorySelectList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        List<ItemSubCategoryPicklistDTO> DIMItemSubCategorySelectList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        List<ItemGroupPicklistDTO> DIMItemGroupSelectList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        List<ItemBrandPicklistDTO> DIMItemBrandSelectList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        List<ModelPicklistDTO> DIMItemModelSelectList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        List<OrganizationUnitPicklistDTO> DIMOuSelectList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        List<ItemDetailsDTO> GetNewItemDetailsFromTransaction(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// Also names its TalraVia.DTO.MMHead return type in full.
        /// </summary>
        List<TalraVia.DTO.MMHead.InvoiceGeneratedReportDTO> InvoiceGeneratedReport(int FirstNumber, int MaxResult,
           CriteriaDTO CriteriaDTO,
           LoginDTO LoginDTO, bool Count = false);

        /// <summary>
        /// Takes the paging pair but, unlike the report after it, no Count flag.
        /// </summary>
        List<ItemMasterListAddonReportDTO> ItemMasterListAddonReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        List<ExchangeItemReportDTO> ExchangeItemReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO,
            LoginDTO LoginDTO, bool Count = false);
        List<TalraVia.DTO.Item.HistoryDocumentDTO> GetDocumentHistoryForRate(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);


        /// <summary>
        /// Takes no arguments at all, not even a LoginDTO, and returns a string.
        /// </summary>
        string BOMDetailDuplication();
        List<ItemDetailDTO> GetItemDetailsQualityParameter(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
     
        List<ItemPickListDTONew> GetItemsFromMMDetail(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        List<ItemPickListDTONew> GetItemsFromManifestItem(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        #region ItemNearingExpiryReport
        List<ItemsNearingExpiryDTO> GetItemNearingExpiry(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        #endregion
        List<WhereUsedItemDetailReportDTD> GetWhereUsedItemDetailReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO , bool Count = false);
        /// <summary>
        /// Shares the paged report signature but returns a single string instead of a DTO list.
        /// </summary>
        string GetProductionMoniterService(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        List<RawMaterialStockReportDTO> GetRawMaterialStockReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        /// <summary>
        /// Returns PriceListDetailDTO rows from TalraVia.DTO.PriceList with no paging window.
        /// </summary>
        List<TalraVia.DTO.PriceList.PriceListDetailDTO> GetSlabRateFromQuantity(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        List<CycleStockReportDTO> GetCycleStockReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        #region ItemAliasDetail Report
        List<ItemAliasDetailReportDTO> GetItemAliasDetailReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        #endregion
        List<ItemWithSKUListDTO> GetItemWithSkuList(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        List<ItemFrequencyDTO> GetItemFrequecy(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        #region ParameterSetListReport
        List<ParameterSetListDTO> GetParameterSetList(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        #endregion


        #region ItemQualityandSpecificationDataSheet Report
        /// <summary>
        /// Puts an int Type ahead of the usual paging arguments, the only report in this contract
        /// that does.
        /// </summary>
        List<ItemQualityandSpecificationDataSheetDTO> GetItemQualityandSpecificationDataSheet(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        #endregion
    }




}
