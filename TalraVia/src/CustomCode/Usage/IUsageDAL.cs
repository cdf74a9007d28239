/*
 * Declares usage data access: detail and export queries that take a first number, max result,
 * criteria and login, with an optional Count flag on the detail query.
 */
using System.Collections.Generic;
using TalraVia.DTO.Usage;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

namespace TalraVia.CustomCode.Usage
{
  public  interface IUsageDAL
    {
      List<LoadUsageDetailDTO> GetLoadUsageDetail(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
      List<LoadUsageExportDetailDTO> GetLoadUsageExportDetail(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);  
    }
}
