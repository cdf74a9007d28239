/*
 * Declares costing queries: purchase cost, a costing select list returned as IEnumerable, items
 * for one costing id, cost head sets by pick list or by id, and a report that takes FirstNumber
 * and MaxResult.
 */
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using TalraVia.DTO.Costing;
using Evrenia.FrameworkDAL.DTO.Criteria;

namespace TalraVia.CustomCode.Costing
{
    public interface ICostingDAL
    {
        List<PurchaseCostDTO> PurchaseCost(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        IEnumerable<CostingPicklistDTO> CostingSelectlist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        List<TalraVia.DTO.Item.ItemPicklistDTO> CostingItem(int CostingId, LoginDTO LoginDTO);
        List<CostHeadSetPicklistDTO> CostHeadSetPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        List<CostHeadSetDTO> GetCostHeadSet(int CostHeadSetId, LoginDTO LoginDTO);
        /// <summary>
        /// Count defaults to false when omitted.
        /// </summary>
        List<MISReportDTO> GetMISReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
    }
}
