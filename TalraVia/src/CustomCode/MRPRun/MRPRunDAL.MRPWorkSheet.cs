/*
 * Builds a material-requirements worksheet for one or more MRP runs by running a chain of SQL
 * statements through one database helper, each reading the temporary table the previous one wrote.
 * Open allocations are first classified and given pending schedule quantities in #worksr, then
 * summed per item, SKU and date into #workdatewise, then joined with run requirements, on-hand
 * stock and safety stock over four consecutive period slots into #final. A copy, #final1, keeps
 * safety stock only on each item's first slot, and the last query carries the remaining balance
 * forward slot by slot to give net requirements. The Count flag swaps that last query for a row
 * count, and SanitizeIdList reduces comma-separated id lists to integer entries before they are
 * placed in the SQL text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using TalraVia.DTO.MRP;
using TalraVia.DTO.MRPRun;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;

namespace TalraVia.CustomCode.MRPRun
{
    public partial class MRPRunDAL : IMRPRunDAL
    {
        #region Searching====================================================================================

       
        /// <summary>
        /// Reads its filters only from the first criteria section, validates them, and then runs
        /// the staged statements in a fixed order, because each statement depends on temp tables
        /// that earlier ones created. FirstNumber and MaxResult affect only the final typed read.
        /// Count selects the branch that ends in a count(*) query instead of the worksheet select.
        /// </summary>
        public IList<MrpRunShortageReportDTO> GetMRPWorkSheet(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {

            // Used both to turn epoch criteria values into date strings and to fill the :name
            // placeholders in each SQL text.
            ICommonFunctionFrameDAL cofd = new CommonFunctionFrameDAL();
            // One instance carries every stage. SQL Server # tables live only as long as the
            // session that created them, so later statements can see earlier tables only through
            // that session.
            IGenericLazyLoadingFrameDAL genericLazyLoadingFrameDAL = null;
            try
            {
                // Stays empty until one branch appends its last statement. That same text is run
                // inside the branch and read again as the method's result.
                string finalquery = "";
                string query1 = "";
                string query2 = "";string query3 = "";string query4 = "";
                string query5 = "";
                string query6 = "";
                string mrpRunId = "";
                string FromDate = "";
                string ToDate = "";
                int TypeId = 0;
                string ourceIdString = "";
                string ItemIdString = "";
                // These fragments stay empty unless an itemid criterion is present, and the empty
                // text is what their placeholders receive in that case.
                string innerItemId = "";
                string openingItemId = "";
                string mrpId = "";
                // Rejected before any query work with UNID0179, the same message used when mrpId
                // is missing.
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0179);
                }
                // Field names are lower-cased before comparison, so "MRPRunId" and "mrprunid" both
                // match. A single-valued field that appears twice keeps its last value.
                for (int k = 0; k < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; k++)
                {

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldName.ToLower() == "mrprunid")
                    {
                        // Run ids may be a comma list, so '7, 9,x' becomes '7,9' and is used
                        // inside in(:mrprunid). If no entry is numeric the result is empty, and
                        // the check below throws UNID0187.
                        mrpRunId = SanitizeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldValue));
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldName.ToLower() == "mrpid")
                    {
                        // Taken as given without sanitizing. It only has to be non-empty to pass
                        // the check below.
                        mrpId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldValue);
                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldName.ToLower() == "type")
                    {
                        // A non-numeric value makes Convert.ToInt32 throw, and the catch block
                        // rethrows that exception.
                        TypeId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldName.ToLower() == "ouid")
                    {
                        ourceIdString = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldValue);

                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldName.ToLower() == ("itemid".ToLower()))
                    {
                        ItemIdString = SanitizeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldValue));
                        // Each itemid entry appends another "and ... in(...)" clause to all three
                        // fragments. With repeated entries, a row must appear in every list.
                        innerItemId = innerItemId + " and  c.ITEMID in(" + ItemIdString + ")";
                        openingItemId = openingItemId + " and  PLANITEMID in(" + ItemIdString + ")";
                        query6 = query6 + " and a.ITEMID in(" + ItemIdString + ")";
                    }


                    // The value is read as an Int64 epoch and formatted as yyyy/MM/dd. It fills
                    // the quoted ':todate' in query1, which is the cutoff on schedule or pending
                    // date.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldName.ToLower() == "periodtodate")
                    {
                        //To Date
                        ToDate = cofd.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldValue)).ToString("yyyy/MM/dd");
                    }
                    // FromDate picks the first of the four period slots in query3, as the
                    // sub-period that contains it, and also sets the lower bound on
                    // c.requiredperiod.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldName.ToLower() == "periodfromdate")
                    {
                        //From Date
                        FromDate = cofd.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldValue)).ToString("yyyy/MM/dd");
                    }

                }
                // Throws UNID0078 when the criteria carry no sections.
                if (CriteriaDTO.SectionCriteriaList.Count == 0)
                {

                    throw new NotFoundException(ExceptionMessages.UNID0078);
                }
                // Both a run id and an MRP id are required, and the two checks throw different
                // messages.
                if (mrpRunId=="")
                {

                    throw new NotFoundException(ExceptionMessages.UNID0187);
                }
                if (mrpId == "")
                {

                    throw new NotFoundException(ExceptionMessages.UNID0179);
                }
                // Created only after all validation has passed, so rejected criteria never open a
                // database helper.
                genericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Both branches build the same temp tables. They differ only in the last
                // statement, and only the worksheet branch orders #final by item code and slot.
                if (!Count)
                {
                    // Writes #worksr with one row per open allocation, or per schedule line when
                    // vMMSCHEDULE matches. SchedulePending is x = cumulative schedule (or
                    // Quantity) minus the amount already consumed (Quantity - PendingQuantity),
                    // clamped to the range 0..ScheduleQuantity. With Quantity 100 and
                    // PendingQuantity 70, lines of 20 with cumulatives 20, 40 and 60 give x = -10,
                    // 10 and 30, so pending 0, 10 and 20.
                    query1 = @"SELECT
a.ouid,
a.itemid,
a.skuid,
a.documentdate,
a.Documentnumber,
a.referencenumber,
a.referencedate,
a.partybranchid,
a.workcenterid,
case when c.biztransactionclassid IN (-1499999975,-1399999945,-1399999908) then  'Vendor' 
when (c.biztransactionclassid IN (-1399999916) and (a.outputtype=1)) then 'Work Order'
when c.biztransactionclassid IN (-1799999918,-1799999910,-1499999974,-1399999941)then  'Process' 
when (c.BIZTRANSACTIONCLASSID in(-1799999905))   then  'Demand' 
when (c.biztransactionclassid IN (-1399999916) and (a.outputtype=0))   then  'WODemand'
end SRorProcess,
case when
CASE  WHEN S.ScheduleDate IS NULL THEN a.PendingDate ELSE s.ScheduleDate   END  <= getdate() then cast( GETDATE() AS DATE) 
else CASE  WHEN S.ScheduleDate IS NULL THEN a.PendingDate ELSE s.ScheduleDate   END
end    ScheduleDate,
CASE  WHEN S.ScheduleQuantity IS NULL THEN a.Quantity ELSE s.ScheduleQuantity  END  ScheduleQuantity,
(CASE WHEN ( ( ISNULL(s.CUM_Schedule, a.Quantity) -  ( a.Quantity - b.PendingQuantity )  ) <= 0 ) THEN 0
WHEN ( ( ISNULL(s.CUM_Schedule, a.Quantity)   -  ( a.Quantity - b.PendingQuantity )  ) <=  CASE  WHEN S.ScheduleQuantity IS NULL THEN a.Quantity ELSE s.ScheduleQuantity  END  ) THEN ( ISNULL(s.CUM_Schedule, a.Quantity) -  ( a.Quantity - b.PendingQuantity )  )
ELSE  CASE  WHEN S.ScheduleQuantity IS NULL THEN a.Quantity ELSE s.ScheduleQuantity  END
END) SchedulePending
into
#worksr
FROM
vwallocation a
LEFT OUTER JOIN vMMSCHEDULE S ON (A.objectid = S.DOCUMENTDETAILID  AND a.objecttypeid = -1899997854 ),
tpendingallocation b,
mbiztransactiontype c
WHERE
a.allocationid = b.allotedallocationid
AND a.AllocationNature IN ( 1 )
AND a.ALLOCATIONTYPE IN ( 0 )
AND a.biztransactiontypeid = c.biztransactiontypeid
AND (((a.OutputType = 1) and (c.biztransactionclassid IN (-1499999975,-1399999916,-1799999919,-1399999945,-1399999908))) 
or
((a.OutputType = 1) and (c.biztransactionclassid IN  (-1799999918,-1799999910,-1499999974,-1399999941)))
or
((a.OutputType = 1) and (c.BIZTRANSACTIONCLASSID in(-1799999905,-1799999920 )))
or
((a.OutputType = 0) and (c.BIZTRANSACTIONCLASSID in( -1399999916))))
AND c.INCLUDEFORPLANNING = 0
AND a.OutputType = 1
and CASE  WHEN S.ScheduleDate IS NULL THEN a.PendingDate ELSE s.ScheduleDate   END   <= ':todate' 
AND a.ouid = a.ouid 
";
                    // Names and values pair by index, so the two arrays must keep the same length
                    // and order.
                    string[] aCOLPfrom21Values = new string[] { "ouid", "mrprunid", "todate" };

                    object[] aCOVPfrom21Values = new object[] { LoginDTO.WorkOUId, mrpRunId, ToDate };

                    query1 = cofd.ChangedByNamedParam(query1, aCOLPfrom21Values, aCOVPfrom21Values);
                    // The criteria helper runs twice, first with the request's criteria and then
                    // with the user's stored criteria from LoginDTO. Each call receives the text
                    // the previous step returned.
                    query1 = ApplyPlanningInsertDetail1(query1, CriteriaDTO, LoginDTO);
                    query1 = ApplyPlanningInsertDetail1(query1, LoginDTO.UserCriteriaDTO, LoginDTO);
                    // Must run before query2, which left-joins #worksr.
                    genericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession(query1, LoginDTO);
                    // Starts from MITEMOU so every item of an OU appears even without allocations.
                    // Those rows get SKUID -1 and today's date, and all their category sums are 0
                    // because the CASE falls to its ELSE on a null SRorProcess. Each allocation's
                    // SchedulePending lands in at most one of the five columns.
                    query2 = @"SELECT
itemou.ouid,
itemou.itemid,
isnull(a.skuid,-1) as SKUID,
isnull (a.ScheduleDate,CAST(getdate() as DATE))ScheduleDate ,
sum(case a.SRorProcess  when 'Demand' then  a.SchedulePending else 0 end) Demand,
sum(case a.SRorProcess  when 'WODemand' then  a.SchedulePending else 0 end) WODemand,
sum(case a.SRorProcess  when 'Vendor' then  a.SchedulePending else 0 end) Vendor,
sum(case a.SRorProcess  when 'Process' then  a.SchedulePending else 0 end) Inprocess,
sum(case a.SRorProcess  when 'Work Order' then  a.SchedulePending else 0 end) WorkOrder
into
#workdatewise
FROM 
MITEMOU itemou
left outer join  #worksr a on(itemou.ITEMID=a.itemid and  itemou.OUID=a.ouid )
where  1=1 
-- itemou.ItemId IN(-1899999998) 
--- and itemou.ouid in ()--filer
";
                    string[] aCOLPfrom11Values = new string[] { "ouid", "mrprunid", "todate" };

                    object[] aCOVPfrom11Values = new object[] { LoginDTO.WorkOUId, mrpRunId, ToDate };
                    query2 = cofd.ChangedByNamedParam(query2, aCOLPfrom11Values, aCOVPfrom11Values);
                    query2 = ApplyPlanningDetailSummary2(query2, CriteriaDTO, LoginDTO);
                    query2 = ApplyPlanningDetailSummary2(query2, LoginDTO.UserCriteriaDTO, LoginDTO);
                    // GROUP BY is appended only after the helpers and placeholder filling, so any
                    // condition they add stays in the WHERE clause ahead of it.
                    query2 = query2 + @"group by
itemou.ouid,
itemou.itemid,
a.skuid,
a.ScheduleDate
";
                    // #workdatewise must exist before query3, whose in-process subquery reads it.
                    genericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession(query2, LoginDTO);
                    // Writes #final with one row per item, SKU and period slot. Slots are
                    // MGBPERIODDETAIL rows under PERIODTYPE 6: the slot containing
                    // ':periodfromdate' and the next three by SLNO, so a from-date inside slot 12
                    // gives slots 12 to 15. Run detail rows fall into a slot by REQUIREDPERIOD.
                    // InProcess is the #workdatewise Inprocess total for the same slot, and
                    // Opening is stock for the OU in stores with ISPLANNING = 0.
                    query3 = @"select
 b.SLNO                                                              AS SlNo,
 c.PLANITEMID                                                        AS ItemId,
 mi.itemcode                                                         AS ItemCode,
 mi.itemname                                                         AS ItemName,
 mi.LOTSIZE                                                          AS LotSize,
 c.PLANSKUID                                                         AS SkuId,
 Isnull (sk.SKUCODE, '')                                             AS SkuCode,
 sk.SKUNAME                                                          AS SkuName,
 Sum(c.TOTALGROSSREQUIREMENT)                                        AS GrossRequirement,
 Isnull(Max(opening.opening), 0)                                     AS Opening,
 Isnull(Max(process.inprocess), 0)                                   AS InProcess,
 Ceiling(Max (CASE
                WHEN mou.SAFETYSTOCKMETHOD = 0 THEN ( mou.SAFETYDAYS )
                ELSE ( total.FinalReqt * mou.SAFETYDAYS )
              END))                                                  AS SafetyStock,
 Isnull(Max(opening.opening), 0) + Isnull(Max(process.inprocess), 0) AS GrossAvailabity,
 CASE
   WHEN ( CONVERT (NUMERIC(18, 2), Sum(c.TOTALGROSSREQUIREMENT) - Ceiling(Max (CASE
                                                                                 WHEN mou.SAFETYSTOCKMETHOD = 0 THEN ( mou.SAFETYDAYS )
                                                                                 ELSE ( total.FinalReqt * mou.SAFETYDAYS )
                                                                               END))) ) < 0 THEN 0
   ELSE ( CONVERT (NUMERIC(18, 2), Sum(c.TOTALGROSSREQUIREMENT) - Ceiling(Max (CASE
                                                                                 WHEN mou.SAFETYSTOCKMETHOD = 0 THEN ( mou.SAFETYDAYS )
                                                                                 ELSE ( total.FinalReqt * mou.SAFETYDAYS )
                                                                               END))) )
 END                                                                 AS WeekRequirement,
 CASE
   WHEN ( Sum(c.TOTALGROSSREQUIREMENT) - ( Isnull(Max(opening.opening), 0) - Isnull(Max(process.inprocess), 0) ) ) < 0 THEN 0
   ELSE Sum(c.TOTALGROSSREQUIREMENT) - ( Isnull(Max(opening.opening), 0) - Isnull(Max(process.inprocess), 0) )
 END                                                               AS NetRequirement,
   Max(b.SUBPERIODFROMDATE) AS RequirePeriod
     into   #final
     from   Mgbperiod a
            LEFT OUTER JOIN MGBPERIODDETAIL b
              ON( a.GBPERIODID = b.GBPERIODID
                  AND a.PERIODTYPE = 6 )
            LEFT OUTER JOIN TMRPRUNDETAILS c
              ON ( c.REQUIREDPERIOD >= b.SUBPERIODFROMDATE
                   AND c.REQUIREDPERIOD <= b.SUBPERIODTODATE )
            LEFT OUTER JOIN (SELECT PLANITEMID,
                                    planskuid,
                                    Sum(TOTALGROSSREQUIREMENT)                   TOTALGROSSREQUIREMENT,
                                    mrprunid,
                                    Count(mrprunid)                              numberrun,
                                    Sum(TOTALGROSSREQUIREMENT) / Count(mrprunid) AS FinalReqt
                             FROM   TMRPRUNDETAILS
                        WHERE  MRPRUNID in(:mrprunid)
                               :iteminnerreplace
                             GROUP  BY PLANITEMID,
                                       planskuid,
                                       mrprunid) total
              ON ( total.MRPRUNID = c.MRPRUNID
                   AND total.PLANITEMID = c.PLANITEMID
                   AND total.PLANSKUID = c.PLANSKUID )
            LEFT OUTER JOIN (SELECT a.itemid,
                                    a.skuid,
                                    Sum(quantity) opening
                             FROM   tstockposition a,
                                    Mstore b
                             WHERE  1 = 1
                                    AND a.storeid = b.storeid
                                    AND b.ISPLANNING = 0--only include planning will consider for SOH
                               AND a.ouid in( :ouid)
                               :openingitemreplace
                                    AND a.ouid = b.ouid
                             GROUP  BY a.itemid,
                                       a.skuid)opening
              ON ( c.PLANITEMID = opening.ITEMID
                   AND c.PLANSKUID = opening.SKUID )
            LEFT OUTER JOIN (SELECT c.ITEMID,
                                    c.SKUID,
                                    Sum(c.inprocess) AS InProcess ,b.SLNO
                             FROM   Mgbperiod a
                                    LEFT OUTER JOIN MGBPERIODDETAIL b
                                      ON( a.GBPERIODID = b.GBPERIODID
                                          AND a.PERIODTYPE = 6 )
                                    LEFT OUTER JOIN #workdatewise c
                                      ON ( c.scheduledate >= b.SUBPERIODFROMDATE
                                           AND c.scheduledate <= b.SUBPERIODTODATE )
                             WHERE  1 = 1
                               AND c.ouid IN(:ouid )
                               :itemreplace
                                    AND b.SLNO >= (SELECT b.SLNO
                                                   FROM   MGBPERIOD a,
                                                          MGBPERIODDETAIL b
                                                   WHERE  a.GBPERIODID = b.GBPERIODID
                                                          AND ':periodfromdate' BETWEEN b.SUBPERIODFROMDATE AND b.SUBPERIODTODATE
                                                          AND a.PERIODTYPE = 6)
                                    AND b.SLNO <= (SELECT b.SLNO + 3
                                                   FROM   MGBPERIOD a,
                                                          MGBPERIODDETAIL b
                                                   WHERE  a.GBPERIODID = b.GBPERIODID
                                                          AND ':periodfromdate' BETWEEN b.SUBPERIODFROMDATE AND b.SUBPERIODTODATE
                                                          AND a.PERIODTYPE = 6)
                             GROUP  BY c.ITEMID,
                                       c.SKUID,b.SLNO)process
              ON ( c.PLANITEMID = process.ITEMID
                   AND c.PLANSKUID = process.SKUID and b.SLNO=process.SLNO ),
            mitem mi,
            mitemou mou,
            MSKU sk
     where  1 = 1
            AND c.planitemid = mi.itemid
            AND mou.ITEMID = mi.ITEMID
            AND c.PLANSKUID = sk.SKUID
             and c.requiredperiod>=':periodfromdate'
            and mou.ouid in(:ouid)
            AND b.SLNO >= (SELECT b.SLNO
                           FROM   MGBPERIOD a,
                                  MGBPERIODDETAIL b
                           WHERE  a.GBPERIODID = b.GBPERIODID
                                  AND ':periodfromdate' BETWEEN b.SUBPERIODFROMDATE AND b.SUBPERIODTODATE
                                  AND a.PERIODTYPE = 6)
            AND b.SLNO <= (SELECT b.SLNO + 3
                           FROM   MGBPERIOD a,
                                  MGBPERIODDETAIL b
                           WHERE  a.GBPERIODID = b.GBPERIODID
                                  AND ':periodfromdate' BETWEEN b.SUBPERIODFROMDATE AND b.SUBPERIODTODATE
                                  AND a.PERIODTYPE = 6)
";
                    // Same two-pass criteria application as the earlier stages: request criteria
                    // first, then the user's.
                    query3 = ApplyMRPWorkSheetReport(query3, CriteriaDTO, LoginDTO);
                    query3 = ApplyMRPWorkSheetReport(query3, LoginDTO.UserCriteriaDTO, LoginDTO);
                    // Each item fragment matches the alias of the subquery it lands in: c.ITEMID
                    // for the #workdatewise in-process subquery (:itemreplace), PLANITEMID for the
                    // TMRPRUNDETAILS totals (:iteminnerreplace) and a.ITEMID for the
                    // tstockposition opening (:openingitemreplace).
                    string[] aCOLPfrom1Values = new string[] { "ouid", "mrprunid", "mrpid", "periodfromdate", "periodtodate", "itemreplace", "iteminnerreplace", "openingitemreplace" };
                    object[] aCOVPfrom1Values = new object[] { LoginDTO.WorkOUId, mrpRunId, mrpId, FromDate, ToDate, innerItemId, openingItemId, query6 };
                    query3 = cofd.ChangedByNamedParam(query3, aCOLPfrom1Values, aCOVPfrom1Values);
                    // Grouping on b.SLNO keeps each slot a separate row. The other item and SKU
                    // columns are included only because the select list needs them.
                    query3 = query3 + @"group by 
";
                    query3 = query3 + @"c.PLANITEMID,mi.ITEMCODE ,mi.ItemName,c.PLANSKUID,sk.SKUCODE,sk.SKUNAME,mi.LOTSIZE,b.SLNO
";
                    
                    // Worksheet rows come out per item code and then in slot order, which is the
                    // order the carry-forward below follows.
                    query3 = query3 + @"order by 
";
                    query3 = query3 + @"mi.ITEMCODE,b.SLNO
";

                    genericLazyLoadingFrameDAL.ExceuteQuery(query3, LoginDTO);
                    // #final1 is a copy, so safety stock can be zeroed there while #final keeps
                    // the values the final select reads.
                    query4 = @" select * into #final1 from  #final
";
                     genericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession(query4, LoginDTO);
                    // Keeps safety stock only on the lowest SLNO for each item and SKU, so for
                    // slots 12 to 15, rows 13 to 15 get 0. The carried balance below therefore
                    // deducts safety stock once, not once per slot.
                    query5= @"update
    #final1
    set safetystock=0
    from
   (
   select
   min(slno)slno,itemid,skuid
   from
   #final1
   group by itemid,skuid
   )sub
   where sub.itemid=#final1.itemid
   and sub.skuid=#final1.skuid
   and sub.slno<>#final1.slno
";
                    genericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession(query5, LoginDTO);
                    // b.opening is the balance carried into a slot: Opening, plus the in-process
                    // quantity of all earlier slots, minus their gross requirement and #final1
                    // safety stock, floored at 0. The first slot has no earlier rows, so it
                    // carries Opening itself. Net and week requirement are GrossRequirement +
                    // SafetyStock (from #final) - carried - InProcess, floored at 0. Example:
                    // Opening 100; slot 12 has GR 30 and SS 10, so it carries 100 and nets 0. Slot
                    // 13 has GR 80, SS 10 and InProcess 5, so it carries 60 and nets 25.
                    finalquery = finalquery + @"select
    a.SlNo,
    a.ItemId,
    a.ItemCode,
    a.ItemName,
    a.LotSize,
    a.SkuId,
    a.SkuCode,
    a.SkuName,
    Isnull((b.opening), 0) + Isnull((a.inprocess), 0) as GrossAvailabity,
    a.InProcess,
    a.GrossRequirement,
    a.SafetyStock,
    b.opening,
     case when (A.GrossRequirement+a.SafetyStock-b.opening-A.inprocess)<0 then 0
     else
     (A.GrossRequirement+a.SafetyStock-b.opening-A.inprocess)
      end
     WeekRequirement,
      case when (A.GrossRequirement+a.SafetyStock-b.opening-A.inprocess)<0 then 0
     else
     (A.GrossRequirement+a.SafetyStock-b.opening-A.inprocess)
      end
     NetRequirement,
    a.RequirePeriod
from
#final a
left outer join
(
select
A.SlNo,A.itemid,a.skuid, SUM(isnull(b.GrossRequirement,0)) GR,SUM(isnull(b.safetystock,0)) safetyStock
,case when   SUM(isnull(b.inprocess,0))+MAX(a.Opening) -SUM(isnull(b.GrossRequirement,0)) -SUM(isnull(b.safetystock,0))<0 then 0
else
   SUM(isnull(b.inprocess,0))+ MAX(a.Opening)-SUM(isnull(b.GrossRequirement,0))-SUM(isnull(b.safetystock,0)  ) end opening
from
#final1 a
left outer join
#final1 b
on (A.itemid=b.itemid and A.skuid=b.skuid and A.slno>b.slno)
group by A.SlNo,A.itemid,a.SkuId
 )
 b
on (A.itemid=b.itemid and A.skuid=b.skuid and a.SlNo=b.SlNo)
";
                    // Runs the assembled select in the shared session. The same text is read
                    // again, paged, when the method returns.
                    genericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession(finalquery, LoginDTO);


                }
                else
                {
                    // Same #worksr build as the worksheet branch. Each allocation is labelled by
                    // its transaction class, and for one class also by OutputType. Classes that
                    // the WHERE admits but the CASE does not list get a null label. A date on or
                    // before now becomes today's date, so past quantities fall into the slot that
                    // contains today.
                    query1 = @"SELECT
a.ouid,
a.itemid,
a.skuid,
a.documentdate,
a.Documentnumber,
a.referencenumber,
a.referencedate,
a.partybranchid,
a.workcenterid,
case when c.biztransactionclassid IN (-1499999975,-1399999945,-1399999908) then  'Vendor' 
when (c.biztransactionclassid IN (-1399999916) and (a.outputtype=1)) then 'Work Order'
when c.biztransactionclassid IN (-1799999918,-1799999910,-1499999974,-1399999941)then  'Process' 
when (c.BIZTRANSACTIONCLASSID in(-1799999905))   then  'Demand' 
when (c.biztransactionclassid IN (-1399999916) and (a.outputtype=0))   then  'WODemand'
end SRorProcess,
case when
CASE  WHEN S.ScheduleDate IS NULL THEN a.PendingDate ELSE s.ScheduleDate   END  <= getdate() then cast( GETDATE() AS DATE) 
else CASE  WHEN S.ScheduleDate IS NULL THEN a.PendingDate ELSE s.ScheduleDate   END
end    ScheduleDate,
CASE  WHEN S.ScheduleQuantity IS NULL THEN a.Quantity ELSE s.ScheduleQuantity  END  ScheduleQuantity,
(CASE WHEN ( ( ISNULL(s.CUM_Schedule, a.Quantity) -  ( a.Quantity - b.PendingQuantity )  ) <= 0 ) THEN 0
WHEN ( ( ISNULL(s.CUM_Schedule, a.Quantity)   -  ( a.Quantity - b.PendingQuantity )  ) <=  CASE  WHEN S.ScheduleQuantity IS NULL THEN a.Quantity ELSE s.ScheduleQuantity  END  ) THEN ( ISNULL(s.CUM_Schedule, a.Quantity) -  ( a.Quantity - b.PendingQuantity )  )
ELSE  CASE  WHEN S.ScheduleQuantity IS NULL THEN a.Quantity ELSE s.ScheduleQuantity  END
END) SchedulePending
into
#worksr
FROM
vwallocation a
LEFT OUTER JOIN vMMSCHEDULE S ON (A.objectid = S.DOCUMENTDETAILID  AND a.objecttypeid = -1899997854 ),
tpendingallocation b,
mbiztransactiontype c
WHERE
a.allocationid = b.allotedallocationid
AND a.AllocationNature IN ( 1 )
AND a.ALLOCATIONTYPE IN ( 0 )
AND a.biztransactiontypeid = c.biztransactiontypeid
AND (((a.OutputType = 1) and (c.biztransactionclassid IN (-1499999975,-1399999916,-1799999919,-1399999945,-1399999908))) 
or
((a.OutputType = 1) and (c.biztransactionclassid IN  (-1799999918,-1799999910,-1499999974,-1399999941)))
or
((a.OutputType = 1) and (c.BIZTRANSACTIONCLASSID in(-1799999905,-1799999920 )))
or
((a.OutputType = 0) and (c.BIZTRANSACTIONCLASSID in( -1399999916))))
AND c.INCLUDEFORPLANNING = 0
AND a.OutputType = 1
and CASE  WHEN S.ScheduleDate IS NULL THEN a.PendingDate ELSE s.ScheduleDate   END   <= ':todate' 
AND a.ouid = a.ouid 
";
                    string[] aCOLPfrom2Values = new string[] { "ouid", "mrprunid", "todate" };

                    object[] aCOVPfrom2Values = new object[] { LoginDTO.WorkOUId, mrpRunId, ToDate };

                    query1 = cofd.ChangedByNamedParam(query1, aCOLPfrom2Values, aCOVPfrom2Values);
                    query1 = ApplyPlanningInsertDetail1(query1, CriteriaDTO, LoginDTO);
                    query1 = ApplyPlanningInsertDetail1(query1, LoginDTO.UserCriteriaDTO, LoginDTO);
                    genericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession(query1, LoginDTO);
                    // Same per-date category totals as the worksheet branch. Of these columns,
                    // only Inprocess feeds the later in-process figures.
                    query2 = @"SELECT
itemou.ouid,
itemou.itemid,
isnull(a.skuid,-1) as SKUID,
isnull (a.ScheduleDate,CAST(getdate() as DATE))ScheduleDate ,
sum(case a.SRorProcess  when 'Demand' then  a.SchedulePending else 0 end) Demand,
sum(case a.SRorProcess  when 'WODemand' then  a.SchedulePending else 0 end) WODemand,
sum(case a.SRorProcess  when 'Vendor' then  a.SchedulePending else 0 end) Vendor,
sum(case a.SRorProcess  when 'Process' then  a.SchedulePending else 0 end) Inprocess,
sum(case a.SRorProcess  when 'Work Order' then  a.SchedulePending else 0 end) WorkOrder
into
#workdatewise
FROM 
MITEMOU itemou
left outer join  #worksr a on(itemou.ITEMID=a.itemid and  itemou.OUID=a.ouid )
where  1=1 
-- itemou.ItemId IN(-1899999998) 
--- and itemou.ouid in ()--filer
";
                    string[] aCOLPfrom12Values = new string[] { "ouid", "mrprunid", "todate" };

                    object[] aCOVPfrom12Values = new object[] { LoginDTO.WorkOUId, mrpRunId, ToDate };
                    query2 = cofd.ChangedByNamedParam(query2, aCOLPfrom12Values, aCOVPfrom12Values);
                    query2 = ApplyPlanningDetailSummary2(query2, CriteriaDTO, LoginDTO);
                    query2 = ApplyPlanningDetailSummary2(query2, LoginDTO.UserCriteriaDTO, LoginDTO);
                    query2 = query2 + @"group by
itemou.ouid,
itemou.itemid,
a.skuid,
a.ScheduleDate
";
                    genericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession(query2, LoginDTO);


                    // SafetyStock is SAFETYDAYS itself when SAFETYSTOCKMETHOD is 0. Otherwise it
                    // is FinalReqt × SAFETYDAYS rounded up, where FinalReqt is the run's summed
                    // gross requirement for the item and SKU divided by its detail-row count. Rows
                    // of 40 and 60 give a FinalReqt of 50, and SAFETYDAYS 2 then gives 100.
                    query3 = @"select
 b.SLNO                                                              AS SlNo,
 c.PLANITEMID                                                        AS ItemId,
 mi.itemcode                                                         AS ItemCode,
 mi.itemname                                                         AS ItemName,
 mi.LOTSIZE                                                          AS LotSize,
 c.PLANSKUID                                                         AS SkuId,
 Isnull (sk.SKUCODE, '')                                             AS SkuCode,
 sk.SKUNAME                                                          AS SkuName,
 Sum(c.TOTALGROSSREQUIREMENT)                                        AS GrossRequirement,
 Isnull(Max(opening.opening), 0)                                     AS Opening,
 Isnull(Max(process.inprocess), 0)                                   AS InProcess,
 Ceiling(Max (CASE
                WHEN mou.SAFETYSTOCKMETHOD = 0 THEN ( mou.SAFETYDAYS )
                ELSE ( total.FinalReqt * mou.SAFETYDAYS )
              END))                                                  AS SafetyStock,
 Isnull(Max(opening.opening), 0) + Isnull(Max(process.inprocess), 0) AS GrossAvailabity,
 CASE
   WHEN ( CONVERT (NUMERIC(18, 2), Sum(c.TOTALGROSSREQUIREMENT) - Ceiling(Max (CASE
                                                                                 WHEN mou.SAFETYSTOCKMETHOD = 0 THEN ( mou.SAFETYDAYS )
                                                                                 ELSE ( total.FinalReqt * mou.SAFETYDAYS )
                                                                               END))) ) < 0 THEN 0
   ELSE ( CONVERT (NUMERIC(18, 2), Sum(c.TOTALGROSSREQUIREMENT) - Ceiling(Max (CASE
                                                                                 WHEN mou.SAFETYSTOCKMETHOD = 0 THEN ( mou.SAFETYDAYS )
                                                                                 ELSE ( total.FinalReqt * mou.SAFETYDAYS )
                                                                               END))) )
 END                                                                 AS WeekRequirement,
 CASE
   WHEN ( Sum(c.TOTALGROSSREQUIREMENT) - ( Isnull(Max(opening.opening), 0) - Isnull(Max(process.inprocess), 0) ) ) < 0 THEN 0
   ELSE Sum(c.TOTALGROSSREQUIREMENT) - ( Isnull(Max(opening.opening), 0) - Isnull(Max(process.inprocess), 0) )
 END                                                               AS NetRequirement,
   Max(b.SUBPERIODFROMDATE) AS RequirePeriod
     into   #final
     from   Mgbperiod a
            LEFT OUTER JOIN MGBPERIODDETAIL b
              ON( a.GBPERIODID = b.GBPERIODID
                  AND a.PERIODTYPE = 6 )
            LEFT OUTER JOIN TMRPRUNDETAILS c
              ON ( c.REQUIREDPERIOD >= b.SUBPERIODFROMDATE
                   AND c.REQUIREDPERIOD <= b.SUBPERIODTODATE )
            LEFT OUTER JOIN (SELECT PLANITEMID,
                                    planskuid,
                                    Sum(TOTALGROSSREQUIREMENT)                   TOTALGROSSREQUIREMENT,
                                    mrprunid,
                                    Count(mrprunid)                              numberrun,
                                    Sum(TOTALGROSSREQUIREMENT) / Count(mrprunid) AS FinalReqt
                             FROM   TMRPRUNDETAILS
                        WHERE  MRPRUNID in(:mrprunid)
                               :iteminnerreplace
                             GROUP  BY PLANITEMID,
                                       planskuid,
                                       mrprunid) total
              ON ( total.MRPRUNID = c.MRPRUNID
                   AND total.PLANITEMID = c.PLANITEMID
                   AND total.PLANSKUID = c.PLANSKUID )
            LEFT OUTER JOIN (SELECT a.itemid,
                                    a.skuid,
                                    Sum(quantity) opening
                             FROM   tstockposition a,
                                    Mstore b
                             WHERE  1 = 1
                                    AND a.storeid = b.storeid
                                    AND b.ISPLANNING = 0--only include planning will consider for SOH
                               AND a.ouid in( :ouid)
                               :openingitemreplace
                                    AND a.ouid = b.ouid
                             GROUP  BY a.itemid,
                                       a.skuid)opening
              ON ( c.PLANITEMID = opening.ITEMID
                   AND c.PLANSKUID = opening.SKUID )
            LEFT OUTER JOIN (SELECT c.ITEMID,
                                    c.SKUID,
                                    Sum(c.inprocess) AS InProcess ,b.SLNO
                             FROM   Mgbperiod a
                                    LEFT OUTER JOIN MGBPERIODDETAIL b
                                      ON( a.GBPERIODID = b.GBPERIODID
                                          AND a.PERIODTYPE = 6 )
                                    LEFT OUTER JOIN #workdatewise c
                                      ON ( c.scheduledate >= b.SUBPERIODFROMDATE
                                           AND c.scheduledate <= b.SUBPERIODTODATE )
                             WHERE  1 = 1
                               AND c.ouid IN(:ouid )
                               :itemreplace
                                    AND b.SLNO >= (SELECT b.SLNO
                                                   FROM   MGBPERIOD a,
                                                          MGBPERIODDETAIL b
                                                   WHERE  a.GBPERIODID = b.GBPERIODID
                                                          AND ':periodfromdate' BETWEEN b.SUBPERIODFROMDATE AND b.SUBPERIODTODATE
                                                          AND a.PERIODTYPE = 6)
                                    AND b.SLNO <= (SELECT b.SLNO + 3
                                                   FROM   MGBPERIOD a,
                                                          MGBPERIODDETAIL b
                                                   WHERE  a.GBPERIODID = b.GBPERIODID
                                                          AND ':periodfromdate' BETWEEN b.SUBPERIODFROMDATE AND b.SUBPERIODTODATE
                                                          AND a.PERIODTYPE = 6)
                             GROUP  BY c.ITEMID,
                                       c.SKUID,b.SLNO)process
              ON ( c.PLANITEMID = process.ITEMID
                   AND c.PLANSKUID = process.SKUID and b.SLNO=process.SLNO ),
            mitem mi,
            mitemou mou,
            MSKU sk
     where  1 = 1
            AND c.planitemid = mi.itemid
            AND mou.ITEMID = mi.ITEMID
            AND c.PLANSKUID = sk.SKUID
             and c.requiredperiod>=':periodfromdate'
            and mou.ouid in(:ouid)
            AND b.SLNO >= (SELECT b.SLNO
                           FROM   MGBPERIOD a,
                                  MGBPERIODDETAIL b
                           WHERE  a.GBPERIODID = b.GBPERIODID
                                  AND ':periodfromdate' BETWEEN b.SUBPERIODFROMDATE AND b.SUBPERIODTODATE
                                  AND a.PERIODTYPE = 6)
            AND b.SLNO <= (SELECT b.SLNO + 3
                           FROM   MGBPERIOD a,
                                  MGBPERIODDETAIL b
                           WHERE  a.GBPERIODID = b.GBPERIODID
                                  AND ':periodfromdate' BETWEEN b.SUBPERIODFROMDATE AND b.SUBPERIODTODATE
                                  AND a.PERIODTYPE = 6)
";
                    // Criteria are applied in the same order as in the worksheet branch, so both
                    // branches filter #final alike.
                    query3 = ApplyMRPWorkSheetReport(query3, CriteriaDTO, LoginDTO);
                    query3 = ApplyMRPWorkSheetReport(query3, LoginDTO.UserCriteriaDTO, LoginDTO);
                    string[] aCOLPfrom3Values = new string[] { "ouid", "mrprunid", "mrpid", "periodfromdate", "periodtodate", "itemreplace", "iteminnerreplace", "openingitemreplace" };
                    object[] aCOVPfrom3Values = new object[] { LoginDTO.WorkOUId, mrpRunId, mrpId, FromDate, ToDate, innerItemId, openingItemId, query6 };
                    query3 = cofd.ChangedByNamedParam(query3, aCOLPfrom3Values, aCOVPfrom3Values);

                    // No ORDER BY follows here, because this branch uses #final only for counting.
                    query3 = query3 + @"group by 
";
                    query3 = query3 + @"c.PLANITEMID,mi.ITEMCODE ,mi.ItemName,c.PLANSKUID,sk.SKUCODE,sk.SKUNAME,mi.LOTSIZE,b.SLNO
";
                    genericLazyLoadingFrameDAL.ExceuteQuery(query3, LoginDTO);
                    // Built so that both branches leave the same temp tables in the session.
                    query4 = @" select * into #final1 from  #final
";
                    genericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession(query4, LoginDTO);
                    query5 = @"update
    #final1
    set safetystock=0
    from
   (
   select
   min(slno)slno,itemid,skuid
   from
   #final1
   group by itemid,skuid
   )sub
   where sub.itemid=#final1.itemid
   and sub.skuid=#final1.skuid
   and sub.slno<>#final1.slno
";
                    genericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession(query5, LoginDTO);
                    // Counts #final rows, each left-joined to the previous slot of the same item
                    // and SKU. With one #final row per item, SKU and slot, at most one row
                    // matches, so the count equals the number of worksheet rows.
                    finalquery = finalquery + @"select  
count(*) 
FROM   #final a
   LEFT OUTER JOIN #final b
     ON ( A.itemid = b.itemid
          AND A.skuid = b.skuid
          AND A.slno = b.slno + 1 ) 
";
                    genericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession(finalquery, LoginDTO);
                }

                // Both branches end here. finalquery is read once more in the same session and
                // mapped to MrpRunShortageReportDTO, with FirstNumber and MaxResult paging the
                // rows.
                return genericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession<MrpRunShortageReportDTO>(finalquery, LoginDTO, FirstNumber, MaxResult);



            }
            catch (Exception err)
            {
                throw err;
            }
            finally
            {
                // Both references are dropped on every exit path, including after the rethrow
                // above.
                cofd = null;
                genericLazyLoadingFrameDAL = null;
            }

        }

        /// <summary>
        /// Keeps only the comma-separated entries that parse as a 64-bit integer after trimming,
        /// rejoined with commas, so " 12, abc,-5 " becomes "12,-5". Entries too large for long are
        /// dropped. Null or empty input comes back unchanged, and input with no valid entry becomes
        /// an empty string, which callers treat as missing.
        /// </summary>
        private static string SanitizeIdList(string idList)
        {
            if (string.IsNullOrEmpty(idList))
            {
                return idList;
            }
            return string.Join(",", idList.Split(',').Select(id => id.Trim()).Where(id =>
            {
                long value;
                return long.TryParse(id, out value);
            }));
        }

        #endregion
}
}
