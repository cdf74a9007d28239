/*
 * Builds and runs a utilization report over production resource time, choosing one of four SQL
 * layouts from Type and SubType, or only counting rows when Count is set. The method first turns
 * the first criteria section into SQL text fragments, passing id lists through ToSafeSqlInList,
 * then fills the chosen query's colon-prefixed tokens from those fragments with
 * ChangedByNamedParam. The main query runs paged on a lazy-loading DAL. The two summary-style
 * layouts also run an unpaged totals query on a second DAL and copy its first row onto every
 * result row. Minute figures then get text forms before the commit, and a later failure rolls back
 * and rethrows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using TalraVia.DTO.Production;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using NHibernate;
using Omu.ValueInjecter;

namespace TalraVia.CustomCode.Production
{
    public partial class ProductionDAL : IProductionDAL
    {
        /// <summary>
        /// Type and SubType together pick the layout. Both 0 gives per-subperiod totals by resource
        /// type. Type 0 with SubType nonzero gives one summary row per resolved type. Type nonzero
        /// with SubType 0 gives a detail row per resource, machine or employee. Both nonzero gives
        /// per-item totals over the matched periods. FirstNumber and MaxResult page only the main
        /// query. PeriodType is bound only in the two layouts that join mgbperiod. With Count true
        /// the result is a one-element list whose NumberOfRecords holds the count.
        /// </summary>
        public List<ResourceTypeUtilizationDTO> GetResourceTypeUtilizationReport(int Type, int SubType, int FirstNumber, int MaxResult, int PeriodType, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, Boolean Count = false)
        {
            // Left null until the criteria have been parsed, so the catch block can tell whether
            // there is a session to roll back.
            IGenericLazyLoadingFrameDAL GenericDAL = null;
            // Supplies three things: the epoch-to-date conversion for the criteria values, the
            // token substitution into the SQL text, and the minute-to-text formatting applied to
            // every result row at the end.
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            // Used only for the unpaged totals query. The Commit and Rollback calls in this method
            // are made on GenericDAL alone, not on this instance.
            IGenericFrameDAL NHibernateGenericDAL1 = new GenericNhibernateFrameDAL();
            try
            {
                string strSQL = "";
                // Holds the totals query. It stays empty in the layouts that have none, but it is
                // still passed through token substitution along with strSQL.
                string strSQL1 = "";
                // Fills :replacedatefilterfield, which appears only in the two period layouts.
                // Each clause added to it begins with " and", so the clauses chain directly after
                // the p.gbperiodid=pd.gbperiodid condition that the token follows.
                string strSqlWhereCondition = "";
                // tempDate and tempDate1 hold the periodto and periodfrom bounds used in the
                // period-overlap test. tempDate18 holds periodtodate, the upper bound substituted
                // for :periodtodate in the summary and detail layouts.
                string tempDate = "";
                string tempDate1 = "";
                string tempDate18 = "";
                // Set from the periodid criterion. Its value is written into strSqlWhereCondition
                // at once, so it matters only through that text.
                int periodid = 0;
                // Text placed at :replaceperiod in both the select list and the group by. When it
                // is not empty it must end with a comma, because the next column follows it
                // directly in both places.
                String replacePeriod = "";
                // Fills :otoureplacefilter, the ou filter inside the overtime subquery on alias
                // ot. productionOuFilter, declared next, fills :proureplacefilter on the
                // production rows under alias ap.
                String buttonsclick = "";
                String productionOuFilter = "";
                // The strfilter variables hold the cleaned lists for one criterion each. They are
                // only read again when the same criterion builds its clauses.
                String strfilter = "";
                String strfilter1 = "";
                String strfilter3 = "";
                String strfilter4 = "";
                String strfilter5 = "";
                String strfilter6 = "";
                String strfilter7 = "";
                String strfilter8 = "";
                // Fills :summaryreplacefilter, the outer where clause of the summary and detail
                // layouts. Its aliases therefore refer to that outer level: a is the aggregated
                // item row, and rt, mt and et are the type masters.
                String enabledisable = "";
                // Holds periodfromdate, the lower bound substituted for :periodfromdate.
                String strPeriod = "";
                // Fills :actionreplace inside the task-detail subquery, so where that subquery
                // appears, TaskBooked is limited to the same employee list.
                string taskreturnclick = "";
                // Any nonzero value picks the attendance expression that subtracts extra hours. It
                // is also passed as a token value, alongside the others.
                int includeextrahrs = 0;
                // Fills :resourcetypefilter, which sits inside the inner aggregate where alias a
                // is tproductionresource. The totals queries have no such token, so this filter
                // narrows the listed rows but not the totals.
                String resorutcename = "";
                // With no criteria, every fragment stays empty and the date bounds fall back to
                // the fixed defaults set after the loop.
                if (CriteriaDTO != null)
                {
                    // Only the first section is read. An empty section list, or a null FieldName
                    // in the ToLower calls below, throws here. That happens before GenericDAL
                    // exists, so the catch block rethrows without a rollback.
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                    {
                        // The checks are separate ifs on the lower-cased name, so a name matching
                        // none of them is ignored. A repeated attribute appends its clause again.
                        // Repeated in() clauses are ANDed, so two entries with disjoint lists
                        // match nothing.
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "resourcetypeid")
                        {
                            // ToSafeSqlInList keeps only integers and simply quoted items, so a
                            // value such as "3, 7 ,x" becomes "3,7" before it is placed in the
                            // in() list.
                            strfilter = ToSafeSqlInList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));
                            // The same list filters the master resource row, alias b, in the
                            // period layouts. In the summary and detail layouts it filters the
                            // production resource row inside the inner aggregate.
                            strSqlWhereCondition += " and b.resourcetypeid in(" + strfilter + ")";
                            resorutcename = resorutcename + " and a.ResourceTypeId in(" + strfilter + ")";

                        }
                        // Applies only to the summary and detail layouts, through the
                        // mresourcetype alias rt in their outer where. The period layouts never
                        // test resource nature.
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "resourcenature")
                        {
                            strfilter8 = ToSafeSqlInList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));
                            enabledisable = enabledisable + " and rt.resourcenature in(" + strfilter8 + ")";

                        }
                        // A resource id list constrains b.RESOURCEID in the period layouts and the
                        // aggregated row's resourceid in the summary and detail layouts.
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "resourceid")
                        {
                            strfilter1 = ToSafeSqlInList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));
                            strSqlWhereCondition += " and b.RESOURCEID in(" + strfilter1 + ")";
                            enabledisable = enabledisable + " and a.resourceid in(" + strfilter1 + ")";

                        }
                        // An employee list goes to three places: the period filter on d, the outer
                        // filter on the aggregated row, and the task-detail subquery on
                        // attendedbyemployeeid.
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "employeeid")
                        {
                            strfilter3 = ToSafeSqlInList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));
                            strSqlWhereCondition += " and d.EMPLOYEEID in(" + strfilter3 + ")";
                            enabledisable = enabledisable + " and a.EmployeeID in(" + strfilter3 + ")";
                            taskreturnclick += " and td.attendedbyemployeeid in(" + strfilter3 + ")";
                        }
                        // Same split as resourceid, applied to c.MACHINEID in the period layouts
                        // and to the aggregated row's machineid elsewhere.
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "machineid")
                        {
                            strfilter4 = ToSafeSqlInList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));
                            strSqlWhereCondition += " and c.MACHINEID in(" + strfilter4 + ")";
                            enabledisable = enabledisable + " and a.machineid in(" + strfilter4 + ")";

                        }
                        // periodto and periodfrom together keep only periods that overlap the
                        // chosen range. A period stays when it starts on or before periodto and
                        // ends on or after periodfrom. Either bound may be given alone.
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodto")
                        {
                            // The "/" in the format is the current culture's date separator, so
                            // the text written into the SQL follows the thread culture.
                            // Convert.ToInt64 throws on non-numeric text before FromEpoch is
                            // reached.
                            tempDate = CommonFunctionDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");
                            strSqlWhereCondition += " and p.gbperiodfromdate<='" + tempDate + "'";

                        }
                        // Mirrors periodto, with the comparison on the period's end date, so the
                        // two together test overlap rather than containment.
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodfrom")
                        {
                            tempDate1 = CommonFunctionDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");
                            strSqlWhereCondition += " and p.gbperiodtodate  >='" + tempDate1 + "'";

                        }
                        // Convert.ToInt32 makes the value numeric, so it is written unquoted and
                        // needs no list cleaning. A value that is not an integer throws here,
                        // before the DAL exists.
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodid")
                        {
                            periodid = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                            strSqlWhereCondition += " and pd.gbperiodid in(" + periodid.ToString() + ")";


                        }
                        // One ou list filters both the production rows and the overtime rows, so
                        // overtime is limited by the same list as production time.
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ouid")
                        {
                            strfilter5 = ToSafeSqlInList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));
                            buttonsclick = buttonsclick + " and ot.ouid in(" + strfilter5 + ")";
                            productionOuFilter = productionOuFilter + " and ap.ouid in(" + strfilter5 + ")";

                        }
                        // periodtodate and periodfromdate feed the quoted ':periodtodate' and
                        // ':periodfromdate' tokens. These bound the production, attendance, task,
                        // overtime and calendar subqueries in the summary and detail layouts. The
                        // period layouts do not contain these tokens. A repeated field keeps its
                        // last value.
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
                        {
                            tempDate18 = CommonFunctionDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");

                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodfromdate")
                        {
                            strPeriod = CommonFunctionDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");
                        }
                        // Both employeetypeid and machinetypeid compare the same resolved type id:
                        // resource type first, then machine type, then gcm id. When both are
                        // given, the two in() lists are ANDed, so a row passes only if its
                        // resolved id is in both lists.
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "employeetypeid")
                        {
                            strfilter6 = ToSafeSqlInList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));
                            enabledisable = enabledisable + "  and CASE  WHEN a.resourceid <> -1 THEN rt.ResourceTypeId WHEN a.machineid <> -1 THEN mt.machinetypeid WHEN a.EmployeeID <> -1 THEN et.gcmid ELSE -1 END in(" + strfilter6 + ")";
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "machinetypeid")
                        {
                            strfilter7 = ToSafeSqlInList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));
                            enabledisable = enabledisable + " and CASE  WHEN a.resourceid <> -1 THEN rt.ResourceTypeId WHEN a.machineid <> -1 THEN mt.machinetypeid WHEN a.EmployeeID <> -1 THEN et.gcmid ELSE -1 END in(" + strfilter7 + ")";
                        }

                        // The ToLower on the literal leaves it unchanged. Any nonzero value
                        // switches the attendance minutes below to exclude extra hours.
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "includeextrahrs".ToLower())
                        {
                            includeextrahrs = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                    }
                }
                // Without periodfromdate, the lower bound is the format string's own text. It
                // holds only digits and dashes, which DateTime formatting copies literally, so the
                // result does not depend on the current date.
                if (strPeriod == "")
                {
                    strPeriod = System.DateTime.Now.ToString("1899-01-01");


                }
                // Likewise a fixed upper bound when periodtodate is absent, leaving the range
                // effectively open on that side.
                if (tempDate18 == "")
                {
                    tempDate18 = System.DateTime.Now.ToString("9999-12-31");

                }
                // Created only after parsing succeeds. From here on, any failure reaches Rollback
                // in the catch block.
                GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                string whRequirement;
                // Text for :workedhrsreplace inside the TDAILYATTENDANCE subquery, which yields
                // ecal.workingminutes for employee rows. Adding 0.0 makes the SQL Server sum
                // decimal, so later divisions by it keep their fraction instead of truncating.
                whRequirement = "Sum(workedhours)+0.0 workingminutes\r\n";
                if (includeextrahrs != 0)
                {
                    // With includeextrahrs set, each attendance row contributes workedhours minus
                    // extrahours. For example, 500 and 60 give 440 minutes instead of 500.
                    whRequirement = "Sum(workedhours-extrahours)+0.0 workingminutes\r\n";
                }
                // Type 0 produces rows per resource type. The else branch produces rows per
                // individual resource, machine or employee.
                if (Type == 0)
                {
                    if (SubType == 0)
                    {
                        // In the query below, WorkMinutes weights each row's daily minutes by the
                        // calendar detail type of the production date. Types 0 and 3 count 0, type
                        // 1 counts in full and type 2 counts half. Any other type gives NULL,
                        // which SUM skips. A resource on a 480-minute work center on a type-2 day
                        // adds 240. Employee rows use a fixed 9 * 60 = 540 minutes per row.
                        if (Count == false)
                        {
                            // Puts the subperiod name first in both the select and the group by,
                            // giving one row per subperiod and resolved type.
                            replacePeriod = "pd.SubPeriodName ,\r\n";
                            // Walks from each production through detail, process and operation to
                            // production resource rows, then comma-joins the masters. The where
                            // conditions require a match in mresource, mmachine and memployee at
                            // once, so an id of -1 survives only if that master holds such a row.
                            // The type columns take the first id that is not -1, in the order
                            // resource, machine, employee: resourceid -1 with machineid 7 resolves
                            // to machine type columns. Project sums durations whose detail
                            // allocationid is not -1, and Others sums those where it is.
                            strSQL = @"select  
                 :replaceperiod          
                 case 
                            when a.resourceid <>-1 then rt.ResourceTypeId
                            when a.machineid  <>-1 then mt.machinetypeid
                            when a.EmployeeID  <>-1 then et.gcmid
                            else -1 end as ResourceTypeId,
                 case
                            when a.resourceid <>-1 then rt.ResourceTypeCode 
                            when a.machineid  <>-1 then mt.machinetypecode 
                            when a.EmployeeID  <>-1 then et.gcmcode 
                            else 'None' end as ResourceTypeCode,
                  case 
                            when a.resourceid <>-1 then rt.resourcetypename 
                            when a.machineid  <>-1 then mt.machinetypename 
                            when a.EmployeeID  <>-1 then et.gcmname 
                            else 'None' end as ResourceTypeName,                     
                            sum(case when dtl.allocationid = -1 then 0 else  a.Duration  end) Project,
                            sum(case when dtl.allocationid = -1 then  a.Duration else 0 end) Others  ,
                            sum(case when a.resourceid <>-1 then rwc.workingminutes
                            when a.machineid  <>-1 then mwc.workingminutes
                            when a.EmployeeID  <>-1 then   9 * 60     
                            else 0 end   * 
                            case when caldet.DETAILTYPE in (0,3) then 0 when caldet.DETAILTYPE in (1) then 1 when caldet.DETAILTYPE in (2) then .5 end) WorkMinutes,
                            isnull(sum(vot.duration),0) OTminutes,
                            isnull(SUM(hh.STOPPAGEDURATION ),0) as StoppageDuration
                    from
                            tproduction ap 
                            left outer join TPRODUCTIONDETAIL dtl on (ap.PRODUCTIONID=dtl.PRODUCTIONID)	
                            left outer join TPRODUCTIONPROCESS pr on (dtl.PRODUCTIONdetailID=pr.PRODUCTIONdetailID)	
                            left outer join TPRODUCTIONOperation op on (pr.PRODUCTIONprocessID=op.PRODUCTIONprocessID)	
                            left outer join tproductionresource a on (op.PRODUCTIONoperationID=a.PRODUCTIONoperationID)                    
                            LEFT OUTER JOIN TPRODUCTIONSTOPPAGE  hh ON ( a.PRODUCTIONRESOURCEID =hh.PRODUCTIONRESOURCEID)
                            left outer join VOvertimeSummary vOT on (a.employeeid=vot.Employeeid and ap.productiondate=vot.forthedate),
                            mmachine c,
                            memployee d ,
                            mresource  b,
                            mresourcetype rt,
                            mworkcenter Mwc,
                            mworkcenter Rwc,
                            mcalendardetail caldet,
                            mgbperioddetail pd, 
                            mgbperiod p,
                            mmachinetype mt,  
                            mgcm et,
                            mshift  shift
                    where 
                            a.resourceid=b.resourceid and
                            b.resourcetypeid=rt.resourcetypeid and 
                            b.workcenterid=Rwc.workcenterid and
                            a.machineid=c.machineid and
                            c.machinetypeid=mt.machinetypeid and 
                            c.workcenterid=mwc.workcenterid and
                            a.EmployeeID=d.EmployeeID   and 
                            d.worktypeid=et.gcmid and 
                            d.shiftid=shift.shiftid and
                            caldet.DETAILDATE = ap.productiondate and                       
                            p.PeriodType=:PeriodType and 
                            p.gbperiodid=pd.gbperiodid  
                            :replacedatefilterfield
                            and ap.productiondate between pd.subperiodfromdate and subperiodtodate
                   group by 
                      :replaceperiod          
                   case    
                            when a.resourceid <>-1 then rt.ResourceTypeId
                            when a.machineid  <>-1 then mt.machinetypeid
                            when a.EmployeeID  <>-1 then et.gcmid
                            else -1 end,
                   case    
                            when a.resourceid <>-1 then rt.ResourceTypeCode
                            when a.machineid  <>-1 then mt.machinetypecode
                            when a.EmployeeID  <>-1 then et.gcmcode
                            else 'None' end,
                    case    
                            when a.resourceid <>-1 then rt.resourcetypename 
                            when a.machineid  <>-1 then mt.machinetypename
                            when a.EmployeeID  <>-1 then et.gcmname
                            else 'None' end
";
                        }
                        else
                        {
                            // The count branch sets the same period prefix so its group by matches
                            // the report's grouping.
                            replacePeriod = "pd.SubPeriodName ,\r\n";
                            // Keeps the same joins, filters and grouping but selects count(*), so
                            // each group yields one row holding its own size. The figure reported
                            // comes from GenericDAL.TotalCountSql run over this text.
                            strSQL = @"select  
           count(*)
        from
                tproduction ap 
                left outer join TPRODUCTIONDETAIL dtl on (ap.PRODUCTIONID=dtl.PRODUCTIONID)	
                left outer join TPRODUCTIONPROCESS pr on (dtl.PRODUCTIONdetailID=pr.PRODUCTIONdetailID)	
                left outer join TPRODUCTIONOperation op on (pr.PRODUCTIONprocessID=op.PRODUCTIONprocessID)	
                left outer join tproductionresource a on (op.PRODUCTIONoperationID=a.PRODUCTIONoperationID)       
                LEFT OUTER JOIN TPRODUCTIONSTOPPAGE  hh ON ( a.PRODUCTIONRESOURCEID =hh.PRODUCTIONRESOURCEID)
                left outer join VOvertimeSummary vOT on (a.employeeid=vot.Employeeid and ap.productiondate=vot.forthedate),
                mmachine c,
                memployee d ,
                mresource  b,
                mresourcetype rt,
                mworkcenter Mwc,
                mworkcenter Rwc,
                mcalendardetail caldet,
                mgbperioddetail pd, 
                mgbperiod p,
                mmachinetype mt,  
                mgcm et,
                mshift  shift
        where 
                a.resourceid=b.resourceid and
                b.resourcetypeid=rt.resourcetypeid and 
                b.workcenterid=Rwc.workcenterid and
                a.machineid=c.machineid and
                c.machinetypeid=mt.machinetypeid and 
                c.workcenterid=mwc.workcenterid and
                a.EmployeeID=d.EmployeeID   and 
                d.worktypeid=et.gcmid and 
                d.shiftid=shift.shiftid and
                caldet.DETAILDATE = ap.productiondate and                 
                p.PeriodType=:PeriodType and 
                p.gbperiodid=pd.gbperiodid  
                :replacedatefilterfield
                and ap.productiondate between pd.subperiodfromdate and subperiodtodate
       group by 
          :replaceperiod      
       case    
                when a.resourceid <>-1 then rt.ResourceTypeId
                when a.machineid  <>-1 then mt.machinetypeid
                when a.EmployeeID  <>-1 then et.gcmid
                else -1 end,
       case    
                when a.resourceid <>-1 then rt.ResourceTypeCode
                when a.machineid  <>-1 then mt.machinetypecode
                when a.EmployeeID  <>-1 then et.gcmcode
                else 'None' end,
        case    
                when a.resourceid <>-1 then rt.resourcetypename 
                when a.machineid  <>-1 then mt.machinetypename
                when a.EmployeeID  <>-1 then et.gcmname
                else 'None' end
";
                        }
                    }
                    else
                    {
                        // Summary by type. The inner query sums each resource, machine and
                        // employee combination within the periodfromdate to periodtodate range,
                        // joining stoppages pre-summed per production resource so each resource
                        // row meets at most one stoppage row. In it, Project sums every duration
                        // and Others only those whose detail has allocationid -1. The outer query
                        // joins attendance (ecal), task, overtime and per-work-center calendar
                        // minutes (mwc, rwc), then groups by the resolved type with an R, M, E or
                        // O Type column.
                        if (Count == false)
                        {
                            // Each utilization percent divides the group's Project plus Others by
                            // its overtime plus the matching working minutes, multiplies by 100
                            // and rounds to two decimals. A divisor that sums to zero is replaced
                            // by 1. For Project plus Others of 300, overtime of 60 and working
                            // minutes of 540, the result is 300 / 600 * 100 = 50.00. WorkMinutes
                            // picks rwc, mwc or ecal minutes by the same resource, machine,
                            // employee priority. TaskBooked is multiplied by 1.1.
                            strSQL = @"select CASE 
             WHEN a.resourceid <> -1 THEN 'R' 
             WHEN a.machineid <> -1 THEN 'M' 
             WHEN a.EmployeeID <> -1 THEN 'E' 
             ELSE 'O' 
           END                          Type, 
           CASE 
             WHEN a.resourceid <> -1 THEN rt.ResourceTypeId 
             WHEN a.machineid <> -1 THEN mt.machinetypeid 
             WHEN a.EmployeeID <> -1 THEN et.gcmid 
             ELSE -1 
           END                          AS ResourceTypeId, 
           CASE 
             WHEN a.resourceid <> -1 THEN rt.ResourceTypeCode 
             WHEN a.machineid <> -1 THEN mt.machinetypecode 
             WHEN a.EmployeeID <> -1 THEN et.gcmcode 
             ELSE 'None' 
           END                          AS ResourceTypeCode, 
           CASE 
             WHEN a.resourceid <> -1 THEN rt.resourcetypename 
             WHEN a.machineid <> -1 THEN mt.machinetypename 
             WHEN a.EmployeeID <> -1 THEN et.gcmname 
             ELSE 'None' 
           END                          AS ResourceTypeName, 
           Sum(a.Project)               Project, 
           Sum(a.Others)                Others, 
           Sum(a.StoppageDuration)      StoppageDuration, 
           Isnull(Sum(vot.duration), 0) OTminutes, 
            Isnull(Sum(td.TaskBooked), 0)*1.1 TaskBooked, 
         sum(CASE
                              WHEN a.resourceid <> -1 THEN rwc.workingminutes
                              WHEN a.machineid <> -1 THEN mwc.workingminutes
                              WHEN a.EmployeeID <> -1 THEN ecal.workingminutes
                              ELSE '0'
                            END  )                       WorkMinutes,     
        cast (sum(a.Project+a.Others)/case when sum (Isnull(( vot.duration ), 0) + ecal.workingminutes)=0 then 1 else sum (Isnull(( vot.duration ), 0) + ecal.workingminutes) end *100 as numeric(18,2)) as EmployeeUtilizePercent, 
        cast (sum(a.Project+a.Others)/case when sum (Isnull(( vot.duration ), 0) + mwc.workingminutes)= 0then 1 else sum (Isnull(( vot.duration ), 0) + mwc.workingminutes)end *100 as numeric(18,2))as MachineUtilizePercent,
        cast (sum(a.Project+a.Others)/case when sum (Isnull(( vot.duration ), 0) + rwc.workingminutes)=0 then 1 else sum (Isnull(( vot.duration ), 0) + rwc.workingminutes) end  *100 as numeric(18,2)) as ResourceUtilizePercent       
        from    
        (SELECT a.resourceid, 
                   a.machineid, 
                   a.employeeid, 
                   Sum(a.Duration)                            Project, 
                   Sum(CASE 
                         WHEN dtl.allocationid = -1 THEN a.Duration 
                         ELSE 0 
                       END)                            Others, 
                   Isnull(Sum(hh.STOPPAGEDURATION), 0) AS StoppageDuration 
            from   tproduction ap, 
                   TPRODUCTIONDETAIL dtl, 
                   TPRODUCTIONPROCESS pr, 
                   TPRODUCTIONOperation op, 
                   tproductionresource a 
                   LEFT OUTER JOIN (SELECT PRODUCTIONRESOURCEID, 
                                           Sum(STOPPAGEDURATION) StoppageDuration 
                                    FROM   TPRODUCTIONSTOPPAGE 
                                    GROUP  BY PRODUCTIONRESOURCEID) hh 
                     ON ( a.PRODUCTIONRESOURCEID = hh.PRODUCTIONRESOURCEID ) 
            where  ( ap.PRODUCTIONID = dtl.PRODUCTIONID ) 
                   AND ( dtl.PRODUCTIONdetailID = pr.PRODUCTIONdetailID ) 
                   AND ( pr.PRODUCTIONprocessID = op.PRODUCTIONprocessID ) 
                   AND ( op.PRODUCTIONoperationID = a.PRODUCTIONoperationID ) 
                   AND ap.productiondate BETWEEN ':periodfromdate' AND ':periodtodate' 
            :proureplacefilter  
              :resourcetypefilter
            GROUP  BY a.resourceid, 
                      a.machineid, 
                      a.employeeid) a 
                 LEFT OUTER JOIN (SELECT employeeid, 
                                                  :workedhrsreplace 
                                           FROM   TDAILYATTENDANCE  
                                          WHERE   
                    	                       attendancedate BETWEEN ':periodfromdate' AND ':periodtodate' 
                                           GROUP  BY employeeid) ecal 
                            ON ( a.EMPLOYEEID  = ecal.EMPLOYEEID) 
           LEFT OUTER JOIN (SELECT td.attendedbyemployeeid,
                                           Sum(td.Duration) TaskBooked
                                    FROM   tactiondetail TD
                                    WHERE  td.periodfrom >= ':periodfromdate'
                                           AND cast(td.periodto as date) <= ':periodtodate'
                                      :actionreplace
                                    GROUP  BY td.attendedbyemployeeid)td
                     ON ( a.employeeid = td.attendedbyemployeeid )
           LEFT OUTER JOIN (SELECT otd.employeeid, 
                                   Sum(otd.duration) duration 
                            FROM   TOVERTIME OT, 
                                   TOVERTIMEDETAIL OTD 
                            WHERE  OT.OVERTIMEID = OTD.OVERTIMEID 
                                   AND ot.forthedate BETWEEN ':periodfromdate' AND ':periodtodate' 
                            :otoureplacefilter
                            GROUP  BY OTD.EMPLOYEEID) Vot 
             ON ( a.employeeid = vot.Employeeid ), 
           mmachine c 
           LEFT OUTER JOIN (SELECT workcenterid, 
                                   Sum(workingminutes * factor) workingminutes 
                            FROM   VworkCenterCalendar 
                            WHERE  DETAILDATE BETWEEN ':periodfromdate' AND ':periodtodate' 
                            GROUP  BY workcenterid) mwc 
             ON ( c.workcenterid = mwc.workcenterid ), 
           mresource b 
           LEFT OUTER JOIN (SELECT workcenterid, 
                                   Sum(workingminutes * factor) workingminutes 
                            FROM   VworkCenterCalendar 
                            WHERE  DETAILDATE BETWEEN ':periodfromdate' AND ':periodtodate' 
                            GROUP  BY workcenterid) rwc 
             ON ( b.workcenterid = rwc.workcenterid ), 
           memployee d, 
           mresourcetype rt, 
           mmachinetype mt, 
           mgcm et 
        where   
        ( a.machineid = c.machineid ) 
           AND c.machinetypeid = mt.machinetypeid 
           AND ( a.resourceid = b.resourceid ) 
           AND b.resourcetypeid = rt.resourcetypeid 
           AND ( a.employeeid = d.employeeid ) 
           AND d.worktypeid = et.gcmid 
           :summaryreplacefilter
        group  by  
        CASE 
                WHEN a.resourceid <> -1 THEN 'R' 
                WHEN a.machineid <> -1 THEN 'M' 
                WHEN a.EmployeeID <> -1 THEN 'E' 
                ELSE 'O' 
              END, 
              CASE 
                WHEN a.resourceid <> -1 THEN rt.ResourceTypeId 
                WHEN a.machineid <> -1 THEN mt.machinetypeid 
                WHEN a.EmployeeID <> -1 THEN et.gcmid 
                ELSE -1 
              END, 
              CASE 
                WHEN a.resourceid <> -1 THEN rt.ResourceTypeCode 
                WHEN a.machineid <> -1 THEN mt.machinetypecode 
                WHEN a.EmployeeID <> -1 THEN et.gcmcode 
                ELSE 'None' 
              END, 
              CASE 
                WHEN a.resourceid <> -1 THEN rt.resourcetypename 
                WHEN a.machineid <> -1 THEN mt.machinetypename 
                WHEN a.EmployeeID <> -1 THEN et.gcmname 
                ELSE 'None' 
             END
";
                            // The totals query reuses the summary's inner aggregate and joins but
                            // has no group by, so it returns a single row over everything the
                            // other filters keep. It lacks :resourcetypefilter, so resourcetypeid
                            // criteria do not narrow these totals.
                            strSQL1 = @"select
               Sum(a.Project)               TotalProject, 
               Sum(a.Others)                TotalOthers, 
               Sum(a.StoppageDuration)      TotalStoppageDuration, 
               Isnull(Sum(vot.duration), 0) TotalOTminutes, 
               sum(td.TaskBooked)*1.1 as TotalTaskBooked, 
             sum(CASE
                                  WHEN a.resourceid <> -1 THEN rwc.workingminutes
                                  WHEN a.machineid <> -1 THEN mwc.workingminutes
                                  WHEN a.EmployeeID <> -1 THEN ecal.workingminutes
                                  ELSE '0'
                                END  )                       TotalWorkMinutes
            from    
            (SELECT a.resourceid, 
                       a.machineid, 
                       a.employeeid, 
                       Sum( a.Duration 
                           )                            Project, 
                       Sum(CASE 
                             WHEN dtl.allocationid = -1 THEN a.Duration 
                             ELSE 0 
                           END)                            Others, 
                       Isnull(Sum(hh.STOPPAGEDURATION), 0) AS StoppageDuration 
                from   tproduction ap, 
                       TPRODUCTIONDETAIL dtl, 
                       TPRODUCTIONPROCESS pr, 
                       TPRODUCTIONOperation op, 
                       tproductionresource a 
                       LEFT OUTER JOIN (SELECT PRODUCTIONRESOURCEID, 
                                               Sum(STOPPAGEDURATION) StoppageDuration 
                                        FROM   TPRODUCTIONSTOPPAGE 
                                        GROUP  BY PRODUCTIONRESOURCEID) hh 
                         ON ( a.PRODUCTIONRESOURCEID = hh.PRODUCTIONRESOURCEID ) 
                where  ( ap.PRODUCTIONID = dtl.PRODUCTIONID ) 
                       AND ( dtl.PRODUCTIONdetailID = pr.PRODUCTIONdetailID ) 
                       AND ( pr.PRODUCTIONprocessID = op.PRODUCTIONprocessID ) 
                       AND ( op.PRODUCTIONoperationID = a.PRODUCTIONoperationID ) 
                       AND ap.productiondate BETWEEN ':periodfromdate' AND ':periodtodate' 
                :proureplacefilter  

                GROUP  BY a.resourceid, 
                          a.machineid, 
                          a.employeeid) a 
                   LEFT OUTER JOIN (SELECT employeeid, 
                                                      :workedhrsreplace 
                                               FROM   TDAILYATTENDANCE  
                                              WHERE   
            	                                   attendancedate BETWEEN ':periodfromdate' AND ':periodtodate' 
                                               GROUP  BY employeeid) ecal 
                                ON ( a.EMPLOYEEID  = ecal.EMPLOYEEID) 
              LEFT OUTER JOIN (SELECT td.attendedbyemployeeid,
                                               Sum(td.Duration) TaskBooked
                                        FROM   tactiondetail TD
                                        WHERE  td.periodfrom >= ':periodfromdate'
                                               AND cast(td.periodto as date) <= ':periodtodate'
                                          :actionreplace
                                        GROUP  BY td.attendedbyemployeeid)td
                         ON ( a.employeeid = td.attendedbyemployeeid )
               LEFT OUTER JOIN (SELECT otd.employeeid, 
                                       Sum(otd.duration) duration 
                                FROM   TOVERTIME OT, 
                                       TOVERTIMEDETAIL OTD 
                                WHERE  OT.OVERTIMEID = OTD.OVERTIMEID 
                                       AND ot.forthedate BETWEEN ':periodfromdate' AND ':periodtodate' 
                                :otoureplacefilter
                                GROUP  BY OTD.EMPLOYEEID) Vot 
                 ON ( a.employeeid = vot.Employeeid ), 
               mmachine c 
               LEFT OUTER JOIN (SELECT workcenterid, 
                                       Sum(workingminutes * factor) workingminutes 
                                FROM   VworkCenterCalendar 
                                WHERE  DETAILDATE BETWEEN ':periodfromdate' AND ':periodtodate' 
                                GROUP  BY workcenterid) mwc 
                 ON ( c.workcenterid = mwc.workcenterid ), 
               mresource b 
               LEFT OUTER JOIN (SELECT workcenterid, 
                                       Sum(workingminutes * factor) workingminutes 
                                FROM   VworkCenterCalendar 
                                WHERE  DETAILDATE BETWEEN ':periodfromdate' AND ':periodtodate' 
                                GROUP  BY workcenterid) rwc 
                 ON ( b.workcenterid = rwc.workcenterid ) ,
               memployee d, 
               mresourcetype rt, 
               mmachinetype mt, 
               mgcm et 
            where   
            ( a.machineid = c.machineid ) 
               AND c.machinetypeid = mt.machinetypeid 
               AND ( a.resourceid = b.resourceid ) 
               AND b.resourcetypeid = rt.resourcetypeid 
               AND ( a.employeeid = d.employeeid ) 
               AND d.worktypeid = et.gcmid 
               :summaryreplacefilter
";
                        }

                        else
                        {
                            // The count query wraps the grouped summary in a derived table and
                            // counts its rows, giving the number of type groups. Its employee
                            // minutes (ecal) come from vcalendar as 9 * 60 times the factor for
                            // each day of the employee's calendar, not from attendance.
                            // includeextrahrs therefore has no effect on it. Its select also
                            // carries a per-row UtilizationPercent and a StoppagePercent.
                            strSQL = @"select  
                  count(a.ResourceTypeId) as ResourceTypeId
               from    
               (select CASE 
                 WHEN a.resourceid <> -1 THEN 'R' 
                 WHEN a.machineid <> -1 THEN 'M' 
                 WHEN a.EmployeeID <> -1 THEN 'E' 
                 ELSE 'O' 
               END                          Type, 
               CASE 
                 WHEN a.resourceid <> -1 THEN rt.ResourceTypeId 
                 WHEN a.machineid <> -1 THEN mt.machinetypeid 
                 WHEN a.EmployeeID <> -1 THEN et.gcmid 
                 ELSE -1 
               END                          AS ResourceTypeId, 
               CASE 
                 WHEN a.resourceid <> -1 THEN rt.ResourceTypeCode 
                 WHEN a.machineid <> -1 THEN mt.machinetypecode 
                 WHEN a.EmployeeID <> -1 THEN et.gcmcode 
                 ELSE 'None' 
               END                          AS ResourceTypeCode, 
               CASE 
                 WHEN a.resourceid <> -1 THEN rt.resourcetypename 
                 WHEN a.machineid <> -1 THEN mt.machinetypename 
                 WHEN a.EmployeeID <> -1 THEN et.gcmname 
                 ELSE 'None' 
               END                          AS ResourceTypeName, 
               Sum(a.Project)               Project, 
               Sum(a.Others)                Others, 
               Sum(a.StoppageDuration)      StoppageDuration, 
               Isnull(Sum(vot.duration), 0) OTminutes, 
             sum(CASE
                                  WHEN a.resourceid <> -1 THEN rwc.workingminutes
                                  WHEN a.machineid <> -1 THEN mwc.workingminutes
                                  WHEN a.EmployeeID <> -1 THEN ecal.workingminutes
                                  ELSE '0'
                                END  )                       WorkMinutes,
            cast(sum(CASE
            WHEN a.resourceid <> -1 THEN (a.Project+a.Others) /case when (Isnull(( vot.duration ), 0)+rwc.workingminutes)=0 then 1 else (Isnull(( vot.duration ), 0)+rwc.workingminutes) end  *100
            WHEN a.machineid <> -1 THEN (a.Project+a.Others) /case when (Isnull(( vot.duration ), 0)+mwc.workingminutes)=0 then 1 else (Isnull(( vot.duration ), 0)+mwc.workingminutes) end *100
            WHEN a.EmployeeID <> -1 THEN (a.Project+a.Others)/case when (Isnull(( vot.duration ), 0)+ecal.workingminutes)=0 then 1 else  (Isnull(( vot.duration ), 0)+ecal.workingminutes) end *100
            ELSE '0'
             END )     as numeric(18,2))                   UtilizationPercent,

             cast (sum(a.Project+a.Others)/case when sum (Isnull(( vot.duration ), 0) + ecal.workingminutes)=0 then 1 else sum (Isnull(( vot.duration ), 0) + ecal.workingminutes) end *100 as numeric(18,2)) as EmployeeUtilizePercent, 
             cast (sum(a.Project+a.Others)/case when sum (Isnull(( vot.duration ), 0) + mwc.workingminutes)= 0then 1 else sum (Isnull(( vot.duration ), 0) + mwc.workingminutes)end *100 as numeric(18,2))as MachineUtilizePercent,
             cast (sum(a.Project+a.Others)/case when sum (Isnull(( vot.duration ), 0) + rwc.workingminutes)=0 then 1 else sum (Isnull(( vot.duration ), 0) + rwc.workingminutes) end  *100 as numeric(18,2)) as ResourceUtilizePercent,
             CAST ( sum (a.StoppageDuration)/case when sum((a.Project+a.Others))=0 then 1 else sum((a.Project+a.Others)) end  *100.0 as numeric(18,2)) as StoppagePercent


            from    
            (SELECT a.resourceid, 
                       a.machineid, 
                       a.employeeid, 
                       Sum(a.Duration)                            Project, 
                       Sum(CASE 
                             WHEN dtl.allocationid = -1 THEN a.Duration 
                             ELSE 0 
                           END)                            Others, 
                       Isnull(Sum(hh.STOPPAGEDURATION), 0) AS StoppageDuration 
                from   tproduction ap, 
                       TPRODUCTIONDETAIL dtl, 
                       TPRODUCTIONPROCESS pr, 
                       TPRODUCTIONOperation op, 
                       tproductionresource a 
                       LEFT OUTER JOIN (SELECT PRODUCTIONRESOURCEID, 
                                               Sum(STOPPAGEDURATION) StoppageDuration 
                                        FROM   TPRODUCTIONSTOPPAGE 
                                        GROUP  BY PRODUCTIONRESOURCEID) hh 
                         ON ( a.PRODUCTIONRESOURCEID = hh.PRODUCTIONRESOURCEID ) 
                where  ( ap.PRODUCTIONID = dtl.PRODUCTIONID ) 
                       AND ( dtl.PRODUCTIONdetailID = pr.PRODUCTIONdetailID ) 
                       AND ( pr.PRODUCTIONprocessID = op.PRODUCTIONprocessID ) 
                       AND ( op.PRODUCTIONoperationID = a.PRODUCTIONoperationID ) 
                       AND ap.productiondate BETWEEN ':periodfromdate' AND ':periodtodate' 
                :proureplacefilter  
                   :resourcetypefilter
                GROUP  BY a.resourceid, 
                          a.machineid, 
                          a.employeeid) a 
               LEFT OUTER JOIN (SELECT otd.employeeid, 
                                       Sum(otd.duration) duration 
                                FROM   TOVERTIME OT, 
                                       TOVERTIMEDETAIL OTD 
                                WHERE  OT.OVERTIMEID = OTD.OVERTIMEID 
                                       AND ot.forthedate BETWEEN ':periodfromdate' AND ':periodtodate' 
                                :otoureplacefilter
                                GROUP  BY OTD.EMPLOYEEID) Vot 
                 ON ( a.employeeid = vot.Employeeid ), 
               mmachine c 
               LEFT OUTER JOIN (SELECT workcenterid, 
                                       Sum(workingminutes * factor) workingminutes 
                                FROM   VworkCenterCalendar 
                                WHERE  DETAILDATE BETWEEN ':periodfromdate' AND ':periodtodate' 
                                GROUP  BY workcenterid) mwc 
                 ON ( c.workcenterid = mwc.workcenterid ), 
               mresource b 
               LEFT OUTER JOIN (SELECT workcenterid, 
                                       Sum(workingminutes * factor) workingminutes 
                                FROM   VworkCenterCalendar 
                                WHERE  DETAILDATE BETWEEN ':periodfromdate' AND ':periodtodate' 
                                GROUP  BY workcenterid) rwc 
                 ON ( b.workcenterid = rwc.workcenterid ), 
               memployee d 
               LEFT OUTER JOIN (SELECT calendarid, 
                                       Sum(9 * 60 * factor) workingminutes 
                                FROM   vcalendar 
                                WHERE  DETAILDATE BETWEEN ':periodfromdate' AND ':periodtodate' 
                                GROUP  BY calendarid) ecal 
                 ON ( d.calendarid = ecal.calendarid ), 
               mresourcetype rt, 
               mmachinetype mt, 
               mgcm et 
            where   
            ( a.machineid = c.machineid ) 
               AND c.machinetypeid = mt.machinetypeid 
               AND ( a.resourceid = b.resourceid ) 
               AND b.resourcetypeid = rt.resourcetypeid 
               AND ( a.employeeid = d.employeeid ) 
               AND d.worktypeid = et.gcmid 
               :summaryreplacefilter
            group  by  
            CASE 
                    WHEN a.resourceid <> -1 THEN 'R' 
                    WHEN a.machineid <> -1 THEN 'M' 
                    WHEN a.EmployeeID <> -1 THEN 'E' 
                    ELSE 'O' 
                  END, 
                  CASE 
                    WHEN a.resourceid <> -1 THEN rt.ResourceTypeId 
                    WHEN a.machineid <> -1 THEN mt.machinetypeid 
                    WHEN a.EmployeeID <> -1 THEN et.gcmid 
                    ELSE -1 
                  END, 
                  CASE 
                    WHEN a.resourceid <> -1 THEN rt.ResourceTypeCode 
                    WHEN a.machineid <> -1 THEN mt.machinetypecode 
                    WHEN a.EmployeeID <> -1 THEN et.gcmcode 
                    ELSE 'None' 
                  END, 
                  CASE 
                    WHEN a.resourceid <> -1 THEN rt.resourcetypename 
                    WHEN a.machineid <> -1 THEN mt.machinetypename 
                    WHEN a.EmployeeID <> -1 THEN et.gcmname 
                    ELSE 'None' 
                  END )a
";
                            // Same totals text as the non-count summary branch, filled by the same
                            // tokens.
                            strSQL1 = @"select
               Sum(a.Project)               TotalProject, 
               Sum(a.Others)                TotalOthers, 
               Sum(a.StoppageDuration)      TotalStoppageDuration, 
               Isnull(Sum(vot.duration), 0) TotalOTminutes, 
               sum(td.TaskBooked)*1.1 as TotalTaskBooked, 
             sum(CASE
                                  WHEN a.resourceid <> -1 THEN rwc.workingminutes
                                  WHEN a.machineid <> -1 THEN mwc.workingminutes
                                  WHEN a.EmployeeID <> -1 THEN ecal.workingminutes
                                  ELSE '0'
                                END  )                       TotalWorkMinutes
            from    
            (SELECT a.resourceid, 
                       a.machineid, 
                       a.employeeid, 
                       Sum( a.Duration 
                           )                            Project, 
                       Sum(CASE 
                             WHEN dtl.allocationid = -1 THEN a.Duration 
                             ELSE 0 
                           END)                            Others, 
                       Isnull(Sum(hh.STOPPAGEDURATION), 0) AS StoppageDuration 
                from   tproduction ap, 
                       TPRODUCTIONDETAIL dtl, 
                       TPRODUCTIONPROCESS pr, 
                       TPRODUCTIONOperation op, 
                       tproductionresource a 
                       LEFT OUTER JOIN (SELECT PRODUCTIONRESOURCEID, 
                                               Sum(STOPPAGEDURATION) StoppageDuration 
                                        FROM   TPRODUCTIONSTOPPAGE 
                                        GROUP  BY PRODUCTIONRESOURCEID) hh 
                         ON ( a.PRODUCTIONRESOURCEID = hh.PRODUCTIONRESOURCEID ) 
                where  ( ap.PRODUCTIONID = dtl.PRODUCTIONID ) 
                       AND ( dtl.PRODUCTIONdetailID = pr.PRODUCTIONdetailID ) 
                       AND ( pr.PRODUCTIONprocessID = op.PRODUCTIONprocessID ) 
                       AND ( op.PRODUCTIONoperationID = a.PRODUCTIONoperationID ) 
                       AND ap.productiondate BETWEEN ':periodfromdate' AND ':periodtodate' 
                :proureplacefilter  

                GROUP  BY a.resourceid, 
                          a.machineid, 
                          a.employeeid) a 
                   LEFT OUTER JOIN (SELECT employeeid, 
                                                      :workedhrsreplace 
                                               FROM   TDAILYATTENDANCE  
                                              WHERE   
            	                                   attendancedate BETWEEN ':periodfromdate' AND ':periodtodate' 
                                               GROUP  BY employeeid) ecal 
                                ON ( a.EMPLOYEEID  = ecal.EMPLOYEEID) 
              LEFT OUTER JOIN (SELECT td.attendedbyemployeeid,
                                               Sum(td.Duration) TaskBooked
                                        FROM   tactiondetail TD
                                        WHERE  td.periodfrom >= ':periodfromdate'
                                               AND cast(td.periodto as date) <= ':periodtodate'
                                          :actionreplace
                                        GROUP  BY td.attendedbyemployeeid)td
                         ON ( a.employeeid = td.attendedbyemployeeid )
               LEFT OUTER JOIN (SELECT otd.employeeid, 
                                       Sum(otd.duration) duration 
                                FROM   TOVERTIME OT, 
                                       TOVERTIMEDETAIL OTD 
                                WHERE  OT.OVERTIMEID = OTD.OVERTIMEID 
                                       AND ot.forthedate BETWEEN ':periodfromdate' AND ':periodtodate' 
                                :otoureplacefilter
                                GROUP  BY OTD.EMPLOYEEID) Vot 
                 ON ( a.employeeid = vot.Employeeid ), 
               mmachine c 
               LEFT OUTER JOIN (SELECT workcenterid, 
                                       Sum(workingminutes * factor) workingminutes 
                                FROM   VworkCenterCalendar 
                                WHERE  DETAILDATE BETWEEN ':periodfromdate' AND ':periodtodate' 
                                GROUP  BY workcenterid) mwc 
                 ON ( c.workcenterid = mwc.workcenterid ), 
               mresource b 
               LEFT OUTER JOIN (SELECT workcenterid, 
                                       Sum(workingminutes * factor) workingminutes 
                                FROM   VworkCenterCalendar 
                                WHERE  DETAILDATE BETWEEN ':periodfromdate' AND ':periodtodate' 
                                GROUP  BY workcenterid) rwc 
                 ON ( b.workcenterid = rwc.workcenterid ) ,
               memployee d, 
               mresourcetype rt, 
               mmachinetype mt, 
               mgcm et 
            where   
            ( a.machineid = c.machineid ) 
               AND c.machinetypeid = mt.machinetypeid 
               AND ( a.resourceid = b.resourceid ) 
               AND b.resourcetypeid = rt.resourcetypeid 
               AND ( a.employeeid = d.employeeid ) 
               AND d.worktypeid = et.gcmid 
               :summaryreplacefilter
";
                        }
                    }
                }
                else
                {
                    // Type nonzero with SubType 0 lists one row per resource, machine or employee,
                    // with its own percentages and quantities, plus totals.
                    if (SubType == 0)
                    {
                        // GoodQuantity and ProductionQuantity below are sums of the detail
                        // quantities across each item's production rows within the date range.
                        if (Count == false)
                        {
                            // Unlike the summary, the masters here are left-joined, so an item
                            // without a master row is kept until the where clause drops rows whose
                            // resolved type id is -1. UtilizationPercent is Project minus
                            // StoppageDuration over the item's working minutes, times 100: 480, 60
                            // and 600 give 70.0000. StoppagePercent divides stoppage alone by the
                            // same minutes. Adding 0.0 keeps the division decimal, and a zero
                            // divisor becomes 1. Rows are ordered by type code, then item code.
                            strSQL = @"select  
                CASE 
                 WHEN a.resourceid <> -1 THEN 'R' 
                 WHEN a.machineid <> -1 THEN 'M' 
                 WHEN a.EmployeeID <> -1 THEN 'E' 
                 ELSE 'O' 
                 END                         Type, 
                 CASE 
                   WHEN a.resourceid <> -1 THEN rt.ResourceTypeId 
                   WHEN a.machineid <> -1 THEN mt.machinetypeid 
                   WHEN a.EmployeeID <> -1 THEN et.gcmid 
                   ELSE -1 
                 END                         AS ResourceTypeId, 
                 CASE 
                   WHEN a.resourceid <> -1 THEN rt.ResourceTypeCode 
                   WHEN a.machineid <> -1 THEN mt.machinetypecode 
                   WHEN a.EmployeeID <> -1 THEN et.gcmcode 
                   ELSE 'None' 
                 END                         AS ResourceTypeCode, 
                 CASE 
                   WHEN a.resourceid <> -1 THEN rt.resourcetypename 
                   WHEN a.machineid <> -1 THEN mt.machinetypename 
                   WHEN a.EmployeeID <> -1 THEN et.gcmname 
                   ELSE 'None' 
                 END                         AS ResourceTypeName, 
                 CASE 
                   WHEN a.resourceid <> -1 THEN a.resourceid 
                   WHEN a.machineid <> -1 THEN a.machineid 
                   WHEN a.EmployeeID <> -1 THEN a.EmployeeID 
                   ELSE -1 
                 END                         ResourceId, 
                 CASE 
                   WHEN a.resourceid <> -1 THEN b.resourcecode 
                   WHEN a.machineid <> -1 THEN c.machinecode 
                   WHEN a.EmployeeID <> -1 THEN d.employeecode 
                   ELSE 'None' 
                 END                         ResourceCode, 
                 CASE 
                   WHEN a.resourceid <> -1 THEN b.resourcename 
                   WHEN a.machineid <> -1 THEN c.machinename 
                   WHEN a.EmployeeID <> -1 THEN d.employeename 
                   ELSE 'None' 
                 END                         ResourceName, 
                 a.Project as Project, 
                 a.Others as Others, 
                 a.StoppageDuration as StoppageDuration, 
                 Isnull(( vot.duration ), 0) OTminutes, 
                 CASE 
                 WHEN a.resourceid <> -1 THEN isnull(rwc.workingminutes,0) 
                 WHEN a.machineid <> -1 THEN isnull(mwc.workingminutes,0) 
                 WHEN a.EmployeeID <> -1 THEN isnull(ecal.workingminutes,0) 
                 ELSE '0' 
                 END                         WorkMinutes, 
                 isnull (td.taskbooked,0.0)*1.0 as TaskBooked,           
                 cast (case when a.resourceid <> -1 then ((a.Project-a.StoppageDuration)/case when (rwc.workingminutes+0.0)=0 then 1 else (rwc.workingminutes+0.0) end)*100  
                 when a.machineid <> -1 then ((a.Project-a.StoppageDuration)/case when (mwc.workingminutes+0.0) =0 then 1 else (mwc.workingminutes+0.0) end)*100 
                 when a.EmployeeID <> -1 then ((a.Project-a.StoppageDuration)/case when (ecal.workingminutes+0.0)=0 then 1 else (ecal.workingminutes+0.0) end)*100 
                 end as numeric(18,4)) as UtilizationPercent,            
                 cast (case when a.resourceid <> -1 then ((a.StoppageDuration)/case when(rwc.workingminutes+0.0)=0 then 1 else (rwc.workingminutes+0.0) end)*100 
                 when a.machineid <> -1 then ((a.StoppageDuration)/case when(mwc.workingminutes+0.0)=0 then 1 else (mwc.workingminutes+0.0) end)*100 
                 when a.EmployeeID <> -1 then ((a.StoppageDuration)/case when(ecal.workingminutes+0.0)=0 then 1 else (ecal.workingminutes+0.0) end)*100  
                 end as numeric(18,4)) as StoppagePercent 
                 ,a.GoodQuantity as GoodQuantity,
                 a.ProductionQuantity as ProductionQuantity
                 from    
                 (SELECT a.resourceid, 
                          a.machineid, 
                          a.employeeid, 
                          Sum(a.Duration)                            Project, 
                          Sum(CASE 
                                WHEN dtl.allocationid = -1 THEN a.Duration 
                                ELSE 0 
                              END)                            Others, 
                          Isnull(Sum(hh.STOPPAGEDURATION), 0) AS StoppageDuration 
                          ,Sum(dtl.GOODQUANTITY )as GoodQuantity   
                          ,Sum(dtl.PRODUCTIONQUANTITY) as ProductionQuantity      
                          from   tproduction ap, 
                              TPRODUCTIONDETAIL dtl, 
                              TPRODUCTIONPROCESS pr, 
                              TPRODUCTIONOperation op, 
                              tproductionresource a 
                              LEFT OUTER JOIN (SELECT PRODUCTIONRESOURCEID, 
                                                      Sum(STOPPAGEDURATION) StoppageDuration 
                                               FROM   TPRODUCTIONSTOPPAGE 
                                               GROUP  BY PRODUCTIONRESOURCEID) hh 
                                ON ( a.PRODUCTIONRESOURCEID = hh.PRODUCTIONRESOURCEID ) 
                       WHERE  ( ap.PRODUCTIONID = dtl.PRODUCTIONID ) 
                              AND ( dtl.PRODUCTIONdetailID = pr.PRODUCTIONdetailID ) 
                              AND ( pr.PRODUCTIONprocessID = op.PRODUCTIONprocessID ) 
                              AND ( op.PRODUCTIONoperationID = a.PRODUCTIONoperationID ) 
                              AND ap.productiondate BETWEEN ':periodfromdate' AND ':periodtodate' 
                  :proureplacefilter    
                  :resourcetypefilter
                  GROUP  BY a.resourceid, 
                                 a.machineid, 
                                 a.employeeid) a 

                  lEFT OUTER JOIN (SELECT otd.employeeid, 
                                          Sum(otd.duration) duration 
                                   FROM   TOVERTIME OT,
                                          TOVERTIMEDETAIL OTD 
                                   WHERE  OT.OVERTIMEID = OTD.OVERTIMEID 
                                          AND ot.forthedate BETWEEN ':periodfromdate' AND ':periodtodate' 
                              :otoureplacefilter
                                   GROUP  BY OTD.EMPLOYEEID ) Vot 
                    ON ( a.employeeid = vot.Employeeid)    
                  LEFT OUTER JOIN  mmachine c on ( a.machineid = c.machineid ) 
                  LEFT OUTER JOIN (SELECT workcenterid, 
                                          Sum(workingminutes * factor) workingminutes 
                                  FROM   VworkCenterCalendar 
                                   WHERE  DETAILDATE BETWEEN ':periodfromdate' AND ':periodtodate' 
                                   GROUP  BY workcenterid) mwc 
                    ON ( c.workcenterid = mwc.workcenterid) 
                  left outer join mresource b on ( a.resourceid = b.resourceid ) 
                  LEFT OUTER JOIN (SELECT workcenterid, 
                                          Sum(workingminutes * factor) workingminutes 
                                   FROM   VworkCenterCalendar 
                                   WHERE  DETAILDATE BETWEEN ':periodfromdate' AND ':periodtodate' 
                                   GROUP  BY workcenterid) rwc 
                    ON ( b.workcenterid = rwc.workcenterid  ) 
                  left outer join memployee d on ( a.employeeid = d.employeeid ) 
                  LEFT OUTER JOIN (SELECT employeeid, 
                                          :workedhrsreplace 
                                   FROM   TDAILYATTENDANCE  
                                  WHERE   
            	                       attendancedate BETWEEN ':periodfromdate' AND ':periodtodate' 
                                   GROUP  BY employeeid) ecal 
                    ON ( a.EMPLOYEEID  = ecal.EMPLOYEEID) 
                  LEFT OUTER JOIN (SELECT td.attendedbyemployeeid,
                                   Sum(td.Duration) TaskBooked
                            FROM   tactiondetail TD
                            WHERE  td.periodfrom >= ':periodfromdate'
                                   AND cast(td.periodto as date) <= ':periodtodate'
                              :actionreplace
                            GROUP  BY td.attendedbyemployeeid)td
                   ON ( a.employeeid = td.attendedbyemployeeid )
                   LEFT OUTER JOIN mresourcetype rt on (b.resourcetypeid = rt.resourcetypeid) 
                   LEFT OUTER JOIN mmachinetype mt on(c.machinetypeid = mt.machinetypeid) 
                   left outer join mgcm et on (d.worktypeid = et.gcmid ) 
                   where  1=1      
                   :summaryreplacefilter
                   and  ( CASE 
                   WHEN a.resourceid <> -1 THEN rt.ResourceTypeId 
                   WHEN a.machineid <> -1 THEN mt.machinetypeid 
                   WHEN a.EmployeeID <> -1 THEN et.gcmid 
                   ELSE -1 
                   END)<>-1  
                   order by  
                   CASE 
                   WHEN a.resourceid <> -1 THEN rt.ResourceTypeCode 
                   WHEN a.machineid <> -1 THEN mt.machinetypecode 
                   WHEN a.EmployeeID <> -1 THEN et.gcmcode 
                   ELSE 'None' 
                 END,     
                 CASE 
                   WHEN a.resourceid <> -1 THEN b.resourcecode 
                   WHEN a.machineid <> -1 THEN c.machinecode 
                   WHEN a.EmployeeID <> -1 THEN d.employeecode 
                   ELSE 'None' 
                 END
";
                            // Same totals query as the summary layouts. Its first row is copied
                            // onto every detail row after the main query runs.
                            strSQL1 = @"select
               Sum(a.Project)               TotalProject, 
               Sum(a.Others)                TotalOthers, 
               Sum(a.StoppageDuration)      TotalStoppageDuration, 
               Isnull(Sum(vot.duration), 0) TotalOTminutes, 
               sum(td.TaskBooked)*1.1 as TotalTaskBooked, 
             sum(CASE
                                  WHEN a.resourceid <> -1 THEN rwc.workingminutes
                                  WHEN a.machineid <> -1 THEN mwc.workingminutes
                                  WHEN a.EmployeeID <> -1 THEN ecal.workingminutes
                                  ELSE '0'
                                END  )                       TotalWorkMinutes
            from    
            (SELECT a.resourceid, 
                       a.machineid, 
                       a.employeeid, 
                       Sum( a.Duration 
                           )                            Project, 
                       Sum(CASE 
                             WHEN dtl.allocationid = -1 THEN a.Duration 
                             ELSE 0 
                           END)                            Others, 
                       Isnull(Sum(hh.STOPPAGEDURATION), 0) AS StoppageDuration 
                from   tproduction ap, 
                       TPRODUCTIONDETAIL dtl, 
                       TPRODUCTIONPROCESS pr, 
                       TPRODUCTIONOperation op, 
                       tproductionresource a 
                       LEFT OUTER JOIN (SELECT PRODUCTIONRESOURCEID, 
                                               Sum(STOPPAGEDURATION) StoppageDuration 
                                        FROM   TPRODUCTIONSTOPPAGE 
                                        GROUP  BY PRODUCTIONRESOURCEID) hh 
                         ON ( a.PRODUCTIONRESOURCEID = hh.PRODUCTIONRESOURCEID ) 
                where  ( ap.PRODUCTIONID = dtl.PRODUCTIONID ) 
                       AND ( dtl.PRODUCTIONdetailID = pr.PRODUCTIONdetailID ) 
                       AND ( pr.PRODUCTIONprocessID = op.PRODUCTIONprocessID ) 
                       AND ( op.PRODUCTIONoperationID = a.PRODUCTIONoperationID ) 
                       AND ap.productiondate BETWEEN ':periodfromdate' AND ':periodtodate' 
                :proureplacefilter  

                GROUP  BY a.resourceid, 
                          a.machineid, 
                          a.employeeid) a 
                   LEFT OUTER JOIN (SELECT employeeid, 
                                                      :workedhrsreplace 
                                               FROM   TDAILYATTENDANCE  
                                              WHERE   
            	                                   attendancedate BETWEEN ':periodfromdate' AND ':periodtodate' 
                                               GROUP  BY employeeid) ecal 
                                ON ( a.EMPLOYEEID  = ecal.EMPLOYEEID) 
              LEFT OUTER JOIN (SELECT td.attendedbyemployeeid,
                                               Sum(td.Duration) TaskBooked
                                        FROM   tactiondetail TD
                                        WHERE  td.periodfrom >= ':periodfromdate'
                                               AND cast(td.periodto as date) <= ':periodtodate'
                                          :actionreplace
                                        GROUP  BY td.attendedbyemployeeid)td
                         ON ( a.employeeid = td.attendedbyemployeeid )
               LEFT OUTER JOIN (SELECT otd.employeeid, 
                                       Sum(otd.duration) duration 
                                FROM   TOVERTIME OT, 
                                       TOVERTIMEDETAIL OTD 
                                WHERE  OT.OVERTIMEID = OTD.OVERTIMEID 
                                       AND ot.forthedate BETWEEN ':periodfromdate' AND ':periodtodate' 
                                :otoureplacefilter
                                GROUP  BY OTD.EMPLOYEEID) Vot 
                 ON ( a.employeeid = vot.Employeeid ), 
               mmachine c 
               LEFT OUTER JOIN (SELECT workcenterid, 
                                       Sum(workingminutes * factor) workingminutes 
                                FROM   VworkCenterCalendar 
                                WHERE  DETAILDATE BETWEEN ':periodfromdate' AND ':periodtodate' 
                                GROUP  BY workcenterid) mwc 
                 ON ( c.workcenterid = mwc.workcenterid ), 
               mresource b 
               LEFT OUTER JOIN (SELECT workcenterid, 
                                       Sum(workingminutes * factor) workingminutes 
                                FROM   VworkCenterCalendar 
                                WHERE  DETAILDATE BETWEEN ':periodfromdate' AND ':periodtodate' 
                                GROUP  BY workcenterid) rwc 
                 ON ( b.workcenterid = rwc.workcenterid ) ,
               memployee d, 
               mresourcetype rt, 
               mmachinetype mt, 
               mgcm et 
            where   
            ( a.machineid = c.machineid ) 
               AND c.machinetypeid = mt.machinetypeid 
               AND ( a.resourceid = b.resourceid ) 
               AND b.resourcetypeid = rt.resourcetypeid 
               AND ( a.employeeid = d.employeeid ) 
               AND d.worktypeid = et.gcmid 
               :summaryreplacefilter
";
                        }
                        else
                        {
                            // The count query keeps the inner aggregate and the left joins but has
                            // no select list, no task join, no condition on the resolved type id
                            // and no ordering. It counts the joined rows.
                            strSQL = @"select  
                 count(*)
                 from    
                     (SELECT a.resourceid, 
                              a.machineid, 
                              a.employeeid, 
                              Sum( a.Duration 
                                  )                            Project, 
                              Sum(CASE 
                                    WHEN dtl.allocationid = -1 THEN a.Duration 
                                    ELSE 0 
                                  END)                            Others, 
                              Isnull(Sum(hh.STOPPAGEDURATION), 0) AS StoppageDuration 
                           from   tproduction ap, 
                                  TPRODUCTIONDETAIL dtl, 
                                  TPRODUCTIONPROCESS pr, 
                                  TPRODUCTIONOperation op, 
                                  tproductionresource a 
                                  LEFT OUTER JOIN (SELECT PRODUCTIONRESOURCEID, 
                                                          Sum(STOPPAGEDURATION) StoppageDuration 
                                                   FROM   TPRODUCTIONSTOPPAGE 
                                                   GROUP  BY PRODUCTIONRESOURCEID) hh 
                                    ON ( a.PRODUCTIONRESOURCEID = hh.PRODUCTIONRESOURCEID ) 
                           WHERE  ( ap.PRODUCTIONID = dtl.PRODUCTIONID ) 
                                  AND ( dtl.PRODUCTIONdetailID = pr.PRODUCTIONdetailID ) 
                                  AND ( pr.PRODUCTIONprocessID = op.PRODUCTIONprocessID ) 
                                  AND ( op.PRODUCTIONoperationID = a.PRODUCTIONoperationID ) 
                                  AND ap.productiondate BETWEEN ':periodfromdate' AND ':periodtodate' 
                      :proureplacefilter    
                       :resourcetypefilter
                           GROUP  BY a.resourceid, 
                                     a.machineid, 
                                     a.employeeid) a 

                      lEFT OUTER JOIN (SELECT otd.employeeid, 
                                              Sum(otd.duration) duration 
                                       FROM   TOVERTIME OT,
                                              TOVERTIMEDETAIL OTD 
                                       WHERE  OT.OVERTIMEID = OTD.OVERTIMEID 
                                              AND ot.forthedate BETWEEN ':periodfromdate' AND ':periodtodate' 
                                  :otoureplacefilter
                                       GROUP  BY OTD.EMPLOYEEID ) Vot 
                        ON ( a.employeeid = vot.Employeeid)    
                      LEFT OUTER JOIN  mmachine c on ( a.machineid = c.machineid ) 
                      LEFT OUTER JOIN (SELECT workcenterid, 
                                              Sum(workingminutes * factor) workingminutes 
                                      FROM   VworkCenterCalendar 
                                       WHERE  DETAILDATE BETWEEN ':periodfromdate' AND ':periodtodate' 
                                       GROUP  BY workcenterid) mwc 
                        ON ( c.workcenterid = mwc.workcenterid) 
                      left outer join mresource b on ( a.resourceid = b.resourceid ) 
                      LEFT OUTER JOIN (SELECT workcenterid, 
                                              Sum(workingminutes * factor) workingminutes 
                                       FROM   VworkCenterCalendar 
                                       WHERE  DETAILDATE BETWEEN ':periodfromdate' AND ':periodtodate' 
                                       GROUP  BY workcenterid) rwc 
                        ON ( b.workcenterid = rwc.workcenterid  ) 
                      left outer join memployee d on ( a.employeeid = d.employeeid ) 
                      LEFT OUTER JOIN (SELECT employeeid, 
                                              :workedhrsreplace 
                                       FROM   TDAILYATTENDANCE  
                                      WHERE   
                	                       attendancedate BETWEEN ':periodfromdate' AND ':periodtodate' 
                                       GROUP  BY employeeid) ecal 
                        ON ( a.EMPLOYEEID  = ecal.EMPLOYEEID) 
                       LEFT OUTER JOIN mresourcetype rt on (b.resourcetypeid = rt.resourcetypeid     ) 
                       LEFT OUTER JOIN mmachinetype mt on(c.machinetypeid = mt.machinetypeid) 
                       left outer join mgcm et on (d.worktypeid = et.gcmid ) 
                        where  1=1      
                       :summaryreplacefilter
";
                            // Totals text again, identical to the non-count detail branch.
                            strSQL1 = @"select
               Sum(a.Project)               TotalProject, 
               Sum(a.Others)                TotalOthers, 
               Sum(a.StoppageDuration)      TotalStoppageDuration, 
               Isnull(Sum(vot.duration), 0) TotalOTminutes, 
               sum(td.TaskBooked)*1.1 as TotalTaskBooked, 
             sum(CASE
                                  WHEN a.resourceid <> -1 THEN rwc.workingminutes
                                  WHEN a.machineid <> -1 THEN mwc.workingminutes
                                  WHEN a.EmployeeID <> -1 THEN ecal.workingminutes
                                  ELSE '0'
                                END  )                       TotalWorkMinutes
            from    
            (SELECT a.resourceid, 
                       a.machineid, 
                       a.employeeid, 
                       Sum( a.Duration 
                           )                            Project, 
                       Sum(CASE 
                             WHEN dtl.allocationid = -1 THEN a.Duration 
                             ELSE 0 
                           END)                            Others, 
                       Isnull(Sum(hh.STOPPAGEDURATION), 0) AS StoppageDuration 
                from   tproduction ap, 
                       TPRODUCTIONDETAIL dtl, 
                       TPRODUCTIONPROCESS pr, 
                       TPRODUCTIONOperation op, 
                       tproductionresource a 
                       LEFT OUTER JOIN (SELECT PRODUCTIONRESOURCEID, 
                                               Sum(STOPPAGEDURATION) StoppageDuration 
                                        FROM   TPRODUCTIONSTOPPAGE 
                                        GROUP  BY PRODUCTIONRESOURCEID) hh 
                         ON ( a.PRODUCTIONRESOURCEID = hh.PRODUCTIONRESOURCEID ) 
                where  ( ap.PRODUCTIONID = dtl.PRODUCTIONID ) 
                       AND ( dtl.PRODUCTIONdetailID = pr.PRODUCTIONdetailID ) 
                       AND ( pr.PRODUCTIONprocessID = op.PRODUCTIONprocessID ) 
                       AND ( op.PRODUCTIONoperationID = a.PRODUCTIONoperationID ) 
                       AND ap.productiondate BETWEEN ':periodfromdate' AND ':periodtodate' 
                :proureplacefilter  

                GROUP  BY a.resourceid, 
                          a.machineid, 
                          a.employeeid) a 
                   LEFT OUTER JOIN (SELECT employeeid, 
                                                      :workedhrsreplace 
                                               FROM   TDAILYATTENDANCE  
                                              WHERE   
            	                                   attendancedate BETWEEN ':periodfromdate' AND ':periodtodate' 
                                               GROUP  BY employeeid) ecal 
                                ON ( a.EMPLOYEEID  = ecal.EMPLOYEEID) 
              LEFT OUTER JOIN (SELECT td.attendedbyemployeeid,
                                               Sum(td.Duration) TaskBooked
                                        FROM   tactiondetail TD
                                        WHERE  td.periodfrom >= ':periodfromdate'
                                               AND cast(td.periodto as date) <= ':periodtodate'
                                          :actionreplace
                                        GROUP  BY td.attendedbyemployeeid)td
                         ON ( a.employeeid = td.attendedbyemployeeid )
               LEFT OUTER JOIN (SELECT otd.employeeid, 
                                       Sum(otd.duration) duration 
                                FROM   TOVERTIME OT, 
                                       TOVERTIMEDETAIL OTD 
                                WHERE  OT.OVERTIMEID = OTD.OVERTIMEID 
                                       AND ot.forthedate BETWEEN ':periodfromdate' AND ':periodtodate' 
                                :otoureplacefilter
                                GROUP  BY OTD.EMPLOYEEID) Vot 
                 ON ( a.employeeid = vot.Employeeid ), 
               mmachine c 
               LEFT OUTER JOIN (SELECT workcenterid, 
                                       Sum(workingminutes * factor) workingminutes 
                                FROM   VworkCenterCalendar 
                                WHERE  DETAILDATE BETWEEN ':periodfromdate' AND ':periodtodate' 
                                GROUP  BY workcenterid) mwc 
                 ON ( c.workcenterid = mwc.workcenterid ), 
               mresource b 
               LEFT OUTER JOIN (SELECT workcenterid, 
                                       Sum(workingminutes * factor) workingminutes 
                                FROM   VworkCenterCalendar 
                                WHERE  DETAILDATE BETWEEN ':periodfromdate' AND ':periodtodate' 
                                GROUP  BY workcenterid) rwc 
                 ON ( b.workcenterid = rwc.workcenterid ) ,
               memployee d, 
               mresourcetype rt, 
               mmachinetype mt, 
               mgcm et 
            where   
            ( a.machineid = c.machineid ) 
               AND c.machinetypeid = mt.machinetypeid 
               AND ( a.resourceid = b.resourceid ) 
               AND b.resourcetypeid = rt.resourcetypeid 
               AND ( a.employeeid = d.employeeid ) 
               AND d.worktypeid = et.gcmid 
               :summaryreplacefilter
";
                        }
                    }
                    else
                    {
                        // An empty replacePeriod removes the period column and grouping key, so
                        // each item gets one row summed over every matched subperiod.
                        replacePeriod = "";
                        // Uses the same joins, day weights and filters as the type-level period
                        // query, but resolves and groups by the item's own id, code and name, with
                        // the same resource, machine, employee priority. There is no separate
                        // count text, so in count mode this query itself is passed to
                        // TotalCountSql.
                        strSQL = @"select  
              :replaceperiod      
              case when a.resourceid <>-1 then a.resourceid 
              when a.machineid  <>-1 then a.machineid
              when a.EmployeeID  <>-1 then a.EmployeeID 
              else -1 end			ResourceId,  
              case when a.resourceid <>-1 then b.resourcecode    
              when a.machineid  <>-1 then c.machinecode   
              when a.EmployeeID  <>-1 then d.employeecode   
              else 'None'  end		ResourceCode,  
              case when a.resourceid <>-1 then b.resourcename
              when a.machineid  <>-1 then c.machinename
              when a.EmployeeID  <>-1 then d.employeename 
              else 'None'  end		ResourceName,  
              sum(case when dtl.allocationid = -1 then 0 else  a.Duration  end) Project,
              sum(case when dtl.allocationid = -1 then  a.Duration else 0 end) Others  ,
              sum(case when a.resourceid <>-1 then rwc.workingminutes
              when a.machineid  <>-1 then mwc.workingminutes
              when a.EmployeeID  <>-1 then   9 * 60     
              else 0 end   * 
              case when caldet.DETAILTYPE in (0,3) then 0 when caldet.DETAILTYPE in (1) then 1 when caldet.DETAILTYPE in (2) then .5 end) WorkMinutes,
              ISNULL(sum(vot.duration),0) OTminutes,
              isnull(SUM(hh.STOPPAGEDURATION ),0) as StoppageDuration
            from
              tproduction ap 
              left outer join TPRODUCTIONDETAIL dtl on (ap.PRODUCTIONID=dtl.PRODUCTIONID)	
              left outer join TPRODUCTIONPROCESS pr on (dtl.PRODUCTIONdetailID=pr.PRODUCTIONdetailID)	
              left outer join TPRODUCTIONOperation op on (pr.PRODUCTIONprocessID=op.PRODUCTIONprocessID)	
              left outer join tproductionresource a on (op.PRODUCTIONoperationID=a.PRODUCTIONoperationID)
              LEFT OUTER JOIN TPRODUCTIONSTOPPAGE  hh ON ( a.PRODUCTIONRESOURCEID =hh.PRODUCTIONRESOURCEID)
              left outer join VOvertimeSummary vOT on (a.employeeid=vot.Employeeid and ap.productiondate=vot.forthedate),
              mmachine c,
              memployee d ,
              mresource  b,
              mresourcetype rt,
              mworkcenter Mwc,
              mworkcenter Rwc,
              mcalendardetail caldet,
              mgbperioddetail pd, 
              mgbperiod p,
              mmachinetype mt,  
              mgcm et,
              mshift  shift
            where 
              a.resourceid=b.resourceid and
              b.resourcetypeid=rt.resourcetypeid and 
              b.workcenterid=Rwc.workcenterid and
              a.machineid=c.machineid and
              c.machinetypeid=mt.machinetypeid and 
              c.workcenterid=mwc.workcenterid and
              a.EmployeeID=d.EmployeeID   and 
              d.worktypeid=et.gcmid and 
              d.shiftid=shift.shiftid and
              caldet.DETAILDATE = ap.productiondate and          
              p.PeriodType=:PeriodType and 
              p.gbperiodid=pd.gbperiodid  
              :replacedatefilterfield
              and ap.productiondate between pd.subperiodfromdate and subperiodtodate
        group by      
           :replaceperiod 
            case when a.resourceid <>-1 then a.resourceid 
                when a.machineid  <>-1 then a.machineid
                when a.EmployeeID  <>-1 then a.EmployeeID 
                else -1 end			,  

            case when a.resourceid <>-1 then b.resourcecode    
                when a.machineid  <>-1 then c.machinecode   
                when a.EmployeeID  <>-1 then d.employeecode   
                else 'None'  end		,  

            case when a.resourceid <>-1 then b.resourcename
                when a.machineid  <>-1 then c.machinename
                when a.EmployeeID  <>-1 then d.employeename 
                else 'None'  end
";
                    }
                }
                // Token names and their values are kept in two parallel arrays in the same order:
                // the name at each index pairs with the value at that index. An entry added to one
                // array must go at the same position in the other. The names omit the leading
                // colon that the SQL text uses.
                string[] strReplaceMent = new string[] { "replacedatefilterfield"
                                    ,"PeriodType","replaceperiod"
                                    ,"proureplacefilter","otoureplacefilter","periodfromdate","periodtodate","summaryreplacefilter"
                                    ,"actionreplace","includeextrahrs","workedhrsreplace","resourcetypefilter"};
                // The criteria fragments are already SQL text. PeriodType and includeextrahrs are
                // integers. The date bounds land inside quotes that the SQL text itself supplies.
                object[] strReplaceValue = new object[] {strSqlWhereCondition
                                    ,PeriodType,replacePeriod
                                    ,productionOuFilter,buttonsclick,strPeriod,tempDate18,enabledisable
                                    ,taskreturnclick,includeextrahrs,whRequirement,resorutcename};

                // One pair of arrays serves every layout, although each query text contains only
                // some of the tokens.
                strSQL = CommonFunctionDAL.ChangedByNamedParam(strSQL, strReplaceMent, strReplaceValue);
                // Substitution runs on the totals text even when it is empty, which keeps this
                // step the same for all layouts.
                strSQL1 = CommonFunctionDAL.ChangedByNamedParam(strSQL1, strReplaceMent, strReplaceValue);
                // Count false runs the report itself. The else branch only asks for a count.
                if (Count == false)
                {
                    // Paged with the caller's FirstNumber and MaxResult. The totals query below is
                    // not paged.
                    List<ResourceTypeUtilizationDTO> LstReslist = GenericDAL.ExceuteSelectQuery<ResourceTypeUtilizationDTO>(strSQL, LoginDTO, FirstNumber, MaxResult, null);

                    // Totals are fetched only for the per-item or per-type summary layouts. The
                    // period layouts (Type and SubType both 0, or both nonzero) leave every Total
                    // field at its default.
                    if ((Type == 0) != (SubType == 0))
                    {
                        // Passes -1 for both paging arguments instead of the caller's values, and
                        // runs on the second DAL.
                        List<ResourceTypeUtilizationDTO> LstReslist1 = NHibernateGenericDAL1.ExceuteSelectQuery<ResourceTypeUtilizationDTO>(strSQL1, LoginDTO, -1, -1, null);
                        // Every row of the page gets the same totals from the first totals row. If
                        // that query returns nothing, the Total fields keep their defaults.
                        for (int i = 0; i < LstReslist.Count; i++)
                        {
                            if (LstReslist1.Count > 0)
                            {
                                LstReslist[i].TotalWorkMinutes = LstReslist1[0].TotalWorkMinutes;
                                LstReslist[i].TotalProject = LstReslist1[0].TotalProject;
                                LstReslist[i].TotalOthers = LstReslist1[0].TotalOthers;
                                LstReslist[i].TotalStoppageDuration = LstReslist1[0].TotalStoppageDuration;
                                LstReslist[i].TotalOTminutes = LstReslist1[0].TotalOTminutes;
                                LstReslist[i].TotalTaskBooked = LstReslist1[0].TotalTaskBooked;
                            }
                        }
                    }
                    // Adds text forms of every minute figure. For a fractional value,
                    // Convert.ToInt32 rounds to the nearest whole minute, with halves going to the
                    // even number, before MinutesIntoTime formats it.
                    for (int i = 0; i < LstReslist.Count; i++)
                    {

                        // WorkMinutes is whichever working-minute figure the layout selected:
                        // work-center minutes for resources and machines, and attendance or fixed
                        // minutes for employees.
                        LstReslist[i].WorkMinutesWord = CommonFunctionDAL.MinutesIntoTime(Convert.ToInt32(LstReslist[i].WorkMinutes));
                        LstReslist[i].OtMinutesWord = CommonFunctionDAL.MinutesIntoTime(Convert.ToInt32(LstReslist[i].OTminutes));
                        LstReslist[i].OthersWord = CommonFunctionDAL.MinutesIntoTime(Convert.ToInt32(LstReslist[i].Others));
                        LstReslist[i].ProjectWord = CommonFunctionDAL.MinutesIntoTime(Convert.ToInt32(LstReslist[i].Project));
                        LstReslist[i].StoppageDurationWord = CommonFunctionDAL.MinutesIntoTime(Convert.ToInt32(LstReslist[i].StoppageDuration));
                        // The utilization text is Project minus StoppageDuration, the same
                        // numerator as the detail layout's UtilizationPercent. For example, 480
                        // and 60 give 420 minutes.
                        LstReslist[i].UtilizationWord = CommonFunctionDAL.MinutesIntoTime(Convert.ToInt32(LstReslist[i].Project - LstReslist[i].StoppageDuration));
                        // TaskBooked already carries the query's scaling where the layout applies
                        // one. The period layouts do not select it, so the DTO keeps its default
                        // there.
                        LstReslist[i].TaskBookedHrs = CommonFunctionDAL.MinutesIntoTime(Convert.ToInt32(LstReslist[i].TaskBooked));
                        // The Call fields format the copied totals. In the period layouts these
                        // are whatever the Total fields hold by default.
                        LstReslist[i].CallTotalWorkMinutes = CommonFunctionDAL.MinutesIntoTime(Convert.ToInt32(LstReslist[i].TotalWorkMinutes));
                        LstReslist[i].CallTotalOTminutes = CommonFunctionDAL.MinutesIntoTime(Convert.ToInt32(LstReslist[i].TotalOTminutes));
                        LstReslist[i].CallTotalOthers = CommonFunctionDAL.MinutesIntoTime(Convert.ToInt32(LstReslist[i].TotalOthers));
                        LstReslist[i].CallTotalProject = CommonFunctionDAL.MinutesIntoTime(Convert.ToInt32(LstReslist[i].TotalProject));
                        LstReslist[i].CallTotalStoppageDuration = CommonFunctionDAL.MinutesIntoTime(Convert.ToInt32(LstReslist[i].TotalStoppageDuration));
                        LstReslist[i].CallTotalTaskBooked = CommonFunctionDAL.MinutesIntoTime(Convert.ToInt32(LstReslist[i].TotalTaskBooked));
                        // Total utilization text is TotalProject minus TotalStoppageDuration,
                        // mirroring the per-row figure above.
                        LstReslist[i].CallUtilization = CommonFunctionDAL.MinutesIntoTime(Convert.ToInt32(LstReslist[i].TotalProject-LstReslist[i].TotalStoppageDuration));

                    }
                    // Committed only after every query and formatting step has succeeded. A
                    // failure above goes to Rollback instead.
                    GenericDAL.Commit();
                    return LstReslist;
                }
                else
                {
                    // The count result is a list holding one DTO whose only set field is
                    // NumberOfRecords.
                    List<ResourceTypeUtilizationDTO> LstResReport = new List<ResourceTypeUtilizationDTO>();

                    ResourceTypeUtilizationDTO lstobjResUtilize = new ResourceTypeUtilizationDTO();
                    // Receives the chosen layout's text after substitution. The paging arguments
                    // play no part in counting.
                    int Count1 = GenericDAL.TotalCountSql(strSQL, LoginDTO, true);
                    lstobjResUtilize.NumberOfRecords = Count1;

                    LstResReport.Add(lstobjResUtilize);
                    GenericDAL.Commit();
                    return LstResReport;
                }

            }
            catch (Exception ex)
            {
                // GenericDAL is still null when the failure happened during criteria parsing or
                // date conversion, and then there is nothing to roll back.
                if (GenericDAL != null)
                {
                    GenericDAL.Rollback();
                }
                // Rethrows to the caller after the rollback, so no partial list is returned.
                throw ex;
            }
            finally
            {
                // Runs on every exit path, after the return value or exception is already set.
                GenericDAL = null;
                CommonFunctionDAL = null;
                NHibernateGenericDAL1 = null;
            }
        }

        /// <summary>
        /// Rebuilds a comma-separated value from only two item shapes. Integers are written back in
        /// plain form, and text wrapped in one pair of single quotes with no quote inside is kept
        /// as written. Anything else is dropped without error.
        /// </summary>
        private static string ToSafeSqlInList(string value)
        {
            // Null or empty input comes back as it was.
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            List<string> items = new List<string>();
            // Splitting on commas means a quoted item that itself contains a comma is cut in two.
            // Both halves are then dropped, since neither is fully quoted: "'a,b'" yields nothing.
            foreach (string part in value.Split(','))
            {
                // Trimming lets spaced lists such as "1, 2" match the shapes below.
                string item = part.Trim();
                long number;
                // long.TryParse accepts a leading sign, and the number is rewritten from its
                // parsed value, so "+007" becomes "7". A number too large for long fails to parse,
                // is not quoted, and is dropped.
                if (long.TryParse(item, out number))
                {
                    items.Add(number.ToString());
                }
                else if (item.Length >= 2 && item.StartsWith("'") && item.EndsWith("'") && item.IndexOf('\'', 1) == item.Length - 1)
                {
                    // Kept when it is at least two characters long, starts and ends with a quote,
                    // and the first quote after position 0 is the last character. So 'ab' is kept,
                    // 'a'b' is dropped, and '' is kept as an empty literal.
                    items.Add(item);
                }
            }
            // The surviving items are rejoined with plain commas, and the result is empty when
            // none survive. For example, "12, 'A1' ,x;y" becomes "12,'A1'".
            return string.Join(",", items);
        }
    }
}
