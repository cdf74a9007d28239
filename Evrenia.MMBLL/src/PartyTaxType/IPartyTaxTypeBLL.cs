/*
 * Declares save, delete and lookup for PartyTaxTypeDTO: an int-returning save, a bool delete keyed
 * by an int, and a string lookup.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.PartyTaxType;

namespace Evrenia.MMBLL.PartyTaxType
{
  public interface IPartyTaxTypeBLL
  {
    #region Save Method

    int SavePartyTaxType(PartyTaxTypeDTO PartyTaxTypeDTO, LoginDTO LoginDTO);

    #endregion

    #region Delete Method

    bool DeletePartyTaxType(int PartyTaxTypeId, LoginDTO LoginDTO);

    #endregion

    #region Select List Method
    string GetSelectListPartyTaxType(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    #endregion
  }
}
