/*
 * Builds and runs raw SQL reports over lot movements and sales collections, as part of the partial
 * RegisterDAL class. The two traceability methods read lot and item filters from the first
 * criteria section and turn them into IN clauses for a recursive CTE over tlotdetail and Tlot.
 * They then join lookup tables, pass the request criteria and the user's criteria through an Apply
 * helper, append ORDER BY, replace named placeholders, run the query and return the rows as JSON.
 * Forward traceability walks from a lot to the lots it was used in, and backward traceability
 * walks to the lots used in it. The sales collection method picks a grouped query or a count query
 * from Type and Count, and returns DTOs instead of JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;

using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;

using Evrenia.FrameworkDAL.DTO.Login;

using TalraVia.DTO.Batch;
using Evrenia.FrameworkDAL.DTO.Criteria;
using TalraVia.DTO.Margin;

namespace TalraVia.CustomCode.MMReports
{
    public partial class  RegisterDAL: IRegisterDAL
    {
        /// <summary>
        /// Returns a JSON list of ForwardTraceabilityReportDTO rows, one for each lot detail row
        /// reached from the filtered lots, tagged with how many hops away it is. The lotid and
        /// itemid criteria select the starting lots. Other criteria fields reach the outer query
        /// through ApplyGetForwardTraceability.
        /// </summary>
        public string GetForwardTraceabilityReport(int FirstNumber,int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {

            IGenericLazyLoadingFrameDAL Dal = null;
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try
            {


                // The DAL is created before the criteria are checked, so even a null CriteriaDTO
                // goes through the catch block and calls Rollback on a live DAL.
                Dal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                string sql = "";

                string periodFromDate = "";
                string periodToDate = "";
                string lotId = "";
                string itemId = "";
                string filterCriteria = "";





               

                // A null CriteriaDTO stops here. A CriteriaDTO that has no sections would instead
                // fail on the SectionCriteriaList[0] index below.
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }
                else
                {
                    // Only the first section's attributes are scanned here, and field names are
                    // matched case-insensitively through ToLower. If a date field repeats, the
                    // last one wins. Repeated lotid or itemid entries each add a separate IN
                    // clause, and all of those clauses must hold.
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                    {
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodfromdate")
                        {
                            // FieldValue holds an epoch number that FromEpoch turns into a date.
                            // The date is formatted as day, abbreviated month name from the
                            // current culture, and four-digit year.
                            periodFromDate = CommonFunction.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd/MMM/yyyy");
                        }

                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
                        {
                            periodToDate = CommonFunction.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd/MMM/yyyy");
                        }

                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "lotid")
                        {
                            lotId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                            // Each lotid value becomes a condition on the CTE's anchor rows. For
                            // example, "3, 4" becomes " and  b.lotid in(3,4)". The list goes
                            // through ToSafeIdList first, so only integer parts reach the SQL
                            // text.
                            filterCriteria = filterCriteria + " and " + " b.lotid in(" + ToSafeIdList(lotId) + ")";
                        }

                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "itemid")
                        {
                            itemId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                            // Same as the lot filter, but on the item, so every lot of the listed
                            // items becomes a level-0 starting point.
                            filterCriteria = filterCriteria + " and " + " b.itemid in(" + ToSafeIdList(itemId) + ")";
                        }

                    }

                    // The anchor part picks detail rows of the filtered lots as level 0, with
                    // :replacefilterfield marking where the lot and item conditions go. The
                    // recursive part follows each row's usedinlotid to the lot it was consumed
                    // into, takes all of that lot's detail rows, and adds one to Level. The
                    // recursion stops on rows whose usedinlotid is -1. The outer query uses inner
                    // joins, so it keeps only rows whose usedinlotid matches a tlot row, and whose
                    // item, sku, party branch and transaction type exist in the lookup tables.
                    sql = @"with cte as 
             ( 
             select 
              a.biztransactiontypeid,
              a.Stockledgernumber, 
              a.Stockledgerdate, 
              a.goodquantity, 
              a.rejectedQuantity, 
              a.stockposttype, 
              a.usedinlotid, 
              a.partybranchid, 
              B.lotnumber, 
              b.lotid, 
              b.itemid, 
              b.skuid, 
              0 Level 
            from 
              tlotdetail a, 
              Tlot b  
            where  
              a.lotid=b.lotid  
            
            :replacefilterfield
            
            union all 
            select 
              a.biztransactiontypeid, 
              a.Stockledgernumber, 
              a.Stockledgerdate, 
              a.goodquantity, 
              a.rejectedQuantity, 
              a.stockposttype, 
              a.usedinlotid, 
              a.partybranchid, 
              B.lotnumber, 
              b.lotid, 
              b.itemid, 
              b.skuid, 
              p.Level+1  
            from     
              cte p, 
              tlotdetail a, 
              Tlot b  
            where  
              p.usedinlotid = b.lotid 
              and   a.lotid=b.lotid  
              and   p.usedinlotid <>-1   
            ) 
            select 
              a.level as Level, 
              a.itemid as ItemId, 
              b.itemcode as ItemCode, 
              b.itemname as ItemName 
              ,a.skuid as SkuId, 
              c.skucode as SkuCode, 
              c.skuname as SkuName, 
              a.lotnumber as LotNumber,    
              e.biztransactiontypename as BiztransactionTypeName, 
              a.stockledgerdate as StockLedgerDate, 
              a.stockledgernumber as StockLedgerNumber, 
              a.goodquantity as GoodQuantity, 
              a.rejectedquantity as RejectedQuantity, 
              a.stockposttype as StockPostType, 
              f.itemid as UsedInId, 
              g.itemcode as UsedInCode, 
              g.itemname as UsedInName,  
              f.skuid  as UsedInSkuId,  
              h.skucode as UsedInSkuCode, 
              h.skuname as UsedInSkuName, 
              f.lotnumber as UserInLotNumber, 
              a.partybranchid as PartyBranchId, 
              d.PARTYBRANCHCODE as PartyBranchCode, 
              d.PARTYBRANCHNAME as PartyBranchName
            from  
              cte a, 
              mitem b, 
              msku c, 
              mpartybranch d, 
              mbiztransactiontype e , 
              tlot f, 
              mitem g, 
              msku h 
            where  
              a.itemid=b.itemid 
               and  a.skuid=c.skuid 
               and  a.partybranchid=d.partybranchid 
               and  a.biztransactiontypeid=e.biztransactiontypeid  
               and  a.usedinlotid  = f.lotid 
               and  f.itemid=g.itemid 
               and  f.skuid=h.skuid  
";

                    // The criteria are applied twice: first the request's own criteria, then the
                    // criteria held on the login. Both calls come before ORDER BY is appended, so
                    // anything ApplyCriteria adds lands in the outer WHERE clause.
                    sql = ApplyGetForwardTraceability(sql,CriteriaDTO,LoginDTO);
                    sql = ApplyGetForwardTraceability(sql, LoginDTO.UserCriteriaDTO, LoginDTO);


                    // The sort is appended last because it must come after every condition. It
                    // groups the output by hop level, then item, sku and lot, then ledger date and
                    // post type.
                    sql = sql + " ORDER BY \r\n";
                    sql = sql + " a.level,a.itemid,a.skuid,a.lotid, a.stockledgerdate ,a.stockposttype\r\n";






                    // The date strings are passed alongside the filter text, but the SQL above
                    // only contains the :replacefilterfield placeholder. The dates therefore only
                    // take effect if a criteria step put matching placeholders into the text.
                    string[] paranames = { "periodfromdate", "periodtodate","replacefilterfield" };
                    object[] paravalues = { periodFromDate, periodToDate,filterCriteria};

                    // Placeholders are replaced only after both criteria passes and the ORDER BY
                    // have been added, so tokens from every step are in the text.
                    sql = CommonFunction.ChangedByNamedParam(sql, paranames, paravalues);
            
                    // -1, -1 is passed as the paging arguments, and the rows are then serialized
                    // to JSON with SerializeJosn.
                    var ForwardTraceabilityReportDTOList = Dal.ExceuteSelectQuery<ForwardTraceabilityReportDTO>(sql, LoginDTO, -1, -1);
                    string ForwardTraceabilityReport = CommonFunction.SerializeJosn(ForwardTraceabilityReportDTOList);



                    // The commit runs only after the query and serialization succeed. Any
                    // exception before it, including the NotFoundException above, goes to Rollback
                    // instead.
                    Dal.Commit();
          
                    return ForwardTraceabilityReport;      

                }

            }
          
            catch (Exception Ex)
            {
                // Dal is still null here only if the DAL constructor itself threw.
                if (Dal != null)
                {
                    Dal.Rollback();
                }
                throw Ex;
            }
            finally
            {
                Dal = null;
                CommonFunction = null;
            }
        }
        /// <summary>
        /// Adds conditions from CriteriaDTO to the traceability SQL. A null CriteriaDTO returns the
        /// SQL unchanged, which lets callers pass LoginDTO.UserCriteriaDTO without checking it
        /// first.
        /// </summary>
        public string ApplyGetForwardTraceability(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try
            {

                if (CriteriaDTO != null)
                {
                    // Each pair maps a criteria field name to the column it filters in the outer
                    // query. Both period fields map to a.stockledgerdate, and OUId filters the
                    // transaction type alias e.
                    string[,] filterCategory = { { "OUId", "e.ouid" }, { "PeriodFromDate", "a.stockledgerdate" }, { "PeriodToDate", "a.stockledgerdate" },
                                               { "LotId", "a.lotid" },{ "ItemId", "a.itemid" },{ "SkuId", "a.skuid" },{"BiztransactionTypeId","a.biztransactiontypeid" },{"PartyBranchId","a.PartyBranchId" },{"UsedInLotId","a.UsedInLotId" }};

                    sql = CommonFunction.ApplyCriteria(sql, filterCategory, CriteriaDTO, LoginDTO);

                }
                return sql;
            }
            catch (Exception Ex)
            {

                throw Ex;
            }
            finally
            {

                CommonFunction = null;
            }


        }

        /// <summary>
        /// Mirrors the forward report, with two differences: the recursion walks the other way, and
        /// at least one of lot or item must be given. The result is still serialized from
        /// ForwardTraceabilityReportDTO rows, so both reports share one row shape.
        /// </summary>
        public string GetBackwardTraceabilityReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {

            IGenericLazyLoadingFrameDAL Dal = null;
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try
            {


                Dal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                string sql = "";

                string periodFromDate = "";
                string periodToDate = "";
                string lotId = "";
                string itemId = "";
                string filterCriteria = "";





               

                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }
                else
                {
                    // Filters are read the same way as in the forward report: first section only,
                    // case-insensitive names, and repeated lot or item entries adding more IN
                    // clauses.
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                    {
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodfromdate")
                        {
                            periodFromDate = CommonFunction.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd/MMM/yyyy");
                        }

                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
                        {
                            periodToDate = CommonFunction.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd/MMM/yyyy");
                        }

                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "lotid")
                        {
                            lotId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                            filterCriteria = filterCriteria + " and " + " b.lotid in(" + ToSafeIdList(lotId) + ")";
                        }

                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "itemid")
                        {
                            itemId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                            filterCriteria = filterCriteria + " and " + " b.itemid in(" + ToSafeIdList(itemId) + ")";
                        }

                    }

                    // This checks the raw lotid and itemid values, not the lists after
                    // ToSafeIdList. A report with only a date range is refused here, inside the
                    // try, so the DAL is rolled back.
                    if (lotId == "" && itemId == "")
                    {
                        throw new NotFoundException("Please select atleast one filter except date ");
                    }



                    // The recursive part joins detail rows whose usedinlotid equals the current
                    // row's lotid. This gives the lots that were consumed into the current lot,
                    // one Level deeper at each step. Unlike the forward CTE, this recursion has no
                    // -1 guard. The outer select and its inner joins are the same as in the
                    // forward report.
                    sql =
                   @"with cte as
                (
            select
              a.biztransactiontypeid,
              a.Stockledgernumber,
              a.Stockledgerdate,
              a.goodquantity,
              a.rejectedQuantity,
              a.stockposttype,
              a.usedinlotid,
              a.partybranchid,
              B.lotnumber,
              b.lotid,
              b.itemid,
              b.skuid,
              0 Level
            from
              tlotdetail a,
              Tlot b 
            where 
              a.lotid=b.lotid 
              :replacefilterfield
             
            union all
             select
             a.biztransactiontypeid,
             a.Stockledgernumber,
             a.Stockledgerdate,
             a.goodquantity,
             a.rejectedQuantity,
             a.stockposttype,
             a.usedinlotid,
             a.partybranchid,
             B.lotnumber,
             b.lotid,
             b.itemid,
             b.skuid,
             p.Level+1 
            from
             cte p,
              tlotdetail a,
              Tlot b 
            where
             p.Lotid=a.usedinlotid 
             and  a.lotid=b.lotid   
            )
            select
              a.level as Level, 
              a.itemid as ItemId, 
              b.itemcode as ItemCode, 
              b.itemname as ItemName 
              ,a.skuid as SkuId, 
              c.skucode as SkuCode, 
              c.skuname as SkuName, 
              a.lotnumber as LotNumber,    
              e.biztransactiontypename as BiztransactionTypeName, 
              a.stockledgerdate as StockLedgerDate, 
              a.stockledgernumber as StockLedgerNumber, 
              a.goodquantity as GoodQuantity, 
              a.rejectedquantity as RejectedQuantity, 
              a.stockposttype as StockPostType, 
              f.itemid as UsedInId, 
              g.itemcode as UsedInCode, 
              g.itemname as UsedInName,  
              f.skuid  as UsedInSkuId,  
              h.skucode as UsedInSkuCode, 
              h.skuname as UsedInSkuName, 
              f.lotnumber as UserInLotNumber, 
              a.partybranchid as PartyBranchId, 
              d.PARTYBRANCHCODE as PartyBranchCode, 
              d.PARTYBRANCHNAME as PartyBranchName
            from 
             cte a,
              mitem b,
              msku c,
              mpartybranch d,
              mbiztransactiontype e ,
              tlot f,
              mitem g, 
              msku h
            where 
             a.itemid=b.itemid
             and  a.skuid=c.skuid
             and  a.partybranchid=d.partybranchid
             and  a.biztransactiontypeid=e.biztransactiontypeid 
             and  a.usedinlotid  = f.lotid
             and  f.itemid=g.itemid
             and  f.skuid=h.skuid   
";

                    // As in the forward report, the request criteria and then the login's criteria
                    // are applied before ORDER BY is added.
                    sql = ApplyGetBackwardTraceability(sql, CriteriaDTO, LoginDTO);
                    sql = ApplyGetBackwardTraceability(sql, LoginDTO.UserCriteriaDTO, LoginDTO);


                    // Uses the same sort as the forward report, so the rows come out level by
                    // level.
                    sql = sql + " ORDER BY \r\n";
                    sql = sql + " a.level,a.itemid,a.skuid,a.lotid, a.stockledgerdate ,a.stockposttype\r\n";

  

                    string[] paranames = { "periodfromdate", "periodtodate", "replacefilterfield" };
                    object[] paravalues = { periodFromDate, periodToDate, filterCriteria };

                    sql = CommonFunction.ChangedByNamedParam(sql, paranames, paravalues);

                    // The query runs with -1, -1 as paging arguments and returns JSON. The local
                    // names say "Forward", but this is the backward result.
                    var ForwardTraceabilityReportDTOList = Dal.ExceuteSelectQuery<ForwardTraceabilityReportDTO>(sql, LoginDTO, -1, -1);
                    string ForwardTraceabilityReport = CommonFunction.SerializeJosn(ForwardTraceabilityReportDTOList);



                    // The commit comes only after a successful read. The catch block below rolls
                    // back if any step before it fails.
                    Dal.Commit();

                    return ForwardTraceabilityReport;

                }

            }

            catch (Exception Ex)
            {
                if (Dal != null)
                {
                    Dal.Rollback();
                }
                throw Ex;
            }
            finally
            {
                Dal = null;
                CommonFunction = null;
            }
        }
        /// <summary>
        /// Uses the same field-to-column map as ApplyGetForwardTraceability, because both reports
        /// share the same outer query aliases. A null CriteriaDTO returns the SQL unchanged.
        /// </summary>
        public string ApplyGetBackwardTraceability(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try
            {

                if (CriteriaDTO != null)
                {
                    string[,] filterCategory = { { "OUId", "e.ouid" }, { "PeriodFromDate", "a.stockledgerdate" }, { "PeriodToDate", "a.stockledgerdate" },
                                               { "LotId", "a.lotid" },{ "ItemId", "a.itemid" },{ "SkuId", "a.skuid" },{"BiztransactionTypeId","a.biztransactiontypeid" },{"PartyBranchId","a.PartyBranchId" },{"UsedInLotId","a.UsedInLotId" }};

                    sql = CommonFunction.ApplyCriteria(sql, filterCategory, CriteriaDTO, LoginDTO);

                }
                return sql;
            }
            catch (Exception Ex)
            {

                throw Ex;
            }
            finally
            {

                CommonFunction = null;
            }


        }

        /// <summary>
        /// Returns one page of collection rows, or, when Count is true, a single DTO whose
        /// NumberOfRecords holds the total. Type picks the grouping: 0 by salesman and instrument,
        /// 1 by voucher and instrument line, 2 by salesman, party and instrument.
        /// </summary>
        public List<SalesCollectionReportDTO> GetSalesCollectionReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count=false)
        {

            // This report uses the non-lazy DAL built without LoginDTO and never commits or rolls
            // back.
            IGenericFrameDAL Dal = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try
            {

                string sql = "";
                string sql2 = "";
                string periodFromDate = "";
                string periodToDate = "";

                
                // Only the period dates are read from the criteria loop. All other fields reach
                // the SQL through ApplySalesCollectionReport.
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }
                else
                {
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                    {
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodfromdate")
                        {
                            periodFromDate = CommonFunction.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd/MMM/yyyy");
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
                        {
                            periodToDate = CommonFunction.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd/MMM/yyyy");
                        }
                    }


                    // Each Type query selects its own columns. Whatever is not aggregated in a
                    // query must be repeated in the GROUP BY that the matching Type appends
                    // further down.
                    if (!Count)
                    {
                        if (Type == 0)
                        {
                            // This is the summary form. Instrument amounts are summed for each
                            // salesman, instrument and allocation. The CASE turns instrument type
                            // codes 0 to 6 into short labels, and any other code gives an empty
                            // string. The date range is quoted and inclusive, and it is filled in
                            // later from the formatted period strings.
                            sql =
                   @"select
               a.INCHARGEID as Id,
               d.employeecode as Code,d.employeename as Name,
               k.instrumentname as InstrumentName,
               case when k.instrumenttype=0 then 'Cash'
                    when k.instrumenttype=1 then 'Cheque'
                    when k.instrumenttype=2 then 'DD'
                    when k.instrumenttype=3 then 'EFT'
                    when k.instrumenttype=4 then 'GV'
                    when k.instrumenttype=5 then 'CC'
                    when k.instrumenttype=6 then 'DC'
            else '' end as InstrumentType,
               sum(j.instrumentamount)  CollectionAmount,
               abs(a.ALLOCATEDAMOUNT)  AllocationAmount
            
            ,a.REFERENCENUMBER as ReferenceNumber 
            from
               tbillallocation a,
               tvoucherdetail b,
               tvoucher c,
               memployee d,
               mroute e,
               mpricecategory f,
               maccount g,
               mbiztransactiontype h,
               mbiztransactionclass  i,
               tvoucherdetail bc,
               tinstrument j,
               minstrument k
            where 
                 a.voucherdetailid=b.voucherdetailid
            and  b.voucherid=c.voucherid
            and  a.inchargeid=d.employeeid
            and  a.routeid=e.routeid
            and  a.pricecategoryid=f.pricecategoryid
            and  b.voucheraccountid=g.accountid
            and  c.biztransactiontypeid=h.biztransactiontypeid
            and  h.biztransactionclassid=i.biztransactionclassid
            
            and  c.voucherid=bc.voucherid
            and  bc.voucherdetailid=j.voucherdetailid
            and  j.instrumentid=k.instrumentid
            
            and  c.voucherdate between ':periodfromdate' and ':periodtodate'
";
                        }
                        if (Type == 1)
                        {
                            // This is the voucher-level detail form. Because its GROUP BY includes
                            // j.instrumentlineid, each group covers one instrument line, and
                            // max(j.instrumentamount) returns that line's amount instead of a
                            // total.
                            sql =
                  @"select
               a.INCHARGEID as Id,
               d.employeecode as Code,d.employeename as Name,
            b.voucheraccountid as PartyId,
            g.accountcode as PartyCode,
            g.accountname as PartyName,
            c.voucherid as VoucherId,
            c.vouchernumber as VoucherNumber,
            c.voucherdate as VoucherDate,
               k.instrumentname as InstrumentName,
               case when k.instrumenttype=0 then 'Cash'
                    when k.instrumenttype=1 then 'Cheque'
                    when k.instrumenttype=2 then 'DD'
                    when k.instrumenttype=3 then 'EFT'
                    when k.instrumenttype=4 then 'GV'
                    when k.instrumenttype=5 then 'CC'
                    when k.instrumenttype=6 then 'DC'
            else '' end as InstrumentType,
            j.instrumentlineid  as InstrumentLineId,
               max(j.instrumentamount)  CollectionAmount,
               abs(a.ALLOCATEDAMOUNT)  AllocationAmount
            
            ,a.routeid as RouteId
            ,a.REFERENCENUMBER as ReferenceNumber 
            ,e.routecode as RouteCode 
            ,e.routename as RouteName

            from
               tbillallocation a,
               tvoucherdetail b,
               tvoucher c,
               memployee d,
               mroute e,
               mpricecategory f,
               maccount g,
               mbiztransactiontype h,
               mbiztransactionclass  i,
               tvoucherdetail bc,
               tinstrument j,
               minstrument k
            where 
                 a.voucherdetailid=b.voucherdetailid
            and  b.voucherid=c.voucherid
            and  a.inchargeid=d.employeeid
            and  a.routeid=e.routeid
            and  a.pricecategoryid=f.pricecategoryid
            and  b.voucheraccountid=g.accountid
            and  c.biztransactiontypeid=h.biztransactiontypeid
            and  h.biztransactionclassid=i.biztransactionclassid
            
            and  c.voucherid=bc.voucherid
            and  bc.voucherdetailid=j.voucherdetailid
            and  j.instrumentid=k.instrumentid
            
            and  c.voucherdate between ':periodfromdate' and ':periodtodate' 
";
                        }
                        if (Type == 2)
                        {
                            // This is the party-level form. It groups by salesman, party account
                            // and instrument, and sums instrument amounts within each group.
                            sql =
                  @"select
              a.INCHARGEID as Id,
              d.employeecode as Code,d.employeename as Name,
           b.voucheraccountid as PartyId,
           g.accountcode as PartyCode,
           g.accountname as PartyName,
              k.instrumentname as InstrumentName,
              case when k.instrumenttype=0 then 'Cash'
                   when k.instrumenttype=1 then 'Cheque'
                   when k.instrumenttype=2 then 'DD'
                   when k.instrumenttype=3 then 'EFT'
                   when k.instrumenttype=4 then 'GV'
                   when k.instrumenttype=5 then 'CC'
                   when k.instrumenttype=6 then 'DC'
           else '' end as InstrumentType,
              sum(j.instrumentamount)  CollectionAmount,
              abs(a.ALLOCATEDAMOUNT)  AllocationAmount
           from
              tbillallocation a,
              tvoucherdetail b,
              tvoucher c,
              memployee d,
              mroute e,
              mpricecategory f,
              maccount g,
              mbiztransactiontype h,
              mbiztransactionclass  i,
              tvoucherdetail bc,
              tinstrument j,
              minstrument k
           where 
                a.voucherdetailid=b.voucherdetailid
           and  b.voucherid=c.voucherid
           and  a.inchargeid=d.employeeid
           and  a.routeid=e.routeid
           and  a.pricecategoryid=f.pricecategoryid
           and  b.voucheraccountid=g.accountid
           and  c.biztransactiontypeid=h.biztransactiontypeid
           and  h.biztransactionclassid=i.biztransactionclassid
           
           and  c.voucherid=bc.voucherid
           and  bc.voucherdetailid=j.voucherdetailid
           and  j.instrumentid=k.instrumentid
           
           and  c.voucherdate between ':periodfromdate' and ':periodtodate'
";
                        }
                    }
                    else
                    {
                        // The count query uses the same joins and date range but has no GROUP BY.
                        // It therefore counts the joined rows with a non-null inchargeid, not the
                        // grouped report lines.
                        sql =
               @"select
            count(a.inchargeid)as Id
             from
               tbillallocation a,
               tvoucherdetail b,
               tvoucher c,
               memployee d,
               mroute e,
               mpricecategory f,
               maccount g,
               mbiztransactiontype h,
               mbiztransactionclass  i,
               tvoucherdetail bc,
               tinstrument j,
               minstrument k
            where 
                 a.voucherdetailid=b.voucherdetailid
            and  b.voucherid=c.voucherid
            and  a.inchargeid=d.employeeid
            and  a.routeid=e.routeid
            and  a.pricecategoryid=f.pricecategoryid
            and  b.voucheraccountid=g.accountid
            and  c.biztransactiontypeid=h.biztransactiontypeid
            and  h.biztransactionclassid=i.biztransactionclassid
            
            and  c.voucherid=bc.voucherid
            and  bc.voucherdetailid=j.voucherdetailid
            and  j.instrumentid=k.instrumentid
            
            and  c.voucherdate between ':periodfromdate' and ':periodtodate'
";
                    }

                    // Criteria are added after the base WHERE and before any GROUP BY, so the
                    // filters apply to rows before they are grouped.
                    sql = ApplySalesCollectionReport(sql, CriteriaDTO, LoginDTO);
                    sql = ApplySalesCollectionReport(sql, LoginDTO.UserCriteriaDTO, LoginDTO);


                    // The GROUP BY and ORDER BY for each Type are appended only after the
                    // criteria, because the criteria conditions must come before them.
                    if (!Count)
                    {
                        if (Type == 0)
                        {
                            // Grouping by abs(a.ALLOCATEDAMOUNT) and a.REFERENCENUMBER keeps
                            // separate allocations apart even when salesman and instrument match.
                            sql = sql + "group by d.employeecode,d.employeename,k.instrumentname,a.INCHARGEID,k.instrumenttype,abs(a.ALLOCATEDAMOUNT),a.REFERENCENUMBER\r\n";
                            sql = sql + "order by d.employeecode\r\n";


                        }

                        if (Type == 1)
                        {
                            // j.INSTRUMENTNUMBER is in the grouping but not in the select, so two
                            // instruments that differ only by number still produce separate rows.
                            sql = sql + "group by d.employeecode,d.employeename,k.instrumentname,a.INCHARGEID,k.instrumenttype,g.accountcode,g.accountname,b.voucheraccountid,c.voucherid,c.vouchernumber,c.voucherdate,j.INSTRUMENTNUMBER,j.instrumentlineid,abs(a.ALLOCATEDAMOUNT),a.routeid,a.REFERENCENUMBER,e.routecode,e.routename\r\n";
                            sql = sql + "order by d.employeecode,c.voucherdate,c.vouchernumber\r\n";

                        }

                        if (Type == 2)
                        {
                            // The rows are ordered by salesman code, then party account code.
                            sql = sql + "group by d.employeecode,d.employeename,k.instrumentname,a.INCHARGEID,k.instrumenttype,g.accountcode,g.accountname,b.voucheraccountid,abs(a.ALLOCATEDAMOUNT)\r\n";
                            sql = sql + "order by d.employeecode,g.accountcode\r\n";

                        }
                    }



                    // The period strings fill the quoted :periodfromdate and :periodtodate tokens
                    // in whichever query was built.
                    string[] paranames = { "periodfromdate", "periodtodate", "type" };
                    object[] paravalues = { periodFromDate, periodToDate,Type };

                    sql = CommonFunction.ChangedByNamedParam(sql, paranames, paravalues);
                    sql2 = CommonFunction.ChangedByNamedParam(sql2, paranames, paravalues);

                    // In page mode, FirstNumber and MaxResult go straight to the query as paging
                    // arguments.
                    if (!Count)

                    {
                        return Dal.ExceuteSelectQuery<SalesCollectionReportDTO>(sql, LoginDTO, FirstNumber, MaxResult);
                    }
                    else
                    {
                        List<SalesCollectionReportDTO> List2 = new List<SalesCollectionReportDTO>();
                        SalesCollectionReportDTO Obj = new SalesCollectionReportDTO();

                        // TotalCountSql runs the count query, and its result is wrapped in a
                        // one-element list so the method keeps a single return type.
                        int NumberOfRecords = Dal.TotalCountSql(sql, LoginDTO, true);
                        Obj.NumberOfRecords = NumberOfRecords;
                        List2.Add(Obj);

                        return List2;
                    }

                }

            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {

                CommonFunction = null;
                Dal = null;
            }

        }

        /// <summary>
        /// Maps collection criteria fields onto the joined voucher tables. FromVoucherId and
        /// ToVoucherId both map to c.VoucherId, so whatever ApplyCriteria builds for that pair uses
        /// the same column. A null CriteriaDTO returns the SQL unchanged.
        /// </summary>
        public string ApplySalesCollectionReport(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try
            {

                if (CriteriaDTO != null)
                {
                    string[,] filterCategory = { { "OUId", "c.ouid" },{ "SalesManId", "a.inchargeid" }, { "FromVoucherId", "c.VoucherId" }, { "ToVoucherId", "c.VoucherId" },
                                               { "AccountId", "b.voucheraccountid" },{ "RouteId", "a.routeid" },{ "PriceCategoryId", "a.PriceCategoryId" },
                                               { "BIZTransactionTypeId","c.biztransactiontypeid" }, { "BIZTransactionId","h.biztransactionid" }, { "BIZTransactionClassId","h.biztransactionclassid" }, { "BIZTransactionSubClassId","h.BIZTransactionSubClassId" }};

                    sql = CommonFunction.ApplyCriteria(sql, filterCategory, CriteriaDTO, LoginDTO);

                }
                return sql;
            }
            catch (Exception Ex)
            {

                throw Ex;
            }
            finally
            {

                CommonFunction = null;
            }

        }

        /// <summary>
        /// Turns a comma-separated id string into a comma-joined list of the parts that parse as
        /// 64-bit integers. For example, " 12, abc,007" becomes "12,7": spaces are trimmed,
        /// non-numeric parts are dropped and leading zeros disappear.
        /// </summary>
        private static string ToSafeIdList(string value)
        {
            // A null or empty input returns an empty string and skips the split.
            if (string.IsNullOrEmpty(value))
            {
                return "";
            }

            List<string> ids = new List<string>();
            foreach (string part in value.Split(','))
            {
                long id;
                // TryParse rejects values that overflow a long, as well as anything that is not a
                // number, so those parts are skipped instead of throwing.
                if (long.TryParse(part.Trim(), out id))
                {
                    ids.Add(id.ToString());
                }
            }
            // If no part parses, the result is an empty string.
            return string.Join(",", ids);
        }



    }
    }
