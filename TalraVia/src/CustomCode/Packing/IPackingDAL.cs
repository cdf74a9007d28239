/*
 * Declares packing data access: a packing picklist, two GetMaxPackNumber lookups keyed by item,
 * lot, pack and SKU ids, and several paged production, stock and piece-split reports. Both lookups
 * take an IGenericLazyLoadingFrameDAL as a required argument, unlike the optional one in
 * IPackDetailDAL. The paged reports share a FirstNumber, MaxResult, CriteriaDTO, LoginDTO and
 * Count signature, with Count defaulting to false.
 */
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.Poco;
using TalraVia.DTO.Pack;
using TalraVia.Poco;

namespace TalraVia.CustomCode.Packing
{
    public interface IPackingDAL
    {
        List<PackingPicklistDTO> GetSelectListPacking(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        PackingDTO GetMaxPackNumberAttributes(int BizTransactionTypeId,int ItemId,int LotId,int PackId,int SKUId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal);
        List<PackingProductionDTO> GetPackingProduction(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        /// <summary>
        /// Unlike GetMaxPackNumberAttributes, this lookup takes no BizTransactionTypeId.
        /// </summary>
        PackNumberAttributeDTO GetMaxPackNumberAndLastNo(int ItemId, int LotId, int PackId, int SKUId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal);
        List<PackingReportDTO> GetPackTypeWiseStock(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        /// <summary>
        /// This is the one stock report here without paging arguments.
        /// </summary>
        List<PackingReportDTO> GetPackWiseStock(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        List<PackingProductionSummaryDTO> GetPackingProductionSummary(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        List<PackTempPicklistDTO> PicklistDocumentItem(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        List<PieceSplitReportDTO> GetPieceSplitReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
    }
}
