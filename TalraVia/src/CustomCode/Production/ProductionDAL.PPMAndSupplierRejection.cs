/*
 * Builds and runs two native SQL reports over document lines and their recorded reasons: a PPM
 * summary of rejected quantities grouped by supplier or by item and SKU, and a per-line supplier
 * rejection status listing. Each report method first reads the first criteria section for dates
 * and a few scalar settings, then builds a fixed select whose where clause starts with 1=1. The
 * text then goes through its matching Apply method twice, first with the request criteria and then
 * with the login's user criteria. Group by and order by are appended after the filters, and named
 * placeholders such as :ppm are replaced from parallel name and value arrays before the query runs
 * with paging. With Count set, neither method queries the database, and both return a single
 * record holding a zero count.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Production;

namespace TalraVia.CustomCode.Production
{
    public partial class ProductionDAL : IProductionDAL
    {
        /// <summary>
        /// Returns one page of PPM summary rows. Type 0 groups rejections per supplier party, and
        /// any other Type groups them per item, SKU and remark text. CriteriaDTO must be non-null
        /// and hold at least one section, because the first section is indexed directly. LoginDTO
        /// supplies the work unit, the period and the user criteria.
        /// </summary>
        public List<PPMReportSummaryDTO> GetPPMReportSummary(Int32 Type, Int32 FirstNumber, Int32 MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Created only after the criteria are read, so a null criteria argument fails before
            // any query object is built.
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDALObj = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDALObj = new CommonFunctionFrameDAL();
            try
            {
                #region Intialization
                String Qry = "";
                String PeriodFromDate = "";
                String PeriodToDate = "";
                // Scale for the PPM column. It stays 1 when the criteria carry no ppm field, and
                // then PPM equals the plain rejected-to-actual ratio.
                int ppm = 1;
                #endregion Intialization

                #region CheckNull
                // A null criteria object is reported as a not-found error instead of failing on
                // SectionCriteriaList.
                if (CriteriaDTO == null) { throw new NotFoundException(ExceptionMessages.UNID0077); };
                #endregion CheckNull

                // Scans only the first section's attributes. Names are compared in lower case, so
                // PeriodFromDate and periodfromdate both match, and when a name repeats the later
                // attribute wins.
                for (int BValue = 0; BValue < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; BValue++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[BValue].FieldName.ToLower() == "periodfromdate")
                    {
                        // FieldValue holds an epoch number. It is converted to a date and
                        // formatted as day, abbreviated month and four-digit year, and that text
                        // is later substituted for :periodfromdate.
                        PeriodFromDate = CommonFunctionFrameDALObj.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[BValue].FieldValue)).ToString("dd/MMM/yyyy");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[BValue].FieldName.ToLower() == "periodtodate")
                    {
                        PeriodToDate = CommonFunctionFrameDALObj.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[BValue].FieldValue)).ToString("dd/MMM/yyyy");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[BValue].FieldName.ToLower() == "ppm".ToLower())
                    {
                        // Convert.ToInt32 throws on non-numeric text, and the catch below passes
                        // that error on to the caller.
                        ppm = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[BValue].FieldValue);
                    }
                }

                GenericLazyLoadingFrameDALObj = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                #region Qry
                // With Count set, no select is built and Qry stays empty. The Apply calls and the
                // parameter substitution below still run on it, but the result is never executed.
                if (!Count)
                {
                    if (Type == 0)
                    {
                        // Supplier grouping. Each percentage and the PPM column use a CASE, so a
                        // zero total actual quantity yields 0 instead of a division by zero. PPM
                        // multiplies the rejected-to-actual ratio by :ppm, so with ppm 1000000 it
                        // reads as rejects per million. Only reason rows with a non-zero rejected
                        // quantity count, and the trailing 1=1 lets every appended filter begin
                        // with and.
                        Qry = @"select
                party.PARTYID as Id,
                party.PARTYCODE as Code,
                party.PARTYNAME as Name,
                sum(a.GOODQUANTITY) as GoodQuantity,
                sum(a.REJECTEDQUANTITY) as RejectedQuantity,
                SUM(d.TRANSACTIONACTUALQUANTITY ) as Quantity,
                case when SUM(d.TRANSACTIONACTUALQUANTITY )=0 then 0 else 
                sum(d.GOODQUANTITY)/SUM(d.TRANSACTIONACTUALQUANTITY  )*100 end as RatingPercent,
                case when SUM(d.TRANSACTIONACTUALQUANTITY )=0 then 0 else 
                sum(a.REJECTEDQUANTITY)/SUM(d.TRANSACTIONACTUALQUANTITY )*100 end as RejectionPercent,
               -- sum(a.REJECTEDQUANTITY)/:ppm as PPM,
case when SUM(d.TRANSACTIONACTUALQUANTITY )=0 then 0 else sum(a.REJECTEDQUANTITY)/SUM(d.TRANSACTIONACTUALQUANTITY )*:ppm end as PPM,
                sum(tp.QUANTITY ) as TotalReceived,
                SUM(tp.PENDINGQUANTITY ) as PendingQuantiy
            from 
                TITEMREASON a
                left outer join TMMDETAIL d on (d.DOCUMENTDETAILID =a.OBJECTID and a.OBJECTHEADERID =d.DOCUMENTID and a.OBJECTHEADERTYPEID =-1899997952 )
                left outer join TMMHEAD h on (h.DOCUMENTID =d.DOCUMENTID and a.OBJECTHEADERID =h.DOCUMENTID )
                left outer join MPARTY  party on (party.PARTYID  =h.PARTYID  )
                left outer join TPENDINGALLOCATION tp on (tp.OBJECTHEADERID =h.DOCUMENTID and tp.OBJECTID =d.DOCUMENTDETAILID and d.ITEMID =tp.ITEMID and tp.SKUID =d.SKUID  ),
                MBIZTRANSACTIONTYPE b
            where 1=1
                and a.BIZTRANSACTIONTYPEID =b.BIZTRANSACTIONTYPEID 
                and a.REJECTEDQUANTITY<>0
";
                    }
                    else
                    {
                        // Item and SKU grouping. It computes the same measures as the supplier
                        // query, joins the item and SKU masters through the reason row's own item
                        // and SKU, and casts remarks so the text can be grouped. The group by
                        // below must repeat this exact cast expression.
                        Qry = @"select
                        i.itemid as Id,
                        i.itemcode as Code,
                        i.itemname as Name,
                        s.skuid as SKUId,
                        s.skucode as SKUCode,
                        s.skuname as SKUName,
                        cast(a.remarks as varchar(max)) as Remarks,
                        sum(a.GOODQUANTITY) as GoodQuantity,
                        sum(a.REJECTEDQUANTITY) as RejectedQuantity,
                        SUM(d.TRANSACTIONACTUALQUANTITY ) as Quantity,
                        case when SUM(d.TRANSACTIONACTUALQUANTITY )=0 then 0 else 
                        sum(d.GOODQUANTITY)/SUM(d.TRANSACTIONACTUALQUANTITY  )*100 end as RatingPercent,
                        case when SUM(d.TRANSACTIONACTUALQUANTITY )=0 then 0 else 
                        sum(a.REJECTEDQUANTITY)/SUM(d.TRANSACTIONACTUALQUANTITY )*100 end as RejectionPercent,
                        case when SUM(d.TRANSACTIONACTUALQUANTITY )=0 then 0 else sum(a.REJECTEDQUANTITY)/SUM(d.TRANSACTIONACTUALQUANTITY )*:ppm end as PPM,
                        sum(tp.QUANTITY ) as TotalReceived,
                        SUM(tp.PENDINGQUANTITY ) as PendingQuantiy
                    from 
                        TITEMREASON a
                        left outer join TMMDETAIL d on (d.DOCUMENTDETAILID =a.OBJECTID and a.OBJECTHEADERID =d.DOCUMENTID and a.OBJECTHEADERTYPEID =-1899997952 )
                        left outer join TMMHEAD h on (h.DOCUMENTID =d.DOCUMENTID and a.OBJECTHEADERID =h.DOCUMENTID )
                        left outer join MPARTY  party on (party.PARTYID  =h.PARTYID  )
                        left outer join TPENDINGALLOCATION tp on (tp.OBJECTHEADERID =h.DOCUMENTID and tp.OBJECTID =d.DOCUMENTDETAILID and d.ITEMID =tp.ITEMID and tp.SKUID =d.SKUID  ),
                        MBIZTRANSACTIONTYPE b,mitem i,msku s
                    where 1=1
                        and a.BIZTRANSACTIONTYPEID =b.BIZTRANSACTIONTYPEID 
                        and a.itemid=i.itemid 
                        and a.skuid=s.skuid 
                        and a.REJECTEDQUANTITY<>0
";
                    }
                }
                // Filters must be appended here, while the text still ends inside the where clause
                // and before group by is added. Request criteria go first and the login's user
                // criteria second, so both sets restrict the rows. A null set leaves the text
                // unchanged.
                Qry = ApplyPPMReportSummary(Qry, CriteriaDTO, LoginDTO);
                Qry = ApplyPPMReportSummary(Qry, LoginDTO.UserCriteriaDTO, LoginDTO);
                // Names and values are parallel arrays: the value at each index replaces the
                // placeholder named at the same index. Adding a parameter therefore means adding
                // to both arrays in the same position.
                string[] ParamName = { "ouid", "periodid", "periodfromdate", "periodtodate", "ppm" };
                // ouid and periodid come from the login's working unit and period, not from the
                // criteria. The date strings stay empty when the criteria omit them.
                object[] ParamValue = { LoginDTO.WorkOUId, LoginDTO.WorkPeriodId, PeriodFromDate, PeriodToDate, ppm };
                if (!Count)
                {
                    if (Type == 0)
                    {
                        // The group by includes the party id as well as the code and name, so two
                        // parties sharing a code and name stay in separate rows.
                        Qry += " group by party.PARTYCODE,party.PARTYNAME,party.PARTYID" + "\r\n";
                        Qry += "order by party.PARTYCODE " + "\r\n";
                    }
                    else
                    {
                        // The cast here has to match the selected Remarks expression character for
                        // character, or the select list no longer matches the grouping.
                        Qry += " group by i.itemid,i.itemcode,i.itemname,s.skuid,s.skucode,s.skuname,cast(a.remarks as varchar(max))" + "\r\n";
                        Qry += "order by i.itemcode,s.skucode " + "\r\n";
                    }
                }
                // Runs after every fragment has been appended, so placeholders anywhere in the
                // final text, including the :ppm inside the select list, are replaced in one pass.
                Qry = CommonFunctionFrameDALObj.ChangedByNamedParam(Qry, ParamName, ParamValue);
                #endregion Qry
                List<PPMReportSummaryDTO> PPMReportSummaryDTOList;
                if (!Count)
                {
                    // Executes the finished text, with FirstNumber and MaxResult as the paging
                    // window.
                    PPMReportSummaryDTOList = GenericLazyLoadingFrameDALObj.ExceuteSelectQuery<PPMReportSummaryDTO>(Qry, LoginDTO, FirstNumber, MaxResult);
                    return PPMReportSummaryDTOList;
                }

                else
                {
                    // Count mode returns a list with exactly one row whose NumberOfRecords is 0,
                    // and no query is executed for it.
                    List<PPMReportSummaryDTO> lst = new List<PPMReportSummaryDTO>();
                    PPMReportSummaryDTO a = new PPMReportSummaryDTO();
                    int i = 0;
                    a.NumberOfRecords = i;
                    lst.Add(a);
                    return lst;
                }
            }
            catch (Exception e) { throw e; }
            finally { GenericLazyLoadingFrameDALObj = null; CommonFunctionFrameDALObj = null; }
        }

        /// <summary>
        /// Appends filter conditions from one criteria set to the PPM query by mapping each
        /// criteria field name to the column that holds it. It returns Sql untouched when
        /// CriteriaDTO is null, which lets callers pass the login's user criteria without checking
        /// it first.
        /// </summary>
        public string ApplyPPMReportSummary(String Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDALObj = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // The left column is the criteria field name and the right column is the SQL
                    // expression it filters; the aliases h, a and b must exist in both PPM
                    // queries. Both period bounds map to h.documentdate, so a from and to pair
                    // limits that one column from both sides.
                    String[,] ColumnAliasName = new string[,] 
                        { { "OUId", "h.OUID" },
                          { "BIZTransactionTypeId", "b.BIZTransactionTypeId" },
                          { "BIZTransactionId", "b.BIZTransactionId" },
                          { "BIZTransactionClassId", "b.BIZTransactionClassId" },
                          { "BIZTransactionSubClassId", "b.BIZTransactionSubClassId" },
                          { "ItemId", "a.ITEMID" },
                          { "SKUId", "a.skuid" },                          
                          { "PartyId", "h.PartyId" },
                          { "PeriodFromDate", "h.documentdate" },
                          { "PeriodToDate", "h.documentdate" }
                        };

                    Sql = CommonFunctionFrameDALObj.ApplyCriteria(Sql, ColumnAliasName, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }
            catch (Exception e) { throw e; }
            finally { CommonFunctionFrameDALObj = null; }
        }

        /// <summary>
        /// Returns one page of per-line rejection or rework rows with supplier, inspector, last
        /// process and cost. Unlike the PPM report, ouid comes from the criteria here, and
        /// ReasonType chooses which quantity must be non-zero.
        /// </summary>
        public List<SupplierRejectionStatusReportDTD> GetSupplierRejectionStatusReport(Int32 FirstNumber, Int32 MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDALObj = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDALObj = new CommonFunctionFrameDAL();
            try
            {
                #region Intialization
                String Qry = "";
                String PeriodFromDate = "";
                String PeriodToDate = "";
                String OUId = "";
                String StockPostType = "";
                // Defaults to "0", so a request without a reasontype field gets the
                // rejected-quantity filter.
                String ReasonType = "0";
                #endregion Intialization

                #region CheckNull
                if (CriteriaDTO == null) { throw new NotFoundException(ExceptionMessages.UNID0077); };
                #endregion CheckNull

                // Uses the same first-section scan as the PPM report. The ouid, stockposttype and
                // reasontype values are kept as text for substitution.
                for (int BValue = 0; BValue < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; BValue++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[BValue].FieldName.ToLower() == "periodfromdate")
                    {
                        PeriodFromDate = CommonFunctionFrameDALObj.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[BValue].FieldValue)).ToString("dd/MMM/yyyy");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[BValue].FieldName.ToLower() == "periodtodate")
                    {
                        PeriodToDate = CommonFunctionFrameDALObj.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[BValue].FieldValue)).ToString("dd/MMM/yyyy");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[BValue].FieldName.ToLower() == "ouid".ToLower())
                    {
                        OUId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[BValue].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[BValue].FieldName.ToLower() == "stockposttype".ToLower())
                    {
                        StockPostType = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[BValue].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[BValue].FieldName.ToLower() == "reasontype".ToLower())
                    {
                        ReasonType = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[BValue].FieldValue);
                    }
                }

                GenericLazyLoadingFrameDALObj = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                #region Qry
                // The query starts from the document head, so lines and their reasons are
                // left-joined. The first outer apply picks one type 0 product cost row for the
                // line's item and SKU whose date range contains the document date. The second
                // picks the line's process with the highest SLNO. Cost columns multiply that unit
                // cost by the quantities: a cost of 12 with 5 rejected gives a TotalCost of 60.
                // The Inprocess, Inward and Final flags test the transaction class against one id,
                // a pair of ids, or neither list.
                Qry = @"select  
                h.DOCUMENTNUMBER as InspectionNumber,
                h.DOCUMENTDATE as InspectionDate, 
                d.ITEMID as ItemId, 
                t.ITEMCODE as ItemCode, 
                t.ITEMNAME as ItemName, 
                a.PROCESSCODE as ProcessCode, 
                a.PROCESSNAME as ProcessName, 
                r.REJECTEDQUANTITY as RejectedQty, 
r.GoodQuantity as GoodQuantity,
d.transactionactualquantity as TransactionActualQuantity,             
r.reworkquantity as ReworkQuantity,
                f.REASONCODE as ReasonCode, 
                f.REASONNAME as ReasonName, 
                f.REMARKS as ReasonRemarks, 
                h.PARTYID as PartyId, 
                party.PARTYCODE as SupplierCode, 
                party.PARTYNAME as SupplierName, 
                h.MODIFIEDBYID as ModifiedById, 
                modif.USERCODE as InspectorCode, 
                modif.USERNAME as InspectorName, 
                '*'  as SubcontractInward, 
                '*'  as SubcontractInprocess, 
                '*'  as SubcontractFinal, 
                case when biz.BIZTRANSACTIONCLASSID=-1799999918 then '*' else '' end as Inprocess, 
                case when biz.BIZTRANSACTIONCLASSID in (-1399999942,-1399999941) then '*' else '' end as Inward, 
                case when biz.BIZTRANSACTIONCLASSID not in (-1799999918,-1399999942,-1399999941) then '*' else '' end  as Final, 
                c.TOTALCOST as CostPerNumber, 
                c.TOTALCOST*r.REJECTEDQUANTITY as TotalCost ,
c.TOTALCOST*r.reworkquantity as ReworkTotalCost
                from 
                TMMHEAD h 
                left outer join TMMDETAIL d on (d.DOCUMENTID =h.DOCUMENTID ) 
                outer apply(select TOP(1) c.* from MPRODUCTCOST c where    c.ITEMID=d.ITEMID and  c.TYPE = 0 
                			            and c.SKUID=d.SKUID 
                                        AND c.Fromdate<= h.DOCUMENTDATE 
                                        AND c.ToDate >=h.DOCUMENTDATE) c 
                left outer join TITEMREASON r on ( r.OBJECTHEADERID =h.DOCUMENTID  and r.OBJECTHEADERTYPEID =-1899997952 and d.DOCUMENTDETAILID=r.OBJECTID) 
                left outer join MREASON f on(r.REASONID=f.REASONID ) 
                left outer join MPARTY  party on (party.PARTYID  =h.PARTYID) 
                left outer join MITEM t on (d.ITEMID=t.ITEMID)              
				outer apply(select TOP(1) * from TMMDETAILPROCESS p where d.DOCUMENTDETAILID=p.DOCUMENTDETAILID order by p.SLNO desc) P
				left outer join MPROCESS a on(p.PROCESSID= a.PROCESSID),
                muser modif , 
                MBIZTRANSACTIONTYPE biz 
                where  
                1=1 
                and modif.USERID  =h.MODIFIEDBYID 
               -- and p.PROCESSID=a.PROCESSID 
                and h.BIZTRANSACTIONTYPEID=biz.BIZTRANSACTIONTYPEID 
               

";
                // Criteria are appended while the where clause is still open. The quantity filter,
                // group by and order by must follow them.
                Qry = ApplySupplierRejectionStatusReport(Qry, CriteriaDTO, LoginDTO);
                Qry = ApplySupplierRejectionStatusReport(Qry, LoginDTO.UserCriteriaDTO, LoginDTO);

                // "0" keeps rows with rejections and "1" keeps rows with rework. Any other value
                // adds no quantity filter, so lines without a matching reason row can also appear.
                if (ReasonType == "0")
                {
                    Qry += "and r.REJECTEDQUANTITY<>0" + "\r\n";
                }
                else if (ReasonType == "1")
                {
                    Qry += "and r.reworkquantity<>0" + "\r\n";
                }
                // These are parallel arrays, as in the PPM report. ouid here is the criteria
                // value, not the login's work unit, and it stays empty when absent.
                string[] ParamName = { "ouid", "periodfromdate", "periodtodate", "stockposttype", "reasontype" };
                object[] ParamValue = { OUId, PeriodFromDate, PeriodToDate, StockPostType, ReasonType };
                // The group by is built from three appended strings. Each one ends in a line
                // break, so the pieces join into a single clause ahead of the order by.
                Qry += @"group by h.DOCUMENTNUMBER,h.DOCUMENTDATE, d.ITEMID ,t.ITEMCODE,t.ITEMNAME, a.PROCESSCODE ,a.PROCESSNAME,r.REJECTEDQUANTITY ,f.REASONCODE,f.REASONNAME , f.REMARKS ,h.PARTYID ,party.PARTYCODE ,party.PARTYNAME ,h.MODIFIEDBYID ,modif.USERCODE ,
";
                Qry += @"modif.USERNAME, case when biz.BIZTRANSACTIONCLASSID=-1799999918 then '*' else '' end,case when biz.BIZTRANSACTIONCLASSID in (-1399999942,-1399999941) then '*' else '' end,
";
                Qry += @"case when biz.BIZTRANSACTIONCLASSID not in (-1799999918,-1399999942,-1399999941) then '*' else '' end  ,c.TOTALCOST,c.TOTALCOST*d.REJECTEDQUANTITY ,r.GoodQuantity ,r.reworkquantity,d.transactionactualquantity
";
                // Rows come out by document date, then document number, then item code.
                Qry += "  order by h.DOCUMENTDATE,h.documentnumber,t.ITEMCODE" + "\r\n";
                Qry = CommonFunctionFrameDALObj.ChangedByNamedParam(Qry, ParamName, ParamValue);
                #endregion Qry
                List<SupplierRejectionStatusReportDTD> SupplierRejectionStatusReportDTDList;
                if (!Count)
                {
                    // Runs the finished text through the same-session executor with the paging
                    // window.
                    SupplierRejectionStatusReportDTDList = GenericLazyLoadingFrameDALObj.ExceuteSelectQuerySameSession<SupplierRejectionStatusReportDTD>(Qry, LoginDTO, FirstNumber, MaxResult);
                    return SupplierRejectionStatusReportDTDList;
                }

                else
                {
                    // As in the PPM report, count mode returns exactly one row with
                    // NumberOfRecords set to 0 and runs no query.
                    List<SupplierRejectionStatusReportDTD> lst = new List<SupplierRejectionStatusReportDTD>();
                    SupplierRejectionStatusReportDTD a = new SupplierRejectionStatusReportDTD();
                    int i = 0;
                    a.NumberOfRecords = i;
                    lst.Add(a);
                    return lst;
                }
            }
            catch (Exception e) { throw e; }
            finally { GenericLazyLoadingFrameDALObj = null; CommonFunctionFrameDALObj = null; }
        }

        /// <summary>
        /// Counterpart of ApplyPPMReportSummary for the status report. Its aliases point at this
        /// query's h, d and biz, and it maps DocumentId where the PPM map has PartyId, so a PartyId
        /// criterion has no column here. A null CriteriaDTO returns Sql unchanged.
        /// </summary>
        public string ApplySupplierRejectionStatusReport(String Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDALObj = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // BIZTransactionTypeId is matched on the head column h, which the where clause
                    // joins to biz by that same id. The two period bounds again share
                    // h.DOCUMENTDATE.
                    String[,] ColumnAliasName = new string[,] 
                        { { "OUId", "h.OUID" },
                          { "BIZTransactionTypeId", "h.BIZTransactionTypeId" },
                          { "BIZTransactionId", "biz.BIZTransactionId" },
                          { "BIZTransactionClassId", "biz.BIZTransactionClassId" },
                          { "BIZTransactionSubClassId", "biz.BIZTransactionSubClassId" },
                          { "ItemId", "d.ITEMID" },
                          { "SKUId", "d.skuid" },                          
                          { "DocumentId", "h.DocumentId" },
                          { "PeriodFromDate", "h.DOCUMENTDATE" },
                          { "PeriodToDate", "h.DOCUMENTDATE" },
                        };
                    Sql = CommonFunctionFrameDALObj.ApplyCriteria(Sql, ColumnAliasName, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }
            catch (Exception e) { throw e; }
            finally { CommonFunctionFrameDALObj = null; }
        }
    }
}
