/*
 * Declares forecast data access: a string-returning delete taking only the id, a bool-returning
 * delete narrowed by item and SKU ids, a lookup by forecast id, and two report queries that share
 * one signature with an optional Count flag.
 */
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.ForeCastData;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Criteria;

namespace TalraVia.CustomCode.ForeCastData
{
  public interface IForeCastDataDAL
  {
    string DeleteForeCastData(int ForeCastId);
    bool DeleteForeCastDatas(int ForeCastId, int ItemId, int SKUId, LoginDTO LoginDTO);
    List<ForeCastDataDTO> ForeCastDataGet(int ForeCastId, LoginDTO LoginDTO);
    List<ForeCastDataReportDTO> GetForeCastReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
    List<ForeCastDataReportDTO> GetForeCastPeriodicSummaryReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
  }
}
