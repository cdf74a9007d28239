/*
 * Declares price-list data access: deleting a price list by a long id, a version picklist, a paged
 * sales price list report, and a criteria query that returns PriceListDTO rows for dynamic MRP.
 */
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.PriceList;
using TalraVia.Poco;

namespace TalraVia.CustomCode.PriceList
{
    public interface IPriceListDAL
    {
        string DeletePriceList(long PriceListId);

        List<PriceListVersionPicklistDTO> PriceListVersionPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        List<SalesPriceListReportDTO> GetSalesPriceListReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        IList<PriceListDTO> GetDynamicMRPFromPriceList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    }
}
