/*
 * Declares the data-access contract for bills of materials. Report and list members take a paging
 * window (FirstNumber, MaxResult), a CriteriaDTO filter and the caller's LoginDTO, each with an
 * optional Count flag that defaults to false. Other members fetch by BOM id or by criteria without
 * paging, and the delete and update members take ids and return a string or bool.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.BOM;
using TalraVia.DTO.MMHead;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;



namespace TalraVia.CustomCode.BOM
{
    public interface IBOMDAL
    {
        string DeleteBOMDetails(int BOMId);
        List<BOMItemDetailDTO> GetBOMDetails(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        List<BOMItemDetailDTO> GetBOMExplosionSummary(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);    
        /// <summary>
        /// Here and in GetBOMDetailDataswithSalesOrder, noitem (default true) comes before Count. A
        /// caller passing one extra positional bool sets noitem, not Count, so Count must be passed
        /// by name to set it alone.
        /// </summary>
        List<BOMItemDetailDTO> GetBOMExplosionDetails(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool noitem = true, bool Count = false);    
        /// <summary>
        /// DeleteBOMDetailsForExpanded has one overload taking BOMId and one taking no arguments,
        /// and there is also an Hql-named variant that takes BOMId.
        /// </summary>
        string DeleteBOMDetailsForExpanded(int BOMId);
        string DeleteBOMDetailsForExpandedHql(int BOMId);
        string DeleteBOMDetailsForExpanded();
        IList<Poco.BOM> GetBOMDetailQuery(int BOMId, LoginDTO LoginDTO);
        List<BOMDetailDTO> GetBOMDetailsForTransaction(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        /// <summary>
        /// Update and revert both accept an optional IGenericLazyLoadingFrameDAL named
        /// SameTransaction, which is null when omitted. UpdateBOMWithDetails keys on quantity and
        /// on item, BOM and BOM detail ids, whereas RevertBOMWithDetails needs only the BOM detail
        /// id.
        /// </summary>
        bool UpdateBOMWithDetails(double Quantity, int ItemId, int BOMId, int BOMDetailId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL SameTransaction = null);
        bool RevertBOMWithDetails(int BOMDetailId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL SameTransaction = null);
        List<BOMItemDetailDTO> GetBOMExplosionTree(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        /// <summary>
        /// The category-wise, consumable and make-item reports take an extra int Type ahead of the
        /// paging window.
        /// </summary>
        List<CategoryWiseBOMReportDTO> GetCategoryWiseBOMReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        List<BOMDetailWithPriceListDTO> GetBomDetailsWithPriceList(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        List<BOMDetailDTO> GetBOMDetailsAssembly(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        List<BOMItemDetailDTO> GetBOMDetailDataswithSalesOrder(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool noitem = true, bool Count = false);
        List<BOMListDTO> GetBOMList(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        string UpdateDefaultBOMToItem(int BOMId, int ItemId, LoginDTO LoginDTO);
        IEnumerable<BOMPicklistDTO> GetSelectListBOMNew(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        IEnumerable<BOMPicklistDTO> GetSelectListBOMOrderSelectList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        List<ConsumableBOMReportDTO> GetConsumbaleBOMReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        List<BOMRMShortageReportDTO> GetBOMRMShortageReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        List<MakeItemWithoutActiveBOMAndRoutingDTO> GetMakeItemWithoutActiveBOMAndRoutingReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        List<POItemWithoutActiveQuotationDTO> GetPOItemWithoutActiveQuotationReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        List<BOMRoutingReportDTO> GetBOMRoutingReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);


    }
}
