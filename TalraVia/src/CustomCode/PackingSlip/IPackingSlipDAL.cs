/*
 * Declares packing-slip data access: one unpaged CriteriaDTO query that returns PackingSlipDTO
 * rows, and four report queries. Each report takes a FirstNumber and MaxResult window plus a Count
 * flag that defaults to false.
 */
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.PackingSlip;
using TalraVia.Poco;

namespace TalraVia.CustomCode.PackingSlip
{
    public interface IPackingSlipDAL
    {
        List<PackingSlipDTO> GetPackingSlip(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        List<PackingSlipReportDTO> GetPackingSlipDetail(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        List<MMPackingSlipReportDTO> GetMMWithPackingDetails(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        List<SaleOrderPackingSlipSummaryDTO> GetSaleOrderPackingSlipSummary(int FirstNumber, int MaxResult,CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        List<SaleOrderPackingSlipDetailDTO> GetSaleOrderPackingSlipDetail(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
    }
}
