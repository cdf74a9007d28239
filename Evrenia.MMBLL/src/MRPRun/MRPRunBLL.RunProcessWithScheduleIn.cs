/*
 * Runs one MRP or MPS planning pass for an MRP definition and returns the new run id. It reads the
 * MRP header, records a TMRPRUN row, then walks BOM low-level codes from 0 upward: for each level
 * it builds day-by-day rows in TMRPRUNDETAILS, nets them with a recursive SQL query, writes
 * planned actions to TMRPACTION, and explodes released quantities back into MMASTERSCHEDULEDETAIL
 * as demand for deeper levels. Master schedule rows whose MRPRUNID is -1 carry demand from one
 * level to the next, so the levels must run in ascending order. A shared mutex lets only one run
 * proceed at a time, each step commits on its own DAL instance, and every stage is logged to a
 * per-run text file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using TalraVia.DTO.MRPRun;
using TalraVia.CustomCode.MRPRun;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using TalraVia.CustomCode.MasterSchedule;
using Evrenia.FrameworkDAL.LoggingDAL;
using System.IO;
using Evrenia.MMBLL.BOM;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using TalraVia.DTO.MasterSchedule;
using TalraVia.DTO.MRP;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;




namespace Evrenia.MMBLL.MRPRun
{
    using MRP = TalraVia.Poco.MRP;

    public partial class MRPRunBLL : IMRPRunBLL
    {

        /// <summary>
        /// Runs a whole planning pass and returns the TMRPRUN id it created. TypeOfRun is written
        /// to the run header and also filters items by MRPPlanMethod; when it is 0, released
        /// quantities are exploded into lower-level demand. MasterPlanMethod filters items by
        /// MASTERPLANMETHOD. The caller's FromDate is replaced by the service date, and ToDate ends
        /// the daily horizon. IncludeSafetyStock, IsStockPostRequired and IsPeggingRequired each
        /// switch their feature on when they are 0, not 1. On failure the error is logged, the
        /// current DAL work is rolled back and the exception is rethrown.
        /// </summary>
        public int MRPRunProcessFinalLastSpeedTunedWithoutDateLoopWithScheduleIn(int MRPId, DateTime FromDate, DateTime ToDate, int TypeOfRun, int IncludeException, int IncludeSafetyStock, int MasterPlanMethod, int IsPeggingRequired, int IsStockPostRequired, LoginDTO LoginDTO)
        {

            // The helpers are created before the try so that the catch and finally blocks can
            // reach them. objLazy starts as null, so the catch only rolls back once at least one
            // DAL instance has been built.
            ICommonFunctionFrameDAL objCommonfunction = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL objLazy = null;
            IBOMBLL bllBOM = new BOMBLL();
            IMasterScheduleDAL objMDS = new MasterScheduleDAL();
            ILogFrameDAL objLogFrameDAL = new LogFrameDAL();
            try
            {
                // Each run gets its own log folder under LogPath/MrpLog. The folder name is the
                // current local time as text, with '/' turned into '-' and ':' removed, so a value
                // such as d/M/yyyy h:mm:ss becomes d-M-yyyy hmmss. Other characters the culture
                // puts in the text, such as spaces, are kept.
                string temppath = objCommonfunction.ReadValueFromCommonConfig("LogPath") + "/MrpLog/";
                var foldername = DateTime.Now.ToString();
                foldername = foldername.Replace("/", "-");
                foldername = foldername.Replace(":", "");
                string finalpath = temppath + "/" + foldername + "/";
                // The folder path is stored in ErrorFinalPath so the catch block, which has no
                // access to the local finalpath, writes its failure message into the same run
                // folder.
                ErrorFinalPath = finalpath;
                if (!Directory.Exists(finalpath))
                {
                    Directory.CreateDirectory(finalpath);
                }


                // Every log line in this method goes to one file per database and user
                // (DatabaseName-UserCode.txt) inside the run folder, prefixed with the local
                // timestamp.
                objLogFrameDAL.WriteLogUsingLoginDTO(finalpath, LoginDTO.DatabaseName + "-" + LoginDTO.UserCode + ".txt", DateTime.Now.ToString() + " : MRP Request Recived", false, LoginDTO);

                // Blocks until the shared mutex is free, so concurrent callers sharing
                // _sessionMutex wait for each other. The finally block releases it whether the run
                // returns or throws.
                _sessionMutex.WaitOne(); // will block
                LoginDTO.IsValidationRequired = 1;
                objLogFrameDAL.WriteLogUsingLoginDTO(finalpath, LoginDTO.DatabaseName + "-" + LoginDTO.UserCode + ".txt", DateTime.Now.ToString() + " : Updating lowest level in BOM", false, LoginDTO);
                // The surrounding log lines describe this call as updating the lowest BOM level of
                // items. It runs before GetMaxLowLevelCode and before any level filter below, so
                // those reads see the refreshed level codes.
                bllBOM.LastLevelItemPost(LoginDTO);
                objLogFrameDAL.WriteLogUsingLoginDTO(finalpath, LoginDTO.DatabaseName + "-" + LoginDTO.UserCode + ".txt", DateTime.Now.ToString() + " : Updated lowest level in BOM", false, LoginDTO);
                objLogFrameDAL.WriteLogUsingLoginDTO(finalpath, LoginDTO.DatabaseName + "-" + LoginDTO.UserCode + ".txt", DateTime.Now.ToString() + " : Getting Master Schedule Detail", false, LoginDTO);



                string sql = "";
                List<MRPRunDetailDTO> vMRPRunDetailDTO = new List<MRPRunDetailDTO>();
                // A fresh lazy-loading DAL bound to this LoginDTO. The method builds a new
                // instance for almost every SQL step and commits it at once, so work done before a
                // failure stays committed; the catch rolls back only the instance that was current
                // when the error happened.
                objLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);


                List<MasterScheduleDetailDTO> lstMasterScheduleDetailDTOTemp = new List<MasterScheduleDetailDTO>();


                int masterid = 0;
                // Loads the MRP header by id and copies it into an MRPDTO. A missing header fails
                // here with UNIB0108 before any run rows are written.
                MRP _objMRPMaster = objLazy.Get<MRP>(MRPId, LoginDTO, null);

                MRPDTO _objMRPMasterDto = objCommonfunction.GenericConversionPocoToDTo<MRPDTO>(_objMRPMaster);

                bool fixedleadtime = true;
                bool fixedlotsize = true;
                bool safety = false;
                int _includeStopeStockSOH = 0;
                if (_objMRPMasterDto == null)
                {
                    throw new NullReferenceException(ExceptionMessages.UNIB0108);
                }

                // When MRPIncludeLeadTime is 1, fixedleadtime becomes false, and later release and
                // order dates use a zero-day offset instead of the item lead time. In every other
                // case the item lead time is subtracted.
                if (_objMRPMasterDto.MRPIncludeLeadTime == 1)
                {
                    fixedleadtime = false;
                }
                // When MRPIncludeLotSize is 1, fixedlotsize becomes false, and planned receipts
                // are only raised to the minimum order quantity. Otherwise the lot-size rounding
                // expressions below are used.
                if (_objMRPMasterDto.MRPIncludeLotSize == 1)
                {
                    fixedlotsize = false;
                }

                // When MRPIncludeStockInTransit is 0, safety becomes true. That later sends 0 as
                // the includestockintransit token, which adds in-transit quantity to opening stock
                // and to WIP.
                if (_objMRPMasterDto.MRPIncludeStockInTransit == 0)
                {
                    safety = true;
                }

                // MRPIncludeStock is passed as the includestocksoh token. It only matters when
                // includestockintransit is 1: a value of 0 then loads opening stock, and any other
                // value loads zero stock.
                _includeStopeStockSOH = _objMRPMasterDto.MRPIncludeStock;




                // masterid is the master schedule linked to this MRP. Every exploded demand row
                // inserted later gets it as its MASTERSCHEDULEID, through the token named
                // masterscheduledetailid.
                masterid = _objMRPMasterDto.MasterScheduleId;
                objLogFrameDAL.WriteLogUsingLoginDTO(finalpath, LoginDTO.DatabaseName + "-" + LoginDTO.UserCode + ".txt", DateTime.Now.ToString() + " : Got Master Schedule Detail for given MRP>>" + _objMRPMasterDto.MRPCode, false, LoginDTO);


                objLogFrameDAL.WriteLogUsingLoginDTO(finalpath, LoginDTO.DatabaseName + "-" + LoginDTO.UserCode + ".txt", DateTime.Now.ToString() + " : Checking records in Master schedule table", false, LoginDTO);

                // The linked master schedule must have at least one detail row. With none, a line
                // is logged and NotFoundException UNIB0109 stops the run before the TMRPRUN header
                // is inserted.
                TalraVia.Poco.MasterSchedule _objMasterSchedule = objLazy.Get<TalraVia.Poco.MasterSchedule>(_objMRPMasterDto.MasterScheduleId, LoginDTO, null);
                if (_objMasterSchedule.MasterScheduleDetailArray.Count > 0)
                {
                }
                else
                {
                    objLogFrameDAL.WriteLogUsingLoginDTO(finalpath, LoginDTO.DatabaseName + "-" + LoginDTO.UserCode + ".txt", DateTime.Now.ToString() + " : No records in Master schedule table for given master>>" + _objMRPMasterDto.MasterScheduleId.ToString(), false, LoginDTO);
                    throw new NotFoundException(ExceptionMessages.UNIB0109);
                }


                int totallevel = 0;
                objLogFrameDAL.WriteLogUsingLoginDTO(finalpath, LoginDTO.DatabaseName + "-" + LoginDTO.UserCode + ".txt", DateTime.Now.ToString() + " : Finding maximum level in BOM", false, LoginDTO);

                // Reads the deepest low-level code and uses the first row's LowLevelCode as the
                // last level to process. The level loop is inclusive, so a maximum of 3 gives four
                // passes (0, 1, 2, 3).
                List<MasterScheduleMRPDTO> lstMasterScheduleMRPMaxLevel = objMDS.GetMaxLowLevelCode(LoginDTO);
                totallevel = Convert.ToInt32(lstMasterScheduleMRPMaxLevel[0].LowLevelCode);
                objLogFrameDAL.WriteLogUsingLoginDTO(finalpath, LoginDTO.DatabaseName + "-" + LoginDTO.UserCode + ".txt", DateTime.Now.ToString() + " : Maximum level Code is >>" + totallevel.ToString(), false, LoginDTO);


                objLogFrameDAL.WriteLogUsingLoginDTO(finalpath, LoginDTO.DatabaseName + "-" + LoginDTO.UserCode + ".txt", DateTime.Now.ToString() + " : Deleting the MRP RUN records for the processing as per the setting", false, LoginDTO);

                // Called with the MRP id and run type before the new header is inserted. The log
                // lines around it describe it as deleting earlier MRP run records according to the
                // settings.
                DeleteMDSRelatedTableIfSetttingFound(MRPId, TypeOfRun, LoginDTO);


                objLogFrameDAL.WriteLogUsingLoginDTO(finalpath, LoginDTO.DatabaseName + "-" + LoginDTO.UserCode + ".txt", DateTime.Now.ToString() + " : Deleted the MRP RUN records for the processing as per the setting", false, LoginDTO);

                objLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                string sqltemp = "select count(MRPRUNID) from TMRPRUNDETAILS";
                int trunid = objLazy.FindSingleFieldValueFromSqlQuery(sqltemp, LoginDTO);
                AutoNumberDTO _lstMRPRUN = objLazy.GetNumber(trunid + 1, "MRPRUN", LoginDTO);



                objLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // Counts detail rows of this MRP's master schedule that are still unassigned
                // (MRPRUNID -1) and have SOURCETYPE 6.
                sqltemp = @"select COUNT(Mrprunid) From Mmasterscheduledetail a, Mmasterschedule b, MMRP c
where a.MASTERSCHEDULEID=b.MASTERSCHEDULEID 
and b.MASTERSCHEDULEID=c.MASTERSCHEDULEID 
and c.MRPID=:mrpid and a.MRPRUNID=-1 and a.sourcetype=6
";
                sqltemp = objCommonfunction.ChangedByNamedParam(sqltemp, new string[] { "mrpid" }, new object[] { MRPId });
                int resehea = objLazy.FindSingleFieldValueFromSqlQuery(sqltemp, LoginDTO);
                // If any such rows exist, IncludeSafetyStock is forced to 1. The netting SQL only
                // adds a safety term when includesafetystock is 0, so safety stock is left out of
                // this run even if the caller asked for it.
                if (resehea > 0)
                {
                    IncludeSafetyStock = 1;
                }

                // The caller's FromDate is discarded and replaced by the service date. dt holds
                // the same value and is later passed as both fromdate and previousfromdate, so the
                // two tokens are equal in every query of this run.
                FromDate = objCommonfunction.ServiceDate(LoginDTO);
                var dt = FromDate;

                int previouszero = 0;
                int _autonumber = 0;
                objLogFrameDAL.WriteLogUsingLoginDTO(finalpath, LoginDTO.DatabaseName + "-" + LoginDTO.UserCode + ".txt", DateTime.Now.ToString() + " : Inserting the value in TMRPRUN table", false, LoginDTO);

                // Takes one number from the MRPRUN series. Its StartNumber becomes the run id
                // (_autonumber) that every later row of this run is stamped with.
                AutoNumberDTO _lstMRPRUNID = objLazy.GetNumber(1, "MRPRUN", LoginDTO);

                // Creates the run header with server-side getdate() timestamps. The same user id
                // fills both CREATEDBYID and MODIFIEDBYID.
                sql = @"INSERT INTO TMRPRUN(MRPRUNID,MRPID,MRPDATE,TYPE,CREATEDBYID,CREATEDON,MODIFIEDBYID,MODIFIEDON) values(:mrprunid,:mrpid,getdate(),:typeofrun,:userid,getdate(),:userid,getdate())";
                string[] temp = new string[] { "mrprunid", "mrpid", "typeofrun" , "userid"};
                object[] objtemp = new object[] { _lstMRPRUNID.StartNumber, MRPId, TypeOfRun, LoginDTO.UserId};
                sql = objCommonfunction.ChangedByNamedParam(sql, temp, objtemp);

                objLazy.ExceuteQuery(sql, LoginDTO, null);
                // The header is committed on its own before any processing starts, so it remains
                // in the table even if a later level fails.
                objLazy.Commit();
                _autonumber = _lstMRPRUNID.StartNumber;
                objLogFrameDAL.WriteLogUsingLoginDTO(finalpath, LoginDTO.DatabaseName + "-" + LoginDTO.UserCode + ".txt", DateTime.Now.ToString() + " : Inserted the value in TMRPRUN table with Id>>" + _autonumber.ToString(), false, LoginDTO);


                // Whole days between the service date and ToDate. The value is only written to the
                // log line below and does not limit any query.
                var difsfff = ToDate.Subtract(dt).Days;
                objLogFrameDAL.WriteLogUsingLoginDTO(finalpath, LoginDTO.DatabaseName + "-" + LoginDTO.UserCode + ".txt", DateTime.Now.ToString() + " : Actual prcessing starts now..It will be run for some minutes..With Total BOM Level >>" + totallevel.ToString() + " Date Difference for>>" + (difsfff+2).ToString(), false, LoginDTO);




                objLogFrameDAL.WriteLogUsingLoginDTO(finalpath, LoginDTO.DatabaseName + "-" + LoginDTO.UserCode + ".txt", DateTime.Now.ToString() + " : Dropping and Creating temp table  before starting MRP", false, LoginDTO);
                // Drops TmpMRPSchedulein and rebuilds it. If either step throws, for example when
                // the table does not exist yet so the drop fails, the catch rolls back and runs
                // the same SELECT INTO once more.
                try
                {
                    objLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                    string drop = "drop table TmpMRPSchedulein";
                    objLazy.ExceuteQuery(drop, LoginDTO, null);
                    objLazy.Commit();

                    objLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                    // SELECT INTO with the outer filter 1 <> 1 copies no rows. It only creates
                    // TmpMRPSchedulein with the column layout of the inner query: run detail
                    // fields, a safety value, the detail receipts and a cumulative receipts
                    // column.
                    drop = @"SELECT *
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

                    // The token names and values are matched by position, so both arrays must stay
                    // in the same order. The run id and level are 0 here because the 1 <> 1 filter
                    // makes the selected rows irrelevant. Dates are passed as yyyy/MM/dd text, and
                    // the SQL quotes the requiredperiod token itself.
                    string[] tempD = new string[] { "mrprunid", "levelcode", "mrpplanmethod", "requiredperiod", "previousdate", "ouid", "previousfromdate" };
                    object[] objtempD = new object[] { 0, 0, TypeOfRun, dt.ToString("yyyy/MM/dd"), dt.ToString("yyyy/MM/dd"), LoginDTO.WorkOUId, dt.ToString("yyyy/MM/dd") };
                    drop = objCommonfunction.ChangedByNamedParam(drop, tempD, objtempD);
                    objLazy.ExceuteQuery(drop, LoginDTO, null);
                    objLazy.Commit();

                }
                catch (Exception)
                {
                    // This path only runs after an exception. The failed instance is rolled back
                    // and the table is created on a new instance. A failure here is not caught
                    // locally and goes to the outer catch.
                    if (objLazy != null)
                    {
                        objLazy.Rollback();
                        // the temp table is created again when the first attempt fails
                        objLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                        string drop = @"SELECT *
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

                        string[] tempD = new string[] { "mrprunid", "levelcode", "mrpplanmethod", "requiredperiod", "previousdate", "ouid", "previousfromdate" };
                        object[] objtempD = new object[] { 0, 0, TypeOfRun, dt.ToString("yyyy/MM/dd"), dt.ToString("yyyy/MM/dd"), LoginDTO.WorkOUId, dt.ToString("yyyy/MM/dd") };
                        drop = objCommonfunction.ChangedByNamedParam(drop, tempD, objtempD);
                        objLazy.ExceuteQuery(drop, LoginDTO, null);
                        objLazy.Commit();
                    }
                }



                // Processes BOM levels from 0 up to and including totallevel. Demand that level i
                // explodes into MMASTERSCHEDULEDETAIL (with MRPRUNID -1) is picked up when the
                // deeper level's pass runs, which is why the order is ascending.
                for (int i = 0; i <= totallevel; i++)
                {

                    objLogFrameDAL.WriteLogUsingLoginDTO(finalpath, LoginDTO.DatabaseName + "-" + LoginDTO.UserCode + ".txt", DateTime.Now.ToString() + " : Processing For Level>>" + i.ToString(), false, LoginDTO);
                    string sqls = "";


                    // Forecast consumption for level 0 runs once before its detail rows are built.
                    // For every later level the same update runs at the end of the previous
                    // level's pass, using levelcode i+1.
                    if (i == 0)
                    {
                        string[] temp1 = new string[] { "levelcode", "ouid" };
                        object[] objtemp1 = new object[] { 0, LoginDTO.WorkOUId };
                        objLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                        // For each item at the level, SOURCETYPE 0 balances (summed in SLNO order
                        // as cumforecast) are reduced by the item's total SOURCETYPE 1 balance
                        // (orderquantity). The new balance is cumforecast minus orderquantity,
                        // clamped to between 0 and the row's own balance, and the reduction moves
                        // to CONSUMEDQUANTITY. Example: rows of 100 and 100 against orders of 150
                        // give cumulative values 100 and 200; the first row ends at 0 with 100
                        // consumed, the second ends at 50 with 50 consumed.
                        sqls = @"update 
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

                        sqls = objCommonfunction.ChangedByNamedParam(sqls, temp1, objtemp1);

                        objLazy.ExceuteQuery(sqls, LoginDTO, null);
                        objLazy.Commit();
                    }




                    objLogFrameDAL.WriteLogUsingLoginDTO(finalpath, LoginDTO.DatabaseName + "-" + LoginDTO.UserCode + ".txt", DateTime.Now.ToString() + " : Inserting TMRPRUNDETAILS FOR Lowest Level>>" + i.ToString(), false, LoginDTO);


                    // IsTransactionBeginRequired lives on the shared LoginDTO. It is set to 2
                    // before the DAL instance is built and set back to 0 after the commit, so the
                    // value does not carry into unrelated later steps.
                    LoginDTO.IsTransactionBeginRequired = 2;
                    objLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                    // The count of MBOMDetail rows plus 1000 is passed to GetNumber for the
                    // MASTERSCHEDULEDETAIL series. StartNumber is then the base that ROW_NUMBER
                    // adds to, so the inserted rows get ids StartNumber+1, StartNumber+2 and so
                    // on, in itemid order.
                    int uniqid = objLazy.TotalCountSql("Select count(*) from MBOMDetail", LoginDTO, true);
                    AutoNumberDTO _lstAutoNumber = objLazy.GetNumber(uniqid + 1000, "MASTERSCHEDULEDETAIL", LoginDTO);
                    string[] temp1MS = new string[] { "autoid", "masterscheduledetailid", "mrprunid", "levelcode", "mrpplanmethod", "ismakeorbuy", "ouid", "userid", "masterplanmethod" };
                    // Positional values for the names above: masterid fills the token called
                    // masterscheduledetailid, _autonumber fills mrprunid, and TypeOfRun fills both
                    // mrpplanmethod and ismakeorbuy.
                    object[] objtemp1MS = new object[] { _lstAutoNumber.StartNumber, masterid, _autonumber, i, TypeOfRun, TypeOfRun, LoginDTO.WorkOUId, LoginDTO.UserId, MasterPlanMethod };
                    // Template BOM explosion. For each unassigned schedule row whose item at this
                    // level is flagged ItemorTemplate 1 and has BOMTYPE 1, 2 or 3, one SOURCETYPE
                    // 5 row is added per component valid on the row's DATETO. Each new row gets
                    // quantity FINALQUANTITY times the parent's BALANCEQUANTITY, for example 2 ×
                    // 30 = 60. The new rows keep MRPRUNID -1, so they stay open demand. SLNO
                    // continues from the schedule's current row count.
                    sql = @" insert into MMASTERSCHEDULEDETAIL (MASTERSCHEDULEDETAILID,MASTERSCHEDULEID,SLNO,ITEMID,SKUID,SOURCETYPE,
  SOURCEOBJECTTYPEID,SOURCEOBJECTID,DATEFROM,DATETO,DAYS,DAILYQUANTITY,TOTALQUANTITY,PLANNEDQUANTITY,
  BALANCEQUANTITY,PARTYID,ALLOCATIONID,TASKID,REMARKS,RELIEF,CONSUMEDQUANTITY,REFERENCENUMBER,REFERENCEDATE,MRPRUNID,CREATEDBYID,CREATEDON,MODIFIEDBYID,MODIFIEDON)
select 
(:autoid+ ROW_NUMBER () OVER(ORDER BY a.itemid ))  as MASTERSCHEDULEDETAILID,
:masterscheduledetailid as MASTERSCHEDULEID,
((select count(*) from MMASTERSCHEDULEDETAIL where masterscheduleid=:masterscheduledetailid) +  ROW_NUMBER () OVER(ORDER BY a.itemid ))  as SLNO,
bomdetail.ITEMID as ITEMID,
bomdetail.SKUID as SKUID,
5  as SOURCETYPE,
-1899999573 as  SOURCEOBJECTTYPEID,
bomdetail.ParentItemId as SOURCEOBJECTID,
a.DATETO as DATEFROM,
a.DATETO as DATETO,
1 as DAYS,
bomdetail.FINALQUANTITY*a.BALANCEQUANTITY  as DAILYQUANTITY,
bomdetail.FINALQUANTITY*a.BALANCEQUANTITY  as TOTALQUANTITY,
bomdetail.FINALQUANTITY*a.BALANCEQUANTITY  as PLANNEDQUANTITY,
bomdetail.FINALQUANTITY*a.BALANCEQUANTITY  as BALANCEQUANTITY,
-1 as PARTYID,
-1 as ALLOCATIONID,
-1 as TASKID,
'Template BOM Explosion For Item Code :'+b.ITEMCODE+ ' and Item Name :'+b.ITEMNAME as REMARKS,
0 as RELIEF,
0 as CONSUMEDQUANTITY
, '' as REFERENCENUMBER,'1899-01-01' as REFERENCEDATE, case when bomdetailitemou.MRPPLANMETHOD=0 then -1 else -1 end as MRPRUNID,:userid as CREATEDBYID,getdate() CREATEDON,:userid as MODIFIEDBYID, getdate() MODIFIEDON
      from
            MMASTERSCHEDULEDETAIL a ,MITEM b,MItemOu itemou, FNTEMPLATEBOMWITHITEMLEVEL (:ouid,:levelcode)  bomdetail,Mitemou bomdetailitemou
            where 1=1
             and a.ITEMID=b.ITEMID
             and b.ItemId=itemou.Itemid
             and itemou.Ouid=:ouid
             and itemou.LOWESTLEVELINBOM=:levelcode
             and itemou.MRPPLANMETHOD=:mrpplanmethod
             and itemou.MASTERPLANMETHOD=:masterplanmethod--MRP
             and a.MRPRUNID=-1
             --and a.PLANNEDORDERRELEASES<>0 
             --and a.REQUIREDPERIOD=:requiredperiod
             and bomdetailitemou.Itemid=bomdetail.Itemid and bomdetailitemou.Ouid=:ouid
             and itemou.BOMTYPE in(1,2,3)--1.STANDARD,2.NONSTANDARD,3.STANDARDPROCESSWISE 
             and bomdetail.FROMDATE<= a.DATETO and  bomdetail.TODATE>=a.DATETO
              and bomdetail.parentitemid=a.itemid and itemou.ItemorTemplate=1 
";

                    sql = objCommonfunction.ChangedByNamedParam(sql, temp1MS, objtemp1MS);
                    objLazy.ExceuteQuery(sql, LoginDTO, null);
                    objLazy.Commit();
                    LoginDTO.IsTransactionBeginRequired = 0;

                    // The flag is set to 2 again for the detail insert, which runs on a new DAL
                    // instance with the same commit-then-reset pattern.
                    LoginDTO.IsTransactionBeginRequired = 2;
                    objLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                    // Builds one TMRPRUNDETAILS row per item, SKU and calendar day from
                    // previousfromdate to todate, using datetally as the day grid. Only items at
                    // this level with non-zero open schedule balance and matching plan methods are
                    // included. Gross requirement is placed on the day equal to the demand's
                    // DATETO; demand dated before the window is moved to previousfromdate, and
                    // demand after todate has no matching day. IDs are the run's existing row
                    // count plus ROW_NUMBER plus the run id: with run 500 and 20 rows already
                    // written, the third new row gets id 523 and SLNO 23.
                    sql = @"insert into TMRPRUNDETAILS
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
  and c.biztransactionclassid  in ( -1399999916,-1399999945,-1399999908)    -- Wo , SubConOrd,Subcontract Indent(after discussiong with Ravi Sir added on 02 Feb 2023)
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
                    // The value passed as includestockintransit is 1 unless safety is set. With 1,
                    // SOH is the planning-store stock when includestocksoh is 0 (otherwise 0) and
                    // WIP is 0. With 0, SOH is stock plus in-transit quantity, and WIP is the
                    // in-transit quantity. In-transit quantity only joins on the fromdate row, so
                    // it lands on the first day.
                    int ismakeorbuyincludedornty = 1;
                    if (safety == true)
                    {
                        ismakeorbuyincludedornty = 0;
                    }

                    // Scheduled receipts (output allocations) and scheduled material pending
                    // (input allocations) are both computed per schedule line as the cumulative
                    // scheduled quantity minus the received quantity, clamped to between 0 and the
                    // line's quantity. Example: 100 ordered, 30 received, schedules of 40 and 60:
                    // the first line gives 10 and the second gives 60, for 70 pending. Schedule
                    // dates in the past are moved to now before they are bucketed into days.
                    string[] tempTMRP = new string[] { "mrprunid", "levelcode", "ouid", "todate", "mrpplanmethod", "mrpid", "fromdate", "previousfromdate", "includestockintransit", "includestocksoh", "masterplanmethod" };
                    object[] objTMRP = new object[] { _autonumber, i, LoginDTO.WorkOUId, ToDate.ToString("yyyy/MM/dd"), TypeOfRun, MRPId, FromDate.ToString("yyyy/MM/dd"), dt.ToString("yyyy/MM/dd"), ismakeorbuyincludedornty, _includeStopeStockSOH, MasterPlanMethod };
                    // The name and value arrays are applied to the large insert text. ToDate,
                    // FromDate and dt are formatted as yyyy/MM/dd because the SQL compares them as
                    // quoted text.
                    sql = objCommonfunction.ChangedByNamedParam(sql, tempTMRP, objTMRP);
                    objLazy.ExceuteQuery(sql, LoginDTO, null);
                    objLazy.Commit();

                    LoginDTO.IsTransactionBeginRequired = 0;

                    objLogFrameDAL.WriteLogUsingLoginDTO(finalpath, LoginDTO.DatabaseName + "-" + LoginDTO.UserCode + ".txt", DateTime.Now.ToString() + " : Inserted TMRPRUNDETAILS FOR Lowest Level>>" + i.ToString(), false, LoginDTO);


                    #region MRP Processing

                    objLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                    // Counts the detail rows just written for this level and run. Concatenating
                    // integers into the query text is the only input here.
                    int recurscion = objLazy.TotalCountSql("select count(*) from TMRPRUNDETAILS where LOWLEVELCODE=" + i.ToString() + " and MRPRUNID=" + _autonumber.ToString(), LoginDTO, true);
                    objLazy.Commit();
                    string sqlrecurse = "";

                    // If the level produced no detail rows, netting, actions, explosion, the next
                    // level's forecast consumption and the completion log line are all skipped for
                    // this level.
                    if (recurscion > 0)
                    {

                        int lotsize = 0;
                        string plannedorderreceiptroot = "";
                        string plannedorderreceiprecurisve = "";
                        string netrequirementroot = "";
                        string netrequirementrecursivet = "";
                        // The amount by which a day's scheduled receipts are reduced because
                        // earlier days already pulled them forward: the pulled-in total that is
                        // still outstanding, capped at this day's scheduledreceipts. It is negated
                        // and used in place of PLANNEDCHANGES in the recursive expressions.
                        string recursiveplannedchangesless = "-1*cast(case when  (r.CumulativeplannedchangesAdd - r.CumulativePlannedChangesLess) >= (a.scheduledreceipts) then a.scheduledreceipts else  (r.CumulativeplannedchangesAdd - r.CumulativePlannedChangesLess) end as numeric(18,4))";
                        // Net requirement for the first day, before any future receipts are pulled
                        // in: gross minus SOH minus (scheduled receipts plus planned changes) plus
                        // allocation plus safety, floored at 0. The safety term applies only when
                        // includesafetystock is 0. It is SAFETYDAYS taken as a quantity when
                        // SAFETYSTOCKMETHOD is 0; otherwise it is the ceiling of the average daily
                        // gross times SAFETYDAYS.
                        string netrequirementrootrecursivewithoutsch = @"case when
       (a.TOTALGROSSREQUIREMENT-a.SOH-(a.SCHEDULEDRECEIPTS+a.PLANNEDCHANGES)+a.ALLOCATION+
       (case when :includesafetystock=0 then case when b.SAFETYSTOCKMETHOD=0  then b.SAFETYDAYS else CEILING(safety.Safetydaysquantity*b.SAFETYDAYS) end else 0 end) )>0 then
            (a.TOTALGROSSREQUIREMENT-a.SOH-(a.SCHEDULEDRECEIPTS +a.PLANNEDCHANGES)+a.ALLOCATION+
            (case when :includesafetystock=0 then case when b.SAFETYSTOCKMETHOD=0  then b.SAFETYDAYS else CEILING(safety.Safetydaysquantity*b.SAFETYDAYS) end else 0 end))
     else
        0
     end";
                        // The same net requirement for the recursive days. The previous day's
                        // projected SOH (r.projectedsoh) replaces a.SOH, and the safety average
                        // comes from the alias safety1 used in the recursive member.
                        string netrequirementrecursivetwithoutsch = @"case when
(a.TOTALGROSSREQUIREMENT-r.projectedsoh-(a.SCHEDULEDRECEIPTS+a.PLANNEDCHANGES)+a.ALLOCATION+
(case when :includesafetystock=0 then case when b.SAFETYSTOCKMETHOD=0  then b.SAFETYDAYS else CEILING(safety1.Safetydaysquantity*b.SAFETYDAYS) end else 0 end) )>0 then
    (a.TOTALGROSSREQUIREMENT-r.projectedsoh-(a.SCHEDULEDRECEIPTS +a.PLANNEDCHANGES)+a.ALLOCATION+
    (case when :includesafetystock=0 then case when b.SAFETYSTOCKMETHOD=0  then b.SAFETYDAYS else CEILING(safety1.Safetydaysquantity*b.SAFETYDAYS) end else 0 end))
else
0
end";

                        // Future scheduled receipts pulled into the first day: the smaller of
                        // futurescheduledRECEIPTS and the net requirement without them, floored at
                        // 0. Example: 80 future receipts against a net of 50 pulls in 50.
                        string includescheduledreceiptvariableroot = @" case when (case when a.futurescheduledRECEIPTS <= :netrequirementrootrecursivewithoutsch then a.futurescheduledRECEIPTS else :netrequirementrootrecursivewithoutsch end ) <=0 then 0 else case when a.futurescheduledRECEIPTS <= :netrequirementrootrecursivewithoutsch then a.futurescheduledRECEIPTS else :netrequirementrootrecursivewithoutsch end end ";
                        // On later days, only the future receipts not already scheduled for that
                        // day (futurescheduledRECEIPTS minus scheduledreceipts) can be pulled in.
                        // The amount is again capped at that day's net requirement and floored at
                        // 0.
                        string includescheduledreceiptvariableRecursive = @" case when (   case when (a.futurescheduledRECEIPTS-a.scheduledreceipts) <= :netrequirementrecursivewithoutsch then  (a.futurescheduledRECEIPTS-a.scheduledreceipts) else :netrequirementrecursivewithoutsch end)<=0 then 0 else case when (a.futurescheduledRECEIPTS-a.scheduledreceipts) <= :netrequirementrecursivewithoutsch then  (a.futurescheduledRECEIPTS-a.scheduledreceipts) else :netrequirementrecursivewithoutsch end end  ";
                        // Chooses how planned order receipts are sized. This branch runs when
                        // MRPIncludeLotSize is 1 and only applies the minimum order quantity; the
                        // else branch also rounds up to the item's lot size.
                        if (fixedlotsize == false)//fixed lot size
                        {
                            // lotsize is passed later as the inlcudelotsize token.
                            lotsize = 1;
                            // First-day planned receipt: 0 when the net requirement, including
                            // pulled-in receipts, is not positive; otherwise the larger of
                            // MINIMUMORDERQUANTITY and that net requirement. Example: a net of 23
                            // with a minimum of 50 plans 50; a net of 60 plans 60.
                            plannedorderreceiptroot = @"   case when (a.TOTALGROSSREQUIREMENT-a.SOH-(a.SCHEDULEDRECEIPTS+a.PLANNEDCHANGES+:schinroot)+a.ALLOCATION+
              (case when :includesafetystock=0 then case when b.SAFETYSTOCKMETHOD=0  then b.SAFETYDAYS else CEILING(safety.Safetydaysquantity*b.SAFETYDAYS) end else 0 end))<=0 
    then
    0 
   else  
          case when b.MINIMUMORDERQUANTITY>= (a.TOTALGROSSREQUIREMENT-a.SOH-(a.SCHEDULEDRECEIPTS+a.PLANNEDCHANGES+:schinroot)+a.ALLOCATION+
                (case when :includesafetystock=0 then case when b.SAFETYSTOCKMETHOD=0  then b.SAFETYDAYS else CEILING(safety.Safetydaysquantity*b.SAFETYDAYS) end else 0 end))
               then   b.MINIMUMORDERQUANTITY
           else  
           (a.TOTALGROSSREQUIREMENT-a.SOH-(a.SCHEDULEDRECEIPTS+a.PLANNEDCHANGES+:schinroot)+a.ALLOCATION+
           (case when :includesafetystock=0 then case when b.SAFETYSTOCKMETHOD=0  then b.SAFETYDAYS else CEILING(safety.Safetydaysquantity*b.SAFETYDAYS) end else 0 end))   end  
   end as numeric(18,4)";
                            // Recursive-day planned receipt with the same minimum-order rule. It
                            // is based on the previous day's projected SOH, the negated pulled-in
                            // offset (:recursiveplanchnages) and the day's pulled-in receipts
                            // (:schinrecursive).
                            plannedorderreceiprecurisve = @" case when (a.TOTALGROSSREQUIREMENT-r.projectedsoh-(a.SCHEDULEDRECEIPTS+:recursiveplanchnages+:schinrecursive)+a.ALLOCATION+
        (case when :includesafetystock=0 then case when b.SAFETYSTOCKMETHOD=0  then b.SAFETYDAYS else CEILING(safety1.Safetydaysquantity*b.SAFETYDAYS) end else 0 end))<=0 
 then
   0
else  
        case when b.MINIMUMORDERQUANTITY>= (a.TOTALGROSSREQUIREMENT-r.projectedsoh-(a.SCHEDULEDRECEIPTS+:recursiveplanchnages+:schinrecursive)+a.ALLOCATION+
           (case when :includesafetystock=0 then case when b.SAFETYSTOCKMETHOD=0  then b.SAFETYDAYS else CEILING(safety1.Safetydaysquantity*b.SAFETYDAYS) end else 0 end))
        then  
            b.MINIMUMORDERQUANTITY
         else  
            (a.TOTALGROSSREQUIREMENT-r.projectedsoh-(a.SCHEDULEDRECEIPTS+:recursiveplanchnages+:schinrecursive)+a.ALLOCATION+
            (case when :includesafetystock=0 then case when b.SAFETYSTOCKMETHOD=0  then b.SAFETYDAYS else CEILING(safety1.Safetydaysquantity*b.SAFETYDAYS) end else 0 end)) 
         end  
 end  as numeric(18,4)";

                        }
                        else   // dynamic second logic based on lot size if zer then normal
                        {
                            // With lot sizing, a LOTSIZE of 0 falls back to the minimum-order
                            // rule. Otherwise a net requirement that is an exact multiple of
                            // LOTSIZE is kept, and any other value is rounded up to the next
                            // multiple. Example: net 23 with lot 10 becomes 10 × CEILING(2.3) =
                            // 30; net 40 stays 40. The minimum order quantity is not applied when
                            // LOTSIZE is non-zero.
                            plannedorderreceiptroot = @"   case when (a.TOTALGROSSREQUIREMENT-a.SOH-(a.SCHEDULEDRECEIPTS+a.PLANNEDCHANGES+:schinroot )+a.ALLOCATION+
(case when :includesafetystock=0 then case when b.SAFETYSTOCKMETHOD=0  then b.SAFETYDAYS else CEILING(safety.Safetydaysquantity*b.SAFETYDAYS) end else 0 end))<=0 then
   0
else  
  case when b.lotsize=0 then case when b.MINIMUMORDERQUANTITY>= (a.TOTALGROSSREQUIREMENT-a.SOH-(a.SCHEDULEDRECEIPTS+a.PLANNEDCHANGES+:schinroot)+a.ALLOCATION+
(case when :includesafetystock=0 then case when b.SAFETYSTOCKMETHOD=0  then b.SAFETYDAYS else CEILING(safety.Safetydaysquantity*b.SAFETYDAYS) end else 0 end))
then   b.MINIMUMORDERQUANTITY
else  
  (a.TOTALGROSSREQUIREMENT-a.SOH-(a.SCHEDULEDRECEIPTS+a.PLANNEDCHANGES+:schinroot)+a.ALLOCATION+
  (case when :includesafetystock=0 then case when b.SAFETYSTOCKMETHOD=0  then b.SAFETYDAYS else CEILING(safety.Safetydaysquantity*b.SAFETYDAYS) end else 0 end))  end  else CASE when
  (a.TOTALGROSSREQUIREMENT-a.SOH-(a.SCHEDULEDRECEIPTS+a.PLANNEDCHANGES+:schinroot)+a.ALLOCATION+
  (case when :includesafetystock=0 then case when b.SAFETYSTOCKMETHOD=0  then  b.SAFETYDAYS else   CEILING(safety.Safetydaysquantity*b.SAFETYDAYS) end else 0 end)
)%b.LOTSIZE=0 then(a.TOTALGROSSREQUIREMENT-a.SOH-(a.SCHEDULEDRECEIPTS+a.PLANNEDCHANGES+:schinroot)+a.ALLOCATION+(case when :includesafetystock=0 then case when
b.SAFETYSTOCKMETHOD=0  then b.SAFETYDAYS else CEILING(safety.Safetydaysquantity*b.SAFETYDAYS) end else 0 end)) else b.LOTSIZE*(CEILING((a.TOTALGROSSREQUIREMENT-a.SOH-
(a.SCHEDULEDRECEIPTS+a.PLANNEDCHANGES+:schinroot)+a.ALLOCATION+(case when :includesafetystock=0 then case when b.SAFETYSTOCKMETHOD=0  then b.SAFETYDAYS else CEILING(safety.Safetydaysquantity*b.SAFETYDAYS) end else
0 end))/b.LOTSIZE)) end  end   end as numeric(18,4)";
                            // The recursive-day form of the lot-size rule, built from the previous
                            // day's projected SOH and the pulled-in amounts, as in the other
                            // recursive expressions.
                            plannedorderreceiprecurisve = @"   case when (a.TOTALGROSSREQUIREMENT-r.projectedsoh-(a.SCHEDULEDRECEIPTS+:recursiveplanchnages+:schinrecursive)+a.ALLOCATION+
(case when :includesafetystock=0 then case when b.SAFETYSTOCKMETHOD=0  then b.SAFETYDAYS else CEILING(safety1.Safetydaysquantity*b.SAFETYDAYS) end else 0 end))<=0 then
   0
else  
  case when b.lotsize=0 then case when b.MINIMUMORDERQUANTITY>= (a.TOTALGROSSREQUIREMENT-r.projectedsoh-(a.SCHEDULEDRECEIPTS+:recursiveplanchnages+:schinrecursive)+a.ALLOCATION+
(case when :includesafetystock=0 then case when b.SAFETYSTOCKMETHOD=0  then b.SAFETYDAYS else CEILING(safety1.Safetydaysquantity*b.SAFETYDAYS) end else 0 end))
then   b.MINIMUMORDERQUANTITY
else  
  (a.TOTALGROSSREQUIREMENT-r.projectedsoh-(a.SCHEDULEDRECEIPTS+:recursiveplanchnages+:schinrecursive)+a.ALLOCATION+
  (case when :includesafetystock=0 then case when b.SAFETYSTOCKMETHOD=0  then b.SAFETYDAYS else CEILING(safety1.Safetydaysquantity*b.SAFETYDAYS) end else 0 end))  end  else CASE when
  (a.TOTALGROSSREQUIREMENT-r.projectedsoh-(a.SCHEDULEDRECEIPTS+:recursiveplanchnages+:schinrecursive)+a.ALLOCATION+
  (case when :includesafetystock=0 then case when b.SAFETYSTOCKMETHOD=0  then    b.SAFETYDAYS else  CEILING(safety1.Safetydaysquantity*b.SAFETYDAYS) end else 0 end)
)%b.LOTSIZE=0 then(a.TOTALGROSSREQUIREMENT-r.projectedsoh-(a.SCHEDULEDRECEIPTS+:recursiveplanchnages+:schinrecursive)+a.ALLOCATION+(case when :includesafetystock=0 then case when
b.SAFETYSTOCKMETHOD=0  then b.SAFETYDAYS else CEILING(safety1.Safetydaysquantity*b.SAFETYDAYS) end else 0 end)) else b.LOTSIZE*(CEILING((a.TOTALGROSSREQUIREMENT-r.projectedsoh-
(a.SCHEDULEDRECEIPTS+:recursiveplanchnages+:schinrecursive)+a.ALLOCATION+(case when :includesafetystock=0 then case when b.SAFETYSTOCKMETHOD=0  then b.SAFETYDAYS else CEILING(safety1.Safetydaysquantity*b.SAFETYDAYS) end else
0 end))/b.LOTSIZE)) end  end   end  as numeric(18,4)";

                        }
                        // Net requirement written to the first day, without pulled-in receipts,
                        // cast to numeric(18,4). The cast keeps the anchor and recursive members
                        // of the CTE on matching types.
                        netrequirementroot = @"case when
       (a.TOTALGROSSREQUIREMENT-a.SOH-(a.SCHEDULEDRECEIPTS+a.PLANNEDCHANGES)+a.ALLOCATION+
       (case when :includesafetystock=0 then case when b.SAFETYSTOCKMETHOD=0  then b.SAFETYDAYS else CEILING(safety.Safetydaysquantity*b.SAFETYDAYS) end else 0 end) )>0 then
            (a.TOTALGROSSREQUIREMENT-a.SOH-(a.SCHEDULEDRECEIPTS +a.PLANNEDCHANGES)+a.ALLOCATION+
            (case when :includesafetystock=0 then case when b.SAFETYSTOCKMETHOD=0  then b.SAFETYDAYS else CEILING(safety.Safetydaysquantity*b.SAFETYDAYS) end else 0 end))
     else
        0
     end  as numeric(18,4)";
                        // Recursive-day net requirement. Its test subtracts the pulled-in offset
                        // and the day's pulled-in receipts, but the value it returns uses
                        // a.PLANNEDCHANGES in place of the offset.
                        netrequirementrecursivet = @"case when
(a.TOTALGROSSREQUIREMENT-r.projectedsoh-(a.SCHEDULEDRECEIPTS+:recursiveplanchnages+:schinrecursive)+a.ALLOCATION+
(case when :includesafetystock=0 then case when b.SAFETYSTOCKMETHOD=0  then b.SAFETYDAYS else CEILING(safety1.Safetydaysquantity*b.SAFETYDAYS) end else 0 end) )>0 then
    (a.TOTALGROSSREQUIREMENT-r.projectedsoh-(a.SCHEDULEDRECEIPTS +a.PLANNEDCHANGES+:schinrecursive)+a.ALLOCATION+
    (case when :includesafetystock=0 then case when b.SAFETYSTOCKMETHOD=0  then b.SAFETYDAYS else CEILING(safety1.Safetydaysquantity*b.SAFETYDAYS) end else 0 end))
else
0
end as numeric(18,4)";

                        // The placeholders are filled from the inside out. The capped pull-in
                        // expression first receives its net-requirement-without-receipts
                        // expression, and the result is then placed into the planned receipt
                        // expression wherever :schinroot or :schinrecursive appear.
                        includescheduledreceiptvariableroot = includescheduledreceiptvariableroot.Replace(":netrequirementrootrecursivewithoutsch", netrequirementrootrecursivewithoutsch);
                        plannedorderreceiptroot = plannedorderreceiptroot.Replace(":schinroot", includescheduledreceiptvariableroot);

                        includescheduledreceiptvariableRecursive = includescheduledreceiptvariableRecursive.Replace(":netrequirementrecursivewithoutsch", netrequirementrecursivetwithoutsch);
                        plannedorderreceiprecurisve = plannedorderreceiprecurisve.Replace(":schinrecursive", includescheduledreceiptvariableRecursive);


                        objLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                        // Refreshes the SQL Server optimizer statistics for tmrprundetails after
                        // the bulk insert, before the recursive query reads it.
                        objLazy.ExceuteQuery("update statistics tmrprundetails", LoginDTO, null);
                        objLazy.Commit();

                        // The recursive CTE starts with each item and SKU on the fromdate row and
                        // then follows the next day (requiredperiod+1) up to todate. Each day's
                        // SOH is the previous day's projected SOH: SOH plus receipts plus
                        // pulled-in receipts minus allocation plus planned receipt minus gross,
                        // floored at 0. Example: SOH 40, gross 100 and a minimum of 50 give net
                        // 60, a receipt of 60 and a projected SOH of 0 carried to the next day.
                        // maxrecursion 0 removes the default depth limit of 100, because depth
                        // grows with the number of days.
                        objLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                        // insert safety within cte
                        sql = " with RMRP_cte as\r\n(\r\nSelect\r\n a.PLANITEMID,\r\n a.PLANSKUID,\r\n a.REQUIREDPERIOD,\r\n b.LOWESTLEVELINBOM,\r\n b.MRPPLANMETHOD,\r\n a.TOTALGROSSREQUIREMENT,\r\n cast(a.soh as numeric(18,4)) soh,\r\n a.scheduledreceipts,\r\n a.plannedchanges,\r\n a.allocation,\r\n b.safetydays, \r\n cast( :netrequirementrootrecursive) as NetReq,\r\ncast(\r\n :plannedorderreceiptrootrecursive\r\n) as  PLANNEDORDERRECEIPTS,\r\ncast(case when a.SOH+(a.SCHEDULEDRECEIPTS+a.PLANNEDCHANGES+:schinroot)-a.ALLOCATION+cast(:plannedorderreceiptrootrecursive )-a.TOTALGROSSREQUIREMENT<=0 then\r\n   0 else\r\na.SOH+(a.SCHEDULEDRECEIPTS+a.PLANNEDCHANGES+:schinroot)-a.ALLOCATION+cast(:plannedorderreceiptrootrecursive)-a.TOTALGROSSREQUIREMENT end as numeric(18,4))  PROJECTEDSOH    --to use full expression for plannedreceipt\r\n,cast(:schinroot as numeric(18,4)) plannedchangesAdd\r\n,cast(:schinroot as numeric(18,4))  CumulativeplannedchangesAdd\r\n,cast(0 as numeric(18,4)) PlannedChangesLess  \r\n,cast(0 as numeric(18,4)) CumulativePlannedChangesLess\r\nfrom\r\n  VMRPRUNDETAILS a \r\n left outer join  MITEMOU b  on(a.PLANITEMID=b.ITEMID) \r\n left outer join TMRPACTION c on(a.MRPRUNDETAILID=c.MRPRUNDETAILID and b.BOMTYPE=5 )\r\n left outer join TNESTINGPLANDETAIL d on ( a.PLANITEMID=d.ITEMID and b.BOMTYPE=5 and d.NESTINGPLANID=b.NESTINGPLANID)\r\n ,#tmpsafety safety\r\nwhere 1=1 and \r\n    a.RequiredPeriod=':fromdate'\r\nAND B.OUID=:ouid\r\nand b.LOWESTLEVELINBOM=:levelcode\r\nand b.MRPPLANMETHOD=:mrpplanmethod\r\n and b.MASTERPLANMETHOD=:masterplanmethod--MRP\r\nand safety.Planitemid=a.Planitemid and safety.PLANSKUID=a.PLANSKUID \r\nAND A.MRPRUNID=:mrprunid\r\nUNION ALL\r\nSelect\r\na.PLANITEMID,\r\na.PLANSKUID,\r\na.REQUIREDPERIOD,\r\nb.LOWESTLEVELINBOM,\r\nb.MRPPLANMETHOD,\r\na.TOTALGROSSREQUIREMENT,\r\ncast(r.projectedsoh as numeric(18,4)) SOH,  \r\na.scheduledreceipts,\r\na.plannedchanges,\r\na.allocation,\r\nb.safetydays, \r\nCAST(:netrequirementrecursive ) as NetReq,\r\n cast(\r\n:plannedorderreceiptrecursive\r\n) as PLANNEDORDERRECEIPTS,\r\ncast(\r\ncase when r.projectedsoh+(a.SCHEDULEDRECEIPTS+:recursiveplanchnages+:schinrecursive)-a.ALLOCATION+ \r\ncast(\r\n:plannedorderreceiptrecursive\r\n) \r\n-a.TOTALGROSSREQUIREMENT<=0 then\r\n   0 else\r\nr.projectedsoh+(a.SCHEDULEDRECEIPTS+:recursiveplanchnages+:schinrecursive)-a.ALLOCATION+\r\ncast(\r\n:plannedorderreceiptrecursive\r\n) \r\n-a.TOTALGROSSREQUIREMENT end  as numeric(18,4)) PROJECTEDSOH    --to use full expression for plannedreceipt\r\n,cast(:schinrecursive  as numeric(18,4)) as plannedchangesAdd\r\n,cast((r.cumulativeplannedchangesAdd+ :schinrecursive)  as numeric(18,4)) as CumulativeplannedchangesAdd \r\n,cast(case when  (r.CumulativeplannedchangesAdd - r.CumulativePlannedChangesLess) >= (a.scheduledreceipts) then a.scheduledreceipts else  (r.CumulativeplannedchangesAdd - r.CumulativePlannedChangesLess) end as numeric(18,4)) PlannedChangesLess  \r\n,cast((r.CumulativePlannedChangesLess+ case when  (r.CumulativeplannedchangesAdd - r.CumulativePlannedChangesLess) >= (a.scheduledreceipts) then a.scheduledreceipts else  (r.CumulativeplannedchangesAdd - r.CumulativePlannedChangesLess) end) as numeric(18,4))  \r\nfrom\r\n  VMRPRUNDETAILS a, \r\n #tmpsafety safety1,\r\n MITEMOU b  ,\r\n --TMRPACTION c ,\r\n --TNESTINGPLANDETAIL d,\r\n RMRP_cte  r\r\nwhere 1=1\r\nand (a.PLANITEMID=b.ITEMID) \r\n--and (a.MRPRUNDETAILID=c.MRPRUNDETAILID and b.BOMTYPE=5 )\r\n--and (a.PLANITEMID=d.ITEMID and b.BOMTYPE=5 and d.NESTINGPLANID=b.NESTINGPLANID)\r\nand a.RequiredPeriod= (r.requiredperiod+1)\r\nand a.planitemid=r.planitemid\r\nand a.planskuid=r.planskuid\r\nand a.requiredperiod <=':todate'   --todate\r\nAND B.OUID=:ouid\r\nand b.LOWESTLEVELINBOM=:levelcode\r\nand b.MRPPLANMETHOD=:mrpplanmethod\r\nand b.MASTERPLANMETHOD=:masterplanmethod--MRP\r\nand safety1.Planitemid=a.Planitemid and safety1.PLANSKUID=a.PLANSKUID\r\nAND A.MRPRUNID=:mrprunid \r\n) \r\nselect * into #RMRPCTE from RMRP_cte option (maxrecursion 0)\r\n";
                        // Shared name and value arrays for the CTE, the safety table, the result
                        // update and both release updates. The expression strings built above are
                        // passed as values, so the CTE text receives whole SQL fragments in place
                        // of its tokens.
                        string[] tempRecusrive = new string[] { "mrprunid", "levelcode", "mrpplanmethod", "previousfromdate", "fromdate", "todate", "ouid", "includesafetystock", "plannedorderreceiptrootrecursive", "plannedorderreceiptrecursive", "netrequirementrootrecursive", "netrequirementrecursive", "schinroot", "schinrecursive", "recursiveplanchnages", "masterplanmethod" };
                        object[] objtempRecusrive = new object[] { _autonumber, i, TypeOfRun, dt.ToString("yyyy/MM/dd"), FromDate.ToString("yyyy/MM/dd"), ToDate.ToString("yyyy/MM/dd"), LoginDTO.WorkOUId, IncludeSafetyStock, plannedorderreceiptroot, plannedorderreceiprecurisve, netrequirementroot, netrequirementrecursivet, includescheduledreceiptvariableroot, includescheduledreceiptvariableRecursive, recursiveplannedchangesless, MasterPlanMethod };
                        // The substitution runs three times in a row because the fragments put in
                        // on one pass bring their own tokens (includesafetystock,
                        // recursiveplanchnages and others). Later passes fill the tokens that
                        // arrived inside earlier substitutions.
                        sql = objCommonfunction.ChangedByNamedParam(sql, tempRecusrive, objtempRecusrive);

                        sql = objCommonfunction.ChangedByNamedParam(sql, tempRecusrive, objtempRecusrive);
                        sql = objCommonfunction.ChangedByNamedParam(sql, tempRecusrive, objtempRecusrive);
                        // #tmpsafety holds the average daily gross requirement per item and SKU
                        // for this run and level (the sum divided by the row count). Example: 10
                        // daily rows totalling 50 give 5; with SAFETYDAYS 3, the safety term
                        // becomes CEILING(15) = 15.
                        string w = @"select 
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
                        w = objCommonfunction.ChangedByNamedParam(w, tempRecusrive, objtempRecusrive);


                        // #tmpsafety must exist before the CTE statement that joins it, and
                        // #RMRPCTE must exist before the update that reads it. All three run on
                        // this one objLazy before its Commit, since SQL Server only shows # tables
                        // to the session that created them.
                        objLazy.ExceuteQuery(w, LoginDTO, null);
                        objLazy.ExceuteQuery(sql, LoginDTO, null);


                        // Writes the CTE results back onto the run detail rows by item, SKU, level
                        // and day. PLANNEDCHANGES becomes the day's pulled-in amount minus the
                        // offset. Example: 30 pulled in on day 1 and a day-3 receipt of 50 give
                        // day 3 an offset of 30.
                        sql = @"update TMRPRUNDETAILS 
set 
NETREQUIREMENT=a.NetReq,
PLANNEDORDERRECEIPTS=a.PLANNEDORDERRECEIPTS,
soh=a.soh,
PROJECTEDSOH=a.PROJECTEDSOH,
plannedchanges= (a.plannedchangesAdd - a.PlannedChangesLess)
from 
#RMRPCTE  a
where 1=1 
and  a.PLANITEMID=TMRPRUNDETAILS.PLANITEMID
and  a.PLANSKUID=TMRPRUNDETAILS.PLANSKUID
and  a.LOWESTLEVELINBOM=TMRPRUNDETAILS.LOWLEVELCODE
and  a.REQUIREDPERIOD=TMRPRUNDETAILS.REQUIREDPERIOD
and  TMRPRUNDETAILS.MRPRUNID=:mrprunid 
";

                        // Two substitution passes fill the run id token in this update text.
                        sql = objCommonfunction.ChangedByNamedParam(sql, tempRecusrive, objtempRecusrive);
                        sql = objCommonfunction.ChangedByNamedParam(sql, tempRecusrive, objtempRecusrive);
                        objLazy.ExceuteQuery(sql, LoginDTO, null);
                        objLazy.Commit();




                        // Creates one action per detail row of this level that has a positive
                        // planned receipt.
                        objLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                        // PLANTYPE for make items (ISMAKEORBUY 0) maps MRPMAKEACTIONTYPE 0, 1 and
                        // 2 to 3, 4 and 5. For buy items, MRPBUYACTIONTYPE 0 or 1 gives 1 when a
                        // party is found and 2 otherwise, and 2 gives 5; unmatched values become
                        // 0. Supplier rows are only applied when the OU's MRPBUYACTIONTYPE is 1.
                        // Each share then gets its own action with the receipt scaled by
                        // SHAREPERCENTAGE (100 when no party applies): 100 split 60/40 gives 60
                        // and 40.
                        sql = @"--insert into  TMRPACTION (MRPACTIONID,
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

                        // Positional tokens for the action insert, reused for the PLANSTATUS
                        // update and the nesting-plan action insert. The plantype value 4 is one
                        // of the values passed.
                        string[] temp2 = new string[] { "mrprunid", "levelcode", "mrpplanmethod", "plantype", "ouid", "periodid", "inlcudelotsize", "masterplanmethod" };
                        object[] objtemp2 = new object[] { _autonumber, i, TypeOfRun, 4, LoginDTO.WorkOUId, LoginDTO.WorkPeriodId, lotsize,MasterPlanMethod };
                        sql = objCommonfunction.ChangedByNamedParam(sql, temp2, objtemp2);
                        objLazy.ExceuteQuery(sql, LoginDTO, null);
                        objLazy.Commit();

                        // Runs only when IsStockPostRequired is 0, after the regular actions
                        // exist, because the cross apply needs an action for the same item, SKU
                        // and run.
                        if (IsStockPostRequired == 0)
                        {
                            objLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                            // Adds one PLANTYPE 9 'Store Stock' action per item and SKU with a
                            // planned receipt and positive planning-store stock, dated at its
                            // earliest required period. Its quantity is 0 when stock covers the
                            // open schedule balance and the full stock otherwise. Example: stock
                            // 30 against a balance of 100 gives 30; stock 120 gives 0.
                            sql = @"insert into  TMRPACTION (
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
                            string[] temp2z = new string[] { "mrprunid", "levelcode", "mrpplanmethod", "plantype", "ouid", "periodid", "inlcudelotsize" ,"masterplanmethod"};
                            object[] objtemp2z = new object[] { _autonumber, i, TypeOfRun, 4, LoginDTO.WorkOUId, LoginDTO.WorkPeriodId, lotsize ,MasterPlanMethod};
                            sql = objCommonfunction.ChangedByNamedParam(sql, temp2z, objtemp2z);
                            objLazy.ExceuteQuery(sql, LoginDTO, null);
                            objLazy.Commit();


                        }

                        // Turns planned receipts into releases. The receipt of each day is added
                        // to PLANNEDORDERRELEASES on the row dated lead time days earlier, and
                        // SCHEDULEDMATERIALPENDING moves to SCHEDULEDMATERIALPENDINGRELEASE the
                        // same way.
                        if (fixedleadtime == true)
                        {
                            objLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                            // Example: a receipt needed on day 10 with lead time 4 is released on
                            // day 6. Any release date on or before previousfromdate is moved to
                            // today's date, and amounts for the same target day are summed. Only
                            // rows whose date equals the computed release date are updated.
                            sqlrecurse = @"update 
TMRPRUNDETAILS 
set 
PLANNEDORDERRELEASES=PLANNEDORDERRELEASES+sub.POReceipt,
SCHEDULEDMATERIALPENDINGRELEASE=SCHEDULEDMATERIALPENDINGRELEASE+sub.SCHEDULEDMATERIALPENDING
from
(select PLANITEMID,PLANSKUID,LOWESTLEVELINBOM,MRPPLANMETHOD,sum(POReceipt) as POReceipt,sum(SCHEDULEDMATERIALPENDING) as SCHEDULEDMATERIALPENDING,POReleaseDate
from
(Select 
a.PLANITEMID,a.PLANSKUID,b.LOWESTLEVELINBOM,b.MRPPLANMETHOD,
 a.PLANNEDORDERRECEIPTS as POReceipt,
 a.SCHEDULEDMATERIALPENDING as SCHEDULEDMATERIALPENDING,
  case when CONVERT (DATE,DATEADD(day, -1*a.LEADTIME,A.REQUIREDPERIOD))<=':previousfromdate' then Convert(Date,getdate())    else  CONVERT (DATE,DATEADD(day, -1*a.LEADTIME,A.REQUIREDPERIOD))   end POReleaseDate
from 
 Mitemou b,TMRPRUNDETAILS a
  left outer join TMRPRUNDETAILS  C on(A.MRPRUNDETAILID=C.MRPRUNDETAILID AND A.MRPRUNID=:mrprunid AND A.PLANITEMID=C.PLANITEMID )
where a.PLANITEMID=b.ITEMID  and b.Ouid=:ouid and  a.MRPRUNID=:mrprunid and  a.PLANNEDORDERRECEIPTS>0 )grp
group by PLANITEMID,PLANSKUID,LOWESTLEVELINBOM,MRPPLANMETHOD,POReleaseDate)sub
where sub.Planitemid=TMRPRUNDETAILS.planitemid
and  sub.PLANSKUID=TMRPRUNDETAILS.PLANSKUID
and  sub.POReleaseDate=TMRPRUNDETAILS.REQUIREDPERIOD
 and sub.LOWESTLEVELINBOM=:levelcode
 and TMRPRUNDETAILS.MRPRUNID=:mrprunid
 and sub.MRPPLANMETHOD=:mrpplanmethod
";
                            sqlrecurse = objCommonfunction.ChangedByNamedParam(sqlrecurse, tempRecusrive, objtempRecusrive);
                            objLazy.ExceuteQuery(sqlrecurse, LoginDTO, null);
                            objLazy.Commit();
                        }

                        else
                        {
                            // Zero-offset variant used when MRPIncludeLeadTime is 1: releases stay
                            // on the required day, except that dates on or before previousfromdate
                            // still move to today.
                            objLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                            sqlrecurse = @"update 
TMRPRUNDETAILS 
set 
PLANNEDORDERRELEASES=PLANNEDORDERRELEASES+sub.POReceipt,
SCHEDULEDMATERIALPENDINGRELEASE=SCHEDULEDMATERIALPENDINGRELEASE+sub.SCHEDULEDMATERIALPENDING
from
(select PLANITEMID,PLANSKUID,LOWESTLEVELINBOM,MRPPLANMETHOD,sum(POReceipt) as POReceipt,sum(SCHEDULEDMATERIALPENDING) as SCHEDULEDMATERIALPENDING,POReleaseDate
from
(Select 
a.PLANITEMID,a.PLANSKUID,b.LOWESTLEVELINBOM,b.MRPPLANMETHOD,
 a.PLANNEDORDERRECEIPTS as POReceipt,a.SCHEDULEDMATERIALPENDING,
  case when CONVERT (DATE,DATEADD(day, 0,A.REQUIREDPERIOD))<=':previousfromdate' then Convert(Date,getdate())    else  CONVERT (DATE,DATEADD(day,0,A.REQUIREDPERIOD))   end POReleaseDate
from 
 Mitemou b,TMRPRUNDETAILS a
  left outer join TMRPRUNDETAILS  C on(A.MRPRUNDETAILID=C.MRPRUNDETAILID AND A.MRPRUNID=:mrprunid AND A.PLANITEMID=C.PLANITEMID )
where a.PLANITEMID=b.ITEMID and b.Ouid=:ouid and  a.MRPRUNID=:mrprunid and  a.PLANNEDORDERRECEIPTS>0 )grp
group by PLANITEMID,PLANSKUID,LOWESTLEVELINBOM,MRPPLANMETHOD,POReleaseDate)sub
where sub.Planitemid=TMRPRUNDETAILS.planitemid
and  sub.PLANSKUID=TMRPRUNDETAILS.PLANSKUID
and  sub.POReleaseDate=TMRPRUNDETAILS.REQUIREDPERIOD
 and sub.LOWESTLEVELINBOM=:levelcode
 and TMRPRUNDETAILS.MRPRUNID=:mrprunid
 and sub.MRPPLANMETHOD=:mrpplanmethod
";

                            sqlrecurse = objCommonfunction.ChangedByNamedParam(sqlrecurse, tempRecusrive, objtempRecusrive);
                            objLazy.ExceuteQuery(sqlrecurse, LoginDTO, null);
                            objLazy.Commit();

                        }

                        // Marks this run's actions for BOMTYPE 5 items at this level with
                        // PLANSTATUS 2.
                        objLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                        sqlrecurse = @"UPDATE TMRPACTION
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
                        sqlrecurse = objCommonfunction.ChangedByNamedParam(sqlrecurse, temp2, objtemp2);
                        // This update is not committed here. It goes through the same objLazy as
                        // the nesting-plan insert below, and both are committed together.
                        objLazy.ExceuteQuery(sqlrecurse, LoginDTO, null);


                        // Adds one PLANTYPE 4 action per nesting plan with releases at this level.
                        // The quantity is the largest sheet count over the plan's items: 1 when a
                        // sheet's quantity covers the release, otherwise CEILING(release ÷
                        // per-sheet quantity). Example: a release of 25 with 10 per sheet needs 3
                        // sheets. RELEASEBIZTRANSACTIONTYPEID comes from the OU's
                        // WORKORDERBIZTRANSACTIONID.
                        sql = "--insert into  TMRPACTION (MRPACTIONID,\r\ninsert into  TMRPACTION (\r\nMRPRUNID,\r\nSLNO,\r\nPLANITEMID,\r\nPLANSKUID,\r\nPLANTYPE,\r\nOBJECTID,\r\nPLANNEDSTARTDATE,\r\nPLANNEDORDERDATE,\r\nPLANNEDDUEDATE,\r\nPLANNEDQUANTITY,\r\nCOMPRESSIONDAYS,\r\nISFIRMPLAN,\r\nFIRMDATE,\r\nFIRMQUANTITY,\r\nINPROCESSQUANTITY,\r\nIMPLEMENTEDQUANTITY,\r\nPLANNEDACTION,\r\nREMARKS,\r\nPLANSTATUS,\r\nSTOREID,\r\nALLOCATIONID,\r\nTASKID,\r\nRELEASETYPE,\r\nRELEASEBIZTRANSACTIONTYPEID,\r\nRELEASEID,\r\nPARTYID,\r\nPARTYBRANCHID,\r\nALTERNATEBOMID,\r\nALERNATEROUTINGID,\r\nMRPRUNDETAILID,NESTINGPLANID)\r\nselect\r\n:mrprunid as MRPRUNID,\r\n(Select COUNT(*) from TMRPACTION where MRPRUNID=:mrprunid) +ROW_NUMBER () OVER(ORDER BY a.MRPRUNID )as SLNO,\r\n -1 as ITEMID,\r\n -1 as SKUID,\r\n 4  as PLANTYPE,\r\n a.NestingPlanId as OBJECTID,\r\n a.DATETO as PLANNEDSTARTDATE,\r\n a.DATETO as PLANNEDORDERDATE,\r\n a.DATETO as PLANNEDDUEDATE,\r\n a.TOTALQUANTITY as PLANNEDQUANTITY,\r\n 0        as COMPRESSIONDAYS,\r\n 0        as ISFIRMPLAN,\r\n getdate()        as FIRMDATE,\r\n  0  as FIRMQUANTITY,\r\n  0 as INPROCESSQUANTITY,\r\n  0 as IMPLEMENTEDQUANTITY,\r\n  0  as PLANNEDACTION,\r\n ('Nesting Plan For : '+ cast(A.NESTINGPLANID as nvarchar) )  as REMARKS,\r\n 0 as PLANSTATUS,\r\n -1 as STOREID,\r\n -1 as ALLOCATIONID,\r\n -1 as TaskId,\r\n  4  as ReleaseType,\r\n  isnull(makebiztype.BIZTRANSACTIONTYPEID,-1) as RELEASEBIZTRANSACTIONTYPEID,\r\n    0 as RELEASEID,\r\n -1  as PARTYID,\r\n -1 as PARTYBRANCHID,\r\n -1 as ALTERNATEBOMID,\r\n -1 as ALERNATEROUTINGID,\r\n  a.MRPRUNDETAILID as MRPRUNDETAILID,a.NestingPlanId as NESTINGPLANID\r\nfrom \r\n(select\r\nnesting.nestingPlanid,\r\n:mrprunid as MRPRUNID,\r\nmax(nesting.SHEETITEMID) as ITEMID,\r\nmax(nesting.SHEETSKUID) as SKUID,\r\n5  as SOURCETYPE,\r\n-1899999573 as  SOURCEOBJECTTYPEID,\r\nmax(itemou.ITEMID) as SOURCEOBJECTID,\r\nmax(a.REQUIREDPERIOD) as DATEFROM,\r\nmax(a.REQUIREDPERIOD) as DATETO,\r\n1 as DAYS,\r\n0 as DAILYQUANTITY,\r\nmax(case when  nestingdetail.QUANTITY>= a.PLANNEDORDERRELEASES then 1 \r\n      else CEILING(a.PLANNEDORDERRELEASES/nestingdetail.QUANTITY)    end)   as TOTALQUANTITY,\r\n0 as PLANNEDQUANTITY,\r\nmax(case when  nestingdetail.QUANTITY>= a.PLANNEDORDERRELEASES then 1\r\n      else CEILING(a.PLANNEDORDERRELEASES/nestingdetail.QUANTITY)  end) as BALANCEQUANTITY,\r\n-1 as PARTYID,\r\n-1 as ALLOCATIONID,\r\n-1 as TASKID,\r\nmax('Nesting Plan For Item : '+childItem.ITEMNAME)  as REMARKS,\r\n0 as RELIEF,\r\n0 as CONSUMEDQUANTITY,max(a.MRPRUNDETAILID) as MRPRUNDETAILID \r\n      from\r\n            TMRPRUNDETAILS a ,MITEM b,MItemOu itemou,TNESTINGPLAN nesting,TNESTINGPLANDETAIL nestingdetail,MITEMOU sheetitemou,MITEM childItem,Mitemou NestingItemou\r\n            where 1=1\r\n             and a.PLANITEMID=b.ITEMID\r\n             and b.ItemId=itemou.Itemid\r\n             and itemou.Ouid=:ouid\r\n             and b.LOWESTLEVELINBOM=:levelcode\r\n             and itemou.MRPPLANMETHOD=:mrpplanmethod\r\n             and itemou.MasterPlanMethod=:masterplanmethod--MRP\r\n             and a.MRPRUNID=:mrprunid\r\n             and a.PLANNEDORDERRELEASES<>0 \r\n             and nesting.NESTINGPLANID=nestingdetail.NESTINGPLANID   \r\n             and itemou.NESTINGPLANID=nesting.NESTINGPLANID  \r\n             and nestingdetail.ITEMID=itemou.ITEMID\r\n             and itemou.BOMTYPE=5--NestingPlan\r\n             and sheetitemou.OUID=itemou.OUID\r\n             and sheetitemou.ITEMID=nesting.SHEETITEMID\r\n             and a.PLANITEMID=childItem.ITEMID\r\n             --and a.REQUIREDPERIOD=:requiredperiod\r\n             and NestingItemou.Itemid=nesting.SHEETITEMID and NestingItemou.Ouid=:ouid\r\n             and a.PLANITEMID=nestingdetail.ITEMID group by  nesting.nestingPlanid) A\r\n            ,MOULEVELSETTING oulevelsetting\r\n    left outer join MBIZTRANSACTIONTYPE buybiztype   on(oulevelsetting.ouid=buybiztype.ouid  and oulevelsetting.MRPBUYBIZTRANSACTIONID=buybiztype.BIZTRANSACTIONID  and buybiztype.periodid=:periodid  and buybiztype.OUID=:ouid) \r\n    left outer join MBIZTRANSACTIONTYPE makebiztype  on(oulevelsetting.ouid=makebiztype.ouid and oulevelsetting.WORKORDERBIZTRANSACTIONID=makebiztype.BIZTRANSACTIONID and makebiztype.periodid=:periodid and makebiztype.OUID=:ouid) \r\n   where  oulevelsetting.Ouid=:ouid";
                        sql = objCommonfunction.ChangedByNamedParam(sql, temp2, objtemp2);
                        if (TypeOfRun == 0)
                        {
                            sql = sql.Replace(":ismakeorbuy", "0");
                        }
                        else //MRP
                        {
                            sql = sql.Replace(":ismakeorbuy", "1");
                        }

                        objLazy.ExceuteQuery(sql, LoginDTO, null);
                        objLazy.Commit();

                        // sevral number of materials requirement where make and buy and subcont all comes
                        if (TypeOfRun == 0)
                        {
                            // Runs only when TypeOfRun is 0: this level's releases become
                            // unassigned demand rows that deeper levels will net. Each insert
                            // reserves its own id block on its own DAL instance.
                            LoginDTO.IsTransactionBeginRequired = 2;
                            objLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                            int uniqid1 = objLazy.TotalCountSql("Select count(*) from MBOMDetail", LoginDTO, true);
                            AutoNumberDTO _lstAutoNumber1 = objLazy.GetNumber(uniqid1 + 1000, "MASTERSCHEDULEDETAIL", LoginDTO);
                            // Raw-material demand for BOMTYPE 4 items: (releases + pending
                            // material release) × RAWMATERIALQUANTITY, dated on the release day.
                            // Example: 10 + 2 with a quantity of 1.5 gives 18.
                            sql = @"insert into MMASTERSCHEDULEDETAIL (MASTERSCHEDULEDETAILID,MASTERSCHEDULEID,SLNO,ITEMID,SKUID,SOURCETYPE,
SOURCEOBJECTTYPEID,SOURCEOBJECTID,DATEFROM,DATETO,DAYS,DAILYQUANTITY,TOTALQUANTITY,PLANNEDQUANTITY,
BALANCEQUANTITY,PARTYID,ALLOCATIONID,TASKID,REMARKS,RELIEF,CONSUMEDQUANTITY,REFERENCENUMBER,REFERENCEDATE,MRPRUNID,CREATEDBYID,CREATEDON,MODIFIEDBYID,MODIFIEDON)
select 
(:autoid+ ROW_NUMBER () OVER(ORDER BY a.planitemid ))  as MASTERSCHEDULEDETAILID,
:masterscheduledetailid as MASTERSCHEDULEID,
((select count(*) from MMASTERSCHEDULEDETAIL where masterscheduleid=:masterscheduledetailid) +  ROW_NUMBER () OVER(ORDER BY a.planitemid ))  as SLNO,
itemou.RAWMATERIALITEMID as ITEMID,
itemou.RAWMATERIALSKUID as SKUID,
5  as SOURCETYPE,
-1899999573 as  SOURCEOBJECTTYPEID,
itemou.ITEMID as SOURCEOBJECTID,
a.REQUIREDPERIOD as DATEFROM,
a.REQUIREDPERIOD as DATETO,
1 as DAYS,
0 as DAILYQUANTITY,
a.PLANNEDORDERRELEASES*itemou.rawmaterialquantity +  a.SCHEDULEDMATERIALPENDINGRELEASE*itemou.rawmaterialquantity  as TOTALQUANTITY,
0 as PLANNEDQUANTITY,
a.PLANNEDORDERRELEASES*itemou.rawmaterialquantity +  a.SCHEDULEDMATERIALPENDINGRELEASE*itemou.rawmaterialquantity  as BALANCEQUANTITY,
-1 as PARTYID,
-1 as ALLOCATIONID,
-1 as TASKID,
'Raw Material For Item : '+b.ITEMNAME  as REMARKS,
0 as RELIEF,
0 as CONSUMEDQUANTITY
, '' as REFERENCENUMBER,'1899-01-01' as REFERENCEDATE, case when rawmaterialitemou.MRPPLANMETHOD=0 then  -1 else -1 end  as MRPRUNID,:userid as CREATEDBYID,getdate() CREATEDON,:userid as MODIFIEDBYID, getdate() MODIFIEDON
      from
            TMRPRUNDETAILS a ,MITEM b,MItemOu itemou,Mitemou rawmaterialitemou 
            where 1=1
             and a.PLANITEMID=b.ITEMID
             and b.ItemId=itemou.Itemid
             and itemou.Ouid=:ouid
             and b.LOWESTLEVELINBOM=:levelcode
             and itemou.MRPPLANMETHOD=:mrpplanmethod
             and itemou.MasterPlanMethod=:masterplanmethod--MRP
             and a.MRPRUNID=:mrprunid
             and (a.PLANNEDORDERRELEASES<>0 or a.SCHEDULEDMATERIALPENDINGRELEASE<>0) 
            -- and a.REQUIREDPERIOD=:requiredperiod
             and rawmaterialitemou.Itemid=itemou.RAWMATERIALITEMID and rawmaterialitemou.Ouid=:ouid
             and  itemou.BOMTYPE=4--rawmaterial
";
                            string[] temp4 = new string[] { "autoid", "masterscheduledetailid", "mrprunid", "levelcode", "mrpplanmethod", "ismakeorbuy", "ouid", "userid" ,"masterplanmethod"};
                            object[] objtemp4 = new object[] { _lstAutoNumber1.StartNumber, masterid, _autonumber, i, TypeOfRun, 0, LoginDTO.WorkOUId, LoginDTO.UserId ,MasterPlanMethod};
                            sql = objCommonfunction.ChangedByNamedParam(sql, temp4, objtemp4);
                            objLazy.ExceuteQuery(sql, LoginDTO, null);
                            objLazy.Commit();

                            objLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                            uniqid1 = objLazy.TotalCountSql("Select count(*) from MBOMDetail", LoginDTO, true);
                            AutoNumberDTO _lstAutoNumber2 = objLazy.GetNumber(uniqid1 + 1000, "MASTERSCHEDULEDETAIL", LoginDTO);
                            // Sheet demand for nesting plans, dated on the latest release day.
                            // BALANCEQUANTITY is sheets × SHEETWEIGHT. TOTALQUANTITY uses 1 per
                            // sheet when the sheet item's ISMAKEORBUY is 0 and the weight
                            // otherwise. Example: 25 to release at 10 per sheet with weight 8
                            // gives 3 sheets and a balance of 24. MASTERSCHEDULEID comes from the
                            // inner query, which sets it to masterid.
                            sql = @"insert into MMASTERSCHEDULEDETAIL (MASTERSCHEDULEDETAILID,MASTERSCHEDULEID,SLNO,ITEMID,SKUID,SOURCETYPE,
SOURCEOBJECTTYPEID,SOURCEOBJECTID,DATEFROM,DATETO,DAYS,DAILYQUANTITY,TOTALQUANTITY,PLANNEDQUANTITY,
BALANCEQUANTITY,PARTYID,ALLOCATIONID,TASKID,REMARKS,RELIEF,CONSUMEDQUANTITY,REFERENCENUMBER,REFERENCEDATE,MRPRUNID,CREATEDBYID,CREATEDON,MODIFIEDBYID,MODIFIEDON)
select
(:autoid+ ROW_NUMBER () OVER(ORDER BY a.itemid ))  as MASTERSCHEDULEDETAILID,
a.MASTERSCHEDULEID as MASTERSCHEDULEID,
((select count(*) from MMASTERSCHEDULEDETAIL where masterscheduleid=:masterscheduledetailid) +  ROW_NUMBER () OVER(ORDER BY a.itemid ))  as SLNO,
 a.ItemId as ITEMID,
 a.skuid as SKUID,
a.SOURCETYPE  as SOURCETYPE,
a.SOURCEOBJECTTYPEID as  SOURCEOBJECTTYPEID,
a.SOURCEOBJECTID as SOURCEOBJECTID,
a.DATEFROM as DATEFROM,
a.DATETO as DATETO,
a.DAYS as DAYS,
a.DAILYQUANTITY as DAILYQUANTITY,
a.TOTALQUANTITY   as TOTALQUANTITY,
0 as PLANNEDQUANTITY,
a.BALANCEQUANTITY as BALANCEQUANTITY,
a.PARTYID as PARTYID,
a.ALLOCATIONID as ALLOCATIONID,
a.TASKID as TASKID,
a.REMARKS  as REMARKS,
a.RELIEF as RELIEF,
a.CONSUMEDQUANTITY as CONSUMEDQUANTITY
, '' as REFERENCENUMBER,'1899-01-01' as REFERENCEDATE,-1 as MRPRUNID,:userid as CREATEDBYID,getdate() CREATEDON,:userid as MODIFIEDBYID, getdate() MODIFIEDON
from 
(select
nesting.nestingPlanid,
--(:autoid+ ROW_NUMBER () OVER(ORDER BY a.planitemid ))  as MASTERSCHEDULEDETAILID,
:masterscheduledetailid as MASTERSCHEDULEID,
--((select count(*) from MMASTERSCHEDULEDETAIL where masterscheduleid=:masterscheduledetailid) +  ROW_NUMBER () OVER(ORDER BY a.planitemid ))  as SLNO,
max(nesting.SHEETITEMID) as ITEMID,
max(nesting.SHEETSKUID) as SKUID,
5  as SOURCETYPE,
-1899999573 as  SOURCEOBJECTTYPEID,
max(itemou.ITEMID) as SOURCEOBJECTID,
max(a.REQUIREDPERIOD) as DATEFROM,
max(a.REQUIREDPERIOD) as DATETO,
1 as DAYS,
0 as DAILYQUANTITY,
max(case when  nestingdetail.QUANTITY>= a.PLANNEDORDERRELEASES+a.SCHEDULEDMATERIALPENDINGRELEASE then case when NestingItemou.ISMAKEORBUY=0 then 1 else nesting.SHEETWEIGHT end 
      else CEILING((a.PLANNEDORDERRELEASES+a.SCHEDULEDMATERIALPENDINGRELEASE)/nestingdetail.QUANTITY)* case when NestingItemou.ISMAKEORBUY=0 then 1 else nesting.SHEETWEIGHT end   end)   as TOTALQUANTITY,
0 as PLANNEDQUANTITY,
max(case when  nestingdetail.QUANTITY>= a.PLANNEDORDERRELEASES+a.SCHEDULEDMATERIALPENDINGRELEASE then nesting.SHEETWEIGHT
      else CEILING((a.PLANNEDORDERRELEASES+a.SCHEDULEDMATERIALPENDINGRELEASE)/nestingdetail.QUANTITY)*nesting.SHEETWEIGHT    end) as BALANCEQUANTITY,
-1 as PARTYID,
-1 as ALLOCATIONID,
-1 as TASKID,
max('Nesting Plan For Item : '+childItem.ITEMNAME)  as REMARKS,
0 as RELIEF,
0 as CONSUMEDQUANTITY
, '' as REFERENCENUMBER,'1899-01-01' as REFERENCEDATE,max(case when NestingItemou.MRPPLANMETHOD=0 then  -1 else -1 end)  as MRPRUNID,:userid as CREATEDBYID,getdate() CREATEDON,:userid as MODIFIEDBYID, getdate() MODIFIEDON
      from
            TMRPRUNDETAILS a ,MITEM b,MItemOu itemou,TNESTINGPLAN nesting,TNESTINGPLANDETAIL nestingdetail,MITEMOU sheetitemou,MITEM childItem,Mitemou NestingItemou
            where 1=1
             and a.PLANITEMID=b.ITEMID
             and b.ItemId=itemou.Itemid
             and itemou.Ouid=:ouid
             and b.LOWESTLEVELINBOM=:levelcode
             and itemou.MRPPLANMETHOD=:mrpplanmethod
             and itemou.MasterPlanMethod=:masterplanmethod
             and a.MRPRUNID=:mrprunid
             and (a.PLANNEDORDERRELEASES<>0 OR a.SCHEDULEDMATERIALPENDINGRELEASE<>0) 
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
";
                            string[] temp4D = new string[] { "autoid", "masterscheduledetailid", "mrprunid", "levelcode", "mrpplanmethod", "ismakeorbuy", "ouid", "userid" ,"masterplanmethod"};
                            object[] objtemp4D = new object[] { _lstAutoNumber2.StartNumber, masterid, _autonumber, i, TypeOfRun, 0, LoginDTO.WorkOUId, LoginDTO.UserId,MasterPlanMethod };
                            sql = objCommonfunction.ChangedByNamedParam(sql, temp4D, objtemp4D);
                            objLazy.ExceuteQuery(sql, LoginDTO, null);
                            objLazy.Commit();

                            objLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                            uniqid1 = objLazy.TotalCountSql("Select count(*) from MBOMDetail", LoginDTO, true);
                            AutoNumberDTO _lstAutoNumber3 = objLazy.GetNumber(uniqid1 + 1000, "MASTERSCHEDULEDETAIL", LoginDTO);
                            // Standard BOM explosion over first-level BOM lines valid on the
                            // release day. Two statements run in one call: per-line rows go into
                            // TMRPRUNDETAILSBOM, and summed component demand goes into
                            // MMASTERSCHEDULEDETAIL. The quantity is FINALQUANTITY × releases ÷
                            // PRODUCTIONQTY; for example, 10 per batch of 5 with 20 released gives
                            // 40. The row filter also accepts rows that only have pending material
                            // release, but the quantity uses releases alone.
                            sql = @" INSERT INTO TMRPRUNDETAILSBOM(MRPRUNDETAILID, BOMLINEID, BOMID, ITEMID, SKUID, FINALQUANTITY, D1, D2, D3, D4, D5, CREATDEDON)
            SELECT A.MRPRUNDETAILID,
            bomdetail.bomlineid,
            BOM.BOMID,
            bomdetail.ItemId,
            bomdetail.skuid,
             ((bomdetail.FINALQUANTITY* a.PLANNEDORDERRELEASES )/bom.PRODUCTIONQTY)  ,
             bomdetail.D1,bomdetail.d2,bomdetail.d3,bomdetail.d4,bomdetail.d5,getdate()
             from
                           TMRPRUNDETAILS a ,MITEM b, MItemOu itemou,MBOM bom, MBOMDETAIL bomdetail,Mitemou bomdetailitemou
                           where 1=1
                            and a.PLANITEMID=b.ITEMID
                            and b.ItemId= itemou.Itemid
                            and b.DEFAULTBOMID= bom.DEFAULTBOMID
                            and itemou.Ouid=:ouid
                            and b.LOWESTLEVELINBOM=:levelcode
                            and itemou.MRPPLANMETHOD=:mrpplanmethod
                            and itemou.MasterPlanMethod=:masterplanmethod--Mrp

                            and a.MRPRUNID=:mrprunid
                            and (a.PLANNEDORDERRELEASES<>0 or a.SCHEDULEDMATERIALPENDINGRELEASE<>0)
                            and bom.BOMID=bomdetail.BOMID
                            and bomdetail.BOMLEVEL= 0
                            and bom.PRODUCTIONITEMID= a.PLANITEMID
                            and bom.FROMDATE<=a.REQUIREDPERIOD and bom.TODATE>=a.REQUIREDPERIOD

                            and bomdetailitemou.Itemid= bomdetail.Itemid and bomdetailitemou.Ouid=:ouid
                            and itemou.BOMTYPE in (1,2,3)--1.STANDARD,2.NONSTANDARD,3.STANDARDPROCESSWISE 
     



           insert into MMASTERSCHEDULEDETAIL(MASTERSCHEDULEDETAILID, MASTERSCHEDULEID, SLNO, ITEMID, SKUID, SOURCETYPE,
            SOURCEOBJECTTYPEID, SOURCEOBJECTID, DATEFROM, DATETO, DAYS, DAILYQUANTITY, TOTALQUANTITY, PLANNEDQUANTITY,
            BALANCEQUANTITY, PARTYID, ALLOCATIONID, TASKID, REMARKS, RELIEF, CONSUMEDQUANTITY, REFERENCENUMBER, REFERENCEDATE, MRPRUNID, CREATEDBYID, CREATEDON, MODIFIEDBYID, MODIFIEDON)
              select
              (:autoid+ ROW_NUMBER () OVER(ORDER BY a.planitemid ))  as MASTERSCHEDULEDETAILID,
              :masterscheduledetailid as MASTERSCHEDULEID,
              ((select count(*) from MMASTERSCHEDULEDETAIL where masterscheduleid=:masterscheduledetailid) +  ROW_NUMBER() OVER(ORDER BY a.planitemid ))  as SLNO,
              bomdetail.ITEMID as ITEMID,
              bomdetail.SKUID as SKUID,
              5  as SOURCETYPE,
              -1899999573 as  SOURCEOBJECTTYPEID,
              bom.PRODUCTIONITEMID as SOURCEOBJECTID,
              a.REQUIREDPERIOD as DATEFROM,
              a.REQUIREDPERIOD as DATETO,
              1 as DAYS,
     
               SUM((bomdetail.FINALQUANTITY* a.PLANNEDORDERRELEASES )/bom.PRODUCTIONQTY)  as DAILYQUANTITY,
               SUM((bomdetail.FINALQUANTITY* a.PLANNEDORDERRELEASES )/bom.PRODUCTIONQTY)  as TOTALQUANTITY,
               SUM((bomdetail.FINALQUANTITY* a.PLANNEDORDERRELEASES )/bom.PRODUCTIONQTY)  as PLANNEDQUANTITY,
               SUM((bomdetail.FINALQUANTITY* a.PLANNEDORDERRELEASES )/bom.PRODUCTIONQTY)  as BALANCEQUANTITY,

              -1 as PARTYID,
              -1 as ALLOCATIONID,
              -1 as TASKID,
              'BOM Explosion For Item Code :'+b.ITEMCODE+ ' and Item Name :'+b.ITEMNAME as REMARKS,
              0 as RELIEF,
              0 as CONSUMEDQUANTITY
              , '' as REFERENCENUMBER,'1899-01-01' as REFERENCEDATE, case when bomdetailitemou.MRPPLANMETHOD=0 then -1 else -1 end as MRPRUNID,:userid as CREATEDBYID, getdate() CREATEDON,:userid as MODIFIEDBYID, getdate() MODIFIEDON
                    from
                          TMRPRUNDETAILS a , MITEM b, MItemOu itemou, MBOM bom, MBOMDETAIL bomdetail, Mitemou bomdetailitemou
                          where 1=1
                           and a.PLANITEMID= b.ITEMID
                           and b.ItemId= itemou.Itemid
                           and b.DEFAULTBOMID= bom.DEFAULTBOMID
                           and itemou.Ouid=:ouid
                           and b.LOWESTLEVELINBOM=:levelcode
                           and itemou.MRPPLANMETHOD=:mrpplanmethod
                           and itemou.MasterPlanMethod=:masterplanmethod--Mrp
              
                           and a.MRPRUNID=:mrprunid
                           and (a.PLANNEDORDERRELEASES<>0 or a.SCHEDULEDMATERIALPENDINGRELEASE<>0)
                           and bom.BOMID=bomdetail.BOMID
                           and bomdetail.BOMLEVEL= 0
                           and bom.PRODUCTIONITEMID= a.PLANITEMID
                           and bom.FROMDATE<=a.REQUIREDPERIOD and bom.TODATE>=a.REQUIREDPERIOD
                 
                           and bomdetailitemou.Itemid= bomdetail.Itemid and bomdetailitemou.Ouid=:ouid
                           and itemou.BOMTYPE in (1,2,3)--1.STANDARD,2.NONSTANDARD,3.STANDARDPROCESSWISE 
                           group by bomdetail.ITEMID, bomdetail.SKUID , a.planitemid,bom.PRODUCTIONITEMID,a.REQUIREDPERIOD,
                          b.ITEMCODE,b.ITEMNAME,bomdetailitemou.MRPPLANMETHOD  
";
                            string[] temp4F = new string[] { "autoid", "masterscheduledetailid", "mrprunid", "levelcode", "mrpplanmethod", "ismakeorbuy", "ouid", "userid" ,"masterplanmethod"};
                            object[] objtemp4F = new object[] { _lstAutoNumber3.StartNumber, masterid, _autonumber, i, TypeOfRun, 0, LoginDTO.WorkOUId, LoginDTO.UserId ,MasterPlanMethod};
                            sql = objCommonfunction.ChangedByNamedParam(sql, temp4F, objtemp4F);
                            objLazy.ExceuteQuery(sql, LoginDTO, null);
                            objLazy.Commit();

                            // Clears the transaction flag after the last explosion insert commits.
                            LoginDTO.IsTransactionBeginRequired = 0;
                        }
                        // Runs forecast consumption for the next level (i+1) so that its forecasts
                        // are reduced by orders before its detail rows are built. The SQL is the
                        // same as the level-0 update.
                        string[] temp11 = new string[] { "levelcode", "ouid" };
                        int plus = i + 1;
                        object[] objtemp11 = new object[] { plus, LoginDTO.WorkOUId };
                        objLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                        sqlrecurse = @"update 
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

                        sqlrecurse = objCommonfunction.ChangedByNamedParam(sqlrecurse, temp11, objtemp11);
                        objLazy.ExceuteQuery(sqlrecurse, LoginDTO, null);
                        objLazy.Commit();




                        string logtext = "";
                        // The log line says MPS when TypeOfRun is 0 and MRP otherwise.
                        if (TypeOfRun == 0)
                        {
                            logtext = " MPS process completed for level :  " + i.ToString() + " of " + totallevel.ToString() + " by user :" + LoginDTO.UserCode + " and Databasename: " + LoginDTO.DatabaseName + " in Ou: " + LoginDTO.WorkOUId.ToString();
                        }
                        else
                        {
                            logtext = " MRP process completed for level :  " + i.ToString() + " of " + totallevel.ToString() + " by user :" + LoginDTO.UserCode + " and Databasename: " + LoginDTO.DatabaseName + " in Ou: " + LoginDTO.WorkOUId.ToString();
                        }
                        objLogFrameDAL.WriteLogUsingLoginDTO(finalpath, LoginDTO.DatabaseName + "-" + LoginDTO.UserCode + ".txt", DateTime.Now.ToString() + " : " + logtext, false, LoginDTO);




                    }
                }
                #endregion

                objLogFrameDAL.WriteLogUsingLoginDTO(finalpath, LoginDTO.DatabaseName + "-" + LoginDTO.UserCode + ".txt", DateTime.Now.ToString() + " : All the process over based on BOM Level and date", false, LoginDTO);



                // Tokens shared by the post-loop updates on TMRPACTION and by the final LEADTIME
                // reset. previousfromdate is the service date.
                string[] temp21D = new string[] { "mrprunid", "ouid", "previousfromdate", "periodid" };
                object[] objtemp21D = new object[] { _autonumber, LoginDTO.WorkOUId, dt.ToString("yyyy/MM/dd"), LoginDTO.WorkPeriodId };
                string sqlrecurseupdate = "";
                objLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // For actions that have a party, an effective purchase contract for the same item,
                // SKU and party changes PLANTYPE and RELEASETYPE to 8. The business transaction
                // then comes from the party's MRP party type entry for nature 8. Without a
                // contract, the plan type is kept and that entry's type is used when found,
                // otherwise the existing one. PLANTYPE 2 actions keep their existing
                // RELEASEBIZTRANSACTIONTYPEID.
                sqlrecurseupdate = @" UPDATE TMRPACTION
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

                sqlrecurseupdate = objCommonfunction.ChangedByNamedParam(sqlrecurseupdate, temp21D, objtemp21D);
                objLazy.ExceuteQuery(sqlrecurseupdate, LoginDTO, null);
                objLazy.Commit();



                // Sets the order date to the start date minus the item lead time, moved to today's
                // date when it falls on or before previousfromdate.
                if (fixedleadtime == true)
                {
                    objLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                    sqlrecurseupdate = @"  UPDATE TMRPACTION 
SET     
       TMRPACTION.PLANNEDORDERDATE =sub.PLANNEDORDERDATE
FROM   (SELECT case when CONVERT (DATE,DATEADD(day, -1*c.LEADTIME,A.PLANNEDSTARTDATE))<=':previousfromdate' then Convert(Date,getdate())    else  CONVERT (DATE,DATEADD(day, -1*c.LEADTIME,A.PLANNEDSTARTDATE))   end PLANNEDORDERDATE,MRPACTIONID  
        FROM   TMRPACTION a, 
               TMRPRUNDETAILS b, 
               MITEMOU c 
        WHERE  a.MRPRUNDETAILID = b.MRPRUNDETAILID and b.planitemid=c.itemid and c.ouid=:ouid and b.MRPRUNID=:mrprunid  ) sub 
WHERE  TMRPACTION.MRPACTIONID = sub.MRPACTIONID  
";
                    sqlrecurseupdate = objCommonfunction.ChangedByNamedParam(sqlrecurseupdate, temp21D, objtemp21D);
                    objLazy.ExceuteQuery(sqlrecurseupdate, LoginDTO, null);
                    objLazy.Commit();


                }
                else
                {

                    objLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                    sqlrecurseupdate = @"  UPDATE TMRPACTION 
SET     
       TMRPACTION.PLANNEDORDERDATE =sub.PLANNEDORDERDATE
FROM   (SELECT case when CONVERT (DATE,DATEADD(day, 0,A.PLANNEDSTARTDATE))<=':previousfromdate' then Convert(Date,getdate())    else  CONVERT (DATE,DATEADD(day, 0,A.PLANNEDSTARTDATE))   end PLANNEDORDERDATE,MRPACTIONID  
        FROM   TMRPACTION a, 
               TMRPRUNDETAILS b, 
               MITEMOU c 
        WHERE  a.MRPRUNDETAILID = b.MRPRUNDETAILID and b.planitemid=c.itemid and c.ouid=:ouid and b.MRPRUNID=:mrprunid  ) sub 
WHERE  TMRPACTION.MRPACTIONID = sub.MRPACTIONID  
";

                    sqlrecurseupdate = objCommonfunction.ChangedByNamedParam(sqlrecurseupdate, temp21D, objtemp21D);
                    objLazy.ExceuteQuery(sqlrecurseupdate, LoginDTO, null);
                    objLazy.Commit();

                }
                // Sets the due date to the order date plus the item lead time, so it must run
                // after the order-date update.
                if (fixedleadtime == true)
                {
                    // Example: with the service date as day 0, a start on day 2 and a lead time of
                    // 4, the order date is moved to today and the due date is today plus 4.
                    objLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                    sqlrecurseupdate = @"  UPDATE TMRPACTION 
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
                    sqlrecurseupdate = objCommonfunction.ChangedByNamedParam(sqlrecurseupdate, temp21D, objtemp21D);
                    objLazy.ExceuteQuery(sqlrecurseupdate, LoginDTO, null);
                    objLazy.Commit();
                }
                else
                {
                    // Without lead-time offsets, the due date equals the order date.
                    objLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                    sqlrecurseupdate = @"  UPDATE TMRPACTION 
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

                    sqlrecurseupdate = objCommonfunction.ChangedByNamedParam(sqlrecurseupdate, temp21D, objtemp21D);
                    objLazy.ExceuteQuery(sqlrecurseupdate, LoginDTO, null);
                    objLazy.Commit();
                }
                // Compression days is the absolute day difference between start and due dates.
                // With today at day 0, start day 2 and due day 4, it is 2; with no clamping it
                // equals the lead-time shift.
                objLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                sqlrecurseupdate = @"  UPDATE TMRPACTION 
SET     
       TMRPACTION.CompressionDays =abs( DateDiff(day, TMRPACTION.PLANNEDSTARTDATE, TMRPACTION.PLANNEDDUEDATE)) 
FROM   (SELECT a.* 
        FROM   TMRPACTION a, 
               TMRPRUNDETAILS b, 
               MITEMOU c 
        WHERE  a.MRPRUNDETAILID = b.MRPRUNDETAILID and b.planitemid=c.itemid and c.ouid=:ouid and b.MRPRUNID=:mrprunid  ) sub 
WHERE  TMRPACTION.MRPACTIONID = sub.MRPACTIONID  
";
                sqlrecurseupdate = objCommonfunction.ChangedByNamedParam(sqlrecurseupdate, temp21D, objtemp21D);
                objLazy.ExceuteQuery(sqlrecurseupdate, LoginDTO, null);
                objLazy.Commit();


                // Copies PLANNEDQUANTITY into ORIGINALPLANNEDQUANTITY for this run's actions after
                // all quantity changes above.
                objLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                sqlrecurseupdate = @"  UPDATE TMRPACTION 
SET     
       TMRPACTION.ORIGINALPLANNEDQUANTITY  =SUB.PLANNEDQUANTITY 
      FROM   (SELECT a.MRPACTIONID,a.PLANNEDQUANTITY 
        FROM   TMRPACTION a, 
               TMRPRUNDETAILS b, 
               MITEMOU c 
        WHERE  a.MRPRUNDETAILID = b.MRPRUNDETAILID and b.planitemid=c.itemid and c.ouid=:ouid and b.MRPRUNID=:mrprunid  ) sub 
WHERE  TMRPACTION.MRPACTIONID = sub.MRPACTIONID  
";
                sqlrecurseupdate = objCommonfunction.ChangedByNamedParam(sqlrecurseupdate, temp21D, objtemp21D);
                objLazy.ExceuteQuery(sqlrecurseupdate, LoginDTO, null);
                objLazy.Commit();


                objLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                string autonumberstring = "select count(*) from TMRPRUNDETAILS where MRPRUNID=:mrprunid";
                string[] temparr = new string[] { "mrprunid" };
                object[] objtemparr = new object[] { _autonumber };
                autonumberstring = objCommonfunction.ChangedByNamedParam(autonumberstring, temparr, objtemparr);
                int counta = objLazy.FindSingleFieldValueFromSqlQuery(autonumberstring, LoginDTO);
                AutoNumberDTO _lstMRPrun = objLazy.GetNumber(counta + 1, "MRPRUN", LoginDTO);



                // Positional tokens for the two master schedule updates below.
                string[] temp21Dd = new string[] { "mrpid", "typeofrun", "ouid", "mrprunid" };
                object[] objtemp21Dd = new object[] { MRPId, TypeOfRun, LoginDTO.WorkOUId, _autonumber };

                objLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // Stamps every still-unassigned schedule row of this MRP and plan method with the
                // run id, including rows exploded during this run. This must run before the next
                // update, which finds rows by that stamp.
                sqlrecurseupdate = @"update  MMASTERSCHEDULEDETAIL set MRPRUNID=:mrprunid 
from 
(select MASTERSCHEDULEDETAILID from MMASTERSCHEDULEDETAIL a, MMASTERSCHEDULE b,MMRP c,Mitemou item  
where a.MASTERSCHEDULEID=b.MASTERSCHEDULEID and b.MASTERSCHEDULEID=c.MASTERSCHEDULEID and Item.ItemId=a.itemid and c.OUID=item.ouid and c.ouid=:ouid
and c.MRPID=:mrpid and a.MRPRUNID=-1 and item.MRPPlanMethod=:typeofrun  )sub
where sub.MASTERSCHEDULEDETAILID=MMASTERSCHEDULEDETAIL.MASTERSCHEDULEDETAILID
";
                sqlrecurseupdate = objCommonfunction.ChangedByNamedParam(sqlrecurseupdate, temp21Dd, objtemp21Dd);
                objLazy.ExceuteQuery(sqlrecurseupdate, LoginDTO, null);
                objLazy.Commit();

                objLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // Sets the balance to zero on the rows just stamped, so their quantities are not
                // counted as open demand by later runs.
                sqlrecurseupdate = @"update  MMASTERSCHEDULEDETAIL set BALANCEQUANTITY=0 
from 
(select MASTERSCHEDULEDETAILID from MMASTERSCHEDULEDETAIL a, MMASTERSCHEDULE b,MMRP c,Mitemou item  
where a.MASTERSCHEDULEID=b.MASTERSCHEDULEID and b.MASTERSCHEDULEID=c.MASTERSCHEDULEID and Item.ItemId=a.itemid and item.MRPPlanMethod=:typeofrun and c.OUID=item.ouid and c.ouid=:ouid 
and c.MRPID=:mrpid and a.MRPRUNID=:mrprunid   )sub
where sub.MASTERSCHEDULEDETAILID=MMASTERSCHEDULEDETAIL.MASTERSCHEDULEDETAILID
";

                sqlrecurseupdate = objCommonfunction.ChangedByNamedParam(sqlrecurseupdate, temp21Dd, objtemp21Dd);
                objLazy.ExceuteQuery(sqlrecurseupdate, LoginDTO, null);
                objLazy.Commit();
                // When MRPIncludeLeadTime is 1, the run's detail rows are stored with a LEADTIME
                // of 0, matching the zero-offset dates used above.
                if (fixedleadtime == false)
                {
                    objLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                    sqlrecurseupdate = "UPDATE TMRPRUNDETAILS SET LEADTIME=0 WHERE MRPRUNID=:mrprunid";
                    sqlrecurseupdate = objCommonfunction.ChangedByNamedParam(sqlrecurseupdate, temp21D, objtemp21D);
                    objLazy.ExceuteQuery(sqlrecurseupdate, LoginDTO, null);
                    objLazy.Commit();
                }




                objLogFrameDAL.WriteLogUsingLoginDTO(finalpath, LoginDTO.DatabaseName + "-" + LoginDTO.UserCode + ".txt", DateTime.Now.ToString() + " : MRP run over sucessfully", false, LoginDTO);

                // When IsPeggingRequired is 0, the stored procedure MRPACTION2PEGGING is called
                // with the run id after all actions are final.
                if (IsPeggingRequired == 0)
                {
                    objLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                    objLazy.ExceuteQuery("EXEC MRPACTION2PEGGING " + _autonumber.ToString(), LoginDTO, null);
                    objLazy.Commit();
                }


                // Returns the TMRPRUN id. The finally block still releases the mutex.
                return _autonumber;


            }




            catch (Exception ex)
            {
                // Logs the inner exception's message when there is one, otherwise the exception's
                // own message. The message goes to the folder saved in ErrorFinalPath.
                if (ex.InnerException != null)
                {
                    objLogFrameDAL.WriteLogUsingLoginDTO(ErrorFinalPath, LoginDTO.DatabaseName + "-" + LoginDTO.UserCode + ".txt", DateTime.Now.ToString() + " : MRP run stops abnormally because >>" + ex.InnerException.Message, false, LoginDTO);
                }
                else
                {
                    objLogFrameDAL.WriteLogUsingLoginDTO(ErrorFinalPath, LoginDTO.DatabaseName + "-" + LoginDTO.UserCode + ".txt", DateTime.Now.ToString() + " : MRP run stops abnormally because >>" + ex.Message, false, LoginDTO);
                }

                if (objLazy != null)
                {
                    // Rolls back only the current DAL instance. Steps that were already committed,
                    // including the TMRPRUN header, stay in place.
                    objLazy.Rollback();
                }
                throw ex;
            }
            finally
            {
                // Clears the local references on every exit path before the mutex is released.
                objCommonfunction = null;
                objLazy = null;
                bllBOM = null;
                objMDS = null;
                objLogFrameDAL = null;

                // Releases the mutex taken at the start so the next waiting run can proceed. It
                // runs on both success and failure.
                _sessionMutex.ReleaseMutex();
            }
        }
    }
}
