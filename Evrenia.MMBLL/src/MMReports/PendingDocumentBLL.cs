/*
 * Pending-document reports are built here as JSON strings for the caller. Each method creates a
 * fresh pending-document data-access object and a common-function helper, asks the data-access
 * object for a typed list of rows, and serializes that list with the helper's generic
 * SerializeJson. The methods share no state, so they can be called in any order. Any exception
 * from fetching or serializing is rethrown to the caller, and no partial string is returned.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.CustomCode.MMReports;
using TalraVia.DTO.MMHead;
using TalraVia.DTO.MMReports;

namespace Evrenia.MMBLL.MMReports
{
    /// <summary>
    /// Business Logic Class for Pending Document Details
    /// </summary>
    public class PendingDocumentBLL : IPendingDocumentBLL
    {
        /// <summary>
        /// Method to Pending Schedule
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string GetPendingSchedule(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Both helpers are created per call and are never shared with the other methods or
            // with other callers.
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IPendingDocumentDAL _IPendingDocumentDAL = new PendingDocumentDAL();
            try
            {
                // Criteria and login are passed through unchanged, so the data layer decides which
                // schedules count as pending and which rows this user may see.
                List<PendingScheduleReportDTO> _PendingScheduleReportDTO = _IPendingDocumentDAL.GetPendingSchedule(CriteriaDTO, LoginDTO);
                // The list's element type is given explicitly so the serializer writes
                // PendingScheduleReportDTO fields.
                return _ICommonFunctionFrameDAL.SerializeJson<List<PendingScheduleReportDTO>>(_PendingScheduleReportDTO);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // The finally block runs on both success and failure, and clears the local
                // references.
                _ICommonFunctionFrameDAL = null;
                _IPendingDocumentDAL = null;
            }
        }

        /// <summary>
        /// Method to GetPendingSalesAnalysis
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string GetPendingSalesAnalysis(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IPendingDocumentDAL _IPendingDocumentDAL = new PendingDocumentDAL();
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // FirstNumber and MaxResult are not checked here; paging is left entirely to the
                // data layer.
                List<PendingAnalysisDTO> _PendingAnalysisDTO = _IPendingDocumentDAL.GetPendingSalesAnalysis(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                return _ICommonFunctionFrameDAL.SerializeJson<List<PendingAnalysisDTO>>(_PendingAnalysisDTO);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _ICommonFunctionFrameDAL = null;
                _IPendingDocumentDAL = null;
            }
        }

        /// <summary>
        /// Method to GetPendingAllocationSummaryReport
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string GetPendingAllocationSummaryReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IPendingDocumentDAL _IPendingDocumentDAL = new PendingDocumentDAL();
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // This has the same paging contract as GetPendingSalesAnalysis, but it returns
                // summary rows of allocation type.
                List<PendingAllocationSummaryReportDTO> _PendingAllocationSummaryReportDTO = _IPendingDocumentDAL.GetPendingAllocationSummaryReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                return _ICommonFunctionFrameDAL.SerializeJson<List<PendingAllocationSummaryReportDTO>>(_PendingAllocationSummaryReportDTO);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // References are released in this order after the result string has been produced
                // or the exception rethrown.
                _ICommonFunctionFrameDAL = null;
                _IPendingDocumentDAL = null;
            }
        }
    }
}
