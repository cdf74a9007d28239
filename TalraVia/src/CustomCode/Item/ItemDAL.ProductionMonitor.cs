/*
 * Builds a production-monitor report for the item ids named in the request criteria and returns it
 * as one serialised string. The item ids are read from the first criteria section, and one header
 * row is loaded per item. A chain of SQL statements then runs through a single data-access object.
 * Several of them fill SQL Server temporary tables that later statements read, so their order
 * matters. Summary rows are attached to each header by ItemId, and per-SKU and per-child-item
 * detail lists are fetched and hung on those rows. The connection is closed before returning or,
 * if it was opened, before an exception is rethrown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.DTO.Item;
namespace TalraVia.CustomCode.Item
{
    public partial class ItemDAL : IItemDAL
    {
        /// <summary>
        /// Every statement is built by textual substitution before ChangedByNamedParam is applied.
        /// ":itemid" becomes the filtered id list and ":ouid" becomes LoginDTO.WorkOUId. In per-row
        /// queries, ":skuid" or ":childitemid" become the current row's id. CriteriaDTO must not be
        /// null and must have at least one section, and every attribute there needs a non-null
        /// FieldName. LoginDTO must not be null, because its WorkOUId is read for every statement.
        /// </summary>
        public string GetProductionMoniterService(int FirstNumber, int MaxResult
               , CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Starts as null so the catch block can tell whether the connection-holding object was
            // ever created. A failure during criteria parsing leaves it null.
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;

            // Shared helper, used for parameter substitution in every statement and for
            // serialising the final header list.
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            string HQLQuery = " ";
            // Stays empty when no attribute is named itemid, and then the empty string is spliced
            // into every query.
            string itemId = "";
            // Keeps "0" when the criteria carry no attribute named type.
            string type = "0";
            // Holds the serialised result. It is only assigned once all header rows have been
            // decorated.
            string Mapper = "";

            try
            {
                // The check sits inside the try, so the NotFoundException raised here passes
                // through the catch block. That block finds no data-access object to close and
                // rethrows the exception.
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }

                // Only the first criteria section is scanned. Field names are compared by lowering
                // both sides, so "ItemId", "ITEMID" and "itemid" all match.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() ==
                        "itemid".ToLower())
                    {
                        // Keeps only digits, commas and hyphens from the value, so the result can
                        // be pasted straight into an IN list. For example " 12, 34 " becomes
                        // "12,34" and "id-7" becomes "-7". If several attributes are named itemid,
                        // the last one wins, because each match overwrites the variable.
                        itemId = new string(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)
                            .Where(ch => char.IsDigit(ch) || ch == ',' || ch == '-').ToArray());
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() ==
                       "type".ToLower())
                    {
                        // As with itemid, a later attribute named type overwrites an earlier one.
                        type = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }


                }

                // This one object runs every statement below and is closed at the end or in the
                // catch block. The temporary tables created later live on the database session it
                // holds.
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Loads one header row per requested item, taking its ItemId from mitem. With
                // itemId "12,34" the filter becomes "i.itemid in (12,34)". Ids that are not in
                // mitem produce no header, so they do not appear in the result at all.
                HQLQuery = "select i.ItemId" +
                    @"
            from mitem i
            where   i.itemid in (:itemid)
";
                // Splices the filtered id list directly into the IN clause. string.Replace
                // substitutes every occurrence of the placeholder.
                HQLQuery = HQLQuery.Replace(":itemid", itemId);
                // The header query has no ":ouid" placeholder, so this replacement leaves it as it
                // is. The same pair of replacements is repeated for every later statement, where
                // the organisation-unit id does filter rows.
                HQLQuery = HQLQuery.Replace(":ouid", LoginDTO.WorkOUId + "");
                // Name and value pair handed to ChangedByNamedParam. By this point ":itemid" has
                // already been replaced textually with the id list.
                string[] nameparam = { "itemid" };

                object[] valueparam = { itemId };

                HQLQuery = ICommonFunctionFrameDAL.ChangedByNamedParam(HQLQuery, nameparam, valueparam);
                // The header DTOs returned here are the objects that every later FindAll
                // assignment decorates and that are finally serialised.
                IList<ProductionMonitorHeaderDTO> ProductionMonitorHeaderDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<ProductionMonitorHeaderDTO>(HQLQuery, LoginDTO);
                // One pass per header row. Each pass runs the whole chain of item-level queries
                // with the full itemId list, not only the current header's id.
                for (int i = 0; i < ProductionMonitorHeaderDTOs.Count; i++)
                {
                    // Inside the derived table, the inspected and produced quantities are the same
                    // expression. So the first term of WaitingForInspection is zero wherever both
                    // are present, and the column effectively carries the smin pending quantity.
                    // TotalStockQuantity adds the good, rework, rejected and other stock totals
                    // from tstockposition.
                    List<ProductionMoniterServiceDTO> ProductionMoniterServiceDTOArray = new List<ProductionMoniterServiceDTO>();
                    // Item-and-SKU summary. Derived table a starts from the requested item's
                    // routing and keeps only the routing version valid today. Each output SKU of
                    // that version is joined to its open indent lines: planned not equal to
                    // produced plus received, release status not 5 or 7. OUTER APPLY adds stock,
                    // reason-coded rejections and pending allocations of several fixed transaction
                    // classes. A left join adds the issued quantity per item and SKU, and
                    // everything is grouped per item and SKU.
                    HQLQuery = @"SELECT a.itemid                                       AS ItemId,
            a.skuid                                        AS SKUId,
            a.itemcode                                     AS ItemCode,
            a.itemname                                     AS ItemName,
            a.skucode                                      AS SKUCode,
            a.skuname                                      AS SKUName,
            Sum (a.workorderquantity)                      AS WorkOrderQuantity,
            CASE
                WHEN Sum (a.workorderquantity) < Sum (a.productionquantity) THEN Sum
                (a.workorderquantity)
                ELSE Sum (a.productionquantity)
            END                                            AS ProductionQuantity,
            CASE
                WHEN Sum (a.workorderquantity) < Sum (a.productionquantity) THEN 0
                ELSE Sum (a.workorderquantity) - Sum (a.productionquantity)
            END                                            AS BalanceQuantity,
        case when Max(stock.stockrejqty)< max(it.MaterialRejection)   then Max(stock.stockrejqty) else    max(it.MaterialRejection) end AS MaterialRejection,
            case when Max(stock.stockrejqty)< max(it.MaterialRejection)   then   0  else   Max(stock.stockrejqty)- max(it.MaterialRejection) end AS MachineRejection,
            Sum (a.reworkquantity)                         AS ReworkQuantity,
            Sum (a.inspectedquantity)                      AS InspectedQuantity,
            Sum (isnull(a.productionquantity - inspectedquantity,0)) +  Max(Isnull(smin.dcpending, 0)) AS WaitingForInspection,
            Max(Isnull(dc.dcpending, 0))                   AS OutsideStock,
            Sum(Isnull(po.pending, 0))                     AS POPending,
            Sum(a.wipstock)                                AS OurStock,
            Max (stock.stockquantity)                      AS StockQuantity,
            Max (stock.stockreworkquantity)                AS StockReworkQuantity,
            Max (stock.stockrejqty)                        AS StockRejQty,
            MAX(stock.OtherQuantity)                       AS OtherQuantity,
            Max(stock.stockquantity) + Max(stock.stockreworkquantity) + Max(stock.stockrejqty) + MAX(stock.OtherQuantity) as TotalStockQuantity,
            Max (stock.unassignedgood)                     AS UnAssignedGood,
            Max (stock.unassignedwip)                      AS UnAssignedWIP,
            Max(sub.pendingquantity)                       AS SOPendingQuantity
 , Max (issue.issuequantity) as IssueQuantity
        FROM   (SELECT sub.combineindentid,
                    cc.outputitemid            AS Itemid,
                    cc.outputskuid             AS Skuid,
                    ii.itemcode                AS ItemCode,
                    ii.itemname                AS ItemName,
                    sku.skucode                SKUCode,
                    sku.skuname                SKUName,
                    ( sub.workorderquantity )  WorkOrderQuantity,
                    ( sub.productionquantity ) ProductionQuantity,
                    ( sub.machinerejection )   MachineRejection,
                    ( sub.reworkquantity )     ReworkQuantity,
                    ( sub.inspectedquantity )  AS InspectedQuantity,
                    ( sub.wipstock )           WIPStock,
                    sub.waitingforinspection   AS WaitingForInspection,
                    sub.rejectedquantity       AS RejectedQuantity,
                    sub.rejectionquantity      AS RejectionQuantity,
                    sub.materialrejection      AS MaterialRejection

            FROM   mrouting aa
                    LEFT OUTER JOIN mroutingversion bb
                                ON( aa.routingid = bb.routingid
                                    AND bb.fromdate <= getdate()
                                    AND bb.todate >= getdate() )
                    LEFT OUTER JOIN mroutingversiondetail cc
                                ON ( bb.routingversionid = cc.routingversionid )
                    LEFT OUTER JOIN (SELECT a.combineindentid,
                                            a.itemid                     AS ItemId,
                                            i.itemcode                   AS ItemCode,
                                            i.itemname                   AS ItemName,
                                            CASE
                                                WHEN a.skuid = -1 THEN i.itemcode
                                                ELSE s.skucode
                                            END                          AS SKUCode,
                                            CASE
                                                WHEN a.skuid = -1 THEN i.itemcode
                                                ELSE s.skuname
                                            END                          AS SKUName,
                                            a.skuid                      AS SKUId,
                                            Sum(planned) WorkOrderQuantity,
                                            Sum(A.produced + mmreceived) ProductionQuantity,
                                            Sum(A.rejectedquantity) MachineRejection,
                                            Sum(a.reworkquantity) ReworkQuantity,
                                            Sum(A.produced + mmreceived) AS InspectedQuantity,
                                            Sum(a.wipstock) AS WIPStock,
                                            0.0 AS WaitingForInspection,
                                            0.0 AS RejectedQuantity,
                                            0.0 AS RejectionQuantity,
                                            0.0 AS MaterialRejection
                                    FROM   tpostedindentdetail A,
                                            tindentdetail inddtl,
                                            mitem i,
                                            msku s
                                    WHERE  1 = 1
                                            AND A.itemid = i.itemid
                                            AND A.skuid = s.skuid
                                            AND
                                    a.indentdetailid = inddtl.indentdetailid
                                            AND inddtl.releasestatus NOT IN ( 5, 7 )
                    and A.ITEMID =:itemid
                            and A.OUId =:ouid
                                            AND A.planned <> A.produced + mmreceived
                                    GROUP  BY a.itemid,
                                                a.skuid,
                                                i.itemcode,
                                                i.itemname,
                                                s.skucode,
                                                s.skuname,
                                                a.combineindentid) sub
                                ON ( sub.skuid = cc.outputskuid )
                    LEFT OUTER JOIN mitem ii
                                ON ( cc.outputitemid = ii.itemid )
                    LEFT OUTER JOIN msku sku
                                ON ( cc.outputskuid = sku.skuid )
            WHERE  1 = 1
                    AND aa.itemid =:itemid)a
            OUTER apply(SELECT Sum (sp.quantity)                  AS StockQuantity,
                                Sum (sp.reworkquantity)            AS StockReworkQuantity,
                                Sum (sp.rejectedquantity)          AS StockRejQty,
                                SUM (sp.Otherquantity)             AS OtherQuantity,
                                Sum (sp.unlinkedwipgoodquantity)   AS UnAssignedGood,
                                Sum (sp.unlinkedwipreworkquantity) AS UnAssignedWIP
                        FROM   tstockposition sp
                        WHERE  sp.itemid = a.itemid
                                AND a.skuid = sp.skuid
                and sp.ouid=:ouid
                )stock
                OUTER apply(SELECT
                        sum (case when mr.REASONCODE like '%MR%' then t.REJECTEDQUANTITY else 0 end ) as MaterialRejection,
                        sum(case when mr.REASONCODE like '%FR%' then t.REJECTEDQUANTITY else 0 end ) as MachineRejection
                        FROM   TITEMREASON t, MREASON mr
                        WHERE  t.itemid = a.itemid
                        and t.SKUID =a.Skuid
                        and t.REASONID =mr.REASONID
                        and mr.REASONTYPEID =-1199999945
        )it
            OUTER apply(SELECT Sum (p.quantity)        AS Quantity,
                                Sum (p.pendingquantity) AS DCPending
                        FROM   tpendingallocation p,
                                mbiztransactiontype t,
                                tmmdetail d
                        WHERE  1 = 1
                                AND p.biztransactiontypeid = t.biztransactiontypeid
                                AND t.biztransactionclassid = -1399999944
                                AND p.objectid = d.documentdetailid
                                AND p.objectheaderid = d.documentid
                                AND p.itemid = d.itemid
                                AND p.skuid = d.skuid
                                AND p.itemid = a.itemid
                                AND p.skuid = a.skuid
                    and p.ouid=:ouid
                                AND p.pendingquantity <> 0
                                AND d.stockposttype = 2)DC
                        OUTER apply(SELECT Sum (p.quantity)        AS Quantity,
                                Sum (p.pendingquantity) AS DCPending
                        FROM   tpendingallocation p,
                                mbiztransactiontype t,
                                tmmdetail d
                        WHERE  1 = 1
                                AND p.biztransactiontypeid = t.biztransactiontypeid
                                AND t.biztransactionclassid = -1399999943
                                AND p.objectid = d.documentdetailid
                                AND p.objectheaderid = d.documentid
                                AND p.itemid = d.itemid
                                AND p.skuid = d.skuid
                                AND p.itemid = a.itemid
                                AND p.skuid = a.skuid
                    and p.ouid=:ouid
                                AND p.pendingquantity <> 0
                                AND d.stockposttype = 2)smin
            OUTER apply(SELECT Sum (p.quantity)        AS Quantity,
                                Sum (p.pendingquantity) AS Pending
                        FROM   tpendingallocation p,
                                mbiztransactiontype t,
                                tmmdetail d
                        WHERE  1 = 1
                                AND p.biztransactiontypeid = t.biztransactiontypeid
                                AND t.biztransactionclassid = -1499999975
                                AND p.objectid = d.documentdetailid
                                AND p.objectheaderid = d.documentid
                                AND p.itemid = d.itemid
                                AND p.skuid = d.skuid
                                AND p.itemid = a.itemid
                                AND p.skuid = a.skuid
        and p.ouid=:ouid
                                AND p.pendingquantity <> 0
                                AND d.stockposttype = 2)po
            OUTER apply (SELECT Sum(aa.pendingquantity)pendingquantity
                        FROM   tpendingallocation aa,
                                mbiztransactiontype bb,
                                mbiztransactionclass cc
                        WHERE  1 = 1
                                AND aa.biztransactiontypeid = bb.biztransactiontypeid
                                AND
                        bb.biztransactionclassid = cc.biztransactionclassid
                                AND cc.biztransactionclassid = -1799999905
                                AND aa.objectheadertypeid = -1899997952
                        and aa.ouid=:ouid
                                AND aa.itemid = a.itemid)sub
left outer join (
                                select
                                b.itemid as ItemId,
                                b.skuid as SKUId,
                                sum(b.transactionactualquantity) as IssueQuantity
                                from 
                                tmmhead a,tmmdetail b,mbiztransactiontype c
                                where 1=1
                                and a.documentid=b.documentid
                                and c.biztransactiontypeid=a.biztransactiontypeid 
                                and c.biztransactionclassid=-1799999917
                                and A.OUId =:ouid
                                group by b.itemid,b.skuid
                                )issue on (issue.itemid=a.itemid and issue.skuid=a.skuid)
        GROUP  BY a.itemid,a.skuid,a.itemcode,a.itemname,a.skucode,a.skuname   
";
                    // Every ":itemid" occurrence is replaced, including the two inside derived
                    // table a, because string.Replace substitutes all matches.
                    HQLQuery = HQLQuery.Replace(":itemid", itemId);
                    // ":ouid" appears in several OUTER APPLY blocks and in the issue join, and
                    // each one receives the same WorkOUId text.
                    HQLQuery = HQLQuery.Replace(":ouid", LoginDTO.WorkOUId + "");
                    // nameparam1 and valueparam1 carry the same pair as the header query. Every
                    // later statement reuses them, including the per-SKU and per-child ones.
                    string[] nameparam1 = { "itemid" };

                    object[] valueparam1 = { itemId };

                    HQLQuery = ICommonFunctionFrameDAL.ChangedByNamedParam(HQLQuery, nameparam1, valueparam1);
                    // ProductionQuantity is capped at WorkOrderQuantity, and BalanceQuantity never
                    // drops below zero. With work order 100 and production 120, the row shows 100
                    // produced and 0 balance; with production 80, it shows 80 and 20. Rejections
                    // are split against stock rejects, counting reason codes containing MR as
                    // material and FR as machine. Stock rejected 10 with material 15 gives
                    // material 10 and machine 0; with material 4 it gives material 4 and machine
                    // 6.
                    ProductionMoniterServiceDTOArray = GenericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession<ProductionMoniterServiceDTO>(HQLQuery
                        , LoginDTO);
                    // Creates the session temporary table #pendingtemp, holding pending quantity
                    // per item for one fixed transaction class. Only allocations with non-zero
                    // pending quantity whose detail line has stock post type 2 are included. The
                    // total stock summary below joins this table, so this statement must run
                    // before it.
                    HQLQuery = @"select
           p.ITEMID as ItemId,
                 SUM (QUANTITY ) as Quantity,
                SUM (PENDINGQUANTITY  ) as DCPending
           into #pendingtemp
                from TPENDINGALLOCATION  p,MBIZTRANSACTIONTYPE t ,TMMDETAIL d
                where 1=1
                and p.BIZTRANSACTIONTYPEID =t.BIZTRANSACTIONTYPEID 
                and t.BIZTRANSACTIONCLASSID =-1399999944
                and p.OBJECTID =d.DOCUMENTDETAILID 
                and p.OBJECTHEADERID =d.DOCUMENTID 
                and p.ITEMID =d.ITEMID 
                and p.SKUID =d.SKUID 
                and p.PENDINGQUANTITY<>0
                    and d.STOCKPOSTTYPE =2
             and p.ouid in (:ouid) 
                    and p.ITEMID=:itemid 
            group by p.ITEMID  
";
                    HQLQuery = HQLQuery.Replace(":itemid", itemId);
                    HQLQuery = HQLQuery.Replace(":ouid", LoginDTO.WorkOUId + "");
                    HQLQuery = ICommonFunctionFrameDAL.ChangedByNamedParam(HQLQuery, nameparam1, valueparam1);
                    // Executed without reading rows. The temporary table stays on the session for
                    // the statements that follow.
                    GenericLazyLoadingFrameDAL.ExceuteQuery(HQLQuery, LoginDTO);

                    // Creates #totalsalesreturn, holding the summed actual quantity per item over
                    // documents of another fixed transaction class. The summary below uses it to
                    // cap the rework figure.
                    HQLQuery = @"select
            d.ITEMID as ItemId,
                    sum(d.transactionactualQUANTITY ) as Quantity
            into #totalsalesreturn
                    from tmmhead  p,MBIZTRANSACTIONTYPE t, TMMDETAIL d
                    where 1=1
                    and p.BIZTRANSACTIONTYPEID =t.BIZTRANSACTIONTYPEID
                    and t.BIZTRANSACTIONCLASSID = -1799999903
                    and p.documentid = d.documentid
                and p.ouid in (:ouid)
                        and d.ITEMID in (:itemid )
            group by d.ITEMID 
";
                    HQLQuery = HQLQuery.Replace(":itemid", itemId);
                    HQLQuery = HQLQuery.Replace(":ouid", LoginDTO.WorkOUId + "");
                    HQLQuery = ICommonFunctionFrameDAL.ChangedByNamedParam(HQLQuery, nameparam1, valueparam1);
                    // Must also run before the summary query, which left-joins #totalsalesreturn
                    // by item id.
                    GenericLazyLoadingFrameDAL.ExceuteQuery(HQLQuery, LoginDTO);


                    // One summary row per item. TotalStock adds stock, DC pending, rework stock
                    // and rejected stock, while RMStock adds stock, DC pending and pending
                    // allocations of a further class. ProcessStock counts stock only for SKU ids
                    // other than -1, and OurStock only for SKU id -1. ReworkQuantity is the
                    // smaller of the sales-return total and rework stock, so returns 5 with rework
                    // stock 8 gives 5. The columns ending in Words are fixed label strings.
                    List<ProducitonMonitorTotalStockSummaryDTO> ProducitonMonitorTotalStockSummaryDTOArray = new List<ProducitonMonitorTotalStockSummaryDTO>();
                    // Starts from open indent lines of the requested items in the current
                    // organisation unit, where planned is not equal to produced plus received.
                    // #pendingtemp and #totalsalesreturn are left-joined on item id, so an item
                    // with no row in them contributes zero through isnull.
                    HQLQuery = @"select
                a.ITEMID as ItemId,
                i.ITEMCODE as ItemCode,
                i.ITEMNAME as ItemName,
            'PROD+REWORK+OTHER' as ProcessStockWords,
            'OURSTOCK+OUTSTIDE' as VendorStockWords,
                'PROCESS+VENDOR' as  RMTotalWords,
                'PROCESS+VENDOR+REJECTED' as  TotalStockWords,
                    max(isnull(dc.DCPending,0) ) as VendorStock, 
                max(isnull(stock.StockQuantity, 0)) + max(isnull(dc.DCPending, 0)) + max (isnull(stock.StockReworkQuantity,0)  ) +SUM (isnull(stock.StockRejQty,0) ) as TotalStock,
                max (isnull(stock.StockQuantity,0)) + max(isnull(dc.DCPending,0) ) + max(isnull(mini.PendingQuantity,0) ) as RMStock,
                max (isnull(stock.StockRejQty,0) ) as RejectedQuantity,
                        max ((case when a.SKUID  <>-1 then isnull(stock.StockQuantity,0) else 0 end ))as ProcessStock,
            max ((case when a.SKUID  =-1 then isnull(stock.StockQuantity,0) else 0 end ))as OurStock,
                max(isnull(dc.DCPending,0) ) as OutsideStock,
                case when max(isnull(ts.Quantity,0)  ) > max(isnull(stock.StockReworkQuantity,0) ) then max(isnull(stock.StockReworkQuantity,0) ) else max(isnull(ts.Quantity,0)  ) end as ReworkQuantity 
            from
                TPOSTEDINDENTDETAIL  a
                outer apply(select 
                            sum (sp.quantity) as StockQuantity,
                            sum (sp.reworkquantity) as StockReworkQuantity,
                            sum (sp.rejectedquantity) as StockRejQty,
                            sum (sp.unlinkedwipgoodquantity) as UnAssignedGood,
                            sum (sp.unlinkedwipreworkquantity) as UnAssignedWIP
                        
                                    from tstockposition sp where
                                    sp.ITEMID =a.ITEMID
                                    and a.SKUID  =sp.SKUID 
                            and sp.ouid in (:ouid)
                                    )stock
                outer apply( 
                select
                    sum(p.PENDINGQUANTITY) as PendingQuantity
            from TPENDINGALLOCATION p ,MBIZTRANSACTIONTYPE biz
            where 1=1 
            and p.ITEMID =a.ITEMID 
            and p.SKUID =a.SKUID 
            and p.BIZTRANSACTIONTYPEID =biz.BIZTRANSACTIONTYPEID 
            and biz.BIZTRANSACTIONCLASSID =-1499999974
                )mini
                left outer join Tindentdetail inddtl on(a.indentdetailid= inddtl.indentdetailid and inddtl.RELEASESTATUS not in (5,7))
                left outer join #pendingtemp DC on  (dc.itemid= a.itemid) 
                            left outer join #totalsalesreturn ts on  (ts.itemid= a.itemid) 

                ,mitem i,
                MPROCESS p,
                MSKU s
            where 1=1
                and a.itemid in (:itemid)
                and a.ouid in (:ouid)
                and a.itemid=i.itemid
                AND A.PLANNED <>A.PRODUCED +MMRECEIVED
                and a.processid=p.processid
                and a.SKUID  =s.SKUID 
            group by a.itemid,i.ITEMCODE,i.ITEMNAME 
";
                    HQLQuery = HQLQuery.Replace(":itemid", itemId);
                    HQLQuery = HQLQuery.Replace(":ouid", LoginDTO.WorkOUId + "");
                    HQLQuery = HQLQuery.Replace(":storeid", LoginDTO.WorkStoreId + "");
                    HQLQuery = ICommonFunctionFrameDAL.ChangedByNamedParam(HQLQuery, nameparam1, valueparam1);
                    // The summary rows are attached to their headers by ItemId near the end of the
                    // pass.
                    ProducitonMonitorTotalStockSummaryDTOArray = GenericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession<ProducitonMonitorTotalStockSummaryDTO>(HQLQuery
                        , LoginDTO);

                    // Creates #mintemp from the allocation settlement view, one row per settlement
                    // line of the requested item. A line qualifies only if its source line still
                    // has non-zero pending quantity, stock post type 2 and the same fixed class as
                    // #pendingtemp. ItemType is 'I' when the object type equals one fixed id and
                    // 'O' otherwise, and AdjQuantity is stored as an absolute value. The next
                    // statement matches on its AdjDocumentNumber.
                    HQLQuery = @"select  
            vpallocdetail.objectheaderid               AS IndentId, 
            BT.biztransactiontypeid		            AS BIZTransactionTypeId,	 
            BT.biztransactiontypename		            AS BIZTransactionTypeName,	 
            vpallocdetail.Documentnumber               AS IndentNumber, 
            vpallocdetail.Documentdate                 AS IndentDate, 
            CASE vpallocdetail.objecttypeid   WHEN -1899997494 THEN 'I'   ELSE 'O'  END  AS ItemType, 
            vpallocdetail.itemid                       AS ItemId, 
            item.itemcode                              AS ItemCode, 
            mmd.PRODUCTDESCRIPTION                              AS ItemName,  
            vpallocdetail.skuid                        AS SKUId, 
            sku.skucode                                AS SKUCode,  
            sku.skuname                                AS SKUName,   
            vpallocdetail.quantity                     AS Quantity, 
            vpallocdetail.biztransactiontypeid         AS AdjBIZTransactionTypeId,	 
            adjBT.biztransactiontypename		        AS AdjBIZTransactionTypeName, 
            vpallocdetail.adjdocumentdate              AS AdjDocumentDate, 
            vpallocdetail.adjdocumentnumber            AS AdjDocumentNumber, 
            abs(vpallocdetail.adjquantity)                  AS AdjQuantity   
            into #mintemp 
            from    
            vAllocationSettlementDetail vpallocdetail 
            outer apply(select  
                            SUM (QUANTITY ) as Quantity, 
                    SUM (PENDINGQUANTITY  ) as DCPending 

                        from TPENDINGALLOCATION  p where 
                        vpallocdetail.ITEMID =p.ITEMID 
                        and vpallocdetail.SKUID  =p.SKUID  
                        and vpallocdetail.objectid  =p.OBJECTID  
                        and vpallocdetail.OBJECTHEADERID =p.OBJECTHEADERID   
                        )dc 
            left outer join mitem item on (vpallocdetail.itemid=item.itemid) 
            left outer join msku  sku  on (vpallocdetail.skuid=sku.skuid) 
            left outer join mbiztransactiontype BT on (vpallocdetail.biztransactiontypeid= bt.biztransactiontypeid) 
            left outer join mbiztransactiontype AdjBT on (vpallocdetail.adjbiztransactiontypeid= adjbt.biztransactiontypeid) 
            ,TMMDETAIL mmd  
            where   
                1=1  

            and mmd.ITEMID=item.ITEMID 
            and mmd.DOCUMENTID=vpallocdetail.OBJECTHEADERID 
            and bt.BIZTRANSACTIONCLASSID =-1399999944 
            and vpallocdetail.OUID IN(:ouid)  
            and vpallocdetail .ITEMID =:itemid  

            and dc.DCPending <>0 
            and mmd.STOCKPOSTTYPE =2  
";
                    HQLQuery = HQLQuery.Replace(":itemid", itemId);
                    HQLQuery = HQLQuery.Replace(":ouid", LoginDTO.WorkOUId + "");
                    HQLQuery = ICommonFunctionFrameDAL.ChangedByNamedParam(HQLQuery, nameparam1, valueparam1);
                    // Must run before #instemp is built, because that statement joins #mintemp.
                    GenericLazyLoadingFrameDAL.ExceuteQuery(HQLQuery, LoginDTO);
                    // Creates #instemp from documents of a second class whose document number
                    // equals an AdjDocumentNumber in #mintemp. Rows are grouped per document, item
                    // and SKU and kept only while pending is non-zero. ReceivedQuantity is
                    // quantity minus pending, so 50 moved with 20 pending gives 30. DCDocumentid
                    // holds the #mintemp IndentId, and the vendor detail query uses it as its join
                    // key.
                    HQLQuery = @"select
                mini.IndentId as DCDocumentid,
                        a.DOCUMENTID as DocumentId,
                        a.DOCUMENTNUMBER as DocumentNumber,
                        a.DOCUMENTDATE  as DocumentDate,
                        b.ITEMID as ItemId,b.SKUID as SKUId,
                    a.PARTYID as PartyId,
                    p.PARTYCODE as PartyCode,
                    p.PARTYNAME as PartyName,
                        sum (b.TRANSACTIONACTUALQUANTITY) as Quantity,
                    MAX(dc.DCPending ) as Pending,
                        sum (b.TRANSACTIONACTUALQUANTITY) - MAX(dc.DCPending ) as ReceivedQuantity,
                0.0 as GoodQuantity,
                0.0 as InspectionQuantity,
                sum(b.RejectedQuantity)as RejectedQuantity
                into  #instemp
                        from TMMHEAD a,TMMDETAIL b
                        outer apply(select 
                                    SUM (QUANTITY ) as Quantity,
                                SUM (PENDINGQUANTITY  ) as DCPending

                                    from TPENDINGALLOCATION  p where
                                    b.ITEMID =p.ITEMID
                                    and b.SKUID  =p.SKUID 
                                    and b.DOCUMENTDETAILID =p.OBJECTID 
                                    and b.DOCUMENTID =p.OBJECTHEADERID  
                                    )dc,
                        MBIZTRANSACTIONTYPE c,mparty p,#mintemp mini
                        where 1=1
                        and a.DOCUMENTID =b.DOCUMENTID
                        and a.BIZTRANSACTIONTYPEID =c.BIZTRANSACTIONTYPEID 
                            and a.partyid=p.partyid
                    and mini.AdjDocumentNumber=a.documentnumber
                        and b.STOCKPOSTTYPE =2
                        and c.BIZTRANSACTIONCLASSID =-1399999943
                        and  b.ITEMID =:itemid 
                    and a.ouid=:ouid
                        group by 
                        a.DOCUMENTNUMBER ,a.DOCUMENTID ,a.PARTYID,p.partycode,p.partyname,
                        a.DOCUMENTDATE ,mini.IndentId ,
                        b.ITEMID,b.SKUID
                        having  MAX(dc.DCPending )<>0 
";
                    HQLQuery = HQLQuery.Replace(":itemid", itemId);
                    HQLQuery = HQLQuery.Replace(":ouid", LoginDTO.WorkOUId + "");
                    HQLQuery = ICommonFunctionFrameDAL.ChangedByNamedParam(HQLQuery, nameparam1, valueparam1);
                    // #instemp now exists on the session and is read by the per-SKU vendor detail
                    // query inside the loop below.
                    GenericLazyLoadingFrameDAL.ExceuteQuery(HQLQuery, LoginDTO);

                    List<ProductionMoniterItemDetailsDTO> ProductionMoniterItemDetailArray = new List<ProductionMoniterItemDetailsDTO>();
                    // Lists the children on BOM lines at level 0 of the requested item's BOM that
                    // is valid today, restricted to child items with ismakeorbuy = 1. Each child
                    // carries stock, rejected stock, its stock UOM and pending allocation totals
                    // for four fixed transaction classes. These OUTER APPLY sums have no isnull,
                    // so a child with no matching allocation gets null rather than zero.
                    HQLQuery = @"select
                a.PRODUCTIONITEMID as ItemId,
                c.ITEMID as ChildItemId,
                c.ITEMCODE as ChildItemCode,
                c.ITEMNAME as ChildItemName,
                stock.StockQuantity as Quantity,
                b.REQUIREDPRODUCTIONQUANTITY as RequiredQuantity,
                po.PendingQuantity as PendingQty,
                mini.PendingQuantity as InsPectionQty,
                stock.StockRejQty as RejectedQty,
                u.UOMCODE as UOMCode,
                subinsp.PendingQuantity as SubInspectionQty,
                insp.PendingQuantity as InspectInspectionQty
            from MBOM a,MBOMDETAIL b
            outer apply( 
            select
                sum(p.PENDINGQUANTITY) as PendingQuantity
        from TPENDINGALLOCATION p ,MBIZTRANSACTIONTYPE biz
        where 1=1 
        and p.ITEMID =b.ITEMID 
        and p.SKUID =b.SKUID 
        and p.BIZTRANSACTIONTYPEID =biz.BIZTRANSACTIONTYPEID 
        and biz.BIZTRANSACTIONCLASSID =-1499999975
        and p.ouid in (:ouid)
            )po
            outer apply( 
            select
                sum(p.PENDINGQUANTITY) as PendingQuantity
        from TPENDINGALLOCATION p ,MBIZTRANSACTIONTYPE biz
        where 1=1 
        and p.ITEMID =b.ITEMID 
        and p.SKUID =b.SKUID 
        and p.BIZTRANSACTIONTYPEID =biz.BIZTRANSACTIONTYPEID 
        and biz.BIZTRANSACTIONCLASSID =-1499999974
        and p.ouid in (:ouid)
            )mini
                    outer apply( 
        select
            sum(p.PENDINGQUANTITY) as PendingQuantity
        from TPENDINGALLOCATION p ,MBIZTRANSACTIONTYPE biz
        where 1=1 
        and p.ITEMID =b.ITEMID 
        and p.SKUID =b.SKUID 
        and p.BIZTRANSACTIONTYPEID =biz.BIZTRANSACTIONTYPEID 
        and biz.BIZTRANSACTIONCLASSID =-1399999941
        and p.ouid in (:ouid)
            )subinsp
 
            outer apply( 
        select
            sum(p.PENDINGQUANTITY) as PendingQuantity
        from TPENDINGALLOCATION p ,MBIZTRANSACTIONTYPE biz
        where 1=1 
        and p.ITEMID =b.ITEMID 
        and p.SKUID =b.SKUID 
        and p.BIZTRANSACTIONTYPEID =biz.BIZTRANSACTIONTYPEID 
        and biz.BIZTRANSACTIONCLASSID =-1799999910
        and p.ouid in (:ouid)
            )insp

                    outer apply(select 
        sum (sp.quantity) as StockQuantity,
        sum (sp.reworkquantity) as StockReworkQuantity,
        sum (sp.rejectedquantity) as StockRejQty,
        sum (sp.unlinkedwipgoodquantity) as UnAssignedGood,
        sum (sp.unlinkedwipreworkquantity) as UnAssignedWIP

                from tstockposition sp where
                sp.ITEMID =b.ITEMID
                and sp.ouid in (:ouid)
                and b.SKUID  =sp.SKUID 
                )stock,
            MITEM c,MUOM u
            where 1=1
                and a.BOMID =b.BOMID 
                and b.ITEMID =c.ITEMID
                and c.STOCKUOMID =u.UOMID 
                and c.ismakeorbuy=1
                and b.bomlevel=0
                and a.PRODUCTIONITEMID in (:itemid)
            and a.FROMDATE<=GETDATE()
            and a.TODATE>=GETDATE() 
";
                    HQLQuery = HQLQuery.Replace(":itemid", itemId);
                    HQLQuery = HQLQuery.Replace(":ouid", LoginDTO.WorkOUId + "");
                    HQLQuery = ICommonFunctionFrameDAL.ChangedByNamedParam(HQLQuery, nameparam1, valueparam1);
                    // The child rows are attached to headers in a later pass, which also fetches
                    // document detail per child.
                    ProductionMoniterItemDetailArray = GenericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession<ProductionMoniterItemDetailsDTO>(HQLQuery
                        , LoginDTO);

                    // Attaches to every header the summary rows whose ItemId equals the header's
                    // ItemId, then fetches per-SKU detail lists for each attached row. FindAll
                    // runs immediately, so the lambda reads the loop index at its current value.
                    for (int ProductionMonitorHeaderDTOsIterator = 0; ProductionMonitorHeaderDTOsIterator < ProductionMonitorHeaderDTOs.Count; ProductionMonitorHeaderDTOsIterator++)
                    {
                        ProductionMonitorHeaderDTOs[ProductionMonitorHeaderDTOsIterator].ProductionMoniterServiceArray = ProductionMoniterServiceDTOArray.FindAll(DTO => DTO.ItemId == ProductionMonitorHeaderDTOs[ProductionMonitorHeaderDTOsIterator].ItemId);

                        // A header with no matching summary row keeps an empty list, and no detail
                        // queries run for it.
                        if (ProductionMonitorHeaderDTOs[ProductionMonitorHeaderDTOsIterator].ProductionMoniterServiceArray.Count > 0)
                        {
                            for (int ProductionMoniterServiceDTOIterator = 0; ProductionMoniterServiceDTOIterator < ProductionMonitorHeaderDTOs[ProductionMonitorHeaderDTOsIterator].ProductionMoniterServiceArray.Count; ProductionMoniterServiceDTOIterator++)
                            {
                                List<VendorProcessPendingDetailsDTO> VendorProcessPendingDetailDTOArray = new List<VendorProcessPendingDetailsDTO>();
                                // Open documents of the #pendingtemp class for this item and SKU,
                                // grouped per document and party and kept only while pending is
                                // non-zero. ReceivedQuantity and GoodQuantity both equal quantity
                                // minus pending. InspectionQuantity sums the pending amounts of
                                // #instemp rows whose DCDocumentid, item and SKU match, or 0 where
                                // none match.
                                HQLQuery = @"select
                    a.DOCUMENTID as DocumentId,
                    a.DOCUMENTNUMBER as DocumentNumber,
                    a.DOCUMENTDATE  as DocumentDate,
                    b.ITEMID as ItemId,b.SKUID as SKUId,
                a.PARTYID as PartyId,
                p.PARTYCODE as PartyCode,
                p.PARTYNAME as PartyName,
                    sum (b.TRANSACTIONACTUALQUANTITY) as Quantity,
                    MAX(dc.DCPending ) as PendingQuantity,
                    sum (b.TRANSACTIONACTUALQUANTITY) - MAX(dc.DCPending ) as ReceivedQuantity,
            sum (b.TRANSACTIONACTUALQUANTITY) - MAX(dc.DCPending ) as GoodQuantity,
            sum (isnull(temp1.Pending,0)) as  InspectionQuantity,
            sum(b.RejectedQuantity)as RejectedQuantity
                    from TMMHEAD a,TMMDETAIL b
                    outer apply(select 
                                SUM (QUANTITY ) as Quantity,
                            SUM (PENDINGQUANTITY  ) as DCPending

                                from TPENDINGALLOCATION  p where
                                b.ITEMID =p.ITEMID
                                and b.SKUID  =p.SKUID 
                                and b.DOCUMENTDETAILID =p.OBJECTID 
                                and b.DOCUMENTID =p.OBJECTHEADERID  
                                )dc
                left outer join #instemp temp1 on (temp1.DCDocumentid=b.documentid and temp1.ITEMID =b.itemid and temp1.SKUID =b.SKUID) ,   
                    MBIZTRANSACTIONTYPE c,mparty p
                    where 1=1
                    and a.DOCUMENTID =b.DOCUMENTID
                    and a.BIZTRANSACTIONTYPEID =c.BIZTRANSACTIONTYPEID 
                        and a.partyid=p.partyid
                    and b.STOCKPOSTTYPE =2
                    and c.BIZTRANSACTIONCLASSID =-1399999944
                    and  b.ITEMID =:itemid 
                    and b.SKUID =:skuid
                and a.ouid=:ouid
                    group by 
                    a.DOCUMENTNUMBER ,a.DOCUMENTID ,a.PARTYID,p.partycode,p.partyname,
                    a.DOCUMENTDATE ,
                    b.ITEMID,b.SKUID
                    having  MAX(dc.DCPending )<>0 
";
                                // ":skuid" is filled from the current summary row, while ":itemid"
                                // still receives the full requested id list.
                                HQLQuery = HQLQuery.Replace(":skuid", ProductionMonitorHeaderDTOs[ProductionMonitorHeaderDTOsIterator].ProductionMoniterServiceArray[ProductionMoniterServiceDTOIterator].SKUId + "");
                                HQLQuery = HQLQuery.Replace(":itemid", itemId);
                                HQLQuery = HQLQuery.Replace(":ouid", LoginDTO.WorkOUId + "");
                                HQLQuery = ICommonFunctionFrameDAL.ChangedByNamedParam(HQLQuery, nameparam1, valueparam1);
                                VendorProcessPendingDetailDTOArray = GenericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession<VendorProcessPendingDetailsDTO>(HQLQuery
                                    , LoginDTO);
                                // Assigned on the summary DTO object itself, so the list stays
                                // attached when the header's lists are reassigned later.
                                ProductionMonitorHeaderDTOs[ProductionMonitorHeaderDTOsIterator].ProductionMoniterServiceArray[ProductionMoniterServiceDTOIterator].VendorProcessPendingDetailArray = VendorProcessPendingDetailDTOArray;

                                List<ProductionMonitorIndentDetailDTO> ProductionMonitorIndentDetailDTOArray = new List<ProductionMonitorIndentDetailDTO>();
                                // Open indent lines for this item and SKU, grouped per indent,
                                // with the same capping as the summary: planned 100 and done 120
                                // give production 100 and balance 0. Process and SKU code fall
                                // back to the item code when the SKU id is -1.
                                // WaitingForInspection subtracts an expression from itself, so it
                                // is zero on every row with a value. Rows are ordered by item,
                                // indent number and SKU code.
                                HQLQuery = @"select 
                        a.itemid as ItemId,
                        i.ITEMCODE as ItemCode,
                        i.ITEMNAME as ItemName,
                            case when      a.skuid =-1 then  i.ITEMCODE else   s.SKUCODe end as ProcessCode,
                            case when      a.skuid =-1 then i.ITEMNAME else   s.skuname end  as ProcessName,
                        case when      a.skuid =-1 then  i.ITEMCODE else   s.SKUCODe end  as SKUCode,
                        case when      a.skuid =-1 then  i.ITEMCODE else   s.skuname end  as SKUName,
                        a.skuid as SKUId,
            a.indentid as IndentId,
            a.IndentNumber as IndentNumber,
                        SUM(planned) WorkOrderQuantity,
                            case when sum (a.planned)< sum (a.PRODUCED+a.MMRECEIVED) then sum (a.planned) else sum (a.PRODUCED + a.MMRECEIVED) end  as ProductionQuantity,
                        case when sum (a.planned)< sum (a.PRODUCED+a.MMRECEIVED) then 0 else 
                        sum (a.planned) - sum (a.PRODUCED+a.MMRECEIVED) end as BalanceQuantity,
                        SUM(A.REJECTEDQUANTITY) MachineRejection,
                        SUM(a.REWORKQUANTITY ) ReworkQuantity,
                        SUM(A.PRODUCED +MMRECEIVED) as InspectedQuantity,
                        SUM(A.PRODUCED +MMRECEIVED) - SUM(A.PRODUCED +MMRECEIVED)  as WaitingForInspection,
                        0.0 as RejectedQuantity , 
                            0.0 as RejectionQuantity , 
                            0.0 as MaterialRejection  
                        from TPOSTEDINDENTDETAIL A 
                    ,Tindentdetail inddtl,
    
                        MITEM i,MSKU s
                        where 1=1
                        and A.ITEMID =i.ITEMID 
                        and A.SKUID =s.SKUID 
                                and a.indentdetailid=inddtl.indentdetailid 
                    and inddtl.RELEASESTATUS not in (5,7)
                        and A.ITEMID =:itemid 
                        and A.SKUID =:skuid 
                        and A.OUID =:ouid 
                        and A.SKUID =:skuid 
                        --AND A.INDENTDETAILID =B.INDENTDETAILID 
                        AND A.PLANNED <>A.PRODUCED +MMRECEIVED
                        group by a.itemid,a.skuid,i.ITEMCODE,i.ITEMNAME,s.SKUCODE,s.skuname,a.combineindentid,a.indentid,a.IndentNumber 
                        order by a.itemid,a.IndentNumber,s.SKUCODE  
";
                                // The filter repeats ":skuid", and both occurrences receive the
                                // same value because Replace substitutes every match.
                                HQLQuery = HQLQuery.Replace(":skuid", ProductionMonitorHeaderDTOs[ProductionMonitorHeaderDTOsIterator].ProductionMoniterServiceArray[ProductionMoniterServiceDTOIterator].SKUId + "");
                                HQLQuery = HQLQuery.Replace(":itemid", itemId);
                                HQLQuery = HQLQuery.Replace(":ouid", LoginDTO.WorkOUId + "");
                                HQLQuery = ICommonFunctionFrameDAL.ChangedByNamedParam(HQLQuery, nameparam1, valueparam1);
                                ProductionMonitorIndentDetailDTOArray = GenericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession<ProductionMonitorIndentDetailDTO>(HQLQuery
                                    , LoginDTO);
                                ProductionMonitorHeaderDTOs[ProductionMonitorHeaderDTOsIterator].ProductionMoniterServiceArray[ProductionMoniterServiceDTOIterator].ProductionMonitorIndentDetailArray = ProductionMonitorIndentDetailDTOArray;


                                List<VendorProcessPendingDetailsDTO> POPendingDetailDTOArray = new List<VendorProcessPendingDetailsDTO>();
                                // Same document shape as the vendor detail query, but for another
                                // fixed class and without the #instemp join. BalanceQuantity
                                // carries the pending quantity, and ReceivedQuantity and
                                // GoodQuantity both equal quantity minus pending.
                                HQLQuery = @"select
                a.DOCUMENTID as DocumentId,
                a.DOCUMENTNUMBER as DocumentNumber,
                a.DOCUMENTDATE  as DocumentDate,
                b.ITEMID as ItemId,b.SKUID as SKUId,
            a.PARTYID as PartyId,
            p.PARTYCODE as PartyCode,
            p.PARTYNAME as PartyName,
                sum (b.TRANSACTIONACTUALQUANTITY) as Quantity,
                MAX(dc.DCPending ) as BalanceQuantity,
                sum (b.TRANSACTIONACTUALQUANTITY) - MAX(dc.DCPending ) as ReceivedQuantity,
            sum (b.TRANSACTIONACTUALQUANTITY) - MAX(dc.DCPending ) as GoodQuantity,
            sum(b.RejectedQuantity)as RejectedQuantity
                from TMMHEAD a,TMMDETAIL b
                outer apply(select 
                                SUM (QUANTITY ) as Quantity,
                        SUM (PENDINGQUANTITY  ) as DCPending

                            from TPENDINGALLOCATION  p where
                            b.ITEMID =p.ITEMID
                            and b.SKUID  =p.SKUID 
                            and b.DOCUMENTDETAILID =p.OBJECTID 
                            and b.DOCUMENTID =p.OBJECTHEADERID  
                            )dc,
                MBIZTRANSACTIONTYPE c,mparty p
                where 1=1
                and a.DOCUMENTID =b.DOCUMENTID
                and a.BIZTRANSACTIONTYPEID =c.BIZTRANSACTIONTYPEID 
                    and a.partyid=p.partyid
                and b.STOCKPOSTTYPE =2
                and c.BIZTRANSACTIONCLASSID =-1499999975
                and  b.ITEMID =:itemid 
                and b.SKUID =:skuid
                and a.ouid=:ouid
                group by 
                a.DOCUMENTNUMBER ,a.DOCUMENTID ,a.PARTYID,p.partycode,p.partyname,
                a.DOCUMENTDATE ,
                b.ITEMID,b.SKUID
                having  MAX(dc.DCPending )<>0 
";
                                HQLQuery = HQLQuery.Replace(":skuid", ProductionMonitorHeaderDTOs[ProductionMonitorHeaderDTOsIterator].ProductionMoniterServiceArray[ProductionMoniterServiceDTOIterator].SKUId + "");
                                HQLQuery = HQLQuery.Replace(":itemid", itemId);
                                HQLQuery = HQLQuery.Replace(":ouid", LoginDTO.WorkOUId + "");
                                HQLQuery = ICommonFunctionFrameDAL.ChangedByNamedParam(HQLQuery, nameparam1, valueparam1);
                                POPendingDetailDTOArray = GenericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession<VendorProcessPendingDetailsDTO>(HQLQuery
                                   , LoginDTO);
                                ProductionMonitorHeaderDTOs[ProductionMonitorHeaderDTOsIterator].ProductionMoniterServiceArray[ProductionMoniterServiceDTOIterator].POPendingDetailArray = POPendingDetailDTOArray;

                                List<ProductionMoniterSODetailsDTO> ProductionMoniterSODetailArray = new List<ProductionMoniterSODetailsDTO>();
                                // Allocations with positive pending quantity for the class marked
                                // as sale order, filtered by item and organisation unit only.
                                // Because there is no SKU filter, every summary row of one item
                                // receives the same list.
                                HQLQuery = @"select  
            aa.DocumentNumber as DocumentNumber,
            aa.documentDate as DocumentDate,
            aa.quantity as Quantity,
            aa.PendingQuantity as PendingQuantity
            from 
            TPEndingallocation aa
            ,Mbiztransactiontype bb,
            Mbiztransactionclass cc
            where 1=1
            and  aa.BiztransactionTypeid=bb.BiztransactionTypeid
            and bb.BIZTRANSACTIONCLASSID=cc.BIZTRANSACTIONCLASSID
            and aa.PendingQuantity >0
            and cc.BIZTRANSACTIONCLASSID=-1799999905    --sale order class
            and aa.OBJECTHEADERTYPEID=-1899997952 
            and aa.Itemid=:itemid
            and aa.ouid in (:ouid) 
";

                                HQLQuery = HQLQuery.Replace(":itemid", itemId);
                                HQLQuery = HQLQuery.Replace(":ouid", LoginDTO.WorkOUId + "");
                                HQLQuery = ICommonFunctionFrameDAL.ChangedByNamedParam(HQLQuery, nameparam1, valueparam1);
                                ProductionMoniterSODetailArray = GenericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession<ProductionMoniterSODetailsDTO>(HQLQuery
                                   , LoginDTO);
                                ProductionMonitorHeaderDTOs[ProductionMonitorHeaderDTOsIterator].ProductionMoniterServiceArray[ProductionMoniterServiceDTOIterator].ProductionMoniterSODetailArray = ProductionMoniterSODetailArray;

                                List<ProducitonMonitorIssueDTO> ProducitonMonitorIssueDTOArray = new List<ProducitonMonitorIssueDTO>();
                                // Issue documents of one fixed class for this item and SKU in the
                                // organisation unit, one row per document number and date with the
                                // summed actual quantity. The summary query's issue join sums the
                                // same quantity per item and SKU.
                                HQLQuery = @"select
                               
a.DocumentNumber,
a.DocumentDate,
                                sum(b.transactionactualquantity) as IssueQuantity
                                from
                                tmmhead a, tmmdetail b,mbiztransactiontype c
                                where 1=1
                                and a.documentid=b.documentid
                                and c.biztransactiontypeid= a.biztransactiontypeid
                                and c.biztransactionclassid= -1799999917
                                and A.OUId =:ouid
and  b.itemid in (:itemid)
and  b.skuid in (:skuid)
                                group by a.DocumentNumber,a.DocumentDate
";
                                HQLQuery = HQLQuery.Replace(":skuid", ProductionMonitorHeaderDTOs[ProductionMonitorHeaderDTOsIterator].ProductionMoniterServiceArray[ProductionMoniterServiceDTOIterator].SKUId + "");
                                HQLQuery = HQLQuery.Replace(":itemid", itemId);
                                HQLQuery = HQLQuery.Replace(":ouid", LoginDTO.WorkOUId + "");
                                HQLQuery = ICommonFunctionFrameDAL.ChangedByNamedParam(HQLQuery, nameparam1, valueparam1);
                                // This lookup calls ExceuteSelectQuery rather than the SameSession
                                // variant, and it reads no temporary table.
                                ProducitonMonitorIssueDTOArray = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<ProducitonMonitorIssueDTO>(HQLQuery, LoginDTO);
                                ProductionMonitorHeaderDTOs[ProductionMonitorHeaderDTOsIterator].ProductionMoniterServiceArray[ProductionMoniterServiceDTOIterator].ProducitonMonitorIssueArray = ProducitonMonitorIssueDTOArray;

                            }

                        }

                    }
                        // Second pass. It attaches the BOM child rows to each header by ItemId and
                        // fetches open document detail for every attached child.
                        for (int ProductionMonitorHeaderDTOsIterator = 0; ProductionMonitorHeaderDTOsIterator < ProductionMonitorHeaderDTOs.Count; ProductionMonitorHeaderDTOsIterator++)
                        {
                            ProductionMonitorHeaderDTOs[ProductionMonitorHeaderDTOsIterator].ProductionMoniterItemDetailArray = ProductionMoniterItemDetailArray.FindAll(DTO => DTO.ItemId == ProductionMonitorHeaderDTOs[ProductionMonitorHeaderDTOsIterator].ItemId);

                            if (ProductionMonitorHeaderDTOs[ProductionMonitorHeaderDTOsIterator].ProductionMoniterItemDetailArray.Count > 0)
                            {
                                for (int ProductionMoniterItemDetailDTOIterator = 0; ProductionMoniterItemDetailDTOIterator < ProductionMonitorHeaderDTOs[ProductionMonitorHeaderDTOsIterator].ProductionMoniterItemDetailArray.Count; ProductionMoniterItemDetailDTOIterator++)
                                {
                                    List<ProductionMoniterPODetailsDTO> ProductionMoniterPODetailDTOArray = new List<ProductionMoniterPODetailsDTO>();
                                    // For each child, lists documents of one fixed class for that
                                    // child's item and SKU in the organisation unit. Rows are
                                    // grouped per document and kept only while the summed pending
                                    // quantity is non-zero. DISTINCT collapses identical output
                                    // rows, and the child filter comes from the current detail
                                    // row.
                                    HQLQuery = @"select distinct
                    bom.PRODUCTIONITEMID as ItemId,
                    c.ITEMID as ChildItemId,
                    c.ITEMCODE as ChildItemCode,
                    c.ITEMNAME as ChildItemName,
                    po.DocumentId as DocumentId,
                    po.DOCUMENTNUMBER as DocumentNumber,
                po.DOCUMENTDATE as DocumentDate,
                po.PendingQuantity as PendingQuantity,
                po.Quantity as Quantity
            from MBOM bom,MBOMDETAIL bomdetail
                outer apply( 
            select
            a.DOCUMENTID as DocumentId,
                a.DOCUMENTNUMBER as DocumentNumber,
                a.DOCUMENTDATE as DocumentDate,
                b.ITEMID as ItemId,
                b.SKUID as SKUId,
                SUM(b.TRANSACTIONACTUALQUANTITY ) as Quantity,
                sum(p.PENDINGQUANTITY) as PendingQuantity
            from TMMHEAD a,TMMDETAIL b
        left outer join TPENDINGALLOCATION p on (p.ITEMID =b.ITEMID and p.SKUID =b.SKUID and p.OBJECTHEADERID =b.DOCUMENTID and p.OBJECTID =b.DOCUMENTDETAILID ),
                    MBIZTRANSACTIONTYPE biz
                where 1=1
                    and a.DOCUMENTID =b.DOCUMENTID 
                    and a.BIZTRANSACTIONTYPEID =biz.BIZTRANSACTIONTYPEID 
        
                    and biz.BIZTRANSACTIONCLASSID =-1499999975
                    and b.ITEMID =bomdetail.ITEMID  
                    and b.SKUID =bomdetail .SKUID 

            and a.ouid in (:ouid)
            group by a.DOCUMENTNUMBER ,a.DOCUMENTDATE ,b.ITEMID ,a.PARTYID ,b.SKUID,a.DOCUMENTID 
        having sum(p.PENDINGQUANTITY)<>0 
        )po 
            ,MITEM c
            where 1=1
                    and bom.BOMID =bomdetail.BOMID 
                    and bomdetail.ITEMID =c.ITEMID
                    and c.ismakeorbuy=1
                    and bom.PRODUCTIONITEMID in (:itemid)
                    and C.ITEMID in (:childitemid) 
";
                                    // ":childitemid" is filled from the current child row.
                                    // Replacing ":itemid" afterwards cannot touch it, because in
                                    // ":childitemid" the colon is followed by "child".
                                    HQLQuery = HQLQuery.Replace(":childitemid", ProductionMonitorHeaderDTOs[ProductionMonitorHeaderDTOsIterator].ProductionMoniterItemDetailArray[ProductionMoniterItemDetailDTOIterator].ChildItemId + "");
                                    HQLQuery = HQLQuery.Replace(":itemid", itemId);
                                    HQLQuery = HQLQuery.Replace(":ouid", LoginDTO.WorkOUId + "");
                                    HQLQuery = ICommonFunctionFrameDAL.ChangedByNamedParam(HQLQuery, nameparam1, valueparam1);
                                    ProductionMoniterPODetailDTOArray = GenericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession<ProductionMoniterPODetailsDTO>(HQLQuery
                                        , LoginDTO);
                                    // Set on the child DTO object, which the header's child list
                                    // keeps referencing.
                                    ProductionMonitorHeaderDTOs[ProductionMonitorHeaderDTOsIterator].ProductionMoniterItemDetailArray[ProductionMoniterItemDetailDTOIterator].ProductionMoniterPODetailArray = ProductionMoniterPODetailDTOArray;


                                }

                            }
                        }
                        // Third pass, which attaches the total stock summary rows by ItemId. No
                        // further query runs here.
                        for (int ProductionMonitorHeaderDTOsIterator = 0; ProductionMonitorHeaderDTOsIterator < ProductionMonitorHeaderDTOs.Count; ProductionMonitorHeaderDTOsIterator++)
                        {
                            ProductionMonitorHeaderDTOs[ProductionMonitorHeaderDTOsIterator].TotalStockArray = ProducitonMonitorTotalStockSummaryDTOArray.FindAll(DTO => DTO.ItemId == ProductionMonitorHeaderDTOs[ProductionMonitorHeaderDTOsIterator].ItemId);
                              
                        }


                     




                            ProductionMonitorHeaderDTO ProductionMonitorHeaderDTO = new ProductionMonitorHeaderDTO();
                    // Reassigns all three lists for header i. FindAll builds new lists, but they
                    // hold the same DTO instances that received the detail arrays above, so those
                    // arrays survive the reassignment.
                    ProductionMonitorHeaderDTOs[i].ProductionMoniterServiceArray = ProductionMoniterServiceDTOArray.FindAll(DTO => DTO.ItemId == ProductionMonitorHeaderDTOs[i].ItemId);
                    ProductionMonitorHeaderDTOs[i].ProductionMoniterItemDetailArray = ProductionMoniterItemDetailArray.FindAll(DTO => DTO.ItemId == ProductionMonitorHeaderDTOs[i].ItemId);
                    ProductionMonitorHeaderDTOs[i].TotalStockArray = ProducitonMonitorTotalStockSummaryDTOArray.FindAll(DTO => DTO.ItemId == ProductionMonitorHeaderDTOs[i].ItemId);

                }

                // Serialises the whole header list with SerializeJosn, including every nested
                // array, and this string becomes the return value.
                Mapper = ICommonFunctionFrameDAL.SerializeJosn(ProductionMonitorHeaderDTOs);

                // Closes the connection before returning. The catch block does the same on
                // failure, and the finally block only clears the local references.
                GenericLazyLoadingFrameDAL.CloseConnection();
                return (Mapper);

            }
            catch (Exception Exception)
            {
                // Null when the failure happened during criteria parsing, before the data-access
                // object was created.
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.CloseConnection();
                }
                // Rethrows the caught exception object to the caller after cleanup.
                throw (Exception);
            }
            finally
            {
                // Runs on both paths, after the return value has been fixed or the exception has
                // been rethrown.
                ICommonFunctionFrameDAL = null;
                GenericLazyLoadingFrameDAL = null;
            }

        }
    }
}
