/*
 * MRP runs are declared here: two run starters, saving and deleting run records, and work bench,
 * shortage, worksheet, requirement and receipt queries. The run starters and SaveMRPRun return an
 * int, DeleteMRPRun returns a bool, and every query returns a string. Most queries are paged by
 * FirstNumber and MaxResult and end with an optional flag that defaults to false.
 */
using System;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.MRPRun;
using TalraVia.DTO.MRP;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
namespace Evrenia.MMBLL.MRPRun
{
    public interface IMRPRunBLL
    {
        /// <summary>
        /// Run options arrive as int flags rather than bools, together with the FromDate to ToDate
        /// range. CombinedMRPRunProcessAsyncCalling takes the identical parameter list.
        /// </summary>
        int MRPRunProcessAsyncCalling(int MRPId,DateTime FromDate,DateTime ToDate,int TypeofRun,int IncludeException,int IncludeSafetyStock,int IsPeggingRequired,int IsStockPostRequired,LoginDTO LoginDTO);

        int CombinedMRPRunProcessAsyncCalling(int MRPId, DateTime FromDate, DateTime ToDate, int TypeofRun, int IncludeException, int IncludeSafetyStock, int IsPeggingRequired, int IsStockPostRequired, LoginDTO LoginDTO);

        /// <summary>
        /// GenericDal defaults to null when omitted, and the result of the save is reported as an
        /// int.
        /// </summary>
        int SaveMRPRun(MRPRunDTO MRPRunDTO, LoginDTO LoginDTO,IGenericLazyLoadingFrameDAL GenericDal = null);

        bool DeleteMRPRun(int MRPRunId, LoginDTO LoginDTO);



        /// <summary>
        /// CriteriaDTO comes before the paging pair here, and the trailing flag is named ISTotal
        /// rather than Count.
        /// </summary>
        string GetWorkBenchDetail(int MasterScheduleId,int MRPId, int Type, int ItemWise,
           CriteriaDTO CriteriaDTO,
           int FirstNumber,
           int MaxResult,
           LoginDTO LoginDTO,
           bool ISTotal = false);

        string GetMRPRunDetails(int FirstNumber,
        int MaxResult,
        CriteriaDTO CriteriaDTO,
        LoginDTO LoginDTO,
        bool Count = false);

        string GetShortageReport(int FirstNumber,
        int MaxResult,
        CriteriaDTO CriteriaDTO,
        LoginDTO LoginDTO,
        bool Count = false);

        string GetMrpRunBasedOnFields(int MrpId,int MrpRunDetailId,int MrpActionId, LoginDTO LoginDTO);
        
        /// <summary>
        /// FromNumber and MaxResult follow LoginDTO and both default to -1. A call with only
        /// criteria and login therefore passes -1 for each.
        /// </summary>
        string SelectlistMRPRUN(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO,
            int FromNumber = -1, int MaxResult = -1);

        string GetStageWiseShortageReport(int FirstNumber,
            int MaxResult,
            CriteriaDTO CriteriaDTO,
            LoginDTO LoginDTO,
            bool Count = false);

        string GetMRPWorkSheet(int FirstNumber,
        int MaxResult,
        CriteriaDTO CriteriaDTO,
        LoginDTO LoginDTO,
        bool Count = false);

        /// <summary>
        /// A Type selector and criteria are taken without paging, and a string is returned.
        /// </summary>
        string ClearingOldSchedule(int Type, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        string GetPurchaseRequirementCalculationReport(
        int FirstNumber,
        int MaxResult,
        CriteriaDTO CriteriaDTO,
        LoginDTO LoginDTO,
        bool Count = false);

        /// <summary>
        /// This report is paged but has no trailing count flag, unlike GetMRPWorkSheet and the
        /// shortage reports.
        /// </summary>
        string ScheduleReceiptReport(int FirstNumber,
        int MaxResult,
        CriteriaDTO CriteriaDTO,
        LoginDTO LoginDTO);
    }
}
