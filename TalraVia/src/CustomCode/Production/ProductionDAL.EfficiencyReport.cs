/*
 * Builds SQL for an efficiency report and returns either a page of rows carrying grand totals or
 * one DTO holding a record count. Period dates and id filters come from the first criteria
 * section. SubType and Count then pick query text, whose named placeholders are filled before a
 * SubType-specific filter helper adds the request's criteria and then the user's. Grouping and
 * ordering are appended only after filtering. On the row path an unpaged totals query runs beside
 * the paged one, and minute values are turned into time strings. ToEfficiencyIdList reduces id
 * lists to parsed integers before they enter in(...) clauses.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes; 
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using TalraVia.DTO.Indent;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction; 


namespace TalraVia.CustomCode.Production
{
    public partial class ProductionDAL : IProductionDAL
    {
        /// <summary>
        /// Builds and runs the efficiency report SQL. SubType picks the shape: 0 gives detail rows
        /// per indent detail and resource type, 2 gives the same detail restricted to indent
        /// details that have production within the period, and 1 gives a summary grouped by
        /// resource type (Type 0), process (Type 1) or work centre (Type 2). When Count is true,
        /// the result is a single DTO holding only NumberOfRecords. Otherwise the result is the
        /// paged rows, each carrying the grand totals and formatted time strings.
        /// </summary>
        public List<EfficiencyReportDTO> GetEfficiencyReport(int Type,int SubType, Int32 FirstNumber, Int32 MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // A new data-layer object is created for each call. It runs the paged row query, the
            // unpaged totals query and the count query, and nothing in this method shares it with
            // other calls.
            IGenericFrameDAL GenericDAL = new GenericNhibernateFrameDAL();
            // Supplies the helper routines this method relies on: converting epoch values for the
            // period criteria, substituting named placeholders in both query texts, and turning
            // minute values into display time strings.
            ICommonFunctionFrameDAL GenericDAL1 = new CommonFunctionFrameDAL();
            // The try also covers the criteria checks, so the NotFoundExceptions raised below pass
            // through the catch and the finally like any other failure.
            try
            {
                // MainQuery carries the row, summary or count text, and MainQuery1 carries the
                // matching totals text. Both start empty. A SubType other than 0, 1 or 2 leaves
                // both empty, and on the count path MainQuery1 is never assigned.
                String MainQuery = "";
                String MainQuery1 = "";
                String Fields = "";
                // The period strings start empty, and the checks after the loop treat an empty
                // string as an absent criterion. So they must stay empty until a matching field is
                // read.
                String Periodfromdate = "";
                String Periodtodate = "";
                String ouids = "";
                // replacefiltterfield and FilterField collect SQL fragments that each begin with "
                // and ", so they can follow an existing condition directly. When left empty, their
                // placeholders are replaced by nothing and the query keeps only its fixed
                // conditions.
                String replacefiltterfield = "";
                // DifferenceType stays 0 unless a differencetype criterion is supplied.
                Int32 DifferenceType = 0;
                String typereplacefield = "";
                // employeeids, resourceids and machineids hold the raw text of the last matching
                // criterion. Only the cleaned copies placed in FilterField reach the SQL.
                String employeeids = "";
                String resourceids = "";
                String machineids = "";
                String FilterField = "";

                // A criteria object is required because the period dates are read from it. Without
                // one there is nothing to bound the report.
                if (CriteriaDTO == null)
                {
                    // This check comes before the loop, so a null criteria object fails with this
                    // message instead of a NullReferenceException on SectionCriteriaList.
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }

                // Only the first section of the criteria is scanned. Field names are compared in
                // lower case, so the match ignores case. If a name appears more than once, the
                // later value wins for the dates, while id filters are appended each time.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {
                    // SectionCriteriaList[0] is indexed directly, so criteria with no sections
                    // throw here, and a criterion whose FieldName is null throws at ToLower. Every
                    // test below reads the same criterion i, and because the literals differ, one
                    // field name can match at most one branch.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodfromdate")
                    {
                        // The epoch value is turned into a yyyy/MM/dd string. In SubType 2 this
                        // string is placed inside quoted literals in the SQL date comparisons.
                        Periodfromdate = GenericDAL1.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");
                    }
                    // The two dates are never compared with each other. A start later than the end
                    // gives an empty period, so the SubType 2 tpl subquery finds no indent details
                    // and returns no rows.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
                    {
                        // The format keeps only the date, so any time of day in the converted
                        // value is dropped. In .NET custom formats "/" stands for the current
                        // culture's date separator, so the text uses that culture's separator.
                        Periodtodate = GenericDAL1.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");
                    }
                    // "ouid".ToLower() is already lower case, so this matches a field named ouid
                    // in any letter case, like the literal comparisons above.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ouid".ToLower())
                    {
                        // Each repeated ouid criterion adds its own AND clause, so the lists
                        // intersect. For example, "1,2" followed by "2,3" leaves only ouid 2 in
                        // tpl.
                        ouids = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        // This clause uses the alias "ia". That alias exists only in the tpl
                        // subquery of the SubType 2 queries, where :replacefilterfield sits.
                        replacefiltterfield = replacefiltterfield + " and  ia.ouid in(" + ToEfficiencyIdList(ouids) + ")";
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "employeeid".ToLower())
                    {
                        employeeids = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        // The employee, resource and machine clauses all use the alias "res". They
                        // only make sense inside the prc outer apply, where :resourcefilter sits.
                        // They limit which production resource durations are summed, not which
                        // indent rows appear.
                        FilterField = FilterField + " and  res.EmployeeId in(" + ToEfficiencyIdList(employeeids) + ")";
                    }
                    // Employee, resource and machine clauses stack with AND on the same res row.
                    // For example, employeeid "5" with machineid "9" gives " and res.EmployeeId
                    // in(5) and res.MachineId in(9)", so a production resource row is summed only
                    // when it matches both.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "resourceid".ToLower())
                    {
                        resourceids = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        // The clauses enter FilterField in the order the criteria arrive. Because
                        // they are all joined with AND, that order does not change which rows
                        // pass.
                        FilterField = FilterField + " and  res.ResourceId in(" + ToEfficiencyIdList(resourceids) + ")";
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "machineid".ToLower())
                    {
                        machineids = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        // Like the other id lists, the machine list goes through
                        // ToEfficiencyIdList, which drops parts that are not whole numbers before
                        // they reach the in list.
                        FilterField = FilterField + " and  res.MachineId in(" + ToEfficiencyIdList(machineids) + ")";
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "differencetype".ToLower())
                    {
                        // Convert.ToInt32 throws when the value cannot be converted to a whole
                        // number, and that exception leaves through the catch below like any
                        // other.
                        DifferenceType = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                }

                // Both ends of the period are required, even though the SubType 0 and SubType 1
                // query text has no date placeholder. Those shapes still run their criteria
                // through the Apply methods.
                if (Periodfromdate == "")
                {
                    // The start is checked first, so when both dates are absent only UNID0132 is
                    // raised.
                    throw new NotFoundException(ExceptionMessages.UNID0132);
                }
                // A start that is present with no end reaches this check and raises UNID0133.
                if (Periodtodate == "")
                {
                    throw new NotFoundException(ExceptionMessages.UNID0133);
                }

                // The select list is only set for the summary shape. In the other shapes :fields
                // does not appear in the query.
                if (SubType == 1)
                {
                    // A Type other than 0, 1 or 2 leaves Fields empty and, further down, adds no
                    // group by either.
                    if (Type == 0)
                    {
                        // The Id, Code and Name aliases used here must match the group by columns
                        // appended later for the same Type. Otherwise SQL Server rejects the
                        // non-aggregated columns.
                        Fields = "rt.resourcetypeid as Id,rt.resourcetypecode as Code,rt.resourcetypename as Name\r\n";
                    }
                    // Type 1 groups the summary by process, through the p alias that the summary
                    // text binds to mprocess.
                    if (Type == 1)
                    {
                        Fields = "p.processid as Id,p.processcode as Code,p.processname as Name\r\n";
                    }
                    // Type 2 groups by work centre, through the w alias bound to mworkcenter.
                    if (Type == 2)
                    {
                        Fields = "w.workcenterid as Id,w.workcentercode as Code,w.workcentername as Name\r\n";
                    }
                }

                // Count decides here which texts are built. Further down it also decides whether
                // an order by is added and which of the two execution paths runs.
                if (!Count)
                {
                    // SubType 0 and SubType 2 share the same select list and computed columns and
                    // differ in their from clauses and date limits. A change to a column or
                    // formula therefore has to be made in both row queries and both totals
                    // queries. Here, prc takes the largest per-production-detail stoppage total
                    // among its joined rows, and neither prc nor its stoppage subquery is limited
                    // by date.
                    if (SubType == 0)
                    {
                        // This is the detail shape built from indents. MRESOURCEtype is joined on
                        // 1=1, so every indent detail is paired with every resource type. The
                        // final "timerequired > 0 or duration > 0" keeps only the pairs that have
                        // either a standard time or recorded time. Efficiency is standard minutes
                        // (timerequired × quantity) divided by actual minutes less stoppage, times
                        // 100, rounded to 2 places. For example, 5 × 20 = 100 standard minutes
                        // against 130 actual with 30 stopped gives 100 / 100 × 100 = 100.00. When
                        // there is no actual duration, Efficiency is reported as 100.0, and a zero
                        // divisor is replaced by 1. StoppagePercentage is a fraction, not times
                        // 100: 30 stopped of 120 gives 0.25. The floor(t/60) + (t −
                        // floor(t/60)×60)/60 expression is t/60 hours, so 90 minutes gives 1 +
                        // 30/60 = 1.5 hours, which is then multiplied by quantity and the hourly
                        // cost. Cost comes only from MRESOURCETYPECOST rows of TYPE 1 whose period
                        // covers the detail's release date.
                        MainQuery = "select \r\nind.indentid           AS IndentId,\r\nind.indentnumber       AS IndentNumber,\r\nind.indentdate         AS IndentDate,\r\ninddtl.slno            AS SlNo,\r\nMITEM.ITEMID as ItemId,\r\ncase when MITEM.ITEMID =-1 then np.nestingplancode else mitem.itemcode  end as ItemCode,\r\nmitem.itemname         AS ItemName,\r\nmsku.SKUID as SKUId,\r\nmsku.skucode           AS SKUCode,\r\nmsku.skuname           AS SKUName,\r\np.processid as ProcessId,\r\np.processcode          AS ProcessCode,\r\nw.workcenterid as WorkCenterId,\r\nw.workcentercode    as WorkCenterCode,\r\nw.workcentername    as WorkCenterName,\r\ninddtl.plannedquantity AS PlannedQuantity,\r\nisnull(prod.productionquantity ,0) ProductionQuantity,\r\nisnull(sr.resourcetypeslno,0) ResourceTypeSlNo,\r\nrt.RESOURCETYPECODE    AS ResourceTypeCode,\r\nrt.RESOURCETYPENAME    AS ResourceTypeName,\r\nisnull(sr.timerequired,0)          As StandardTime,\r\nisnull(sr.timerequired,0) *   isnull(prod.productionquantity,0)  as StandardDuration ,\r\n   isnull(prc.duration,0)           AS ActualDuration ,\r\nisnull(prc.duration,0) -  isnull(prc.STOPPAGEDURATION,0)         AS ExcludeStoppageActualDuration ,\r\nisnull(prc.STOPPAGEDURATION ,0)as StoppageDuration,  \r\n(cast (isnull(prc.STOPPAGEDURATION,0) as numeric(18,4))/cast( case when isnull(prc.duration,0)=0 then 1 else isnull(prc.duration,0) end as numeric(18,4)))  StoppagePercentage,\r\ncase when isnull(prc.duration,0) = 0  then 100.0 else\r\nround( (isnull(sr.timerequired,0) *   isnull(prod.productionquantity,0))/case when (isnull(prc.duration,0) -  isnull(prc.STOPPAGEDURATION,0))=0 then 1 else (isnull(prc.duration,0) -  isnull(prc.STOPPAGEDURATION,0)) END *100.0,2) end as Efficiency,\r\nisnull(cost.cost,0) as Cost,\r\ncast ( floor( isnull(sr.timerequired,0) / 60)+(cast (isnull(sr.timerequired,0) as Numeric(18,4))-(floor( isnull(sr.timerequired,0)/ 60)*60))/60 as Numeric(18,4)) *  \r\nisnull(prod.productionquantity,0)  * isnull(cost.cost,0)  as StandardValue,\r\ncast ( floor( isnull(prc.duration,0) / 60)+(cast (isnull(prc.duration,0) as Numeric(18,4))-(floor( isnull(prc.duration,0)/ 60)*60))/60 as Numeric(18,4)) *    isnull(cost.cost,0)          AS ActualValue,\r\n((cast ( floor( isnull(sr.timerequired,0) / 60)+(cast (isnull(sr.timerequired,0) as Numeric(18,4))-(floor( isnull(sr.timerequired,0)/ 60)*60))/60 as Numeric(18,4)) *  \r\nisnull(prod.productionquantity,0)  * isnull(cost.cost,0))   -\r\n(cast ( floor( isnull(prc.duration,0) / 60)+(cast (isnull(prc.duration,0) as Numeric(18,4))-(floor( isnull(prc.duration,0)/ 60)*60))/60 as Numeric(18,4)) *    isnull(cost.cost,0))) as DifferenceValue\r\n--       prc.rescost            AS ResourceCost,\r\n--       prc.resvalue           AS ActualResourceValue\r\nfrom    tindent ind\r\n     lEFT OUTER JOIN tindentdetail inddtl          ON ( ind.indentid = inddtl.indentid )\r\n     left outer join tnestingplan np on (inddtl.nestingplanid=np.nestingplanid)\r\n     LEFT OUTER JOIN MRESOURCEtype rt on (1=1)\r\n     left outer join VindentStandardResource  sr\r\n     on( inddtl.INDENTDETAILID = sr.indentdetailid and rt.resourcetypeid=sr.resourcetypeid)\r\n     LEFT OUTER JOIN MRESOURCETYPECOST COST   ON (sr.RESOURCETYPEID = COST.RESOURCETYPEID  \r\n     AND COST.TYPE = 1  AND COST.PERIODFROM <= inddtl.releaseDATE    AND COST.PERIODTO >= inddtl.releaseDATE)  \r\n  outer apply (\r\n     SELECT     \r\n        RES.RESOURCETYPEID ,\r\n        SUM(RES.DURATION) DURATION\r\n        ,max (st.STOPPAGEDURATION )StoppageDuration\r\n     FROM   \r\n      tindentdetail b\r\n        LEFT OUTER JOIN TPRODUCTIONDETAIL C   ON ( B.INDENTDETAILID = C.INDENTDETAILID)\r\n         left outer join \r\n          (\r\n          select \r\n          Productiondetailid,\r\n          sum(STOPPAGEDURATION) STOPPAGEDURATION\r\n          from TPRODUCTIONSTOPPAGE \r\n          where 1=1 group by PRODUCTIONDETAILID ) \r\n          st on (st.PRODUCTIONDETAILID =c.PRODUCTIONDETAILID )\r\n        LEFT OUTER JOIN TPRODUCTION      p   ON ( c.productionid  = p.productionid ) \r\n      LEFT OUTER JOIN TPRODUCTIONPROCESS PR    ON ( C.PRODUCTIONDETAILID = PR.PRODUCTIONDETAILID )  \r\n      LEFT OUTER JOIN TPRODUCTIONOPERATION OP        ON ( PR.PRODUCTIONPROCESSID = OP.PRODUCTIONPROCESSID )  \r\n      LEFT OUTER JOIN TPRODUCTIONRESOURCE RES         ON ( OP.PRODUCTIONOPERATIONID = RES.PRODUCTIONOPERATIONID )   \r\n        where\r\n       b.indentdetailid = inddtl.indentdetailid\r\n       and res.resourcetypeid=rt.resourcetypeid\r\n      and isnull(pr.PRODUCTIONPROCESSID,-1) <> -1\r\n     :resourcefilter\r\n     GROUP BY  \r\n           RES.RESOURCETYPEID\r\n ) as prc\r\n  outer apply (\r\n     SELECT   \r\n        sum(case when b.nestingplanid = -1 then c.productionquantity else d.packquantity end) ProductionQuantity\r\n FROM   \r\n      tindentdetail b\r\n        LEFT OUTER JOIN TPRODUCTIONDETAIL C ON ( B.INDENTDETAILID = C.INDENTDETAILID)\r\n      left outer join tproductionitems  d on ( c.productiondetailid=d.productiondetailid and b.nestingplanid=-1 and d.stockposttype=0 and d.packquantity<>0) \r\n         where\r\n       b.indentdetailid = inddtl.indentdetailid   \r\n  ) as prod , \r\n     mprocess p,\r\n     mitem,\r\n     msku,\r\n     mworkcenter w\r\nwhere  \r\n ind.processid = p.processid\r\nand ind.workcenterid=w.workcenterid\r\n and inddtl.itemid=mitem.itemid\r\n and inddtl.skuid=msku.skuid\r\n and prod.ProductionQuantity<>0\r\n and ((sr.timerequired >0) or (prc.duration>0))\r\n--   filters\r\n";
                        // Totals query for the same rows and filters. It returns one aggregate row
                        // whose values are copied onto every detail row after paging. The Total*
                        // aliases must match the DTO property names for mapping.
                        MainQuery1 = "select \r\nsum(isnull(sr.timerequired,0) *   isnull(prod.productionquantity,0))  as TotalStandardDuration ,\r\nsum(isnull(prc.duration,0) -  isnull(prc.STOPPAGEDURATION,0))         AS TotalExcludeStoppageActualDuration ,\r\nsum(isnull(prc.duration,0))         AS TotalActualDuration ,\r\nsum(isnull(prc.STOPPAGEDURATION ,0))as TotalStoppageDuration,  \r\nsum(isnull(cost.cost,0)) as TotalCost,\r\nsum(cast ( floor( isnull(prc.duration,0) / 60)+(cast (isnull(prc.duration,0) as Numeric(18,4))-(floor( isnull(prc.duration,0)/ 60)*60))/60 as Numeric(18,4)) *    isnull(cost.cost,0) )         AS TotalActualValue,\r\nsum(cast ( floor( isnull(sr.timerequired,0) / 60)+(cast (isnull(sr.timerequired,0) as Numeric(18,4))-(floor( isnull(sr.timerequired,0)/ 60)*60))/60 as Numeric(18,4)) *  \r\nisnull(prod.productionquantity,0)  * isnull(cost.cost,0))  as TotalStandardValue,\r\nsum(cast ( floor( isnull(sr.timerequired,0) / 60)+(cast (isnull(sr.timerequired,0) as Numeric(18,4))-(floor( isnull(sr.timerequired,0)/ 60)*60))/60 as Numeric(18,4)) *  \r\nisnull(prod.productionquantity,0)  * isnull(cost.cost,0)) - sum(cast ( floor( isnull(prc.duration,0) / 60)+(cast (isnull(prc.duration,0) as Numeric(18,4))-(floor( isnull(prc.duration,0)/ 60)*60))/60 as Numeric(18,4)) *    isnull(cost.cost,0) ) as TotalDifferenceValue\r\nfrom    tindent ind\r\n     lEFT OUTER JOIN tindentdetail inddtl          ON ( ind.indentid = inddtl.indentid )\r\n     left outer join tnestingplan np on (inddtl.nestingplanid=np.nestingplanid)\r\n     LEFT OUTER JOIN MRESOURCEtype rt on (1=1)\r\n     left outer join VindentStandardResource  sr\r\n     on( inddtl.INDENTDETAILID = sr.indentdetailid and rt.resourcetypeid=sr.resourcetypeid)\r\n     LEFT OUTER JOIN MRESOURCETYPECOST COST   ON (sr.RESOURCETYPEID = COST.RESOURCETYPEID  \r\n     AND COST.TYPE = 1  AND COST.PERIODFROM <= inddtl.releaseDATE    AND COST.PERIODTO >= inddtl.releaseDATE)  \r\n  outer apply (\r\n     SELECT     \r\n        RES.RESOURCETYPEID ,\r\n        SUM(RES.DURATION) DURATION\r\n        ,max (st.STOPPAGEDURATION )StoppageDuration\r\n     FROM   \r\n      tindentdetail b\r\n        LEFT OUTER JOIN TPRODUCTIONDETAIL C   ON ( B.INDENTDETAILID = C.INDENTDETAILID)\r\n         left outer join \r\n          (\r\n          select \r\n          Productiondetailid,\r\n          sum(STOPPAGEDURATION) STOPPAGEDURATION\r\n          from TPRODUCTIONSTOPPAGE \r\n          where 1=1 group by PRODUCTIONDETAILID ) \r\n          st on (st.PRODUCTIONDETAILID =c.PRODUCTIONDETAILID )\r\n        LEFT OUTER JOIN TPRODUCTION      p   ON ( c.productionid  = p.productionid ) \r\n      LEFT OUTER JOIN TPRODUCTIONPROCESS PR    ON ( C.PRODUCTIONDETAILID = PR.PRODUCTIONDETAILID )  \r\n      LEFT OUTER JOIN TPRODUCTIONOPERATION OP        ON ( PR.PRODUCTIONPROCESSID = OP.PRODUCTIONPROCESSID )  \r\n      LEFT OUTER JOIN TPRODUCTIONRESOURCE RES         ON ( OP.PRODUCTIONOPERATIONID = RES.PRODUCTIONOPERATIONID )   \r\n        where\r\n       b.indentdetailid = inddtl.indentdetailid\r\n       and res.resourcetypeid=rt.resourcetypeid\r\n      and isnull(pr.PRODUCTIONPROCESSID,-1) <> -1\r\n     :resourcefilter\r\n     GROUP BY  \r\n           RES.RESOURCETYPEID\r\n ) as prc\r\n  outer apply (\r\n     SELECT   \r\n        sum(case when b.nestingplanid = -1 then c.productionquantity else d.packquantity end) ProductionQuantity\r\n FROM   \r\n      tindentdetail b\r\n        LEFT OUTER JOIN TPRODUCTIONDETAIL C ON ( B.INDENTDETAILID = C.INDENTDETAILID)\r\n      left outer join tproductionitems  d on ( c.productiondetailid=d.productiondetailid and b.nestingplanid=-1 and d.stockposttype=0 and d.packquantity<>0) \r\n         where\r\n       b.indentdetailid = inddtl.indentdetailid   \r\n  ) as prod , \r\n     mprocess p,\r\n     mitem,\r\n     msku,\r\n     mworkcenter w\r\nwhere  \r\n ind.processid = p.processid\r\nand ind.workcenterid=w.workcenterid\r\n and inddtl.itemid=mitem.itemid\r\n and inddtl.skuid=msku.skuid\r\n and prod.ProductionQuantity<>0\r\n and ((sr.timerequired >0) or (prc.duration>0))\r\n--   filters\r\n";
                    }
                    // Here tindentdetail drives the join, with tindent left-joined to it, and the
                    // where clause keeps only indent details listed by tpl. In prc the stoppage
                    // totals are added up with sum rather than taken with max as in SubType 0, and
                    // the stoppage subquery itself counts only production dated inside the period.
                    if (SubType == 2)
                    {
                        // This is the detail shape driven by production date. The tpl subquery
                        // picks the distinct indent details that have any production in the
                        // period, optionally narrowed by :replacefilterfield. The prc durations
                        // and stoppage sums are limited to production in the period. The prod
                        // quantity, however, is not date-limited.
                        MainQuery = "select \r\n   ind.indentid           AS IndentId,\r\n   ind.indentnumber       AS IndentNumber,\r\n   ind.indentdate         AS IndentDate,\r\n   inddtl.slno            AS SlNo,\r\n   MITEM.ITEMID as ItemId,\r\n   case when MITEM.ITEMID =-1 then np.nestingplancode else mitem.itemcode  end as ItemCode,\r\n   mitem.itemname         AS ItemName,\r\n   msku.SKUID as SKUId,\r\n   msku.skucode           AS SKUCode,\r\n   msku.skuname           AS SKUName,\r\np.processid as ProcessId,\r\n   p.processcode          AS ProcessCode,\r\nw.workcenterid as WorkCenterId,\r\n   w.workcentercode    as WorkCenterCode,\r\n   w.workcentername    as WorkCenterName,\r\n   inddtl.plannedquantity AS PlannedQuantity,\r\n   isnull(prod.productionquantity ,0) ProductionQuantity,\r\n   isnull(sr.resourcetypeslno,0) ResourceTypeSlNo,\r\n   rt.RESOURCETYPECODE    AS ResourceTypeCode,\r\n   rt.RESOURCETYPENAME    AS ResourceTypeName,\r\n   isnull(sr.timerequired,0)          As StandardTime,\r\n   isnull(sr.timerequired,0) *   isnull(prod.productionquantity,0)  as StandardDuration ,\r\n   isnull(prc.duration,0)           AS ActualDuration ,\r\nisnull(prc.duration,0) -  isnull(prc.STOPPAGEDURATION,0)         AS ExcludeStoppageActualDuration ,\r\nisnull(prc.STOPPAGEDURATION ,0)as StoppageDuration,  \r\n(cast (isnull(prc.STOPPAGEDURATION,0) as numeric(18,4))/cast( case when isnull(prc.duration,0)=0 then 1 else isnull(prc.duration,0) end as numeric(18,4)))  StoppagePercentage,\r\n   case when isnull(prc.duration,0) = 0  then 100.0 else\r\nround( (isnull(sr.timerequired,0) *   isnull(prod.productionquantity,0))/case when (isnull(prc.duration,0) -  isnull(prc.STOPPAGEDURATION,0))=0 then 1 else (isnull(prc.duration,0) -  isnull(prc.STOPPAGEDURATION,0)) END *100.0,2) end as Efficiency,\r\n   isnull(cost.cost,0) as Cost,\r\n   cast ( floor( isnull(sr.timerequired,0) / 60)+(cast (isnull(sr.timerequired,0) as Numeric(18,4))-(floor( isnull(sr.timerequired,0)/ 60)*60))/60 as Numeric(18,4)) *  \r\n   isnull(prod.productionquantity,0)  * isnull(cost.cost,0)  as StandardValue,\r\n   cast ( floor( isnull(prc.duration,0) / 60)+(cast (isnull(prc.duration,0) as Numeric(18,4))-(floor( isnull(prc.duration,0)/ 60)*60))/60 as Numeric(18,4)) *    isnull(cost.cost,0)          AS ActualValue,\r\n   ((cast ( floor( isnull(sr.timerequired,0) / 60)+(cast (isnull(sr.timerequired,0) as Numeric(18,4))-(floor( isnull(sr.timerequired,0)/ 60)*60))/60 as Numeric(18,4)) *  \r\n   isnull(prod.productionquantity,0)  * isnull(cost.cost,0))   -\r\n   (cast ( floor( isnull(prc.duration,0) / 60)+(cast (isnull(prc.duration,0) as Numeric(18,4))-(floor( isnull(prc.duration,0)/ 60)*60))/60 as Numeric(18,4)) *    isnull(cost.cost,0))) as DifferenceValue\r\n   --       prc.rescost            AS ResourceCost,\r\n   --       prc.resvalue           AS ActualResourceValue\r\n from    \r\n   (select\r\n      distinct ib.indentdetailid\r\n   from\r\n     tproduction ia , tproductiondetail ib\r\n   where\r\n     (ia.productionid= ib.productionid )\r\n      :replacefilterfield\r\n      and ia.productiondate >=':periodfromdate'\r\n      and ia.productiondate <=':periodtodate'\r\n   ) tpl ,\r\n       TINDENTDETAIL inddtl\r\n       left outer join tindent ind         ON ( inddtl.indentid = ind.indentid)\r\n        left outer join tnestingplan np on (inddtl.nestingplanid=np.nestingplanid)\r\n        LEFT OUTER JOIN MRESOURCEtype rt on (1=1)\r\n        left outer join VindentStandardResource  sr\r\n        on( inddtl.INDENTDETAILID = sr.indentdetailid and rt.resourcetypeid=sr.resourcetypeid)\r\n        LEFT OUTER JOIN MRESOURCETYPECOST COST   ON (sr.RESOURCETYPEID = COST.RESOURCETYPEID  \r\n        AND COST.TYPE = 1  AND COST.PERIODFROM <= inddtl.releaseDATE    AND COST.PERIODTO >= inddtl.releaseDATE)  \r\n     outer apply (\r\n        SELECT     \r\n           RES.RESOURCETYPEID ,\r\n           SUM(RES.DURATION) DURATION\r\n        ,sum(st.STOPPAGEDURATION )StoppageDuration\r\n        FROM   \r\n         tindentdetail b\r\n           LEFT OUTER JOIN TPRODUCTIONDETAIL C   ON ( B.INDENTDETAILID = C.INDENTDETAILID)\r\n          left outer join tproduction d on (c.productionid=d.productionid )\r\n         left outer join \r\n          (\r\n          select \r\n          a.Productiondetailid,\r\n          sum(a.STOPPAGEDURATION) STOPPAGEDURATION\r\n          from TPRODUCTIONSTOPPAGE a,TPRODUCTION b \r\n          where 1=1 \r\n          and a.PRODUCTIONID =b.PRODUCTIONID\r\n          and b.productiondate >=':periodfromdate' and b.productiondate <=':periodtodate'\r\ngroup by PRODUCTIONDETAILID ) \r\n          st on (st.PRODUCTIONDETAILID =c.PRODUCTIONDETAILID )\r\n         LEFT OUTER JOIN TPRODUCTIONPROCESS PR    ON ( C.PRODUCTIONDETAILID = PR.PRODUCTIONDETAILID )  \r\n         LEFT OUTER JOIN TPRODUCTIONOPERATION OP        ON ( PR.PRODUCTIONPROCESSID = OP.PRODUCTIONPROCESSID )  \r\n         LEFT OUTER JOIN TPRODUCTIONRESOURCE RES         ON ( OP.PRODUCTIONOPERATIONID = RES.PRODUCTIONOPERATIONID )   \r\n           where\r\n          b.indentdetailid = inddtl.indentdetailid\r\n          and res.resourcetypeid=rt.resourcetypeid\r\n         and isnull(pr.PRODUCTIONPROCESSID,-1) <> -1\r\n        and d.productiondate >=':periodfromdate' and d.productiondate <=':periodtodate'\r\n     :resourcefilter\r\n        GROUP BY  \r\n              RES.RESOURCETYPEID\r\n    ) as prc\r\n     outer apply (\r\n        SELECT   \r\n           sum(case when b.nestingplanid = -1 then c.productionquantity else d.packquantity end) ProductionQuantity\r\n    FROM   \r\n         tindentdetail b\r\n           LEFT OUTER JOIN TPRODUCTIONDETAIL C ON ( B.INDENTDETAILID = C.INDENTDETAILID)\r\n         left outer join tproductionitems  d on ( c.productiondetailid=d.productiondetailid and b.nestingplanid=-1 and d.stockposttype=0 and d.packquantity<>0) \r\n            where\r\n          b.indentdetailid = inddtl.indentdetailid   \r\n     ) as prod , \r\n        mprocess p,\r\n        mitem,\r\n        msku,\r\n        mworkcenter w\r\nwhere  \r\n    (tpl.indentdetailid=inddtl.indentdetailid )\r\n   and  ind.processid = p.processid\r\n   and ind.workcenterid=w.workcenterid\r\n   and inddtl.itemid=mitem.itemid\r\n    and inddtl.skuid=msku.skuid\r\n    and prod.ProductionQuantity<>0\r\n    and ((sr.timerequired >0) or (prc.duration>0))\r\n--   filters\r\n";
                        // In these totals, the date limit on tproduction sits in the join
                        // condition of the outer apply rather than in its where clause.
                        // :resourcefilter still applies to the resource rows.
                        MainQuery1 = "select \r\nsum(isnull(sr.timerequired,0) *   isnull(prod.productionquantity,0))  as TotalStandardDuration ,\r\nsum(isnull(prc.duration,0) -  isnull(prc.STOPPAGEDURATION,0))         AS TotalExcludeStoppageActualDuration ,\r\nsum(isnull(prc.duration,0))         AS TotalActualDuration ,\r\nsum(isnull(prc.STOPPAGEDURATION ,0))as TotalStoppageDuration,  \r\nsum(isnull(cost.cost,0)) as TotalCost,\r\nsum(cast ( floor( isnull(prc.duration,0) / 60)+(cast (isnull(prc.duration,0) as Numeric(18,4))-(floor( isnull(prc.duration,0)/ 60)*60))/60 as Numeric(18,4)) *    isnull(cost.cost,0) )         AS TotalActualValue,\r\nsum(cast ( floor( isnull(sr.timerequired,0) / 60)+(cast (isnull(sr.timerequired,0) as Numeric(18,4))-(floor( isnull(sr.timerequired,0)/ 60)*60))/60 as Numeric(18,4)) *  \r\nisnull(prod.productionquantity,0)  * isnull(cost.cost,0))  as TotalStandardValue,\r\nsum(cast ( floor( isnull(sr.timerequired,0) / 60)+(cast (isnull(sr.timerequired,0) as Numeric(18,4))-(floor( isnull(sr.timerequired,0)/ 60)*60))/60 as Numeric(18,4)) *  \r\nisnull(prod.productionquantity,0)  * isnull(cost.cost,0)) - sum(cast ( floor( isnull(prc.duration,0) / 60)+(cast (isnull(prc.duration,0) as Numeric(18,4))-(floor( isnull(prc.duration,0)/ 60)*60))/60 as Numeric(18,4)) *    isnull(cost.cost,0) ) as TotalDifferenceValue\r\n from    \r\n   (select\r\n      distinct ib.indentdetailid\r\n   from\r\n     tproduction ia , tproductiondetail ib\r\n   where\r\n     (ia.productionid= ib.productionid )\r\n      :replacefilterfield\r\n      and ia.productiondate >=':periodfromdate'\r\n      and ia.productiondate <=':periodtodate'\r\n   ) tpl ,\r\n       TINDENTDETAIL inddtl\r\n       left outer join tindent ind         ON ( inddtl.indentid = ind.indentid)\r\n        left outer join tnestingplan np on (inddtl.nestingplanid=np.nestingplanid)\r\n        LEFT OUTER JOIN MRESOURCEtype rt on (1=1)\r\n        left outer join VindentStandardResource  sr\r\n        on( inddtl.INDENTDETAILID = sr.indentdetailid and rt.resourcetypeid=sr.resourcetypeid)\r\n        LEFT OUTER JOIN MRESOURCETYPECOST COST   ON (sr.RESOURCETYPEID = COST.RESOURCETYPEID  \r\n        AND COST.TYPE = 1  AND COST.PERIODFROM <= inddtl.releaseDATE    AND COST.PERIODTO >= inddtl.releaseDATE)  \r\n     outer apply (\r\n        SELECT     \r\n           RES.RESOURCETYPEID ,\r\n           SUM(RES.DURATION) DURATION\r\n        ,sum(st.STOPPAGEDURATION )StoppageDuration\r\n        FROM   \r\n         tindentdetail b\r\n           LEFT OUTER JOIN TPRODUCTIONDETAIL C   ON ( B.INDENTDETAILID = C.INDENTDETAILID)\r\n          left outer join tproduction d on (c.productionid=d.productionid and d.productiondate >=':periodfromdate' and d.productiondate <=':periodtodate')\r\n         left outer join \r\n          (\r\n          select \r\n          a.Productiondetailid,\r\n          sum(a.STOPPAGEDURATION) STOPPAGEDURATION\r\n          from TPRODUCTIONSTOPPAGE a,TPRODUCTION b \r\n          where 1=1 \r\n          and a.PRODUCTIONID =b.PRODUCTIONID\r\n          and b.productiondate >=':periodfromdate' and b.productiondate <=':periodtodate'\r\ngroup by PRODUCTIONDETAILID ) \r\n          st on (st.PRODUCTIONDETAILID =c.PRODUCTIONDETAILID )\r\n           LEFT OUTER JOIN TPRODUCTION      p   ON ( c.productionid  = p.productionid ) \r\n         LEFT OUTER JOIN TPRODUCTIONPROCESS PR    ON ( C.PRODUCTIONDETAILID = PR.PRODUCTIONDETAILID )  \r\n         LEFT OUTER JOIN TPRODUCTIONOPERATION OP        ON ( PR.PRODUCTIONPROCESSID = OP.PRODUCTIONPROCESSID )  \r\n         LEFT OUTER JOIN TPRODUCTIONRESOURCE RES         ON ( OP.PRODUCTIONOPERATIONID = RES.PRODUCTIONOPERATIONID )   \r\n           where\r\n          b.indentdetailid = inddtl.indentdetailid\r\n          and res.resourcetypeid=rt.resourcetypeid\r\n         and isnull(pr.PRODUCTIONPROCESSID,-1) <> -1\r\n     :resourcefilter\r\n        GROUP BY  \r\n              RES.RESOURCETYPEID\r\n    ) as prc\r\n     outer apply (\r\n        SELECT   \r\n           sum(case when b.nestingplanid = -1 then c.productionquantity else d.packquantity end) ProductionQuantity\r\n    FROM   \r\n         tindentdetail b\r\n           LEFT OUTER JOIN TPRODUCTIONDETAIL C ON ( B.INDENTDETAILID = C.INDENTDETAILID)\r\n         left outer join tproductionitems  d on ( c.productiondetailid=d.productiondetailid and b.nestingplanid=-1 and d.stockposttype=0 and d.packquantity<>0) \r\n            where\r\n          b.indentdetailid = inddtl.indentdetailid   \r\n     ) as prod , \r\n        mprocess p,\r\n        mitem,\r\n        msku,\r\n        mworkcenter w\r\nwhere  \r\n    (tpl.indentdetailid=inddtl.indentdetailid )\r\n   and  ind.processid = p.processid\r\n   and ind.workcenterid=w.workcenterid\r\n   and inddtl.itemid=mitem.itemid\r\n    and inddtl.skuid=msku.skuid\r\n    and prod.ProductionQuantity<>0\r\n    and ((sr.timerequired >0) or (prc.duration>0))\r\n--   filters\r\n";
                    }
                    // Compared with the detail shapes, this text has no stoppage or cost columns,
                    // no prod.ProductionQuantity<>0 condition, and no :resourcefilter or
                    // :replacefilterfield placeholder. The ouid, employee, resource and machine
                    // clauses built above are therefore not placed into it by the substitution
                    // below. Because prc.duration is not wrapped in isnull, a row with no prc
                    // match gets a null efficiency, which SUM skips. For example, row efficiencies
                    // of 80.00, 90.00 and null total 170.00.
                    if (SubType == 1)
                    {
                        // Summary shape. The :fields, :type and :subtype placeholders are filled
                        // in below, and a group by is appended after the filters. Efficiency here
                        // is the sum of the per-row efficiencies, and a zero prc.duration counts
                        // as 100.0 per row.
                        MainQuery = "select\r\n:fields,\r\n sum(isnull(sr.timerequired,0) *   isnull(prod.productionquantity,0) ) as StandardDuration ,\r\n Sum(prc.duration)           AS ActualDuration ,\r\nsum(case when prc.duration = 0  then 100.0 else\r\nround( (isnull(sr.timerequired,0) *   isnull(prod.productionquantity,0))/prc.duration *100.0,2) end )as Efficiency,\r\n:type as Type,\r\n:subtype as SubType\r\nfrom    tindent ind\r\n        lEFT OUTER JOIN tindentdetail inddtl          ON ( ind.indentid = inddtl.indentid )\r\n        left outer join tnestingplan np on (inddtl.nestingplanid=np.nestingplanid)\r\n        LEFT OUTER JOIN MRESOURCEtype rt on (1=1)\r\n    left outer join VindentStandardResource  sr\r\n            on( inddtl.INDENTDETAILID = sr.indentdetailid and rt.resourcetypeid=sr.resourcetypeid)\r\n        LEFT OUTER JOIN MRESOURCETYPECOST COST   ON (sr.RESOURCETYPEID = COST.RESOURCETYPEID  \r\n              AND COST.TYPE = 1  AND COST.PERIODFROM <= inddtl.releaseDATE    AND COST.PERIODTO >= inddtl.releaseDATE)  \r\n     outer apply (\r\n        SELECT     \r\n           RES.RESOURCETYPEID ,\r\n           SUM(RES.DURATION) DURATION\r\n        from   \r\n         tindentdetail b\r\n           LEFT OUTER JOIN TPRODUCTIONDETAIL C   ON ( B.INDENTDETAILID = C.INDENTDETAILID)\r\n           LEFT OUTER JOIN TPRODUCTION      p   ON ( c.productionid  = p.productionid ) \r\n         LEFT OUTER JOIN TPRODUCTIONPROCESS PR    ON ( C.PRODUCTIONDETAILID = PR.PRODUCTIONDETAILID )  \r\n         LEFT OUTER JOIN TPRODUCTIONOPERATION OP        ON ( PR.PRODUCTIONPROCESSID = OP.PRODUCTIONPROCESSID )  \r\n         LEFT OUTER JOIN TPRODUCTIONRESOURCE RES         ON ( OP.PRODUCTIONOPERATIONID = RES.PRODUCTIONOPERATIONID )  \r\n           where \r\n          b.indentdetailid = inddtl.indentdetailid\r\n          and res.resourcetypeid=rt.resourcetypeid\r\n          and isnull(pr.PRODUCTIONPROCESSID,-1) <> -1\r\n        GROUP BY  \r\n              RES.RESOURCETYPEID\r\n    ) as prc\r\n     outer apply (\r\n        SELECT      \r\n           sum(case when b.nestingplanid = -1 then c.productionquantity else d.packquantity end) ProductionQuantity\r\n    from   \r\n         tindentdetail b\r\n           LEFT OUTER JOIN TPRODUCTIONDETAIL C ON ( B.INDENTDETAILID = C.INDENTDETAILID)\r\n         left outer join tproductionitems  d on ( c.productiondetailid=d.productiondetailid and b.nestingplanid=-1 and d.stockposttype=0 and d.packquantity<>0) \r\n            where\r\n          b.indentdetailid = inddtl.indentdetailid   \r\n     ) as prod , \r\n        mprocess p,\r\n        mitem,\r\n        msku,\r\n        mworkcenter w\r\nwhere      ind.processid = p.processid\r\n       and ind.workcenterid=w.workcenterid\r\n       and inddtl.itemid=mitem.itemid\r\n       and inddtl.skuid=msku.skuid\r\n       and ((sr.timerequired >0) or (prc.duration>0))\r\n--   filters\r\n";
                        // This totals text returns only TotalStandardDuration and
                        // TotalActualDuration, so for SubType 1 the other Total* fields copied
                        // onto each row are not supplied by the query. It gets no group by later,
                        // so it stays a single aggregate row over every group.
                        MainQuery1 = "select\r\n sum(isnull(sr.timerequired,0) *   isnull(prod.productionquantity,0) ) as TotalStandardDuration ,\r\n Sum(prc.duration)           AS TotalActualDuration \r\nfrom    tindent ind\r\n        lEFT OUTER JOIN tindentdetail inddtl          ON ( ind.indentid = inddtl.indentid )\r\n        left outer join tnestingplan np on (inddtl.nestingplanid=np.nestingplanid)\r\n        LEFT OUTER JOIN MRESOURCEtype rt on (1=1)\r\n    left outer join VindentStandardResource  sr\r\n            on( inddtl.INDENTDETAILID = sr.indentdetailid and rt.resourcetypeid=sr.resourcetypeid)\r\n        LEFT OUTER JOIN MRESOURCETYPECOST COST   ON (sr.RESOURCETYPEID = COST.RESOURCETYPEID  \r\n              AND COST.TYPE = 1  AND COST.PERIODFROM <= inddtl.releaseDATE    AND COST.PERIODTO >= inddtl.releaseDATE)  \r\n     outer apply (\r\n        SELECT     \r\n           RES.RESOURCETYPEID ,\r\n           SUM(RES.DURATION) DURATION\r\n        from   \r\n         tindentdetail b\r\n           LEFT OUTER JOIN TPRODUCTIONDETAIL C   ON ( B.INDENTDETAILID = C.INDENTDETAILID)\r\n           LEFT OUTER JOIN TPRODUCTION      p   ON ( c.productionid  = p.productionid ) \r\n         LEFT OUTER JOIN TPRODUCTIONPROCESS PR    ON ( C.PRODUCTIONDETAILID = PR.PRODUCTIONDETAILID )  \r\n         LEFT OUTER JOIN TPRODUCTIONOPERATION OP        ON ( PR.PRODUCTIONPROCESSID = OP.PRODUCTIONPROCESSID )  \r\n         LEFT OUTER JOIN TPRODUCTIONRESOURCE RES         ON ( OP.PRODUCTIONOPERATIONID = RES.PRODUCTIONOPERATIONID )  \r\n           where \r\n          b.indentdetailid = inddtl.indentdetailid\r\n          and res.resourcetypeid=rt.resourcetypeid\r\n          and isnull(pr.PRODUCTIONPROCESSID,-1) <> -1\r\n        GROUP BY  \r\n              RES.RESOURCETYPEID\r\n    ) as prc\r\n     outer apply (\r\n        SELECT      \r\n           sum(case when b.nestingplanid = -1 then c.productionquantity else d.packquantity end) ProductionQuantity\r\n    from   \r\n         tindentdetail b\r\n           LEFT OUTER JOIN TPRODUCTIONDETAIL C ON ( B.INDENTDETAILID = C.INDENTDETAILID)\r\n         left outer join tproductionitems  d on ( c.productiondetailid=d.productiondetailid and b.nestingplanid=-1 and d.stockposttype=0 and d.packquantity<>0) \r\n            where\r\n          b.indentdetailid = inddtl.indentdetailid   \r\n     ) as prod , \r\n        mprocess p,\r\n        mitem,\r\n        msku,\r\n        mworkcenter w\r\nwhere      ind.processid = p.processid\r\n       and ind.workcenterid=w.workcenterid\r\n       and inddtl.itemid=mitem.itemid\r\n       and inddtl.skuid=msku.skuid\r\n       and ((sr.timerequired >0) or (prc.duration>0))\r\n--   filters\r\n";
                    }
                }
                else
                {
                    // Unlike the SubType 0 row text, this count text has no :resourcefilter
                    // placeholder and no stoppage join. The employee, resource and machine clauses
                    // therefore do not narrow its prc.
                    if (SubType == 0)
                    {
                        // The count queries repeat the from and where clauses of the matching row
                        // query, so that NumberOfRecords agrees with the paged rows. They must be
                        // edited together with those queries.
                        MainQuery = "select\r\ncount(*)\r\nfrom    tindent ind\r\n     lEFT OUTER JOIN tindentdetail inddtl          ON ( ind.indentid = inddtl.indentid )\r\n     left outer join tnestingplan np on (inddtl.nestingplanid=np.nestingplanid)\r\n     LEFT OUTER JOIN MRESOURCEtype rt on (1=1)\r\n     left outer join VindentStandardResource  sr\r\n     on( inddtl.INDENTDETAILID = sr.indentdetailid and rt.resourcetypeid=sr.resourcetypeid)\r\n     LEFT OUTER JOIN MRESOURCETYPECOST COST   ON (sr.RESOURCETYPEID = COST.RESOURCETYPEID  \r\n     AND COST.TYPE = 1  AND COST.PERIODFROM <= inddtl.releaseDATE    AND COST.PERIODTO >= inddtl.releaseDATE)  \r\n  outer apply (\r\n     SELECT     \r\n        RES.RESOURCETYPEID ,\r\n        SUM(RES.DURATION) DURATION\r\n     FROM   \r\n      tindentdetail b\r\n        LEFT OUTER JOIN TPRODUCTIONDETAIL C   ON ( B.INDENTDETAILID = C.INDENTDETAILID)\r\n        LEFT OUTER JOIN TPRODUCTION      p   ON ( c.productionid  = p.productionid ) \r\n      LEFT OUTER JOIN TPRODUCTIONPROCESS PR    ON ( C.PRODUCTIONDETAILID = PR.PRODUCTIONDETAILID )  \r\n      LEFT OUTER JOIN TPRODUCTIONOPERATION OP        ON ( PR.PRODUCTIONPROCESSID = OP.PRODUCTIONPROCESSID )  \r\n      LEFT OUTER JOIN TPRODUCTIONRESOURCE RES         ON ( OP.PRODUCTIONOPERATIONID = RES.PRODUCTIONOPERATIONID )   \r\n        where\r\n       b.indentdetailid = inddtl.indentdetailid\r\n       and res.resourcetypeid=rt.resourcetypeid\r\n      and isnull(pr.PRODUCTIONPROCESSID,-1) <> -1\r\n     GROUP BY  \r\n           RES.RESOURCETYPEID\r\n ) as prc\r\n  outer apply (\r\n     SELECT   \r\n        sum(case when b.nestingplanid = -1 then c.productionquantity else d.packquantity end) ProductionQuantity\r\n FROM   \r\n      tindentdetail b\r\n        LEFT OUTER JOIN TPRODUCTIONDETAIL C ON ( B.INDENTDETAILID = C.INDENTDETAILID)\r\n      left outer join tproductionitems  d on ( c.productiondetailid=d.productiondetailid and b.nestingplanid=-1 and d.stockposttype=0 and d.packquantity<>0) \r\n         where\r\n       b.indentdetailid = inddtl.indentdetailid   \r\n  ) as prod , \r\n     mprocess p,\r\n     mitem,\r\n     msku,\r\n     mworkcenter w\r\nwhere  \r\n ind.processid = p.processid\r\nand ind.workcenterid=w.workcenterid\r\n and inddtl.itemid=mitem.itemid\r\n and inddtl.skuid=msku.skuid\r\n and prod.ProductionQuantity<>0\r\n and ((sr.timerequired >0) or (prc.duration>0))\r\n--   filters\r\n";
                    }
                    // This count text keeps the tpl period filter, :replacefilterfield and
                    // :resourcefilter. Its prc, however, is not limited by production date and has
                    // no stoppage join.
                    if (SubType == 2)
                    {
                        MainQuery = "select \r\ncount(*)\r\n from    \r\n   (select\r\n      distinct ib.indentdetailid\r\n   from\r\n     tproduction ia , tproductiondetail ib\r\n   where\r\n     (ia.productionid= ib.productionid )\r\n      :replacefilterfield\r\n      and ia.productiondate >=':periodfromdate'\r\n      and ia.productiondate <=':periodtodate'\r\n   ) tpl ,\r\n       TINDENTDETAIL inddtl\r\n       left outer join tindent ind         ON ( inddtl.indentid = ind.indentid)\r\n        left outer join tnestingplan np on (inddtl.nestingplanid=np.nestingplanid)\r\n        LEFT OUTER JOIN MRESOURCEtype rt on (1=1)\r\n        left outer join VindentStandardResource  sr\r\n        on( inddtl.INDENTDETAILID = sr.indentdetailid and rt.resourcetypeid=sr.resourcetypeid)\r\n        LEFT OUTER JOIN MRESOURCETYPECOST COST   ON (sr.RESOURCETYPEID = COST.RESOURCETYPEID  \r\n        AND COST.TYPE = 1  AND COST.PERIODFROM <= inddtl.releaseDATE    AND COST.PERIODTO >= inddtl.releaseDATE)  \r\n     outer apply (\r\n        SELECT     \r\n           RES.RESOURCETYPEID,  \r\n           SUM(RES.DURATION) DURATION\r\n        FROM   \r\n         tindentdetail b\r\n           LEFT OUTER JOIN TPRODUCTIONDETAIL C   ON ( B.INDENTDETAILID = C.INDENTDETAILID)\r\n           LEFT OUTER JOIN TPRODUCTION      p   ON ( c.productionid  = p.productionid ) \r\n         LEFT OUTER JOIN TPRODUCTIONPROCESS PR    ON ( C.PRODUCTIONDETAILID = PR.PRODUCTIONDETAILID )  \r\n         LEFT OUTER JOIN TPRODUCTIONOPERATION OP        ON ( PR.PRODUCTIONPROCESSID = OP.PRODUCTIONPROCESSID )  \r\n         LEFT OUTER JOIN TPRODUCTIONRESOURCE RES         ON ( OP.PRODUCTIONOPERATIONID = RES.PRODUCTIONOPERATIONID )   \r\n           where\r\n          b.indentdetailid = inddtl.indentdetailid\r\n          and res.resourcetypeid=rt.resourcetypeid\r\n         and isnull(pr.PRODUCTIONPROCESSID,-1) <> -1\r\n     :resourcefilter\r\n        GROUP BY  \r\n              RES.RESOURCETYPEID\r\n    ) as prc\r\n     outer apply (\r\n        SELECT   \r\n           sum(case when b.nestingplanid = -1 then c.productionquantity else d.packquantity end) ProductionQuantity\r\n    FROM   \r\n         tindentdetail b\r\n           LEFT OUTER JOIN TPRODUCTIONDETAIL C ON ( B.INDENTDETAILID = C.INDENTDETAILID)\r\n         left outer join tproductionitems  d on ( c.productiondetailid=d.productiondetailid and b.nestingplanid=-1 and d.stockposttype=0 and d.packquantity<>0) \r\n            where\r\n          b.indentdetailid = inddtl.indentdetailid   \r\n     ) as prod , \r\n        mprocess p,\r\n        mitem,\r\n        msku,\r\n        mworkcenter w\r\nwhere  \r\n    (tpl.indentdetailid=inddtl.indentdetailid )\r\n   and  ind.processid = p.processid\r\n   and ind.workcenterid=w.workcenterid\r\n   and inddtl.itemid=mitem.itemid\r\n    and inddtl.skuid=msku.skuid\r\n    and prod.ProductionQuantity<>0\r\n    and ((sr.timerequired >0) or (prc.duration>0))\r\n--   filters\r\n";
                    }
                    // The summary count text has no group by of its own. The group by appended
                    // below for SubType 1 is also added on the count path, so count(*) then yields
                    // one count per group rather than a single total.
                    if (SubType == 1)
                    {
                        MainQuery = "select \r\ncount(*)\r\nfrom    tindent ind\r\n        lEFT OUTER JOIN tindentdetail inddtl          ON ( ind.indentid = inddtl.indentid )\r\n        left outer join tnestingplan np on (inddtl.nestingplanid=np.nestingplanid)\r\n        LEFT OUTER JOIN MRESOURCEtype rt on (1=1)\r\n    left outer join VindentStandardResource  sr\r\n            on( inddtl.INDENTDETAILID = sr.indentdetailid and rt.resourcetypeid=sr.resourcetypeid)\r\n        LEFT OUTER JOIN MRESOURCETYPECOST COST   ON (sr.RESOURCETYPEID = COST.RESOURCETYPEID  \r\n              AND COST.TYPE = 1  AND COST.PERIODFROM <= inddtl.releaseDATE    AND COST.PERIODTO >= inddtl.releaseDATE)  \r\n     outer apply (\r\n        SELECT     \r\n           RES.RESOURCETYPEID ,\r\n           SUM(RES.DURATION) DURATION\r\n        from   \r\n         tindentdetail b\r\n           LEFT OUTER JOIN TPRODUCTIONDETAIL C   ON ( B.INDENTDETAILID = C.INDENTDETAILID)\r\n           LEFT OUTER JOIN TPRODUCTION      p   ON ( c.productionid  = p.productionid ) \r\n         LEFT OUTER JOIN TPRODUCTIONPROCESS PR    ON ( C.PRODUCTIONDETAILID = PR.PRODUCTIONDETAILID )  \r\n         LEFT OUTER JOIN TPRODUCTIONOPERATION OP        ON ( PR.PRODUCTIONPROCESSID = OP.PRODUCTIONPROCESSID )  \r\n         LEFT OUTER JOIN TPRODUCTIONRESOURCE RES         ON ( OP.PRODUCTIONOPERATIONID = RES.PRODUCTIONOPERATIONID )  \r\n           where \r\n          b.indentdetailid = inddtl.indentdetailid\r\n          and res.resourcetypeid=rt.resourcetypeid\r\n          and isnull(pr.PRODUCTIONPROCESSID,-1) <> -1\r\n        GROUP BY  \r\n              RES.RESOURCETYPEID\r\n    ) as prc\r\n     outer apply (\r\n        SELECT      \r\n           sum(case when b.nestingplanid = -1 then c.productionquantity else d.packquantity end) ProductionQuantity\r\n    from   \r\n         tindentdetail b\r\n           LEFT OUTER JOIN TPRODUCTIONDETAIL C ON ( B.INDENTDETAILID = C.INDENTDETAILID)\r\n         left outer join tproductionitems  d on ( c.productiondetailid=d.productiondetailid and b.nestingplanid=-1 and d.stockposttype=0 and d.packquantity<>0) \r\n            where\r\n          b.indentdetailid = inddtl.indentdetailid   \r\n     ) as prod , \r\n        mprocess p,\r\n        mitem,\r\n        msku,\r\n        mworkcenter w\r\nwhere      ind.processid = p.processid\r\n       and ind.workcenterid=w.workcenterid\r\n       and inddtl.itemid=mitem.itemid\r\n       and inddtl.skuid=msku.skuid\r\n       and ((sr.timerequired >0) or (prc.duration>0))\r\n--   filters\r\n";
                    }
                }

                // ParamNames and ParamValues are matched by position, so their order must stay in
                // step. The substituted values are built by this method from parsed dates, the
                // integer Type and SubType, and filters cleaned by ToEfficiencyIdList.
                string[] ParamNames = new string[] { "periodfromdate", "periodtodate", "fields", "replacefilterfield", "typereplacefield", "resourcefilter", "type", "subtype" };
                // Type and SubType go in as integers and fill ":type as Type" and ":subtype as
                // SubType" without quotes. ":type" is the start of ":typereplacefield", so any
                // substitution that works through the names in array order needs the longer name
                // ahead of the shorter one, as it is here.
                object[] ParamValues = new object[] { Periodfromdate, Periodtodate, Fields, replacefiltterfield, typereplacefield, FilterField, Type, SubType };
                // Placeholders are filled before the filter helpers run, so those helpers receive
                // text with the substituted dates, fields and clauses already in place.
                MainQuery = GenericDAL1.ChangedByNamedParam(MainQuery, ParamNames, ParamValues);
                // MainQuery1 stays empty on the count path, and it is never run there.
                MainQuery1 = GenericDAL1.ChangedByNamedParam(MainQuery1, ParamNames, ParamValues);

                // Each shape has its own filter helper that works on the "-- filters" marker left
                // at the end of the query text. The request criteria are applied first, and the
                // logged-in user's criteria second, so both restrictions hold.
                if (SubType == 0)
                {
                    // Strings are immutable, so each helper call returns new text that must be
                    // assigned back. Dropping the assignment would discard the added conditions
                    // without any error.
                    MainQuery = ApplyEfficiencyReport(MainQuery, CriteriaDTO, LoginDTO);
                    // LoginDTO is dereferenced here, so a null LoginDTO throws at this point. The
                    // user's criteria are applied on top of the text that already carries the
                    // request's criteria.
                    MainQuery = ApplyEfficiencyReport(MainQuery, LoginDTO.UserCriteriaDTO, LoginDTO);
                    // The totals text gets the same two filter passes, so the totals describe the
                    // same set of rows as the paged query and not every row the base joins could
                    // produce.
                    MainQuery1 = ApplyEfficiencyReport(MainQuery1, CriteriaDTO, LoginDTO);
                    MainQuery1 = ApplyEfficiencyReport(MainQuery1, LoginDTO.UserCriteriaDTO, LoginDTO);
                }
                // SubType 2 has its own helper, matching its different from clause, where
                // tindentdetail and tpl come first instead of tindent.
                if (SubType == 2)
                {
                    MainQuery = ApplyEfficiencyProductionBasedReport(MainQuery, CriteriaDTO, LoginDTO);
                    MainQuery = ApplyEfficiencyProductionBasedReport(MainQuery, LoginDTO.UserCriteriaDTO, LoginDTO);
                    // As with SubType 0, the totals text receives both filter passes, so its
                    // figures cover the same indent details as the page.
                    MainQuery1 = ApplyEfficiencyProductionBasedReport(MainQuery1, CriteriaDTO, LoginDTO);
                    MainQuery1 = ApplyEfficiencyProductionBasedReport(MainQuery1, LoginDTO.UserCriteriaDTO, LoginDTO);
                }
                // The summary helper serves both the SubType 1 row text and its two-column totals
                // text.
                if (SubType == 1)
                {
                    MainQuery = ApplyEfficiencySummaryReport(MainQuery, CriteriaDTO, LoginDTO);
                    MainQuery = ApplyEfficiencySummaryReport(MainQuery, LoginDTO.UserCriteriaDTO, LoginDTO);
                    MainQuery1 = ApplyEfficiencySummaryReport(MainQuery1, CriteriaDTO, LoginDTO);
                    MainQuery1 = ApplyEfficiencySummaryReport(MainQuery1, LoginDTO.UserCriteriaDTO, LoginDTO);
                }

                // The group by must be appended after the filter helpers have added their where
                // conditions. SQL Server needs group by to follow the where clause.
                if (SubType == 1)
                {
                    // Each group by lists the Id, Code and Name source columns for the chosen
                    // Type, the same three that Fields placed in the select list.
                    if (Type == 0)
                    {
                        // Appended text must start on a new line, because anything on the same
                        // line as the "-- filters" SQL comment would be read as part of that
                        // comment. The text as built ends with a line break after that marker.
                        MainQuery += " group by  \r\n";
                        // These three resource type columns are the only non-aggregated columns in
                        // the Type 0 select list, apart from the constant Type and SubType values.
                        MainQuery += "rt.resourcetypeid,rt.resourcetypecode,rt.resourcetypename\r\n";
                    }
                    if (Type == 1)
                    {
                        MainQuery += " group by  \r\n";
                        // Process id, code and name match the p columns that Fields selects for
                        // Type 1.
                        MainQuery += "p.processid,p.processcode,p.processname\r\n";
                    }
                    if (Type == 2)
                    {
                        MainQuery += " group by  \r\n";
                        // Work centre id, code and name match the w columns that Fields selects
                        // for Type 2.
                        MainQuery += "w.workcenterid,w.workcentercode,w.workcentername\r\n";
                    }
                }

                // Ordering is added only on the row path. A count gains nothing from it.
                if (!Count)
                {
                    // The order by is appended last, after filters and group by. Only detail rows
                    // are ordered. The summary and count queries get no order by.
                    if (SubType != 1)
                    {
                        // Rows sort by resource type code first, then by indent date and number,
                        // so a page lists one resource type's indents in date order. Paging
                        // through FirstNumber and MaxResult follows this order, so changing it
                        // changes which rows land on each page.
                        MainQuery += "order by rt.RESOURCETYPECODE,ind.indentdate,ind.indentnumber\r\n";
                    }
                }

                // The row path runs two queries and returns inside this block. The count code
                // below runs only when Count is true.
                if (!Count)
                {
                    // The detail query is paged with FirstNumber and MaxResult. The totals query
                    // passes -1, -1 and is read whole, so totals cover every matching row rather
                    // than just the page.
                    List<EfficiencyReportDTO> EfficiencyList = GenericDAL.ExceuteSelectQuery<EfficiencyReportDTO>(MainQuery, LoginDTO, FirstNumber, MaxResult, null);
                    // The totals query runs once per call, not once per row, and only its first
                    // row is read through TotalList[0] below.
                    List<EfficiencyReportDTO> TotalList = GenericDAL.ExceuteSelectQuery<EfficiencyReportDTO>(MainQuery1, LoginDTO, -1, -1, null);

                    // Both loops touch only the rows of the current page. An empty page returns an
                    // empty list without any totals being copied.
                    for (int j = 0; j < EfficiencyList.Count; j++)
                    {
                        // Only the first totals row is used. If the totals query returns nothing,
                        // the Total* fields keep their defaults.
                        if (TotalList.Count > 0)
                        {
                            // Copying is field by field, so a new Total* alias added to a totals
                            // query also needs a line here to reach the page rows. The same first
                            // totals row is copied onto every page row.
                            EfficiencyList[j].TotalDelayStart = TotalList[0].TotalDelayStart;
                            EfficiencyList[j].TotalDelayEnd = TotalList[0].TotalDelayEnd;
                            // TotalActualDuration and TotalStandardDuration are the two totals
                            // that the totals text of every SubType returns.
                            EfficiencyList[j].TotalActualDuration = TotalList[0].TotalActualDuration;
                            EfficiencyList[j].TotalExcludeStoppageActualDuration = TotalList[0].TotalExcludeStoppageActualDuration;
                            EfficiencyList[j].TotalStandardDuration = TotalList[0].TotalStandardDuration;
                            EfficiencyList[j].TotalPlanDuration = TotalList[0].TotalPlanDuration;
                            EfficiencyList[j].TotalStoppageDuration = TotalList[0].TotalStoppageDuration;
                            // TotalCost, TotalStandardValue, TotalActualValue and
                            // TotalDifferenceValue, like the stoppage totals, are returned only by
                            // the SubType 0 and SubType 2 totals texts.
                            EfficiencyList[j].TotalCost = TotalList[0].TotalCost;
                            EfficiencyList[j].TotalStandardValue = TotalList[0].TotalStandardValue;
                            EfficiencyList[j].TotalActualValue = TotalList[0].TotalActualValue;
                            // TotalDifferenceValue is the sum of standard values minus the sum of
                            // actual values, so a negative figure means the actual value exceeded
                            // the standard value.
                            EfficiencyList[j].TotalDifferenceValue = TotalList[0].TotalDifferenceValue;
                        }
                    }

                    // Each minute value is converted to a display time string. The difference
                    // strings are plan minus actual, so a negative value means more time was taken
                    // than planned.
                    for (int k = 0; k < EfficiencyList.Count; k++)
                    {
                        // Convert.ToInt32 rounds a fractional minute value to the nearest whole
                        // number, with halves going to the even neighbour, so 90.5 becomes 90 and
                        // 91.5 becomes 92. A value beyond the Int32 range throws
                        // OverflowException.
                        EfficiencyList[k].CallTotalActualDuration = GenericDAL1.MinutesIntoTime(Convert.ToInt32(EfficiencyList[k].TotalActualDuration));
                        EfficiencyList[k].CallTotalPlanDuration = GenericDAL1.MinutesIntoTime(Convert.ToInt32(EfficiencyList[k].TotalPlanDuration));
                        EfficiencyList[k].CallActualDuration = GenericDAL1.MinutesIntoTime(Convert.ToInt32(EfficiencyList[k].ActualDuration));
                        EfficiencyList[k].CallPlanDuration = GenericDAL1.MinutesIntoTime(Convert.ToInt32(EfficiencyList[k].PlanDuration));
                        EfficiencyList[k].CallTotalStoppageDuration = GenericDAL1.MinutesIntoTime(Convert.ToInt32(EfficiencyList[k].TotalStoppageDuration));
                        EfficiencyList[k].CallStoppageDuration = GenericDAL1.MinutesIntoTime(Convert.ToInt32(EfficiencyList[k].StoppageDuration));
                        // StandardDuration is standard minutes per unit times production quantity,
                        // such as 12 × 10 = 120, before it is turned into a time string.
                        EfficiencyList[k].CallTotalStandardDuration = GenericDAL1.MinutesIntoTime(Convert.ToInt32(EfficiencyList[k].TotalStandardDuration));
                        EfficiencyList[k].CallStandardDuration = GenericDAL1.MinutesIntoTime(Convert.ToInt32(EfficiencyList[k].StandardDuration));
                        // The difference is taken on whole minutes after conversion. For example,
                        // PlanDuration 120 and ActualDuration 150 pass -30 to MinutesIntoTime.
                        EfficiencyList[k].CallDifference = GenericDAL1.MinutesIntoTime(Convert.ToInt32(EfficiencyList[k].PlanDuration) - Convert.ToInt32(EfficiencyList[k].ActualDuration));
                        // The grand-total difference follows the same sign rule on the copied
                        // totals, so every row on the page shows the same value.
                        EfficiencyList[k].CallTotalDifference = GenericDAL1.MinutesIntoTime(Convert.ToInt32(EfficiencyList[k].TotalPlanDuration) - Convert.ToInt32(EfficiencyList[k].TotalActualDuration));
                        // In SubType 0 and 2 this is actual minutes less stoppage, such as 130 −
                        // 30 = 100, converted like the other durations.
                        EfficiencyList[k].CallExcludeStoppageActualDuration = GenericDAL1.MinutesIntoTime(Convert.ToInt32(EfficiencyList[k].ExcludeStoppageActualDuration));
                        EfficiencyList[k].CallTotalExcludeStoppageActualDuration = GenericDAL1.MinutesIntoTime(Convert.ToInt32(EfficiencyList[k].TotalExcludeStoppageActualDuration));
                    }
                    // The page list is returned as filled here. When Count is false, the count
                    // code below is never reached.
                    return EfficiencyList;
                }

                // The count path returns a one-element list whose only meaningful field is
                // NumberOfRecords.
                List<EfficiencyReportDTO> CountList = new List<EfficiencyReportDTO>();
                // Only NumberOfRecords is set. Every other property keeps whatever a new
                // EfficiencyReportDTO starts with.
                EfficiencyReportDTO CountDTO = new EfficiencyReportDTO();
                // The count text has been through the same placeholder substitution and filter
                // helpers as the row text, and for SubType 1 it also carries the group by.
                int TotalCount = GenericDAL.TotalCountSql(MainQuery, LoginDTO, true);
                CountDTO.NumberOfRecords = TotalCount;
                CountList.Add(CountDTO);
                // The list always holds exactly one element, even when the count is zero.
                return CountList;
            }
            catch (Exception Exce)
            {
                // Every exception from the body, including the NotFoundExceptions for absent
                // criteria or dates, is passed on to the caller from here, and the finally block
                // still runs.
                throw Exce;
            }
            finally
            {
                // Drops both helper references after the call, whether it returned or threw.
                GenericDAL = null; GenericDAL1 = null;
            }
        }

        /// <summary>
        /// Reduces a comma-separated id list to plain integers so it can be placed inside an SQL
        /// "in(...)" list. Spaces and single quotes around each part are stripped, and any part
        /// that does not parse as a long is dropped. For example, "12, '7',x" becomes "12,7". Null
        /// or empty input is returned unchanged.
        /// </summary>
        private static string ToEfficiencyIdList(string ids)
        {
            // string.IsNullOrEmpty treats a string of spaces as non-empty. So "  " goes on to the
            // split, fails to parse, and yields an empty result.
            if (string.IsNullOrEmpty(ids))
            {
                return ids;
            }
            // Parts keep their input order and duplicates are not removed, so "3,3" stays "3,3".
            List<string> SafeIds = new List<string>();
            // Split keeps empty pieces. In "1,,2" the empty part fails to parse and is dropped,
            // giving "1,2".
            foreach (string Part in ids.Split(','))
            {
                // TryParse into a long accepts values beyond the Int32 range and a leading sign.
                // For example, "+5" is written back as 5 and "007" as 7.
                long Value;
                // Trim runs before the quote trim, so " '7' " first loses its spaces and then its
                // quotes, and parses as 7.
                if (long.TryParse(Part.Trim().Trim('\''), out Value))
                {
                    // The parsed value is written back rather than the raw text, so only digits
                    // and an optional minus sign reach the query.
                    SafeIds.Add(Value.ToString());
                }
            }
            // When no part parses, joining the empty list gives an empty string, so "x,y" returns
            // "".
            return string.Join(",", SafeIds);
        }
    }
}
