/*
 * Report methods of the RegisterBLL partial class, each turning one data-layer report query into a
 * string for the caller. Every method creates its own RegisterDAL and CommonFunctionFrameDAL, so
 * calls share no state. Each passes its paging values (FirstNumber, MaxResult), CriteriaDTO,
 * LoginDTO and any Type or SubType to the RegisterDAL method of the same name. When Count is
 * false, the returned list is serialized to a JSON array. When Count is true, the result is the
 * NumberOfRecords of the list's first element, as text. GetPrePostLevelStatusReportWithCharges
 * also merges each row's party-branch addon fields into that row's JSON as extra top-level
 * members.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.CustomCode.MMReports;

using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;

using Evrenia.DevadminDAL.DTO.Base;

using TalraVia.DTO.OrderPendingStatus;
using TalraVia.DTO.Inspection;
using TalraVia.DTO.Indent;
using TalraVia.DTO.MMHead;
using TalraVia.DTO.Margin;
namespace Evrenia.MMBLL.Register
{
    public partial class RegisterBLL : IRegisterBLL
    {
        /// <summary>
        /// Type and SubType reach the data layer unchanged, so their meaning is set there. The
        /// result is a JSON array of OrderPendingStatusDTO, or a record count as a decimal string.
        /// For example, if the first element's NumberOfRecords is 57, the result is "57".
        /// </summary>
        public String GetStatusRegisterReport(int Type, int SubType, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Despite its name, this local holds the data-layer object. It is created on every
            // call, so concurrent calls do not share a RegisterDAL.
            IRegisterDAL _registerBLL = new RegisterDAL();
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string JsonString = "";
                // In this branch Count is false, so passing the literal false gives the data layer
                // the same value as passing Count.
                if (!Count)
                {
                    List<OrderPendingStatusDTO> orderPendingStatusDTO = _registerBLL.GetStatusRegisterReport(Type, SubType, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    JsonString = _ICommonFunctionFrameDAL.SerializeJson<List<OrderPendingStatusDTO>>(orderPendingStatusDTO);
                }
                else
                {
                    List<OrderPendingStatusDTO> orderPendingStatusDTO = _registerBLL.GetStatusRegisterReport(Type, SubType, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // The count comes only from element 0, so the data layer must return at least
                    // one row in count mode. An empty list throws ArgumentOutOfRangeException and
                    // a null list throws NullReferenceException. Either exception reaches the
                    // catch below.
                    JsonString = orderPendingStatusDTO[0].NumberOfRecords.ToString();
                }
                return JsonString;
            }
            catch (Exception ex)
            {
                // The caught exception object is thrown again, so the caller gets the failure and
                // no partial string.
                throw ex;
            }
            finally
            {
                // The finally block runs after the return value has been computed, and also after
                // a throw. Clearing these locals has no effect on the string already chosen for
                // return.
                _registerBLL = null;
                _ICommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Follows the same list-or-count pattern, with no Type argument. The list mode yields a
        /// JSON array of SubContractSettlementWithInspectionReportDTO.
        /// </summary>
        public String GetSubContractSettlementWithInspectionReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IRegisterDAL _registerBLL = new RegisterDAL();
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string JsonString = "";
                if (!Count)
                {
                    List<SubContractSettlementWithInspectionReportDTO> SubContractSettlementWithInspectionReportDTOList = _registerBLL.GetSubContractSettlementWithInspectionReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    JsonString = _ICommonFunctionFrameDAL.SerializeJson<List<SubContractSettlementWithInspectionReportDTO>>(SubContractSettlementWithInspectionReportDTOList);
                }
                else
                {
                    List<SubContractSettlementWithInspectionReportDTO> SubContractSettlementWithInspectionReportDTOList = _registerBLL.GetSubContractSettlementWithInspectionReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // In count mode the data layer is called with Count true, and only the first
                    // row's NumberOfRecords is read. The other fields of that row are ignored.
                    JsonString = SubContractSettlementWithInspectionReportDTOList[0].NumberOfRecords.ToString();
                }
                return JsonString;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _registerBLL = null;
                _ICommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Unlike the other methods, list mode can return one of two JSON shapes. If no row has
        /// addon fields, it returns the typed list as it is. Otherwise it returns an array in which
        /// each row that has addon fields becomes a JSON object with extra "PB_"-prefixed members.
        /// Count mode behaves like the other methods.
        /// </summary>
        public String GetPrePostLevelStatusReportWithCharges(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IRegisterDAL _registerBLL = new RegisterDAL();
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            // Row_count counts addon fields across all rows, not rows. For example, three rows
            // with 2, 0 and 1 addon entries leave Row_count at 3. Only the zero-or-not test at the
            // end uses it.
            int Row_count = 0;
            try
            {
                string JsonString = "";
                if (!Count)
                {
                    // The rows come back as SubContractSettlementWithInspectionReportDTO, whose
                    // PartyBranchAddonDTOs list feeds the merge below.
                    List<SubContractSettlementWithInspectionReportDTO> PrePostLevelStatusReportWithCharges = _registerBLL.GetPrePostLevelStatusReportWithCharges(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    // ReportRows holds mixed element types: plain DTOs for rows without addon
                    // fields, and deserialized objects for merged rows. It is therefore typed as
                    // List<object>.
                    List<object> ReportRows = new List<object>();
                    for (int k = 0; k < PrePostLevelStatusReportWithCharges.Count; k++)
                    {
                        // A new dictionary for each row keeps one row's PB_ keys out of the next
                        // row. The AddonFields.Count test after the null check also relies on this
                        // to decide whether the row was already added.
                        Dictionary<string, object> AddonFields = new Dictionary<string, object>();
                        // A row with a null addon list adds nothing to Row_count and is put
                        // into ReportRows as it is, below.
                        if (PrePostLevelStatusReportWithCharges[k].PartyBranchAddonDTOs != null)
                        {
                            for (int r = 0; r < PrePostLevelStatusReportWithCharges[k].PartyBranchAddonDTOs.Count; r++)
                            {
                                // The key is "PB_" followed by the addon's FieldName. The value is
                                // what FromEpochToDateTime returns for the FieldValue and
                                // LoginDTO. If two addons in one row share a FieldName,
                                // Dictionary.Add throws ArgumentException and the whole call
                                // fails.
                                AddonFields.Add("PB_" + PrePostLevelStatusReportWithCharges[k].PartyBranchAddonDTOs[r].FieldName, _ICommonFunctionFrameDAL.FromEpochToDateTime(PrePostLevelStatusReportWithCharges[k].PartyBranchAddonDTOs[r].FieldValue, LoginDTO));
                                // The count goes up once per stored addon field, so it can only be
                                // non-zero if some row reached this line.
                                Row_count++;
                            }
                            // Rows that carry at least one addon field go into ReportRows merged
                            // with them; rows without them go in as they are, below.
                            if (AddonFields.Count > 0)
                            {
                                // The row is serialized with SerializeJosn, the same helper later
                                // used for the whole ReportRows list.
                                string RowJson = _ICommonFunctionFrameDAL.SerializeJosn(PrePostLevelStatusReportWithCharges[k]);
                                // Dropping the last character removes the object's closing brace,
                                // so more members can be appended inside the same object.
                                RowJson = RowJson.Remove(RowJson.Length - 1, 1);
                                string AddonJson = _ICommonFunctionFrameDAL.SerializeJosn(AddonFields);
                                // Every brace character is removed from the addon text, leaving
                                // only its "key":value pairs to splice into the row.
                                AddonJson = AddonJson.Replace("{", "");
                                AddonJson = AddonJson.Replace("}", "");
                                // Worked example: RowJson {"Id":5} becomes {"Id":5, and AddonJson
                                // {"PB_Lot":"A1"} becomes "PB_Lot":"A1". The merged text is
                                // {"Id":5,"PB_Lot":"A1"}.
                                string MergedJson = RowJson + "," + AddonJson + "}";
                                // Deserializing the merged text into an object means the final
                                // serialization writes this row as a JSON object rather than as a
                                // quoted string.
                                object MergedRow = _ICommonFunctionFrameDAL.JsonDeserializerString(MergedJson, typeof(object));
                                ReportRows.Add(MergedRow);
                            }
                        }
                        // This covers both a null addon list and an empty one. A row whose fields
                        // were merged already has Count > 0 and is skipped here, so each row
                        // enters ReportRows exactly once and keeps its position.
                        if (AddonFields.Count == 0)
                        {
                            ReportRows.Add(PrePostLevelStatusReportWithCharges[k]);
                        }
                    }
                    // With no addon fields anywhere, ReportRows only repeats the original DTOs.
                    // The typed list is serialized directly instead, and ReportRows is discarded.
                    if (Row_count == 0)
                    {
                        // This branch uses the generic SerializeJson<T>, while the merged branch
                        // uses SerializeJosn. The two outputs come from different helpers.
                        JsonString = _ICommonFunctionFrameDAL.SerializeJson<List<SubContractSettlementWithInspectionReportDTO>>(PrePostLevelStatusReportWithCharges);
                    }
                    else
                    {
                        // At least one addon field was found. The output is the list of all rows,
                        // each merged row with its PB_ fields at the top level.
                        JsonString = _ICommonFunctionFrameDAL.SerializeJosn(ReportRows);
                    }
                }
                else
                {
                    List<SubContractSettlementWithInspectionReportDTO> SubContractSettlementWithInspectionReportDTOList = _registerBLL.GetPrePostLevelStatusReportWithCharges(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // Count mode skips the addon merge entirely. Only the first row's
                    // NumberOfRecords is returned, so an empty result list throws as in the other
                    // methods.
                    JsonString = SubContractSettlementWithInspectionReportDTOList[0].NumberOfRecords.ToString();

                }
                return JsonString;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _registerBLL = null;
                _ICommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Same list-or-count pattern over DyeingSettlementReportDTO rows, with no Type argument.
        /// </summary>
        public String GetDyeingSettlementReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IRegisterDAL _registerBLL = new RegisterDAL();
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string JsonString = "";
                if (!Count)
                {
                    List<DyeingSettlementReportDTO> DyeingSettlementReportDTOList = _registerBLL.GetDyeingSettlementReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    JsonString = _ICommonFunctionFrameDAL.SerializeJson<List<DyeingSettlementReportDTO>>(DyeingSettlementReportDTOList);
                }
                else
                {
                    List<DyeingSettlementReportDTO> DyeingSettlementReportDTOList = _registerBLL.GetDyeingSettlementReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // The data layer must return at least one row when Count is true, because
                    // element 0 is read without a check.
                    JsonString = DyeingSettlementReportDTOList[0].NumberOfRecords.ToString();
                }
                return JsonString;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _registerBLL = null;
                _ICommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Same pattern, with rows of type MMPeriodicAnalysisReportDTO returned by the data layer's
        /// GetMMAnalysisReport.
        /// </summary>
        public String GetMMAnalysisReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IRegisterDAL _registerBLL = new RegisterDAL();
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string JsonString = "";
                if (!Count)
                {
                    List<MMPeriodicAnalysisReportDTO> MMPeriodicAnalysisReportDTOList = _registerBLL.GetMMAnalysisReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    JsonString = _ICommonFunctionFrameDAL.SerializeJson<List<MMPeriodicAnalysisReportDTO>>(MMPeriodicAnalysisReportDTOList);
                }
                else
                {
                    List<MMPeriodicAnalysisReportDTO> MMPeriodicAnalysisReportDTOList = _registerBLL.GetMMAnalysisReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    JsonString = MMPeriodicAnalysisReportDTOList[0].NumberOfRecords.ToString();
                }
                return JsonString;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _registerBLL = null;
                _ICommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// The rows share the SubContractSettlementWithInspectionReportDTO type used by the
        /// settlement-with-inspection report, but they come from a different data-layer method.
        /// They are serialized without any addon merging.
        /// </summary>
        public String GetProcessingSettlement(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IRegisterDAL _registerBLL = new RegisterDAL();
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string JsonString = "";
                if (!Count)
                {
                    List<SubContractSettlementWithInspectionReportDTO> ProcessingSettlementReportDTOList = _registerBLL.GetProcessingSettlement(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    JsonString = _ICommonFunctionFrameDAL.SerializeJson<List<SubContractSettlementWithInspectionReportDTO>>(ProcessingSettlementReportDTOList);
                }
                else
                {
                    List<SubContractSettlementWithInspectionReportDTO> ProcessingSettlementReportDTOList = _registerBLL.GetProcessingSettlement(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    JsonString = ProcessingSettlementReportDTOList[0].NumberOfRecords.ToString();
                }
                return JsonString;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _registerBLL = null;
                _ICommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Type is forwarded to the data layer. The list is serialized as
        /// MaterialTrackingReportDTO.
        /// </summary>
        public String GetMaterialTrackingReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IRegisterDAL _registerBLL = new RegisterDAL();
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string JsonString = "";
                if (!Count)
                {
                    List<MaterialTrackingReportDTO> PartyDetailsReportDTOList = _registerBLL.GetMaterialTrackingReport(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    // SerializeJson already returns a string, so the extra ToString returns that
                    // same string.
                    JsonString = _ICommonFunctionFrameDAL.SerializeJson<List<MaterialTrackingReportDTO>>(PartyDetailsReportDTOList).ToString();
                }
                else
                {
                    List<MaterialTrackingReportDTO> PartyDetailsReportDTOList = _registerBLL.GetMaterialTrackingReport(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // Count mode reads NumberOfRecords from element 0. It relies on the data layer
                    // returning a non-empty list.
                    JsonString = PartyDetailsReportDTOList[0].NumberOfRecords.ToString();
                }
                return JsonString;


            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _registerBLL = null;
                _ICommonFunctionFrameDAL = null;
            }

        }
        /// <summary>
        /// Same pattern over PartyWiseTrackingReportDTO rows, with no Type argument.
        /// </summary>
        public String GetPartyWiseTrackingReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IRegisterDAL _registerBLL = new RegisterDAL();
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string JsonString = "";
                if (!Count)
                {
                    List<PartyWiseTrackingReportDTO> PartyDetailsReportDTOList = _registerBLL.GetPartyWiseTrackingReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    JsonString = _ICommonFunctionFrameDAL.SerializeJson<List<PartyWiseTrackingReportDTO>>(PartyDetailsReportDTOList).ToString();
                }
                else
                {
                    List<PartyWiseTrackingReportDTO> PartyDetailsReportDTOList = _registerBLL.GetPartyWiseTrackingReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // The record total is taken from element 0 only, so it fails on an empty list
                    // like the other count branches.
                    JsonString = PartyDetailsReportDTOList[0].NumberOfRecords.ToString();
                }
                return JsonString;


            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _registerBLL = null;
                _ICommonFunctionFrameDAL = null;
            }

        }
        /// <summary>
        /// Type is forwarded to the data layer, and the rows are serialized as BelowROLReportDTO.
        /// </summary>
        public String GetBelowROLReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IRegisterDAL _registerBLL = new RegisterDAL();
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string JsonString = "";
                if (!Count)
                {
                    List<BelowROLReportDTO> PartyDetailsReportDTOList = _registerBLL.GetBelowROLReport(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    JsonString = _ICommonFunctionFrameDAL.SerializeJson<List<BelowROLReportDTO>>(PartyDetailsReportDTOList).ToString();
                }
                else
                {
                    List<BelowROLReportDTO> PartyDetailsReportDTOList = _registerBLL.GetBelowROLReport(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // The string returned here is the total from the first row, not the number of
                    // elements in the list.
                    JsonString = PartyDetailsReportDTOList[0].NumberOfRecords.ToString();
                }
                return JsonString;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _registerBLL = null;
                _ICommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Same pattern over MappedBatchDetailsRegisterDTO rows, with no Type argument.
        /// </summary>
        public String GetMappedBatchDetailsRegister(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IRegisterDAL _registerBLL = new RegisterDAL();
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string JsonString = "";
                if (!Count)
                {
                    List<MappedBatchDetailsRegisterDTO> PartyDetailsReportDTOList = _registerBLL.GetMappedBatchDetailsRegister(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    JsonString = _ICommonFunctionFrameDAL.SerializeJson<List<MappedBatchDetailsRegisterDTO>>(PartyDetailsReportDTOList).ToString();
                }
                else
                {
                    List<MappedBatchDetailsRegisterDTO> PartyDetailsReportDTOList = _registerBLL.GetMappedBatchDetailsRegister(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // The parentheses around the indexer do not change anything: this is still
                    // NumberOfRecords of element 0.
                    JsonString = (PartyDetailsReportDTOList[0]).NumberOfRecords.ToString();
                }
                return JsonString;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _registerBLL = null;
                _ICommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Same pattern over BatchHistoryRegisterDTO rows, with no Type argument.
        /// </summary>
        public String GetBatchHistoryRegister(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IRegisterDAL _registerBLL = new RegisterDAL();
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string JsonString = "";
                if (!Count)
                {
                    List<BatchHistoryRegisterDTO> PartyDetailsReportDTOList = _registerBLL.GetBatchHistoryRegister(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    JsonString = _ICommonFunctionFrameDAL.SerializeJson<List<BatchHistoryRegisterDTO>>(PartyDetailsReportDTOList).ToString();
                }
                else
                {
                    List<BatchHistoryRegisterDTO> PartyDetailsReportDTOList = _registerBLL.GetBatchHistoryRegister(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    JsonString = (PartyDetailsReportDTOList[0]).NumberOfRecords.ToString();
                }
                return JsonString;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _registerBLL = null;
                _ICommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Type and SubType are both forwarded to the data layer. The rows are
        /// SalesComparisonReportDTO.
        /// </summary>
        public String GetSalesComparisonReport(int Type, int SubType, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IRegisterDAL _registerBLL = new RegisterDAL();
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string JsonString = "";
                if (!Count)
                {
                    List<SalesComparisonReportDTO> SalesComparisonReportDTOList = _registerBLL.GetSalesComparisonReport(Type, SubType, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    JsonString = _ICommonFunctionFrameDAL.SerializeJson<List<SalesComparisonReportDTO>>(SalesComparisonReportDTOList).ToString();
                }
                else
                {
                    List<SalesComparisonReportDTO> SalesComparisonReportDTOList = _registerBLL.GetSalesComparisonReport(Type, SubType, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);

                    // Count mode reads the total from the first row, so an empty list ends in the
                    // catch block.
                    JsonString = SalesComparisonReportDTOList[0].NumberOfRecords.ToString();
                }
                return JsonString;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _registerBLL = null;
                _ICommonFunctionFrameDAL = null;
            }

        }
        /// <summary>
        /// Type is forwarded to the data layer, and the rows are serialized as
        /// SalesCollectionReportDTO.
        /// </summary>
        public String GetSalesCollectionReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IRegisterDAL _registerBLL = new RegisterDAL();
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string JsonString = "";
                if (!Count)
                {
                    List<SalesCollectionReportDTO> SalesCollectionReportDTOList = _registerBLL.GetSalesCollectionReport(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    JsonString = _ICommonFunctionFrameDAL.SerializeJson<List<SalesCollectionReportDTO>>(SalesCollectionReportDTOList).ToString();
                }
                else
                {
                    List<SalesCollectionReportDTO> SalesCollectionReportDTOList = _registerBLL.GetSalesCollectionReport(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);

                    // As elsewhere, the count string is the first row's NumberOfRecords.
                    JsonString = SalesCollectionReportDTOList[0].NumberOfRecords.ToString();
                }
                return JsonString;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _registerBLL = null;
                _ICommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// The parameter types are written with full namespaces, but they are the same CriteriaDTO
        /// and LoginDTO types brought in by the using directives. The method follows the same
        /// list-or-count pattern over RegisterWithPaymentDetailsDTO rows.
        /// </summary>
        public String GetRegisterDetailsAndPayment(int Type, int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false)
        {
            IRegisterDAL _registerBLL = new RegisterDAL();
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string JsonString = "";
                if (!Count)
                {
                    List<RegisterWithPaymentDetailsDTO> RegisterWithPaymentDetailsDTO = _registerBLL.GetRegisterDetailsAndPayment(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    JsonString = _ICommonFunctionFrameDAL.SerializeJson<List<RegisterWithPaymentDetailsDTO>>(RegisterWithPaymentDetailsDTO);
                    // Returning here inside the try gives the same result as the shared return
                    // below. The finally block still runs before the method exits.
                    return JsonString;
                }
                else
                {
                    List<RegisterWithPaymentDetailsDTO> RegisterWithPaymentDetailsDTO = _registerBLL.GetRegisterDetailsAndPayment(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // In count mode the total comes from element 0, which must exist.
                    JsonString = RegisterWithPaymentDetailsDTO[0].NumberOfRecords.ToString();
                }
                return JsonString;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _registerBLL = null;
                _ICommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Same pattern over LRPendingDTO rows, with no Type argument. The local keeps the
        /// RegisterWithPaymentDetailsDTO name from the method above, but it holds LRPendingDTO
        /// items.
        /// </summary>
        public String GetLRPending(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IRegisterDAL _registerBLL = new RegisterDAL();
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string JsonString = "";
                if (!Count)
                {
                    List<LRPendingDTO> RegisterWithPaymentDetailsDTO = _registerBLL.GetLRPending(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    JsonString = _ICommonFunctionFrameDAL.SerializeJson<List<LRPendingDTO>>(RegisterWithPaymentDetailsDTO);
                    // This early return inside the try still runs the finally block, so the
                    // returned value matches the shared return path.
                    return JsonString;
                }
                else
                {
                    List<LRPendingDTO> RegisterWithPaymentDetailsDTO = _registerBLL.GetLRPending(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    JsonString = RegisterWithPaymentDetailsDTO[0].NumberOfRecords.ToString();
                }
                return JsonString;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _registerBLL = null;
                _ICommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Same pattern over ServiceRuleReportDTO rows, with no Type argument.
        /// </summary>
        public String GetServiceRuleReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IRegisterDAL _registerBLL = new RegisterDAL();
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string JsonString = "";
                if (!Count)
                {
                    List<ServiceRuleReportDTO> RegisterWithPaymentDetailsDTO = _registerBLL.GetServiceRuleReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    JsonString = _ICommonFunctionFrameDAL.SerializeJson<List<ServiceRuleReportDTO>>(RegisterWithPaymentDetailsDTO);
                }
                else
                {
                    List<ServiceRuleReportDTO> RegisterWithPaymentDetailsDTO = _registerBLL.GetServiceRuleReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // The total is read from the first row, so the data layer must return at least
                    // one row in count mode.
                    JsonString = RegisterWithPaymentDetailsDTO[0].NumberOfRecords.ToString();
                }
                return JsonString;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _registerBLL = null;
                _ICommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Type is forwarded to the data layer. The rows are serialized as ReservationReportDTO.
        /// </summary>
        public String GetReservationReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IRegisterDAL _registerBLL = new RegisterDAL();
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string JsonString = "";
                if (!Count)
                {
                    List<ReservationReportDTO> ReservationReportDTO = _registerBLL.GetReservationReport(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    JsonString = _ICommonFunctionFrameDAL.SerializeJson<List<ReservationReportDTO>>(ReservationReportDTO);
                }
                else
                {
                    List<ReservationReportDTO> ReservationReportDTO = _registerBLL.GetReservationReport(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    JsonString = ReservationReportDTO[0].NumberOfRecords.ToString();
                }
                return JsonString;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _registerBLL = null;
                _ICommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Same pattern over PendingPOBASEDSOREPORT rows, with no Type argument.
        /// </summary>
        public String GETPendingPOSOBasedReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IRegisterDAL _registerBLL = new RegisterDAL();
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string JsonString = "";
                if (!Count)
                {
                    List<PendingPOBASEDSOREPORT> PendingPOBASEDSOREPORTDTO = _registerBLL.GETPendingPOSOBasedReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    JsonString = _ICommonFunctionFrameDAL.SerializeJson<List<PendingPOBASEDSOREPORT>>(PendingPOBASEDSOREPORTDTO);
                }
                else
                {
                    List<PendingPOBASEDSOREPORT> PendingPOBASEDSOREPORTDTO = _registerBLL.GETPendingPOSOBasedReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // As in every method here, count mode returns the first row's NumberOfRecords
                    // as text, and an empty list throws.
                    JsonString = PendingPOBASEDSOREPORTDTO[0].NumberOfRecords.ToString();
                }
                return JsonString;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _registerBLL = null;
                _ICommonFunctionFrameDAL = null;
            }
        }

    }
}
