/*
 * Declares save, get, delete and paged listing keyed by an integer PostingPositionId, plus a
 * multi-item save over a list of PostingPositionDTO.
 */
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.PostingPosition;
using System.Collections.Generic;

namespace Evrenia.MMBLL.PostingPosition
{
  public interface IPostingPositionBLL
  {
    #region Save Method

    int Save(PostingPositionDTO PostingPositionDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL ParamsGenericLazy = null); 

    #endregion

    #region Get Method

    string Get(int PostingPositionId, LoginDTO LoginDTO);

    #endregion

    #region Delete Method

    /// <summary>
    /// Returns a string, unlike the bool-returning Delete in IPaymentTermBLL.
    /// </summary>
    string Delete(int PostingPositionId, LoginDTO LoginDTO);

    #endregion

    #region Select List Method
    /// <summary>
    /// Paged, but with no Count flag.
    /// </summary>
    string GetSelectList(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    string PostMultiSave(List<PostingPositionDTO> PostingPositionDTOs, LoginDTO LoginDTO);
    #endregion
  }
}
