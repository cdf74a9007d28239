/*
 * Declares save, delete and criteria lookup: Save takes a ProcessTypeDTO and returns an int, and
 * Delete takes an int ProcessTypeId and returns a bool.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Process;

namespace Evrenia.MMBLL.Process
{
  public interface IProcessTypeBLL
  {
    #region Save Method

    int Save(ProcessTypeDTO ProcessTypeDTO, LoginDTO LoginDTO);

    #endregion

    #region Delete Method

    bool Delete(int ProcessTypeId, LoginDTO LoginDTO);

    #endregion

    #region Select List Method

    string GetSelectListProcessType(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    #endregion
  }
}
