/*
 * Declares forecast data operations keyed by forecast, item and SKU ids: a bulk save of a DTO
 * list, delete, list and detail fetches, and two reports. The reports take FirstNumber and
 * MaxResult for paging, and their Count flag defaults to false.
 */
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.ForeCastData;

namespace Evrenia.MMBLL.ForeCastData
{
    public interface IForeCastDataBLL
    {
        bool DeleteForeCastDatas(int ForeCastId, int ItemId, int SKUId, LoginDTO LoginDTO);
        bool SaveForeCastData(List<ForeCastDataDTO> ForeCastDataDTOs, LoginDTO LoginDTO);
        string GetForeCastDataList(int ForeCastId, LoginDTO LoginDTO);
        string GetForeCastDatas(int ForeCastId, int ItemId, int SKUId, LoginDTO LoginDTO);
        string GetForeCastReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        string GetForeCastPeriodicSummaryReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
    }
}
