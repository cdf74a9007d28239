/*
 * Builds and runs SQL for an MM document's save, its BOM consumption and its physical stock
 * mismatch checks. Most methods run nothing: they return SQL text built from integer ids, and the
 * caller runs it. DeleteMMHeadTailsForOracle runs its deletes on a transaction object the caller
 * passes in and leaves commit and rollback to that caller. GetMMForConsumptionBOM and
 * GetMismatchFromPhysicalStock each open their own NHibernate session, commit after a successful
 * read and roll back on failure. GetMismatchFromPhysicalStock must run its statements in order on
 * one session, because each later statement reads temporary tables that earlier ones fill.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.DTO.Criteria;
using TalraVia.DTO.MMHead;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Login;

namespace TalraVia.CustomCode.MMHead
{
    public partial class MMHeadDAL : IMMHeadDAL
    {
        /// <summary>
        /// Removes every detail row of one document, and the rows that hang off those details,
        /// through SameTransaction. It neither commits nor rolls back, so the caller decides
        /// whether the deletions stand. The TMMHEAD row itself is not touched. It returns true only
        /// when every statement ran; the first failing statement stops the rest and its exception
        /// goes to the caller.
        /// </summary>
        public bool DeleteMMHeadTailsForOracle(int MMHeadId, LoginDTO LoginDTO , IGenericLazyLoadingFrameDAL SameTransaction = null)
        {

            try
            {
                // Tables keyed by DOCUMENTDETAILID are cleared first, because their IN subselect
                // reads TMMDETAIL. If the detail rows were deleted earlier, these subselects would
                // match nothing and the child rows would be left behind. The id goes into the text
                // as a quoted literal.
                string Hql = "DELETE FROM TMMPARAMETER WHERE DOCUMENTDETAILID" +
                                 " IN(SELECT DISTINCT DOCUMENTDETAILID FROM TMMDETAIL WHERE DOCUMENTID='" + MMHeadId.ToString() + "') ";
                SameTransaction.ExceuteUpdateQuery(Hql, LoginDTO, null);



                 Hql = "DELETE FROM TMMDETAILPROCESS WHERE DOCUMENTDETAILID" +
                                 " IN(SELECT DISTINCT DOCUMENTDETAILID FROM TMMDETAIL WHERE DOCUMENTID='" + MMHeadId.ToString() + "') ";
                SameTransaction.ExceuteUpdateQuery(Hql, LoginDTO, null);


                 Hql = "DELETE FROM TMMCHARGES WHERE DOCUMENTDETAILID" +
                                 " IN(SELECT DISTINCT DOCUMENTDETAILID FROM TMMDETAIL WHERE DOCUMENTID='" + MMHeadId.ToString() + "') ";
                SameTransaction.ExceuteUpdateQuery(Hql, LoginDTO, null);



                 Hql = "DELETE FROM TMMADDON WHERE DOCUMENTDETAILID" +
                                 " IN(SELECT DISTINCT DOCUMENTDETAILID FROM TMMDETAIL WHERE DOCUMENTID='" + MMHeadId.ToString() + "') ";
                SameTransaction.ExceuteUpdateQuery(Hql, LoginDTO, null);



                 // Schedules are deleted twice: once through the detail lines here and once
                 // directly by DOCUMENTID below. Both kinds of link are cleared.
                 Hql = "DELETE FROM TMMSCHEDULE WHERE DOCUMENTDETAILID" +
                                 " IN(SELECT DISTINCT DOCUMENTDETAILID FROM TMMDETAIL WHERE DOCUMENTID='" + MMHeadId.ToString() + "') ";
                SameTransaction.ExceuteUpdateQuery(Hql, LoginDTO, null);

                // Schedules, charges and addons can also be tied to the document itself rather
                // than to a detail line. These head-level rows are removed by DOCUMENTID.
                Hql = "DELETE FROM TMMSCHEDULE WHERE DOCUMENTID='" + MMHeadId.ToString() + "' ";
                SameTransaction.ExceuteUpdateQuery(Hql, LoginDTO, null);

                Hql = "DELETE FROM TMMCHARGES WHERE DOCUMENTID='" + MMHeadId.ToString() + "' ";
                SameTransaction.ExceuteUpdateQuery(Hql, LoginDTO, null);

                Hql = "DELETE FROM TMMADDON WHERE DOCUMENTID='" + MMHeadId.ToString() + "' ";
                SameTransaction.ExceuteUpdateQuery(Hql, LoginDTO, null);

                // Detail rows go last, after every table whose subselect depends on them.
                Hql = "DELETE FROM TMMDETAIL WHERE DOCUMENTID='" + MMHeadId.ToString() + "' ";
                SameTransaction.ExceuteUpdateQuery(Hql, LoginDTO, null);

                return true;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Returns the statement text only; the caller must execute it alongside the document save.
        /// The id is an int, so the text holds a plain number and needs no quoting.
        /// </summary>
        public string UpdateGateEntryForMMHeadSave(int GateEntryId)
        {
            try
            {
                return "UPDATE TGATEENTRY SET ENTRYSTATUS=5 WHERE GATEENTRYID=" + GateEntryId.ToString();

            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }
        /// <summary>
        /// Works the same way as the gate entry update but targets TPACKING, setting STATUS to 5
        /// for one packing id. The statement is not executed here.
        /// </summary>
        public string UpdatePackingForMMHeadSave(int PackingId)
        {
            try
            {
                return "UPDATE TPACKING SET STATUS=5 WHERE PACKINGID=" + PackingId.ToString();

            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Returns a select, not a result. INTERACCOUNTID is aliased as MMHeadPicklistId so the row
        /// maps onto that property name. Each MOULEVELSETTING row with the given OUID yields one
        /// row.
        /// </summary>
        public string InterOUFORMM(int OuId)
        {
            try
            {               
                return @"select INTERACCOUNTID as MMHeadPicklistId from MOULEVELSETTING where OUID=" + OuId.ToString();
              
             
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Returns an update that sets DOCUMENTSTATUS to 3 for a single document. The caller runs
        /// it.
        /// </summary>
        public string ConsumptionUpdateForMM(int DocumentId, LoginDTO LoginDTO)
        {
            try
            {
                return "update TMMHEAD set DOCUMENTSTATUS=3 where DOCUMENTID=" + DocumentId.ToString();
 
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Returns an update that stamps BILLDOCUMENTID on every monthly attendance row whose id is
        /// in the given comma-separated list.
        /// </summary>
        public string BillDocumentUpdateFromMM(int DocumentId, string MonthlyAttendanceId, LoginDTO LoginDTO)
        {
            try
            {
                // Each entry is trimmed and kept only if it parses as a long, then the list is
                // joined again. For example " 12, x,7 ," becomes "12,7". A null string, or one
                // with no numeric entry, gives an empty IN list.
                string SafeMonthlyAttendanceId = string.Join(",", (MonthlyAttendanceId ?? string.Empty).Split(',')
                           .Select(Id => Id.Trim())
                           .Where(Id => { long Value; return long.TryParse(Id, out Value); }));

                return "update TMONTHLYATTENDANCE set BILLDOCUMENTID=" + DocumentId.ToString() 
                           + " where MONTHLYATTENDANCEID in (" + SafeMonthlyAttendanceId + ")";

            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Returns an update that writes a detail line id into MMDETAILID of one service rule,
        /// linking the rule to that line.
        /// </summary>
        public string ServiceRuleUpdateFromMM(int DocumentDetailId,int ServiceRuleId, LoginDTO LoginDTO)
        {
            try
            {
                return "update MSERVICERULE set MMDETAILID=" + DocumentDetailId.ToString()
                           + " where SERVICERULEID=" + ServiceRuleId.ToString();

            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// The text is T-SQL (UPDATE ... FROM) that reads the session temp table #TMPITEMDETAILS,
        /// so that table must exist on the same connection when the text runs. The first statement
        /// updates every matching MITEM row. The second updates MITEMOU only for the login's
        /// WorkOUId.
        /// </summary>
        public string UpdateSalesRateForSalesQuot(LoginDTO LoginDTO)
        {
            try
            {
                string Qry = "update MITEM set SALESRATE = b.rate from MITEM a,#TMPITEMDETAILS b where a.ITEMID = b.ITEMID \n";
                Qry = Qry + " update MITEMOU set SALESRATE = b.rate from MITEMOU a,#TMPITEMDETAILS b where a.ITEMID = b.ITEMID and a.OUID=" + LoginDTO.WorkOUId.ToString();
                return Qry;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// This overload takes no arguments and updates MITEM across all OUs. The correlated
        /// subquery takes at most one rate per item through ROWNUM &lt;= 1. The EXISTS clause
        /// limits the update to items present in TMPITEMDETAILS, so other items keep their rate
        /// instead of getting null.
        /// </summary>
        public string UpdateSalesRateForSalesQuotForMMOracle()
        {
            try
            {
                string Qry = " update Mitem a set a.SALESRATE=(select Rate from TMPITEMDETAILS b where b.itemid=";
                Qry = Qry + "a.itemid and ROWNUM <= 1) where exists " + " (SELECT *  FROM TMPITEMDETAILS b             " +
                                 " WHERE b.itemid =a.itemid)";
               
                return Qry;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// This overload updates MITEMOU instead of MITEM, uses the same one-rate-per-item subquery
        /// and EXISTS clause, and is limited to the login's WorkOUId.
        /// </summary>
        public string UpdateSalesRateForSalesQuotForMMOracle(LoginDTO LoginDTO)
        {
            try
            {
                string Qry = " update MitemOU a set a.SALESRATE=(select Rate from TMPITEMDETAILS b where b.itemid=";
                Qry = Qry + "a.itemid and ROWNUM <= 1) where exists " + " (SELECT *  FROM TMPITEMDETAILS b             " +
                                 " WHERE b.itemid =a.itemid) and ouid=" + LoginDTO.WorkOUId.ToString();

                return Qry;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Expands each detail line of one document through level 0 of the production item's BOM,
        /// using the BOM whose from/to dates cover the document date, and returns one row per
        /// component. A component's quantity is the sum over lines of finalquantity ×
        /// TRANSACTIONQUANTITY ÷ productionqty, where a productionqty of 0 counts as 1, rounded to
        /// 3 places. Example: a BOM yields 10 and uses 2 of a part, and the line is for 50, with
        /// factor 1. That gives 2 × 50 ÷ 10 = 10, with remark "50 x 2/10;".
        /// </summary>
        public List<MMDetailDTO> GetMMForConsumptionBOM(int DocumentId, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            try
            {
                // The variable was set to null just above, so a new session is always opened here.
                if (GenericLazyLoadingFrameDAL == null)
                {
                    GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                }
                
                string Hql =" ";

                 // The OUTER APPLY finds the factor that converts the component's BOM UOM to its
                 // stock UOM. The factor is 1 when the two match; otherwise it is CONVERSIONVALUE
                 // from the UOM set row for that pair. If no row exists, ISNULL falls back to 1.
                 // All three quantities are scaled, so the final ratio scales once by the factor.
                 // The remarks use the raw values, and FOR XML PATH joins them per item with ';'.
                 Hql = @"with cte as
            (
            SELECT a.documentid                                                                      AS DocumentId,
                   a.documentnumber                                                                  AS DocumentNumber,
                   a.documentdate                                                                    AS documentdate,
                   d.itemid                                                                          AS ItemId,
                   it.ITEMCODE                                                                       AS ItemCode,
                   it.ITEMNAME                                                                       AS ItemName,
                   it.ISPACKINGSDETAILSREQUIRED                                                      AS ItemIsPackingsDetailsRequired,
                   it.PURCHASEUOMID                                                                  AS PURCHASEUOMID,
                   uom.UOMCODE                                                                       AS UOMCODE,
                   uom.UOMNAME                                                                       AS UOMNAME,
                   d.skuid                                                                           AS SKUId,
                   sku.SKUCODE                                                                       AS SKUCode,
                   sku.SKUNAME                                                                       AS SKUName,
                   Cast(it.lastpurchaserate AS DOUBLE PRECISION)                                     AS lastpurchaserate,
                   d.finalquantity *ISNULL(Uomset.ConversionFactor,1) as finalquantity,
                   b.TRANSACTIONQUANTITY *ISNULL(Uomset.ConversionFactor,1) as TRANSACTIONQUANTITY,
                   c.productionqty*ISNULL(Uomset.ConversionFactor,1) as productionqty,  
                   cast( b.TRANSACTIONQUANTITY as varchar) +' x ' + CASE WHEN c.productionqty = 0 THEN cast(d.finalquantity as varchar) else cast(d.finalquantity as varchar)+ '/'+cast(c.productionqty as varchar) end remarks
            FROM   Tmmhead a,
                   Tmmdetail b,
                   Mbom c,
                   mbomdetail d 
             OUTER APPLY (SELECT 
                                case when d.UOMID=C.STOCKUOMID then 1 else CONVERSIONVALUE   end as ConversionFactor
                                FROM  MUOMSETDETAIL a ,MITEM c
                                where a.UOMSETID =c.UOMSETID  and C.ITEMID=d.ITEMID  AND a.FROMUOMID=d.UOMID and a.TOUOMID=c.STOCKUOMID)   Uomset, 
                   mitem it,
                   msku sku,
                   MUOM uom
            WHERE  a.documentid = b.documentid
                   AND b.itemid = c.productionitemid
                   AND d.itemid = it.itemid
                   AND uom.UOMID = it.PURCHASEUOMID
                   AND b.SKUID = sku.SKUID
                   AND c.fromdate <= a.documentdate
                   AND c.todate >= a.documentdate
                   AND c.bomid = d.bomid
                   AND d.bomlevel = 0
                   AND a.documentid = :documentid
             )
            SELECT a.documentid                                                                      AS DocumentId,
                   a.documentnumber                                                                  AS DocumentNumber,
                   a.documentdate                                                                    AS MMDetailRequiredDeliveryDate,
                   a.itemid                                                                          AS ItemId,
                   a.ITEMCODE                                                                       AS ItemCode,
                   a.ITEMNAME                                                                       AS ItemName,
                   a.PURCHASEUOMID                                                                  AS TransactionUOMId,
                   a.UOMCODE                                                                       AS TransactionUOMCode,
                   a.UOMNAME                                                                       AS TransactionUOMName,
                   a.skuid                                                                           AS SKUId,
                   a.SKUCODE                                                                       AS SKUCode,
                   a.SKUNAME                                                                       AS SKUName,
                   a.ItemIsPackingsDetailsRequired                              AS ItemIsPackingsDetailsRequired,
                   Cast(a.lastpurchaserate AS DOUBLE PRECISION)                                     AS MMDetailRateFC,
                   Cast(Round(Sum(a.finalquantity * a.TRANSACTIONQUANTITY / CASE
                   WHEN a.productionqty = 0 THEN 1 ELSE a.productionqty
                   END), 3) AS DOUBLE PRECISION) AS MMDetailTransactionActualQuantity, 
                 (SELECT remarks   + ';' FROM cte  b
                  WHERE    a.documentid =  b.documentid 
                       and a.itemid = b.itemid  FOR XML PATH('')
                 ) as MMDetailRemarks
             FROM
                 [cte] as a
            GROUP BY  
                   a.documentid,  a.documentnumber,  a.documentdate,          a.itemid,         a.ITEMCODE,          a.ITEMNAME,          a.PURCHASEUOMID,
                   a.UOMCODE,     a.UOMNAME,         a.skuid,          a.SKUCODE,          a.SKUNAME,  a.lastpurchaserate,a.ItemIsPackingsDetailsRequired 
";

            // The document id replaces :documentid in the text before it is sent.
            string[] ParamName = { "documentid" };
            object[] ParamValue = { DocumentId };
            Hql = CommonFunctionFrameDAL.ChangedByNamedParam(Hql, ParamName, ParamValue);

                List<MMDetailDTO> MMDetailDTOList =GenericLazyLoadingFrameDAL.ExceuteSelectQuery<MMDetailDTO>(Hql, LoginDTO, -1, -1,null);

                // The read is committed to close the unit of work. On any exception the session is
                // rolled back and the exception passes on.
                GenericLazyLoadingFrameDAL.Commit();
                return MMDetailDTOList;
            }
            catch (Exception Ex)
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw Ex;
            }
            finally
            {
                // Only the local references are cleared here.
                CommonFunctionFrameDAL = null;
                GenericLazyLoadingFrameDAL = null;
            }
        }
        /// <summary>
        /// Lists items in one store whose counted stock, carried forward by later movements,
        /// differs from book stock. The counted figure comes from the latest counted line per item
        /// and SKU. It is taken from MM documents with STATUS 1 and the fixed transaction class, in
        /// the login's work period. Example: counted 100, then 15 net in after the count, and a
        /// book total of 112. The good quantity difference is 100 + 15 − 112 = 3.
        /// </summary>
        public List<MMDetailDTO> GetMismatchFromPhysicalStock(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            try
            {
                // This stays -1 when CriteriaDTO is null or has no storeid field.
                int StoreId = -1;

                if (CriteriaDTO != null)
                {
                    // Every section and attribute is scanned and the match ignores case. When
                    // several storeid fields exist, the last one wins.
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "storeid")
                            {
                                StoreId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                        }
                    }
                }

             
                if (GenericLazyLoadingFrameDAL == null)
                {
                    GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                }

                string Hql =@"SELECT
               a.storeid,a.itemid,a.skuid,a.goodquantity Physicalstock,a.rejectedquantity PhysicalRejectedstock,a.reworkquantity PhysicalReworkstock,a.otherquantity PhysicalOtherstock,a.documentdate ason
                into
                   #PhysicalStock
                from
                (
                select
                   a.storeid,b.itemid,b.skuid,b.goodquantity,b.rejectedquantity,b.reworkquantity,b.otherquantity,a.documentdate,
                   row_number() over(partition by b.itemid,b.skuid
                                        order by a.documentdate  desc) seq
                from
                   tmmhead a,
                   tmmdetail b,
                   mbiztransactiontype c
                where
                    a.documentid = b.documentid
                and a.biztransactiontypeid = c.biztransactiontypeid
                and a.STATUS in (1)--added by Sam Lee on 09 Feb 2026 after discussion with Jo Park
                and c.biztransactionclassid in  (-1399999824)
                and a.storeid in (:storeid)    
                and a.periodid = :periodid
               ) a
                where seq=1 
";

                string[] ParamName = { "storeid", "periodid" };
                object[] ParamValue = { StoreId, LoginDTO.WorkPeriodId };
                // :storeid and :periodid (the login's work period) are substituted here.
                Hql = CommonFunctionFrameDAL.ChangedByNamedParam(Hql, ParamName, ParamValue);
                // The statements run in one session so the temp tables stay visible. The final
                // read below uses the SameSession variant for the same reason.
                GenericLazyLoadingFrameDAL.ExceuteQuery(Hql, LoginDTO, null);

                // Net ledger movement after each counted line's date goes to #PostDatephysicalStock,
                // which the final query joins. Post type 0 adds and post type 1 subtracts.
                Hql = @"SELECT
            a.storeid, a.itemid, a.skuid, max(a.stockledgerdate) ason,
             sum(case when a.stockposttype in (0) then a.goodquantity when a.stockposttype in (1) then a.goodquantity*-1 end)  AfterPhyStock,
             sum(case when a.stockposttype in (0) then a.rejectedquantity when a.stockposttype in (1) then a.rejectedquantity*-1 end)  AfterPhyRejStock,
             sum(case when a.stockposttype in (0) then a.reworkquantity when a.stockposttype in (1) then a.reworkquantity*-1 end)  AfterPhyReworkStock,
             sum(case when a.stockposttype in (0) then a.otherquantity when a.stockposttype in (1) then a.otherquantity*-1 end)  AfterPhyOtherStock
             into
             #PostDatephysicalStock
             from
             tstockledger a,
             #PhysicalStock b 
             where
                a.storeid=b.storeid
                and a.itemid= b.itemid
                and a.skuid= b.skuid
                and a.stockledgerdate > b.ason
                group by
             a.storeid, a.itemid, a.skuid";
                GenericLazyLoadingFrameDAL.ExceuteQuery(Hql, LoginDTO, null);

         
                // Book stock nets every ledger movement for the counted item, SKU and store, with
                // no date limit. Posting type 0 adds and type 1 subtracts, as in the post-count
                // totals above.
                string Hql1 = @"SELECT
            a.storeid,a.itemid,a.skuid,max(a.stockledgerdate) ason,   
             sum(case when a.stockposttype in (0) then a.goodquantity when a.stockposttype in (1) then a.goodquantity*-1 end)  BookStock,
             sum(case when a.stockposttype in (0) then a.rejectedquantity when a.stockposttype in (1) then a.rejectedquantity*-1 end)  BookRejectedStock,
             sum(case when a.stockposttype in (0) then a.reworkquantity when a.stockposttype in (1) then a.reworkquantity*-1 end)  BookReworkStock,
             sum(case when a.stockposttype in (0) then a.otherquantity when a.stockposttype in (1) then a.otherquantity*-1 end)  BookOtherStock
             into
             #BookStock
             from 
             tstockledger a,
             #PhysicalStock b 
             where
                a.storeid=b.storeid
                and a.itemid=b.itemid
                and a.skuid=b.skuid
               -- and a.stockledgerdate <= b.ason
                group by
             a.storeid,a.itemid,a.skuid
";
                GenericLazyLoadingFrameDAL.ExceuteQuery(Hql1, LoginDTO, null);

                string Hql2 = " ";
                // The left joins keep counted items with no ledger rows, and isnull turns their
                // missing totals into 0. A row is returned only when the good quantity differs.
                // The rejected, rework and other differences are computed the same way but do not
                // filter rows.
                Hql2 = @"SELECT
               c.itemid as ItemId,c.skuid as SKUId, c.ason as MMDetailRequiredDeliveryDate , cast(c.physicalstock AS DOUBLE PRECISION) as PhysicalStock, cast(isnull(d.Bookstock,0) AS DOUBLE PRECISION) as BookStock
              ,a.itemcode as ItemCode,a.itemname as ItemName
              ,b.skucode as SKUCode,b.skuname as SKUName  ,
              cast(c.physicalstock+isnull(aftstk.AfterPhyStock,0) -  isnull(d.bookstock,0) AS DOUBLE PRECISION) as MMDetailGoodQuantity,
              cast(c.PhysicalRejectedstock+isnull(aftstk.AfterPhyRejStock,0) -  isnull(d.BookRejectedStock,0) AS DOUBLE PRECISION) as MMDetailRejectedQuantity,
              cast(c.PhysicalReworkstock+isnull(aftstk.AfterPhyReworkStock,0) -  isnull(d.BookReworkStock,0) AS DOUBLE PRECISION) as MMDetailReworkQuantity,
              cast(c.PhysicalOtherstock+isnull(aftstk.AfterPhyOtherStock,0) -  isnull(d.BookOtherStock,0) AS DOUBLE PRECISION) as MMDetailOtherQuantity
            from  
              #PhysicalStock c
              left outer join #BookStock d on (c.itemid=d.itemid and c.skuid=d.skuid and c.storeid=d.storeid)
              left outer join #PostDatephysicalStock aftstk on (c.itemid=aftstk.itemid and c.skuid=aftstk.skuid and c.storeid=aftstk.storeid),
              mitem a,
              msku  b
            where
              a.itemid=c.itemid
              and c.skuid=b.skuid
              and isnull(d.bookstock,0) <> c.physicalStock+isnull(aftstk.AfterPhyStock,0)
";

                // Criteria are applied twice: first the request's criteria, then the login user's
                // own criteria. Both can narrow the result by store.
                Hql2 = ApplyGetMismatchFromPhysicalStock(Hql2, CriteriaDTO, LoginDTO);
                Hql2 = ApplyGetMismatchFromPhysicalStock(Hql2, LoginDTO.UserCriteriaDTO, LoginDTO);

                List<MMDetailDTO> MMDetailDTOList = GenericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession<MMDetailDTO>(Hql2, LoginDTO, -1, -1, null);

                GenericLazyLoadingFrameDAL.Commit();
                return MMDetailDTOList;
            }
            catch (Exception Ex)
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw Ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                GenericLazyLoadingFrameDAL = null;
            }
        }

        /// <summary>
        /// Appends criteria to the mismatch query, mapping the StoreId field to c.storeid. Alias c
        /// is #PhysicalStock in the final query, so the mapping only fits SQL that uses that alias.
        /// When CriteriaDTO is null, the text comes back unchanged.
        /// </summary>
        public string ApplyGetMismatchFromPhysicalStock(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] FieldNames = {{"StoreId", "c.storeid"}
                                      };

                    Hql = CommonFunctionFrameDAL.ApplyCriteria(Hql, FieldNames, CriteriaDTO, LoginDTO);
                }
               
                return Hql;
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
        /// Returns an update that overwrites BALANCEQUANTITY with sentquantity as given; it does
        /// not subtract from the current balance. For example, 12.5 gives "BALANCEQUANTITY=12.5".
        /// </summary>
        public string ProjectPlanQuantityUpdateForMM(int DocumentDetailId, decimal sentquantity, LoginDTO LoginDTO)
        {
            try
            {
                return "update TMMDETAIL set BALANCEQUANTITY=" + sentquantity.ToString()
                           + " where DOCUMENTDETAILID=" + DocumentDetailId.ToString();

            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

    }
}
