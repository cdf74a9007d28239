/*
 * Declares one criteria lookup that returns a string for the given LoginDTO.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.MMBLL.PriceListType
{
  public interface IPriceListTypeBLL
  {
    #region Select List Method
    string GetSelectListPriceListType(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    #endregion
  }
}
