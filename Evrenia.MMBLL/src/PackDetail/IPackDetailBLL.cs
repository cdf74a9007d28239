namespace Evrenia.MMBLL.PackDetail
{
    using System.Collections.Generic;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass;
    using Evrenia.FrameworkDAL.DTO.Criteria;
    using Evrenia.FrameworkDAL.DTO.Login;
    using TalraVia.DTO.Pack;
    /// <summary>
    /// Pack numbers and pack details. The save methods take an optional shared GenericDal: when one
    /// is passed, the caller owns the transaction and the tag decides insert or replace. When none
    /// is passed, the method opens its own transaction, commits it, and derives the tag from the
    /// first item's id, where 0 means new. PackNumberSave returns the saved ids comma-separated, or
    /// "-1" for an empty list.
    /// </summary>
    public interface IPackDetailBLL
    {

        /// <summary> 
	    /// use to get list of PackNumberDTO present in Database depends on criteria.
	    /// </summary>
        /// <param name="criteriaDTO">CriteriaDTO</param>
        /// <param name="loginDTO">LoginDTO</param>
        /// <returns>Json(List of PackNumberDTO)</returns>
        string GetPackNumberList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);


        /// <summary> 
	    /// use to PackDetailSave.
	    /// <param name="PackDetailDTO">List<PackDetailDTO></param>
        /// <param name="loginDTO">LoginDTO</param>
        /// <returns>bool</returns>
  
        bool PackDetailSave(List<PackDetailDTO> PackDetailDTOs, LoginDTO LoginDTO, int PackDetailTag = 0, IGenericLazyLoadingFrameDAL GenericDal = null);

        /// <summary> 
	    /// use to PackNumberSave.
	    /// <param name="PackNumberDTO">List<PackNumberDTO></param>
        /// <param name="loginDTO">LoginDTO</param>
        /// <returns>bool</returns>
  
        string PackNumberSave(List<PackNumberDTO> PackNumberDTOs, LoginDTO LoginDTO, int PackNumberTag = 0, IGenericLazyLoadingFrameDAL GenericDal = null);

        /// <summary> 
	    /// use to GetPendingSaleOrderPacking.
	    /// </summary>
        /// <param name="criteriaDTO">CriteriaDTO</param>
        /// <param name="loginDTO">LoginDTO</param>
        /// <returns>Json(List of PendingSaleOrderPackingDTO)</returns>
        string GetPendingSaleOrderPacking(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        /// <summary> 
	    /// use to GetSaleOrderPackedandnotInvoicedReport.
	    /// </summary>
        /// <param name="criteriaDTO">CriteriaDTO</param>
        /// <param name="loginDTO">LoginDTO</param>
        /// <returns>Json(List of SaleOrderPackedandnotInvoicedReportDTO)</returns>
        string GetSaleOrderPackedandnotInvoicedReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);


    }
}
