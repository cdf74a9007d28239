/*
 * Declares a criteria lookup, two list-based saves and two paged reports. Each save takes a list
 * of DTOs plus an optional tag that defaults to 0 and an optional IGenericLazyLoadingFrameDAL that
 * defaults to null.
 */
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Pack;

namespace Evrenia.MMBLL.PackDetail
{
    public interface IPackDetailBLL
    {
        #region Custom List

        string GetPackNumberList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        #endregion

        #region Save

        /// <summary>
        /// PackDetailSave returns a bool, while PackNumberSave returns a string for the same shape
        /// of inputs.
        /// </summary>
        bool PackDetailSave(List<PackDetailDTO> PackDetailDTOs, LoginDTO LoginDTO, int PackDetailTag = 0, IGenericLazyLoadingFrameDAL GenericDal = null);
       

        string PackNumberSave(List<PackNumberDTO> PackNumberDTOs, LoginDTO LoginDTO, int PackNumberTag = 0, IGenericLazyLoadingFrameDAL GenericDal = null);
        #endregion

        #region Report
        string GetPendingSaleOrderPacking(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        string GetSaleOrderPackedandnotInvoicedReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        #endregion
    }
}
