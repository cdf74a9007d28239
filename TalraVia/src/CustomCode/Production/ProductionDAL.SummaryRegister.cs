/*
 * Builds production reports from hand-written SQL text in one entry method, which picks one of
 * four report shapes by Type and returns either the rows as JSON or a record count as text. The
 * criteria fields are read first into local filter values. Each branch then assembles a base
 * query, appends SKU or resource filters, substitutes named placeholders through the
 * common-function DAL, and appends filter text from the criteria helpers before any GROUP BY or
 * ORDER BY. Types 0 to 2 pair a paged detail query with an unpaged totals query, and the totals
 * query's single row is copied onto every detail row. Every query except the Type 1 count runs
 * through one lazy-loading DAL session, which is committed after the branches or rolled back when
 * anything throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Production;


namespace TalraVia.CustomCode.Production
{
    public partial class ProductionDAL : IProductionDAL
    {
        /// <summary>
        /// Builds one of four production reports chosen by Type: 0 is the summary by work center, 1
        /// is the daily register, 2 is the machine summary and 3 is the scale-reading summary. It
        /// returns the rows as JSON, or just the record count when Count is true. FirstNumber and
        /// MaxResult page the detail query of Types 0 to 2.
        /// </summary>
        public string ProductionSummaryRegister(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Declared before the try so the catch can test it. If the constructor on the first
            // line of the try throws, it is still null and no rollback is attempted.
            IGenericLazyLoadingFrameDAL lazyLoadingFrameDAL = null;
            // Supplies the epoch-to-date conversion, the named-placeholder substitution, the
            // minutes-to-time formatting and the JSON serializer that the report branches below
            // share.
            ICommonFunctionFrameDAL commonFuncFrameDAL = new CommonFunctionFrameDAL();
            // Used only by the Type 1 count. Every other query, count, CloseConnection, commit and
            // rollback in the method goes through lazyLoadingFrameDAL instead.
            IGenericFrameDAL genericFrameDAL = new GenericNhibernateFrameDAL();
            try
            {
                // This one instance carries the session for the whole call. The detail and totals
                // selects, the counts of Types 0 and 2, the CloseConnection calls, and the final
                // Commit or Rollback all use it.
                lazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Holds the detail select, or its count form when Count is true. Each branch
                // builds it by appending text, so the order of the appends below is the order of
                // the clauses in the final SQL.
                string Sql = "";
                // Holds the unpaged totals select for Types 0 to 2. Type 3 never sets it, and no
                // branch runs it when Count is true.
                string sqltotal = "";
                // Stays empty when Type is not 0 to 3, because no branch runs. The method then
                // commits and returns an empty string rather than throwing.
                string JSon = "";
                // Both period strings stay empty when the criteria carry no periodfrom or periodto
                // field. The branches still pass them to the placeholder substitution in that
                // case.
                string Peroidfrom = "";
                string Periodto = "";
                // -1 means no SKU filter. 0 keeps only rows whose SKUID is not -1, and 1 keeps
                // only rows whose SKUID is -1.
                int SKUType = -1;
                // Only the daily register reads this value. 1 picks the allocation ordering, and
                // any other value, including this default 0, picks the indent-date ordering.
                int orderby = 0;
                // Kept as text. With this default "0", the daily register filters through
                // SummaryCriteria. The scale-reading report only hands it to the placeholder
                // substitution.
                string reportType = "0";
                // Stays empty when there is no ouid field or when no entry parses. Only the daily
                // register substitutes it, into the product-cost lookup.
                string Ouid = "";
                // Empty by default, which matches neither "0" nor "1", so the daily register adds
                // no resource-presence filter unless the criteria set one.
                string resourcereq = "";


                // The criteria are required. Without them none of the filters could be read.
                if (CriteriaDTO == null)
                {
                    // The throw happens inside the try after the lazy DAL exists, so the catch
                    // rolls that session back before the exception leaves the method.
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }
                // Only the first section of the criteria is read. Field names are matched
                // case-insensitively, and if a name appears more than once, the last value wins.
                for (int iSecCrit = 0; iSecCrit < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; iSecCrit++)
                {
                    // Each pass tests the field name against six known names. An unknown name sets
                    // nothing here, though the whole CriteriaDTO still reaches the criteria
                    // helpers later. An empty SectionCriteriaList throws on the [0] index, and
                    // that exception goes through the same rollback in the catch.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[iSecCrit].FieldName.ToLower() == "periodfrom")
                    {
                        // Dates are formatted as yyyy/MM/dd because the queries compare them as
                        // quoted text in ':periodfrom' and ':periodto'.
                        Peroidfrom = commonFuncFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[iSecCrit].FieldValue)).ToString("yyyy/MM/dd");
                    }
                    // FromEpoch receives the value as a long. A non-numeric FieldValue makes
                    // Convert.ToInt64 throw a FormatException, while a null FieldValue converts to
                    // 0 and so gives the epoch's own date.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[iSecCrit].FieldName.ToLower() == "periodto")
                    {
                        // The two period strings are used in different ways further down. Resource
                        // costs must span the whole period (PERIODFROM <= from and PERIODTO >=
                        // to), while product costs need only overlap it (todate >= from and
                        // fromdate <= to).
                        Periodto = commonFuncFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[iSecCrit].FieldValue)).ToString("yyyy/MM/dd");
                    }
                    // The right-hand ToLower calls act on literals that are already lower case, so
                    // only the case of the incoming field name matters in these comparisons.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[iSecCrit].FieldName.ToLower() == "skutype".ToLower())
                    {
                        // A SKUType other than 0 or 1, such as 2, leaves both queries without any
                        // SKU filter. A value that is not an integer makes Convert.ToInt32 throw.
                        SKUType = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[iSecCrit].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[iSecCrit].FieldName.ToLower() == "orderby".ToLower())
                    {
                        // Parsed as an integer, so both "1" and "01" give 1 and select the
                        // allocation ordering of the daily register.
                        orderby = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[iSecCrit].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[iSecCrit].FieldName.ToLower() == "reporttype".ToLower())
                    {
                        // Convert.ToString keeps the value verbatim, so the later tests need
                        // exactly "0" or "2". A value such as " 2" with a leading space falls
                        // through to the ApplyProductionResource path.
                        reportType = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[iSecCrit].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[iSecCrit].FieldName.ToLower() == "ouid".ToLower())
                    {
                        // Only entries that parse as a long are kept, after trimming. For example,
                        // " 12, abc,7" becomes "12,7". The result is placed unquoted into "pc.ouid
                        // in (:ouid)" in the daily register.
                        Ouid = string.Join(",", Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[iSecCrit].FieldValue)
                            .Split(',').Select(id => id.Trim()).Where(id => long.TryParse(id, out _)));
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[iSecCrit].FieldName.ToLower() == "resourcereq".ToLower())
                    {
                        // Compared later as exact text with "0" and "1". A numeric FieldValue such
                        // as 0 also becomes "0" through Convert.ToString, so it selects the same
                        // filter.
                        resourcereq = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[iSecCrit].FieldValue);
                    }
                }
                // 0-Production Summary Register 
                if (Type == 0)
                {
                    // The two texts differ only in that the count form begins with "select
                    // count(*) from (" around an identical grouped select. A change to the
                    // columns, joins or row filters must therefore be made in both.
                    if (!Count)
                    {
                        // ProcessValue is sum(produced) times sum(cost), not a sum of per-row
                        // products. With produced 10 and 20 at costs 2 and 3 it gives 30 * 5 =
                        // 150, while a per-row sum would give 80.
                        Sql = @"select   
            b.ITEMID as ItemId,
            c.ITEMCODE as ItemCode,
            c.ITEMNAME as ItemName,
            b.SKUID as SKUId,
            d.SKUCODE as SKUCode,
            d.SKUNAME as SKUName,
            h.PROCESSID as ProcessId,
            f.PROCESSCODE as ProcessCode,
            f.PROCESSNAME as ProcessName,
            b.UOMID as UOMId,
            g.UOMCODE as UOMCode,
            g.UOMNAME as UOMName, 
            sum(case when a.TYPE =0 then  ISNULL( b.PRODUCTIONQUANTITY,0) else 0  END )as Produced , 
            sum(case when a.TYPE =1 then  ISNULL( b.PRODUCTIONQUANTITY ,0) else 0 END ) as Reprocess ,   
            sum(b.GOODQUANTITY) as Accepeted,
            sum(b.REWORKQUANTITY )as Rework,
            sum(b.REJECTEDQUANTITY) as Rejected,
            sum(b.PROCESSCOST )as ProcessCost,
            sum(case when a.TYPE =0 then  ISNULL( b.PRODUCTIONQUANTITY,0) else 0  END )*sum(b.PROCESSCOST ) as ProcessValue,
            Max(b.MATERIALCOST) as MaterialCost,
            a.WORKCENTERID as WorkCenterId,I.WORKCENTERCODE as WorkCenterCode,I.WORKCENTERNAME as WorkCenterName
        from TPRODUCTION a, TPRODUCTIONDETAIL b, MITEM c, MSKU d,TINDENTDETAIL e, TINDENT h, MPROCESS f, MUOM g
           ,MWORKCENTER I,MDEVICE md,MUSER u       
        where 1=1
            and a.PRODUCTIONID =b.PRODUCTIONID 
            and b.ITEMID =c.ITEMID 
            and b.SKUID =d.SKUID 
            and e.INDENTDETAILID =b.INDENTDETAILID  
            and e.INDENTID =h.INDENTID 
            and h.PROCESSID =f.PROCESSID
            and b.UOMID =g.UOMID 
            and md.DEVICEID = u.DEFAULTDEVICEID
            and u.userid=a.createdbyid           
            and A.WORKCENTERID=I.WORKCENTERID
            and b.PRODUCTIONQUANTITY <>0
";

                    }
                    else
                    {
                        // Counting the grouped derived table gives the number of groups, not
                        // detail rows. For example, five detail rows that fall into two item, SKU,
                        // process, type and work-center groups give a count of 2.
                        Sql = @"select 
            count(*)
            from
          (select   
            b.ITEMID as ItemId,
            c.ITEMCODE as ItemCode,
            c.ITEMNAME as ItemName,
            b.SKUID as SKUId,
            d.SKUCODE as SKUCode,
            d.SKUNAME as SKUName,
            h.PROCESSID as ProcessId,
            f.PROCESSCODE as ProcessCode,
            f.PROCESSNAME as ProcessName,
            b.UOMID as UOMId,
            g.UOMCODE as UOMCode,
            g.UOMNAME as UOMName, 
            sum(case when a.TYPE =0 then  ISNULL( b.PRODUCTIONQUANTITY,0) else 0  END )as Produced , 
            sum(case when a.TYPE =1 then  ISNULL( b.PRODUCTIONQUANTITY ,0) else 0 END ) as Reprocess ,   
            sum(b.GOODQUANTITY) as Accepeted,
            sum(b.REWORKQUANTITY )as Rework,
            sum(b.REJECTEDQUANTITY) as Rejected,
            sum(b.PROCESSCOST )as ProcessCost,
            sum(case when a.TYPE =0 then  ISNULL( b.PRODUCTIONQUANTITY,0) else 0  END )*sum(b.PROCESSCOST ) as ProcessValue,             
            Max(b.MATERIALCOST) as MaterialCost,
            a.WORKCENTERID as WorkCenterId,I.WORKCENTERCODE as WorkCenterCode,I.WORKCENTERNAME as WorkCenterName
        from TPRODUCTION a, TPRODUCTIONDETAIL b, MITEM c, MSKU d,TINDENTDETAIL e, TINDENT h, MPROCESS f, MUOM g
           ,MWORKCENTER I,MDEVICE md,MUSER u      
        where 1=1
            and a.PRODUCTIONID =b.PRODUCTIONID 
            and b.ITEMID =c.ITEMID 
            and b.SKUID =d.SKUID 
            and e.INDENTDETAILID =b.INDENTDETAILID  
            and e.INDENTID =h.INDENTID 
            and h.PROCESSID =f.PROCESSID
            and b.UOMID =g.UOMID 
            and md.DEVICEID = u.DEFAULTDEVICEID
            and u.userid=a.createdbyid
            and A.WORKCENTERID=I.WORKCENTERID
            and b.PRODUCTIONQUANTITY <>0 
";

                    }
                    // The totals query repeats the joins and row filters of the detail query but
                    // without grouping, so its sums cover the whole filtered set.
                    sqltotal = @"select  
                 sum(b.PROCESSCOST )as TotalProcessCost, 
                 sum(case when a.TYPE =0 then  ISNULL( b.PRODUCTIONQUANTITY,0) else 0  END )*sum(b.PROCESSCOST ) as TotalProcessValue, 
                 Max(b.MATERIALCOST) as TotalMaterialCost
                from TPRODUCTION a, 
		          TPRODUCTIONDETAIL b, 
		          MITEM c, 
		          MSKU d,
		          TINDENTDETAIL e, 
		          TINDENT h, 
		          MPROCESS f, 
		          MUOM g 
                 ,MWORKCENTER I 
              where 1=1 
                  and a.PRODUCTIONID =b.PRODUCTIONID
                  and b.ITEMID =c.ITEMID
                  and b.SKUID =d.SKUID
                  and e.INDENTDETAILID =b.INDENTDETAILID 
                  and e.INDENTID =h.INDENTID
                  and h.PROCESSID =f.PROCESSID 
                  and b.UOMID =g.UOMID        
                  and A.WORKCENTERID=I.WORKCENTERID 
                  and b.PRODUCTIONQUANTITY <>0 
";

                    // The same SKU filter goes on both the detail and the totals query so that the
                    // totals describe the same rows.
                    if (SKUType == 0)
                    {
                        // Appended before the GROUP BY, so the condition lands in the WHERE clause
                        // and removes rows before they are summed.
                        Sql = Sql + "and b.SKUID<>-1\r\n";
                        sqltotal = sqltotal + "and b.SKUID<>-1\r\n";

                    }
                    else if (SKUType == 1)
                    {
                        Sql = Sql + " and b.SKUID=-1\r\n";
                        sqltotal = sqltotal + " and b.SKUID=-1\r\n";

                    }

                    // ChangedByNamedParam runs before SummaryCriteria, so only placeholders
                    // already in the base text are replaced. Text appended later by the criteria
                    // helpers is not substituted.
                    string[] varKeys = { "periodfrom", "periodto", "orderby", "skutype" };
                    // The values pair with the keys by position. Adding a key therefore means
                    // adding its value at the same index, or every later value shifts onto the
                    // wrong placeholder.
                    object[] varValues = { Peroidfrom, Periodto, orderby, SKUType };
                    Sql = commonFuncFrameDAL.ChangedByNamedParam(Sql, varKeys, varValues);
                    sqltotal = commonFuncFrameDAL.ChangedByNamedParam(sqltotal, varKeys, varValues);

                    // The first call appends filters from the request criteria and the second from
                    // the user's own criteria in LoginDTO. Both must be appended while the text
                    // still ends in the WHERE clause, which is why they come before the GROUP BY.
                    Sql = SummaryCriteria(Sql, CriteriaDTO, LoginDTO);
                    Sql = SummaryCriteria(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);

                    // The totals query gets the same two criteria sets as the detail query, so the
                    // grand totals are taken over the same filtered rows.
                    sqltotal = SummaryCriteria(sqltotal, CriteriaDTO, LoginDTO);
                    sqltotal = SummaryCriteria(sqltotal, LoginDTO.UserCriteriaDTO, LoginDTO);


                    // a.TYPE is a grouping key, so one item, SKU, process and work center can give
                    // two rows: one holding Produced and one holding Reprocess. Dropping it would
                    // merge them into one row.
                    Sql = Sql + "group by b.ITEMID,c.ITEMCODE, c.ITEMNAME ,b.SKUID,d.SKUCODE ,d.SKUNAME,h.PROCESSID,f.PROCESSCODE,f.PROCESSNAME,b.UOMID,g.UOMCODE,g.UOMNAME,a.TYPE, a.WORKCENTERID,I.WORKCENTERCODE,I.WORKCENTERNAME" + "\r\n";

                    // The count form opened a derived table at "select count(*) from (". This
                    // closes it, so it must come after the group by and before anything else is
                    // appended.
                    if (Count)
                    {
                        // The alias is needed because SQL Server does not accept a derived table
                        // in FROM without one.
                        Sql = Sql + ")a" + "\r\n";
                    }
                    // ORDER BY is left out of the count form because SQL Server rejects ORDER BY
                    // inside a derived table that has no TOP.
                    if (!Count)
                    {
                        // Rows are sorted by work-center name and then item code. Groups that
                        // share both values, such as the Produced and Reprocess groups of one
                        // item, have no defined order between them.
                        Sql = Sql + "order by I.WORKCENTERNAME,c.ITEMCODE" + "\r\n";
                    }
                    if (!Count)
                    {
                        // FirstNumber and MaxResult are passed straight to the lazy DAL, which
                        // pages the detail rows.
                        List<ProductionSummaryRegisterDTO> summaryRegisterlist = lazyLoadingFrameDAL.ExceuteSelectQuery<ProductionSummaryRegisterDTO>(Sql, LoginDTO, FirstNumber, MaxResult, null);
                        // The totals query runs without paging (-1, -1), so its figures cover
                        // every matching row, not just the current page.
                        List<ProductionSummaryRegisterDTO> totalsummaryRegisterlist = lazyLoadingFrameDAL.ExceuteSelectQuery<ProductionSummaryRegisterDTO>(sqltotal, LoginDTO, -1, -1, null);
                        // pass total values from total table
                        for (int i = 0; i < summaryRegisterlist.Count; i++)
                        {
                            // The totals select has aggregates and no GROUP BY, so the database
                            // returns one row even when nothing matches, with null sums. This
                            // check still guards the [0] read below. When the list is empty, the
                            // rows keep the total values the detail mapping gave them.
                            if (totalsummaryRegisterlist.Count > 0)
                            {
                                // Every row on the page receives the same grand totals, so a
                                // consumer can read them from any row.
                                summaryRegisterlist[i].TotalProcessCost = totalsummaryRegisterlist[0].TotalProcessCost;
                                summaryRegisterlist[i].TotalProcessValue = totalsummaryRegisterlist[0].TotalProcessValue;
                                summaryRegisterlist[i].TotalMaterialCost = totalsummaryRegisterlist[0].TotalMaterialCost;
                                summaryRegisterlist[i].TotalMaterialValue = totalsummaryRegisterlist[0].TotalMaterialValue;
                                summaryRegisterlist[i].TotalActualResourceCost = totalsummaryRegisterlist[0].TotalActualResourceCost;
                            }

                        }
                        // The Call* fields hold the minute-count columns converted by
                        // MinutesIntoTime. Convert.ToInt32 rounds any fractional minutes to the
                        // nearest whole number.
                        for (int i = 0; i < summaryRegisterlist.Count; i++)
                        {
                            summaryRegisterlist[i].CallResourceDuration = commonFuncFrameDAL.MinutesIntoTime(Convert.ToInt32(summaryRegisterlist[i].ResourceDuration));
                            summaryRegisterlist[i].CallResourceStartTime = commonFuncFrameDAL.MinutesIntoTime(Convert.ToInt32(summaryRegisterlist[i].ResourceStartTime));
                            summaryRegisterlist[i].CallResourceEndTime = commonFuncFrameDAL.MinutesIntoTime(Convert.ToInt32(summaryRegisterlist[i].ResourceEndTime));
                            summaryRegisterlist[i].CallStoppageDuration = commonFuncFrameDAL.MinutesIntoTime(Convert.ToInt32(summaryRegisterlist[i].StoppageDuration));
                            summaryRegisterlist[i].CallExcludeStoppage = commonFuncFrameDAL.MinutesIntoTime(Convert.ToInt32(summaryRegisterlist[i].ExcludeStoppageResource));
                            // Planned and estimated durations are converted in this report only.
                            // The daily register converts the detail start and end times in their
                            // place.
                            summaryRegisterlist[i].CallPlannedDuration = commonFuncFrameDAL.MinutesIntoTime(Convert.ToInt32(summaryRegisterlist[i].PlannedDuration));
                            summaryRegisterlist[i].CallEstimatedDuration = commonFuncFrameDAL.MinutesIntoTime(Convert.ToInt32(summaryRegisterlist[i].EstimatedDuration));
                        }
                        // The serialized list becomes the return value for this path once the
                        // session is committed after the branches.
                        JSon = commonFuncFrameDAL.SerializeJson(summaryRegisterlist);
                    }
                    else
                    {
                        // TotalCountSql receives the wrapped count query. The lazy connection is
                        // closed here because no list is read on this path.
                        int totalCount = lazyLoadingFrameDAL.TotalCountSql(Sql, LoginDTO, true);
                        // The count is returned as plain text, for example "42", not wrapped in
                        // JSON.
                        JSon = Convert.ToString(totalCount);
                        // The connection is closed before the shared Commit call that follows the
                        // branches, and that call runs on this same DAL.
                        lazyLoadingFrameDAL.CloseConnection();
                    }
                }
                // 1 - Daily Production Register
                if (Type == 1)
                {
                    // The null case was already rejected at the top, so this branch only runs with
                    // criteria present.
                    if (CriteriaDTO != null)
                    {
                        // In the detail form, Id, Code and Name come from the employee when
                        // EMPLOYEEID is not -1, else from the resource, else from the machine,
                        // else -1 and ''. The Hrs columns turn minutes into decimal hours as
                        // floor(m/60) plus the remainder over 60, so 135 minutes gives 2 + 15/60 =
                        // 2.25. ExcludeStoppageResourceHrs is resource hours minus stoppage hours.
                        if (!Count)
                        {

                            // When e.nestingplanid is not -1, the item and SKU come from the
                            // nesting plan's sheet item and SKU, and Produced is the summed pack
                            // quantity. Otherwise Produced is PRODUCTIONQUANTITY minus
                            // EXCESSSHORTAGEQUANTITY, so 100 and 4 give 96. Reprocess rows (TYPE
                            // 1) get Produced 0, so their BalanceQuantity equals PLANNEDQUANTITY.
                            // SubProduced keeps Produced on one row of each indent-and-production
                            // partition and sets 0 on the others, so the quantity is not repeated
                            // across that partition's resource rows.
                            Sql = @"select    
            ma.ALLOCATIONNAME as AllocationName, 
            ma.ALLOCATIONSHORTNAME as AllocationShortName, 
            h.INDENTID as IndentId,
            h.INDENTDATE as IndentDate,
            h.INDENTNUMBER as IndentNumber,
            e.INDENTDETAILID as IndentDetailId,
            h.COMBINEINDENTID as CombineIndentId,
            e.PLANNEDQUANTITY as PlannedQuantity,
            a.PRODUCTIONDATE as Date,
            a.PRODUCTIONID as ProductionId,
            a.PRODUCTIONNUMBER as Number,
            case when e.nestingplanid<>-1 then npitem.ITEMID else b.ITEMID end as ItemId, 
            case when e.nestingplanid<>-1 then npitem.ITEMCODE  else c.ITEMCODE end as ItemCode, 
            case when e.nestingplanid<>-1 then npitem.ITEMNAME  else c.ITEMNAME end as ItemName, 
            case when e.nestingplanid<>-1 then npsku .SKUID  else b.SKUID  end as SKUId, 
            case when e.nestingplanid<>-1 then npsku.SKUCODE   else d.SKUCODE end as SKUCode, 
            case when e.nestingplanid<>-1 then npsku.SKUNAME   else d.SKUNAME end as SKUName,             
            h.PROCESSID as ProcessId,
            f.PROCESSCODE as ProcessCode,
            f.PROCESSNAME as ProcessName,
            b.UOMID as UOMId,
            g.UOMCODE as UOMCode,
            g.UOMNAME as UOMName, 
            b.starttime as DetailStartTime, 
            b.endtime as DetailEndTime, 
            sr.RowFilter as Row, 
            case when a.TYPE =0 then  
            case when e.nestingplanid<>-1 then packprod.PackQtyproduced else
            ( (ISNULL( b.PRODUCTIONQUANTITY,0)) - (ISNULL( b.EXCESSSHORTAGEQUANTITY,0))) end
            else 0  END as Produced ,
            CASE WHEN ROW_NUMBER() OVER (PARTITION BY h.INDENTID,a.ProductionId  ORDER BY a.ProductionId )=1 then 1 else 0 end*
             case when a.TYPE =0 then  
            case when e.nestingplanid<>-1 then packprod.PackQtyproduced else
            ( (ISNULL( b.PRODUCTIONQUANTITY,0)) - (ISNULL( b.EXCESSSHORTAGEQUANTITY,0))) end
            else 0  END as SubProduced ,
            e.PLANNEDQUANTITY - (case when a.TYPE =0 then case when e.nestingplanid<>-1 then packprod.PackQtyproduced else
            ( (ISNULL( b.PRODUCTIONQUANTITY,0)) - (ISNULL( b.EXCESSSHORTAGEQUANTITY,0))) end
            else 0  END )as BalanceQuantity, 
            case when a.TYPE =1 then  ISNULL( b.PRODUCTIONQUANTITY ,0) else 0 END as Reprocess ,   
            b.GOODQUANTITY  as Accepeted, 
            b.REWORKQUANTITY as Rework,
            b.REJECTEDQUANTITY as Rejected,
            b.PROCESSCOST as ProcessCost,
           (b.PRODUCTIONQUANTITY *b.PROCESSCOST)as ProcessValue,
            b.MATERIALCOST as MaterialCost,
           (b.MATERIALCOST *b.PRODUCTIONQUANTITY)as MaterialValue,
            b.OUTPUTWEIGHT as NetWeight,
            A.INCHARGEID as InchargeId,k.EMPLOYEECODE as InchargeCode,k.EMPLOYEENAME as InchargeName, 
            A.WORKCENTERID as WorkCenterId,I.Workcentercode as WorkCenterCode,I.WorkCenterName as WorkCenterName, 
            h.NATURE   as LocationType, 
            e.RELEASESTATUS as ReleaseStatus,
            rt.resourcetypecode as ResourceTypeCode,
            rr.Duration as ResourceDuration, 
            isnull (ss.STOPPAGEDURATION,0) as StoppageDuration,
            rr.Duration - isnull (ss.STOPPAGEDURATION,0) as ExcludeStoppageResource,
            cast ( floor( isnull(ss.STOPPAGEDURATION,0) / 60)+(cast (isnull(ss.STOPPAGEDURATION,0) as Numeric(18,4))-(floor( isnull(ss.STOPPAGEDURATION,0)/ 60)*60))/60 as Numeric(18,4)) StoppageDurationHrs, 
            cast ( floor( isnull(rr.Duration,0) / 60)+(cast (isnull(rr.Duration,0) as Numeric(18,4))-(floor( isnull(rr.Duration,0)/ 60)*60))/60 as Numeric(18,4)) ResourceDurationHrs, 
            cast ( floor( isnull(rr.Duration,0) / 60)+(cast (isnull(rr.Duration,0) as Numeric(18,4))-(floor( isnull(rr.Duration,0)/ 60)*60))/60 as Numeric(18,4)) - 
            cast ( floor( isnull(ss.STOPPAGEDURATION,0) / 60)+(cast (isnull(ss.STOPPAGEDURATION,0) as Numeric(18,4))-(floor( isnull(ss.STOPPAGEDURATION,0)/ 60)*60))/60 as Numeric(18,4)) as ExcludeStoppageResourceHrs,
            isnull(cost.cost,0) as ActualResourceCost, 
            case when a.TYPE =0 then  
              case when e.nestingplanid<>-1 then packprod.PackQtyproduced else
              (ISNULL( b.PRODUCTIONQUANTITY,0)) - (ISNULL( b.EXCESSSHORTAGEQUANTITY,0)) end
            END as ProcessResourceValue, 
            rr.STARTDATE as ResourceFromDate, 
            rr.STARTTIME as ResourceStartTime, 
            rr.ENDTIME as ResourceEndTime, 
            rr.ENDDATE as ResourceEndDate, 
            rr.QUANTITY as ResourceProduced, 
            rr.EMPLOYEEID as EmployeeId, 
            ee.EMPLOYEECODE as EmployeeCode, 
            ee.EMPLOYEENAME as EmployeeName, 
            rr.MACHINEID as MachineId, 
            mm.MACHINECODE as MachineCode, 
            mm.MACHINENAME as MachineName, 
            rr.RESOURCEID as ResourceId, 
            res.RESOURCECODE as ResourceCode, 
            res.RESOURCENAME as ResourceName, 
            rt.RESOURCENATURE as ResourceNature, 
            case when e.nestingplanid<>-1 then rr.QUANTITY else b.GOODQUANTITY end as AccepetedQuantity, 
            case when rr.EMPLOYEEID<>-1 then rr.EMPLOYEEID
            when rr.RESOURCEID<>-1 then rr.RESOURCEID 
            when rr.MACHINEID <>-1 then rr.MACHINEID else -1 End as Id, 
            case when rr.EMPLOYEEID<>-1 then ee.EMPLOYEECODE 
            when rr.RESOURCEID<>-1 then res.RESOURCECODE 
            when rr.MACHINEID <>-1 then mm.MACHINECODE else '' End as Code, 
            case when rr.EMPLOYEEID<>-1 then ee.EMPLOYEENAME 
            when rr.RESOURCEID<>-1 then res.RESOURCENAME 
            when rr.MACHINEID <>-1 then mm.MACHINENAME else '' End as Name 
            ,bom.FROMDATE as FromDate, 
            bom.TODATE as ToDate, 
            bom.VERSIONNAME as BomVersion,
            routingver.VERSION as RoutingVersion, 
            a.Remarks as Remarks, 
            u.USERNAME as CreatedByName, 
            CONVERT(date, a.CREATEDON) as CreatedonDate ,            
            convert(char(5), a.CREATEDON, 108) as CreatedTime, 
			md.devicename as DeviceName, 
			isnull(pc.PROCESSCOST,0) as PCProcessCost, 
			isnull(pc.MATERIALCOST ,0) as PCMaterialCost, 
			isnull(pc.baserate ,0) as PCBaseRate 
			,tr.PLANDURATION as PlannedDuration
			,(isnull(tr.PLANDURATION,0) - isnull(rr.Duration,0)) as EstimatedDuration           
            ,bom.BOMCODE as BomCode  
            ,bom.BOMNAME as BomName ,
case when (isnull(tr.PLANDURATION,0)) <>0 then isnull(rr.Duration,0)/(isnull(tr.PLANDURATION,0))  *100.0 else 1.0 end as Efficiency,
st.shiftdescription as ShiftName

        from 
        TPRODUCTION a, TPRODUCTIONDETAIL b 
         left outer join  (select PRODUCTIONDETAILID,sum(proditem.packquantity) as PackQtyproduced,sum(proditem.GOODQUANTITY) as PackQtyaccepted from TPRODUCTIONITEMS  proditem group by PRODUCTIONDETAILID ) packprod
            on (packprod.PRODUCTIONdetailID=b.PRODUCTIONdetailID)
            left outer join tproductionresource rr on 
            (b.PRODUCTIONID =rr.PRODUCTIONID
            and b.PRODUCTIONDETAILID =rr.PRODUCTIONDETAILID)
            left outer join memployee ee on (ee.employeeid=rr.employeeid)
            left outer join mmachine mm on (mm.machineid=rr.machineid)
            left outer join mresource res on (res.resourceid=rr.resourceid)
            left outer join mresourcetype rt on (rr.RESOURCETYPEID =rt.RESOURCETYPEID)                                   
            left outer join  (select PRODUCTIONRESOURCEID ,sum(pss.STOPPAGEDURATION ) as StoppageDuration from TPRODUCTIONSTOPPAGE  pss group by PRODUCTIONRESOURCEID ) ss
            on (ss.PRODUCTIONRESOURCEID=rr.PRODUCTIONRESOURCEID) 
            left outer join  (select
			ROW_NUMBER() OVER (PARTITION BY productionid ORDER BY PRODUCTIONRESOURCEID) AS RowFilter, 
			PRODUCTIONRESOURCEID as ProductionResourceId from TPRODUCTIONRESOURCE  pss group by PRODUCTIONRESOURCEID,productionid ) sr
			on (sr.PRODUCTIONRESOURCEID=rr.PRODUCTIONRESOURCEID) 
            left outer join MRESOURCETYPECOST cost on (rr.RESOURCETYPEID = COST.RESOURCETYPEID and cost.type=2 and COST.PERIODFROM <= ':periodfrom'    AND COST.PERIODTO >= ':periodto')                                           
            outer apply (select top(1) * from MPRODUCTCOST  pc  
            where b.itemid=pc.itemid and b.skuid=pc.skuid and pc.type=0 
            and pc.ouid in (:ouid) 
            and pc.todate >= ':periodfrom' 
           and pc.fromdate<= ':periodto'   order by pc.TODATE desc ) pc,
            MITEM c, MSKU d,TINDENTDETAIL e  
            left outer join TINDENTRESOURCE tr on (tr.INDENTDETAILID=e.INDENTDETAILID)            
            Outer apply 
            (select
            top(1) bom.* from TINDENTDETAIL  final, 
            (select
               ind.COMBINEINDENTID 
               from 
                TINDENTDETAIL dtl,TINDENT ind 
                where dtl.INDENTDETAILID=e.INDENTDETAILID 
                and dtl.INDENTID=ind.INDENTID) sub,Mbom bom 
                where final.INDENTID=sub.COMBINEINDENTID 
            and final.BOMID=bom.BOMID  )bom 
            outer apply (select b.* from  MROUTINGVERSIONDETAIL  a, MROUTINGVersion b,TINDENT c where a.ROUTINGDETAILID=e.ROUTINGDETAILID
            and  c.indentid=e.indentid and  a.ROUTINGVERSIONID=b.ROUTINGVERSIONID and b.FROMDATE<=c.INDENTDATE and b.TODATE>=c.INDENTDATE) routingver 
            , TINDENT h, MPROCESS f, MUOM g
            ,MEMPLOYEE k,MWORKCENTER I,   
            TNESTINGPLAN np, 
            MITEM npitem, 
            MSKU npsku 
           ,MALLOCATION ma ,MUSER u,MDEVICE md ,mshift st      
        where 1=1
            --and a.PRODUCTIONID =rr.PRODUCTIONID
            --and b.PRODUCTIONDETAILID =rr.PRODUCTIONDETAILID
            --and rr.EMPLOYEEID =ee.EMPLOYEEID
            --and rr.RESOURCEID =res.RESOURCEID
            --and rr.MACHINEID =mm.MACHINEID
            --and rr.RESOURCETYPEID =rt.RESOURCETYPEID
            --and gg.PRODUCTIONDETAILID =b.PRODUCTIONDETAILID
            --and pp.PRODUCTIONPROCESSID =gg.PRODUCTIONPROCESSID 
            --and rr.PRODUCTIONOPERATIONID =pp.PRODUCTIONOPERATIONID
            and a.PRODUCTIONID =b.PRODUCTIONID 
            and b.ITEMID =c.ITEMID 
            and b.SKUID =d.SKUID 
            and e.INDENTDETAILID =b.INDENTDETAILID  
            and e.INDENTID =h.INDENTID 
            and h.PROCESSID =f.PROCESSID           
            and b.UOMID =g.UOMID 
            and k.EMPLOYEEID = a.inchargeid 
            and A.Workcenterid=I.WorkcenterId 
            and np.NESTINGPLANID =e.NESTINGPLANID
            and npitem.ITEMID =np.SHEETITEMID
            and npsku.SKUID =np.SHEETSKUID
            and ma.ALLOCATIONID =e.ALLOCATIONID 
            and a.CREATEDBYID =u.USERID
and a.shiftid=st.shiftid
            and md.DEVICEID = u.DEFAULTDEVICEID  
";
                        }
                        else
                        {
                            // Both forms join MRESOURCETYPECOST only where a type-2 cost period
                            // spans the whole report period. The count form reaches
                            // TPRODUCTIONRESOURCE, processes, operations, employees, machines and
                            // resources through inner joins. It leaves out the allocation, shift,
                            // bom and product-cost lookups of the detail form.
                            Sql = @"select    
              count(*)  
               from TPRODUCTION a, TPRODUCTIONDETAIL b
                    left outer join  (select PRODUCTIONDETAILID,sum(proditem.packquantity) as PackQtyproduced,
		            sum(proditem.GOODQUANTITY) as PackQtyaccepted from TPRODUCTIONITEMS  proditem group by PRODUCTIONDETAILID ) packprod 
                    on (packprod.PRODUCTIONdetailID=b.PRODUCTIONdetailID) ,
                    MITEM c, 
		            MSKU d,
		            TINDENTDETAIL e, 
		            TINDENT h, 
		            MPROCESS f, 
		            MUOM g 
                    ,MEMPLOYEE k,
		            MWORKCENTER I,  
		            TPRODUCTIONPROCESS gg, 
		            TPRODUCTIONOPERATION pp,
                    TPRODUCTIONRESOURCE rr
                    left outer join  (select PRODUCTIONRESOURCEID ,sum(pss.STOPPAGEDURATION ) as StoppageDuration from TPRODUCTIONSTOPPAGE  pss group by PRODUCTIONRESOURCEID ) ss 
                    on (ss.PRODUCTIONRESOURCEID=rr.PRODUCTIONRESOURCEID)
                    left outer join  (select 
		            ROW_NUMBER() OVER (PARTITION BY productionid ORDER BY PRODUCTIONRESOURCEID) AS RowFilter,
		            PRODUCTIONRESOURCEID as ProductionResourceId from TPRODUCTIONRESOURCE  pss group by PRODUCTIONRESOURCEID,productionid ) sr 
		            on (sr.PRODUCTIONRESOURCEID=rr.PRODUCTIONRESOURCEID)
                    left outer join MRESOURCETYPECOST cost on (rr.RESOURCETYPEID = COST.RESOURCETYPEID and cost.type=2 and COST.PERIODFROM <= ':periodfrom'    AND COST.PERIODTO >= ':periodto'),
                    MEMPLOYEE ee,MMACHINE mm,MRESOURCE res,MRESOURCETYPE rt,  TNESTINGPLAN np,
                    MITEM npitem,
                    MSKU npsku
                    ,MUSER u,
		            MDEVICE md    
                where 1=1 
                    and rr.EMPLOYEEID =ee.EMPLOYEEID 
                    and rr.RESOURCEID =res.RESOURCEID 
                    and rr.MACHINEID =mm.MACHINEID 
                    and rr.RESOURCETYPEID =rt.RESOURCETYPEID 
                    and gg.PRODUCTIONDETAILID =b.PRODUCTIONDETAILID 
                    and pp.PRODUCTIONPROCESSID =gg.PRODUCTIONPROCESSID
                    and rr.PRODUCTIONOPERATIONID =pp.PRODUCTIONOPERATIONID 
                    and a.PRODUCTIONID =b.PRODUCTIONID  
                    and b.ITEMID =c.ITEMID  
                    and b.SKUID =d.SKUID  
                    and e.INDENTDETAILID =b.INDENTDETAILID   
                    and e.INDENTID =h.INDENTID  
                    and h.PROCESSID =f.PROCESSID       
                    and b.UOMID =g.UOMID  
                    and k.EMPLOYEEID = a.inchargeid
                    and A.Workcenterid=I.WorkcenterId
                    and np.NESTINGPLANID =e.NESTINGPLANID 
                    and npitem.ITEMID =np.SHEETITEMID 
                    and npsku.SKUID =np.SHEETSKUID 
                    and a.CREATEDBYID =u.USERID 
                    and md.DEVICEID = u.DEFAULTDEVICEID 
";
                        }
                        // The totals use inner joins to resources, processes and operations, so
                        // details without resource rows contribute nothing here even where the
                        // detail query still lists them.
                        sqltotal = @"select    
			sum(b.PROCESSCOST) as TotalProcessCost, 
            sum((b.PRODUCTIONQUANTITY *b.PROCESSCOST))as TotalProcessValue, 
            sum(b.MATERIALCOST) as TotalMaterialCost, 
            sum((b.MATERIALCOST *b.PRODUCTIONQUANTITY))as TotalMaterialValue, 
			sum(isnull(cost.cost,0)) as TotalActualResourceCost
        from TPRODUCTION a, TPRODUCTIONDETAIL b
            left outer join  (select PRODUCTIONDETAILID,sum(proditem.packquantity) as PackQtyproduced,sum(proditem.GOODQUANTITY) as PackQtyaccepted from TPRODUCTIONITEMS  proditem group by PRODUCTIONDETAILID ) packprod 
            on (packprod.PRODUCTIONdetailID=b.PRODUCTIONdetailID) ,
            MITEM c, MSKU d,TINDENTDETAIL e, TINDENT h, MPROCESS f, MUOM g 
            ,MEMPLOYEE k,MWORKCENTER I,  TPRODUCTIONPROCESS gg, TPRODUCTIONOPERATION pp,
            TPRODUCTIONRESOURCE rr
            left outer join  (select PRODUCTIONRESOURCEID ,sum(pss.STOPPAGEDURATION ) as StoppageDuration from TPRODUCTIONSTOPPAGE  pss group by PRODUCTIONRESOURCEID ) ss 
            on (ss.PRODUCTIONRESOURCEID=rr.PRODUCTIONRESOURCEID)
            left outer join MRESOURCETYPECOST cost on (rr.RESOURCETYPEID = COST.RESOURCETYPEID and cost.type=2 and COST.PERIODFROM <= ':periodfrom'    AND COST.PERIODTO >= ':periodto'),
            MEMPLOYEE ee,MMACHINE mm,MRESOURCE res,MRESOURCETYPE rt,  TNESTINGPLAN np,
            MITEM npitem,
            MSKU npsku,
            MDEVICE md,
            MUSER u     
        where 1=1 
            and rr.EMPLOYEEID =ee.EMPLOYEEID 
            and rr.RESOURCEID =res.RESOURCEID 
            and rr.MACHINEID =mm.MACHINEID 
            and rr.RESOURCETYPEID =rt.RESOURCETYPEID 
            and gg.PRODUCTIONDETAILID =b.PRODUCTIONDETAILID 
            and pp.PRODUCTIONPROCESSID =gg.PRODUCTIONPROCESSID
            and rr.PRODUCTIONOPERATIONID =pp.PRODUCTIONOPERATIONID 
            and a.PRODUCTIONID =b.PRODUCTIONID  
            and b.ITEMID =c.ITEMID  
            and b.SKUID =d.SKUID  
            and e.INDENTDETAILID =b.INDENTDETAILID   
            and e.INDENTID =h.INDENTID  
            and h.PROCESSID =f.PROCESSID 
            and b.UOMID =g.UOMID  
            and k.EMPLOYEEID = a.inchargeid
            and A.Workcenterid=I.WorkcenterId
            and np.NESTINGPLANID =e.NESTINGPLANID 
            and npitem.ITEMID =np.SHEETITEMID 
            and u.userid=a.CREATEDBYID
            and md.DEVICEID = u.DEFAULTDEVICEID
           and npsku.SKUID =np.SHEETSKUID
";
                        // resourcereq "0" keeps only details that have resource rows, and "1"
                        // keeps only those without. Any other value applies neither filter.
                        if (resourcereq == "0")
                        {

                            // In the detail form, rr comes from a left outer join, so
                            // rr.PRODUCTIONDETAILID is null exactly where a detail has no resource
                            // row.
                            Sql = Sql + "and rr.PRODUCTIONDETAILID is not null\r\n";
                            sqltotal = sqltotal + "and rr.PRODUCTIONDETAILID is not null\r\n";
                        }
                        // The two tests are independent, but resourcereq holds a single value, so
                        // at most one of the two filters is added to each query.
                        if (resourcereq == "1")
                        {
                            Sql = Sql + "and rr.PRODUCTIONDETAILID is null\r\n";
                            sqltotal = sqltotal + "and rr.PRODUCTIONDETAILID is null\r\n";
                        }
                        // This text carries the ':ouid' placeholder besides the period ones, so
                        // six keys are passed here, more than in the other reports.
                        string[] varKeys = { "periodfrom", "periodto", "orderby", "reporttype", "ouid", "resourcereq" };
                        // With Ouid "12,7" the lookup reads "pc.ouid in (12,7)". The outer apply
                        // then keeps the single matching type-0 cost row with the latest todate. A
                        // detail with no matching row still appears, with its PC columns shown as
                        // 0 through isnull.
                        object[] varValues = { Peroidfrom, Periodto, orderby, reportType, Ouid, resourcereq };
                        Sql = commonFuncFrameDAL.ChangedByNamedParam(Sql, varKeys, varValues);
                        sqltotal = commonFuncFrameDAL.ChangedByNamedParam(sqltotal, varKeys, varValues);
                        // reportType picks the criteria helper. "0" and "2" use SummaryCriteria,
                        // and "2" also keeps only each production's first resource row. Every
                        // other value uses ApplyProductionResource.
                        if (reportType == "0")
                        {
                            // This is the same helper pair as in the work-center summary, applied
                            // to both the detail text and the totals text.
                            Sql = SummaryCriteria(Sql, CriteriaDTO, LoginDTO);
                            Sql = SummaryCriteria(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                            sqltotal = SummaryCriteria(sqltotal, CriteriaDTO, LoginDTO);
                            sqltotal = SummaryCriteria(sqltotal, LoginDTO.UserCriteriaDTO, LoginDTO);
                        }
                        else if (reportType == "2")
                        {
                            // The criteria are the same as for "0". The only difference in this
                            // mode is the RowFilter condition added to the detail text next.
                            Sql = SummaryCriteria(Sql, CriteriaDTO, LoginDTO);
                            Sql = SummaryCriteria(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                            // RowFilter numbers resource rows per production by
                            // PRODUCTIONRESOURCEID, so 1 is the lowest id. The totals query gets
                            // no such filter.
                            Sql = Sql + " and sr.RowFilter=1  \r\n";
                            sqltotal = SummaryCriteria(sqltotal, CriteriaDTO, LoginDTO);
                            sqltotal = SummaryCriteria(sqltotal, LoginDTO.UserCriteriaDTO, LoginDTO);
                        }
                        else
                        {
                            // Any other reportType, for example "1" or an empty string, filters
                            // through ApplyProductionResource instead, again with the request
                            // criteria first and then the user's criteria.
                            Sql = ApplyProductionResource(Sql, CriteriaDTO, LoginDTO);
                            Sql = ApplyProductionResource(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                            sqltotal = ApplyProductionResource(sqltotal, CriteriaDTO, LoginDTO);
                            sqltotal = ApplyProductionResource(sqltotal, LoginDTO.UserCriteriaDTO, LoginDTO);
                        }

                        // In this report the SKU filter is appended after the criteria text,
                        // whereas in the summary it comes before.
                        if (SKUType == 0)
                        {
                            // Type 1 has no GROUP BY, so the only placement rule is that these
                            // conditions come before the ORDER BY appended next. They still sit in
                            // the WHERE clause.
                            Sql = Sql + "and b.SKUID<>-1\r\n";
                            sqltotal = sqltotal + "and b.SKUID<>-1\r\n";

                        }
                        else if (SKUType == 1)
                        {
                            Sql = Sql + " and b.SKUID=-1\r\n";
                            sqltotal = sqltotal + " and b.SKUID=-1\r\n";

                        }
                        if (!Count)
                        {
                            // orderby 1 sorts by allocation first. Any other value sorts by indent
                            // date and number.
                            if (orderby == 1)
                            {
                                // Groups rows by allocation name first, then by production date,
                                // work-center code and process code.
                                Sql = Sql + "order by MA.ALLOCATIONNAME ,PRODUCTIONDATE,I.WORKCENTERCODE,f.PROCESSCODE" + "\r\n";

                            }
                            else
                            {
                                // The default ordering walks indents by date and number, then
                                // productions by date and number. Rows of one indent and
                                // production therefore stay next to each other.
                                Sql = Sql + "order by h.INDENTDATE,h.INDENTNUMBER,a.PRODUCTIONDATE,a.PRODUCTIONNUMBER,I.WORKCENTERCODE,f.PROCESSCODE" + "\r\n";

                            }
                        }
                        if (!Count)
                        {

                            // The detail query is paged and the totals query is not, so the totals
                            // cover every matching row rather than just this page.
                            List<ProductionSummaryRegisterDTO> summaryRegisterlist = lazyLoadingFrameDAL.ExceuteSelectQuery<ProductionSummaryRegisterDTO>(Sql, LoginDTO, FirstNumber, MaxResult, null);
                            List<ProductionSummaryRegisterDTO> totalsummaryRegisterlist = lazyLoadingFrameDAL.ExceuteSelectQuery<ProductionSummaryRegisterDTO>(sqltotal, LoginDTO, -1, -1, null);
                            // pass total values from total table
                            for (int i = 0; i < summaryRegisterlist.Count; i++)
                            {
                                if (totalsummaryRegisterlist.Count > 0)
                                {
                                    summaryRegisterlist[i].TotalProcessCost = totalsummaryRegisterlist[0].TotalProcessCost;
                                    summaryRegisterlist[i].TotalProcessValue = totalsummaryRegisterlist[0].TotalProcessValue;
                                    summaryRegisterlist[i].TotalMaterialCost = totalsummaryRegisterlist[0].TotalMaterialCost;
                                    // Unlike the work-center and machine totals, this totals
                                    // select does produce TotalMaterialValue and
                                    // TotalActualResourceCost columns for these two copies.
                                    summaryRegisterlist[i].TotalMaterialValue = totalsummaryRegisterlist[0].TotalMaterialValue;
                                    summaryRegisterlist[i].TotalActualResourceCost = totalsummaryRegisterlist[0].TotalActualResourceCost;
                                }

                            }
                            for (int i = 0; i < summaryRegisterlist.Count; i++)
                            {
                                // Convert.ToInt32 turns a null value into 0 before MinutesIntoTime
                                // formats it. A detail with no resource row therefore shows the
                                // formatted zero-minute value in its resource time fields.
                                summaryRegisterlist[i].CallResourceDuration = commonFuncFrameDAL.MinutesIntoTime(Convert.ToInt32(summaryRegisterlist[i].ResourceDuration));
                                summaryRegisterlist[i].CallResourceStartTime = commonFuncFrameDAL.MinutesIntoTime(Convert.ToInt32(summaryRegisterlist[i].ResourceStartTime));
                                summaryRegisterlist[i].CallResourceEndTime = commonFuncFrameDAL.MinutesIntoTime(Convert.ToInt32(summaryRegisterlist[i].ResourceEndTime));
                                summaryRegisterlist[i].CallStoppageDuration = commonFuncFrameDAL.MinutesIntoTime(Convert.ToInt32(summaryRegisterlist[i].StoppageDuration));
                                summaryRegisterlist[i].CallExcludeStoppage = commonFuncFrameDAL.MinutesIntoTime(Convert.ToInt32(summaryRegisterlist[i].ExcludeStoppageResource));
                                // The detail start and end times come from b.starttime and
                                // b.endtime and are formatted the same way. Only this report
                                // converts them.
                                summaryRegisterlist[i].CallDetailStartTime = commonFuncFrameDAL.MinutesIntoTime(Convert.ToInt32(summaryRegisterlist[i].DetailStartTime));
                                summaryRegisterlist[i].CallDetailEndTime = commonFuncFrameDAL.MinutesIntoTime(Convert.ToInt32(summaryRegisterlist[i].DetailEndTime));

                            }

                            JSon = commonFuncFrameDAL.SerializeJson(summaryRegisterlist);
                        }
                        else
                        {
                            List<ProductionSummaryRegisterDTO> summaryRegisterlist = new List<ProductionSummaryRegisterDTO>();

                            ProductionSummaryRegisterDTO countDTO = new ProductionSummaryRegisterDTO();
                            // This count goes through the non-lazy DAL, unlike the other reports,
                            // which count through lazyLoadingFrameDAL.
                            int totalCount = genericFrameDAL.TotalCountSql(Sql, LoginDTO, true);
                            countDTO.NumberOfRecords = Convert.ToInt64(totalCount);
                            summaryRegisterlist.Add(countDTO);
                            // No CloseConnection call follows on this path, unlike the counts of
                            // Types 0 and 2. The lazy session is still committed after the
                            // branches.
                            JSon = Convert.ToString(totalCount);
                        }

                    }
                    else
                    {
                        throw new NotFoundException(ExceptionMessages.UNID0153);
                    }
                }

                // Daily Production Machine Summary        
                if (Type == 2)
                {
                    // A detail with several machine resource rows appears under each of those
                    // machines, and its quantities are summed once per joined resource row.
                    // MaterialCost here is a sum, whereas the work-center summary takes its
                    // maximum.
                    if (!Count)
                    {
                        // Machines come from production resources through an inner join, so
                        // details without a machine resource are left out of this report.
                        Sql = @"select 
               mm.MACHINEID as Id,
               mm.MACHINECODE as Code,
               mm.MACHINENAME as Name, 
               b.ITEMID as ItemId,
               c.ITEMCODE as ItemCode,
               c.ITEMNAME as ItemName,
               b.SKUID as SKUId,
               d.SKUCODE as SKUCode,
               d.SKUNAME as SKUName,
               b.UOMID as UOMId,
               g.UOMCODE as UOMCode,
               g.UOMNAME as UOMName, 
               sum(case when a.TYPE =0 then  ISNULL( b.PRODUCTIONQUANTITY,0) else 0  END )as Produced , 
               sum(case when a.TYPE =1 then  ISNULL( b.PRODUCTIONQUANTITY ,0) else 0 END ) as Reprocess ,   
               sum(b.GOODQUANTITY) as Accepeted,
               sum(b.REWORKQUANTITY )as Rework,
               sum(b.REJECTEDQUANTITY) as Rejected,
               sum(b.PROCESSCOST )as ProcessCost,
               sum(case when a.TYPE =0 then  ISNULL( b.PRODUCTIONQUANTITY,0) else 0  END )*sum(b.PROCESSCOST ) as ProcessValue,
               sum(b.MATERIALCOST) as MaterialCost
          from TPRODUCTION a, 
               TPRODUCTIONDETAIL b, 
               MITEM c, 
               MSKU d,
               TINDENTDETAIL e, 
               TINDENT h, 
               MPROCESS f, 
               MUOM g,
               MMACHINE mm,
               TPRODUCTIONRESOURCE tpr
           where 1=1
               and a.PRODUCTIONID =b.PRODUCTIONID 
               and a.PRODUCTIONID =tpr.PRODUCTIONID 
               and b.PRODUCTIONDETAILID =tpr.PRODUCTIONDETAILID 
               and tpr.MACHINEID =mm.MACHINEID 
               and b.ITEMID =c.ITEMID 
               and b.SKUID =d.SKUID 
               and e.INDENTDETAILID =b.INDENTDETAILID  
               and e.INDENTID =h.INDENTID 
               and h.PROCESSID =f.PROCESSID
               and b.UOMID =g.UOMID  
";
                    }
                    else
                    {
                        Sql = @"select 
          count(*)
               from TPRODUCTION a, 
               TPRODUCTIONDETAIL b, 
               MITEM c, 
               MSKU d,
               TINDENTDETAIL e, 
               TINDENT h, 
               MPROCESS f, 
               MUOM g,
               MMACHINE mm,
               TPRODUCTIONRESOURCE tpr
           where 1=1
               and a.PRODUCTIONID =b.PRODUCTIONID 
               and a.PRODUCTIONID =tpr.PRODUCTIONID 
               and b.PRODUCTIONDETAILID =tpr.PRODUCTIONDETAILID 
               and tpr.MACHINEID =mm.MACHINEID 
               and b.ITEMID =c.ITEMID 
               and b.SKUID =d.SKUID 
               and e.INDENTDETAILID =b.INDENTDETAILID  
               and e.INDENTID =h.INDENTID 
               and h.PROCESSID =f.PROCESSID
               and b.UOMID =g.UOMID
";
                    }
                    // The machine totals keep the same joins as the detail query but no HAVING
                    // clause, so they also include groups that the detail query drops.
                    sqltotal = @"select 
               sum(b.PROCESSCOST )as TotalProcessCost,
               sum(case when a.TYPE =0 then  ISNULL( b.PRODUCTIONQUANTITY,0) else 0  END )*sum(b.PROCESSCOST ) as TotalProcessValue,
               sum(b.MATERIALCOST) as TotalMaterialCost
          from TPRODUCTION a, 
               TPRODUCTIONDETAIL b, 
               MITEM c, 
               MSKU d,
               TINDENTDETAIL e, 
               TINDENT h, 
               MPROCESS f, 
               MUOM g,
               MMACHINE mm,
               TPRODUCTIONRESOURCE tpr
           where 1=1
               and a.PRODUCTIONID =b.PRODUCTIONID 
               and a.PRODUCTIONID =tpr.PRODUCTIONID 
               and b.PRODUCTIONDETAILID =tpr.PRODUCTIONDETAILID 
               and tpr.MACHINEID =mm.MACHINEID 
               and b.ITEMID =c.ITEMID 
               and b.SKUID =d.SKUID 
               and e.INDENTDETAILID =b.INDENTDETAILID  
               and e.INDENTID =h.INDENTID 
               and h.PROCESSID =f.PROCESSID
               and b.UOMID =g.UOMID
";
                    // Only the period keys are substituted for the machine summary.
                    string[] varKeys = { "periodfrom", "periodto" };
                    object[] varValues = { Peroidfrom, Periodto };
                    Sql = commonFuncFrameDAL.ChangedByNamedParam(Sql, varKeys, varValues);
                    sqltotal = commonFuncFrameDAL.ChangedByNamedParam(sqltotal, varKeys, varValues);

                    // Both criteria sets go in while the text still ends in the WHERE clause. The
                    // GROUP BY and HAVING are appended only after them.
                    Sql = SummaryCriteria(Sql, CriteriaDTO, LoginDTO);
                    Sql = SummaryCriteria(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);


                    sqltotal = SummaryCriteria(sqltotal, CriteriaDTO, LoginDTO);
                    sqltotal = SummaryCriteria(sqltotal, LoginDTO.UserCriteriaDTO, LoginDTO);

                    // Process and TYPE are grouping keys even though they are not selected, so one
                    // machine, item and SKU can yield several rows.
                    Sql = Sql + "group by b.ITEMID,c.ITEMCODE, c.ITEMNAME ,b.SKUID,d.SKUCODE ,d.SKUNAME,h.PROCESSID,f.PROCESSCODE,f.PROCESSNAME,b.UOMID,g.UOMCODE,g.UOMNAME,a.TYPE, mm.MACHINEID,mm.MACHINECODE,mm.MACHINENAME" + "\r\n";
                    // Groups with no normal production, where only reprocess or zero quantities
                    // exist, are dropped.
                    Sql = Sql + "having sum(case when a.TYPE =0 then  ISNULL( b.PRODUCTIONQUANTITY,0) else 0  END ) <>0" + "\r\n";

                    // Sorted by machine code, then item code, then SKU code.
                    if (!Count)
                    {
                        Sql = Sql + "order by mm.MACHINECODE,c.ITEMCODE,d.SKUCODE" + "\r\n";
                    }
                    if (!Count)
                    {
                        List<ProductionSummaryRegisterDTO> summaryMachineRegisterlist = lazyLoadingFrameDAL.ExceuteSelectQuery<ProductionSummaryRegisterDTO>(Sql, LoginDTO, FirstNumber, MaxResult, null);
                        List<ProductionSummaryRegisterDTO> totalsummaryMachinesRegisterlist = lazyLoadingFrameDAL.ExceuteSelectQuery<ProductionSummaryRegisterDTO>(sqltotal, LoginDTO, -1, -1, null);
                        // pass total values from total table
                        for (int i = 0; i < summaryMachineRegisterlist.Count; i++)
                        {
                            if (totalsummaryMachinesRegisterlist.Count > 0)
                            {
                                summaryMachineRegisterlist[i].TotalProcessCost = totalsummaryMachinesRegisterlist[0].TotalProcessCost;
                                summaryMachineRegisterlist[i].TotalProcessValue = totalsummaryMachinesRegisterlist[0].TotalProcessValue;
                                summaryMachineRegisterlist[i].TotalMaterialCost = totalsummaryMachinesRegisterlist[0].TotalMaterialCost;
                                summaryMachineRegisterlist[i].TotalMaterialValue = totalsummaryMachinesRegisterlist[0].TotalMaterialValue;
                                summaryMachineRegisterlist[i].TotalActualResourceCost = totalsummaryMachinesRegisterlist[0].TotalActualResourceCost;
                            }

                        }
                        // The machine rows get no minutes-to-time conversion, unlike the other two
                        // paged reports.
                        JSon = commonFuncFrameDAL.SerializeJson(summaryMachineRegisterlist);
                    }
                    else
                    {
                        int totalCount = lazyLoadingFrameDAL.TotalCountSql(Sql, LoginDTO, true);
                        JSon = Convert.ToString(totalCount);
                        lazyLoadingFrameDAL.CloseConnection();
                    }
                }

                //Scale reading Summary Report 
                if (Type == 3)
                {
                    // Only the non-count path builds any SQL. With Count true, Sql stays empty and
                    // no query runs for this report.
                    if (!Count)
                    {
                        // The first branch lists production details much as the daily register
                        // does, with the same nesting-plan substitution of item, SKU and Produced.
                        // It also requires a matching transaction type. The three store columns
                        // are the constants -1 and 'NONE', so its column list lines up with the
                        // store columns of the stock-document branch.
                        Sql = @"select 
               ma.ALLOCATIONNAME as AllocationName,
               h.INDENTID as Id, 
               h.INDENTDATE as Date, 
               h.INDENTNUMBER as Number,
               e.PLANNEDQUANTITY as PlannedQuantity, 
               case when e.nestingplanid<>-1 then npitem.ITEMID else b.ITEMID end as ItemId,
               case when e.nestingplanid<>-1 then npitem.ITEMCODE  else c.ITEMCODE end as ItemCode,
               case when e.nestingplanid<>-1 then npitem.ITEMNAME  else c.ITEMNAME end as ItemName,
               case when e.nestingplanid<>-1 then npsku .SKUID  else b.SKUID  end as SKUId,
               case when e.nestingplanid<>-1 then npsku.SKUCODE   else d.SKUCODE end as SKUCode,
               case when e.nestingplanid<>-1 then npsku.SKUNAME   else d.SKUNAME end as SKUName,
               h.PROCESSID as ProcessId, 
               f.PROCESSCODE as ProcessCode, 
               f.PROCESSNAME as ProcessName, 
               b.UOMID as UOMId, 
               g.UOMCODE as UOMCode, 
               g.UOMNAME as UOMName,  
               case when a.TYPE =0 then 
               case when e.nestingplanid<>-1 then packprod.PackQtyproduced else 
               ( (ISNULL( b.PRODUCTIONQUANTITY,0)) - (ISNULL( b.EXCESSSHORTAGEQUANTITY,0))) end 
               else 0  END as Produced , 
               b.OUTPUTWEIGHT as NetWeight, 
               a.Remarks as Remarks,
               u.USERNAME as CreatedByName,
               CONVERT(date, a.CREATEDON) as CreatedonDate ,
               convert(char(5), a.CREATEDON, 108) as CreatedTime,
               md.devicename as DeviceName,
               -1 as StoreId,
               'NONE' as StoreCode,
               'NONE' as StoreName
           from 
			   TPRODUCTION a, TPRODUCTIONDETAIL b
               left outer join  (select PRODUCTIONDETAILID,sum(proditem.packquantity) as PackQtyproduced,
               sum(proditem.GOODQUANTITY) as PackQtyaccepted from TPRODUCTIONITEMS  proditem group by PRODUCTIONDETAILID ) packprod 
               on (packprod.PRODUCTIONdetailID=b.PRODUCTIONdetailID) ,
               MITEM c,
               MSKU d,
               TINDENTDETAIL e,
               TINDENT h, 
               MPROCESS f, 
               MUOM g ,
               MEMPLOYEE k,
               MWORKCENTER I,
               TNESTINGPLAN np,
               MITEM npitem,
               MSKU npsku,
               MALLOCATION ma,
               MUSER u,
               MDEVICE md,
               MBIZTRANSACTIONTYPE t
               where 1=1 
               and a.PRODUCTIONID =b.PRODUCTIONID  
               and b.ITEMID =c.ITEMID  
               and b.SKUID =d.SKUID  
               and e.INDENTDETAILID =b.INDENTDETAILID 
               and e.INDENTID =h.INDENTID  
               and h.PROCESSID =f.PROCESSID 
               and b.UOMID =g.UOMID  
               and k.EMPLOYEEID = a.inchargeid
               and A.Workcenterid=I.WorkcenterId
               and np.NESTINGPLANID =e.NESTINGPLANID 
               and npitem.ITEMID =np.SHEETITEMID
               and npsku.SKUID =np.SHEETSKUID
               and ma.ALLOCATIONID =e.ALLOCATIONID  
               and a.CREATEDBYID =u.USERID 
               and md.DEVICEID = u.DEFAULTDEVICEID
               and a.BIZTRANSACTIONTYPEID =t.BIZTRANSACTIONTYPEID
";
                        // Each branch of the union gets its own criteria. They are appended to the
                        // end of the text at that moment, so these calls must come before "union
                        // all" and the stock-transfer calls must come after the second select.
                        Sql = ScaleReadingSummaryCriteria(Sql, CriteriaDTO, LoginDTO);
                        // The user's own criteria from LoginDTO follow the request criteria, and
                        // both still fall inside the first branch's WHERE clause.
                        Sql = ScaleReadingSummaryCriteria(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                        // UNION ALL keeps duplicate rows and does not sort. Result column names
                        // come from the first select, so aliases in the second one, such as
                        // CreatedOnDate, do not change the mapped names.
                        Sql = Sql + "union all\r\n";
                        // The second branch lists stock documents of one transaction class that
                        // have a real allocation. Its columns must match the first branch in
                        // number and order for the union to work.
                        Sql = Sql + @"select 
                   d.ALLOCATIONNAME as AllocationName,
                   A.documentid as Id,
                   A.documentdate as Date,
                   a.DOCUMENTNUMBER as Number,
                   a.totalquantity as PlannedQuantity,
                   b.ITEMID as ItemId,
                   i.ITEMCODE as ItemCode,
                   i.ITEMNAME as ItemName,
                   b.SKUID as SKUId,
                   s.SKUCODE as SKUCode,
                   s.SKUNAME as SKUName,
                   s.PROCESSID as ProcessId,
                   f.PROCESSCODE as ProcessCode,
                   f.PROCESSNAME as ProcessName,
                   b.TRANSACTIONRATEUOMID as UOMId,
                   u.UOMCODE as UOMCode,
                   u.UOMNAME as UOMName,
                   b.TRANSACTIONACTUALQUANTITY as Produced,
                   b.ITEMNETWEIGHT as NetWeight,
                   a.REMARKS as Remarks,
                   us.USERNAME as CreatedByName,
                   a.CREATEDON as CreatedOnDate,
                   convert(char(5), a.CREATEDON, 108) as CreatedTime,
                   md.DEVICENAME as DeviceName,
                   a.TOSTOREID as StoreId,
                   ms.storecode as StoreCode,
                   ms.storename as StoreName
               from 
                   TMMHEAD a,TMMDETAIL b,MBIZTRANSACTIONTYPE c,MALLOCATION d,
                   MITEM i,MSKU s,MPROCESS f,MUOM u,MUSER us,MDEVICE md,mstore ms
               where 1=1
                   and a.DOCUMENTID =b.DOCUMENTID 
                   and a.BIZTRANSACTIONTYPEID =c.BIZTRANSACTIONTYPEID 
                   and a.ALLOCATIONID =d.ALLOCATIONID 
                   and b.ITEMID =i.ITEMID 
                   and b.SKUID =s.SKUID 
                   and s.PROCESSID =f.PROCESSID 
                   and b.TRANSACTIONRATEUOMID =u.UOMID 
                   and a.CREATEDBYID =us.USERID 
                   and us.DEFAULTDEVICEID =md.DEVICEID 
                  and a.TOSTOREID=ms.storeid
                   and c.BIZTRANSACTIONCLASSID =-1799999913
                  and d.ALLOCATIONID<>-1
";


                        // The named parameters are substituted once over the whole union text, so
                        // both branches receive the same period values.
                        string[] varKeys = { "periodfrom", "periodto", "orderby", "reporttype" };
                        object[] varValues = { Peroidfrom, Periodto, orderby, reportType };
                        Sql = commonFuncFrameDAL.ChangedByNamedParam(Sql, varKeys, varValues);
                        Sql = commonFuncFrameDAL.ChangedByNamedParam(Sql, varKeys, varValues);

                        // This criteria text is added after the named-parameter step, so any
                        // placeholders it adds stay unsubstituted.
                        Sql = ScaleReadingStockTransferSummaryCriteria(Sql, CriteriaDTO, LoginDTO);
                        // The user's criteria are applied to the stock-document branch too, after
                        // the request criteria, and both land at the end of that branch's WHERE
                        // clause.
                        Sql = ScaleReadingStockTransferSummaryCriteria(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);

                    }
                    // The union carries no ORDER BY, so the database decides the row order, and
                    // production rows and stock-document rows may interleave.
                    if (!Count)
                    {
                        // The scale-reading report always returns every row, ignoring FirstNumber
                        // and MaxResult.
                        List<ProductionSummaryRegisterDTO> summaryReadingRegisterlist = lazyLoadingFrameDAL.ExceuteSelectQuery<ProductionSummaryRegisterDTO>(Sql, LoginDTO, -1, -1, null);
                        JSon = commonFuncFrameDAL.SerializeJson(summaryReadingRegisterlist);
                    }
                    else
                    {
                        // The count form of this report does not query the database and always
                        // reports 0.
                        int totalCount = 0;
                        JSon = Convert.ToString(totalCount);
                        // The connection is closed even though this path ran no query. The shared
                        // Commit still follows on the same DAL.
                        lazyLoadingFrameDAL.CloseConnection();
                    }
                }
                // This commits the read-only session opened for the report before the JSON is
                // returned.
                lazyLoadingFrameDAL.Commit();
                // Reached only after Commit succeeds. If Commit throws, the catch rolls the
                // session back and rethrows instead.
                return JSon;
            }
            catch (Exception ex)
            {
                // The rollback only runs if the lazy DAL was created. The exception is then
                // rethrown to the caller.
                if (lazyLoadingFrameDAL != null)
                {
                    lazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                // Only the local references are cleared here. Nothing is disposed in this block.
                lazyLoadingFrameDAL = null;
                // Clearing the references does not close or dispose anything. The explicit
                // CloseConnection calls in this method are on the count paths.
                commonFuncFrameDAL = null;
            }
        }

    }
}
