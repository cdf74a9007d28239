/*
 * Declares resource report and planning queries, each scoped by a LoginDTO. Three of the five take
 * the FirstNumber/MaxResult pair, and none has a Count flag. The two resource-plan queries share
 * DailyResourcePlanDTO, so a change to that DTO touches both.
 */
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Indent;
using Evrenia.FrameworkDAL.DTO.Criteria;
using System.Collections.Generic;

namespace TalraVia.CustomCode.IndentResourceDAL
{
  public interface IIndentResourceDAL
  {
    List<IndentResourceReportDTO> GetIndentResourceReport(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    List<ResourceActivityRegisterDTO> ResourceActivity(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    List<PreviousWorkOrderDTO> PreviousWorkOrder(int IndentDetailId, LoginDTO LoginDTO);
    List<DailyResourcePlanDTO> GetResourceForMachineWisePlan(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    List<DailyResourcePlanDTO> GetResourceForResourceIdleTime(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
  }
}
