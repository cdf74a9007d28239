/*
 * Builds plan sheet rows from pending allocations using raw SQL text whose placeholders are filled
 * by string replacement. When the plan-for type is 3 or 4, one query returns the rows directly.
 * For any other value, the schedule rows are copied into a session temp table and expanded into
 * one row per routing process or stored resource plan. A cursor then gives those rows start and
 * end times by chaining each step after the latest end so far. The process rows are attached to
 * their schedule rows, whose window, duration and sequence are recomputed from them. All
 * statements go through one lazy-loading DAL object, which is committed on success and rolled back
 * on failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Event;
using TalraVia.CustomCode.Indent;
using TalraVia.DTO.Indent;
using System.Data;
using System.Xml.Linq;
using Microsoft.Extensions.ObjectPool;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Omu.ValueInjecter;
using Evrenia.FrameworkDAL.CustomCode;
using Evrenia.FrameworkDAL.DTO;

namespace TalraVia.CustomCode.Indent
{
    public partial class IndentDAL
    {


        #region Assign
        /// <summary>
        /// Only the first criteria section is read, and a null CriteriaDTO keeps every default.
        /// FirstNumber and MaxResult are used only for the schedule-level select, while the
        /// process-level rows are read with -1, -1. The returned list is ordered by SequenceNumber.
        /// A null LoginDTO throws when WorkOUId is read, before the DAL exists, so the catch block
        /// has nothing to roll back.
        /// </summary>
        public List<IndentPlanSheetDTO> GetPlanSheet(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            string Query = "";
            // Stays null until it is built after criteria parsing, so the catch block can tell
            // whether there is a session to roll back. A failure while reading criteria reaches
            // the catch with this still null.
            IGenericLazyLoadingFrameDAL iGenericLazyLoadingFrameDAL =null;
            List<IndentPlanSheetDTO> IndentPlanSheetDTOs =null;
            // Filled only in the schedule branch, where it holds every process row read from
            // #temp2 before they are split per schedule.
            List<IndnetPlanSheetPorcessDTO> IndnetPlanSheetPorcessDTOs = null;
            // Used only to turn the epoch values of the FromDate and ToDate criteria into DateTime
            // values.
            ICommonFunctionFrameDAL iCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                //----------------------------------Variable declaration---------------------------------

                var OUId = LoginDTO.WorkOUId;
                // The default window starts today. It is formatted with a custom pattern, so the
                // month abbreviation comes from the current thread culture. It changes only when a
                // FromDate criterion is present.
                string FromDate = DateTime.Now.ToString("dd-MMM-yyyy");
                // The default end is ten calendar days after now; a run on the 5th gives the 15th
                // of the same month.
                string ToDate = DateTime.Now.AddDays(10).ToString("dd-MMM-yyyy");
                // Both queries test for the text -1 to skip the work center condition
                // ("@WORKCENTERID = -1 OR ..."), so without a WorkCenterId criterion no work
                // center filter applies.
                string Workcenterid = "-1";
                // Works like the work center default: -1 makes the "@PROCESSID = -1 OR I.PROCESSID
                // = @PROCESSID" test true for every row, so no process filter applies.
                string processId = "-1";
                string LocationType = "0";
                string PartybranchId = "-1";
                // With no PlanForType criterion, the value 2 sends execution to the schedule-based
                // branch, because only 3 and 4 take the single-query branch.
                int PlanFor = 2;

                //-----------------------------------Criteria---------------------------------------------
                if (CriteriaDTO != null)
                {
                    // Only SectionCriteriaList[0] is scanned, so a non-null CriteriaDTO must carry
                    // at least one section or the indexer throws. Each attribute is tested against
                    // every known name. When a name repeats, the later attribute wins because each
                    // match overwrites the variable. Unknown names are ignored.
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                    {
                        // Both sides are lower-cased, so names match regardless of case. A null
                        // FieldName throws NullReferenceException here, and that reaches the catch
                        // before the DAL exists.
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "FromDate".ToLower())
                        {
                            // FieldValue is converted to a 64-bit number, turned into a DateTime
                            // by FromEpoch and reformatted with the same pattern as the default. A
                            // value that cannot convert to Int64 throws before any SQL runs.
                            FromDate = iCommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd-MMM-yyyy");
                        }

                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ToDate".ToLower())
                        {
                            // Converted exactly like FromDate, so both ends of the window share
                            // one text format.
                            ToDate = iCommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd-MMM-yyyy");
                        }
                        // The attribute name is matched case-insensitively, so "workcenterid" and
                        // "WORKCENTERID" both land here.
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "WorkCenterId".ToLower())
                        {
                            // The value is parsed as an int and written back as text, so the
                            // placeholder gets a plain integer, for example 12 for the text " 12".
                            // A null value converts to 0, which filters on work center 0 rather
                            // than skipping the filter. Non-numeric text throws FormatException.
                            Workcenterid = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue).ToString();
                        }

                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ProcessId".ToLower())
                        {
                            // Parsed like WorkCenterId. Sending -1 explicitly has the same effect
                            // as leaving the criterion out, because -1 is the value the SQL treats
                            // as "any process".
                            processId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue).ToString();
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "LocationType".ToLower())
                        {
                            LocationType = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue).ToString();
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "PartyBranchId".ToLower())
                        {
                            PartybranchId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue).ToString();
                        }
                        // Kept as an int rather than text because it picks the C# branch as well
                        // as being written into the SQL.
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "PlanForType".ToLower())
                        {
                            // Values 3 and 4 choose the single-query branch; anything else goes to
                            // the schedule branch. There, a value from 5 up matches no WHEN in the
                            // SQL CASE, the IN test sees NULL and no rows come back. A negative
                            // value does not fit the TINYINT variable, so the SET fails and the
                            // catch rolls back.
                            PlanFor = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                    }
                }
                //---------------------------------------------
                iGenericLazyLoadingFrameDAL =new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // With 3 or 4, the query rows are returned as they are: no temp tables, no process
                // breakdown and no recomputed window.
                if (PlanFor==3|| PlanFor == 4)
                {
                    // Starts from pending allocations with a positive pending quantity for the
                    // login's operating unit. Each row is joined to its process group, production
                    // plan detail, machine type and machine through left joins on either the
                    // detail or the indent detail object type. Transaction type, allocation, item,
                    // SKU, BOM and routing are joined through WHERE equalities, so a row whose BOM
                    // or routing id finds no master row is dropped. The transaction class is
                    // chosen by the CASE on @PLANFORTYPE, and the process and work center filters
                    // come from the indent header.
                    Query = @"DECLARE @OUID INT  
            DECLARE @FROMDATE DATE  
            DECLARE @TODATE DATE  
            DECLARE @WORKCENTERID INT  
            DECLARE @PROCESSID INT  
            DECLARE @LOCATIONTYPE TINYINT --  INHOUSE, INSOURCE, SC    
            DECLARE @PARTYBRANCHID INT  
            DECLARE @PLANFORTYPE TINYINT --  0 SO   1 PI 2 COMBINE W/O  3.W/O    


            SET @OUID = :ouid --PARAMETERISE  
            SET @FROMDATE = GETDATE()  --   FROM TODAY/PARAMETERIZE      DATEADD(DAY,-1,GETDATE())       
            SET @TODATE = DATEADD(D, 10, GETDATE())  
            SET @WORKCENTERID =:workcenterid  
            SET @PROCESSID =:processid 
            SET @LOCATIONTYPE =:locationtype --no where used 
            SET @PARTYBRANCHID =:partybranchid --no where used 
            set @PLANFORTYPE=:planfortype   
            --IF OBJECT_ID('TEMPDB..#TEMPINDENT','U') IS NOT NULL  DROP TABLE #TEMPINDENT  
            SELECT CASE BT.BIZTRANSACTIONCLASSID  
                        WHEN -1799999905 THEN 'SO'  
                        WHEN -1799999920 THEN 'MI'  
                        WHEN -1499999999 THEN 'PI'  
                        WHEN -1499999999 THEN 'WO' -- * DIFFERENT CLASS FOR TINDENT  
                        WHEN -1399999908 THEN 'SI'  
                        ELSE 'OT'  
                    END                                 Type,  
                    ISNULL(PGD.DOCUMENTDETAILID,-1)     as DocumentDetailId,  
                    ISNULL(PGD.INDENTDETAILID,-1)       as IndentDetailId,  
                    ISNULL(PA.OBJECTTYPEID ,-1)         as ObjectTypeId,  

                    PG.PROCESSGROUPNUMBER as ProcessgroupNumber,  
                    PA.DOCUMENTNUMBER as DocumentNumber,  
                    PA.DOCUMENTDATE as DocumentDate,  
                    PA.ITEMID as ItemId,  
                    IT.ITEMNAME as ItemName,  
                    PA.SKUID as SkuId,  
                    SK.SKUNAME as SkuName,  
                    ISNULL(MMD.BOMID, ID.BOMID)         BOMId,  
                    BOM.BOMNAME         BOMName,  
                    ISNULL(MMD.ROUTINGID, ID.ROUTINGID) RoutingId,  
                    ROUT.ROUTINGNAME RoutingName,  
                    PA.PENDINGQUANTITY as PendingQuantity,  
                    PGD.PROCESSOUTPUTQUANTITY as ProcessOutPutQuantity,  
                    PA.PENDINGDATE as PendingDate,  
                    AL.ALLOCATIONSHORTNAME as AllocationShortName,  
                    AL.ALLOCATIONNAME as AllocationName,  
                    PPD.SLNO as SlNo,  
                    --PPD.BATCHNUMBER,  
                    PPD.BATCHSIZE as BatchSize,  
                    PPD.DURATION as Duration,  
                    PPD.FROMDATE as FromDate,  
                    PPD.TODATE as ToDate,  
                    MT.MACHINETYPEID as MachineTypeId,  
                    MT.MACHINETYPECODE as MachineTypeCode,  
                    MT.MACHINETYPENAME MachineTypeName,  
                    M.MACHINEID as MachineId,  
                    M.MACHINECODE as MachineCode,  
                    M.MACHINENAME as MachineName  
            FROM   TPENDINGALLOCATION PA  
                    LEFT OUTER JOIN TPROCESSGROUPDETAIL PGD  
                        ON ( ( PA.OBJECTID = PGD.DOCUMENTDETAILID  
                            AND PA.OBJECTTYPEID = -1899997854--MMDETAIL   
                            )  
                            OR ( PA.OBJECTID = PGD.INDENTDETAILID  
                                AND PA.OBJECTTYPEID = -1899997529-- INDENTDETAIL  
                                ) )  
                    LEFT OUTER JOIN TPROCESSGROUP PG  
                        ON ( PGD.PROCESSGROUPID = PG.PROCESSGROUPID )  
                    LEFT OUTER JOIN TPRODUCTIONPLANDETAIL PPD  
                        ON ( ( PA.OBJECTID = PPD.DOCUMENTDETAILID  
                            AND PA.OBJECTTYPEID = -1899997854--MMDETAIL   
                            )  
                            OR ( PA.OBJECTID = PPD.INDENTMATERIALID  
                                AND --** --NEED TO ADD INDENTDETAILID  
                                PA.OBJECTTYPEID = -1899997529-- INDENTDETAIL  
                                )  
                            OR ( PG.PROCESSGROUPID = PPD.PROCESSGROUPID ) )  
                    LEFT OUTER JOIN MMACHINETYPE MT  
                        ON ( PPD.MACHINETYPEID = MT.MACHINETYPEID ) 
                    LEFT OUTER JOIN MMACHINE M  
                        ON ( PPD.MACHINEID = M.MACHINEID )  
                    LEFT OUTER JOIN TMMDETAIL MMD  
                        ON ( PA.OBJECTID = MMD.DOCUMENTDETAILID  
                            AND PA.OBJECTTYPEID = -1899997854 )  
                    LEFT OUTER JOIN TINDENTDETAIL ID  
                        ON ( PA.OBJECTID = ID.INDENTDETAILID  
                            AND PA.OBJECTTYPEID = -1899997529 )  
                    LEFT OUTER JOIN TINDENT I  
                        ON ( ID.INDENTID = I.INDENTID ),  
                    MBIZTRANSACTIONTYPE BT,  
                    MALLOCATION AL,  
                    MITEM IT,  
                    MSKU SK,  
                    MBOM BOM,  
                    MROUTING ROUT  
            WHERE  1 = 1  
                    AND PA.BIZTRANSACTIONTYPEID = BT.BIZTRANSACTIONTYPEID  
                    AND PA.HEADERALLOCATIONID = AL.ALLOCATIONID  

                    AND PA.ITEMID = IT.ITEMID  
                    AND PA.SKUID = SK.SKUID  
                    AND ISNULL(MMD.BOMID, ID.BOMID) = BOM.BOMID  
                    AND ISNULL(MMD.ROUTINGID, ID.ROUTINGID) = ROUT.ROUTINGID  


                    AND PA.PENDINGQUANTITY > 0  
                    -- FILTER  
                    AND PA.OUID = @OUID  
                    AND BT.BIZTRANSACTIONCLASSID IN ( CASE @PLANFORTYPE  
                                                        WHEN 0 THEN -1799999905 -- SO  
                                                        WHEN 1 THEN -1799999920 -- MI 
                                                        WHEN 2 THEN -1499999999 -- 'PI' 
                                                        WHEN 3 THEN -1499999999 -- 'WO' 
                                                        WHEN 4 THEN -1399999908 -- 'SC INDENT'  
                                                        END ) 
                    --AND AL.ALLOCATIONID IN () 
                    --AND PA.PENDINGDATE BETWEEN    
                    --  
                    --  (THIS CAN BE DYNAMIC CONDITION FOR QUERY) 
                    AND ( @PROCESSID = -1 
                            OR I.PROCESSID = @PROCESSID ) 
                    AND ( @WORKCENTERID = -1 
                            OR I.WORKCENTERID = @WORKCENTERID ) 
                    AND ( @PLANFORTYPE <> 2 
                            OR I.INDENTID = I.COMBINEINDENTID )  
";

                    // Replacing Parameters
                    Query = Query.Replace(":ouid", OUId.ToString());
                    // Placeholders are swapped as plain text. No placeholder name is a prefix of
                    // another, so the order of these Replace calls does not change the result.
                    Query = Query.Replace(":fromdate", FromDate);
                    Query = Query.Replace(":todate", ToDate);
                    Query = Query.Replace(":workcenterid", Workcenterid);
                    Query = Query.Replace(":processid", processId);
                    Query = Query.Replace(":locationtype", LocationType);
                    Query = Query.Replace(":partybranchid", PartybranchId);
                    // Written as the int's text so the SQL CASE on @PLANFORTYPE compares numbers;
                    // only 3 or 4 reach this line in this branch.
                    Query = Query.Replace(":planfortype", PlanFor.ToString());
                    // execute query
                    IndentPlanSheetDTOs = iGenericLazyLoadingFrameDAL.ExceuteSelectQuery<IndentPlanSheetDTO>(Query, LoginDTO, FirstNumber, MaxResult);

                }
                else
                {
                    // Driven by TMMSCHEDULE rows, each left-joined to its pending allocation.
                    // Because PA.OUID and the pending quantity are tested in WHERE, a schedule
                    // without a matching allocation is dropped. When the detail's BOM id is -1,
                    // the item's default BOM is used; when its routing id is -1, the first routing
                    // of the item's category is used. SequenceNumber numbers rows by schedule
                    // date, then schedule id. The time columns are minutes past midnight, so an
                    // APPLICABLEFROM of 09:30 gives ApplicableStartTime 570. ActualDuration is the
                    // whole span in minutes.
                    Query = @"DECLARE @OUID INT  
         DECLARE @FROMDATE DATE  
         DECLARE @TODATE DATE  
         DECLARE @WORKCENTERID INT  
         DECLARE @PROCESSID INT  
         DECLARE @LOCATIONTYPE TINYINT --  INHOUSE, INSOURCE, SC   
         DECLARE @PARTYBRANCHID INT  
         DECLARE @PLANFORTYPE TINYINT --  0 SO   1 PI 2 COMBINE W/O  3.W/O   


         SET @OUID = :ouid --PARAMETERISE  
         SET @FROMDATE = GETDATE()  --   FROM TODAY/PARAMETERIZE      DATEADD(DAY,-1,GETDATE())       
         SET @TODATE = DATEADD(D, 10, GETDATE())  
         SET @WORKCENTERID =:workcenterid  
         SET @PROCESSID =:processid 
         SET @LOCATIONTYPE =:locationtype --no where used 
         SET @PARTYBRANCHID =:partybranchid --no where used 
         set @PLANFORTYPE=:planfortype   
         --IF OBJECT_ID('TEMPDB..#TEMPINDENT','U') IS NOT NULL  DROP TABLE #TEMPINDENT  
         SELECT CASE BT.BIZTRANSACTIONCLASSID  
                  WHEN -1799999905 THEN 'SO'  
                  WHEN -1799999920 THEN 'MI'  
                  WHEN -1499999999 THEN 'PI'  
                  WHEN -1499999999 THEN 'WO' -- * DIFFERENT CLASS FOR TINDENT  
                  WHEN -1399999908 THEN 'SI'  
                  ELSE 'OT'  
                END                                 Type,  
                 ISNULL(MMSCH.MMSCHEDULEID,-1)      as MMScheduleId,
                 ISNULL(MMSCH.SCHEDULEDATE,'')      as MMScheduleDate,
                ISNULL(MMD.DOCUMENTID,-1)            as DocumentId,  
                ISNULL(MMD.DOCUMENTDETAILID,-1)     as DocumentDetailId,  

                ISNULL(MMD.D1,0)    as D1,  
                ISNULL(MMD.D2,0)    as D2,  
                ISNULL(MMD.D3,0)   as D3,  
                ISNULL(MMD.D4,0)    as D4,  
                ISNULL(MMD.D5,0)    as D5,  


                ISNULL(PGD.INDENTDETAILID,-1)       as IndentDetailId,  
                ISNULL(PA.OBJECTTYPEID ,-1)         as ObjectTypeId,  

                PG.PROCESSGROUPNUMBER as ProcessgroupNumber,  
                PA.DOCUMENTNUMBER as DocumentNumber,  
                PA.DOCUMENTDATE as DocumentDate,  
                PA.ITEMID as ItemId,  
                IT.ITEMCODE as ItemCode,  
                IT.ITEMNAME as ItemName,  
                PA.SKUID as SkuId,  
                SK.SKUCODE as SkuCode, 
                SK.SKUNAME as SkuName,  
                ISNULL(BOM.BOMID, ID.BOMID)         BOMId,  
                BOM.BOMNAME         BOMName,  
                ISNULL(ROUT.ROUTINGID, ID.ROUTINGID) RoutingId,  
                ROUT.ROUTINGNAME RoutingName,  
                PA.PENDINGQUANTITY as PendingQuantity,  

                MMSCH.SCHEDULEQUANTITY as ScheduleQuantity,
         --       MMD.SEQUENCENUMBER as SequenceNumber,
                cast(ROW_NUMBER()over(order by  MMSCH.SCHEDULEDATE,MMSCH.MMSCHEDULEID ) as int) as SequenceNumber,
                datediff(minute,MMD.APPLICABLEFROM ,MMD.APPLICABLETO) as ActualDuration,
                Cast(MMD.APPLICABLEFROM as Date) as ApplicableFrom,
                datediff(minute,Cast(MMD.APPLICABLEFROM as Date),APPLICABLEFROM) as ApplicableStartTime,
                Cast(MMD.APPLICABLETO as  Date)   ApplicableTo,
                datediff(minute,Cast(MMD.APPLICABLETO as Date),APPLICABLETO) as ApplicableToTime,
                MMSCH.REMARKS as Remarks,

                PGD.PROCESSOUTPUTQUANTITY as ProcessOutPutQuantity,  
                PA.PENDINGDATE as PendingDate,  
                AL.ALLOCATIONSHORTNAME as AllocationShortName,  
                AL.ALLOCATIONNAME as AllocationName,  
                PPD.SLNO as SlNo,  
                --PPD.BATCHNUMBER,  
                PPD.BATCHSIZE as BatchSize,  
                PPD.DURATION as Duration,  
                PPD.FROMDATE as FromDate,  
                PPD.TODATE as ToDate,  
                MT.MACHINETYPEID as MachineTypeId,  
                MT.MACHINETYPECODE as MachineTypeCode,  
                MT.MACHINETYPENAME MachineTypeName,  
                M.MACHINEID as MachineId,  
                M.MACHINECODE as MachineCode,  
                M.MACHINENAME as MachineName  
                :replacetemptable 
         FROM   
           TMMSCHEDULE MMSCH  
           LEFT OUTER JOIN TPENDINGALLOCATION PA  ON( PA.OBJECTHEADERTYPEID=-1899997952 AND PA.OBJECTHEADERID=MMSCH.DOCUMENTID AND  PA.OBJECTTYPEID=-1899997854 AND PA.OBJECTID= MMSCH.DOCUMENTDETAILID)  
                LEFT OUTER JOIN TPROCESSGROUPDETAIL PGD  
                  ON ( ( PA.OBJECTID = PGD.DOCUMENTDETAILID  
                         AND PA.OBJECTTYPEID = -1899997854--MMDETAIL   
                        )  
                        OR ( PA.OBJECTID = PGD.INDENTDETAILID  
                             AND PA.OBJECTTYPEID = -1899997529-- INDENTDETAIL  
                            ) )  
                LEFT OUTER JOIN TPROCESSGROUP PG  
                  ON ( PGD.PROCESSGROUPID = PG.PROCESSGROUPID )  
                LEFT OUTER JOIN TPRODUCTIONPLANDETAIL PPD  
                  ON ( ( PA.OBJECTID = PPD.DOCUMENTDETAILID  
                         AND PA.OBJECTTYPEID = -1899997854--MMDETAIL   
                        )  
                        OR ( PA.OBJECTID = PPD.INDENTMATERIALID  
                             AND --** --NEED TO ADD INDENTDETAILID  
                             PA.OBJECTTYPEID = -1899997529-- INDENTDETAIL  
                            )  
                        OR ( PG.PROCESSGROUPID = PPD.PROCESSGROUPID ) )  
                LEFT OUTER JOIN MMACHINETYPE MT  
                  ON ( PPD.MACHINETYPEID = MT.MACHINETYPEID ) 
                LEFT OUTER JOIN MMACHINE M  
                  ON ( PPD.MACHINEID = M.MACHINEID )  
                LEFT OUTER JOIN TMMDETAIL MMD  
                  ON ( PA.OBJECTID = MMD.DOCUMENTDETAILID  
                       AND PA.OBJECTTYPEID = -1899997854 )  
                LEFT OUTER JOIN TINDENTDETAIL ID  
                  ON ( PA.OBJECTID = ID.INDENTDETAILID  
                       AND PA.OBJECTTYPEID = -1899997529 )  
                LEFT OUTER JOIN TINDENT I  
                  ON ( ID.INDENTID = I.INDENTID ),  
                MBIZTRANSACTIONTYPE BT,  
                MALLOCATION AL,  
                MITEM IT  
                OUTER APPLY (SELECT TOP(1) * FROM MROUTING RR WHERE RR.CATEGORYID=IT.CATEGORYID)RR, 
                MSKU SK,  
                MBOM BOM,  
                MROUTING ROUT  
         WHERE  1 = 1  
                AND PA.BIZTRANSACTIONTYPEID = BT.BIZTRANSACTIONTYPEID  
                AND PA.HEADERALLOCATIONID = AL.ALLOCATIONID  

                AND PA.ITEMID = IT.ITEMID            
                AND PA.SKUID = SK.SKUID  
                AND ISNULL(case when  MMD.BOMID=-1 then IT.DEFAULTBOMID else MMD.BOMID end, ID.BOMID) = BOM.BOMID  
                AND ISNULL(CASE WHEN  MMD.ROUTINGID=-1 THEN ISNULL(RR.ROUTINGID,-1) ELSE MMD.ROUTINGID END  , ID.ROUTINGID) = ROUT.ROUTINGID  


                AND ISNULL(PA.PENDINGQUANTITY,0) > 0   
                -- FILTER  
                AND PA.OUID = @OUID  
                AND BT.BIZTRANSACTIONCLASSID IN ( CASE @PLANFORTYPE  
                                                    WHEN 0 THEN -1799999905 -- SO  
                                                    WHEN 1 THEN -1799999920 -- MI 
                                                    WHEN 2 THEN -1499999999 -- 'PI' 
                                                    WHEN 3 THEN -1499999999 -- 'WO' 
                                                    WHEN 4 THEN -1399999908 -- 'SC INDENT'  
                                                  END ) 
                --AND AL.ALLOCATIONID IN () 
                --AND PA.PENDINGDATE BETWEEN    
                --  
                --  (THIS CAN BE DYNAMIC CONDITION FOR QUERY) 
                AND ( @PROCESSID = -1 
                       OR I.PROCESSID = @PROCESSID ) 
                AND ( @WORKCENTERID = -1 
                       OR I.WORKCENTERID = @WORKCENTERID ) 
            AND ( (@PLANFORTYPE IN(3,4 )
            OR     I.INDENTID = I.COMBINEINDENTID  ) or @PLANFORTYPE in(0,1,2))  
            ORDER BY MMSCH.SCHEDULEDATE,MMSCH.MMSCHEDULEID 
";

                    // Replacing Parameters
                    Query = Query.Replace(":ouid", OUId.ToString());
                    // Same substitution as in the other branch, on the schedule query, before the
                    // temp-table marker is handled.
                    Query = Query.Replace(":fromdate", FromDate);
                    Query = Query.Replace(":todate", ToDate);
                    Query = Query.Replace(":workcenterid", Workcenterid);
                    Query = Query.Replace(":processid", processId);
                    Query = Query.Replace(":locationtype", LocationType);
                    Query = Query.Replace(":partybranchid", PartybranchId);
                    Query = Query.Replace(":planfortype", PlanFor.ToString());
                    // The marker sits between the select list and FROM, so this turns the
                    // statement into SELECT ... INTO #temp. The next call then copies every
                    // matching schedule row, unpaged, into a local temp table. #temp, #temp1 and
                    // #temp2 exist only in the database session that made them, so the calls below
                    // must stay on this DAL object and in this order.
                    Query = Query.Replace(":replacetemptable", " into #temp");
                    // execute query
                    iGenericLazyLoadingFrameDAL.ExceuteQuery(Query, LoginDTO);
                     // Removing the marker restores the plain select. The same filters therefore
                     // give the schedule list, while #temp keeps the full set for the process
                     // calculation.
                     Query = Query.Replace(" into #temp", "");
                    // Only this list is paged with FirstNumber and MaxResult. Process rows are
                    // still computed for every row in #temp and later matched to just the
                    // schedules on this page.
                    IndentPlanSheetDTOs = iGenericLazyLoadingFrameDAL.ExceuteSelectQuery<IndentPlanSheetDTO>(Query, LoginDTO, FirstNumber, MaxResult);

                    // Builds #temp1 with one row per stored resource plan of a schedule, or else
                    // one row per step of the routing version whose range covers the document
                    // date. The routing join applies only when no plan exists, so a planned
                    // schedule yields only its plan rows. RESOURCEPLANID is 0 for unplanned rows.
                    // DURATION is schedule quantity divided by the activity material quantity,
                    // times its duration: 500 / 100 * 30 = 150 minutes. Planned rows get 0.
                    // ROWNUMBER orders rows by start date, schedule id and step number.
                    Query = @"SELECT 
            ROW_NUMBER()over(order by ISNULL(RESPLAN.STARTDATE, A.MMSCHEDULEDATE),A.MMSCHEDULEID,C.SLNO  )                                                                                                       AS ROWNUMBER, 
            A.MMSCHEDULEID                                                                                                                                    AS MMSCHEDULEID, 
            A.MMSCHEDULEDATE                                                                                                                                  AS MMSCHEDULEDATE, 
            A.DOCUMENTNUMBER                                                                                                                                  AS DOCUMENTNUMBER, 
            A.DOCUMENTDATE                                                                                                                                    AS DOCUMENTDATE, 
            A.ITEMID                                                                                                                                          AS ITEMID, 
            A.ITEMCODE                                                                                                                                        AS ITEMCODE, 
            A.ITEMNAME                                                                                                                                        AS ITEMNAME, 
            A.SKUID                                                                                                                                           AS SKUID, 
            A.SKUCODE                                                                                                                                         AS SKUCODE, 
            A.SKUNAME                                                                                                                                         AS SKUNAME, 
            ISNULL(D.PROCESSID, -1)                                                                                                                           AS PROCESSID, 
            ISNULL(D.PROCESSCODE, 'NONE')                                                                                                                     AS PROCESSCODE, 
            ISNULL(D.PROCESSNAME, 'NONE')                                                                                                                     AS PROCESSNAME, 
            CASE
            WHEN ISNULL(C.LOCATIONTYPE, 0) = 0 THEN 'IN HOUSE' 
            ELSE 'SUBCONTRACT' 
            END                                                                                                                                               AS LOCATIONTYPE, 
            ISNULL(ERESPLAN.PARTYBRANCHID, E.PARTYBRANCHID)                                                                                                   AS PARTYBRANCHID, 
            ISNULL(ERESPLAN.PARTYBRANCHCODE, E.PARTYBRANCHID)                                                                                                 AS PARTYBRANCHCODE, 
            ISNULL(ERESPLAN.PARTYBRANCHNAME, E.PARTYBRANCHID)                                                                                                 AS PARTYBRANCHNAME, 
            ISNULL(RESPLAN.RESOURCESEQUENCE, -1)                                                                                                              AS SEQUENCENUMBER, 
            ISNULL(RESTYPERESPLAN.RESOURCETYPEID, RESTYPE.RESOURCETYPEID)                                                                                     AS RESOURCETYPEID, 
            ISNULL(RESTYPERESPLAN.RESOURCETYPECODE, RESTYPE.RESOURCETYPECODE)                                                                                 AS RESOURCETYPECODE, 
            ISNULL(RESTYPERESPLAN.RESOURCETYPENAME, RESTYPE.RESOURCETYPENAME)                                                                                 AS RESOURCETYPENAME, 
            ISNULL(MCTYPERESPLAN.MACHINETYPEID, MCTYPE.MACHINETYPEID)                                                                                         AS MACHINETYPEID, 
            ISNULL(MCTYPERESPLAN.MACHINETYPECODE, MCTYPE.MACHINETYPECODE)                                                                                     AS MACHINETYPECODE, 
            ISNULL(MCTYPERESPLAN.MACHINETYPENAME, MCTYPE.MACHINETYPENAME)                                                                                     AS MACHINETYPENAME, 
            ISNULL(RESOURCESRESPLAN.RESOURCEID, RESOURCES.RESOURCEID)                                                                                         AS RESOURCEID, 
            ISNULL(RESOURCESRESPLAN.RESOURCECODE, RESOURCES.RESOURCECODE)                                                                                     AS RESOURCECODE, 
            ISNULL(RESOURCESRESPLAN.RESOURCENAME, RESOURCES.RESOURCENAME)                                                                                     AS RESOURCENAME, 
            ISNULL(MACHINERESPLAN.MACHINEID, MACHINE.MACHINEID)                                                                                               AS MACHINEID, 
            ISNULL(MACHINERESPLAN.MACHINECODE, MACHINE.MACHINECODE)                                                                                           AS MACHINECODE, 
            ISNULL(MACHINERESPLAN.MACHINENAME, MACHINE.MACHINENAME)                                                                                           AS MACHINENAME, 
            ISNULL(( A.SCHEDULEQUANTITY / ACTMAT.QUANTITY ) * ACTMAT.DURATION, 0)                                                                             AS DURATION, 
            ISNULL(RESPLAN.RESOURCEPLANID, 0)                                                                                                                 RESOURCEPLANID, 
            RESPLAN.PLANNUMBER                                                                                                                                AS PLANNUMBER, 
            RESPLAN.PLANDATE                                                                                                                                  AS PLANDATE, 
            RESPLAN.REFERENCENUMBER                                                                                                                           AS REFERENCENUMBER, 
            RESPLAN.REFERENCEDATE                                                                                                                             AS REFERENCEDATE, 
            RESPLAN.OUID                                                                                                                                      AS OUID, 
            RESPLAN.BIZTRANSACTIONTYPEID                                                                                                                      AS BIZTRANSACTIONTYPEID, 
            ISNULL(RESPLAN.OBJECTHEADERTYPEID, -1899997952)                                                                                                   AS OBJECTHEADERTYPEID, 
            ISNULL(RESPLAN.OBJECTHEADERID, A.DOCUMENTID)                                                                                                      AS OBJECTHEADERID, 
            ISNULL(RESPLAN.OBJECTTYPEID, -1899997854)                                                                                                         AS OBJECTTYPEID, 
            ISNULL(RESPLAN.OBJECTID, A.DOCUMENTDETAILID)                                                                                                      AS OBJECTID, 
            ISNULL(RESPLAN.ALLOCATIONID, -1)                                                                                                                  AS ALLOCATIONID, 
            RESPLAN.SLNO                                                                                                                                      AS SLNO, 
            ISNULL(RESPLAN.WORKTYPEID, -1)                                                                                                                    AS WORKTYPEID, 
            ISNULL(RESPLAN.EMPLOYEEID, -1)                                                                                                                    AS EMPLOYEEID, 
            ISNULL(RESPLAN.CONTACTID, -1)                                                                                                                     AS CONTACTID, 
            ISNULL(RESPLAN.USERID, -1)                                                                                                                        AS USERID, 
            ISNULL(RESPLAN.USERGROUPID, -1)                                                                                                                   AS USERGROUPID, 
            ISNULL(RESPLAN.ROLEID, -1)                                                                                                                        AS ROLEID, 
            RESPLAN.DAYS AS DAYS, 
            RESPLAN.MINUTES AS MINUTES, 
            ISNULL(RESPLAN.STARTDATE, A.MMSCHEDULEDATE)     AS   STARTDATE ,     
            ISNULL(RESPLAN.STARTTIME, 0)            AS STARTTIME   ,      
            ISNULL(RESPLAN.ENDDATE,A.MMSCHEDULEDATE ) AS ENDDATE, 
            ISNULL(RESPLAN.ENDTIME, 0)       ENDTIME, 
            RESPLAN.ACTUALDAYS  as ACTUALDAYS ,
            RESPLAN.ACTUALMINUTES as ACTUALMINUTES,
            RESPLAN.ACTUALSTARTDATE as ACTUALSTARTDATE, 
            RESPLAN.ACTUALSTARTTIME as ACTUALSTARTTIME, 
            RESPLAN.ACTUALENDDATE as ACTUALENDDATE, 
            RESPLAN.ACTUALENDTIME as ACTUALENDTIME, 
            RESPLAN.POSTEDCOST as POSTEDCOST, 
            RESPLAN.POSTEDVALUE as POSTEDVALUE, 
            RESPLAN.TASKSTATUS as TASKSTATUS, 
            RESPLAN.STATUS as STATUS, 
            RESPLAN.PARTICULARS as PARTICULARS, 
            RESPLAN.RESOURCELEVEL as RESOURCELEVEL, 
            RESPLAN.RESOURCEMARK as RESOURCEMARK, 
            RESPLAN.RESOURCESEQUENCE as RESOURCESEQUENCE, 
            RESPLAN.PARALLELNUMBER as PARALLELNUMBER ,
            RESPLAN.PLANTOBIZTRANSACTIONTYPEID as PLANTOBIZTRANSACTIONTYPEID, 
            RESPLAN.PLANTONUMBER as PLANTONUMBER ,
            RESPLAN.PLANTOITEMID as PLANTOITEMID ,
            RESPLAN.PLANTOSKUID as PLANTOSKUID, 
            RESPLAN.PLANTOQUANTITY as PLANTOQUANTITY ,
            RESPLAN.PLANTODESCRIPTION as PLANTODESCRIPTION, 
            RESPLAN.PRODUCTIONPLANDETAILID as PRODUCTIONPLANDETAILID, 
            RESPLAN.BATCHNUMBER as BATCHNUMBER, 
            RESPLAN.PERIODID as PERIODID 
            into #temp1 
            FROM  #temp A
                    LEFT OUTER JOIN TRESOURCEPLAN RESPLAN
                    ON( A.DOCUMENTDETAILID = RESPLAN.OBJECTID
                        AND RESPLAN.OBJECTTYPEID = -1899997854 AND A.MMSCHEDULEID=RESPLAN.MMSCHEDULEID )
                    LEFT OUTER JOIN MROUTINGVERSION B
                    ON( A.ROUTINGID = B.ROUTINGID
                        AND B.FROMDATE <= A.DOCUMENTDATE
                        AND B.TODATE >= A.DOCUMENTDATE )
                    LEFT OUTER JOIN MROUTINGVERSIONDETAIL C
                    ON( B.ROUTINGVERSIONID = C.ROUTINGVERSIONID  AND CASE WHEN RESPLAN.RESOURCEPLANID IS NULL THEN 1 ELSE 0 END=1 )--To Avoid duplicate Load
                    LEFT OUTER JOIN MPROCESS D
                    ON( C.PROCESSID = D.PROCESSID )
                    LEFT OUTER JOIN MPARTYBRANCH E
                    ON( C.PARTYBRANCHID = E.PARTYBRANCHID )
                    LEFT OUTER JOIN MRESOURCETYPE RESTYPE
                    ON ( C.WORKCENTERID = RESTYPE.WORKCENTERID )
                    OUTER APPLY(SELECT TOP(1)*
                                FROM   MRESOURCE
                                WHERE  RESOURCETYPEID = RESTYPE.RESOURCETYPEID)RESOURCES
                            LEFT OUTER JOIN MMACHINETYPE MCTYPE
                                ON ( RESTYPE.MACHINETYPEID = MCTYPE.MACHINETYPEID )
                    OUTER APPLY(SELECT TOP(1)*
                                FROM   MMACHINE
                                WHERE  MACHINETYPEID = MCTYPE.MACHINETYPEID)MACHINE


                            LEFT OUTER JOIN MACTIVITYMATERIAL ACTMAT
                                ON( RESTYPE.MACHINETYPEID = ACTMAT.MACHINETYPEID
                                    AND A.ITEMID = ACTMAT.ITEMID
                                    AND A.SKUID = ACTMAT.SKUID )

                --RESOURCE PLAN GET
                            LEFT OUTER JOIN MPARTYBRANCH ERESPLAN
                                ON( RESPLAN.PARTYBRANCHID = ERESPLAN.PARTYBRANCHID )
                            LEFT OUTER JOIN MRESOURCETYPE RESTYPERESPLAN
                                ON ( RESPLAN.RESOURCETYPEID = RESTYPERESPLAN.RESOURCETYPEID )
                            LEFT OUTER JOIN MMACHINETYPE MCTYPERESPLAN
                                ON( RESPLAN.MACHINETYPEID = MCTYPERESPLAN.MACHINETYPEID )
                            LEFT OUTER JOIN MRESOURCE RESOURCESRESPLAN
                                ON( RESPLAN.RESOURCEID = RESOURCESRESPLAN.RESOURCEID )
                            LEFT OUTER JOIN MMACHINE MACHINERESPLAN
                                ON( RESPLAN.MACHINEID = MACHINERESPLAN.MACHINEID )
            WHERE  1 = 1 
            and   (RESPLAN.RESOURCEPLANID IS NOT NULL OR RESTYPE.MACHINETYPEID<>-1) 
";
                    // execute query
                    iGenericLazyLoadingFrameDAL.ExceuteQuery(Query, LoginDTO);

                    // WHERE 1<>1 makes SELECT INTO create #temp2 with the column names and types
                    // of this select but no rows. The cursor below then fills it one row at a time
                    // using the same column layout.
                    Query = @"SELECT x.ROWNUMBER,x. MMSCHEDULEID               AS MMSCHEDULEID,
            x. DOCUMENTNUMBER             AS DOCUMENTNUMBER,
            x. DOCUMENTDATE               AS DOCUMENTDATE,
            x. ITEMID                     AS ITEMID,
            x. ITEMCODE                   AS ITEMCODE,
            x. ITEMNAME                   AS ITEMNAME,
            x. SKUID                      AS SKUID,
            x. SKUCODE                    AS SKUCODE,
            x. SKUNAME                    AS SKUNAME,
            x. PROCESSID                  AS PROCESSID,
            x. PROCESSCODE                AS PROCESSCODE,
            x. PROCESSNAME                AS PROCESSNAME,
            x. LOCATIONTYPE               AS LOCATIONTYPE,
            x. PARTYBRANCHID              AS PARTYBRANCHID,
            x. PARTYBRANCHCODE            AS PARTYBRANCHCODE,
            x. PARTYBRANCHNAME            AS PARTYBRANCHNAME,
            x. SEQUENCENUMBER             AS SEQUENCENUMBER,
            x. RESOURCETYPEID             AS RESOURCETYPEID,
            x. RESOURCETYPECODE           AS RESOURCETYPECODE,
            x. RESOURCETYPENAME           AS RESOURCETYPENAME,
            x. MACHINETYPEID              AS MACHINETYPEID,
            x. MACHINETYPECODE            AS MACHINETYPECODE,
            x. MACHINETYPENAME            AS MACHINETYPENAME,
            x. RESOURCEID                 AS RESOURCEID,
            x. RESOURCECODE               AS RESOURCECODE,
            x. RESOURCENAME               AS RESOURCENAME,
            x. MACHINEID                  AS MACHINEID,
            x. MACHINECODE                AS MACHINECODE,
            x. MACHINENAME                AS MACHINENAME,
            x. DURATION                   AS DURATION,
            x. RESOURCEPLANID             AS RESOURCEPLANID,
            x. PLANNUMBER                 AS PLANNUMBER,
            x. PLANDATE                   AS PLANDATE,
            x. REFERENCENUMBER            AS REFERENCENUMBER,
            x. REFERENCEDATE              AS REFERENCEDATE,
            x. OUID                       AS OUID,
            x. BIZTRANSACTIONTYPEID       AS BIZTRANSACTIONTYPEID,
            x. OBJECTHEADERTYPEID         AS OBJECTHEADERTYPEID,
            x. OBJECTHEADERID             AS OBJECTHEADERID,
            x. OBJECTTYPEID               AS OBJECTTYPEID,
            x. OBJECTID                   AS OBJECTID,
            x. ALLOCATIONID               AS ALLOCATIONID,
            x. SLNO                       AS SLNO,
            x. WORKTYPEID                 AS WORKTYPEID,
            x. EMPLOYEEID                 AS EMPLOYEEID,
            x. CONTACTID                  AS CONTACTID,
            x. USERID                     AS USERID,
            x. USERGROUPID                AS USERGROUPID,
            x. ROLEID                     AS ROLEID,
            x. DAYS                       AS DAYS,
            x. MINUTES                    AS MINUTES,
            CASE
                WHEN X.RESOURCEPLANID <> 0 THEN x. STARTDATE
                ELSE  CAST(dateadd(minute,(xx.Duration - x.Duration), cast(x. STARTDATE as datetime)) as DATE)
            END                           AS STARTDATE,
            CASE
                WHEN X.RESOURCEPLANID <> 0 THEN x. STARTTIME
                ELSE CASE WHEN (xx.Duration - x.Duration)>1440 THEN (xx.Duration - x.Duration)%1440 ELSE (xx.Duration - x.Duration) END
            END                           AS STARTTIME,
            CASE
                WHEN X.RESOURCEPLANID <> 0 THEN x. ENDDATE
                ELSE Cast(Dateadd(MINUTE, ( xx.Duration ), Cast(x.STARTDATE AS DATETIME)) AS DATE)
            END                           AS ENDDATE,
            CASE
                WHEN X.RESOURCEPLANID <> 0 THEN x. ENDTIME
                ELSE CASE WHEN xx.Duration>1440 then xx.Duration%1440 else xx.Duration end
            END                           AS ENDTIME,
            x. ACTUALDAYS                 AS ACTUALDAYS,
            x. ACTUALMINUTES              AS ACTUALMINUTES,
            x. ACTUALSTARTDATE            AS ACTUALSTARTDATE,
            x. ACTUALSTARTTIME            AS ACTUALSTARTTIME,
            x. ACTUALENDDATE              AS ACTUALENDDATE,
            x. ACTUALENDTIME              AS ACTUALENDTIME,
            x. POSTEDCOST                 AS POSTEDCOST,
            x. POSTEDVALUE                AS POSTEDVALUE,
            x. TASKSTATUS                 AS TASKSTATUS,
            x. STATUS                     AS STATUS,
            x. PARTICULARS                AS PARTICULARS,
            x. RESOURCELEVEL              AS RESOURCELEVEL,
            x. RESOURCEMARK               AS RESOURCEMARK,
            x. RESOURCESEQUENCE           AS RESOURCESEQUENCE,
            x. PARALLELNUMBER             AS PARALLELNUMBER,
            x. PLANTOBIZTRANSACTIONTYPEID AS PLANTOBIZTRANSACTIONTYPEID,
            x. PLANTONUMBER               AS PLANTONUMBER,
            x. PLANTOITEMID               AS PLANTOITEMID,
            x. PLANTOSKUID                AS PLANTOSKUID,
            x. PLANTOQUANTITY             AS PLANTOQUANTITY,
            x. PLANTODESCRIPTION          AS PLANTODESCRIPTION,
            x. PRODUCTIONPLANDETAILID     AS PRODUCTIONPLANDETAILID,
            x. BATCHNUMBER                AS BATCHNUMBER,
            x. PERIODID                   AS PERIODID

            into #temp2

            FROM   #temp1 x
                    CROSS apply (SELECT Sum(y.Duration)Duration
                                FROM   #temp1 y
                                WHERE  y.MMSCHEDULEDATE = x.MMSCHEDULEDATE
                                        AND y.ROWNUMBER <= x.ROWNUMBER) xx  
                WHERE 1<>1 
";
                    // execute query
                    iGenericLazyLoadingFrameDAL.ExceuteQuery(Query, LoginDTO);

                    // Walks #temp1 row by row. Rows with a stored plan keep their own start and
                    // end. For other rows, xx.Duration is the running total of durations on the
                    // same schedule date up to this ROWNUMBER, so steps of 60 and 90 get start
                    // offsets 0 and 60 and ends at 60 and 150 minutes. Once a row exists,
                    // @enddateandtime holds the latest end already written. If the computed day is
                    // before that moment, for example day D at midnight against D 10:30, the row
                    // starts at 10:30 and ends its own duration later.
                    Query = @"DELETE FROM #temp2
           DECLARE @enddateandtime AS DATETIME
            SET @enddateandtime='01-Jan-1899'
            DECLARE @ROWNUMBER AS INTEGER
            DECLARE @mmscheduleid INTEGER
            DECLARE CUR CURSOR LOCAL FOR
              SELECT DISTINCT ROWNUMBER,MMSCHEDULEID
              FROM   #temp1

            OPEN CUR

            FETCH NEXT FROM CUR INTO @ROWNUMBER, @mmscheduleid

            WHILE @@FETCH_STATUS = 0
              BEGIN
                  INSERT INTO #temp2
                  SELECT x.ROWNUMBER,x.MMSCHEDULEID AS MMSCHEDULEID,
                         x.DOCUMENTNUMBER AS DOCUMENTNUMBER,
                         x.DOCUMENTDATE AS DOCUMENTDATE,
                         x.ITEMID AS ITEMID,
                         x.ITEMCODE AS ITEMCODE,
                         x.ITEMNAME AS ITEMNAME,
                         x.SKUID AS SKUID,
                         x.SKUCODE AS SKUCODE,
                         x.SKUNAME AS SKUNAME,
                         x.PROCESSID AS PROCESSID,
                         x.PROCESSCODE AS PROCESSCODE,
                         x.PROCESSNAME AS PROCESSNAME,
                         x.LOCATIONTYPE AS LOCATIONTYPE,
                         x.PARTYBRANCHID AS PARTYBRANCHID,
                         x.PARTYBRANCHCODE AS PARTYBRANCHCODE,
                         x.PARTYBRANCHNAME AS PARTYBRANCHNAME,
                         x.SEQUENCENUMBER AS SEQUENCENUMBER,
                         x.RESOURCETYPEID AS RESOURCETYPEID,
                         x.RESOURCETYPECODE AS RESOURCETYPECODE,
                         x.RESOURCETYPENAME AS RESOURCETYPENAME,
                         x.MACHINETYPEID AS MACHINETYPEID,
                         x.MACHINETYPECODE AS MACHINETYPECODE,
                         x.MACHINETYPENAME AS MACHINETYPENAME,
                         x.RESOURCEID AS RESOURCEID,
                         x.RESOURCECODE AS RESOURCECODE,
                         x.RESOURCENAME AS RESOURCENAME,
                         x.MACHINEID AS MACHINEID,
                         x.MACHINECODE AS MACHINECODE,
                         x.MACHINENAME AS MACHINENAME,
                         x.DURATION AS DURATION,
                         x.RESOURCEPLANID AS RESOURCEPLANID,
                         x.PLANNUMBER AS PLANNUMBER,
                         x.PLANDATE AS PLANDATE,
                         x.REFERENCENUMBER AS REFERENCENUMBER,
                         x.REFERENCEDATE AS REFERENCEDATE,
                         x.OUID AS OUID,
                         x.BIZTRANSACTIONTYPEID AS BIZTRANSACTIONTYPEID,
                         x.OBJECTHEADERTYPEID AS OBJECTHEADERTYPEID,
                         x.OBJECTHEADERID AS OBJECTHEADERID,
                         x.OBJECTTYPEID AS OBJECTTYPEID,
                         x.OBJECTID AS OBJECTID,
                         x.ALLOCATIONID AS ALLOCATIONID,
                         x.SLNO AS SLNO,
                         x.WORKTYPEID AS WORKTYPEID,
                         x.EMPLOYEEID AS EMPLOYEEID,
                         x.CONTACTID AS CONTACTID,
                         x.USERID AS USERID,
                         x.USERGROUPID AS USERGROUPID,
                         x.ROLEID AS ROLEID,
                         x.DAYS AS DAYS,
                         x.MINUTES AS MINUTES,
                         CASE
                           WHEN X.RESOURCEPLANID<> 0 THEN x.STARTDATE
                           ELSE
                             CASE
                               WHEN (@enddateandtime = '01-Jan-1899' or Cast(Dateadd(minute, (xx.Duration - x.Duration ), Cast(x.STARTDATE AS DATETIME)) AS DATE)>=@enddateandtime  )   THEN Cast(Dateadd(minute, (xx.Duration - x.Duration ), Cast(x.STARTDATE AS DATETIME)) AS DATE)
                               ELSE Cast(@enddateandtime AS DATE)
                             END
                         END                           AS STARTDATE,
                         CASE
                           WHEN X.RESOURCEPLANID<> 0 THEN x. STARTTIME
                           ELSE
                             CASE
                               WHEN (@enddateandtime = '01-Jan-1899' or Cast(Dateadd(minute, (xx.Duration - x.Duration ), Cast(x.STARTDATE AS DATETIME)) AS DATE)>=@enddateandtime  )  THEN
                                 CASE
                                   WHEN(xx.Duration - x.Duration ) > 1440 THEN(xx.Duration - x.Duration )%1440
                                   ELSE(xx.Duration - x.Duration )
                                 END
                               ELSE  Datediff(minute, Cast(@enddateandtime AS DATE), @enddateandtime)
                             END
                         END                           AS STARTTIME,
                         CASE
                           WHEN X.RESOURCEPLANID<> 0 THEN x. ENDDATE
                           ELSE
                             CASE
                               WHEN (@enddateandtime = '01-Jan-1899' OR Cast(Dateadd(MINUTE, (xx.Duration ), Cast(x.STARTDATE AS DATETIME)) AS DATE)>=@enddateandtime) THEN Cast(Dateadd(MINUTE, (xx.Duration ), Cast(x.STARTDATE AS DATETIME)) AS DATE)
                               ELSE Cast(Dateadd(MINUTE, (x.Duration ), Cast(@enddateandtime AS DATETIME)) AS DATE)
                             END
                         END                           AS ENDDATE,
                         CASE
                           WHEN X.RESOURCEPLANID<> 0 THEN x. ENDTIME
                           ELSE
                             CASE
                               WHEN (@enddateandtime = '01-Jan-1899' OR Cast(Dateadd(MINUTE, (xx.Duration ), Cast(x.STARTDATE AS DATETIME)) AS DATE)>=@enddateandtime)  THEN
                                 CASE
                                   WHEN xx.Duration > 1440 THEN xx.Duration%1440
                                   ELSE xx.Duration
                                 END
                               ELSE Datediff(minute, Cast(Dateadd(MINUTE, (x.Duration ), Cast(@enddateandtime AS DATETIME)) AS DATE), Cast(Dateadd(MINUTE, (x.Duration), Cast(@enddateandtime AS DATETIME)) AS DATETIME))
                             END
                         END                           AS ENDTIME,
                         x. ACTUALDAYS AS ACTUALDAYS,
                         x.ACTUALMINUTES AS ACTUALMINUTES,
                         x.ACTUALSTARTDATE AS ACTUALSTARTDATE,
                         x.ACTUALSTARTTIME AS ACTUALSTARTTIME,
                         x.ACTUALENDDATE AS ACTUALENDDATE,
                         x.ACTUALENDTIME AS ACTUALENDTIME,
                         x.POSTEDCOST AS POSTEDCOST,
                         x.POSTEDVALUE AS POSTEDVALUE,
                         x.TASKSTATUS AS TASKSTATUS,
                         x.STATUS AS STATUS,
                         x.PARTICULARS AS PARTICULARS,
                         x.RESOURCELEVEL AS RESOURCELEVEL,
                         x.RESOURCEMARK AS RESOURCEMARK,
                         x.RESOURCESEQUENCE AS RESOURCESEQUENCE,
                         x.PARALLELNUMBER AS PARALLELNUMBER,
                         x.PLANTOBIZTRANSACTIONTYPEID AS PLANTOBIZTRANSACTIONTYPEID,
                         x.PLANTONUMBER AS PLANTONUMBER,
                         x.PLANTOITEMID AS PLANTOITEMID,
                         x.PLANTOSKUID AS PLANTOSKUID,
                         x.PLANTOQUANTITY AS PLANTOQUANTITY,
                         x.PLANTODESCRIPTION AS PLANTODESCRIPTION,
                         x.PRODUCTIONPLANDETAILID AS PRODUCTIONPLANDETAILID,
                         x.BATCHNUMBER AS BATCHNUMBER,
                         x.PERIODID AS PERIODID
                  FROM   #temp1 x
                         CROSS apply(SELECT Sum(y.Duration) Duration
                                      FROM   #temp1 y
                                      WHERE  y.MMSCHEDULEDATE = x.MMSCHEDULEDATE
                                             AND y.ROWNUMBER <= x.ROWNUMBER) xx
                  WHERE  x.MMscheduleid = @mmscheduleid
                       AND x.ROWNUMBER = @ROWNUMBER
                  SELECT @enddateandtime = Max(Dateadd(MINUTE, endtime, Cast(enddate AS DATETIME)))
                  FROM   #temp2

                  FETCH NEXT FROM CUR INTO @ROWNUMBER,@mmscheduleid
              END

            CLOSE CUR

            DEALLOCATE CUR 
";
                    // execute query
                    iGenericLazyLoadingFrameDAL.ExceuteQuery(Query, LoginDTO);

                    // Returns the finished process rows in ROWNUMBER order. A missing resource id
                    // comes back as -1.
                    Query = @"SELECT x. MMSCHEDULEID               AS MMSCHEDULEID,
            x. DOCUMENTNUMBER             AS DOCUMENTNUMBER,
            x. DOCUMENTDATE               AS DOCUMENTDATE,
            x. ITEMID                     AS ITEMID,
            x. ITEMCODE                   AS ITEMCODE,
            x. ITEMNAME                   AS ITEMNAME,
            x. SKUID                      AS SKUID,
            x. SKUCODE                    AS SKUCODE,
            x. SKUNAME                    AS SKUNAME,
            x. PROCESSID                  AS PROCESSID,
            x. PROCESSCODE                AS PROCESSCODE,
            x. PROCESSNAME                AS PROCESSNAME,
            x. LOCATIONTYPE               AS LOCATIONTYPE,
            x. PARTYBRANCHID              AS PARTYBRANCHID,
            x. PARTYBRANCHCODE            AS PARTYBRANCHCODE,
            x. PARTYBRANCHNAME            AS PARTYBRANCHNAME,
            x. SEQUENCENUMBER             AS SEQUENCENUMBER,
            x. RESOURCETYPEID             AS RESOURCETYPEID,
            x. RESOURCETYPECODE           AS RESOURCETYPECODE,
            x. RESOURCETYPENAME           AS RESOURCETYPENAME,
            x. MACHINETYPEID              AS MACHINETYPEID,
            x. MACHINETYPECODE            AS MACHINETYPECODE,
            x. MACHINETYPENAME            AS MACHINETYPENAME,
            ISNULL(x. RESOURCEID ,-1)     AS RESOURCEID,
            x. RESOURCECODE               AS RESOURCECODE,
            x. RESOURCENAME               AS RESOURCENAME,
            x. MACHINEID                  AS MACHINEID,
            x. MACHINECODE                AS MACHINECODE,
            x. MACHINENAME                AS MACHINENAME,
            x. DURATION                   AS DURATION,
            x. RESOURCEPLANID             AS RESOURCEPLANID,
            x. PLANNUMBER                 AS PLANNUMBER,
            x. PLANDATE                   AS PLANDATE,
            x. REFERENCENUMBER            AS REFERENCENUMBER,
            x. REFERENCEDATE              AS REFERENCEDATE,
            x. OUID                       AS OUID,
            x. BIZTRANSACTIONTYPEID       AS BIZTRANSACTIONTYPEID,
            x. OBJECTHEADERTYPEID         AS OBJECTHEADERTYPEID,
            x. OBJECTHEADERID             AS OBJECTHEADERID,
            x. OBJECTTYPEID               AS OBJECTTYPEID,
            x. OBJECTID                   AS OBJECTID,
            x. ALLOCATIONID               AS ALLOCATIONID,
            x. SLNO                       AS SLNO,
            x. WORKTYPEID                 AS WORKTYPEID,
            x. EMPLOYEEID                 AS EMPLOYEEID,
            x. CONTACTID                  AS CONTACTID,
            x. USERID                     AS USERID,
            x. USERGROUPID                AS USERGROUPID,
            x. ROLEID                     AS ROLEID,
            x. DAYS                       AS DAYS,
            x. MINUTES                    AS MINUTES,
            x. STARTDATE                  AS STARTDATE,
            x.STARTTIME                   AS STARTTIME,
            x. ENDDATE                    AS ENDDATE,
            x.ENDTIME                     AS ENDTIME,
 
 
            x. ACTUALDAYS                 AS ACTUALDAYS,
            x. ACTUALMINUTES              AS ACTUALMINUTES,
            x. ACTUALSTARTDATE            AS ACTUALSTARTDATE,
            x. ACTUALSTARTTIME            AS ACTUALSTARTTIME,
            x. ACTUALENDDATE              AS ACTUALENDDATE,
            x. ACTUALENDTIME              AS ACTUALENDTIME,
            x. POSTEDCOST                 AS POSTEDCOST,
            x. POSTEDVALUE                AS POSTEDVALUE,
            x. TASKSTATUS                 AS TASKSTATUS,
            x. STATUS                     AS STATUS,
            x. PARTICULARS                AS PARTICULARS,
            x. RESOURCELEVEL              AS RESOURCELEVEL,
            x. RESOURCEMARK               AS RESOURCEMARK,
            x. RESOURCESEQUENCE           AS RESOURCESEQUENCE,
            x. PARALLELNUMBER             AS PARALLELNUMBER,
            x. PLANTOBIZTRANSACTIONTYPEID AS PLANTOBIZTRANSACTIONTYPEID,
            x. PLANTONUMBER               AS PLANTONUMBER,
            x. PLANTOITEMID               AS PLANTOITEMID,
            x. PLANTOSKUID                AS PLANTOSKUID,
            x. PLANTOQUANTITY             AS PLANTOQUANTITY,
            x. PLANTODESCRIPTION          AS PLANTODESCRIPTION,
            x. PRODUCTIONPLANDETAILID     AS PRODUCTIONPLANDETAILID,
            x. BATCHNUMBER                AS BATCHNUMBER,
            x. PERIODID                   AS PERIODID

            FROM   #temp2 x order by x.ROWNUMBER 
";

                    // Reads every process row, with -1, -1 instead of the caller's paging. This
                    // must run on the session that created #temp2, because the temp table exists
                    // only there.
                    IndnetPlanSheetPorcessDTOs = iGenericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession<IndnetPlanSheetPorcessDTO>(Query, LoginDTO, -1, -1);
                    // Fills each schedule row on the current page from the process rows that share
                    // its MMSCHEDULEID.
                    for(int i=0; i < IndentPlanSheetDTOs.Count;i++)
                    {
                        // FindAll keeps the ROWNUMBER order of the source list, so index 0 is the
                        // earliest step and the last index is the latest step for this schedule.
                        List<IndnetPlanSheetPorcessDTO> PlanPorocess = IndnetPlanSheetPorcessDTOs.FindAll(delegate(IndnetPlanSheetPorcessDTO DTO) { return DTO.MMSCHEDULEID==IndentPlanSheetDTOs[i].MMScheduleId; });
                        // Assigned before the count check. FindAll returns an empty list when
                        // nothing matches, so a schedule with no steps gets an empty list rather
                        // than null.
                        IndentPlanSheetDTOs[i].IndnetPlanSheetPorcessDTOs = PlanPorocess;
                        if (PlanPorocess.Count==0)
                        {
                            // With no process rows, the window, duration and sequence computed by
                            // the schedule query are left unchanged.
                            continue;
                        }
                        if(PlanPorocess.Count==1)
                        {
                            // The window and times of the single step replace the values computed
                            // from the detail's applicable range.
                            IndentPlanSheetDTOs[i].ApplicableFrom = PlanPorocess[0].STARTDATE;
                            IndentPlanSheetDTOs[i].ApplicableStartTime = Convert.ToInt32(PlanPorocess[0].STARTTIME);
                            IndentPlanSheetDTOs[i].ApplicableTo = PlanPorocess[0].ENDDATE;
                            IndentPlanSheetDTOs[i].ApplicableToTime = Convert.ToInt32(PlanPorocess[0].ENDTIME);
                            // Dates and minute offsets are combined into points in time, so
                            // STARTDATE D with STARTTIME 570 becomes D at 09:30.
                            DateTime strt = PlanPorocess[0].STARTDATE.AddMinutes(Convert.ToInt32(PlanPorocess[0].STARTTIME));
                            DateTime end = PlanPorocess[0].ENDDATE.AddMinutes(Convert.ToInt32(PlanPorocess[0].ENDTIME));
                            // The Days, Hours and Minutes parts of the span add up to whole
                            // minutes, and seconds are dropped. From D 09:30 to D+1 01:00 the span
                            // is 0*1440 + 15*60 + 30 = 930.
                            IndentPlanSheetDTOs[i].ActualDuration = (end - strt).Days * 1440 + (end - strt).Hours * 60 + (end - strt).Minutes;
                            // -1 is what #temp1 gives when there is no stored resource plan
                            // sequence. In that case the ROW_NUMBER value from the schedule query
                            // stays.
                            if (PlanPorocess[0].SEQUENCENUMBER!=-1)
                            {
                                IndentPlanSheetDTOs[i].SequenceNumber = PlanPorocess[0].SEQUENCENUMBER;
                            }
                        }
                        else
                        {
                            // With several steps, the window runs from the first step's start to
                            // the last step's end in ROWNUMBER order.
                            if (PlanPorocess.Count > 1)
                            {
                                IndentPlanSheetDTOs[i].ApplicableFrom = PlanPorocess[0].STARTDATE;
                                IndentPlanSheetDTOs[i].ApplicableStartTime = Convert.ToInt32(PlanPorocess[0].STARTTIME);
                                // The last element gives the end of the window, because the list
                                // is in ROWNUMBER order.
                                IndentPlanSheetDTOs[i].ApplicableTo = PlanPorocess[PlanPorocess.Count - 1].ENDDATE;
                                IndentPlanSheetDTOs[i].ApplicableToTime = Convert.ToInt32(PlanPorocess[PlanPorocess.Count - 1].ENDTIME);
                                DateTime strt = PlanPorocess[0].STARTDATE.AddMinutes(Convert.ToInt32(PlanPorocess[0].STARTTIME));
                                DateTime end = PlanPorocess[PlanPorocess.Count - 1].ENDDATE.AddMinutes(Convert.ToInt32(PlanPorocess[PlanPorocess.Count - 1].ENDTIME));
                                // Same minute arithmetic as the single-step case, applied from the
                                // first start to the last end.
                                IndentPlanSheetDTOs[i].ActualDuration = (end - strt).Days * 1440 + (end - strt).Hours * 60 + (end - strt).Minutes;
                                // Only the first step's stored sequence can replace the schedule's
                                // number; later steps are not consulted.
                                if (PlanPorocess[0].SEQUENCENUMBER != -1)
                                {
                                    IndentPlanSheetDTOs[i].SequenceNumber = PlanPorocess[0].SEQUENCENUMBER;
                                }
                            }
                        }
                    }
                }
                 // LINQ OrderBy is stable, so rows with equal SequenceNumber keep the order the
                 // query returned. In the 3 or 4 branch, the select list has no SequenceNumber
                 // column, so the query supplies no sort key there.
                 IndentPlanSheetDTOs=IndentPlanSheetDTOs.OrderBy(x => x.SequenceNumber).ToList();
                // Committed only after every statement and the in-memory matching have succeeded,
                // so a failure anywhere above ends in the rollback instead.
                iGenericLazyLoadingFrameDAL.Commit();
                return IndentPlanSheetDTOs;
            }
            catch (Exception ex)
            {

                // Null when the failure happened before the DAL was built, for example while
                // reading criteria or LoginDTO.
                if (iGenericLazyLoadingFrameDAL != null)
                {
                    // Rolls back the work done through the DAL before the exception goes back to
                    // the caller.
                    iGenericLazyLoadingFrameDAL.Rollback();
                }
                // Passes the original exception object to the caller after the rollback.
                throw ex;
            }
            finally
            {
                Query = null;
                // Drops the local reference to the DAL once the try or catch has finished with it.
                iGenericLazyLoadingFrameDAL = null;

                 // The return value was already evaluated before this block runs, so clearing the
                 // local does not affect the list the caller receives.
                 IndentPlanSheetDTOs=null;
            }
        }
        #endregion
    }
}
