/*
 * Declares two lookups with identical parameters, a CriteriaDTO and a LoginDTO, each returning a
 * string, so only the method names tell them apart.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;


namespace Evrenia.MMBLL.Pack
{
    public interface IPackBLL
    {
        #region Select List Method
        string GetSelectListPack(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        #endregion

        #region Select List Method
        string GetSelectListPackFromPackSet(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        #endregion

    }
}
