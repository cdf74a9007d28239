/*
 * Declares inspection operations: save, fetch, delete, a select list, two paged reports with a
 * Count flag that defaults to false, and a usage check for a header object given by its type id
 * and id.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Inspection;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;

namespace Evrenia.MMBLL.Inspection
{
    public interface IInspectionBLL
    {
        string Save(InspectionDTO InspectionDTO, LoginDTO LoginDTO);
        string GetSelectListInspection(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string GetInspection(int InspectionId, LoginDTO LoginDTO);
        string GetInspectionReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        string GetSeparateInspectionReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        bool DeleteInspection(int InspectionId, LoginDTO LoginDTO);
        /// <summary>
        /// Unlike the other optional data access parameters here, Generic has no default, so every
        /// caller must pass an object or an explicit null.
        /// </summary>
        string CheckInspectionUsed(int ObjectHeaderTypeId, int ObjectHeaderId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL Generic);
    }
}
