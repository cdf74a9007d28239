/*
 * Declares helper operations for indents. It builds an IndentDTO from an MRPActionDTO and computes
 * a DateTime from a work center, start date, start time and total duration. It also assigns
 * resources across a list of indents, returns issue quantities for a work order, and serves two
 * paged picklists.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Indent;
using TalraVia.DTO.MRPRun;

namespace Evrenia.MMBLL.Indent
{
    public interface IIndentLib
    {
        IndentDTO FormIndent(MRPActionDTO MRPActionDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal = null);
        System.DateTime CalcDate(int WorkCenterId, System.DateTime StartDate, double StartTime, int TotalDuration, LoginDTO LoginDTO);
        System.Collections.Generic.List<IndentDTO> AssignIndentResoucreDuringSave(System.Collections.Generic.List<IndentDTO> IndentDTOs, LoginDTO LoginDTO);
        string IssueQuantityforWorkorder(int IndentId, LoginDTO LoginDTO);
        string GetCombineIndentPickList(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string GetMinMaxSubContractPickList(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    }
}
