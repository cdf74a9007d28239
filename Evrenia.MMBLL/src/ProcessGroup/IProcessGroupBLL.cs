/*
 * Declares save, delete, a criteria lookup and three lookups that each take only an integer
 * ProcessGroupId and a LoginDTO and return a string.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.ProcessGroup;

namespace Evrenia.MMBLL.ProcessGroup
{
  public interface IProcessGroupBLL
  {
    #region Save Method

    int ProcessGroupSave(ProcessGroupDTO ProcessGroupDTO, LoginDTO LoginDTO);

    #endregion

    #region Delete Method

    bool Delete(int ProcessGroupId, LoginDTO LoginDTO);

    #endregion

    #region Select List Method
    string GetSelectListProcessGroup(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    #endregion
    #region process Group From Indent
    /// <summary>
    /// GetProcessGroupFromIndent, GetIndentGroupForProcessGroup and GetProcessGroupForWorkPlan
    /// share one signature, so only their names separate them.
    /// </summary>
    string GetProcessGroupFromIndent(int ProcessGroupId,LoginDTO LoginDTO);
    #endregion
    #region Marking And Mapping Report
    string GetIndentGroupForProcessGroup(int ProcessGroupId, LoginDTO LoginDTO);
    #endregion
    #region Work Plan Detail Report
    string GetProcessGroupForWorkPlan(int ProcessGroupId, LoginDTO LoginDTO);
    #endregion

  }
}
