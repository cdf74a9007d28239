/*
 * Turns production reports and lookups into JSON strings for callers. Most methods build a
 * ProductionDAL, fetch a typed DTO list and serialize it through CommonFunctionFrameDAL. Most
 * report methods follow one pattern. They open a GenericNhibernateLazyLoadingFrameDAL for the
 * login. They then return either a serialized page bounded by FirstNumber and MaxResult or, when
 * Count is true, the first row's NumberOfRecords as text. After that they Commit, and any
 * exception triggers Rollback and is rethrown. The picklist, detail, routing and inspection
 * lookups skip the lazy-loading unit, while ListUpdateWOStatus writes and
 * GetWorkOrderPendingBasedonIndentDetail runs its own query text. No state is shared between
 * methods; every call builds its own helper objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using TalraVia.DTO.Indent;
using TalraVia.DTO.Production;
using TalraVia.CustomCode.Production;
using TalraVia.DTO.Store;
using Evrenia.FrameworkDAL.DTO.Event;
using TalraVia.DTO.Item;
using Evrenia.MMBLL.Store;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO;
using TalraVia.CustomCode.Indent;
using Evrenia.DevadminDAL.DTO.Base;
using TalraVia.DTO.Routing;

namespace Evrenia.MMBLL.Production
{
    public partial class ProductionBLL : IProductionBLL
    {
        #region GetOEEReport
        /// <summary>
        /// Returns either a JSON array of OEEReportDTO rows or, when Count is true, the total row
        /// count as a bare decimal string such as "250". The caller chooses the shape through the
        /// flag. FirstNumber and MaxResult pass to ProductionDAL unchanged, so their exact paging
        /// meaning is decided there.
        /// </summary>
        public string GetOEEReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL _common = new CommonFunctionFrameDAL();
            // Starts as null so the catch block can tell whether the unit was ever built; if the
            // constructor itself throws, the null check skips Rollback.
            IGenericLazyLoadingFrameDAL _lazyLoadingBLL = null;
            try
            {
                string json = "";
                // Created before the DAL query and committed only after the result string exists,
                // so the whole read sits inside one unit for this login.
                _lazyLoadingBLL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                ProductionDAL _Production = new ProductionDAL();
                if (Count == false)
                {
                    // The flag is passed as a literal false here, matching the branch just taken,
                    // so the DAL returns rows rather than a count row.
                    List<OEEReportDTO> list1 = _Production.GetOEEReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    json = _common.SerializeJson(list1);
                }
                else
                {

                    // In count mode the DAL is expected to return at least one row carrying the
                    // total in NumberOfRecords. An empty list makes list1[0] throw
                    // ArgumentOutOfRangeException, which reaches the catch, rolls back and
                    // propagates.
                    List<OEEReportDTO> list1 = _Production.GetOEEReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    json = list1[0].NumberOfRecords.ToString();
                }
                // Commit comes after serialization, so a failure while building the JSON still
                // goes through Rollback instead of committing.
                _lazyLoadingBLL.Commit();
                return json;
            }
            catch (Exception ex)
            {
                //Roll back to the previous commit
                if (_lazyLoadingBLL != null)
                {
                    _lazyLoadingBLL.Rollback();
                }
                // The exception is rethrown after rollback, so the caller sees the failure rather
                // than an empty string.
                throw ex;
            }
            finally
            {
                // The finally block runs after the return value has been taken, so clearing these
                // locals never changes what the caller receives.
                _lazyLoadingBLL = null;
                _common = null;
            }
        }

        #endregion

        #region GetItemWiseProductionSummary
        /// <summary>
        /// Uses the same page-or-count flow as GetOEEReport, over ItemWiseProductionSummaryDTO
        /// rows. With Count true it yields only the text of NumberOfRecords from the first returned
        /// row.
        /// </summary>
        public string GetItemWiseProductionSummary(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL _common = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL _lazyLoadingBLL = null;
            try
            {
                string json = "";
                _lazyLoadingBLL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                ProductionDAL _Production = new ProductionDAL();
                if (Count == false)
                {
                    List<ItemWiseProductionSummaryDTO> list1 = _Production.GetItemWiseProductionSummary(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    json = _common.SerializeJson(list1);
                }
                else
                {

                    List<ItemWiseProductionSummaryDTO> list1 = _Production.GetItemWiseProductionSummary(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // For example, if the DAL's count row holds NumberOfRecords = 42, the method
                    // returns "42" rather than JSON, and an empty result throws before Commit.
                    json = list1[0].NumberOfRecords.ToString();
                }
                _lazyLoadingBLL.Commit();
                return json;
            }
            catch (Exception ex)
            {
                //Roll back to the previous commit
                if (_lazyLoadingBLL != null)
                {
                    _lazyLoadingBLL.Rollback();
                }
                throw ex;
            }
            finally
            {
                _lazyLoadingBLL = null;
                _common = null;
            }
        }

        #endregion

        #region ListUpdateWOStatus
        /// <summary>
        /// Applies each WorkOrderStatusDTO through ProductionDAL.UpdateIndentDetail, in list order,
        /// and commits once after the last one. The returned string is only the message from the
        /// final item, because each iteration overwrites the previous one.
        /// </summary>
        public string ListUpdateWOStatus(List<WorkOrderStatusDTO> WorkOrderStatusDTO, LoginDTO LoginDTO)
        {
            // Stays null until the constructor succeeds, so a failure while creating it skips
            // Rollback in the catch block.
            IGenericLazyLoadingFrameDAL _lazyLoadingDAL = null;
            IProductionDAL _Pdn = new ProductionDAL();
            try
            {
                _lazyLoadingDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // An empty list leaves this as "" and still reaches Commit, so the caller gets an
                // empty message with no updates made.
                string MessageTerminal = "";

                // Iterate over the list of work order statuses and update each one
                for (int i = 0; i < WorkOrderStatusDTO.Count; i++)
                {
                    // With three items, the messages from items one and two are discarded and only
                    // the third is returned. An exception on any item stops the loop, skips Commit
                    // and triggers Rollback.
                    MessageTerminal = _Pdn.UpdateIndentDetail(WorkOrderStatusDTO[i], LoginDTO);
                }

                // Commit runs only after every item's update has returned without throwing.
                _lazyLoadingDAL.Commit();
                return MessageTerminal;
            }
            catch (Exception ex)
            {
                // Rollback in case of an error
                if (_lazyLoadingDAL != null)
                {
                    _lazyLoadingDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                _lazyLoadingDAL = null;
                _Pdn = null;
            }
        }
        #endregion



        #region PicklistProductionOperation
        /// <summary>
        /// Serializes the operation picklist for the criteria. It opens no lazy-loading unit, so
        /// there is no Commit or Rollback, and any DAL or serialization exception is simply
        /// rethrown.
        /// </summary>
        public string PicklistProductionOperation(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL _common = new CommonFunctionFrameDAL();
            ProductionDAL _Production = new ProductionDAL();
            try
            {
                List<ProductionOperationPicklistDTO> list1 = _Production.GetOperationPicklist(CriteriaDTO, LoginDTO);
                return _common.SerializeJson(list1);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _common = null;
                // Setting the locals to null in finally leaves the already computed return value
                // intact.
                _Production = null;
            }
        }

        #endregion

        #region GetProductionDetails
        /// <summary>
        /// Reads ProductionDTO rows for the criteria and returns them as JSON. It has no paging, no
        /// Count flag and no lazy-loading unit around the call.
        /// </summary>
        public string GetProductionDetails(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL _common = new CommonFunctionFrameDAL();
            IProductionDAL _Production = new ProductionDAL();
            try
            {
                List<ProductionDTO> List = _Production.GetProductionDetails(CriteriaDTO, LoginDTO);
                return _common.SerializeJson(List);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _common = null;
                _Production = null;
            }
        }
        #endregion

        #region GetRouting
        /// <summary>
        /// Returns the RoutingDTO list matching the criteria as JSON, without paging or a
        /// lazy-loading unit. Exceptions propagate unchanged to the caller.
        /// </summary>
        public string GetRouting(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL _common = new CommonFunctionFrameDAL();
            IProductionDAL _Production = new ProductionDAL();
            try
            {
                List<RoutingDTO> RoutingIdList = _Production.GetRouting(CriteriaDTO, LoginDTO);
                return _common.SerializeJson(RoutingIdList);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _common = null;
                _Production = null;
            }
        }

        #endregion

        #region RejectionReworkReasonRegisterSummary
        /// <summary>
        /// Type is forwarded untouched to the DAL alongside the paging values. Unlike the other
        /// counted reports, this one never asks the DAL for a count.
        /// </summary>
        public string RejectionReworkReasonRegisterSummary(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL _common = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL _lazyLoadingBLL = null;
            try
            {
                string json = "";
                _lazyLoadingBLL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                ProductionDAL _Production = new ProductionDAL();
                if (Count == false)
                {
                    // Only the row path queries the DAL; the Type value selects whatever variant
                    // ProductionDAL implements for it.
                    List<RejectionReworkReasonDTO> list1 = _Production.RejectionReworkReasonRegisterSummary(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    json = _common.SerializeJson(list1);
                }
                else
                {
                    // With Count true the result is always the literal "0", whatever the criteria.
                    // No query runs, yet Commit is still called on the unit.
                    json = "0";

                }
                _lazyLoadingBLL.Commit();
                return json;
            }
            catch (Exception ex)
            {
                //Roll back to the previous commit
                if (_lazyLoadingBLL != null)
                {
                    _lazyLoadingBLL.Rollback();
                }
                throw ex;
            }
            finally
            {
                _lazyLoadingBLL = null;
                _common = null;
            }
        }
        #endregion
        #region GetStoreProductionRegisterReport
        /// <summary>
        /// Same page-or-count flow as GetOEEReport, over StoreProductionRegisterDTO rows, with the
        /// unit committed after the string is built.
        /// </summary>
        public string GetStoreProductionRegisterReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL _common = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL _lazyLoadingBLL = null;
            try
            {
                string json = "";
                _lazyLoadingBLL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                ProductionDAL _Production = new ProductionDAL();
                if (Count == false)
                {
                    List<StoreProductionRegisterDTO> list1 = _Production.GetStoreProductionRegisterReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    json = _common.SerializeJson(list1);
                }
                else
                {

                    List<StoreProductionRegisterDTO> list1 = _Production.GetStoreProductionRegisterReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // The count text comes from the first row only; an empty list throws here and
                    // the unit is rolled back.
                    json = list1[0].NumberOfRecords.ToString();
                }
                _lazyLoadingBLL.Commit();
                return json;
            }
            catch (Exception ex)
            {
                //Roll back to the previous commit
                if (_lazyLoadingBLL != null)
                {
                    _lazyLoadingBLL.Rollback();
                }
                throw ex;
            }
            finally
            {
                _lazyLoadingBLL = null;
                _common = null;
            }
        }
        #endregion

        #region GetStoreProductionWithCostAndMRPReport
        /// <summary>
        /// Same page-or-count flow over StoreProductionWithCostAndMRPDTO rows. In count mode it
        /// returns the first row's NumberOfRecords as text.
        /// </summary>
        public string GetStoreProductionWithCostAndMRPReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL _common = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL _lazyLoadingBLL = null;
            try
            {
                string json = "";
                _lazyLoadingBLL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                ProductionDAL _Production = new ProductionDAL();
                if (Count == false)
                {
                    List<StoreProductionWithCostAndMRPDTO> list1 = _Production.GetStoreProductionWithCostAndMRPReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    json = _common.SerializeJson(list1);
                }
                else
                {

                    List<StoreProductionWithCostAndMRPDTO> list1 = _Production.GetStoreProductionWithCostAndMRPReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    json = list1[0].NumberOfRecords.ToString();
                }
                _lazyLoadingBLL.Commit();
                return json;
            }
            catch (Exception ex)
            {
                //Roll back to the previous commit
                if (_lazyLoadingBLL != null)
                {
                    _lazyLoadingBLL.Rollback();
                }
                throw ex;
            }
            finally
            {
                _lazyLoadingBLL = null;
                _common = null;
            }
        }
        #endregion

        #region GetCostOfItemForTheDayReport
        /// <summary>
        /// Same page-or-count flow over CostOfItemForTheDayReportDTO rows. Any criteria, including
        /// a day filter, are applied inside ProductionDAL, not here.
        /// </summary>
        public string GetCostOfItemForTheDayReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL _common = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL _lazyLoadingBLL = null;
            try
            {
                string json = "";
                _lazyLoadingBLL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                ProductionDAL _Production = new ProductionDAL();
                if (Count == false)
                {
                    List<CostOfItemForTheDayReportDTO> list1 = _Production.GetCostOfItemForTheDayReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    json = _common.SerializeJson(list1);
                }
                else
                {

                    List<CostOfItemForTheDayReportDTO> list1 = _Production.GetCostOfItemForTheDayReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // An empty count result throws ArgumentOutOfRangeException here, which is
                    // caught, rolled back and rethrown.
                    json = list1[0].NumberOfRecords.ToString();
                }
                _lazyLoadingBLL.Commit();
                return json;
            }
            catch (Exception ex)
            {
                //Roll back to the previous commit
                if (_lazyLoadingBLL != null)
                {
                    _lazyLoadingBLL.Rollback();
                }
                throw ex;
            }
            finally
            {
                _lazyLoadingBLL = null;
                _common = null;
            }
        }
        #endregion

        #region GetProductionWithBatchVarianceReport
        /// <summary>
        /// Same page-or-count flow over ProductionWithBatchVarianceDTO rows, with Commit after the
        /// result string is ready and Rollback on any exception.
        /// </summary>
        public string GetProductionWithBatchVarianceReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL _common = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL _lazyLoadingBLL = null;
            try
            {
                string json = "";
                _lazyLoadingBLL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                ProductionDAL _Production = new ProductionDAL();
                if (Count == false)
                {
                    List<ProductionWithBatchVarianceDTO> list1 = _Production.GetProductionWithBatchVarianceReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    json = _common.SerializeJson(list1);
                }
                else
                {

                    List<ProductionWithBatchVarianceDTO> list1 = _Production.GetProductionWithBatchVarianceReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    json = list1[0].NumberOfRecords.ToString();
                }
                _lazyLoadingBLL.Commit();
                return json;
            }
            catch (Exception ex)
            {
                //Roll back to the previous commit
                if (_lazyLoadingBLL != null)
                {
                    _lazyLoadingBLL.Rollback();
                }
                throw ex;
            }
            finally
            {
                _lazyLoadingBLL = null;
                _common = null;
            }
        }
        #endregion

        #region GetWOProductionWithQualtityParameters
        /// <summary>
        /// Same page-or-count flow over WOProductionWithQualityParameterDTO rows. The method and
        /// DAL call names are kept exactly as declared.
        /// </summary>
        public string GetWOProductionWithQualtityParameters(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL _common = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL _lazyLoadingBLL = null;
            try
            {
                string json = "";
                _lazyLoadingBLL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                ProductionDAL _Production = new ProductionDAL();
                if (Count == false)
                {
                    List<WOProductionWithQualityParameterDTO> list1 = _Production.GetWOProductionWithQualtityParameters(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    json = _common.SerializeJson(list1);
                }
                else
                {
                    List<WOProductionWithQualityParameterDTO> list1 = _Production.GetWOProductionWithQualtityParameters(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    json = list1[0].NumberOfRecords.ToString();
                }
                _lazyLoadingBLL.Commit();
                return json;
            }
            catch (Exception ex)
            {
                //Roll back to the previous commit
                if (_lazyLoadingBLL != null)
                {
                    _lazyLoadingBLL.Rollback();
                }
                throw ex;
            }
            finally
            {
                _lazyLoadingBLL = null;
                _common = null;
            }
        }
        #endregion

        #region GetWOProductLevel
        /// <summary>
        /// Same page-or-count flow over WOProductLevelDTO rows. The count string comes from the
        /// first returned row's NumberOfRecords.
        /// </summary>
        public string GetWOProductLevel(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL _common = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL _lazyLoadingBLL = null;
            try
            {
                string json = "";
                _lazyLoadingBLL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                ProductionDAL _Production = new ProductionDAL();
                if (Count == false)
                {
                    List<WOProductLevelDTO> list1 = _Production.GetWOProductLevel(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    json = _common.SerializeJson(list1);
                }
                else
                {
                    List<WOProductLevelDTO> list1 = _Production.GetWOProductLevel(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    json = list1[0].NumberOfRecords.ToString();
                }
                _lazyLoadingBLL.Commit();
                return json;
            }
            catch (Exception ex)
            {
                //Roll back to the previous commit
                if (_lazyLoadingBLL != null)
                {
                    _lazyLoadingBLL.Rollback();
                }
                throw ex;
            }
            finally
            {
                _lazyLoadingBLL = null;
                _common = null;
            }
        }
        #endregion

        /// <summary>
        /// Same page-or-count flow, but the DAL returns an IList of ProductionWithLotDetailsDTO.
        /// Serialization and the count lookup work the same way on it.
        /// </summary>
        public string GetProductionLOTCOnsumptionDetails(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL _common = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL _lazyLoadingBLL = null;
            try
            {
                string json = "";
                _lazyLoadingBLL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                ProductionDAL _Production = new ProductionDAL();
                if (Count == false)
                {
                    IList<ProductionWithLotDetailsDTO> list1 = _Production.GetProductionLOTCOnsumptionDetails(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    json = _common.SerializeJson(list1);
                }
                else
                {
                    IList<ProductionWithLotDetailsDTO> list1 = _Production.GetProductionLOTCOnsumptionDetails(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // Indexing an IList with zero items throws here as it does for List, sending
                    // control to Rollback.
                    json = list1[0].NumberOfRecords.ToString();
                }
                _lazyLoadingBLL.Commit();
                return json;
            }
            catch (Exception ex)
            {
                //Roll back to the previous commit
                if (_lazyLoadingBLL != null)
                {
                    _lazyLoadingBLL.Rollback();
                }
                throw ex;
            }
            finally
            {
                _lazyLoadingBLL = null;
                _common = null;
            }
        }


        #region GetInspectionPendingFromProduction
        /// <summary>
        /// Returns a page of ProductionInspectionDTO rows as JSON. It has no Count mode and no
        /// lazy-loading unit, so nothing is committed or rolled back here.
        /// </summary>
        public string GetInspectionPendingFromProduction(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL _common = new CommonFunctionFrameDAL();
            IProductionDAL _Production = new ProductionDAL();
            try
            {
                string json = "";
                List<ProductionInspectionDTO> list = _Production.GetInspectionPendingFromProduction(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                json = _common.SerializeJson(list);
                return json;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _Production = null;
                _common = null;
            }
        }
        #endregion

        #region GetWorkOrderPendingBasedonIndentDetail
        /// <summary>
        /// Returns, as JSON, the quantity still to produce for one posted indent detail line. It
        /// runs a native select through the lazy-loading unit rather than through ProductionDAL.
        /// </summary>
        public string GetWorkOrderPendingBasedonIndentDetail(int IndentDetailId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL _lazyLoadingBLL = null;
            ICommonFunctionFrameDAL _common = new CommonFunctionFrameDAL();
            string json = "";
            try
            {
                // The unit built here both runs the query and is committed afterwards, so the
                // select executes inside it.
                _lazyLoadingBLL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                // The CASE clamps the remaining quantity at zero. PLANNED 100 and PRODUCED 30 give
                // 70.0, while PLANNED 100 and PRODUCED 120 give 0.0. The alias carries the
                // ProductionDetailProductionQuantity name used by ProductionDetailDTO.
                string hqlselect = "select cast(case when  PLANNED-PRODUCED>0 then PLANNED-PRODUCED else 0 end  AS DOUBLE PRECISION) as ProductionDetailProductionQuantity from TPOSTEDINDENTDETAIL " +
                            " where INDENTDETAILID =:indentdetailid";
                // The marker is replaced textually with the id's decimal form, so IndentDetailId
                // 42 produces "where INDENTDETAILID =42" and no query parameter is bound.
                hqlselect = hqlselect.Replace(":indentdetailid", IndentDetailId.ToString());

                // An id with no matching row yields an empty list, which serializes as an empty
                // JSON array instead of throwing.
                IList<ProductionDetailDTO> List = _lazyLoadingBLL.ExceuteSelectQuery<ProductionDetailDTO>(hqlselect, LoginDTO);

                // Serialized with SerializeJosn, unlike the SerializeJson used by the other
                // methods here.
                json = _common.SerializeJosn(List);

                _lazyLoadingBLL.Commit();
                return json;
            }
            catch (Exception ex)
            {
                //Roll back to the previous commit
                if (_lazyLoadingBLL != null)
                {
                    _lazyLoadingBLL.Rollback();
                }
                throw ex;
            }
            finally
            {
                //Clearing the object references for garbage collection
                _lazyLoadingBLL = null;
                _common = null;
                // json is cleared after the return value has already been captured, so the caller
                // still receives the serialized string.
                json = null;
            }
        }
        #endregion

        #region GetDailyProductionEfficiencyReport
        /// <summary>
        /// Same page-or-count flow over DailyProductionEfficiencyReportDTO rows. Type is forwarded
        /// to the DAL in both branches, so it also shapes the count query.
        /// </summary>
        public string GetDailyProductionEfficiencyReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL _common = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL _lazyLoadingBLL = null;
            try
            {
                string json = "";
                _lazyLoadingBLL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                ProductionDAL _Production = new ProductionDAL();
                if (Count == false)
                {
                    List<DailyProductionEfficiencyReportDTO> list1 = _Production.GetDailyProductionEfficiencyReport(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    json = _common.SerializeJson(list1);
                }
                else
                {

                    List<DailyProductionEfficiencyReportDTO> list1 = _Production.GetDailyProductionEfficiencyReport(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // The count path passes Count (true here) and the same Type, so the total
                    // reflects the same variant as the rows.
                    json = list1[0].NumberOfRecords.ToString();
                }
                _lazyLoadingBLL.Commit();
                return json;
            }
            catch (Exception ex)
            {
                //Roll back to the previous commit
                if (_lazyLoadingBLL != null)
                {
                    _lazyLoadingBLL.Rollback();
                }
                throw ex;
            }
            finally
            {
                _lazyLoadingBLL = null;
                _common = null;
            }
        }
        #endregion

        #region GetStockLedgerProductionReport
        /// <summary>
        /// Same page-or-count flow over StockLedgerProductionReportDTO rows, with Type forwarded to
        /// both the row query and the count query.
        /// </summary>
        public string GetStockLedgerProductionReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL _common = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL _lazyLoadingBLL = null;
            try
            {
                string json = "";
                _lazyLoadingBLL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                ProductionDAL _Production = new ProductionDAL();
                if (Count == false)
                {
                    List<StockLedgerProductionReportDTO> list1 = _Production.GetStockLedgerProductionReport(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    json = _common.SerializeJson(list1);
                }
                else
                {
                    List<StockLedgerProductionReportDTO> list1 = _Production.GetStockLedgerProductionReport(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // An empty count result throws on list1[0], so this report never returns "0"
                    // from this path.
                    json = list1[0].NumberOfRecords.ToString();
                }
                // Commit runs only once the JSON or count string exists; any earlier exception
                // goes to Rollback instead.
                _lazyLoadingBLL.Commit();
                return json;
            }
            catch (Exception ex)
            {
                //Roll back to the previous commit
                if (_lazyLoadingBLL != null)
                {
                    _lazyLoadingBLL.Rollback();
                }
                throw ex;
            }
            finally
            {
                _lazyLoadingBLL = null;
                _common = null;
            }
        }
        #endregion
    }
}
