/*
 * Builds three production reports as raw SQL text, runs each on the NHibernate lazy-loading data
 * layer and returns the rows as report DTOs: rejection and rework lines with cost, item-wise work
 * order status, and store stock set against planning quantities. Each Get method reads a few
 * values from the first criteria section and builds a base SELECT. It then passes the text twice
 * through its matching Apply method, first with the request criteria and then with the logged-in
 * user's criteria. Finally it appends ordering, substitutes the named parameters into the text and
 * runs the query with paging. Helper objects are created per call and shared by nothing else.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalraVia.DTO.Production;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Omu.ValueInjecter;
using System.Data.SqlClient;


namespace TalraVia.CustomCode.Production
{
    public partial class ProductionDAL : IProductionDAL
    {
        #region InhouseWithAssemblyPPMReport
        /// <summary>
        /// Returns one row per production detail and resource with item, shift, process, reason,
        /// inspector and standard cost data. The ReasonType criterion decides which quantity must
        /// be non-zero: "1" selects rework rows, and anything else keeps rejected rows. When Count
        /// is true, the query is built but never run, and a single placeholder row is returned.
        /// </summary>
        public List<InhouseWithAssemblyPPMReportDTD> GetInhouseWithAssemblyPPMReport(int FirstNumber, int MaxResult,
                                                                         CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Declared outside the try so the finally block can clear it even when an exception is
            // thrown before it is constructed.
            IGenericLazyLoadingFrameDAL NLHIGeneric = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string SqlQuery = "";
                string fromepoch = "";
                string toepoch = "";
                string Ouid = "";
                // Defaults to "0", so a request without a ReasonType criterion filters on rejected
                // quantity.
                string BizTransactionTypeId = "0";
                if (CriteriaDTO == null)
                    throw new NotFoundException(ExceptionMessages.UNID0077);

                // Only the first criteria section is scanned, so SectionCriteriaList must hold at
                // least one section or the index throws. Field names are compared in lower case,
                // so "PeriodFromDate" and "periodfromdate" both match. If a field repeats, the
                // last occurrence wins.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {
                    // The period values arrive as epoch numbers. Convert.ToInt64 throws on a
                    // non-numeric value. The converted date is formatted as two-digit day,
                    // abbreviated month name and four-digit year, and the month name follows the
                    // current culture.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodfromdate")
                        fromepoch = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd/MMM/yyyy");
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
                        toepoch = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd/MMM/yyyy");
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "OUId".ToLower())
                        Ouid = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    // Kept as a string because it is compared against "0" and "1" below and is
                    // also passed as a parameter value.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ReasonType".ToLower())
                        BizTransactionTypeId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                }


                // Created only after the criteria have been validated, so a missing CriteriaDTO
                // throws before any data-layer object exists.
                NLHIGeneric = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // The OUTER APPLY picks at most one standard-cost row for the item and SKU whose
                // date range covers the production date. With no such row, the cost columns are
                // NULL. The comma-joined tables are tied in by equality conditions in WHERE, so a
                // detail without a resource, machine, employee, shift or transaction type row
                // drops out despite the left joins. The three CASE columns take the first id that
                // is not -1, in the order resource, machine, employee. For example, with
                // resourceid -1 and machineid 7, the machine type is used. TotalCost is unit cost
                // times rejected quantity, so 2.5 × 4 gives 10.
                SqlQuery = "select  \r\n"
    + "               a.PRODUCTIONNUMBER as ProductionNumber, \r\n"
    + "               a.PRODUCTIONDATE as ProductionDate, \r\n"
    + "               a.SHIFTID as ShiftId, \r\n"
    + "               sf.SHIFTCODE as ShiftCode, \r\n"
    + "               sf.SHIFTDESCRIPTION as ShiftDescription, \r\n"
    + "               pro.PROCESSCODE as ProcessCode, \r\n"
    + "               pro.PROCESSNAME as ProcessName, \r\n"
    + "               b.itemid as ItemId, \r\n"
    + "               t.ITEMCODE as ItemCode, \r\n"
    + "               t.ITEMNAME as ItemName, \r\n"
    + "               b.GoodQuantity as GoodQuantity,\r\n"
    + "               b.REJECTEDQUANTITY as RejectedQty, \r\n"
    + "               b.reworkquantity as ReworkQuantity,\r\n"
    + "               '' as ComponentId, \r\n"
    + "               c.MACHINEID as MachineId, \r\n"
    + "               m.MACHINECODE as MachineCode, \r\n"
    + "               m.MACHINENAME as MachineName, \r\n"
    + "               case  \r\n"
    + "                       when c.resourceid <>-1 then rt.ResourceTypeId \r\n"
    + "                       when c.machineid  <>-1 then mt.machinetypeid \r\n"
    + "                       when c.EmployeeID  <>-1 then et.gcmid \r\n"
    + "                       else -1 end as ResourceTypeId, \r\n"
    + "               case \r\n"
    + "                       when c.resourceid <>-1 then rt.ResourceTypeCode  \r\n"
    + "                       when c.machineid  <>-1 then mt.machinetypecode  \r\n"
    + "                       when c.EmployeeID  <>-1 then et.gcmcode  \r\n"
    + "                       else 'None' end as ResourceTypeCode, \r\n"
    + "               case  \r\n"
    + "                       when c.resourceid <>-1 then rt.resourcetypename  \r\n"
    + "                       when c.machineid  <>-1 then mt.machinetypename  \r\n"
    + "                       when c.EmployeeID  <>-1 then et.gcmname  \r\n"
    + "                       else 'None' end as ResourceTypeName, \r\n"
    + "               a.INCHARGEID  as InchargeId, \r\n"
    + "               incharge.EMPLOYEECODE as SupplierCode, \r\n"
    + "               incharge.EMPLOYEENAME as SupplierName, \r\n"
    + "               f.REASONCODE as ReasonCode, \r\n"
    + "               f.REASONNAME as ReasonName, \r\n"
    + "               f.REMARKS as ReasonRemarks, \r\n"
    + "               insp.USERCODE as InspectorCode, \r\n"
    + "               insp.USERNAME as InspectorName, \r\n"
    + "               '*'  as Inward,            \r\n"
    + "               case when biz.BIZTRANSACTIONCLASSID in (-1399999911) then '*' else '' end as Inprocess,\r\n"
    + "               ''  as Final, \r\n"
    + "               g.TOTALCOST as CostPerNumber, \r\n"
    + "               g.TOTALCOST*b.REJECTEDQUANTITY as TotalCost, \r\n"
    + "               g.TOTALCOST*b.reworkquantity as ReworkTotalCost,\r\n"
    + "               '' as Remarks \r\n"
    + "               ,rety.RESOURCENATURE as ResourceNature \r\n"
    + "               ,case  \r\n"
    + "                        when rety.RESOURCENATURE =0 then 'Machine' \r\n"
    + "                        when rety.RESOURCENATURE =1 then 'Employee' \r\n"
    + "                        when rety.RESOURCENATURE =2 then 'Others' \r\n"
    + "                        else 'Asset' end as ResourceNatureName, \r\n"
    + "                de.EMPLOYEECODE as EmployeeCode,\r\n"
    + "                de.EMPLOYEENAME as EmployeeName\r\n"
    + "               from \r\n"
    + "               TPRODUCTION a \r\n"
    + "               left outer join TPRODUCTIONDETAIL b on (a.PRODUCTIONID=b.PRODUCTIONID) \r\n"
    + "                                         outer apply(select TOP(1) c.* from MPRODUCTCOST c where    \r\n" +
                                                              "						 c.ITEMID=b.ITEMID and  c.TYPE = 0 \r\n" +//cost type is zero for standard cost
                                                              "             			         and c.SKUID=b.SKUID \r\n" +//ProuctCost record is based on itemid and skuid
                                                              "                                         AND c.Fromdate<= a.PRODUCTIONDATE \r\n" +
                                                              "                                         AND c.ToDate >=a.PRODUCTIONDATE) g \r\n" +////to get cost for specific production date
                                                              "               left outer join TINSPECTION d on ( b.PRODUCTIONDETAILID=d.LOADHEADEROBJECTID)   \r\n"
    + "               left outer join muser insp on (insp.CREATEDBYID  =d.CREATEDBYID)  \r\n"
    + "               left outer join TITEMREASON e on ( e.OBJECTHEADERID =a.PRODUCTIONID  and e.OBJECTHEADERTYPEID =-1399999705 and b.PRODUCTIONDETAILID=e.OBJECTID) \r\n"
    + "               left outer join MREASON f on(e.REASONID=f.REASONID ) \r\n"
    + "               left outer join mgcm retype on(f.REASONTYPEID=retype.GCMID ) \r\n"
    + "               left outer join MITEM t on (b.itemid =t.itemid) \r\n"
    + "               left outer join MEMPLOYEE incharge on (incharge.EMPLOYEEID  =a.INCHARGEID) \r\n"
    + "               left outer join TPRODUCTIONRESOURCE c on (b.PRODUCTIONDETAILID =c.PRODUCTIONDETAILID) \r\n"
    + "               left outer join MRESOURCETYPE rety on ( c.RESOURCETYPEID=rety.RESOURCETYPEID) \r\n"
    + "               left outer join MPROCESS p on ( c.PRODUCTIONPROCESSID=p.PROCESSID) \r\n"
    + "               LEFT outer join TINDENTDETAIL Indd on(Indd.INDENTDETAILID = b.INDENTDETAILID)\r\n"
    + "               left outer join TINDENT ind on(ind.INDENTID = Indd.INDENTID)\r\n"
    + "               left outer join MPROCESS pro on(ind.processid= pro.PROCESSID),\r\n"

    + "               MSHIFT sf, \r\n"
    + "               MMACHINE m, \r\n"
    + "               MRESOURCE rc, \r\n"
    + "               MRESOURCETYPE rt, \r\n"
    + "               mmachinetype mt, \r\n"
    + "               memployee de, \r\n"
    + "               mgcm et, \r\n"
    + "               MBIZTRANSACTIONTYPE biz \r\n"
    + "               where  1=1  \r\n"
    + "                and a.SHIFTID=sf.SHIFTID \r\n"
    + "                and c.MACHINEID=m.MACHINEID \r\n"
    + "                and m.machinetypeid=mt.machinetypeid \r\n"
    + "                and c.RESOURCEID=rc.RESOURCEID \r\n"
    + "                and c.RESOURCETYPEID=rt.RESOURCETYPEID \r\n"
    + "                and c.EMPLOYEEID=de.EMPLOYEEID \r\n"
    + "                and a.BIZTRANSACTIONTYPEID=biz.BIZTRANSACTIONTYPEID \r\n"
    + "                and de.worktypeid=et.gcmid \r\n"
    + (BizTransactionTypeId == "1" ? "" : "                and b.REJECTEDQUANTITY<>0 \r\n");

                // Both passes run while the text still ends with WHERE conditions, before GROUP BY
                // and ORDER BY are added. Moving these calls below those appends would put
                // criteria text after the grouping. The second pass uses the login's own criteria,
                // which may be null; the Apply method then returns the text unchanged.
                SqlQuery = ApplyInhouseWithAssemblyPPMReport(SqlQuery, CriteriaDTO, LoginDTO);
                SqlQuery = ApplyInhouseWithAssemblyPPMReport(SqlQuery, LoginDTO.UserCriteriaDTO, LoginDTO);

                // The appended conditions start with "and" and rely on the WHERE clause already
                // being open. A value other than "0" or "1" adds nothing here, so only the
                // rejected-quantity filter from the base text applies.
                if (BizTransactionTypeId == "0")
                {
                    SqlQuery += "and b.REJECTEDQUANTITY<>0\r\n";
                }
                else if (BizTransactionTypeId == "1")
                {
                    SqlQuery += "and b.reworkquantity<>0\r\n";
                }

                // Names and values are matched by position, so both arrays must keep the same
                // order and length. The dates are passed as the formatted strings built above, not
                // as DateTime values.
                string[] ParaNames = new string[] { "ouid", "periodfromdate", "periodtodate", "reasontype" };
                object[] Values = new object[] { Ouid, fromepoch, toepoch,BizTransactionTypeId };

              
                // The select has no aggregates, so this GROUP BY collapses identical rows produced
                // by the joins, such as several inspection rows by the same creator for one
                // detail. Every non-literal select expression, including each CASE exactly as
                // written in SELECT, must appear here. A column added to SELECT without being
                // added here makes SQL Server reject the query.
                SqlQuery +="group by a.PRODUCTIONNUMBER,a.PRODUCTIONDATE ,a.SHIFTID ,sf.SHIFTCODE ,sf.SHIFTDESCRIPTION ,pro.PROCESSCODE , pro.PROCESSNAME ,b.itemid ,t.ITEMCODE ,t.ITEMNAME ,b.REJECTEDQUANTITY,c.MACHINEID ,m.MACHINECODE, m.MACHINENAME ,\r\n"; 
                SqlQuery += "case  when c.resourceid <>-1 then rt.ResourceTypeId when c.machineid  <>-1 then mt.machinetypeid when c.EmployeeID  <>-1 then et.gcmid else -1 end ,\r\n"; 
                SqlQuery += "case when c.resourceid <>-1 then rt.ResourceTypeCode  when c.machineid  <>-1 then mt.machinetypecode  when c.EmployeeID  <>-1 then et.gcmcode  else 'None' end ,\r\n"; 
                SqlQuery += "case when c.resourceid <>-1 then rt.resourcetypename  when c.machineid  <>-1 then mt.machinetypename  when c.EmployeeID  <>-1 then et.gcmname  else 'None' end , a.INCHARGEID ,incharge.EMPLOYEECODE ,incharge.EMPLOYEENAME ,\r\n"; 
                SqlQuery += " f.REASONCODE ,f.REASONNAME ,f.REMARKS ,insp.USERCODE ,insp.USERNAME ,g.TOTALCOST ,g.TOTALCOST*b.REJECTEDQUANTITY ,rety.RESOURCENATURE ,case  when rety.RESOURCENATURE =0 then 'Machine' when rety.RESOURCENATURE =1 then 'Employee' when rety.RESOURCENATURE =2 then 'Others' else 'Asset' end,case when biz.BIZTRANSACTIONCLASSID in (-1399999911) then '*' else '' end,de.EMPLOYEECODE,de.EMPLOYEENAME,b.GoodQuantity,b.reworkquantity\r\n";

               // Orders by date, shift code, then item code, so the FirstNumber/MaxResult paging
               // walks the rows in a fixed sequence.
               SqlQuery += "order by a.PRODUCTIONDATE,sf.SHIFTCODE,t.ITEMCODE\r\n";
               // Substitution runs last, after every piece of text, including the criteria passes,
               // has been appended.
               SqlQuery = CommonFunctionFrameDAL.ChangedByNamedParam(SqlQuery, ParaNames, Values);
                if (!Count)
                    return NLHIGeneric.ExceuteSelectQuerySameSession<InhouseWithAssemblyPPMReportDTD>(SqlQuery, LoginDTO, FirstNumber, MaxResult, null);
                else
                {
                    // In the count branch, the query text built above is not executed. The caller
                    // receives a single DTO whose NumberOfRecords is 0.
                    List<InhouseWithAssemblyPPMReportDTD> PDO = new List<InhouseWithAssemblyPPMReportDTD>();
                    InhouseWithAssemblyPPMReportDTD PD = new InhouseWithAssemblyPPMReportDTD();
                    long Cnt = 0;
                    PD.NumberOfRecords = Cnt;
                    PDO.Add(PD);
                    return PDO;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                // Clearing the locals only drops references; no Dispose or session close is called
                // here.
                NLHIGeneric = null;
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Translates criteria field names into columns of the PPM query, so the aliases used here
        /// (a, b, biz) must exist in that query. PeriodFromDate and PeriodToDate both map to
        /// a.PRODUCTIONDATE, so the period bounds the production date. A null CriteriaDTO, as
        /// happens when the login carries no user criteria, returns the SQL unchanged.
        /// </summary>
        public string ApplyInhouseWithAssemblyPPMReport(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Each row pairs a criteria field name on the left with the SQL column
                    // expression it filters on the right.
                    string[,] MappingField = {
                                                 { "OUId","a.OUID"},
                                                 { "BIZTransactionTypeId","a.BIZTransactionTypeId"},
                                                 { "BIZTransactionId","biz.BIZTransactionId"},
                                                 { "BIZTransactionClassId","biz.BIZTransactionClassId"},
                                                 { "BIZTransactionSubClassId","biz.BIZTransactionSubClassId"},
                                                 {"ItemId","b.ITEMID"},
                                                 { "SKUId","b.skuid"},
                                                 { "PeriodFromDate","a.PRODUCTIONDATE"},
                                                 { "PeriodToDate","a.PRODUCTIONDATE" }
                                               };
                    Sql = ICommonFunctionFrameDAL.ApplyCriteria(Sql, MappingField, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                ICommonFunctionFrameDAL = null;
            }
        }
        #endregion

        #region ItemWiseWOStatusReport
        /// <summary>
        /// Lists posted indent detail rows with their item, SKU and process, along with the
        /// planned, produced, quality, movement and allotment quantities. Only CombineIndentId is
        /// mapped as a filter. When Count is true, the query is built but not run, and one
        /// placeholder row with NumberOfRecords 0 is returned.
        /// </summary>
        public List<ItemWiseWOStatusReportDTO> GetItemWiseWOStatusReport(int FirstNumber, int MaxResult,
                                                                         CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL NLHIGeneric = null;
            try
            {
                string SqlQuery = "";
               
                string Ouid = "";

                if (CriteriaDTO == null)
                    throw new NotFoundException(ExceptionMessages.UNID0077);

              
                // As in the other reports, only the first criteria section is read, so at least
                // one section must exist.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {
                   

                   if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "OUId".ToLower())
                        Ouid = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                }


              
                NLHIGeneric = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // All four tables are joined by equality in WHERE, so a posted indent detail
                // without a matching item, SKU or process row is left out of the report.
                SqlQuery = "SELECT  \r\n"
                    + "               a.indentdetailid         AS IndentDetailId, \r\n"
                    + "               a.indentid               AS IndentId, \r\n"
                    + "               a.indentnumber           AS IndentNumber, \r\n"
                    + "               a.combineindentid        AS CombineIndentId, \r\n"
                    + "               a.itemid                 AS ItemId, \r\n"
                    + "               b.itemcode               AS ItemCode, \r\n"
                    + "               b.itemname               AS ItemName, \r\n"
                    + "               a.skuid                  AS SKUId, \r\n"
                    + "               c.skucode                AS SKUCode, \r\n"
                    + "               c.skuname                AS SKUName, \r\n"
                    + "               a.processid              AS ProcessId, \r\n"
                    + "               p.processcode            AS ProcessCode, \r\n"
                    + "               p.processname            AS ProcessName, \r\n"
                    + "               a.routingdetailslno      AS RoutingDetailSlNo, \r\n"
                    + "               a.planned                AS Planned, \r\n"
                    + "               a.produced               AS Produced, \r\n"
                    + "               a.goodquantity           AS GoodQuantity, \r\n"
                    + "               a.rejectedquantity       AS RejectedQuantity, \r\n"
                    + "               a.reworkquantity         AS ReworkQuantity, \r\n"
                    + "               a.otherquantity          AS OtherQuantity, \r\n"
                    + "               a.excessshortagequantity AS ExcessShortageQuantity, \r\n"
                    + "               a.inputpackquantity      AS InputPackQuantity, \r\n"
                    + "               a.mmreceived             AS MMReceived, \r\n"
                    + "               a.mmsent                 AS MMSent, \r\n"
                    + "               a.availabletowork        AS AvailableToWork, \r\n"
                    + "               a.wipstock               AS WIPStock, \r\n"
                    + "               a.allotedgoodquantity    AS AllotedGoodQuantity, \r\n"
                    + "               a.allotedreworkquantity  AS AllotedReworkQuantity \r\n"
                    + "             FROM   \r\n"
                    + "               tpostedindentdetail a, \r\n"
                    + "               mitem b, \r\n"
                    + "               msku c, \r\n"
                    + "               mprocess p \r\n"
                    + "             WHERE  a.itemid = b.itemid \r\n"
                    + "               AND a.skuid = c.skuid \r\n"
                    + "               AND a.processid = p.processid\r\n";

                // The request criteria are applied first, then the login's criteria. Both passes
                // run before ORDER BY is appended.
                SqlQuery = ApplyGetItemWiseWOStatusReport(SqlQuery, CriteriaDTO, LoginDTO);
                SqlQuery = ApplyGetItemWiseWOStatusReport(SqlQuery, LoginDTO.UserCriteriaDTO, LoginDTO);
              
                string[] ParaNames = new string[] { "ouid" };
                // The value bound to "ouid" is the login's WorkOUId.
                object[] Values = new object[] { LoginDTO.WorkOUId };

                // Orders by indent, then detail, then combined indent, so that paging returns rows
                // in a fixed order.
                SqlQuery += "order by a.indentid,a.INDENTDETAILID,a.COMBINEINDENTID \r\n";
                SqlQuery = CommonFunctionFrameDAL.ChangedByNamedParam(SqlQuery, ParaNames, Values);

                // FirstNumber and MaxResult are handed to the data layer as the paging window.
                if (!Count)
                    return NLHIGeneric.ExceuteSelectQuery<ItemWiseWOStatusReportDTO>(SqlQuery, LoginDTO, FirstNumber, MaxResult, null);
                else
                {
                    List<ItemWiseWOStatusReportDTO> PDO = new List<ItemWiseWOStatusReportDTO>();
                    ItemWiseWOStatusReportDTO PD = new ItemWiseWOStatusReportDTO();
                    long Cnt = 0;
                    PD.NumberOfRecords = Cnt;
                    PDO.Add(PD);
                    return PDO;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                NLHIGeneric = null;
            }
        }
        /// <summary>
        /// Only CombineIndentId has a column mapping in this report. A null CriteriaDTO returns the
        /// SQL as passed in.
        /// </summary>
        public string ApplyGetItemWiseWOStatusReport(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] MappingField = {
                                                 { "CombineIndentId","a.CombineIndentId"}
                                                
                                               };
                    Sql = ICommonFunctionFrameDAL.ApplyCriteria(Sql, MappingField, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                ICommonFunctionFrameDAL = null;
            }
        }
        #endregion

        #region ProductionStockPlanningReport
        /// <summary>
        /// Returns one row per store stock position with item MRP rate and stock value. Document
        /// quantities summed for the requested period are attached, and each is also multiplied by
        /// the MRP rate. When Count is true, the query is built but not run, and one placeholder
        /// row with NumberOfRecords 0 is returned.
        /// </summary>
        public List<ProductionPlanningReportDTO> GetProductionStockPlanningReport(int FirstNumber, int MaxResult,
                                                                         CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL NLHIGeneric = null;
            try
            {
                string SqlQuery = "";

                string Ouid = "";
                string fromepoch = "";
                string toepoch = "";

                if (CriteriaDTO == null)
                    throw new NotFoundException(ExceptionMessages.UNID0077);


                // Reads the OU and the period bounds from the first section. The period bounds
                // become dd/MMM/yyyy strings for the date placeholders in the subquery.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "OUId".ToLower())
                        Ouid = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodfromdate")
                        fromepoch = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd/MMM/yyyy");
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
                        toepoch = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd/MMM/yyyy");
                }


                NLHIGeneric = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // The subquery groups document detail by date, party branch, item, SKU, party, UOM
                // and remarks. It picks a quantity field per transaction class through the CASE
                // lists. PlanNetRequirement sums pending SO plus add-or-less for one class only,
                // so pending 40 and add-or-less -5 give 35. One stock row can repeat once per
                // matching subquery group, for example once per document date or party. ISNULL
                // turns missing subquery values into 0, so a quantity of 3 at MRP rate 10 gives an
                // SOValue of 30, and no match gives 0. The WHERE equalities on b require a stock
                // position, so stores without stock produce no rows.
                SqlQuery = "select \r\n" 
                + "              a.storeid as StoreId, \r\n"
                + "              a.storecode as StoreCode,  \r\n"
                + "              a.storename as StoreName, \r\n"
                + "              c.itemid as ItemId, \r\n"
                + "              c.itemcode as ItemCode, \r\n"
                + "              c.itemname as ItemName, \r\n"
                + "              d.skuid as SKUId, \r\n"
                + "              d.skucode as SKUCode, \r\n"
                + "              d.skuname as SKUName, \r\n"
                + "              c.MRPRATE as ItemMRPRate, \r\n"
                + "              b.QUANTITY  StoreStockQuantity, \r\n"
                + "              b.QUANTITY * c.MRPRATE as StockValue, \r\n"
                + "              isnull(mm.SOQuantity,0) SOQuantity, \r\n"
                + "              isnull(mm.SOQuantity,0)* c.MRPRATE  as SOValue, \r\n"
                + "              isnull(mm.DCQuantity,0) DCQuantity, \r\n"
                + "              isnull(mm.DCQuantity,0) * c.MRPRATE  as DCValue,\r\n"
                + "              isnull(mm.ManualPlanQuantity,0) ManualPlanQuantity, \r\n"
                + "              isnull(mm.ManualPlanQuantity,0)* c.MRPRATE as ManualPlanCalculateValue, \r\n"
                + "              isnull(mm.PlanPendingSOQuantity,0) PlanPendingSOQuantity, \r\n"
                + "              isnull(mm.PlanPendingSOQuantity,0) * c.MRPRATE as PendingSOValue,\r\n"
                + "              isnull(mm.PlanAddOrLess,0) PlanAddOrLessQty, \r\n"
                + "              isnull(mm.PlanAddOrLess,0)* c.MRPRATE as PlanAddOrLessValue, \r\n"
                + "              isnull(mm.PlanNetRequirement,0) ProductionPlanNetRequirement, \r\n"
                + "              isnull(mm.PlanNetRequirement,0)* c.MRPRATE as  ProductionPlanNetRequirementValue, \r\n"
                + "              isnull(mm.PlanQuantity,0) PlanQuantity, \r\n"
                + "              isnull(mm.PLANSOH,0)  PlanSOH, \r\n"
                + "              isnull(mm.PlanScheduleReceipt,0)  PlanScheduleReceipt, \r\n"
                + "              mm.DetailRemarks as DetailRemarks \r\n"
                + "              ,mm.documentdate as DocumentDate\r\n"
                + "              ,mm.PARTYCODE as PartyCode\r\n"
                + "              ,mm.PARTYNAME as PartyName\r\n"
                + "              ,mm.UOMCODE as UOMCode\r\n"

                + "              from  \r\n"
                + "              mstore a  \r\n"
                + "              left outer join TSTOCKPOSITION b on (a.storeid= b.storeid) \r\n"

                + "              left outer join ( \r\n"
                + "                select ia.documentdate,\r\n"
                + "                    ia.Partybranchid,ib.itemid,ib.skuid,ip.PARtyid,ip.PARTYCODE,ip.PARTYNAME,iu.UOMCODE, \r\n"
                + "                    -- Sales order Class \r\n"
                + "                    sum(case when ic.BIZTRANSACTIONCLASSID in (-1799999905) then ib.actualquantity else 0 end ) SOQuantity, \r\n"
                + "                    -- DC Class  \r\n"
                + "                    sum(case when ic.BIZTRANSACTIONCLASSID in (-1799999902) then ib.actualquantity else 0 end ) DCQuantity, \r\n"
                + "                    -- Indent Class  \r\n"
                + "                    sum(case when ic.BIZTRANSACTIONCLASSID in (-1799999920,-1499999999) then ib.PLANCALCULATEDQTY   else 0 end ) ManualPlanQuantity,   \r\n"
                + "                    -- Indent Class Production indent qty field  \r\n"
                + "                    sum(case when ic.BIZTRANSACTIONCLASSID in (-1799999920,-1499999999) then ib.actualquantity else 0 end ) PlanQuantity,     \r\n"
                + "                    -- Indent Class unplanned SO Qty  \r\n"
                + "                    sum(case when ic.BIZTRANSACTIONCLASSID in (-1799999920,-1499999999) then ib.PLANPENDINGSOQUANTITY  else 0 end ) PlanPendingSOQuantity                          \r\n"
                + "                    ,sum(case when ic.BIZTRANSACTIONCLASSID in (-1799999920,-1499999999) then ib.PLANADDORLESS   else 0 end ) PlanAddOrLess   \r\n"
                + "                    ,sum(case when ic.BIZTRANSACTIONCLASSID in (-1499999999) then (ib.PLANPENDINGSOQUANTITY+ib.PLANADDORLESS)   else 0 end ) PlanNetRequirement   \r\n"
                + "                    ,sum(case when ic.BIZTRANSACTIONCLASSID in (-1499999999) then ib.PLANSOH   else 0 end ) PlanSOH   \r\n"
                + "                    ,sum(case when ic.BIZTRANSACTIONCLASSID in (-1499999999) then ib.PLANSCHEDULEDRECEIPT   else 0 end ) PlanScheduleReceipt   \r\n"
                + "                    ,ib.REMARKS as DetailRemarks    \r\n"

                + "                from  \r\n"
                + "                    tmmhead ia, tmmdetail ib, MBIZTRANSACTIONTYPE ic  \r\n"
                + "                    ,MPARTY ip,MUOM iu  \r\n"
                + "                where  \r\n"
                + "                    ia.documentid = ib.documentid  \r\n"
                + "                    and ia.BIZTRANSACTIONTYPEID = ic.BIZTRANSACTIONTYPEID   \r\n"
                + "                    and ia.PARTYID=ip.PARTYID   \r\n"
                + "                    and ib.TRANSACTIONUOMID=iu.UOMID   \r\n"
                + "                    and ia.documentdate between ':periodfromdate' and ':periodtodate'  \r\n"
                + "                group by ia.documentdate,\r\n" 
                + "                        ia.Partybranchid,ib.itemid,ib.skuid,ip.PARtyid ,ip.PARTYCODE,ip.PARTYNAME,iu.UOMCODE,ib.REMARKS  \r\n"
                + "                ) mm on (a.Partybranchid = mm.Partybranchid and b.itemid=mm.itemid and b.skuid = mm.skuid),  \r\n"
                + "              mitem c, \r\n"
                + "              msku d \r\n"
                + "              where  \r\n"
                + "                a.storeid= b.storeid \r\n"
                + "              and b.itemid= c.itemid \r\n"
                + "              and b.skuid = d.skuid\r\n";

                // The request criteria are applied, then the login's. Both passes run before ORDER
                // BY is appended, so criteria text lands among the WHERE conditions.
                SqlQuery = ApplyGetProductionStockPlanningReport(SqlQuery, CriteriaDTO, LoginDTO);
                SqlQuery = ApplyGetProductionStockPlanningReport(SqlQuery, LoginDTO.UserCriteriaDTO, LoginDTO);

                // The period placeholders in the subquery sit inside single quotes, and the values
                // bound to them are the formatted strings built above. The order of names must
                // match the order of values.
                string[] ParaNames = new string[] { "ouid", "periodfromdate", "periodtodate" };
                object[] Values = new object[] { Ouid, fromepoch, toepoch };

                // Ordering is by store code, item code and SKU code, so paging follows that
                // sequence.
                SqlQuery += "order by  a.storecode,c.itemcode ,d.skucode\r\n";
                SqlQuery = CommonFunctionFrameDAL.ChangedByNamedParam(SqlQuery, ParaNames, Values);

                // Only the non-count path touches the database.
                if (!Count)
                    return NLHIGeneric.ExceuteSelectQuery<ProductionPlanningReportDTO>(SqlQuery, LoginDTO, FirstNumber, MaxResult, null);
                else
                {
                    List<ProductionPlanningReportDTO> PDO = new List<ProductionPlanningReportDTO>();
                    ProductionPlanningReportDTO PD = new ProductionPlanningReportDTO();
                    long Cnt = 0;
                    PD.NumberOfRecords = Cnt;
                    PDO.Add(PD);
                    return PDO;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                NLHIGeneric = null;
            }
        }
        /// <summary>
        /// Maps report criteria to store (a) and item (c, d) columns in the stock planning query.
        /// The category, subcategory, brand and group filters all act on the item master. A null
        /// CriteriaDTO leaves the SQL unchanged.
        /// </summary>
        public string ApplyGetProductionStockPlanningReport(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // The left column is the criteria field name and the right column is the
                    // aliased SQL column it filters. The aliases must match those in the stock
                    // planning query.
                    string[,] MappingField = {
                                                 { "OUId","a.OUId"},
                                                 { "StoreId","a.StoreId"},
                                                 { "ItemId","c.ItemId"},
                                                 { "SKUId","d.SKUId"},
                                                 { "CategoryId","c.CategoryId"},
                                                 { "SubCategoryId","c.SubCategoryId"},
                                                 { "ItemBrandId","c.ItemBrandId"},
                                                 { "ItemGroupId","c.ItemGroupId" }
                                             };
                    Sql = ICommonFunctionFrameDAL.ApplyCriteria(Sql, MappingField, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                ICommonFunctionFrameDAL = null;
            }
        }
        #endregion
    }
}
