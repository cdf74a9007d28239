/*
 * Turns open indent detail lines into work orders, one per group of lines sharing manufacturing
 * date, sequence set, item and size, and schedules each routing step against work-center capacity.
 * GenerateCatgeoryWiseWO runs a chain of SQL statements through one GlobalDAL, each reading temp
 * tables left by the earlier ones: open indent quantities, routing-step lines with required
 * minutes, a 100-day availability table, then a cursor that allots minutes day by day. The
 * scheduled lines and daily allotments are read back as DTOs, each group is built into indents and
 * saved as a work order, and its source indent details are stamped as used. All of it commits at
 * the end or rolls back on any exception.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;

using TalraVia.DTO.Item;
using TalraVia.DTO.Indent;
using Evrenia.MMBLL.Indent;
using TalraVia.DTO.Routing;

#endregion

namespace Evrenia.MMBLL.Item
{
    public partial class ItemBLL : IItemBLL
    {
        /// <summary>
        /// Builds SQL filter clauses from the first criteria section, then runs the temp-table and
        /// scheduling statements. For each COMBINESLNO group it builds and saves a work order and
        /// stamps the consumed TMMDETAIL rows. It returns a fixed message only after the final
        /// commit. Paging arguments FirstNumber and MaxResult are not read; the select calls below
        /// pass -1 for both.
        /// </summary>
        public string GenerateCatgeoryWiseWO(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            string StrQuery = "";
            IGenericLazyLoadingFrameDAL GlobalDAL = null;
            List<RoutingCategorywiseDTO> routingCategorywiseDTOs = null;
            List<RoutingCategorywiseResourceDTO> routingCategorywiseResources = null;
            List<ListItemDTO> ListItemDTOInput = new List<ListItemDTO>();
            List<IndentDTO> indentDTOsNew = new List<IndentDTO>();
            List<RoutingCategorywiseDTO> UniqueRoutingCategorywiseDTOs = null;
            List<RoutingCategorywiseDTO> FilteredRouting = null;
            IIndentBLL indentBLL = new IndentBLL();

            // Despite its name, this string gathers every optional filter, not only the
            // transaction-type one. It replaces :innerreplace in the first query.
            string PrmBizTransactionTypeIdClause_Indent = "";

            ICommonFunctionFrameDAL commonFunction = new CommonFunctionFrameDAL();
            try
            {
                // Created inside the try, so the catch rolls back only when a DAL exists. Every
                // statement, read and save below goes through this one instance, and the temp
                // tables depend on that.
                GlobalDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                string PrmBizTransactionTypeId = "";
                string PrmPeriodFromDate = "";
                string PrmPeriodToDate = "";

                string PrmItemId = "";
                string PrmSKUID = "";
                string PrmDocumentId = "";

                // Only a null CriteriaDTO is rejected here. SectionCriteriaList must still hold at
                // least one section, because the loop indexes element 0.
                if (CriteriaDTO == null) { throw new NotFoundException(ExceptionMessages.UNID0077); }
                // Only the first section's attributes are read. If a field name appears twice, the
                // later value overwrites the earlier one.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {
                    // Both sides are lowercased, so the field-name match ignores case. For
                    // example, "bizTRANSACTIONtypeid" still matches.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "BizTransactionTypeId".ToLower())
                    {
                        // The raw value goes through ToIdList, which keeps only comma-separated
                        // tokens that parse as integers. If no token is valid, the result is ""
                        // and the filter is skipped further down.
                        PrmBizTransactionTypeId = ToIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));
                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "PeriodFromDate".ToLower())
                    {
                        // The epoch number is turned into a date by commonFunction.FromEpoch. It
                        // is then written as day, abbreviated month name and year, and later
                        // quoted as a literal compared with IA.DOCUMENTDATE.
                        PrmPeriodFromDate = commonFunction.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd-MMM-yyyy");
                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "PeriodToDate".ToLower())
                    {
                        PrmPeriodToDate = commonFunction.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd-MMM-yyyy");
                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ItemId".ToLower())
                    {
                        PrmItemId = ToIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));
                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "SKUId".ToLower())
                    {
                        PrmSKUID = ToIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));
                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "DocumentId".ToLower())
                    {
                        PrmDocumentId = ToIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));
                    }

                }
                // Each non-empty parameter appends one "and ..." line, so all supplied filters
                // combine with AND and an empty one adds nothing. For example, PrmItemId "5,7"
                // adds "and IB.ITEMID in (5,7)".
                if (PrmBizTransactionTypeId != "")
                {
                    PrmBizTransactionTypeIdClause_Indent = PrmBizTransactionTypeIdClause_Indent + "  and   IA.BIZTRANSACTIONTYPEID in (" + PrmBizTransactionTypeId + ")\r\n";
                }

                if (PrmPeriodFromDate != "")
                {
                    PrmBizTransactionTypeIdClause_Indent = PrmBizTransactionTypeIdClause_Indent + "  and   IA.DOCUMENTDATE >='" + PrmPeriodFromDate + "'\r\n";
                }
                if (PrmPeriodToDate != "")
                {
                    PrmBizTransactionTypeIdClause_Indent = PrmBizTransactionTypeIdClause_Indent + " and    IA.DOCUMENTDATE <='" + PrmPeriodToDate + "'\r\n";
                }
                if (PrmItemId != "")
                {
                    PrmBizTransactionTypeIdClause_Indent = PrmBizTransactionTypeIdClause_Indent + "   and   IB.ITEMID in (" + PrmItemId + ")\r\n";
                }
                if (PrmSKUID != "")
                {
                    PrmBizTransactionTypeIdClause_Indent = PrmBizTransactionTypeIdClause_Indent + " and     IB.SKUID in (" + PrmSKUID + ")\r\n";
                }
                if (PrmDocumentId != "")
                {
                    PrmBizTransactionTypeIdClause_Indent = PrmBizTransactionTypeIdClause_Indent + " and     IA.DOCUMENTID  in (" + PrmDocumentId + ")\r\n";
                }

                #region query

                // Collects open indent details into #TEMPINDENT. The quantity is the actual
                // quantity minus what TDOCUMENTPEGGING has already pegged against the detail. Only
                // rows with a positive remainder and USEDDOCUMENTID = -1 are kept, which is how
                // rows stamped at the end of a run drop out of later runs. GRACEDAYS is carried as
                // SEQUENCESET, and MFGDATE becomes the earliest plan start.
                StrQuery = @" SELECT IB.DOCUMENTDETAILID,
                --  IA.DOCUMENTDATE, 
                CONVERT(DATE, ib.MFGDATE)                            MFGDATE,--startdate of the item  
                ib.GRACEDAYS                                         SEQUENCESET,
                IB.ITEMID, 
                IB.SIZESETDETAILID, 
                IB.D1, 
                IB.D2, 
                IB.D3, 
                IB.D4, 
                IB.D5, 
                --changed 
                ( IB.ACTUALQUANTITY - Isnull(sdp.SourceAlloted, 0) ) actualquantity 
                --changed 
                INTO   #TEMPINDENT 
                FROM   TMMHEAD IA, 
                TMMDETAIL IB 
                OUTER apply (SELECT Sum(peggedquantity) SourceAlloted 
                             FROM   TDOCUMENTPEGGING DP 
                             WHERE  DP.SOURCEOBJECTHEADERID = ib.DOCUMENTID 
                                    AND DP.SOURCEOBJECTID = ib.documentdetailid 
                                    AND dp.SOURCEOBJECTHEADERTYPEID = -1899997952 --tmmhead 
                            ) SDP, 
                MBIZTRANSACTIONTYPE IBT 
                WHERE  1 = 1 
                AND IA.DOCUMENTID = IB.DOCUMENTID 
                AND IA.BIZTRANSACTIONTYPEID = IBT.BIZTRANSACTIONTYPEID 
                AND IBT.BIZTRANSACTIONCLASSID IN ( -1499999999 ) --MAT INDENT 
                AND IA.OUID = :ouid 
                AND IB.USEDDOCUMENTID=-1   --temp comment 
                AND ( IB.ACTUALQUANTITY - Isnull(sdp.SourceAlloted, 0) ) > 0 
                --AND IA.DOCUMENTDATE >= @DOCFROMDATE 
                -- and   IB.ITEMID in (-1499999991)  -- temp 
                --AND ib.documentdetailid IN ( -1499996072, -1499996069 )  
                :innerreplace
";

                // The placeholders are replaced as plain text: the work OU id becomes a numeric
                // literal and the filter block is appended after the fixed WHERE conditions.
                StrQuery = StrQuery.Replace(":ouid", LoginDTO.WorkOUId.ToString());
                StrQuery = StrQuery.Replace(":innerreplace", PrmBizTransactionTypeIdClause_Indent);

                // Creates #TEMPINDENT, which the next statement reads. The statements must keep
                // this order on the same GlobalDAL.
                GlobalDAL.ExceuteQuery(StrQuery, LoginDTO);

                // Expands each indent row into one line per routing step in #tempindentline.
                // COMBINESLNO is a dense rank over mfgdate, SequenceSet, item and size, so each
                // distinct combination is one group and later one work order. INSLNO numbers steps
                // inside the group by SLNO, and PREINSLNO is INSLNO - 1. DOCUMENTDETAILIDS is a
                // comma list built with FOR XML PATH; Stuff drops the leading comma. For example,
                // details 11 and 12 give "11,12".
                StrQuery = @"SELECT Row_number() OVER (ORDER BY A.ITEMID, A.SIZESETDETAILID, SKUSD.SLNO)                                                    lineid,
                --A.DOCUMENTDATE,
                a.mfgdate,
                a.SequenceSet,
                Dense_rank() OVER (ORDER BY A.mfgdate, a.SequenceSet, A.ITEMID, A.SIZESETDETAILID)                                      COMBINESLNO,
                Row_number() OVER ( PARTITION BY A.mfgdate, a.SequenceSet, A.ITEMID, A.SIZESETDETAILID ORDER BY SKUSD.SLNO)             INSLNO,
                ( ( Row_number() OVER ( PARTITION BY A.mfgdate, a.SequenceSet, A.ITEMID, A.SIZESETDETAILID ORDER BY SKUSD.SLNO) ) - 1 ) PREINSLNO,
                A.ITEMID,
                SKUSD.SLNO,
                SKUSD.FILTERTYPE,
                S.SKUID,
                S.SKUNAME,
                A.SIZESETDETAILID,
                SSD.SIZEVALUE,
                S.D1                                                                                                                    L,
                S.D2                                                                                                                    W,
                Sum(A.ACTUALQUANTITY)                                                                                                   QUANTITY,
                --CHECK (LEADTIMEUOM IN (0,1,2,3,4)), --0SEC ,1.MTS, 2.HOURS,3.DAYS, 4. WEEKS
                Sum(CASE
                      WHEN r.LEADTIMEUOM = 3 THEN --DAYS
                        CASE
                          WHEN r.LOCATIONTYPE IN ( 0 )
                               AND r.WORKCENTERID <> -1 THEN -- INHOUSE AND WC BASED 
                        ( r.fixedleadtime + ( ( r.processingleadtime / r.leadtimelotsize ) * ca.REQQTY ) ) * w.WORKINGMINUTES
                          ELSE ( r.MANUFACTURINGLEADTIME * 1 * 24 * 60 ) --REQQTY changed to 1 as SC will be fixed time
                        END
                      WHEN r.LEADTIMEUOM = 1 THEN --MINUTES
                    ( r.fixedleadtime + ( ( r.processingleadtime / r.leadtimelotsize ) * ca.REQQTY ) )
                      WHEN r.LEADTIMEUOM = 0 THEN --SECONDS 
                    ( r.fixedleadtime / 60 + ( ( ( r.processingleadtime / 60 ) / r.leadtimelotsize ) * ca.REQQTY ) )
                    END)                                                                                                                AS REQUIREDminutes,
                R.PROCESSID,
                R.WORKCENTERID,
                R.ROUTINGDETAILID,
                DOCUMENTDETAILIDS = Stuff ((SELECT ',' + Cast(IA.DOCUMENTDETAILID AS VARCHAR(max))
                                            FROM   #TEMPINDENT IA
                                            WHERE  IA.ITEMID = A.ITEMID
                                                   AND ia.sequenceset = a.sequenceset
                                                   AND IA.SIZESETDETAILID = A.SIZESETDETAILID
                                                   AND S.D1 = ( CASE
                                                                  WHEN SKUSD.FILTERTYPE IN ( 0 ) THEN 0
                                                                  ELSE IA.D1
                                                                END )
                                                   AND S.D2 = ( CASE
                                                                  WHEN SKUSD.FILTERTYPE IN ( 0, 1 ) THEN 0
                                                                  ELSE IA.D2
                                                                END )
                                            FOR XML PATH ('')), 1, 1, ''),
                a.mfgdate                                                                                                               planstartdate,
                A.mfgdate                                                                                                               PLANENDDATE,
                0                                                                                                                       allotedDuration,
                Min(w.starttime)                                                                                                        starttime,
                Max(w.starttime)                                                                                                        endtime
                --breaktimes
                INTO   #tempindentline
                FROM   #TEMPINDENT A
                       CROSS apply (SELECT Sum(tA.ACTUALQUANTITY) REQQty
                                    FROM   #TEMPINDENT ta
                                    WHERE  ta.mfgdate = A.mfgdate
                                           AND ta.itemid = a.ITEMID
                                           AND ta.sizesetdetailid = a.SIZESETDETAILID
                                           AND ta.d1 = a.d1
                                           AND ta.d2 = a.d2
                                           AND ta.d3 = a.d3
                                           AND ta.d4 = a.d4
                                           AND ta.d5 = a.d5) ca,
                       MSIZESETDETAIL SSD,
                       MSKU S,
                       MITEM I,
                       MSKUSETTINGDETAIL SKUSD,
                       VWROUTINGforplan R,
                       mworkcenter w
                WHERE  A.ITEMID = I.ITEMID
                       AND I.SKUSETTINGID = SKUSD.SKUSETTINGID
                       AND A.SIZESETDETAILID = S.SIZEID
                       AND A.SIZESETDETAILID = SSD.SIZESETDETAILID
                       AND R.ROUTINGID = I.ROUTINGID
                       AND A.mfgdate BETWEEN R.FROMDATE AND R.TODATE
                       AND R.SLNO = SKUSD.SLNO
                       AND r.processid = skusd.processid
                       AND S.ITEMID = A.ITEMID
                       AND S.SIZEID = A.SIZESETDETAILID
                       AND S.PROCESSID = SKUSD.PROCESSID
                       AND S.D1 = ( CASE
                                      WHEN SKUSD.FILTERTYPE IN ( 0 ) THEN 0
                                      ELSE A.D1
                                    END )
                       AND S.D2 = ( CASE
                                      WHEN SKUSD.FILTERTYPE IN ( 0, 1 ) THEN 0
                                      ELSE A.D2
                                    END )
                       AND r.WORKCENTERID = w.WORKCENTERID

                GROUP  BY
                --A.DOCUMENTDATE,
                a.mfgdate,
                a.SequenceSet,
                A.ITEMID,
                S.SKUID,
                A.SIZESETDETAILID,
                SSD.SIZEVALUE,
                SKUSD.FILTERTYPE,
                S.SKUNAME,
                SKUSD.SLNO,
                S.D1,
                S.D2,
                R.PROCESSID,
                R.WORKCENTERID,
                R.ROUTINGDETAILID
";

                // REQUIREDminutes is summed per line from the routing lead times. For LEADTIMEUOM
                // 1 it is fixed + (processing / lot size) × REQQTY. For example, 10 + (2 / 1) × 50
                // = 110 minutes. UOM 0 divides both lead times by 60 first. UOM 3 either
                // multiplies by the work center's WORKINGMINUTES (in-house, work-center based) or
                // uses MANUFACTURINGLEADTIME × 1440. Plan dates start at mfgdate and
                // allotedDuration at 0, ready for the cursor.
                GlobalDAL.ExceuteQuery(StrQuery, LoginDTO);

                // Loads per-day work-center availability into #tempAvailability and adds working
                // columns. upto and nowupto (cumulative minus the day's balance) are the minutes
                // available on earlier days. nowbalance and nowcumulative start as copies and are
                // consumed by the cursor. For example, balances 300 and 400 give cumulative 300
                // and 700 and nowupto 0 and 300.
                StrQuery = @"SELECT a.*,
            (a.CumulativeBalanceMinutes - a.BalanceMinutes ) upto, 
            (a.CumulativeBalanceMinutes - a.BalanceMinutes ) nowupto,
            0 as NowAllotedDuration,
            a.BalanceMinutes  nowbalance,
            a.CumulativeBalanceMinutes nowcumulativE
            INTO   #tempAvailability
            FROM   dbo.Fnworkcenteravailability (-1, -1, '@fromdate', Dateadd(DAY, @plandays, '@fromdate')) a
";
                // The window runs from today's date to today plus @plandays, so capacity beyond
                // 100 days is not available for allotment.
                StrQuery = StrQuery.Replace("@fromdate", DateTime.Now.ToString("dd-MMM-yyyy"));
                StrQuery = StrQuery.Replace("@plandays", "100");

                GlobalDAL.ExceuteQuery(StrQuery, LoginDTO);

                // Holds the cursor's output: one row per line, work center and day with the
                // minutes allotted, the minutes already taken earlier that day, and start and end
                // times.
                StrQuery = @" CREATE TABLE #Tempindentinfo
            (
            lineid             INT,
            workcenterid       INT,
            calendardetailid   INT,
            Detaildate         DATE,
            AllotedDuration    INT,
            PreallotedDuration INT,
            STARTTIME          INT,
            ENDTIME            INT
             )
";
                GlobalDAL.ExceuteQuery(StrQuery, LoginDTO);

                // Walks the lines in COMBINESLNO then INSLNO order, so earlier steps of a group
                // are scheduled before later ones. For each line, from planstartdate onward, it
                // allots each day min(remaining, effective balance). Remaining is REQUIREDminutes
                // minus the nowupto gained since the start day, and the effective balance is cut
                // when the line's start time is later in the day than the free time. For example,
                // 500 required over days of 300 and 400 gives 300, then 200, then nothing.
                StrQuery = @"DECLARE @lineid INT
              DECLARE @workcenterid INT
              --set @workcenterid =  -1500000000
              DECLARE CUR CURSOR FOR
                SELECT a.lineid,
                a.workcenterid
                FROM   #tempindentline a
                WHERE  1 = 1
                ORDER BY a.COMBINESLNO, a.INSLNO

              OPEN CUR;

              FETCH NEXT FROM CUR INTO @lineid, @workcenterid

            WHILE ( @@FETCH_STATUS = 0 )
              BEGIN
            -- PRINT 'Scheduling for Line '
            INSERT #Tempindentinfo
                   (lineid,
             Workcenterid,
             calendardetailid,
             Detaildate,
             AllotedDuration,
             PreallotedDuration,
             STARTTIME,
             ENDTIME)
            SELECT lineid,
                   workcenterid,
                   calendardetailid,
                   detaildate,
                   AllotedDuration,
                   preallotedduration,
                   STARTTIME,
                   ( starttime + allotedduration ) ENDTIME
            FROM   (SELECT lineid,
                    a.workcenterid,
                    b.calendardetailid,
                    b.detaildate,
                    ( b.BalanceMinutes - b.nowbalance ) preallotedDuration,
                    CASE
                      WHEN a.planstartdate = b.detaildate
                           AND ( a.STARTTIME > ( b.starttime + ( b.BalanceMinutes - b.nowbalance ) ) ) THEN a.starttime
                      ELSE b.starttime + ( b.BalanceMinutes - b.nowbalance ) --start + preallocation
                    END                                 AS Starttime,
                             --  starttime - prev.process ready time  eg. shift starts at 8 and prev process ends at 10. 
                             --  then the current process can start only at 10.  so available minutes will be less by 2
                             --  if shiftstart < workstart then (workstart-shiftstart) cannot be used for this  process

                    CASE
                      WHEN a.planstartdate = b.detaildate
                           AND ( a.STARTTIME > ( b.starttime + ( b.BalanceMinutes - b.nowbalance ) ) ) THEN b.nowbalance - ( a.STARTTIME - ( b.starttime + ( b.BalanceMinutes - b.nowbalance ) ) )
                      ELSE b.nowbalance
                    END                                 AS effectivebalance,
                    --if balance required minutes <=0 
                    ( CASE
                        WHEN ( A.REQUIREDminutes - ( b.nowupto - Isnull(c.nowupto, 0) ) ) <= 0 THEN 0
                        ELSE
                      --when balance required is less than available for the day with start time condition 					   
                      ( CASE
                          WHEN ( A.REQUIREDminutes - ( b.nowupto - Isnull(c.nowupto, 0) ) ) <= (
                                                                                               -- required less than effectivebalance
                                                                                               CASE
                                                                                                 WHEN a.planstartdate = b.detaildate
                                                                                                      AND ( a.STARTTIME > ( b.starttime + ( b.BalanceMinutes - b.nowbalance ) ) ) THEN b.nowbalance - ( a.STARTTIME - ( b.starttime + ( b.BalanceMinutes - b.nowbalance ) ) )
                                                                                                 ELSE b.nowbalance
                                                                                               END ) THEN ( A.REQUIREDminutes - ( b.nowupto - Isnull(c.nowupto, 0) ) )
                          ELSE
                        --effectivebalance
                        ( CASE
                            WHEN a.planstartdate = b.detaildate
                                 AND ( a.STARTTIME > ( b.starttime + ( b.BalanceMinutes - b.nowbalance ) ) ) THEN b.nowbalance - ( a.STARTTIME - ( b.starttime + ( b.BalanceMinutes - b.nowbalance ) ) )
                            ELSE b.nowbalance
                          END )
                        END )
                      END )                             AllotedDuration
                    FROM   #tempindentline a
                    LEFT OUTER JOIN #tempAvailability c
                      ON ( a.WORKCENTERID = c.workcenterid
                           AND c.detaildate = a.planstartdate ),
                    #tempAvailability b
                    WHERE  a.lineid = @lineid
                    AND a.WORKCENTERID = b.workcenterid
                    AND b.detaildate >= a.Planstartdate)z
            WHERE  z.AllotedDuration <> 0

            UPDATE #tempAvailability
            SET    NowAllotedDuration = NowAllotedDuration + l.allotedduration,
                   nowbalance = ( nowbalance - l.AllotedDuration )
            FROM   #tempAvailability,
                   #Tempindentinfo L
            WHERE  L.lineid = @lineid
                   AND #tempAvailability.workcenterid = l.workcenterid
             AND #tempAvailability.detaildate = l.Detaildate
             AND l.AllotedDuration > 0

            UPDATE #tempAvailability
            SET    nowcumulative = Isnull(pre.cumulativebalance, 0),
                   nowupto = Isnull(pre.cumulativebalance, 0) - a.nowbalance
            FROM   #tempAvailability a
                   OUTER apply (SELECT Sum(l.nowbalance) cumulativebalance
                         FROM   #tempAvailability l
                         WHERE  l.workcenterid = @workcenterid
                                AND l.detaildate <= a.detaildate) pre
            WHERE  a.workcenterid = @workcenterid

            -- UPDATE FOR SAME LINE
            UPDATE #tempindentline
            SET    planstartdate = Isnull(p.planSTARTdate, '@fromdate'),
                   planenddate = Isnull(p.planenddate, '@fromdate'),
                   allotedDuration = Isnull(P.ALLOTEDDURATION, 0),
                   STARTTIME = Isnull(PT.STARTTIME, 0),
                   ENDTIME = Isnull(ET.ENDTIME, 0)
            FROM   #tempindentline
                   CROSS apply (SELECT Min(detaildate)      planstartdate,
                                Max(detaildate)      planenddate,
                                Sum(allotedduration) allotedduration
                         FROM   #Tempindentinfo L
                         WHERE  liNEID = @lineid
                                AND L.workcenterid = @workcenterid
                                AND l.AllotedDuration > 0) P
                   CROSS apply (SELECT Min(STARTTIME) starttime
                         FROM   #Tempindentinfo L
                         WHERE  liNEID = @lineid
                                AND L.Detaildate = P.planstartdate
                                AND L.workcenterid = @workcenterid) PT
                   CROSS apply (SELECT Max(ENDTIME) endtime
                         FROM   #Tempindentinfo L
                         WHERE  liNEID = @lineid
                                AND L.Detaildate = P.plaNENDdate
                                AND L.workcenterid = @workcenterid) ET
            WHERE  #tempindentline.LINEID = @LINEID

            --next line start date set   // now made as end of plan enddate, this may have to change lot wise end date
            UPDATE #tempindentline
            SET    planstartdate = CASE
                              WHEN Isnull(pt.endtime, 0) IN ( 0, 1440 ) THEN Dateadd(day, 1, Isnull(p.planenddate, '@fromdate'))
                              ELSE Isnull(p.planenddate, '@fromdate')
                            END,
            starttime = CASE
                          WHEN Isnull(pt.endtime, 0) IN ( 0, 1440 ) THEN 0
                          ELSE Isnull(pt.endtime, 0)
                        END
            FROM   #tempindentline
            CROSS apply (SELECT Max(detaildate) planenddate
                         FROM   #Tempindentinfo L
                         WHERE  lineid = @lineid
                                AND L.workcenterid = @workcenterid
                                AND l.AllotedDuration > 0) P
            CROSS apply (SELECT Max(endtime) endtime
                         FROM   #Tempindentinfo L
                         WHERE
                        --lineid = @lineid
                        --and 
                        L.workcenterid = @WORKCENTERID
                        AND l.Detaildate = p.planenddate) Pt,
            #tempindentline cu
            WHERE  #tempindentline.COMBINESLNO = cu.COMBINESLNO
            AND #tempindentline.ITEMID = CU.ITEMID
            AND CU.LINEID = @LINEID
            AND #tempindentline.inSLNO = ( cu.inslno + 1 )

            FETCH NEXT FROM CUR INTO @lineid, @workcenterid
            END

            CLOSE CUR

            DEALLOCATE CUR 
";

                // After allotting, the cursor subtracts the minutes from nowbalance, recomputes
                // nowcumulative and nowupto for that work center, and sets the line's plan dates,
                // duration and start and end times. @fromdate is replaced with today's date, the
                // fallback whenever a line got no allotment.
                StrQuery = StrQuery.Replace("@fromdate", DateTime.Now.ToString("dd-MMM-yyyy"));

                // The last update in the loop moves the next step of the same group (INSLNO + 1)
                // to start at the current line's end date and end time. An end time of 0 or 1440
                // rolls it to the next day at minute 0. The step therefore waits for the previous
                // one.
                GlobalDAL.ExceuteQuery(StrQuery, LoginDTO);

                StrQuery = @"select CAST(LINEID as INT) as LINEID,
            --DOCUMENTDATE,
            CAST(COMBINESLNO as INT)as COMBINESLNO,
            CAST(INSLNO as INT) as INSLNO,
            CAST(PREINSLNO as INT) as PREINSLNO,
            ITEMID,
            CAST(SLNO as INT) as SLNO,
            FILTERTYPE,
            SKUID,
            SKUNAME,
            SIZESETDETAILID,
            SIZEVALUE,
            L,
            W,
            QUANTITY,
            REQUIREDMINUTES,
            PROCESSID,
            WORKCENTERID,
            ROUTINGDETAILID,
            DOCUMENTDETAILIDS as DOCUMENTDETAILIDSS,
            PLANSTARTDATE,
            PLANENDDATE,
            ALLOTEDDURATION from #tempindentline order by Combineslno,lineid
";

                // Reads the scheduled lines back ordered by COMBINESLNO and lineid. The
                // "SameSession" call is needed because the temp tables exist only in this DAL's
                // session.
                routingCategorywiseDTOs = GlobalDAL.ExceuteSelectQuerySameSession<RoutingCategorywiseDTO>(StrQuery, LoginDTO, -1, -1);

                StrQuery = @"select CAST(LINEID as INT) as LINEID,
            WORKCENTERID,
            CALENDARDETAILID,
            DETAILDATE,
            ALLOTEDDURATION,
            PREALLOTEDDURATION,
            STARTTIME,
            ENDTIME
            from
            #tempindentINFO
";
                // Reads every per-day allotment row for all lines. The whole list is later passed
                // to each group's resource assignment.
                routingCategorywiseResources = GlobalDAL.ExceuteSelectQuerySameSession<RoutingCategorywiseResourceDTO>(StrQuery, LoginDTO, -1, -1);

                #endregion
                // Keeps the first line of each COMBINESLNO group as its representative. The query
                // ordering puts the lowest lineid of the group first.
                UniqueRoutingCategorywiseDTOs =
    (from RoutingCategorywiseDTO Current in routingCategorywiseDTOs
     group Current by new
     {
         Current.COMBINESLNO
     } into EmployeeRecords
     select EmployeeRecords.First()).ToList();

                // Each group gets fresh lists, so indents from one group never leak into another
                // group's save.
                for (int i = 0; i < UniqueRoutingCategorywiseDTOs.Count; i++)
                {
                    indentDTOsNew = new List<IndentDTO>();
                    ListItemDTOInput = new List<ListItemDTO>();
                    ListItemDTO listItemDTO = new ListItemDTO();
                    listItemDTO.ItemId = UniqueRoutingCategorywiseDTOs[i].ITEMID;
                    // The quantity, item and SKU come from the representative line only. The other
                    // steps of the group are passed separately as FilteredRouting.
                    listItemDTO.Quantity = Convert.ToDouble(UniqueRoutingCategorywiseDTOs[i].QUANTITY);
                    listItemDTO.SKUId = UniqueRoutingCategorywiseDTOs[i].SKUID;

                    listItemDTO.From = 0;
                    ListItemDTOInput.Add(listItemDTO);

                    // Collects every routing step of this group, which drives both the indent
                    // building and the later stamping of detail ids.
                    FilteredRouting = routingCategorywiseDTOs.FindAll(DTO => DTO.COMBINESLNO == UniqueRoutingCategorywiseDTOs[i].COMBINESLNO);

                    if (FilteredRouting.Count > 0)
                    {
                        // 0=processonlyonsku,1= sku and size,2= sku,size and color

                        indentDTOsNew = GetItemRoutingCategoryWise(ListItemDTOInput, FilteredRouting, LoginDTO);
                        // Attaches the day-by-day work-center allotments to the indents built from
                        // this group's routing steps.
                        indentDTOsNew = AssignIndentResoucreCategoryWise(indentDTOsNew, routingCategorywiseResources, LoginDTO);
                    }
                    else
                    {
                        throw new MethodNotAllowedException("There is no record found for that CombineSlno>>" + UniqueRoutingCategorywiseDTOs[i].COMBINESLNO); // Could not Find record for selected combineslno.                      
                    }

                    if (indentDTOsNew.Count > 0)
                    {
                        // GlobalDAL is passed in, so the save goes through the same DAL that is
                        // committed or rolled back below. A failure in any group undoes the groups
                        // saved before it.
                        string str = indentBLL.SaveWorkOrder(indentDTOsNew, LoginDTO, GlobalDAL, true);

                        // Every step line carries the group's detail id list, so the same
                        // TMMDETAIL rows may be stamped more than once. Stamping sets
                        // USEDDOCUMENTID to the row's own header document id, which excludes the
                        // rows from the first query on later runs.
                        for (int j = 0; j < FilteredRouting.Count; j++)
                        {
                            if (FilteredRouting[j].DOCUMENTDETAILIDSS != "")
                            {
                                StrQuery = @"UPDATE TMMDETAIL
            SET    USEDDOCUMENTID = TMMHEAD.DOCUMENTID
            FROM   TMMHEAD
            WHERE  TMMHEAD.DOCUMENTID = TMMDETAIL.DOCUMENTID
            AND    TMMDETAIL.DOCUMENTDETAILID IN (SELECT *
            FROM   Comma2row (':documentdetalid')) 
";
                                // The comma list is pasted into the text and split back into rows
                                // by Comma2row.
                                StrQuery = StrQuery.Replace(":documentdetalid", FilteredRouting[j].DOCUMENTDETAILIDSS);
                                GlobalDAL.ExceuteQuery(StrQuery, LoginDTO);
                            }
                        }

                    }
                }

                // Committed only after every group is saved and stamped; until then nothing done
                // through GlobalDAL is final.
                GlobalDAL.Commit();
                return "Indent Created..";
            }
            catch (Exception e)
            {
                // Any failure, including the "no record" exception, rolls back all groups and the
                // stamps before rethrowing.
                if (GlobalDAL != null) { GlobalDAL.Rollback(); }
                throw e;
            }
            finally
            {
                StrQuery = null;
                GlobalDAL = null;
                routingCategorywiseDTOs = null;
                routingCategorywiseResources = null;
                ListItemDTOInput = null;
                indentDTOsNew = null;
                UniqueRoutingCategorywiseDTOs = null;
                FilteredRouting = null;
                indentBLL = null;
            }
        }

        /// <summary>
        /// Splits on commas, trims each token, and keeps only tokens that parse as a 64-bit
        /// integer, joined back with commas. For example, " 5, x ,-7" becomes "5,-7". Null or empty
        /// input is returned unchanged, and input with no valid token becomes "".
        /// </summary>
        private static string ToIdList(string value)
        {
            if (string.IsNullOrEmpty(value)) { return value; }
            return string.Join(",", value.Split(',')
                .Select(Token => Token.Trim())
                .Where(Token => { long Number; return long.TryParse(Token, out Number); }));
        }


    }
}
