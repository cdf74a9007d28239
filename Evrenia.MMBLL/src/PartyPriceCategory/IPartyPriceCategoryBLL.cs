/*
 * Declares save, delete and criteria lookup for a PartyPriceCategoryDTO. Save returns an int,
 * Delete takes an int identifier and returns a bool, and the lookup returns a string.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.PartyPriceCategory;

namespace Evrenia.MMBLL.PartyPriceCategory
{
    public interface IPartyPriceCategoryBLL
    {
        #region Save Method

        int Save(PartyPriceCategoryDTO PartyPriceCategoryDTO, LoginDTO LoginDTO);

        #endregion

        #region Delete Method

        bool Delete(int PartyPriceCategoryId, LoginDTO LoginDTO);

        #endregion

        #region Select List Method
        string GetSelectListPartyPriceCategory(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        #endregion
    }
}
