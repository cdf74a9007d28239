/*
 * Holds the query texts for packing, pack numbers and pack-based stock as public string constants;
 * nothing in this class runs them, so every rule is in the query text itself. Some texts use
 * entity names and dotted property paths, and others name tables directly and use SQL Server
 * features such as OUTER APPLY, TOP and # temporary tables. Many stop inside an open WHERE clause
 * that begins with 1=1, so callers can append further "and ..." conditions. Several texts belong
 * together: the piece-split final and count queries read the #temp table that the temp query
 * creates, and the pack-type stock list, count and total share the same placeholders.
 */
using System;
using System.Linq;

namespace TalraVia.Query.MM
{
    /// <summary>
    /// Has no fields, constructors or methods beyond its constants, so it holds no state and needs
    /// no instance; every member is a compile-time const, so code that uses one gets the text
    /// copied in when it is compiled.
    /// </summary>
    public class PackingQueryBuilder
    {
        /// <summary>
        /// Entity-style list query for packings. It joins each packing to its modifying user and
        /// its pack number through property paths, and the aliases match those of
        /// GET_SELECT_LIST_PACKING_SQL so either text can fill the same result shape. DISTINCT
        /// removes duplicate rows that appended joins or conditions might produce, and the trailing
        /// WHERE stays open for caller filters.
        /// </summary>
        public const string GET_SELECT_LIST_PACKING =
            @"Select distinct 
                   packing.Id as PackingPicklistId, 
                   packing.PackingNumber as PackingPicklistPackingNumber, 
                   packing.PackingDate as PackingPicklistPackingDate, 
                   packing.ReferenceNumber as PackingPicklistReferenceNumber, 
                   packing.ReferenceDate as PackingPicklistReferenceDate, 
                   user.Name as ModifiedByName 
            from
                   Packing packing,User user, PackNumber packnumber  
            where     
                   1=1 
            and    packing.ModifiedById=user.Id
            and    packing.PackNumberId=packnumber.Id 
";

        /// <summary>
        /// Table-level version of the packing list that adds one document number and party per
        /// packing. OUTER APPLY with TOP(1) picks at most one linked detail, document and party
        /// row, so a packing with many details still gives one row, and a packing with none keeps
        /// its row with ISNULL turning the three columns into ''. The header type code in the inner
        /// WHERE is a fixed id matched as written. User, pack number and transaction type are inner
        /// joins, so a packing without a match in any of them is left out.
        /// </summary>
        public const string GET_SELECT_LIST_PACKING_SQL =
            @"SELECT DISTINCT packing0_.PACKINGID             AS PackingPicklistId,
                packing0_.PACKINGNUMBER AS PackingPicklistPackingNumber,
                packing0_.PACKINGDATE AS PackingPicklistPackingDate,
                packing0_.REFERENCENUMBER AS PackingPicklistReferenceNumber,
                packing0_.REFERENCEDATE AS PackingPicklistReferenceDate,
                user1_.USERNAME AS ModifiedByName,
                Isnull(pdtl.DOCUMENTNUMBER, '') AS DocumentNumber,
                Isnull(pdtl.PARTYCODE, '')      AS PartyCode,
                Isnull(pdtl.PARTYNAME, '')      AS PartyName
            FROM TPACKING packing0_
                   OUTER apply(SELECT top(1) c.DOCUMENTNUMBER,
                                      d.PARTYID,
                                      d.PARTYCODE,
                                      d.PARTYNAME
                               FROM   TPACKDETAIL pdtl,
                                      TMMDETAIL b,
                                      TMMHEAD c,
                                      MPARTY d
                               WHERE pdtl.OBJECTHEADERTYPEID = -1399999916
                                      AND pdtl.OBJECTHEADERID = packing0_.PACKINGID
                                      AND pdtl.DOCUMENTDETAILID = b.DOCUMENTDETAILID
                                      AND b.DOCUMENTID = c.DOCUMENTID
                                      AND c.PARTYID = d.PARTYID) pdtl,
                   MUSER user1_,
                   TPACKNUMBER packnumber2_,
                    MBIZTRANSACTIONTYPE biztype
            WHERE  1 = 1
                   AND packing0_.MODIFIEDBYID = user1_.USERID
                   AND packing0_.PACKNUMBERID = packnumber2_.PACKNUMBERID 
                   and packing0_.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID 
";


        /// <summary>
        /// Returns the whole packing entity with the highest Id among packings that match all six
        /// parameters (OU, transaction type, item, lot, pack, SKU). The subquery gives one Max
        /// value and the outer query matches on equality, so the result has at most one packing;
        /// when nothing matches, Max is null, the equality is never true, and the result is empty.
        /// </summary>
        public const string GET_MAX_PACKING =
            @"Select  
                   packing 
            from
                   Packing packing 
            where      
                   1=1 
                   and packing.Id = (  
                           Select     
                               Max(packing.Id)    
                           from   
                               Packing packing   
                           where      
                               1=1 
                               and packing.OU.Id = :ouid   
                               and packing.BizTransactionType.Id = :biztransactiontypeid   
                               and packing.Item.Id = :itemid   
                               and packing.Lot.Id  = :lotid   
                               and packing.Pack.Id = :packid   
                               and packing.SKU.Id = :skuid   
                   )  
";
        /// <summary>
        /// Sets the status of the single pack number whose Id equals :packnumberid; despite the
        /// constant's name, no document id appears in the filter. :status sits inside quotes, which
        /// makes it part of a string literal, and named-parameter binding does not reach inside
        /// literals, so its value has to be put into the text before the statement runs.
        /// </summary>
        public const string UPDATE_TPACKNUMBER_BASED_ON_DOCUMENT_ID = @"UPDATE PackNumber packnumber SET packnumber.Status=':status'
            where packnumber.Id=:packnumberid
";

        /// <summary>
        /// Production view of packings with period, pack, item, SKU, category, group and lot
        /// details. A pack detail row counts only when it points at the same packing as both header
        /// and object, with both type codes equal to the fixed id shown. Remarks, quantity and pack
        /// number come through min, sum and max while the other columns are not aggregated, so a
        /// group by on those columns has to be appended before the text can run. MIN and MAX of the
        /// pack number give the first and last number in the column's sort order.
        /// </summary>
        public const string GET_PACKING_PRODUCTION = @"Select  
               packing.Id as PackingId,
               packing.Period.Id as PeriodId,
               period.Code as PeriodCode,
               period.Name as PeriodName,
               period.FromDate as PeriodFromDate,
               period.ToDate as PeriodToDate,
               packing.PackingDate as PackingDate,
               packing.PackingNumber as PackingNumber,
               packing.ReferenceDate as ReferenceDate,
               packing.ReferenceNumber as ReferenceNumber,
               packing.Pack.Id as PackId,
               packing.Pack.Code as PackCode,
               packing.Pack.Name as PackName,
               packing.Item.Id as ItemId,
               packing.Item.Code as ItemCode,
               packing.Item.Name as ItemName,
               packing.SKU.Id as SKUId,
               sku.Code as SKUCode,
               sku.Name as SKUName,
               category.Code as ItemCategoryCode,
               category.Name as ItemCategoryName,
               itemgroup.Code as ItemGroupCode,
               itemgroup.Name as ItemGroupName,
               packing.Lot.Id as LotId,
               lot.LotNumber as LotNumber,
               packing.UnitsPerPack as UnitsPerPack,
               packing.NumbersOfPacks as NumbersOfPacks,
               packing.GrossWeightPerPack as GrossWeightPerPack,
               packing.NetWeightPerPack as NetWeightPerPack,
               packing.Remarks as Remarks,
               min(packdetail.Remarks) as PackingDetailRemarks,
               sum(packdetail.NetQuantity) as GoodQuantity,
               min(packnumber.Number) as MINPackNumber,
               max(packnumber.Number) as MAXPackNumber
             from
               Packing packing,Period period,Pack pack,Item item,SKU sku,Lot lot,PackDetail packdetail,BIZTransactionType biztransactiontype,PackNumber packnumber,ItemGroup itemgroup,ItemCategory category
             where
               packing.Period.Id = period.Id
               and packing.Pack.Id = pack.Id
               and packing.Item.Id = item.Id
               and packing.SKU.Id = sku.Id
               and item.Category.Id=category.Id
               and item.ItemGroup.Id=itemgroup.Id
               and packing.Lot.Id = lot.Id
               and packdetail.ObjectHeaderType = -1399999916  
               and packdetail.ObjectType = -1399999916
               and packdetail.ObjectHeaderId = packing.Id
               and packdetail.ObjectId = packing.Id
               and packing.BizTransactionType.Id = biztransactiontype.Id 
               and packnumber.Id = packdetail.PackNumberId 
";
        /// <summary>
        /// Gives the highest existing pack number for one OU, item, lot, pack and SKU, which
        /// callers can use as the starting point for the next number. MAX over no rows returns a
        /// single row holding null, not an empty result, so a caller sees null for a combination
        /// that has no pack numbers yet.
        /// </summary>
        public const string GET_MAX_PACKNUMBER =
          @"Select  
                  MAX(packnumber.Number) as PackNumber 
           from
                  PackNumber packnumber 
           where      
                  1=1 
                  and packnumber.OU.Id = :ouid   
                  and packnumber.Item.Id = :itemid   
                  and packnumber.Lot.Id  = :lotid   
                  and packnumber.Pack.Id = :packid   
                  and packnumber.SKU.Id = :skuid 
";
        /// <summary>
        /// Stock by pack number up to a date. The inner query nets each ledger row by
        /// stockposttype: 0 adds and 1 subtracts, while any other value gives NULL, which SUM
        /// ignores. For example, rows 0:10, 1:3 and 2:5 net to 7. Rows are grouped by OU, store,
        /// item, SKU and pack number. :periodtodate is inside quotes, so its text has to be placed
        /// into the query; :replacefield takes extra "and ..." filters and :havingreplace an
        /// optional HAVING. The outer query counts and sums those groups, so a group by for its
        /// other columns must follow.
        /// </summary>
        public const string GET_PACKTYPE_WISE_STOCK =
            @"select           
               a.ITEMID           AS ItemId, 
              item1_.ITEMCODE               AS ItemCode, 
              item1_.ITEMNAME               AS ItemName, 
              a.SKUID            AS SKUId, 
              sku2_.SKUCODE                 AS SKUCode, 
              sku2_.SKUNAME                 AS SKUName, 
              b.LOTID            AS LotId, 
              lot3_.LOTNUMBER               AS LotNumber, 
              b.PACKID           AS PackId, 
              pack4_.PACKCODE               AS PackCode, 
              pack4_.PACKNAME               AS PackName, 
              item1_.STOCKUOMID             AS UOMId, 
              uom7_.UOMCODE                 AS UOMCode, 
              uom7_.UOMNAME                 AS UOMName, 
              item1_.CATEGORYID             AS CategoryId, 
              itemcatego8_.ITEMCATEGORYCODE AS CategoryCode, 
              itemcatego8_.ITEMCATEGORYNAME AS CategoryName, 
              itemgroup.itemgroupcode AS ItemGroupCode, 
              itemgroup.itemgroupname AS ItemGroupName, 
              count(a.packnumberid)   AS NumberOfPacks, 
              sum(a.GOODQUANTITY)     AS GoodQuantity, 
              sum(a.RejectedQuantity) as RejectedQuantity, 
              sum(a.ReworkQuantity) as ReworkQuantity, 
              sum(a.Otherquantity) as Otherquantity, 
              sum(a.QUANTITY) as Quantity, 
              
              a.REMARKS AS Remarks,  
              b.PACKNUMBER AS PackNo  
              
              ,bom.bomcode as BOMCode, 
              bom.bomname as BOMName,bin.BINNUMBER as BinNumber 
            from  
                   (
                SELECT ia.ouid,
                           ia.storeid,
                           ia.itemid,
                           ia.skuid,
                           ia.packnumberid,
              
                           max(ia.REMARKS) as Remarks, 
              
                           Sum(case ia.stockposttype when 0 then ia.GOODQUANTITY else case ia.stockposttype when 1 then ia.GOODQUANTITY *-1 end end) GOODQUANTITY,
                           Sum(case ia.stockposttype when 0 then ia.RejectedQuantity else case ia.stockposttype when 1 then ia.RejectedQuantity *-1 end end)   RejectedQuantity,
                           Sum(case ia.stockposttype when 0 then ia.ReworkQuantity else case ia.stockposttype when 1 then ia.ReworkQuantity *-1 end end)   ReworkQuantity,
                           Sum(case ia.stockposttype when 0 then ia.Otherquantity else case ia.stockposttype when 1 then ia.Otherquantity *-1 end end)   Otherquantity,
                           Sum(case ia.stockposttype when 0 then ia.QUANTITY else case ia.stockposttype when 1 then ia.QUANTITY *-1 end end)   QUANTITY
                    FROM   Tpackdetail ia 
                    WHERE 
                       ia.stockledgerdate <= ':periodtodate'   --ason
                          :replacefield
                    GROUP  BY ia.ouid,
                              ia.storeid,
                              ia.itemid,
                              ia.skuid,
                      ia.packnumberid 
              :havingreplace
              
            ) a , tpacknumber b
             left outer join TPACKING packing on (packing.packnumberid=b.packnumberid)
             LEFT OUTER JOIN MBIN bin on(b.binid= bin.binid)  
             left outer join MGCM gcm on(b.STATUS = gcm.GCMCODE and gcm.GCMTYPEID= -1399999997), 
                   MITEM item1_,
                   MSKU sku2_,
                   TLOT lot3_
             outer apply (select top(1) bom.* from TINDENT ind,TINDENTDETAIL dtl,MBOM bom where ind.INDENTNUMBER=lot3_.LOTNUMBER and ind.INDENTID=dtl.INDENTID and dtl.BOMID=bom.BOMID)bom,
                   MPACK pack4_,
                   MUOM uom7_,
                   MITEMCATEGORY itemcatego8_,
                   mitemgroup itemgroup
                   ,MSTORE st
            where  1 = 1
                   and a.packnumberid=b.packnumberid  
                   AND a.ITEMID = item1_.ITEMID
                   AND a.SKUID = sku2_.SKUID
                   AND b.LOTID = lot3_.LOTID
                   AND item1_.STOCKUOMID = uom7_.UOMID
                   AND item1_.CATEGORYID = itemcatego8_.ITEMCATEGORYID
                   and item1_.itemgroupid=itemgroup.itemgroupid
                   and a.STOREID=st.STOREID
                   AND b.PACKID = pack4_.PACKID
";
        /// <summary>
        /// Row count for the pack-type stock list, built from the same netted subquery and
        /// :periodtodate and :replacefield slots. Instead of :havingreplace it has a fixed HAVING
        /// that keeps a group when any one of its five netted sums is non-zero, so a pack number
        /// whose receipts and issues cancel out (say 10 in, 10 out) is not counted. It joins fewer
        /// tables than the list (no item group, store or BOM), and those differences decide whether
        /// the count matches the list the caller shows.
        /// </summary>
        public const string GET_PACKTYPE_WISE_STOCK_COUNT =
            @"select     
             count(*)      
              from  
                   (
                SELECT ia.ouid,
                           ia.storeid,
                           ia.itemid,
                           ia.skuid,
                           ia.packnumberid,
              
                           Sum(case ia.stockposttype when 0 then ia.GOODQUANTITY else case ia.stockposttype when 1 then ia.GOODQUANTITY *-1 end end) GOODQUANTITY,
                           Sum(case ia.stockposttype when 0 then ia.RejectedQuantity else case ia.stockposttype when 1 then ia.RejectedQuantity *-1 end end)   RejectedQuantity,
                           Sum(case ia.stockposttype when 0 then ia.ReworkQuantity else case ia.stockposttype when 1 then ia.ReworkQuantity *-1 end end)   ReworkQuantity,
                           Sum(case ia.stockposttype when 0 then ia.Otherquantity else case ia.stockposttype when 1 then ia.Otherquantity *-1 end end)   Otherquantity,
                           Sum(case ia.stockposttype when 0 then ia.QUANTITY else case ia.stockposttype when 1 then ia.QUANTITY *-1 end end)   QUANTITY
                    FROM   Tpackdetail ia 
                    WHERE 
                       ia.stockledgerdate <= ':periodtodate'   --ason
                          :replacefield
                    GROUP  BY ia.ouid,
                              ia.storeid,
                              ia.itemid,
                              ia.skuid,
                      ia.packnumberid 
                having
                Sum(case ia.stockposttype when 0 then ia.GOODQUANTITY else case ia.stockposttype when 1 then ia.GOODQUANTITY *-1 end end)  <>0 or
                 Sum(case ia.stockposttype when 0 then ia.RejectedQuantity else case ia.stockposttype when 1 then  ia.RejectedQuantity *-1 end end) <>0 or
                 Sum(case ia.stockposttype when 0 then ia.ReworkQuantity else case ia.stockposttype when 1 then ia.ReworkQuantity *-1 end end) <>0  or
                 Sum(case ia.stockposttype when 0 then ia.Otherquantity else  case ia.stockposttype when 1 then ia.Otherquantity *-1 end end) <>0 or
                 Sum(case ia.stockposttype when 0 then ia.QUANTITY else case ia.stockposttype when 1 then  ia.QUANTITY *-1 end end ) <>0
            ) a , tpacknumber b
             left outer join TPACKING packing on (packing.packnumberid=b.packnumberid)
             LEFT OUTER JOIN MBIN bin on(b.binid= bin.binid)
             left outer join MGCM gcm on(b.STATUS = gcm.GCMCODE and gcm.GCMTYPEID= -1399999997), 
                   MITEM item1_,
                   MSKU sku2_,
                   TLOT lot3_,
                   MPACK pack4_,
                   MUOM uom7_,
                   MITEMCATEGORY itemcatego8_
            where  1 = 1
                   and a.packnumberid=b.packnumberid  
                   AND a.ITEMID = item1_.ITEMID
                   AND a.SKUID = sku2_.SKUID
                   AND b.LOTID = lot3_.LOTID
                   AND item1_.STOCKUOMID = uom7_.UOMID
                   AND item1_.CATEGORYID = itemcatego8_.ITEMCATEGORYID
                   AND b.PACKID = pack4_.PACKID
";
        /// <summary>
        /// Grand total of netted good quantity for the pack-type stock list. It repeats the list's
        /// subquery, placeholders and joins, and only the select is reduced to a single SUM, so the
        /// same filters and HAVING give a total that matches the rows of the list. The BOM OUTER
        /// APPLY uses TOP(1), so it never adds rows and cannot inflate the sum.
        /// </summary>
        public const string GET_PACKTYPE_WISE_STOCK_TOTAL =
            @"select     
               sum(a.GOODQUANTITY)     AS GTGoodQuantity  

              from  
                   (
                SELECT ia.ouid,
                           ia.storeid,
                           ia.itemid,
                           ia.skuid,
                           ia.packnumberid,
             
                           max(ia.REMARKS) as Remarks, 
             
                           Sum(case ia.stockposttype when 0 then ia.GOODQUANTITY else case ia.stockposttype when 1 then ia.GOODQUANTITY *-1 end end) GOODQUANTITY,
                           Sum(case ia.stockposttype when 0 then ia.RejectedQuantity else case ia.stockposttype when 1 then ia.RejectedQuantity *-1 end end)   RejectedQuantity,
                           Sum(case ia.stockposttype when 0 then ia.ReworkQuantity else case ia.stockposttype when 1 then ia.ReworkQuantity *-1 end end)   ReworkQuantity,
                           Sum(case ia.stockposttype when 0 then ia.Otherquantity else case ia.stockposttype when 1 then ia.Otherquantity *-1 end end)   Otherquantity,
                           Sum(case ia.stockposttype when 0 then ia.QUANTITY else case ia.stockposttype when 1 then ia.QUANTITY *-1 end end)   QUANTITY
                    FROM   Tpackdetail ia 
                    WHERE 
                       ia.stockledgerdate <= ':periodtodate'   --ason
                          :replacefield
                    GROUP  BY ia.ouid,
                              ia.storeid,
                              ia.itemid,
                              ia.skuid,
                      ia.packnumberid 
              :havingreplace
            ) a , tpacknumber b
             left outer join TPACKING packing on (packing.packnumberid=b.packnumberid)
             LEFT OUTER JOIN MBIN bin on(b.binid= bin.binid)
             left outer join MGCM gcm on(b.STATUS = gcm.GCMCODE and gcm.GCMTYPEID= -1399999997),  
                   MITEM item1_,
                   MSKU sku2_,
                   TLOT lot3_
             outer apply (select top(1) bom.* from TINDENT ind,TINDENTDETAIL dtl,MBOM bom where ind.INDENTNUMBER=lot3_.LOTNUMBER and ind.INDENTID=dtl.INDENTID and dtl.BOMID=bom.BOMID)bom,
                   MPACK pack4_,
                   MUOM uom7_,
                   MITEMCATEGORY itemcatego8_,
                   mitemgroup itemgroup
                   ,MSTORE st
            where  1 = 1
                   and a.packnumberid=b.packnumberid  
                   AND a.ITEMID = item1_.ITEMID
                   AND a.SKUID = sku2_.SKUID
                   AND b.LOTID = lot3_.LOTID
                   AND item1_.STOCKUOMID = uom7_.UOMID
                   AND item1_.CATEGORYID = itemcatego8_.ITEMCATEGORYID
                   and item1_.itemgroupid=itemgroup.itemgroupid
                   and a.STOREID=st.STOREID
                   AND b.PACKID = pack4_.PACKID
";
        /// <summary>
        /// Lot and pack summary for one document line, keyed by :documentid and :documentdetailid,
        /// with the header and object type ids matched as written. Each result row is a lot and
        /// pack group, so Id is set to the constant -1 since no single key applies. COUNT and SUM
        /// run over joined rows, one per matching detail row, so a pack number with two matching
        /// detail rows is counted twice and its good quantity is added twice.
        /// </summary>
        public const string GET_ITEM_WISE_LOT_PACK =
            @"Select 
               -1 as Id,
               packnumberreport.Lot.Id as LotId,
               lotreport.LotNumber as LotNumber,
               packnumberreport.Pack.Id as PackId,
               packreport.Code as PackCode,
               packreport.Name as PackName,
               COUNT(packnumberreport.Id) as NumberOfPacks,
               SUM(packnumberreport.GoodQuantity) as GoodQuantity
             from
               PackNumberReport packnumberreport,PackDetailReport packdetailreport,LotReport lotreport,PackReport packreport
             where 1=1
               and packdetailreport.ObjectHeaderType.Id = -1899997952 
               and packdetailreport.ObjectType.Id = -1899997854 
               and packdetailreport.PackNumberId = packnumberreport.Id
               and packdetailreport.ObjectHeaderId =:documentid
               and packdetailreport.ObjectId =:documentdetailid
               and packnumberreport.Lot.Id = lotreport.Id
               and packnumberreport.Pack.Id = packreport.Id
             group by 
               packnumberreport.Lot.Id,lotreport.LotNumber,packnumberreport.Pack.Id,packreport.Code,packreport.Name 
";
        /// <summary>
        /// Lists individual pack numbers with their item, SKU, store, OU, lot, pack and stock UOM,
        /// and keeps only rows whose PackStatus is 0. Every lookup is an inner join, so a pack
        /// number missing any one of those references is left out. The WHERE stays open for caller
        /// filters such as store or item.
        /// </summary>
        public const string GET_PACK_WISE_STOCK =
            @"Select  
               packnumber.Item.Id as ItemId,
               item.Code as ItemCode,
               item.Name as ItemName,
               packnumber.SKU.Id as SKUId,
               sku.Code as SKUCode,
               sku.Name as SKUName,
               packnumber.Store.Id as StoreId,
               store.Code as StoreCode,
               store.Name as StoreName,
               packnumber.OU.Id as OUId,
               organizationunit.Code as OUCode,
               organizationunit.Name as OUName,
               packnumber.Lot.Id as LotId,
               lot.LotNumber as LotNumber,
               packnumber.Id as PackNumberId,
               packnumber.Number as PackNumberNumber,
               packnumber.Pack.Id as PackId,
               pack.Code as PackCode,
               pack.Name as PackName,
               item.StockUOM.Id as UOMId,
               uom.Code as UOMCode,
               uom.Name as UOMName, 
               packnumber.PackStatus as Status
             from
               PackNumber packnumber,Item item,SKU sku,Lot lot,Pack pack,Store store,OrganizationUnit organizationunit,UOM uom
             where 1=1
               and packnumber.Item.Id = item.Id
               and packnumber.OU.Id = organizationunit.Id
               and packnumber.Store.Id = store.Id
               and packnumber.SKU.Id = sku.Id
               and packnumber.Lot.Id = lot.Id
               and item.StockUOM.Id = uom.Id
               and packnumber.PackStatus = 0
               and packnumber.Pack.Id = pack.Id 
";
        /// <summary>
        /// Packing totals by item and SKU: number of packs and total gross and net weight. PackType
        /// maps packtype 0 to 'Single Item' and every other value, null included, to 'Assorted
        /// Item'. The sums sit beside columns that are not aggregated, so a group by on item, SKU,
        /// group and the pack-type expression has to be appended, along with any date or
        /// transaction-type filter.
        /// </summary>
        public const string GET_PACKING_PRODUCTION_SUMMARY =
            @"select 
              packing.ITEMID              AS ItemId,
              packing.SKUID               AS SKUId,
               sku.SKUCODE as SKUCode ,
              sku.SKUNAME as SKUName ,
              item.ITEMCODE              AS ItemCode,
              item.ITEMNAME              AS ItemName,
              mgroup.itemgroupcode       as ItemGroupCode,
               mgroup.itemgroupname       as ItemGroupName,
               sum(packing.NUMBEROFPACKS)       AS NumberOfPacks,
              sum(packing.TOTALGROSSWEIGHT)  AS GrossWeight,
              sum(packing.TOTALNETWEIGHT)    AS NetWeight,
              case when packing.packtype=0 then 'Single Item' else 'Assorted Item' End as PackType

            from   TPACKING packing,
                   MITEM item,
                   MSKU  sku,
                   MBIZTRANSACTIONTYPE biztrans,
                   mitemgroup mgroup
            where  1=1

                   AND packing.ITEMID = item.ITEMID
                   AND packing.BIZTRANSACTIONTYPEID = biztrans.BIZTRANSACTIONTYPEID
                   AND packing.SKUID  = sku .SKUID 
                   and mgroup.itemgroupid=item.itemgroupid 
";
        /// <summary>
        /// Lines of one document (:documentid) that still have quantity left to pack. Pending
        /// equals the line's good quantity minus the net of its pack detail rows, with
        /// stockposttype 1 counted as negative. For example, 100 with pack rows of 30 (type 0) and
        /// 5 (type 1) leaves 100 - 25 = 75. A line with no pack rows gets NULL from the left join,
        /// which ISNULL turns into 0, so its full quantity is pending. HAVING &gt; 0 drops lines
        /// that are fully packed. MAX is needed only because good quantity is not in the group by.
        /// SKU code is never shown as null; 'NONE' is returned when it is null.
        /// </summary>
        public const string PICKLIST_DOCUMENTITEMS = @"SELECT MMDET.DOCUMENTDETAILID as DocumentDetailId,ITEM.ITEMID as ItemId,ITEM.ITEMCODE as ItemCode,ITEM.ITEMNAME as ItemName, 
             ISNULL(SKU.SKUCODE,'NONE') as SKUCode,SKU.SKUID as SKUId,SKU.SKUNAME as SKUName,max(MMDET.SLNO) as SlNo ,
             MAX(MMDET.GOODQUANTITY)-SUM(ISNULL(CASE PACKTAIL.STOCKPOSTTYPE WHEN 1 THEN -PACKTAIL.QUANTITY ELSE PACKTAIL.QUANTITY END,0)) AS PendingQuantity 
             FROM 
             MITEM ITEM, 
             MSKU SKU, 
             TMMDETAIL MMDET 
             LEFT OUTER JOIN TPACKDETAIL PACKTAIL ON ( MMDET.DOCUMENTDETAILID=PACKTAIL.DOCUMENTDETAILID   and PACKTAIL.STOCKPOSTTYPE in (0,1)) 
             WHERE 
             1=1 
             and ITEM.ITEMID=MMDET.ITEMID 
             and SKU.SKUID=MMDET.SKUID 
             and MMDET.DOCUMENTID =:documentid 
             GROUP BY 
             MMDET.DOCUMENTDETAILID,ITEM.ITEMID,ITEM.ITEMCODE,ITEM.ITEMNAME,SKU.SKUID,SKU.SKUCODE,SKU.SKUNAME 
             HAVING MAX(MMDET.GOODQUANTITY)-SUM(ISNULL(CASE PACKTAIL.STOCKPOSTTYPE WHEN 1 THEN -PACKTAIL.QUANTITY ELSE PACKTAIL.QUANTITY END,0)) > 0  
";

        /// <summary>
        /// Plain item lookup with code and name, for cases with no document to pick from. It has no
        /// other condition, so the WHERE 1=1 returns every item unless the caller appends filters.
        /// </summary>
        public const string PICKLIST_DOCUMENTWITHOUTITEMS = @"select  a.ITEMID as ItemId,a.ITEMCODE as ItemCode, a.ITEMNAME as ItemName from MITEM a where 1=1 
";

        /// <summary>
        /// Packs linked through pack set detail rows, each with its conversion factor. The factor
        /// is cast to DOUBLE PRECISION, so callers always get a float, whatever the column's stored
        /// type. Nothing limits the result to one pack set, so the caller appends that filter after
        /// the open WHERE.
        /// </summary>
        public const string GET_PACKSET_BASED_PACK = @"Select  
            pksd.PACKID as Id,
            pck.PACKCODE as Code,
            pck.PACKNAME as Name,
            CAST(pksd.CONVERSIONFACTOR as DOUBLE PRECISION) as ConversionFactor 
            from MPACKSETDETAIL pksd,MPACK pck
            where
            1=1
            and pksd.PACKID=pck.PACKID 
";
        /// <summary>
        /// First of the piece-split queries. SELECT INTO #temp stores, for each pack detail row
        /// with SLNO 1, its pack number, document line and the quantity of its type-0 rows, and
        /// these become the parent rows. #temp is a local temporary table, so
        /// GET_PACKING_PIECE_SPLIT_FINAL and its count must run later on the same connection, and
        /// running this text a second time fails while #temp still exists. SUM sits beside columns
        /// that are not aggregated, so a group by has to be appended after the open WHERE.
        /// </summary>
        public const string GET_PACKING_PIECE_SPLIT_TEMP =
            @"select
                p.PACKNUMBERID as PackNumberId,
                p.packnumber as PackNumber,
                sum(case when pk.STOCKPOSTTYPE =0 then  pk.quantity else 0 end ) as Quantity,
                d.documentid as DocumentId,
                d.documentdetailid as DocumentDetailId,
                p.ITEMID as ItemId,
                p.SKUID as SKUId,
                pk.SLNO as SlNo
                into #temp
             from 
                MITEM i,
                TPACKNUMBER p,TPACKDETAIL pk
                left outer join TMMDETAIL d on (d.DOCUMENTDETAILID = pk.OBJECTID and pk.OBJECTHEADERID =d.DOCUMENTID )
                  left outer join TMMHEAD head on (head.DOCUMENTID =pk.OBJECTHEADERID )
          ,mbiztransactiontype biz
                where 1=1
                and i.ITEMID =p.ITEMID 
                and p.PACKNUMBERID =pk.PACKNUMBERID 
               and biz.BIZTRANSACTIONTYPEID=pk.BIZTRANSACTIONTYPEID
                and pk.SLNO =1
";

        /// <summary>
        /// Joins every pack detail row to the parent stored in #temp for the same document line,
        /// item and SKU, and returns parent and child pack numbers with document, store, user and
        /// lot details. "temp.packnumber is not null" turns the left join into a filter, so only
        /// pieces whose line has a parent are kept, and "d.DOCUMENTDETAILID is not null" does the
        /// same for the document line. GoodQuantity nets types 0 and 1, and any other type gives
        /// NULL. A group by must follow because of the SUM.
        /// </summary>
        public const string GET_PACKING_PIECE_SPLIT_FINAL =
           @"select
                     p.itemid as ItemId,
                     i.ITEMCODE as ItemCode,
                     i.ITEMNAME as ItemName,
             p.skuid as SKUId,
                     s.SKUCODE as SKUCode,
                     s.SKUNAME as SKUName,
                     temp.PackNumber as ParentPackNumber,
                     temp.slno as ParentSlno,
                     temp.Quantity as ParentQuantity,
                     p.PACKNUMBER as PackNumber,
                     d.documentid as DocumentId,
                     d.documentdetailid as DocumentDetailId,
                     pk.SLNO as SlNo,
                     head.DOCUMENTNUMBER as DocumentNumber,
                     head.DOCUMENTDATE as DocumentDate,
                     d.TRANSACTIONACTUALQUANTITY as Quantity,
                     pk.GOODQUANTITY as PieceQuantity,
                     sum (case when pk.STOCKPOSTTYPE =0 then pk.GOODQUANTITY when pk.STOCKPOSTTYPE =1 then pk.GOODQUANTITY *-1 end) as GoodQuantity,
             st.STORECODE as StoreCode,
st.STORENAME as StoreName,
u.USERCODE as UserCode,
u.USERNAME as UserName,
lot.LOTNUMBER as LotNumber
             from 
                     MITEM i,
                     TPACKNUMBER p,TPACKDETAIL pk
                     left outer join TMMDETAIL d on (d.DOCUMENTDETAILID = pk.OBJECTID and pk.OBJECTHEADERID =d.DOCUMENTID )
                     left outer join TMMHEAD head on (head.DOCUMENTID =pk.OBJECTHEADERID )
                      left outer join MUSER u on (head.CREATEDBYID =u.USERID)
                       left outer join MSTORE st on (head.STOREID =st.storeid )
                     left outer join #temp temp on (temp.documentdetailid=pk.OBJECTID and temp.DOCUMENTID =d.DOCUMENTID and pk.ITEMID =temp.itemid and pk.SKUID = temp.skuid),
                     MSKU s,TLOT lot,mbiztransactiontype biz
            where 1=1
                     and i.ITEMID =p.ITEMID 
                     and p.PACKNUMBERID =pk.PACKNUMBERID 
                     and pk.SKUID =s.SKUID 
             and biz.BIZTRANSACTIONTYPEID=pk.BIZTRANSACTIONTYPEID

and p.LOTID =lot.LOTID  
           
                     and d.DOCUMENTDETAILID is not null
                     and temp.packnumber is not null 
";
        /// <summary>
        /// Count that goes with the piece-split final query. It uses the same #temp table and the
        /// same not-null filters, so it needs the temp query to have run first on the same
        /// connection. It omits the user and store joins; those are left joins in the final query,
        /// so dropping them does not change which rows are counted.
        /// </summary>
        public const string GET_PACKING_PIECE_SPLIT_FINAL_COUNT =
           @"select
              count (p.itemid) as ItemId

              from 
                     MITEM i,
                     TPACKNUMBER p,TPACKDETAIL pk
                     left outer join TMMDETAIL d on (d.DOCUMENTDETAILID = pk.OBJECTID and pk.OBJECTHEADERID =d.DOCUMENTID )
                     left outer join TMMHEAD head on (head.DOCUMENTID =pk.OBJECTHEADERID )
                     left outer join #temp temp on (temp.documentdetailid=pk.OBJECTID and temp.DOCUMENTID =d.DOCUMENTID and pk.ITEMID =temp.itemid and pk.SKUID = temp.skuid),
                     MSKU s,TLOT lot,mbiztransactiontype biz
            where 1=1
                     and i.ITEMID =p.ITEMID 
                     and p.PACKNUMBERID =pk.PACKNUMBERID 
                     and pk.SKUID =s.SKUID 
           and biz.BIZTRANSACTIONTYPEID=pk.BIZTRANSACTIONTYPEID

and p.LOTID =lot.LOTID  
            
                     and d.DOCUMENTDETAILID is not null
                     and temp.packnumber is not null
";
        /// <summary>
        /// Looks up a lot by its number (':lotnumber' in quotes, so the value goes into the text)
        /// and returns item, SKU, stock UOM, expiry date and current stock. OUTER APPLY nets that
        /// lot's detail rows, with type 0 as plus and type 1 as minus (the IN filter keeps any
        /// other type out of the ELSE). A lot with no detail rows gets NULL from the sum and shows
        /// 0 through ISNULL. Rows with LOTID -1 are always excluded.
        /// </summary>
        public const string GET_BATCH_NUMBER_WISE_DETAILS =
            @"SELECT a.LOTID  LotId,
          a.LOTNUMBER  as LotNumber,
        a.ITEMID as ItemId,
        b.ItemCode as ItemCode,
        b.ITEMNAME as ItemName,
        a.SKUID as SKUId,
        c.SKUNAME as SKUName,
        d.UOMID as UomId,
        d.UOMCODE as UomCode,
        d.UOMNAME as UomName,
         ISNULL(vv.STOCK,0) as LotStock,
         a.LotExpiryDate as LotExpiryDate
         FROM   TLOT a
             outer apply ( SELECT

                      SUM(CASE
                            WHEN BB.STOCKPOSTTYPE = 0 THEN BB.GOODQUANTITY
                            ELSE BB.GOODQUANTITY * -1
                          END)                                               STOCK

               FROM   
                      TLOTDETAIL BB

               WHERE  1 = 1
                      AND bb.LOTID = a.LOTID
                      AND BB.STOCKPOSTTYPE IN ( 0, 1 )         

                        ) vv   ,
                MITEM b,
                MSKU c,
                MUOM d
         WHERE  a.LOTNUMBER = ':lotnumber'
                AND a.ITEMID = b.ITEMID
                and a.SKUID=c.SKUID 
                and b.STOCKUOMID=d.UOMID
                and a.LOTID<>-1 
";
        /// <summary>
        /// Puts the same :quantity into both QUANTITY and GOODQUANTITY of one lot detail row, so
        /// after this statement the two columns are equal.
        /// </summary>
        public const string UPDATE_LOTDETAIL_QUANTITY = @"UPDATE  TLOTDETAIL SET QUANTITY=:quantity,GOODQUANTITY=:quantity WHERE LOTDETAILID=:lotdetailid";
        /// <summary>
        /// Same as the lot version, but for a single pack detail row: both QUANTITY and
        /// GOODQUANTITY are set to :quantity.
        /// </summary>
        public const string UPDATE_PACKDETAIL_QUANTITY = @"UPDATE  TPACKDETAIL SET QUANTITY=:quantity,GOODQUANTITY=:quantity WHERE PACKDETAILID=:packdetailid";
        /// <summary>
        /// Sets STATUS to 1 on one packing header; no other column or table is touched.
        /// </summary>
        public const string UPDATE_TPACKING_STATUS_TO_APPROVED = @" UPDATE TPACKING SET STATUS=1 where PACKINGID=:packingid";
        /// <summary>
        /// Deletes only the packing header row. Its pack detail and pack number rows are left
        /// alone, so the related delete statements have to be run separately.
        /// </summary>
        public const string DELETE_TPACKING = @"DELETE FROM TPACKING where PACKINGID=:packingid";
        /// <summary>
        /// Deletes the pack number that equals the given number, and also any pack number that
        /// begins with that number followed by '/'. For example, PK10 removes PK10 and PK10/1, but
        /// not PK100. The placeholder sits inside quotes twice, so the same value has to be written
        /// into both places in the text.
        /// </summary>
        public const string DELETE_PACKING_NUMBER =
            @"delete
              FROM TPACKNUMBER
              WHERE  PACKNUMBER = ':packingnumber' OR PACKNUMBER LIKE ':packingnumber/%'   
";
        /// <summary>
        /// Resets every pack number used by one packing to the FROMPACKSTATUS of the transaction
        /// type on each of its pack detail rows. The subquery keeps only rows where the packing is
        /// both header and object under the fixed type id. If one pack number has several detail
        /// rows with different types, UPDATE ... FROM assigns one of them without a defined order.
        /// </summary>
        public const string UPDATE_PACKNUMBER_STATUS =
                @"Update TPACKNUMBER SET STATUS = sub.FROMPACKSTATUS
         from
        (select a.PACKNUMBERID,b.FROMPACKSTATUS
        FROM TPACKDETAIL a, MBIZTRANSACTIONTYPE b
        WHERE  OBJECTHEADERTYPEID = -1399999916
               AND OBJECTHEADERID =:packingid
               AND OBJECTTYPEID = -1399999916
               and a.BIZTRANSACTIONTYPEID=b.BIZTRANSACTIONTYPEID
               AND OBJECTID =:packingid)sub       
         WHERE 1=1   
         and TPACKNUMBER.PACKNUMBERID=sub.PACKNUMBERID  
";
        /// <summary>
        /// Looks up a pack number by text (':packnumber' in quotes) and returns item, SKU, lot,
        /// stock UOM and the net stock of its detail rows, with type 0 as plus and type 1 as minus,
        /// and 0 through ISNULL when it has none. The pack number is returned only if its STATUS
        /// equals the FROMPACKSTATUS of :biztransactiontypeid, so a pack in any other state gives
        /// an empty result for that transaction type.
        /// </summary>
        public const string GET_PACK_NUMBER_WISE_DETAILS =
                @"SELECT a.PACKNUMBERID PackNumberId,
          a.PACKNUMBER AS PackNumberNumber,
          a.ITEMID AS ItemId,
          b.ItemCode AS ItemCode,
          b.ITEMNAME AS ItemName,
          a.SKUID AS SKUId,
          c.SKUNAME AS SKUName,
          a.LotId AS LotId,
          d.UOMID AS UomId,
          d.UOMCODE AS UomCode,
          d.UOMNAME AS UomName,
          Isnull(vv.STOCK, 0) AS PackStock
   FROM TPACKNUMBER a
          OUTER apply(SELECT Sum(CASE
                                    WHEN BB.STOCKPOSTTYPE = 0 THEN BB.GOODQUANTITY
                                    ELSE BB.GOODQUANTITY* -1
                                  END) STOCK
                       FROM   TPACKDETAIL BB
                       WHERE  1 = 1
                              AND bb.PACKNUMBERID = a.PACKNUMBERID
                              AND BB.STOCKPOSTTYPE IN ( 0, 1 )) vv,
          MITEM b,
          MSKU c,
          MUOM d,
          MBIZTRANSACTIONTYPE e
   WHERE  a.PACKNUMBER = ':packnumber'
          AND a.ITEMID = b.ITEMID
          AND a.SKUID = c.SKUID
          AND b.STOCKUOMID = d.UOMID
          and e.BIZTRANSACTIONTYPEID= :biztransactiontypeid    
          and a.STATUS= e.FROMPACKSTATUS
";
        /// <summary>
        /// Sets BINID on the pack number with the given text to the id of the bin with the given
        /// bin number; both values sit inside quotes and go into the text. If no bin has that
        /// number, the FROM gives no row and nothing changes. If several bins share the number, one
        /// of them is used without a defined order.
        /// </summary>
        public const string UPDATE_BIN_NUMBER_IN_PACK =
            @"UPDATE Tpacknumber
        SET BINID = a.BINID
        FROM MBIN a
        WHERE  1 = 1
         AND Tpacknumber.packNumber = ':packnumber'
         AND a.BINNUMBER = ':binnumber' 
";
        /// <summary>
        /// Full details for one pack number, including its bin. MBIN is joined on 1=1, and the
        /// WHERE then keeps the bin that matches ISNULL(PHYSTK.BINID, a.BINID), so a bin from a
        /// physical stock row wins over the bin stored on the pack number. If neither exists, the
        /// comparison with null fails and the pack returns no row. The WHERE repeats the item, SKU,
        /// UOM, lot and pack conditions, so those left joins act as inner joins.
        /// </summary>
        public const string GET_PACK_NUMBER_RELATED_INFORMATION =
            @"SELECT a.ITEMID as ItemId,
               b.ITEMCODE as ItemCode,
               b.ITEMNAME as ItemName,
               a.SKUID as SkuId,
               c.SKUCODE as SkuCode,
               c.SKUNAME as SkuName,
               d.UOMID as UomId ,
               d.UOMCODE as UomCode,
               d.UOMNAME as UomName,
               e.LOTID as LotId,
               e.LOTNUMBER as LotNumber,
               a.QUANTITY as Quantity,
               f.BINID as BinId,
               f.BINNUMBER as BinNumber,
               a.PackId as PackId,
               pack.PackCode as PackCode,
               pack.PackName as PackName,
               a.PackNumberId as PackNumberId,
               A.StoreId      as StoreId

        FROM   Tpacknumber a
               left outer join MITEM b     on(a.ITEMID = b.ITEMID)
               left outer join MSKU c      on(a.SKUID = c.SKUID)
               left outer join MUOM d      on(b.STOCKUOMID = d.UOMID)
               left outer join TLOT e      on(a.LOTID = e.LOTID )
               left outer join MBIN f      on( 1=1)
               left outer join MPACK pack  on(a.packid= pack.PackId)
                 outer apply(select TOP(1) PHYSTK.BINID from TPHYSICALSTOCK PHYSTK 
               WHERE 1=1
               AND PHYSTK.ITEMID=a.ITEMID 
               and PHYSTK.SKUID=a.SKUID 
               and PHYSTK.STOREID=a.STOREID 
               and PHYSTK.LOTID=a.LOTID 
               AND PHYSTK.PACKID=a.PackNumberId
               
               )PHYSTK
        WHERE PACKNUMBER = ':packnumber'
               AND a.ITEMID = b.ITEMID
               AND a.SKUID = c.SKUID
               AND b.STOCKUOMID = d.UOMID
               AND a.LOTID = e.LOTID 
               and a.packid= pack.PackId    
               AND ISNULL(PHYSTK.BINID,a.BINID) = F.BINID  
";
        /// <summary>
        /// Sets one pack number's status to the FROMPACKSTATUS of the transaction type on the
        /// packing :packingid. The packing and type tables only supply that value; if the packing
        /// does not exist, the FROM gives no rows and the status stays as it is.
        /// </summary>
        public const string UPDATE_PACK_NUMBER_STATUS = @"update  TpackNumber set  Status=b.FROMPACKSTATUS
            from Tpacking a, MbiztransactionType b
             where 1=1
             and a.BiztransactionTypeid=b.BiztransactionTypeid  
            and a.Packingid=:packingid 
            and TpackNumber.PACKNUMBERID=:packnumberid 
";

        /// <summary>
        /// Deletes the pack detail rows of one pack number that belong to the packing :packingid
        /// under the fixed header type id. Rows of the same pack number under other headers stay,
        /// and the pack number row itself is not removed.
        /// </summary>
        public const string DELETE_TPACKING_AFTER_PACKNUMBER_STATUS_CHANGE = @"delete from TPACKDETAIL where OBJECTHEADERID=:packingid  and OBJECTHEADERTYPEID=-1399999916 and PACKNUMBERID=:packnumberid";

        /// <summary>
        /// Counts pack number rows with the given id whose STATUS is the text 'RECEIVED'. A result
        /// of 0 means either that no such id exists or that its status is different; the query does
        /// not say which.
        /// </summary>
        public const string GET_PACKNUMBER_STATUS_RECEIVED_COUNT = @"SELECT COUNT(*) from TPACKNUMBER WHERE PACKNUMBERID=:packnumberid AND STATUS='RECEIVED'";
        /// <summary>
        /// Changes one pack number's quantity and passes the change through. Each step reads what
        /// the step before it wrote. The pack number's quantities change only when its STATUS is
        /// 'RECEIVED', while all of its pack detail rows get the new value with no status check.
        /// #TEMP then re-sums the lot from its pack numbers, and that sum becomes the lot detail
        /// quantity. #TEMP1 picks the lot's type-0 detail rows for the fixed object type, then
        /// document lines, document totals and stock ledger take those quantities, and stock
        /// position is rebuilt from the ledger. For example, packs of 10 and 15 in one lot, with
        /// the 15 changed to 12, give a lot total of 22. The opening DROPs let the batch run again
        /// on a connection where #TEMP or #TEMP1 is left over.
        /// </summary>
        public const string UPDATE_PACK_NUMBER_QUANTITY = @"IF OBJECT_ID('TEMPDB.DBO.#TEMP', 'U') IS NOT NULL
              DROP TABLE #TEMP;

            IF OBJECT_ID('TEMPDB.DBO.#TEMP1', 'U') IS NOT NULL
              DROP TABLE #TEMP1;

            DECLARE @PACKNUMBERID INT
            DECLARE @PACKQTY NUMERIC(18, 4)

            SET @PACKNUMBERID = :packnumberid
            SET @PACKQTY = :packqty

            UPDATE TPACKNUMBER
            SET QUANTITY = @PACKQTY,
                   NETQUANTITY = @PACKQTY,
                   GOODQUANTITY = @PACKQTY,
                   NETWEIGHT = @PACKQTY
            WHERE PACKNUMBERID = @PACKNUMBERID
                   AND STATUS = 'RECEIVED'

            UPDATE TPACKDETAIL
            SET QUANTITY = @PACKQTY,
                   NETQUANTITY = @PACKQTY,
                   GOODQUANTITY = @PACKQTY,
                   NETWEIGHT = @PACKQTY,
                   TAREWEIGHT = @PACKQTY,
                   PLANNEDQUANTITY = @PACKQTY
            WHERE PACKNUMBERID = @PACKNUMBERID

            DECLARE @LOTID AS INT

            SELECT @LOTID = LOTID
            FROM TPACKNUMBER
            WHERE PACKNUMBERID = @PACKNUMBERID

            SELECT LOTID,
                   SUM(QUANTITY) QUANTITY
            INTO   #TEMP
            FROM TPACKNUMBER
            WHERE LOTID = @LOTID
            GROUP BY LOTID

            UPDATE TLOTDETAIL
            SET    QUANTITY = SUB.QUANTITY,
                   GOODQUANTITY = SUB.QUANTITY,
                   PLANNEDQUANTITY = SUB.QUANTITY
            FROM   #TEMP SUB
            WHERE  1 = 1
                   AND TLOTDETAIL.LOTID = SUB.LOTID

            SELECT A.OBJECTID AS DOCUMENTDETAILID,
                   A.QUANTITY,
                   A.OBJECTHEADERID AS DOCUMENTID
            INTO   #TEMP1
            FROM TLOTDETAIL A,
            #TEMP B
            WHERE  1 = 1
                   AND A.OBJECTTYPEID = -1899997854
                   AND a.STOCKPOSTTYPE=0
                   AND A.LOTID = B.LOTID

            UPDATE TMMDETAIL
            SET TRANSACTIONQUANTITY = B.QUANTITY,
                   TRANSACTIONACTUALQUANTITY = B.QUANTITY,
                   ACTUALQUANTITY = B.QUANTITY,
                   ITEMPOSTEDQUANTITY = B.QUANTITY,
                   GOODQUANTITY = B.QUANTITY
            FROM   #TEMP1 B
            WHERE  1 = 1
                   AND TMMDETAIL.DOCUMENTDETAILID = B.DOCUMENTDETAILID

            UPDATE TMMHEAD
            SET TOTALQUANTITY = SUB.GOODQUANTITY
            FROM   (SELECT SUM(A.GOODQUANTITY) GOODQUANTITY,
                           A.DOCUMENTID
                    FROM   TMMDETAIL A,
            #TEMP1 B
                    WHERE A.DOCUMENTID = B.DOCUMENTID
                    GROUP BY A.DOCUMENTID) SUB
            WHERE  1 = 1
                   AND TMMHEAD.DOCUMENTID = SUB.DOCUMENTID

            UPDATE TSTOCKLEDGER
            SET    TRANSACTIONQUANTITY = B.QUANTITY,
                   QUANTITY = B.QUANTITY,
                   GOODQUANTITY = B.QUANTITY,
                   TRANSACTIONACTUALQUANTITY = B.QUANTITY,
                   ACTUALQUANTITY = B.QUANTITY
            FROM   #TEMP1 B
            WHERE  1 = 1
                   AND TSTOCKLEDGER.OBJECTDETAILID = B.DOCUMENTDETAILID
                   AND TSTOCKLEDGER.OBJECTDETAILTYPEID = -1899997854

            UPDATE TSTOCKPOSITION
            SET QUANTITY = SUB.QUANTITY
            FROM   (SELECT c.OUID,
                           c.ITEMID,
                           c.SKUID,
                           c.STOREID,
                           SUM(CASE
                                 WHEN c.STOCKPOSTTYPE = 0 THEN c.GOODQUANTITY
                                 ELSE -1 * c.GOODQUANTITY
                               END) QUANTITY
                    FROM   (SELECT DISTINCT A.OUID, A.ITEMID, A.SKUID, A.STOREID
                            FROM TSTOCKLEDGER A,
            #TEMP1 B
                            WHERE A.OBJECTID = B.DOCUMENTID
                           AND A.OBJECTTYPEID = -1899997952) A,TSTOCKLEDGER c
                    WHERE 1 = 1
                           AND 1 = 1
                           AND c.STOCKPOSTTYPE IN( 0, 1 )
                  AND a.OUID = c.OUID
                  AND a.ITEMID = c.ITEMID
                  AND a.SKUID = c.SKUID
                  AND a.STOREID = c.STOREID 

                    GROUP BY c.OUID,
                              c.ITEMID,
                              c.SKUID,
                              c.STOREID) SUB
            WHERE  1 = 1
                   AND TSTOCKPOSITION.OUID = SUB.OUID
                   AND TSTOCKPOSITION.ITEMID = SUB.ITEMID
                   AND TSTOCKPOSITION.SKUID = SUB.SKUID
                   AND TSTOCKPOSITION.STOREID = SUB.STOREID 
";
        public const string UPDATE_PACK_NUMBER_QUANTITY_DURING_DELETE = @"IF OBJECT_ID('TEMPDB.DBO.#TEMP', 'U') IS NOT NULL
             DROP TABLE #TEMP;

           IF OBJECT_ID('TEMPDB.DBO.#TEMP1', 'U') IS NOT NULL
             DROP TABLE #TEMP1;

           DECLARE @PACKNUMBERID INT
            SET @PACKNUMBERID = :packnumberid

           DECLARE @LOTID AS INT
           SELECT @LOTID = LOTID
           FROM TPACKNUMBER
           WHERE PACKNUMBERID = @PACKNUMBERID

         
         



            delete from TPACKDETAIL where 1=1 and PACKNUMBERID=@PACKNUMBERID
            delete from TPACKNUMBER where 1=1 and PACKNUMBERID =@PACKNUMBERID


          

           SELECT @LOTID AS LOTID,
                  ISNULL(SUM(QUANTITY), 0) QUANTITY
           INTO   #TEMP
           FROM TPACKNUMBER
           WHERE LOTID = @LOTID

           UPDATE TLOTDETAIL
           SET    QUANTITY = SUB.QUANTITY,
                  GOODQUANTITY = SUB.QUANTITY,
                  PLANNEDQUANTITY = SUB.QUANTITY
           FROM   #TEMP SUB
           WHERE  1 = 1
                  AND TLOTDETAIL.LOTID = SUB.LOTID

           SELECT A.OBJECTID AS DOCUMENTDETAILID,
                  A.QUANTITY,
                  A.OBJECTHEADERID AS DOCUMENTID
           INTO   #TEMP1
           FROM TLOTDETAIL A,
           #TEMP B
           WHERE  1 = 1
                  AND A.OBJECTTYPEID = -1899997854
                  AND A.LOTID = B.LOTID

           UPDATE TMMDETAIL
           SET TRANSACTIONQUANTITY = B.QUANTITY,
                  TRANSACTIONACTUALQUANTITY = B.QUANTITY,
                  ACTUALQUANTITY = B.QUANTITY,
                  ITEMPOSTEDQUANTITY = B.QUANTITY,
                  GOODQUANTITY = B.QUANTITY
           FROM   #TEMP1 B
           WHERE  1 = 1
                  AND TMMDETAIL.DOCUMENTDETAILID = B.DOCUMENTDETAILID

           UPDATE TMMHEAD
           SET TOTALQUANTITY = SUB.GOODQUANTITY
           FROM   (SELECT SUM(A.GOODQUANTITY) GOODQUANTITY,
                          A.DOCUMENTID
                   FROM   TMMDETAIL A,
           #TEMP1 B
                   WHERE A.DOCUMENTID = B.DOCUMENTID
                   GROUP BY A.DOCUMENTID) SUB
           WHERE  1 = 1
                  AND TMMHEAD.DOCUMENTID = SUB.DOCUMENTID

           UPDATE TSTOCKLEDGER
           SET    TRANSACTIONQUANTITY = B.QUANTITY,
                  QUANTITY = B.QUANTITY,
                  GOODQUANTITY = B.QUANTITY,
                  TRANSACTIONACTUALQUANTITY = B.QUANTITY,
                  ACTUALQUANTITY = B.QUANTITY
           FROM   #TEMP1 B
           WHERE  1 = 1
                  AND TSTOCKLEDGER.OBJECTDETAILID = B.DOCUMENTDETAILID
                  AND TSTOCKLEDGER.OBJECTDETAILTYPEID = -1899997854

           UPDATE TSTOCKPOSITION
           SET QUANTITY = SUB.QUANTITY
           FROM   (SELECT c.OUID,
                          c.ITEMID,
                          c.SKUID,
                          c.STOREID,
                          SUM(CASE
                                WHEN c.STOCKPOSTTYPE = 0 THEN c.GOODQUANTITY
                                ELSE -1 * c.GOODQUANTITY
                              END) QUANTITY
                   FROM   (SELECT DISTINCT A.OUID, A.ITEMID, A.SKUID, A.STOREID
                           FROM TSTOCKLEDGER A,
           #TEMP1 B
                           WHERE A.OBJECTID = B.DOCUMENTID
                          AND A.OBJECTTYPEID = -1899997952) A,TSTOCKLEDGER c
                   WHERE 1 = 1
                          AND 1 = 1
                          AND c.STOCKPOSTTYPE IN( 0, 1 )
                 AND a.OUID = c.OUID
                 AND a.ITEMID = c.ITEMID
                 AND a.SKUID = c.SKUID
                 AND a.STOREID = c.STOREID

                   GROUP BY c.OUID,
                             c.ITEMID,
                             c.SKUID,
                             c.STOREID) SUB
           WHERE  1 = 1
                  AND TSTOCKPOSITION.OUID = SUB.OUID
                  AND TSTOCKPOSITION.ITEMID = SUB.ITEMID
                  AND TSTOCKPOSITION.SKUID = SUB.SKUID
                  AND TSTOCKPOSITION.STOREID = SUB.STOREID 
";
        /// <summary>
        /// Copies the SKU from a packing's detail rows onto their pack numbers. It does this only
        /// for detail rows under :objectheaderid with the fixed header type id, a SKU other than
        /// -1, and a SKU that differs from the pack number's current one, so running it again
        /// changes nothing. If a pack number has detail rows with different SKUs, UPDATE ... FROM
        /// takes one of them without a defined order.
        /// </summary>
        public const string UPDATE_SKUID_BASED_ON_TPACKDETAIL = @"update TPACKNUMBER
        set
        SKUID = TPACKDETAIL.SKUID
        from
        TPACKDETAIL
        where 1=1
        and TPACKNUMBER.PACKNUMBERID=TPACKDETAIL.PACKNUMBERID
        and  TPACKDETAIL.SKUID<>-1
        and TPACKNUMBER.SKUID<> TPACKDETAIL.SKUID
        and  TPACKDETAIL.OBJECTHEADERTYPEID= -1399999916
        and TPACKDETAIL.OBJECTHEADERID= :objectheaderid
";

    }
}
