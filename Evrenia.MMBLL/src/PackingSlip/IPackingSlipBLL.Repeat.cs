/*
 * Declares one criteria lookup and four paged reports, each returning a string under a LoginDTO.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;


namespace Evrenia.MMBLL.PackingSlip
{
    public interface IPackingSlipBLL
    {
        /// <summary>
        /// Only GetPackingSlip lacks paging arguments; the others take FirstNumber, MaxResult and a
        /// Count flag that defaults to false.
        /// </summary>
        string GetPackingSlip(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string GetPackingSlipDetail(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        string GetMMWithPackingDetails(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        #region Report Methods.

        string GetSaleOrderPackingSlipSummary(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        string GetSaleOrderPackingSlipDetail(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        #endregion
    }
}
