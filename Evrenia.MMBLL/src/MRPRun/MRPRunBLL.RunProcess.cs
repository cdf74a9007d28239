using System;
using System.Collections.Generic;
using System.IO;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.MMBLL.BOM;
using TalraVia.DTO.MRP;
using TalraVia.DTO.MRPRun;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using TalraVia.DTO.MasterSchedule;
using TalraVia.CustomCode.MasterSchedule;
using Evrenia.FrameworkDAL.LoggingDAL;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;

namespace Evrenia.MMBLL.MRPRun
{
    public partial class MRPRunBLL : IMRPRunBLL
    {
        /// <summary>
        /// Returns the TMRPRUN id of the run it creates. The FromDate argument is not used as
        /// passed: it is replaced by the service date before any query runs. TypeOfRun is both the
        /// run type stored on TMRPRUN and the MRPPLANMETHOD filter for items, and MasterPlanMethod
        /// filters MASTERPLANMETHOD. IsStockPostRequired and IsPeggingRequired switch their steps
        /// on when 0, and IncludeSafetyStock switches safety stock on in the SQL when 0. Any
        /// exception is logged, the current DAL is rolled back and the exception is rethrown.
        /// </summary>
        public int MRPRunProcessFinalLastSpeedTunedWithoutDateLoop(int MRPId, DateTime FromDate, DateTime ToDate, int TypeOfRun, int IncludeException, int IncludeSafetyStock, int MasterPlanMethod, int IsPeggingRequired, int IsStockPostRequired, LoginDTO LoginDTO)
        {
            // Helpers used for the whole run. The DAL variable starts as null so that the catch
            // block can tell whether any database work has begun before it calls Rollback.
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL IGenericLazyLoadingFrameDAL = null;
            IBOMBLL iBOMBLL = new BOMBLL();
            IMasterScheduleDAL iMasterScheduleDAL = new MasterScheduleDAL();
            ILogFrameDAL iLogFrameDAL = new LogFrameDAL();

            try
            {
                // With IncludeException 0 the whole run goes to the ScheduleIn method and none of
                // the code below runs, including the mutex wait; the finally block checks for
                // IncludeException == 1 before releasing, so it leaves the mutex alone on this
                // path.
                if(IncludeException == 0)
                {
                    return MRPRunProcessFinalLastSpeedTunedWithoutDateLoopWithScheduleIn(MRPId, FromDate, ToDate, TypeOfRun, IncludeException, IncludeSafetyStock, MasterPlanMethod, IsPeggingRequired, IsStockPostRequired, LoginDTO);
                }
                // Builds the log folder from LogPath in common config, then /MrpLog/, then a
                // folder named after the current time. DateTime.Now.ToString() follows the current
                // culture, so slashes become dashes and colons are dropped to keep the name usable
                // as a directory: a value shaped like d/M/yyyy H:mm:ss turns into d-M-yyyy Hmmss.
                // Every log line of the run goes to DatabaseName-UserCode.txt inside that folder.
                string ErrorPath = CommonFunctionFrameDAL.ReadValueFromCommonConfig("LogPath") + "/MrpLog/";
                string CrDate = DateTime.Now.ToString().Replace("/", "-").Replace(":", "");
                string LogFinalPath = ErrorPath + "/" + CrDate + "/";
                // Copied to the ErrorFinalPath field so that the catch block, which cannot see
                // this local, writes failures to the same folder as the progress lines.
                ErrorFinalPath = LogFinalPath;
                if (!Directory.Exists(LogFinalPath))
                {
                    Directory.CreateDirectory(LogFinalPath);
                }
                iLogFrameDAL.WriteLogUsingLoginDTO(LogFinalPath, LoginDTO.DatabaseName + "-" + LoginDTO.UserCode + ".txt", System.DateTime.Now.ToString() + " : MRP Request Recived", false, LoginDTO);
                // Blocks until the shared mutex is free, so two runs on this path cannot
                // interleave their deletes, inserts and updates on the MRP tables. It is held
                // until the finally block.
                _sessionMutex.WaitOne();


                // Set on the shared LoginDTO before any DAL work and not reset in this method, so
                // it stays set for every DAL call made during the rest of the run.
                LoginDTO.IsValidationRequired = 1;
                iLogFrameDAL.WriteLogUsingLoginDTO(LogFinalPath, LoginDTO.DatabaseName + "-" + LoginDTO.UserCode + ".txt", System.DateTime.Now.ToString() + " : Updating lowest level in BOM", false, LoginDTO);
                // Must finish before GetMaxLowLevelCode and the level loop, because every
                // per-level query below selects items through LOWESTLEVELINBOM.
                iBOMBLL.LastLevelItemPost(LoginDTO);
                iLogFrameDAL.WriteLogUsingLoginDTO(LogFinalPath, LoginDTO.DatabaseName + "-" + LoginDTO.UserCode + ".txt", System.DateTime.Now.ToString() + " : Updated lowest level in BOM", false, LoginDTO);
                iLogFrameDAL.WriteLogUsingLoginDTO(LogFinalPath, LoginDTO.DatabaseName + "-" + LoginDTO.UserCode + ".txt", System.DateTime.Now.ToString() + " : Getting Master Schedule Detail", false, LoginDTO);
                string SqlString = "";
                List<MRPRunDetailDTO> MrpRunDetailDTOList = new List<MRPRunDetailDTO>();

                #region Gathering Master Schedule Information
                // Each step below builds its own DAL instance and commits its own unit of work;
                // this variable always points at the latest instance, and that is the one the
                // catch block rolls back.
                IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                List<MasterScheduleDetailDTO> MasterScheduleDetailDTOList = new List<MasterScheduleDetailDTO>();
                int MasterScheduleId = 0;
                // Loads the MRP row by id and converts it to a DTO. A missing row gives a null
                // DTO, which the check below turns into an exception before any setting is read.
                TalraVia.Poco.MRP objectPoco = IGenericLazyLoadingFrameDAL.Get<TalraVia.Poco.MRP>(MRPId, LoginDTO, null);
                MRPDTO objectDTO = CommonFunctionFrameDAL.GenericConversionPocoToDTo<MRPDTO>(objectPoco);

                // Defaults, applied before the MRP settings are read. The stored settings are
                // inverted relative to these flags: a stored 1 switches lead time or lot size off,
                // and a stored 0 switches stock in transit on.
                bool IncludeLeadTime = true;
                bool IncludeLotSize = true;
                bool IncludeStockInTransit = false;
                int IncludeSoftReserved = 0;
                // Stops the run before the master schedule is read, before any run row exists and
                // before the run-data delete step.
                if (objectDTO == null)
                {
                    throw new NullReferenceException(ExceptionMessages.UNIB0108);
                }
                // MRPIncludeLeadTime 1 switches lead-time offsetting off: releases, order dates
                // and due dates later use a zero-day offset, and TMRPRUNDETAILS.LEADTIME is zeroed
                // at the end of the run.
                if (objectDTO.MRPIncludeLeadTime == 1)
                {
                    IncludeLeadTime = false;
                }

                // MRPIncludeLotSize 1 selects the net-requirement expressions that only raise an
                // order to the minimum order quantity and do not round to LOTSIZE.
                if (objectDTO.MRPIncludeLotSize == 1)
                {
                    IncludeLotSize = false;
                }
                // Only an MRPIncludeStockInTransit of exactly 0 turns stock in transit on; any
                // other stored value leaves it off. It is later mapped to the
                // :includestockintransit value used by the run-detail insert.
                if (objectDTO.MRPIncludeStockInTransit == 0)
                {
                    IncludeStockInTransit = true;
                }

                // MRPIncludeStock feeds :includestocksoh, which only matters when stock in transit
                // is off: then the opening stock on each row is the planning-store quantity when
                // it is 0 and 0 for any other value.
                IncludeSoftReserved = objectDTO.MRPIncludeStock;
                MasterScheduleId = objectDTO.MasterScheduleId;
                iLogFrameDAL.WriteLogUsingLoginDTO(LogFinalPath, LoginDTO.DatabaseName + "-" + LoginDTO.UserCode + ".txt", System.DateTime.Now.ToString() + " : Got Master Schedule Detail for given MRP>>" + objectDTO.MRPCode, false, LoginDTO);
                iLogFrameDAL.WriteLogUsingLoginDTO(LogFinalPath, LoginDTO.DatabaseName + "-" + LoginDTO.UserCode + ".txt", System.DateTime.Now.ToString() + " : Checking records in Master schedule table", false, LoginDTO);
                // Loads the master schedule named by the MRP to confirm it has detail rows. A
                // schedule with no details stops the run with NotFoundException before the delete
                // step and before any run row is inserted.
                TalraVia.Poco.MasterSchedule objectMasterSchedulePoco = IGenericLazyLoadingFrameDAL.Get<TalraVia.Poco.MasterSchedule>(objectDTO.MasterScheduleId, LoginDTO, null);
                if (objectMasterSchedulePoco.MasterScheduleDetailArray.Count == 0)
                {
                    iLogFrameDAL.WriteLogUsingLoginDTO(LogFinalPath, LoginDTO.DatabaseName + "-" + LoginDTO.UserCode + ".txt", System.DateTime.Now.ToString() + " : No records in Master schedule table for given master>>" + objectDTO.MasterScheduleId.ToString(), false, LoginDTO);
                    throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.NotFoundException(ExceptionMessages.UNIB0109);
                }
                #endregion

                #region Getting Level and No of Levels Need to Process
                int MaxLevel = 0;
                iLogFrameDAL.WriteLogUsingLoginDTO(LogFinalPath, LoginDTO.DatabaseName + "-" + LoginDTO.UserCode + ".txt", System.DateTime.Now.ToString() + " : Finding maximum level in BOM", false, LoginDTO);
                // The first row returned gives the deepest level code; the loop below runs from 0
                // to this value inclusive, so a maximum of 3 means four passes. An empty list
                // throws on the index and ends in the catch block.
                List<MasterScheduleMRPDTO> MasterScheduleMRPDTOList = iMasterScheduleDAL.GetMaxLowLevelCode(LoginDTO);
                MaxLevel = Convert.ToInt32(MasterScheduleMRPDTOList[0].LowLevelCode);
                iLogFrameDAL.WriteLogUsingLoginDTO(LogFinalPath, LoginDTO.DatabaseName + "-" + LoginDTO.UserCode + ".txt", System.DateTime.Now.ToString() + " : Maximum level Code is >>" + MaxLevel.ToString(), false, LoginDTO);
                #endregion

                #region Deleting the MRP Run related tables for the given condition
                iLogFrameDAL.WriteLogUsingLoginDTO(LogFinalPath, LoginDTO.DatabaseName + "-" + LoginDTO.UserCode + ".txt", System.DateTime.Now.ToString() + " : Deleting the MRP RUN records for the processing as per the setting", false, LoginDTO);
                // Runs before the new TMRPRUN row is inserted, so whatever it removes cannot
                // include rows of the run created below.
                DeleteMDSRelatedTableIfSetttingFound(MRPId, TypeOfRun, LoginDTO);
                iLogFrameDAL.WriteLogUsingLoginDTO(LogFinalPath, LoginDTO.DatabaseName + "-" + LoginDTO.UserCode + ".txt", System.DateTime.Now.ToString() + " : Deleted the MRP RUN records for the processing as per the setting", false, LoginDTO);
                #endregion

                #region Get run number and date processing variable
                IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                string SqlMrpRunNumberOld = "select count(MRPRUNID) from TMRPRUNDETAILS";
                int MrpRunCount = IGenericLazyLoadingFrameDAL.FindSingleFieldValueFromSqlQuery(SqlMrpRunNumberOld, LoginDTO);
                AutoNumberDTO autoNumberDTOMrpRun = IGenericLazyLoadingFrameDAL.GetNumber(MrpRunCount + 1, "MRPRUN", LoginDTO);


                IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Counts pending detail rows (MRPRUNID -1) of SOURCETYPE 6 in the master schedule
                // that this MRP points to, joined through MMASTERSCHEDULE and MMRP.
                SqlMrpRunNumberOld = @"select COUNT(Mrprunid) From Mmasterscheduledetail a, Mmasterschedule b, MMRP c
where a.MASTERSCHEDULEID=b.MASTERSCHEDULEID 
and b.MASTERSCHEDULEID=c.MASTERSCHEDULEID 
and c.MRPID=:mrpid and a.MRPRUNID=-1 and a.sourcetype=6
";
                string[] ParamSqlMrpRunNumberOld = { "mrpid"};
                object[] valueSqlMrpRunNumberOld = { MRPId };
                SqlMrpRunNumberOld = CommonFunctionFrameDAL.ChangedByNamedParam(SqlMrpRunNumberOld, ParamSqlMrpRunNumberOld, valueSqlMrpRunNumberOld);
                MrpRunCount = IGenericLazyLoadingFrameDAL.FindSingleFieldValueFromSqlQuery(SqlMrpRunNumberOld, LoginDTO);
                // Any such pending row forces IncludeSafetyStock to 1. Every safety-stock term in
                // the net-requirement SQL only applies when :includesafetystock is 0, so safety
                // stock is left out of the whole run, whatever the caller passed.
                if(MrpRunCount >0)
                {
                    IncludeSafetyStock = 1;
                }
                // The caller's FromDate is overwritten with the service date, and previousFromDate
                // takes the same value. Both feed separate placeholders, :fromdate and
                // :previousfromdate, which therefore resolve to the same date throughout this
                // method.
                FromDate = CommonFunctionFrameDAL.ServiceDate(LoginDTO);
                DateTime previousFromDate = FromDate;
                int MrprunId = 0;
                int MrpRunNumber = 0;


                iLogFrameDAL.WriteLogUsingLoginDTO(LogFinalPath, LoginDTO.DatabaseName + "-" + LoginDTO.UserCode + ".txt", System.DateTime.Now.ToString() + " : Inserting the value in TMRPRUN table", false, LoginDTO);
                // Takes one number from the MRPRUN series; its StartNumber becomes the TMRPRUN key
                // and MrpRunNumber, the id that every later query of the run filters on.
                AutoNumberDTO autoNumberDTOMrp = IGenericLazyLoadingFrameDAL.GetNumber(1, "MRPRUN", LoginDTO);

                // ChangedByNamedParam writes the values straight into the SQL text, which is why
                // date placeholders elsewhere are written inside quotes. The TMRPRUN row is
                // committed at once, so it stays in the database even if a later step fails and is
                // rolled back.
                SqlString = "INSERT INTO TMRPRUN(MRPRUNID,MRPID,MRPDATE,TYPE,CREATEDBYID,CREATEDON,MODIFIEDBYID,MODIFIEDON) values(:mrprunid,:mrpid,getdate(),:typeofrun,:userid,getdate(),:userid,getdate())";
                string[] ParamSqlString = { "mrprunid", "mrpid", "typeofrun", "userid" };
                object[] valueSqlString = { autoNumberDTOMrp.StartNumber, MRPId, TypeOfRun, LoginDTO.UserId };
                SqlString = CommonFunctionFrameDAL.ChangedByNamedParam(SqlString, ParamSqlString, valueSqlString);
                IGenericLazyLoadingFrameDAL.ExceuteQuery(SqlString, LoginDTO, null);
                IGenericLazyLoadingFrameDAL.Commit();
                MrpRunNumber = autoNumberDTOMrp.StartNumber;
                iLogFrameDAL.WriteLogUsingLoginDTO(LogFinalPath, LoginDTO.DatabaseName + "-" + LoginDTO.UserCode + ".txt", System.DateTime.Now.ToString() + " : Inserted the value in TMRPRUN table with Id>>" + MrpRunNumber.ToString(), false, LoginDTO);
                DateTime CreateDate = previousFromDate;
                // Used only for the progress line; the logged figure is the day difference to
                // ToDate plus 2.
                TimeSpan TsDateDif = ToDate.Subtract(CreateDate);
                iLogFrameDAL.WriteLogUsingLoginDTO(LogFinalPath, LoginDTO.DatabaseName + "-" + LoginDTO.UserCode + ".txt", System.DateTime.Now.ToString() + " : Actual prcessing starts now..It will be run for some minutes..With Total BOM Level >>" + MaxLevel.ToString() + " Date Difference for>>" + (TsDateDif.Days + 2).ToString(), false, LoginDTO);


                #endregion

                #region Creating environment for MRP

                iLogFrameDAL.WriteLogUsingLoginDTO(LogFinalPath, LoginDTO.DatabaseName + "-" + LoginDTO.UserCode + ".txt", System.DateTime.Now.ToString() + " : Dropping and Creating temp table  before starting MRP", false, LoginDTO);
                // Recreates TmpMRPSchedulein as an empty table on each run. If the drop fails, for
                // example because the table does not exist yet, the catch rolls that DAL back and
                // runs only the create.
                try
                {
                    IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    string SqlSafety = @"drop table TmpMRPSchedulein";
                    IGenericLazyLoadingFrameDAL.ExceuteQuery(SqlSafety, LoginDTO, null);
                    IGenericLazyLoadingFrameDAL.Commit();


                    IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    // SELECT ... INTO with WHERE 1 <> 1 returns no rows, so the statement only
                    // creates TmpMRPSchedulein with the column layout of the select; the bound
                    // values cannot change its content.
                    SqlSafety = @"SELECT *
--- into a temp table
INTO   TmpMRPSchedulein
-----
FROM   (SELECT MRPRunDetail.MRPRunDetailId,
               MRPRunDetail.MRPRunId,
               MRPRunDetail.RequiredPeriod,
               MRPRunDetail.planItemId                                                       AS PlanItemId,
               MRPRunDetail.PlanSKUid                                                        AS PlanSKUId,
               ( MRPRunDetail.LeadTime )                                                     AS LeadTime,
               ( CASE
                   WHEN item.SafetyStockMethod = 0 THEN item.SafetyDays
                   ELSE 0
                 END )                                                                       AS SafetyStock,
               ( MRPRunDetail.NetRequirement )                                               AS MRPNetRequirement,
               ------ Detailed Sch.Receipts
               TempMRPRunDetail.RequiredPeriod                                               AS DetailRequiredPeriod,
               ( TempMRPRunDetail.SCHEDULEDRECEIPTS + TempMRPRunDetail.PLANNEDCHANGES )                 AS DetailSCHEDULEDRECEIPTS,
               ( TempMRPRunDetail.PLANNEDCHANGES )                                                      AS DetailPlannedChanges,--wip to be replaced by   --PlannedChanges
               (SELECT Sum(cumulative.SCHEDULEDRECEIPTS + cumulative.PLANNEDCHANGES) --wip to be replaced by   --PlannedChanges
                FROM   tMRPRunDetails cumulative
                WHERE  ( cumulative.MRPRunId =:mrprunid
                         AND ----:mrprunid
                         cumulative.planitemid = MRPRunDetail.PlanItemId
                         AND cumulative.planskuid = MRPRunDetail.Planskuid
                         AND cumulative.RequiredPeriod <= TempMRPRunDetail.RequiredPeriod )) AS DetailCumulativeSCHEDULEDRECEIPTS --this will give upto that date receipt
        FROM   TMRPRunDetails mrprundetail
               LEFT OUTER JOIN tMRPRunDetails TempMRPRunDetail
                 ON ( mrprundetail.MRPRunId = TempMRPRunDetail.MRPRunId
                      AND mrprundetail.planitemid = TempMRPRunDetail.PlanItemId
                      AND mrprundetail.planskuid = TempMRPRunDetail.Planskuid
                     --and TempMRPRunDetail.(SCHEDULEDRECEIPTS)>0
                     ),
               MItem item,
               MItemOU itemou
        WHERE  1 <> 1
               AND mrprundetail.RequiredPeriod = ':requiredperiod' -- param
               AND itemou.LowestLevelInBOM = :levelcode --param
               AND mrprundetail.MRPRunid =:mrprunid --:mrprunid
               AND itemou.MRPPlanMethod = :mrpplanmethod --:mrpplanmethod
               AND mrprundetail.NetRequirement >= 0 -- not reqd?
               AND mrprundetail.PlanItemId = item.itemId
               AND itemou.ItemId = item.itemId
               AND itemou.OUId =:ouid --param   
       --    and itemou.itemid=-1499999996
       ) x
WHERE
--(CSR-SR)  <= NR
( DetailCumulativeSCHEDULEDRECEIPTS - DetailSCHEDULEDRECEIPTS ) <= ( MRPNetRequirement ) 
";
                    string[] ParamSqlSafety = { "mrprunid", "levelcode", "mrpplanmethod", "requiredperiod", "previousdate", "ouid", "previousfromdate" };
                    object[] valueSqlSafety = { 0, 0, TypeOfRun, previousFromDate.ToString("yyyy/MM/dd"), previousFromDate.ToString("yyyy/MM/dd"), LoginDTO.WorkOUId, previousFromDate.ToString("yyyy/MM/dd") };
                    SqlSafety = CommonFunctionFrameDAL.ChangedByNamedParam(SqlSafety, ParamSqlSafety, valueSqlSafety);
                    IGenericLazyLoadingFrameDAL.ExceuteQuery(SqlSafety, LoginDTO, null);
                    IGenericLazyLoadingFrameDAL.Commit();
                }
                catch (Exception)
                {
                    // Runs the same create without the drop. If this create fails as well, its
                    // exception goes to the outer catch, which logs it, rolls back and rethrows.
                    if(IGenericLazyLoadingFrameDAL != null)
                    {
                        IGenericLazyLoadingFrameDAL.Rollback();
                        IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                        string SqlSafety = @"SELECT *
--- into a temp table
INTO   TmpMRPSchedulein
-----
FROM   (SELECT MRPRunDetail.MRPRunDetailId,
               MRPRunDetail.MRPRunId,
               MRPRunDetail.RequiredPeriod,
               MRPRunDetail.planItemId                                                       AS PlanItemId,
               MRPRunDetail.PlanSKUid                                                        AS PlanSKUId,
               ( MRPRunDetail.LeadTime )                                                     AS LeadTime,
               ( CASE
                   WHEN item.SafetyStockMethod = 0 THEN item.SafetyDays
                   ELSE 0
                 END )                                                                       AS SafetyStock,
               ( MRPRunDetail.NetRequirement )                                               AS MRPNetRequirement,
               ------ Detailed Sch.Receipts
               TempMRPRunDetail.RequiredPeriod                                               AS DetailRequiredPeriod,
               ( TempMRPRunDetail.SCHEDULEDRECEIPTS + TempMRPRunDetail.PLANNEDCHANGES )                 AS DetailSCHEDULEDRECEIPTS,
               ( TempMRPRunDetail.PLANNEDCHANGES )                                                      AS DetailPlannedChanges,--wip to be replaced by   --PlannedChanges
               (SELECT Sum(cumulative.SCHEDULEDRECEIPTS + cumulative.PLANNEDCHANGES) --wip to be replaced by   --PlannedChanges
                FROM   tMRPRunDetails cumulative
                WHERE  ( cumulative.MRPRunId =:mrprunid
                         AND ----:mrprunid
                         cumulative.planitemid = MRPRunDetail.PlanItemId
                         AND cumulative.planskuid = MRPRunDetail.Planskuid
                         AND cumulative.RequiredPeriod <= TempMRPRunDetail.RequiredPeriod )) AS DetailCumulativeSCHEDULEDRECEIPTS --this will give upto that date receipt
        FROM   TMRPRunDetails mrprundetail
               LEFT OUTER JOIN tMRPRunDetails TempMRPRunDetail
                 ON ( mrprundetail.MRPRunId = TempMRPRunDetail.MRPRunId
                      AND mrprundetail.planitemid = TempMRPRunDetail.PlanItemId
                      AND mrprundetail.planskuid = TempMRPRunDetail.Planskuid
                     --and TempMRPRunDetail.(SCHEDULEDRECEIPTS)>0
                     ),
               MItem item,
               MItemOU itemou
        WHERE  1 <> 1
               AND mrprundetail.RequiredPeriod = ':requiredperiod' -- param
               AND itemou.LowestLevelInBOM = :levelcode --param
               AND mrprundetail.MRPRunid =:mrprunid --:mrprunid
               AND itemou.MRPPlanMethod = :mrpplanmethod --:mrpplanmethod
               AND mrprundetail.NetRequirement >= 0 -- not reqd?
               AND mrprundetail.PlanItemId = item.itemId
               AND itemou.ItemId = item.itemId
               AND itemou.OUId =:ouid --param   
       --    and itemou.itemid=-1499999996
       ) x
WHERE
--(CSR-SR)  <= NR
( DetailCumulativeSCHEDULEDRECEIPTS - DetailSCHEDULEDRECEIPTS ) <= ( MRPNetRequirement ) 
";
                        string[] ParamSqlSafety = { "mrprunid", "levelcode", "mrpplanmethod", "requiredperiod", "previousdate", "ouid", "previousfromdate" };
                        object[] valueSqlSafety = { 0, 0, TypeOfRun, previousFromDate.ToString("yyyy/MM/dd"), previousFromDate.ToString("yyyy/MM/dd"), LoginDTO.WorkOUId, previousFromDate.ToString("yyyy/MM/dd") };
                        SqlSafety = CommonFunctionFrameDAL.ChangedByNamedParam(SqlSafety, ParamSqlSafety, valueSqlSafety);
                        IGenericLazyLoadingFrameDAL.ExceuteQuery(SqlSafety, LoginDTO, null);
                        IGenericLazyLoadingFrameDAL.Commit();
                    }
                }
                #endregion

                #region Bom Explosion starts level wise
                // Levels are processed from 0 upward because each pass writes its planned releases
                // to MMASTERSCHEDULEDETAIL with MRPRUNID -1, and those rows are read as demand by
                // the pass whose level matches the child item's LOWESTLEVELINBOM.
                for (int CurrentLevel = 0; CurrentLevel <= MaxLevel; CurrentLevel++)
                {
                    iLogFrameDAL.WriteLogUsingLoginDTO(LogFinalPath, LoginDTO.DatabaseName + "-" + LoginDTO.UserCode + ".txt", System.DateTime.Now.ToString() + " : Processing For Level>>" + CurrentLevel.ToString(), false, LoginDTO);

                    // Forecast consumption for level 0 runs once here before its netting; for
                    // every later level the same update runs at the end of the previous pass, with
                    // levelcode CurrentLevel + 1.
                    if (CurrentLevel == 0)
                    {
                        #region Initial updation for MDS

                        #region Distribute Forecast
                        string[] ParamLevelCode = { "levelcode", "ouid" };
                        object[] valueLevelCode = { 0, LoginDTO.WorkOUId };
                        IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                        // Consumes each item's SOURCETYPE 0 rows against that item's total
                        // SOURCETYPE 1 balance in SLNO order. cumforecast is the running sum of
                        // SOURCETYPE 0 balances up to the row; the row keeps cumforecast minus the
                        // order total, clamped to 0 and to its own balance, and the rest goes to
                        // Consumedquantity. Example: rows of 100 and 100 with orders of 150: row 1
                        // has cum 100, -50, balance 0, consumed 100; row 2 has cum 200, 50,
                        // balance 50, consumed 50. With no SOURCETYPE 1 rows orderquantity is
                        // null, both WHENs are unknown and the ELSE keeps the full balance.
                        string SqlUpdatePendingQItem = @"update 
MMASTERSCHEDULEDETAIL 
set 
  Consumedquantity=BALANCEQUANTITY-sub.Pendingforcast,
  BALANCEQUANTITY=sub.Pendingforcast
  from (
select
a.masterscheduledetailid,slno,itemid,dateto,a.orderquantity,
   CASE WHEN ((cumforecast - orderquantity) <= 0) then 0
        WHEN ((cumforecast - orderquantity) <= a.balancequantity)  then (cumforecast-orderquantity)
        ELSE  a.balancequantity   END  Pendingforcast
from
(
Select a.*  ,
(select sum(cum.balancequantity) cumforecast  from MMASTERSCHEDULEDETAIL cum where cum.SOURCETYPE=0 and a.itemid=cum.itemid and cum.slno<=a.slno) cumforecast,
ord.orderquantity
From
MMASTERSCHEDULEDETAIL a
left outer join  
    (select itemid,sum(balancequantity) orderquantity from MMASTERSCHEDULEDETAIL b where b.SOURCETYPE=1 group by itemid ) ord
on (a.itemid=ord.itemid),
MITEM b,MItemOu itemou
where a.itemid=b.ITEMID  and b.LOWESTLEVELINBOM=:levelcode and b.ItemId=itemou.ItemId and itemou.OuId=:ouid
and a.SOURCETYPE=0
) a 
)sub
where sub.MASTERSCHEDULEDETAILID=MMASTERSCHEDULEDETAIL.MASTERSCHEDULEDETAILID
";
                        SqlUpdatePendingQItem = CommonFunctionFrameDAL.ChangedByNamedParam(SqlUpdatePendingQItem, ParamLevelCode, valueLevelCode);
                        IGenericLazyLoadingFrameDAL.ExceuteQuery(SqlUpdatePendingQItem, LoginDTO, null);
                        IGenericLazyLoadingFrameDAL.Commit();
                        #endregion
                        #endregion
                    }

                    #region Bom Explosion

                    #region Getting item from MDS
                    iLogFrameDAL.WriteLogUsingLoginDTO(LogFinalPath, LoginDTO.DatabaseName + "-" + LoginDTO.UserCode + ".txt", System.DateTime.Now.ToString() + " : Inserting TMRPRUNDETAILS FOR Lowest Level>>" + CurrentLevel.ToString(), false, LoginDTO);
                    // IsTransactionBeginRequired is set to 2 around each insert block and reset to
                    // 0 after its commit; it travels on LoginDTO, which the DAL built in between
                    // receives.
                    LoginDTO.IsTransactionBeginRequired = 2;

                    #region FROM ESTIMATION
                    IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    // Reserves a block of MASTERSCHEDULEDETAIL numbers sized as the MBOMDetail row
                    // count plus 1000; the insert builds its ids as StartNumber plus ROW_NUMBER
                    // ordered by item.
                    int BomCount = IGenericLazyLoadingFrameDAL.TotalCountSql("Select count(*) from MBOMDetail", LoginDTO, true);
                    AutoNumberDTO autoNumberMasterScheduleDetail = IGenericLazyLoadingFrameDAL.GetNumber(BomCount + 1000, "MASTERSCHEDULEDETAIL", LoginDTO);


                    string[] ParamscheduleDtl = { "autoid", "masterscheduledetailid", "mrprunid", "levelcode", "mrpplanmethod", "ismakeorbuy", "ouid", "userid" ,"masterplanmethod"};
                    object[] valuescheduleDtl = { autoNumberMasterScheduleDetail.StartNumber, MasterScheduleId, MrpRunNumber, CurrentLevel, TypeOfRun, TypeOfRun, LoginDTO.WorkOUId, LoginDTO.UserId,MasterPlanMethod };
                    // Template explosion: for pending schedule rows (MRPRUNID -1) whose item at
                    // this level is a template (ItemorTemplate 1) with BOM type 1 to 3, adds one
                    // row per child returned by FNTEMPLATEBOMWITHITEMLEVEL that is valid on the
                    // row's DATETO. Child quantity is FINALQUANTITY times the parent's
                    // BALANCEQUANTITY, so 3 per unit on a balance of 20 gives 60 in every quantity
                    // column. Both branches of the MRPRUNID CASE give -1, so the new rows stay
                    // pending demand. SLNO continues after the schedule's current row count, and
                    // :masterscheduledetailid receives MasterScheduleId.
                    SqlString = " insert into MMASTERSCHEDULEDETAIL (MASTERSCHEDULEDETAILID,MASTERSCHEDULEID,SLNO,ITEMID,SKUID,SOURCETYPE,\r\n  SOURCEOBJECTTYPEID,SOURCEOBJECTID,DATEFROM,DATETO,DAYS,DAILYQUANTITY,TOTALQUANTITY,PLANNEDQUANTITY,\r\n  BALANCEQUANTITY,PARTYID,ALLOCATIONID,TASKID,REMARKS,RELIEF,CONSUMEDQUANTITY,REFERENCENUMBER,REFERENCEDATE,MRPRUNID,CREATEDBYID,CREATEDON,MODIFIEDBYID,MODIFIEDON)\r\nselect \r\n(:autoid+ ROW_NUMBER () OVER(ORDER BY a.itemid ))  as MASTERSCHEDULEDETAILID,\r\n:masterscheduledetailid as MASTERSCHEDULEID,\r\n((select count(*) from MMASTERSCHEDULEDETAIL where masterscheduleid=:masterscheduledetailid) +  ROW_NUMBER () OVER(ORDER BY a.itemid ))  as SLNO,\r\nbomdetail.ITEMID as ITEMID,\r\nbomdetail.SKUID as SKUID,\r\n5  as SOURCETYPE,\r\n-1899999573 as  SOURCEOBJECTTYPEID,\r\nbomdetail.ParentItemId as SOURCEOBJECTID,\r\na.DATETO as DATEFROM,\r\na.DATETO as DATETO,\r\n1 as DAYS,\r\nbomdetail.FINALQUANTITY*a.BALANCEQUANTITY  as DAILYQUANTITY,\r\nbomdetail.FINALQUANTITY*a.BALANCEQUANTITY  as TOTALQUANTITY,\r\nbomdetail.FINALQUANTITY*a.BALANCEQUANTITY  as PLANNEDQUANTITY,\r\nbomdetail.FINALQUANTITY*a.BALANCEQUANTITY  as BALANCEQUANTITY,\r\n-1 as PARTYID,\r\n-1 as ALLOCATIONID,\r\n-1 as TASKID,\r\n'Template BOM Explosion For Item Code :'+b.ITEMCODE+ ' and Item Name :'+b.ITEMNAME as REMARKS,\r\n0 as RELIEF,\r\n0 as CONSUMEDQUANTITY\r\n, '' as REFERENCENUMBER,'1899-01-01' as REFERENCEDATE, case when bomdetailitemou.MRPPLANMETHOD=0 then -1 else -1 end as MRPRUNID,:userid as CREATEDBYID,getdate() CREATEDON,:userid as MODIFIEDBYID, getdate() MODIFIEDON\r\n      from\r\n            MMASTERSCHEDULEDETAIL a ,MITEM b,MItemOu itemou, FNTEMPLATEBOMWITHITEMLEVEL (:ouid,:levelcode)  bomdetail,Mitemou bomdetailitemou\r\n            where 1=1\r\n             and a.ITEMID=b.ITEMID\r\n             and b.ItemId=itemou.Itemid\r\n             and itemou.Ouid=:ouid\r\n             and itemou.LOWESTLEVELINBOM=:levelcode\r\n             and itemou.MRPPLANMETHOD=:mrpplanmethod\r\n             and itemou.MASTERPLANMETHOD=:masterplanmethod--MRP\r\n             and a.MRPRUNID=-1\r\n             --and a.PLANNEDORDERRELEASES<>0 \r\n             --and a.REQUIREDPERIOD=:requiredperiod\r\n             and bomdetailitemou.Itemid=bomdetail.Itemid and bomdetailitemou.Ouid=:ouid\r\n             and itemou.BOMTYPE in(1,2,3)--1.STANDARD,2.NONSTANDARD,3.STANDARDPROCESSWISE \r\n             and bomdetail.FROMDATE<= a.DATETO and  bomdetail.TODATE>=a.DATETO\r\n              and bomdetail.parentitemid=a.itemid and itemou.ItemorTemplate=1 \r\n";
                    SqlString = CommonFunctionFrameDAL.ChangedByNamedParam(SqlString, ParamscheduleDtl, valuescheduleDtl);
                    IGenericLazyLoadingFrameDAL.ExceuteQuery(SqlString, LoginDTO, null);
                    IGenericLazyLoadingFrameDAL.Commit();
                    LoginDTO.IsTransactionBeginRequired = 0;
                    #endregion
                    #region ACTUAL FROM MDS
                    LoginDTO.IsTransactionBeginRequired = 2;

                    IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                    // Builds this level's daily grid: each itemou row at the level, plan method
                    // and master plan method that has pending non-zero demand for a non-template
                    // item in this MRP's schedule is crossed with every datetally date from
                    // :previousfromdate to :todate. The il join plus the matching WHERE condition
                    // keep only items that have such demand. Gross requirement lands on its own
                    // date; demand dated before :fromdate moves to :previousfromdate, and demand
                    // after :todate finds no grid date and is dropped. Example with a window of
                    // the 10th to the 20th: a due date of the 5th lands on the 10th, the 15th
                    // stays, the 25th is not carried.
                    SqlString = @"insert into TMRPRUNDETAILS
(
MRPRUNDETAILID,
MRPRUNID,
SLNO,
DEMANDTYPE,
PLANITEMID,
PLANSKUID,
LEVEL,
LOWLEVELCODE,
REQUIREDPERIOD,
TOTALGROSSREQUIREMENT,
INDEPENDENTPLANDEMAND,
INDEPENDENTCUSTOMERORDER,
DEPENDENTPLANDEMAND,
DEPENDENTCUSTOMERORDER,
ALLOCATION,
SCHEDULEDRECEIPTS,
PROJECTEDSOH,
NETREQUIREMENT,
PLANNEDORDERRECEIPTS,
PLANNEDORDERRELEASES,
SOH,
WIP,
LEADTIME,
PLANNEDCHANGES, 
SCHEDULEDMATERIALPENDING,
SCHEDULEDMATERIALPENDINGRELEASE
)
select
    (Select COUNT(*) from TMRPRUNDETAILS where MRPRUNID=:mrprunid) +ROW_NUMBER () OVER(ORDER BY itemou.ItemId,case when il.skuid is null then -1 else il.skuid end,a.d )+(:mrprunid)
    ,:mrprunid  as MRPRUNID
    ,(Select COUNT(*) from TMRPRUNDETAILS where MRPRUNID=:mrprunid) +ROW_NUMBER () OVER(ORDER BY itemou.ItemId,case when il.skuid is null then -1 else il.skuid end,a.d  )
    ,0  as DemandType    
    ,itemou.itemid as ItemId
    , case when il.skuid is null then -1 else il.skuid end  as SkuId
    ,1 as Level
    ,:levelcode  as LevelCode
    ,a.d
    ,isnull(case when a.d=B.DATETO then b.grossrequirement else 0 end,0) as GrossRequirement 
    , 0 as INDEPENDENTPLANDEMAND
    , 0  as INDEPENDENTCUSTOMERORDER
    , 0  as DEPENDENTPLANDEMAND
    , 0  as DEPENDENTCUSTOMERORDER
    ,isnull(alloc.AllocationQuantity,0) as AllocationQunatity
    ,isnull(schrec.SchedulePending,0) as ScheduleReceipt
    ,0 as ProjectdSOH
    ,0 as NETREQUIREMENT
    ,0 as PLANNEDORDERRECEIPTS
    ,0 as PLANNEDORDERRELEASES
    ,case when :includestockintransit=1 then case when :includestocksoh=0 then  isnull(Stock.OPSOH,0) else 0 end  else isnull(Stock.OPSOH,0)+isnull(StockinTransit.QUANTITY,0)   end    as OpeningStock
    ,case when :includestockintransit=1 then  0  else  isnull(StockinTransit.QUANTITY,0)   end as WIP
    ,isnull(il.LEADTIME,0) as   LEADTIME
    ,0 as  PLANNEDCHANGES 
    ,isnull(schmatpending.SchedulePending,0) as SCHEDULEDMATERIALPENDING
    ,0 as SCHEDULEDMATERIALPENDINGRELEASE
from
   MitemOu itemou left outer join
   datetally a  on (1=1) left outer join 
 (select
       distinct a.itemid,a.skuid,b.LEADTIME
  from
       mmasterscheduledetail a ,  MITEMOU  b,MMRP c,Mitemou d 
  where
      a.itemid=b.itemid
 and a.MASTERSCHEDULEID=c.MASTERSCHEDULEID 
 and c.OUID=b.OUID
   and c.MRPID=:mrpid 
 and a.itemid=d.itemid
 and c.OUID=d.OUID
 and d.itemortemplate=0
      and a.BalanceQuantity <>0
and  b.MRPPlanMethod=:mrpplanmethod
and b.MASTERPLANMETHOD=:masterplanmethod--MRP
AND B.OUID=:ouid
      and b.lowestlevelinbom = :levelcode and  a.ITEMID<>-1
      and a.MRPRUNID=-1
group by
    a.itemid,a.skuid,b.LEADTIME) il on (1=1 and  il.itemid=itemou.itemid)   
left outer join   
(
select
     a.itemid,a.skuid, case when  a.dateto between ':fromdate' and ':todate' then a.dateTo else  case when  a.dateto<':todate' then ':previousfromdate' else a.Dateto end  end  as  Dateto  
,sum( a.BalanceQuantity )  GrossRequirement  
 from
    mmasterscheduledetail a , MITEMOU  b,MMRP c,Mitemou d 
where
    a.itemid=b.itemid
    and a.BalanceQuantity <>0
    AND B.OUID=:ouid
    and a.MASTERSCHEDULEID=c.MASTERSCHEDULEID 
    and a.itemid=d.itemid
    and d.itemortemplate=0
    and c.OUID=b.OUID
    and c.OUID=d.OUID
    and c.MRPID=:mrpid 
    and  b.MRPPlanMethod=:mrpplanmethod
    and b.MASTERPLANMETHOD=:masterplanmethod--MRP
    and b.lowestlevelinbom = :levelcode
    and   a.MRPRUNID=-1
   -- and  a.sourcetype not in( 6)
group by
    a.itemid,a.skuid,case when  a.dateto between ':fromdate' and ':todate' then a.dateTo else  case when  a.dateto<':todate' then ':previousfromdate' else a.Dateto end  end 
) B on (a.D=B.DATETO and il.itemid=b.itemid and il.skuid=b.skuid)
left outer join
(select
   a.itemid,a.skuid,sum(quantity) OPSOH
 from
   tstockposition  a,Mstore b,MITEMOu c 
 where
     1=1 and a.storeid=b.storeid and b.ISPLANNING=0--only include planning will consider for SOH
     and a.ItemId=c.ItemId and c.ouid=:ouid and a.ouid=c.ouid and c.ISSTOCKPOSTING=0--only Item Stock Posting Yes need to calculate stock
 and a.ouid=:ouid and a.ouid=b.ouid
 group by
    a.itemid,a.skuid) Stock on (il.itemid=Stock.itemid and il.skuid=stock.skuid)
left outer join
(
Select
   a.ItemId,
   a.skuid,
   case when a.ScheduleDate <=GETDATE() then GETDATE() else  a.ScheduleDate end ScheduleDate,
   sum(CASE WHEN ((CUM_Schedule - Received) <= 0) then 0
          WHEN ((CUM_Schedule - Received) <= ScheduleQuantity)  then (CUM_Schedule-Received)
        ELSE  ScheduleQuantity   END)  SchedulePending
 From (
   Select 
    a.itemid, 
    a.skuid,
   (a.Quantity - b.PendingQuantity) as Received,
   case when S.ScheduleDate IS null then a.PendingDate  else  s.ScheduleDate end ScheduleDate,
   case when S.ScheduleQuantity IS null then b.pendingquantity+b.Pendingotherquantity  else  s.ScheduleQuantity end ScheduleQuantity,
   isnull((Select SUM(cs.Schedulequantity)  From TMMSCHEDULE cs  Where (cs.DocumentDetailId = s.DocumentDetailId and cs.SlNo <= s.SlNo)),a.Quantity)  as CUM_Schedule
from
  vwallocation a left outer join
  TMMSCHEDULE S  on ( A.objectid = S.DOCUMENTDETAILID and a.objecttypeid=-1899997854),
  tpendingallocation b, mbiztransactiontype c
where
  a.allocationid=b.allotedallocationid
  and a.AllocationNature in ( 1) --Only Stock
  and a.ALLOCATIONTYPE in ( 0) --Only New
  and a.biztransactiontypeid=c.biztransactiontypeid
  and c.biztransactionclassid  in (-1499999975,-1399999841,-1399999916,-1799999919,-1799999910,-1499999974,-1399999908,-1799999918,-1399999941,-1399999945,-1399999944,-1399999943,-1399999942,-1399999940)    --''Po,Purchase Contract,Wo,Pr,Inpection,PoMIN,Sub Contract Indent,MIN And Inspection,SubContract Inspection,SubContract Order,Subcontractor DC,Subcontract MIN,SubContract MIN and Inspection,SubContract Rework DC 
  and c.INCLUDEFORPLANNING=0 --only Include for planning Type should load
  and a.status in(0,1) --only active and Pending
  and a.ouid =:ouid
  and  a.OutputType=1 --output
 ) as A
group by
  Itemid,skuid,case when a.ScheduleDate <=GETDATE() then GETDATE() else  a.ScheduleDate end
) Schrec  on (a.d=  case when CONVERT (DATE,schrec.scheduledate) between ':fromdate' and ':todate' then CONVERT (DATE,schrec.scheduledate)  else   case when CONVERT (DATE,schrec.scheduledate) <':todate' then ':previousfromdate' else CONVERT (DATE,schrec.scheduledate) end   end  and il.itemid=schrec.itemid and il.skuid=schrec.skuid)
left outer join
(
Select
   a.ItemId,
   a.skuid,
   case when a.ScheduleDate <=GETDATE() then GETDATE() else  a.ScheduleDate end ScheduleDate,
   sum(CASE WHEN ((CUM_Schedule - Received) <= 0) then 0
          WHEN ((CUM_Schedule - Received) <= ScheduleQuantity)  then (CUM_Schedule-Received)
        ELSE  ScheduleQuantity   END)  SchedulePending
 From (
   Select 
    a.itemid, 
    a.skuid,
   (a.Quantity - b.PendingQuantity) as Received,
   case when S.ScheduleDate IS null then a.PendingDate  else  s.ScheduleDate end ScheduleDate,
   case when S.ScheduleQuantity IS null then a.Quantity  else  s.ScheduleQuantity end ScheduleQuantity,
   isnull((Select SUM(cs.Schedulequantity)  From TMMSCHEDULE cs  Where (cs.DocumentDetailId = s.DocumentDetailId and cs.SlNo <= s.SlNo)),a.Quantity)  as CUM_Schedule
from
  vwallocation a left outer join
  TMMSCHEDULE S  on ( A.objectid = S.DOCUMENTDETAILID and a.objecttypeid=-1899997854),
  tpendingallocation b, mbiztransactiontype c
where
  a.allocationid=b.allotedallocationid
  and a.AllocationNature in ( 1) --Only Stock
  and a.ALLOCATIONTYPE in ( 0) --Only New
  and a.biztransactiontypeid=c.biztransactiontypeid
  and c.biztransactionclassid  in ( -1399999916,-1399999945,-1399999908)    -- Wo , SubConOrd,Subcontract Indent(after discussiong with Dana Lee added on 02 Feb 2023)
  and c.INCLUDEFORPLANNING=0 --only Include for planning Type should load
  and a.status in(0,1) --only active and Pending
  and a.ouid =:ouid
  and  a.OutputType=  0 --Input
 ) as A
group by
  Itemid,skuid,case when a.ScheduleDate <=GETDATE() then GETDATE() else  a.ScheduleDate end
) Schmatpending  on (a.d=  case when CONVERT (DATE,Schmatpending.scheduledate) between ':fromdate' and ':todate' then CONVERT (DATE,Schmatpending.scheduledate)  else   case when CONVERT (DATE,Schmatpending.scheduledate) <':todate' then ':previousfromdate' else CONVERT (DATE,Schmatpending.scheduledate) end   end  and il.itemid=Schmatpending.itemid and il.skuid=Schmatpending.skuid)
left outer join
(
Select
    c.itemid,c.skuid,a.expectedfirstdeliverydate , sum(PEND.PENDINGQUANTITY) as AllocationQuantity
from
   TINDENT a ,TINDENTDETAIL b,TINDENTMATERIAL c,TALLOCATION E
,   tPENDINGALLOCATION PEND
where  1=1
AND a.INDENTID=b.INDENTID
AND b.INDENTDETAILID=c.INDENTDETAILID
AND b.RELEASESTATUS=3
AND A.INDENTID=E.OBJECTHEADERID
AND C.INDENTMATERIALID=E.OBJECTID
AND E.ALLOCATIONID=PEND.ALLOTEDALLOCATIONID
AND E.OBJECTHEADERTYPEID=-1899997569
AND E.OBJECTTYPEID=-1899997494
AND C.TYPEOFDATA=2
and a.ouid = :ouid
  group by
c.ITEMID, c.SKUID,a.expectedfirstdeliverydate
) Alloc   on (a.d=expectedfirstdeliverydate and il.itemid=alloc.itemid and il.skuid=alloc.skuid)
left outer join
(
SELECT Sum(mmdetail.GOODQUANTITY) Quantity,
        mmdetail.ITEMID,
        mmdetail.SKUID
FROM   TMMHEAD mmhead,
       TMMDETAIL mmdetail,
       MBIZTRANSACTIONTYPE biztype,
       MITEMOU item
WHERE  mmhead.Documentid = mmdetail.DOCUMENTID
       AND mmhead.BIZTRANSACTIONTYPEID = biztype.BIZTRANSACTIONTYPEID
       AND mmdetail.ITEMID = item.ITEMID
       AND mmhead.OUID = item.OUID
       AND biztype.BIZTRANSACTIONCLASSID = -1799999904 --sales invoice 
       AND mmhead.OUID =:ouid
       and mmhead.MATERIALRECEIPTSTATUS IN(1) 
       AND item.ISSTOCKPOSTING IN( 0 )
       AND mmhead.Status IN ( 0, 1 )
       --AND mmhead.DOCUMENTDATE >= ':fromdate'
       AND mmhead.DOCUMENTDATE >= DATEADD(mm, DATEDIFF(mm, 0,':fromdate'), 0)--first day of a month
       AND mmhead.DOCUMENTDATE <= ':todate'
GROUP  BY mmdetail.ITEMID, mmdetail.SKUID 
 ) StockinTransit   on (StockinTransit.ItemId=itemou.itemid and StockinTransit.SKUID=il.skuid and a.d=':fromdate'  )--To put in First Line
where   a.d between ':previousfromdate'  and ':todate' 
and itemou.ouid=:ouid
--and itemou.itemid=-1299999977
and  itemou.MRPPlanMethod=:mrpplanmethod
and itemou.MASTERPLANMETHOD=:masterplanmethod--MRP
and itemou.lowestlevelinbom =:levelcode
 and  il.itemid=itemou.itemid
and itemou.itemid is not null  
";
                    // Maps IncludeStockInTransit to the SQL flag in reverse: on gives 0, off gives
                    // 1. With 0, SOH is planning-store stock plus the StockinTransit quantity and
                    // WIP holds that quantity, but the StockinTransit join also needs a.d =
                    // :fromdate, so only the first day gets it. With 1, WIP is 0 and SOH follows
                    // :includestocksoh. Example: stock 40 and 15 in transit give SOH 55 and WIP 15
                    // on the first day and SOH 40 on later days. Only the first day's SOH drives
                    // the netting, since later days take the previous day's projected stock.
                    int inculdestockintransit = 1;
                    if (IncludeStockInTransit)
                    {
                        inculdestockintransit = 0;
                    }
                    string[] ParamSqlRunDetail = { "mrprunid", "levelcode", "ouid", "todate", "mrpplanmethod", "mrpid", "fromdate", "previousfromdate", "includestockintransit", "includestocksoh", "masterplanmethod" };
                    // Row keys are the run's existing detail count plus ROW_NUMBER ordered by
                    // item, SKU (-1 when none) and date, with MrpRunNumber added on top for
                    // MRPRUNDETAILID; SLNO uses the same count without that offset. LOWLEVELCODE
                    // is stored as CurrentLevel, which the count check and the safety query read
                    // back.
                    object[] valueSqlRunDetail = { MrpRunNumber, CurrentLevel, LoginDTO.WorkOUId, ToDate.ToString("yyyy/MM/dd"), TypeOfRun, MRPId, FromDate.ToString("yyyy/MM/dd"), previousFromDate.ToString("yyyy/MM/dd"), inculdestockintransit, IncludeSoftReserved, MasterPlanMethod };
                    // Quoted placeholders such as ':fromdate' become date literals in yyyy/MM/dd
                    // form once the values are written into the text.
                    SqlString = CommonFunctionFrameDAL.ChangedByNamedParam(SqlString, ParamSqlRunDetail, valueSqlRunDetail);
                    IGenericLazyLoadingFrameDAL.ExceuteQuery(SqlString, LoginDTO, null);
                    IGenericLazyLoadingFrameDAL.Commit();
                    LoginDTO.IsTransactionBeginRequired = 0;
                    #endregion
                    iLogFrameDAL.WriteLogUsingLoginDTO(LogFinalPath, LoginDTO.DatabaseName + "-" + LoginDTO.UserCode + ".txt", System.DateTime.Now.ToString() + " : Inserted TMRPRUNDETAILS FOR Lowest Level>>" + CurrentLevel.ToString(), false, LoginDTO);
                    #region Check atleast one row should inserted for atleast one Master Item for each level

                    IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    // Counts the rows just inserted for this level and run; the level and run id
                    // are concatenated into the SQL as integers instead of going through
                    // ChangedByNamedParam.
                    int RunDetailLevelCount = IGenericLazyLoadingFrameDAL.TotalCountSql("select count(*) from TMRPRUNDETAILS where LOWLEVELCODE=" + CurrentLevel.ToString() + " and MRPRUNID=" + MrpRunNumber.ToString(), LoginDTO, true);
                    IGenericLazyLoadingFrameDAL.Commit();
                    // A level with no rows skips everything to the end of its pass, including the
                    // forecast consumption for CurrentLevel + 1 at the end of this block, and the
                    // loop moves on to the next level.
                    if (RunDetailLevelCount > 0)
                    {
                        #endregion
                        #region Calc Net Requirment and Planned Order Receipt
                        // squeezeLotSize is 1 when lot sizing is off. Both pairs of expressions
                        // start from the same net figure: gross - SOH - (scheduled receipts +
                        // planned changes) + allocation + safety stock, giving 0 when that is not
                        // positive.
                        int squeezeLotSize = 0;
                        string CalcNetReqiurements = "";
                        string CalcNetReqiurementsFirst = "";
                        if (IncludeLotSize == false)
                        {
                            squeezeLotSize = 1;
                            // Without lot sizing the order is the net figure, raised to
                            // MINIMUMORDERQUANTITY when smaller. Example: net 23 with a minimum of
                            // 50 gives 50, net 80 gives 80, net -5 gives 0. Safety stock counts
                            // only when :includesafetystock is 0: SAFETYSTOCKMETHOD 0 adds
                            // SAFETYDAYS as a quantity, and any other method adds CEILING(average
                            // daily gross × SAFETYDAYS).
                            CalcNetReqiurements = @"   case when (a.TOTALGROSSREQUIREMENT-a.SOH-(a.SCHEDULEDRECEIPTS+a.PLANNEDCHANGES)+a.ALLOCATION+
              (case when :includesafetystock=0 then case when b.SAFETYSTOCKMETHOD=0  then b.SAFETYDAYS else CEILING(safety.Safetydaysquantity*b.SAFETYDAYS) end else 0 end))<=0 
    then
    0 
   else  
          case when b.MINIMUMORDERQUANTITY>= (a.TOTALGROSSREQUIREMENT-a.SOH-(a.SCHEDULEDRECEIPTS+a.PLANNEDCHANGES)+a.ALLOCATION+
                (case when :includesafetystock=0 then case when b.SAFETYSTOCKMETHOD=0  then b.SAFETYDAYS else CEILING(safety.Safetydaysquantity*b.SAFETYDAYS) end else 0 end))
               then   b.MINIMUMORDERQUANTITY
           else  
           (a.TOTALGROSSREQUIREMENT-a.SOH-(a.SCHEDULEDRECEIPTS+a.PLANNEDCHANGES)+a.ALLOCATION+
           (case when :includesafetystock=0 then case when b.SAFETYSTOCKMETHOD=0  then b.SAFETYDAYS else CEILING(safety.Safetydaysquantity*b.SAFETYDAYS) end else 0 end))   end  
   end as numeric(18,4)";

                            // Same rule, but stock is read from r.projectedsoh, the previous day's
                            // projected stock in the recursive CTE, and the daily average comes
                            // from the alias safety1.
                            CalcNetReqiurementsFirst = @" case when (a.TOTALGROSSREQUIREMENT-r.projectedsoh-(a.SCHEDULEDRECEIPTS+a.PLANNEDCHANGES)+a.ALLOCATION+
        (case when :includesafetystock=0 then case when b.SAFETYSTOCKMETHOD=0  then b.SAFETYDAYS else CEILING(safety1.Safetydaysquantity*b.SAFETYDAYS) end else 0 end))<=0 
 then
   0
else  
        case when b.MINIMUMORDERQUANTITY>= (a.TOTALGROSSREQUIREMENT-r.projectedsoh-(a.SCHEDULEDRECEIPTS+a.PLANNEDCHANGES)+a.ALLOCATION+
           (case when :includesafetystock=0 then case when b.SAFETYSTOCKMETHOD=0  then b.SAFETYDAYS else CEILING(safety1.Safetydaysquantity*b.SAFETYDAYS) end else 0 end))
        then  
            b.MINIMUMORDERQUANTITY
         else  
            (a.TOTALGROSSREQUIREMENT-r.projectedsoh-(a.SCHEDULEDRECEIPTS+a.PLANNEDCHANGES)+a.ALLOCATION+
            (case when :includesafetystock=0 then case when b.SAFETYSTOCKMETHOD=0  then b.SAFETYDAYS else CEILING(safety1.Safetydaysquantity*b.SAFETYDAYS) end else 0 end)) 
         end  
 end  as  numeric(18,4)";
                        }
                        else
                        {
                            // With lot sizing, a LOTSIZE of 0 falls back to the minimum-order
                            // rule; otherwise a net figure that is an exact multiple of LOTSIZE is
                            // kept and any other is rounded up to the next multiple, with
                            // MINIMUMORDERQUANTITY not applied. Example: net 23 with lot 10 gives
                            // 30, net 40 gives 40, and net 23 with lot 0 and minimum 50 gives 50.
                            CalcNetReqiurements = @"   case when (a.TOTALGROSSREQUIREMENT-a.SOH-(a.SCHEDULEDRECEIPTS+a.PLANNEDCHANGES)+a.ALLOCATION+
(case when :includesafetystock=0 then case when b.SAFETYSTOCKMETHOD=0  then b.SAFETYDAYS else CEILING(safety.Safetydaysquantity*b.SAFETYDAYS) end else 0 end))<=0 then
   0
else  
  case when b.lotsize=0 then case when b.MINIMUMORDERQUANTITY>= (a.TOTALGROSSREQUIREMENT-a.SOH-(a.SCHEDULEDRECEIPTS+a.PLANNEDCHANGES)+a.ALLOCATION+
(case when :includesafetystock=0 then case when b.SAFETYSTOCKMETHOD=0  then b.SAFETYDAYS else CEILING(safety.Safetydaysquantity*b.SAFETYDAYS) end else 0 end))
then   b.MINIMUMORDERQUANTITY
else  
  (a.TOTALGROSSREQUIREMENT-a.SOH-(a.SCHEDULEDRECEIPTS+a.PLANNEDCHANGES)+a.ALLOCATION+
  (case when :includesafetystock=0 then case when b.SAFETYSTOCKMETHOD=0  then b.SAFETYDAYS else CEILING(safety.Safetydaysquantity*b.SAFETYDAYS) end else 0 end))  end  else CASE when
  (a.TOTALGROSSREQUIREMENT-a.SOH-(a.SCHEDULEDRECEIPTS+a.PLANNEDCHANGES)+a.ALLOCATION+
  (case when :includesafetystock=0 then case when b.SAFETYSTOCKMETHOD=0  then  b.SAFETYDAYS else   CEILING(safety.Safetydaysquantity*b.SAFETYDAYS) end else 0 end)
)%b.LOTSIZE=0 then(a.TOTALGROSSREQUIREMENT-a.SOH-(a.SCHEDULEDRECEIPTS+a.PLANNEDCHANGES)+a.ALLOCATION+(case when :includesafetystock=0 then case when
b.SAFETYSTOCKMETHOD=0  then b.SAFETYDAYS else CEILING(safety.Safetydaysquantity*b.SAFETYDAYS) end else 0 end)) else b.LOTSIZE*(CEILING((a.TOTALGROSSREQUIREMENT-a.SOH-
(a.SCHEDULEDRECEIPTS+a.PLANNEDCHANGES)+a.ALLOCATION+(case when :includesafetystock=0 then case when b.SAFETYSTOCKMETHOD=0  then b.SAFETYDAYS else CEILING(safety.Safetydaysquantity*b.SAFETYDAYS) end else
0 end))/b.LOTSIZE)) end  end   end as numeric(18,4)";

                            // Lot-sized form of the rule that reads r.projectedsoh and safety1,
                            // with the same rounding as the expression above.
                            CalcNetReqiurementsFirst = @"   case when (a.TOTALGROSSREQUIREMENT-r.projectedsoh-(a.SCHEDULEDRECEIPTS+a.PLANNEDCHANGES)+a.ALLOCATION+
(case when :includesafetystock=0 then case when b.SAFETYSTOCKMETHOD=0  then b.SAFETYDAYS else CEILING(safety1.Safetydaysquantity*b.SAFETYDAYS) end else 0 end))<=0 then
   0
else  
  case when b.lotsize=0 then case when b.MINIMUMORDERQUANTITY>= (a.TOTALGROSSREQUIREMENT-r.projectedsoh-(a.SCHEDULEDRECEIPTS+a.PLANNEDCHANGES)+a.ALLOCATION+
(case when :includesafetystock=0 then case when b.SAFETYSTOCKMETHOD=0  then b.SAFETYDAYS else CEILING(safety1.Safetydaysquantity*b.SAFETYDAYS) end else 0 end))
then   b.MINIMUMORDERQUANTITY
else  
  (a.TOTALGROSSREQUIREMENT-r.projectedsoh-(a.SCHEDULEDRECEIPTS+a.PLANNEDCHANGES)+a.ALLOCATION+
  (case when :includesafetystock=0 then case when b.SAFETYSTOCKMETHOD=0  then b.SAFETYDAYS else CEILING(safety1.Safetydaysquantity*b.SAFETYDAYS) end else 0 end))  end  else CASE when
  (a.TOTALGROSSREQUIREMENT-r.projectedsoh-(a.SCHEDULEDRECEIPTS+a.PLANNEDCHANGES)+a.ALLOCATION+
  (case when :includesafetystock=0 then case when b.SAFETYSTOCKMETHOD=0  then    b.SAFETYDAYS else  CEILING(safety1.Safetydaysquantity*b.SAFETYDAYS) end else 0 end)
)%b.LOTSIZE=0 then(a.TOTALGROSSREQUIREMENT-r.projectedsoh-(a.SCHEDULEDRECEIPTS+a.PLANNEDCHANGES)+a.ALLOCATION+(case when :includesafetystock=0 then case when
b.SAFETYSTOCKMETHOD=0  then b.SAFETYDAYS else CEILING(safety1.Safetydaysquantity*b.SAFETYDAYS) end else 0 end)) else b.LOTSIZE*(CEILING((a.TOTALGROSSREQUIREMENT-r.projectedsoh-
(a.SCHEDULEDRECEIPTS+a.PLANNEDCHANGES)+a.ALLOCATION+(case when :includesafetystock=0 then case when b.SAFETYSTOCKMETHOD=0  then b.SAFETYDAYS else CEILING(safety1.Safetydaysquantity*b.SAFETYDAYS) end else
0 end))/b.LOTSIZE)) end  end   end  as  numeric(18,4)";
                        }


                        #region updating statistics for rmrpcte

                        IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                        // Refreshes optimizer statistics on TMRPRUNDETAILS right after this
                        // level's rows were inserted, so the recursive netting query is planned
                        // with current row counts.
                        IGenericLazyLoadingFrameDAL.ExceuteQuery("update statistics tmrprundetails", LoginDTO, null);
                        IGenericLazyLoadingFrameDAL.Commit();
                        #endregion

                        #region qury for net req



                        // Recursive CTE that nets each item and SKU day by day. The anchor takes
                        // the row on :fromdate with its own SOH; each recursive step joins the
                        // next day's row and uses the previous PROJECTEDSOH as its SOH.
                        // PROJECTEDSOH = SOH + receipts + changes - allocation + planned receipt -
                        // gross, floored at 0. Example with no receipts or safety: SOH 50 and
                        // gross 80 give net 30, receipt 30, projected 0; with minimum 50 the
                        // receipt is 50 and projected 20, so a next-day gross of 20 nets to 0.
                        // MAXRECURSION 0 lifts the 100-step default, so horizons past 100 days
                        // complete.
                        string SqlNetRequirement = @" with RMRP_cte as
(
Select
 a.PLANITEMID,
 a.PLANSKUID,
 a.REQUIREDPERIOD,
 b.LOWESTLEVELINBOM,
 b.MRPPLANMETHOD,
 a.TOTALGROSSREQUIREMENT,
 cast(a.soh as numeric(18,4)) soh,
 a.scheduledreceipts,
 a.plannedchanges,
 a.allocation,
 b.safetydays, 
 cast(   case when
       (a.TOTALGROSSREQUIREMENT-a.SOH-(a.SCHEDULEDRECEIPTS+a.PLANNEDCHANGES)+a.ALLOCATION+
       (case when :includesafetystock=0 then case when b.SAFETYSTOCKMETHOD=0  then b.SAFETYDAYS else CEILING(safety.Safetydaysquantity*b.SAFETYDAYS) end else 0 end) )>0 then
            (a.TOTALGROSSREQUIREMENT-a.SOH-(a.SCHEDULEDRECEIPTS +a.PLANNEDCHANGES)+a.ALLOCATION+
            (case when :includesafetystock=0 then case when b.SAFETYSTOCKMETHOD=0  then b.SAFETYDAYS else CEILING(safety.Safetydaysquantity*b.SAFETYDAYS) end else 0 end))
     else
        0
     end  as numeric(18,4)) as NetReq,
cast(
 :plannedorderreceiptrootrecursive
) as  PLANNEDORDERRECEIPTS,
cast(case when a.SOH+(a.SCHEDULEDRECEIPTS+a.PLANNEDCHANGES)-a.ALLOCATION+cast(:plannedorderreceiptrootrecursive )-a.TOTALGROSSREQUIREMENT<=0 then
   0 else
a.SOH+(a.SCHEDULEDRECEIPTS+a.PLANNEDCHANGES)-a.ALLOCATION+cast(:plannedorderreceiptrootrecursive)-a.TOTALGROSSREQUIREMENT end as numeric(18,4))  PROJECTEDSOH    --to use full expression for plannedreceipt
from
 TMRPRUNDETAILS a 
 left outer join  MITEMOU b  on(a.PLANITEMID=b.ITEMID) 
 left outer join TMRPACTION c on(a.MRPRUNDETAILID=c.MRPRUNDETAILID and b.BOMTYPE=5 )
 left outer join TNESTINGPLANDETAIL d on ( a.PLANITEMID=d.ITEMID and b.BOMTYPE=5 and d.NESTINGPLANID=b.NESTINGPLANID)
 ,#tmpsafety safety
where 1=1 and 
    a.RequiredPeriod=':fromdate'
AND B.OUID=:ouid
and b.LOWESTLEVELINBOM=:levelcode
and b.MRPPLANMETHOD=:mrpplanmethod
and b.MASTERPLANMETHOD=:masterplanmethod--MRP
and safety.Planitemid=a.Planitemid and safety.PLANSKUID=a.PLANSKUID 
AND A.MRPRUNID=:mrprunid
UNION ALL
Select
a.PLANITEMID,
a.PLANSKUID,
a.REQUIREDPERIOD,
b.LOWESTLEVELINBOM,
b.MRPPLANMETHOD,
a.TOTALGROSSREQUIREMENT,
cast(r.projectedsoh as numeric(18,4)) SOH,  
a.scheduledreceipts,
a.plannedchanges,
a.allocation,
b.safetydays, 
CAST( case when
(a.TOTALGROSSREQUIREMENT-r.projectedsoh-(a.SCHEDULEDRECEIPTS+a.PLANNEDCHANGES)+a.ALLOCATION+
(case when :includesafetystock=0 then case when b.SAFETYSTOCKMETHOD=0  then b.SAFETYDAYS else CEILING(safety1.Safetydaysquantity*b.SAFETYDAYS) end else 0 end) )>0 then
    (a.TOTALGROSSREQUIREMENT-r.projectedsoh-(a.SCHEDULEDRECEIPTS +a.PLANNEDCHANGES)+a.ALLOCATION+
    (case when :includesafetystock=0 then case when b.SAFETYSTOCKMETHOD=0  then b.SAFETYDAYS else CEILING(safety1.Safetydaysquantity*b.SAFETYDAYS) end else 0 end))
else
0
end as numeric(18,4)) as NetReq,
 cast(
:plannedorderreceiptrecursive
) as PLANNEDORDERRECEIPTS,
cast(
case when r.projectedsoh+(a.SCHEDULEDRECEIPTS+a.PLANNEDCHANGES)-a.ALLOCATION+ 
cast(
:plannedorderreceiptrecursive
) 
-a.TOTALGROSSREQUIREMENT<=0 then
   0 else
r.projectedsoh+(a.SCHEDULEDRECEIPTS+a.PLANNEDCHANGES)-a.ALLOCATION+
cast(
:plannedorderreceiptrecursive
) 
-a.TOTALGROSSREQUIREMENT end  as numeric(18,4)) PROJECTEDSOH    --to use full expression for plannedreceipt
from
 TMRPRUNDETAILS a, 
 #tmpsafety safety1,
 MITEMOU b  ,
 --TMRPACTION c ,
 --TNESTINGPLANDETAIL d,
 RMRP_cte  r
where 1=1
and (a.PLANITEMID=b.ITEMID) 
--and (a.MRPRUNDETAILID=c.MRPRUNDETAILID and b.BOMTYPE=5 )
--and (a.PLANITEMID=d.ITEMID and b.BOMTYPE=5 and d.NESTINGPLANID=b.NESTINGPLANID)
and a.RequiredPeriod= (r.requiredperiod+1)
and a.planitemid=r.planitemid
and a.planskuid=r.planskuid
and a.requiredperiod <=':todate'   --todate
AND B.OUID=:ouid
and b.LOWESTLEVELINBOM=:levelcode
and b.MRPPLANMETHOD=:mrpplanmethod
and b.MASTERPLANMETHOD=:masterplanmethod--MRP
and safety1.Planitemid=a.Planitemid and safety1.PLANSKUID=a.PLANSKUID
AND A.MRPRUNID=:mrprunid 
) 
select * into #RMRPCTE from RMRP_cte option (maxrecursion 0)
";
                        string[] ParamSqlNetRequirement = { "mrprunid", "levelcode", "mrpplanmethod", "previousfromdate", "fromdate", "todate", "ouid", "includesafetystock", "plannedorderreceiptrootrecursive", "plannedorderreceiptrecursive", "masterplanmethod" };
                        // Shared by the safety, netting, update and release statements; the two
                        // expression strings built above are passed as the values of the
                        // planned-receipt placeholders.
                        object[] valueSqlNetRequirement = { MrpRunNumber, CurrentLevel, TypeOfRun, previousFromDate.ToString("yyyy/MM/dd"), FromDate.ToString("yyyy/MM/dd"), ToDate.ToString("yyyy/MM/dd"), LoginDTO.WorkOUId, IncludeSafetyStock, CalcNetReqiurementsFirst, CalcNetReqiurements, MasterPlanMethod };
                        SqlNetRequirement = CommonFunctionFrameDAL.ChangedByNamedParam(SqlNetRequirement, ParamSqlNetRequirement, valueSqlNetRequirement);
                        // The inlined expressions bring their own :includesafetystock placeholders
                        // into the text, and these remain after the first pass; the second pass
                        // resolves them.
                        SqlNetRequirement = CommonFunctionFrameDAL.ChangedByNamedParam(SqlNetRequirement, ParamSqlNetRequirement, valueSqlNetRequirement);


                        // Builds #tmpsafety, the average gross requirement per daily row for each
                        // item and SKU at this level of the run: a total gross of 300 over 30 rows
                        // gives 10. The netting multiplies it by SAFETYDAYS for items whose
                        // SAFETYSTOCKMETHOD is not 0. Both halves of the CTE inner-join this
                        // table, so it has to exist before the netting query runs.
                        string SqlSafetydays1 = @"select 
           cast(SUM(TOTALGROSSREQUIREMENT) / COUNT(a.planitemid)as Numeric(18,4))   as Safetydaysquantity,a.PLANITEMID,a.Planskuid 
           into #tmpsafety 
           from  
           TMRPRUNDETAILS a ,MITEMOU b 
           where a.PLANITEMID=b.ITEMID 
           and b.OUID=:ouid
           and a.MRPRUNID=:mrprunid 
           and a.LOWLEVELCODE=:levelcode 
           --and a.PLANITEMID=-1899999921 
           group by a.PLANITEMID,a.Planskuid
";
                        // Uses the netting parameter set; of its names only :ouid, :mrprunid and
                        // :levelcode occur in this query.
                        SqlSafetydays1 = CommonFunctionFrameDAL.ChangedByNamedParam(SqlSafetydays1, ParamSqlNetRequirement, valueSqlNetRequirement);


                        // The safety table, the netting CTE and the update below run on one DAL
                        // instance because #tmpsafety and #RMRPCTE are local temp tables, which
                        // SQL Server keeps only for the session that created them. Nothing in this
                        // group is committed until after the update.
                        IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                        IGenericLazyLoadingFrameDAL.ExceuteQuery(SqlSafetydays1, LoginDTO, null);
                        IGenericLazyLoadingFrameDAL.ExceuteQuery(SqlNetRequirement, LoginDTO, null);

                        // Copies NetReq, planned receipts, SOH (the carried projected stock after
                        // the first day) and PROJECTEDSOH from #RMRPCTE back onto the run's detail
                        // rows, matched on item, SKU, level and date.
                        SqlNetRequirement = @"update TMRPRUNDETAILS 
set 
NETREQUIREMENT=a.NetReq,
PLANNEDORDERRECEIPTS=a.PLANNEDORDERRECEIPTS,
soh=a.soh,
PROJECTEDSOH=a.PROJECTEDSOH
from 
#RMRPCTE  a
where 1=1 
and  a.PLANITEMID=TMRPRUNDETAILS.PLANITEMID
and  a.PLANSKUID=TMRPRUNDETAILS.PLANSKUID
and  a.LOWESTLEVELINBOM=TMRPRUNDETAILS.LOWLEVELCODE
and  a.REQUIREDPERIOD=TMRPRUNDETAILS.REQUIREDPERIOD
and  TMRPRUNDETAILS.MRPRUNID=:mrprunid 
";
                        SqlNetRequirement = CommonFunctionFrameDAL.ChangedByNamedParam(SqlNetRequirement, ParamSqlNetRequirement, valueSqlNetRequirement);
                        SqlNetRequirement = CommonFunctionFrameDAL.ChangedByNamedParam(SqlNetRequirement, ParamSqlNetRequirement, valueSqlNetRequirement);
                        IGenericLazyLoadingFrameDAL.ExceuteQuery(SqlNetRequirement, LoginDTO, null);
                        IGenericLazyLoadingFrameDAL.Commit();
                        #endregion
                        #endregion

                        #region PlannedOrderReceipt

                        #region get Softreserved for MRPRUNDETAILSTABLE

                        IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                        // Creates one TMRPACTION row per run-detail row at this level with a
                        // positive planned receipt, or one per supplier share. PLANTYPE, also
                        // stored as RELEASETYPE: make items (ismakeorBuy 0) map MRPMAKEACTIONTYPE
                        // 0, 1, 2 to 3, 4, 5; buy items map MRPBUYACTIONTYPE 0 or 1 to 1 when a
                        // supplier row is found and 2 otherwise, and 2 to 5; anything unmatched
                        // becomes 0. Start and order dates are the required date, and the due date
                        // is the current time until the run-wide updates after the loop.
                        string SqlAction = @"--insert into  TMRPACTION (MRPACTIONID,
insert into  TMRPACTION (
MRPRUNID,
SLNO,
PLANITEMID,
PLANSKUID,
PLANTYPE,
OBJECTID,
PLANNEDSTARTDATE,
PLANNEDORDERDATE,
PLANNEDDUEDATE,
PLANNEDQUANTITY,
COMPRESSIONDAYS,
ISFIRMPLAN,
FIRMDATE,
FIRMQUANTITY,
INPROCESSQUANTITY,
IMPLEMENTEDQUANTITY,
PLANNEDACTION,
REMARKS,
PLANSTATUS,
STOREID,
ALLOCATIONID,
TASKID,
RELEASETYPE,
RELEASEBIZTRANSACTIONTYPEID,
RELEASEID,
PARTYID,
PARTYBRANCHID,
ALTERNATEBOMID,
ALERNATEROUTINGID,
MRPRUNDETAILID,NESTINGPLANID)
Select 
     -- (:actionid  +ROW_NUMBER () OVER(ORDER BY a.MRPRUNID )) as MRPACTIONID
     a.MRPRUNID as MRPRUNID
     ,(Select COUNT(*) from TMRPACTION where MRPRUNID=:mrprunid) +ROW_NUMBER () OVER(ORDER BY a.MRPRUNID )as SLNO
     ,a.PLANITEMID as PLANITEMID
     ,a.PLANSKUID as PLANSKUID
     ,isnull(case when b.ismakeorBuy=0 then 
             case  oulevelsetting.MRPMAKEACTIONTYPE
                       when 0 then 3
                       when 1 then 4
                       when 2 then 5 end   
        else  
             case  oulevelsetting.MRPBUYACTIONTYPE
                       when 0 then case when isnull(itemparty.PartyId,-1)=-1 then 2 else 1 end
                       when 1 then case when isnull(itemparty.PartyId,-1)=-1 then 2 else 1 end
                       when 2 then 5 end   
         end,0) as PLANTYPE
    ,isnull(CASE WHEN  B.BOMTYPE  IN (5) then d.NESTINGPLANID else a.PLANITEMID end ,-1) as OBJECTID
     ,a.REQUIREDPERIOD as PLANNEDSTARTDATE
     ,a.REQUIREDPERIOD as PLANNEDORDERDATE
     ,GETDATE() as PLANNEDDUEDATE
      --,a.PLANNEDORDERRECEIPTS as PLANNEDQUANTITY
   ,cast (cast(a.PLANNEDORDERRECEIPTS as Numeric(18,4))*isnull(ITEMPARTY.SHAREPERCENTAGE,100)/100  as  Numeric(18,4)) as PLANNEDQUANTITY
     ,0  as COMPRESSIONDAYS
     ,0 as ISFIRMPLAN
     ,GETDATE() as FIRMDATE
     ,0  as FIRMQUANTITY
     ,0 as INPROCESSQUANTITY
     ,0 as IMPLEMENTEDQUANTITY
     ,0  as PLANNEDACTION
     , case when b.BOMTYPE=5 then 'Planned order for nesting plan code '+C.NESTINGPLANCODE else  'Planned order for item code '+ item.itemcode end as REMARKS
     ,0 as PLANSTATUS
     ,-1 as STOREID
     ,-1 as ALLOCATIONID
     ,-1 as TaskId
     , isnull(case when b.ismakeorBuy=0 then 
             case  oulevelsetting.MRPMAKEACTIONTYPE
                       when 0 then 3
                       when 1 then 4
                       when 2 then 5 end   
        else  
             case  oulevelsetting.MRPBUYACTIONTYPE
                       when 0 then case when isnull(itemparty.PartyId,-1)=-1 then 2 else 1 end
                       when 1 then case when isnull(itemparty.PartyId,-1)=-1 then 2 else 1 end
                       when 2 then 5 end   
         end,0) as RELEASETYPE
     , isnull(case when b.ismakeorBuy=0 then 
            isnull(makebiztype.BIZTRANSACTIONTYPEID,-1)
        else  
            isnull(buybiztype.BIZTRANSACTIONTYPEID,-1)
         end,-1) as RELEASEBIZTRANSACTIONTYPEID
     ,0 as RELEASEID
    ,case when b.ismakeorBuy=0 then -1 else case when oulevelsetting.MRPBUYACTIONTYPE=1 then isnull(itemparty.PartyId,-1)  else -1 end  end  as PARTYID
    ,case when b.ismakeorBuy=0 then -1 else case when  oulevelsetting.MRPBUYACTIONTYPE=1 then isnull(partybranch.PartyBranchId,-1)  else -1 end  end  as PARTYBRANCHID
     ,-1 as ALTERNATEBOMID
     ,-1 as ALERNATEROUTINGID
     ,a.MRPRUNDETAILID   as MRPRUNDETAILID,-1 as NESTINGPLANID
     from 
     Tmrprundetails a
     ,MITEMOU b 
     LEFT OUTER JOIN  TNESTINGPLAN C ON( B.NESTINGPLANID=C.NESTINGPLANID)
     LEFT OUTER JOIN TNESTINGPLANDETAIL D ON(C.NESTINGPLANID=D.NESTINGPLANID AND  D.ITEMID=B.ITEMID AND B.BOMTYPE=5 )
     left outer join MITEMOU NestingItem on( c.SHEETITEMID=NestingItem.itemid and NestingItem.ouid=:ouid)
     OUTER APPLY (select itemId,partyid,SHAREPERCENTAGE from mitemparty where itemId=b.itemid and ITEMPARTYTYPE=0 and SHAREPERCENTAGE<>0  and 1=CASE  when ((select MRPBUYACTIONTYPE from MOULEVELSETTING where OUID=:ouid))=1 then 1 else 2 end ) itemparty
     left outer join MPARTYBRANCH partybranch on( partybranch.partyid=itemparty.partyid  and 	partybranch.PARTYBRANCHTYPE=0)
    ,Mitem item
    ,MOULEVELSETTING oulevelsetting
    left outer join MBIZTRANSACTIONTYPE buybiztype   on(oulevelsetting.ouid=buybiztype.ouid  and oulevelsetting.MRPBUYBIZTRANSACTIONID=buybiztype.BIZTRANSACTIONID  and buybiztype.periodid=:periodid  and buybiztype.OUID=:ouid) 
    left outer join MBIZTRANSACTIONTYPE makebiztype  on(oulevelsetting.ouid=makebiztype.ouid and oulevelsetting.MRPMAKEBIZTRANSACTIONID=makebiztype.BIZTRANSACTIONID and makebiztype.periodid=:periodid and makebiztype.OUID=:ouid) 
    where 1=1
    and  a.PLANITEMID=b.ITEMID
    and  b.Ouid=:ouid
    and  b.LOWESTLEVELINBOM=:levelcode
    and a.MRPRUNID=:mrprunid
    and b.MRPPLANMETHOD=:mrpplanmethod
    and b.itemid=item.itemid
    --and a.RequiredPeriod=':tempdate'
  -- and a.NetRequirement>0
  and a.PLANNEDORDERRECEIPTS>0
--  and a.NetRequirement>a.PLANNEDORDERRECEIPTS
   and oulevelsetting.OUID=b.OUID
    --and a.MRPRUNDETAILID=:mrpeundetailid
";
                        string[] ParamSqlAction = { "mrprunid", "levelcode", "mrpplanmethod", "plantype", "ouid", "periodid", "inlcudelotsize","masterplanmethod" };
                        // The OUTER APPLY yields the item's supplier rows with a non-zero
                        // SHAREPERCENTAGE only when MRPBUYACTIONTYPE for the OU is 1; otherwise 1
                        // = 2 filters them out, PartyId is null and buy items get PLANTYPE 2.
                        // Quantity is the planned receipt times the share, 100 percent when no row
                        // matches: a receipt of 100 with shares of 60 and 40 yields two actions of
                        // 60 and 40, each carrying its party and branch.
                        object[] valueSqlAction = { MrpRunNumber, CurrentLevel, TypeOfRun, 4, LoginDTO.WorkOUId, LoginDTO.WorkPeriodId, squeezeLotSize, MasterPlanMethod };
                        SqlAction = CommonFunctionFrameDAL.ChangedByNamedParam(SqlAction, ParamSqlAction, valueSqlAction);
                        IGenericLazyLoadingFrameDAL.ExceuteQuery(SqlAction, LoginDTO, null);
                        // Commits the level's actions before the store-stock step, whose CROSS
                        // APPLY needs an existing action for the item in this run.
                        IGenericLazyLoadingFrameDAL.Commit();
                        #endregion

                        #region qty to se for stock
                        // When IsStockPostRequired is 0, adds one PLANTYPE 9 'Store Stock' action
                        // per item and SKU that already has an action in this run, a positive
                        // planned receipt at this level and stock in planning stores.
                        if (IsStockPostRequired == 0)
                        {
                            IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                            string SqlActionStore = @"insert into  TMRPACTION (
MRPRUNID,
SLNO,
PLANITEMID,
PLANSKUID,
PLANTYPE,
OBJECTID,
PLANNEDSTARTDATE,
PLANNEDORDERDATE,
PLANNEDDUEDATE,
PLANNEDQUANTITY,
COMPRESSIONDAYS,
ISFIRMPLAN,
FIRMDATE,
FIRMQUANTITY,
INPROCESSQUANTITY,
IMPLEMENTEDQUANTITY,
PLANNEDACTION,
REMARKS,
PLANSTATUS,
STOREID,
ALLOCATIONID,
TASKID,
RELEASETYPE,
RELEASEBIZTRANSACTIONTYPEID,
RELEASEID,
PARTYID,
PARTYBRANCHID,
ALTERNATEBOMID,
ALERNATEROUTINGID,
MRPRUNDETAILID,NESTINGPLANID)
 Select 
  A. MRPRUNID,
  (Select COUNT(*) from TMRPACTION where MRPRUNID=:mrprunid) +ROW_NUMBER () OVER(ORDER BY a.MRPRUNID )as SLNO,
  A.PLANITEMID,
  A.PLANSKUID,
  9 as PLANTYPE,
  -1 as OBJECTID,
  min(A.REQUIREDPERIOD) PLANNEDSTARTDATE,
  min(A.REQUIREDPERIOD)  PLANNEDORDERDATE,
  min(A.REQUIREDPERIOD) PLANNEDDUEDATE,
  Max(case WHEN  ISNULL(STOCKQUANTITY.QUANTITY,0) -ISNULL(masterdtl.BALANCEQUANTITY,0) >=0 then 0 else  ISNULL(STOCKQUANTITY.QUANTITY,0) end )  PLANNEDQUANTITY,
  0 as COMPRESSIONDAYS,
  0 as ISFIRMPLAN,
  min(A.REQUIREDPERIOD) FIRMDATE,
  0 as  FIRMQUANTITY,
  0 as INPROCESSQUANTITY,
  0 as IMPLEMENTEDQUANTITY,
  0 PLANNEDACTION,
  'Store Stock' REMARKS,
  0 as PLANSTATUS,
  -1  as STOREID,
  -1 as ALLOCATIONID,
  -1 as TASKID,
  9 as RELEASETYPE,
  -1 as RELEASEBIZTRANSACTIONTYPEID,
  -1 as RELEASEID,
  -1 as PARTYID,
  -1 as PARTYBRANCHID,
  -1 as ALTERNATEBOMID,
  -1 as ALERNATEROUTINGID,
  MIN(a.MRPRUNDETAILID) as  MRPRUNDETAILID,
  -1 as NESTINGPLANID
 from 
 Tmrprundetails a
  cross apply(select top(1) * from TMRPACTION where PLANITEMID=A.PLANITEMID and PLANSKUID=A.PLANSKUID and MRPRUNID=:mrprunid and MRPRUNID=a.MRPRUNID  )actiondtl
  outer APPLY (SELECT SUM(QUANTITY)  QUANTITY FROM TSTOCKPOSITION ,MSTORE WHERE TSTOCKPOSITION.ITEMID=A.PLANITEMID AND TSTOCKPOSITION.SKUID=A.PLANSKUID AND TSTOCKPOSITION.OUID=:ouid  AND TSTOCKPOSITION.STOREID=MSTORE.STOREID AND MSTORE.ISPLANNING=0) STOCKQUANTITY
  cross apply(select SUM(BALANCEQUANTITY) BALANCEQUANTITY from MMASTERSCHEDULEDETAIL where ITEMID=A.PLANITEMID and SKUID=A.PLANSKUID and MRPRUNID=-1   )masterdtl,
 MITEMOU b,
 TMRPACTION 
 where  1=1
 and a.Planitemid =b.Itemid
 and b.OUID=:ouid---variable
 and a.MRPRUNID=:mrprunid--variable 
 and a.PLANNEDORDERRECEIPTS>0--Fixed 
 and  b.LOWESTLEVELINBOM=:levelcode---variable 
 and b.MRPPLANMETHOD=:mrpplanmethod
---variable 
 and  ISNULL(STOCKQUANTITY.QUANTITY,0)>0
 group by A.MRPRUNID,A.PLANITEMID,A.PLANSKUID
";
                            // The quantity compares planning-store stock with the item's pending
                            // master schedule balance (MRPRUNID -1): stock that covers the balance
                            // gives 0, otherwise the stock itself is used. Example: stock 40
                            // against 100 pending gives 40, stock 120 against 100 gives 0. Dates
                            // and MRPRUNDETAILID take the earliest value among the item's rows.
                            string[] ParamSqlActionStore = { "mrprunid", "levelcode", "mrpplanmethod", "plantype", "ouid", "periodid", "inlcudelotsize", "masterplanmethod" };
                            object[] valueSqlActionStore = { MrpRunNumber, CurrentLevel, TypeOfRun, 4, LoginDTO.WorkOUId, LoginDTO.WorkPeriodId, squeezeLotSize, MasterPlanMethod };
                            SqlActionStore = CommonFunctionFrameDAL.ChangedByNamedParam(SqlActionStore, ParamSqlActionStore, valueSqlActionStore);
                            IGenericLazyLoadingFrameDAL.ExceuteQuery(SqlActionStore, LoginDTO, null);
                            IGenericLazyLoadingFrameDAL.Commit();
                        }



                        #endregion

                        #endregion

                        #region PlannedReleases

                        string SqlRelease = "";
                        // With lead time on, each positive planned receipt is released LEADTIME
                        // days before its required date, and a release on or before
                        // :previousfromdate moves to today's date. Receipts and scheduled material
                        // pending that share a release date are summed and added to that date's
                        // row for the same item and SKU at this level; a release date without a
                        // grid row is not written. Example with the window starting on the 10th:
                        // required on the 20th with lead time 5 releases on the 15th; required on
                        // the 12th gives the 7th, moved to today.
                        if (IncludeLeadTime)
                        {
                            IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                            SqlRelease = @"update 
TMRPRUNDETAILS 
set 
PLANNEDORDERRELEASES=PLANNEDORDERRELEASES+sub.POReceipt,
SCHEDULEDMATERIALPENDINGRELEASE=SCHEDULEDMATERIALPENDINGRELEASE+sub.SCHEDULEDMATERIALPENDING
from
(Select PLANITEMID,PLANSKUID,LOWESTLEVELINBOM,MRPPLANMETHOD,sum(POReceipt) as POReceipt,sum(SCHEDULEDMATERIALPENDING) as SCHEDULEDMATERIALPENDING,POReleaseDate from
(Select 
a.PLANITEMID,a.PLANSKUID,b.LOWESTLEVELINBOM,b.MRPPLANMETHOD,
 a.PLANNEDORDERRECEIPTS as POReceipt,
 a.SCHEDULEDMATERIALPENDING as SCHEDULEDMATERIALPENDING,
  case when CONVERT (DATE,DATEADD(day, -1*a.LEADTIME,A.REQUIREDPERIOD))<=':previousfromdate' then Convert(Date,getdate())    else  CONVERT (DATE,DATEADD(day, -1*a.LEADTIME,A.REQUIREDPERIOD))   end POReleaseDate
from 
 Mitemou b,TMRPRUNDETAILS a
  left outer join TMRPRUNDETAILS  C on(A.MRPRUNDETAILID=C.MRPRUNDETAILID AND A.MRPRUNID=:mrprunid AND A.PLANITEMID=C.PLANITEMID )
where a.PLANITEMID=b.ITEMID  and b.Ouid=:ouid and  a.MRPRUNID=:mrprunid and  a.PLANNEDORDERRECEIPTS>0 ) s group by PLANITEMID,PLANSKUID,LOWESTLEVELINBOM,MRPPLANMETHOD,POReleaseDate)sub
where sub.Planitemid=TMRPRUNDETAILS.planitemid
and  sub.PLANSKUID=TMRPRUNDETAILS.PLANSKUID
and  sub.POReleaseDate=TMRPRUNDETAILS.REQUIREDPERIOD
 and sub.LOWESTLEVELINBOM=:levelcode
 and TMRPRUNDETAILS.MRPRUNID=:mrprunid
 and sub.MRPPLANMETHOD=:mrpplanmethod
";
                            // Bound with the netting parameter set, which supplies :mrprunid,
                            // :ouid, :levelcode, :mrpplanmethod and :previousfromdate.
                            SqlRelease = CommonFunctionFrameDAL.ChangedByNamedParam(SqlRelease, ParamSqlNetRequirement, valueSqlNetRequirement);

                            IGenericLazyLoadingFrameDAL.ExceuteQuery(SqlRelease, LoginDTO, null);
                            IGenericLazyLoadingFrameDAL.Commit();
                        }
                        else
                        {

                            // Without lead time the offset is 0, so releases fall on the required
                            // date itself, still moved to today when on or before
                            // :previousfromdate.
                            IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                            SqlRelease = @"update 
TMRPRUNDETAILS 
set 
PLANNEDORDERRELEASES=PLANNEDORDERRELEASES+sub.POReceipt,
SCHEDULEDMATERIALPENDINGRELEASE=SCHEDULEDMATERIALPENDINGRELEASE+sub.SCHEDULEDMATERIALPENDING
from
(Select PLANITEMID,PLANSKUID,LOWESTLEVELINBOM,MRPPLANMETHOD,sum(POReceipt) as POReceipt,sum(SCHEDULEDMATERIALPENDING) as SCHEDULEDMATERIALPENDING,POReleaseDate from
(Select 
a.PLANITEMID,a.PLANSKUID,b.LOWESTLEVELINBOM,b.MRPPLANMETHOD,
 a.PLANNEDORDERRECEIPTS as POReceipt,a.SCHEDULEDMATERIALPENDING,
  case when CONVERT (DATE,DATEADD(day, 0,A.REQUIREDPERIOD))<=':previousfromdate' then Convert(Date,getdate())    else  CONVERT (DATE,DATEADD(day,0,A.REQUIREDPERIOD))   end POReleaseDate
from 
 Mitemou b,TMRPRUNDETAILS a
  left outer join TMRPRUNDETAILS  C on(A.MRPRUNDETAILID=C.MRPRUNDETAILID AND A.MRPRUNID=:mrprunid AND A.PLANITEMID=C.PLANITEMID )
where a.PLANITEMID=b.ITEMID and b.Ouid=:ouid and  a.MRPRUNID=:mrprunid and  a.PLANNEDORDERRECEIPTS>0 ) s group by PLANITEMID,PLANSKUID,LOWESTLEVELINBOM,MRPPLANMETHOD,POReleaseDate)sub
where sub.Planitemid=TMRPRUNDETAILS.planitemid
and  sub.PLANSKUID=TMRPRUNDETAILS.PLANSKUID
and  sub.POReleaseDate=TMRPRUNDETAILS.REQUIREDPERIOD
 and sub.LOWESTLEVELINBOM=:levelcode
 and TMRPRUNDETAILS.MRPRUNID=:mrprunid
 and sub.MRPPLANMETHOD=:mrpplanmethod
";
                            SqlRelease = CommonFunctionFrameDAL.ChangedByNamedParam(SqlRelease, ParamSqlNetRequirement, valueSqlNetRequirement);

                            IGenericLazyLoadingFrameDAL.ExceuteQuery(SqlRelease, LoginDTO, null);
                            IGenericLazyLoadingFrameDAL.Commit();
                        }
                        #endregion


                        #region UpdateNestingActionStatus

                        // Marks this run's actions for nesting-plan items (BOMTYPE 5) at this
                        // level with PLANSTATUS 2. It is not committed here: it shares this DAL
                        // with the nesting insert below and is committed with it.
                        IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                        SqlRelease = @"UPDATE TMRPACTION
SET    PLANSTATUS = 2
FROM   (SELECT mrpactionid
        FROM   TMRPACTION a,
               MITEMOU b
        WHERE  a.MRPRUNID =:mrprunid
               AND a.PLANITEMID = b.ITEMID
               AND b.OUID = :ouid
               AND b.BOMTYPE = 5
                and b.LOWESTLEVELINBOM=:levelcode
)b
WHERE  TMRPACTION.MRPACTIONID = b.MRPACTIONID 
";

                        // Uses the action parameter set, which supplies :mrprunid, :ouid and
                        // :levelcode.
                        SqlRelease = CommonFunctionFrameDAL.ChangedByNamedParam(SqlRelease, ParamSqlAction, valueSqlAction);

                        IGenericLazyLoadingFrameDAL.ExceuteQuery(SqlRelease, LoginDTO, null);
                        #endregion
                        #region Nesting
                        // Adds one PLANTYPE 4 action per nesting plan used by this level's items
                        // with planned releases. The sheet count is the largest, over the plan's
                        // child items, of 1 when one sheet's QUANTITY covers the release and
                        // CEILING(release / QUANTITY) otherwise: a child needing 20 at 8 per sheet
                        // gives 3, another needing 5 gives 1, so the plan gets 3. Item and SKU are
                        // -1, the dates are the latest required date among the rows, and the
                        // transaction type comes from the OU's WORKORDERBIZTRANSACTIONID.
                        SqlAction = @"--insert into  TMRPACTION (MRPACTIONID,
insert into  TMRPACTION (
MRPRUNID,
SLNO,
PLANITEMID,
PLANSKUID,
PLANTYPE,
OBJECTID,
PLANNEDSTARTDATE,
PLANNEDORDERDATE,
PLANNEDDUEDATE,
PLANNEDQUANTITY,
COMPRESSIONDAYS,
ISFIRMPLAN,
FIRMDATE,
FIRMQUANTITY,
INPROCESSQUANTITY,
IMPLEMENTEDQUANTITY,
PLANNEDACTION,
REMARKS,
PLANSTATUS,
STOREID,
ALLOCATIONID,
TASKID,
RELEASETYPE,
RELEASEBIZTRANSACTIONTYPEID,
RELEASEID,
PARTYID,
PARTYBRANCHID,
ALTERNATEBOMID,
ALERNATEROUTINGID,
MRPRUNDETAILID,NESTINGPLANID)
select
:mrprunid as MRPRUNID,
(Select COUNT(*) from TMRPACTION where MRPRUNID=:mrprunid) +ROW_NUMBER () OVER(ORDER BY a.MRPRUNID )as SLNO,
 -1 as ITEMID,
 -1 as SKUID,
 4  as PLANTYPE,
 a.NestingPlanId as OBJECTID,
 a.DATETO as PLANNEDSTARTDATE,
 a.DATETO as PLANNEDORDERDATE,
 a.DATETO as PLANNEDDUEDATE,
 a.TOTALQUANTITY as PLANNEDQUANTITY,
 0        as COMPRESSIONDAYS,
 0        as ISFIRMPLAN,
 getdate()        as FIRMDATE,
  0  as FIRMQUANTITY,
  0 as INPROCESSQUANTITY,
  0 as IMPLEMENTEDQUANTITY,
  0  as PLANNEDACTION,
 ('Nesting Plan For : '+ cast(A.NESTINGPLANID as nvarchar) )  as REMARKS,
 0 as PLANSTATUS,
 -1 as STOREID,
 -1 as ALLOCATIONID,
 -1 as TaskId,
  4  as ReleaseType,
  isnull(makebiztype.BIZTRANSACTIONTYPEID,-1) as RELEASEBIZTRANSACTIONTYPEID,
    0 as RELEASEID,
 -1  as PARTYID,
 -1 as PARTYBRANCHID,
 -1 as ALTERNATEBOMID,
 -1 as ALERNATEROUTINGID,
  a.MRPRUNDETAILID as MRPRUNDETAILID,a.NestingPlanId as NESTINGPLANID
from 
(select
nesting.nestingPlanid,
:mrprunid as MRPRUNID,
max(nesting.SHEETITEMID) as ITEMID,
max(nesting.SHEETSKUID) as SKUID,
5  as SOURCETYPE,
-1899999573 as  SOURCEOBJECTTYPEID,
max(itemou.ITEMID) as SOURCEOBJECTID,
max(a.REQUIREDPERIOD) as DATEFROM,
max(a.REQUIREDPERIOD) as DATETO,
1 as DAYS,
0 as DAILYQUANTITY,
max(case when  nestingdetail.QUANTITY>= a.PLANNEDORDERRELEASES then 1 
      else CEILING(a.PLANNEDORDERRELEASES/nestingdetail.QUANTITY)    end)   as TOTALQUANTITY,
0 as PLANNEDQUANTITY,
max(case when  nestingdetail.QUANTITY>= a.PLANNEDORDERRELEASES then 1
      else CEILING(a.PLANNEDORDERRELEASES/nestingdetail.QUANTITY)  end) as BALANCEQUANTITY,
-1 as PARTYID,
-1 as ALLOCATIONID,
-1 as TASKID,
max('Nesting Plan For Item : '+childItem.ITEMNAME)  as REMARKS,
0 as RELIEF,
0 as CONSUMEDQUANTITY,max(a.MRPRUNDETAILID) as MRPRUNDETAILID 
      from
            TMRPRUNDETAILS a ,MITEM b,MItemOu itemou,TNESTINGPLAN nesting,TNESTINGPLANDETAIL nestingdetail,MITEMOU sheetitemou,MITEM childItem,Mitemou NestingItemou
            where 1=1
             and a.PLANITEMID=b.ITEMID
             and b.ItemId=itemou.Itemid
             and itemou.Ouid=:ouid
             and b.LOWESTLEVELINBOM=:levelcode
             and itemou.MRPPLANMETHOD=:mrpplanmethod
             and itemou.MasterPlanMethod=:masterplanmethod--MRP
             and a.MRPRUNID=:mrprunid
             and a.PLANNEDORDERRELEASES<>0 
             and nesting.NESTINGPLANID=nestingdetail.NESTINGPLANID   
             and itemou.NESTINGPLANID=nesting.NESTINGPLANID  
             and nestingdetail.ITEMID=itemou.ITEMID
             and itemou.BOMTYPE=5--NestingPlan
             and sheetitemou.OUID=itemou.OUID
             and sheetitemou.ITEMID=nesting.SHEETITEMID
             and a.PLANITEMID=childItem.ITEMID
             --and a.REQUIREDPERIOD=:requiredperiod
             and NestingItemou.Itemid=nesting.SHEETITEMID and NestingItemou.Ouid=:ouid
             and a.PLANITEMID=nestingdetail.ITEMID group by  nesting.nestingPlanid) A
            ,MOULEVELSETTING oulevelsetting
    left outer join MBIZTRANSACTIONTYPE buybiztype   on(oulevelsetting.ouid=buybiztype.ouid  and oulevelsetting.MRPBUYBIZTRANSACTIONID=buybiztype.BIZTRANSACTIONID  and buybiztype.periodid=:periodid  and buybiztype.OUID=:ouid) 
    left outer join MBIZTRANSACTIONTYPE makebiztype  on(oulevelsetting.ouid=makebiztype.ouid and oulevelsetting.WORKORDERBIZTRANSACTIONID=makebiztype.BIZTRANSACTIONID and makebiztype.periodid=:periodid and makebiztype.OUID=:ouid) 
   where  oulevelsetting.Ouid=:ouid";
                        SqlAction = CommonFunctionFrameDAL.ChangedByNamedParam(SqlAction, ParamSqlAction, valueSqlAction);
                        if (TypeOfRun == 0)
                        {
                            SqlAction = SqlAction.Replace(":ismakeorbuy", "0");
                        }
                        else
                        {
                            SqlAction = SqlAction.Replace(":ismakeorbuy", "1");
                        }


                        // Commits the nesting status update and the nesting action insert
                        // together.
                        IGenericLazyLoadingFrameDAL.ExceuteQuery(SqlAction, LoginDTO, null);
                        IGenericLazyLoadingFrameDAL.Commit();
                        #endregion
                        #region Item or Template Explotions 2



                        #region BOM Level

                        // Only run type 0 turns this level's releases into MMASTERSCHEDULEDETAIL
                        // demand; for other run types the pass ends with the actions, and no
                        // dependent demand is written for lower levels.
                        if (TypeOfRun == 0)
                        {
                            #region BOM
                            #region ItemList

                            #region Attempt1

                            LoginDTO.IsTransactionBeginRequired = 2;
                            IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                            int BomCount1 = IGenericLazyLoadingFrameDAL.TotalCountSql("Select count(*) from MBOMDetail", LoginDTO, true);
                            // Each of the three explosion inserts reserves its own block, sized as
                            // the MBOMDetail count plus 1000, right before it runs.
                            AutoNumberDTO autoNumberRawMaterial = IGenericLazyLoadingFrameDAL.GetNumber(BomCount1 + 1000, "MASTERSCHEDULEDETAIL", LoginDTO);

                            string[] ParamRawMaterial = { "autoid", "masterscheduledetailid", "mrprunid", "levelcode", "mrpplanmethod", "ismakeorbuy", "ouid", "userid", "masterplanmethod" };
                            object[] valueRawMaterial = { autoNumberRawMaterial.StartNumber, MasterScheduleId, MrpRunNumber, CurrentLevel, TypeOfRun, 0, LoginDTO.WorkOUId, LoginDTO.UserId, MasterPlanMethod };
                            // Raw-material items (BOMTYPE 4) demand their RAWMATERIALITEMID: the
                            // quantity is (planned releases + scheduled material pending release)
                            // × rawmaterialquantity, on the release date. Example: a release of
                            // 10, a pending release of 2 and 1.5 per unit give 18. Rows are
                            // written with MRPRUNID -1 and SOURCETYPE 5, so they become pending
                            // demand for the raw material's own level.
                            SqlString = "insert into MMASTERSCHEDULEDETAIL (MASTERSCHEDULEDETAILID,MASTERSCHEDULEID,SLNO,ITEMID,SKUID,SOURCETYPE,\r\nSOURCEOBJECTTYPEID,SOURCEOBJECTID,DATEFROM,DATETO,DAYS,DAILYQUANTITY,TOTALQUANTITY,PLANNEDQUANTITY,\r\nBALANCEQUANTITY,PARTYID,ALLOCATIONID,TASKID,REMARKS,RELIEF,CONSUMEDQUANTITY,REFERENCENUMBER,REFERENCEDATE,MRPRUNID,CREATEDBYID,CREATEDON,MODIFIEDBYID,MODIFIEDON)\r\nselect \r\n(:autoid+ ROW_NUMBER () OVER(ORDER BY a.planitemid ))  as MASTERSCHEDULEDETAILID,\r\n:masterscheduledetailid as MASTERSCHEDULEID,\r\n((select count(*) from MMASTERSCHEDULEDETAIL where masterscheduleid=:masterscheduledetailid) +  ROW_NUMBER () OVER(ORDER BY a.planitemid ))  as SLNO,\r\nitemou.RAWMATERIALITEMID as ITEMID,\r\nitemou.RAWMATERIALSKUID as SKUID,\r\n5  as SOURCETYPE,\r\n-1899999573 as  SOURCEOBJECTTYPEID,\r\nitemou.ITEMID as SOURCEOBJECTID,\r\na.REQUIREDPERIOD as DATEFROM,\r\na.REQUIREDPERIOD as DATETO,\r\n1 as DAYS,\r\n0 as DAILYQUANTITY,\r\na.PLANNEDORDERRELEASES*itemou.rawmaterialquantity +  a.SCHEDULEDMATERIALPENDINGRELEASE*itemou.rawmaterialquantity  as TOTALQUANTITY,\r\n0 as PLANNEDQUANTITY,\r\na.PLANNEDORDERRELEASES*itemou.rawmaterialquantity +  a.SCHEDULEDMATERIALPENDINGRELEASE*itemou.rawmaterialquantity  as BALANCEQUANTITY,\r\n-1 as PARTYID,\r\n-1 as ALLOCATIONID,\r\n-1 as TASKID,\r\n'Raw Material For Item : '+b.ITEMNAME  as REMARKS,\r\n0 as RELIEF,\r\n0 as CONSUMEDQUANTITY\r\n, '' as REFERENCENUMBER,'1899-01-01' as REFERENCEDATE, case when rawmaterialitemou.MRPPLANMETHOD=0 then  -1 else -1 end  as MRPRUNID,:userid as CREATEDBYID,getdate() CREATEDON,:userid as MODIFIEDBYID, getdate() MODIFIEDON\r\n      from\r\n            TMRPRUNDETAILS a ,MITEM b,MItemOu itemou,Mitemou rawmaterialitemou \r\n            where 1=1\r\n             and a.PLANITEMID=b.ITEMID\r\n             and b.ItemId=itemou.Itemid\r\n             and itemou.Ouid=:ouid\r\n             and b.LOWESTLEVELINBOM=:levelcode\r\n             and itemou.MRPPLANMETHOD=:mrpplanmethod\r\n             and itemou.MasterPlanMethod=:masterplanmethod--MRP\r\n             and a.MRPRUNID=:mrprunid\r\n             and (a.PLANNEDORDERRELEASES<>0 or a.SCHEDULEDMATERIALPENDINGRELEASE<>0) \r\n            -- and a.REQUIREDPERIOD=:requiredperiod\r\n             and rawmaterialitemou.Itemid=itemou.RAWMATERIALITEMID and rawmaterialitemou.Ouid=:ouid\r\n             and  itemou.BOMTYPE=4--rawmaterial\r\n";
                            SqlString = CommonFunctionFrameDAL.ChangedByNamedParam(SqlString, ParamRawMaterial, valueRawMaterial);
                            IGenericLazyLoadingFrameDAL.ExceuteQuery(SqlString, LoginDTO, null);
                            IGenericLazyLoadingFrameDAL.Commit();

                            IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                            BomCount1 = IGenericLazyLoadingFrameDAL.TotalCountSql("Select count(*) from MBOMDetail", LoginDTO, true);
                            AutoNumberDTO autoNumberMasterScheduleDetail1 = IGenericLazyLoadingFrameDAL.GetNumber(BomCount1 + 1000, "MASTERSCHEDULEDETAIL", LoginDTO);


                            string[] ParamscheduleDtl1 = { "autoid", "masterscheduledetailid", "mrprunid", "levelcode", "mrpplanmethod", "ismakeorbuy", "ouid", "userid" , "masterplanmethod"};
                            object[] valuescheduleDtl1 = { autoNumberMasterScheduleDetail1.StartNumber, MasterScheduleId, MrpRunNumber, CurrentLevel, TypeOfRun, 0, LoginDTO.WorkOUId, LoginDTO.UserId,MasterPlanMethod };
                            // Nesting items (BOMTYPE 5) demand the plan's sheet item, with sheets
                            // counted as for the nesting action but from planned plus pending
                            // material releases. BALANCEQUANTITY is sheets × SHEETWEIGHT;
                            // TOTALQUANTITY counts 1 per sheet when the sheet item's ISMAKEORBUY
                            // is 0 and SHEETWEIGHT otherwise. Example: 3 sheets of weight 12 give
                            // a balance of 36. One row is written per nesting plan.
                            SqlString = "insert into MMASTERSCHEDULEDETAIL (MASTERSCHEDULEDETAILID,MASTERSCHEDULEID,SLNO,ITEMID,SKUID,SOURCETYPE,\r\nSOURCEOBJECTTYPEID,SOURCEOBJECTID,DATEFROM,DATETO,DAYS,DAILYQUANTITY,TOTALQUANTITY,PLANNEDQUANTITY,\r\nBALANCEQUANTITY,PARTYID,ALLOCATIONID,TASKID,REMARKS,RELIEF,CONSUMEDQUANTITY,REFERENCENUMBER,REFERENCEDATE,MRPRUNID,CREATEDBYID,CREATEDON,MODIFIEDBYID,MODIFIEDON)\r\nselect\r\n(:autoid+ ROW_NUMBER () OVER(ORDER BY a.itemid ))  as MASTERSCHEDULEDETAILID,\r\na.MASTERSCHEDULEID as MASTERSCHEDULEID,\r\n((select count(*) from MMASTERSCHEDULEDETAIL where masterscheduleid=:masterscheduledetailid) +  ROW_NUMBER () OVER(ORDER BY a.itemid ))  as SLNO,\r\n a.ItemId as ITEMID,\r\n a.skuid as SKUID,\r\na.SOURCETYPE  as SOURCETYPE,\r\na.SOURCEOBJECTTYPEID as  SOURCEOBJECTTYPEID,\r\na.SOURCEOBJECTID as SOURCEOBJECTID,\r\na.DATEFROM as DATEFROM,\r\na.DATETO as DATETO,\r\na.DAYS as DAYS,\r\na.DAILYQUANTITY as DAILYQUANTITY,\r\na.TOTALQUANTITY   as TOTALQUANTITY,\r\n0 as PLANNEDQUANTITY,\r\na.BALANCEQUANTITY as BALANCEQUANTITY,\r\na.PARTYID as PARTYID,\r\na.ALLOCATIONID as ALLOCATIONID,\r\na.TASKID as TASKID,\r\na.REMARKS  as REMARKS,\r\na.RELIEF as RELIEF,\r\na.CONSUMEDQUANTITY as CONSUMEDQUANTITY\r\n, '' as REFERENCENUMBER,'1899-01-01' as REFERENCEDATE,-1 as MRPRUNID,:userid as CREATEDBYID,getdate() CREATEDON,:userid as MODIFIEDBYID, getdate() MODIFIEDON\r\nfrom \r\n(select\r\nnesting.nestingPlanid,\r\n--(:autoid+ ROW_NUMBER () OVER(ORDER BY a.planitemid ))  as MASTERSCHEDULEDETAILID,\r\n:masterscheduledetailid as MASTERSCHEDULEID,\r\n--((select count(*) from MMASTERSCHEDULEDETAIL where masterscheduleid=:masterscheduledetailid) +  ROW_NUMBER () OVER(ORDER BY a.planitemid ))  as SLNO,\r\nmax(nesting.SHEETITEMID) as ITEMID,\r\nmax(nesting.SHEETSKUID) as SKUID,\r\n5  as SOURCETYPE,\r\n-1899999573 as  SOURCEOBJECTTYPEID,\r\nmax(itemou.ITEMID) as SOURCEOBJECTID,\r\nmax(a.REQUIREDPERIOD) as DATEFROM,\r\nmax(a.REQUIREDPERIOD) as DATETO,\r\n1 as DAYS,\r\n0 as DAILYQUANTITY,\r\nmax(case when  nestingdetail.QUANTITY>= a.PLANNEDORDERRELEASES+a.SCHEDULEDMATERIALPENDINGRELEASE then case when NestingItemou.ISMAKEORBUY=0 then 1 else nesting.SHEETWEIGHT end \r\n      else CEILING((a.PLANNEDORDERRELEASES+a.SCHEDULEDMATERIALPENDINGRELEASE)/nestingdetail.QUANTITY)* case when NestingItemou.ISMAKEORBUY=0 then 1 else nesting.SHEETWEIGHT end   end)   as TOTALQUANTITY,\r\n0 as PLANNEDQUANTITY,\r\nmax(case when  nestingdetail.QUANTITY>= a.PLANNEDORDERRELEASES+a.SCHEDULEDMATERIALPENDINGRELEASE then nesting.SHEETWEIGHT\r\n      else CEILING((a.PLANNEDORDERRELEASES+a.SCHEDULEDMATERIALPENDINGRELEASE)/nestingdetail.QUANTITY)*nesting.SHEETWEIGHT    end) as BALANCEQUANTITY,\r\n-1 as PARTYID,\r\n-1 as ALLOCATIONID,\r\n-1 as TASKID,\r\nmax('Nesting Plan For Item : '+childItem.ITEMNAME)  as REMARKS,\r\n0 as RELIEF,\r\n0 as CONSUMEDQUANTITY\r\n, '' as REFERENCENUMBER,'1899-01-01' as REFERENCEDATE,max(case when NestingItemou.MRPPLANMETHOD=0 then  -1 else -1 end)  as MRPRUNID,:userid as CREATEDBYID,getdate() CREATEDON,:userid as MODIFIEDBYID, getdate() MODIFIEDON\r\n      from\r\n            TMRPRUNDETAILS a ,MITEM b,MItemOu itemou,TNESTINGPLAN nesting,TNESTINGPLANDETAIL nestingdetail,MITEMOU sheetitemou,MITEM childItem,Mitemou NestingItemou\r\n            where 1=1\r\n             and a.PLANITEMID=b.ITEMID\r\n             and b.ItemId=itemou.Itemid\r\n             and itemou.Ouid=:ouid\r\n             and b.LOWESTLEVELINBOM=:levelcode\r\n             and itemou.MRPPLANMETHOD=:mrpplanmethod\r\n             and itemou.MasterPlanMethod=:masterplanmethod\r\n             and a.MRPRUNID=:mrprunid\r\n             and (a.PLANNEDORDERRELEASES<>0 OR a.SCHEDULEDMATERIALPENDINGRELEASE<>0) \r\n             and nesting.NESTINGPLANID=nestingdetail.NESTINGPLANID   \r\n             and itemou.NESTINGPLANID=nesting.NESTINGPLANID  \r\n             and nestingdetail.ITEMID=itemou.ITEMID\r\n             and itemou.BOMTYPE=5--NestingPlan\r\n             and sheetitemou.OUID=itemou.OUID\r\n             and sheetitemou.ITEMID=nesting.SHEETITEMID\r\n             and a.PLANITEMID=childItem.ITEMID\r\n             --and a.REQUIREDPERIOD=:requiredperiod\r\n             and NestingItemou.Itemid=nesting.SHEETITEMID and NestingItemou.Ouid=:ouid\r\n             and a.PLANITEMID=nestingdetail.ITEMID group by  nesting.nestingPlanid) A\r\n";
                            SqlString = CommonFunctionFrameDAL.ChangedByNamedParam(SqlString, ParamscheduleDtl1, valuescheduleDtl1);
                            IGenericLazyLoadingFrameDAL.ExceuteQuery(SqlString, LoginDTO, null);
                            IGenericLazyLoadingFrameDAL.Commit();
                            IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                            BomCount1 = IGenericLazyLoadingFrameDAL.TotalCountSql("Select count(*) from MBOMDetail", LoginDTO, true);
                            AutoNumberDTO autoNumberMasterScheduleDetail2 = IGenericLazyLoadingFrameDAL.GetNumber(BomCount1 + 1000, "MASTERSCHEDULEDETAIL", LoginDTO);

                            // For standard BOM types 1 to 3, uses the item's default BOM valid on
                            // the required date and only its BOMLEVEL 0 lines. It first records
                            // each line's quantity in TMRPRUNDETAILSBOM, then inserts one pending
                            // schedule row per child, parent and date holding SUM(FINALQUANTITY ×
                            // planned releases / PRODUCTIONQTY). Example: 2 per batch of 5 with 10
                            // released gives 4.
                            SqlString = " INSERT INTO TMRPRUNDETAILSBOM(MRPRUNDETAILID, BOMLINEID, BOMID, ITEMID, SKUID, FINALQUANTITY, D1, D2, D3, D4, D5, CREATDEDON)\r\n            SELECT A.MRPRUNDETAILID,\r\n            bomdetail.bomlineid,\r\n            BOM.BOMID,\r\n            bomdetail.ItemId,\r\n            bomdetail.skuid,\r\n             ((bomdetail.FINALQUANTITY* a.PLANNEDORDERRELEASES )/bom.PRODUCTIONQTY)  ,\r\n             bomdetail.D1,bomdetail.d2,bomdetail.d3,bomdetail.d4,bomdetail.d5,getdate()\r\n             from\r\n                           TMRPRUNDETAILS a ,MITEM b, MItemOu itemou,MBOM bom, MBOMDETAIL bomdetail,Mitemou bomdetailitemou\r\n                           where 1=1\r\n                            and a.PLANITEMID=b.ITEMID\r\n                            and b.ItemId= itemou.Itemid\r\n                            and b.DEFAULTBOMID= bom.DEFAULTBOMID\r\n                            and itemou.Ouid=:ouid\r\n                            and b.LOWESTLEVELINBOM=:levelcode\r\n                            and itemou.MRPPLANMETHOD=:mrpplanmethod\r\n                            and itemou.MasterPlanMethod=:masterplanmethod--Mrp\r\n\r\n                            and a.MRPRUNID=:mrprunid\r\n                            and (a.PLANNEDORDERRELEASES<>0 or a.SCHEDULEDMATERIALPENDINGRELEASE<>0)\r\n                            and bom.BOMID=bomdetail.BOMID\r\n                            and bomdetail.BOMLEVEL= 0\r\n                            and bom.PRODUCTIONITEMID= a.PLANITEMID\r\n                            and bom.FROMDATE<=a.REQUIREDPERIOD and bom.TODATE>=a.REQUIREDPERIOD\r\n\r\n                            and bomdetailitemou.Itemid= bomdetail.Itemid and bomdetailitemou.Ouid=:ouid\r\n                            and itemou.BOMTYPE in (1,2,3)--1.STANDARD,2.NONSTANDARD,3.STANDARDPROCESSWISE \r\n     \r\n\r\n\r\n\r\n           insert into MMASTERSCHEDULEDETAIL(MASTERSCHEDULEDETAILID, MASTERSCHEDULEID, SLNO, ITEMID, SKUID, SOURCETYPE,\r\n            SOURCEOBJECTTYPEID, SOURCEOBJECTID, DATEFROM, DATETO, DAYS, DAILYQUANTITY, TOTALQUANTITY, PLANNEDQUANTITY,\r\n            BALANCEQUANTITY, PARTYID, ALLOCATIONID, TASKID, REMARKS, RELIEF, CONSUMEDQUANTITY, REFERENCENUMBER, REFERENCEDATE, MRPRUNID, CREATEDBYID, CREATEDON, MODIFIEDBYID, MODIFIEDON)\r\n              select\r\n              (:autoid+ ROW_NUMBER () OVER(ORDER BY a.planitemid ))  as MASTERSCHEDULEDETAILID,\r\n              :masterscheduledetailid as MASTERSCHEDULEID,\r\n              ((select count(*) from MMASTERSCHEDULEDETAIL where masterscheduleid=:masterscheduledetailid) +  ROW_NUMBER() OVER(ORDER BY a.planitemid ))  as SLNO,\r\n              bomdetail.ITEMID as ITEMID,\r\n              bomdetail.SKUID as SKUID,\r\n              5  as SOURCETYPE,\r\n              -1899999573 as  SOURCEOBJECTTYPEID,\r\n              bom.PRODUCTIONITEMID as SOURCEOBJECTID,\r\n              a.REQUIREDPERIOD as DATEFROM,\r\n              a.REQUIREDPERIOD as DATETO,\r\n              1 as DAYS,\r\n     \r\n               SUM((bomdetail.FINALQUANTITY* a.PLANNEDORDERRELEASES )/bom.PRODUCTIONQTY)  as DAILYQUANTITY,\r\n               SUM((bomdetail.FINALQUANTITY* a.PLANNEDORDERRELEASES )/bom.PRODUCTIONQTY)  as TOTALQUANTITY,\r\n               SUM((bomdetail.FINALQUANTITY* a.PLANNEDORDERRELEASES )/bom.PRODUCTIONQTY)  as PLANNEDQUANTITY,\r\n               SUM((bomdetail.FINALQUANTITY* a.PLANNEDORDERRELEASES )/bom.PRODUCTIONQTY)  as BALANCEQUANTITY,\r\n\r\n              -1 as PARTYID,\r\n              -1 as ALLOCATIONID,\r\n              -1 as TASKID,\r\n              'BOM Explosion For Item Code :'+b.ITEMCODE+ ' and Item Name :'+b.ITEMNAME as REMARKS,\r\n              0 as RELIEF,\r\n              0 as CONSUMEDQUANTITY\r\n              , '' as REFERENCENUMBER,'1899-01-01' as REFERENCEDATE, case when bomdetailitemou.MRPPLANMETHOD=0 then -1 else -1 end as MRPRUNID,:userid as CREATEDBYID, getdate() CREATEDON,:userid as MODIFIEDBYID, getdate() MODIFIEDON\r\n                    from\r\n                          TMRPRUNDETAILS a , MITEM b, MItemOu itemou, MBOM bom, MBOMDETAIL bomdetail, Mitemou bomdetailitemou\r\n                          where 1=1\r\n                           and a.PLANITEMID= b.ITEMID\r\n                           and b.ItemId= itemou.Itemid\r\n                           and b.DEFAULTBOMID= bom.DEFAULTBOMID\r\n                           and itemou.Ouid=:ouid\r\n                           and b.LOWESTLEVELINBOM=:levelcode\r\n                           and itemou.MRPPLANMETHOD=:mrpplanmethod\r\n                           and itemou.MasterPlanMethod=:masterplanmethod--Mrp\r\n              \r\n                           and a.MRPRUNID=:mrprunid\r\n                           and (a.PLANNEDORDERRELEASES<>0 or a.SCHEDULEDMATERIALPENDINGRELEASE<>0)\r\n                           and bom.BOMID=bomdetail.BOMID\r\n                           and bomdetail.BOMLEVEL= 0\r\n                           and bom.PRODUCTIONITEMID= a.PLANITEMID\r\n                           and bom.FROMDATE<=a.REQUIREDPERIOD and bom.TODATE>=a.REQUIREDPERIOD\r\n                 \r\n                           and bomdetailitemou.Itemid= bomdetail.Itemid and bomdetailitemou.Ouid=:ouid\r\n                           and itemou.BOMTYPE in (1,2,3)--1.STANDARD,2.NONSTANDARD,3.STANDARDPROCESSWISE \r\n                           group by bomdetail.ITEMID, bomdetail.SKUID , a.planitemid,bom.PRODUCTIONITEMID,a.REQUIREDPERIOD,\r\n                          b.ITEMCODE,b.ITEMNAME,bomdetailitemou.MRPPLANMETHOD  \r\n";
                            string[] ParamscheduleDtl2 = { "autoid", "masterscheduledetailid", "mrprunid", "levelcode", "mrpplanmethod", "ismakeorbuy", "ouid", "userid", "masterplanmethod" };
                            object[] valuescheduleDtl2 = { autoNumberMasterScheduleDetail2.StartNumber, MasterScheduleId, MrpRunNumber, CurrentLevel, TypeOfRun, 0, LoginDTO.WorkOUId, LoginDTO.UserId, MasterPlanMethod };
                            SqlString = CommonFunctionFrameDAL.ChangedByNamedParam(SqlString, ParamscheduleDtl2, valuescheduleDtl2);
                            IGenericLazyLoadingFrameDAL.ExceuteQuery(SqlString, LoginDTO, null);
                            IGenericLazyLoadingFrameDAL.Commit();
                            // Resets the transaction flag set at the start of this explosion
                            // block.
                            LoginDTO.IsTransactionBeginRequired = 0;
                            #endregion



                            #endregion
                            #endregion
                        }




                        #endregion

                        #endregion

                        #region Master Schedule Updation
                        // Consumes forecasts for the next level after this pass has written its
                        // dependent demand; it is the same update as the level-0 one, with
                        // levelcode CurrentLevel + 1.
                        string[] ParamLevelCode = { "levelcode", "ouid" };
                        int tempLevel = CurrentLevel + 1;
                        object[] valueLevelCode = { tempLevel, LoginDTO.WorkOUId };
                        IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                        SqlRelease = @"update 
MMASTERSCHEDULEDETAIL 
set 
  Consumedquantity=BALANCEQUANTITY-sub.Pendingforcast,
  BALANCEQUANTITY=sub.Pendingforcast
  from (
select
a.masterscheduledetailid,slno,itemid,dateto,a.orderquantity,
   CASE WHEN ((cumforecast - orderquantity) <= 0) then 0
        WHEN ((cumforecast - orderquantity) <= a.balancequantity)  then (cumforecast-orderquantity)
        ELSE  a.balancequantity   END  Pendingforcast
from
(
Select a.*  ,
(select sum(cum.balancequantity) cumforecast  from MMASTERSCHEDULEDETAIL cum where cum.SOURCETYPE=0 and a.itemid=cum.itemid and cum.slno<=a.slno) cumforecast,
ord.orderquantity
From
MMASTERSCHEDULEDETAIL a
left outer join  
    (select itemid,sum(balancequantity) orderquantity from MMASTERSCHEDULEDETAIL b where b.SOURCETYPE=1 group by itemid ) ord
on (a.itemid=ord.itemid),
MITEM b,MItemOu itemou
where a.itemid=b.ITEMID  and b.LOWESTLEVELINBOM=:levelcode and b.ItemId=itemou.ItemId and itemou.OuId=:ouid
and a.SOURCETYPE=0
) a 
)sub
where sub.MASTERSCHEDULEDETAILID=MMASTERSCHEDULEDETAIL.MASTERSCHEDULEDETAILID
";
                        SqlRelease = CommonFunctionFrameDAL.ChangedByNamedParam(SqlRelease, ParamLevelCode, valueLevelCode);
                        IGenericLazyLoadingFrameDAL.ExceuteQuery(SqlRelease, LoginDTO, null);
                        IGenericLazyLoadingFrameDAL.Commit();
                        #endregion
                        string LogText = "";
                        // The completion line names the run MPS for type 0 and MRP for any other
                        // type.
                        if (TypeOfRun == 0)
                        {
                            LogText = " MPS process completed for level :  " + CurrentLevel.ToString() + " of " + MaxLevel.ToString() + " by user :" + LoginDTO.UserCode + " and Databasename: " + LoginDTO.DatabaseName + " in Ou: " + LoginDTO.WorkOUId.ToString();
                        }
                        else
                        {
                            LogText = " MRP process completed for level :  " + CurrentLevel.ToString() + " of " + MaxLevel.ToString() + " by user :" + LoginDTO.UserCode + " and Databasename: " + LoginDTO.DatabaseName + " in Ou: " + LoginDTO.WorkOUId.ToString();
                        }
                        iLogFrameDAL.WriteLogUsingLoginDTO(LogFinalPath, LoginDTO.DatabaseName + "-" + LoginDTO.UserCode + ".txt", System.DateTime.Now.ToString() + " : " + LogText, false, LoginDTO);
                    }
                    #endregion
                }

                #endregion
                #endregion
                iLogFrameDAL.WriteLogUsingLoginDTO(LogFinalPath, LoginDTO.DatabaseName + "-" + LoginDTO.UserCode + ".txt", System.DateTime.Now.ToString() + " : All the process over based on BOM Level and date", false, LoginDTO);
                #region Updating BIZ Transaction Type
                // Parameters for the run-wide updates that follow; :previousfromdate is the date
                // on or before which computed order dates are moved to today.
                string[] ParamVendor = { "mrprunid", "ouid", "previousfromdate", "periodid" };
                object[] valueVendor = { MrpRunNumber, LoginDTO.WorkOUId, previousFromDate.ToString("yyyy/MM/dd"), LoginDTO.WorkPeriodId };
                string Sql = "";
                IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // For actions that carry a party, looks for a purchase-contract line effective now
                // for the same item, SKU and party in this OU. A match sets PLANTYPE and
                // RELEASETYPE to 8 and takes party and branch from the contract; without one they
                // keep their values. The transaction type comes from the party's MRP party type
                // detail whose NATURE equals the resulting plan type: without a contract a missing
                // type keeps the existing one, with a contract it becomes -1, and PLANTYPE 2
                // actions keep theirs either way.
                Sql = @" UPDATE TMRPACTION
SET    RELEASEBIZTRANSACTIONTYPEID =case when TMRPACTION.PLANTYPE=2 then TMRPACTION.RELEASEBIZTRANSACTIONTYPEID else  SUB.BIZTRANSACTIONTYPEID end,
       PARTYID = SUB.PARTYID,
       PARTYBRANCHID = SUB.PARTYBRANCHID,
       PLANTYPE=SUB.PLANTYPE,
       RELEASETYPE=SUB.PLANTYPE
FROM   (SELECT A.MRPACTIONID,
               CASE
                 WHEN CONTRACT.ITEMID IS NULL THEN A.PLANTYPE
                 ELSE 8
               END             AS PLANTYPE,
               ISNULL(CASE
WHEN CONTRACT.ITEMID IS NULL THEN CASE WHEN  BIZTYPE.BIZTRANSACTIONTYPEID IS  NULL THEN A.RELEASEBIZTRANSACTIONTYPEID ELSE  BIZTYPE.BIZTRANSACTIONTYPEID END
                        ELSE BIZTYPE.BIZTRANSACTIONTYPEID
                      END, -1) BIZTRANSACTIONTYPEID,
               CASE
                 WHEN CONTRACT.ITEMID IS NULL THEN A.PARTYID
                 ELSE CONTRACT.PARTYID
               END             AS PARTYID,
               CASE
                 WHEN CONTRACT.ITEMID IS NULL THEN A.PARTYBRANCHID
                 ELSE CONTRACT.PARTYBRANCHID
               END             AS PARTYBRANCHID
        FROM   TMRPACTION A
               LEFT OUTER JOIN (SELECT A.DOCUMENTID,
                                       A.DOCUMENTNUMBER,
                                       A.DOCUMENTDATE,
                                       A.PARTYID,
                                       A.PARTYBRANCHID,
                                       B.ITEMID,
                                       B.SKUID,
                                       B.RATE,
                                       D.PARTYCODE,
                                       D.PARTYNAME
                                FROM   TMMHEAD A,
                                       TMMDETAIL B,
                                       MBIZTRANSACTIONTYPE C,
                                       MPARTY D,
                                       MITEM E
                                --VSKU F
                                WHERE  A.DOCUMENTID = B.DOCUMENTID
                                       AND A.BIZTRANSACTIONTYPEID = C.BIZTRANSACTIONTYPEID
                                       AND C.BIZTRANSACTIONCLASSID = -1399999841 --PURCHASE CONTRACT
                                       --AND A.DOCUMENTID=-1190430405
                                       AND A.PARTYID = D.PARTYID
                                       AND B.ITEMID = E.ITEMID
                                       --AND B.SKUID=F.SKUID
                                       AND A.EFFECTIVEFROM <= GETDATE()
                                       AND A.EFFECTIVETO >= GETDATE()
                                       AND A.OUID =:ouid) CONTRACT
                 ON ( A.PLANITEMID = CONTRACT.ITEMID
                      AND A.PLANSKUID = CONTRACT.SKUID AND A.PARTYID=CONTRACT.PARTYID )
               LEFT OUTER JOIN MPARTYACCOUNTOU PARTYACCOUNTOU
                 ON ( A.PARTYID = PARTYACCOUNTOU.PARTYID
                      AND PARTYACCOUNTOU.OUID = :ouid
                      AND PARTYACCOUNTOU.PARTYACCOUNTOUTYPE = 0 )--PARTYACCOUNTOUTYPE means party
               LEFT OUTER JOIN MMRPPARTYTYPE B
                 ON ( B.MRPPARTYTYPEID = PARTYACCOUNTOU.MRPPARTYTYPEID )
               LEFT OUTER JOIN MMRPPARTYTYPEDETAIL C
                 ON ( B.MRPPARTYTYPEID = C.MRPPARTYTYPEID
                      AND C.NATURE = CASE
                                       WHEN CONTRACT.ITEMID IS NULL THEN A.PLANTYPE
                                       ELSE 8
                                     END )
               LEFT OUTER JOIN MBIZTRANSACTIONTYPE BIZTYPE
                 ON( C.BIZTRANSACTIONID = BIZTYPE.BIZTRANSACTIONID
                     AND BIZTYPE.PERIODID =:periodid
                     AND BIZTYPE.OUID =:ouid )
        WHERE  A.MRPRUNID = :mrprunid
              --  AND A.PLANITEMID IN( -1499983803, -1499986905 )
               AND A.PARTYID <> -1) SUB
WHERE  TMRPACTION.MRPACTIONID = SUB.MRPACTIONID 
";

                Sql = CommonFunctionFrameDAL.ChangedByNamedParam(Sql, ParamVendor, valueVendor);
                IGenericLazyLoadingFrameDAL.ExceuteQuery(Sql, LoginDTO, null);
                IGenericLazyLoadingFrameDAL.Commit();
                #endregion


                // The order date is the start date minus the item's lead time, or the start date
                // itself when lead time is off; a result on or before :previousfromdate becomes
                // today. The lead time here comes from MITEMOU, not from the detail row.
                if (IncludeLeadTime)
                {
                    IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    Sql = @"  UPDATE TMRPACTION 
SET     
       TMRPACTION.PLANNEDORDERDATE =sub.PLANNEDORDERDATE
FROM   (SELECT case when CONVERT (DATE,DATEADD(day, -1*c.LEADTIME,A.PLANNEDSTARTDATE))<=':previousfromdate' then Convert(Date,getdate())    else  CONVERT (DATE,DATEADD(day, -1*c.LEADTIME,A.PLANNEDSTARTDATE))   end PLANNEDORDERDATE,MRPACTIONID  
        FROM   TMRPACTION a, 
               TMRPRUNDETAILS b, 
               MITEMOU c 
        WHERE  a.MRPRUNDETAILID = b.MRPRUNDETAILID and b.planitemid=c.itemid and c.ouid=:ouid and b.MRPRUNID=:mrprunid  ) sub 
WHERE  TMRPACTION.MRPACTIONID = sub.MRPACTIONID  
";
                    Sql = CommonFunctionFrameDAL.ChangedByNamedParam(Sql, ParamVendor, valueVendor);
                    IGenericLazyLoadingFrameDAL.ExceuteQuery(Sql, LoginDTO, null);
                    IGenericLazyLoadingFrameDAL.Commit();
                }
                else
                {
                    IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    Sql = @"  UPDATE TMRPACTION 
SET     
       TMRPACTION.PLANNEDORDERDATE =sub.PLANNEDORDERDATE
FROM   (SELECT case when CONVERT (DATE,DATEADD(day, 0,A.PLANNEDSTARTDATE))<=':previousfromdate' then Convert(Date,getdate())    else  CONVERT (DATE,DATEADD(day, 0,A.PLANNEDSTARTDATE))   end PLANNEDORDERDATE,MRPACTIONID  
        FROM   TMRPACTION a, 
               TMRPRUNDETAILS b, 
               MITEMOU c 
        WHERE  a.MRPRUNDETAILID = b.MRPRUNDETAILID and b.planitemid=c.itemid and c.ouid=:ouid and b.MRPRUNID=:mrprunid  ) sub 
WHERE  TMRPACTION.MRPACTIONID = sub.MRPACTIONID  
";
                    Sql = CommonFunctionFrameDAL.ChangedByNamedParam(Sql, ParamVendor, valueVendor);
                    IGenericLazyLoadingFrameDAL.ExceuteQuery(Sql, LoginDTO, null);
                    IGenericLazyLoadingFrameDAL.Commit();
                }

                if (IncludeLeadTime)
                {
                    IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    // The due date is the order date plus the item's MITEMOU lead time. Example
                    // with the window starting on the 10th and today being the 10th: a start on
                    // the 20th with lead time 5 gives order date 15th and due date 20th; a start
                    // on the 12th gives the 7th, moved to the 10th, and a due date of the 15th.
                    Sql = @"  UPDATE TMRPACTION 
SET     
       TMRPACTION.PLANNEDDUEDATE = Dateadd(day, b.LEADTIME, sub.PLANNEDORDERDATE) 
FROM   (SELECT a.* 
        FROM   TMRPACTION a, 
               TMRPRUNDETAILS b, 
               MITEMOU c 
        WHERE  a.MRPRUNDETAILID = b.MRPRUNDETAILID and b.planitemid=c.itemid and c.ouid=:ouid and b.MRPRUNID=:mrprunid  ) sub,MITEMOU b 
WHERE  TMRPACTION.MRPACTIONID = sub.MRPACTIONID  
and b.ITEMID=sub.PLANITEMID 
and b.OUID=:ouid 
";
                    Sql = CommonFunctionFrameDAL.ChangedByNamedParam(Sql, ParamVendor, valueVendor);
                    IGenericLazyLoadingFrameDAL.ExceuteQuery(Sql, LoginDTO, null);
                    IGenericLazyLoadingFrameDAL.Commit();
                }
                else
                {
                    // Without lead time the due date equals the order date.
                    IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    Sql = @"  UPDATE TMRPACTION 
SET     
       TMRPACTION.PLANNEDDUEDATE = Dateadd(day, 0, sub.PLANNEDORDERDATE) 
FROM   (SELECT a.* 
        FROM   TMRPACTION a, 
               TMRPRUNDETAILS b, 
               MITEMOU c 
        WHERE  a.MRPRUNDETAILID = b.MRPRUNDETAILID and b.planitemid=c.itemid and c.ouid=:ouid and b.MRPRUNID=:mrprunid  ) sub,MITEMOU b 
WHERE  TMRPACTION.MRPACTIONID = sub.MRPACTIONID  
and b.ITEMID=sub.PLANITEMID 
and b.OUID=:ouid 
";
                    Sql = CommonFunctionFrameDAL.ChangedByNamedParam(Sql, ParamVendor, valueVendor);
                    IGenericLazyLoadingFrameDAL.ExceuteQuery(Sql, LoginDTO, null);
                    IGenericLazyLoadingFrameDAL.Commit();
                }

                IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // CompressionDays is the absolute day gap between start and due date: in the
                // example above, 0 for the start on the 20th and 3 for the start on the 12th whose
                // due date became the 15th.
                Sql = @"  UPDATE TMRPACTION 
SET     
       TMRPACTION.CompressionDays =abs( DateDiff(day, TMRPACTION.PLANNEDSTARTDATE, TMRPACTION.PLANNEDDUEDATE)) 
FROM   (SELECT a.* 
        FROM   TMRPACTION a, 
               TMRPRUNDETAILS b, 
               MITEMOU c 
        WHERE  a.MRPRUNDETAILID = b.MRPRUNDETAILID and b.planitemid=c.itemid and c.ouid=:ouid and b.MRPRUNID=:mrprunid  ) sub 
WHERE  TMRPACTION.MRPACTIONID = sub.MRPACTIONID  
";
                Sql = CommonFunctionFrameDAL.ChangedByNamedParam(Sql, ParamVendor, valueVendor);
                IGenericLazyLoadingFrameDAL.ExceuteQuery(Sql, LoginDTO, null);
                IGenericLazyLoadingFrameDAL.Commit();

                IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Keeps a copy of each action's planned quantity, as computed by this run, in
                // ORIGINALPLANNEDQUANTITY.
                Sql = @"  UPDATE TMRPACTION 
SET     
       TMRPACTION.ORIGINALPLANNEDQUANTITY  =SUB.PLANNEDQUANTITY 
      FROM   (SELECT a.MRPACTIONID,a.PLANNEDQUANTITY 
        FROM   TMRPACTION a, 
               TMRPRUNDETAILS b, 
               MITEMOU c 
        WHERE  a.MRPRUNDETAILID = b.MRPRUNDETAILID and b.planitemid=c.itemid and c.ouid=:ouid and b.MRPRUNID=:mrprunid  ) sub 
WHERE  TMRPACTION.MRPACTIONID = sub.MRPACTIONID  
";
                Sql = CommonFunctionFrameDAL.ChangedByNamedParam(Sql, ParamVendor, valueVendor);
                IGenericLazyLoadingFrameDAL.ExceuteQuery(Sql, LoginDTO, null);
                IGenericLazyLoadingFrameDAL.Commit();

                #region Update the run Detail


                IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                SqlString = "select count(*) from TMRPRUNDETAILS where MRPRUNID=:mrprunid";
                string[] ParamSqlString1 = { "mrprunid" };
                object[] valueSqlString1 = { MrpRunNumber };
                SqlString = CommonFunctionFrameDAL.ChangedByNamedParam(SqlString, ParamSqlString1, valueSqlString1);
                int CountMrpRunDetail = IGenericLazyLoadingFrameDAL.FindSingleFieldValueFromSqlQuery(SqlString, LoginDTO);
                autoNumberDTOMrp = IGenericLazyLoadingFrameDAL.GetNumber(CountMrpRunDetail + 1, "MRPRUN", LoginDTO);



                string[] ParamSqlString4 = { "mrpid", "typeofrun", "ouid", "mrprunid" };
                object[] valueSqlString4 = { MRPId, TypeOfRun, LoginDTO.WorkOUId, MrpRunNumber };

                // Stamps every still-pending detail (MRPRUNID -1) of this MRP's master schedule
                // whose item uses MRPPlanMethod = TypeOfRun with this run's id, including the
                // dependent demand rows written during the loop. It must run before the balance
                // reset below, which finds its rows by that id.
                IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                /*Updating Master Schedule Detail With Mrprunid*/
                string SqlScheduleDelete = "update  MMASTERSCHEDULEDETAIL set MRPRUNID=:mrprunid " +
                    "from " +
                    "(select MASTERSCHEDULEDETAILID from MMASTERSCHEDULEDETAIL a, MMASTERSCHEDULE b,MMRP c,Mitemou item  " +
                    "where a.MASTERSCHEDULEID=b.MASTERSCHEDULEID and b.MASTERSCHEDULEID=c.MASTERSCHEDULEID and Item.ItemId=a.itemid and c.OUID=item.ouid and c.ouid=:ouid\r\n" +
                    "and c.MRPID=:mrpid and a.MRPRUNID=-1 and item.MRPPlanMethod=:typeofrun  )sub\r\n" +
                    "where sub.MASTERSCHEDULEDETAILID=MMASTERSCHEDULEDETAIL.MASTERSCHEDULEDETAILID\r\n";
                SqlScheduleDelete = CommonFunctionFrameDAL.ChangedByNamedParam(SqlScheduleDelete, ParamSqlString4, valueSqlString4);
                IGenericLazyLoadingFrameDAL.ExceuteQuery(SqlScheduleDelete, LoginDTO, null);
                IGenericLazyLoadingFrameDAL.Commit();


                IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // Zeroes the balance of the rows just stamped, so their quantity no longer shows
                // as open balance on the schedule.
                string SqlScheduleBalanceUpdat = "update  MMASTERSCHEDULEDETAIL set BALANCEQUANTITY=0 \r\n" +
                    "from \r\n" +
                    "(select MASTERSCHEDULEDETAILID from MMASTERSCHEDULEDETAIL a, MMASTERSCHEDULE b,MMRP c,Mitemou item  " +
                    "where a.MASTERSCHEDULEID=b.MASTERSCHEDULEID and b.MASTERSCHEDULEID=c.MASTERSCHEDULEID and Item.ItemId=a.itemid and item.MRPPlanMethod=:typeofrun and c.OUID=item.ouid and c.ouid=:ouid \r\n" +
                    "and c.MRPID=:mrpid and a.MRPRUNID=:mrprunid   )sub\r\n" +
                    "where sub.MASTERSCHEDULEDETAILID=MMASTERSCHEDULEDETAIL.MASTERSCHEDULEDETAILID\r\n";


                SqlScheduleBalanceUpdat = CommonFunctionFrameDAL.ChangedByNamedParam(SqlScheduleBalanceUpdat, ParamSqlString4, valueSqlString4);
                IGenericLazyLoadingFrameDAL.ExceuteQuery(SqlScheduleBalanceUpdat, LoginDTO, null);
                IGenericLazyLoadingFrameDAL.Commit();
                // With lead time off, the stored lead time is cleared on all detail rows of the
                // run, after every date calculation that could read it has finished.
                if (!IncludeLeadTime)
                {
                    IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    Sql = "UPDATE TMRPRUNDETAILS SET LEADTIME=0 WHERE MRPRUNID=:mrprunid";
                    Sql = CommonFunctionFrameDAL.ChangedByNamedParam(Sql, ParamVendor, valueVendor);
                    IGenericLazyLoadingFrameDAL.ExceuteQuery(Sql, LoginDTO, null);
                    IGenericLazyLoadingFrameDAL.Commit();
                }
                #endregion
                iLogFrameDAL.WriteLogUsingLoginDTO(LogFinalPath, LoginDTO.DatabaseName + "-" + LoginDTO.UserCode + ".txt", System.DateTime.Now.ToString() + " : MRP run over sucessfully", false, LoginDTO);

                // When pegging is requested (0), runs the MRPACTION2PEGGING procedure with the run
                // id appended to the EXEC text, then commits.
                if (IsPeggingRequired == 0)
                {
                    IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    IGenericLazyLoadingFrameDAL.ExceuteQuery("EXEC MRPACTION2PEGGING " + MrpRunNumber.ToString(), LoginDTO, null);
                    IGenericLazyLoadingFrameDAL.Commit();
                }
                // Returns the TMRPRUN id reserved at the start of the run.
                return MrpRunNumber;
            }
            catch (Exception ex)
            {
                // Prefers the inner exception's message and falls back to the outer one; the line
                // is written to the run's log folder through ErrorFinalPath.
                if(ex.InnerException != null)
                {
                    iLogFrameDAL.WriteLogUsingLoginDTO(ErrorFinalPath, LoginDTO.DatabaseName + "-" + LoginDTO.UserCode + ".txt", System.DateTime.Now.ToString() + " : MRP run stops abnormally because >>" + ex.InnerException.Message, false, LoginDTO);
                }
                else
                {
                    iLogFrameDAL.WriteLogUsingLoginDTO(ErrorFinalPath, LoginDTO.DatabaseName + "-" + LoginDTO.UserCode + ".txt", System.DateTime.Now.ToString() + " : MRP run stops abnormally because >>" + ex.Message, false, LoginDTO);

                }
                // Rolls back only the DAL instance of the step that failed; steps already
                // committed, such as the TMRPRUN row and finished levels, stay in the database.
                if (IGenericLazyLoadingFrameDAL != null)
                {
                    IGenericLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                IGenericLazyLoadingFrameDAL = null;
                iBOMBLL = null;
                iMasterScheduleDAL = null;
                iLogFrameDAL = null;
                // Releases the mutex taken after the log folder was set up; with IncludeException
                // 0 the method returned before waiting on it, so nothing is released on that path.
                if (IncludeException == 1)
                {
                    _sessionMutex.ReleaseMutex();
                }
            }
        }
    }
}
