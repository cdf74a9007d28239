/*
 * Declares save, delete and two criteria lookups: Save returns an int, and Delete takes an int
 * PackSetId and returns a bool, both under a LoginDTO.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Pack;

namespace Evrenia.MMBLL.Pack
{
    public interface IPackSetBLL
    {
        #region Save Method

        int Save(PackSetDTO PackSetDTO, LoginDTO LoginDTO);

        #endregion

        #region Delete Method

        bool Delete(int PackSetId, LoginDTO LoginDTO);

        #endregion

        #region GetSelectListMethod
        /// <summary>
        /// Has the same parameter list as GetSelectListPackSet, so only the name tells the two
        /// apart.
        /// </summary>
        string GetPackList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        #endregion

        #region Select List Method
        string GetSelectListPackSet(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        #endregion
    }
}
