/*
 * Builds the SQL text for several production reports and, for two of them, runs it. The Apply*
 * methods each pair criteria field names with aliased columns and pass that map to ApplyCriteria,
 * so each map only works against SQL that defines those aliases. GetWOClosingReport and
 * GetWOIssuedStatusReport build a base query that ends inside its WHERE clause and run their
 * Apply* method twice, first with the request criteria and then with LoginDTO.UserCriteriaDTO.
 * They then append grouping and ordering, substitute named parameters, and either return a page of
 * rows or a single DTO carrying a record count. No state is shared between calls; each call
 * creates its own helper objects.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using ExceptionTypes = Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using TalraVia.DTO.Production;

namespace TalraVia.CustomCode.Production
{
    public partial class ProductionDAL : IProductionDAL
    {
        /// <summary>
        /// Returns Sql untouched when CriteriaDTO is null, otherwise the text ApplyCriteria
        /// produces from this map. The caller's SQL must define aliases a, e, p and f, because the
        /// mapped columns name them.
        /// </summary>
        public string ApplyStockLedgerProductionReport(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL resultFunc = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Each row pairs a criteria field name with the aliased column it filters.
                    // Both period keys point at f.INDENTDATE, so a from and a to criterion bound
                    // the same date column.
                    string[,] SQLFilterMap = new string[,]
                    {
                        { "OUId","a.OUID"},
                        { "ItemId","a.ITEMID"},
                        { "SKUId","a.skuid"},
                        { "AllocationId","e.ALLOCATIONID"},
                        { "ProcessId","p.PROCESSID"},
                        { "IndentId","e.indentid"},
                        { "PeriodFromDate","f.INDENTDATE"},
                        { "PeriodToDate","f.INDENTDATE"},
                    };
                    Sql = resultFunc.ApplyCriteria(Sql, SQLFilterMap, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                resultFunc = null;
            }
        }


        /// <summary>
        /// Summary variant of the stock-ledger filter. ItemId and SKUId are read from alias temp,
        /// not a, so the caller's SQL must expose a source aliased temp.
        /// </summary>
        public string ApplyStockLedgersummaryProductionReport(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL resultFunc = new CommonFunctionFrameDAL();
            try
            {

                if (CriteriaDTO != null)
                {

                    // Only PeriodToDate is mapped, against a.stockledgerdate; a PeriodFromDate
                    // criterion has no entry in this map. IndentId and CombineIndentId need
                    // aliases e and f in the caller's SQL.
                    string[,] SQLFilterMap = new string[,]
                    {
                        { "OUId","a.OUID"},
                        { "ItemId","temp.ITEMID"},
                        { "SKUId","temp.skuid"},
                        { "StoreId","a.StoreId"},
                        { "IndentId","e.indentid"},
                        { "CombineIndentId","f.CombineIndentId"},
                        { "PeriodToDate","a.stockledgerdate"},
                    };
                    Sql = resultFunc.ApplyCriteria(Sql, SQLFilterMap, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                resultFunc = null;
            }
        }

        /// <summary>
        /// Reserved variant of the stock-ledger filter. It maps only four keys, all on alias a,
        /// with no date, indent or process keys.
        /// </summary>
        public string ApplyStockLedgersummaryReservedProductionReport(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL resultFunc = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] SQLFilterMap = new string[,]
                    {
                        { "OUId","a.OUID"},
                        { "ItemId","a.ITEMID"},
                        { "SKUId","a.skuid"},
                        { "StoreId","a.StoreId"},                    
                    };
                    Sql = resultFunc.ApplyCriteria(Sql, SQLFilterMap, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                resultFunc = null;
            }
        }

        #region Report

        #region WO Closing Report
        /// <summary>
        /// With Count false, returns the rows for the page given by FirstNumber and MaxResult. With
        /// Count true, returns one DTO whose NumberOfRecords holds the row total of the same
        /// grouped query, and its other fields are left at their defaults.
        /// </summary>
        public List<WOClosingReportDTO> GetWOClosingReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IGenericFrameDAL dal = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL resultFunc = new CommonFunctionFrameDAL();
            try
            {
                string sql = "";
                string strPeriodFromDate = "";
                string strPeriodToDate = "";
                string strReplaceFilter = "";
                string strOUId = "";

                // Null criteria are rejected before any SQL is built, unlike the Apply* helpers,
                // which let null through.
                if (CriteriaDTO == null)
                {
                    throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.NotFoundException(Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers.ExceptionMessages.UNID0077);
                }

                #region Criteria Apply
                // Reads only the first section, so SectionCriteriaList must hold at least one
                // section, or the index [0] throws. Fields in any later section are not scanned
                // here.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {
                    // ToLower makes the name match case-insensitive; a null FieldName throws here.
                    // If a name appears twice, the later entry overwrites the earlier value.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodfromdate")
                    {

                        // FieldValue is taken as an epoch number: Convert.ToInt64 throws on
                        // non-numeric text and turns null into 0. The date is formatted as
                        // two-digit day, abbreviated month name and four-digit year.
                        strPeriodFromDate = (resultFunc.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd/MMM/yyyy"));

                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
                    {
                        strPeriodToDate = (resultFunc.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd/MMM/yyyy"));


                    }

                }
                #endregion

                // The listing and the count use the same joins, filters and GROUP BY, so the count
                // matches the listing's row total only while both texts are changed together.
                if (!Count)
                {
                    // CL is a second join to TINDENTDETAIL through INDENTDETAILDOCUMENTID, and as
                    // an inner join it drops details with no CL rows. Example: PLANNED 100 and CL
                    // rows with quantity 5 on allocation 7 and 3 on allocation -1 give RejClosed 5
                    // and Closed 3. Planned is 100 at routing step 1, else 105. With MMSENT
                    // non-zero, Produced is MMRECEIVED+rejected+rework+other, such as 40+2+1+0=43.
                    sql = @"SELECT 
            A.INDENTID as IndentId,
            A.INDENTNUMBER IndentNumber,
            b.INDENTDATE as IndentDate, 
            A.ITEMID ItemId,A.SKUID SKUId,
            CASE WHEN A.ROUTINGDETAILSLNO =1 THEN A.PLANNED ELSE A.PLANNED +SUM(CASE WHEN CL.ALLOCATIONID<>-1 THEN CL.PLANNEDQUANTITY  ELSE 0 END) END    AS PlannedQuantity,
            CASE WHEN A.MMSENT=0 THEN A.PRODUCED ELSE A.MMRECEIVED+A.REJECTEDQUANTITY+A.REWORKQUANTITY+A.OTHERQUANTITY END  AS Produced ,
            A.GOODQUANTITY GoodQuantity, 
            A.REJECTEDQUANTITY RejectedQuantity, 
            A.REWORKQUANTITY ReworkQuantity,A.OTHERQUANTITY OtherQuantity,
            A.EXCESSSHORTAGEQUANTITY AS ExcessShortage, 
            A.ALLOTEDGOODQUANTITY as AllotedGoodQuantity,A.ALLOTEDREWORKQUANTITY as AllotedReworkQuantity
            ,SUM(CASE WHEN CL.ALLOCATIONID<>-1 THEN CL.PLANNEDQUANTITY  ELSE 0 END)  AS RejClosedQuantity,
            SUM(CASE WHEN CL.ALLOCATIONID=-1 THEN CL.PLANNEDQUANTITY  ELSE 0 END)  AS ClosedQuantity,
	                  i.ITEMCODE ItemCode,
                            i.ITEMNAME as ItemName,
                            s.SKUCODE as SKUCode,
                            s.SKUNAME as SKUName,
                            w.WORKCENTERNAME as WorkCenterName,
                            w.WORKCENTERCODE as WorkCenterCode
            FROM TPOSTEDINDENTDETAIL A , 
            TINDENT B , 
            TINDENTDETAIL C,
            MBIZTRANSACTIONTYPE D,
            TINDENTDETAIL CL,
	                  mitem i,
                            msku s,
                MWORKCENTER w
            WHERE 1=1
            AND A.INDENTID=B.INDENTID AND A.INDENTDETAILID=C.INDENTDETAILID
            AND C.INDENTDETAILID=CL.INDENTDETAILDOCUMENTID
            AND A.INDENTID<>-1  AND C.RELEASESTATUS IN ( 5, 7 )
            AND B.BIZTRANSACTIONTYPEID = D.BIZTRANSACTIONTYPEID
	                and c.itemid=i.itemid
                            and c.SKUID =s.SKUID 
                            and b.WORKCENTERID =w.WORKCENTERID
";


                    // Criteria are applied while the text still ends inside WHERE, before GROUP BY
                    // is appended. The user-level pass follows the request pass; a null
                    // UserCriteriaDTO leaves the text as it was.
                    sql = ApplyWOClosingReport(sql, CriteriaDTO, LoginDTO);
                    sql = ApplyWOClosingReport(sql, LoginDTO.UserCriteriaDTO, LoginDTO);

                    // Every non-aggregated select column must appear here for the SUMs to be
                    // valid. A.INDENTDETAILID makes each group one posted detail row, so a column
                    // added to the select must be added here too.
                    sql += @"group by A.INDENTID,A.INDENTDETAILID,A.INDENTNUMBER,A.ITEMID,A.SKUID, A.COMBINEINDENTID,b.INDENTDATE,A.PLANNED,A.PRODUCED,A.GOODQUANTITY,A.REJECTEDQUANTITY,A.REWORKQUANTITY,A.OTHERQUANTITY, 
A.EXCESSSHORTAGEQUANTITY,A.ALLOTEDGOODQUANTITY,A.ALLOTEDREWORKQUANTITY,A.MMSENT,A.MMRECEIVED,A.ROUTINGDETAILSLNO,i.ITEMCODE ,i.ITEMNAME ,s.SKUNAME,s.SKUCODE,w.WORKCENTERNAME,w.WORKCENTERCODE
";
                    // Rows of one combined indent stay together, in routing step order.
                    sql += @"order by A.COMBINEINDENTID,A.ROUTINGDETAILSLNO
";

                }
                else
                {
                    // Wraps the grouped query in a derived table and counts its rows, so the total
                    // is the number of grouped detail rows, not of joined rows. The work center
                    // join stays even though its columns are not selected, so the rows match the
                    // listing.
                    sql = @"select
            count(a.indentid) as IndentId
            from
            (
           select 
             A.INDENTID as IndentId,
            CASE WHEN A.ROUTINGDETAILSLNO =1 THEN A.PLANNED ELSE A.PLANNED +SUM(CASE WHEN CL.ALLOCATIONID<>-1 THEN CL.PLANNEDQUANTITY  ELSE 0 END) END    AS PlannedQuantity,
            CASE WHEN A.MMSENT=0 THEN A.PRODUCED ELSE A.MMRECEIVED+A.REJECTEDQUANTITY+A.REWORKQUANTITY+A.OTHERQUANTITY END  AS Produced ,
            A.GOODQUANTITY GoodQuantity, 
            A.REJECTEDQUANTITY RejectedQuantity, 
            A.REWORKQUANTITY ReworkQuantity,A.OTHERQUANTITY OtherQuantity,
            A.EXCESSSHORTAGEQUANTITY AS ExcessShortage, 
            A.ALLOTEDGOODQUANTITY as AllotedGoodQuantity,A.ALLOTEDREWORKQUANTITY as AllotedReworkQuantity
            ,SUM(CASE WHEN CL.ALLOCATIONID<>-1 THEN CL.PLANNEDQUANTITY  ELSE 0 END)  AS REJCLOSEDQUANTITY,
            SUM(CASE WHEN CL.ALLOCATIONID=-1 THEN CL.PLANNEDQUANTITY  ELSE 0 END)  AS ClosedQuantity,
	                  i.ITEMCODE ItemCode,
                            i.ITEMNAME as ItemName,
                            s.SKUCODE as SKUCode,
                            s.SKUNAME as SKUName
              FROM TPOSTEDINDENTDETAIL A , 
            TINDENT B , 
            TINDENTDETAIL C,
            MBIZTRANSACTIONTYPE D,
            TINDENTDETAIL CL,
	                  mitem i,
                            msku s,
                MWORKCENTER w
            WHERE 1=1
            AND A.INDENTID=B.INDENTID AND A.INDENTDETAILID=C.INDENTDETAILID
            AND C.INDENTDETAILID=CL.INDENTDETAILDOCUMENTID
            AND A.INDENTID<>-1  AND C.RELEASESTATUS IN ( 5, 7 )
            AND B.BIZTRANSACTIONTYPEID = D.BIZTRANSACTIONTYPEID
	                and c.itemid=i.itemid
                            and c.SKUID =s.SKUID 
                            and b.WORKCENTERID =w.WORKCENTERID 
";


                    // Same two criteria passes as the listing branch, so the count is filtered the
                    // same way.
                    sql = ApplyWOClosingReport(sql, CriteriaDTO, LoginDTO);
                    sql = ApplyWOClosingReport(sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                    sql += @"group by A.INDENTID,A.INDENTDETAILID,A.INDENTNUMBER,A.ITEMID,A.SKUID, A.COMBINEINDENTID,b.INDENTDATE,A.PLANNED,A.PRODUCED,A.GOODQUANTITY,A.REJECTEDQUANTITY,A.REWORKQUANTITY,A.OTHERQUANTITY, 
A.EXCESSSHORTAGEQUANTITY,A.ALLOTEDGOODQUANTITY,A.ALLOTEDREWORKQUANTITY,A.MMSENT,A.MMRECEIVED,A.ROUTINGDETAILSLNO,i.ITEMCODE ,i.ITEMNAME ,s.SKUNAME,s.SKUCODE,w.WORKCENTERNAME,w.WORKCENTERCODE
";
                    // Closes the derived table; SQL Server requires the alias on it.
                    sql += @")a
";
                }

                // Names and values pair by position, so both arrays must keep the same length and
                // order. Substitution runs after the criteria passes, so it covers the whole text.
                string[] param7 = { "periodfromdate", "periodtodate", "replacefilter", "ouid" };
                object[] param9 = { strPeriodFromDate, strPeriodToDate, strReplaceFilter, strOUId };
                sql = resultFunc.ChangedByNamedParam(sql, param7, param9);

                if (!Count)
                {
                    // Paging by FirstNumber and MaxResult is left to the data-access call, not
                    // written into the SQL.
                    return dal.ExceuteSelectQuery<WOClosingReportDTO>(sql, LoginDTO, FirstNumber, MaxResult);
                }
                else
                {
                    List<WOClosingReportDTO> List = new List<WOClosingReportDTO>();
                    WOClosingReportDTO concateObj = new WOClosingReportDTO();
                    // The count comes from running the wrapped query through TotalCountSql; the
                    // list holds that one DTO only.
                    int TotalRecords = dal.TotalCountSql(sql, LoginDTO, true);
                    concateObj.NumberOfRecords = TotalRecords; List.Add(concateObj);
                    return List;
                }
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                dal = null;
                resultFunc = null;
            }
        }

        /// <summary>
        /// Filter map for GetWOClosingReport, written against its aliases: b is TINDENT, d is
        /// MBIZTRANSACTIONTYPE, a is TPOSTEDINDENTDETAIL and c is TINDENTDETAIL. AllocationId
        /// filters c, the detail row itself, not the CL rows summed in the report.
        /// </summary>
        public string ApplyWOClosingReport(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL resultFunc = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Both period keys target b.INDENTDATE, the indent header date. OUId,
                    // ProcessId and WorkCenterId also filter the header.
                    string[,] SQLFilterMap = new string[,]
                    {
                        { "OUId","b.OUID"},
                        { "BIZTransactionTypeId","b.BIZTransactionTypeId"},
                        { "BIZTransactionId","d.BIZTransactionId"},
                        { "BIZTransactionClassId","d.BIZTransactionClassId"},
                        { "BIZTransactionSubClassId","d.BIZTransactionSubClassId"},
                        { "ItemId","a.ITEMID"},
                        { "SKUId","a.skuid"},
                        { "AllocationId","c.ALLOCATIONID"},
                        { "ProcessId","b.PROCESSID"},
                        { "WorkCenterId","b.WorkCenterId"},
                        { "IndentId","a.indentid"},
                        { "CombineIndentId","a.CombineIndentId"},
                        { "PeriodFromDate","b.INDENTDATE"},
                        { "PeriodToDate","b.INDENTDATE"},
                    };
                    Sql = resultFunc.ApplyCriteria(Sql, SQLFilterMap, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                resultFunc = null;
            }
        }
        #endregion
        #region WO Issued Status Report
        /// <summary>
        /// Rows are limited to posted details whose PLANNED differs from PRODUCED and whose indent
        /// detail has a release status of 3 or 6. Paging works as in GetWOClosingReport.
        /// </summary>
        public List<WOIssuedStatusReportDTD> GetWOIssuedStatusReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // The data-access object is created only after the criteria loop, so a bad criterion
            // throws before it exists; finally still handles the null.
            IGenericLazyLoadingFrameDAL dal = null;
            ICommonFunctionFrameDAL resultFunc = new CommonFunctionFrameDAL();
            try
            {
                string sql = "";
                string strPeriodFromDate = "";
                string strPeriodToDate = "";
                string strPeriodId = "";
                string strOUId = "";

                if (CriteriaDTO == null)
                {
                    throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.NotFoundException(Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers.ExceptionMessages.UNID0077);
                }

                #region Criteria Apply
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {
                    // The same epoch parsing rules apply here as in GetWOClosingReport: first
                    // section only, matched case-insensitively, last match wins.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodfromdate")
                    {

                        strPeriodFromDate = (resultFunc.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd/MMM/yyyy"));

                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
                    {
                        strPeriodToDate = (resultFunc.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd/MMM/yyyy"));


                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ouid".ToLower())
                    {
                        strOUId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodid".ToLower())
                    {
                        strPeriodId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }

                }
                #endregion
                // Created with LoginDTO, and later used for ExceuteSelectQuerySameSession.
                dal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // Issued is FINALQUANTITY minus PENDINGQUANTITY: with 50 and 20 it is 30, so the
                // status is Partially issued, pending 50 gives Not issued and pending 0 gives
                // Fully issued. Variance is issued minus MATERIALREQUIREDPER times produced,
                // rounded to four decimals: 2 per unit for 10 produced gives 30-20=10, and it is 0
                // for the listed class id. CROSS APPLY drops details lacking material or pending
                // rows, and MAIN repeats each row for every indent sharing its COMBINEINDENTID.
                sql = @"SELECT   
                e.INDENTNUMBER            AS WorkOrderNumber,  
                e.INDENTDATE			  AS WorkOrderDate,  
                MAIN.COMBINEINDENTID      as CombineIndentId, 
                MAIN.INDENTNUMBER         AS IndentNumber,  
                MAIN.INDENTDATE			  AS IndentDate,  
                dtlitem.ITEMID            AS DetailItemId,  
                dtlitem.ITEMCODE          AS DetailItemCode,  
                dtlitem.ITEMNAME          AS DetailItemName,  
                dtlsku.SKUID              AS DetailSKUId,  
                dtlsku.SKUCODE            AS DetailSKUCode,  
                dtlsku.SKUNAME            AS DetailSKUName,  
                b.ITEMID                  AS ItemId,  
                b.ITEMCODE                AS ItemCode,  
                b.ITEMNAME                AS ItemName,  
                c.SKUID                   AS SKUId,  
                c.SKUCODE                 AS SKUCode,  
                c.SKUNAME                 AS SKUName,  
                a.PENDINGQUANTITY         AS PendingQuantity,  
                '0'                       AS MaterialType,  
                a.OBJECTID                AS AllotedObjectId,  
                d.INDENTDETAILID          AS IndentDetailId,  
                d.PLANNED                 AS OrderQuantity,  
                Isnull(d.produced+d.MMreceived,0)     AS ProducedQuantity,  
                cc.MATERIALREQUIREDPER    AS RequiredPerQuantity,  
                cc.FINALQUANTITY          AS RequiredQuantity,  
                cc.FINALQUANTITY-a.PENDINGQUANTITY   AS IssueQuantity,  
                Isnull(d.PLANNED-d.produced-d.MMreceived,0)     AS IndentFinalQuantity,  
                case when biztype.BIZTRANSACTIONCLASSID=-1399999908 then 0 else cc.FINALQUANTITY-a.PENDINGQUANTITY   -( Cast(cc.MATERIALREQUIREDPER*Isnull(d.produced+d.MMreceived,0) as Numeric(18,4))) END AS VarianceQuantity,  
                CASE when cc.FINALQUANTITY-a.PENDINGQUANTITY=0 then 'Not issued ' else case when cc.FINALQUANTITY  -(  cc.FINALQUANTITY-a.PENDINGQUANTITY)=0 then 'Fully issued' else 'Partially issued ' end  END  as IssuedStatus               
                FROM     
                       TINDENT MAIN,  
                       TINDENT E,MBIZTRANSACTIONTYPE BIZTYPE,  
                       MITEM B,  
                       MSKU C,  
                       TPOSTEDINDENTDETAIL D  
                       cross apply (select *from  TINDENTMATERIAL CC where   1=1 and D.INDENTDETAILID = CC.INDENTDETAILID  ) CC  
                       cross apply(select *from TPENDINGALLOCATION A where 1=1  
                           AND A.OBJECTHEADERTYPEID = -1899997569--Indent  
                           AND a.ObjectTypeid = -1899997494--Material   
                           AND A.OBJECTHEADERID = D.INDENTID   
                           AND CC.INDENTMATERIALID = A.OBJECTID    ) A, 
                       MITEM dtlitem,  
                       MSKU dtlsku,  
                       TINDENTDETAIL f 
                WHERE  1 = 1                  
                       AND MAIN.COMBINEINDENTID = D.COMBINEINDENTID             
                       AND CC.ITEMID = B.ITEMID  
                       AND D.INDENTID = E.INDENTID  
                       AND E.BIZTRANSACTIONTYPEID = biztype.BIZTRANSACTIONTYPEID  
                       AND CC.SKUID = C.SKUID  
                       AND D.INDENTDETAILID = CC.INDENTDETAILID  
                       AND CC.TYPEOFDATA = 0              
                       AND d.ITEMID = dtlitem.ITEMID  
                       AND E.PERIODID in (  :periodid )
                       and d.INDENTDETAILID=f.INDENTDETAILID 
                       and f.RELEASESTATUS in (3,6) 
                       and d.PLANNED <>d.PRODUCED 
            		    AND d.skuid = dtlsku.skuid 
";

                // As in the closing report, the request criteria are applied before the user-level
                // criteria, while the text still ends inside WHERE and before ORDER BY is
                // appended.
                sql = ApplyWOIssuedStatusReport(sql, CriteriaDTO, LoginDTO);
                sql = ApplyWOIssuedStatusReport(sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                #region Named Param


                // The ouid and periodid values come from LoginDTO.WorkOUId and WorkPeriodId;
                // periodid fills the :periodid placeholder in the IN list of the base query.
                string[] param7 = { "ouid", "periodid", "periodfromdate", "periodtodate" };
                object[] param9 = { LoginDTO.WorkOUId, LoginDTO.WorkPeriodId, strPeriodFromDate, strPeriodToDate };


                // Rows are grouped by work order, then by combined indent.
                sql += @"order by e.indentid,MAIN.COMBINEINDENTID 
";


                // Runs after ORDER BY is appended, so every placeholder in the final text,
                // including any the criteria passes added, is replaced.
                sql = resultFunc.ChangedByNamedParam(sql, param7, param9);
                #endregion
                if (!Count)
                {
                    // Runs in the session held by the lazy-loading data-access object created
                    // above.
                    return dal.ExceuteSelectQuerySameSession<WOIssuedStatusReportDTD>(sql, LoginDTO, FirstNumber, MaxResult);
                }
                else
                {
                    List<WOIssuedStatusReportDTD> List = new List<WOIssuedStatusReportDTD>();
                    WOIssuedStatusReportDTD concateObj = new WOIssuedStatusReportDTD();
                    int TotalRecords = 0;
                    concateObj.NumberOfRecords = TotalRecords; List.Add(concateObj);
                    return List;
                }
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                dal = null;
                resultFunc = null;
            }
        }

        /// <summary>
        /// Filter map for GetWOIssuedStatusReport. ItemId and SKUId filter b and c, the material
        /// item and SKU joined from TINDENTMATERIAL, not the detail's own item (dtlitem) or SKU
        /// (dtlsku).
        /// </summary>
        public string ApplyWOIssuedStatusReport(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL resultFunc = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // IndentId, CombineIndentId and both period keys filter MAIN, the indent
                    // matched through COMBINEINDENTID. OUId and the business transaction type
                    // filter E, the work order header.
                    string[,] SQLFilterMap = new string[,]
                    {
                        { "OUId","e.OUID"},
                        { "BIZTransactionTypeId","e.BIZTransactionTypeId"},
                        { "BIZTransactionId","biztype.BIZTransactionId"},
                        { "BIZTransactionClassId","biztype.BIZTransactionClassId"},
                        { "BIZTransactionSubClassId","biztype.BIZTransactionSubClassId"},
                        { "ItemId","b.ITEMID"},
                        { "SKUId","c.skuid"},                        
                        { "IndentId","main.indentid"},
                        { "CombineIndentId","main.CombineIndentId"},
                        { "PeriodFromDate","main.INDENTDATE"},
                        { "PeriodToDate","main.INDENTDATE"},
                    };
                    Sql = resultFunc.ApplyCriteria(Sql, SQLFilterMap, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                resultFunc = null;
            }
        }



        #endregion

        #endregion

    }



}
