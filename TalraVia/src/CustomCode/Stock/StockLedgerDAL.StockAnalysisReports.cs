/*
 * Holds the stock analysis reports of the stock ledger partial class, all built as PostgreSQL text
 * on LedgerFrom (alias sl) and run through RunReport with a grouping tail and a criteria map.
 * LedgerJoin inserts extra joins ahead of LedgerFrom's where. SubPeriodLedgerFrom swaps the ledger
 * source for a series of sub periods, each paired with every ledger row up to its end, so that
 * Movement measured against p.SubPeriodFromDate gives each period its own opening, movement and
 * closing. Dimension and Movement supply the grouping columns and the movement columns. Numbers
 * going into the text are formatted with the invariant culture.
 */
using System.Collections.Generic;
using System.Globalization;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Stock;

namespace TalraVia.CustomCode.Stock
{
    public partial class StockLedgerDAL : IStockLedgerDAL
    {
        /// <summary>
        /// LedgerFrom with more joins put in ahead of its where clause.
        /// </summary>
        internal static string LedgerJoin(string Joins)
        {
            // Replace needs LedgerFrom to contain exactly "\n where sl.STOCKPOSTTYPE in (0, 1)";
            // otherwise the text comes back unchanged and the joins are silently left out. Putting
            // the joins before the where lets later conditions and criteria refer to their
            // aliases.
            return LedgerFrom.Replace("\n where sl.STOCKPOSTTYPE in (0, 1)", "\n " + Joins + "\n where sl.STOCKPOSTTYPE in (0, 1)");
        }

        /// <summary>
        /// LedgerFrom over the sub periods (alias p: SubPeriodFromDate, SubPeriodToDate) of
        /// Interval between the criteria's period dates; each period sees the ledger rows up to its end.
        /// </summary>
        internal static string SubPeriodLedgerFrom(CriteriaDTO CriteriaDTO, string Interval)
        {
            // generate_series starts at the from-date truncated to the day and steps by Interval
            // up to the to-date. Each period ends one second before the next one starts. Example
            // with '1 week' and a to-date 17 days after the from-date: periods start on days 0, 7
            // and 14, and the last ends at the close of day 20, past the to-date. Joining on
            // STOCKLEDGERDATE <= SubPeriodToDate repeats each ledger row in every period that ends
            // on or after it, and that is what Movement needs for each opening.
            return LedgerFrom.Replace("from TSTOCKLEDGER sl", "from (select m as SubPeriodFromDate, m + interval '" + Interval + "' - interval '1 second' as SubPeriodToDate"
                + " from generate_series(date_trunc('day', cast(" + PeriodDate(CriteriaDTO, "PeriodFromDate", false) + " as timestamp)), cast("
                + PeriodDate(CriteriaDTO, "PeriodToDate", true) + " as timestamp), interval '" + Interval + "') m) p"
                + "\n join TSTOCKLEDGER sl on sl.STOCKLEDGERDATE <= p.SubPeriodToDate");
        }

        /// <summary>
        /// ABC analysis of sales (outward postings of the sales invoice class) by item: quantity,
        /// amount, running share of the total and its class, A up to APercentage (default 70),
        /// B up to BPercentage (default 90), C after.
        /// </summary>
        public IList<ABCReportDTO> GetABCStockLedgerReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // CriteriaInt falls back to 70 and 90, and the invariant formatting keeps the numbers
            // plain in the SQL.
            string A = CriteriaInt(CriteriaDTO, "APercentage", 70).ToString(CultureInfo.InvariantCulture);
            string B = CriteriaInt(CriteriaDTO, "BPercentage", 90).ToString(CultureInfo.InvariantCulture);
            // The innermost query totals outward sales postings (class -1799999904) per item. The
            // middle query ranks items by SalesAmount, highest first with ItemCode breaking ties,
            // and builds a running share of the total. Example: amounts 500, 300 and 200 give 50,
            // 80 and 100 percent, so A, B and C with the defaults. A zero total becomes null
            // through nullif, the comparisons fail, and every item falls to 'C'. TotalAvgRate is
            // total amount over total quantity.
            string Sql = @"select abc.*, case when abc.CumulativePercentage <= " + A + " then 'A' when abc.CumulativePercentage <= " + B + @" then 'B' else 'C' end as ClassSection
 from (select s.*, sum(s.SalesAmount) over (order by s.SalesAmount desc, s.ItemCode rows unbounded preceding) as CumulativeSales,
 100 * sum(s.SalesAmount) over (order by s.SalesAmount desc, s.ItemCode rows unbounded preceding) / nullif(sum(s.SalesAmount) over (), 0) as CumulativePercentage,
 sum(s.Salesqty) over () as TotalSalesQty, sum(s.SalesAmount) over () as TotalSalesAmount,
 sum(s.SalesAmount) over () / nullif(sum(s.Salesqty) over (), 0) as TotalAvgRate
 from (select item.CATEGORYID as CategoryId, category.ITEMCATEGORYCODE as ItemCategoryCode, category.ITEMCATEGORYNAME as ItemCategoryName,
 sl.ITEMID as ItemId, item.ITEMCODE as ItemCode, item.ITEMNAME as ItemName, uom.UOMID as UOMId, uom.UOMCODE as UOMCode,
 sum(sl.GOODQUANTITY) as Salesqty, sum(sl.POSTEDVALUE) as SalesAmount" + LedgerFrom + @"
 and sl.STOCKPOSTTYPE = 1 and bt.BIZTRANSACTIONCLASSID = -1799999904";
            // The tail closes both derived tables, s and abc, so the windowed totals cover only
            // the rows the criteria leave in.
            return RunReport(Sql, "group by item.CATEGORYID, category.ITEMCATEGORYCODE, category.ITEMCATEGORYNAME, sl.ITEMID, item.ITEMCODE, item.ITEMNAME, uom.UOMID, uom.UOMCODE) s) abc order by abc.SalesAmount desc, abc.ItemCode",
                LedgerPeriodMap, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count, n => new ABCReportDTO { NumberOfRecords = n });
        }

        /// <summary>
        /// Opening, inward, outward and closing stock of the period by allocation, with report totals.
        /// </summary>
        public IList<AllocationWiseStockLedgerAbstractDTO> GetAllocationWiseStockLedgerAbstract(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Movement splits the rows up to the to-date at the from-date into opening, inward,
            // outward and closing per allocation. The outer windows repeat the grand totals on
            // every row. Rows with no allocation group together under a null AllocationId.
            string Sql = @"select s.*, sum(s.Opening) over () as TotalOpening, sum(s.Inward) over () as TotalInward,
 sum(s.Outward) over () as TotalOutward, sum(s.Closing) over () as TotalClosing
 from (select sl.ALLOCATIONID as AllocationId, alloc.ALLOCATIONNAME as AllocationName, alloc.DESCRIPTION as Description,
 " + Movement("sl.GOODQUANTITY", PeriodDate(CriteriaDTO, "PeriodFromDate", false), "Opening", "Inward", "Outward", "Closing")
                + LedgerJoin("left join MALLOCATION alloc on alloc.ALLOCATIONID = sl.ALLOCATIONID")
                + "\n and sl.STOCKLEDGERDATE <= " + PeriodDate(CriteriaDTO, "PeriodToDate", true);
            // Sorting by AllocationName runs on the outer result once the derived table s is
            // closed.
            return RunReport(Sql, "group by sl.ALLOCATIONID, alloc.ALLOCATIONNAME, alloc.DESCRIPTION) s order by s.AllocationName",
                LedgerMap, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count, n => new AllocationWiseStockLedgerAbstractDTO { NumberOfRecords = n });
        }

        /// <summary>
        /// Stock ledger abstract by item, SKU and month of the period: opening, inward, outward
        /// and closing stock and value of each month.
        /// </summary>
        public List<StockLedgerPeriodicReportDTO> GetStockLedgerAbstractPeriodic(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Each month of the period is one group per item and SKU, and Movement measures
            // against p.SubPeriodFromDate, so one month's closing carries into the next month's
            // opening. SlNo is the month's dense rank over the whole result, shared by all items.
            // Example: the third month of the period gets 3.
            string Sql = @"select sl.ITEMID as ItemId, item.ITEMCODE as ItemCode, item.ITEMNAME as ItemName, sl.SKUID as SKUId, sku.SKUCODE as SKUCode,
 sku.SKUNAME as SKUName, max(uom.UOMCODE) as UOM, dense_rank() over (order by p.SubPeriodFromDate) as SlNo,
 to_char(p.SubPeriodFromDate, 'Mon-YYYY') as SubPeriodName, p.SubPeriodFromDate as SubPeriodFromDate, p.SubPeriodToDate as SubPeriodToDate,
 " + Movement("sl.GOODQUANTITY", "p.SubPeriodFromDate", "OpeningStock", "InwardQuantity", "OutwardQuantity", "ClosingStock") + @",
 " + Movement("sl.POSTEDVALUE", "p.SubPeriodFromDate", "OpeningValue", "InwardPostedValue", "OutwardPostedValue", "ClosingValue")
                + SubPeriodLedgerFrom(CriteriaDTO, "1 month");
            // Grouping by both period bounds keeps one row per item, SKU and month, ordered by
            // month within each item and SKU.
            return RunReport(Sql, "group by sl.ITEMID, item.ITEMCODE, item.ITEMNAME, sl.SKUID, sku.SKUCODE, sku.SKUNAME, p.SubPeriodFromDate, p.SubPeriodToDate order by item.ITEMCODE, sku.SKUCODE, p.SubPeriodFromDate",
                LedgerMap, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count, n => new StockLedgerPeriodicReportDTO { NumberOfRecords = n });
        }

        /// <summary>
        /// Book stock up to the to-date against the physical counts (documents of the physical
        /// stock class) of the period, by store, item and SKU, with the differences.
        /// </summary>
        public List<PhysicalVsActualStockDTO> GetPhysicalvsActualStock(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // The to-date bounds both the book stock and the physical documents, so it is built
            // once.
            string To = PeriodDate(CriteriaDTO, "PeriodToDate", true);
            // phy adds the physical documents (class -1399999824) of the period per item, SKU and
            // store, and is joined to every ledger row of its key, so max() picks its single
            // value. LastPhysicalDate and DocumentNumber are separate maxima and need not come
            // from the same document. A store, item and SKU with counts but no ledger rows up to
            // the to-date does not show. Difference is physical minus book: a count of 8 against
            // 10 gives -2.
            string Sql = @"select x.*, x.PhysicalStockGoodQuantity - x.StockGoodQuantity as Difference, x.PhysicalStockValue - x.StockPostedValue as DifferenceValue
 from (select sl.OUID as OUId, sl.STOREID as StoreId, store.STORECODE as StoreCode, store.STORENAME as StoreName,
 sl.ITEMID as ItemId, item.ITEMCODE as ItemCode, item.ITEMNAME as ItemName, sl.SKUID as SKUId, sku.SKUCODE as SKUCode, sku.SKUNAME as SKUName,
 sum(" + Sign + " * sl.GOODQUANTITY) as StockGoodQuantity, sum(" + Sign + @" * sl.POSTEDVALUE) as StockPostedValue,
 coalesce(max(phy.Quantity), 0) as PhysicalStockGoodQuantity, coalesce(max(phy.Value), 0) as PhysicalStockValue,
 max(phy.LastDate) as LastPhysicalDate, max(phy.DocumentNumber) as DocumentNumber"
                + LedgerJoin(@"left join (select tmd.ITEMID, tmd.SKUID, tmh.STOREID, sum(tmd.GOODQUANTITY) as Quantity, sum(tmd.ITEMBASICVALUE) as Value,
 max(tmh.DOCUMENTDATE) as LastDate, max(tmh.DOCUMENTNUMBER) as DocumentNumber
 from TMMHEAD tmh join TMMDETAIL tmd on tmd.DOCUMENTID = tmh.DOCUMENTID
 join MBIZTRANSACTIONTYPE pbt on pbt.BIZTRANSACTIONTYPEID = tmh.BIZTRANSACTIONTYPEID
 where pbt.BIZTRANSACTIONCLASSID = -1399999824 and tmh.DOCUMENTDATE between " + PeriodDate(CriteriaDTO, "PeriodFromDate", false) + " and " + To + @"
 group by tmd.ITEMID, tmd.SKUID, tmh.STOREID) phy on phy.ITEMID = sl.ITEMID and phy.SKUID = sl.SKUID and phy.STOREID = sl.STOREID")
                + "\n and sl.STOCKLEDGERDATE <= " + To;
            // The tail closes the derived table x before the ordering by store, item and SKU.
            return RunReport(Sql, "group by sl.OUID, sl.STOREID, store.STORECODE, store.STORENAME, sl.ITEMID, item.ITEMCODE, item.ITEMNAME, sl.SKUID, sku.SKUCODE, sku.SKUNAME) x order by x.StoreCode, x.ItemCode, x.SKUCode",
                LedgerMap, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count, n => new PhysicalVsActualStockDTO { NumberOfRecords = n });
        }

        /// <summary>
        /// Stock of the period by item and SKU with the buyer (procurement in-charge) of the item
        /// (Type 0), or also by bin location of the item stock (Type 1); value at the last purchase price.
        /// </summary>
        public List<FollowupAndBinnumberWiseDTO> GetFollowupAndBINNumberWiseStock(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Under Type 1 the bin number becomes a grouping column, with a missing bin shown as
            // ''. Under other Types it is a constant that needs no grouping.
            string Location = Type == 1 ? "coalesce(its.BINNUMBER, '')" : "''";
            // SlNo is assigned after grouping, in the same order the tail uses. TotalCostPrice is
            // the signed stock quantity times the item's last purchase rate, so 40 units at 2.5
            // give 100. StockValue instead uses the posted values. OffTake adds the outward
            // quantities dated from the from-date.
            string Sql = @"select row_number() over (order by item.ITEMCODE, sku.SKUCODE, " + Location + @") as SlNo,
 sl.ITEMID as ItemId, item.ITEMCODE as ItemCode, item.ITEMNAME as ItemName, sl.SKUID as SKUId, sku.SKUCODE as SKUCode, sku.SKUNAME as SKUName,
 item.PROCUREMENTINCHARGEID as BuyerId, " + Location + @" as Location, max(item.LASTPURCHASERATE) as Price,
 " + Movement("sl.GOODQUANTITY", PeriodDate(CriteriaDTO, "PeriodFromDate", false), "OpeningStock", "InwardQuantity", "OutwardQuantity", "ClosingStock") + @",
 " + Movement("sl.POSTEDVALUE", PeriodDate(CriteriaDTO, "PeriodFromDate", false), "OpeningValue", "InwardPostedValue", "OutwardPostedValue", "ClosingValue") + @",
 sum(" + Sign + " * sl.POSTEDVALUE) as StockValue, sum(" + Sign + @" * sl.GOODQUANTITY) * max(item.LASTPURCHASERATE) as TotalCostPrice,
 sum(case when sl.STOCKPOSTTYPE = 1 and sl.STOCKLEDGERDATE >= " + PeriodDate(CriteriaDTO, "PeriodFromDate", false) + " then sl.GOODQUANTITY else 0 end) as OffTake"
                + LedgerJoin("left join MITEMSTOCK its on its.ITEMID = sl.ITEMID and its.STOREID = sl.STOREID and its.SKUID = sl.SKUID")
                + "\n and sl.STOCKLEDGERDATE <= " + PeriodDate(CriteriaDTO, "PeriodToDate", true);
            // "order by 1" sorts by SlNo, which already follows item, SKU and location.
            return RunReport(Sql, "group by sl.ITEMID, item.ITEMCODE, item.ITEMNAME, sl.SKUID, sku.SKUCODE, sku.SKUNAME, item.PROCUREMENTINCHARGEID" + (Type == 1 ? ", " + Location : "") + " order by 1",
                LedgerMap, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count, n => new FollowupAndBinnumberWiseDTO { NumberOfRecords = n });
        }

        /// <summary>
        /// Stock ledger by the dimension ReportType (see Dimension) and SKU for each day (PeriodType
        /// 0), week (1), month (2) or year (3) of the period, with sales, transfers and the
        /// calculated stock.
        /// </summary>
        public List<DayWiseItemStockLedgerDTO> GetDayWiseItemStockLedger(int ReportType, int PeriodType, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Only the first three entries of Dim are selected (as id, code and name), but the
            // group by lists every entry.
            string[] Dim = Dimension(ReportType);
            // The index into this array is the PeriodType; a value outside 0 to 3 falls back to "1
            // day".
            string[] Intervals = { "1 day", "1 week", "1 month", "1 year" };
            // This prefix is completed with 0 or 1 to count a posting type within the current sub
            // period only.
            string In = "sl.STOCKLEDGERDATE >= p.SubPeriodFromDate and sl.STOCKPOSTTYPE = ";
            // ReportType goes into the text as an invariant-culture literal. CalculatedStock signs
            // every row up to the period's end, so it is reached differently from the Movement
            // closing. Sales, transfers and purchase returns filter by transaction class and post
            // type within the period.
            string Sql = "select " + ReportType.ToString(CultureInfo.InvariantCulture) + " as ReportType, " + Dim[0] + " as Id, " + Dim[1] + " as Code, " + Dim[2] + @" as Name,
 max(uom.UOMCODE) as UOM, sl.SKUID as SkuId, sku.SKUCODE as SkuCode, sku.SKUNAME as SkuName,
 p.SubPeriodFromDate as SubPeriodFromDate, p.SubPeriodToDate as SubPeriodToDate, dense_rank() over (order by p.SubPeriodFromDate) as SortOrder,
 " + Movement("sl.GOODQUANTITY", "p.SubPeriodFromDate", "OpeningStock", "InwardQuantity", "OutwardQuantity", "ClosingStock") + @",
 " + Movement("sl.POSTEDVALUE", "p.SubPeriodFromDate", "OpeningValue", "InwardPostedValue", "OutwardPostedValue", "ClosingValue") + @",
 sum(" + Sign + @" * sl.GOODQUANTITY) as CalculatedStock,
 sum(case when " + In + @"1 and bt.BIZTRANSACTIONCLASSID = -1799999904 then sl.GOODQUANTITY else 0 end) as Sales,
 sum(case when " + In + @"0 and bt.BIZTRANSACTIONCLASSID = -1799999913 then sl.GOODQUANTITY else 0 end) as TransferIn,
 sum(case when " + In + @"1 and bt.BIZTRANSACTIONCLASSID = -1799999913 then sl.GOODQUANTITY else 0 end) as TransferOut,
 sum(case when " + In + @"1 and bt.BIZTRANSACTIONCLASSID = -1799999922 then sl.GOODQUANTITY else 0 end) as PurchaseReturn"
                + SubPeriodLedgerFrom(CriteriaDTO, Intervals[PeriodType >= 0 && PeriodType < Intervals.Length ? PeriodType : 0]);
            // "order by 3, 7, 9" sorts by Code, SkuCode and SubPeriodFromDate, the positions these
            // columns hold in the select list.
            return RunReport(Sql, "group by " + string.Join(", ", Dim) + ", sl.SKUID, sku.SKUCODE, sku.SKUNAME, p.SubPeriodFromDate, p.SubPeriodToDate order by 3, 7, 9",
                LedgerMap, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count, n => new DayWiseItemStockLedgerDTO { NumberOfRecords = n });
        }

        /// <summary>
        /// Opening, inward, transfers in and out, consumption and closing stock of the period by
        /// the dimension Type (see Dimension).
        /// </summary>
        public List<DimensionWiseStockSummaryDTO> GetDimensionWiseStockSummary(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Dim supplies the id, code and name expressions, and the group by uses all of its
            // entries.
            string[] Dim = Dimension(Type);
            // The from-date splits Movement's opening from the period and bounds the transfer and
            // consumption sums below.
            string From = PeriodDate(CriteriaDTO, "PeriodFromDate", false);
            // Completed with 0 or 1, this limits a sum to postings of that type dated from the
            // from-date on.
            string In = "sl.STOCKLEDGERDATE >= " + From + " and sl.STOCKPOSTTYPE = ";
            // Movement receives null for the outward name, and the query reads postings up to the
            // to-date. The transfer columns use class -1799999913 by post type, and consumption
            // uses outward postings of class -1399999911.
            string Sql = "select " + Dim[0] + " as DimensionId, " + Dim[1] + " as DimensionCode, " + Dim[2] + " as DimensionName,\n "
                + Movement("sl.GOODQUANTITY", From, "OpeningStock", "InwardQuantity", null, "ClosingStock") + @",
 sum(case when " + In + @"0 and bt.BIZTRANSACTIONCLASSID = -1799999913 then sl.GOODQUANTITY else 0 end) as TransferIn,
 sum(case when " + In + @"1 and bt.BIZTRANSACTIONCLASSID = -1799999913 then sl.GOODQUANTITY else 0 end) as TransferOut,
 sum(case when " + In + @"1 and bt.BIZTRANSACTIONCLASSID = -1399999911 then sl.GOODQUANTITY else 0 end) as Consumption"
                + LedgerFrom + "\n and sl.STOCKLEDGERDATE <= " + PeriodDate(CriteriaDTO, "PeriodToDate", true);
            // "order by 2" sorts by DimensionCode.
            return RunReport(Sql, "group by " + string.Join(", ", Dim) + " order by 2", LedgerMap, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count,
                n => new DimensionWiseStockSummaryDTO { NumberOfRecords = n });
        }
    }
}
