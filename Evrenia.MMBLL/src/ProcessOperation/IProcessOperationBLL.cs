/*
 * Declares one criteria lookup that returns a string for a given LoginDTO.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.MMBLL.ProcessOperation
{
  public interface IProcessOperationBLL
  {
    #region Select List
    string GetSelectListProcessOperation(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    #endregion
  }
}
