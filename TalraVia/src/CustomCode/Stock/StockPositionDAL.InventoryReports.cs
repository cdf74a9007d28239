/*
 * Builds the inventory report queries as SQL text and passes each one to StockLedgerDAL.RunReport.
 * Each call also carries a separate tail (group by, having, closing parenthesis and order by), a
 * map from criteria fields to columns, the paging numbers, the Count flag, and a factory that
 * builds a row holding a record count. Lot reports start from StockLedgerDAL.LotFrom, monthly
 * ledger reports from SubPeriodLedgerFrom, and stock-on-hand reports from PositionFrom. Extra
 * joins are spliced in by replacing the text "\n where 1 = 1", so Replace leaves the query
 * unchanged if a from clause stops carrying exactly that text.
 */
using System.Collections.Generic;
using System.Globalization;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Stock;

namespace TalraVia.CustomCode.Stock
{
    public partial class StockPositionDAL : IStockPositionDAL
    {
        /// <summary>
        /// Lot stock (lot postings up to the to-date) by item, SKU, store and lot, with the lot's
        /// expiry, age in days, cost and value.
        /// </summary>
        public List<LotWiseStockReportDTO> GetLotWiseStockReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Sign is an SQL fragment placed before every summed quantity, so each sum nets the
            // lot's postings into one figure.
            string Sign = StockLedgerDAL.LotSign;
            // Only post types 0 (inward) and 1 (outward) are counted, and only up to the period's
            // to-date, which gives stock as at that date. Age is whole days since the lot date: a
            // lot dated 45 days ago shows 45. PostedValue is net good quantity times the lot's
            // posted cost, e.g. 12 × 2.5 = 30. The same figures appear under two aliases each to
            // fill both DTO property names.
            string Sql = @"select ld.ITEMID as ItemId, item.ITEMCODE as ItemCode, item.ITEMNAME as ItemName, item.ITEMDESCRIPTION as ItemDescription,
 ld.SKUID as SKUId, sku.SKUCODE as SKUCode, sku.SKUNAME as SKUName, item.CATEGORYID as ItemCategoryId, category.ITEMCATEGORYCODE as ItemCategoryCode,
 category.ITEMCATEGORYNAME as ItemCategoryName, uom.UOMID as UOMId, uom.UOMCODE as UOMCode, uom.UOMNAME as UOMName,
 ld.STOREID as StoreId, store.STORENAME as Location, ld.LOTID as LotId, lot.LOTNUMBER as LotNumber, lot.LOTEXPIRYDATE as LOTEXPIRYDATE,
 cast(current_date - cast(lot.LOTDATE as date) as integer) as Age, lot.ITEMPOSTEDCOST as PostedCost, lot.ITEMPOSTEDCOST as ItemPostedCost,
 sum(" + Sign + " * ld.GOODQUANTITY) as StockGoodQuantity, sum(" + Sign + " * ld.GOODQUANTITY) as GoodQuantity, sum(" + Sign + @" * ld.REJECTEDQUANTITY) as StockRejectedQuantity,
 sum(" + Sign + " * ld.REWORKQUANTITY) as StockReworkQuantity, sum(" + Sign + @" * ld.OTHERQUANTITY) as StockOtherQuantity,
 sum(" + Sign + " * ld.GOODQUANTITY) * lot.ITEMPOSTEDCOST as PostedValue, sum(" + Sign + " * ld.GOODQUANTITY) * lot.ITEMPOSTEDCOST as ItemPostedCostValue"
                + StockLedgerDAL.LotFrom + "\n and ld.STOCKPOSTTYPE in (0, 1) and ld.STOCKLEDGERDATE <= " + StockLedgerDAL.PeriodDate(CriteriaDTO, "PeriodToDate", true);
            // The group by must list every non-aggregated select column, including lot.LOTDATE and
            // lot.ITEMPOSTEDCOST used by Age and the value. The having clause drops lots whose net
            // good quantity is zero (10 in, 10 out), even if rejected, rework or other quantity
            // remains.
            return StockLedgerDAL.RunReport(Sql, @"group by ld.ITEMID, item.ITEMCODE, item.ITEMNAME, item.ITEMDESCRIPTION, ld.SKUID, sku.SKUCODE, sku.SKUNAME, item.CATEGORYID,
 category.ITEMCATEGORYCODE, category.ITEMCATEGORYNAME, uom.UOMID, uom.UOMCODE, uom.UOMNAME, ld.STOREID, store.STORENAME, ld.LOTID, lot.LOTNUMBER,
 lot.LOTEXPIRYDATE, lot.LOTDATE, lot.ITEMPOSTEDCOST having sum(" + Sign + " * ld.GOODQUANTITY) <> 0 order by item.ITEMCODE, sku.SKUCODE, lot.LOTNUMBER",
                StockLedgerDAL.LotMap, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count, n => new LotWiseStockReportDTO { NumberOfRecords = n });
        }

        /// <summary>
        /// The day-sales-inventory trend as JSON: the rows of GetDaySalesInventoryPosition, or
        /// their number when Count is set.
        /// </summary>
        public string GetDaySaleInventoryTrend(int Type, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, int FirstNumber, int MaxResult, bool Count = false)
        {
            // With Count, the result is the list RunReport builds through the NumberOfRecords
            // factory, and the count is read from its first row.
            List<DaySalesInventoryReportDTO> Rows = GetDaySalesInventoryPosition(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
            // The invariant culture keeps the count free of culture-dependent digit grouping.
            return Count ? Rows[0].NumberOfRecords.ToString(CultureInfo.InvariantCulture) : new CommonFunctionFrameDAL().SerializeJson(Rows);
        }

        /// <summary>
        /// Days sales of inventory by month of the period and the dimension Type (as
        /// StockLedgerDAL.Dimension): cost of sales, sales value, average stock value and
        /// DSI = average stock value / cost of sales * days of the month.
        /// </summary>
        public List<DaySalesInventoryReportDTO> GetDaySalesInventoryPosition(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Dim holds three column expressions (id, code, name) for the chosen Type; they are
            // selected as Id, Code and Name and also make up the group by.
            string[] Dim = StockLedgerDAL.Dimension(Type);
            // A sale is an outward posting (type 1) dated in or after the month's first day, under
            // the transaction class with that id; both COGSValue and SalesValue are summed over
            // these rows.
            string Sales = "sl.STOCKLEDGERDATE >= p.SubPeriodFromDate and sl.STOCKPOSTTYPE = 1 and bt.BIZTRANSACTIONCLASSID = -1799999904";
            // The outer select adds DSI = average stock value / cost of sales × days. With 30000
            // average, 10000 cost and 31 days that is 3 × 31 = 93; nullif turns a zero cost into
            // null, so DSI is null instead of failing. NoofDays counts both ends: last day minus
            // first day is 30, plus 1 gives 31. SlNo is the month's dense rank, so every dimension
            // row of the same month shares a number. AvgStockValue halves the sum of the value
            // posted before the month and the value of all rows joined to it, e.g. (20000 + 40000)
            // / 2 = 30000.
            string Sql = "select x.*, x.AvgStockValue / nullif(x.COGSValue, 0) * x.NoofDays as DSI from (select " + Type.ToString(CultureInfo.InvariantCulture) + " as Type, "
                + Dim[0] + " as Id, " + Dim[1] + " as Code, " + Dim[2] + @" as Name, dense_rank() over (order by p.SubPeriodFromDate) as SlNo,
 to_char(p.SubPeriodFromDate, 'Mon-YYYY') as SubPeriodName, p.SubPeriodFromDate as SubPeriodDate,
 cast(cast(p.SubPeriodToDate as date) - cast(p.SubPeriodFromDate as date) + 1 as integer) as NoofDays,
 sum(case when " + Sales + @" then sl.POSTEDVALUE else 0 end) as COGSValue,
 sum(case when " + Sales + @" then sl.REVENUE else 0 end) as SalesValue,
 (sum(case when sl.STOCKLEDGERDATE < p.SubPeriodFromDate then " + StockLedgerDAL.Sign + " * sl.POSTEDVALUE else 0 end) + sum(" + StockLedgerDAL.Sign + " * sl.POSTEDVALUE)) / 2 as AvgStockValue"
                + StockLedgerDAL.SubPeriodLedgerFrom(CriteriaDTO, "1 month");
            // The tail groups by the three dimension columns and the month, then closes the
            // subquery that the Sql opened, so the DSI column can use its aliases.
            return StockLedgerDAL.RunReport(Sql, "group by " + string.Join(", ", Dim) + ", p.SubPeriodFromDate, p.SubPeriodToDate) x order by x.Code, x.SubPeriodDate",
                StockLedgerDAL.LedgerMap, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count, n => new DaySalesInventoryReportDTO { NumberOfRecords = n });
        }

        /// <summary>
        /// Stock ledger by item, SKU and month of the period: opening, inward, outward and
        /// closing quantity, value and rate of each month.
        /// </summary>
        public List<MonthWiseStockLedgerReportDTO> GetMonthWiseStockLedgerReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Each rate is value divided by quantity and is null when the quantity is zero, e.g.
            // closing value 500 over 20 units gives 25. DateKey is the month as a YYYYMM integer,
            // so sorting on it gives calendar order, which the 'Mon-YYYY' text would not (it sorts
            // alphabetically).
            string Sql = @"select x.*, x.OpeningValue / nullif(x.OpeningQty, 0) as OpeningRate, x.InwardValue / nullif(x.InwardQty, 0) as InwardRate,
 x.OutwardValue / nullif(x.OutwardQty, 0) as OutwardRate, x.ClosingValue / nullif(x.ClosingQty, 0) as ClosingRate
 from (select sl.ITEMID as ItemId, item.ITEMCODE as ItemCode, item.ITEMNAME as ItemName, sl.SKUID as SKUId, sku.SKUCODE as SKUCode, sku.SKUNAME as SKUName,
 cast(to_char(p.SubPeriodFromDate, 'YYYYMM') as integer) as DateKey, to_char(p.SubPeriodFromDate, 'Mon-YYYY') as MonthYear,
 to_char(p.SubPeriodFromDate, 'MM') as Month, to_char(p.SubPeriodFromDate, 'Month') as MonthName, to_char(p.SubPeriodFromDate, 'Mon-YYYY') as Particulars,
 " + StockLedgerDAL.Movement("sl.GOODQUANTITY", "p.SubPeriodFromDate", "OpeningQty", "InwardQty", "OutwardQty", "ClosingQty") + @",
 " + StockLedgerDAL.Movement("sl.POSTEDVALUE", "p.SubPeriodFromDate", "OpeningValue", "InwardValue", "OutwardValue", "ClosingValue")
                + StockLedgerDAL.SubPeriodLedgerFrom(CriteriaDTO, "1 month");
            // The group by closes the subquery, so the rate columns of the outer select can use
            // the summed aliases.
            return StockLedgerDAL.RunReport(Sql, "group by sl.ITEMID, item.ITEMCODE, item.ITEMNAME, sl.SKUID, sku.SKUCODE, sku.SKUNAME, p.SubPeriodFromDate) x order by x.ItemCode, x.SKUCode, x.DateKey",
                StockLedgerDAL.LedgerMap, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count, n => new MonthWiseStockLedgerReportDTO { NumberOfRecords = n });
        }

        /// <summary>
        /// Register of the lot (batch) postings of the period: document, lot, quantities, store,
        /// party and pack of each.
        /// </summary>
        public List<BatchWiseRegisterReportDTO> GetBatchWiseRegisterReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Each row is one lot posting, not a sum. StockPostTypeName shows 'Inward' for type 0
            // and 'Outward' for anything else, which the where clause limits to type 1. The
            // Replace puts the party, party branch and pack joins ahead of the where clause of
            // LotFrom and replaces its "1 = 1" with the post type condition.
            string Sql = @"select ld.OBJECTHEADERID as DocumentId, ld.ITEMID as ItemId, item.ITEMCODE as ItemCode, item.ITEMNAME as ItemName,
 ld.SKUID as SKUId, sku.SKUCODE as SKUCode, sku.SKUNAME as SKUName, ld.LOTID as LotId, lot.LOTNUMBER as LotNumber, lot.LOTDATE as LotDate,
 lot.LOTEXPIRYDATE as LotExpiryDate, ld.REMARKS as Remarks, bt.BIZTRANSACTIONTYPECODE as BiztransactionTypeCode, bt.BIZTRANSACTIONTYPENAME as BiztransactionTypeName,
 ld.STOCKLEDGERNUMBER as StockLedgerNumber, ld.STOCKLEDGERDATE as StockLedgerDate, ld.STOCKPOSTTYPE as StockPostType,
 case when ld.STOCKPOSTTYPE = 0 then 'Inward' else 'Outward' end as StockPostTypeName,
 ld.GOODQUANTITY as GoodQuantity, ld.REWORKQUANTITY as ReworkQuantity, ld.REJECTEDQUANTITY as RejectedQuantity, ld.OTHERQUANTITY as OtherQuantity,
 ld.STOREID as StoreId, store.STORECODE as StoreCode, store.STORENAME as StoreName, ld.PARTYBRANCHID as PartyBranchId, pb.PARTYID as PartyId,
 party.PARTYCODE as PartyCode, party.PARTYNAME as PartyName, ld.PACKID as PackId, pack.PACKCODE as PackCode, ld.PACKQUANTITY as PackQuantity,
 ld.REFERENCENUMBER as ReferenceNumber, ld.REFERENCEDATE as ReferenceDate"
                + StockLedgerDAL.LotFrom.Replace("\n where 1 = 1", @"
 left join MPARTYBRANCH pb on pb.PARTYBRANCHID = ld.PARTYBRANCHID
 left join MPARTY party on party.PARTYID = pb.PARTYID
 left join MPACK pack on pack.PACKID = ld.PACKID
 where ld.STOCKPOSTTYPE in (0, 1)");
            // No to-date condition is written here. The map passed on is LotMap widened by
            // WithPeriod on ld.STOCKLEDGERDATE, and it is the only period handling in this call.
            // Ordering by lot, then date and number, lists each batch's postings in sequence.
            return StockLedgerDAL.RunReport(Sql, "order by lot.LOTNUMBER, ld.STOCKLEDGERDATE, ld.STOCKLEDGERNUMBER", StockLedgerDAL.WithPeriod(StockLedgerDAL.LotMap, "ld.STOCKLEDGERDATE"),
                FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count, n => new BatchWiseRegisterReportDTO { NumberOfRecords = n });
        }

        /// <summary>
        /// Lot stock by item, SKU, store, lot and pack number, with the item's classes, the
        /// lot's date, age, expiry and MRP and the value at the lot's cost.
        /// </summary>
        public List<LineWiseLotStockReportDTO> GetLineWiseLotStockReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Same netting as the lot-wise report, but split further by pack number.
            string Sign = StockLedgerDAL.LotSign;
            // Group is kept as one string so the group by matches the non-aggregated select
            // columns; adding a plain column to the select needs it here too.
            string Group = @"ld.ITEMID, item.ITEMCODE, item.ITEMNAME, ld.SKUID, sku.SKUCODE, sku.SKUNAME, item.CATEGORYID, category.ITEMCATEGORYCODE, category.ITEMCATEGORYNAME,
 uom.UOMID, uom.UOMCODE, uom.UOMNAME, ld.STOREID, store.STORECODE, store.STORENAME, ld.LOTID, lot.LOTNUMBER, lot.LOTDATE, lot.LOTEXPIRYDATE, lot.MRPRATE,
 lot.ITEMPOSTEDCOST, ld.PACKNUMBERID, pn.PACKNUMBER, itemgroup.ITEMGROUPCODE, itemgroup.ITEMGROUPNAME, subcategory.ITEMSUBCATEGORYCODE,
 subcategory.ITEMSUBCATEGORYNAME, itembrand.ITEMBRANDCODE, itembrand.ITEMBRANDNAME, model.MODELCODE, model.MODELNAME";
            // Besides LotFrom's joins, the Replace adds the sub-category, group, brand, model and
            // pack number joins before the where clause. The to-date bound is appended afterwards,
            // so it follows the post type condition. TotalCost is the lot's unit cost, and
            // PostedValue is net good quantity times that cost.
            string Sql = @"select ld.ITEMID as ItemId, item.ITEMCODE as ItemCode, item.ITEMNAME as ItemName, ld.SKUID as SKUId, sku.SKUCODE as SKUCode, sku.SKUNAME as SKUName,
 item.CATEGORYID as ItemCategoryId, category.ITEMCATEGORYCODE as ItemCategoryCode, category.ITEMCATEGORYNAME as ItemCategoryName,
 uom.UOMID as UOMId, uom.UOMCODE as UOMCode, uom.UOMNAME as UOMName, store.STORECODE as StoreCode, store.STORENAME as StoreName, store.STORENAME as Location,
 ld.LOTID as LotId, lot.LOTNUMBER as LotNumber, lot.LOTDATE as LotDate, lot.LOTEXPIRYDATE as LOTEXPIRYDATE, lot.MRPRATE as MRP,
 cast(current_date - cast(lot.LOTDATE as date) as integer) as Age, ld.PACKNUMBERID as PackNumberId, pn.PACKNUMBER as PackNumber,
 itemgroup.ITEMGROUPCODE as ItemGroupCode, itemgroup.ITEMGROUPNAME as ItemGroupName, subcategory.ITEMSUBCATEGORYCODE as ItemSubCategoryCode,
 subcategory.ITEMSUBCATEGORYNAME as ItemSubCategoryName, itembrand.ITEMBRANDCODE as ItemBrandCode, itembrand.ITEMBRANDNAME as ItemBrandName,
 model.MODELCODE as ModelCode, model.MODELNAME as ModelName, lot.ITEMPOSTEDCOST as TotalCost,
 sum(" + Sign + " * ld.GOODQUANTITY) as StockGoodQuantity, sum(" + Sign + " * ld.GOODQUANTITY) as LotGoodQuantity, sum(" + Sign + @" * ld.REJECTEDQUANTITY) as StockRejectedQuantity,
 sum(" + Sign + " * ld.REWORKQUANTITY) as StockReworkQuantity, sum(" + Sign + " * ld.OTHERQUANTITY) as StockOtherQuantity, sum(" + Sign + @" * ld.GOODQUANTITY) * lot.ITEMPOSTEDCOST as PostedValue"
                + StockLedgerDAL.LotFrom.Replace("\n where 1 = 1", @"
 left join MITEMSUBCATEGORY subcategory on subcategory.ITEMSUBCATEGORYID = item.SUBCATEGORYID
 left join MITEMGROUP itemgroup on itemgroup.ITEMGROUPID = item.ITEMGROUPID
 left join MITEMBRAND itembrand on itembrand.ITEMBRANDID = item.ITEMBRANDID
 left join MMODEL model on model.MODELID = item.MODELID
 left join TPACKNUMBER pn on pn.PACKNUMBERID = ld.PACKNUMBERID
 where ld.STOCKPOSTTYPE in (0, 1)") + "\n and ld.STOCKLEDGERDATE <= " + StockLedgerDAL.PeriodDate(CriteriaDTO, "PeriodToDate", true);
            // A lot with net zero good quantity in every pack number returns no rows.
            return StockLedgerDAL.RunReport(Sql, "group by " + Group + " having sum(" + Sign + " * ld.GOODQUANTITY) <> 0 order by item.ITEMCODE, lot.LOTNUMBER, pn.PACKNUMBER",
                StockLedgerDAL.LotMap, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count, n => new LineWiseLotStockReportDTO { NumberOfRecords = n });
        }

        /// <summary>
        /// Overall stock view: stock on hand by item, SKU and store with the SKU's attributes
        /// (colour, size, grade, dimensions, ...) and the lots in stock there.
        /// </summary>
        public List<OverallStockItemViewReportDTO> GetOverallStockViewReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // The left lateral join runs the subquery once per stock position row and lists that
            // position's lots with a non-zero net good quantity, counting inward as plus and
            // outward as minus. This lot netting has no date bound. "on true" keeps positions with
            // no lots, with null lot columns. A position with three lots gives three rows, each
            // repeating the same position Quantity, so summing Quantity over rows counts it three
            // times.
            string Sql = @"select sp.ITEMID as ItemId, item.ITEMCODE as ItemCode, item.ITEMNAME as ItemName, sp.SKUID as SKUId, sku.SKUCODE as SKUCode, sku.SKUNAME as SKUName,
 case when item.ISBATCHSTOCK = 1 then 'Yes' else 'No' end as IsBatchStock, sku.STYLEID as StyleId, sku.COLORID as ColorId, color.COLORCODE as ColorCode,
 color.COLORNAME as ColorName, sku.SIZEID as SIZeId, sku.PRICEPOINT as PricePoint, sku.GRADE as Grade, sku.SEASON as Season, sku.SPECS as Specs,
 sku.REED as Reed, sku.PICK as Pick, sku.ENDS as Ends, sku.WIDTH as Width, sku.HEIGHT as Height, sku.SKULENGTH as SKULength, sku.SKUWEIGHT as SKUWeight,
 sku.THICKNESS as Thickness, sku.NETWEIGHT as NetWeight, sku.COUNTID as CountId, item.ITEMBRANDID as ItemBrandId, itembrand.ITEMBRANDCODE as ItemBrandCode,
 itembrand.ITEMBRANDNAME as ItemBrandName, sp.STOREID as StoreId, store.STORECODE as StoreCode, sp.QUANTITY as Quantity, uom.UOMCODE as UOMCode,
 uom.UOMNAME as UOMName, lots.LOTID as LotId, lots.LOTNUMBER as LotNumber, lots.Quantity as LotGoodQuantity"
                + PositionFrom.Replace("\n where 1 = 1", @"
 left join MCOLOR color on color.COLORID = sku.COLORID
 left join lateral (select ld.LOTID, lot.LOTNUMBER, sum(case when ld.STOCKPOSTTYPE = 0 then ld.GOODQUANTITY else -ld.GOODQUANTITY end) as Quantity
 from TLOTDETAIL ld join TLOT lot on lot.LOTID = ld.LOTID where ld.ITEMID = sp.ITEMID and ld.SKUID = sp.SKUID and ld.STOREID = sp.STOREID
 and ld.STOCKPOSTTYPE in (0, 1) group by ld.LOTID, lot.LOTNUMBER having sum(case when ld.STOCKPOSTTYPE = 0 then ld.GOODQUANTITY else -ld.GOODQUANTITY end) <> 0) lots on true
 where 1 = 1");
            // Ordering by lot number last keeps each position's lot rows together.
            return StockLedgerDAL.RunReport(Sql, "order by item.ITEMCODE, sku.SKUCODE, store.STORECODE, lots.LOTNUMBER", PositionMap, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count,
                n => new OverallStockItemViewReportDTO { NumberOfRecords = n });
        }

        /// <summary>
        /// Stock on hand by item, SKU and store with its split over bins (bin ledger; a bin is in
        /// the store of its warehouse); the rows without a bin give the stock held outside any bin location.
        /// </summary>
        public List<LocationandNonLocationStockDTO> GetLocationandNONLocationStockReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Quantity adds good stock to the other three quantities, with nulls counted as 0,
            // e.g. 10 + 0 + 2 + 0 = 12. Each position row is repeated for every bin in a warehouse
            // of its store that has bin postings for the item and SKU. Bin quantities net good
            // quantity only and are not filtered on non-zero. A position with no bin postings
            // gives one row with BINNumber '' and BINQuantity 0.
            string Sql = @"select sp.OUID as OUId, sp.ITEMID as ItemId, item.ITEMCODE as ItemCode, item.ITEMNAME as ItemName, sp.SKUID as SkuId, sku.SKUCODE as SKUCode,
 sku.SKUNAME as SKUName, sp.STOREID as StoreId, store.STORECODE as StoreCode, store.STORENAME as StoreName,
 sp.QUANTITY + coalesce(sp.REJECTEDQUANTITY, 0) + coalesce(sp.REWORKQUANTITY, 0) + coalesce(sp.OTHERQUANTITY, 0) as Quantity,
 sp.QUANTITY as GoodQuantity, sp.REJECTEDQUANTITY as RejectedQuantity, sp.REWORKQUANTITY as ReworkQuantity, sp.OTHERQUANTITY as OtherQuantity,
 bins.BINID as BINId, coalesce(bins.BINNUMBER, '') as BINNumber, coalesce(bins.Quantity, 0) as BINQuantity"
                + PositionFrom.Replace("\n where 1 = 1", @"
 left join lateral (select bl.BINID, bin.BINNUMBER, sum(case when bl.STOCKPOSTTYPE = 0 then bl.GOODQUANTITY else -bl.GOODQUANTITY end) as Quantity
 from TBINLEDGER bl join MBIN bin on bin.BINID = bl.BINID join MWAREHOUSE warehouse on warehouse.WAREHOUSEID = bin.WAREHOUSEID where bl.ITEMID = sp.ITEMID and bl.SKUID = sp.SKUID and warehouse.STOREID = sp.STOREID
 and bl.STOCKPOSTTYPE in (0, 1) group by bl.BINID, bin.BINNUMBER) bins on true
 where 1 = 1");
            // Bin number sorts last, so each position's bin rows stay together.
            return StockLedgerDAL.RunReport(Sql, "order by item.ITEMCODE, sku.SKUCODE, store.STORECODE, bins.BINNUMBER", PositionMap, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count,
                n => new LocationandNonLocationStockDTO { NumberOfRecords = n });
        }
    }
}
