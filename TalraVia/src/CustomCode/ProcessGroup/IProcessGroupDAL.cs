/*
 * Declares process-group data access: deleting a group's details, three lookups for one
 * ProcessGroupId that return ProcessGroupDetailDTO lists for indent, indent-group and work-plan
 * use, and a criteria-driven picklist. Every call takes the LoginDTO.
 */
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.Poco;
using TalraVia.DTO.ProcessGroup;
using TalraVia.Poco;

namespace TalraVia.CustomCode.ProcessGroup
{
    public interface IProcessGroupDAL
    {
        string DeleteProcessGroupDetail(int ProcessGroupId, LoginDTO LoginDTO);
        List<ProcessGroupDetailDTO> GetProcessGroupFromIndent(int ProcessGroupId, LoginDTO LoginDTO);
        List<ProcessGroupDetailDTO> GetIndentGroupForProcessGroup(int ProcessGroupId, LoginDTO LoginDTO);
        List<ProcessGroupDetailDTO> GetProcessGroupForWorkPlan(int ProcessGroupId, LoginDTO LoginDTO);

        List<ProcessGroupPicklistDTO> GetSelectListProcessGroup(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    }
}
