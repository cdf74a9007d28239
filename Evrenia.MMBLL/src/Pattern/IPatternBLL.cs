/*
 * Declares save, delete, a criteria lookup, a lookup by ItemId and a paged report, all taking a
 * LoginDTO.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Pattern;

namespace Evrenia.MMBLL.Pattern
{
    public interface IPatternBLL
    {
        #region Save Method

        int SavePattern(PatternDTO PatternDTO, LoginDTO LoginDTO);

        #endregion

        #region Delete Method

        bool DeletePattern(int PatternId, LoginDTO LoginDTO);


        #endregion

        #region Select List Method
        string GetSelectListPattern(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        #endregion

        #region Pattern
        string GetPattern(int ItemId, LoginDTO LoginDTO);
        #endregion

        #region PatternReport
        /// <summary>
        /// Type comes before the paging arguments, and Count defaults to false, as in the other
        /// paged reports.
        /// </summary>
        string GETPatternReport(int Type,int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        #endregion
    }
}
