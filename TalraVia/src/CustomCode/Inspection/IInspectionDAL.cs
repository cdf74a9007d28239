/*
 * Declares a delete that takes only the id and returns a string, plus two report queries that both
 * take the FirstNumber/MaxResult pair, criteria, login and an optional Count flag defaulting to
 * false.
 */
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Inspection;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Criteria;

namespace TalraVia.CustomCode.Inspection
{
  public interface IInspectionDAL
  {
    string DeleteInspectionDetails(int InspectionId);
    List<InspectionReportDTO> GetInspectionReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

    /// <summary>
    /// Separate Inspection Document Report 
    /// </summary>
    List<SeparateInspectionDTO> GetSeparateInspectionReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
  }

}
