/*
 * Declares save, delete, criteria lookup and get by integer id for ProcessingProductionDTO, each
 * taking a LoginDTO.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.ProcessingProduction;

namespace Evrenia.MMBLL.ProcessingProduction
{
  public interface IProcessingProductionBLL
  {
    #region Save Method
    int Save(ProcessingProductionDTO ProcessingProductionDTO, LoginDTO LoginDTO);
    #endregion

    #region Delete Method
    /// <summary>
    /// The delete key is named ProductionId, while the get key is ProcessingProductionId; both are
    /// int.
    /// </summary>
    bool Delete(int ProductionId, LoginDTO LoginDTO);
    #endregion
    #region Select List Method
    string GetSelectListProcessingProduction(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    #endregion

    #region Get
    string GetProcessingProduction(int ProcessingProductionId, LoginDTO LoginDTO);
    #endregion
  }
}
