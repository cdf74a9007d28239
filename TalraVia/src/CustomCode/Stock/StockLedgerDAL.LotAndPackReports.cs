/*
 * Builds the PostgreSQL text of the lot, pack and put-away reports and hands each one to
 * RunReport. The lot reports start from LotFrom, which ends in "where 1 = 1" so that criteria can
 * follow as "and ...". Some of them swap that closing clause for extra joins and a narrower where.
 * The ledger-based reports insert their joins through LedgerJoin. Every method passes RunReport
 * the select text, a tail holding its group by and order by (and, where a derived table is open,
 * the text that closes it), a criteria map, the paging and Count arguments, and a factory that
 * puts a number into NumberOfRecords of a new report DTO.
 */
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Stock;

namespace TalraVia.CustomCode.Stock
{
    public partial class StockLedgerDAL : IStockLedgerDAL
    {
        /// <summary>
        /// +1 for an inward lot posting (StockPostType 0), -1 for an outward one.
        /// </summary>
        internal const string LotSign = "(case when ld.STOCKPOSTTYPE = 0 then 1 else -1 end)";

        /// <summary>
        /// Lot postings (TLOTDETAIL, alias ld) with their lot, item, SKU, store, category, stock
        /// UOM and transaction type. Criteria follow as "and ...".
        /// </summary>
        internal const string LotFrom = @"
 from TLOTDETAIL ld
 join TLOT lot on lot.LOTID = ld.LOTID
 join MITEM item on item.ITEMID = ld.ITEMID
 left join MSKU sku on sku.SKUID = ld.SKUID
 left join MSTORE store on store.STOREID = ld.STOREID
 left join MITEMCATEGORY category on category.ITEMCATEGORYID = item.CATEGORYID
 left join MUOM uom on uom.UOMID = item.STOCKUOMID
 left join MBIZTRANSACTIONTYPE bt on bt.BIZTRANSACTIONTYPEID = ld.BIZTRANSACTIONTYPEID
 where 1 = 1";

        /// <summary>
        /// Criteria fields of the lot reports and their columns in LotFrom.
        /// </summary>
        internal static readonly string[,] LotMap = {
            {"OUId", "ld.OUID"}, {"StoreId", "ld.STOREID"}, {"ItemId", "ld.ITEMID"}, {"SKUId", "ld.SKUID"}, {"LotId", "ld.LOTID"},
            {"ItemCategoryId", "item.CATEGORYID"}, {"ItemSubCategoryId", "item.SUBCATEGORYID"}, {"ItemGroupId", "item.ITEMGROUPID"},
            {"ItemBrandId", "item.ITEMBRANDID"}, {"ItemModelId", "item.MODELID"}, {"MaterialOwnershipType", "ld.MATERIALOWNERSHIPTYPE"},
            {"LocationType", "ld.LOCATIONTYPE"}, {"BizTransactionTypeId", "ld.BIZTRANSACTIONTYPEID"}, {"PartyBranchId", "ld.PARTYBRANCHID"}
        };

        /// <summary>
        /// Movement of a lot column: the stock ledger Movement on the lot postings.
        /// </summary>
        internal static string LotMovement(string Column, string From, params string[] Names)
        {
            // Replace is literal and runs over the whole generated fragment, so every "sl."
            // becomes "ld.", including any inside Column or From. The callers here pass only ld
            // and lot columns, which contain no "sl.". The result is valid only in a query that
            // has the ld alias, such as one built on LotFrom.
            return Movement(Column, From, Names).Replace("sl.", "ld.");
        }

        /// <summary>
        /// Issues of lots (mandrels, tools) with their first later return into stock and how
        /// often the lot was issued; Type 1 keeps only the issues not yet returned.
        /// </summary>
        public List<LOTMandrelReportDTO> GetLOTMandrelReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Swapping LotFrom's trailing "where 1 = 1" for the extra joins plus "where
            // ld.STOCKPOSTTYPE = 1" keeps only outward postings, and later criteria can still be
            // appended as "and ...". The lateral subquery takes the inward postings of the same
            // lot and item with a higher LOTDETAILID and picks the earliest by date, then by id.
            // When there is none, every ret column is null, and the Type 1 clause tests exactly
            // that. NumberOfTimes counts rows per lot after the where clause, so filters shrink
            // it: a lot issued three times and returned twice shows 1 under Type 1.
            string Sql = @"select ld.STOCKLEDGERNUMBER as StockLedgerNumber, ld.STOCKLEDGERDATE as StockLedgerDate, item.ITEMCODE as ItemCode,
 item.ITEMNAME as ItemName, ld.GOODQUANTITY as Quantity, ld.PACKQUANTITY as PackQuantity, lot.LOTNUMBER as LotNumber, pn.PACKNUMBER as PackNumber,
 ret.STOCKLEDGERNUMBER as IssueReturnNumber, ret.STOCKLEDGERDATE as ReturnDate, ret.GOODQUANTITY as ReturnGoodQuantity,
 ret.REJECTEDQUANTITY as ReturnRejectedQuantity, count(*) over (partition by ld.LOTID) as NumberOfTimes"
                + LotFrom.Replace("\n where 1 = 1", @"
 left join TPACKNUMBER pn on pn.PACKNUMBERID = ld.PACKNUMBERID
 left join lateral (select r.STOCKLEDGERNUMBER, r.STOCKLEDGERDATE, r.GOODQUANTITY, r.REJECTEDQUANTITY from TLOTDETAIL r
 where r.LOTID = ld.LOTID and r.ITEMID = ld.ITEMID and r.STOCKPOSTTYPE = 0 and r.LOTDETAILID > ld.LOTDETAILID
 order by r.STOCKLEDGERDATE, r.LOTDETAILID limit 1) ret on true
 where ld.STOCKPOSTTYPE = 1") + (Type == 1 ? "\n and ret.STOCKLEDGERNUMBER is null" : "");
            // WithPeriod builds the map with ld.STOCKLEDGERDATE, so the criteria act on the issue
            // date. The lateral return lookup has no criteria of its own, so a return may fall
            // outside the period.
            return RunReport(Sql, "order by ld.STOCKLEDGERDATE, ld.STOCKLEDGERNUMBER", WithPeriod(LotMap, "ld.STOCKLEDGERDATE"), FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count,
                n => new LOTMandrelReportDTO { NumberOfRecords = n });
        }

        /// <summary>
        /// Stock ledger rows of the period with the lots and packs they moved (one row a lot
        /// posting), the lot's cost and value and the running closing stock of the item.
        /// Type 1 keeps only rows that carry a lot.
        /// </summary>
        public List<StockLedgerWithLotandPackDTO> GetStockLedgerWithLotandPack(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // The inner query sees every ledger row up to the to-date, so RunningClosing (the
            // signed quantity summed per item and SKU in date and number order) already carries
            // everything before the from-date. Example: inward postings of 5 and 3 and then an
            // outward posting of 2 give running values 5, 8 and 6. The left join to TLOTDETAIL
            // matches on header, detail type, detail id and item, and it can return several lot
            // rows for one ledger row. The Type 1 filter sits inside this query, so under Type 1,
            // SLNO and RunningClosing count only rows that carry a lot.
            string Sql = @"select * from (select row_number() over (order by sl.ITEMID, sl.SKUID, sl.STOCKLEDGERDATE, sl.STOCKLEDGERNUMBER) as SLNO,
 sl.ITEMID as ItemId, item.ITEMCODE as ItemCode, item.ITEMNAME as ItemName, sl.SKUID as SKUId, sku.SKUCODE as SKUCode, sku.SKUNAME as SKUName,
 uom.UOMCODE as UOMCode, sl.STOREID as StoreId, store.STORECODE as StoreCode, store.STORENAME as StoreName,
 sl.PARTYBRANCHID as PartyBranchId, pb.PARTYBRANCHCODE as PartyBranchCode, pb.PARTYBRANCHNAME as PartyBranchName,
 pb.PARTYID as PartyId, party.PARTYCODE as PartyCode, party.PARTYNAME as PartyName,
 sl.STOCKLEDGERDATE as StockLedgerDate, sl.STOCKLEDGERNUMBER as StockLedgerNumber, sl.REFERENCENUMBER as ReferenceNumber, sl.REFERENCEDATE as ReferenceDate,
 sl.BIZTRANSACTIONTYPEID as BIZtransactionTypeId, bt.BIZTRANSACTIONTYPECODE as BIZtransactionTypeCode, bt.BIZTRANSACTIONTYPENAME as BIZtransactionTypeName,
 bt.BIZTRANSACTIONCLASSID as BIZTransactionClassId, sl.OBJECTTYPEID as ObjectTypeId, sl.OBJECTID as ObjectId, sl.OBJECTDETAILID as ObjectDetailId,
 sl.STOCKPOSTTYPE as StockPostType,
 case when sl.STOCKPOSTTYPE = 0 then sl.GOODQUANTITY else 0 end as InwardGoodQuantity,
 case when sl.STOCKPOSTTYPE = 1 then sl.GOODQUANTITY else 0 end as OutwardGoodQuantity,
 sl.RATE as Rate, sl.POSTEDCOST as PostedCost, sl.POSTEDVALUE as PostedValue,
 ld.LOTID as LotId, lot.LOTNUMBER as LotNumber, pn.PACKNUMBER as PackNumber, ld.GOODQUANTITY as LotQuantity, ld.REMARKS as Remarks,
 lot.ITEMPOSTEDCOST as LotCost, ld.GOODQUANTITY * lot.ITEMPOSTEDCOST as LotValue,
 sum(" + Sign + @" * sl.GOODQUANTITY) over (partition by sl.ITEMID, sl.SKUID order by sl.STOCKLEDGERDATE, sl.STOCKLEDGERNUMBER rows unbounded preceding) as RunningClosing"
                + LedgerJoin(@"left join TLOTDETAIL ld on ld.OBJECTHEADERID = sl.OBJECTID and ld.OBJECTTYPEID = sl.OBJECTDETAILTYPEID and ld.OBJECTID = sl.OBJECTDETAILID and ld.ITEMID = sl.ITEMID
 left join TLOT lot on lot.LOTID = ld.LOTID
 left join TPACKNUMBER pn on pn.PACKNUMBERID = ld.PACKNUMBERID")
                + "\n and sl.STOCKLEDGERDATE <= " + PeriodDate(CriteriaDTO, "PeriodToDate", true) + (Type == 1 ? "\n and ld.LOTID is not null" : "");
            // The tail opens with ")" to close the derived table started by "select * from (". The
            // from-date is applied to its output only, which leaves the earlier rows inside the
            // running closing while dropping them from the list. SLNO is numbered before that
            // filter, so the first row shown need not be 1.
            return RunReport(Sql, ") ledger where ledger.StockLedgerDate >= " + PeriodDate(CriteriaDTO, "PeriodFromDate", false) + " order by ledger.SLNO",
                LedgerMap, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count, n => new StockLedgerWithLotandPackDTO { NumberOfRecords = n });
        }

        /// <summary>
        /// Opening, inward, outward and closing stock and value (at the lot's cost) of the period
        /// by item, SKU and lot (batch), with the lot's MRP and age in days.
        /// </summary>
        public List<BatchWiseStockLedgerReportDTO> GetBatchWiseStockLedgerReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // The from-date text is built once and reused by both LotMovement calls, so quantity
            // and value split opening from in-period at the same date.
            string From = PeriodDate(CriteriaDTO, "PeriodFromDate", false);
            // Every posting of type 0 or 1 up to the to-date is read, and LotMovement divides it
            // into opening and period movement. The Stock sums are signed with LotSign but have no
            // from-date bound, so they cover all postings up to the to-date. Example: inward 10
            // and outward 4 give StockGoodQuantity 6. Age is the whole-day gap from the lot date
            // to today, so a lot dated 30 days ago shows 30. Value is quantity times the lot's
            // ITEMPOSTEDCOST, and that cost is also returned under two names.
            string Sql = @"select ld.ITEMID as ItemId, item.ITEMCODE as ItemCode, item.ITEMNAME as ItemName, item.ITEMDESCRIPTION as ItemDescription,
 ld.SKUID as SKUId, sku.SKUCODE as SKUCode, sku.SKUNAME as SKUName, item.CATEGORYID as ItemCategoryId, category.ITEMCATEGORYCODE as ItemCategoryCode,
 category.ITEMCATEGORYNAME as ItemCategoryName, uom.UOMID as UOMId, uom.UOMCODE as UOMCode, uom.UOMNAME as UOMName,
 ld.LOTID as LotId, lot.LOTNUMBER as LotNumber, lot.MRPRATE as MRPRate, lot.ITEMPOSTEDCOST as ItemPostedCost, lot.ITEMPOSTEDCOST as PostedCost,
 cast(current_date - cast(lot.LOTDATE as date) as integer) as Age,
 " + LotMovement("ld.GOODQUANTITY", From, "OpeningStock", "InwardQuantity", "OutwardQuantity", "ClosingStock") + @",
 " + LotMovement("ld.GOODQUANTITY * lot.ITEMPOSTEDCOST", From, "OpeningValue", "InwardPostedValue", "OutwardPostedValue", "ClosingValue") + @",
 sum(" + LotSign + " * ld.GOODQUANTITY) as StockGoodQuantity, sum(" + LotSign + " * ld.REJECTEDQUANTITY) as StockRejectedQuantity,\n sum("
                + LotSign + " * ld.REWORKQUANTITY) as StockReworkQuantity, sum(" + LotSign + " * ld.OTHERQUANTITY) as StockOtherQuantity"
                + LotFrom + "\n and ld.STOCKPOSTTYPE in (0, 1) and ld.STOCKLEDGERDATE <= " + PeriodDate(CriteriaDTO, "PeriodToDate", true);
            // lot.LOTDATE is grouped so that Age can use it without an aggregate. LotMap carries
            // no period keys, so the from-date shapes only the opening and movement columns and
            // does not filter rows out.
            return RunReport(Sql, @"group by ld.ITEMID, item.ITEMCODE, item.ITEMNAME, item.ITEMDESCRIPTION, ld.SKUID, sku.SKUCODE, sku.SKUNAME, item.CATEGORYID,
 category.ITEMCATEGORYCODE, category.ITEMCATEGORYNAME, uom.UOMID, uom.UOMCODE, uom.UOMNAME, ld.LOTID, lot.LOTNUMBER, lot.MRPRATE, lot.ITEMPOSTEDCOST, lot.LOTDATE
 order by item.ITEMCODE, sku.SKUCODE, lot.LOTNUMBER", LotMap, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count, n => new BatchWiseStockLedgerReportDTO { NumberOfRecords = n });
        }

        /// <summary>
        /// Book stock of each lot up to the to-date against its physical count of the period (lot
        /// postings of the physical stock class) by store, item and SKU; MisMatch is 'Yes' where
        /// they differ.
        /// </summary>
        public List<LotWisePhysicalVsActualDTO> GetLotWisePhysicalVsActual(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // This date bounds only PhysicalQty; LotQuantity takes every posting up to the
            // to-date.
            string From = PeriodDate(CriteriaDTO, "PeriodFromDate", false);
            // The inner query groups by store, item, SKU and lot. LotQuantity is the signed sum of
            // postings whose transaction class is not -1399999824. PhysicalQty adds, unsigned, the
            // postings of that class dated from the from-date on. The outer StockQuantity adds
            // LotQuantity over all lots of the same item, SKU and store. MisMatch is 'No' only
            // when the two match per lot. Example: book 12 against a count of 10 gives 'Yes', and
            // a lot with stock but no count in the period has PhysicalQty 0 and also gives 'Yes'.
            // PhysicalLotId and PhysicalLotNumber repeat the lot columns.
            string Sql = @"select x.*, sum(x.LotQuantity) over (partition by x.ItemId, x.SKUId, x.StoreId) as StockQuantity,
 case when x.LotQuantity = x.PhysicalQty then 'No' else 'Yes' end as MisMatch
 from (select ld.ITEMID as ItemId, item.ITEMCODE as ItemCode, item.ITEMNAME as ItemName, ld.SKUID as SKUId, sku.SKUCODE as SKUCode, sku.SKUNAME as SKUName,
 ld.STOREID as StoreId, store.STORECODE as StoreCode, store.STORENAME as StoreName, ld.LOTID as LotId, lot.LOTNUMBER as LotNumber,
 ld.LOTID as PhysicalLotId, lot.LOTNUMBER as PhysicalLotNumber,
 sum(case when bt.BIZTRANSACTIONCLASSID <> -1399999824 and ld.STOCKPOSTTYPE in (0, 1) then " + LotSign + @" * ld.GOODQUANTITY else 0 end) as LotQuantity,
 sum(case when bt.BIZTRANSACTIONCLASSID = -1399999824 and ld.STOCKLEDGERDATE >= " + From + @" then ld.GOODQUANTITY else 0 end) as PhysicalQty" + LotFrom
                + "\n and ld.STOCKLEDGERDATE <= " + PeriodDate(CriteriaDTO, "PeriodToDate", true);
            // The tail closes the derived table x with ")", so the group by runs inside and the
            // ordering by store, item and lot runs outside.
            return RunReport(Sql, "group by ld.ITEMID, item.ITEMCODE, item.ITEMNAME, ld.SKUID, sku.SKUCODE, sku.SKUNAME, ld.STOREID, store.STORECODE, store.STORENAME, ld.LOTID, lot.LOTNUMBER) x order by x.StoreCode, x.ItemCode, x.LotNumber",
                LotMap, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count, n => new LotWisePhysicalVsActualDTO { NumberOfRecords = n });
        }

        /// <summary>
        /// Opening, inward, outward and closing quantity and value (at the lot's cost) of the
        /// period by item (Type 0) or by lot and item (Type 1).
        /// </summary>
        public List<LOTAndItemWiseLotBasedSummaryDTO> GetLOTAndItemWiseLotBasedSummaryReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // This date lets LotMovement separate opening stock from movement within the period.
            string From = PeriodDate(CriteriaDTO, "PeriodFromDate", false);
            // The three expressions fill LotId, LotNumber and ItemPostedCost. Type 1 uses real lot
            // columns. Any other Type puts in the constants -1 and '' and averages the lot cost
            // over the posting rows of the item, so a lot with more postings weighs more.
            string Lot = Type == 1 ? "ld.LOTID, lot.LOTNUMBER, lot.ITEMPOSTEDCOST" : "-1, '', avg(lot.ITEMPOSTEDCOST)";
            // Splitting on ',' works only because none of the three expressions contains a comma
            // of its own. The leading spaces that remain do no harm in SQL.
            string[] LotColumns = Lot.Split(',');
            // Both LotMovement calls read postings of type 0 and 1 up to the to-date. Value uses
            // each posting's own lot cost, so under Type 0 the values sum across lots at their
            // separate costs even though ItemPostedCost shows an average.
            string Sql = "select item.ITEMCODE as ItemCode, item.ITEMNAME as ItemName, " + LotColumns[0] + " as LotId, " + LotColumns[1] + " as LotNumber, " + LotColumns[2] + " as ItemPostedCost,\n "
                + LotMovement("ld.GOODQUANTITY", From, "OpeningQty", "InwardQty", "OutwardQty", "ClosingQty") + ",\n "
                + LotMovement("ld.GOODQUANTITY * lot.ITEMPOSTEDCOST", From, "OpeningValue", "InwardValue", "OutwardValue", "ClosingValue")
                + LotFrom + "\n and ld.STOCKPOSTTYPE in (0, 1) and ld.STOCKLEDGERDATE <= " + PeriodDate(CriteriaDTO, "PeriodToDate", true);
            // Only Type 1 adds the lot expressions to the group by; under Type 0 the constants
            // need no grouping and the cost is aggregated. "order by 1, 4" sorts by ItemCode and
            // then LotNumber.
            return RunReport(Sql, "group by item.ITEMCODE, item.ITEMNAME" + (Type == 1 ? ", " + Lot : "") + " order by 1, 4", LotMap, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count,
                n => new LOTAndItemWiseLotBasedSummaryDTO { NumberOfRecords = n });
        }

        /// <summary>
        /// Break-up of output lots into the input lots used in them (lot postings carrying
        /// USEDINLOTID): input quantity, cost and value against the output lot's quantity and cost.
        /// </summary>
        public List<LotBreakUpCostReportDTO> GetLotBreakUpCostReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // The inner join on USEDINLOTID keeps only postings that name an output lot, and the
            // where keeps only outward ones, so each row is an input lot issue into an output lot.
            // The lateral outqty adds all inward postings of the output lot with no date or
            // criteria bound. Its value repeats on every input row of that lot, and it is null
            // when the lot has none. Example: 4 input units at cost 2.5 give InputValue 10.
            string Sql = @"select outitem.ITEMCODE as OutputItemCode, outitem.ITEMNAME as OutputItemName, ld.ITEMID as ItemId, item.ITEMCODE as ItemCode,
 item.ITEMNAME as ItemName, ld.LOTID as LotId, lot.LOTNUMBER as LotNumber, ld.STOCKLEDGERNUMBER as StockLedgerNumber,
 lot.LOTNUMBER as InputLot, outlot.LOTNUMBER as OutputLot, ld.GOODQUANTITY as InputLotQty, lot.ITEMPOSTEDCOST as InputCost,
 ld.GOODQUANTITY * lot.ITEMPOSTEDCOST as InputValue, outqty.Quantity as OutputQty, outqty.Quantity as OutputGoodQty,
 outlot.ITEMPOSTEDCOST as OutputCost, outqty.Quantity * outlot.ITEMPOSTEDCOST as OutputValue"
                + LotFrom.Replace("\n where 1 = 1", @"
 join TLOT outlot on outlot.LOTID = ld.USEDINLOTID
 left join MITEM outitem on outitem.ITEMID = outlot.ITEMID
 left join lateral (select sum(o.GOODQUANTITY) as Quantity from TLOTDETAIL o where o.LOTID = outlot.LOTID and o.STOCKPOSTTYPE = 0) outqty on true
 where ld.STOCKPOSTTYPE = 1");
            // The period keys act on ld.STOCKLEDGERDATE, the date of the input posting, not on the
            // output lot's inward postings.
            string[,] Map = WithPeriod(LotMap, "ld.STOCKLEDGERDATE");
            // Ordering by output lot and then input lot keeps the inputs of each output lot
            // together.
            return RunReport(Sql, "order by outlot.LOTNUMBER, lot.LOTNUMBER", Map, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count, n => new LotBreakUpCostReportDTO { NumberOfRecords = n });
        }

        /// <summary>
        /// Stock ledger rows of batch-stock items whose quantity differs from the lot postings
        /// of the same document line.
        /// </summary>
        public List<LotAndStockMismatchReportDTO> GetLotAndStockMismatchReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // The lateral subquery adds the lot postings of the same document line (header, detail
            // type, detail id and item) with the same post type as the ledger row. Coalesce turns
            // "no lot postings" into 0. Only batch-stock items whose totals differ are kept, so
            // equal totals never reach Nature. Example: stock 10 against lots 7 gives 'Lot less
            // than stock', and against 12 gives 'Lot more than stock'.
            string Sql = @"select ou.ORGANIZATIONUNITNAME as OrganizationUnitName, bt.BIZTRANSACTIONTYPENAME as BiztransactionTypeName,
 sl.STOCKLEDGERNUMBER as StockLedgerNumber, sl.STOCKLEDGERDATE as StockLedgerDate, item.ITEMCODE as ItemCode, item.ITEMNAME as ItemName,
 sl.STOCKPOSTTYPE as StockPostType, sl.GOODQUANTITY as ActualQty, coalesce(lq.Quantity, 0) as LotQty,
 case when coalesce(lq.Quantity, 0) < sl.GOODQUANTITY then 'Lot less than stock' else 'Lot more than stock' end as Nature,
 sl.OBJECTTYPEID as ObjectTypeId, sl.OBJECTID as ObjectId, sl.OBJECTDETAILTYPEID as ObjectDetailTypeId, sl.OBJECTDETAILID as ObjectDetailId"
                + LedgerJoin(@"left join lateral (select sum(ld.GOODQUANTITY) as Quantity from TLOTDETAIL ld where ld.OBJECTHEADERID = sl.OBJECTID
 and ld.OBJECTTYPEID = sl.OBJECTDETAILTYPEID and ld.OBJECTID = sl.OBJECTDETAILID and ld.ITEMID = sl.ITEMID and ld.STOCKPOSTTYPE = sl.STOCKPOSTTYPE) lq on true")
                + "\n and item.ISBATCHSTOCK = 1 and coalesce(lq.Quantity, 0) <> sl.GOODQUANTITY";
            // LedgerPeriodMap supplies the criteria here, while the earlier ledger reports use
            // LedgerMap with explicit date bounds.
            return RunReport(Sql, "order by sl.STOCKLEDGERDATE, sl.STOCKLEDGERNUMBER", LedgerPeriodMap, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count,
                n => new LotAndStockMismatchReportDTO { NumberOfRecords = n });
        }

        /// <summary>
        /// Stock by store, item and SKU split into the quantity in packs (pack postings) and the
        /// loose rest.
        /// </summary>
        public List<StockWithLoosePackReportDTO> GetStockWithLoosePackReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // pk nets pack postings (inward plus, outward minus) per store, item and SKU over all
            // dates, with no criteria applied. It is joined to every ledger row of its key, so
            // max(pk.Quantity) just picks that one value per group. LooseQuantity is stock minus
            // packed: 100 in stock with 80 in packs leaves 20 loose. A null SKUID never matches in
            // the equality join, so those rows get PackQuantity 0.
            string Sql = @"select x.*, x.StockQuantity - x.PackQuantity as LooseQuantity
 from (select sl.STOREID as Id, store.STORECODE as Code, store.STORENAME as Name, sl.ITEMID as ItemId, item.ITEMCODE as ItemCode, item.ITEMNAME as ItemName,
 sl.SKUID as SKUId, sku.SKUCODE as SKUCode, sku.SKUNAME as SKUName, sum(" + Sign + @" * sl.GOODQUANTITY) as StockQuantity,
 coalesce(max(pk.Quantity), 0) as PackQuantity"
                + LedgerJoin(@"left join (select pd.STOREID, pd.ITEMID, pd.SKUID, sum(case when pd.STOCKPOSTTYPE = 0 then pd.GOODQUANTITY else -pd.GOODQUANTITY end) as Quantity
 from TPACKDETAIL pd where pd.STOCKPOSTTYPE in (0, 1) group by pd.STOREID, pd.ITEMID, pd.SKUID) pk on pk.STOREID = sl.STOREID and pk.ITEMID = sl.ITEMID and pk.SKUID = sl.SKUID");
            // The tail closes the derived table x, so the grouping happens inside and
            // LooseQuantity is computed on the grouped rows.
            return RunReport(Sql, "group by sl.STOREID, store.STORECODE, store.STORENAME, sl.ITEMID, item.ITEMCODE, item.ITEMNAME, sl.SKUID, sku.SKUCODE, sku.SKUNAME) x order by x.Code, x.ItemCode, x.SKUCode",
                LedgerMap, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count, n => new StockWithLoosePackReportDTO { NumberOfRecords = n });
        }

        /// <summary>
        /// Receipts of the period (inward stock ledger rows) against the quantity put away into
        /// bins for the same document line (bin ledger); Status tells put away or pending.
        /// </summary>
        public List<PutAwayPendingPutAwayDTO> GetPutAwayAndPendingPutAway(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // The lateral subquery adds the inward bin ledger quantity booked against the same
            // document header, detail and item, and lists the distinct bin numbers separated by
            // commas. Status compares that sum with ACTUALQUANTITY, not GOODQUANTITY. Example: 50
            // received and 30 binned gives 'Pending Put Away'; 50 or more binned gives 'Put Away'.
            // With no bin postings, BinQuantity is 0 and BinNumber is null.
            string Sql = @"select sl.STOCKLEDGERID as LeadgerId, sl.STOCKLEDGERNUMBER as LedgerNumber, sl.STOCKLEDGERDATE as LedgerDate,
 pb.PARTYID as PartyId, party.PARTYCODE as PartyCode, party.PARTYNAME as PartyName, sl.PARTYBRANCHID as PartyBranchId,
 pb.PARTYBRANCHCODE as PartyBranchCode, pb.PARTYBRANCHNAME as PartyBranchName, sl.BIZTRANSACTIONTYPEID as BiztransactionTypeId,
 bt.BIZTRANSACTIONTYPECODE as BiztransactionTypeCode, bt.BIZTRANSACTIONTYPENAME as BiztransactionTypeName,
 sl.REFERENCENUMBER as ReferenceNumber, sl.REFERENCEDATE as ReferenceDate, sl.ITEMID as ItemId, item.ITEMCODE as ItemCode, item.ITEMNAME as ItemName,
 sl.SKUID as SKUId, sku.SKUCODE as SKUCode, sku.SKUNAME as SKUName, sl.ACTUALQUANTITY as ActualQuantity,
 coalesce(bins.Quantity, 0) as BinQuantity, bins.BinNumber as BinNumber,
 case when coalesce(bins.Quantity, 0) >= sl.ACTUALQUANTITY then 'Put Away' else 'Pending Put Away' end as Status"
                + LedgerJoin(@"left join lateral (select sum(bl.GOODQUANTITY) as Quantity, string_agg(distinct bin.BINNUMBER, ',') as BinNumber
 from TBINLEDGER bl left join MBIN bin on bin.BINID = bl.BINID
 where bl.OBJECTHEADERID = sl.OBJECTID and bl.OBJECTID = sl.OBJECTDETAILID and bl.ITEMID = sl.ITEMID and bl.STOCKPOSTTYPE = 0) bins on true")
                + "\n and sl.STOCKPOSTTYPE = 0";
            // The trailing STOCKPOSTTYPE = 0 clause keeps only inward ledger rows, and
            // LedgerPeriodMap brings in the period criteria.
            return RunReport(Sql, "order by sl.STOCKLEDGERDATE, sl.STOCKLEDGERNUMBER", LedgerPeriodMap, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count,
                n => new PutAwayPendingPutAwayDTO { NumberOfRecords = n });
        }

        /// <summary>
        /// System stock of each pack and lot (pack postings) against its physical count (pack
        /// postings of the physical stock class), by item and SKU.
        /// </summary>
        public List<PhysicalStockWithLotAndPackDTO> GetPhysicalStockWithLotPack(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Pack postings reach their lot through the pack number's LOTID, not through the
            // posting itself. SystemStockQuantity signs the postings of every class other than
            // -1399999824 (inward plus, outward minus). PhysicalStockQuantity adds the postings of
            // that class unsigned. DifferenceQty is physical minus system, so a count of 8 against
            // 10 in the system gives -2.
            string Sql = @"select x.*, x.PhysicalStockQuantity - x.SystemStockQuantity as DifferenceQty
 from (select pd.ITEMID as ItemId, item.ITEMCODE as ItemCode, item.ITEMNAME as ItemName, sku.SKUCODE as SKUCode, sku.SKUNAME as SKUName,
 lot.LOTNUMBER as LotNumber, pn.PACKNUMBER as PackNumber,
 sum(case when bt.BIZTRANSACTIONCLASSID <> -1399999824 and pd.STOCKPOSTTYPE in (0, 1) then (case when pd.STOCKPOSTTYPE = 0 then 1 else -1 end) * pd.GOODQUANTITY else 0 end) as SystemStockQuantity,
 sum(case when bt.BIZTRANSACTIONCLASSID = -1399999824 then pd.GOODQUANTITY else 0 end) as PhysicalStockQuantity
 from TPACKDETAIL pd
 join MITEM item on item.ITEMID = pd.ITEMID
 left join MSKU sku on sku.SKUID = pd.SKUID
 left join TPACKNUMBER pn on pn.PACKNUMBERID = pd.PACKNUMBERID
 left join TLOT lot on lot.LOTID = pn.LOTID
 left join MBIZTRANSACTIONTYPE bt on bt.BIZTRANSACTIONTYPEID = pd.BIZTRANSACTIONTYPEID
 where 1 = 1";
            // The map is local because this query reads TPACKDETAIL (pd) instead of the lot
            // postings. LotId goes through the pack number, and both period keys map to the same
            // posting date column, so a period filter limits the system sum as well as the
            // physical one.
            string[,] Map = { {"OUId", "pd.OUID"}, {"StoreId", "pd.STOREID"}, {"ItemId", "pd.ITEMID"}, {"SKUId", "pd.SKUID"}, {"LotId", "pn.LOTID"},
                {"PackNumberId", "pd.PACKNUMBERID"}, {"ItemCategoryId", "item.CATEGORYID"}, {"PeriodFromDate", "pd.STOCKLEDGERDATE"}, {"PeriodToDate", "pd.STOCKLEDGERDATE"} };
            // The tail closes the derived table x before the ordering by item, lot and pack.
            return RunReport(Sql, "group by pd.ITEMID, item.ITEMCODE, item.ITEMNAME, sku.SKUCODE, sku.SKUNAME, lot.LOTNUMBER, pn.PACKNUMBER) x order by x.ItemCode, x.LotNumber, x.PackNumber",
                Map, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count, n => new PhysicalStockWithLotAndPackDTO { NumberOfRecords = n });
        }
    }
}
