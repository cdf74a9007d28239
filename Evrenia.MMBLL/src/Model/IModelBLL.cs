/*
 * Declares a string-returning lookup by criteria and an integer-returning save of a ModelDTO, each
 * scoped by a LoginDTO.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Model;


namespace Evrenia.MMBLL.Model
{
  public interface IModelBLL
  {
    #region Select List Method

    string GetSelectListModel(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    #endregion

    #region Save Method

    int SaveItemModel(ModelDTO ModelDTO, LoginDTO LoginDTO);

    #endregion

  }
}
