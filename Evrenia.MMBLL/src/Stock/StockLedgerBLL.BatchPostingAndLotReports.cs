/*
 * Rebuilds batch-wise stock ledger rows for a date range and serves a set of lot and stock reports
 * as JSON strings for the StockLedgerBLL partial class. DayWiseStockBatchPosting reads period
 * dates from the criteria. It deletes the ledger rows already posted batch-wise for that range and
 * work OU, inserts fresh per-day aggregates from movement documents, and then commits.
 * GetSalesOrderForProductionPlan builds one SQL query that compares pending sales order demand
 * with stock on hand and scheduled receipts. It narrows the query through
 * ApplyGetSalesOrderForProductionPlan and keeps only rows with a positive net requirement. The
 * other report methods share one pattern: they call the matching StockLedgerDAL method, then
 * return either the serialized list or, in count mode, the first row's NumberOfRecords.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL;
using TalraVia.CustomCode.Stock;
using TalraVia;
using TalraVia.DTO.Stock;
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.DevadminDAL.DTO.Base;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling;

namespace Evrenia.MMBLL.Stock
{
    public partial class StockLedgerBLL : IStockLedgerBLL
    {

        /// <summary>
        /// Posts batch-wise stock per document day in the period: it clears earlier batch-wise
        /// ledger rows in that range, then reinserts aggregates from unposted movement documents.
        /// Both statements run through one DAL instance, which is committed once at the end.
        /// Returns a fixed message on success; on failure it rolls back that DAL, if one was
        /// created, and rethrows.
        /// </summary>
        public string DayWiseStockBatchPosting(Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            IStockLedgerDAL BC_DAL = new StockLedgerDAL();
            ICommonFunctionFrameDAL commonFunctionDAL = new CommonFunctionFrameDAL();
            string sql = "";
            // These defaults apply when there is no criteria object or no period field: today's
            // date in dd-MMM-yyyy form. Dates taken from the criteria are written as yyyyMMdd
            // instead.
            string fromDate = DateTime.Now.ToString("dd-MMM-yyyy");
            string toDate = DateTime.Now.ToString("dd-MMM-yyyy");
             // Starts as null so the catch block can tell whether the DAL had been created before
             // the failure.
             IGenericLazyLoadingFrameDAL _dal = null;
            try
            {
                if (CriteriaDTO != null)
                {

                    // Only the first criteria section is scanned, so period fields in other
                    // sections are ignored. An empty section list makes the [0] index throw before
                    // any SQL runs.
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                    {
                        // Field names match case-insensitively through ToLower, and a field that
                        // appears twice keeps its last value. FieldValue is read as an epoch
                        // number and turned into a date by FromEpoch.
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodfromdate")
                        {
                            fromDate = commonFunctionDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyyMMdd");
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
                        {
                            toDate = commonFunctionDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyyMMdd");
                        }
                    }
                }


                // The DAL is created only after the dates are parsed, so a bad date value throws
                // while _dal is still null and the catch block skips Rollback.
                _dal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);


                // Removes every ledger row of this work OU, dated within the period, whose
                // transaction type has STOCKPOSTTYPE 2. The insert below selects that same type,
                // so rerunning a period replaces its batch-wise rows instead of adding a second
                // set. The date placeholders sit inside quotes, so the replacement fills string
                // literals.
                sql = sql + @"DELETE FROM TSTOCKLEDGER WHERE STOCKLEDGERID IN
              (select STOCKLEDGERID from TSTOCKLEDGER a, MBIZTRANSACTIONTYPE b WHERE  a.STOCKLEDGERDATE>=':fromdate' and   a.STOCKLEDGERDATE<=':todate' and A.OUID=:ouid 
              and a.BIZTRANSACTIONTYPEID=b.BIZTRANSACTIONTYPEID and b.STOCKPOSTTYPE=2)
";
                // Placeholders are filled by plain text replacement, and every occurrence is
                // replaced. The OU id comes from the login's work OU, not from the criteria.
                sql = sql.Replace(":ouid", LoginDTO.WorkOUId.ToString());
                sql = sql.Replace(":fromdate", fromDate);
                sql = sql.Replace(":todate", toDate);

                // The delete must run before the insert: both cover the same OU, dates and
                // transaction type, so the reverse order would delete the rows just inserted.
                _dal.ExceuteQuery(sql, LoginDTO, null);


                // Inserts one ledger row per OU, transaction type, store, item, SKU, class stock
                // post type, transaction UOM and document date. Source lines need an unposted
                // header, a batch-wise movement type, and a class stock post type other than 2.
                // Columns match by position, so the second TRANSACTIONQUANTITY alias fills
                // QUANTITY. Rates and costs take the group MAX, and POSTEDVALUE sums cost times
                // good quantity: lines at 10 × 3 and 12 × 2 give POSTEDVALUE 54 and POSTEDCOST 12.
                sql = "";
                sql = sql + @"INSERT INTO TSTOCKLEDGER (STOCKLEDGERNUMBER,STOCKLEDGERDATE,REFERENCENUMBER,REFERENCEDATE,OUID,BIZTRANSACTIONTYPEID,OBJECTTYPEID,OBJECTID,LOCATIONTYPE,
             ALLOCATIONID,STOREID,WORKCENTERID,PARTYBRANCHID,ITEMID,SKUID,STOCKPOSTTYPE,MATERIALOWNERSHIPTYPE,TRANSACTIONQUANTITY,UOMID,
             CONVERSIONFACTOR,QUANTITY,PACKQUANTITY,PACKID,WEIGHT,CURRENCYID,RATECONVERSIONFACTOR,RATE,RATEPERUOMID,COST,POSTEDCOST,POSTEDVALUE,
             GOODQUANTITY,REJECTEDQUANTITY,REWORKQUANTITY,OTHERQUANTITY,TRANSACTIONACTUALQUANTITY,ACTUALQUANTITY,TRANSACTIONUOMID,
             OBJECTDETAILTYPEID,OBJECTDETAILID,DELIVERYTYPE,MATERIALCOST,PROCESSCOST,CHARGESCOST,REVENUE)
             Select 
             MAX(isnull(head.DocumentNumber,'')) as   STOCKLEDGERNUMBER,
             (head.DocumentDate)  as     STOCKLEDGERDATE,
             MAX(head.REFERENCENUMBER)  as REFERENCENUMBER,
             MAX(head.REFERENCEDATE)  as REFERENCEDATE,
             head.OUID as  OUID,
             head.BIZTRANSACTIONTYPEID as BIZTRANSACTIONTYPEID,
             -1899997952 as OBJECTTYPEID,
             MAX(head.Documentid) as  OBJECTID,
             0  as LOCATIONTYPE ,
             MAX(head.AllocationId) as ALLOCATIONID,
             dtl.storeid as  STOREID,
             -1 as WORKCENTERID,
             -1  as PARTYBRANCHID,
             dtl.ItemId as  ITEMID,
             dtl.SKUID  as SKUId,
             class.stockposttype    as STOCKPOSTTYPE,
             0  as MATERIALOWNERSHIPTYPE,
             SUM(dtl.TRANSACTIONACTUALQUANTITY) as TRANSACTIONQUANTITY,
             dtl.TRANSACTIONUOMID as UOMId,
             1 as CONVERSIONFACTOR,
             SUM(dtl.TRANSACTIONACTUALQUANTITY) as TRANSACTIONQUANTITY, 
             0  as PACKQUANTITY,
             -1  as PACKID,
             0  as WEIGHT,
             MAX(head.CURRENCYID) as CURRENCYID,
             MAX(Dtl.RATECONVERSION) as  RATECONVERSIONFACTOR,
             MAX(Dtl.RATE) as RATE,
             MAX(dtl.TRANSACTIONRATEUOMID) as RATEPERUOMID,
             MAX(dtl.ITEMNETCOST) as COST,
             MAX(dtl.ITEMPOSTEDCOST) as POSTEDCOST,
             SUM(dtl.ITEMPOSTEDCOST*dtl.GOODQUANTITY)as POSTEDVALUE,
             SUM(dtl.GOODQUANTITY) as GOODQUANTITY,
             SUM(dtl.REJECTEDQUANTITY) as REJECTEDQUANTITY,
             SUM(dtl.REWORKQUANTITY) as REWORKQUANTITY,
             SUM(dtl.OTHERQUANTITY) as OTHERQUANTITY,
             SUM(dtl.TRANSACTIONACTUALQUANTITY) as TRANSACTIONACTUALQUANTITY,
             SUM(dtl.ACTUALQUANTITY) as ACTUALQUANTITY,
             MAX(dtl.TRANSACTIONUOMID) as TRANSACTIONUOMID
             ,-1899997854  as OBJECTDETAILTYPEID
             ,MAX(dtl.DOCUMENTDETAILID) as OBJECTDETAILID
             ,MAX(dtl.DELIVERYTYPE) as DELIVERYTYPE
             ,MAX(dtl.MATERIALCOST) as MATERIALCOST,
             MAX(dtl.PROCESSCOST) as PROCESSCOST,
             MAX(dtl.CHARGESCOST) as CHARGESCOST,
             MAX(dtl.REVENUE) as REVENUE
                 from 
             TMMDETAIL dtl
            ,TMMHEAD head,MBIZTRANSACTIONTYPE biztype, MBIZTRANSACTIONCLASS class
              where 1=1
            and dtl.DOCUMENTID=head.DOCUMENTID
            and head.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID
            and  biztype.BIZTRANSACTIONCLASSID=class.BIZTRANSACTIONCLASSID    
            and head.ouid=:ouid
            and Head.DocumentDate>=':fromdate'   
            and Head.DocumentDate<=':todate'   
            and   head.STOCKPOSTING =0
            and biztype.ISMOVEMENTTYPE=1 
            AND CLASS.stockposttype NOT IN (2)  
            and dtl.STOCKPOSTTYPE  in (1,2,3) --input,output,waste
            and biztype.STOCKPOSTTYPE=2--BatchWise 
            GROUP BY
            head.OUID,
            head.BIZTRANSACTIONTYPEID , 
            dtl.storeid , 
            dtl.ItemId, 
            dtl.SKUID,
            class.stockposttype , 
            dtl.TRANSACTIONUOMID,
            HEAD.DOCUMENTDATE 
";
                // Uses the same replacements as the delete, so both statements cover exactly the
                // same OU and period.
                sql = sql.Replace(":ouid", LoginDTO.WorkOUId.ToString());
                sql = sql.Replace(":fromdate", fromDate);
                sql = sql.Replace(":todate", toDate);

                _dal.ExceuteQuery(sql, LoginDTO, null);
                // Commit is reached only after both statements have run. If either one throws,
                // control goes to the catch block, which calls Rollback instead.
                _dal.Commit();

                return "DayWise Stock Posted";

            }
            catch (Exception err)
            {
                if (_dal != null)
                {
                    _dal.Rollback();
                }
                // Rethrows to the caller after the rollback, so nothing is returned on failure.
                throw err;
            }
            finally
            {
                BC_DAL = null;
                commonFunctionDAL = null;
                sql = "";
                fromDate = null;
                toDate = null;


                _dal = null;
            }
        }

        /// <summary>
        /// Returns the batch-wise stock ledger report as a JSON array of
        /// BatchWiseStockLedgerReportDTO, or, when Count is true, the total record count as a
        /// string. Paging, criteria and login go unchanged to StockLedgerDAL, which builds the
        /// rows.
        /// </summary>
        public string GetBatchWiseStockLedgerReport(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL commonFunctionDAL = new CommonFunctionFrameDAL();
            IStockLedgerDAL BC_DAL = new StockLedgerDAL();

            try
            {
                string returnDTO = "";

                // Both branches call the same DAL method. They differ only in the Count flag
                // passed and in how the list becomes the returned string.
                if (!Count)
                {
                    List<BatchWiseStockLedgerReportDTO> BatchWiseStockLedgerReportList = BC_DAL.GetBatchWiseStockLedgerReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);

                    returnDTO = commonFunctionDAL.SerializeJson<List<BatchWiseStockLedgerReportDTO>>(BatchWiseStockLedgerReportList);
                }
                else
                {
                    List<BatchWiseStockLedgerReportDTO> BatchWiseStockLedgerReportList = BC_DAL.GetBatchWiseStockLedgerReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);

                    // Count mode reads only the first row and returns its NumberOfRecords. A count
                    // result with no rows makes the [0] index throw.
                    returnDTO = BatchWiseStockLedgerReportList[0].NumberOfRecords.ToString();
                }

                return returnDTO;
            }
            catch (Exception Err)
            {
                throw Err;
            }
            finally
            {
                commonFunctionDAL = null;
                BC_DAL = null;
            }
        }

        /// <summary>
        /// Lot-wise physical versus actual report, shaped like the batch-wise report: a JSON list
        /// of LotWisePhysicalVsActualDTO, or the first row's NumberOfRecords when Count is true.
        /// </summary>
        public string GetLotWisePhysicalVsActual(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL commonFunctionDAL = new CommonFunctionFrameDAL();
            IStockLedgerDAL BC_DAL = new StockLedgerDAL();

            try
            {
                string returnDTO = "";

                if (!Count)
                {
                    List<LotWisePhysicalVsActualDTO> LotWisePhysicalVsActual = BC_DAL.GetLotWisePhysicalVsActual(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);

                    returnDTO = commonFunctionDAL.SerializeJson<List<LotWisePhysicalVsActualDTO>>(LotWisePhysicalVsActual);
                }
                else
                {
                    List<LotWisePhysicalVsActualDTO> LotWisePhysicalVsActual = BC_DAL.GetLotWisePhysicalVsActual(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);

                    // The count comes from the first returned row, as in the other report methods,
                    // so the DAL must return at least one row in count mode.
                    returnDTO = LotWisePhysicalVsActual[0].NumberOfRecords.ToString();
                }

                return returnDTO;
            }
            catch (Exception Err)
            {
                throw Err;
            }
            finally
            {
                commonFunctionDAL = null;
                BC_DAL = null;
            }
        }

        /// <summary>
        /// Lists the work OU's items whose pending sales order quantity exceeds stock on hand plus
        /// scheduled receipts, as a JSON array of SalesOrderPlanDTO ordered by item code. The
        /// criteria supply the date range, item or SKU level, the demand transaction class, and
        /// category, subcategory and group filters.
        /// </summary>
        public string GetSalesOrderForProductionPlan(Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunctionDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL _dal = null;
            List<SalesOrderPlanDTO> salesOrderList = new List<SalesOrderPlanDTO>();

            try
            {
                string sql = "";
                // A null criteria object raises ValidationFaliedException inside the try block. It
                // reaches the catch with _dal still null and is rethrown without a rollback.
                if (CriteriaDTO == null)
                {
                    throw new ValidationFaliedException("Please Pass Criteria.");
                }

                string fromDate = "";
                string toDate = "";
                // Used unless the criteria carry a biztransactionclassid field. This value fills
                // the :biztransactionclassid placeholder, which is matched against the transaction
                // class of pending allocations.
                int bizTransactionId = -1799999905;//Sales Order

                // Any value other than 0 gives one row per item, shown under its default SKU; 0
                // gives one row per SKU.
                int isSku = 1;

                if (CriteriaDTO != null)
                {
                    // Unlike the day-wise posting, this scans every criteria section. Dates are
                    // taken as text, not converted from epoch, and go straight into the SQL date
                    // variables.
                    for (int j = 0; j < CriteriaDTO.SectionCriteriaList.Count; j++)
                    {
                        for (int i = 0; i < CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList.Count; i++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldName.ToLower() == "fromdate")
                            {
                                fromDate = System.Convert.ToString(CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldValue);
                            }
                            else if (CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldName.ToLower() == "todate")
                            {
                                toDate = System.Convert.ToString(CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldValue);
                            }
                            else if (CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldName.ToLower() == "issku")
                            {
                                // Convert.ToInt32 throws for a non-numeric value, which ends the
                                // call through the catch block before any SQL is built.
                                isSku = System.Convert.ToInt32(CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldValue);
                            }
                            else if (CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldName.ToLower() == "biztransactionclassid")
                            {
                                bizTransactionId = System.Convert.ToInt32(CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldValue);
                            }
                        }
                    }
                }

                _dal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // @issku chooses item or SKU level. Three joins give pending SO (s), stock in
                // non-planning stores (sp) and scheduled receipts (sr). At item level each groups
                // under skuid -1, and the outer filter keeps only the vsku row with skuid -1.
                // NetRequirement clamps CalculatedQty (pending − stock − receipts) at zero: 100,
                // 30 and 20 give 50 and 50. Inputs of 40, 50 and 0 give -10 and 0, and that row is
                // dropped by the positive-requirement filter.
                sql = @"DECLARE @issku TINYINt
            Declare @fromdate date
            Declare @todate  date
            SET @issku =:issku 
            set @fromdate = ':fromdate'
            set @todate   = ':todate'
            SELECT a.ItemId                       AS ItemId,
                   b.itemcode                     AS ItemCode,
                   b.itemname                     AS ItemName,
                   b.LOTSIZE                      AS LotSize,
                   b.PURCHASEUOMID as UOMId,
                   uom.uomcode as UOMCode,
                   uom.uomname as UOMName,
                   MATAC.STOCKACCOUNTID as AccountId,
                   ac.accountname as AccountName,
                   CASE @issku
                     WHEN 0 THEN v.skuid
                     ELSE b.defaultskuid
                   END             as               SKUId,
                   CASE @issku
                     WHEN 0 THEN ( CASE
                                     WHEN v.SKUID = -1 THEN b.itemcode
                                     ELSE v.skucode
                                   END )
                     ELSE ( CASE
                              WHEN b.DEFAULTSKUID = -1 THEN b.itemcode
                              ELSE ds.skucode
                            END )
                   END         as                   SKUCode,
                   CASE @issku
                     WHEN 0 THEN ( CASE
                                     WHEN v.SKUID = -1 THEN b.itemname
                                     ELSE v.SKUNAME
                                   END )
                     ELSE ds.skuname
                   END            as                SKUName,
                   Isnull(s.PendingSOQty, 0)    as  PendingSOQuantity,
                   Isnull(sp.soh, 0)     as         SOH,
                   Isnull(sr.ScheduledReceipt, 0) as ScheduledReceipt,
              (Isnull(s.PendingSOQty, 0) - Isnull(sp.soh, 0)  
              -Isnull(sr.ScheduledReceipt, 0)) as CalculatedQty,
               0 as AddOrLess,
             case when
            (Isnull(s.PendingSOQty, 0) - Isnull(sp.soh, 0)  
              -Isnull(sr.ScheduledReceipt, 0))  <0 then 0 else
            (Isnull(s.PendingSOQty, 0) - Isnull(sp.soh, 0)  
              -Isnull(sr.ScheduledReceipt, 0)) end as NetRequirement,
              '' as Remarks
            FROM   mitemou a,
                   mitem b,
                   muom uom,
                   MMATERIALACCOUNT MATAC,
                   MACCOUNT AC,
                   vsku ds,
                   vsku v
                   LEFT OUTER JOIN (SELECT a.itemid,
                                           CASE @issku
                                             WHEN 0 THEN a.skuid
                                             ELSE -1
                                           END                 skuid,
                                           Sum(a.Pendingquantity) PendingSOQty
                                    FROM   TPENDINGALLOCATION a,  
                                           mbiztransactiontype e
                                    WHERE  
                  a.biztransactiontypeid = e.biztransactiontypeid
                                           AND e.biztransactionclassid IN ( :biztransactionclassid )  
                                           AND a.ouid IN( :ouid )
                                           and a.ALLOCATIONNATURE = 1   
                                           AND a.documentdate BETWEEN @fromdate AND @todate 
                                    GROUP  BY a.itemid,
                                              CASE @issku
                                                WHEN 0 THEN a.skuid
                                                ELSE -1
                                              END) s
                     ON v.itemid = s.itemid
                        AND v.skuid = s.skuid
                   LEFT OUTER JOIN (SELECT a.itemid,
                                           CASE @issku
                                             WHEN 0 THEN a.skuid
                                             ELSE -1
                                           END             skuid,
                                           Sum(a.quantity) soh
                                    FROM   tstockposition a,
                                           mstore b
                                    WHERE  a.storeid = b.storeid
                                           AND b.isplanning IN ( 0 )
                                           AND a.ouid IN( :ouid ) 
                                     GROUP  BY a.itemid,
                                              CASE @issku
                                                WHEN 0 THEN a.skuid
                                                ELSE -1
                                              END) sp
                     ON ( v.itemid = sp.itemid
                          AND v.skuid = sp.skuid )
                   LEFT OUTER JOIN (SELECT a.itemid,
                                           CASE @issku
                                             WHEN 0 THEN a.skuid
                                             ELSE -1
                                           END                    skuid,
                                           Sum(a.pendingquantity) ScheduledReceipt
                                    FROM   tpendingallocation a
                                    WHERE  a.DEMANDSUPPLYTYPE IN ( 4 ) 
                                           and a.ALLOCATIONNATURE = 1   
                                           AND a.ouid IN( :ouid )
                                    GROUP  BY a.itemid,
                                              CASE @issku
                                                WHEN 0 THEN a.skuid
                                                ELSE -1
                                              END) sr
                     ON ( v.itemid = sr.itemid
                          AND v.skuid = sr.skuid )
            WHERE  1 = 1
                   AND a.itemid = b.itemid
                   AND b.itemid = ds.itemid
                   and uom.UOMID=b.PURCHASEUOMID
                   AND b.MATERIALACCOUNTID=MATAC.MATERIALACCOUNTID
                   and MATAC.STOCKACCOUNTID=AC.ACCOUNTID
                   AND b.defaultskuid = ds.skuid
                   AND b.itemid = v.itemid
                   AND v.skuid = ( CASE @issku
                                     WHEN 0 THEN v.skuid
                                     ELSE -1
                                   END )
             and   Isnull(s.PendingSOQty, 0)  >0
             and  case when
            (Isnull(s.PendingSOQty, 0) - Isnull(sp.soh, 0)  
              -Isnull(sr.ScheduledReceipt, 0))  <0 then 0 else
            (Isnull(s.PendingSOQty, 0) - Isnull(sp.soh, 0)  
              -Isnull(sr.ScheduledReceipt, 0)) end >0  
                   AND a.ouid IN( :ouid ) 
";

                // Single quotes in the date text are doubled because these values go inside quoted
                // SQL literals, where a lone quote would end the literal early.
                sql = sql.Replace(":fromdate", (fromDate ?? "").Replace("'", "''"));
                sql = sql.Replace(":todate", (toDate ?? "").Replace("'", "''"));
                // isSku and the two ids are integers, so their text holds no quotes. :ouid appears
                // in several subqueries, and each occurrence gets the work OU id.
                sql = sql.Replace(":issku", isSku.ToString());
                sql = sql.Replace(":ouid", LoginDTO.WorkOUId.ToString());
                sql = sql.Replace(":biztransactionclassid", bizTransactionId.ToString());
                // Category, subcategory and group criteria are applied here, before ORDER BY is
                // appended, so they act on the query while it still ends with its WHERE
                // conditions.
                sql = ApplyGetSalesOrderForProductionPlan(sql, CriteriaDTO, LoginDTO);
                sql += " ORDER  BY b.itemcode ";

                salesOrderList = _dal.ExceuteSelectQuery<SalesOrderPlanDTO>(sql, LoginDTO, -1, -1, null);

                _dal.Commit();
                // The list is serialized before finally runs, so clearing salesOrderList in
                // finally does not change the returned string.
                return commonFunctionDAL.SerializeJson<List<SalesOrderPlanDTO>>(salesOrderList);
            }
            catch (Exception Err)
            {
                if (_dal != null)
                {
                    _dal.Rollback();
                }

                throw Err;
            }
            finally
            {
                commonFunctionDAL = null;
                salesOrderList = null;
            }
        }

        /// <summary>
        /// Passes the query to ApplyCriteria with a table that pairs each criteria field name with
        /// the item column it filters. All three columns use alias b from the main query, so any
        /// new entry must name a column reachable through that query's aliases. Null criteria
        /// return the query unchanged.
        /// </summary>
        private string ApplyGetSalesOrderForProductionPlan(string Sql, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunctionDAL = new CommonFunctionFrameDAL();

            if (CriteriaDTO != null)
            {
                string[,] Criteria = { { "CategoryId", "b.CATEGORYID" }, 
                                        { "SubCategoryId", "b.SUBCATEGORYID" }, 
                                        { "GroupId", "b.ITEMGROUPID" }
                                         };

                Sql = commonFunctionDAL.ApplyCriteria(Sql, Criteria, CriteriaDTO, LoginDTO);
            }

            return Sql;
        }

        /// <summary>
        /// Lot- and item-wise lot summary report. Type goes unchanged to the DAL with the paging,
        /// criteria and login. Returns a JSON list of LOTAndItemWiseLotBasedSummaryDTO, or, when
        /// Count is true, the first row's NumberOfRecords.
        /// </summary>
        public string GetLOTAndItemWiseLotBasedSummaryReport(int Type,int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL commonFunctionDAL = new CommonFunctionFrameDAL();
            IStockLedgerDAL BC_DAL = new StockLedgerDAL();

            try
            {
                string returnDTO = "";

                if (!Count)
                {
                    List<LOTAndItemWiseLotBasedSummaryDTO> LOTAndItemWiseLotBasedSummaryList = BC_DAL.GetLOTAndItemWiseLotBasedSummaryReport(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);

                    returnDTO = commonFunctionDAL.SerializeJson<List<LOTAndItemWiseLotBasedSummaryDTO>>(LOTAndItemWiseLotBasedSummaryList);
                }
                else
                {
                    List<LOTAndItemWiseLotBasedSummaryDTO> LOTAndItemWiseLotBasedSummaryList = BC_DAL.GetLOTAndItemWiseLotBasedSummaryReport(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);

                    // Reads the total from the first row only, so the DAL must return at least one
                    // row when counting.
                    returnDTO = LOTAndItemWiseLotBasedSummaryList[0].NumberOfRecords.ToString();
                }

                return returnDTO;
            }
            catch (Exception Err)
            {
                throw Err;
            }
            finally
            {
                commonFunctionDAL = null;
                BC_DAL = null;
            }
        }

        /// <summary>
        /// Lot break-up cost report with the same two modes: a serialized list of
        /// LotBreakUpCostReportDTO, or the record count taken from the first row.
        /// </summary>
        public string GetLotBreakUpCostReport(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL commonFunctionDAL = new CommonFunctionFrameDAL();
            IStockLedgerDAL BC_DAL = new StockLedgerDAL();

            try
            {
                string returnDTO = "";

                if (!Count)
                {
                    List<LotBreakUpCostReportDTO> LotBreakUpCostReportList = BC_DAL.GetLotBreakUpCostReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);

                    returnDTO = commonFunctionDAL.SerializeJson<List<LotBreakUpCostReportDTO>>(LotBreakUpCostReportList);
                }
                else
                {
                    List<LotBreakUpCostReportDTO> LotBreakUpCostReportList = BC_DAL.GetLotBreakUpCostReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);

                    returnDTO = LotBreakUpCostReportList[0].NumberOfRecords.ToString();
                }

                return returnDTO;
            }
            catch (Exception Err)
            {
                // Exceptions from the DAL or the serializer are rethrown unchanged to the caller.
                throw Err;
            }
            finally
            {
                commonFunctionDAL = null;
                BC_DAL = null;
            }
        }

        /// <summary>
        /// Lot versus stock mismatch report: a JSON list of LotAndStockMismatchReportDTO, or, with
        /// Count set, the first row's NumberOfRecords as text.
        /// </summary>
        public string GetLotAndStockMismatchReport(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL commonFunctionDAL = new CommonFunctionFrameDAL();
            IStockLedgerDAL BC_DAL = new StockLedgerDAL();

            try
            {
                string returnDTO = "";

                if (!Count)
                {
                    List<LotAndStockMismatchReportDTO> LotAndStockMismatchReportList = BC_DAL.GetLotAndStockMismatchReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);

                    returnDTO = commonFunctionDAL.SerializeJson<List<LotAndStockMismatchReportDTO>>(LotAndStockMismatchReportList);
                }
                else
                {
                    List<LotAndStockMismatchReportDTO> LotAndStockMismatchReportList = BC_DAL.GetLotAndStockMismatchReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);

                    // Count mode gets its total from the first row, so a count query returning no
                    // rows makes this index throw.
                    returnDTO = LotAndStockMismatchReportList[0].NumberOfRecords.ToString();
                }

                return returnDTO;
            }
            catch (Exception Err)
            {
                throw Err;
            }
            finally
            {
                commonFunctionDAL = null;
                BC_DAL = null;
            }
        }

        /// <summary>
        /// Stock with loose pack report: a JSON list of StockWithLoosePackReportDTO, or, when Count
        /// is true, the record count read from the first returned row.
        /// </summary>
        public string GetStockWithLoosePackReport(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL commonFunctionDAL = new CommonFunctionFrameDAL();
            IStockLedgerDAL BC_DAL = new StockLedgerDAL();

            try
            {
                string returnDTO = "";

                if (!Count)
                {
                    List<StockWithLoosePackReportDTO> StockWithLoosePackReportList = BC_DAL.GetStockWithLoosePackReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);

                    returnDTO = commonFunctionDAL.SerializeJson<List<StockWithLoosePackReportDTO>>(StockWithLoosePackReportList);
                }
                else
                {
                    List<StockWithLoosePackReportDTO> StockWithLoosePackReportList = BC_DAL.GetStockWithLoosePackReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);

                    // Paging values are passed to the DAL in count mode too, and only
                    // NumberOfRecords of the first row is used.
                    returnDTO = StockWithLoosePackReportList[0].NumberOfRecords.ToString();
                }

                return returnDTO;
            }
            catch (Exception Err)
            {
                throw Err;
            }
            finally
            {
                commonFunctionDAL = null;
                BC_DAL = null;
            }
        }

    }
}
