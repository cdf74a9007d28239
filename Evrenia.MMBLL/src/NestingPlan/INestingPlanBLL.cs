/*
 * Declares save, check, paged listing and lookup operations centred on an integer NestingPlanId,
 * each taking a LoginDTO.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.NestingPlan;

namespace Evrenia.MMBLL.NestingPlan
{
  public interface INestingPlanBLL
  {
    #region Save Method
    int SaveNestingPlan(NestingPlanDTO NestingPlanDTO, LoginDTO LoginDTO);
    /// <summary>
    /// Returns nothing, so a caller can learn its outcome only through side effects or exceptions.
    /// </summary>
    void CheckNestingAllowed(int NestingPlanId, LoginDTO LoginDTO);

    #endregion
 
    #region Select List Method
   
    string GetSelectListNestingPlan(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsCount = false);

    #endregion
    #region GetNestingPlanWithStore
    string GetNestingPlanWithStore(int NestingPlanId, int StoreId, LoginDTO LoginDTO);
    #endregion
    string NestingPlanDetailPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    string GetNestingPlanBOR(int NestingPlanId, LoginDTO LoginDTO);
    /// <summary>
    /// Paged like GetSelectListNestingPlan but with no count flag, so this signature gives callers
    /// no way to request a count.
    /// </summary>
    string GetNestingIndentDetail(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    string GetNestingPlan(int NestingPlanId, LoginDTO LoginDTO);
  }
}
