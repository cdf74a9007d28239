/*
 * Serves duty, excise and GST report requests, and starts the procedures that post raw sales,
 * purchase, notes and advance data to GST. Each report method builds its own DutyTaxDAL, fetches
 * typed rows, and returns either JSON from SerializeJson or, in count mode, the NumberOfRecords of
 * the first row as text. GB4ToGST runs GB42GST on the calling thread and posts an event with the
 * outcome. SalesToGST, PurchaseToGST, AdvanceToGST and NoteToGST each hand a worker to AsyncFunc;
 * the worker runs a procedure and mails the result, and a Completed handler logs how the run
 * ended. PrepareRawDataExport picks a raw GST table by the "type" criterion, narrows it with the
 * ApplyGSTRaw helpers using the request criteria and then the user's own criteria, and returns
 * CSV. The class keeps no fields, and every public method passes any exception on to its caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Sql;
using System.Globalization;
using Oracle.DataAccess.Client;  
using Evrenia.FrameworkDAL.Poco; 
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkBLL;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Logging;
using Evrenia.FrameworkDAL.DTO.Enum;
using Evrenia.FrameworkDAL.DTO.ServerConfig;
using Evrenia.DevadminDAL.DTO;
using System.Runtime.Remoting.Lifetime;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.CustomCode.DutyTax;
using Evrenia.MMBLL.DutyTax;
using TalraVia.DTO.DutyTariff;
using TalraVia.DTO.GB4TOGST;
using TalraVia.DTO.GST;
using AsyncFunc;
namespace Evrenia.MMBLL.DutyTax
{
    /// <summary>
    /// Implements IDutyTaxBLL. It holds no instance state, so calls share nothing through the
    /// object; each method creates the DAL and helper objects it needs and drops them before
    /// returning.
    /// </summary>
    public class DutyTaxBLL : IDutyTaxBLL
    {
        /// <summary>
        /// Returns the whole annexure list as JSON. It takes no paging arguments and has no count
        /// mode.
        /// </summary>
        public string GetAsSuchDocumentAnnexure(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // A new DutyTaxDAL and CommonFunctionFrameDAL are made on every call, so nothing is
            // cached between calls and two calls never share a DAL instance.
            IDutyTaxDAL DutyTaxDAL = new DutyTaxDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // CriteriaDTO and LoginDTO go to the DAL exactly as received; this method adds no
                // filters, defaults or checks of its own.
                List<AsSuchDocumentAnnexureDTO> AsSuchDocumentAnnexureDTO = DutyTaxDAL.GetAsSuchDocumentAnnexure(CriteriaDTO, LoginDTO);
                // Whatever list the DAL returns, empty or not, goes straight to SerializeJson; the
                // list is not checked for null here.
                return CommonFunctionFrameDAL.SerializeJson(AsSuchDocumentAnnexureDTO);
            }
            catch (Exception Ex)
            {
                // Any failure from the DAL or the serializer is rethrown to the caller without
                // wrapping, and nothing is logged at this layer.
                throw Ex;
            }
            finally
            {
                // Setting the locals to null only drops the references; no Close or Dispose call
                // is made on either object.
                DutyTaxDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// With Count false, returns one page, starting at FirstNumber and holding up to MaxResult
        /// rows, as JSON. With Count true, returns only the NumberOfRecords of the first row as
        /// text. The count path assumes the DAL returns at least one row. An empty list throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public string GetExciseDutyCreditAvailable(int type,int FirstNumber,int MaxResult,CriteriaDTO CriteriaDTO, LoginDTO LoginDTO,bool Count=false)
        {
            // type, FirstNumber and MaxResult reach the DAL unchanged in both modes, so a count
            // request still carries the paging values. Nothing here checks their range, and a
            // negative FirstNumber or MaxResult is passed on as given.
            IDutyTaxDAL DutyTaxDAL = new DutyTaxDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // Output starts empty, but both branches overwrite it, so the empty string is
                // never the value returned.
                string Output = "";
                // Count selects the shape of the result: false gives a JSON array of rows, and
                // true gives a bare number as text, e.g. a NumberOfRecords of 57 gives "57" and
                // not a JSON value.
                if (Count == false)
                {
                    // The DAL is called with the literal false here and with Count in the other
                    // branch; each branch is entered only for that one value, so both pass the
                    // same flag the caller gave.
                    List<ExciseDutyCreditAvailableDTO> ExciseDutyCreditAvailableDTOList = DutyTaxDAL.GetExciseDutyCreditAvailable(type,FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Output = CommonFunctionFrameDAL.SerializeJson(ExciseDutyCreditAvailableDTOList);
                }
                else
                {
                    // If the DAL returns null instead of a list, indexing the first row throws
                    // NullReferenceException before any count can be read.
                    List<ExciseDutyCreditAvailableDTO> ExciseDutyCreditAvailableDTOList = DutyTaxDAL.GetExciseDutyCreditAvailable(type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // NumberOfRecords is read from the first row only, because in count mode every
                    // row carries the same total.
                    Output = ExciseDutyCreditAvailableDTOList[0].NumberOfRecords.ToString();
                }
                // Callers get a string in both modes and must know from their own Count argument
                // whether to parse it as JSON or as a number.
                return Output;
            }
            catch (Exception Ex)
            {
                // The caught exception is rethrown as is; the finally block below still runs
                // first.
                throw Ex;
            }
            finally
            {
                DutyTaxDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Same JSON-or-count contract as GetExciseDutyCreditAvailable. An empty list in count mode
        /// throws on index 0.
        /// </summary>
        public string GetExciseDutyCreditAvailableItemLevel(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // No type argument here: the item-level query is chosen only by the criteria and the
            // paging values, which pass to the DAL unchanged.
            IDutyTaxDAL DutyTaxDAL = new DutyTaxDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string Output = "";
                if (Count == false)
                {
                    // In list mode the whole page goes to SerializeJson, including when the DAL
                    // returns no rows.
                    List<ExciseDutyCreditAvailableItemDTO> ExciseDutyCreditAvailableItemDTO = DutyTaxDAL.GetExciseDutyCreditAvailableItemLevel(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Output = CommonFunctionFrameDAL.SerializeJson(ExciseDutyCreditAvailableItemDTO);
                }
                else
                {
                    List<ExciseDutyCreditAvailableItemDTO> ExciseDutyCreditAvailableItemDTOList = DutyTaxDAL.GetExciseDutyCreditAvailableItemLevel(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // In count mode only the first element is read; the rest of the list, if any,
                    // is ignored.
                    Output = ExciseDutyCreditAvailableItemDTOList[0].NumberOfRecords.ToString();
                }
                return Output;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                DutyTaxDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Same JSON-or-count contract. The type argument is passed through to the DAL unchanged.
        /// </summary>
        public string GetDetailsOfAsSuch(int type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Apart from the type argument, this follows the same two-branch shape as the other
            // report methods, with its own DAL call.
            IDutyTaxDAL DutyTaxDAL = new DutyTaxDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string Output = "";
                if (Count == false)
                {
                    // The rows are AsSuchAvailedAvailableDTO even though the local is named after
                    // the excise item DTO; only the DAL's result type matters to SerializeJson.
                    List<AsSuchAvailedAvailableDTO> ExciseDutyCreditAvailableItemDTO = DutyTaxDAL.GetDetailsOfAsSuch(type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Output = CommonFunctionFrameDAL.SerializeJson(ExciseDutyCreditAvailableItemDTO);
                }
                else
                {
                    List<AsSuchAvailedAvailableDTO> ExciseDutyCreditAvailableItemDTOList = DutyTaxDAL.GetDetailsOfAsSuch(type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // Count mode reads NumberOfRecords from index 0, so a null list throws
                    // NullReferenceException and an empty one throws ArgumentOutOfRangeException.
                    Output = ExciseDutyCreditAvailableItemDTOList[0].NumberOfRecords.ToString();
                }
                return Output;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                DutyTaxDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Same JSON-or-count contract. This method has no finally block, so the DAL references are
        /// simply left to go out of scope.
        /// </summary>
        public string GetAsSuchAvailedDocumentWise(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Both helpers are made before the try block, so a failure in either constructor
            // leaves the method without reaching the catch.
            IDutyTaxDAL DutyTaxDAL = new DutyTaxDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string Output = "";
                if (Count == false)
                {
                    // The literal false requests rows; the count branch below passes Count, which
                    // is true there.
                    List<AsSuchAvailedDocumentDTO> AsSuchAvailedDocumentDTO = DutyTaxDAL.GetAsSuchAvailedDocumentWise(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Output = CommonFunctionFrameDAL.SerializeJson(AsSuchAvailedDocumentDTO);
                }
                else
                {
                    List<AsSuchAvailedDocumentDTO> AsSuchAvailedDocumentDTOList = DutyTaxDAL.GetAsSuchAvailedDocumentWise(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // The count comes from the first row only; an empty result throws, as in the
                    // other report methods.
                    Output = AsSuchAvailedDocumentDTOList[0].NumberOfRecords.ToString();
                }
                return Output;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }
        /// <summary>
        /// Same JSON-or-count contract, returning item-level duty rows selected by Type.
        /// </summary>
        public string GetDutyItemLevel(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Type selects which item-level duty rows the DAL returns and is passed on in both
            // modes without being checked.
            IDutyTaxDAL DutyTaxDAL = new DutyTaxDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string Output = "";
                if (Count == false)
                {
                    // The DTO is named with its full TalraVia.DTO.MMHead namespace in both
                    // branches because none of the using directives at the top imports that
                    // namespace.
                    List<TalraVia.DTO.MMHead.DutyItemLevelReportDTO> DutyItemLevelReportDTO = DutyTaxDAL.GetDutyItemLevel(Type,FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Output = CommonFunctionFrameDAL.SerializeJson(DutyItemLevelReportDTO);
                }
                else
                {
                    List<TalraVia.DTO.MMHead.DutyItemLevelReportDTO> DutyItemLevelReportDTO = DutyTaxDAL.GetDutyItemLevel(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // In count mode the first row's NumberOfRecords is returned as text; a null or
                    // empty list throws here.
                    Output = DutyItemLevelReportDTO[0].NumberOfRecords.ToString();
                }
                return Output;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                DutyTaxDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Returns the stock total comparison as a JSON page, or as the count text when Count is
        /// true. FirstNumber and MaxResult pass to the DAL unchanged, and an empty list in count
        /// mode throws on index 0.
        /// </summary>
        public string GetAsSuchStockTotalComparison(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IDutyTaxDAL DutyTaxDAL = new DutyTaxDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string Output = "";
                if (Count == false)
                {
                    // List mode serializes the page exactly as the DAL returns it.
                    List<AsSuchStockTotalComparisonDTO> AsSuchStockTotalComparisonDTO = DutyTaxDAL.GetAsSuchStockTotalComparison(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Output = CommonFunctionFrameDAL.SerializeJson(AsSuchStockTotalComparisonDTO);
                }
                else
                {
                    List<AsSuchStockTotalComparisonDTO> AsSuchStockTotalComparisonDTOList = DutyTaxDAL.GetAsSuchStockTotalComparison(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // Only the first row is read for the count; nothing else in the list is used.
                    Output = AsSuchStockTotalComparisonDTOList[0].NumberOfRecords.ToString();
                }
                return Output;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                DutyTaxDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Returns the RG23D report as a JSON page, or the record count as text when Count is true;
        /// it has no type argument, so the rows depend only on the criteria and paging values.
        /// </summary>
        public string GetRG23DReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IDutyTaxDAL DutyTaxDAL = new DutyTaxDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string Output = "";
                if (Count == false)
                {
                    List<RG23DReportDTO> RG23DReportDTO = DutyTaxDAL.GetRG23DReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Output = CommonFunctionFrameDAL.SerializeJson(RG23DReportDTO);
                }
                else
                {
                    List<RG23DReportDTO> RG23DReportDTOList = DutyTaxDAL.GetRG23DReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // A count request whose list is empty or null throws here instead of returning
                    // "0".
                    Output = RG23DReportDTOList[0].NumberOfRecords.ToString();
                }
                return Output;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                DutyTaxDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Returns the Cenvat register as a JSON page or as count text. The type argument is passed
        /// to the DAL unchanged in both modes and is not checked here.
        /// </summary>
        public string GetCenvatRegister(int type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IDutyTaxDAL DutyTaxDAL = new DutyTaxDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string Output = "";
                if (Count == false)
                {
                    List<CenvatRegisterDTO> CenvatRegisterDTO = DutyTaxDAL.GetCenvatRegister(type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Output = CommonFunctionFrameDAL.SerializeJson(CenvatRegisterDTO);
                }
                else
                {
                    List<CenvatRegisterDTO> CenvatRegisterDTOList = DutyTaxDAL.GetCenvatRegister(type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // The count is read from the first row, so the DAL must return at least one
                    // row in count mode.
                    Output = CenvatRegisterDTOList[0].NumberOfRecords.ToString();
                }
                return Output;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                DutyTaxDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Returns the RG1 register report as a JSON page, or as the count text when Count is true;
        /// FirstNumber and MaxResult go to the DAL unchanged.
        /// </summary>
        public string GetRg1RegisterReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IDutyTaxDAL DutyTaxDAL = new DutyTaxDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string Output = "";
                if (Count == false)
                {
                    List<Rg1RegisterReportDTO> Rg1RegisterReportDTO = DutyTaxDAL.GetRg1RegisterReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Output = CommonFunctionFrameDAL.SerializeJson(Rg1RegisterReportDTO);
                }
                else
                {
                    List<Rg1RegisterReportDTO> Rg1RegisterReportDTOList = DutyTaxDAL.GetRg1RegisterReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // An empty list in count mode throws ArgumentOutOfRangeException here, and the
                    // catch rethrows it to the caller.
                    Output = Rg1RegisterReportDTOList[0].NumberOfRecords.ToString();
                }
                return Output;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                DutyTaxDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Returns the ARE3 register report in the same JSON-or-count form; a count request returns
        /// just the first row's NumberOfRecords as text.
        /// </summary>
        public string GetARE3RegisterReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IDutyTaxDAL DutyTaxDAL = new DutyTaxDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string Output = "";
                if (Count == false)
                {
                    List<ARE3RegisterReportDTO> ARE3RegisterReportDTO = DutyTaxDAL.GetARE3RegisterReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Output = CommonFunctionFrameDAL.SerializeJson(ARE3RegisterReportDTO);
                }
                else
                {
                    List<ARE3RegisterReportDTO> ARE3RegisterReportDTOList = DutyTaxDAL.GetARE3RegisterReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // Only index 0 is read; a null result throws NullReferenceException.
                    Output = ARE3RegisterReportDTOList[0].NumberOfRecords.ToString();
                }
                return Output;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                DutyTaxDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Returns the RG23 excise report as a JSON page or, with Count true, as the record count
        /// text.
        /// </summary>
        public string GetRG23ExciseReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IDutyTaxDAL DutyTaxDAL = new DutyTaxDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string Output = "";
                if (Count == false)
                {
                    List<RG23ExciseReportDTO> RG23ExciseReportDTO = DutyTaxDAL.GetRG23ExciseReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Output = CommonFunctionFrameDAL.SerializeJson(RG23ExciseReportDTO);
                }
                else
                {
                    List<RG23ExciseReportDTO> RG23ExciseReportDTOList = DutyTaxDAL.GetRG23ExciseReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // Count mode requires at least one row from the DAL; otherwise indexing
                    // throws.
                    Output = RG23ExciseReportDTOList[0].NumberOfRecords.ToString();
                }
                return Output;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                DutyTaxDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Returns the commission report as a JSON page or as count text; both branches name their
        /// local CommissionReportDTO, which is legal because each lives in its own block.
        /// </summary>
        public string GetCommissionReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IDutyTaxDAL DutyTaxDAL = new DutyTaxDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string Output = "";
                if (Count == false)
                {
                    List<CommissionReportDTO> CommissionReportDTO = DutyTaxDAL.GetCommissionReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Output = CommonFunctionFrameDAL.SerializeJson(CommissionReportDTO);
                }
                else
                {
                    List<CommissionReportDTO> CommissionReportDTO = DutyTaxDAL.GetCommissionReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // The first row supplies the count; a null or empty list throws.
                    Output = CommissionReportDTO[0].NumberOfRecords.ToString();
                }
                return Output;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                DutyTaxDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Same JSON-or-count contract for GST details. The item-level variant below returns the
        /// same DTO type.
        /// </summary>
        public string GetGSTDetailsNew(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Type is passed to the DAL unchanged in both branches; nothing in this method limits
            // it to any set of values.
            IDutyTaxDAL DutyTaxDAL = new DutyTaxDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string Output = "";
                if (Count == false)
                {
                    List<TalraVia.DTO.MMHead.GSTDetailsReportDTO> GSTDetailsReportDTOList = DutyTaxDAL.GetGSTDetailsNew(Type,FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Output = CommonFunctionFrameDAL.SerializeJson(GSTDetailsReportDTOList);
                }
                else
                {
                    List<TalraVia.DTO.MMHead.GSTDetailsReportDTO> GSTDetailsReportDTOList = DutyTaxDAL.GetGSTDetailsNew(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // Count mode returns the first row's NumberOfRecords as text, so an empty list
                    // throws on index 0.
                    Output = GSTDetailsReportDTOList[0].NumberOfRecords.ToString();
                }
                return Output;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                DutyTaxDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Item-level counterpart of GetGSTDetailsNew, with the same Type, paging and Count
        /// arguments. It calls GetGSTItemDetailsNew on the DAL and returns rows of the same
        /// GSTDetailsReportDTO type.
        /// </summary>
        public string GetGSTItemDetailsNew(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IDutyTaxDAL DutyTaxDAL = new DutyTaxDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string Output = "";
                if (Count == false)
                {
                    List<TalraVia.DTO.MMHead.GSTDetailsReportDTO> GSTDetailsReportDTOList = DutyTaxDAL.GetGSTItemDetailsNew(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Output = CommonFunctionFrameDAL.SerializeJson(GSTDetailsReportDTOList);
                }
                else
                {
                    List<TalraVia.DTO.MMHead.GSTDetailsReportDTO> GSTDetailsReportDTOList = DutyTaxDAL.GetGSTItemDetailsNew(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // As in the header-level method, the count is the first row's NumberOfRecords;
                    // a null or empty list throws.
                    Output = GSTDetailsReportDTOList[0].NumberOfRecords.ToString();
                }
                return Output;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                DutyTaxDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Returns the differential duty tax report as a JSON page, or as count text when Count is
        /// true, with paging values passed to the DAL unchanged.
        /// </summary>
        public string GetDifferentialDutyTaxReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IDutyTaxDAL DutyTaxDAL = new DutyTaxDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string Output = "";
                if (Count == false)
                {
                    List<TaxDifferentialDutyReportDTO> TaxDifferentialDutyReportDTO = DutyTaxDAL.GetDifferentialDutyTaxReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Output = CommonFunctionFrameDAL.SerializeJson(TaxDifferentialDutyReportDTO);
                }
                else
                {
                    List<TaxDifferentialDutyReportDTO> TaxDifferentialDutyReportDTOList = DutyTaxDAL.GetDifferentialDutyTaxReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // An empty result in count mode throws here; the caller must handle it as an
                    // error rather than as a zero count.
                    Output = TaxDifferentialDutyReportDTOList[0].NumberOfRecords.ToString();
                }
                return Output;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                DutyTaxDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Runs GB4ToGSTAsync directly on the calling thread, despite the name. It returns true
        /// only after the procedure has run and the event has been posted, and any failure is
        /// rethrown to the caller.
        /// </summary>
        public bool GB4ToGST(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // The LoggingDTO made here is not written to in this method.
            LoggingDTO LoggingDTO = new LoggingDTO();
            try
            {
                // The criteria and login go into a GB4ToGSTAsyncDTO because that is the single
                // argument GB4ToGSTAsync takes.
                GB4ToGSTAsyncDTO GB4ToGSTAsyncDTOObj = new GB4ToGSTAsyncDTO();
                GB4ToGSTAsyncDTOObj.CriteriaDTO = CriteriaDTO;
                GB4ToGSTAsyncDTOObj.LoginDTO = LoginDTO;
                // The bool returned by GB4ToGSTAsync is discarded. That method either returns true
                // or throws, so reaching the next line means the procedure ran, the period was
                // read and the success event was posted.
                GB4ToGSTAsync(GB4ToGSTAsyncDTOObj);
                return true;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                LoggingDTO = null;
            }
        }
       
        /// <summary>
        /// Reads OUId, PeriodId, the period dates and ClientId from every criteria section. When a
        /// field name appears more than once, the last occurrence wins. It then runs GB42GST and
        /// posts a GST event with the outcome.
        /// </summary>
        private bool GB4ToGSTAsync(GB4ToGSTAsyncDTO GB4ToGSTAsyncDTO)  
        {
            // All of these locals are made before the try block; GSTEventDTO must exist before any
            // failure because the catch block fills and posts it.
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            ApplicationConnection ApplicationConnection = new ApplicationConnection();
            GSTEventDTO GSTEventDTO = new GSTEventDTO();
            // Starts as null and is assigned only after GB42GST has run; the catch block relies on
            // this to decide whether to call Rollback.
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            try
            {
                // Any id the criteria do not supply is passed to the procedure as "-1". A date the
                // criteria do not supply is passed as an empty string.
                string OUId = "-1";
                string PeriodId = "-1";
                string ClientId = "-1";
                string PeriodFromDate = "";
                string PeriodToDate = "";
                ServerConfigDTO DbCred = new ServerConfigDTO();
                // The connection settings are looked up by LoginDTO.DatabaseName before any
                // criterion is read, and only their ServerName is used, to fill the event. A
                // failure in this lookup lands in the catch like any other, so a Fail event is
                // posted.
                DbCred = ApplicationConnection.DatabaseConnectionObject(GB4ToGSTAsyncDTO.LoginDTO.DatabaseName);
                // With null criteria the loops are skipped and GB42GST gets "-1" for every id and
                // empty text for both dates. A CriteriaDTO whose SectionCriteriaList is null
                // throws NullReferenceException on Count.
                if (GB4ToGSTAsyncDTO.CriteriaDTO != null)
                {
                    for (int SectionCriteriaCount = 0; SectionCriteriaCount < GB4ToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList.Count; SectionCriteriaCount++)
                    {
                        // Every attribute of every section is tested against all five names, and a
                        // later match overwrites an earlier one, e.g. OUId 5 in the first section
                        // and OUId 7 in the second sends "7". A null FieldName throws on ToLower.
                        for (int AttributesCriteriaList = 0; AttributesCriteriaList < GB4ToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList.Count; AttributesCriteriaList++)
                        {
                            // Field names are compared after ToLower, so "OUID" and "ouid" both
                            // match here.
                            if (GB4ToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldName.ToLower() == "OUId".ToLower())
                            {
                                // ToIdText turns the value into digit text before it reaches the
                                // statement: "0012" becomes "12", and text such as "12;" throws
                                // FormatException, which the catch turns into a Fail event.
                                OUId = ToIdText(GB4ToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldValue);
                            }
                            if (GB4ToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldName.ToLower() == "PeriodId".ToLower())
                            {
                                PeriodId = ToIdText(GB4ToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldValue);
                            }
                            // This literal is already lower case and is compared directly, while
                            // the id names call ToLower on both sides.
                            if (GB4ToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldName.ToLower() == "periodfromdate")
                            {
                                // The criterion value holds epoch time and is converted through
                                // FromEpoch. In a .NET custom format, "/" is the current culture's
                                // date separator, so the text is "2017/07/31" only under a culture
                                // that uses "/".
                                PeriodFromDate = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(GB4ToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldValue)).ToString("yyyy/MM/dd");
                            }
                            if (GB4ToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldName.ToLower() == "periodtodate")
                            {
                                // Convert.ToInt64 returns 0 for a null FieldValue, so 0 reaches
                                // FromEpoch; non-numeric text throws FormatException and the run
                                // fails.
                                PeriodToDate = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(GB4ToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldValue)).ToString("yyyy/MM/dd");
                            }
                            if (GB4ToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldName.ToLower() == "ClientId".ToLower())
                            {
                                // A ClientId criterion replaces the "-1" default only when its
                                // value parses as a whole number.
                                ClientId = ToIdText(GB4ToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldValue);
                            }
                        }
                    }
                }
                // The values are put into the statement text by ChangedByNamedParam, not bound as
                // command parameters. ParamList and ObjectText are matched index by index, so the
                // two arrays must keep the same length and order.
                string SP = "exec  GB42GST @OUID,@PERIODID,@FROMDATE,@TODATE,@CLIENTID";
                // Each name in this list must match a placeholder in the statement text above. A
                // placeholder with no matching name is left in the text as it is.
                string[] ParamList = { "@OUID", "@PERIODID", "@FROMDATE", "@TODATE", "@CLIENTID" };
                // The position of each value here pairs it with the name at the same index of
                // ParamList: OUId, PeriodId, from date, to date, then ClientId.
                Object[] ObjectText = { OUId, PeriodId, PeriodFromDate, PeriodToDate, ClientId };
                SP = CommonFunctionFrameDAL.ChangedByNamedParam(SP, ParamList, ObjectText);
                // GB42GST runs before the period lookup below. A later failure in Get, Period.Name
                // or Commit is therefore reported as Fail after the procedure has already
                // executed.
                ApplicationConnection.Executequery(SP, GB4ToGSTAsyncDTO.LoginDTO);
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(GB4ToGSTAsyncDTO.LoginDTO, false, false);
                // The period name in the event comes from LoginDTO.WorkPeriodId, not from the
                // PeriodId criterion sent to the procedure. The two can name different periods.
                AdminDAL.Poco.Period Period = GenericLazyLoadingFrameDAL.Get<AdminDAL.Poco.Period>(GB4ToGSTAsyncDTO.LoginDTO.WorkPeriodId, GB4ToGSTAsyncDTO.LoginDTO);
                // If Get returns null, Period.Name throws NullReferenceException; the DAL is
                // already assigned at that point, so the catch block does call Rollback.
                string SelectedPeriod = Period.Name;
                // The lazy-loading DAL is opened only to read the period, and it is committed
                // right after that read. If anything before this point throws, the rollback below
                // is skipped because the DAL is still null.
                GenericLazyLoadingFrameDAL.Commit();
                // ServerName comes from the connection settings read at the start, while
                // DatabaseName and User are taken straight from LoginDTO.
                GSTEventDTO.ServerName = DbCred.ServerName;
                GSTEventDTO.DatabaseName = GB4ToGSTAsyncDTO.LoginDTO.DatabaseName;
                GSTEventDTO.Period = SelectedPeriod;
                GSTEventDTO.User = GB4ToGSTAsyncDTO.LoginDTO.UserCode;
                // The timestamp is local server time from DateTime.Now, and the MMM part uses the
                // current culture's abbreviated month names.
                GSTEventDTO.PostDateAndTime = System.DateTime.Now.ToString("dd-MMM-yyyy HH:mm:ssss"); ;
                GSTEventDTO.Status = "Success";
                GSTEventDTO.FailureReason = "";
                // The event is posted on success with Status "Success" and an empty FailureReason.
                // The catch block posts the same event with Status "Fail", so subscribers always
                // get exactly one outcome per run.
                CommonFunctionFrameDAL.PostEventTrigger(GSTEventDTO, -1399999618, GB4ToGSTAsyncDTO.LoginDTO,-1, -1, -1);
                return true; ;
            }
            catch (Exception Ex)
            {
                // The catch reuses the event object filled so far. When the failure happens before
                // the success fields are set, ServerName, DatabaseName, Period, User and
                // PostDateAndTime are still unset by this method. If the success post itself
                // threw, this posts a second event for the same run.
                GSTEventDTO.Status = "Fail";
                // The inner exception's message is preferred. A provider error wrapped by the data
                // layer often carries the useful text there.
                if (Ex.InnerException != null)
                {
                    // Only one level is unwrapped: for an exception nested two deep, the middle
                    // exception's message is used and not the innermost one.
                    GSTEventDTO.FailureReason = Ex.InnerException.Message;
                }
                else
                {
                    GSTEventDTO.FailureReason = Ex.Message;
                }
                // The failure event is posted before the rollback. If posting the event itself
                // throws, the rollback is not reached and that newer exception replaces Ex.
                CommonFunctionFrameDAL.PostEventTrigger(GSTEventDTO, -1399999618, GB4ToGSTAsyncDTO.LoginDTO,-1, -1, -1);
                // When the success post throws after Commit has run, Rollback is still called here
                // on the committed DAL.
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                // The original exception object is rethrown after the event and the rollback
                // attempt, so GB4ToGST receives it and rethrows it in turn.
                throw Ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                GenericLazyLoadingFrameDAL = null;
                GSTEventDTO = null;
             }
        }
        /// <summary>
        /// Logs how a bool-returning AsyncFunc run ended: the error message at Fatal when e.Error
        /// is set, otherwise fixed text at Error level. Its body is the same as that of the four
        /// other Completed handlers.
        /// </summary>
        private void GB4ToGST_Completed(object sender, AsyncFuncCompletedEventArgs<bool> e)
        {
            LoggingDTO LoggingDTO = new LoggingDTO();
            try
            {
                // e.Error is tested before e.Cancelled, so a run that both failed and was
                // cancelled is logged only as the error.
                if (e.Error != null)
                {
                    LoggingDTO.Write(e.Error.Message, FrameworkEnumDTO.LogLevel.Fatal, null);
                }
                else if (e.Cancelled)
                {
                    LoggingDTO.Write("Cancelled", FrameworkEnumDTO.LogLevel.Error, null);
                }
                else
                {
                    // A normal finish is written at Error level with the text "Finsihed>>", so in
                    // this log only the Fatal entries mark a failed run.
                    LoggingDTO.Write("Finsihed>>", FrameworkEnumDTO.LogLevel.Error, null);
                }
            }
            catch (Exception Ex)
            {
                // If writing the log fails, this tries once more to write that exception's message
                // and then rethrows it out of the handler.
                LoggingDTO.Write(Ex.Message, FrameworkEnumDTO.LogLevel.Error, null);
                throw Ex;
            }
            finally
            {
                LoggingDTO = null;
            }
        }
        /// <summary>
        /// Queues SalesToGSTAsync on an AsyncFunc worker and returns true as soon as the work is
        /// queued. A true result does not mean the posting succeeded. The outcome reaches the user
        /// only through the mail sent by the worker and the log written by SalesToGST_Completed.
        /// </summary>
        public bool SalesToGST(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // The LoggingDTO here is used only for the two progress messages around InvokeAsync.
            LoggingDTO LoggingDTO = new LoggingDTO();
            try
            {
                // The AsyncFunc object is a local, and no reference to it is kept after this
                // method returns, so nothing here can later wait for or cancel the run.
                AsyncFunc<SalesToGSTAsyncDTO, bool> BusinessWorkerAsync = new AsyncFunc<SalesToGSTAsyncDTO, bool>(SalesToGSTAsync);
                // The Completed handler is attached before InvokeAsync. This ensures a
                // fast-finishing worker cannot complete before anyone is listening.
                BusinessWorkerAsync.Completed += new AsyncFuncCompletedEventHandler<bool>(SalesToGST_Completed);
                // Progress messages are written at Error level, the same level the Completed
                // handler uses for the finish text.
                LoggingDTO.Write("Calling SalesToGST Event Asynchronously", FrameworkEnumDTO.LogLevel.Error, null);
                // A fresh SalesToGSTAsyncDTO is the single argument the worker receives; it holds
                // the caller's CriteriaDTO and LoginDTO.
                SalesToGSTAsyncDTO SalesToGSTAsyncDTO = new SalesToGSTAsyncDTO();
                SalesToGSTAsyncDTO.CriteriaDTO = CriteriaDTO;
                SalesToGSTAsyncDTO.LoginDTO = LoginDTO;
                BusinessWorkerAsync.InvokeAsync(SalesToGSTAsyncDTO);
                LoggingDTO.Write("Called SalesToGST Event Asynchronously", FrameworkEnumDTO.LogLevel.Error, null);
                // true is returned right after InvokeAsync, whatever the worker later does; only a
                // failure while setting up or starting the run reaches the catch below.
                return true;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                LoggingDTO = null;
            }
        }

        /// <summary>
        /// Runs on the worker thread started by SalesToGST. It collects the GST, OU, period and
        /// client ids and the period dates from the criteria, runs SALES2GST, and mails the result.
        /// </summary>
        private bool SalesToGSTAsync(SalesToGSTAsyncDTO SalesToGSTAsyncDTO)  
        {
            // The worker builds its own helpers, so it shares no objects with the method that
            // queued it apart from the criteria and login it was given.
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            ApplicationConnection ApplicationConnection = new ApplicationConnection();
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            try
            {
                // GSTId is read as well as the three ids GB4ToGSTAsync uses; each id defaults to
                // "-1" and each date to empty text when no criterion supplies it.
                string GSTId = "-1";
                string OUId = "-1";
                string PeriodId = "-1";
                string ClientId = "-1";
                string PeriodFromDate = "";
                string PeriodToDate = "";
                // Null criteria skip the loops, so the procedure runs with all defaults; nothing
                // here rejects that case.
                if (SalesToGSTAsyncDTO.CriteriaDTO != null)
                {
                    for (int SectionCriteriaCount = 0; SectionCriteriaCount < SalesToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList.Count; SectionCriteriaCount++)
                    {
                        for (int AttributesCriteriaList = 0; AttributesCriteriaList < SalesToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList.Count; AttributesCriteriaList++)
                        {
                            // Names are matched after lowering both sides, so a criterion named
                            // "gstid" or "GSTID" also sets GSTId.
                            if (SalesToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldName.ToLower() == "GSTId".ToLower())
                            {
                                GSTId = ToIdText(SalesToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldValue);
                            }
                            if (SalesToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldName.ToLower() == "OUId".ToLower())
                            {
                                // An OUId value that fails ToIdText throws FormatException, which
                                // sends the failure mail before any statement runs.
                                OUId = ToIdText(SalesToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldValue);
                            }
                            if (SalesToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldName.ToLower() == "PeriodId".ToLower())
                            {
                                PeriodId = ToIdText(SalesToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldValue);
                            }
                            if (SalesToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldName.ToLower() == "PeriodFromDate")
                            {
                                PeriodFromDate = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(SalesToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldValue)).ToString("yyyy/MM/dd");
                            }
                            if (SalesToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldName.ToLower() == "PeriodToDate")
                            {
                                PeriodToDate = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(SalesToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldValue)).ToString("yyyy/MM/dd");
                            }
                            if (SalesToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldName.ToLower() == "ClientId".ToLower())
                            {
                                // As with the other ids, the last ClientId found in the criteria
                                // is the one sent.
                                ClientId = ToIdText(SalesToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldValue);
                            }
                        }
                    }
                }

                // The ids are passed as text made by ToIdText. The dates are passed as text in the
                // "yyyy/MM/dd" pattern, or as an empty string when absent.
                string SP = "exec  SALES2GST @GSTID,@FROMDATE,@TODATE,@CLIENTID,@GSTPERIODID,@OUID";
                string[] ParamList = { "@GSTID", "@FROMDATE", "@TODATE", "@CLIENTID", "@PERIODID", "@OUID" };
                // ObjectText holds only text values: ids from ToIdText, and date strings that are
                // either formatted or left empty.
                Object[] ObjectText = { GSTId, PeriodFromDate, PeriodToDate, ClientId, PeriodId, OUId };
                SP = CommonFunctionFrameDAL.ChangedByNamedParam(SP, ParamList, ObjectText);
                // Executequery receives the finished statement and the login; any result the
                // procedure returns is not read, and success is judged only by the absence of an
                // exception.
                ApplicationConnection.Executequery(SP, SalesToGSTAsyncDTO.LoginDTO);
                // Success is mailed only after Executequery returns, so the mail means the
                // procedure finished without raising an error.
                CommonFunctionFrameDAL.GenerateMail(SalesToGSTAsyncDTO.LoginDTO, "Sales to GST Posting Done", -1399999622);
                // The returned true is what the Completed handler receives as the result; it
                // carries no detail from the procedure.
                return true;
            }
            catch (Exception Ex)
            {
                // The failure mail carries the exception. The exception is then rethrown so that
                // SalesToGST_Completed sees it in e.Error and logs it as Fatal.
                CommonFunctionFrameDAL.GenerateMail(SalesToGSTAsyncDTO.LoginDTO, "Sales to GST Posting Failed", -1399999622, Ex);
                
                // If GenerateMail in this catch throws, that newer exception leaves the method
                // instead of Ex, and the Completed handler sees it in e.Error.
                throw Ex;
            }
            finally
            {
                // Clearing the locals in finally happens on both the success and the failure path,
                // after the mail has been sent.
                CommonFunctionFrameDAL = null;
                GenericLazyLoadingFrameDAL = null;
            }
        }

        /// <summary>
        /// Runs when the sales worker ends. Errors are logged at Fatal level; cancellation and
        /// normal completion are logged at Error level with fixed text.
        /// </summary>
        private void SalesToGST_Completed(object sender, AsyncFuncCompletedEventArgs<bool> e)
        {
            LoggingDTO LoggingDTO = new LoggingDTO();
            try
            {
                // The handler runs only when the worker ends; the progress messages written by
                // SalesToGST come earlier and do not depend on it.
                if (e.Error != null)
                {
                    LoggingDTO.Write(e.Error.Message, FrameworkEnumDTO.LogLevel.Fatal, null);
                }
                else if (e.Cancelled)
                {
                    LoggingDTO.Write("Cancelled", FrameworkEnumDTO.LogLevel.Error, null);
                }
                else
                {
                    // This text is the same for every kind of posting, so the log entry alone does
                    // not tell which worker finished.
                    LoggingDTO.Write("Finsihed>>", FrameworkEnumDTO.LogLevel.Error, null);
                }
            }
            catch (Exception Ex)
            {
                // A failure while logging is itself logged at Error level and then rethrown out of
                // the event handler.
                LoggingDTO.Write(Ex.Message, FrameworkEnumDTO.LogLevel.Error, null);
                throw Ex;
            }
            finally
            {
                LoggingDTO = null;
            }
        }
        /// <summary>
        /// Same pattern as SalesToGST: queues PurchaseToGSTAsync and returns true before the
        /// posting has run.
        /// </summary>
        public bool PurchaseToGST(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            LoggingDTO LoggingDTO = new LoggingDTO();
            try
            {
                // Same launch order as SalesToGST: the handler is attached, a start message is
                // logged, the DTO is built, the run is started, and an end message is logged.
                AsyncFunc<PurchaseToGSTAsyncDTO, bool> BusinessWorkerAsync = new AsyncFunc<PurchaseToGSTAsyncDTO, bool>(PurchaseToGSTAsync);
                BusinessWorkerAsync.Completed += new AsyncFuncCompletedEventHandler<bool>(PurchaseToGST_Completed);
                LoggingDTO.Write("Calling PurchaseToGST Event Asynchronously", FrameworkEnumDTO.LogLevel.Error, null);
                PurchaseToGSTAsyncDTO PurchaseToGSTAsyncDTO = new PurchaseToGSTAsyncDTO();
                PurchaseToGSTAsyncDTO.CriteriaDTO = CriteriaDTO;
                PurchaseToGSTAsyncDTO.LoginDTO = LoginDTO;
                // Only the PurchaseToGSTAsyncDTO travels to the worker; no other state from this
                // call is shared with it.
                BusinessWorkerAsync.InvokeAsync(PurchaseToGSTAsyncDTO);
                LoggingDTO.Write("Called PurchaseToGST Event Asynchronously", FrameworkEnumDTO.LogLevel.Error, null);
                // true means only that the run was started; whether PURCHASE2GST succeeded is
                // reported through the mail and the Completed log.
                return true;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                LoggingDTO = null;
            }
        }

        /// <summary>
        /// Worker for PurchaseToGST. It reads the same criteria fields as the sales worker, runs
        /// PURCHASE2GST, and mails "Done" or "Failed".
        /// </summary>
        private bool PurchaseToGSTAsync(PurchaseToGSTAsyncDTO PurchaseToGSTAsyncDTO)  
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            ApplicationConnection ApplicationConnection = new ApplicationConnection();
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            try
            {
                // The defaults match the sales worker: "-1" for each id and empty text for each
                // date.
                string GSTId = "-1";
                string OUId = "-1";
                string PeriodId = "-1";
                string ClientId = "-1";
                string PeriodFromDate = "";
                string PeriodToDate = "";
                if (PurchaseToGSTAsyncDTO.CriteriaDTO != null)
                {
                    for (int SectionCriteriaCount = 0; SectionCriteriaCount < PurchaseToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList.Count; SectionCriteriaCount++)
                    {
                        for (int AttributesCriteriaList = 0; AttributesCriteriaList < PurchaseToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList.Count; AttributesCriteriaList++)
                        {
                            // Each attribute is checked against every name, so one criterion
                            // cannot set two ids, but repeated names overwrite earlier values.
                            if (PurchaseToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldName.ToLower() == "GSTId".ToLower())
                            {
                                GSTId = ToIdText(PurchaseToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldValue);
                            }
                            if (PurchaseToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldName.ToLower() == "OUId".ToLower())
                            {
                                OUId = ToIdText(PurchaseToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldValue);
                            }
                            if (PurchaseToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldName.ToLower() == "PeriodId".ToLower())
                            {
                                PeriodId = ToIdText(PurchaseToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldValue);
                            }
                            if (PurchaseToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldName.ToLower() == "PeriodFromDate")
                            {
                                PeriodFromDate = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(PurchaseToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldValue)).ToString("yyyy/MM/dd");
                            }
                            if (PurchaseToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldName.ToLower() == "PeriodToDate")
                            {
                                PeriodToDate = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(PurchaseToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldValue)).ToString("yyyy/MM/dd");
                            }
                            if (PurchaseToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldName.ToLower() == "ClientId".ToLower())
                            {
                                // ClientId passes through ToIdText like the other ids, so a
                                // non-numeric value fails the run before the procedure is
                                // executed.
                                ClientId = ToIdText(PurchaseToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldValue);
                            }
                        }
                    }
                }
                
                // Same six-value call shape as the sales worker, with PURCHASE2GST as the
                // procedure.
                string SP = "exec  PURCHASE2GST @GSTID,@FROMDATE,@TODATE,@CLIENTID,@GSTPERIODID,@OUID";
                string[] ParamList = { "@GSTID", "@FROMDATE", "@TODATE", "@CLIENTID", "@PERIODID","@OUID" };
                Object[] ObjectText = { GSTId, PeriodFromDate, PeriodToDate, ClientId, PeriodId, OUId };
                SP = CommonFunctionFrameDAL.ChangedByNamedParam(SP, ParamList, ObjectText);
                // Any error raised by the procedure surfaces here as an exception and skips the
                // success mail below.
                ApplicationConnection.Executequery(SP, PurchaseToGSTAsyncDTO.LoginDTO);
                // The mail is sent only after the procedure returns without error. On failure, the
                // catch block mails instead and rethrows for the Completed handler.
                CommonFunctionFrameDAL.GenerateMail(PurchaseToGSTAsyncDTO.LoginDTO, "Purchase to GST Posting Done", -1399999621);
                return true;
            }
            catch (Exception Ex)
            {
                // The failure mail uses the same fixed id as the success mail and carries the
                // exception; if GenerateMail throws here, that exception replaces Ex.
                CommonFunctionFrameDAL.GenerateMail(PurchaseToGSTAsyncDTO.LoginDTO, "Purchase to GST Posting Failed", -1399999621, Ex);
                throw Ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                GenericLazyLoadingFrameDAL = null;
            }
        }

        /// <summary>
        /// Logs the outcome of the purchase worker. Errors go to Fatal, and everything else goes to
        /// Error level with fixed text.
        /// </summary>
        private void PurchaseToGST_Completed(object sender, AsyncFuncCompletedEventArgs<bool> e)
        {
            LoggingDTO LoggingDTO = new LoggingDTO();
            try
            {
                if (e.Error != null)
                {
                    // The logged text is e.Error.Message only; the worker has already mailed the
                    // full exception on failure.
                    LoggingDTO.Write(e.Error.Message, FrameworkEnumDTO.LogLevel.Fatal, null);
                }
                else if (e.Cancelled)
                {
                    LoggingDTO.Write("Cancelled", FrameworkEnumDTO.LogLevel.Error, null);
                }
                else
                {
                    LoggingDTO.Write("Finsihed>>", FrameworkEnumDTO.LogLevel.Error, null);
                }
            }
            catch (Exception Ex)
            {
                LoggingDTO.Write(Ex.Message, FrameworkEnumDTO.LogLevel.Error, null);
                throw Ex;
            }
            finally
            {
                LoggingDTO = null;
            }
        }

        /// <summary>
        /// Queues AdvanceToGSTAsync and returns true at once. The posting result is known only from
        /// the mail and the Completed log.
        /// </summary>
        public bool AdvanceToGST(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            LoggingDTO LoggingDTO = new LoggingDTO();
            try
            {
                // Same pattern as the sales and purchase launchers, with AdvanceToGSTAsync as the
                // worker and AdvanceToGST_Completed as the handler.
                AsyncFunc<AdvanceToGSTAsyncDTO, bool> BusinessWorkerAsync = new AsyncFunc<AdvanceToGSTAsyncDTO, bool>(AdvanceToGSTAsync);
                BusinessWorkerAsync.Completed += new AsyncFuncCompletedEventHandler<bool>(AdvanceToGST_Completed);
                LoggingDTO.Write("Calling AdvanceToGST Event Asynchronously", FrameworkEnumDTO.LogLevel.Error, null);
                AdvanceToGSTAsyncDTO AdvanceToGSTAsyncDTO = new AdvanceToGSTAsyncDTO();
                AdvanceToGSTAsyncDTO.CriteriaDTO = CriteriaDTO;
                AdvanceToGSTAsyncDTO.LoginDTO = LoginDTO;
                BusinessWorkerAsync.InvokeAsync(AdvanceToGSTAsyncDTO);
                LoggingDTO.Write("Called AdvanceToGST Event Asynchronously", FrameworkEnumDTO.LogLevel.Error, null);
                // Returned before the worker's result is known; callers cannot tell success from
                // failure through this value.
                return true;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                LoggingDTO = null;
            }
        }

        /// <summary>
        /// Worker for AdvanceToGST. It reads the criteria fields, runs ADVANCE2GST, and mails the
        /// outcome.
        /// </summary>
        private bool AdvanceToGSTAsync(AdvanceToGSTAsyncDTO AdvanceToGSTAsyncDTO)  
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            ApplicationConnection ApplicationConnection = new ApplicationConnection();
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null; try
            {
                // Every id starts at "-1" and every date at empty text, so a request with no
                // criteria still runs ADVANCE2GST with these values.
                string GSTId = "-1";
                string OUId = "-1";
                string PeriodId = "-1";
                string ClientId = "-1";
                string PeriodFromDate = "";
                string PeriodToDate = "";
                if (AdvanceToGSTAsyncDTO.CriteriaDTO != null)
                {
                    for (int SectionCriteriaCount = 0; SectionCriteriaCount < AdvanceToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList.Count; SectionCriteriaCount++)
                    {
                        for (int AttributesCriteriaList = 0; AttributesCriteriaList < AdvanceToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList.Count; AttributesCriteriaList++)
                        {
                            // Field names are compared after ToLower on both sides, so casing in
                            // the criteria does not matter for the ids.
                            if (AdvanceToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldName.ToLower() == "GSTId".ToLower())
                            {
                                GSTId = ToIdText(AdvanceToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldValue);
                            }
                            if (AdvanceToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldName.ToLower() == "OUId".ToLower())
                            {
                                OUId = ToIdText(AdvanceToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldValue);
                            }
                            if (AdvanceToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldName.ToLower() == "PeriodId".ToLower())
                            {
                                PeriodId = ToIdText(AdvanceToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldValue);
                            }
                            if (AdvanceToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldName.ToLower() == "PeriodFromDate")
                            {
                                PeriodFromDate = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(AdvanceToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldValue)).ToString("yyyy/MM/dd");
                            }
                            if (AdvanceToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldName.ToLower() == "PeriodToDate")
                            {
                                PeriodToDate = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(AdvanceToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldValue)).ToString("yyyy/MM/dd");
                            }
                            if (AdvanceToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldName.ToLower() == "ClientId".ToLower())
                            {
                                // A null ClientId FieldValue gives "0" through ToIdText, not the
                                // "-1" default.
                                ClientId = ToIdText(AdvanceToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldValue);
                            }
                        }
                    }
                }

                // Same six-value shape as the sales and purchase workers, with ADVANCE2GST as the
                // procedure.
                string SP = "exec  ADVANCE2GST @GSTID,@FROMDATE,@TODATE,@CLIENTID,@GSTPERIODID,@OUID";
                string[] ParamList = { "@GSTID", "@FROMDATE", "@TODATE", "@CLIENTID", "@PERIODID", "@OUID" };
                Object[] ObjectText = { GSTId, PeriodFromDate, PeriodToDate, ClientId, PeriodId, OUId };
                SP = CommonFunctionFrameDAL.ChangedByNamedParam(SP, ParamList, ObjectText);
                // If the procedure raises an error, the exception skips the success mail and the
                // catch below mails the failure instead.
                ApplicationConnection.Executequery(SP, AdvanceToGSTAsyncDTO.LoginDTO);
                // The success mail follows Executequery, so it is never sent when the procedure
                // raises an error.
                CommonFunctionFrameDAL.GenerateMail(AdvanceToGSTAsyncDTO.LoginDTO, "Advance to GST Posting Done", -1399999619);
                return true;
            }
            catch (Exception Ex)
            {
                // The failure mail carries the exception object; the rethrow below then lets
                // AdvanceToGST_Completed log its message at Fatal.
                CommonFunctionFrameDAL.GenerateMail(AdvanceToGSTAsyncDTO.LoginDTO, "Advance to GST Posting Failed", -1399999619, Ex);
                throw Ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                GenericLazyLoadingFrameDAL = null;
            }
        }

        /// <summary>
        /// Logs the outcome of the advance worker: Fatal for an error, Error level for cancellation
        /// or completion.
        /// </summary>
        private void AdvanceToGST_Completed(object sender, AsyncFuncCompletedEventArgs<bool> e)
        {
            LoggingDTO LoggingDTO = new LoggingDTO();
            try
            {
                if (e.Error != null)
                {
                    // An error takes priority over cancellation, so only one line is written per
                    // run.
                    LoggingDTO.Write(e.Error.Message, FrameworkEnumDTO.LogLevel.Fatal, null);
                }
                else if (e.Cancelled)
                {
                    LoggingDTO.Write("Cancelled", FrameworkEnumDTO.LogLevel.Error, null);
                }
                else
                {
                    LoggingDTO.Write("Finsihed>>", FrameworkEnumDTO.LogLevel.Error, null);
                }
            }
            catch (Exception Ex)
            {
                LoggingDTO.Write(Ex.Message, FrameworkEnumDTO.LogLevel.Error, null);
                throw Ex;
            }
            finally
            {
                LoggingDTO = null;
            }
        }

        /// <summary>
        /// Queues NoteToGSTAsync and returns true at once, without waiting for the procedure.
        /// </summary>
        public bool NoteToGST(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            LoggingDTO LoggingDTO = new LoggingDTO();
            try
            {
                // Same pattern as the other launchers, with NoteToGSTAsync as the worker and
                // NoteToGST_Completed as the handler.
                AsyncFunc<NoteToGSTAsyncDTO, bool> BusinessWorkerAsync = new AsyncFunc<NoteToGSTAsyncDTO, bool>(NoteToGSTAsync);
                BusinessWorkerAsync.Completed += new AsyncFuncCompletedEventHandler<bool>(NoteToGST_Completed);
                LoggingDTO.Write("Calling NoteToGST Event Asynchronously", FrameworkEnumDTO.LogLevel.Error, null);
                NoteToGSTAsyncDTO NoteToGSTAsyncDTO = new NoteToGSTAsyncDTO();
                NoteToGSTAsyncDTO.CriteriaDTO = CriteriaDTO;
                NoteToGSTAsyncDTO.LoginDTO = LoginDTO;
                BusinessWorkerAsync.InvokeAsync(NoteToGSTAsyncDTO);
                LoggingDTO.Write("Called NoteToGST Event Asynchronously", FrameworkEnumDTO.LogLevel.Error, null);
                // true only confirms the run was started; the mail tells whether NOTE2GST
                // finished.
                return true;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                LoggingDTO = null;
            }
        }
        /// <summary>
        /// Worker for NoteToGST. It reads the criteria fields, runs NOTE2GST, and mails the
        /// outcome.
        /// </summary>
        private bool NoteToGSTAsync(NoteToGSTAsyncDTO NoteToGSTAsyncDTO)  
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            ApplicationConnection ApplicationConnection = new ApplicationConnection();
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null; try
            {
                // Defaults are the same as in the other posting workers: "-1" for each id and
                // empty text for each date.
                string GSTId = "-1";
                string OUId = "-1";
                string PeriodId = "-1";
                string ClientId = "-1";
                string PeriodFromDate = "";
                string PeriodToDate = "";
                if (NoteToGSTAsyncDTO.CriteriaDTO != null)
                {
                    for (int SectionCriteriaCount = 0; SectionCriteriaCount < NoteToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList.Count; SectionCriteriaCount++)
                    {
                        for (int AttributesCriteriaList = 0; AttributesCriteriaList < NoteToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList.Count; AttributesCriteriaList++)
                        {
                            // A later GSTId criterion overwrites an earlier one, so only the last
                            // value reaches NOTE2GST.
                            if (NoteToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldName.ToLower() == "GSTId".ToLower())
                            {
                                GSTId = ToIdText(NoteToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldValue);
                            }
                            if (NoteToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldName.ToLower() == "OUId".ToLower())
                            {
                                OUId = ToIdText(NoteToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldValue);
                            }
                            if (NoteToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldName.ToLower() == "PeriodId".ToLower())
                            {
                                PeriodId = ToIdText(NoteToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldValue);
                            }
                            if (NoteToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldName.ToLower() == "PeriodFromDate")
                            {
                                PeriodFromDate = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(NoteToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldValue)).ToString("yyyy/MM/dd");
                            }
                            if (NoteToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldName.ToLower() == "PeriodToDate")
                            {
                                PeriodToDate = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(NoteToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldValue)).ToString("yyyy/MM/dd");
                            }
                            if (NoteToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldName.ToLower() == "ClientId".ToLower())
                            {
                                ClientId = ToIdText(NoteToGSTAsyncDTO.CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldValue);
                            }
                        }
                    }
                }

                // Same six-value call shape as the other workers, with NOTE2GST as the procedure.
                string SP = "exec  NOTE2GST @GSTID,@FROMDATE,@TODATE,@CLIENTID,@GSTPERIODID,@OUID";
                string[] ParamList = { "@GSTID", "@FROMDATE", "@TODATE", "@CLIENTID", "@PERIODID", "@OUID" };
                Object[] ObjectText = { GSTId, PeriodFromDate, PeriodToDate, ClientId, PeriodId, OUId };
                SP = CommonFunctionFrameDAL.ChangedByNamedParam(SP, ParamList, ObjectText);
                // An error raised here skips the success mail and goes to the catch block.
                ApplicationConnection.Executequery(SP, NoteToGSTAsyncDTO.LoginDTO);
                // Sent only after NOTE2GST returns. The catch block below mails the failure with
                // the exception and rethrows it.
                CommonFunctionFrameDAL.GenerateMail(NoteToGSTAsyncDTO.LoginDTO, "Notes to GST Posting Done", -1399999620);
                return true;
            }
            catch (Exception Ex)
            {
                // The notes mails use their own fixed id, which differs from the ids used by the
                // sales, purchase and advance workers.
                CommonFunctionFrameDAL.GenerateMail(NoteToGSTAsyncDTO.LoginDTO, "Notes to GST Posting Failed", -1399999620, Ex);
                throw Ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                GenericLazyLoadingFrameDAL = null;
            }
        }

        /// <summary>
        /// Logs the outcome of the notes worker: Fatal when e.Error is set, Error level otherwise.
        /// </summary>
        private void NoteToGST_Completed(object sender, AsyncFuncCompletedEventArgs<bool> e)
        {
            LoggingDTO LoggingDTO = new LoggingDTO();
            try
            {
                if (e.Error != null)
                {
                    LoggingDTO.Write(e.Error.Message, FrameworkEnumDTO.LogLevel.Fatal, null);
                }
                else if (e.Cancelled)
                {
                    LoggingDTO.Write("Cancelled", FrameworkEnumDTO.LogLevel.Error, null);
                }
                else
                {
                    LoggingDTO.Write("Finsihed>>", FrameworkEnumDTO.LogLevel.Error, null);
                }
            }
            catch (Exception Ex)
            {
                LoggingDTO.Write(Ex.Message, FrameworkEnumDTO.LogLevel.Error, null);
                throw Ex;
            }
            finally
            {
                LoggingDTO = null;
            }
        }

        /// <summary>
        /// Parses the value as a 64-bit integer and writes it back with the invariant culture. Only
        /// an optional minus sign and digits reach the statement text built by ChangedByNamedParam.
        /// Leading zeros are dropped, so "0042" becomes "42". A value that is not a whole number
        /// throws FormatException or OverflowException before any statement runs.
        /// </summary>
        private static string ToIdText(object FieldValue)
        {
            // Convert.ToInt64 returns 0 for null, so a null FieldValue gives "0" and not the "-1"
            // default. Surrounding spaces and a leading plus are accepted, so " +42 " gives "42".
            // A boxed double is rounded to the nearest whole number rather than rejected, so 42.7
            // gives "43".
            return Convert.ToInt64(FieldValue, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns the GST list as JSON, with no paging.
        /// </summary>
        public string GSTSelectList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO )
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // Unlike the report methods, the DutyTaxDAL is made inside the try block, so a
                // failure in its constructor is caught and rethrown here.
                IDutyTaxDAL DutyTaxDAL = new DutyTaxDAL();
                // There is no paging or count mode: the whole list from the DAL is serialized in
                // one call.
                List<GSTDTONew> GSTList = DutyTaxDAL.GSTSelectList(CriteriaDTO, LoginDTO);
                return CommonFunctionFrameDAL.SerializeJson(GSTList);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Builds a CSV of raw GST rows, chosen by the "type" criterion. Types 0 to 3 (sales,
        /// purchase, notes, advance) map the rows to DTOs and use ListToCsv. Types 100 to 103 read
        /// a DataTable with display column headers and use DataTableToCsv. Any other type returns
        /// an empty string.
        /// </summary>
        public string PrepareRawDataExport(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            string output = "";
            ApplicationConnection ApplicationConnection = new ApplicationConnection();
            try
            {
                #region Common Criteria Initialization

                // The lazy-loading DAL is created before the criteria are read and is used only by
                // the DTO exports of types 0 to 3; types 100 to 103 read through
                // ApplicationConnection.GetRecord.
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Both default to 0, so a request with no "type" criterion exports raw sales, and
                // a purchase export without "subtype" filters by PURCHASEINVOICEDATE.
                int type = 0;
                int subtype = 0;


                if (CriteriaDTO != null)
                {
                    for (int SectionCriteriaCount = 0; SectionCriteriaCount < CriteriaDTO.SectionCriteriaList.Count; SectionCriteriaCount++)
                    {
                        for (int AttributesCriteriaList = 0; AttributesCriteriaList < CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList.Count; AttributesCriteriaList++)
                        {

                            // The last "type" or "subtype" value found in the criteria wins. A
                            // value that is not numeric makes Convert.ToInt32 throw, and the
                            // export fails.
                            if (CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldName.ToLower() == "type")
                            {
                                // Convert.ToInt32 returns 0 for a null FieldValue, which selects
                                // the sales export; string values are parsed with the current
                                // culture.
                                type = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldName.ToLower() == "subtype")
                            { 
                                // subtype is read for every type but only the purchase branches,
                                // types 1 and 101, look at it.
                                subtype = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[SectionCriteriaCount].AttributesCriteriaList[AttributesCriteriaList].FieldValue);
                            }


                        }
                    }
                }
                #endregion
                IDutyTaxDAL DutyTaxDAL = new DutyTaxDAL();
                // The type checks are separate ifs rather than else-if, but type holds one value,
                // so at most one branch runs and sets output. A value such as 4 matches none and
                // leaves output empty.
                if (type == 0)
                {
                    string hql = " ";
                    // Every query ends in "where 1=1" so that ApplyCriteria can append each
                    // condition with a leading AND, whether or not any condition is added.
                    hql = @"select 
           LTRIM( RTRIM(SALESGSTIN)) as SalesGSTIN ,
           LTRIM( RTRIM(SUBLOCATIONCODE)) as SublocationCode ,
           LTRIM( RTRIM(INVOICETYPE)) as InvoiceType ,
           LTRIM( RTRIM(INVOICENUMBER)) as InvoiceNumber ,
           INVOICEDATE as InvoiceDate ,
           INVOICEVALUE as InvoiceValue ,
           LTRIM( RTRIM(CustomerCode)) as CustomerCode ,
           LTRIM( RTRIM(CustomerName)) as CustomerName ,
           LTRIM( RTRIM(CUSTOMERGSTIN)) as CustomerGSTIN ,
           LTRIM( RTRIM(POS)) as POS ,
           ISREVERSE as Isreverse ,
           LTRIM( RTRIM(ECOMGSTIN)) as EcomGSTIN ,
           LTRIM( RTRIM(SHIPPINGNUMBER)) as ShippingNumber ,
           SHIPPINGDATE as ShippingDate ,
           LTRIM( RTRIM(PortCode)) as PortCode ,
           LTRIM( RTRIM(COUNTRYCODE)) as CountryCode ,
           SLNO as SLNO ,
           ITEMID as ItemId ,
           SKUID as Skuid ,
           LTRIM( RTRIM(ITEMCODE)) as ItemCode ,
           LTRIM( RTRIM(ITEMNAME)) as ItemName ,
           LTRIM( RTRIM(HSNSAC)) as HSNSAC ,
           QUANTITY as Quantity ,
           LTRIM( RTRIM(UOM)) as UOM ,
           RATE as Rate ,
           VALUE as Value ,
           OTHERCHARGES as OtherCharges ,
           DISCOUNT as Discount ,
           ASSESSABLEVALUE as AssessableValue ,
           TAXABLEVALUE as TaxableValue ,
           TAXRATE as TaxRate ,
           IGSTPERCENTAGE as IGSTPercentage ,
           IGSTAMOUNT as IGSTAmount ,
           CGSTPERCENTAGE as CGSTPercentage ,
           CGSTAMOUNT as CGSTAmount ,
           SGSTPERCENTAGE as SGSTPercentage ,
           SGSTAMOUNT as SGSTAmount ,
           CESSPERCENTAGE as CessPercentage ,
           CESSAMOUNT as CessAmount ,
           ORIGINALINVOICENUMBER as originalInvoiceNumber ,
           ORIGiNALINVOICEDATE  as originalInvoiceDate ,
           ORIGINALCUSTOMERGSTIN as OriginalCustomerGSTIn ,
           NATURE as Nature ,
           ITEMNATURE as ItemNature ,
           STATUS as Status
           from 
           RAWSALES
           where 1=1
";
                    // The request criteria are applied first, then the user's own criteria. Each
                    // call appends more conditions after "where 1=1", so a row must pass both sets
                    // of filters.
                    hql = ApplyGSTRawSales(hql, CriteriaDTO, LoginDTO);
                    // Passing LoginDTO.UserCriteriaDTO through the same helper means a null user
                    // criteria set leaves the query as the request criteria made it.
                    hql = ApplyGSTRawSales(hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                    // Text columns are trimmed with LTRIM and RTRIM in the select, so those CSV
                    // values carry no padding; date and number columns are passed as stored.
                    List<TalraVia.DTO.GSTRawSales.GSTRawSalesDTO> GSTRawSalesDTO = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<TalraVia.DTO.GSTRawSales.GSTRawSalesDTO>(hql, LoginDTO);
                    // The CSV is built from the typed rows together with the login; an empty
                    // result list still goes through ListToCsv.
                    output = CommonFunctionFrameDAL.ListToCsv(GSTRawSalesDTO, LoginDTO);
                }
                if (type == 1)
                {
                    string hql = " ";
                    // The CLIENTID and OUID lines are commented out with "--", which in SQL ends
                    // at the line break, so the lines after them stay part of the query. OUID can
                    // still be filtered, because the Apply helpers map OUId to RAWPURCHASE.OUID.
                    hql = @"select
           LTRIM( RTRIM(PURCHASEGSTIN)) as PurchaseGSTIN,
           LTRIM( RTRIM(SUBLOCATIONCODE)) as SubLocationCode,
           LTRIM( RTRIM(SUPPLIERGSTIN)) as SupplierGSTIN,
           LTRIM( RTRIM(SupplierCode)) as SupplierCode,
           LTRIM( RTRIM(SupplierName)) as SupplierName,
           LTRIM( RTRIM(PURCHASEINVOICETYPE)) as PurchaseInvoiceType,
           PURCHASEINVOICEDATE as PurchaseInvoiceDate,
           LTRIM( RTRIM(PURCHASEINVOICENUMBER)) as PurchaseInvoiceNumber,
           LTRIM( RTRIM(INVOICENUMBER)) as InvoiceNumber,
           INVOICEDATE as InvoiceDate,
           INVOICEVALUE as InvoiceValue,
           LTRIM( RTRIM(POS)) as POS,
           ISREVERSE as IsReverse,
           LTRIM( RTRIM(ECOMGSTIN)) as ECOMGSTIN,
           LTRIM( RTRIM(BOENUMBER)) as BOENumber,
           BOEDATE as BOEDate,
           BOEVALUE as BOEValue,
           LTRIM( RTRIM(PortCode)) as PortCode,
           LTRIM( RTRIM(COUNTRYCODE)) as CountryCode,
           SLNO as SLNO,
           ITEMID as ItemId,
           SKUID as SKUId,
           LTRIM( RTRIM(ITEMCODE)) as ItemCode,
           LTRIM( RTRIM(ITEMNAME)) as ItemName,
           LTRIM( RTRIM(HSNSAC)) as HSNSAC,
           QUANTITY as Quantity,
           LTRIM( RTRIM(UOM)) as UOM,
           RATE as Rate,
           VALUE as Value,
           OTHERCHARGES as OtherCharges,
           DISCOUNT as Discount,
           ASSESSABLEVALUE as AssessableValue,
           TAXABLEVALUE as TaxableValue,
           TAXRATE as TaxRate,
           IGSTPERCENTAGE as IGSTPercentage,
           IGSTAMOUNT as IGSTAmount,
           CGSTPERCENTAGE as CGSTPercentage,
           CGSTAMOUNT as CGSTAmount,
           SGSTPERCENTAGE as SGSTPercentage, 
           SGSTAMOUNT as SGSTAmount,
           CESSPERCENTAGE as CESSPercentage,
           CESSAMOUNT as CESSAmount,
           ITCTYPE as ITCType,
           IGSTITC as IGSTITC,
           CGSTITC as CGSTITC,
           SGSTITC as SGSTITC,
           CESSITC as CESSITC,
           LTRIM( RTRIM(originalinvoicenumber)) as OriginalInvoiceNumber,
           originalinvoicedate as OriginalInvoiceDate,
           LTRIM( RTRIM(ORIGINALSUPPLIERGSTIN)) as OriginalSupplierGSTIN,
           NATURE as Nature,
           ITEMNATURE as ItemNature,
           STATUS as Status
            --CLIENTID as ClientId,
            --OUID as OUId
           from RAWPURCHASE
           where 1=1
";
                    // A subtype of 0 filters purchase rows by PURCHASEINVOICEDATE. Any other
                    // subtype filters them by INVOICEDATE. The same choice is made for the
                    // formatted export of type 101.
                    if (subtype==0)
                    {
                        hql = ApplyGSTRawPurchaseInvoiceDate(hql, CriteriaDTO, LoginDTO);
                        hql = ApplyGSTRawPurchaseInvoiceDate(hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                    }
                    else
                    {
                        hql = ApplyGSTRawPurchaseReferenceDate(hql, CriteriaDTO, LoginDTO);
                        hql = ApplyGSTRawPurchaseReferenceDate(hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                    }
                    // The query text is fully built before this call; the subtype only changed
                    // which date column the filters name.
                    List<TalraVia.DTO.GSTRawPurchase.GSTRawPurchaseDTO> GSTRawPurchaseDTO = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<TalraVia.DTO.GSTRawPurchase.GSTRawPurchaseDTO>(hql, LoginDTO);
                    output = CommonFunctionFrameDAL.ListToCsv(GSTRawPurchaseDTO, LoginDTO);
                }
                if (type == 2)
                {
                    string hql = " ";
                    // Besides the item and tax columns shared with sales and purchase, the notes
                    // select adds ispregstinvoice, invoicestatus, filingstatus and reason.
                    hql = @"select
           LTRIM( RTRIM(ourgstin)) as OurGSTIN,
           LTRIM( RTRIM(sublocationcode)) as SubLocationCode,
           LTRIM( RTRIM(notenature)) as NoteNature,
           LTRIM( RTRIM(notenumber)) as NoteNumber,
           notedate as NoteDate,
           LTRIM( RTRIM(notetype)) as NoteType,
           notevalue as NoteValue,
           LTRIM( RTRIM(partycode)) as PartyCode,
           LTRIM( RTRIM(partyname)) as PartyName,
           LTRIM( RTRIM(partygstin)) as PartyGSTIN,
           LTRIM( RTRIM(invoicetype)) as InvoiceType,
           LTRIM( RTRIM(invoicenumber)) as InvoiceNumber,
           invoicedate as InvoiceDate,
           invoicevalue as InvoiceValue,
           LTRIM( RTRIM(shippingnumber)) as ShippingNumber,
           shippingdate as ShippingDate,
           LTRIM( RTRIM(pos)) as POS,
           isreverse as IsReverse,
           ispregstinvoice as IsPreGSTInvoice,
           LTRIM( RTRIM(invoicestatus)) as InvoiceStatus,
           LTRIM( RTRIM(filingstatus)) as FilingStatus,
           LTRIM( RTRIM(reason)) as Reason,
           slno as SlNo,
           itemid as ItemId,
           skuid as SkuId,
           LTRIM( RTRIM(itemcode)) as ItemCode,
           LTRIM( RTRIM(itemname)) as ItemName,
           LTRIM( RTRIM(hsnsac)) as HSNSAC,
           quantity as Quantity,
           LTRIM( RTRIM(uom)) as UOM,
           rate as Rate,
           value as Value,
           othercharges as OtherCharges,
           discount as Discount,
           assessablevalue as AssessableValue,
           taxablevalue as TaxableValue,
           taxrate as TaxRate,
           igstpercentage as IGSTPercentage,
           igstamount as IGSTAmount,
           cgstpercentage as CGSTPercentage,
           cgstamount as CGSTAmount,
           sgstpercentage as SGSTPercentage,
           sgstamount as SGSTAmount,
           cesspercentage as CESSPercentage,
           cessamount as CESSAmount,
           LTRIM( RTRIM(originalnumber)) as OriginalNumber,
           originaldate as OriginalDate,
           LTRIM( RTRIM(originalcustomergstin)) as OriginalCustomerGSTIN,
           nature as Nature,
           itemnature as ItemNature,
           status as Status
           from 
           RAWNOTES
           where 1=1
";

                    // Both calls map the dates to NOTEDATE, so notes are picked by note date and
                    // not by the invoice date they also carry.
                    hql = ApplyGSTRawNotes(hql, CriteriaDTO, LoginDTO);
                    hql = ApplyGSTRawNotes(hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                    List<TalraVia.DTO.GSTRawNotes.GSTRawNotesDTO> GSTRawNotesDTO = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<TalraVia.DTO.GSTRawNotes.GSTRawNotesDTO>(hql, LoginDTO);
                    output = CommonFunctionFrameDAL.ListToCsv(GSTRawNotesDTO, LoginDTO);
                }
                if (type == 3)
                {
                    string hql = " ";
                    // Unlike the sales and purchase selects, this one has no item, quantity or
                    // rate columns; advance rows carry receipt, adjustment and tax fields only.
                    hql = @"select
           LTRIM( RTRIM(SALESGSTIN)) as SalesGSTIN,
           LTRIM( RTRIM(SUBLOCATIONCODE)) as SubLocationCode,
           GSTAdvanceCategory as GSTAdvanceCategory,
           LTRIM( RTRIM(CUSTOMERGSTIN)) as CustomerGSTIN,
           LTRIM( RTRIM(POS)) as POS,
           ISREVERSE as IsReverse,
           LTRIM( RTRIM(ReceiptNumber)) as ReceiptNumber,
           LTRIM( RTRIM(ReceiptType)) as ReceiptType,
           ReceiptDate as ReceiptDate,
           AdvanceReceived as AdvanceReceived,
           TAXABLEVALUE as TaxableValue,
           TAXRATE as TaxRate,
           IGSTPERCENTAGE as IGSTPercentage,
           IGSTAMOUNT as IGSTAmount,
           CGSTPERCENTAGE as CGSTPercentage,
           CGSTAMOUNT as CGSTAmount,
           SGSTPERCENTAGE as SGSTPercentage,
           SGSTAMOUNT as SGSTAmount,
           CESSPERCENTAGE as CESSPercentage,
           CESSAMOUNT as CESSAmount,
           LTRIM( RTRIM(AdjustedInvoiceNumber)) as AdjustedInvoiceNumber,
           LTRIM( RTRIM(AsjustedInvoiceType)) as AsjustedInvoiceType,
           AdjustedInvoiceDate as AdjustedInvoiceDate,
           AdjustedinvoiceAmount as AdjustedInvoiceAmount,
           AdvanceAdjusted as AdvanceAdjusted,
           STATUS as Status
              --CLIENTID as ClientId,
              --OUID as OUId
           from RAWAdvance
           where 1=1
";
                    // Advances are filtered by RECEIPTDATE through both the request criteria and
                    // the user criteria.
                    hql = ApplyGSTRawAdvance(hql, CriteriaDTO, LoginDTO);
                    hql = ApplyGSTRawAdvance(hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                    List<TalraVia.DTO.GSTRawAdvance.GSTRawAdvanceDTO> GSTRawAdvanceDTO = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<TalraVia.DTO.GSTRawAdvance.GSTRawAdvanceDTO>(hql, LoginDTO);
                    output = CommonFunctionFrameDAL.ListToCsv(GSTRawAdvanceDTO, LoginDTO);
                }
                // Types 100 to 103 all select the same seventeen aliases in the same order, so
                // their CSV files share one header row. Each fills the slots from its own table,
                // with empty text where the table has no matching column. The CASE shows ISREVERSE
                // 0 as YES and every other value as NO; a NULL fails the "= 0" test and also shows
                // NO.
                if (type == 100)
                {
                    string hql = " ";
                    // SQL Server CONVERT style 105 renders the date as dd-mm-yyyy. For example, 31
                    // July 2017 becomes "31-07-2017".
                    hql = @"select 
            LTRIM( RTRIM(SALESGSTIN)) as [GSTIN/ UID],  
            LTRIM( RTRIM(CustomerName)) as [Party Name],
            LTRIM( RTRIM(INVOICENUMBER)) as  Number,
            Convert(varchar(20),INVOICEDATE,105) as [Date] ,
            VALUE as [Total Value],
            TAXABLEVALUE as [Taxable Value],
            LTRIM( RTRIM(HSNSAC)) as [SOLVOFEN code], 
            TAXRATE as [GST Rate],
            IGSTAMOUNT as [IGST] ,
            CGSTAMOUNT as [CGST] ,
            SGSTAMOUNT as [ SGST/UTGST] ,
            CESSAMOUNT as  CESS,
            LTRIM( RTRIM(POS)) as POS ,
            CASE WHEN ISREVERSE=0 THEN 'YES' ELSE 'NO' END as [Reverse Charge] ,
            LTRIM( RTRIM(ECOMGSTIN)) as [GSTIN of ecommerce operator (if applicable)] ,
            '' as [No.],
            '' as [Date]
            from 
            RAWSALES
            where 1=1
";
                    // The same ApplyGSTRawSales filters as type 0 are used, so the raw and
                    // formatted sales exports of one request cover the same rows.
                    hql = ApplyGSTRawSales(hql, CriteriaDTO, LoginDTO);
                    hql = ApplyGSTRawSales(hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                    // These formatted types bypass the DTO mapping and read a plain DataTable, so
                    // the bracketed aliases become the CSV header text exactly as written.
                    DataTable DataTable = ApplicationConnection.GetRecord(hql, LoginDTO);
                    // The separator is passed as ","; the header of the SGST column keeps the
                    // leading space written inside its brackets.
                    output = CommonFunctionFrameDAL.DataTableToCsv(DataTable, ",");
                }
                // Same layout over RAWPURCHASE. [Date] always comes from INVOICEDATE, so with
                // subtype 0 the rows are chosen by PURCHASEINVOICEDATE but show INVOICEDATE.
                if (type == 101)
                {
                    string hql = " ";
                    hql = @"select 
          LTRIM( RTRIM(PURCHASEGSTIN)) as [GSTIN/ UID],  
          LTRIM( RTRIM(SupplierName)) as [Party Name],
          LTRIM( RTRIM(INVOICENUMBER)) as  Number,
          Convert(varchar(20),INVOICEDATE,105) as [Date] ,
          VALUE as [Total Value],
          TAXABLEVALUE as [Taxable Value],
          LTRIM( RTRIM(HSNSAC)) as [SOLVOFEN code], 
          TAXRATE as [GST Rate],
          IGSTAMOUNT as [IGST] ,
          CGSTAMOUNT as [CGST] ,
          SGSTAMOUNT as [ SGST/UTGST] ,
          CESSAMOUNT as  CESS,
          LTRIM( RTRIM(POS)) as POS ,
          CASE WHEN ISREVERSE=0 THEN 'YES' ELSE 'NO' END as [Reverse Charge] ,
          LTRIM( RTRIM(ECOMGSTIN)) as [GSTIN of ecommerce operator (if applicable)] ,
          '' as [No.],
          '' as [Date]
          from 
          RAWPURCHASE
          where 1=1
";

                    // The subtype choice mirrors the type 1 branch, so the two purchase exports of
                    // one request filter on the same date column.
                    if (subtype == 0)
                    {
                        hql = ApplyGSTRawPurchaseInvoiceDate(hql, CriteriaDTO, LoginDTO);
                        hql = ApplyGSTRawPurchaseInvoiceDate(hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                    }
                    else
                    {
                        hql = ApplyGSTRawPurchaseReferenceDate(hql, CriteriaDTO, LoginDTO);
                        hql = ApplyGSTRawPurchaseReferenceDate(hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                    }
                    DataTable DataTable = ApplicationConnection.GetRecord(hql, LoginDTO);
                    output = CommonFunctionFrameDAL.DataTableToCsv(DataTable, ",");
                }
                // The first [Date] is NOTEDATE in style 105, while the trailing [No.] and [Date]
                // show invoicenumber and invoiceDATE; that last date is not passed through
                // CONVERT.
                if (type == 102)
                {
                    string hql = " ";
                    hql = @"select  
         LTRIM( RTRIM(ourgstin)) as [GSTIN/ UID],   
         LTRIM( RTRIM(partyname)) as [Party Name], 
         LTRIM( RTRIM(notenumber)) as  Number, 
         Convert(varchar(20),NOTEDATE,105) as [Date] , 
         VALUE as [Total Value], 
         TAXABLEVALUE as [Taxable Value], 
         LTRIM( RTRIM(HSNSAC)) as [SOLVOFEN code],  
         TAXRATE as [GST Rate], 
         IGSTAMOUNT as [IGST] , 
         CGSTAMOUNT as [CGST] , 
         SGSTAMOUNT as [ SGST/UTGST] , 
         CESSAMOUNT as  CESS, 
         LTRIM( RTRIM(POS)) as POS , 
         CASE WHEN ISREVERSE=0 THEN 'YES' ELSE 'NO' END as [Reverse Charge] , 
         LTRIM( RTRIM('')) as [GSTIN of ecommerce operator (if applicable)] ,
         invoicenumber as [No.], 
         invoiceDATE as [Date] 
         from  
         RAWNOTES 
         where 1=1
";
                    hql = ApplyGSTRawNotes(hql, CriteriaDTO, LoginDTO);
                    hql = ApplyGSTRawNotes(hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                    // The DataTable keeps the bracketed aliases as its column names, and
                    // DataTableToCsv writes them out as the header.
                    DataTable DataTable = ApplicationConnection.GetRecord(hql, LoginDTO);
                    output = CommonFunctionFrameDAL.DataTableToCsv(DataTable, ",");
                }
                // Number and the first [Date] come from ReceiptNumber and ReceiptDate, [Total
                // Value] comes from AdvanceReceived, and AdjustedInvoiceDate fills both trailing
                // [No.] and [Date] slots.
                if (type == 103)
                {
                    string hql = " ";
                    hql = @"select 
          LTRIM( RTRIM(SALESGSTIN)) as [GSTIN/ UID],  
          LTRIM( RTRIM('')) as [Party Name],
          LTRIM( RTRIM(ReceiptNumber)) as  Number,
          Convert(varchar(20),ReceiptDate,105) as [Date] ,
          AdvanceReceived as [Total Value],
          TAXABLEVALUE as [Taxable Value],
          LTRIM( RTRIM('')) as [SOLVOFEN code], 
          TAXRATE as [GST Rate],
          IGSTAMOUNT as [IGST] ,
          CGSTAMOUNT as [CGST] ,
          SGSTAMOUNT as [ SGST/UTGST] ,
          CESSAMOUNT as  CESS,
          LTRIM( RTRIM(POS)) as POS ,
          CASE WHEN ISREVERSE=0 THEN 'YES' ELSE 'NO' END as [Reverse Charge] ,
           LTRIM( RTRIM('')) as [GSTIN of ecommerce operator (if applicable)] ,
          AdjustedInvoiceDate as [No.],
          AdjustedInvoiceDate as [Date]
          from 
          RAWADVANCE
          where 1=1
";
                    hql = ApplyGSTRawAdvance(hql, CriteriaDTO, LoginDTO);
                    hql = ApplyGSTRawAdvance(hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                    DataTable DataTable = ApplicationConnection.GetRecord(hql, LoginDTO);
                    output = CommonFunctionFrameDAL.DataTableToCsv(DataTable, ",");
                }
                // output holds the CSV from the one branch that ran, or the empty string it was
                // declared with when no branch matched.
                return output;
            }
            catch (Exception Ex)
            {
                // A failure in any query or conversion is rethrown with no partial CSV returned.
                throw Ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                GenericLazyLoadingFrameDAL = null;
            }
        }
        /// <summary>
        /// Adds the period and OU filters on RAWSALES columns. PeriodFromDate and PeriodToDate both
        /// map to InvoiceDate, so ApplyCriteria builds the range on that one column. Null criteria
        /// leave the SQL unchanged.
        /// </summary>
        public string ApplyGSTRawSales(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // A null CriteriaDTO returns Sql as received, which is what happens in
                // PrepareRawDataExport when LoginDTO.UserCriteriaDTO is null.
                if (CriteriaDTO != null)
                {
                    // Each row pairs a criterion field name with the qualified column it filters.
                    // Because both date names point at RAWSALES.InvoiceDate, a from date of 1 July
                    // and a to date of 31 July both bound that same column.
                    string[,] FieldsNameArray = { { "PeriodFromDate", "RAWSALES.InvoiceDate" }, { "PeriodToDate", "RAWSALES.InvoiceDate" }, { "OUId", "RAWSALES.OUID" } };
                    Sql = CommonFunctionFrameDAL.ApplyCriteria(Sql, FieldsNameArray, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Filters purchase rows by PURCHASEINVOICEDATE. Null criteria return the SQL unchanged.
        /// </summary>
        public string ApplyGSTRawPurchaseInvoiceDate(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Same three criterion names as ApplyGSTRawSales, with both dates mapped to
                    // RAWPURCHASE.PURCHASEINVOICEDATE; only the date column differs from
                    // ApplyGSTRawPurchaseReferenceDate.
                    string[,] FieldsNameArray = { { "PeriodFromDate", "RAWPURCHASE.PURCHASEINVOICEDATE" }, { "PeriodToDate", "RAWPURCHASE.PURCHASEINVOICEDATE" }, { "OUId", "RAWPURCHASE.OUID" } };
                    Sql = CommonFunctionFrameDAL.ApplyCriteria(Sql, FieldsNameArray, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Filters purchase rows by INVOICEDATE instead of PURCHASEINVOICEDATE. Null criteria
        /// return the SQL unchanged.
        /// </summary>
        public string ApplyGSTRawPurchaseReferenceDate(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Both date names map to RAWPURCHASE.INVOICEDATE, which is also the column
                    // shown as [Date] in the type 101 export.
                    string[,] FieldsNameArray = { { "PeriodFromDate", "RAWPURCHASE.INVOICEDATE" }, { "PeriodToDate", "RAWPURCHASE.INVOICEDATE" }, { "OUId", "RAWPURCHASE.OUID" } };
                    Sql = CommonFunctionFrameDAL.ApplyCriteria(Sql, FieldsNameArray, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Filters note rows by NOTEDATE and OUID. Null criteria return the SQL unchanged.
        /// </summary>
        public string ApplyGSTRawNotes(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Both date names map to NOTEDATE, so the type 2 and type 102 exports are
                    // ranged by note date and not by the invoice date they also list.
                    string[,] FieldsNameArray = { { "PeriodFromDate", "RAWNotes.NOTEDATE" }, { "PeriodToDate", "RAWNotes.NOTEDATE" }, { "OUId", "RAWNotes.OUID" } };

                    Sql = CommonFunctionFrameDAL.ApplyCriteria(Sql, FieldsNameArray, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Filters advance rows by RECEIPTDATE and OUID. Null criteria return the SQL unchanged.
        /// </summary>
        public string ApplyGSTRawAdvance(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Both date names map to RECEIPTDATE, so advances are picked by receipt date
                    // even though type 103 also shows AdjustedInvoiceDate.
                    string[,] FieldsNameArray = { { "PeriodFromDate", "RAWAdvance.RECEIPTDATE" }, { "PeriodToDate", "RAWAdvance.RECEIPTDATE" }, { "OUId", "RAWAdvance.OUID" } };
                    Sql = CommonFunctionFrameDAL.ApplyCriteria(Sql, FieldsNameArray, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }
    }
}
