/*
 * Declares lookup, save, delete and report operations, keyed by a CriteriaDTO or an integer NCRId,
 * and every one takes a LoginDTO.
 */
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.NCR;

namespace Evrenia.MMBLL.NCR
{
    public interface INCRBLL
    {
        #region Select List Method

        string GetSelectListNCR(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        #endregion

        #region Save Method

        /// <summary>
        /// SameTransaction defaults to null. An interface's defaults apply to calls made through
        /// the interface type, so omitting it here passes null.
        /// </summary>
        string Save(NCRDTO NCRDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL SameTransaction = null);

        #endregion

        #region Delete Method

        bool Delete(int NCRId, LoginDTO LoginDTO);

        #endregion

        #region Custom Method
        string GetDocumentId(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        #endregion

        #region ADO Reports
        string GetNCRReportDetails(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO,bool Count = false);
        string GetMMFromNCR(int NCRId, LoginDTO LoginDTO);
        #endregion

    }
}
