/*
 * Declares get, save, delete and lookups for price lists keyed by a long PriceListId rather than
 * an int, plus SavePriceListForMultipleOU and a paged report.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.PriceList;

namespace Evrenia.MMBLL.PriceList
{
  public interface IPriceListBLL
  {
    #region Delete PriceList Method

    bool DeletePriceList(long PriceListId, LoginDTO LoginDTO);

    #endregion

    #region Get Method

    string GetPriceList(long PriceListId, LoginDTO LoginDTO);

    #endregion

    #region Save PriceList Method
    
    /// <summary>
    /// MultipleOUCall defaults to 1, not 0, so a call that omits it passes 1. The result is a long,
    /// matching the PriceListId type.
    /// </summary>
    long SavePriceList(PriceListDTO PriceListDTO, LoginDTO LoginDTO, int MultipleOUCall = 1);
    
    #endregion
   
    #region Custom PriceListVersionPicklist
    
    string PriceListVersionPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    
    #endregion

    #region Save In Multiple OU
    
    bool SavePriceListForMultipleOU(PriceListDTO PriceListDTO, LoginDTO LoginDTO);   
    
    #endregion

    #region Custom List    
    
    string GetSalesPriceListReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
    
    #endregion

    #region CustomList

    string GetDynamicMRPFromPriceList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

    #endregion
  }
}
