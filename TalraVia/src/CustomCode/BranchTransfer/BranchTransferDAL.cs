/*
 * Builds and runs a branch-transfer proposal. From filters for stores, a cut-off date and a
 * percentage, it works out how much stock to move to each branch for each item.
 * GetBranchTransferLoad reads and checks the filters, then loads the login's working organization
 * unit. It fills a fixed SQL template with these values and passes it through
 * ApplyBranchTransferCriteria for item filtering. It then appends the sort order and runs the text
 * as a paged select. The template sums ledger stock per item up to the date, takes the given
 * percentage, and splits it across branch rows by each branch's positive stock on hand.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Omu.ValueInjecter;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using TalraVia.DTO.BranchTransfer;
using Evrenia.AdminDAL.Poco;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;

namespace TalraVia.CustomCode.BranchTransfer
{
    /// <summary>
    /// Holds no fields, so each call creates its own helper objects and data session.
    /// </summary>
    public class BranchTransferDAL : IBranchTransferDAL
    {
        #region Method

        /// <summary>
        /// Returns one page of transfer rows; FirstNumber and MaxResult are handed to
        /// ExceuteSelectQuery for paging. The first criteria section must carry StoreId, Percentage
        /// and PeriodToDate. A null CriteriaDTO throws NotFoundException, and any missing or
        /// unparsable filter throws MethodNotAllowedException before a data session is opened.
        /// </summary>
        public IList<BranchTransferOutputDTO> GetBranchTransferLoad(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            #region Variable

            // Stays null until every filter is valid, which is how the catch block knows whether a
            // session exists to roll back.
            IGenericLazyLoadingFrameDAL LazyLoadingFrameDAL = null;
            string query = "";
            IList<BranchTransferOutputDTO> BranchTransferOutputDTOList = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            #endregion

            try
            {
                #region Validation
                // Only a null CriteriaDTO is checked here; the loop below also expects
                // SectionCriteriaList to hold at least one section.
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0077);                    
                }
               
                #endregion

                #region Body

                // Each filter starts as an empty string, and an empty string after the loop is
                // taken to mean the filter was not supplied.
                string StoreId = "";
                string PeriodToDate = "";
                string Percentage = "";
                // Only the first section is scanned. Field names match regardless of case, so
                // "storeid" and "STOREID" both count, and when a name appears twice the later
                // value wins.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "StoreId".ToLower())
                    {
                        // Kept as text because it may be a comma-separated list such as "12,15",
                        // which is checked part by part further down.
                        StoreId = Convert.ToString( CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);

                    }

                    // The percentage is also kept as text here and parsed only after all three
                    // filters are known to be present.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "Percentage".ToLower())
                    {
                        Percentage = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "PeriodToDate".ToLower())
                    {
                        // The field value is an epoch number that FromEpoch turns into a date. It
                        // is written as dd-MMM-yyyy with invariant month abbreviations, because
                        // the template quotes it and compares it with StockLedgerDate.
                        PeriodToDate = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture);
                    }
                }
                // The checks run in this order, so when several filters are missing only the store
                // message is reported.
                if (StoreId == "")
                {
                    throw new MethodNotAllowedException("Pl pass store filter..");
                }
                if (Percentage == "")
                {
                    throw new MethodNotAllowedException("Pl pass Percentage..");
                }
                if (PeriodToDate == "")
                {
                    throw new MethodNotAllowedException("Pl pass PeriodToDate filter..");
                }

                // Every comma-separated part must parse as a whole number after trimming: "12, 15"
                // passes, while "12;15" or "12,abc" fails. The original string, spaces included,
                // is what later goes into the IN lists.
                foreach (string StoreIdPart in StoreId.Split(','))
                {
                    long StoreIdValue;
                    if (!long.TryParse(StoreIdPart.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out StoreIdValue))
                    {
                        throw new MethodNotAllowedException("Pl pass valid store filter..");
                    }
                }
                decimal PercentageValue;
                // Parsed with the current culture, so in a culture that uses a comma decimal
                // separator "12,5" reads as 12.5.
                if (!decimal.TryParse(Percentage, NumberStyles.Number, CultureInfo.CurrentCulture, out PercentageValue))
                {
                    throw new MethodNotAllowedException("Pl pass valid Percentage..");
                }
                // Rewritten with invariant formatting so the SQL text always uses a dot, e.g. 12.5
                // becomes "12.5".
                Percentage = PercentageValue.ToString(CultureInfo.InvariantCulture);

                // Opened only after every filter is valid. The same session loads the organization
                // unit and runs the query, and it is then committed or rolled back below.
                LazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO,false,false);
                OrganizationUnit ou1;
                // The code of the login's working organization unit becomes the FROMBRANCH value
                // on every returned row.
                ou1 = LazyLoadingFrameDAL.Get<OrganizationUnit>(LoginDTO.WorkOUId, LoginDTO, null);

                // Colon placeholders are replaced as plain text later, not bound as parameters.
                // ':fromoucode' and ':todate' sit inside quotes and become string literals, while
                // :storeid, :ouid and :percentage are inserted bare. Ledger stock adds
                // GoodQuantity for post type 0 and subtracts it for type 1. Example: item stock
                // 200 at 25 percent gives cdc_per 50. A branch with soh 30, where the item's
                // positive soh across branches totals 100, gets diststk Round(50*30/100) = 15. A
                // zero total divides by 1 instead.
                query = @"SELECT 
                   ':fromoucode' as FROMBRANCH,
                   a.oucode as TOBRANCH,
                  a.itemcode as ITEMCODE,
                  m.itemname as ITEMNAME,
                  a.skucode as SKUCODE,
                  a.SKUNAME as SKUNAME,
            --      a.quantity,
            --      A.REMARKS,
                  Nvl(a.SOH, 0) AS SOURCESTOCK,
                  Nvl(b.cdc_per, 0)  AS TOTSTKTODISTRIBUTE,
                  Nvl(b.diststk, 0)  AS QTYTOTRANSFER,
                  A.SALE30       AS     DAYSSALE30,
                  A.SALE90       AS     DAYSSALE90,
                  A.SOH          AS     SOH
            --       A.S_NS             AS S/NS
               FROM   mitem m,
            (SELECT a.oucode,
                    a.itemcode,
                  --  a.ItemName,
                    STOCK.skucode,
                    STOCK.skuname,
                    Nvl(STOCK.CDCSTOCK, 0)CDCSTOCK,
                    A.SALE30,
                    A.SALE90,
                    A.SOH
             FROM   FSALEPLANDUMMY a
                    LEFT JOIN (SELECT DISTINCT store.storecode,
                                               stockledger.ITEMID  AS ItemId,
                                               item.itemcode,
                                               stockledger.STOREID AS StoreId,
                                               stockledger.ouid    AS OUId,
                                               item.defaultskuid,
                                               S.skucode,
                                               S.skuname,
                                               Nvl(Sum(CASE stockledger.StockPostType
                                                         WHEN 0 THEN stockledger.GoodQuantity
                                                         WHEN 1 THEN stockledger.GoodQuantity * -1
                                                       END), 0)    AS CDCSTOCK
                               FROM   TSTOCKLEDGER stockledger
                                      CROSS apply (SELECT DISTINCT im.itemid,
                                                                   item.itemcode,
                                                                   item.defaultskuid
                                                   FROM   mitemou im,
                                                          mitem item
                                                   WHERE  1 = 1
                                                          AND stockledger.itemid = im.itemid
                                                          AND im.itemid = item.itemid
                                                          AND im.OUId IN( :ouid )) item
                                                  LEFT JOIN msku s
                                                    ON ( s.itemid = item.itemid
                                                         AND s.skuid = item.defaultskuid ),
                                      MBIZTRANSACTIONTYPE biztransactiontype,
                                      MBIZTRANSACTIONCLASS class,
                                      mstore store
                               WHERE  1 = 1
                                      AND biztransactiontype.BIZTRANSACTIONCLASSID = class.BIZTRANSACTIONCLASSID
                                      AND stockledger.STOCKPOSTTYPE IN ( 0, 1 )
                                      AND stockledger.ITEMID = item.ITEMID
                                      AND stockledger.STOREID = store.STOREID
                                      AND stockledger.StockLedgerDate <= ':todate'
                                      AND stockledger.BizTransactionTypeId = biztransactiontype.BizTransactionTypeId
                                      AND stockledger.StoreId IN( :storeid )
                                      AND stockledger.LocationType IN( 0 )
                                      AND stockledger.OUId IN( :ouid )
                               GROUP  BY item.defaultskuid,
                                         S.skucode,
                                         S.skuname,
                                         stockledger.ITEMID,
                                         stockledger.STOREID,
                                         stockledger.ouid,
                                         store.storecode,
                                         item.itemcode
                               ORDER  BY item.itemcode)stock
                      ON ( a.itemcode = stock.itemcode )
             ORDER  BY A.itemcode,
                       A.OUCODE) a
            LEFT JOIN (SELECT DISTINCT p.oucode,
                                       p.itemcode,
                                       a.SOH,
                                       b.cdcstk,
                                       Round(b.cdcstk * ( :percentage/ 100 ))                                           cdc_per,
                                       Round(( Round(b.cdcstk * ( :percentage/ 100 )) * ( CASE
                                                                                     WHEN p.soh > 0 THEN p.soh
                                                                                     ELSE 0
                                                                                   END ) ) /case when a.SOH=0 then 1 else a.SOH end)diststk
                       FROM   FSALEPLANDUMMY p
                              LEFT JOIN (SELECT DISTINCT itemcode,
                                                         Sum(soh),
                                                         Sum (CASE
                                                                WHEN soh > 0 THEN soh
                                                                ELSE 0
                                                              END)soh,
                                                         Sum (CASE
                                                                WHEN soh<= 0 THEN soh
                                                                ELSE 0
                                                              END)
                                         FROM   FSALEPLANDUMMY
                                         GROUP  BY itemcode
                                         ORDER  BY itemcode)a
                                ON ( a.itemcode = p.itemcode )
                              LEFT JOIN (SELECT DISTINCT itemcode,
                                                         Sum(cdcstock)cdcstk
                                         FROM   (SELECT DISTINCT store.storecode,
                                                                 stockledger.ITEMID  AS ItemId,
                                                                 item.itemcode,
                                                                 stockledger.STOREID AS StoreId,
                                                                 stockledger.ouid    AS OUId,
                                                                 Nvl(Sum(CASE stockledger.StockPostType
                                                                           WHEN 0 THEN stockledger.GoodQuantity
                                                                           WHEN 1 THEN stockledger.GoodQuantity * -1
                                                                         END), 0)    AS CDCSTOCK
                                                 FROM   TSTOCKLEDGER stockledger
                                                        CROSS apply (SELECT DISTINCT im.itemid,
                                                                                     item.itemcode
                                                                     FROM   mitemou im,
                                                                            mitem item
                                                                     WHERE  1 = 1
                                                                            AND stockledger.itemid = im.itemid
                                                                            AND im.itemid = item.itemid
                                                                            AND im.OUId IN( :ouid )) item,
                                                        MBIZTRANSACTIONTYPE biztransactiontype,
                                                        MBIZTRANSACTIONCLASS class,
                                                        mstore store
                                                 WHERE  1 = 1
                                                        AND biztransactiontype.BIZTRANSACTIONCLASSID = class.BIZTRANSACTIONCLASSID
                                                        AND stockledger.STOCKPOSTTYPE IN ( 0, 1 )
                                                        AND stockledger.ITEMID = item.ITEMID
                                                        AND stockledger.STOREID = store.STOREID
                                                        AND stockledger.StockLedgerDate <= ':todate'
                                                        AND stockledger.BizTransactionTypeId = biztransactiontype.BizTransactionTypeId
                                                        AND stockledger.StoreId IN( :storeid )
                                                        AND stockledger.LocationType IN( 0 )
                                                        AND stockledger.OUId IN( :ouid )
                                                 GROUP  BY stockledger.ITEMID,
                                                           stockledger.STOREID,
                                                           stockledger.ouid,
                                                           store.storecode,
                                                           item.itemcode)
                                         GROUP  BY itemcode
                                         ORDER  BY itemcode)b
                                ON a.itemcode = b.itemcode
                       ORDER  BY p.itemcode)b
              ON ( a.oucode = b.oucode
                   AND a.itemcode = b.itemcode )
               WHERE  1 = 1
            AND a.itemcode = m.itemcode
            --AND a.OUCODE IN ( 'HD1' )
            --AND a.itemcode='IT00063503'
            --AND m.brandcode = 'PH'
";

                // Criteria are applied before the placeholders are filled and before ORDER BY is
                // added, so the text passed in still ends with the WHERE conditions.
                query = ApplyBranchTransferCriteria(query, CriteriaDTO, LoginDTO);

                // Each Replace swaps every occurrence, so both stock subqueries receive identical
                // store, unit, date and percentage values.
                query = query.Replace(":fromoucode", ou1.Code.ToString());
                // The working unit id limits both the item-unit links in the CROSS APPLY and the
                // ledger rows themselves.
                query = query.Replace(":ouid", LoginDTO.WorkOUId.ToString());
                // The store text is inserted exactly as supplied, which is why each part was
                // checked as an integer above.
                query = query.Replace(":storeid", StoreId);
                query = query.Replace(":todate", PeriodToDate);                
                query = query.Replace(":percentage", Percentage);

                // The sort is appended last, after criteria handling and placeholder replacement,
                // so it closes the finished statement.
                query = query + "" +
                       @"
ORDER  BY A.itemcode,
            A.OUCODE 
";

                // Retrieving records
                BranchTransferOutputDTOList = LazyLoadingFrameDAL.ExceuteSelectQuery<BranchTransferOutputDTO>(query, LoginDTO, FirstNumber, MaxResult, null);

                // Commits only after the select has succeeded; if any step after the session was
                // opened throws, control goes to the catch, which rolls back instead.
                LazyLoadingFrameDAL.Commit();

                #endregion

                return BranchTransferOutputDTOList;

            }
            catch (Exception ex)
            {
                #region Rollback

                // When validation failed, the session was never created, so no rollback is
                // attempted.
                if (LazyLoadingFrameDAL != null)
                {
                    LazyLoadingFrameDAL.Rollback();
                }

                #endregion
                #region Log and Throw

                // Rethrows the same exception object, so callers still receive NotFoundException
                // or MethodNotAllowedException with its message.
                throw ex;

                #endregion
            }
            finally
            {
                #region Finally

                // Runs on success and failure alike and only clears the local references.
                LazyLoadingFrameDAL = null;
                query = null;
                BranchTransferOutputDTOList = null;
                #endregion
            }
        }
        /// <summary>
        /// Adds the caller's extra filters to the query text through
        /// CommonFunctionFrameDAL.ApplyCriteria and returns the result. With a null CriteriaDTO the
        /// text comes back unchanged.
        /// </summary>
        public string ApplyBranchTransferCriteria(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                #region Validation

                #endregion

                #region Body

                if (CriteriaDTO != null)
                {
                    // Maps the criteria field ItemId to the column m.ItemId, where m is the mitem
                    // alias in the branch-transfer query. This is the only mapped field.
                    string[,] FieldMapping =
                    {
                            { "ItemId", "m.ItemId"}
                            
                    };

                    Hql = CommonFunctionFrameDAL.ApplyCriteria(Hql, FieldMapping, CriteriaDTO, LoginDTO);
                }
                #endregion

                return Hql;
            }
            catch (Exception ex)
            {
                #region Rollback


                #endregion
                #region Log and Throw

                // Any failure from ApplyCriteria is passed straight to the caller; this method
                // opens no session, so nothing is rolled back here.
                throw ex;

                #endregion
            }
            finally
            {
                #region Finally
                // Clears the helper reference whether the criteria were applied or an exception
                // was thrown.
                CommonFunctionFrameDAL = null;
                #endregion
            }
        }
        #endregion
    }
}
