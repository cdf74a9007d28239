/*
 * Reads and updates stock position rows (TSTOCKPOSITION, alias sp) and builds stock-on-hand
 * reports from them. PositionFrom is derived from the ledger's from clause by text replacement,
 * and PositionMap maps criteria fields to its columns. PositionColumns and PositionKey complete
 * the single-position read and update, which run in a session the caller passes in or in one they
 * open, commit and roll back themselves. The report methods pass their SQL to
 * StockLedgerDAL.RunReport. The non-moving report works on the ledger itself, through LedgerFrom
 * and LedgerMap.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Stock;

namespace TalraVia.CustomCode.Stock
{
    public partial class StockPositionDAL : IStockPositionDAL
    {
        /// <summary>
        /// Stock position rows (alias sp) with their item, SKU, store, OU, item classes and
        /// stock UOM. Criteria follow as "and ...".
        /// </summary>
        internal static readonly string PositionFrom = StockLedgerDAL.LedgerFrom
            .Replace("from TSTOCKLEDGER sl", "from TSTOCKPOSITION sp")
            .Replace("\n left join MBIZTRANSACTIONTYPE bt on bt.BIZTRANSACTIONTYPEID = sl.BIZTRANSACTIONTYPEID", "")
            .Replace("\n left join MPARTYBRANCH pb on pb.PARTYBRANCHID = sl.PARTYBRANCHID", "")
            .Replace("\n left join MPARTY party on party.PARTYID = pb.PARTYID", "")
            .Replace("where sl.STOCKPOSTTYPE in (0, 1)", "where 1 = 1")
            .Replace("sl.", "sp.");

        /// <summary>
        /// Criteria fields of the stock position reports and their columns in PositionFrom.
        /// </summary>
        internal static readonly string[,] PositionMap = {
            {"OUId", "sp.OUID"}, {"StoreId", "sp.STOREID"}, {"ItemId", "sp.ITEMID"}, {"SKUId", "sp.SKUID"},
            {"ItemCategoryId", "item.CATEGORYID"}, {"ItemSubCategoryId", "item.SUBCATEGORYID"}, {"ItemGroupId", "item.ITEMGROUPID"},
            {"ItemBrandId", "item.ITEMBRANDID"}, {"ItemModelId", "item.MODELID"}, {"MaterialAccountId", "item.MATERIALACCOUNTID"},
            {"IsStockValue", "store.ISSTOCKVALUE"}
        };

        /// <summary>
        /// The StockPositionDTO columns of a stock position row.
        /// </summary>
        const string PositionColumns = @"select sp.STOCKPOSITIONID as StockPositionId, sp.OUID as OUId, ou.ORGANIZATIONUNITCODE as OUCode,
 ou.ORGANIZATIONUNITNAME as OUName, sp.STOREID as StoreId, store.STORECODE as StoreCode, store.STORENAME as StoreName,
 sp.ITEMID as ItemId, item.ITEMCODE as ItemCode, item.ITEMNAME as ItemName, sp.SKUID as SKUId, sku.SKUCODE as SKUCode, sku.SKUNAME as SKUName,
 sp.QUANTITY as StockPositionQuantity, sp.SHADOWQUANTITY as StockPositionShadowQuantity, sp.REJECTEDQUANTITY as StockPositionRejectedQuantity,
 sp.REWORKQUANTITY as StockPositionReworkQuantity, sp.OTHERQUANTITY as StockPositionOtherQuantity, sp.WIPQUANTITY as StockPositionWIPQuantity,
 sp.RESERVEDQUANTITY as StockPositionReservedQuantity, sp.RESERVEDQUANTITY as StockPositionReservedOthers, sp.QUANTITY as StockPositionTotalQuantity,
 sp.QUANTITY - coalesce(sp.RESERVEDQUANTITY, 0) as StockPositionOpenQuantity, sp.QUANTITY - coalesce(sp.RESERVEDQUANTITY, 0) as StockPositionAvailableQuantity,
 sp.UNLINKEDWIPGOODQUANTITY as StockPositionUnLinkedWIPGoodQuantity, sp.UNLINKEDWIPREWORKQUANTITY as StockPositionUnLinkedWIPReworkQuantity";

        /// <summary>
        /// The where condition on the OU, store, item and SKU of the DTO.
        /// </summary>
        static string PositionKey(StockPositionDTO StockPositionDTO)
        {
            // Every value is an integer id written with the invariant culture. The fragment starts
            // with " and ", so it must follow a where clause; PositionFrom and the update both end
            // in "where 1 = 1" for this.
            return " and sp.OUID = " + StockPositionDTO.OUId.ToString(CultureInfo.InvariantCulture) + " and sp.STOREID = " + StockPositionDTO.StoreId.ToString(CultureInfo.InvariantCulture)
                + " and sp.ITEMID = " + StockPositionDTO.ItemId.ToString(CultureInfo.InvariantCulture) + " and sp.SKUID = " + StockPositionDTO.SKUId.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The stock position rows of the DTO's OU, store, item and SKU, read in the caller's
        /// session when GenericLazy is given.
        /// </summary>
        public List<StockPositionDTO> GetStockPosition(StockPositionDTO StockPositionDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericLazy = null)
        {
            // A caller-supplied GenericLazy keeps the read in the caller's session and
            // transaction. Otherwise a new data access object is created, and only in that case
            // does this method commit or roll back.
            IGenericLazyLoadingFrameDAL GenericDal = GenericLazy ?? new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
            try
            {
                // The query is the position columns, then PositionFrom, then the key condition, so
                // it returns the rows of exactly that OU, store, item and SKU.
                List<StockPositionDTO> Result = GenericDal.ExceuteSelectQuerySameSession<StockPositionDTO>(PositionColumns + PositionFrom + PositionKey(StockPositionDTO), LoginDTO, -1, -1, null);
                if (GenericLazy == null)
                {
                    // Committing only a session this method created leaves the caller's
                    // transaction for the caller to finish.
                    GenericDal.Commit();
                }
                return Result;
            }
            catch (Exception)
            {
                if (GenericLazy == null)
                {
                    // The rollback likewise touches only a session this method owns; a caller's
                    // session is left for the caller to roll back.
                    GenericDal.Rollback();
                }
                // A bare throw rethrows the original exception with its stack trace.
                throw;
            }
            finally
            {
                GenericDal = null;
            }
        }

        /// <summary>
        /// Adds the DTO's quantities to its stock position (StockPostType 1 takes them off);
        /// an edit posts only the change from OldQuantity. Runs in the caller's session when given.
        /// </summary>
        public bool UpdateStockPosition(StockPositionDTO StockPositionDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericLazy = null)
        {
            IGenericLazyLoadingFrameDAL GenericDal = GenericLazy ?? new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
            try
            {
                // Post type 1 is outward and takes the quantities off; any other type adds them.
                int Sign = StockPositionDTO.StockPostType == 1 ? -1 : 1;
                // The "R" round-trip format writes each double so that it parses back to the same
                // value, and the invariant culture writes '.' as the decimal mark whatever the
                // thread culture.
                Func<double, string> Number = Value => (Sign * Value).ToString("R", CultureInfo.InvariantCulture);
                // Only QUANTITY posts the change from OldQuantity; rejected, rework and other
                // quantities are applied in full. Editing an inward posting from 10 to 15 adds 5,
                // while an outward one with 4 and OldQuantity 0 subtracts 4. coalesce treats a
                // null column as 0 before adding.
                string Sql = "update TSTOCKPOSITION sp set QUANTITY = coalesce(QUANTITY, 0) + " + Number(StockPositionDTO.StockPositionQuantity - StockPositionDTO.OldQuantity)
                    + ", REJECTEDQUANTITY = coalesce(REJECTEDQUANTITY, 0) + " + Number(StockPositionDTO.StockPositionRejectedQuantity)
                    + ", REWORKQUANTITY = coalesce(REWORKQUANTITY, 0) + " + Number(StockPositionDTO.StockPositionReworkQuantity)
                    + ", OTHERQUANTITY = coalesce(OTHERQUANTITY, 0) + " + Number(StockPositionDTO.StockPositionOtherQuantity)
                    + " where 1 = 1" + PositionKey(StockPositionDTO);
                // The update changes only existing rows and never inserts one.
                int Rows = GenericDal.ExceuteUpdateQuery(Sql, LoginDTO);
                if (GenericLazy == null)
                {
                    GenericDal.Commit();
                }
                // False means no position row matched the key, so the quantities were not recorded
                // anywhere.
                return Rows > 0;
            }
            catch (Exception)
            {
                if (GenericLazy == null)
                {
                    GenericDal.Rollback();
                }
                throw;
            }
            finally
            {
                GenericDal = null;
            }
        }

        /// <summary>
        /// The stock position rows matching the criteria (OU, store, item, SKU, item classes).
        /// </summary>
        public List<StockPositionDTO> GetStockPositionQuantity(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // The paging values -1, -1 and Count false are passed with an empty-row factory, since
            // this list is never counted.
            return StockLedgerDAL.RunReport(PositionColumns + PositionFrom, "order by item.ITEMCODE, sku.SKUCODE, store.STORECODE", PositionMap, -1, -1, CriteriaDTO, LoginDTO, false,
                n => new StockPositionDTO());
        }

        /// <summary>
        /// Stock on hand by the dimension Type (as StockLedgerDAL.Dimension): total, good,
        /// rejected, rework and other quantities and the value at the last purchase rate.
        /// </summary>
        public List<StockPositionReportDTO> GetStockPosition(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // StockLedgerDAL.Dimension gives ledger columns; their "sl." prefix becomes "sp." so
            // they refer to the position row. Columns on joined tables such as item or store are
            // left as they are.
            string[] Dim = Array.ConvertAll(StockLedgerDAL.Dimension(Type), Column => Column.Replace("sl.", "sp."));
            // Quantity sums good stock and the three other quantities, with nulls counted as 0.
            // PostedValue values good stock at the item's last purchase rate, 0 when the rate is
            // null: 8 units at 12.5 gives 100. TransactionQuantity is the summed WIP quantity.
            string Sql = "select " + Type.ToString(CultureInfo.InvariantCulture) + " as Type, " + Dim[0] + " as Id, " + Dim[1] + " as Code, " + Dim[2] + @" as Name,
 sum(sp.QUANTITY + coalesce(sp.REJECTEDQUANTITY, 0) + coalesce(sp.REWORKQUANTITY, 0) + coalesce(sp.OTHERQUANTITY, 0)) as Quantity,
 sum(sp.QUANTITY) as GoodQuantity, sum(sp.REJECTEDQUANTITY) as RejectedQuantity, sum(sp.REWORKQUANTITY) as ReworkQuantity,
 sum(sp.OTHERQUANTITY) as OtherQuantity, sum(sp.WIPQUANTITY) as TransactionQuantity, sum(sp.QUANTITY * coalesce(item.LASTPURCHASERATE, 0)) as PostedValue" + PositionFrom;
            // "order by 3" sorts on the third select column, Code, after Type and Id.
            return StockLedgerDAL.RunReport(Sql, "group by " + string.Join(", ", Dim) + " order by 3", PositionMap, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count,
                n => new StockPositionReportDTO { NumberOfReocrds = n });
        }

        /// <summary>
        /// Stock on hand by item, SKU and store with the item's classes, bin, quantities, rate
        /// (last purchase rate) and value; Id, Code and Name give the dimension Type.
        /// </summary>
        public List<StockPositionDetailReportDTO> GetStockPositionDetail(int Type, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, int FirstNumber, int MaxResult, bool Count = false)
        {
            string[] Dim = Array.ConvertAll(StockLedgerDAL.Dimension(Type), Column => Column.Replace("sl.", "sp."));
            // SlNo numbers the rows in the same item, SKU and store order the tail sorts by. The
            // window sum over () puts the grand total of PostedValue on every row. The MITEMSTOCK
            // join is inserted before the where clause; if more than one MITEMSTOCK row matches a
            // position, that position appears once per match.
            string Sql = "select " + Type.ToString(CultureInfo.InvariantCulture) + " as Type, " + Dim[0] + " as Id, " + Dim[1] + " as Code, " + Dim[2] + @" as Name,
 row_number() over (order by item.ITEMCODE, sku.SKUCODE, store.STORECODE) as SlNo, sp.OUID as OUId, ou.ORGANIZATIONUNITCODE as OUCode, ou.ORGANIZATIONUNITNAME as OUName,
 sp.ITEMID as ItemId, item.ITEMCODE as ItemCode, item.ITEMNAME as ItemName, item.ITEMDESCRIPTION as ItemDescription, item.CATALOGUENUMBER as CatalogueNumber,
 sp.SKUID as SkuId, sku.SKUCODE as SkuCode, sku.SKUNAME as SkuName, sp.STOREID as StoreId, store.STORECODE as StoreCode, store.STORENAME as StoreName,
 its.BINNUMBER as BinNumber, uom.UOMCODE as UOM, item.CATEGORYID as CategoryId, category.ITEMCATEGORYCODE as ItemCategoryCode, category.ITEMCATEGORYNAME as ItemCategoryName,
 item.SUBCATEGORYID as SubCategoryId, subcategory.ITEMSUBCATEGORYCODE as ItemSubCategoryCode, subcategory.ITEMSUBCATEGORYNAME as ItemSubCategoryName,
 item.ITEMGROUPID as ItemGroupId, itemgroup.ITEMGROUPCODE as ItemGroupCode, itemgroup.ITEMGROUPNAME as ItemGroupName,
 item.ITEMBRANDID as ItemBrandId, itembrand.ITEMBRANDCODE as ItemBrandCode, itembrand.ITEMBRANDNAME as ItemBrandName,
 item.MODELID as ModelId, model.MODELCODE as ModelCode, model.MODELNAME as ModelName,
 sp.QUANTITY + coalesce(sp.REJECTEDQUANTITY, 0) + coalesce(sp.REWORKQUANTITY, 0) + coalesce(sp.OTHERQUANTITY, 0) as TotalQuantity,
 sp.QUANTITY as Quantity, sp.QUANTITY as GoodQuantity, sp.REJECTEDQUANTITY as RejectedQuantity, sp.REWORKQUANTITY as ReworkQuantity,
 sp.OTHERQUANTITY as OtherQuantity, sp.UNLINKEDWIPGOODQUANTITY as UnLinkedWIPGoodQuantity, sp.UNLINKEDWIPREWORKQUANTITY as UnLinkedWIPReworkQuantity,
 coalesce(item.LASTPURCHASERATE, 0) as Rate, sp.QUANTITY * coalesce(item.LASTPURCHASERATE, 0) as PostedValue,
 sum(sp.QUANTITY * coalesce(item.LASTPURCHASERATE, 0)) over () as TotalPostedValue"
                + PositionFrom.Replace("\n where 1 = 1", "\n left join MITEMSTOCK its on its.ITEMID = sp.ITEMID and its.STOREID = sp.STOREID and its.SKUID = sp.SKUID\n where 1 = 1");
            // This report has no group by; each row is one position row.
            return StockLedgerDAL.RunReport(Sql, "order by item.ITEMCODE, sku.SKUCODE, store.STORECODE", PositionMap, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count,
                n => new StockPositionDetailReportDTO { NumberOfReocrds = n });
        }

        /// <summary>
        /// Where the item is held: its stock position rows in every OU and store.
        /// </summary>
        public List<StockPositionDTO> GetStockPositionItemWhereUsed(int ItemId, LoginDTO LoginDTO)
        {
            // With no map and no criteria, only the item condition filters the rows, so positions
            // in every OU and store are returned.
            return StockLedgerDAL.RunReport(PositionColumns + PositionFrom + " and sp.ITEMID = " + ItemId.ToString(CultureInfo.InvariantCulture),
                "order by ou.ORGANIZATIONUNITCODE, store.STORECODE, sku.SKUCODE", null, -1, -1, null, LoginDTO, false, n => new StockPositionDTO());
        }

        /// <summary>
        /// Items (Type 0) or items and SKUs (Type 1) in stock with their last posting, last
        /// receipt and last issue and the days since; rows not moved for NoOfDays (criterion,
        /// default 0) days, with their share of the stock value.
        /// </summary>
        public IList<NonMovingReportDTO> GetNonMovingReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Type 1 groups by SKU as well. Any other Type puts the constants -1, '' and '' in the
            // SKU columns, so the row shape stays the same while the grouping stays at item level.
            string Sku = Type == 1 ? "sl.SKUID, sku.SKUCODE, sku.SKUNAME" : "-1, '', ''";
            // Splitting on ',' leaves a leading space on the second and third parts, which the SQL
            // ignores.
            string[] SkuColumns = Sku.Split(',');
            string Sign = StockLedgerDAL.Sign;
            // Each day column is whole days from the last such posting to today, and is null when
            // there was none, e.g. an item never issued has a null LastOutwardDays. Rate is value
            // over quantity. NonMovingPercent is the row's share of the total stock value of all
            // returned rows: 250 of 1000 gives 25.
            string Sql = @"select x.*, cast(current_date - cast(x.LastTransactedDate as date) as integer) as LastTransactedDays,
 cast(current_date - cast(x.LastInwardDate as date) as integer) as LastInwardDays, cast(current_date - cast(x.LastOutwardDate as date) as integer) as LastOutwardDays,
 x.StockValue / nullif(x.Stock, 0) as Rate, sum(x.StockValue) over () as TotalStockValue, 100 * x.StockValue / nullif(sum(x.StockValue) over (), 0) as NonMovingPercent
 from (select sl.ITEMID as ItemId, item.ITEMCODE as ItemCode, item.ITEMNAME as ItemName, " + SkuColumns[0] + " as SkuId, " + SkuColumns[1] + " as SkuCode, " + SkuColumns[2] + @" as SkuName,
 item.CATEGORYID as ItemCategoryId, category.ITEMCATEGORYCODE as ItemCategoryCode, category.ITEMCATEGORYNAME as ItemCategoryName,
 sum(" + Sign + " * sl.GOODQUANTITY) as Stock, sum(" + Sign + " * sl.GOODQUANTITY) as GoodQuantity, sum(" + Sign + " * sl.REJECTEDQUANTITY) as RejectedQuantity, sum("
                + Sign + @" * sl.POSTEDVALUE) as StockValue,
 max(sl.STOCKLEDGERDATE) as LastTransactedDate, max(case when sl.STOCKPOSTTYPE = 0 then sl.STOCKLEDGERDATE end) as LastInwardDate,
 max(case when sl.STOCKPOSTTYPE = 1 then sl.STOCKLEDGERDATE end) as LastOutwardDate" + StockLedgerDAL.LedgerFrom;
            // The having clause keeps rows with positive net good stock whose latest posting is at
            // least NoOfDays days before today. With 90, a row last moved 100 days ago stays and
            // one moved 30 days ago is dropped. At the default 0, any posting dated today or
            // earlier passes. The tail closes the subquery and sorts the largest stock value
            // first.
            string Tail = "group by sl.ITEMID, item.ITEMCODE, item.ITEMNAME, item.CATEGORYID, category.ITEMCATEGORYCODE, category.ITEMCATEGORYNAME" + (Type == 1 ? ", " + Sku : "")
                + " having sum(" + Sign + " * sl.GOODQUANTITY) > 0 and max(sl.STOCKLEDGERDATE) <= current_date - "
                + StockLedgerDAL.CriteriaInt(CriteriaDTO, "NoOfDays", 0).ToString(CultureInfo.InvariantCulture) + ") x order by x.StockValue desc";
            // Criteria go through LedgerMap, because this query reads ledger rows (sl) rather than
            // stock positions.
            return StockLedgerDAL.RunReport(Sql, Tail, StockLedgerDAL.LedgerMap, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count, n => new NonMovingReportDTO { NumberOfRecords = n });
        }
    }
}
