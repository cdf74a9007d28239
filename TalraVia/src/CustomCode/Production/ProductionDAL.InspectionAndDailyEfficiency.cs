/*
 * Builds and runs two production reports as raw SQL text: a list of production detail lines that
 * still hold a quantity to inspect, and a daily production efficiency report with two layouts
 * chosen by the Type argument. Each query method builds a base statement and passes it through a
 * matching Apply method twice, first with the request criteria and then with the login's user
 * criteria. The finished text then goes to the framework's select or count call. The efficiency
 * report also reads the period dates and id lists from the first criteria section and substitutes
 * them into named tokens in the SQL before running it. Every method creates its own framework
 * helper objects, so calls share no state.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.DTO.Production;


namespace TalraVia.CustomCode.Production
{
    /// <summary>
    /// This class inherit IProductionDAL 
    /// </summary>
    public partial class ProductionDAL : IProductionDAL
    {
        #region InspectionPendingFromProduction
        /// <summary>
        /// This Procedure used to get InspectionPendingFromProduction
        /// </summary>
        /// <param name="FirstNumber">an int contains the First Number</param>
        /// <param name="MaxResult">an int contains the Max Result</param>
        /// <param name="LoginDTO">an object contains the Login Details</param>
        /// <returns>List ProductionInspectionDTOList contains ProductionInspection Details</returns>         
        public List<ProductionInspectionDTO> GetInspectionPendingFromProduction(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // A new framework data-access object is made on every call, and the finished SQL is
            // run through it at the end.
            IGenericFrameDAL GenericFrameDAL = new GenericNhibernateFrameDAL();
            try
            {
                string Sql = "";
                // Selects production detail lines whose other quantity is above zero, the value
                // returned as QtyToInspect. Each line is joined by WHERE conditions to its
                // production header, item, SKU, indent header and detail, and the store named by
                // the header's FROMSTOREID. The statement ends inside its WHERE clause with no
                // grouping or ordering, so criteria added by the Apply calls below fall into that
                // WHERE clause.
                Sql = "select " + "\r\n" +
                      "TP.PRODUCTIONID as ProductionId," + "\r\n" +
                      "TP.PRODUCTIONNUMBER as ProductionNumber," + "\r\n" +
                      "TP.PRODUCTIONDATE as ProductionDate," + "\r\n" +
                      "i.itemcode as ItemCode," + "\r\n" +
                      "i.itemname as ItemName," + "\r\n" +
                      "s.skucode as SKUCode," + "\r\n" +
                      "s.skuname as SKUName," + "\r\n" +
                      "ind.indentnumber as IndentNumber," + "\r\n" +
                      "ind.indentdate as IndentDate," + "\r\n" +
                      "TPD.OTHERQUANTITY as QtyToInspect," + "\r\n" +
                      "st.STORENAME as StoreName" + "\r\n" +
                      "FROM" + "\r\n" +
                      "   TPRODUCTION TP," + "\r\n" +
                      "   TPRODUCTIONDETAIL TPD  ," + "\r\n" +
                      "   mitem i," + "\r\n" +
                      "   msku  s," + "\r\n" +
                      "   Tindent ind ,TINDENTDETAIL indt," + "\r\n" +
                      "   mstore st" + "\r\n" +
                      "WHERE" + "\r\n" +
                      "       TP.PRODUCTIONID=TPD.PRODUCTIONID" + "\r\n" +
                      "  and  tpd.otherQuantity > 0" + "\r\n" +
                      "  and  tpd.itemid  =  i.itemid" + "\r\n" +
                      "  and  tpd.skuid   =  s.skuid" + "\r\n" +
                      "  and  indt.INDENTID=ind.INDENTID" + "\r\n" +
                      "  and  TPD.INDENTDETAILID=indt.INDENTDETAILID  " + "\r\n" +
                      "  and  tp.FROMSTOREID  = st.storeid" + "\r\n";

                // Request criteria are applied first and the login's user criteria second. Both go
                // through the same name-to-column table, so either can narrow the rows by OU,
                // transaction type, store or production number.
                Sql = ApplyGetInspectionPendingFromProduction(Sql, CriteriaDTO, LoginDTO);
                // LoginDTO is dereferenced here, so a null login throws a NullReferenceException
                // before any query runs.
                Sql = ApplyGetInspectionPendingFromProduction(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);

                // FirstNumber and MaxResult are passed straight to the framework select as the
                // paging window for the result list.
                return GenericFrameDAL.ExceuteSelectQuery<ProductionInspectionDTO>(Sql, LoginDTO, FirstNumber, MaxResult);

            }
            catch (Exception Ex)
            {
                // Any failure while building or running the query is rethrown to the caller, and
                // no partial list is returned.
                throw Ex;
            }
            finally
            {
                GenericFrameDAL = null;
            }

        }


        /// <summary>
        /// This Method is used to Apply the search criteria 
        /// </summary>
        /// <param name="Sql">an string object contains the exsisting Sql</param>
        /// <param name="LoginDTO">an object contains the Login Details</param>
        /// <returns>an string contains updated Sql</returns>
        public string ApplyGetInspectionPendingFromProduction(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Adds the search criteria to the inspection-pending query. The Criteria table pairs
            // each criteria field name a caller may send with the column it filters. All of them
            // are on TP, the TPRODUCTION alias, so these names must stay in step with the aliases
            // used in GetInspectionPendingFromProduction.
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {
                // With null criteria the SQL is returned untouched, which lets the caller pass
                // LoginDTO.UserCriteriaDTO without checking it first.
                if (CriteriaDTO != null)
                {
                    // StoreId maps to FROMSTOREID, the same column the main query joins to mstore,
                    // so a store filter keeps only rows whose StoreName is that store.
                    string[,] Criteria = {
                                          {"OUId","TP.OUID"},
                                          {"BizTransactionTypeId","TP.BIZTRANSACTIONTYPEID"},
                                          {"StoreId","TP.FROMSTOREID"},
                                          {"Number","TP.PRODUCTIONNUMBER"}
                                         };
                      // ApplyCriteria receives the SQL, this name-to-column table, the criteria
                      // and the login, and its returned text replaces Sql.
                      Sql = CommonFunctionFrameDAL.ApplyCriteria(Sql, Criteria, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }
        #endregion

        #region "Production Efficiency Report"
        /// <summary>
        /// This method is used to get the Production Efficiency Report
        /// </summary>
        /// <param name="FirstNumber">an int value contains the First Number</param>
        /// <param name="MaxResult">an int value contains the Max Result</param>
        /// <param name="LoginDTO">an object contains the login details</param>
        /// <param name="Count">an bool value contains true or false</param>
        /// <returns>an List of DailyProductionEfficiencyReportDTO contains the records</returns>
        public List<DailyProductionEfficiencyReportDTO> GetDailyProductionEfficiencyReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Made per call: this object runs either the row select or the count, depending on the
            // Count flag.
            IGenericFrameDAL GenericFrameDAL = new GenericNhibernateFrameDAL();
            // Made per call: CommonFrame converts the epoch criteria values to dates and
            // substitutes the named tokens into the finished SQL.
            ICommonFunctionFrameDAL CommonFrame = new CommonFunctionFrameDAL();
            try
            {
                // fromdate and todate hold the report period as text, ou and workcenter hold id
                // lists, and filter collects extra AND conditions destined for the :replacefilter
                // token.
                string Sql = "";
                string fromdate = "";
                string todate = "";
                string filter = "";
                string ou = "";
                string workcenter = "";
                string department = "";
                string indent = "";

                // A null CriteriaDTO is rejected with NotFoundException before any SQL is built,
                // since the period dates and filters are read from it.
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }
                // Only the first criteria section is scanned, and an empty SectionCriteriaList
                // makes the [0] index throw. The field names tested below are all different, so
                // one attribute sets at most one value. A repeated name overwrites a date or
                // appends a second IN condition to filter.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {
                    // Field names are compared after ToLower, so PeriodFromDate and periodfromdate
                    // both match.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodfromdate")// for PeriodDate
                    {
                        // The field value is read as an epoch number; Convert.ToInt64 throws if it
                        // is not numeric. The date from FromEpoch is written with the dd/MMM/yyyy
                        // pattern (two-digit day, abbreviated month name, four-digit year) and
                        // later placed inside the quotes around ':periodfromdate'.
                        fromdate = CommonFrame.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd/MMM/yyyy");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")// for PeriodDate
                    {
                        // Same conversion for the period end. In the per-machine production
                        // subquery both bounds are inclusive, compared with >= and <=.
                        todate = CommonFrame.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd/MMM/yyyy");
                    }

                    // "ouid".ToLower() is already lower case, so this is a plain case-insensitive
                    // match on ouid.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ouid".ToLower())
                    {
                        // ToIdList receives the raw field value as a string, and its result is
                        // placed between the parentheses of an SQL IN list, so it has to come out
                        // as a comma-separated id list for the statement to parse.
                        ou = ToIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));
                        // Each piece starts with " and" because :replacefilter sits right after an
                        // existing condition in the production subquery. Each piece uses the alias
                        // p, which is TPRODUCTION in both report layouts.
                        filter = filter + " and  p.ouid in(" + ou + ")";
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "workcenterid".ToLower())
                    {
                        workcenter = ToIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));
                        // Filters on the production header's work centre, p.WORKCENTERID. The
                        // per-machine layout's own work centre criterion is applied separately by
                        // ApplyDailyProductionEfficiencyReport through m.WORKCENTERID.
                        filter = filter + " and  p.WORKCENTERID in(" + workcenter + ")";
                    }
                }
                // Type 0 gives the per-machine daily layout with paging and a real count. Any
                // other value gives the per-indent plan layout, built around a CTE.
                if (Type == 0 )
                {
                    if (!Count) //if count is false
                    {
                        // datetally is joined to every machine (on 1=1) and then to the indent
                        // resources planned across each date. This gives one row per date and
                        // planned machine with its work centre, department, calendar detail type,
                        // indent, item, SKU and planned quantity. The WHERE conditions on ir, id,
                        // m, w, d and c require a resource, work centre, department and calendar
                        // day for the date, so such dates are dropped despite the outer joins.
                        // Prod totals production per date, shift, indent detail and machine (a
                        // missing resource machine becomes -1). Type 0 counts as Produced and type
                        // 1 as ReworkProduction. ProductionPercent is Produced over
                        // PLANNEDQUANTITY times 100, or 0 when nothing is planned.
                        Sql = " select" + "\r\n"+
                            "   dt.d   PlanDate," + "\r\n"+
                            "   m.MACHINECODE as MachineCode ," + "\r\n"+
                            "   m.MACHINENAME as MachineName," + "\r\n"+
                            "   w.WORKCENTERCODE as WorkCenterCode ," + "\r\n"+
                            "   w.WORKCENTERNAME as WorkCenterName, " + "\r\n"+
                            "   w.workingminutes as WorkingMinutes," + "\r\n"+
                            "   c.detailtype as DetailType," + "\r\n"+
                            "   d.DEPARTMENTCODE as DepartmentCode," + "\r\n"+
                            "   d.DEPARTMENTNAME as DepartmentName," + "\r\n"+
                            "   i.INDENTNUMBER as IndentNumber, " + "\r\n"+
                            "   it.itemcode as ItemCode," + "\r\n"+
                            "   it.itemname as ItemName," + "\r\n"+
                            "   s.skucode as SKUCode," + "\r\n"+
                            "   s.skuname as SKUName," + "\r\n"+
                            "   -- to be changed to resource planned qty" + "\r\n"+
                            "   id.PLANNEDQUANTITY as PlanQuantity , " + "\r\n"+
                            "   prod.Produced as ProducedQuantity, " + "\r\n"+
                            "   prod.ReworkProduction as ReworkProduction," + "\r\n"+
                            "   prod.GoodQuantity as GoodQuantity ," + "\r\n"+
                            "   prod.RejectedQuantity as RejectedQuantity ," + "\r\n"+
                            "   prod.ReworkQuantity  as ReworkQuantity" + "\r\n"+
                            ",case when id.PLANNEDQUANTITY=0 then 0 else " +
                            " ((prod.Produced/id.PLANNEDQUANTITY) *100) end  as ProductionPercent" + "\r\n"+
                            " from  " + "\r\n"+
                            "   datetally dt" + "\r\n"+
                            "   left outer join mmachine m on (1=1)" + "\r\n" +
                            "   left outer join tindentresource ir on (m.machineid = ir.machineid" + "\r\n"+
                            "                                         and ir.PLANSTARTDATE <=dt.d " + "\r\n"+
                            "                                         and ir.PLANEndDATE   >=dt.d" + "\r\n"+
                            " )" + "\r\n"+
                            "   left outer join TINDENTDETAIL id on (ir.INDENTDETAILID = id.INDENTDETAILID )" + "\r\n"+
                            "   left outer join TINDENT i on  (id.INDENTID = i.indentid)" + "\r\n"+
                            "   left outer join mitem it on (id.itemid = it.itemid)" + "\r\n"+
                            "   left outer join msku  s  on (id.skuid = s.skuid)" + "\r\n"+
                            "   left outer join  (" + "\r\n"+
                            "          select" + "\r\n"+
                            "    p.PRODUCTIONDATE ," + "\r\n"+
                            "    pd.INDENTDETAILID ," + "\r\n"+
                            " p.SHIFTID ," + "\r\n"+
                            " isnull(pr.machineid,-1)  machineid," + "\r\n"+
                            "    sum(case when p.type =0  then pd.productionQuantity else 0 end) Produced," + "\r\n"+
                            " sum(pd.goodquantity) GoodQuantity," + "\r\n"+
                            "    sum(pd.rejectedquantity) RejectedQuantity," + "\r\n"+
                            " sum(pd.ReworkQuantity) ReworkQuantity," + "\r\n"+
                            "    sum(case when p.type =1  then pd.productionQuantity else 0 end) ReworkProduction" + "\r\n"+
                            "  from  " + "\r\n"+
                            "    TPRODUCTION p," + "\r\n"+
                            " tproductiondetail PD" + "\r\n"+
                            " left outer join  TPRODUCTIONRESOURCE pr on (pd.PRODUCTIONDETAILID = pr.PRODUCTIONDETAILID)" + "\r\n"+
                            "               where" + "\r\n"+
                            "       p.productionid  = pd.PRODUCTIONID" + "\r\n"+
                            " -- filter" + "\r\n"+
                            "   --and p.ouid            = -1" + "\r\n"+
                            "   --and p.WORKCENTERID    = -1  --if selected" + "\r\n"+
                            "   --and pr.machineid      = -1  --if selected" + "\r\n"+
                            "   and p.productiondate   >= ':periodfromdate'    --fromdate" + "\r\n"+
                            "   and p.productiondate  <= ':periodtodate'    --todate" + "\r\n"+
                            ":replacefilter" + "\r\n"+
                            "   group by" + "\r\n"+
                            "      p.PRODUCTIONDATE , p.SHIFTID ,pd.INDENTDETAILID , isnull(pr.machineid,-1)" + "\r\n"+
                            " )  Prod  on (m.machineid = prod.machineid and dt.d=prod.PRODUCTIONDATE" + "\r\n"+
                            "             and id.INDENTDETAILID = prod.INDENTDETAILID)," + "\r\n"+
                            "   MWORKCENTER w," + "\r\n"+
                            "   MDEPARTMENT d," + "\r\n"+
                            "   MCALENDARDETAIL c" + "\r\n"+
                            " where" + "\r\n"+
                            "     ir.INDENTDETAILID   = id.INDENTDETAILID" + "\r\n"+
                            " and id.indentid         = i.indentid" + "\r\n"+
                            " and ir.MACHINEID        = m.MACHINEID" + "\r\n"+
                            " and m.WORKCENTERID      = w.WORKCENTERID" + "\r\n"+
                            " and w.DEPARTMENTID      = d.DEPARTMENTID" + "\r\n"+
                            " and w.CALENDARID        = c.CALENDARID" + "\r\n"+
                            " and c.DETAILDATE        = dt.d  " + "\r\n";
                    }
                    else
                    {
                        // Count form of the row statement. It repeats the same joins, period
                        // tokens and WHERE text, so the criteria and substitution applied below
                        // shape the count the same way they shape the rows. Because Prod also
                        // groups by shift, a date with production in two shifts for the same
                        // machine and indent detail counts as two rows here, matching the two rows
                        // the select returns.
                        Sql = " select" + "\r\n" +
                              "count(*)" + "\r\n"+
                              " from  " + "\r\n" +
                              "   datetally dt" + "\r\n" +
                              "   left outer join mmachine m on (1=1)" + "\r\n" +
                              "   left outer join tindentresource ir on (m.machineid = ir.machineid" + "\r\n" +
                              "                                         and ir.PLANSTARTDATE <=dt.d " + "\r\n" +
                              "                                         and ir.PLANEndDATE   >=dt.d" + "\r\n" +
                              " )" + "\r\n" +
                              "   left outer join TINDENTDETAIL id on (ir.INDENTDETAILID = id.INDENTDETAILID )" + "\r\n" +
                              "   left outer join TINDENT i on  (id.INDENTID = i.indentid)" + "\r\n" +
                              "   left outer join mitem it on (id.itemid = it.itemid)" + "\r\n" +
                              "   left outer join msku  s  on (id.skuid = s.skuid)" + "\r\n" +
                              "   left outer join  (" + "\r\n" +
                              "          select" + "\r\n" +
                              "    p.PRODUCTIONDATE ," + "\r\n" +
                              "    pd.INDENTDETAILID ," + "\r\n" +
                              " p.SHIFTID ," + "\r\n" +
                              " isnull(pr.machineid,-1)  machineid," + "\r\n" +
                              "    sum(case when p.type =0  then pd.productionQuantity else 0 end) Produced," + "\r\n" +
                              " sum(pd.goodquantity) GoodQuantity," + "\r\n" +
                              "    sum(pd.goodquantity) RejectedQuantity," + "\r\n" +
                              " sum(pd.ReworkQuantity) ReworkQuantity," + "\r\n" +
                              "    sum(case when p.type =1  then pd.productionQuantity else 0 end) ReworkProduction" + "\r\n" +
                              "  from  " + "\r\n" +
                              "    TPRODUCTION p," + "\r\n" +
                              " tproductiondetail PD" + "\r\n" +
                              " left outer join  TPRODUCTIONRESOURCE pr on (pd.PRODUCTIONDETAILID = pr.PRODUCTIONDETAILID)" + "\r\n" +
                              "               where" + "\r\n" +
                              "       p.productionid  = pd.PRODUCTIONID" + "\r\n" +
                              " -- filter" + "\r\n" +
                              "   --and p.ouid            = -1" + "\r\n" +
                              "   --and p.WORKCENTERID    = -1  --if selected" + "\r\n" +
                              "   --and pr.machineid      = -1  --if selected" + "\r\n" +
                              "   and p.productiondate   >= ':periodfromdate'    --fromdate" + "\r\n" +
                              "   and p.productiondate  <= ':periodtodate'    --todate" + "\r\n" +
                              ":replacefilter" + "\r\n" +
                              "   group by" + "\r\n" +
                              "      p.PRODUCTIONDATE , p.SHIFTID ,pd.INDENTDETAILID , isnull(pr.machineid,-1)" + "\r\n" +
                              " )  Prod  on (m.machineid = prod.machineid and dt.d=prod.PRODUCTIONDATE" + "\r\n" +
                              "             and id.INDENTDETAILID = prod.INDENTDETAILID)," + "\r\n" +
                              "   MWORKCENTER w," + "\r\n" +
                              "   MDEPARTMENT d," + "\r\n" +
                              "   MCALENDARDETAIL c" + "\r\n" +
                              " where" + "\r\n" +
                              "     ir.INDENTDETAILID   = id.INDENTDETAILID" + "\r\n" +
                              " and id.indentid         = i.indentid" + "\r\n" +
                              " and ir.MACHINEID        = m.MACHINEID" + "\r\n" +
                              " and m.WORKCENTERID      = w.WORKCENTERID" + "\r\n" +
                              " and w.DEPARTMENTID      = d.DEPARTMENTID" + "\r\n" +
                              " and w.CALENDARID        = c.CALENDARID" + "\r\n" +
                              " and c.DETAILDATE        = dt.d  " + "\r\n";
                    }

                    // Criteria are appended after the outer WHERE, so their columns use the outer
                    // aliases (i, ir, m, w, dt) and not those of Prod. PeriodFromDate and
                    // PeriodToDate both map to dt.d and limit the tally dates, while the same
                    // dates bound production inside Prod through the tokens.
                    Sql = ApplyDailyProductionEfficiencyReport(Sql, CriteriaDTO, LoginDTO);
                    Sql = ApplyDailyProductionEfficiencyReport(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);

                    // Token names are written without the leading colon that the SQL uses. The two
                    // arrays pair each name with its value by position, so their order must match.
                    string[] VarToChange = { "periodfromdate", "periodtodate", "replacefilter", "ouid" };
                    object[] GivenValueToVar = { fromdate, todate, filter, ou };
                    // Runs after the Apply calls, on the whole text. The date values land between
                    // the single quotes already written around their tokens, and filter lands
                    // unquoted, carrying its own leading and.
                    Sql = CommonFrame.ChangedByNamedParam(Sql, VarToChange, GivenValueToVar);
                    if (!Count) //if count is false
                    {
                        // Returns the requested page of rows; FirstNumber and MaxResult pass
                        // straight to the framework select.
                        return GenericFrameDAL.ExceuteSelectQuery<DailyProductionEfficiencyReportDTO>(Sql, LoginDTO, FirstNumber, MaxResult);
                    }
                    else
                    {
                        // The total is returned as a one-item list whose only item carries
                        // NumberOfRecords, so callers read the count from that item and not from
                        // the list length.
                        List<DailyProductionEfficiencyReportDTO> RecordList = new List<DailyProductionEfficiencyReportDTO>();
                        DailyProductionEfficiencyReportDTO RequisitionIssueDTO = new DailyProductionEfficiencyReportDTO();
                        int NumberOfRecords = GenericFrameDAL.TotalCountSql(Sql, LoginDTO, true);
                        RequisitionIssueDTO.NumberOfRecords = NumberOfRecords;
                        RecordList.Add(RequisitionIssueDTO);
                        return RecordList;
                    }
                }
                else
                {
                    // The CTE holds one row per date and indent detail whose indent spans that
                    // date, from EXPECTEDFIRSTDELIVERYDATE to EXPECTEDCOMPLETIONDATE.
                    // PerDayQuantity spreads PLANNEDQUANTITY over those inclusive days; for
                    // example, 100 planned with a datediff of 3 gives 100/4 = 25 per day.
                    // PendingQty is that share less Produced. ProductionPercent is Produced over
                    // the share times 100, rounded to two places. slno numbers each indent's rows
                    // by date. A zero span or zero share yields 0 instead of a division. Prod is
                    // applied per row for that exact date and detail, with :replacefilter inside
                    // it.
                    Sql = ";with cte as" + "\r\n" +
                          "(" + "\r\n" +
                          " select" + "\r\n" +
                          "  dt.d   PlanDate," + "\r\n" +
                          "row_number() over (partition  by  i.indentid  order by dt.d)  slno," + "\r\n" +
                          "w.SortOrder as WorkCenterOrder," + "\r\n" +
                          "  w.WORKCENTERCODE as WorkCenterCode ," + "\r\n" +
                          "  w.WORKCENTERNAME as WorkCenterName," + "\r\n" +
                          "  d.DEPARTMENTCODE as DepartmentCode," + "\r\n" +
                          "  d.DEPARTMENTNAME as DepartmentName," + "\r\n" +
                          "  i.indentid as IndentId ," + "\r\n" +
                          "  i.INDENTNUMBER as IndentNumber, " + "\r\n" +
                          "  i.EXPECTEDFIRSTDELIVERYDATE as ExpectedDeliveryDate, " + "\r\n" +
                          "  i.EXPECTEDCOMPLETIONDATE as ExpectedCompletionDate," + "\r\n" +
                          "  it.itemcode as ItemCode,it.itemname as ItemName,s.skucode as SKUCode,s.skuname as SKUName," + "\r\n" +
                          "  id.PLANNEDQUANTITY IndentQuantity," + "\r\n" +
                          " case when (datediff(d, i.EXPECTEDFIRSTDELIVERYDATE, i.EXPECTEDCOMPLETIONDATE)+1)  =0 then 0 else" + "\r\n" +
                          "  (id.PLANNEDQUANTITY/(datediff(d, i.EXPECTEDFIRSTDELIVERYDATE, i.EXPECTEDCOMPLETIONDATE)+1)) end  PerDayQuantity," + "\r\n" +
                          "  case when (datediff(d, i.EXPECTEDFIRSTDELIVERYDATE, i.EXPECTEDCOMPLETIONDATE)+1)  =0 then 0 else" + "\r\n" +
                          "(id.PLANNEDQUANTITY/(datediff(d, i.EXPECTEDFIRSTDELIVERYDATE, i.EXPECTEDCOMPLETIONDATE)+1)) - prod.Produced end as PendingQty," + "\r\n" +
                          "  prod.Produced as ProducedQuantity," + "\r\n" +
                          "  case when (id.PLANNEDQUANTITY/(datediff(d, i.EXPECTEDFIRSTDELIVERYDATE, i.EXPECTEDCOMPLETIONDATE)+1)) =0 then 0 else" + "\r\n" +
                          " round(prod.produced/(id.PLANNEDQUANTITY/(datediff(d, i.EXPECTEDFIRSTDELIVERYDATE, i.EXPECTEDCOMPLETIONDATE)+1)) *100 ,2) end ProductionPercent, " + "\r\n" +
                          "  prod.ReworkProduction ," + "\r\n" +
                          "  prod.GoodQuantity ,prod.RejectedQuantity  ,prod.ReworkQuantity  " + "\r\n" +
                          "from  " + "\r\n" +
                          "  datetally dt  " + "\r\n" +
                          "  left outer join TINDENT i on  (i.EXPECTEDFIRSTDELIVERYDATE <= dt.d" + "\r\n" +
                          "  and i.EXPECTEDCOMPLETIONDATE >= dt.d) " + "\r\n" +
                          "  left outer join TINDENTDETAIL id on (id.INDENTID = i.indentid )" + "\r\n" +
                          "  left outer join mbiztransactiontype biz on (biz.biztransactiontypeid = i.biztransactiontypeid )" + "\r\n" +
                          "  left outer join mitem it on (id.itemid = it.itemid)" + "\r\n" +
                          "  left outer join msku  s  on (id.skuid = s.skuid)" + "\r\n" +
                          "  outer apply    (" + "\r\n" +
                          "         select" + "\r\n" +
                          "   p.PRODUCTIONDATE ," + "\r\n" +
                          "   pd.INDENTDETAILID   ," + "\r\n" +
                          "   sum(case when p.type =0  then pd.productionQuantity else 0 end) Produced," + "\r\n" +
                          "sum(pd.goodquantity) GoodQuantity," + "\r\n" +
                          "   sum(pd.rejectedquantity) RejectedQuantity," + "\r\n" +
                          "sum(pd.ReworkQuantity) ReworkQuantity," + "\r\n" +
                          "   sum(case when p.type =1  then pd.productionQuantity else 0 end) ReworkProduction" + "\r\n" +
                          " from  " + "\r\n" +
                          "   TPRODUCTION p," + "\r\n" +
                          "   tproductiondetail PD" + "\r\n" +
                          " where" + "\r\n" +
                          "      p.productionid  = pd.PRODUCTIONID  " + "\r\n" +
                          "-- filter" + "\r\n" +
                          "  --and p.ouid            = -1" + "\r\n" +
                          "  --and p.WORKCENTERID    = -1  --if selected" + "\r\n" +
                          "      :replacefilter" + "\r\n" +
                          "  and p.productiondate   =  dt.d" + "\r\n" +
                          "  and pd.indentdetailid   = id.indentdetailid" + "\r\n" +
                          " group by" + "\r\n" +
                          "     p.PRODUCTIONDATE , pd.INDENTDETAILID" + "\r\n" +
                          ")  Prod   ," + "\r\n" +
                          "  MWORKCENTER w," + "\r\n" +
                          "  MDEPARTMENT d" + "\r\n" +
                          "where" + "\r\n" +
                          "     i.WORKCENTERID      = w.WORKCENTERID" + "\r\n" +
                          "   and biz.BIZTRANSACTIONCLASSID not in (-1399999858)" + "\r\n"+
                          "and w.DEPARTMENTID      = d.DEPARTMENTID " + "\r\n";
                    // Criteria must be appended here, while the CTE body is still open, so they
                    // land in its WHERE clause. After the closing parenthesis added next, aliases
                    // such as i, w and dt are out of scope. This text has no period tokens, so the
                    // dt.d criteria added here are the only date limit for this layout.
                    Sql = ApplyDailyPlanProductionEfficiencyReport(Sql, CriteriaDTO, LoginDTO);
                    Sql = ApplyDailyPlanProductionEfficiencyReport(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                    // Closes the CTE. The select appended next reads it twice: as a for the
                    // current row and, inside a cross apply, as ib. Through ib it sums
                    // PerDayQuantity and ProducedQuantity over every row of the same indent,
                    // across all its detail lines, dated up to and including a's date. These sums
                    // give CumulativeQuantity and CumulativeProduced.
                    Sql = Sql + ")" + "\r\n";
                    // Worked trace with decimal quantities for an indent with 100 planned, 25 per
                    // day, cumulative quantity 75, cumulative produced 40 and 15 produced today.
                    // Previous quantity is 75-25=50 and previous produced is 40-15=25, so
                    // CarryOver is 25 and ExcessShort is -25. Balance is 25-(-25)=50, and TodayQty
                    // is 50. EfficiencyPercent is 15/50*100=30. PlanfortheDay is the smaller of
                    // 25+25 and 100-40+15=75, which is 50. CummulativePending is 100-40=60. When
                    // the previous quantity is 0, Balance is the cumulative quantity.
                    Sql = Sql +"select  " + "\r\n"+
                          "a.PlanDate PlanDate , a.slno as SlNo," + "\r\n" +
                          "      a.WorkCenterCode ,a.WorkCenterName, a.WorkCenterOrder,a.departmentcode as DepartmentCode,a.departmentname as DepartmentName," + "\r\n" +
                          "      a.IndentNumber ,a.ItemCode,a.ItemName,a.SKUCode,a.SKUName," + "\r\n" +
                          "      isnull(a.producedquantity,0) as ProducedQuantity," + "\r\n" +
                          "      A.IndentQuantity,PerDayQuantity,ProductionPercent," + "\r\n" +
                          "      isnull(b.CumulativeQuantity,0) CumulativeQuantity  ,isnull(b.CumulativeProduced,0) CumulativeProduced, " + "\r\n" +
                          "      a.indentquantity - isnull(b.CumulativeProduced,0)  as CummulativePending," + "\r\n" +
                          "      isnull(b.CumulativeQuantity,0) - isnull(a.perdayquantity,0)  as CumulativePrevQuantity," + "\r\n" +
                          "      isnull(b.CumulativeProduced,0) - isnull(a.producedquantity,0)        as CumulativePrevProduced," + "\r\n" +
                          "      case when (b.CumulativeQuantity - a.perdayquantity)  > (\tisnull(b.CumulativeProduced,0) - isnull(a.producedquantity,0)   ) then" + "\r\n" +
                          "              (b.CumulativeQuantity - a.perdayquantity)   - \t(isnull(b.CumulativeProduced,0) - isnull(a.producedquantity,0)  )  " + "\r\n" +
                          "       else 0 end CarryOver," + "\r\n" +
                          " ( isnull(b.CumulativeProduced,0) - isnull(a.producedquantity,0) )-(isnull(b.CumulativeQuantity,0) - isnull(a.perdayquantity,0)) as ExcessShort, " + "\r\n" +
                          "    CASE WHEN ( " + "\r\n" +
                          "          isnull(b.CumulativeQuantity,0) - isnull(a.perdayquantity,0) = 0 ) " + "\r\n" +
                          "  THEN  isnull(b.CumulativeQuantity,0) else   " + "\r\n" +
                          "  A.PERDAYQUANTITY  - " + "\r\n" +
                          "  ( " + "\r\n" +
                          "  (isnull(b.CumulativeProduced,0) - isnull(a.producedquantity,0)) -(isnull(b.CumulativeQuantity,0) - isnull(a.perdayquantity,0)) " + "\r\n" +
                          "  ) " + "\r\n" +
                          "  END as Balance , " + "\r\n" +
                          "case when (" + "\r\n" +
                          "    CASE WHEN ( " + "\r\n" +
                          "    CASE WHEN ( " + "\r\n" +
                          "          isnull(b.CumulativeQuantity,0) - isnull(a.perdayquantity,0) = 0 ) " + "\r\n" +
                          "  THEN  isnull(b.CumulativeQuantity,0) else   " + "\r\n" +
                          "  A.PERDAYQUANTITY  - " + "\r\n" +
                          "  ( " + "\r\n" +
                          "  (isnull(b.CumulativeProduced,0) - isnull(a.producedquantity,0)) -(isnull(b.CumulativeQuantity,0) - isnull(a.perdayquantity,0)) " + "\r\n" +
                          "  ) " + "\r\n" +
                          "  END ) > 0 THEN " + "\r\n" +
                          "  CASE WHEN ( " + "\r\n" +
                          "          isnull(b.CumulativeQuantity,0) - isnull(a.perdayquantity,0) = 0 ) " + "\r\n" +
                          "  THEN  isnull(b.CumulativeQuantity,0) else   " + "\r\n" +
                          "  A.PERDAYQUANTITY  - " + "\r\n" +
                          "  ( " + "\r\n" +
                          "  (isnull(b.CumulativeProduced,0) - isnull(a.producedquantity,0)) -(isnull(b.CumulativeQuantity,0) - isnull(a.perdayquantity,0)) " + "\r\n" +
                          "  ) " + "\r\n" +
                          "  END  ELSE 0 END) =0 then 0" + "\r\n" +
                          "else " + "\r\n" +
                          "  isnull(a.producedquantity,0)/" + "\r\n" +
                          "    CASE WHEN ( " + "\r\n" +
                          "    CASE WHEN ( " + "\r\n" +
                          "          isnull(b.CumulativeQuantity,0) - isnull(a.perdayquantity,0) = 0 ) " + "\r\n" +
                          "  THEN  isnull(b.CumulativeQuantity,0) else   " + "\r\n" +
                          "  A.PERDAYQUANTITY  - " + "\r\n" +
                          "  ( " + "\r\n" +
                          "  (isnull(b.CumulativeProduced,0) - isnull(a.producedquantity,0)) -(isnull(b.CumulativeQuantity,0) - isnull(a.perdayquantity,0)) " + "\r\n" +
                          "  ) " + "\r\n" +
                          "  END ) > 0 THEN " + "\r\n" +
                          "  CASE WHEN ( " + "\r\n" +
                          "          isnull(b.CumulativeQuantity,0) - isnull(a.perdayquantity,0) = 0 ) " + "\r\n" +
                          "  THEN  isnull(b.CumulativeQuantity,0) else   " + "\r\n" +
                          "  A.PERDAYQUANTITY  - " + "\r\n" +
                          "  ( " + "\r\n" +
                          "  (isnull(b.CumulativeProduced,0) - isnull(a.producedquantity,0)) -(isnull(b.CumulativeQuantity,0) - isnull(a.perdayquantity,0)) " + "\r\n" +
                          "  ) " + "\r\n" +
                          "  END  ELSE 0 END *100  End EfficiencyPercent ," + "\r\n" +
                          "    CASE WHEN ( " + "\r\n" +
                          "          isnull(b.CumulativeQuantity,0) - isnull(a.perdayquantity,0) = 0 ) " + "\r\n" +
                          "  THEN  isnull(b.CumulativeQuantity,0) else   " + "\r\n" +
                          "  A.PERDAYQUANTITY  - " + "\r\n" +
                          "  ( " + "\r\n" +
                          "  (isnull(b.CumulativeProduced,0) - isnull(a.producedquantity,0)) -(isnull(b.CumulativeQuantity,0) - isnull(a.perdayquantity,0)) " + "\r\n" +
                          "  ) " + "\r\n" +
                          "  END as Balance , " + "\r\n" +
                          "    CASE WHEN ( " + "\r\n" +
                          "    CASE WHEN ( " + "\r\n" +
                          "          isnull(b.CumulativeQuantity,0) - isnull(a.perdayquantity,0) = 0 ) " + "\r\n" +
                          "  THEN  isnull(b.CumulativeQuantity,0) else   " + "\r\n" +
                          "  A.PERDAYQUANTITY  - " + "\r\n" +
                          "  ( " + "\r\n" +
                          "  (isnull(b.CumulativeProduced,0) - isnull(a.producedquantity,0)) -(isnull(b.CumulativeQuantity,0) - isnull(a.perdayquantity,0)) " + "\r\n" +
                          "  ) " + "\r\n" +
                          "  END ) > 0 THEN " + "\r\n" +
                          "  CASE WHEN ( " + "\r\n" +
                          "          isnull(b.CumulativeQuantity,0) - isnull(a.perdayquantity,0) = 0 ) " + "\r\n" +
                          "  THEN  isnull(b.CumulativeQuantity,0) else   " + "\r\n" +
                          "  A.PERDAYQUANTITY  - " + "\r\n" +
                          "  ( " + "\r\n" +
                          "  (isnull(b.CumulativeProduced,0) - isnull(a.producedquantity,0)) -(isnull(b.CumulativeQuantity,0) - isnull(a.perdayquantity,0)) " + "\r\n" +
                          "  ) " + "\r\n" +
                          "  END  ELSE 0 END as TodayQty, " + "\r\n" +
                          "       -- when perday + carryover > overall balance --  use balance " + "\r\n" +
                          "       case when a.perdayquantity  + " + "\r\n" +
                          "          (case when (isnull(b.CumulativeQuantity,0) - a.perdayquantity)  > (\tisnull(b.CumulativeProduced,0) - isnull(a.producedquantity,0)   ) then" + "\r\n" +
                          "              (isnull(b.CumulativeQuantity,0) - a.perdayquantity)   - \t(isnull(b.CumulativeProduced,0) - isnull(a.producedquantity,0)  )  " + "\r\n" +
                          "       else 0 end) >  (a.indentquantity - isnull(b.CumulativeProduced,0) + isnull(a.producedquantity,0) )    then" + "\r\n" +
                          "        (a.indentquantity - isnull(b.CumulativeProduced,0) + isnull(a.producedquantity,0) )   " + "\r\n" +
                          "    else " + "\r\n" +
                          "         a.perdayquantity  + " + "\r\n" +
                          "         (case when (isnull(b.CumulativeQuantity,0) - a.perdayquantity)  > (\tisnull(b.CumulativeProduced,0) - isnull(a.producedquantity,0)   ) then" + "\r\n" +
                          "             (isnull(b.CumulativeQuantity,0)- a.perdayquantity)   - \t(isnull(b.CumulativeProduced,0) - isnull(a.producedquantity,0)  ) " + "\r\n" +
                          "      else 0 end)   " + "\r\n" +
                          "    end    PlanfortheDay\t   " + "\r\n" +
                          " from" + "\r\n" +
                          "   cte a" + "\r\n" +
                          "   cross apply(" + "\r\n" +
                          "     select  " + "\r\n" +
                          "   sum(ib.perdayquantity)  CumulativeQuantity," + "\r\n" +
                          "        sum(ib.ProducedQuantity)  CumulativeProduced" + "\r\n" +
                          "     from" + "\r\n" +
                          "       cte ib" + "\r\n" +
                          "     where" + "\r\n" +
                          "  a.indentid =  ib.indentid" + "\r\n" +
                          "  and ib.PlanDate <= a.PlanDate" + "\r\n" +
                          "    ) b" + "\r\n";


                    // The text built for this layout contains :replacefilter but no period tokens,
                    // so of these values only filter has a place to go.
                    string[] VarToChange = { "periodfromdate", "periodtodate", "replacefilter", "ouid" };
                    object[] GivenValueToVar = { fromdate, todate, filter, ou };
                    Sql = CommonFrame.ChangedByNamedParam(Sql, VarToChange, GivenValueToVar);
                    if (!Count) //if count is false
                    {
                        // This layout is fetched with -1 for both window values, and FirstNumber
                        // and MaxResult are not used.
                        return GenericFrameDAL.ExceuteSelectQuery<DailyProductionEfficiencyReportDTO>(Sql, LoginDTO, -1, -1);
                    }
                    else
                    {
                        // No count query is run for this layout; the single returned item always
                        // reports 0 records.
                        List<DailyProductionEfficiencyReportDTO> RecordList = new List<DailyProductionEfficiencyReportDTO>();
                        DailyProductionEfficiencyReportDTO list = new DailyProductionEfficiencyReportDTO();
                        int NumberOfRecords = 0;
                        list.NumberOfRecords = NumberOfRecords;
                        RecordList.Add(list);
                        return RecordList;
                    }
                }
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                GenericFrameDAL = null;
                CommonFrame = null;
            }

        }

        /// <summary>
        /// This Method is used to Apply the search criteria 
        /// </summary>
        /// <param name="Sql">an string object contains the exsisting Sql</param>
        /// <param name="CriteriaDTO">an object contains the CriteriaDTO</param> 
        /// <param name="LoginDTO">an object contains the Login Details</param>
        /// <returns>an string contains updated Sql</returns>
        public string ApplyDailyProductionEfficiencyReport(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Adds criteria to the per-machine (Type 0) statement. Each pair maps a criteria name
            // to an outer alias of that statement: i for the indent, ir for the planned resource,
            // m for the machine, w for the work centre and dt for the date tally. Renaming an
            // alias in the report SQL therefore needs the same change here.
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {
                // Null criteria return the SQL as given, which lets the second call pass the
                // login's user criteria without a null check.
                if (CriteriaDTO != null)
                {
                    string[,] Criteria = {
                                          {"OUId","i.OUID"},
                                          {"MachineId","ir.MACHINEID"},
                                          {"WorkCenterId","m.WORKCENTERID"},
                                          {"DepartmentId","w.DEPARTMENTID"},
                                          {"IndentId","i.indentid"},
                                          {"PeriodFromDate","dt.d"},
                                          {"PeriodToDate","dt.d"}
                                           };
                    // Both period names map to the same column, dt.d, so they filter the tally
                    // dates of the outer query and not the production dates inside Prod.
                    Sql = CommonFunctionFrameDAL.ApplyCriteria(Sql, Criteria, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// This Method is used to Apply the search criteria 
        /// </summary>
        /// <param name="Sql">an string object contains the exsisting Sql</param>
        /// <param name="CriteriaDTO">an object contains the CriteriaDTO</param> 
        /// <param name="LoginDTO">an object contains the Login Details</param>
        /// <returns>an string contains updated Sql</returns>
        public string ApplyDailyPlanProductionEfficiencyReport(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Adds criteria to the per-indent (Type 1) CTE body before it is closed. Unlike the
            // Type 0 mapping, it takes the work centre from i.WORKCENTERID and has no MachineId
            // entry, because the CTE joins no machine or resource table.
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {
                // Null criteria return the SQL unchanged, so the second call with the login's user
                // criteria needs no check.
                if (CriteriaDTO != null)
                {
                    string[,] Criteria = {
                                          {"OUId","i.OUID"},
                                          {"WorkCenterId","i.WORKCENTERID"},
                                          {"DepartmentId","w.DEPARTMENTID"},
                                          {"IndentId","i.indentid"},
                                          {"PeriodFromDate","dt.d"},
                                          {"PeriodToDate","dt.d"}
                                           };
                    // The returned text still lacks the CTE's closing parenthesis, which the
                    // caller adds right after both Apply calls.
                    Sql = CommonFunctionFrameDAL.ApplyCriteria(Sql, Criteria, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }
        #endregion
    }
}
