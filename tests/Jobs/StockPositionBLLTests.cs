/*
 * Exercises the stock position business layer through Program.Run, which is given a class name, a
 * method name, string arguments and a login, and returns that method's result. Each test first
 * seeds masters, positions, ledger or lot rows with StockLedgerBLLTests.SetUpMasters,
 * StockReportRows helpers or plain SQL. It then makes one or two calls and checks either table
 * rows read back with TestDatabase.Rows or report JSON flattened by StockReportRows.Fields into
 * space-joined strings. Expected values are worked out by hand from the seeded rows, so changing
 * any seed changes these strings.
 */
using System;
using System.Linq;
using Evrenia.MM.Example;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class StockPositionBLLTests
    {
        /// <summary>
        /// Builds the one-element JSON array StockPositionSave takes, for OU 1 and store 1501 with
        /// the SKU id equal to the item id; the tests use post type 0 for a receipt and 1 for an
        /// issue.
        /// </summary>
        static string Position(int ItemId, int PostType, double Quantity)
        {
            return "[{\"OUId\":1,\"StoreId\":1501,\"ItemId\":" + ItemId + ",\"SKUId\":" + ItemId + ",\"StockPostType\":" + PostType + ",\"StockPositionQuantity\":" + Quantity + "}]";
        }

        [Fact]
        public void StockPositionSaveAddsAReceiptToANewPositionAndTakesOffAnIssue()
        {
            StockLedgerBLLTests.SetUpMasters();

            // Both saves pass "0" and "null" as the second and third arguments; the test at 55
            // shows "1" as the second.
            object receipt = Program.Run("StockPositionBLL", "StockPositionSave", new[] { Position(1501, 0, 10), "0", "null" }, TestDatabase.Login());
            object issue = Program.Run("StockPositionBLL", "StockPositionSave", new[] { Position(1501, 1, 4), "0", "null" }, TestDatabase.Login());

            // Each save returns boxed true, so the results are compared as objects rather than
            // cast.
            Assert.Equal(new object[] { true, true }, new[] { receipt, issue });
            // Receipt 10 minus issue 4 leaves 6, and a single row is expected, so the issue must
            // update the row the receipt created rather than add a second one.
            Assert.Equal(new[] { "1 1501 1501 1501 6" }, TestDatabase.Rows("SELECT OUID, STOREID, ITEMID, SKUID, QUANTITY FROM TSTOCKPOSITION WHERE ITEMID = 1501"));
        }

        [Fact]
        public void StockPositionSaveOfAReceiptWithRejectedQuantityCountsItOnceOnANewPosition()
        {
            StockLedgerBLLTests.SetUpMasters();

            // The Replace puts StockPositionRejectedQuantity 3 inside the object just before the
            // closing "}]".
            Program.Run("StockPositionBLL", "StockPositionSave", new[] { Position(1501, 0, 10).Replace("}]", ",\"StockPositionRejectedQuantity\":3}]"), "0", "null" }, TestDatabase.Login());

            // Quantity stays 10 and the rejected 3 sits in its own column, so the rejected amount
            // is neither subtracted nor added a second time.
            Assert.Equal(new[] { "10 3" }, TestDatabase.Rows("SELECT QUANTITY, REJECTEDQUANTITY FROM TSTOCKPOSITION WHERE ITEMID = 1501"));
        }

        [Fact]
        public void StockPositionSaveRefusesAnIssueBeyondThePosition()
        {
            StockLedgerBLLTests.SetUpMasters();
            Program.Run("StockPositionBLL", "StockPositionSave", new[] { Position(1501, 0, 6), "0", "null" }, TestDatabase.Login());

            // ThrowsAny accepts whatever exception type Program.Run surfaces, and the next line
            // reads InnerException when the error arrives wrapped.
            var error = Assert.ThrowsAny<Exception>(() => Program.Run("StockPositionBLL", "StockPositionSave", new[] { Position(1501, 1, 7), "0", "null" }, TestDatabase.Login()));

            // The message text is matched character for character, including the padding around
            // the stock figure 6 and the required 7.
            Assert.Contains("Stock Qty  is >>>   6,   Required Qty is >>>7", (error.InnerException ?? error).Message);
            // The refused issue of 7 against 6 leaves the position untouched, with no partial
            // posting.
            Assert.Equal(new[] { "6" }, TestDatabase.Rows("SELECT QUANTITY FROM TSTOCKPOSITION WHERE ITEMID = 1501"));
        }

        [Fact]
        public void StockPositionSaveOfAnEditedReceiptPutsItsQuantityOnANewPosition()
        {
            StockLedgerBLLTests.SetUpMasters();

            // With "1" as the second argument and no existing position, the receipt still ends as
            // a single row of 10.
            Program.Run("StockPositionBLL", "StockPositionSave", new[] { Position(1501, 0, 10), "1", "null" }, TestDatabase.Login());

            Assert.Equal(new[] { "10" }, TestDatabase.Rows("SELECT QUANTITY FROM TSTOCKPOSITION WHERE ITEMID = 1501"));
        }

        /// <summary>
        /// Seeds item 1501 in store 1501 (12, 2 of them reserved) and in store 1502 (3), and item
        /// 1502 in store 1501 (15). Store 1502 is deleted before it is inserted so a rerun does not
        /// collide with an earlier row.
        /// </summary>
        static void Positions()
        {
            StockLedgerBLLTests.SetUpMasters();
            TestDatabase.Execute("DELETE FROM MSTORE WHERE STOREID = 1502");
            TestDatabase.Execute("INSERT INTO MSTORE (STOREID, STORECODE, STORENAME) VALUES (1502, 'ST16', 'Yard')");
            TestDatabase.Execute("INSERT INTO TSTOCKPOSITION (OUID, STOREID, ITEMID, SKUID, QUANTITY, RESERVEDQUANTITY) VALUES (1, 1501, 1501, 1501, 12, 2), (1, 1502, 1501, 1501, 3, 0), (1, 1501, 1502, 1502, 15, 0)");
        }

        [Fact]
        public void GetItemPositionForQuantityGivesThePositionsOfTheCriteria()
        {
            Positions();

            // The criteria hold only EqualTo filters on ItemId 1501 and StoreId 1501, with no
            // period.
            string json = (string)Program.Run("StockPositionBLL", "GetItemPositionForQuantity", new[] { StockReportRows.Criteria(null, null, "ItemId", "1501", "StoreId", "1501") }, TestDatabase.Login());

            // Available 10 is quantity 12 minus reserved 2; the store 1502 row and item 1502 are
            // filtered out.
            Assert.Equal(new[] { "BOLT ST15 12 2 10" }, StockReportRows.Fields(json, "ItemCode", "StoreCode", "StockPositionQuantity", "StockPositionReservedQuantity", "StockPositionAvailableQuantity"));
        }

        [Fact]
        public void GetStockPositionItemWhereUsedGivesEveryStoreHoldingTheItem()
        {
            Positions();

            // The single argument is the item id as a string.
            string json = (string)Program.Run("StockPositionBLL", "GetStockPositionItemWhereUsed", new[] { "1501" }, TestDatabase.Login());

            // Every store holding item 1501 comes back in this order, and item 1502's position is
            // left out.
            Assert.Equal(new[] { "ST15 12", "ST16 3" }, StockReportRows.Fields(json, "StoreCode", "StockPositionQuantity"));
        }

        [Fact]
        public void GetNonMovingReportGivesTheItemsNotMovedForTheDays()
        {
            StockLedgerBLLTests.SetUpMasters();
            // Ledger takes transaction type, item, post type, quantity and cost in that order:
            // here a bolt receipt of 10 at 2 dated 100 days back. Dating from DateTime.Today keeps
            // the day counts fixed whenever the test runs.
            StockReportRows.Ledger(1, "GRN/1", DateTime.Today.AddDays(-100).ToString("yyyy-MM-dd"), 1501, 1501, 0, 10, 2);
            StockReportRows.Ledger(2, "GRN/2", DateTime.Today.AddDays(-10).ToString("yyyy-MM-dd"), 1501, 1502, 0, 5, 1);

            // NoOfDays 50 sets the threshold; the nut, last moved 10 days ago, falls inside it and
            // is excluded.
            string json = (string)Program.Run("StockPositionBLL", "GetNonMovingReport", new[] { "0", "0", "10", StockReportRows.Criteria(null, null, "NoOfDays", "50", "StoreId", "1501") }, TestDatabase.Login());

            // Bolt stock 10 at cost 2 gives value 20, and its last movement is 100 days old.
            Assert.Equal(new[] { "BOLT 10 20 100" }, StockReportRows.Fields(json, "ItemCode", "Stock", "StockValue", "LastTransactedDays"));
        }

        [Fact]
        public void GetDaySalesInventoryPositionGivesTheMonthsCostOfSalesAverageStockAndDays()
        {
            StockReportRows.Seed();

            string json = (string)Program.Run("StockPositionBLL", "GetDaySalesInventoryPosition", new[] { "0", "0", "10", StockReportRows.Criteria(new DateTime(2026, 4, 1), new DateTime(2026, 4, 30), "ItemId", "1501") }, TestDatabase.Login());

            // The figures fit this working: bolt value on 1 April is 10×2.5=25; at 30 April it is
            // 25+18−10=33; their average is 29. COGS is the sale of 4×2.5=10, and DSI is
            // 29/10×30=87. The WIP row of 99 does not enter these figures.
            Assert.Equal(new[] { "BOLT Apr-2026 30 10 29 87" }, StockReportRows.Fields(json, "Code", "SubPeriodName", "NoofDays", "COGSValue", "AvgStockValue", "DSI"));
        }

        [Fact]
        public void GetMonthWiseStockLedgerReportGivesEachMonthWithItsRates()
        {
            StockReportRows.Seed();

            string json = (string)Program.Run("StockPositionBLL", "GetMonthWiseStockLedgerReport", new[] { "0", "10", StockReportRows.Criteria(new DateTime(2026, 3, 1), new DateTime(2026, 4, 30), "ItemId", "1501") }, TestDatabase.Login());

            // April's opening 10 plus inward 6 minus outward 4 gives 12. The inward rate is
            // 18/6=3, and the closing rate is (25+18−10)/12=2.75.
            Assert.Equal(new[] { "202603 0 10 0 10 2.5 2.5", "202604 10 6 4 12 3 2.75" },
                StockReportRows.Fields(json, "DateKey", "OpeningQty", "InwardQty", "OutwardQty", "ClosingQty", "InwardRate", "ClosingRate"));
        }
        /// <summary>
        /// The colon placeholders are what ApplyStockAgeingCriteria and its Total variant fill in.
        /// No space precedes :replacestorecondition, so text put there joins straight onto "MITEM
        /// item".
        /// </summary>
        const string AgeingTemplate = "select * from TSTOCKLEDGER stkledger, MITEM item:replacestorecondition where 1=1 :replacestoretablemacthing :stkledgerreplace :criteriareplace";

        [Fact]
        public void ApplyStockAgeingCriteriaPutsTheLedgerItemAndStoreCriteriaIntoTheAgeingQuery()
        {
            // Uses In and NotIn with comma-separated values, unlike the EqualTo-only criteria that
            // StockReportRows.Criteria builds.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ItemId\",\"FieldValue\":\"1501,1502\",\"OperationType\":\"In\"},"
                + "{\"FieldName\":\"ItemCategoryId\",\"FieldValue\":\"7\",\"OperationType\":\"NotIn\"},{\"FieldName\":\"StoreId\",\"FieldValue\":\"1501\",\"OperationType\":\"In\"}]}]}";

            string sql = (string)Program.Run("StockPositionBLL", "ApplyStockAgeingCriteria", new[] { "1", AgeingTemplate, criteria }, TestDatabase.Login());

            // With category and store criteria present, the store placeholder gets extra tables
            // and the join, and the exact spacing after "and" is part of the match.
            Assert.StartsWith("select * from TSTOCKLEDGER stkledger, MITEM item,Mitemstock itemstock,MSTORE store where 1=1 and    item.ItemId=itemstock.ItemId", sql);
            Assert.Contains("and stkledger.ItemId in(1501,1502)", sql);
            Assert.Contains("not in(7)", sql);
            // No colon left means every placeholder, including those with nothing to add, has been
            // replaced.
            Assert.DoesNotContain(":", sql);
        }

        [Fact]
        public void ApplyStockAgeingCriteriaTotalPutsTheLedgerCriteriaIntoTheTotalsQuery()
        {
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ItemId\",\"FieldValue\":\"1501\",\"OperationType\":\"NotEqualTo\"}]}]}";

            string sql = (string)Program.Run("StockPositionBLL", "ApplyStockAgeingCriteriaTotal", new[] { "6", AgeingTemplate, criteria }, TestDatabase.Login());

            // A single NotEqualTo value becomes "not in(1501)", and the store placeholders vanish.
            // Exact equality makes the double space, the CRLF and the trailing space part of the
            // contract.
            Assert.Equal("select * from TSTOCKLEDGER stkledger, MITEM item where 1=1  and stkledger.ItemId not in(1501)\r\n ", sql);
        }
        [Fact]
        public void GetLotWiseStockReportGivesEachLotsStockAndValue()
        {
            StockReportRows.LotSeed();

            string json = (string)Program.Run("StockPositionBLL", "GetLotWiseStockReport", new[] { "0", "10", StockReportRows.Criteria(new DateTime(2026, 4, 1), new DateTime(2026, 4, 30), "StoreId", "1501") }, TestDatabase.Login());

            // Stock counts postings before the period too: L-A 10−4+1=7 at 2.5 gives 17.5. L-B
            // stays 5 at 3 giving 15, because the physical count of 5 (post type 3) is not added.
            // L-OUT is 2 at 10 giving 20.
            Assert.Equal(new[] { "BOLT L-A 7 2.5 17.5", "BOLT L-B 5 3 15", "NUT L-OUT 2 10 20" }, StockReportRows.Fields(json, "ItemCode", "LotNumber", "StockGoodQuantity", "PostedCost", "PostedValue"));
        }

        [Fact]
        public void GetBatchWiseRegisterReportGivesThePeriodsLotPostings()
        {
            StockReportRows.LotSeed();

            string json = (string)Program.Run("StockPositionBLL", "GetBatchWiseRegisterReport", new[] { "0", "10", StockReportRows.Criteria(new DateTime(2026, 4, 1), new DateTime(2026, 4, 30), "ItemId", "1501") }, TestDatabase.Login());

            // Only item 1501's April postings appear, in the order shown. GRN/1 of 10 March, the
            // physical count PHY/10 and the nut's PRD/7 are absent.
            Assert.Equal(new[] { "INV/3 L-A 1 4", "GRN/9 L-A 0 1", "GRN/2 L-B 0 5" }, StockReportRows.Fields(json, "StockLedgerNumber", "LotNumber", "StockPostType", "GoodQuantity"));
        }

        [Fact]
        public void GetLineWiseLotStockReportGivesEachLotLine()
        {
            StockReportRows.LotSeed();

            // Only a to date of 20 April is given, with no from date.
            string json = (string)Program.Run("StockPositionBLL", "GetLineWiseLotStockReport", new[] { "0", "10", StockReportRows.Criteria(null, new DateTime(2026, 4, 20), "StoreId", "1501") }, TestDatabase.Login());

            // By 20 April L-A holds 10−4=6, worth 6×2.5=15, and L-B holds 5×3=15. GRN/9 of 28
            // April and the nut's lot dated 21 April fall after the cutoff.
            Assert.Equal(new[] { "BOLT L-A 6 15", "BOLT L-B 5 15" }, StockReportRows.Fields(json, "ItemCode", "LotNumber", "LotGoodQuantity", "PostedValue"));
        }
        [Fact]
        public void GetOverallStockViewGivesEachPositionWithItsLots()
        {
            StockReportRows.LotSeed();
            // Positions are inserted after LotSeed so the view has both positions and lots for
            // store 1501.
            TestDatabase.Execute("INSERT INTO TSTOCKPOSITION (OUID, STOREID, ITEMID, SKUID, QUANTITY) VALUES (1, 1501, 1501, 1501, 12), (1, 1501, 1502, 1502, 15)");

            string json = (string)Program.Run("StockPositionBLL", "GetOverallStockView", new[] { "0", "10", StockReportRows.Criteria(null, null, "StoreId", "1501") }, TestDatabase.Login());

            // Each position repeats once per lot, carrying the position quantity 12 on both bolt
            // rows. The nut, not batch stock, still shows its lot.
            Assert.Equal(new[] { "BOLT Yes 12 L-A 7", "BOLT Yes 12 L-B 5", "NUT No 15 L-OUT 2" }, StockReportRows.Fields(json, "ItemCode", "IsBatchStock", "Quantity", "LotNumber", "LotGoodQuantity"));
        }

        [Fact]
        public void SavePositionStoresANewPositionWithNoQuantityYet()
        {
            StockLedgerBLLTests.SetUpMasters();

            // SavePosition takes a single JSON object rather than an array, and no StockPostType.
            object result = Program.Run("StockPositionBLL", "SavePosition", new[] { "{\"OUId\":1,\"StoreId\":1501,\"ItemId\":1502,\"SKUId\":1502,\"StockPositionQuantity\":9}" }, TestDatabase.Login());

            Assert.Equal(true, result);
            // The 9 given as quantity is not stored; the new position starts at 0.
            Assert.Equal(new[] { "1 1501 1502 0" }, TestDatabase.Rows("SELECT OUID, STOREID, SKUID, QUANTITY FROM TSTOCKPOSITION WHERE ITEMID = 1502"));
        }

        [Fact]
        public void GetLocationandNONLocationStockReportSplitsEachPositionOverTheBinsOfItsStore()
        {
            StockLedgerBLLTests.SetUpMasters();
            // Rows are deleted bin ledger first, then bins, then warehouses, child before parent,
            // so reruns start clean.
            TestDatabase.Execute("DELETE FROM TBINLEDGER WHERE BINID IN (1577, 1578, 1579)");
            TestDatabase.Execute("DELETE FROM MBIN WHERE BINID IN (1577, 1578, 1579)");
            TestDatabase.Execute("DELETE FROM MWAREHOUSE WHERE WAREHOUSEID IN (1577, 1578)");
            // Warehouse 1578 belongs to store 1578, so its bin B-01 lies outside store 1501.
            TestDatabase.Execute("INSERT INTO MWAREHOUSE (WAREHOUSEID, WAREHOUSECODE, WAREHOUSENAME, STOREID) VALUES (1577, 'WH77', 'Rack hall', 1501), (1578, 'WH78', 'Other hall', 1578)");
            TestDatabase.Execute("INSERT INTO MBIN (BINID, BINNUMBER, WAREHOUSEID) VALUES (1577, 'A-01', 1577), (1578, 'A-02', 1577), (1579, 'B-01', 1578)");
            TestDatabase.Execute("INSERT INTO TSTOCKPOSITION (OUID, STOREID, ITEMID, SKUID, QUANTITY, REJECTEDQUANTITY) VALUES (1, 1501, 1501, 1501, 12, 1), (1, 1501, 1502, 1502, 15, 0)");
            // Bolts: 8 put into A-01 and 2 taken out, 3 into A-02, and 5 into a bin of another store.
            TestDatabase.Execute("INSERT INTO TBINLEDGER (OUID, ITEMID, SKUID, BINID, STOCKPOSTTYPE, QUANTITY, GOODQUANTITY) VALUES "
                + "(1, 1501, 1501, 1577, 0, 8, 8), (1, 1501, 1501, 1577, 1, 2, 2), (1, 1501, 1501, 1578, 0, 3, 3), (1, 1501, 1501, 1579, 0, 5, 5)");

            string json = (string)Program.Run("StockPositionBLL", "GetLocationandNONLocationStockReport", new[] { "0", "10", StockReportRows.Criteria(null, null, "StoreId", "1501") }, TestDatabase.Login());

            // The bolt's Quantity 13 is good 12 plus rejected 1. A-01 holds 8−2=6, A-02 holds 3,
            // and B-01's 5 is left out. The nut has no bin rows, so it appears once with an empty
            // bin number (hence the double space) and 0.
            Assert.Equal(new[] { "BOLT ST15 13 12 A-01 6", "BOLT ST15 13 12 A-02 3", "NUT ST15 15 15  0" },
                StockReportRows.Fields(json, "ItemCode", "StoreCode", "Quantity", "GoodQuantity", "BINNumber", "BINQuantity"));
        }
    }
}
