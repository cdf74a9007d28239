/*
 * Report endpoints of the register business layer for purchase status, sales with customer
 * details, organisation-unit GST, tracking forecast, target sales analysis, sales commission,
 * costing, document traceability and sales against actual. Most of them follow one pattern: a
 * fresh RegisterDAL and common-function helper are created, the matching DAL query runs, and Count
 * false returns that page of rows as JSON while Count true returns the first row's NumberOfRecords
 * as a string. The prescription location picklist and the monthly GST dashboard take no paging or
 * Count and serialize the DAL result directly. The target sales report has its own Type 2 mode,
 * which merges two DAL results into one object. The methods share no state, null their local
 * objects in finally and rethrow every exception.
 */
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;

using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;

using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using System.Collections.Generic;
using TalraVia.DTO.MMHead;
using System;
using TalraVia.DTO.MMReports;
using TalraVia.CustomCode.MMReports;
using Evrenia.DevadminDAL.DTO.Base;
using TalraVia.DTO.Rating;
using TalraVia.DTO.Costing;
using TalraVia.CustomCode.Rating;

namespace Evrenia.MMBLL.Register
{
    public partial class RegisterBLL : IRegisterBLL
    {

        /// <summary>
        /// Count mode reads the total from the first returned row, so the DAL must return at least
        /// one row, or [0] throws ArgumentOutOfRangeException.
        /// </summary>
        public string GETPurchaseStatusReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IRegisterDAL RegisterDAL = new RegisterDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string JsonResult = "";

                if (!Count)
                {
                    List<PurchaseStatusReportDTO> POStatusReportList = RegisterDAL.GETPurchaseStatusReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    JsonResult = CommonFunctionFrameDAL.SerializeJson<List<PurchaseStatusReportDTO>>(POStatusReportList);
                }
                else
                {
                    var orderStatusReportList = RegisterDAL.GETPurchaseStatusReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // A first row with NumberOfRecords 120 yields "120", which callers can use to
                    // size paging.
                    JsonResult = orderStatusReportList[0].NumberOfRecords.ToString();
                }
                return JsonResult;
            }
            catch (Exception ex) { throw ex; }
            finally
            {
                RegisterDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Type goes to the DAL unchanged in both modes, so the list and its count are computed for
        /// the same variant.
        /// </summary>
        public string GETSalesWithCustomerDetailsReport(int Type,int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IRegisterDAL RegisterDAL = new RegisterDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string JsonResult = "";

                if (!Count)
                {
                    List<SalesWithCustomerDetailsReportDTO> salesWithCustomerDetailsReportList = RegisterDAL.GETSalesWithCustomerDetailsReport(Type,FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    JsonResult = CommonFunctionFrameDAL.SerializeJson<List<SalesWithCustomerDetailsReportDTO>>(salesWithCustomerDetailsReportList);
                }
                else
                {
                    var orderStatusReportList = RegisterDAL.GETSalesWithCustomerDetailsReport(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // Reads the count from the first row, which again assumes a non-empty result.
                    JsonResult = orderStatusReportList[0].NumberOfRecords.ToString();
                }
                return JsonResult;
            }
            catch (Exception ex) { throw ex; }
            finally
            {
                RegisterDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Same list-or-count pattern as above, with Type passed through to the DAL in both
        /// branches.
        /// </summary>
        public string GETOUWiseGSTReport(int Type,int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IRegisterDAL RegisterDAL = new RegisterDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string JsonResult = "";

                if (!Count)
                {
                    List<OUWiseGSTReportDTO> OUWiseGSTReportDTOList = RegisterDAL.GETOUWiseGSTReport(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    JsonResult = CommonFunctionFrameDAL.SerializeJson<List<OUWiseGSTReportDTO>>(OUWiseGSTReportDTOList);
                }
                else
                {
                    var orderStatusReportList = RegisterDAL.GETOUWiseGSTReport(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // The count comes from the first OUWiseGSTReportDTO row's NumberOfRecords.
                    JsonResult = orderStatusReportList[0].NumberOfRecords.ToString();
                }
                return JsonResult;
            }
            catch (Exception ex) { throw ex; }
            finally
            {
                RegisterDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// No paging and no count mode, so the whole list the DAL returns for the criteria is
        /// serialized in one go.
        /// </summary>
        public string GetPrescriptionLocationPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IRegisterDAL RegisterDAL = new RegisterDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {

                List<PrescriptionLocationPicklistDTO> PrescriptionLocationPicklistDTOList = RegisterDAL.GetPrescriptionLocationPicklist(CriteriaDTO, LoginDTO);
                return CommonFunctionFrameDAL.SerializeJson<List<PrescriptionLocationPicklistDTO>>(PrescriptionLocationPicklistDTOList);

            }
            catch (Exception ex) { throw ex; }
            finally
            {
                RegisterDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Serializes a single OUWiseGSTReportDTO object rather than a list, so the JSON is one
        /// object and not an array.
        /// </summary>
        public string GetOUWiseMonthlyGSTDashboard(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IRegisterDAL RegisterDAL = new RegisterDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string JsonResult ="";
                OUWiseGSTReportDTO OUWiseGSTReportDTO = RegisterDAL.GetOUWiseMonthlyGSTDashboard(CriteriaDTO, LoginDTO);
                JsonResult = CommonFunctionFrameDAL.SerializeJson<OUWiseGSTReportDTO>(OUWiseGSTReportDTO);
               
                return JsonResult;
            }
            catch (Exception ex) { throw ex; }
            finally
            {
                RegisterDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Paged forecast rows when Count is false. When Count is true, the total comes from the
        /// first row, which must exist.
        /// </summary>
        public string GetTrackingSystemForeCast(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IRegisterDAL RegisterDAL = new RegisterDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string JsonResult = "";

                if (!Count)
                {
                    List<TrackingSystemForeCastDTO> POStatusReportList = RegisterDAL.GetTrackingSystemForeCast(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    JsonResult = CommonFunctionFrameDAL.SerializeJson<List<TrackingSystemForeCastDTO>>(POStatusReportList);
                }
                else
                {
                    var orderStatusReportList = RegisterDAL.GetTrackingSystemForeCast(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    JsonResult = orderStatusReportList[0].NumberOfRecords.ToString();
                }
                return JsonResult;
            }
            catch (Exception ex) { throw ex; }
            finally
            {
                RegisterDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Type 2 does not go to the DAL as is. It stands for detail and summary together, and
        /// every other Type is passed through and handled like the other list-or-count reports.
        /// </summary>
        public string GetTargetSalesAnalysisReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IRegisterDAL RegisterDAL = new RegisterDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            // Created before the try so that finally can clear it, though only the Type 2 list
            // branch fills it.
            TargetSalesAnalysisDetailAndSummaryDTO TargetSalesAnalysisDetailAndSummaryDTO = new TargetSalesAnalysisDetailAndSummaryDTO();
            try
            {
                string JsonResult = "";

                if (!Count)
                {
                    // For Type 2, the DAL runs twice with the same paging, Type 0 for the detail
                    // list and Type 1 for the summary list. For example, FirstNumber 0 and
                    // MaxResult 50 fetch up to 50 rows of each kind, and both lists are returned
                    // inside one JSON object.
                    if(Type==2)
                    {
                        List<TargetSalesAnalysisDTO> TargetSalesAnalysisDetailDTOs = RegisterDAL.GetTargetSalesAnalysisReport(0, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                        List<TargetSalesAnalysisDTO> TargetSalesAnalysisSUmmaryDTOs = RegisterDAL.GetTargetSalesAnalysisReport(1, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                        TargetSalesAnalysisDetailAndSummaryDTO.TargetSalesAnalysisDetailDTOs= TargetSalesAnalysisDetailDTOs;
                        TargetSalesAnalysisDetailAndSummaryDTO.TargetSalesAnalysisSummaryDTOs = TargetSalesAnalysisSUmmaryDTOs;
                        JsonResult = CommonFunctionFrameDAL.SerializeJson<TargetSalesAnalysisDetailAndSummaryDTO>(TargetSalesAnalysisDetailAndSummaryDTO);
                    }
                    else
                    {
                        // Any Type other than 2 returns a plain JSON array, unlike the wrapped
                        // object that Type 2 returns.
                        List<TargetSalesAnalysisDTO> TargetSalesAnalysisDTOList = RegisterDAL.GetTargetSalesAnalysisReport(Type,FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                        JsonResult = CommonFunctionFrameDAL.SerializeJson<List<TargetSalesAnalysisDTO>>(TargetSalesAnalysisDTOList);
                    }
                        
                }
                else
                {
                    if(Type == 2)
                    {
                        // Type 2 in count mode returns "0" without querying, so a caller paging
                        // the combined result gets no total from here.
                        JsonResult ="0";
                    }
                    else
                    {
                        // For other types the count comes from the first row, which must exist.
                        var TargetSalesAnalysisDTOList = RegisterDAL.GetTargetSalesAnalysisReport(Type,FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                        JsonResult = TargetSalesAnalysisDTOList[0].NumberOfRecords.ToString();
                    }
                    
                }
                return JsonResult;
            }
            catch (Exception ex) { throw ex; }
            finally
            {
                RegisterDAL = null;
                CommonFunctionFrameDAL = null;
                TargetSalesAnalysisDetailAndSummaryDTO = null;
            }
        }

        /// <summary>
        /// List-or-count pattern over sales commission rows, and count mode depends on a non-empty
        /// result.
        /// </summary>
        public string GetSalesCommissionReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IRegisterDAL RegisterDAL = new RegisterDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string JsonResult = "";

                if (!Count)
                {
                    List<SalesCommissionReportDTO> SalesCommissionReportList = RegisterDAL.GetSalesCommissionReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    JsonResult = CommonFunctionFrameDAL.SerializeJson<List<SalesCommissionReportDTO>>(SalesCommissionReportList);
                }
                else
                {
                    var orderStatusReportList = RegisterDAL.GetSalesCommissionReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    JsonResult = orderStatusReportList[0].NumberOfRecords.ToString();
                }
                return JsonResult;
            }
            catch (Exception ex) { throw ex; }
            finally
            {
                RegisterDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Rows are CostingWithMMRegisterStatusReport objects. Count true returns the first row's
        /// NumberOfRecords as text.
        /// </summary>
        public string GETCostingWithMMRegisterReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IRegisterDAL RegisterDAL = new RegisterDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string JsonResult = "";

                if (!Count)
                {
                    List<CostingWithMMRegisterStatusReport> CostingWithMMRegisterStatusReports = RegisterDAL.GETCostingWithMMRegisterReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    JsonResult = CommonFunctionFrameDAL.SerializeJson<List<CostingWithMMRegisterStatusReport>>(CostingWithMMRegisterStatusReports);
                }
                else
                {
                    var CostingWithMMRegisterStatusReports = RegisterDAL.GETCostingWithMMRegisterReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    JsonResult = CostingWithMMRegisterStatusReports[0].NumberOfRecords.ToString();
                }
                return JsonResult;
            }
            catch (Exception ex) { throw ex; }
            finally
            {
                RegisterDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Paged traceability rows as JSON, or their total taken from the first row when Count is
        /// true.
        /// </summary>
        public string GetDocumentTraceability(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IRegisterDAL RegisterDAL = new RegisterDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string JsonResult = "";

                if (!Count)
                {
                    List<DocumentTraceabilityDTO> DocumentTraceabilityDTOList = RegisterDAL.GetDocumentTraceability(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    JsonResult = CommonFunctionFrameDAL.SerializeJson<List<DocumentTraceabilityDTO>>(DocumentTraceabilityDTOList);
                }
                else
                {
                    var listcount = RegisterDAL.GetDocumentTraceability(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    JsonResult = listcount[0].NumberOfRecords.ToString();
                }
                return JsonResult;
            }
            catch (Exception ex) { throw ex; }
            finally
            {
                RegisterDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }

        public string GetSalesVSActualReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IRegisterDAL RegisterDAL = new RegisterDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string JsonResult = "";

                if (!Count)
                {
                    // Count is always false in this branch, so passing the variable has the same
                    // effect as the literal false used by the other methods.
                    List<SalesVsActualReportDTO> SalesVsActualReportDTOList = RegisterDAL.GetSalesVSActualReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    JsonResult = CommonFunctionFrameDAL.SerializeJson<List<SalesVsActualReportDTO>>(SalesVsActualReportDTOList);
                }
                else
                {
                    // Count mode indexes the first row, so an empty DAL result throws instead of
                    // returning "0".
                    var listcount = RegisterDAL.GetSalesVSActualReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    JsonResult = listcount[0].NumberOfRecords.ToString();
                }
                return JsonResult;
            }
            catch (Exception ex) { throw ex; }
            finally
            {
                RegisterDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }
    }
}
