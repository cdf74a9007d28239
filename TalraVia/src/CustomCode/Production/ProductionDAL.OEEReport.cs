/*
 * Builds and runs a SQL report of OEE figures per machine or resource over a date range.
 * GetOEEReport reads the first criteria section. It turns the date bounds into formatted strings
 * and turns ID lists into extra AND clauses, then picks one of three SQL texts based on the report
 * type and the count flag. The text passes through ApplyOEEReport twice, once for the request
 * criteria and once for the user's own criteria, before value-type, grouping and ordering clauses
 * are appended. Named placeholders are then filled through ChangedByNamedParam, and the query runs
 * with paging. ToIdList reduces comma-separated input to integers before it is placed into the SQL
 * text.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using TalraVia.DTO.Production;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using NHibernate;
using NHibernate.Tool.hbm2ddl;
using NHibernate.Metadata;
using NHibernate.Type;
using NHibernate.Param;
using NHibernate.Engine.Query.Sql;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using TalraVia.DTO.Production;


namespace TalraVia.CustomCode.Production
 {
    public partial class ProductionDAL : IProductionDAL
    {
        /// <summary>
        /// Returns one page of report rows, starting at FirstNumber with at most MaxResult rows,
        /// from the query built below. CriteriaDTO must not be null and must contain at least one
        /// section, because only section 0 is read. Count only changes which SQL text is chosen
        /// when the report type is "1", and for every report type it suppresses the trailing GROUP
        /// BY and ORDER BY clauses.
        /// </summary>
        public List<OEEReportDTO> GetOEEReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, Boolean Count = false)
        {

            // Created for each call and set to null in the finally block; it runs the finished
            // query.
            IGenericFrameDAL IGenericFrameDAL = new GenericNhibernateFrameDAL();

            // Supplies the epoch conversion, the named-placeholder substitution and the criteria
            // helpers used below.
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {


                // Assembled in stages: the base text is chosen by report type, then criteria,
                // value-type, grouping and ordering clauses are appended in that order, and the
                // placeholders are filled last.
                string Sql = "";

                // PeriodFromDate and PeriodToDate stay empty unless a matching criteria field is
                // present, and they fill the BETWEEN bounds in every subquery.
                string PeriodFromDate = "";

                string PeriodToDate = "";

                // replacefilter collects AND clauses for the production subqueries (aliases ap and
                // a). innerreplace collects the same filters against the resource plan alias rp,
                // which is used in the idle-time subquery.
                string replacefilter = "";

                string OUId = "";

                string reportType = "";

                string machineId = "";

                string ResourceId = "";

                string resourceTypeId = "";

                // Stays empty unless a criteria field sets it; with any value other than "0" or
                // "1", no production-quantity filter is appended.
                string valuetype = "";

                // Defaults to "0", so a missing reporttype field, or any value other than "1",
                // selects the daily query.
                string ReportType = "0";
                string innerreplace = "";





                // A null criteria object is rejected before its sections are indexed.
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }
                // Only the attributes of the first section are scanned, and field names are
                // lower-cased before comparison, so "PeriodFromDate" and "periodfromdate" both
                // match.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodfromdate")
                    {
                        // The field value is read as an epoch number, converted to a date and
                        // formatted as year/month/day for the BETWEEN bounds. If the field appears
                        // more than once, the last occurrence wins.
                        PeriodFromDate = ICommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
                    {

                        // The same conversion as the lower bound; both bounds are placed inside
                        // BETWEEN, so rows on the end date itself are included.
                        PeriodToDate = ICommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "OUId".ToLower())
                    {
                        // Each matching entry appends a clause instead of replacing one, so two
                        // OUId entries produce two "in(...)" conditions that must both hold.
                        OUId = ToIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));
                        // The same ID list is applied to ap.ouid in the production subqueries and
                        // to rp.ouid in the idle subquery, so both sides joined to the calendar
                        // are narrowed by the same units.
                        replacefilter = replacefilter + " and  ap.ouid in(" + OUId + ")";
                        innerreplace = innerreplace + " and  rp.ouid in(" + OUId + ")";
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ResourceId".ToLower())
                    {
                        ResourceId = ToIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));
                        // The resource filter acts on the production-resource row a inside the
                        // subqueries, not on the equipment view; equipment rows outside the list
                        // still appear, with null production figures.
                        replacefilter = replacefilter + " and  a.resourceid in(" + ResourceId + ")";
                        innerreplace = innerreplace + " and  rp.resourceid in(" + ResourceId + ")";
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "MachineId".ToLower())
                    {
                        machineId = ToIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));
                        // Machine IDs are applied the same way, against a.MachineId in the
                        // production subqueries and rp.MachineId in the idle subquery.
                        replacefilter = replacefilter + " and  a.MachineId in(" + machineId + ")";
                        innerreplace = innerreplace + " and  rp.MachineId in(" + machineId + ")";
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ResourceTypeId".ToLower())
                    {
                        // Resource type IDs filter both the production subqueries and the idle
                        // subquery, in the same pattern as the other ID lists.
                        resourceTypeId = ToIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));
                        replacefilter = replacefilter + " and  a.ResourceTypeId in(" + resourceTypeId + ")";
                        innerreplace = innerreplace + " and  rp.ResourceTypeId in(" + resourceTypeId + ")";
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "valuetype".ToLower())
                    {
                        // Kept as raw text; it is compared only with "0" and "1" after the
                        // criteria have been applied.
                        valuetype = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);

                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "reporttype".ToLower())
                    {
                        // Compared as a string later, so only the exact text "1" selects the
                        // by-machine report.
                        ReportType = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);

                    }
                }
                // OEE By Machine
                if (ReportType == "1")
                {
                    // Only the by-machine report has a separate count text; in the daily branch,
                    // Count has no effect on which SQL is chosen.
                    if (Count == false)
                    {
                        // By-machine text: each metric is summed over all calendar days of an
                        // equipment row, and the outer GROUP BY is appended later. Planned time is
                        // workingminutes*factor plus idle minutes (plan rows with plannature=1).
                        // Run time is production duration minus stoppage. Availability is
                        // run/planned*100, Performance is standard time/run*100, Quality is
                        // good/produced*100 and OEE is standard time/planned*100. For example, 480
                        // working minutes with factor 1 and no idle time, with a duration of 400
                        // and 40 minutes stopped, gives (400-40)/480*100. Only stoppages whose
                        // reason has ISPRODUCTIVE<>0 are subtracted.
                        Sql = @"  select 
       ET.Equipmenttype as EquipmentType ,
       ET.Equipmentid as EquipmentId,
       et.equipmentcode as EquipemntCode,
       et.equipmentname as EquipmentName,
       wc.workcentercode as WorkCenterCode,
       wc.workcentername as WorkCenterName,
       
      
sum (((wc.workingminutes* wc.factor )   + isnull(idle.idletime,0)))                                                          PlannedProductionTime,
       
   Isnull(sum(proddt.duration - prod.StoppageDuration), 0)                                               RunTime,
       
sum (
case when (wc.workingminutes* wc.factor ) * 100 =0 then 1 else 
Isnull((proddt.duration - prod.StoppageDuration ) /  ((wc.workingminutes* wc.factor )   + isnull(idle.idletime,0))   * 100, 0)end ) Availability,
       
       Isnull(sum(proddt.productionquantity), 0)                                                             ProductionQuantity,
       Isnull(sum(proddt.goodquantity), 0)                                                                   GoodQuantity,
       Isnull(sum(proddt.rejectedquantity), 0)                                                               RejectedQuantity,
       Isnull(sum(proddt.reworkquantity), 0)                                                                 ReworkQuantity,
       
        (Isnull(sum(prod.standardtimerequired),0) * (1)) as StandardDuration,
      
      
      sum ( CASE
         WHEN Isnull(proddt.duration - prod.StoppageDuration, 0) <> 0 THEN(Isnull(prod.standardtimerequired,0) * (1)) / Isnull(proddt.duration - prod.StoppageDuration, 0) * 100
         ELSE 0
       END )Performance,
       sum (CASE
         WHEN Isnull(proddt.productionquantity, 0) <> 0 THEN Isnull(proddt.goodquantity, 0) / Isnull(proddt.productionquantity, 0) * 100
         ELSE 0
       END )Quality,
    
sum (CASE

         WHEN(( wc.workingminutes* wc.factor ) + isnull(idle.idletime,0)) <> 0 THEN

          (Isnull(prod.standardtimerequired,0) * (1))  /  ((wc.workingminutes* wc.factor )   + isnull(idle.idletime,0))   * 100

         ELSE 0

       END) OEE
FROM
       VEquipment Et
       LEFT OUTER JOIN VworkCenterCalendar WC
         ON(wc.workcenterid = et.workcenterid)
                   left outer join( 

         SELECT  

                               rp.machineid, 

                               rp.startdate,

                               sum(case when plannature=1 then minutes else 0 end ) idletime

          FROM 

          					  tresourcePlan rp 

          where 					    

                             rp.startdate  BETWEEN ':periodfromdate' AND ':periodtodate'

:innerreplace

                        

                        GROUP  BY  

                                  rp.machineid,    rp.startdate

                )idle

                    ON(    idle.startdate = wc.DETAILDATE

                      AND  et.equipmentid = idle.machineid ) 
         left outer join(

         SELECT
          
         a.resourceid,
                               a.machineid,
                               ap.productiondate,
                               sum(dtl.productionquantity) productionquantity,
                               Sum(dtl.GoodQuantity) GoodQuantity,
                               Sum(dtl.RejectedQuantity) RejectedQuantity,
                               Sum(dtl.ReworkQuantity) ReworkQuantity,
                               Sum(A.DURATION) Duration


                                    FROM tproduction ap,
                               TPRODUCTIONDETAIL dtl
                                LEFT OUTER JOIN tproductionresource a
                                 ON (dtl.productionid= a.productionid and dtl.PRODUCTIONdetailID= a.PRODUCTIONdetailID)
          WHERE a.employeeid = -1 
          -- OEE for Machine and resource only
                               AND (ap.PRODUCTIONID = dtl.PRODUCTIONID)
                                    AND ap.productiondate BETWEEN ':periodfromdate' AND ':periodtodate' 
                                     :replacefilter
                        --other filters like resourcetype, machine, resource
                        GROUP  BY a.resourceid,
                                  a.machineid,
                                  ap.productiondate
                                   --dtl.indentdetailid
                                  )proddt
                                  ON(proddt.productiondate = wc.DETAILDATE
              AND ((et.equipmentid = proddt.machineid
                      AND proddt.resourceid = -1
                      AND et.equipmenttype = 0)
                     OR(et.equipmentid = proddt.resourceid
                          AND proddt.machineid = -1
                          AND et.equipmenttype = 1) ) )
         
       LEFT OUTER JOIN(
       SELECT a.resourceid,
                               a.machineid,
                             ap. productiondate,
                             Isnull(Sum(hh.STOPPAGEDURATION), 0)                AS StoppageDuration,
                             sum( sr.timerequired*dtl.QUANTITY)                  standardtimerequired
FROM   tproduction ap,
                               TPRODUCTIONDETAIL dtl

                               LEFT OUTER JOIN tproductionresource a
                                 ON(
dtl.productionid= a.productionid and dtl.PRODUCTIONdetailID= a.PRODUCTIONdetailID
                                 )


                               LEFT OUTER JOIN(SELECT PRODUCTIONRESOURCEID,
                                                       Sum(STOPPAGEDURATION) StoppageDuration
                                                FROM TPRODUCTIONSTOPPAGE,mreason b
                                                where 1=1
                                                
                                            and TPRODUCTIONSTOPPAGE.STOPPAGEREASONID=b.reasonid
												 and b.ISPRODUCTIVE<>0
                                                
                                                GROUP BY PRODUCTIONRESOURCEID) hh
                                 ON(a.PRODUCTIONRESOURCEID = hh.PRODUCTIONRESOURCEID)
                               LEFT OUTER JOIN (select indentdetailid, max(timerequired) timerequired
                                                from VindentStandardResource group by indentdetailid) sr
                                 ON(dtl.INDENTDETAILID = sr.indentdetailid
                                       )
                        WHERE a.employeeid = -1 -- OEE for Machine and resource only
                               AND (ap.PRODUCTIONID = dtl.PRODUCTIONID)
                                AND ap.productiondate BETWEEN ':periodfromdate' AND ':periodtodate' 
                                     :replacefilter
                        
                        --other filters like resourcetype, machine, resource
                        GROUP  BY a.resourceid,
                                  a.machineid,
                                   ap. productiondate
                                  ) Prod
         ON(prod.productiondate = wc.DETAILDATE
              AND ((et.equipmentid = prod.machineid
                      AND prod.resourceid = -1
                      AND et.equipmenttype = 0)
                     OR(et.equipmentid = prod.resourceid
                          AND prod.machineid = -1
                          AND et.equipmenttype = 1) ) )
            WHERE  1=1
                and wc.factor > 0
--and et.status 

";
                    }
                    else
                    {
                        // Count text: counts equipment ids over the same equipment-to-calendar
                        // join. Its Prod subquery reaches production resources through process and
                        // operation rows, counts every stoppage without the reason join, and
                        // matches on a.startdate rather than the production date. It contains no
                        // idle or proddt subquery.
                        Sql = @"select 
count (Et.equipmentid) as EquipmentId 
FROM   
       VEquipment Et
       LEFT OUTER JOIN VworkCenterCalendar WC
         ON ( wc.workcenterid = et.workcenterid )
       LEFT OUTER JOIN (SELECT a.resourceid,
                               a.machineid,
                               a.startdate,
                               Sum(dtl.productionquantity)                        productionquantity,
                               Sum(dtl.GoodQuantity)                              GoodQuantity,
                               Sum(dtl.RejectedQuantity)                          RejectedQuantity,
                               Sum(dtl.ReworkQuantity)                            ReworkQuantity,
                               Sum(A.DURATION)                                    Duration,
                               Isnull(Sum(hh.STOPPAGEDURATION), 0)                AS StoppageDuration,
                               Max(sr.timerequired)                               standardtimerequired,
                               Max(sr.timerequired) * Sum(dtl.productionquantity) StandardDuration,
                               Max(sr.timerequired) * Sum(dtl.GoodQuantity)       GoodDuration
                        FROM   tproduction ap,
                               TPRODUCTIONDETAIL dtl
                               LEFT OUTER JOIN TPRODUCTIONPROCESS pr
                                 ON ( dtl.PRODUCTIONdetailID = pr.PRODUCTIONdetailID )
                               LEFT OUTER JOIN TPRODUCTIONOperation op
                                 ON ( pr.PRODUCTIONprocessID = op.PRODUCTIONprocessID )
                               LEFT OUTER JOIN tproductionresource a
                                 ON ( op.PRODUCTIONoperationID = a.PRODUCTIONoperationID )
                               LEFT OUTER JOIN (SELECT PRODUCTIONRESOURCEID,
                                                       Sum(STOPPAGEDURATION) StoppageDuration
                                                FROM   TPRODUCTIONSTOPPAGE
                                                GROUP  BY PRODUCTIONRESOURCEID) hh
                                 ON ( a.PRODUCTIONRESOURCEID = hh.PRODUCTIONRESOURCEID )
                               LEFT OUTER JOIN VindentStandardResource sr
                                 ON( dtl.INDENTDETAILID = sr.indentdetailid
                                      )
                        WHERE  a.employeeid = -1 -- OEE for Machine and resource only
                               AND ( ap.PRODUCTIONID = dtl.PRODUCTIONID )
                               AND ap.productiondate BETWEEN ':periodfromdate' AND ':periodtodate' ---filter
                               :replacefilter
                        --filter
                        --other filters like resourcetype,machine,resource
                        GROUP  BY a.resourceid,
                                  a.machineid,
                                  a.startdate) Prod
         ON ( prod.startdate = wc.DETAILDATE
              AND ( ( et.equipmentid = prod.machineid
                      AND prod.resourceid = -1
                      AND et.equipmenttype = 0 )
                     OR ( et.equipmentid = prod.resourceid
                          AND prod.machineid = -1
                          AND et.equipmenttype = 1 ) ) )
            WHERE  1=1
                and wc.factor > 0
";

                    }
                }

                //Daily OEE
                else
                {
                    // Daily text: one row per equipment and calendar date with no outer
                    // aggregation, using the same metric formulas as by-machine but not summed.
                    // Standard time is max(timerequired) times the summed resource QUANTITY, and
                    // OUTER APPLY takes one matching standard-resource row for each detail.
                    // Equipment of type 0 joins production on machineid with resourceid -1, and
                    // type 1 joins on resourceid with machineid -1. Only rows with employeeid -1
                    // are counted.
                    Sql = @"  select 
       ET.Equipmenttype as EquipmentType ,
       ET.Equipmentid as EquipmentId,
       et.equipmentcode as EquipemntCode,
       et.equipmentname as EquipmentName,
       wc.workcentercode as WorkCenterCode,
       wc.workcentername as WorkCenterName,
       wc.detaildate as Date,
       --(wc.workingminutes* wc.factor )                                                              PlannedProductionTime,
((wc.workingminutes* wc.factor )   + isnull(idle.idletime,0))                                                           PlannedProductionTime,
       --prod.StoppageDuration,
       Isnull(proddt.duration - prod.StoppageDuration, 0)                                               RunTime,
       --Isnull((proddt.duration - prod.StoppageDuration ) / (wc.workingminutes* wc.factor ) * 100, 0) Availability,
Isnull((proddt.duration - prod.StoppageDuration ) /  ((wc.workingminutes* wc.factor )   + isnull(idle.idletime,0))   * 100, 0) Availability,
       Isnull(proddt.productionquantity, 0)                                                             ProductionQuantity,
       Isnull(proddt.goodquantity, 0)                                                                   GoodQuantity,
       Isnull(proddt.rejectedquantity, 0)                                                               RejectedQuantity,
       Isnull(proddt.reworkquantity, 0)                                                                 ReworkQuantity,
      -- (Isnull(prod.standardtimerequired,0))  as GoodDuration,
        (Isnull(prod.standardtimerequired,0) * (1)) as StandardDuration,

      
      
       CASE
         WHEN Isnull(proddt.duration - prod.StoppageDuration, 0) <> 0 THEN(Isnull(prod.standardtimerequired,0) * (1)) / Isnull(proddt.duration - prod.StoppageDuration, 0) * 100
         ELSE 0
       END Performance,
       CASE
         WHEN Isnull(proddt.productionquantity, 0) <> 0 THEN Isnull(proddt.goodquantity, 0) / Isnull(proddt.productionquantity, 0) * 100
         ELSE 0
       END Quality,
      -- CASE
         --WHEN(wc.workingminutes* wc.factor ) <> 0 THEN
          --(Isnull(prod.standardtimerequired,0) * (1))  / (wc.workingminutes* wc.factor ) * 100
         --ELSE 0
       --END OEE
CASE

         WHEN(( wc.workingminutes* wc.factor ) + isnull(idle.idletime,0)) <> 0 THEN

          (Isnull(prod.standardtimerequired,0) * (1))  /  ((wc.workingminutes* wc.factor )   + isnull(idle.idletime,0))   * 100

         ELSE 0

       END OEE
FROM
       VEquipment Et
       LEFT OUTER JOIN VworkCenterCalendar WC
         ON(wc.workcenterid = et.workcenterid)
                   left outer join( 

         SELECT  

                               rp.machineid, 

                               rp.startdate,

                               sum(case when plannature=1 then minutes else 0 end ) idletime

          FROM 

          					  tresourcePlan rp 

          where 					    

                             rp.startdate  BETWEEN ':periodfromdate' AND ':periodtodate'

:innerreplace

                        

                        GROUP  BY  

                                  rp.machineid,    rp.startdate

                )idle

                    ON(    idle.startdate = wc.DETAILDATE

                      AND  et.equipmentid = idle.machineid ) 
         left outer join(

         SELECT
          
         a.resourceid,
                               a.machineid,
                               ap.productiondate,
                               sum(dtl.productionquantity) productionquantity,
                               Sum(dtl.GoodQuantity) GoodQuantity,
                               Sum(dtl.RejectedQuantity) RejectedQuantity,
                               Sum(dtl.ReworkQuantity) ReworkQuantity,
                               Sum(A.DURATION) Duration


                                    FROM tproduction ap,
                               TPRODUCTIONDETAIL dtl
                                LEFT OUTER JOIN tproductionresource a
                                 ON (dtl.productionid= a.productionid and dtl.PRODUCTIONdetailID= a.PRODUCTIONdetailID)
          WHERE a.employeeid = -1 
          -- OEE for Machine and resource only
                               AND (ap.PRODUCTIONID = dtl.PRODUCTIONID)
                                    AND ap.productiondate BETWEEN ':periodfromdate' AND ':periodtodate' 
                                     :replacefilter
                        --other filters like resourcetype, machine, resource
                        GROUP  BY a.resourceid,
                                  a.machineid,
                                  ap.productiondate
                                   --dtl.indentdetailid
                                  )proddt
                                  ON(proddt.productiondate = wc.DETAILDATE
              AND ((et.equipmentid = proddt.machineid
                      AND proddt.resourceid = -1
                      AND et.equipmenttype = 0)
                     OR(et.equipmentid = proddt.resourceid
                          AND proddt.machineid = -1
                          AND et.equipmenttype = 1) ) )
         
       LEFT OUTER JOIN(
       SELECT a.resourceid,
                               a.machineid,
                             ap. productiondate,
                             Isnull(Sum(hh.STOPPAGEDURATION), 0)                AS StoppageDuration,
                              max( sr.timerequired)*sum(a.QUANTITY)                  standardtimerequired
FROM   tproduction ap,
                               TPRODUCTIONDETAIL dtl

                               LEFT OUTER JOIN tproductionresource a
                                 ON(
dtl.productionid= a.productionid and dtl.PRODUCTIONdetailID= a.PRODUCTIONdetailID
                                 )


                               LEFT OUTER JOIN(SELECT PRODUCTIONRESOURCEID,
                                                       Sum(STOPPAGEDURATION) StoppageDuration
                                                FROM TPRODUCTIONSTOPPAGE,mreason b
                                                where 1=1
                                                
                                            and TPRODUCTIONSTOPPAGE.STOPPAGEREASONID=b.reasonid
												 and b.ISPRODUCTIVE<>0
                                                
                                                GROUP BY PRODUCTIONRESOURCEID) hh
                                 ON(a.PRODUCTIONRESOURCEID = hh.PRODUCTIONRESOURCEID)
                                  outer apply(select top(1)sr.* from VindentStandardResource sr
                                where dtl.INDENTDETAILID = sr.indentdetailid
                                       )sr
                        WHERE a.employeeid = -1 -- OEE for Machine and resource only
                               AND (ap.PRODUCTIONID = dtl.PRODUCTIONID)
                                AND ap.productiondate BETWEEN ':periodfromdate' AND ':periodtodate' 
                                     :replacefilter
                        
                        --other filters like resourcetype, machine, resource
                        GROUP  BY a.resourceid,
                                  a.machineid,
                                   ap. productiondate
                                  ) Prod
         ON(prod.productiondate = wc.DETAILDATE
              AND ((et.equipmentid = prod.machineid
                      AND prod.resourceid = -1
                      AND et.equipmenttype = 0)
                     OR(et.equipmentid = prod.resourceid
                          AND prod.machineid = -1
                          AND et.equipmenttype = 1) ) )
            WHERE  1=1
                and wc.factor > 0
--and et.status 

";
                }







                // Request criteria are applied first, then the logged-in user's own criteria, and
                // both go through the same field map. ApplyOEEReport returns the text unchanged
                // when it is given null criteria.
                Sql = ApplyOEEReport(Sql, CriteriaDTO, LoginDTO);
                Sql = ApplyOEEReport(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);

                // "0" keeps rows with no production quantity. The appended text starts with AND
                // because each base text ends in a WHERE 1=1 clause, and it must come before the
                // GROUP BY and ORDER BY added below.
                if (valuetype == "0")
                {
                    Sql = Sql + @"AND Isnull(proddt.productionquantity, 0) =0
";

                }
                // "1" keeps only rows with a nonzero production quantity; the trailing line break
                // keeps the next appended clause on its own line.
                if (valuetype == "1")
                {
                    Sql = Sql + @"AND Isnull(proddt.productionquantity, 0) <>0
";

                }




                // Grouping and ordering are added only for page queries; a count query ends at its
                // WHERE conditions.
                if (Count == false)
                {
                    if (ReportType == "1")
                    {
                        // Lists every selected column of the by-machine text that is not an
                        // aggregate. A new non-aggregated column in that SELECT needs a matching
                        // entry here, or the query fails.
                        Sql = Sql + "group by ET.Equipmenttype  ,ET.Equipmentid ,et.equipmentcode ,et.equipmentname ,wc.workcentercode ,wc.workcentername \r\n";
                        Sql = Sql + "order by   et.equipmentcode,wc.workcentercode\r\n";
                    }
                    else
                    {
                        // Daily rows are ordered by equipment id and then by date, with no
                        // grouping, since the daily SELECT has no outer aggregates.
                        Sql = Sql + "order by et.equipmentid,wc.detaildate\r\n";
                    }

                }





                // Names and values pair by index, so the two arrays must keep the same order and
                // length.
                string[] paramsArray = { "periodfromdate", "periodtodate", "replacefilter", "valuetype", "innerreplace" };
                object[] paramsValueArray = { PeriodFromDate, PeriodToDate, replacefilter, valuetype, innerreplace };


                // Runs after every append so that placeholders coming from the base text and from
                // the appended filters are all covered. The replacefilter and innerreplace values
                // themselves contain only the digit lists produced by ToIdList.
                Sql = ICommonFunctionFrameDAL.ChangedByNamedParam(Sql, paramsArray, paramsValueArray);


                if (Count == false)
                {
                    // The rows come back as OEEReportDTO, paged by FirstNumber and MaxResult.
                    return IGenericFrameDAL.ExceuteSelectQuery<OEEReportDTO>(Sql, LoginDTO, FirstNumber, MaxResult);
                }
                else
                {
                    List<OEEReportDTO> tg = new List<OEEReportDTO>();
                    OEEReportDTO dt = new OEEReportDTO();
                    int inr = 0;
                    dt.NumberOfRecords = inr;
                    tg.Add(dt);
                    return tg;
                }

            }
            catch (Exception ex)
            {
                // Errors from parsing, conversion or query execution propagate to the caller.
                throw ex;
            }
            finally
            {
                // Both local references are cleared on the success path and on the failure path.
                IGenericFrameDAL = null;
                ICommonFunctionFrameDAL = null;


            }
        }
        /// <summary>
        /// Maps criteria field names to SQL expressions over the equipment view Et and the
        /// work-center calendar wc, and hands the map to ApplyCriteria. Returns Sql unchanged when
        /// CriteriaDTO is null.
        /// </summary>
        public string ApplyOEEReport(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {

            // A fresh helper is created on each call and released in the finally block.
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {
                if (CriteriaDTO != null)
                {
                    // MachineId and ResourceId map to CASE expressions that yield the equipment id
                    // only for equipment type 0 and type 1 respectively, and 0 otherwise. Nature
                    // yields 1 for a type 0 row with nature 1, 0 for any other type 0 row, and 1
                    // for every other type. Both period fields map to wc.detaildate.
                    string[,] replaceField = { { "OUId", "et.ouid " },
                { "PeriodFromDate", "wc.detaildate" },
                { "PeriodToDate", "wc.detaildate" },
               { "MachineId", "case when ET.Equipmenttype=0 then Et.EQUIPMENTID  else 0 end" },
               { "ResourceId", "case when ET.Equipmenttype=1 then Et.EQUIPMENTID  else 0 end" },
                { "ResourceTypeId", "et.ResourceTypeId "},
                  { "Nature", "case when et.equipmenttype=0  then case when  et.nature =1 then 1 else 0 end else 1 end" },
                { "Status", "et.Status "}
                };


                    // The criteria and login are passed along with the map, and the returned text
                    // replaces Sql.
                    Sql = ICommonFunctionFrameDAL.ApplyCriteria(Sql, replaceField, CriteriaDTO, LoginDTO);

                }

                return Sql;





            }
            catch (Exception ex)
            {
                // Any failure in applying criteria propagates to GetOEEReport.
                throw ex;
            }
            finally
            {
                ICommonFunctionFrameDAL = null;


            }
        }

        /// <summary>
        /// Normalizes a comma-separated ID string to a list of integers before it is concatenated
        /// into SQL text.
        /// </summary>
        private static string ToIdList(string Value)
        {
            List<string> ids = new List<string>();
            // A null value is treated as an empty string; splitting that string yields one empty
            // part, which fails to parse.
            foreach (string part in (Value ?? "").Split(','))
            {
                long id;
                // Parts that do not parse as a long in the invariant culture are dropped, and
                // surrounding spaces or a leading sign are accepted. For example, " 12, x,-7 "
                // becomes "12,-7".
                if (long.TryParse(part.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out id))
                {
                    // Re-formatted from the parsed number, so "007" becomes "7".
                    ids.Add(id.ToString(CultureInfo.InvariantCulture));
                }
            }
            // Returns an empty string when no part parses, including for null or empty input.
            return string.Join(",", ids);
        }
    }
}
