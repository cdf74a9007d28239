/*
 * Declares processing-production data access: deleting one production's details by ProductionId,
 * which returns a string, and a criteria-driven picklist.
 */
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.Poco;
using TalraVia.DTO.ProcessingProduction;
using TalraVia.Poco;

namespace TalraVia.CustomCode.ProcessingProduction
{
    public interface IProcessingProductionDAL
    {
        string DeleteProcessingProductionDetails(int ProductionId);
        List<ProcessingProductionPicklistDTO> GetSelectListProcessingProduction(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    }
}
