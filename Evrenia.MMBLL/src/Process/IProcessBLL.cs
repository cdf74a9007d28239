/*
 * Declares a criteria lookup and LastProcessFromProcessMaster, which takes only a LoginDTO; both
 * return strings.
 */
using System.Data;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;


namespace Evrenia.MMBLL.Process
{
  public interface IProcessBLL
  {
    #region Select List Method

    string GetSelectListProcess(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

    #endregion
    #region Custom Method_Read DataSet
    string LastProcessFromProcessMaster(LoginDTO LoginDTO);
    #endregion
  }
}
