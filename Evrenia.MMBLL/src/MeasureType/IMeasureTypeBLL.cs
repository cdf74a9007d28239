/*
 * Declares one contract: a paged lookup returning a string, with an optional count flag that
 * defaults to false.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;


namespace Evrenia.MMBLL.MeasureType
{
  public interface IMeasureTypeBLL
  {
    #region Select List Method

    string GetSelectListMeasureType(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsCount = false);
    #endregion
  }
}
