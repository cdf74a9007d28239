/*
 * Builds and runs two reports as raw SQL text: a commission report over document charges, and a
 * differential duty report that compares purchase rates with sales rates per item and SKU. Each
 * report method assembles its SQL and passes it through a matching Apply helper twice, first with
 * the request criteria and then with the logged-in user's criteria. It then either runs a paged
 * select or, when Count is true, returns a single placeholder record. The differential duty report
 * runs three statements in order on one lazy-loading session: it fills a purchase temp table,
 * fills a sales temp table that joins the first, then selects from both. The commission report is
 * filtered only through ApplyCriteria, while the duty report reads dates, OU ids and a percentage
 * directly from the first criteria section and substitutes them into named placeholders.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.DutyTariff;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;


namespace TalraVia.CustomCode.DutyTax
{
    public partial class DutyTaxDAL : IDutyTaxDAL

    {
        /// <summary>
        /// Returns one row per document, party and charge accounts, linked document numbers, item,
        /// and detail value and quantity combination. Each row carries the largest commission input
        /// and the summed calculated value of charges whose nature is COMMISSION. FirstNumber and
        /// MaxResult are passed straight through as the paging bounds of ExceuteSelectQuery.
        /// </summary>
        public List<CommissionReportDTO> GetCommissionReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IGenericFrameDAL generalDAO = new GenericNhibernateFrameDAL();



            try
            {
                string SQLSelect = "";

                // The text ends inside the WHERE clause so that criteria can still be added, and
                // charges with a zero calculated value are dropped before grouping. The pre
                // subquery links each detail line to another document through a pair of
                // TAllocation rows, and prepre repeats the same lookup one step further back,
                // starting from pre's document and detail. Lot joins are left outer, so a line
                // without a lot still appears, with a null LotNumber.
                SQLSelect = "select   \r\n                    A.DOCUMENTID as DocumentId,\r\n                   c.DocumentNumber as DocumentNumber,\r\n                    c.documentdate as DocumentDate,\r\n                    c.referencenumber as ReferenceNumber,\r\n               --      c.totalnetvalue as TotalNetValue,\r\n               --      c.totalitembasicvalue as TotalItemBasicValue,\r\n                    mmdetail.ITEMNETVALUE as TotalNetValue,\r\n                    mmdetail.ITEMBASICVALUE as TotalItemBasicValue,\r\n                    c.REFERENCEDATE as ReferenceDate,\r\n               --      A.DOCUMENTDETAILID as DocumentDetailId, \r\n                    A.pARTYACCOUNTID as PartyAccountId,\r\n                    A.CONTRAACCOUNTID as ContraAccountId, \r\n                   headaccount.ACCOUNTCODE as AccountCode,\r\n                    headaccount.ACCOUNTNAME as AccountName,\r\n                    chargeaccount.ACCOUNTCODE as AgentCode,\r\n                    chargeaccount.ACCOUNTNAME as AgentName,\r\n                    prepre.DocumentNumber as PreDocumentNumber,\r\n                    pre.DocumentNumber as PreDocumentNumber,\r\n                    mmdetail.GOODQUANTITY as GoodQuantity, \r\n                  mmdetail.PACKQUANTITY as PackQuantity,\r\n                    MAX(CASE WHEN B.CHARGENATURE IN ('COMMISSION') THEN  A.INPUTVALUE  ELSE 0 END) CommissionInput,   \r\n                    SUM(CASE WHEN B.CHARGENATURE IN ('COMMISSION') THEN  (A.calculatedvalue) ELSE 0 END) CommisionAmount ,  \r\n                  i.itemcode as ItemCode ,\r\n                  i.itemname as ItemName ,\r\n                  max(mmdetail.rate) as  Rate ,\r\n                  max(lm.lotnumber) as LotNumber\r\n                from\r\n                      TMMCHARGES A, MCHARGEDETAIL  B,tmmhead c,\r\n                        TMMDETAIL mmdetail\r\n              LEFT OUTER JOIN  TMMHEAD head on(mmdetail.DOCUMENTID = head.documentid)\r\n              LEFT OUTER JOIN tlotdetail lot on(mmdetail.documentdetailid= lot.objectid and mmdetail.documentid= lot.objectheaderid and head.biztransactiontypeid= lot.biztransactiontypeid)\r\n              left outer join tlot lm on(lot.lotid= lm.lotid)\r\n                LEFT OUTER JOIN MITEMSTOCK itstk ON(itstk.ITEMID = mmdetail.ITEMID and head.STOREID = itstk.STOREID)\r\n                                  LEFT OUTER JOIN(Select mmhead.DOCUMENTID as DocumentId, mmhead.DOCUMENTDATE as DocumentDate,\r\n                                     mmhead.DOCUMENTNUMBER as DocumentNumber,\r\n                                     mmhead.ReferenceNumber as DocumentReferenceNumber,\r\n                                     mmhead.ReferenceDate as DocumentReferenceDate,\r\n                                     allocation.ObjectId as DocumentDetailId,\r\n                                     allocation1.ObjectHeaderId as ObjectHeaderId,\r\n                                    allocation1.ObjectId as ObjectId\r\n                                  from TMMHead mmhead, TAllocation allocation, TAllocation allocation1\r\n                                  where 1=1\r\n                                     and mmhead.BizTransactionTypeId = allocation.BizTransactionTypeId\r\n                                     and mmhead.DOCUMENTID = allocation.ObjectHeaderId\r\n                                     and allocation.ALLOCATIONID = allocation1.AllotedAllocationId\r\n                                     and allocation1.ObjectHeaderTypeId = -1899997952\r\n                                     and allocation1.ObjectTypeId = -1899997854\r\n                                     and allocation1.ALLOCATIONTYPE = 1\r\n                                     and allocation.ALLOCATIONTYPE = 0) pre ON(pre.ObjectHeaderId = mmdetail.DOCUMENTID and pre.OBJECTID = mmdetail.DOCUMENTDETAILID)\r\n                                  LEFT OUTER JOIN(Select\r\n                                     mmhead.DOCUMENTID as DocumentId,\r\n                                     mmhead.DOCUMENTDATE as DocumentDate,\r\n                                     mmhead.DOCUMENTNUMBER as DocumentNumber,\r\n                                     mmhead.ReferenceNumber as DocumentReferenceNumber,\r\n                                     mmhead.ReferenceDate as DocumentReferenceDate,\r\n                                     allocation.ObjectId as DocumentDetailId,\r\n                                     allocation1.ObjectHeaderId as ObjectHeaderId,\r\n                                     allocation1.ObjectId as ObjectId\r\n                                  from TMMHead mmhead, TAllocation allocation, TAllocation allocation1\r\n                                  where 1=1\r\n                                     and mmhead.BizTransactionTypeId = allocation.BizTransactionTypeId\r\n                                     and mmhead.DOCUMENTID = allocation.ObjectHeaderId\r\n                                     and allocation.ALLOCATIONID = allocation1.AllotedAllocationId\r\n                                     and allocation1.ObjectHeaderTypeId = -1899997952\r\n                                     and allocation1.ObjectTypeId = -1899997854\r\n                                     and allocation1.ALLOCATIONTYPE = 1\r\n                                     and allocation.ALLOCATIONTYPE = 0) prepre ON(prepre.ObjectHeaderId = pre.DocumentId and prepre.OBJECTID = pre.DocumentDetailId),\r\n                      MACCOUNT headaccount, MACCOUNT chargeaccount,MBIZTRANSACTIONTYPE biztype, mitem i\r\n                where\r\n                    A.CHARGEDETAILID = B.CHARGEDETAILID\r\n                    and c.DOCUMENTID =a.DOCUMENTID\r\n                    and c.DOCUMENTID =mmdetail.DOCUMENTID\r\n                    and mmdetail.itemid=i.itemid\r\n                    and c.PARTYID =headaccount.ACCOUNTID\r\n                    and a.PARTYACCOUNTID =chargeaccount.ACCOUNTID\r\n                    and c.BIZTRANSACTIONTYPEID =biztype.BIZTRANSACTIONTYPEID \r\n                --commented on 19 july 2016 as per redmine 11262\r\n                --     and mmdetail.SLNO =1\r\n                    and a.CALCULATEDVALUE<>0\r\n";
                // Request criteria go in first and the user's own criteria second, both while the
                // text still ends in the WHERE clause; GROUP BY and HAVING are appended only
                // afterwards.
                SQLSelect = ApplyCommisionReport(SQLSelect, CriteriaDTO, LoginDTO);
                SQLSelect = ApplyCommisionReport(SQLSelect, LoginDTO.UserCriteriaDTO, LoginDTO);
                SQLSelect += "group by \r\n";
                // Rate and LotNumber are not listed here but taken with MAX, so detail lines that
                // differ only in rate or lot collapse into one row.
                SQLSelect += " A.DOCUMENTID ,\r\nc.DocumentNumber ,\r\nc.documentdate,\r\nc.referencenumber ,\r\nc.REFERENCEDATE ,\r\nA.pARTYACCOUNTID,\r\nA.CONTRAACCOUNTID , \r\nheadaccount.ACCOUNTCODE ,\r\nheadaccount.ACCOUNTNAME ,\r\nchargeaccount.ACCOUNTCODE ,\r\nchargeaccount.ACCOUNTNAME,\r\n prepre.DocumentNumber ,\r\npre.DocumentNumber,mmdetail.ITEMNETVALUE,mmdetail.ITEMBASICVALUE,i.itemcode,i.itemname,mmdetail.GOODQUANTITY,mmdetail.PACKQUANTITY\r\n";
                // The CASE yields 0 for every charge that is not a commission, so a group holding
                // only other charge natures has a maximum of 0 and is removed.
                SQLSelect += "having MAX(CASE WHEN B.CHARGENATURE IN ('COMMISSION') THEN  A.INPUTVALUE  ELSE 0 END)<>0  \r\n";

                // When Count is true the query is not run; the caller gets a one-element list
                // whose NumberOfRecords is 0.
                if (!Count)
                {
                    return generalDAO.ExceuteSelectQuery<CommissionReportDTO>(SQLSelect, LoginDTO, FirstNumber, MaxResult);
                }
                else
                {
                    List<CommissionReportDTO> Data = new List<CommissionReportDTO>();
                    CommissionReportDTO CommissionReportDTOcountobj = new CommissionReportDTO();
                    long countstocktransferrec = 0;
                    CommissionReportDTOcountobj.NumberOfRecords = countstocktransferrec;
                    Data.Add(CommissionReportDTOcountobj);
                    return Data;
                }

            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                generalDAO = null;
            }
        }

        /// <summary>
        /// Maps the criteria field names a caller may send to column expressions of the commission
        /// query, using its aliases c, a and biztype, and lets ApplyCriteria rewrite the SQL with
        /// that map. A null CriteriaDTO returns the SQL unchanged, which covers a login whose
        /// UserCriteriaDTO is null.
        /// </summary>
        public string ApplyCommisionReport(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonfunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] commercialinvoiceMapObj ={
                        {"PeriodFromDate","c.DocumentDate"},
                        { "PeriodToDate","c.DocumentDate"},
                        { "FromDocumentId","c.DocumentId"},
                        { "ToDocumentId","c.DocumentId"},
                        { "BIZTransactionClassId","biztype.BIZTransactionClassId"},
                        { "BIZTransactionSubClassId","biztype.BIZTransactionSubClassId"},
                        { "BIZTransactionId","biztype.BIZTransactionId"},
                        { "BIZTransactionTypeId","c.BIZTRANSACTIONTYPEID"},
                        { "DutyTransactionTypeId","c.DUTYTRANSACTIONTYPEID"},
                        { "TaxTransactionTypeId","c.TaxTransactionTypeId"},
                        { "PartyId","c.PartyId"},
                        { "PartyAgentId","a.PartyAgentId"},
                        { "OUId","c.OUId"}
                    };
                    sql = commonfunctionFrameDAL.ApplyCriteria(sql, commercialinvoiceMapObj, CriteriaDTO, LoginDTO);
                }
                return sql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                commonfunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Returns, per item and SKU, purchase rows whose rate lies below the highest sales rate
        /// with the given percentage taken out, together with the difference value and the duty on
        /// it at that percentage. Only positive differences and positive remaining quantities are
        /// returned. A null CriteriaDTO ends the call with NotFoundException before any SQL runs.
        /// </summary>
        public List<TaxDifferentialDutyReportDTO> GetDifferentialDutyTaxReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL commonfunctionFrameDAL = new CommonFunctionFrameDAL();
            // Created only after all SQL text is prepared; starting at null lets the catch block
            // tell whether there is a session to roll back.
            IGenericLazyLoadingFrameDAL generaLazyloadingDao = null;

            try
            {
                string sqlPurchase = "";
                string sqlSales = "";
                string SQLSelect = "";
                string FilterOUIds1 = "";
                string FromDate = "";
                string ToDate = "";
                string OUIds = "";
                // Percentage used by the final query when no filtervalue criterion is sent.
                string filtervalue = "1";

                if (CriteriaDTO != null)
                {
                    // Only SectionCriteriaList[0] is read, so an empty section list throws here,
                    // and a criterion with a null FieldName throws on ToLower. Names are compared
                    // in lower case, so PeriodFromDate and periodfromdate both match.
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                    {
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodfromdate")
                        {
                            // The field value is converted to Int64, turned into a date by
                            // FromEpoch and written as yyyy/MM/dd with the invariant culture, so
                            // the text placed between the quotes around ':periodfromdate' does not
                            // depend on the server's locale. Without this criterion FromDate stays
                            // empty.
                            FromDate = commonfunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd", CultureInfo.InvariantCulture);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
                        {
                            // Same conversion as the start date, filling the quoted
                            // ':periodtodate' placeholder; without this criterion ToDate stays
                            // empty.
                            ToDate = commonfunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd", CultureInfo.InvariantCulture);
                        }

                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ouid".ToLower())
                        {
                            OUIds = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                            // The condition uses alias b, which is TMMHEAD in both the purchase
                            // and the sales query, so one string serves both. Each ouid criterion
                            // appends its own AND clause, so two ouid criteria require a document
                            // to match both lists.
                            FilterOUIds1 = FilterOUIds1 + " and  b.ouid in(" + ToNumericIdList(OUIds) + ")";
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "filtervalue".ToLower())
                        {
                            filtervalue = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                            decimal parsedFilterValue;
                            // Only a value that parses as an invariant-culture decimal reaches the
                            // SQL, rewritten in invariant form; anything else falls back to 1. For
                            // example, "12.5" stays "12.5", "1,000" becomes "1000" and "abc"
                            // becomes "1".
                            filtervalue = decimal.TryParse(filtervalue, NumberStyles.Number, CultureInfo.InvariantCulture, out parsedFilterValue)
                                ? parsedFilterValue.ToString(CultureInfo.InvariantCulture)
                                : "1";
                        }
                    }
                }
                else
                {
                    throw new NotFoundException(ExceptionMessages.UNID0141);
                }

                // Sums goodquantity per item, SKU, rate and posted cost into the session temp
                // table #diffdutypur, taking lines of documents in the transaction class fixed
                // here whose party has isintercompany 0. The same item and SKU can therefore
                // appear on several rows, one per distinct rate and cost. :temp1replacefilter
                // becomes the OU condition, or nothing when no ouid was sent.
                sqlPurchase = "select \r\n                 a.itemid,\r\n                 a.skuid,\r\n                 a.rate PURCHASERATE,\r\n                 a.itempostedcost purchasecost,\r\n                 SUM(a.goodquantity) PURCHASEQuantity\r\n                into #diffdutypur\r\n            from\r\n                 TMMDETAIL a,\r\n                 TMMHEAD b,\r\n                 MBIZTRANSACTIONTYPE d,\r\n                 maccount e\r\n            where\r\n                    a.DOCUMENTID = b.DOCUMENTID\r\n                 and b.BIZTRANSACTIONTYPEID =d.BIZTRANSACTIONTYPEID\r\n                 and d.BIZTRANSACTIONCLASSID in (-1799999923) --purchasse invoice class id--   fixed\r\n                 and b.partyid=e.accountid\r\n                 and e.isintercompany=0     -- only for intercomany purchase-- fixed\r\n                 :temp1replacefilter\r\n                and b.documentdate between ':periodfromdate' and ':periodtodate'   -- from date, todate\r\n            group by\r\n                   a.itemid,a.skuid,a.RATE,a.itempostedcost\r\n";

                // Sums sales quantities per item, SKU and rate into #diffdutysale, keeping only
                // item and SKU pairs present in #diffdutypur. CalculatedRate always takes a fixed
                // 12.5% off the sales rate, whatever filtervalue is: a rate of 100 gives 100 -
                // 12.5 = 87.5. Because this query reads #diffdutypur, it must run after the
                // purchase query and in the same session.
                sqlSales = "select\r\n                a.itemid,\r\n                a.skuid,\r\n               (a.RATE - (a.RATE * 12.5/100)) CalculatedRate , \r\n                a.RATE SalesRate ,\r\n                SUM(a.goodquantity) SalesQuantity\r\n               into #diffdutysale\r\n           from\r\n                TMMDETAIL a,\r\n                TMMHEAD b,\r\n                MBIZTRANSACTIONTYPE d,\r\n                #diffdutypur p\r\n           where\r\n                   a.DOCUMENTID = b.DOCUMENTID\r\n                and b.BIZTRANSACTIONTYPEID =d.BIZTRANSACTIONTYPEID\r\n                and d.BIZTRANSACTIONCLASSID in (-1799999904) --Sales invoice class id   fixed\r\n                and p.itemid=a.itemid\r\n                and p.skuid=a.skuid\r\n                :temp1replacefilter \r\n                and b.documentdate between ':periodfromdate' and ':periodtodate'   -- from date ,todate\r\n           group by \r\n           a.itemid,a.skuid,a.RATE\r\n";

                // A purchase row is matched to sales whose CalculatedRate equals its purchase
                // rate, and that quantity is subtracted as already sold at the same rate.
                // MaxSaleRate falls back to the item master rate when there were no sales. With
                // filtervalue 12.5, MaxSaleRate 112.5 gives 112.5 / 112.5 * 100 = 100.00. A
                // purchase rate of 90 then gives Differencerate 10. A purchase of 50 less 20 sold
                // leaves 30, so DifferenceValue is 300.00 and DifferentialDuty is 12.5 / 100.0 *
                // 300 = 37.50.
                SQLSelect = "select  \r\n                 a.itemid as ItemId, \r\n                 a.skuid as SKUId, \r\n                 i.itemcode as ItemCode, \r\n                 i.itemname as ItemName, \r\n                 s.skucode as SKUCode, \r\n                 s.skuname as SKUName, \r\n                 a.purchaserate as PurchaseRate, \r\n                 a.purchasecost as PurchaseCost, \r\n                 a.purchaseQuantity as PurchaseQuantity, \r\n                 isnull(b.salesquantity,0) SameRateSalesquantity , \r\n                 (a.purchasequantity - isnull(b.salesquantity,0)) NetPurchaseQuantity,   -- after adjusting sales done at same rate, \r\n                 isnull(c.maxsalerate,i.salesrate) as MaxSaleRate,  \r\n                 round(isnull(c.maxsalerate,i.salesrate) / (100 + :filtervalue)*100,2)  CalculatedRate, \r\n                 round(isnull(c.maxsalerate,i.salesrate) / (100 + :filtervalue)* 100,2) -  (a.purchaseRATE)   Differencerate, \r\n                 round((a.purchasequantity - isnull(b.salesquantity,0)) * (round(isnull(c.maxsalerate,i.salesrate) / (100 + :filtervalue)*100,2) -  (a.purchaseRATE) ),2) DifferenceValue, \r\n                 round(:filtervalue/(100.0) * round((a.purchasequantity - isnull(b.salesquantity,0)) * (round(isnull(c.maxsalerate,i.salesrate) / (100 +:filtervalue)*100,2) -  (a.purchaseRATE) ),2),2) DifferentialDuty  \r\n            from \r\n                 #diffdutypur a \r\n                 left outer join #diffdutysale b on (a.itemid=b.itemid and a.skuid=b.skuid and a.purchaserate=b.calculatedrate) \r\n                 left outer join (select ic.itemid,ic.skuid,max(ic.salesrate) maxsalerate from #diffdutysale ic group by ic.itemid,ic.skuid) c \r\n                on (a.itemid=c.itemid and a.skuid=c.skuid) \r\n                 , mitem i \r\n                 , msku s \r\n            where 1=1 \r\n               and a.itemid=i.itemid \r\n               and a.skuid=s.skuid \r\n               and round(isnull(c.maxsalerate,i.salesrate) / (100 + :filtervalue)* 100,2) -  (a.purchaseRATE) >0   -- only +ve diff \r\n               and   (a.purchasequantity - isnull(b.salesquantity,0)) >0 --only qty +ve\r\n";

                // The lazy-loading DAO keeps one session for all three statements. #diffdutypur
                // and #diffdutysale are SQL Server local temp tables, visible only to the
                // connection that created them, so the final select must run through this same
                // object.
                generaLazyloadingDao = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                string[] sqlpurNamedParameter = { "periodfromdate", "periodtodate", "temp1replacefilter", "filtervalue" };
                object[] sqlpurparamValues = { FromDate, ToDate, FilterOUIds1, filtervalue };

                // The dates land inside the quotes already written around ':periodfromdate' and
                // ':periodtodate', and :temp1replacefilter is replaced by raw SQL text, so the
                // substitution works on the query text itself.
                sqlPurchase = commonfunctionFrameDAL.ChangedByNamedParam(sqlPurchase, sqlpurNamedParameter, sqlpurparamValues);

                // Creates #diffdutypur; nothing is read back at this step.
                generaLazyloadingDao.ExceuteQuery(sqlPurchase, LoginDTO);

                string[] sqlsalesNamedParameter = { "periodfromdate", "periodtodate", "temp1replacefilter", "filtervalue" };
                object[] sqlsalesparamValues = { FromDate, ToDate, FilterOUIds1, filtervalue };

                sqlSales = commonfunctionFrameDAL.ChangedByNamedParam(sqlSales, sqlsalesNamedParameter, sqlsalesparamValues);

                // Creates #diffdutysale, which needs #diffdutypur from the previous statement.
                generaLazyloadingDao.ExceuteQuery(sqlSales, LoginDTO);

                string[] sqlSelectNamedParameter = { "filtervalue" };
                object[] sqlSelectparamValues = { filtervalue };

                // Only :filtervalue occurs in the final select; it is replaced, unquoted, by the
                // parsed number in every formula that uses it.
                SQLSelect = commonfunctionFrameDAL.ChangedByNamedParam(SQLSelect, sqlSelectNamedParameter, sqlSelectparamValues);

                // Item and SKU filters reach only the final select, after both temp tables are
                // filled, so they narrow the report rows but not what the temp tables hold.
                SQLSelect = ApplyDifferentialDutyTaxReport(SQLSelect, CriteriaDTO, LoginDTO);
                SQLSelect = ApplyDifferentialDutyTaxReport(SQLSelect, LoginDTO.UserCriteriaDTO, LoginDTO);
                if (!Count)
                {
                    // Runs the paged select in the session that created the temp tables.
                    return generaLazyloadingDao.ExceuteSelectQuerySameSession<TaxDifferentialDutyReportDTO>(SQLSelect, LoginDTO, FirstNumber, MaxResult);
                }
                else
                {
                    // As in the commission report, Count returns a one-element list with
                    // NumberOfRecords 0, but only after both temp tables have been built.
                    List<TaxDifferentialDutyReportDTO> Data = new List<TaxDifferentialDutyReportDTO>();
                    TaxDifferentialDutyReportDTO CommissionReportDTOcountobj = new TaxDifferentialDutyReportDTO();
                    long countstocktransferrec = 0;
                    CommissionReportDTOcountobj.NumberOfRecords = countstocktransferrec;
                    Data.Add(CommissionReportDTOcountobj);
                    return Data;
                }
            }
            catch (Exception Ex)
            {
                if (generaLazyloadingDao != null)
                {
                    // Rollback runs only when the DAO exists, that is, when the failure came after
                    // the SQL was prepared; a failure while reading criteria leaves it null.
                    generaLazyloadingDao.Rollback();
                }
                throw Ex;
            }
            finally
            {
                commonfunctionFrameDAL = null;
                generaLazyloadingDao = null;
            }

        }

        /// <summary>
        /// Maps ItemId and SKUId criteria to alias a, which in the final differential select is
        /// #diffdutypur, and hands the map to ApplyCriteria. A null CriteriaDTO, such as a null
        /// UserCriteriaDTO, returns the SQL unchanged.
        /// </summary>
        public string ApplyDifferentialDutyTaxReport(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonfunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] MapObj = {
                        { "ItemId","a.itemid"} ,
                        { "SKUId","a.skuid"}
                    };
                    sql = commonfunctionFrameDAL.ApplyCriteria(sql, MapObj, CriteriaDTO, LoginDTO);
                }
                return sql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                commonfunctionFrameDAL = null;
            }
        }
    }
}
