/*
 * Drives the stock ledger operations through Program.Run against a shared database. Each test
 * first sets up master rows with fixed ids (store, items, SKUs, transaction types, bins, lots),
 * then either posts ledger lines built as JSON or reads a report whose JSON rows are flattened by
 * StockReportRows.Fields and compared with expected text. The posting tests check TSTOCKLEDGER,
 * TSTOCKPOSITION and related tables afterwards. The report tests share the rows from
 * StockReportRows.Seed or LotSeed and the period fields April1 and April30, so their expected
 * figures add up across tests: for BOLT, opening 10, then 6 in and 4 out, gives a closing of 12.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.Stock;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class StockLedgerBLLTests
    {
        /// <summary>
        /// This criteria JSON selects item 1501 with EqualTo, the same shape of criteria the report
        /// tests build through StockReportRows.Criteria.
        /// </summary>
        internal const string ItemCriteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ItemId\",\"FieldValue\":\"1501\",\"OperationType\":\"EqualTo\"}]}]}";

        /// <summary>
        /// OU 1 (the login's), store 1501, items 1501 (bolt) and 1502 (nut) with their SKUs, and
        /// the transaction types 1501 (receipt, class post type 0) and 1502 (issue, class post type 1).
        /// The stock rows of the two items are removed.
        /// </summary>
        internal static void SetUpMasters()
        {
            // Only the rows of items 1501 and 1502 are removed, so rows of other tests stay and
            // the stock of these items starts at zero.
            TestDatabase.Execute("DELETE FROM TSTOCKLEDGER WHERE ITEMID IN (1501, 1502)");
            TestDatabase.Execute("DELETE FROM TSTOCKPOSITION WHERE ITEMID IN (1501, 1502)");
            // The saves number their rows from MAUTONUMBER, which other tests may have cleared while
            // rows numbered before stay: the numbers start above the rows there are.
            TestDatabase.Execute("INSERT INTO MAUTONUMBER (KEYNAME, LASTNUMBER) SELECT 'STOCKLEDGER', GREATEST(MAX(STOCKLEDGERID), 0) FROM TSTOCKLEDGER WHERE STOCKLEDGERID < 1000000000 "
                + "ON CONFLICT (KEYNAME) DO UPDATE SET LASTNUMBER = GREATEST(MAUTONUMBER.LASTNUMBER, EXCLUDED.LASTNUMBER)");
            // GREATEST(MAX(...), 0) gives 0 on an empty table, because PostgreSQL's GREATEST
            // ignores the NULL from MAX. On conflict the larger counter is kept, so an existing
            // LASTNUMBER of 50 with a table maximum of 30 stays 50. Ids from 1000000000 up are
            // left out of the maximum.
            TestDatabase.Execute("INSERT INTO MAUTONUMBER (KEYNAME, LASTNUMBER) SELECT 'STOCKPOSITION', GREATEST(MAX(STOCKPOSITIONID), 0) FROM TSTOCKPOSITION WHERE STOCKPOSITIONID < 1000000000 "
                + "ON CONFLICT (KEYNAME) DO UPDATE SET LASTNUMBER = GREATEST(MAUTONUMBER.LASTNUMBER, EXCLUDED.LASTNUMBER)");
            // DO NOTHING leaves an existing OU 1 as it is, so this setup can run repeatedly
            // without a key error.
            TestDatabase.Execute("INSERT INTO MORGANIZATIONUNIT (OUID, ORGANIZATIONUNITCODE, ORGANIZATIONUNITNAME) VALUES (1, 'OU1', 'Main') ON CONFLICT (OUID) DO NOTHING");
            // Each master is deleted and inserted again, so values changed by an earlier test,
            // such as the flags updated in some tests, return to these settings.
            TestDatabase.Execute("DELETE FROM MSTORE WHERE STOREID = 1501");
            TestDatabase.Execute("INSERT INTO MSTORE (STOREID, STORECODE, STORENAME) VALUES (1501, 'ST15', 'Main stores')");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID IN (1501, 1502)");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (1501, 'BOLT', 'Bolt'), (1502, 'NUT', 'Nut')");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID IN (1501, 1502)");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME) VALUES (1501, 'BOLT-S', 'Bolt std'), (1502, 'NUT-S', 'Nut std')");
            // Types go before the classes they name, and below the classes are inserted before the
            // types that name them.
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID IN (1501, 1502)");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONCLASS WHERE BIZTRANSACTIONCLASSID IN (1501, 1502)");
            // Class 1501 has post type 0 and class 1502 has post type 1; both start with
            // ISWIPPOSTING 1, which one test turns off.
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONCLASS (BIZTRANSACTIONCLASSID, BIZTRANSACTIONCLASSCODE, STOCKPOSTTYPE, ISWIPPOSTING) VALUES (1501, 'GRN', 0, 1), (1502, 'ISS', 1, 1)");
            // Both types are in OU 1 with ISSUETYPE 2; tests that need other settings update these
            // rows after this setup.
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID, ISSUETYPE) VALUES (1501, 'GRN', 'Receipt', 1501, 1, 1, 2), (1502, 'ISS', 'Issue', 1502, 1, 1, 2)");
        }

        /// <summary>A ledger line of item 1501 in store 1501 as a document hands it on.</summary>
        internal static string Line(string Number, string Date, int TypeId, int ObjectId, int PostType, double Quantity, double Rate, int ItemId = 1501)
        {
            // Every quantity field gets the same Quantity, the SKU follows the item, and
            // PostedValue is Rate × Quantity, so 10 at rate 2 posts 20. Ids not in play are -1.
            return JsonConvert.SerializeObject(new StockLedgerDTO
            {
                StockLedgerStockLedgerNumber = Number, StockLedgerStockLedgerDate = System.DateTime.Parse(Date), StockLedgerReferenceNumber = Number,
                StockLedgerReferenceDate = System.DateTime.Parse(Date), OUId = 1, BizTransactionTypeId = TypeId, ObjectTypeId = -1899997952,
                StockLedgerObjectId = ObjectId, StoreId = 1501, ItemId = ItemId, SKUId = ItemId, StockLedgerStockPostType = (byte)PostType,
                StockLedgerDeliveryType = 1, StockLedgerTransactionQuantity = Quantity, StockLedgerQuantity = Quantity, StockLedgerGoodQuantity = Quantity,
                StockLedgerActualQuantity = Quantity, StockLedgerTransactionActualQuantity = Quantity, StockLedgerConversionFactor = 1,
                StockLedgerRate = Rate, StockLedgerPostedCost = Rate, StockLedgerPostedValue = Rate * Quantity, CurrencyId = -1, UOMId = -1,
                TransactionUOMId = -1, RatePerUOMId = -1, PartyBranchId = -1, WorkCenterId = -1, AllocationId = -1, PackId = -1, IndentDetailId = -1,
                ObjectDetailTypeId = -1, StockLedgerObjectDetailId = -1
            });
        }

        [Fact]
        public void StockLedgerSaveByTransactionTypeStoresTheReceiptAndTheIssue()
        {
            // The save takes the transaction type id first, then a JSON array of lines, then
            // false.
            SetUpMasters();

            object receipt = Program.Run("StockLedgerBLL", "StockLedgerSave", new[] { "1501", "[" + Line("GRN/1", "2026-04-01", 1501, 11, 0, 10, 2) + "]", "false" }, TestDatabase.Login());
            object issue = Program.Run("StockLedgerBLL", "StockLedgerSave", new[] { "1502", "[" + Line("ISS/1", "2026-04-02", 1502, 12, 1, 4, 2) + "]", "false" }, TestDatabase.Login());

            // Both saves return true, as boxed objects.
            Assert.Equal(new object[] { true, true }, new[] { receipt, issue });
            // The receipt of 10 at 2 stores 20 and the issue of 4 at 2 stores 8, each with the
            // number, date, type, object and post type of its line.
            Assert.Equal(new[] { "GRN/1 2026-04-01 1501 11 0 10 20", "ISS/1 2026-04-02 1502 12 1 4 8" },
                TestDatabase.Rows("SELECT STOCKLEDGERNUMBER, to_char(STOCKLEDGERDATE, 'YYYY-MM-DD'), BIZTRANSACTIONTYPEID, OBJECTID, STOCKPOSTTYPE, GOODQUANTITY, POSTEDVALUE FROM TSTOCKLEDGER WHERE ITEMID = 1501 ORDER BY STOCKLEDGERDATE"));
        }

        [Fact]
        public void StockLedgerSaveByTransactionTypeRefusesAnIssueBeyondTheStock()
        {
            SetUpMasters();
            // The receipt puts 10 bolts in stock before the issue is tried.
            Program.Run("StockLedgerBLL", "StockLedgerSave", new[] { "1501", "[" + Line("GRN/1", "2026-04-01", 1501, 11, 0, 10, 2) + "]", "false" }, TestDatabase.Login());

            // The issue asks for 40 of the 10 in stock; the error may come wrapped, so the message
            // is read from the inner exception when there is one.
            var error = Assert.ThrowsAny<System.Exception>(() => Program.Run("StockLedgerBLL", "StockLedgerSave", new[] { "1502", "[" + Line("ISS/1", "2026-04-02", 1502, 12, 1, 40, 2) + "]", "false" }, TestDatabase.Login()));

            Assert.Contains("goodquantity is 10", (error.InnerException ?? error).Message);
            // Only the receipt remains, so the refused issue leaves no ledger row.
            Assert.Equal(new[] { "GRN/1" }, TestDatabase.Rows("SELECT STOCKLEDGERNUMBER FROM TSTOCKLEDGER WHERE ITEMID = 1501"));
        }

        [Fact]
        public void StockLedgerSaveByTransactionTypeChecksTheStockOfAnIssueAfterAnExpiryLine()
        {
            SetUpMasters();
            // Type 1502 gets STOCKCHECKTYPE 1, the setting under which this test tries the issue
            // after an expiry line.
            TestDatabase.Execute("UPDATE MBIZTRANSACTIONTYPE SET STOCKCHECKTYPE = 1 WHERE BIZTRANSACTIONTYPEID = 1502");
            Program.Run("StockLedgerBLL", "StockLedgerSave", new[] { "1501", "[" + Line("GRN/1", "2026-04-01", 1501, 11, 0, 10, 2) + "]", "false" }, TestDatabase.Login());
            // The line is for item 1502, and its delivery type is changed in the serialised text.
            // The Replace needs the exact text "StockLedgerDeliveryType":1 followed by a comma; if
            // that text is absent, the line keeps type 1.
            string expiry = Line("ISS/1", "2026-04-02", 1502, 12, 1, 1, 2, 1502).Replace("\"StockLedgerDeliveryType\":1,", "\"StockLedgerDeliveryType\":21,");

            // The expiry line comes first in the array, and the 40-bolt issue after it must still
            // be checked against the 10 in stock.
            var error = Assert.ThrowsAny<System.Exception>(() => Program.Run("StockLedgerBLL", "StockLedgerSave", new[] { "1502", "[" + expiry + "," + Line("ISS/1", "2026-04-02", 1502, 12, 1, 40, 2) + "]", "false" }, TestDatabase.Login()));

            Assert.Contains("goodquantity is 10", (error.InnerException ?? error).Message);
        }

        [Fact]
        public void StockLedgerSaveOfALineListStoresEachLineUnderItsOwnNumber()
        {
            SetUpMasters();
            // There are two lines under one number and object 17: 5 bolts at 3 and 2 nuts at 1.5.
            string lines = "[" + Line("GRN/7", "2026-04-03", 1501, 17, 0, 5, 3) + "," + Line("GRN/7", "2026-04-03", 1501, 17, 0, 2, 1.5, 1502) + "]";

            // In this call the line list comes first, followed by five more arguments.
            object result = Program.Run("StockLedgerBLL", "StockLedgerSave", new[] { lines, "0", "2", "1", "2", "null" }, TestDatabase.Login());

            Assert.Equal(true, result);
            // Each line gets its own value: 5 × 3 = 15 and 2 × 1.5 = 3.
            Assert.Equal(new[] { "1501 5 15", "1502 2 3" }, TestDatabase.Rows("SELECT ITEMID, GOODQUANTITY, POSTEDVALUE FROM TSTOCKLEDGER WHERE OBJECTID = 17 ORDER BY ITEMID"));
            // The two ids of object 17 must be consecutive, and the higher one must equal the
            // STOCKLEDGER counter, so each line took the next number and the counter was advanced
            // past both.
            Assert.Equal(new[] { "true" }, TestDatabase.Rows("SELECT MAX(STOCKLEDGERID) = (SELECT LASTNUMBER FROM MAUTONUMBER WHERE KEYNAME = 'STOCKLEDGER') AND MAX(STOCKLEDGERID) - MIN(STOCKLEDGERID) = 1 FROM TSTOCKLEDGER WHERE OBJECTID = 17").Select(r => r.ToLowerInvariant()));
        }

        [Fact]
        public void StockLedgerAndPositionSaveStoresTheLedgerAndANewPosition()
        {
            SetUpMasters();
            // The items use the ItemList field names rather than the ledger DTO's names: 7 of item
            // 1501 at rate 4 in store 1501.
            string items = "[{\"ItemListStockNumber\":\"GRN/9\",\"ItemListForStockDate\":\"2026-04-05\",\"ItemListStockReferenceNumber\":\"GRN/9\",\"ItemListStockReferenceDate\":\"2026-04-05\","
                + "\"StoreId\":1501,\"ObjectTypeId\":-1899997952,\"ItemListStockObjectId\":19,\"OUId\":1,\"BizTransactionTypeId\":1501,\"PartyBranchId\":-1,"
                + "\"ItemListStockTransactionQuantity\":7,\"ItemListStockTransactionActualQuantity\":7,\"ItemListStockConversionFactor\":1,\"ItemListStockQuantity\":7,"
                + "\"UOMId\":-1,\"CurrencyId\":-1,\"PackId\":-1,\"ItemId\":1501,\"SKUId\":1501,\"ItemListStockRate\":4,\"RatePerUOMId\":-1,"
                + "\"ItemListStockGoodQuantity\":7,\"ItemListStockActualQuantity\":7,\"ItemListStockType\":1}]";

            object result = Program.Run("StockLedgerBLL", "StockLedgerAndPositionSave", new[] { "1501", items }, TestDatabase.Login());

            Assert.Equal(true, result);
            // The receipt is stored with post type 0, taken from class 1501, though the item JSON
            // names no post type.
            Assert.Equal(new[] { "GRN/9 19 0 7 4" }, TestDatabase.Rows("SELECT STOCKLEDGERNUMBER, OBJECTID, STOCKPOSTTYPE, GOODQUANTITY, RATE FROM TSTOCKLEDGER WHERE ITEMID = 1501"));
            // No position existed for the item after SetUpMasters, so a new position row of 7 is
            // created.
            Assert.Equal(new[] { "1 1501 1501 1501 7" }, TestDatabase.Rows("SELECT OUID, STOREID, ITEMID, SKUID, QUANTITY FROM TSTOCKPOSITION WHERE ITEMID = 1501"));
        }
        [Fact]
        public void StockLedgerAndPositionSaveOfANonWipReceiptAddsEachItemToItsOwnPosition()
        {
            SetUpMasters();
            // Class 1501 is switched to non-WIP posting and type 1501 to ISSUETYPE 1 for this test
            // only; SetUpMasters restores both.
            TestDatabase.Execute("UPDATE MBIZTRANSACTIONCLASS SET ISWIPPOSTING = 0 WHERE BIZTRANSACTIONCLASSID = 1501");
            TestDatabase.Execute("UPDATE MBIZTRANSACTIONTYPE SET ISSUETYPE = 1 WHERE BIZTRANSACTIONTYPEID = 1501");
            // An existing position of 10 bolts receives this receipt.
            TestDatabase.Execute("INSERT INTO TSTOCKPOSITION (OUID, STOREID, ITEMID, SKUID, QUANTITY) VALUES (1, 1501, 1501, 1501, 10)");
            // This item JSON carries only good and actual quantities, with no transaction
            // quantity, rate or conversion factor.
            System.Func<int, int, string> item = (Id, Quantity) => "{\"ItemListStockNumber\":\"GRN/9\",\"ItemListForStockDate\":\"2026-04-05\",\"ItemListStockReferenceNumber\":\"GRN/9\",\"ItemListStockReferenceDate\":\"2026-04-05\","
                + "\"StoreId\":1501,\"ObjectTypeId\":-1899997952,\"ItemListStockObjectId\":19,\"OUId\":1,\"BizTransactionTypeId\":1501,\"PartyBranchId\":-1,\"UOMId\":-1,\"CurrencyId\":-1,\"PackId\":-1,"
                + "\"ItemId\":" + Id + ",\"SKUId\":" + Id + ",\"RatePerUOMId\":-1,\"ItemListStockGoodQuantity\":" + Quantity + ",\"ItemListStockActualQuantity\":" + Quantity + ",\"ItemListStockType\":1}";
            string items = "[" + item(1501, 3) + "," + item(1502, 4) + "]";

            object result = Program.Run("StockLedgerBLL", "StockLedgerAndPositionSave", new[] { "1501", items }, TestDatabase.Login());

            Assert.Equal(true, result);
            Assert.Equal(new[] { "1501 3", "1502 4" }, TestDatabase.Rows("SELECT ITEMID, GOODQUANTITY FROM TSTOCKLEDGER WHERE OBJECTID = 19 AND ITEMID IN (1501, 1502) ORDER BY ITEMID"));
            // The bolt position grows from 10 to 10 + 3 = 13, and the nut, which had no position,
            // gets a new row of 4.
            Assert.Equal(new[] { "1501 13", "1502 4" }, TestDatabase.Rows("SELECT ITEMID, QUANTITY FROM TSTOCKPOSITION WHERE ITEMID IN (1501, 1502) ORDER BY ITEMID"));
        }
        /// <summary>
        /// These are the period bounds of most report criteria below; the posting dates the reports
        /// read lie inside them or before them.
        /// </summary>
        static readonly System.DateTime April1 = new System.DateTime(2026, 4, 1), April30 = new System.DateTime(2026, 4, 30);

        [Fact]
        public void StockDeleteRemovesTheLedgerRowsOfTheDocumentOnly()
        {
            StockReportRows.Seed();

            // The arguments are the store, the object type and object 2; only the ledger rows of
            // object 2 go.
            object result = Program.Run("StockLedgerBLL", "StockDelete", new[] { "1501", "-1899997952", "2" }, TestDatabase.Login());

            Assert.Equal(true, result);
            // The objects 1, 3, 4, 5 and 6 of the seeded rows stay.
            Assert.Equal(new[] { "1", "3", "4", "5", "6" }, TestDatabase.Rows("SELECT OBJECTID FROM TSTOCKLEDGER WHERE ITEMID IN (1501, 1502) ORDER BY OBJECTID"));
        }

        [Fact]
        public void GetItemStockLedgerGivesThePeriodsPostingsWithTheRunningBalanceFromTheFirstPosting()
        {
            StockReportRows.Seed();

            // The page is given by 0 and 10, followed by the criteria for item 1501 over the
            // period.
            string json = (string)Program.Run("StockLedgerBLL", "GetItemStockLedger", new[] { "0", "10", StockReportRows.Criteria(April1, April30, "ItemId", "1501") }, TestDatabase.Login());

            // The running balance starts from the stock before the period: 10 + 6 = 16 after GRN/2
            // and 16 - 4 = 12 after INV/3, with values 25 + 18 = 43 and 43 - 10 = 33.
            Assert.Equal(new[] { "GRN/2 2026-04-05 6 0 16 43", "INV/3 2026-04-20 0 4 12 33" },
                StockReportRows.Fields(json, "StockLedgerNumber", "StockLedgerDate", "InwardGoodQuantity", "OutwardGoodQuantity", "RunningClosing", "ClosingPostedValue"));
        }

        [Fact]
        public void GetStockLedgerSummaryGivesOpeningInwardOutwardAndClosingByItemWithTotals()
        {
            StockReportRows.Seed();

            string json = (string)Program.Run("StockLedgerBLL", "GetStockLedgerSummary", new[] { "0", "0", "10", StockReportRows.Criteria(April1, April30, "StoreId", "1501") }, TestDatabase.Login());

            // Each item's closing is opening + inward - outward: BOLT 10 + 6 - 4 = 12 and 25 + 18
            // - 10 = 33, NUT 0 + 20 - 5 = 15. The totals 27 and 48 add both items to every row.
            Assert.Equal(new[] { "BOLT 10 25 6 18 4 10 12 33 27 48", "NUT 0 0 20 20 5 5 15 15 27 48" },
                StockReportRows.Fields(json, "Code", "OpeningStock", "OpeningValue", "InwardQuantity", "InwardPostedValue", "OutwardQuantity", "OutwardPostedValue", "ClosingStock", "ClosingValue", "TotalClosingStock", "TotalClosingValue"));
            // With an extra true argument the same call returns the row count, 2, instead of the
            // rows.
            Assert.Equal("2", (string)Program.Run("StockLedgerBLL", "GetStockLedgerSummary", new[] { "0", "0", "10", StockReportRows.Criteria(April1, April30, "StoreId", "1501"), "true" }, TestDatabase.Login()));
        }

        [Fact]
        public void GetStockValuationGivesThePeriodsPostingsWithTheirCostAndValue()
        {
            StockReportRows.Seed();

            string json = (string)Program.Run("StockLedgerBLL", "GetStockValuation", new[] { "0", "10", StockReportRows.Criteria(April1, April30, "StoreId", "1501") }, TestDatabase.Login());

            // Each posting's value is its quantity × its cost: 6 × 3 = 18 and 4 × 2.5 = 10. InOut
            // shows 0 on receipts and 1 on issues.
            Assert.Equal(new[] { "BOLT GRN/2 0 6 3 18", "BOLT INV/3 1 4 2.5 10", "NUT GRN/5 0 20 1 20", "NUT INV/6 1 5 1 5" },
                StockReportRows.Fields(json, "ItemCode", "Number", "InOut", "GoodQuantity", "PostedCost", "PostedValue"));
        }

        [Fact]
        public void GetABCStockLedgerReportRanksTheSalesByAmountIntoClasses()
        {
            StockReportRows.Seed();

            string json = (string)Program.Run("StockLedgerBLL", "GetABCStockLedgerReport", new[] { "0", "10", StockReportRows.Criteria(April1, April30, "StoreId", "1501") }, TestDatabase.Login());

            // The sales amounts 10 and 5 add up to the total of 15, and the larger amount gets
            // class A and the smaller class C.
            Assert.Equal(new[] { "BOLT 4 10 A 15", "NUT 5 5 C 15" }, StockReportRows.Fields(json, "ItemCode", "Salesqty", "SalesAmount", "ClassSection", "TotalSalesAmount"));
        }

        [Fact]
        public void GetStockLedgerAbstractPeriodicGivesEachMonthOfTheItem()
        {
            StockReportRows.Seed();

            // The period starts a month before April1, so March appears as its own row.
            string json = (string)Program.Run("StockLedgerBLL", "GetStockLedgerAbstractPeriodic", new[] { "0", "10", StockReportRows.Criteria(new System.DateTime(2026, 3, 1), April30, "ItemId", "1501") }, TestDatabase.Login());

            // March's closing of 10 with value 25 becomes April's opening: 10 + 6 - 4 = 12.
            Assert.Equal(new[] { "Mar-2026 0 10 0 10 25", "Apr-2026 10 6 4 12 33" },
                StockReportRows.Fields(json, "SubPeriodName", "OpeningStock", "InwardQuantity", "OutwardQuantity", "ClosingStock", "ClosingValue"));
        }

        [Fact]
        public void GetDayWiseItemStockLedgerGivesTheDayWithItsSales()
        {
            StockReportRows.Seed();
            System.DateTime day = new System.DateTime(2026, 4, 20);

            // The criteria select a single day, the day of the BOLT issue INV/3.
            string json = (string)Program.Run("StockLedgerBLL", "GetDayWiseItemStockLedger", new[] { "0", "0", "0", "10", StockReportRows.Criteria(day, day, "StoreId", "1501") }, TestDatabase.Login());

            // BOLT opens that day at 16 and sells 4, closing at 12. NUT has no movement that day,
            // so it opens and closes at 20 with 0 sales.
            Assert.Equal(new[] { "BOLT 2026-04-20 16 0 4 12 4", "NUT 2026-04-20 20 0 0 20 0" },
                StockReportRows.Fields(json, "Code", "SubPeriodFromDate", "OpeningStock", "InwardQuantity", "OutwardQuantity", "ClosingStock", "Sales"));
        }

        [Fact]
        public void GetDimensionWiseStockSummaryGroupsByTheStore()
        {
            StockReportRows.Seed();

            // The first argument 7 gives rows keyed by the store code ST15, as the test name and
            // the expected rows show.
            string json = (string)Program.Run("StockLedgerBLL", "GetDimensionWiseStockSummary", new[] { "7", "0", "10", StockReportRows.Criteria(April1, April30, "StoreId", "1501") }, TestDatabase.Login());

            // The store totals are opening 10, inward 6 + 20 = 26 and outward 9, so the closing is
            // 10 + 26 - 9 = 27. No transfers are seeded.
            Assert.Equal(new[] { "ST15 10 26 27 0 0" }, StockReportRows.Fields(json, "DimensionCode", "OpeningStock", "InwardQuantity", "ClosingStock", "TransferIn", "TransferOut"));
        }

        [Fact]
        public void GetStockWithLoosePackReportSplitsTheStockIntoPacksAndLoose()
        {
            StockReportRows.Seed();
            TestDatabase.Execute("DELETE FROM TPACKDETAIL WHERE ITEMID IN (1501, 1502)");
            // Five bolts are recorded as packed in store 1501.
            TestDatabase.Execute("INSERT INTO TPACKDETAIL (PACKDETAILID, ITEMID, SKUID, STOREID, OUID, STOCKPOSTTYPE, GOODQUANTITY) VALUES (1501, 1501, 1501, 1501, 1, 0, 5)");

            // The criteria have null dates, giving the stock without a period.
            string json = (string)Program.Run("StockLedgerBLL", "GetStockWithLoosePackReport", new[] { "0", "10", StockReportRows.Criteria(null, null, "StoreId", "1501") }, TestDatabase.Login());

            // Loose stock is stock less packs: BOLT 12 - 5 = 7, and NUT, with no pack, keeps all
            // 15 loose.
            Assert.Equal(new[] { "ST15 BOLT 12 5 7", "ST15 NUT 15 0 15" }, StockReportRows.Fields(json, "Code", "ItemCode", "StockQuantity", "PackQuantity", "LooseQuantity"));
        }
        [Fact]
        public void GetBatchWiseStockLedgerReportGivesEachLotsMovementAtItsCost()
        {
            StockReportRows.LotSeed();

            string json = (string)Program.Run("StockLedgerBLL", "GetBatchWiseStockLedgerReport", new[] { "0", "10", StockReportRows.Criteria(April1, April30, "StoreId", "1501") }, TestDatabase.Login());

            // For each lot, closing is opening + in - out, e.g. L-A 10 + 1 - 4 = 7. ClosingValue
            // and MRPRate are per lot.
            Assert.Equal(new[] { "BOLT L-A 10 1 4 7 17.5 5", "BOLT L-B 0 5 0 5 15 6", "NUT L-OUT 0 2 0 2 20 20" },
                StockReportRows.Fields(json, "ItemCode", "LotNumber", "OpeningStock", "InwardQuantity", "OutwardQuantity", "ClosingStock", "ClosingValue", "MRPRate"));
        }

        [Fact]
        public void GetLOTAndItemWiseLotBasedSummaryReportGivesLotsOrItems()
        {
            StockReportRows.LotSeed();
            string criteria = StockReportRows.Criteria(April1, April30, "StoreId", "1501");

            // A first argument of 1 gives one row per lot, and 0 gives one row per item.
            string byLot = (string)Program.Run("StockLedgerBLL", "GetLOTAndItemWiseLotBasedSummaryReport", new[] { "1", "0", "10", criteria }, TestDatabase.Login());
            string byItem = (string)Program.Run("StockLedgerBLL", "GetLOTAndItemWiseLotBasedSummaryReport", new[] { "0", "0", "10", criteria }, TestDatabase.Login());

            Assert.Equal(new[] { "BOLT L-A 10 1 4 7 17.5", "BOLT L-B 0 5 0 5 15", "NUT L-OUT 0 2 0 2 20" },
                StockReportRows.Fields(byLot, "ItemCode", "LotNumber", "OpeningQty", "InwardQty", "OutwardQty", "ClosingQty", "ClosingValue"));
            // The item rows add up their lots: BOLT in 1 + 5 = 6 and closing value 17.5 + 15 =
            // 32.5.
            Assert.Equal(new[] { "BOLT 10 6 4 12 32.5", "NUT 0 2 0 2 20" }, StockReportRows.Fields(byItem, "ItemCode", "OpeningQty", "InwardQty", "OutwardQty", "ClosingQty", "ClosingValue"));
        }

        [Fact]
        public void GetLotWisePhysicalVsActualSetsTheBookStockAgainstThePeriodsCount()
        {
            StockReportRows.LotSeed();

            string json = (string)Program.Run("StockLedgerBLL", "GetLotWisePhysicalVsActual", new[] { "0", "10", StockReportRows.Criteria(April1, April30, "StoreId", "1501") }, TestDatabase.Login());

            // MisMatch is Yes where the lot quantity differs from the physical count (7 against 0)
            // and No where they agree (5 against 5). StockQuantity is the item's total of 12 on
            // both BOLT rows.
            Assert.Equal(new[] { "BOLT L-A 7 0 12 Yes", "BOLT L-B 5 5 12 No", "NUT L-OUT 2 0 2 Yes" },
                StockReportRows.Fields(json, "ItemCode", "LotNumber", "LotQuantity", "PhysicalQty", "StockQuantity", "MisMatch"));
        }

        [Fact]
        public void GetLotBreakUpCostReportSetsTheInputLotAgainstTheOutputLot()
        {
            StockReportRows.LotSeed();

            string json = (string)Program.Run("StockLedgerBLL", "GetLotBreakUpCostReport", new[] { "0", "10", StockReportRows.Criteria(April1, April30, "StoreId", "1501") }, TestDatabase.Login());

            // Four of input lot L-A at 2.5 (value 10) stand against 2 of output lot L-OUT at 10
            // (value 20).
            Assert.Equal(new[] { "L-OUT L-A 4 2.5 10 2 10 20" }, StockReportRows.Fields(json, "OutputLot", "InputLot", "InputLotQty", "InputCost", "InputValue", "OutputQty", "OutputCost", "OutputValue"));
        }

        [Fact]
        public void GetLOTMandrelReportGivesTheIssueWithItsReturn()
        {
            StockReportRows.LotSeed();

            string json = (string)Program.Run("StockLedgerBLL", "GetLOTMandrelReport", new[] { "0", "0", "10", StockReportRows.Criteria(April1, April30, "StoreId", "1501") }, TestDatabase.Login());

            // Issue INV/3 of 4 from lot L-A is matched with its return GRN/9 of 1, counted once.
            Assert.Equal(new[] { "INV/3 L-A 4 GRN/9 1 1" }, StockReportRows.Fields(json, "StockLedgerNumber", "LotNumber", "Quantity", "IssueReturnNumber", "ReturnGoodQuantity", "NumberOfTimes"));
        }

        [Fact]
        public void GetLotAndStockMismatchReportGivesTheLedgerRowWhoseLotsDiffer()
        {
            StockReportRows.LotSeed();

            string json = (string)Program.Run("StockLedgerBLL", "GetLotAndStockMismatchReport", new[] { "0", "10", StockReportRows.Criteria(April1, April30, "StoreId", "1501") }, TestDatabase.Login());

            // The ledger row GRN/2 holds 6 but its lots hold 5, so it is listed with the nature
            // "Lot less than stock".
            Assert.Equal(new[] { "GRN/2 BOLT 6 5 Lot less than stock" }, StockReportRows.Fields(json, "StockLedgerNumber", "ItemCode", "ActualQty", "LotQty", "Nature"));
        }

        [Fact]
        public void GetStockLedgerWithLotandPackGivesTheLedgerRowsWithTheirLots()
        {
            StockReportRows.LotSeed();

            string json = (string)Program.Run("StockLedgerBLL", "GetStockLedgerWithLotandPack", new[] { "1", "0", "10", StockReportRows.Criteria(April1, April30, "StoreId", "1501") }, TestDatabase.Login());

            // Each ledger row is paired with its lot and the running closing of the item: 16 after
            // GRN/2 and 12 after INV/3.
            Assert.Equal(new[] { "GRN/2 L-B 5 3 15 16", "INV/3 L-A 4 2.5 10 12" }, StockReportRows.Fields(json, "StockLedgerNumber", "LotNumber", "LotQuantity", "LotCost", "LotValue", "RunningClosing"));
        }
        [Fact]
        public void GetPhysicalvsActualStockSetsTheBookStockAgainstThePeriodsPhysicalCount()
        {
            StockReportRows.Seed();
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 1504");
            // Type 1504 is the type of the count document PHY/1 below.
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (1504, 'PHY', 'Physical stock', -1399999824, 1, 1)");
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTID = 1599");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID = 1599");
            // The count document is dated inside the period, for store 1501.
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, DOCUMENTNUMBER, DOCUMENTDATE, BIZTRANSACTIONTYPEID, OUID, STOREID) VALUES (1599, 'PHY/1', '2026-04-29', 1504, 1, 1501)");
            // The count finds 11 bolts valued at 30 and has no line for NUT.
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, ITEMID, SKUID, GOODQUANTITY, ITEMBASICVALUE) VALUES (15991, 1599, 1501, 1501, 11, 30)");

            string json = (string)Program.Run("StockLedgerBLL", "GetPhysicalvsActualStock", new[] { "0", "10", StockReportRows.Criteria(April1, April30, "StoreId", "1501") }, TestDatabase.Login());

            // Difference is physical minus book: BOLT 11 - 12 = -1 and 30 - 33 = -3. NUT, with no
            // count line, gets 0 - 15 = -15 and a null document number.
            Assert.Equal(new[] { "BOLT 12 11 -1 33 30 -3 PHY/1", "NUT 15 0 -15 15 0 -15 null" },
                StockReportRows.Fields(json, "ItemCode", "StockGoodQuantity", "PhysicalStockGoodQuantity", "Difference", "StockPostedValue", "PhysicalStockValue", "DifferenceValue", "DocumentNumber"));
        }
        [Fact]
        public void GetStockLedgerLevel2GivesTheValuesByOUAndItem()
        {
            StockReportRows.Seed();

            string json = (string)Program.Run("StockLedgerBLL", "GetStockLedgerLevel2", new[] { "0", "0", "10", StockReportRows.Criteria(April1, April30, "StoreId", "1501") }, TestDatabase.Login());

            // Id1 is the OU id and Code2 the item code; the values follow opening + in - out, e.g.
            // 25 + 18 - 10 = 33.
            Assert.Equal(new[] { "1 BOLT 25 18 10 33", "1 NUT 0 20 5 15" }, StockReportRows.Fields(json, "Id1", "Code2", "OpeningValue", "InwardValue", "OutwardValue", "ClosingValue"));
        }

        [Fact]
        public void BatchPostingForNonTransactedItemMarksTheItemsWithoutRecentPostings()
        {
            SetUpMasters();
            TestDatabase.Execute("DELETE FROM MITEMOU WHERE ITEMOUID IN (1501, 1502)");
            // Item 1501 starts marked as non-transacted and item 1502 unmarked, so a correct
            // posting has to flip both.
            TestDatabase.Execute("INSERT INTO MITEMOU (ITEMOUID, ITEMID, OUID, ISNONTRANSACTED) VALUES (1501, 1501, 1, 1), (1502, 1502, 1, 0)");
            // The posting dates are set relative to today, so their distance from the run date
            // stays the same whenever the test runs.
            StockReportRows.Ledger(1, "GRN/1", System.DateTime.Today.AddDays(-5).ToString("yyyy-MM-dd"), 1501, 1501, 0, 10, 2);
            StockReportRows.Ledger(2, "GRN/2", System.DateTime.Today.AddDays(-100).ToString("yyyy-MM-dd"), 1501, 1502, 0, 5, 1);

            // With 30 as the second argument, the item posted five days back is cleared and the
            // item posted a hundred days back is marked.
            object result = Program.Run("StockLedgerBLL", "BatchPostingForNonTransactedItem", new[] { "1", "30" }, TestDatabase.Login());

            Assert.Equal(true, result);
            Assert.Equal(new[] { "1501 0", "1502 1" }, TestDatabase.Rows("SELECT ITEMID, ISNONTRANSACTED FROM MITEMOU WHERE ITEMOUID IN (1501, 1502) ORDER BY ITEMID"));
        }

        [Fact]
        public void DayWiseStockBatchPostingPostsTodaysBatchWiseDocumentsAfresh()
        {
            SetUpMasters();
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 1505");
            // Type 1505 is put under class 1502 and given STOCKPOSTTYPE 2 and ISMOVEMENTTYPE 1,
            // the setup of a day-wise issue type.
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID, STOCKPOSTTYPE, ISMOVEMENTTYPE) VALUES (1505, 'DLY', 'Day-wise issue', 1502, 1, 1, 2, 1)");
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTID = 1598");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID = 1598");
            // The document is dated today with STOCKPOSTING 0.
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, DOCUMENTNUMBER, DOCUMENTDATE, BIZTRANSACTIONTYPEID, OUID, STOREID, STOCKPOSTING) VALUES (1598, 'DLY/1', CURRENT_DATE, 1505, 1, 1501, 0)");
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, ITEMID, SKUID, STOREID, STOCKPOSTTYPE, GOODQUANTITY, TRANSACTIONACTUALQUANTITY, ACTUALQUANTITY, ITEMPOSTEDCOST) VALUES (15981, 1598, 1501, 1501, 1501, 1, 8, 8, 8, 2)");
            // The old ledger row DLY/0 of 99 for today and type 1505 has to be replaced by the
            // posting.
            StockReportRows.Ledger(1, "DLY/0", System.DateTime.Today.ToString("yyyy-MM-dd"), 1505, 1501, 1, 99, 1);

            // The criteria carry null dates and select OU 1; the document is dated today.
            string result = (string)Program.Run("StockLedgerBLL", "DayWiseStockBatchPosting", new[] { StockReportRows.Criteria(null, null, "OUId", "1") }, TestDatabase.Login());

            Assert.Equal("DayWise Stock Posted", result);
            // Only the new row remains: DLY/1 with 8 × 2 = 16. The old row of 99 is gone.
            Assert.Equal(new[] { "DLY/1 1598 1 8 16" }, TestDatabase.Rows("SELECT STOCKLEDGERNUMBER, OBJECTID, STOCKPOSTTYPE, GOODQUANTITY, POSTEDVALUE FROM TSTOCKLEDGER WHERE ITEMID = 1501"));
        }
        [Fact]
        public void DayWiseStockBatchPostingOfAPeriodPostsItsBatchWiseDocumentsAfresh()
        {
            SetUpMasters();
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 1505");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID, STOCKPOSTTYPE, ISMOVEMENTTYPE) VALUES (1505, 'DLY', 'Day-wise issue', 1502, 1, 1, 2, 1)");
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTID = 1598");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID = 1598");
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, DOCUMENTNUMBER, DOCUMENTDATE, BIZTRANSACTIONTYPEID, OUID, STOREID, STOCKPOSTING) VALUES (1598, 'DLY/1', '2026-06-13', 1505, 1, 1501, 0)");
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, ITEMID, SKUID, STOREID, STOCKPOSTTYPE, GOODQUANTITY, TRANSACTIONACTUALQUANTITY, ACTUALQUANTITY, ITEMPOSTEDCOST) VALUES (15981, 1598, 1501, 1501, 1501, 1, 8, 8, 8, 2)");
            StockReportRows.Ledger(1, "DLY/0", "2026-06-13", 1505, 1501, 1, 99, 1);

            // The criteria span the month that holds the document date, and the old row of that
            // date is replaced just as in the test above.
            string result = (string)Program.Run("StockLedgerBLL", "DayWiseStockBatchPosting", new[] { StockReportRows.Criteria(new System.DateTime(2026, 6, 1), new System.DateTime(2026, 6, 30), "OUId", "1") }, TestDatabase.Login());

            Assert.Equal("DayWise Stock Posted", result);
            Assert.Equal(new[] { "DLY/1 2026-06-13 1 8" }, TestDatabase.Rows("SELECT STOCKLEDGERNUMBER, to_char(STOCKLEDGERDATE, 'YYYY-MM-DD'), STOCKPOSTTYPE, GOODQUANTITY FROM TSTOCKLEDGER WHERE ITEMID = 1501"));
        }
        [Fact]
        public void GetStockLedgerLevel3GivesTheValuesByOUStoreAndCategory()
        {
            StockReportRows.Seed();
            // The Replace inserts an OUId In criterion before the closing "]}]}", which works only
            // while the criteria text ends that way.
            string criteria = StockReportRows.Criteria(April1, April30).Replace("]}]}", ",{\"FieldName\":\"OUId\",\"FieldValue\":\"1\",\"OperationType\":\"In\"}]}]}");

            string json = (string)Program.Run("StockLedgerBLL", "GetStockLedgerLevel3", new[] { "0", "0", "10", criteria }, TestDatabase.Login());

            // Only the row of OU 1 and store ST15 is checked, since other data may give further
            // rows. Inward is 18 + 20 = 38 and outward 10 + 5 = 15, so 25 + 38 - 15 = 48.
            Assert.Equal(new[] { "1 ST15 -1 25 38 15 48" }, StockReportRows.Fields(json, "Id1", "Code2", "Id3", "OpeningValue", "InwardValue", "OutwardValue", "ClosingValue")
                .Where(r => r.StartsWith("1 ST15 ")));
        }
        [Fact]
        public void StockLedegrFreshPostingRebuildsThePeriodsLedgerOfTheItemFromItsDocuments()
        {
            SetUpMasters();
            // The posting reads every processing production of the OU; none is set up here.
            TestDatabase.Execute("DELETE FROM TPRODUCTIONITEM WHERE PROCESSINGPRODUCTIONID IS NOT NULL");
            TestDatabase.Execute("DELETE FROM TPROCESSINGPRODUCTION");
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTID = 1597");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID = 1597");
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, DOCUMENTNUMBER, DOCUMENTDATE, REFERENCENUMBER, REFERENCEDATE, BIZTRANSACTIONTYPEID, OUID, STOREID, STOCKPOSTING) VALUES (1597, 'GRN/97', '2026-04-05', 'INV-97', '2026-04-04', 1501, 1, 1501, 0)");
            // The detail line has STOCKPOSTTYPE 1, yet the rebuilt row is expected with post type
            // 0.
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, SLNO, ITEMID, SKUID, STOREID, STOCKPOSTTYPE, GOODQUANTITY, TRANSACTIONACTUALQUANTITY, ACTUALQUANTITY, ITEMPOSTEDCOST) VALUES (15971, 1597, 1, 1501, 1501, 1501, 1, 10, 10, 10, 2)");
            // GRN/1 lies before the period and must survive the rebuild.
            StockReportRows.Ledger(1, "GRN/1", "2026-03-10", 1501, 1501, 0, 7, 1);
            // GRN/OLD lies inside the period but has no document, so the rebuild drops it.
            StockReportRows.Ledger(2, "GRN/OLD", "2026-04-15", 1501, 1501, 0, 99, 1);

            // The arguments are store 1501 followed by the period bounds as StockReportRows.Epoch
            // values.
            object result = Program.Run("StockLedgerBLL", "StockLedegrFreshPosting", new[] { "1501", StockReportRows.Epoch(2026, 4, 1).ToString(), StockReportRows.Epoch(2026, 4, 30).ToString() }, TestDatabase.Login());

            Assert.Equal(true, result);
            // After the rebuild the ledger holds the row from before the period and one row made
            // from document 1597, with the document number and date.
            Assert.Equal(new[] { "GRN/1 2026-03-10 0 7", "GRN/97 2026-04-05 0 10" },
                TestDatabase.Rows("SELECT STOCKLEDGERNUMBER, to_char(STOCKLEDGERDATE, 'YYYY-MM-DD'), STOCKPOSTTYPE, GOODQUANTITY FROM TSTOCKLEDGER WHERE ITEMID = 1501 ORDER BY STOCKLEDGERDATE"));
        }

        [Fact]
        public void GetFollowupAndBINNumberWiseStockGivesEachItemsMovementAtItsBin()
        {
            StockReportRows.Seed();
            TestDatabase.Execute("DELETE FROM MITEMSTOCK WHERE ITEMSTOCKID = 1501");
            // Only BOLT has a bin number in store 1501.
            TestDatabase.Execute("INSERT INTO MITEMSTOCK (ITEMSTOCKID, STOREID, ITEMID, SKUID, BINNUMBER) VALUES (1501, 1501, 1501, 1501, 'R1-B2')");
            string criteria = StockReportRows.Criteria(April1, April30, "StoreId", "1501");

            string byBin = (string)Program.Run("StockLedgerBLL", "GetFollowupAndBINNumberWiseStock", new[] { "1", "0", "10", criteria }, TestDatabase.Login());
            string byItem = (string)Program.Run("StockLedgerBLL", "GetFollowupAndBINNumberWiseStock", new[] { "0", "0", "10", criteria }, TestDatabase.Login());

            // With 1 the rows carry the bin location, and NUT, with no bin, has an empty one.
            // OffTake equals the outward quantity on both rows.
            Assert.Equal(new[] { "BOLT R1-B2 10 6 4 12 33 4", "NUT  0 20 5 15 15 5" }, StockReportRows.Fields(byBin, "ItemCode", "Location", "OpeningStock", "InwardQuantity", "OutwardQuantity", "ClosingStock", "ClosingValue", "OffTake"));
            // With 0 only the item totals are checked.
            Assert.Equal(new[] { "BOLT 12", "NUT 15" }, StockReportRows.Fields(byItem, "ItemCode", "ClosingStock"));
        }

        static string PhysicalCount(string Bin, double Quantity, string Remarks)
        {
            // The invariant culture writes the quantity with a dot as decimal separator, whatever
            // the culture of the machine.
            return "[{\"ItemId\":1501,\"SkuId\":1501,\"StoreId\":1501,\"LotId\":-1,\"PackId\":-1,\"Quantity\":" + Quantity.ToString(System.Globalization.CultureInfo.InvariantCulture)
                + ",\"UomId\":-1,\"Remarks\":\"" + Remarks + "\",\"BinNumber\":\"" + Bin + "\"}]";
        }

        static void Bins()
        {
            SetUpMasters();
            // Earlier counts of item 1501 are cleared, so each test starts with no physical stock
            // row for it.
            TestDatabase.Execute("DELETE FROM TPHYSICALSTOCK WHERE ITEMID = 1501");
            TestDatabase.Execute("DELETE FROM MBIN WHERE BINID IN (1501, 1502)");
            TestDatabase.Execute("INSERT INTO MBIN (BINID, BINNUMBER) VALUES (1501, 'R1-B1'), (1502, 'R1-B2')");
        }

        [Fact]
        public void PhysicalStockUpdateStoresTheCountAndThenUpdatesIt()
        {
            Bins();

            // The first count is stored against bin R1-B1, which is id 1501.
            object first = Program.Run("StockLedgerBLL", "PhysicalStockUpdate", new[] { PhysicalCount("R1-B1", 7, "first count") }, TestDatabase.Login());
            Assert.Equal(new[] { "1501 1501 7 first count" }, TestDatabase.Rows("SELECT STOREID, BINID, QUANTITY, REMARKS FROM TPHYSICALSTOCK WHERE ITEMID = 1501"));
            // A second count of the same item, store, lot and pack moves to bin R1-B2 with
            // quantity 9.
            object second = Program.Run("StockLedgerBLL", "PhysicalStockUpdate", new[] { PhysicalCount("R1-B2", 9, "recount") }, TestDatabase.Login());

            Assert.Equal(new object[] { "Record updated..", "Record updated.." }, new[] { first, second });
            // A single row remains, holding the second count, so the update replaced the first
            // count rather than adding a row.
            Assert.Equal(new[] { "1501 1502 9 recount" }, TestDatabase.Rows("SELECT STOREID, BINID, QUANTITY, REMARKS FROM TPHYSICALSTOCK WHERE ITEMID = 1501"));
        }

        [Fact]
        public void PhysicalStockUpdateRefusesAnUnknownBin()
        {
            Bins();

            // The bin number R9-B9 is not in MBIN.
            var error = Assert.ThrowsAny<System.Exception>(() => Program.Run("StockLedgerBLL", "PhysicalStockUpdate", new[] { PhysicalCount("R9-B9", 7, "count") }, TestDatabase.Login()));

            Assert.Contains("Bin Number Not Found: R9-B9", (error.InnerException ?? error).Message);
            // Nothing is stored for a refused count.
            Assert.Empty(TestDatabase.Rows("SELECT QUANTITY FROM TPHYSICALSTOCK WHERE ITEMID = 1501"));
        }

        [Fact]
        public void GetAllocationWiseStockLedgerAbstractGivesEachAllocationsMovementWithTheTotals()
        {
            StockReportRows.Seed();
            TestDatabase.Execute("DELETE FROM MALLOCATION WHERE ALLOCATIONID = 1501");
            TestDatabase.Execute("INSERT INTO MALLOCATION (ALLOCATIONID, ALLOCATIONNAME, DESCRIPTION) VALUES (1501, 'SO-1', 'Order 1')");
            // Only the bolt rows get allocation SO-1, so the nut rows stay without an allocation.
            TestDatabase.Execute("UPDATE TSTOCKLEDGER SET ALLOCATIONID = 1501 WHERE ITEMID = 1501");

            string json = (string)Program.Run("StockLedgerBLL", "GetAllocationWiseStockLedgerAbstract", new[] { "0", "10", StockReportRows.Criteria(April1, April30, "StoreId", "1501") }, TestDatabase.Login());

            // The rows without an allocation (NUT) show an empty name and a null description. The
            // totals add both rows: 10 + 0, 6 + 20, 4 + 5 and 12 + 15.
            Assert.Equal(new[] { " null 0 20 5 15 10 26 9 27", "SO-1 Order 1 10 6 4 12 10 26 9 27" },
                StockReportRows.Fields(json, "AllocationName", "Description", "Opening", "Inward", "Outward", "Closing", "TotalOpening", "TotalInward", "TotalOutward", "TotalClosing"));
        }

        [Fact]
        public void GetPutAwayAndPendingPutAwayGivesEachReceiptWithWhatIsInBins()
        {
            StockReportRows.Seed();
            // The ledger rows get OBJECTDETAILID = OBJECTID × 10, so objects 1 and 2 meet the bin
            // ledger's OBJECTID values 10 and 20.
            TestDatabase.Execute("UPDATE TSTOCKLEDGER SET OBJECTDETAILID = OBJECTID * 10 WHERE ITEMID IN (1501, 1502)");
            TestDatabase.Execute("DELETE FROM MBIN WHERE BINID IN (1501, 1502)");
            TestDatabase.Execute("INSERT INTO MBIN (BINID, BINNUMBER) VALUES (1501, 'R1-B1'), (1502, 'R1-B2')");
            TestDatabase.Execute("DELETE FROM TBINLEDGER WHERE ITEMID IN (1501, 1502)");
            // Receipt 1 has 10 put into bin R1-B1, and receipt 2 has 4 put into bin R1-B2.
            TestDatabase.Execute("INSERT INTO TBINLEDGER (OBJECTHEADERID, OBJECTID, ITEMID, SKUID, BINID, STOCKPOSTTYPE, QUANTITY, GOODQUANTITY) VALUES "
                + "(1, 10, 1501, 1501, 1501, 0, 10, 10), (2, 20, 1501, 1501, 1502, 0, 4, 4)");

            string json = (string)Program.Run("StockLedgerBLL", "GetPutAwayAndPendingPutAway", new[] { "0", "10", StockReportRows.Criteria(new System.DateTime(2026, 3, 1), April30, "ItemId", "1501") }, TestDatabase.Login());

            // GRN/1's 10 all lie in bins, giving Put Away; GRN/2 has 6 with only 4 in bins, giving
            // Pending Put Away.
            Assert.Equal(new[] { "GRN/1 10 10 R1-B1 Put Away", "GRN/2 6 4 R1-B2 Pending Put Away" }, StockReportRows.Fields(json, "LedgerNumber", "ActualQuantity", "BinQuantity", "BinNumber", "Status"));
        }

        [Fact]
        public void GetPhysicalStockWithLotPackSetsEachPacksCountAgainstItsBookStock()
        {
            StockReportRows.LotSeed();
            TestDatabase.Execute("DELETE FROM TPACKDETAIL WHERE ITEMID IN (1501, 1502)");
            TestDatabase.Execute("DELETE FROM TPACKNUMBER WHERE PACKNUMBERID IN (1501, 1502)");
            TestDatabase.Execute("INSERT INTO TPACKNUMBER (PACKNUMBERID, PACKNUMBER, LOTID, ITEMID, SKUID, STOREID, OUID) VALUES (1501, 'P-1', 1501, 1501, 1501, 1501, 1), (1502, 'P-2', 1502, 1501, 1501, 1501, 1)");
            // Pack P-1 receives 10, issues 4 and has a row of 5 with post type 3. Pack P-2
            // receives 5 and has a post-type-3 row of 5.
            TestDatabase.Execute("INSERT INTO TPACKDETAIL (PACKDETAILID, PACKNUMBERID, ITEMID, SKUID, STOREID, OUID, BIZTRANSACTIONTYPEID, STOCKPOSTTYPE, GOODQUANTITY) VALUES "
                + "(15011, 1501, 1501, 1501, 1501, 1, 1501, 0, 10), (15012, 1501, 1501, 1501, 1501, 1, 1503, 1, 4), (15013, 1501, 1501, 1501, 1501, 1, 1504, 3, 5), "
                + "(15021, 1502, 1501, 1501, 1501, 1, 1501, 0, 5), (15022, 1502, 1501, 1501, 1501, 1, 1504, 3, 5)");

            string json = (string)Program.Run("StockLedgerBLL", "GetPhysicalStockWithLotPack", new[] { "0", "10", StockReportRows.Criteria(null, null, "StoreId", "1501") }, TestDatabase.Login());

            // System stock is in minus out, and physical stock is the post-type-3 quantity: P-1
            // gives 5 - (10 - 4) = -1 and P-2 gives 5 - 5 = 0.
            Assert.Equal(new[] { "BOLT L-A P-1 6 5 -1", "BOLT L-B P-2 5 5 0" }, StockReportRows.Fields(json, "ItemCode", "LotNumber", "PackNumber", "SystemStockQuantity", "PhysicalStockQuantity", "DifferenceQty"));
        }

        [Fact]
        public void GetStockLedgerAbstractDetailNewGivesEachItemsOpeningMovementAndClosing()
        {
            StockReportRows.Seed();
            // The seeded WIP/4 row of item 1501 is removed, leaving the same figures the summary
            // test expects.
            TestDatabase.Execute("DELETE FROM TSTOCKLEDGER WHERE STOCKLEDGERNUMBER = 'WIP/4' AND ITEMID = 1501");
            TestDatabase.Execute("UPDATE MGCM SET GCMTYPEID = -1 WHERE GCMID = -1");
            TestDatabase.Execute("UPDATE MMATERIALACCOUNT SET STOCKACCOUNTID = -1 WHERE MATERIALACCOUNTID = -1");
            // The -1 rows of MGCM and MMATERIALACCOUNT and the item category are set the same way
            // as in T9461Masters.
            TestDatabase.Execute("UPDATE MITEM SET CODECATEGORYID = -1 WHERE ITEMID IN (1501, 1502)");

            string json = (string)Program.Run("StockLedgerBLL", "GetStockLedgerAbstractDetailNew", new[] { "0", "0", "10", StockReportRows.Criteria(April1, April30, "StoreId", "1501") }, TestDatabase.Login());

            // The figures equal those of GetStockLedgerSummary, without the total columns.
            Assert.Equal(new[] { "BOLT 10 25 6 18 4 10 12 33", "NUT 0 0 20 20 5 5 15 15" },
                StockReportRows.Fields(json, "ItemCode", "OpeningStock", "OpeningValue", "InwardQuantity", "InwardPostedValue", "OutwardQuantity", "OutwardPostedValue", "ClosingStock", "ClosingValue"));
        }

        /// <summary>
        /// OU T9461OU (946101), stores T9461S1 (946101) and T9461S2 (946102), items T9461A, T9461B and
        /// T9461C (946101-946103) with their SKUs, item A set up in OU 1 and OU 946101 and item C in
        /// OU 1; the stock rows of the three items are removed.
        /// </summary>
        static void T9461Masters()
        {
            // The items of this group have ids 946101 to 946103, apart from the 1501 rows, so this
            // setup leaves the seeded report rows alone.
            TestDatabase.Execute("DELETE FROM TSTOCKLEDGER WHERE ITEMID BETWEEN 946101 AND 946103");
            TestDatabase.Execute("UPDATE MGCM SET GCMTYPEID = -1 WHERE GCMID = -1");
            TestDatabase.Execute("UPDATE MMATERIALACCOUNT SET STOCKACCOUNTID = -1 WHERE MATERIALACCOUNTID = -1");
            TestDatabase.Execute("DELETE FROM MORGANIZATIONUNIT WHERE OUID = 946101");
            TestDatabase.Execute("INSERT INTO MORGANIZATIONUNIT (OUID, ORGANIZATIONUNITCODE, ORGANIZATIONUNITNAME) VALUES (946101, 'T9461OU', 'T9461 unit')");
            TestDatabase.Execute("DELETE FROM MSTORE WHERE STOREID IN (946101, 946102)");
            TestDatabase.Execute("INSERT INTO MSTORE (STOREID, STORECODE, STORENAME) VALUES (946101, 'T9461S1', 'T9461 store 1'), (946102, 'T9461S2', 'T9461 store 2')");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID BETWEEN 946101 AND 946103");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME, CODECATEGORYID) VALUES (946101, 'T9461A', 'T9461 A', -1), (946102, 'T9461B', 'T9461 B', -1), (946103, 'T9461C', 'T9461 C', -1)");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID BETWEEN 946101 AND 946103");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME) VALUES (946101, 'T9461A-S', 'T9461 A'), (946102, 'T9461B-S', 'T9461 B'), (946103, 'T9461C-S', 'T9461 C')");
            TestDatabase.Execute("DELETE FROM MITEMOU WHERE ITEMOUID BETWEEN 946101 AND 946103");
            // Item B gets no MITEMOU row, and item A is set up in two OUs.
            TestDatabase.Execute("INSERT INTO MITEMOU (ITEMOUID, ITEMID, OUID) VALUES (946101, 946101, 1), (946102, 946101, 946101), (946103, 946103, 1)");
        }

        static void T9461Ledger(string Number, string Date, int StoreId, int ItemId, int OUId, int PostType, double Quantity)
        {
            // $7 fills every quantity column and the two posted values; with rate and cost 1, the
            // value equals the quantity. $1 is both the number and the reference number.
            TestDatabase.Execute("INSERT INTO TSTOCKLEDGER (STOCKLEDGERNUMBER, STOCKLEDGERDATE, REFERENCENUMBER, REFERENCEDATE, OUID, BIZTRANSACTIONTYPEID, OBJECTTYPEID, OBJECTID, STOREID, ITEMID, SKUID, STOCKPOSTTYPE, TRANSACTIONQUANTITY, QUANTITY, GOODQUANTITY, ACTUALQUANTITY, RATE, POSTEDCOST, POSTEDVALUE, POSTEDVALUEGC) "
                + "VALUES ($1, CAST($2 AS TIMESTAMP), $1, CAST($2 AS TIMESTAMP), $3, -1, -1899997952, 946101, $4, $5, $5, $6, $7, $7, $7, $7, 1, 1, $7, $7)",
                Number, Date, OUId, StoreId, ItemId, (short)PostType, Quantity);
        }

        [Fact]
        public void GetStockLedgerAbstractDetailNewOfAStoreGivesItsRowsOnlyAndKeepsAnItemThatOnlyWentOut()
        {
            T9461Masters();
            // The March receipt of 10 gives item A an opening of 10.
            T9461Ledger("T9461/1", "2026-03-10", 946101, 946101, 1, 0, 10);
            T9461Ledger("T9461/2", "2026-04-20", 946101, 946101, 1, 1, 4);
            // These rows are in store 946102 and must not appear in the report for store 946101.
            T9461Ledger("T9461/3", "2026-04-05", 946102, 946101, 1, 0, 5);
            T9461Ledger("T9461/4", "2026-04-06", 946102, 946102, 1, 0, 3);

            string json = (string)Program.Run("StockLedgerBLL", "GetStockLedgerAbstractDetailNew", new[] { "0", "0", "10", StockReportRows.Criteria(April1, April30, "StoreId", "946101", "TransactedOnly", "0") }, TestDatabase.Login());

            // Item A took nothing in during the period but is still listed: 10 + 0 - 4 = 6. Item
            // B, only in the other store, is absent.
            Assert.Equal(new[] { "T9461A 10 0 4 6" }, StockReportRows.Fields(json, "ItemCode", "OpeningStock", "InwardQuantity", "OutwardQuantity", "ClosingStock"));
        }

        [Fact]
        public void GetStockLedgerAbstractDetailNewCountsTheRowsTheDetailGives()
        {
            T9461Masters();
            T9461Ledger("T9461/1", "2026-04-05", 946101, 946101, 1, 0, 5);
            // Item A's second row is posted in OU 946101, and the report merges it with the OU 1
            // row into one item row: 5 + 2 = 7.
            T9461Ledger("T9461/2", "2026-04-06", 946101, 946101, 946101, 0, 2);
            // Item C's row has post type 2 and is counted as inward 7.
            T9461Ledger("T9461/3", "2026-04-07", 946101, 946103, 1, 2, 7);
            string criteria = StockReportRows.Criteria(April1, April30, "StoreId", "946101");

            string json = (string)Program.Run("StockLedgerBLL", "GetStockLedgerAbstractDetailNew", new[] { "0", "0", "10", criteria }, TestDatabase.Login());
            string count = (string)Program.Run("StockLedgerBLL", "GetStockLedgerAbstractDetailNew", new[] { "0", "0", "10", criteria, "true" }, TestDatabase.Login());

            Assert.Equal(new[] { "T9461A 7", "T9461C 7" }, StockReportRows.Fields(json, "ItemCode", "InwardQuantity"));
            // The count call returns 2, the number of rows the detail call gives.
            Assert.Equal("2", count);
        }

        [Fact]
        public void GetStockLedgerAbstractDetailNewByStockPostTypeGivesEachItemOnceWithAllPostTypes()
        {
            T9461Masters();
            T9461Ledger("T9461/1", "2026-04-05", 946101, 946101, 946101, 0, 10);
            T9461Ledger("T9461/2", "2026-04-10", 946101, 946101, 946101, 2, 3);
            T9461Ledger("T9461/3", "2026-04-20", 946101, 946101, 946101, 1, 4);
            // The criterion StockPostType 1 is added, and the expected rows still take all three
            // post types.
            string criteria = StockReportRows.Criteria(April1, April30, "StoreId", "946101", "StockPostType", "1");

            string byItem = (string)Program.Run("StockLedgerBLL", "GetStockLedgerAbstractDetailNew", new[] { "0", "0", "10", criteria }, TestDatabase.Login());
            // A first argument of 12 gives the rows with the OU code ahead of the item code.
            string byOU = (string)Program.Run("StockLedgerBLL", "GetStockLedgerAbstractDetailNew", new[] { "12", "0", "10", criteria }, TestDatabase.Login());

            // Post types 0 and 2 count as inward (10 + 3 = 13) and type 1 as outward 4, so the
            // closing is 9, and with rate 1 ClosingValueGC is also 9.
            Assert.Equal(new[] { "T9461A 0 13 4 9 9" }, StockReportRows.Fields(byItem, "ItemCode", "OpeningStock", "InwardQuantity", "OutwardQuantity", "ClosingStock", "ClosingValueGC"));
            Assert.Equal(new[] { "T9461OU T9461A 0 13 4 9" }, StockReportRows.Fields(byOU, "Code", "ItemCode", "OpeningStock", "InwardQuantity", "OutwardQuantity", "ClosingStock"));
        }
    }
}
