/*
 * Declares a warping production save that returns an int, several criteria-based lists and reports
 * returned as strings, and a lookup of indent quantity for one IndentDetailId.
 */
using TalraVia.DTO.WarpingProduction;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using System.ServiceModel;

namespace Evrenia.MMBLL.WarpingProduction
{
    public interface IWarpingProductionBLL
    {
        [OperationContract]
        int Save(WarpingProductionDTO WarpingProductionDTO, LoginDTO LoginDTO);

        [OperationContract]
        string GetSelectListWarpingProduction(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        [OperationContract]
        string GetIndentQuantityForWarpProduction(int IndentDetailId, LoginDTO LoginDTO);

        [OperationContract]
        string GetWarpingProductionListOnWorkCenter(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        [OperationContract]
        string WarpingProductionReport(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// The only paged member in this interface, with a Count flag defaulting to false.
        /// </summary>
        [OperationContract]
        string WarpingBeamStockReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
    }
}
