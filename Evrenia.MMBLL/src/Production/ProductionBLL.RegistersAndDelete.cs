/*
 * Serves production reports and deletes a production entry. Each report method calls one
 * ProductionDAL query in one of two modes: a page of rows serialized to JSON, or, when Count is
 * true, the total taken from the first row's NumberOfRecords and returned as text. Most report
 * methods also open a GenericNhibernateLazyLoadingFrameDAL session, commit it after the read and
 * roll it back on error; three of them open no session. DeleteProduction runs its whole sequence
 * through one shared session. That sequence is: inspection check, stock and allocation cleanup,
 * pack and lot cleanup, entity delete with an event log, indent re-posting, then a single commit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode;
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.Constant;
using Evrenia.DevadminDAL.DTO.Base;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.Poco;
using TalraVia.DTO.Production;
using TalraVia.CustomCode.Production;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using TalraVia.Poco;
using Evrenia.MMBLL.Inspection;
using TalraVia.DTO.Lot;
using TalraVia.DTO.Pack;
using TalraVia.DTO.Indent;
using TalraVia.DTO.Allocation;
using Evrenia.MMBLL.Stock;
using TalraVia.CustomCode.Allocation;
using Oracle.DataAccess.Client;
using System.Xml.Serialization;
using System.Collections;
using Newtonsoft.Json;

namespace Evrenia.MMBLL.Production
{
    using Allocation = TalraVia.Poco.Allocation;

    public partial class ProductionBLL : IProductionBLL
    {

        #region "Report1"

        /// <summary>
        /// Returns the work order register for a grid. With Count false, FirstNumber, MaxResult,
        /// CriteriaDTO and Type go to the DAL, and the rows come back as JSON. With Count true, the
        /// same arguments plus Count are passed, and only the first row's NumberOfRecords is
        /// returned; a first row carrying 250 gives the string "250". The count path indexes
        /// element 0, so an empty list raises an out-of-range exception, which goes through the
        /// rollback branch.
        /// </summary>
        public string WorkOrderRegister(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, int Type, LoginDTO LoginDTO, bool Count = false)
        {
            // Declared null outside the try so the catch can tell whether the session was ever
            // created; if the constructor throws, there is nothing to roll back.
            IGenericLazyLoadingFrameDAL GenericLazyLoading = null;
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                string gridData = "";
                // The session is not handed to the DAL call below. Its role here is to be
                // committed once the result is built, or rolled back if anything throws.
                GenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                ProductionDAL ProductionDAL = new ProductionDAL();
                if (Count == false)
                {
                    List<WorkOrderRegisterDTO> result = ProductionDAL.WorkOrderRegister(FirstNumber, MaxResult, CriteriaDTO, Type, LoginDTO);
                    gridData = CommonFunctionDAL.SerializeJson(result);
                }
                else
                {
                    List<WorkOrderRegisterDTO> result = ProductionDAL.WorkOrderRegister(FirstNumber, MaxResult, CriteriaDTO, Type, LoginDTO, Count);
                    // The count comes from a property on the first DTO rather than from the list
                    // length. The list length would reflect the rows the DAL returned, not the
                    // total the DAL reports.
                    gridData = result[0].NumberOfRecords.ToString();
                }
                // Commit runs only after gridData is fully built, so a failure in the DAL call or
                // in serialization lands in the catch and rolls back instead.
                GenericLazyLoading.Commit();
                return gridData;
            }
            catch (System.Exception ex)
            {
                if (GenericLazyLoading != null)
                {
                    GenericLazyLoading.Rollback();
                }
                throw ex;
            }
            finally
            {
                // The finally only drops the local references, on both the return path and the
                // throw path.
                GenericLazyLoading = null;
                CommonFunctionDAL = null;
            }

        }

        /// <summary>
        /// Stoppage register in the same two modes as WorkOrderRegister, without a Type argument.
        /// JSON rows come back when Count is false, and the first row's NumberOfRecords as text
        /// when Count is true. The session is committed after the read and rolled back on any
        /// exception.
        /// </summary>
        public string StoppageRegister(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoading = null;
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                string gridData = "";
                GenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                ProductionDAL ProductionDAL = new ProductionDAL();
                if (Count == false)
                {
                    List<StoppageRegisterDTO> result = ProductionDAL.StoppageRegister(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                    gridData = CommonFunctionDAL.SerializeJson(result);
                }
                else
                {
                    List<StoppageRegisterDTO> result = ProductionDAL.StoppageRegister(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // As in the other count paths, this needs at least one row from the DAL.
                    gridData = result[0].NumberOfRecords.ToString();
                }
                GenericLazyLoading.Commit();
                return gridData;
            }
            catch (System.Exception ex)
            {
                if (GenericLazyLoading != null)
                {
                    GenericLazyLoading.Rollback();
                }
                throw ex;
            }
            finally
            {
                GenericLazyLoading = null;
                CommonFunctionDAL = null;
            }

        }

        #endregion

        #region "Delete Production"

        /// <summary>
        /// Deletes a production and everything tied to it, inside one session, so no step is
        /// permanent until the Commit near the end. Returns true when the sequence finishes. Any
        /// exception, including the allocation guard, rolls back every earlier step, such as the
        /// stock delete, and is rethrown. The order matters: dependent data is read while the
        /// production row still exists, cleanup runs next, and the entity delete and indent
        /// re-posting come last.
        /// </summary>
        public bool DeleteProduction(int ProductionId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoading = null;
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            // Two CommonFunctionFrameDAL instances are used. CommonFunctionDAL fills the
            // allocation query's named parameters, and CommonFunctions fills the stock ledger
            // query's.
            ICommonFunctionFrameDAL CommonFunctions = new CommonFunctionFrameDAL();
            IFillFrameDLLEventLogDTO FillEventLog = new FillFrameDLLEventLogDTO();
            // Holds the combined indent ids gathered before the production is deleted. The query
            // that finds them joins from TPRODUCTION through TPRODUCTIONDETAIL, so it must run
            // while those rows still exist. The ids are used after the delete to re-post each
            // indent.
            IList<IndentDTO> IndentdetailId = null;
            IInspectionBLL InspectionBLL = new InspectionBLL();
            try
            {
                IStockLedgerBLL StockLedgerBLL = new StockLedgerBLL();
                GenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Runs first and in the same session, so if it throws, nothing below has executed
                // and the catch rolls back.
                InspectionBLL.CheckInspectionUsed(EntityConstant.ObjectProduction, ProductionId, LoginDTO, GenericLazyLoading);
                // Collects the distinct COMBINEINDENTID values of every indent whose indent detail
                // appears in this production's detail lines. The path is production, then
                // production detail, then indent detail, then indent.
                string IndentdetailQuery = @"SELECT distinct d.COMBINEINDENTID as CombineIndentId 
               FROM   TPRODUCTION a, 
                      TPRODUCTIONDETAIL b, 
                      TINDENTDETAIL c, 
                      TINDENT d 
               WHERE  a.PRODUCTIONID = b.PRODUCTIONID 
                      AND b.INDENTDETAILID = c.INDENTDETAILID 
                      AND c.INDENTID = d.INDENTID  
                      and a.productionid=:productionid
";
                // The placeholder is replaced textually with the integer id; ProductionId 42 turns
                // the last condition into a.productionid=42.
                IndentdetailQuery = IndentdetailQuery.Replace(":productionid", ProductionId.ToString());
                IndentdetailId = GenericLazyLoading.ExceuteSelectQuery<IndentDTO>(IndentdetailQuery, LoginDTO);
                // Loads the production entity. Its BIZTransactionType, Type, Number and
                // ProductionDetailArray drive the steps below, so this must come before any of
                // them.
                TalraVia.Poco.Production ProductionPoco = GenericLazyLoading.Get<TalraVia.Poco.Production>(ProductionId, LoginDTO);

                // Removes this production's stock entries for its business transaction type before
                // the allocation guard. If the guard throws, this removal is undone by the
                // rollback.
                StockLedgerBLL.StockDelete(ProductionPoco.BIZTransactionType.Id, EntityConstant.ObjectProduction, ProductionId, LoginDTO, GenericLazyLoading);
                string pickingallocationQuery = "";
                // Selects allocations whose AllotedAllocation points at a Type 1 allocation
                // created by this production, matched by business transaction type, object header
                // type and object header id. The inner query finds the production's own
                // allocations; the outer one finds anything allocated against them.
                pickingallocationQuery = @" Select  
            allocation  
            from   
                Allocation allocation
            where  
            1=1  
            and allocation.AllotedAllocation.Id in  
            (  
            Select  
                allocation.Id  
            from   
                Allocation allocation
            where  
                1=1  
                and allocation.Type = 1 
                    and allocation.BizTransactionType.Id=:biztransactiontypeid 
                    and allocation.ObjectHeaderType.Id=:objectheadertypeid  
                    and allocation.ObjectHeaderId=:objectheaderid  
             )  
";
                // Names and values are parallel arrays paired by index: objectheadertypeid takes
                // EntityConstant.ObjectProduction, and objectheaderid takes ProductionId. They
                // must stay aligned if a parameter is added.
                string[] allocationParamName = new string[] { "biztransactiontypeid", "objectheadertypeid", "objectheaderid" };
                object[] allocationParamValue = new object[] { ProductionPoco.BIZTransactionType.Id, EntityConstant.ObjectProduction, ProductionId };
                pickingallocationQuery = CommonFunctionDAL.ChangedByNamedParam(pickingallocationQuery, allocationParamName, allocationParamValue);
                IList<Allocation> allocation = GenericLazyLoading.GetGenericCriteriaLoadQuery<Allocation>(pickingallocationQuery, LoginDTO, 0, 0);
                // If even one referencing allocation exists, the delete stops with UNIB0112. The
                // catch then rolls back the stock delete above.
                if (allocation.Count > 0)
                {
                    throw new System.Exception(ExceptionMessages.UNIB0112);
                }
                IAllocationDAL AllocationDAL = new AllocationDAL();
                // DeleteAllocationDetails returns SQL text rather than running it. The statement
                // is then executed in the shared session, so it is covered by the same commit or
                // rollback.
                string query = AllocationDAL.DeleteAllocationDetails(ProductionPoco.BIZTransactionType.Id, EntityConstant.ObjectProduction, ProductionId);
                GenericLazyLoading.ExceuteUpdateQuery(query, LoginDTO);
                // Only the first production detail line is looked at. If its indent detail id is
                // -1, no indent detail update happens; with no detail lines at all, this step is
                // skipped.
                if (ProductionPoco.ProductionDetailArray.Count != 0)
                {
                    if (ProductionPoco.ProductionDetailArray[0].IndentDetail.Id != -1)
                    {
                        // Sets RELEASESTATUS to 6 on that one indent detail row, using its id
                        // concatenated into the statement.
                        string ReleaseYesQuery = "UPDATE TINDENTDETAIL SET RELEASESTATUS=6 WHERE INDENTDETAILID=" + ProductionPoco.ProductionDetailArray[0].IndentDetail.Id.ToString();
                        GenericLazyLoading.ExceuteUpdateQuery(ReleaseYesQuery, LoginDTO);
                    }
                }

                // The pack numbers this production received (its STOCKPOSTTYPE 0 pack detail rows,
                // of any business transaction type) are looked up before the pack detail rows for
                // this production and its business transaction type are removed, and deleted below.
                string autoPackSelectQuery = "SELECT PACKNUMBERID as PackNumberPicklistId FROM TPACKDETAIL WHERE 1=1 AND STOCKPOSTTYPE=0 AND OBJECTHEADERTYPEID=" + EntityConstant.ObjectProduction.ToString() + " AND OBJECTHEADERID=" + ProductionId.ToString();
                // The pack ids must be read before the next statement, because that DELETE removes
                // the detail rows this select reads from.
                List<PackNumberPicklistDTO> autoPack = GenericLazyLoading.ExceuteSelectQuery<PackNumberPicklistDTO>(autoPackSelectQuery, LoginDTO);
                string AutoPackQuery = "DELETE FROM TPACKDETAIL WHERE OBJECTHEADERTYPEID =" + EntityConstant.ObjectProduction.ToString() + " AND OBJECTHEADERID=" + ProductionId.ToString() + " AND BIZTRANSACTIONTYPEID=" + ProductionPoco.BIZTransactionType.Id.ToString();
                GenericLazyLoading.ExceuteUpdateQuery(AutoPackQuery, LoginDTO);
                if (autoPack.Count > 0)
                {
                    for (int i = 0; i < autoPack.Count; i++)
                    {
                        // One DELETE per listed pack id. This select has no DISTINCT, so an id
                        // listed twice gets a second DELETE that simply matches no row.
                        string AutoPackQueryDelete = "DELETE FROM TPACKNUMBER WHERE PACKNUMBERID ="
                        + (autoPack[i].PackNumberPicklistId.ToString());
                        GenericLazyLoading.ExceuteUpdateQuery(AutoPackQueryDelete, LoginDTO);
                    }
                }

                // Lot details are handled the same way as packs: the lookup without the type
                // filter runs first, then the rows for this business transaction type are deleted.
                string autoLotSelectQuery = "SELECT DISTINCT LOTID  as Id FROM TLOTDETAIL WHERE 1=1 AND STOCKPOSTTYPE=0 AND OBJECTHEADERTYPEID=" + EntityConstant.ObjectProduction.ToString() + " AND OBJECTHEADERID=" + ProductionId.ToString();
                // DISTINCT here means each lot id appears once, so each TLOT delete below runs at
                // most once per lot.
                List<LotPicklistDTO> autoLot = GenericLazyLoading.ExceuteSelectQuery<LotPicklistDTO>(autoLotSelectQuery, LoginDTO);
                string AutoLotQuery = "DELETE FROM TLOTDETAIL WHERE OBJECTHEADERTYPEID =" + EntityConstant.ObjectProduction.ToString() + " AND OBJECTHEADERID=" + ProductionId.ToString() + " AND BIZTRANSACTIONTYPEID=" + ProductionPoco.BIZTransactionType.Id.ToString();
                GenericLazyLoading.ExceuteUpdateQuery(AutoLotQuery, LoginDTO);
                if (autoLot.Count > 0)
                {
                    // Lots themselves are removed only when the production's Type is 0. For any
                    // other Type, the lot detail rows are still deleted above, but the TLOT rows
                    // stay.
                    if (ProductionPoco.Type == 0)
                    {
                        for (int i = 0; i < autoLot.Count; i++)
                        {
                            string AutoLotQueryDelete = "DELETE FROM TLOT WHERE LOTID ="
                            + (autoLot[i].Id.ToString());
                            GenericLazyLoading.ExceuteUpdateQuery(AutoLotQueryDelete, LoginDTO);
                        }
                    }
                }

                // HQL selecting stock ledger rows whose ObjectId is this production, with the
                // fixed ObjectType id shown, the caller's WorkOUId and the production's business
                // transaction type.
                string downQuery = @"Select
         stockledger
             from  
         StockLedger stockledger
			where  1=1  and stockledger.ObjectId=:objectid and stockledger.ObjectType.Id=-1399999705 and  stockledger.OU.Id=:ouid and stockledger.BizTransactionType.Id=:biztypeid 
";
                string[] downParamName = new string[] { "objectid", "ouid", "biztypeid" };
                // Parallel to downParamName by index: objectid takes ProductionId, ouid takes
                // LoginDTO.WorkOUId and biztypeid takes the transaction type id.
                object[] downParamValue = new object[] { ProductionId, LoginDTO.WorkOUId, ProductionPoco.BIZTransactionType.Id };
                downQuery = CommonFunctions.ChangedByNamedParam(downQuery, downParamName, downParamValue);
                IList<StockLedger> StockLedgerquery = GenericLazyLoading.GetGenericCriteriaLoadQuery<StockLedger>(downQuery, LoginDTO, -1, -1);
                if (StockLedgerquery.Count == 0 || StockLedgerquery.Count > 0)
                {
                    // Builds the event log entry with the text Delete Production With Name:
                    // followed by the production Number, plus the user id, machine IP and work OU
                    // from LoginDTO. It is passed into Delete so the removal and its log entry go
                    // through the same call.
                    EventLogDTO EventLog = FillEventLog.FillEventLog("Delete Production With Name:" + ProductionPoco.Number, "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, -1399999810, -1, -1, ProductionId, -1, LoginDTO.WorkOUId, LoginDTO);
                    GenericLazyLoading.Delete<TalraVia.Poco.Production>(ProductionId, LoginDTO, EventLog);
                    // Flushing pushes the pending entity delete to the database before the raw
                    // EXEC statements below run in the same session. This way, the indent
                    // re-posting runs after the production's delete has been issued.
                    GenericLazyLoading.SessionFlush();
                    // Runs Indentdetailpost once per combined indent id collected at the start. If
                    // the production had no linked indents, the loop body never runs and the
                    // method goes straight to Commit.
                    for (int i = 0; i < IndentdetailId.Count; i++)
                    {
                        IndentdetailQuery = @" EXEC Indentdetailpost 
-1, 
 -1, 
 :combineindentid, 
 -1, 
 -1, 
 1, 
 0, 
 0, 
 1, 
 -2100000000, 
 2100000000 
";
                        // Only the third argument varies; the other procedure arguments stay as
                        // the fixed values written in the text.
                        IndentdetailQuery = IndentdetailQuery.Replace(":combineindentid",IndentdetailId[i].CombineIndentId.ToString());
                        GenericLazyLoading.ExceuteQuery(IndentdetailQuery, LoginDTO);
                    }
                    // The single commit for the whole delete sequence. Stock, allocation, indent,
                    // pack, lot and production changes all become permanent together here.
                    GenericLazyLoading.Commit();
                }
                else
                {
                    GenericLazyLoading.Rollback();
                }
                return true;
            }
            catch (System.Exception ex)
            {
                // Reached on any failure, including UNIB0112 and whatever CheckInspectionUsed
                // throws. Every statement already run in the session is rolled back before the
                // exception is rethrown.
                if (GenericLazyLoading != null)
                {
                    GenericLazyLoading.Rollback();
                }
                throw ex;
            }
            finally
            {
                GenericLazyLoading = null;
                CommonFunctionDAL = null;
                CommonFunctions = null;
                FillEventLog = null;
            }
        }

        #endregion

        #region ProductionEntry Report
        #region WorkOrder Report


        /// <summary>
        /// Resource utilization register with the usual split: JSON rows when Count is false, the
        /// first row's NumberOfRecords as text when Count is true. Wrapped in a session that is
        /// committed after the read and rolled back on error.
        /// </summary>
        public string GetResourceUtilizationRegister(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoading = null;
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                string gridData = "";
                GenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                ProductionDAL ProductionDAL = new ProductionDAL();
                if (Count == false)
                {
                    List<ResourceUtilizationRegisterDTO> result = ProductionDAL.GetResourceUtilizationRegister(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                    gridData = CommonFunctionDAL.SerializeJson(result);
                }
                else
                {
                    List<ResourceUtilizationRegisterDTO> result = ProductionDAL.GetResourceUtilizationRegister(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // As elsewhere, the count path needs at least one row, or indexing element 0
                    // throws.
                    gridData = result[0].NumberOfRecords.ToString();
                }
                GenericLazyLoading.Commit();
                return gridData;
            }
            catch (System.Exception ex)
            {
                if (GenericLazyLoading != null)
                {
                    GenericLazyLoading.Rollback();
                }
                throw ex;
            }
            finally
            {
                GenericLazyLoading = null;
                CommonFunctionDAL = null;
            }

        }
        #endregion
        /// <summary>
        /// Unlike the session-wrapped reports, no GenericNhibernateLazyLoadingFrameDAL is created
        /// here. There is nothing to commit or roll back, and the catch only rethrows. The Count
        /// split and first-row NumberOfRecords read are the same as the other reports.
        /// </summary>
        public string GetWOResourcewiseUsageSummary(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {

            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                string gridData = "";
                ProductionDAL ProductionDAL = new ProductionDAL();
                if (Count == false)
                {
                    List<WOResourcewiseUsageSummaryDTO> result = ProductionDAL.GetWOResourcewiseUsageSummary(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                    gridData = CommonFunctionDAL.SerializeJson(result);
                }
                else
                {
                    List<WOResourcewiseUsageSummaryDTO> result = ProductionDAL.GetWOResourcewiseUsageSummary(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    gridData = result[0].NumberOfRecords.ToString();
                }
                return gridData;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionDAL = null;
            }
        }

        /// <summary>
        /// Passes Type, SubType and PeriodType straight through to the DAL along with the paging
        /// values, and opens no session. With Count true, the first row's NumberOfRecords is
        /// returned as text; otherwise the rows are serialized to JSON.
        /// </summary>
        public string GetResourceTypeUtilizationReport(int Type, int SubType, int FirstNumber, int MaxResult, int PeriodType, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {

            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                string gridData = "";
                ProductionDAL ProductionDAL = new ProductionDAL();
                if (Count == false)
                {
                    List<ResourceTypeUtilizationDTO> result = ProductionDAL.GetResourceTypeUtilizationReport(Type, SubType, FirstNumber, MaxResult, PeriodType, CriteriaDTO, LoginDTO);
                    gridData = CommonFunctionDAL.SerializeJson(result);
                }
                else
                {
                    List<ResourceTypeUtilizationDTO> result = ProductionDAL.GetResourceTypeUtilizationReport(Type, SubType, FirstNumber, MaxResult, PeriodType, CriteriaDTO, LoginDTO, Count);
                    gridData = result[0].NumberOfRecords.ToString();
                }
                return gridData;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionDAL = null;
            }
        }
        #region
        /// <summary>
        /// Has no paging and no count mode. The whole list for Type and CriteriaDTO is serialized
        /// to JSON, and an empty list still yields a JSON array string rather than an error. No
        /// session is opened.
        /// </summary>
        public string GetPendingProduction(int Type, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {

            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                string pendingProduction = "";
                ProductionDAL ProductionDAL = new ProductionDAL();

                List<ProductionEntryDTO> result = ProductionDAL.GetPendingProductionList(Type,  CriteriaDTO, LoginDTO);
                pendingProduction = CommonFunctionDAL.SerializeJson(result);

                return pendingProduction;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionDAL = null;
            }
        }
        #endregion
        #endregion

        #region Management / POP Report

        #region Material Report

        /// <summary>
        /// Work order actual cost report. The DAL returns WOActualCostReportDTO rows, serialized as
        /// a page or reduced to the first row's NumberOfRecords, inside a session committed on
        /// success.
        /// </summary>
        public string WorkOrderActualCost(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoading = null;
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                string gridData = "";
                GenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                ProductionDAL ProductionDAL = new ProductionDAL();
                if (Count == false)
                {
                    List<WOActualCostReportDTO> result = ProductionDAL.WorkOrderActualCost(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                    gridData = CommonFunctionDAL.SerializeJson(result);
                }
                else
                {
                    List<WOActualCostReportDTO> result = ProductionDAL.WorkOrderActualCost(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    gridData = result[0].NumberOfRecords.ToString();
                }
                GenericLazyLoading.Commit();
                return gridData;
            }
            catch (System.Exception ex)
            {
                if (GenericLazyLoading != null)
                {
                    GenericLazyLoading.Rollback();
                }
                throw ex;
            }
            finally
            {
                GenericLazyLoading = null;
                CommonFunctionDAL = null;
            }
        }

        #endregion

        #region Resource Report

        /// <summary>
        /// Material consumption report in the usual page-or-count form. Any exception rolls back
        /// the session and is rethrown.
        /// </summary>
        public string WorkOrderMaterialConsumption(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericLazyLoading = null;
            try
            {
                string gridData = "";
                GenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                ProductionDAL ProductionDAL = new ProductionDAL();
                if (Count == false)
                {
                    List<WorkOrderMaterialConsumptionDTO> result = ProductionDAL.WorkOrderMaterialConsumption(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                    gridData = CommonFunctionDAL.SerializeJson(result);
                }
                else
                {
                    List<WorkOrderMaterialConsumptionDTO> result = ProductionDAL.WorkOrderMaterialConsumption(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    gridData = result[0].NumberOfRecords.ToString();
                }
                GenericLazyLoading.Commit();
                return gridData;
            }
            catch (System.Exception ex)
            {
                if (GenericLazyLoading != null)
                {
                    GenericLazyLoading.Rollback();
                }
                throw ex;
            }
            finally
            {
                CommonFunctionDAL = null;
                GenericLazyLoading = null;
            }
        }

        /// <summary>
        /// Returns the same WOActualCostReportDTO shape as WorkOrderActualCost but fills it from
        /// the DAL's WorkOrderResourceCost query. A grid reading either result sees the same
        /// fields.
        /// </summary>
        public string WorkOrderResourceCost(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoading = null;
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                string gridData = "";
                GenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                ProductionDAL ProductionDAL = new ProductionDAL();
                if (Count == false)
                {
                    List<WOActualCostReportDTO> result = ProductionDAL.WorkOrderResourceCost(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                    gridData = CommonFunctionDAL.SerializeJson(result);
                }
                else
                {
                    List<WOActualCostReportDTO> result = ProductionDAL.WorkOrderResourceCost(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    gridData = result[0].NumberOfRecords.ToString();
                }
                GenericLazyLoading.Commit();
                return gridData;
            }
            catch (System.Exception ex)
            {
                if (GenericLazyLoading != null)
                {
                    GenericLazyLoading.Rollback();
                }
                throw ex;
            }
            finally
            {
                GenericLazyLoading = null;
                CommonFunctionDAL = null;
            }
        }

        /// <summary>
        /// Also returns WOActualCostReportDTO rows, here from the DAL's WorkOrderMaterialCost
        /// query. The session is committed only after the JSON or count string is ready.
        /// </summary>
        public string WorkOrderMaterialCost(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericLazyLoading = null;
            try
            {
                string gridData = "";
                GenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                ProductionDAL ProductionDAL = new ProductionDAL();
                if (Count == false)
                {
                    List<WOActualCostReportDTO> result = ProductionDAL.WorkOrderMaterialCost(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                    gridData = CommonFunctionDAL.SerializeJson(result);
                }
                else
                {
                    List<WOActualCostReportDTO> result = ProductionDAL.WorkOrderMaterialCost(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    gridData = result[0].NumberOfRecords.ToString();
                }
                GenericLazyLoading.Commit();
                return gridData;
            }
            catch (System.Exception ex)
            {
                if (GenericLazyLoading != null)
                {
                    GenericLazyLoading.Rollback();
                }
                throw ex;
            }
            finally
            {
                CommonFunctionDAL = null;
                GenericLazyLoading = null;
            }
        }

        /// <summary>
        /// Pending issue report for work orders in page-or-count form. The count path reads
        /// NumberOfRecords from the first row, and errors roll back the session before being
        /// rethrown.
        /// </summary>
        public string WorkOrderPendingIssue(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericLazyLoading = null;
            try
            {
                string gridData = "";
                GenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                ProductionDAL ProductionDAL = new ProductionDAL();
                if (Count == false)
                {
                    List<WorkOrderPendingIssueDTO> result = ProductionDAL.WorkOrderPendingIssue(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                    gridData = CommonFunctionDAL.SerializeJson(result);
                }
                else
                {
                    List<WorkOrderPendingIssueDTO> result = ProductionDAL.WorkOrderPendingIssue(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    gridData = result[0].NumberOfRecords.ToString();
                }
                GenericLazyLoading.Commit();
                return gridData;
            }
            catch (System.Exception ex)
            {
                if (GenericLazyLoading != null)
                {
                    GenericLazyLoading.Rollback();
                }
                throw ex;
            }
            finally
            {
                CommonFunctionDAL = null;
                GenericLazyLoading = null;
            }
        }

        #endregion

        #endregion

    }
}
