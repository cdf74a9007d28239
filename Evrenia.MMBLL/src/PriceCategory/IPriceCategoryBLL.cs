using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;


namespace Evrenia.MMBLL.PriceCategory
{
    /// <summary>
    /// Contract for price category lookups.
    /// </summary>
    public interface IPriceCategoryBLL
    {
        #region Select List Method

        string GetSelectListPriceCategory(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        #endregion
    }
}
