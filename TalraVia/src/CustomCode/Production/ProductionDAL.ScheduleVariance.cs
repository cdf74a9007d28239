/*
 * Builds and runs a SQL Server report that compares planned indent detail schedules with recorded
 * production, with Type choosing the report kind: 0 and 2 list one row per indent detail with plan
 * and actual dates, durations and delays, and 1 lists planned against produced quantity per item.
 * The method reads period dates, OU ids and a difference type from the first criteria section. It
 * then picks a row query and a totals query, or a count query when Count is set, and passes each
 * text through the matching Apply helper twice: first with the request criteria, then with the
 * user's stored criteria. Named placeholders are substituted last. In row mode the paged rows each
 * receive the single totals row and minute values formatted through MinutesIntoTime; in count mode
 * one DTO carries the record count.
 */
#region NameSpaces

using System;
using System.Collections.Generic;

using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using TalraVia.DTO.Indent;

#endregion

namespace TalraVia.CustomCode.Production
{
    public partial class ProductionDAL : IProductionDAL
    {
        /// <summary>
        /// This function is used to get Production Schedule Variance
        /// </summary>
        /// <returns>Efficiency Report DTO List, or a single entry holding the record count when Count is set</returns>
        public List<EfficiencyReportDTO> GetProductionScheduleVariance(int Type, int SubType, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // A fresh data access object and helper object are created on each call, so no state
            // is kept between report requests.
            IGenericFrameDAL ObjFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL commonFn = new CommonFunctionFrameDAL();
            try
            {
                // SQLCommand holds the row or count query and SQLSumCommand the totals query. In
                // count mode SQLSumCommand stays empty because only SQLCommand is executed.
                string SQLCommand = "";
                string SQLSumCommand = "";
                // FieldCollection is never assigned again in this method, so the "fields"
                // placeholder is always replaced with an empty string.
                string FieldCollection = "";
                string PeriodFromDate = "";
                string PeriodToDate = "";
                string Ouids = "";
                // FilterField collects extra conditions for the production subquery; it fills the
                // :replacefilterfield slot inside the tpl derived table.
                string FilterField = "";
                // DifferenceType stays 0 when no criteria entry supplies it, which means no
                // difference filter is added.
                int DifferenceType = 0;
                string TypeFilterField = "";
                // A missing criteria object is rejected before anything else is read. A criteria
                // object whose section list is empty fails at the index access in the loop below
                // instead.
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }

                // Only the first criteria section is scanned. Field names are compared in lower
                // case, so "PeriodFromDate" and "periodfromdate" both match.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {
                    // The date arrives as an epoch number. FromEpoch turns it into a date, and it
                    // is formatted as yyyy/MM/dd so it can sit inside the quoted ':periodfromdate'
                    // literals of the Type 2 queries. A non-numeric value makes Convert.ToInt64
                    // throw.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodfromdate")
                    {
                        PeriodFromDate = commonFn.FromEpoch(System.Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");
                    }
                    // The same conversion is used for the end date. If the section holds the field
                    // twice, the later entry wins.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
                    {
                        PeriodToDate = commonFn.FromEpoch(System.Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");
                    }
                    // The OU value is a comma-separated list. Each part is trimmed and kept only
                    // if it parses as a long, and it is written back as its canonical number text.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "Ouid".ToLower())
                    {
                        Ouids = System.Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        List<string> OuidList = new List<string>();
                        // For example, "12, x,7" yields the parts "12", " x" and "7". Only 12 and
                        // 7 parse, so the clause becomes " and  ia.ouid in(12,7)".
                        foreach (string OuidPart in Ouids.Split(','))
                        {
                            long OuidValue;
                            if (long.TryParse(OuidPart.Trim(), out OuidValue))
                            {
                                OuidList.Add(OuidValue.ToString());
                            }
                        }
                        // When no part parses, no clause is added and the production subquery is
                        // not limited by OU. Each further Ouid entry in the section appends
                        // another in-list, and the lists then combine with AND.
                        if (OuidList.Count > 0)
                        {
                            FilterField = FilterField + " and  ia.ouid in(" + string.Join(",", OuidList) + ")";
                        }
                    }
                    // DifferenceType chooses which plan-versus-actual day difference the rows must
                    // show; it is applied only to Types 0 and 2 further down.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "differencetype".ToLower())
                    {
                        DifferenceType = System.Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                }

                // Both period dates are required for every Type, including Type 1, whose own query
                // text holds no period placeholders.
                if (PeriodFromDate == "")
                {
                    throw new NotFoundException(ExceptionMessages.UNID0132);
                }
                if (PeriodToDate == "")
                {
                    throw new NotFoundException(ExceptionMessages.UNID0133);
                }


                // Row mode builds a page query and a totals query per Type. Count mode, in the
                // else branch, builds only a count query.
                if (Count == false)
                {
                    // A Type outside 0 to 2 matches none of these branches, and both texts stay
                    // empty.
                    if (Type == 0)
                    {
                        // The Type 0 row query gives one row per indent detail. tpl takes the
                        // earliest start and latest end of production resources, using dates
                        // shifted by their minute offsets; vindate gives the planned dates and
                        // duration. DelayStart and DelayEnd are datediff(d, plan, actual), so a
                        // plan start on day 10 and an actual start on day 12 give 2.
                        // ActualDuration is the largest per-resource-type sum of resource minutes.
                        // Missing actual dates are shown as 31-dec-9999. Rows with ITEMID -1 take
                        // item and SKU data from the nesting plan sheet.
                        SQLCommand = @"select 
     ind.indentid           AS IndentId,
     ind.indentnumber       AS IndentNumber,
     ind.indentdate         AS IndentDate,
     vindate.StartDate as PlanStartDate,
     vindate.EndDate as PlanEndDate,
     cast( vindate.duration as Numeric(18,4)) as PlanDuration,
     isnull(tpl.StartDate,'31-dec-9999') as ActualStartDate,
     isnull(tpl.EndDate,'31-dec-9999')  as ActualEndDate, 
     datediff(d,vindate.startdate,tpl.startdate) DelayStart,
     datediff(d,vindate.enddate,tpl.enddate) DelayEnd,
     inddtl.slno            AS SlNo,
     case when inddtl.ITEMID  =-1 then np.sheetitemid  else inddtl.ITEMID  end as ItemId,
     case when inddtl.ITEMID  =-1 then npitem.itemcode else mitem.ITEMCODE  end as ItemCode,
     case when inddtl.ITEMID  =-1 then npitem.itemname  else mitem.ITEMNAME end as ItemName,
     case when inddtl.ITEMID   =-1 then np.sheetskuid   else inddtl.SKUID   end as SKUId,
     case when inddtl.ITEMID  =-1 then npsku.skucode  else msku.SKUCODE END  as SKUCode,
     case when inddtl.ITEMID  =-1 then npsku.skuname   else msku.SKUNAME END  as SKUName,
     inddtl.releasestatus as ReleaseStatus,
     case when inddtl.RELEASESTATUS=0 then 'Planned' 
     when inddtl.RELEASESTATUS=1 then 'Firm Planned'
     when inddtl.RELEASESTATUS=2 then 'ReadyToRelease'
     when inddtl.RELEASESTATUS=3 then 'Released'
     when inddtl.RELEASESTATUS=4 then 'Completed'
     when inddtl.RELEASESTATUS=5 then 'Closed' 
     when inddtl.RELEASESTATUS=6 then 'Processing' 
     when inddtl.RELEASESTATUS=7 then 'Settlement' else '' end as ReleaseStatusName,
     p.processcode          AS ProcessCode,
     p.processid         AS ProcessId,
     w.workcentercode    as WorkCenterCode,
     w.workcentername    as WorkCenterName,
     inddtl.plannedquantity AS PlannedQuantity,
     isnull(prod.productionquantity ,0) ProductionQuantity,
     isnull(prc.duration,0)           AS ActualDuration,  
   isnull(prc.duration,0)  - cast( vindate.duration as Numeric(18,4))  as DifferenceDuration,  
   cast ( floor( isnull(prc.duration,0) / 60)+(cast (isnull(prc.duration,0) as Numeric(18,4))-(floor( isnull(prc.duration,0)/ 60)*60))/60 as Numeric(18,4))  ActualDurationHrs,
   cast ( floor( isnull(vindate.duration,0) / 60)+(cast (isnull(vindate.duration,0) as Numeric(18,4))-(floor( isnull(vindate.duration,0)/ 60)*60))/60 as Numeric(18,4))  PlanDurationHrs,
   cast ( floor( isnull(vindate.duration,0) / 60)+(cast (isnull(vindate.duration,0) as Numeric(18,4))-(floor( isnull(vindate.duration,0)/ 60)*60))/60 as Numeric(18,4)) -
    cast ( floor( isnull(prc.duration,0) / 60)+(cast (isnull(prc.duration,0) as Numeric(18,4))-(floor( isnull(prc.duration,0)/ 60)*60))/60 as Numeric(18,4))
     as DifferenceHrs
from
   tindent ind,
   TINDENTDETAIL inddtl
   left outer join 
   (select
     ib.indentdetailid,
     min(dateadd (mi,ic.STARTTIME ,ic.STARTDATE)) as StartDate, 
     MAX(dateadd(mi,ic.ENDTIME ,ic.ENDdate)) as EndDate 
 from
   tproduction ia , 
   tproductiondetail ib     ,
   TPRODUCTIONRESOURCE ic
 where
          (ia.productionid= ib.productionid )
:replacefilterfield
     and ic.PRODUCTIONDETAILID =ib.PRODUCTIONDETAILID 
     and ia.PRODUCTIONID =ic.PRODUCTIONID 
    group by ib.indentdetailid
 ) tpl  on (inddtl.indentdetailid=tpl.indentdetailid)
 left outer join VINDENTDETAILDATE vindate on(inddtl.INDENTDETAILID =vindate.INDENTDETAILID)
 left outer join tnestingplan np on (inddtl.nestingplanid=np.nestingplanid) 
 outer apply (
      SELECT MAX(DURATION) DURATION FROM (
      SELECT     
         RES.RESOURCETYPEID ,
         SUM(RES.DURATION) DURATION
      FROM   
         TPRODUCTIONDETAIL C   
       LEFT OUTER JOIN TPRODUCTIONPROCESS PR    ON ( C.PRODUCTIONDETAILID = PR.PRODUCTIONDETAILID )  
       LEFT OUTER JOIN TPRODUCTIONOPERATION OP        ON ( PR.PRODUCTIONPROCESSID = OP.PRODUCTIONPROCESSID )  
       LEFT OUTER JOIN TPRODUCTIONRESOURCE RES         ON ( OP.PRODUCTIONOPERATIONID = RES.PRODUCTIONOPERATIONID )  
         where
        C.indentdetailid = inddtl.indentdetailid 
       and isnull(pr.PRODUCTIONPROCESSID,-1) <> -1
      GROUP BY  
            RES.RESOURCETYPEID) IPRC
  ) as prc
   outer apply (
      SELECT   
         sum(case when b.nestingplanid = -1 then c.productionquantity else d.packquantity end) ProductionQuantity
  FROM   
       tindentdetail b
         LEFT OUTER JOIN TPRODUCTIONDETAIL C ON ( B.INDENTDETAILID = C.INDENTDETAILID)
       left outer join tproductionitems  d on ( c.productiondetailid=d.productiondetailid and b.nestingplanid=-1 and d.stockposttype=0 and d.packquantity<>0) 
          where
        b.indentdetailid = inddtl.indentdetailid   
   ) as prod ,
      mprocess p,
      mitem,
      msku,
      mworkcenter w,
      mitem npitem,MSKU npsku
where  
      ind.indentid=inddtl.indentid	
  and ind.processid = p.processid
  and ind.workcenterid=w.workcenterid
  and inddtl.itemid=mitem.itemid
 and inddtl.skuid=msku.skuid 
 and inddtl.NESTINGPLANID =np.NESTINGPLANID 
   and np.SHEETITEMID =npitem.ITEMID 
   and np.SHEETSKUID =npsku.SKUID 
  :typereplacefield
";

                        // The Type 0 totals query repeats the same joins and placeholders without
                        // grouping, so it returns one row of sums over all matching details. These
                        // sums are copied onto every paged row later, so the totals do not depend
                        // on the page.
                        SQLSumCommand = @"select 
   sum( cast(vindate.duration as Numeric(18,4))) as TotalPlanDuration,
     sum (isnull(prc.duration,0))           AS TotalActualDuration,  
    sum( datediff(d,vindate.startdate,tpl.startdate)) TotalDelayStart,
     sum (datediff(d,vindate.enddate,tpl.enddate)) TotalDelayEnd
from
   tindent ind,
   TINDENTDETAIL inddtl
   left outer join 
   (select
     ib.indentdetailid,
     min(dateadd (mi,ic.STARTTIME ,ic.STARTDATE)) as StartDate, 
     MAX(dateadd(mi,ic.ENDTIME ,ic.ENDdate)) as EndDate 
 from
   tproduction ia , 
   tproductiondetail ib     ,
   TPRODUCTIONRESOURCE ic
 where
          (ia.productionid= ib.productionid )
:replacefilterfield
     and ic.PRODUCTIONDETAILID =ib.PRODUCTIONDETAILID 
     and ia.PRODUCTIONID =ic.PRODUCTIONID 
    group by ib.indentdetailid
 ) tpl  on (inddtl.indentdetailid=tpl.indentdetailid)
 left outer join VINDENTDETAILDATE vindate on(inddtl.INDENTDETAILID =vindate.INDENTDETAILID)
 left outer join tnestingplan np on (inddtl.nestingplanid=np.nestingplanid) 
 outer apply (
      SELECT MAX(DURATION) DURATION FROM (
      SELECT     
         RES.RESOURCETYPEID ,
         SUM(RES.DURATION) DURATION
      FROM   
         TPRODUCTIONDETAIL C   
       LEFT OUTER JOIN TPRODUCTIONPROCESS PR    ON ( C.PRODUCTIONDETAILID = PR.PRODUCTIONDETAILID )  
       LEFT OUTER JOIN TPRODUCTIONOPERATION OP        ON ( PR.PRODUCTIONPROCESSID = OP.PRODUCTIONPROCESSID )  
       LEFT OUTER JOIN TPRODUCTIONRESOURCE RES         ON ( OP.PRODUCTIONOPERATIONID = RES.PRODUCTIONOPERATIONID )  
         where
        C.indentdetailid = inddtl.indentdetailid 
       and isnull(pr.PRODUCTIONPROCESSID,-1) <> -1
      GROUP BY  
            RES.RESOURCETYPEID) IPRC
  ) as prc
   outer apply (
      SELECT   
         sum(case when b.nestingplanid = -1 then c.productionquantity else d.packquantity end) ProductionQuantity
  FROM   
       tindentdetail b
         LEFT OUTER JOIN TPRODUCTIONDETAIL C ON ( B.INDENTDETAILID = C.INDENTDETAILID)
       left outer join tproductionitems  d on ( c.productiondetailid=d.productiondetailid and b.nestingplanid=-1 and d.stockposttype=0 and d.packquantity<>0) 
          where
        b.indentdetailid = inddtl.indentdetailid   
   ) as prod ,
      mprocess p,
      mitem,
      msku,
      mworkcenter w,
      mitem npitem,MSKU npsku
where  
      ind.indentid=inddtl.indentid	
  and ind.processid = p.processid
  and ind.workcenterid=w.workcenterid
  and inddtl.itemid=mitem.itemid
 and inddtl.skuid=msku.skuid 
 and inddtl.NESTINGPLANID =np.NESTINGPLANID 
   and np.SHEETITEMID =npitem.ITEMID 
   and np.SHEETSKUID =npsku.SKUID 
  :typereplacefield
";
                    }

                    // Type 1 compares planned and produced quantity. Its texts do not contain the
                    // :typereplacefield token, so the difference filter never reaches them.
                    if (Type == 1)
                    {
                        // The Type 1 row query sums planned and produced quantity and adds the
                        // condition mitem.DEFAULTSKUID = inddtl.skuid, so only details on the
                        // item's default SKU count. The query has no GROUP BY of its own; when
                        // SubType is 0 one is appended further down.
                        SQLCommand = @"select 
     case when inddtl.ITEMID  =-1 then np.sheetitemid  else inddtl.ITEMID  end as Id,
     case when inddtl.ITEMID  =-1 then npitem.itemcode else mitem.ITEMCODE  end as Code,
     case when inddtl.ITEMID  =-1 then npitem.itemname  else mitem.ITEMNAME end as Name,
     sum (inddtl.plannedquantity) AS PlannedQuantity,
     sum (isnull(prod.productionquantity ,0)) ProductionQuantity
from
   tindent ind,
   TINDENTDETAIL inddtl
   left outer join 
   (select
     ib.indentdetailid,
     min(dateadd (mi,ic.STARTTIME ,ic.STARTDATE)) as StartDate, 
     MAX(dateadd(mi,ic.ENDTIME ,ic.ENDdate)) as EndDate 
 from
   tproduction ia , 
   tproductiondetail ib     ,
   TPRODUCTIONRESOURCE ic
 where
          (ia.productionid= ib.productionid )
:replacefilterfield
     and ic.PRODUCTIONDETAILID =ib.PRODUCTIONDETAILID 
     and ia.PRODUCTIONID =ic.PRODUCTIONID 
    group by ib.indentdetailid
 ) tpl  on (inddtl.indentdetailid=tpl.indentdetailid)
 left outer join VINDENTDETAILDATE vindate on(inddtl.INDENTDETAILID =vindate.INDENTDETAILID)
 left outer join tnestingplan np on (inddtl.nestingplanid=np.nestingplanid) 
 outer apply (
      SELECT MAX(DURATION) DURATION FROM (
      SELECT     
         RES.RESOURCETYPEID ,
         SUM(RES.DURATION) DURATION
      FROM   
         TPRODUCTIONDETAIL C   
       LEFT OUTER JOIN TPRODUCTIONPROCESS PR    ON ( C.PRODUCTIONDETAILID = PR.PRODUCTIONDETAILID )  
       LEFT OUTER JOIN TPRODUCTIONOPERATION OP        ON ( PR.PRODUCTIONPROCESSID = OP.PRODUCTIONPROCESSID )  
       LEFT OUTER JOIN TPRODUCTIONRESOURCE RES         ON ( OP.PRODUCTIONOPERATIONID = RES.PRODUCTIONOPERATIONID )  
         where
        C.indentdetailid = inddtl.indentdetailid 
       and isnull(pr.PRODUCTIONPROCESSID,-1) <> -1
      GROUP BY  
            RES.RESOURCETYPEID) IPRC
  ) as prc
   outer apply (
      SELECT   
         sum(case when b.nestingplanid = -1 then c.productionquantity else d.packquantity end) ProductionQuantity
  FROM   
       tindentdetail b
         LEFT OUTER JOIN TPRODUCTIONDETAIL C ON ( B.INDENTDETAILID = C.INDENTDETAILID)
       left outer join tproductionitems  d on ( c.productiondetailid=d.productiondetailid and b.nestingplanid=-1 and d.stockposttype=0 and d.packquantity<>0) 
          where
        b.indentdetailid = inddtl.indentdetailid   
   ) as prod ,
      mprocess p,
      mitem,
      msku,
      mworkcenter w,
      mitem npitem,MSKU npsku
where  
      ind.indentid=inddtl.indentid	
  and ind.processid = p.processid
  and ind.workcenterid=w.workcenterid
  and inddtl.itemid=mitem.itemid
and mitem.DEFAULTSKUID =inddtl.skuid
 and inddtl.skuid=msku.skuid 
 and inddtl.NESTINGPLANID =np.NESTINGPLANID 
   and np.SHEETITEMID =npitem.ITEMID 
   and np.SHEETSKUID =npsku.SKUID 
";

                        // The Type 1 totals query keeps the same joins and default SKU condition,
                        // but it is never grouped, so it always yields one row of overall planned
                        // and produced quantity.
                        SQLSumCommand = @"select 
     sum (inddtl.plannedquantity) AS TotalPlannedQuantity,
     sum (isnull(prod.productionquantity ,0)) TotalProductionQuantity
from
   tindent ind,
   TINDENTDETAIL inddtl
   left outer join 
   (select
     ib.indentdetailid,
     min(dateadd (mi,ic.STARTTIME ,ic.STARTDATE)) as StartDate, 
     MAX(dateadd(mi,ic.ENDTIME ,ic.ENDdate)) as EndDate 
 from
   tproduction ia , 
   tproductiondetail ib     ,
   TPRODUCTIONRESOURCE ic
 where
          (ia.productionid= ib.productionid )
:replacefilterfield
     and ic.PRODUCTIONDETAILID =ib.PRODUCTIONDETAILID 
     and ia.PRODUCTIONID =ic.PRODUCTIONID 
    group by ib.indentdetailid
 ) tpl  on (inddtl.indentdetailid=tpl.indentdetailid)
 left outer join VINDENTDETAILDATE vindate on(inddtl.INDENTDETAILID =vindate.INDENTDETAILID)
 left outer join tnestingplan np on (inddtl.nestingplanid=np.nestingplanid) 
 outer apply (
      SELECT MAX(DURATION) DURATION FROM (
      SELECT     
         RES.RESOURCETYPEID ,
         SUM(RES.DURATION) DURATION
      FROM   
         TPRODUCTIONDETAIL C   
       LEFT OUTER JOIN TPRODUCTIONPROCESS PR    ON ( C.PRODUCTIONDETAILID = PR.PRODUCTIONDETAILID )  
       LEFT OUTER JOIN TPRODUCTIONOPERATION OP        ON ( PR.PRODUCTIONPROCESSID = OP.PRODUCTIONPROCESSID )  
       LEFT OUTER JOIN TPRODUCTIONRESOURCE RES         ON ( OP.PRODUCTIONOPERATIONID = RES.PRODUCTIONOPERATIONID )  
         where
        C.indentdetailid = inddtl.indentdetailid 
       and isnull(pr.PRODUCTIONPROCESSID,-1) <> -1
      GROUP BY  
            RES.RESOURCETYPEID) IPRC
  ) as prc
   outer apply (
      SELECT   
         sum(case when b.nestingplanid = -1 then c.productionquantity else d.packquantity end) ProductionQuantity
  FROM   
       tindentdetail b
         LEFT OUTER JOIN TPRODUCTIONDETAIL C ON ( B.INDENTDETAILID = C.INDENTDETAILID)
       left outer join tproductionitems  d on ( c.productiondetailid=d.productiondetailid and b.nestingplanid=-1 and d.stockposttype=0 and d.packquantity<>0) 
          where
        b.indentdetailid = inddtl.indentdetailid   
   ) as prod ,
      mprocess p,
      mitem,
      msku,
      mworkcenter w,
      mitem npitem,MSKU npsku
where  
      ind.indentid=inddtl.indentid	
  and ind.processid = p.processid
  and ind.workcenterid=w.workcenterid
  and inddtl.itemid=mitem.itemid
and mitem.DEFAULTSKUID =inddtl.skuid
 and inddtl.skuid=msku.skuid 
 and inddtl.NESTINGPLANID =np.NESTINGPLANID 
   and np.SHEETITEMID =npitem.ITEMID 
   and np.SHEETSKUID =npsku.SKUID 
";
                    }

                    // Type 2 ties the variance to production inside the period. Both tpl and prc
                    // compare PRODUCTIONDATE with the quoted period dates, and the outer
                    // conditions tpl.INDENTDETAILID = inddtl.INDENTDETAILID and
                    // prod.ProductionQuantity <> 0 drop details with no production in the period
                    // or no produced quantity.
                    if (Type == 2)
                    {
                        // In this query prc sums, over resource types, the resource minutes minus
                        // the stoppage minutes. Resource types with 100 and 50 minutes and
                        // stoppages of 10 and 0 give DURATION 140 and StoppageDuration 10. The
                        // hour columns are floor(m/60) + (m − floor(m/60)*60)/60, so 150 minutes
                        // gives 2 + 30/60 = 2.5. DifferenceDuration is actual minus plan, but
                        // DifferenceHrs is plan minus actual: with plan 120 and actual 150 they
                        // are 30 and −0.5.
                        SQLCommand = @"select
    ind.indentid           AS IndentId,
    ind.indentnumber       AS IndentNumber,
    ind.indentdate         AS IndentDate,
    vindate.StartDate as PlanStartDate,
    vindate.EndDate as PlanEndDate,
    cast(vindate.duration as Numeric(18,4)) as PlanDuration,
    isnull(tpl.StartDate,'31-dec-9999') as ActualStartDate,
    isnull(tpl.EndDate,'31-dec-9999')  as ActualEndDate, 
    datediff(d,vindate.startdate,tpl.startdate) DelayStart,
    datediff(d,vindate.enddate,tpl.enddate) DelayEnd,
    inddtl.slno            AS SlNo,
    case when inddtl.ITEMID  =-1 then np.sheetitemid  else inddtl.ITEMID  end as ItemId,
    case when inddtl.ITEMID  =-1 then npitem.itemcode else mitem.ITEMCODE  end as ItemCode,
    case when inddtl.ITEMID  =-1 then npitem.itemname  else mitem.ITEMNAME end as ItemName,
    case when inddtl.ITEMID   =-1 then np.sheetskuid   else inddtl.SKUID   end as SKUId,
    case when inddtl.ITEMID  =-1 then npsku.skucode  else msku.SKUCODE END  as SKUCode,
    case when inddtl.ITEMID  =-1 then npsku.skuname   else msku.SKUNAME END  as SKUName,
    inddtl.releasestatus as ReleaseStatus,
    case when inddtl.RELEASESTATUS=0 then 'Planned' 
    when inddtl.RELEASESTATUS=1 then 'Firm Planned'
    when inddtl.RELEASESTATUS=2 then 'ReadyToRelease'
    when inddtl.RELEASESTATUS=3 then 'Released'
    when inddtl.RELEASESTATUS=4 then 'Completed'
    when inddtl.RELEASESTATUS=5 then 'Closed' 
    when inddtl.RELEASESTATUS=6 then 'Processing' 
    when inddtl.RELEASESTATUS=7 then 'Settlement' else '' end as ReleaseStatusName,
     p.processid         AS ProcessId,
    p.processcode          AS ProcessCode,
    w.workcentercode    as WorkCenterCode,
    w.workcentername    as WorkCenterName,
    inddtl.plannedquantity AS PlannedQuantity,
    isnull(prod.productionquantity ,0) ProductionQuantity,
    isnull(prc.duration,0)           AS ActualDuration,  
   isnull(prc.StoppageDuration,0) as StoppageDuration, 
   isnull(prc.duration,0)  - cast( vindate.duration as Numeric(18,4))  as DifferenceDuration,  
  cast ( floor( isnull(prc.StoppageDuration,0) / 60)+(cast (isnull(prc.StoppageDuration,0) as Numeric(18,4))-(floor( isnull(prc.StoppageDuration,0)/ 60)*60))/60 as Numeric(18,4))  StoppageDurationHrs, 
  cast ( floor( isnull(prc.duration,0) / 60)+(cast (isnull(prc.duration,0) as Numeric(18,4))-(floor( isnull(prc.duration,0)/ 60)*60))/60 as Numeric(18,4))  ActualDurationHrs,
  cast ( floor( isnull(vindate.duration,0) / 60)+(cast (isnull(vindate.duration,0) as Numeric(18,4))-(floor( isnull(vindate.duration,0)/ 60)*60))/60 as Numeric(18,4))  PlanDurationHrs,
  cast ( floor( isnull(vindate.duration,0) / 60)+(cast (isnull(vindate.duration,0) as Numeric(18,4))-(floor( isnull(vindate.duration,0)/ 60)*60))/60 as Numeric(18,4)) -
   cast ( floor( isnull(prc.duration,0) / 60)+(cast (isnull(prc.duration,0) as Numeric(18,4))-(floor( isnull(prc.duration,0)/ 60)*60))/60 as Numeric(18,4))
    as DifferenceHrs
from
   tindent ind,
   TINDENTDETAIL inddtl
   left outer join
   (select
     ib.indentdetailid,
     min(dateadd (mi,ic.STARTTIME ,ic.STARTDATE)) as StartDate,
     MAX(dateadd(mi,ic.ENDTIME ,ic.ENDdate)) as EndDate
    from
      tproduction ia ,
      tproductiondetail ib ,
      TPRODUCTIONRESOURCE ic
    where
    (ia.productionid= ib.productionid )
      :replacefilterfield
         and ic.PRODUCTIONDETAILID =ib.PRODUCTIONDETAILID
         and ia.PRODUCTIONID =ic.PRODUCTIONID
            and ia.PRODUCTIONDATE >=':periodfromdate'
          and ia.PRODUCTIONDATE <=':periodtodate'
     group by ib.indentdetailid
 ) tpl  on (inddtl.indentdetailid=tpl.indentdetailid)
      --  LEFT OUTER JOIN MRESOURCEtype rt on (1=1)
 left outer join VINDENTDETAILDATE vindate on(inddtl.INDENTDETAILID =vindate.INDENTDETAILID)
 left outer join tnestingplan np on (inddtl.nestingplanid=np.nestingplanid)
 outer apply (
      select 
      sum(DURATION) ACTDURATION,
      sum(isnull(StoppageDuration,0)) StoppageDuration,
      SUM(isnull(DURATION,0)- isnull(StoppageDuration,0)) DURATION
      FROM (
      select    
         RES.RESOURCETYPEID ,
         SUM(RES.DURATION) DURATION
         ,sum(ps.STOPPAGEDURATION) as StoppageDuration
      from  
         TPRODUCTIONDETAIL C  
       left outer join TPRODUCTION tp on (c.PRODUCTIONID =tp.PRODUCTIONID ) 
       left outer join TPRODUCTIONSTOPPAGE ps on (ps.PRODUCTIONDETAILID =c.PRODUCTIONDETAILID )
       LEFT OUTER JOIN TPRODUCTIONPROCESS PR    ON ( C.PRODUCTIONDETAILID = PR.PRODUCTIONDETAILID ) 
       LEFT OUTER JOIN TPRODUCTIONOPERATION OP        ON ( PR.PRODUCTIONPROCESSID = OP.PRODUCTIONPROCESSID ) 
       LEFT OUTER JOIN TPRODUCTIONRESOURCE RES         ON ( OP.PRODUCTIONOPERATIONID = RES.PRODUCTIONOPERATIONID ) 
         where
        C.indentdetailid = inddtl.indentdetailid
        and tp.PRODUCTIONDATE >=':periodfromdate'and tp.PRODUCTIONDATE <=':periodtodate'
       and isnull(pr.PRODUCTIONPROCESSID,-1) <> -1
      group by 
           RES.RESOURCETYPEID) IPRC
  ) as prc
   outer apply (
      select  
         sum(case when b.nestingplanid = -1 then c.productionquantity else d.packquantity end) ProductionQuantity
  from  
       tindentdetail b
         LEFT OUTER JOIN TPRODUCTIONDETAIL C ON ( B.INDENTDETAILID = C.INDENTDETAILID)
       left outer join tproductionitems  d on ( c.productiondetailid=d.productiondetailid and b.nestingplanid=-1 and d.stockposttype=0 and d.packquantity<>0)
          where
        b.indentdetailid = inddtl.indentdetailid  
   ) as prod ,
      mprocess p,
      mitem,
      msku,
      mworkcenter w,
      mitem npitem,MSKU npsku
where 1=1
      and ind.indentid=inddtl.indentid   
      and ind.processid = p.processid
      and ind.workcenterid=w.workcenterid
      and inddtl.itemid=mitem.itemid
      and inddtl.skuid=msku.skuid
      and inddtl.NESTINGPLANID =np.NESTINGPLANID
      and np.SHEETITEMID =npitem.ITEMID
      and np.SHEETSKUID =npsku.SKUID
      and tpl.INDENTDETAILID=inddtl.INDENTDETAILID
      and prod.ProductionQuantity<>0
  :typereplacefield
";
                        // The Type 2 totals query carries the same period limits,
                        // stoppage-adjusted durations and outer conditions as the row query, so
                        // the totals are summed over the same set of details that can appear in
                        // the pages.
                        SQLSumCommand = @"select 
   sum( cast(vindate.duration as Numeric(18,4))) as TotalPlanDuration,
     sum (isnull(prc.duration,0))           AS TotalActualDuration,  
    sum( datediff(d,vindate.startdate,tpl.startdate)) TotalDelayStart,
     sum (datediff(d,vindate.enddate,tpl.enddate)) TotalDelayEnd
from
   tindent ind,
   TINDENTDETAIL inddtl
   left outer join
   (select
     ib.indentdetailid,
     min(dateadd (mi,ic.STARTTIME ,ic.STARTDATE)) as StartDate,
     MAX(dateadd(mi,ic.ENDTIME ,ic.ENDdate)) as EndDate
    from
      tproduction ia ,
      tproductiondetail ib ,
      TPRODUCTIONRESOURCE ic
    where
    (ia.productionid= ib.productionid )
      :replacefilterfield
         and ic.PRODUCTIONDETAILID =ib.PRODUCTIONDETAILID
         and ia.PRODUCTIONID =ic.PRODUCTIONID
            and ia.PRODUCTIONDATE >=':periodfromdate'
          and ia.PRODUCTIONDATE <=':periodtodate'
     group by ib.indentdetailid
 ) tpl  on (inddtl.indentdetailid=tpl.indentdetailid)
      --  LEFT OUTER JOIN MRESOURCEtype rt on (1=1)
 left outer join VINDENTDETAILDATE vindate on(inddtl.INDENTDETAILID =vindate.INDENTDETAILID)
 left outer join tnestingplan np on (inddtl.nestingplanid=np.nestingplanid)
 outer apply (
      select 
      sum(DURATION) ACTDURATION,
      sum(isnull(StoppageDuration,0)) StoppageDuration,
      SUM(isnull(DURATION,0)- isnull(StoppageDuration,0)) DURATION
      FROM (
      select    
         RES.RESOURCETYPEID ,
         SUM(RES.DURATION) DURATION
         ,sum(ps.STOPPAGEDURATION) as StoppageDuration
      from  
         TPRODUCTIONDETAIL C  
       left outer join TPRODUCTION tp on (c.PRODUCTIONID =tp.PRODUCTIONID ) 
       left outer join TPRODUCTIONSTOPPAGE ps on (ps.PRODUCTIONDETAILID =c.PRODUCTIONDETAILID )
       LEFT OUTER JOIN TPRODUCTIONPROCESS PR    ON ( C.PRODUCTIONDETAILID = PR.PRODUCTIONDETAILID ) 
       LEFT OUTER JOIN TPRODUCTIONOPERATION OP        ON ( PR.PRODUCTIONPROCESSID = OP.PRODUCTIONPROCESSID ) 
       LEFT OUTER JOIN TPRODUCTIONRESOURCE RES         ON ( OP.PRODUCTIONOPERATIONID = RES.PRODUCTIONOPERATIONID ) 
         where
        C.indentdetailid = inddtl.indentdetailid
        and tp.PRODUCTIONDATE >=':periodfromdate'and tp.PRODUCTIONDATE <=':periodtodate'
       and isnull(pr.PRODUCTIONPROCESSID,-1) <> -1
      group by 
           RES.RESOURCETYPEID) IPRC
  ) as prc
   outer apply (
      select  
         sum(case when b.nestingplanid = -1 then c.productionquantity else d.packquantity end) ProductionQuantity
  from  
       tindentdetail b
         LEFT OUTER JOIN TPRODUCTIONDETAIL C ON ( B.INDENTDETAILID = C.INDENTDETAILID)
       left outer join tproductionitems  d on ( c.productiondetailid=d.productiondetailid and b.nestingplanid=-1 and d.stockposttype=0 and d.packquantity<>0)
          where
        b.indentdetailid = inddtl.indentdetailid  
   ) as prod ,
      mprocess p,
      mitem,
      msku,
      mworkcenter w,
      mitem npitem,MSKU npsku
where 1=1
      and ind.indentid=inddtl.indentid   
      and ind.processid = p.processid
      and ind.workcenterid=w.workcenterid
      and inddtl.itemid=mitem.itemid
      and inddtl.skuid=msku.skuid
      and inddtl.NESTINGPLANID =np.NESTINGPLANID
      and np.SHEETITEMID =npitem.ITEMID
      and np.SHEETSKUID =npsku.SKUID
      and tpl.INDENTDETAILID=inddtl.INDENTDETAILID
      and prod.ProductionQuantity<>0
  :typereplacefield
";
                    }
                }
                else
                {
                    // Count queries repeat the FROM and WHERE of the matching row query, so the
                    // count matches the number of rows that paging can reach.
                    if (Type == 0)
                    {
                        SQLCommand = @"select 
count(*)
from
   tindent ind,
   TINDENTDETAIL inddtl
   left outer join 
   (select
     ib.indentdetailid,
     min(dateadd (mi,ic.STARTTIME ,ic.STARTDATE)) as StartDate, 
     MAX(dateadd(mi,ic.ENDTIME ,ic.ENDdate)) as EndDate 
 from
   tproduction ia , 
   tproductiondetail ib     ,
   TPRODUCTIONRESOURCE ic
 where
          (ia.productionid= ib.productionid )
:replacefilterfield
     and ic.PRODUCTIONDETAILID =ib.PRODUCTIONDETAILID 
     and ia.PRODUCTIONID =ic.PRODUCTIONID 
    group by ib.indentdetailid
 ) tpl  on (inddtl.indentdetailid=tpl.indentdetailid)
 left outer join VINDENTDETAILDATE vindate on(inddtl.INDENTDETAILID =vindate.INDENTDETAILID)
 left outer join tnestingplan np on (inddtl.nestingplanid=np.nestingplanid) 
 outer apply (
      SELECT MAX(DURATION) DURATION FROM (
      SELECT     
         RES.RESOURCETYPEID ,
         SUM(RES.DURATION) DURATION
      FROM   
         TPRODUCTIONDETAIL C   
       LEFT OUTER JOIN TPRODUCTIONPROCESS PR    ON ( C.PRODUCTIONDETAILID = PR.PRODUCTIONDETAILID )  
       LEFT OUTER JOIN TPRODUCTIONOPERATION OP        ON ( PR.PRODUCTIONPROCESSID = OP.PRODUCTIONPROCESSID )  
       LEFT OUTER JOIN TPRODUCTIONRESOURCE RES         ON ( OP.PRODUCTIONOPERATIONID = RES.PRODUCTIONOPERATIONID )  
         where
        C.indentdetailid = inddtl.indentdetailid 
       and isnull(pr.PRODUCTIONPROCESSID,-1) <> -1
      GROUP BY  
            RES.RESOURCETYPEID) IPRC
  ) as prc
   outer apply (
      SELECT   
         sum(case when b.nestingplanid = -1 then c.productionquantity else d.packquantity end) ProductionQuantity
  FROM   
       tindentdetail b
         LEFT OUTER JOIN TPRODUCTIONDETAIL C ON ( B.INDENTDETAILID = C.INDENTDETAILID)
       left outer join tproductionitems  d on ( c.productiondetailid=d.productiondetailid and b.nestingplanid=-1 and d.stockposttype=0 and d.packquantity<>0) 
          where
        b.indentdetailid = inddtl.indentdetailid   
   ) as prod ,
      mprocess p,
      mitem,
      msku,
      mworkcenter w,
      mitem npitem,MSKU npsku
where  
      ind.indentid=inddtl.indentid	
  and ind.processid = p.processid
  and ind.workcenterid=w.workcenterid
  and inddtl.itemid=mitem.itemid
 and inddtl.skuid=msku.skuid 
 and inddtl.NESTINGPLANID =np.NESTINGPLANID 
   and np.SHEETITEMID =npitem.ITEMID 
   and np.SHEETSKUID =npsku.SKUID 
  :typereplacefield
";
                    }

                    // Like the row query, this count text keeps the default SKU condition and has
                    // no :typereplacefield token.
                    if (Type == 1)
                    {
                        // Type 1 counts detail rows here. When SubType 0 groups the rows, the
                        // grouped query is wrapped further down so the count matches the item groups.
                        SQLCommand = @"select
count(*) as DetailCount
from
   tindent ind,
   TINDENTDETAIL inddtl
   left outer join 
   (select
     ib.indentdetailid,
     min(dateadd (mi,ic.STARTTIME ,ic.STARTDATE)) as StartDate, 
     MAX(dateadd(mi,ic.ENDTIME ,ic.ENDdate)) as EndDate 
 from
   tproduction ia , 
   tproductiondetail ib     ,
   TPRODUCTIONRESOURCE ic
 where
          (ia.productionid= ib.productionid )
:replacefilterfield
     and ic.PRODUCTIONDETAILID =ib.PRODUCTIONDETAILID 
     and ia.PRODUCTIONID =ic.PRODUCTIONID 
    group by ib.indentdetailid
 ) tpl  on (inddtl.indentdetailid=tpl.indentdetailid)
 left outer join VINDENTDETAILDATE vindate on(inddtl.INDENTDETAILID =vindate.INDENTDETAILID)
 left outer join tnestingplan np on (inddtl.nestingplanid=np.nestingplanid) 
 outer apply (
      SELECT MAX(DURATION) DURATION FROM (
      SELECT     
         RES.RESOURCETYPEID ,
         SUM(RES.DURATION) DURATION
      FROM   
         TPRODUCTIONDETAIL C   
       LEFT OUTER JOIN TPRODUCTIONPROCESS PR    ON ( C.PRODUCTIONDETAILID = PR.PRODUCTIONDETAILID )  
       LEFT OUTER JOIN TPRODUCTIONOPERATION OP        ON ( PR.PRODUCTIONPROCESSID = OP.PRODUCTIONPROCESSID )  
       LEFT OUTER JOIN TPRODUCTIONRESOURCE RES         ON ( OP.PRODUCTIONOPERATIONID = RES.PRODUCTIONOPERATIONID )  
         where
        C.indentdetailid = inddtl.indentdetailid 
       and isnull(pr.PRODUCTIONPROCESSID,-1) <> -1
      GROUP BY  
            RES.RESOURCETYPEID) IPRC
  ) as prc
   outer apply (
      SELECT   
         sum(case when b.nestingplanid = -1 then c.productionquantity else d.packquantity end) ProductionQuantity
  FROM   
       tindentdetail b
         LEFT OUTER JOIN TPRODUCTIONDETAIL C ON ( B.INDENTDETAILID = C.INDENTDETAILID)
       left outer join tproductionitems  d on ( c.productiondetailid=d.productiondetailid and b.nestingplanid=-1 and d.stockposttype=0 and d.packquantity<>0) 
          where
        b.indentdetailid = inddtl.indentdetailid   
   ) as prod ,
      mprocess p,
      mitem,
      msku,
      mworkcenter w,
      mitem npitem,MSKU npsku
where  
      ind.indentid=inddtl.indentid	
  and ind.processid = p.processid
  and ind.workcenterid=w.workcenterid
  and inddtl.itemid=mitem.itemid
and mitem.DEFAULTSKUID =inddtl.skuid
 and inddtl.skuid=msku.skuid 
 and inddtl.NESTINGPLANID =np.NESTINGPLANID 
   and np.SHEETITEMID =npitem.ITEMID 
   and np.SHEETSKUID =npsku.SKUID 
";
                    }

                    if (Type == 2)
                    {
                        // The Type 2 count keeps the period limits on tpl and the outer conditions
                        // on tpl and prod. Its prc subquery takes the MAX of per-resource-type
                        // minutes and has no period or stoppage terms; prc columns appear in none
                        // of its conditions.
                        SQLCommand = @"select
count(*)
from
   tindent ind,
   TINDENTDETAIL inddtl
   left outer join
   (select
     ib.indentdetailid,
     min(dateadd (mi,ic.STARTTIME ,ic.STARTDATE)) as StartDate,
     MAX(dateadd(mi,ic.ENDTIME ,ic.ENDdate)) as EndDate
    from
      tproduction ia ,
      tproductiondetail ib ,
      TPRODUCTIONRESOURCE ic
    where
    (ia.productionid= ib.productionid )
      :replacefilterfield
         and ic.PRODUCTIONDETAILID =ib.PRODUCTIONDETAILID
         and ia.PRODUCTIONID =ic.PRODUCTIONID
            and ia.PRODUCTIONDATE >=':periodfromdate'
          and ia.PRODUCTIONDATE <=':periodtodate'
     group by ib.indentdetailid
 ) tpl  on (inddtl.indentdetailid=tpl.indentdetailid)
      --  LEFT OUTER JOIN MRESOURCEtype rt on (1=1)
 left outer join VINDENTDETAILDATE vindate on(inddtl.INDENTDETAILID =vindate.INDENTDETAILID)
 left outer join tnestingplan np on (inddtl.nestingplanid=np.nestingplanid)
 outer apply (
      select MAX(DURATION) DURATION FROM (
      select    
         RES.RESOURCETYPEID ,
         SUM(RES.DURATION) DURATION
      from  
         TPRODUCTIONDETAIL C  
       LEFT OUTER JOIN TPRODUCTIONPROCESS PR    ON ( C.PRODUCTIONDETAILID = PR.PRODUCTIONDETAILID ) 
       LEFT OUTER JOIN TPRODUCTIONOPERATION OP        ON ( PR.PRODUCTIONPROCESSID = OP.PRODUCTIONPROCESSID ) 
       LEFT OUTER JOIN TPRODUCTIONRESOURCE RES         ON ( OP.PRODUCTIONOPERATIONID = RES.PRODUCTIONOPERATIONID ) 
         where
        C.indentdetailid = inddtl.indentdetailid
       and isnull(pr.PRODUCTIONPROCESSID,-1) <> -1
      group by 
           RES.RESOURCETYPEID) IPRC
  ) as prc
   outer apply (
      select  
         sum(case when b.nestingplanid = -1 then c.productionquantity else d.packquantity end) ProductionQuantity
  from  
       tindentdetail b
         LEFT OUTER JOIN TPRODUCTIONDETAIL C ON ( B.INDENTDETAILID = C.INDENTDETAILID)
       left outer join tproductionitems  d on ( c.productiondetailid=d.productiondetailid and b.nestingplanid=-1 and d.stockposttype=0 and d.packquantity<>0)
          where
        b.indentdetailid = inddtl.indentdetailid  
   ) as prod ,
      mprocess p,
      mitem,
      msku,
      mworkcenter w,
      mitem npitem,MSKU npsku
where 1=1
      and ind.indentid=inddtl.indentid   
      and ind.processid = p.processid
      and ind.workcenterid=w.workcenterid
      and inddtl.itemid=mitem.itemid
      and inddtl.skuid=msku.skuid
      and inddtl.NESTINGPLANID =np.NESTINGPLANID
      and np.SHEETITEMID =npitem.ITEMID
      and np.SHEETSKUID =npsku.SKUID
      and tpl.INDENTDETAILID=inddtl.INDENTDETAILID
      and prod.ProductionQuantity<>0
  :typereplacefield
";
                    }
                }
                // The Type 0 helper runs first with the request criteria and then with the user's
                // stored criteria. Both the row or count text and the totals text pass through it,
                // so the page and the totals see the same criteria.
                if (Type == 0)
                {
                    SQLCommand = ApplyScheduleVariance(SQLCommand, CriteriaDTO, LoginDTO);
                    SQLCommand = ApplyScheduleVariance(SQLCommand, LoginDTO.UserCriteriaDTO, LoginDTO);
                    SQLSumCommand = ApplyScheduleVariance(SQLSumCommand, CriteriaDTO, LoginDTO);
                    SQLSumCommand = ApplyScheduleVariance(SQLSumCommand, LoginDTO.UserCriteriaDTO, LoginDTO);

                }

                // The difference filter is built only for Types 0 and 2 and fills their
                // :typereplacefield slot. A DifferenceType of 0, or any value above 4, leaves the
                // slot empty.
                if (Type == 0 || Type == 2)
                {
                    if (DifferenceType == 0)
                    {
                        TypeFilterField = "";
                    }
                    // Value 1 keeps details whose start or end falls on the planned day. A missing
                    // actual date is replaced by 31-dec-9999, so a detail with set plan dates and
                    // no production gives a large positive difference and never counts as on time.
                    if (DifferenceType == 1)
                    {
                        TypeFilterField = @"and 
 (   datediff(d,vindate.startdate,isnull(tpl.startdate,'31-dec-9999')) =0 or 
 datediff(d,vindate.enddate,isnull(tpl.enddate,'31-dec-9999')) =0 
 )
";
                    }
                    // Value 2 keeps details where the start or the end differs from the plan in
                    // either direction; details with no actual dates fall in here through the
                    // 31-dec-9999 replacement.
                    if (DifferenceType == 2)
                    {
                        TypeFilterField = @"and 
 (   datediff(d,vindate.startdate,isnull(tpl.startdate,'31-dec-9999')) <>0 or 
 datediff(d,vindate.enddate,isnull(tpl.enddate,'31-dec-9999')) <>0 
 )
";
                    }
                    // Value 3 keeps details whose actual start or end is later than planned,
                    // because datediff(d, plan, actual) is positive when the actual day comes
                    // after the planned one. Details with no production land here too.
                    if (DifferenceType == 3)
                    {
                        TypeFilterField = @"and 
 (   datediff(d,vindate.startdate,isnull(tpl.startdate,'31-dec-9999')) >0 or 
 datediff(d,vindate.enddate,isnull(tpl.enddate,'31-dec-9999')) >0 
 )
";
                    }
                    // Value 4 keeps details that started or ended earlier than planned, that is,
                    // with a negative day difference.
                    if (DifferenceType == 4)
                    {
                        TypeFilterField = @"and 
 (   datediff(d,vindate.startdate,isnull(tpl.startdate,'31-dec-9999')) <0 or 
 datediff(d,vindate.enddate,isnull(tpl.enddate,'31-dec-9999')) <0 
 )
";
                    }
                }
                // Type 1 uses its own helper, again with the request criteria first and the user's
                // stored criteria second, for both texts.
                if (Type == 1)
                {
                    SQLCommand = ApplyProductionPlanVsActual(SQLCommand, CriteriaDTO, LoginDTO);
                    SQLCommand = ApplyProductionPlanVsActual(SQLCommand, LoginDTO.UserCriteriaDTO, LoginDTO);
                    SQLSumCommand = ApplyProductionPlanVsActual(SQLSumCommand, CriteriaDTO, LoginDTO);
                    SQLSumCommand = ApplyProductionPlanVsActual(SQLSumCommand, LoginDTO.UserCriteriaDTO, LoginDTO);
                }
                if (Type == 1)
                {
                    // SubType 0 groups the rows by item. The GROUP BY repeats the full CASE
                    // expressions because SQL Server does not accept select-list aliases there. It
                    // is appended after the helper calls, so it ends the text.
                    if (SubType == 0)
                    {
                        SQLCommand += " group by  \r\n";
                        SQLCommand += " case when inddtl.ITEMID  =-1 then np.sheetitemid  else inddtl.ITEMID end,case when inddtl.ITEMID  =-1 then npitem.itemcode else mitem.ITEMCODE end,case when inddtl.ITEMID  =-1 then npitem.itemname  else mitem.ITEMNAME end\r\n";
                        // In count mode the grouped query is wrapped so that groups are counted
                        // rather than details. For example, 10 detail rows spread over 3 items
                        // give 3.
                        if (Count)
                        {
                            SQLCommand = "select count(*) from (" + SQLCommand + ") grp";
                        }
                    }
                }
                // Type 2 has its own helper, applied in the same order to the row or count text
                // and to the totals text.
                if (Type == 2)
                {
                    SQLCommand = ApplyScheduleVarianceProductionBased(SQLCommand, CriteriaDTO, LoginDTO);
                    SQLCommand = ApplyScheduleVarianceProductionBased(SQLCommand, LoginDTO.UserCriteriaDTO, LoginDTO);
                    SQLSumCommand = ApplyScheduleVarianceProductionBased(SQLSumCommand, CriteriaDTO, LoginDTO);
                    SQLSumCommand = ApplyScheduleVarianceProductionBased(SQLSumCommand, LoginDTO.UserCriteriaDTO, LoginDTO);

                }


                // Names and values are paired by position, so both arrays must stay in the same
                // order. Substitution runs after every helper call, so the placeholders are still
                // present in the text when the helpers receive it.
                string[] ParamName = { "periodfromdate", "periodtodate", "fields", "replacefilterfield", "typereplacefield" };
                object[] ParamValue = { PeriodFromDate, PeriodToDate, FieldCollection, FilterField, TypeFilterField };
                SQLCommand = commonFn.ChangedByNamedParam(SQLCommand, ParamName, ParamValue);
                SQLSumCommand = commonFn.ChangedByNamedParam(SQLSumCommand, ParamName, ParamValue);


                // Row mode runs two queries: the page query with FirstNumber and MaxResult, and
                // the totals query with -1 for both paging arguments.
                if (Count == false)
                {
                    List<EfficiencyReportDTO> Ds = ObjFrameDAL.ExceuteSelectQuery<EfficiencyReportDTO>(SQLCommand, LoginDTO, FirstNumber, MaxResult);
                    List<EfficiencyReportDTO> DsSum = ObjFrameDAL.ExceuteSelectQuery<EfficiencyReportDTO>(SQLSumCommand, LoginDTO, -1, -1);
                    // Every row on the page receives the one totals row. The fields a Type's
                    // totals query does not select are copied as they came back from it.
                    for (int i = 0; i < Ds.Count; i++)
                    {
                        if (DsSum.Count > 0)
                        {
                            Ds[i].TotalDelayStart = DsSum[0].TotalDelayStart;
                            Ds[i].TotalDelayEnd = DsSum[0].TotalDelayEnd;
                            Ds[i].TotalActualDuration = DsSum[0].TotalActualDuration;
                            Ds[i].TotalPlanDuration = DsSum[0].TotalPlanDuration;
                            Ds[i].TotalPlannedQuantity = DsSum[0].TotalPlannedQuantity;
                            Ds[i].TotalProductionQuantity = DsSum[0].TotalProductionQuantity;
                        }
                    }
                    // Minute values become display text through MinutesIntoTime after
                    // Convert.ToInt32. CallTotalDifference uses total actual minus total plan: 480
                    // and 450 minutes pass 30.
                    for (int i = 0; i < Ds.Count; i++)
                    {
                        Ds[i].CallTotalActualDuration = commonFn.MinutesIntoTime(System.Convert.ToInt32(Ds[i].TotalActualDuration));
                        Ds[i].CallTotalPlanDuration = commonFn.MinutesIntoTime(System.Convert.ToInt32(Ds[i].TotalPlanDuration));
                        Ds[i].CallActualDuration = commonFn.MinutesIntoTime(System.Convert.ToInt32(Ds[i].ActualDuration));
                        Ds[i].CallPlanDuration = commonFn.MinutesIntoTime(System.Convert.ToInt32(Ds[i].PlanDuration));
                        Ds[i].CallDifference = commonFn.MinutesIntoTime(System.Convert.ToInt32(Ds[i].DifferenceDuration));
                        Ds[i].CallTotalDifference = commonFn.MinutesIntoTime(System.Convert.ToInt32(Ds[i].TotalActualDuration) - System.Convert.ToInt32(Ds[i].TotalPlanDuration));
                    }
                    return Ds;
                }
                else
                {
                    // In count mode the result is a list holding one otherwise empty DTO, whose
                    // NumberOfRecords carries the count returned by TotalCountSql.
                    List<EfficiencyReportDTO> Ds = new List<EfficiencyReportDTO>();
                    EfficiencyReportDTO Dstemp = new EfficiencyReportDTO();
                    int temp = ObjFrameDAL.TotalCountSql(SQLCommand, LoginDTO, true);
                    Dstemp.NumberOfRecords = temp;
                    Ds.Add(Dstemp);
                    return Ds;
                }

            }
            catch (Exception ex)
            {
                // Exceptions from parsing the criteria, building the text or running the queries
                // are passed on to the caller.
                throw ex;
            }
        }
    }
}
