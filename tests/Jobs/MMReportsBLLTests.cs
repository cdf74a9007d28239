/*
 * Runs the material-management reports and update calls of "MMReportsBLL" by class and method name
 * through Program.Run, with string arguments and a test login. Each test compares the returned
 * JSON, reduced by StockReportRows.Fields to one space-separated string per row in the fields'
 * order, with the rows worked out from the seeded data. The static builders delete and then
 * re-insert rows under fixed ids in the shared test database, so a test sees the same rows however
 * often it runs. The builders stack: StockLedgerBLLTests.SetUpMasters supplies the masters, Orders
 * adds three orders on them, and PendingOrders, ListRates and OpticalSales each call Orders before
 * adding their own rows. The expected totals below are traced from those quantities, rates and
 * statuses.
 */
using System;
using System.Linq;
using Evrenia.MM.Example;
using Xunit;

namespace Evrenia.MM.Tests
{
    /// <summary>
    /// Each test calls its builder first and does not rely on rows left by another test. The
    /// leading numeric strings passed to Program.Run differ in count and position from one method
    /// to the next, so each call's argument order must match its own method.
    /// </summary>
    public class MMReportsBLLTests
    {
        [Fact]
        public void GetStockLedgerGivesThePeriodsPostingsOfTheItemInOrder()
        {
            // The expected postings depend on the rows that StockReportRows.Seed inserts.
            StockReportRows.Seed();

            // The criteria give a period and restrict the ledger to item 1501, so postings of
            // other items and postings outside the period do not appear.
            string json = (string)Program.Run("MMReportsBLL", "GetStockLedger", new[] { "0", "10", StockReportRows.Criteria(new DateTime(2026, 4, 1), new DateTime(2026, 4, 30), "ItemId", "1501") }, TestDatabase.Login());

            // The two postings must come back in this order: the receipt with 6 in and a value of
            // 18, then the sale with 4 out and a value of 10.
            Assert.Equal(new[] { "GRN/2 GRN 6 0 18", "INV/3 SAL 0 4 10" },
                StockReportRows.Fields(json, "StockLedgerNumber", "BizTransactionTypeCode", "InwardQuantity", "OutwardQuantity", "PostedValue"));
        }

        [Fact]
        public void GetStockLedgerOpeningStockGivesEachItemsStockAndValueBeforeTheDate()
        {
            StockReportRows.Seed();

            // The date string is the cut-off for the opening stock. The stock for each item is
            // taken from postings before that date.
            string json = (string)Program.Run("MMReportsBLL", "GetStockLedgerOpeningStock", new[] { "1", "2026-04-15" }, TestDatabase.Login());

            // Only the BOLT and NUT rows are kept, because the seeded data can give other items an
            // opening row as well.
            Assert.Equal(new[] { "BOLT 16 43", "NUT 20 20" },
                StockReportRows.Fields(json, "ItemCode", "OpeningStock", "PostedValue").Where(r => r.StartsWith("BOLT ") || r.StartsWith("NUT ")));
        }
        [Fact]
        public void GetStockPositionGroupsThePositionsByTheDimensionWithTheirValue()
        {
            StockLedgerBLLTests.SetUpMasters();
            // Bolts are valued at 2 and nuts at 1, and the position values below use these rates.
            TestDatabase.Execute("UPDATE MITEM SET LASTPURCHASERATE = 2 WHERE ITEMID = 1501");
            TestDatabase.Execute("UPDATE MITEM SET LASTPURCHASERATE = 1 WHERE ITEMID = 1502");
            // Both positions are in store 1501. The bolt position has 12 good and 1 rejected, and
            // the nut position has 15 good and 0 rejected.
            TestDatabase.Execute("INSERT INTO TSTOCKPOSITION (OUID, STOREID, ITEMID, SKUID, QUANTITY, REJECTEDQUANTITY) VALUES (1, 1501, 1501, 1501, 12, 1), (1, 1501, 1502, 1502, 15, 0)");

            // The first argument picks the dimension for grouping. "0" gives one row per item.
            string byItem = (string)Program.Run("MMReportsBLL", "GetStockPosition", new[] { "0", "0", "10", StockReportRows.Criteria(null, null, "StoreId", "1501") }, TestDatabase.Login());
            // "7" gives one row per store, using the same criteria.
            string byStore = (string)Program.Run("MMReportsBLL", "GetStockPosition", new[] { "7", "0", "10", StockReportRows.Criteria(null, null, "StoreId", "1501") }, TestDatabase.Login());

            // Each item's quantity is good plus rejected: 12 + 1 = 13 for the bolt. The value
            // counts good stock only: 12 × 2 = 24 for the bolt and 15 × 1 = 15 for the nut.
            Assert.Equal(new[] { "BOLT 13 12 1 24", "NUT 15 15 0 15" }, StockReportRows.Fields(byItem, "Code", "Quantity", "GoodQuantity", "RejectedQuantity", "PostedValue"));
            // The one store row adds up both items: 13 + 15 = 28 in total, 12 + 15 = 27 good, 1
            // rejected, and 24 + 15 = 39 in value.
            Assert.Equal(new[] { "ST15 28 27 1 39" }, StockReportRows.Fields(byStore, "Code", "Quantity", "GoodQuantity", "RejectedQuantity", "PostedValue"));
        }
        /// <summary>
        /// Orders of type 1506 (class 1506): PO/1 (3 April, supplier SUP15) of 10 bolts at 2 with 4
        /// open and 5 nuts at 1, PO/2 (10 April, SUP16) of 6 bolts at 3 all open, and the cancelled
        /// PO/3 (12 April, SUP15) of 1 bolt at 1.
        /// </summary>
        internal static void Orders()
        {
            StockLedgerBLLTests.SetUpMasters();
            // Schedules and lines are removed before their heads, so no dependent row is left
            // pointing at a head that has been deleted.
            TestDatabase.Execute("DELETE FROM TMMSCHEDULE WHERE DOCUMENTID IN (1591, 1592, 1593)");
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTID IN (1591, 1592, 1593)");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID IN (1591, 1592, 1593)");
            TestDatabase.Execute("DELETE FROM MPARTY WHERE PARTYID IN (1501, 1502)");
            TestDatabase.Execute("INSERT INTO MPARTY (PARTYID, PARTYCODE, PARTYNAME) VALUES (1501, 'SUP15', 'Supplier 15'), (1502, 'SUP16', 'Supplier 16')");
            // The type row is deleted before the class and inserted after it, because the type
            // refers to the class through BIZTRANSACTIONCLASSID.
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 1506");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONCLASS WHERE BIZTRANSACTIONCLASSID = 1506");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONCLASS (BIZTRANSACTIONCLASSID, BIZTRANSACTIONCLASSCODE, BIZTRANSACTIONCLASSNAME, STOCKPOSTTYPE) VALUES (1506, 'PO', 'Purchase order', 2)");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (1506, 'PO', 'Purchase order', 1506, 1, 1)");
            // PO/1 and PO/2 have status 0. PO/3 has status 2, and the reports below leave it out
            // or count it apart.
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, DOCUMENTNUMBER, DOCUMENTDATE, BIZTRANSACTIONTYPEID, OUID, PARTYID, STOREID, STATUS) VALUES "
                + "(1591, 'PO/1', '2026-04-03', 1506, 1, 1501, 1501, 0), (1592, 'PO/2', '2026-04-10', 1506, 1, 1502, 1501, 0), (1593, 'PO/3', '2026-04-12', 1506, 1, 1501, 1501, 2)");
            // BALANCEQUANTITY holds the open quantities: 4 on PO/1's bolt line, 0 on its nut line,
            // 6 on PO/2's bolt line and 0 on PO/3's line.
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, SLNO, ITEMID, SKUID, GOODQUANTITY, RATE, ITEMBASICVALUE, ITEMNETVALUE, BALANCEQUANTITY) VALUES "
                + "(15911, 1591, 1, 1501, 1501, 10, 2, 20, 20, 4), (15912, 1591, 2, 1502, 1502, 5, 1, 5, 5, 0), (15921, 1592, 1, 1501, 1501, 6, 3, 18, 18, 6), (15931, 1593, 1, 1501, 1501, 1, 1, 1, 1, 0)");
        }

        /// <summary>
        /// These criteria limit a report to type 1506. The field is internal, so other classes in
        /// the test assembly can use it too.
        /// </summary>
        internal static readonly string OrderCriteria = StockReportRows.Criteria(null, null, "BIZTransactionTypeId", "1506");

        [Fact]
        public void GetMMRegisterItemWiseReportSumsTheActiveDocumentsPerItem()
        {
            Orders();

            string json = (string)Program.Run("MMReportsBLL", "GetMMRegisterItemWiseReport", new[] { "1506", "0", "0", "10", OrderCriteria }, TestDatabase.Login());

            // For BOLT, the active documents PO/1 and PO/2 give 2 documents, 10 + 6 = 16 in
            // quantity and 20 + 18 = 38 in value. The pending figures are 4 + 6 = 10 in quantity
            // and 4 × 2 + 6 × 3 = 26 in value. The cancelled PO/3 is not counted.
            Assert.Equal(new[] { "BOLT 2 16 38 10 26", "NUT 1 5 5 0 0" }, StockReportRows.Fields(json, "ItemCode", "ActiveNumber", "TotalQuantity", "TotalValue", "PendingQuantity", "PendingValue"));
        }

        [Fact]
        public void GetMMRegisterPartyWiseSummaryReportSumsTheActiveDocumentsPerParty()
        {
            Orders();

            string json = (string)Program.Run("MMReportsBLL", "GetMMRegisterPartyWiseSummaryReport", new[] { "1506", "0", "0", "10", OrderCriteria }, TestDatabase.Login());

            // SUP15 has only PO/1 active, with 10 + 5 = 15 in quantity and 20 + 5 = 25 in value.
            // Only its bolt line is open, with 4 at a rate of 2, which gives a pending value of 8.
            // SUP16's single order is fully open, at 6 and 18.
            Assert.Equal(new[] { "SUP15 1 15 25 4 8", "SUP16 1 6 18 6 18" }, StockReportRows.Fields(json, "PartyCode", "ActiveNumber", "TotalQuantity", "TotalValue", "PendingQuantity", "PendingValue"));
        }

        [Fact]
        public void GetMMPendingRegisterListReportGivesEachDocumentsOpenLines()
        {
            Orders();

            string json = (string)Program.Run("MMReportsBLL", "GetMMPendingRegisterListReport", new[] { "1506", "0", "0", "10", OrderCriteria }, TestDatabase.Login());

            // Only lines with an open balance count, so PO/1 shows its bolt line alone (10 and 20)
            // and its fully delivered nut line is left out.
            Assert.Equal(new[] { "1591 SUP15 10 20 4 8", "1592 SUP16 6 18 6 18" }, StockReportRows.Fields(json, "DocumentId", "PartyCode", "TotalQuantity", "TotalValue", "PendingQuantity", "PendingValue"));
        }

        [Fact]
        public void GetMMPendingStatusReportCountsTheClasssDocumentsByStatus()
        {
            Orders();

            string json = (string)Program.Run("MMReportsBLL", "GetMMPendingStatusReport", new[] { "0", "10", OrderCriteria }, TestDatabase.Login());

            // The totals include the cancelled order: 10 + 5 + 6 + 1 = 22 in quantity and 20 + 5 +
            // 18 + 1 = 44 in value. There are 2 pending documents, from 2 parties, and they hold 1
            // item, the bolt, with 10 pending at a value of 26.
            Assert.Equal(new[] { "1506 2 1 22 44 2 2 1 10 26" }, StockReportRows.Fields(json, "BiztransactionClassId", "ActiveNumber", "CancelledNumber", "TotalQuantity", "TotalValue",
                "PendingNumber", "NumberOfPendingParty", "NumberOfPendingItems", "PendingQuantity", "PendingValue"));
        }

        [Fact]
        public void GetItemWiseSummaryRegisterSumsTheDocumentsPerItem()
        {
            Orders();

            string json = (string)Program.Run("MMReportsBLL", "GetItemWiseSummaryRegister", new[] { OrderCriteria }, TestDatabase.Login());

            // Unlike the register reports, this sum includes PO/3. Bolts come to 10 + 6 + 1 = 17
            // and 20 + 18 + 1 = 39.
            Assert.Equal(new[] { "BOLT 17 39", "NUT 5 5" }, StockReportRows.Fields(json, "ItemCode", "GoodQuantity", "ItemBasicValue"));
        }

        [Fact]
        public void GetDocumentHistoryGivesTheItemsActiveDocumentsNewestFirst()
        {
            Orders();

            // Besides the type, the criteria also filter on item 1501, so only bolt lines are
            // returned.
            string json = (string)Program.Run("MMReportsBLL", "GetDocumentHistory", new[] { StockReportRows.Criteria(null, null, "BIZTransactionTypeId", "1506", "ItemId", "1501") }, TestDatabase.Login());

            // PO/2 comes before PO/1 because it is the newer order. The cancelled PO/3 is left
            // out.
            Assert.Equal(new[] { "PO/2 SUP16 6", "PO/1 SUP15 10" }, StockReportRows.Fields(json, "DocumentNumber", "AccountCode", "Quantity"));
        }
        [Fact]
        public void GetScheduleWisePendingGivesTheOpenSchedulesOfActiveDocuments()
        {
            Orders();
            TestDatabase.Execute("DELETE FROM TMMSCHEDULE WHERE MMSCHEDULEID IN (15911, 15912, 15921, 15931)");
            // Each schedule records its scheduled quantity and the quantity already received.
            // PO/1's bolt schedule has 10 scheduled and 6 received, its nut schedule is fully
            // received, and PO/3's schedule belongs to the cancelled order.
            TestDatabase.Execute("INSERT INTO TMMSCHEDULE (MMSCHEDULEID, DOCUMENTID, DOCUMENTDETAILID, SCHEDULEDATE, SCHEDULEQUANTITY, GOODQUANTITY) VALUES "
                + "(15911, 1591, 15911, '2026-04-20', 10, 6), (15912, 1591, 15912, '2026-04-21', 5, 5), (15921, 1592, 15921, '2026-04-15', 6, 0), (15931, 1593, 15931, '2026-04-16', 1, 0)");

            string json = (string)Program.Run("MMReportsBLL", "GetScheduleWisePending", new[] { "0", "10", OrderCriteria }, TestDatabase.Login());

            // Each pending figure is the scheduled quantity minus the received quantity, for
            // example 10 − 6 = 4. Rows come out in order of schedule date, earliest first. The
            // fully received nut schedule and the cancelled order do not appear.
            Assert.Equal(new[] { "PO/2 BOLT 2026-04-15 6 6", "PO/1 BOLT 2026-04-20 10 4" }, StockReportRows.Fields(json, "DocumentNumber", "ItemCode", "ScheduleDate", "ScheduleQuantity", "SchedulePending"));
        }

        [Fact]
        public void GetMMHeadRegisterDetailWithScheduleGivesEachLineWithItsSchedules()
        {
            Orders();
            TestDatabase.Execute("DELETE FROM TMMSCHEDULE WHERE MMSCHEDULEID IN (15911, 15912, 15921, 15931)");
            TestDatabase.Execute("INSERT INTO TMMSCHEDULE (MMSCHEDULEID, DOCUMENTID, DOCUMENTDETAILID, SCHEDULEDATE, SCHEDULEQUANTITY, GOODQUANTITY) VALUES "
                + "(15911, 1591, 15911, '2026-04-20', 6, 6), (15912, 1591, 15911, '2026-04-25', 4, 0)");

            string json = (string)Program.Run("MMReportsBLL", "GetMMHeadRegisterDetailWithSchedule", new[] { "0", "0", "10", OrderCriteria }, TestDatabase.Login());

            // A line with two schedules gives two rows. A line with no schedule still appears
            // once, with the default DateTime value and a quantity of 0. This report includes the
            // cancelled PO/3.
            Assert.Equal(new[] { "PO/1 BOLT 10 2026-04-20 6", "PO/1 BOLT 10 2026-04-25 4", "PO/1 NUT 5 0001-01-01 0", "PO/2 BOLT 6 0001-01-01 0", "PO/3 BOLT 1 0001-01-01 0" },
                StockReportRows.Fields(json, "DocumentNumber", "ItemCode", "GoodQuantity", "ScheduleDate", "ScheduleQuantity"));
        }

        /// <summary>Orders with the open quantities of their lines: 4 bolts of PO/1 and 6 of PO/2.</summary>
        static void PendingOrders()
        {
            Orders();
            TestDatabase.Execute("DELETE FROM TPENDINGALLOCATION WHERE ALLOTEDALLOCATIONID IN (15911, 15912, 15921)");
            // The pending quantities are 4 on PO/1's bolt line, 0 on its nut line and 6 on PO/2's
            // bolt line. Later tests read these rows instead of BALANCEQUANTITY.
            TestDatabase.Execute("INSERT INTO TPENDINGALLOCATION (ALLOTEDALLOCATIONID, ALLOCATIONNATURE, OBJECTHEADERID, OBJECTID, ITEMID, SKUID, PENDINGQUANTITY) VALUES "
                + "(15911, 1, 1591, 15911, 1501, 1501, 4), (15912, 1, 1591, 15912, 1502, 1502, 0), (15921, 1, 1592, 15921, 1501, 1501, 6)");
        }

        [Fact]
        public void GetMMPendingRegisterGivesTheOpenLinesWithTheirPendingValue()
        {
            PendingOrders();

            // The first argument is "1", followed by the paging pair and the criteria.
            string json = (string)Program.Run("MMReportsBLL", "GetMMPendingRegister", new[] { "1", "0", "10", OrderCriteria }, TestDatabase.Login());

            // The pending value is the open quantity times the line rate: 4 × 2 = 8 and 6 × 3 =
            // 18. The nut line, with 0 pending, is left out.
            Assert.Equal(new[] { "PO/1 SUP15 BOLT 10 4 8", "PO/2 SUP16 BOLT 6 6 18" }, StockReportRows.Fields(json, "DocumentNumber", "AccountCode", "ItemCode", "TotalOrderQuantity", "TotalPending", "TotalPendingValue"));
        }

        [Fact]
        public void GetMMPendingRegisterWithoutScheduleGivesTheOpenLines()
        {
            PendingOrders();

            string json = (string)Program.Run("MMReportsBLL", "GetMMPendingRegisterWithoutSchedule", new[] { "0", "0", "10", OrderCriteria }, TestDatabase.Login());

            // Each line's PendingBalanceQuantity comes from its allocation row: 4 of 10 for PO/1's
            // line and 6 of 6 for PO/2's line.
            Assert.Equal(new[] { "PO/1 15911 10 4", "PO/2 15921 6 6" }, StockReportRows.Fields(json, "DocumentNumber", "DocumentDetailId", "GoodQuantity", "PendingBalanceQuantity"));
        }

        [Fact]
        public void GetMMHeadPendingRegisterGivesEachOpenDocumentWithItsPendingQuantity()
        {
            PendingOrders();
            // Opening 2 nuts on PO/1 shows that the head report adds up all of a document's open
            // lines.
            TestDatabase.Execute("UPDATE TPENDINGALLOCATION SET PENDINGQUANTITY = 2 WHERE ALLOTEDALLOCATIONID = 15912");

            string json = (string)Program.Run("MMReportsBLL", "GetMMHeadPendingRegister", new[] { "0", "10", OrderCriteria }, TestDatabase.Login());

            // PO/1's pending quantity is the 4 open bolts plus the 2 open nuts, which gives 6.
            Assert.Equal(new[] { "PO/1 SUP15 6", "PO/2 SUP16 6" }, StockReportRows.Fields(json, "DocumentNumber", "PartyCode", "PendingQuantity"));
        }

        [Fact]
        public void GetStockPositionDetailGivesEachPositionWithItsBinAndValue()
        {
            StockLedgerBLLTests.SetUpMasters();
            TestDatabase.Execute("UPDATE MITEM SET LASTPURCHASERATE = 2 WHERE ITEMID = 1501");
            TestDatabase.Execute("INSERT INTO TSTOCKPOSITION (OUID, STOREID, ITEMID, SKUID, QUANTITY, REJECTEDQUANTITY) VALUES (1, 1501, 1501, 1501, 12, 1), (1, 1501, 1502, 1502, 15, 0)");
            TestDatabase.Execute("DELETE FROM MITEMSTOCK WHERE ITEMSTOCKID = 1501");
            // Only the bolt gets a bin number.
            TestDatabase.Execute("INSERT INTO MITEMSTOCK (ITEMSTOCKID, STOREID, ITEMID, SKUID, BINNUMBER) VALUES (1501, 1501, 1501, 1501, 'R1-B2')");

            // In this method the criteria come second and the paging pair comes after them.
            string json = (string)Program.Run("MMReportsBLL", "GetStockPositionDetail", new[] { "0", StockReportRows.Criteria(null, null, "StoreId", "1501"), "0", "10" }, TestDatabase.Login());

            // The bolt has 12 good and 1 rejected, giving 13 in total, and a value of 12 × 2 = 24.
            // The nut has no bin, so BinNumber is null. Its value of 0 depends on the rate
            // SetUpMasters leaves on item 1502, because this test sets only the bolt's rate.
            Assert.Equal(new[] { "BOLT R1-B2 13 12 24", "NUT null 15 15 0" }, StockReportRows.Fields(json, "ItemCode", "BinNumber", "TotalQuantity", "GoodQuantity", "PostedValue"));
        }

        /// <summary>Orders with the suppliers' list rates: SUP15 bolts at 2 and nuts at 1.5, SUP16 bolts at 3.</summary>
        static void ListRates()
        {
            Orders();
            TestDatabase.Execute("DELETE FROM MITEMPARTY WHERE ITEMPARTYID IN (1501, 1502, 1503)");
            // SUP15's list rates are 2 for bolts and 1.5 for nuts, and SUP16's list rate is 3 for
            // bolts. The orders were placed at 2 and 3 for bolts on PO/1 and PO/2, 1 for the bolt
            // on PO/3, and 1 for the nut on PO/1.
            TestDatabase.Execute("INSERT INTO MITEMPARTY (ITEMPARTYID, ITEMID, SKUID, PARTYID, RATE) VALUES (1501, 1501, 1501, 1501, 2), (1502, 1502, 1502, 1501, 1.5), (1503, 1501, 1501, 1502, 3)");
        }

        [Fact]
        public void GetRateComparisonGivesTheLinesWhoseRateDiffersFromTheListRate()
        {
            ListRates();

            // With a first argument of "0", every line comes back with its list rate.
            string all = (string)Program.Run("MMReportsBLL", "GetRateComparison", new[] { "0", OrderCriteria, "0", "10" }, TestDatabase.Login());
            // With "1", only lines whose order rate differs from the list rate come back.
            string differing = (string)Program.Run("MMReportsBLL", "GetRateComparison", new[] { "1", OrderCriteria, "0", "10" }, TestDatabase.Login());

            // Every line appears here, including the cancelled PO/3, with bolt lines before the
            // nut line.
            Assert.Equal(new[] { "PO/1 BOLT SUP15 2", "PO/2 BOLT SUP16 3", "PO/3 BOLT SUP15 2", "PO/1 NUT SUP15 1.5" }, StockReportRows.Fields(all, "DocumentNumber", "ItemCode", "AccountCode", "MasterRate"));
            // PO/3's bolt (1 against 2) and PO/1's nut (1 against 1.5) remain. The bolt lines that
            // matched their list rates drop out.
            Assert.Equal(new[] { "PO/3 BOLT SUP15 2", "PO/1 NUT SUP15 1.5" }, StockReportRows.Fields(differing, "DocumentNumber", "ItemCode", "AccountCode", "MasterRate"));
        }

        [Fact]
        public void GetRateDifferenceGivesTheLinesOffTheListRateWithBothRates()
        {
            ListRates();

            string json = (string)Program.Run("MMReportsBLL", "GetRateDifference", new[] { "0", "0", "10", OrderCriteria }, TestDatabase.Login());

            // Each row carries both rates, the order rate and then the list rate, for the same two
            // lines that differ.
            Assert.Equal(new[] { "PO/1 NUT 1 1.5", "PO/3 BOLT 1 2" }, StockReportRows.Fields(json, "DocumentNumber", "ItemCode", "ItemRate", "MasterRate"));
        }

        [Fact]
        public void GetLoadMMPendingInDeliveryGivesTheOpenLinesOfActiveDeliveryTrackedOrders()
        {
            PendingOrders();
            // The type is switched to delivery tracking, which this report requires.
            TestDatabase.Execute("UPDATE MBIZTRANSACTIONTYPE SET ISDELIVERYTRACKING = 1 WHERE BIZTRANSACTIONTYPEID = 1506");
            // Only SUP15 gets a short name, so SUP16's rows show null.
            TestDatabase.Execute("UPDATE MPARTY SET PARTYSHORTNAME = 'S15' WHERE PARTYID = 1501");

            string json = (string)Program.Run("MMReportsBLL", "GetLoadMMPendingInDelivery", new[] { "2", "0", "10", OrderCriteria }, TestDatabase.Login());

            // The delivery quantity equals the pending quantity, 4 and 6. The nut line, with 0
            // pending, is left out.
            Assert.Equal(new[] { "PO/1 S15 BOLT 4", "PO/2 null BOLT 6" }, StockReportRows.Fields(json, "DocumentNumber", "PartyShortName", "ItemCode", "DeliveryQty"));
        }

        /// <summary>
        /// Work orders of type 1508: WO/1 (1 April, process CUT) for 10 bolts, 6 produced and 1
        /// rejected, and 5 nuts, all produced; WO/2 (2 April, process CUT) for 4 bolts, none produced.
        /// </summary>
        static void WorkOrders()
        {
            StockLedgerBLLTests.SetUpMasters();
            TestDatabase.Execute("DELETE FROM MPROCESS WHERE PROCESSID = 1501");
            TestDatabase.Execute("INSERT INTO MPROCESS (PROCESSID, PROCESSCODE, PROCESSNAME) VALUES (1501, 'CUT', 'Cutting')");
            // Indent lines are deleted before their heads, the same order Orders uses.
            TestDatabase.Execute("DELETE FROM TINDENTDETAIL WHERE INDENTID IN (1591, 1592)");
            TestDatabase.Execute("DELETE FROM TINDENT WHERE INDENTID IN (1591, 1592)");
            TestDatabase.Execute("INSERT INTO TINDENT (INDENTID, BIZTRANSACTIONTYPEID, OUID, PERIODID, INDENTDATE, INDENTNUMBER, PROCESSID, WORKCENTERID, PARTYBRANCHID) VALUES "
                + "(1591, 1508, 1, 1, '2026-04-01', 'WO/1', 1501, -1, -1), (1592, 1508, 1, 1, '2026-04-02', 'WO/2', 1501, -1, -1)");
            // WO/1's bolt line is planned at 10, with 6 produced and 1 rejected. Its nut line is
            // fully produced. WO/2's bolt line has produced nothing.
            TestDatabase.Execute("INSERT INTO TINDENTDETAIL (INDENTDETAILID, INDENTID, SLNO, ITEMID, SKUID, ORIGINALPLANNEDQUANTITY, PLANNEDQUANTITY, PRODUCEDQUANTITY, REJECTEDQUANTITY) VALUES "
                + "(15911, 1591, 1, 1501, 1501, 10, 10, 6, 1), (15912, 1591, 2, 1502, 1502, 5, 5, 5, 0), (15921, 1592, 1, 1501, 1501, 4, 4, 0, 0)");
        }

        /// <summary>
        /// These criteria limit a report to the work-order type 1508.
        /// </summary>
        static readonly string WorkOrderCriteria = StockReportRows.Criteria(null, null, "BIZTransactionTypeId", "1508");

        [Fact]
        public void GetWorkOrderListReportGivesEachWorkOrderLineWithWhatIsPending()
        {
            WorkOrders();

            string json = (string)Program.Run("MMReportsBLL", "GetWorkOrderListReport", new[] { "0", "10", WorkOrderCriteria }, TestDatabase.Login());

            // The pending quantity is planned minus produced, without the rejected quantity: 10 −
            // 6 = 4, 5 − 5 = 0 and 4 − 0 = 4.
            Assert.Equal(new[] { "BOLT CUT 10 6 1 4", "NUT CUT 5 5 0 0", "BOLT CUT 4 0 0 4" }, StockReportRows.Fields(json, "ItemCode", "ProcessCode", "Planned", "Produced", "RejectedQuantity", "PendingOrderQuantity"));
        }

        [Fact]
        public void GetWorkOrderStatusReportSumsTheWorkOrdersPerItemAndProcess()
        {
            WorkOrders();

            string json = (string)Program.Run("MMReportsBLL", "GetWorkOrderStatusReport", new[] { "0", "10", WorkOrderCriteria }, TestDatabase.Login());

            // The bolt lines of both work orders merge into one row: 2 orders, 10 + 4 = 14
            // planned, 6 produced and 4 + 4 = 8 pending.
            Assert.Equal(new[] { "BOLT CUT 2 14 6 8", "NUT CUT 1 5 5 0" }, StockReportRows.Fields(json, "ItemCode", "ProcessCode", "NoofWorkOrder", "Planned", "Produced", "PendingOrderQuantity"));
        }

        [Fact]
        public void GetWorkOrderSummaryReportSumsTheWorkOrdersPerProcess()
        {
            WorkOrders();

            string json = (string)Program.Run("MMReportsBLL", "GetWorkOrderSummaryReport", new[] { "1", "0", "10", WorkOrderCriteria }, TestDatabase.Login());

            // Both work orders share the CUT process, so there is one row: 2 orders, 2 items, 10 +
            // 5 + 4 = 19 planned, 6 + 5 = 11 produced and 8 pending.
            Assert.Equal(new[] { "CUT 2 2 19 11 8" }, StockReportRows.Fields(json, "ProcessCode", "NoofWorkOrder", "NoofItems", "Planned", "Produced", "PendingOrderQuantity"));
        }

        [Fact]
        public void GetJPCWiseLotReportGivesTheLotsOfTheDocumentLines()
        {
            Orders();
            TestDatabase.Execute("DELETE FROM TLOTDETAIL WHERE ITEMID IN (1501, 1502)");
            TestDatabase.Execute("DELETE FROM TLOT WHERE LOTID IN (1501, 1502)");
            TestDatabase.Execute("INSERT INTO TLOT (LOTID, LOTNUMBER, ITEMID, SKUID, OUID, LOTDATE) VALUES (1501, 'L-A', 1501, 1501, 1, '2026-04-01'), (1502, 'L-B', 1501, 1501, 1, '2026-04-01')");
            // The lot detail rows link lot L-B to PO/2's bolt line and lot L-A to PO/1's bolt
            // line. They are inserted in that order.
            TestDatabase.Execute("INSERT INTO TLOTDETAIL (BIZTRANSACTIONTYPEID, OBJECTHEADERTYPEID, OBJECTHEADERID, OBJECTTYPEID, OBJECTID, LOTID, ITEMID, SKUID, QUANTITY, OUID, STOREID, STOCKLEDGERNUMBER, STOCKLEDGERDATE, REMARKS) VALUES "
                + "(1506, -1899997952, 1592, -1899997854, 15921, 1502, 1501, 1501, 6, 1, 1501, 'PO/2', '2026-04-10', 'second'), (1506, -1899997952, 1591, -1899997854, 15911, 1501, 1501, 1501, 10, 1, 1501, 'PO/1', '2026-04-03', 'first')");

            string json = (string)Program.Run("MMReportsBLL", "GetJPCWiseLotReport", new[] { "0", "10", OrderCriteria }, TestDatabase.Login());

            // L-A comes back first even though it was inserted second, so the order comes from the
            // report and not from insertion.
            Assert.Equal(new[] { "L-A PO/1 first BOLT", "L-B PO/2 second BOLT" }, StockReportRows.Fields(json, "LotNumber", "StockLedgerNumber", "Remarks", "ItemCode"));
        }

        [Fact]
        public void GetMMHeadRegisterWithDetailGivesTheDocumentLinesByItemAndParty()
        {
            Orders();

            // The first argument "2" gives rows sorted by item, then party, then document. The
            // cancelled PO/3 is included.
            string json = (string)Program.Run("MMReportsBLL", "GetMMHeadRegisterWithDetail", new[] { "2", "0", "10", OrderCriteria }, TestDatabase.Login());

            Assert.Equal(new[] { "BOLT SUP15 PO/1 10 20", "BOLT SUP15 PO/3 1 1", "BOLT SUP16 PO/2 6 18", "NUT SUP15 PO/1 5 5" },
                StockReportRows.Fields(json, "ItemCode", "AccountCode", "DocumentNumber", "GoodQuantity", "ItemNetValue"));
        }

        /// <summary>
        /// Orders sold to patient 1501 (Asha) with lot L-A (expiry 30 June 2027) on the bolt line of
        /// PO/1 and fitter (doctor) 1501 on it; PO/1's bolts due 20 April, PO/2's 15 April.
        /// </summary>
        static void OpticalSales()
        {
            Orders();
            TestDatabase.Execute("DELETE FROM MCONTACT WHERE CONTACTID = 1501");
            // The contact's full name is reported as the patient name, and the first name is used
            // by the fitting report.
            TestDatabase.Execute("INSERT INTO MCONTACT (CONTACTID, NAME, FIRSTNAME) VALUES (1501, 'Asha R', 'Asha')");
            TestDatabase.Execute("DELETE FROM MEMPLOYEE WHERE EMPLOYEEID = 1501");
            TestDatabase.Execute("INSERT INTO MEMPLOYEE (EMPLOYEEID, EMPLOYEECODE, EMPLOYEENAME) VALUES (1501, 'DR1', 'Dr Rao')");
            TestDatabase.Execute("DELETE FROM TLOTDETAIL WHERE LOTID = 1501");
            TestDatabase.Execute("DELETE FROM TLOT WHERE LOTID = 1501");
            TestDatabase.Execute("INSERT INTO TLOT (LOTID, LOTNUMBER, ITEMID, SKUID, OUID, LOTDATE, LOTEXPIRYDATE) VALUES (1501, 'L-A', 1501, 1501, 1, '2026-03-01', '2027-06-30')");
            // All three heads get the same contact, so every line shows the same patient.
            TestDatabase.Execute("UPDATE TMMHEAD SET CONTACTID = 1501 WHERE DOCUMENTID IN (1591, 1592, 1593)");
            TestDatabase.Execute("UPDATE TMMDETAIL SET LOTID = NULL, REFERENCEEMPLOYEEID = NULL WHERE DOCUMENTID IN (1591, 1592, 1593)");
            TestDatabase.Execute("UPDATE TMMDETAIL SET LOTID = 1501, REFERENCEEMPLOYEEID = 1501, REQUIREDDELIVERYDATE = '2026-04-20' WHERE DOCUMENTDETAILID = 15911");
            TestDatabase.Execute("UPDATE TMMDETAIL SET REQUIREDDELIVERYDATE = '2026-04-15' WHERE DOCUMENTDETAILID = 15921");
        }

        [Fact]
        public void GetDrugSaleReportGivesTheActiveLinesWithLotExpiryPatientAndDoctor()
        {
            OpticalSales();

            string json = (string)Program.Run("MMReportsBLL", "GetDrugSaleReport", new[] { "0", "10", OrderCriteria }, TestDatabase.Login());

            // Only lines of active documents appear. The lines with no lot show a null batch, the
            // default DateTime expiry and a null doctor name.
            Assert.Equal(new[] { "PO/1 BOLT Asha R L-A 2027-06-30 Dr Rao 10", "PO/1 NUT Asha R null 0001-01-01 null 5", "PO/2 BOLT Asha R null 0001-01-01 null 6" },
                StockReportRows.Fields(json, "DocumentNumber", "Code", "PatientName", "Batch", "LotExpiryDate", "Doctorname", "Qty"));
        }

        [Fact]
        public void UpdateFittingStatusMarksTheLinesAndTheTrackReportShowsIt()
        {
            OpticalSales();

            // The criteria give the line to change and the values to set on it: the fitting status
            // and the reference employee.
            string updated = (string)Program.Run("MMReportsBLL", "UpdateFittingStatus", new[] { StockReportRows.Criteria(null, null, "DocumentDetailId", "15921", "FittingStatus", "Fitted", "ReferenceEmployeeId", "1501") }, TestDatabase.Login());
            string json = (string)Program.Run("MMReportsBLL", "GetFittingStatusTrackReport", new[] { "0", "10", StockReportRows.Criteria(null, null, "BIZTransactionTypeId", "1506", "ItemId", "1501") }, TestDatabase.Login());

            Assert.Equal("Detail Updated.", updated);
            // The update returns a plain status text. Lines are sorted by required delivery date,
            // earliest first, so PO/2 comes before PO/1. PO/2 now shows the fitted status and the
            // employee code from the update. PO/1 keeps a null status but shows the employee set
            // by OpticalSales.
            Assert.Equal(new[] { "PO/2 Asha BOLT Fitted DR1 2026-04-15", "PO/1 Asha BOLT null DR1 2026-04-20" },
                StockReportRows.Fields(json, "DocumentNumber", "FirstName", "ItemCode", "FStatus", "EmployeeCode", "RequiredDeliveryDate"));
        }

        [Fact]
        public void UpdateFittingStatusRefusesCriteriaWithoutLines()
        {
            OpticalSales();

            // The criteria set a status but name no DocumentDetailId, and the call must throw.
            var error = Assert.ThrowsAny<Exception>(() => Program.Run("MMReportsBLL", "UpdateFittingStatus", new[] { StockReportRows.Criteria(null, null, "FittingStatus", "Fitted") }, TestDatabase.Login()));

            // The exception may come back wrapped, so the code is looked for in the inner message
            // when there is one.
            Assert.Contains("UNID0068", (error.InnerException ?? error).Message);
            // No line received a fitting status, so the refused call changed nothing.
            Assert.Equal(new[] { "0" }, TestDatabase.Rows("SELECT COUNT(*) FROM TMMDETAIL WHERE DOCUMENTID IN (1591, 1592, 1593) AND FITTINGSTATUS IS NOT NULL"));
        }

        [Fact]
        public void UpdatePendingPOStatusClosesTheLineAndClearsItsOpenQuantity()
        {
            PendingOrders();

            // Only DocumentDetailId is given. The line to close is picked by that id alone.
            string updated = (string)Program.Run("MMReportsBLL", "UpdatePendingPOStatus", new[] { StockReportRows.Criteria(null, null, "DocumentDetailId", "15911") }, TestDatabase.Login());

            Assert.Equal("Detail Updated.", updated);
            Assert.Equal(new[] { "15911 1", "15912 0", "15921 0" }, TestDatabase.Rows("SELECT DOCUMENTDETAILID, PENDINGPOSTATUS FROM TMMDETAIL WHERE DOCUMENTID IN (1591, 1592) ORDER BY DOCUMENTDETAILID"));
            // Closing the line also sets its pending quantity to 0, while PO/2's 6 stays as it
            // was.
            Assert.Equal(new[] { "15911 0", "15912 0", "15921 6" }, TestDatabase.Rows("SELECT ALLOTEDALLOCATIONID, PENDINGQUANTITY FROM TPENDINGALLOCATION WHERE ALLOTEDALLOCATIONID IN (15911, 15912, 15921) ORDER BY 1"));
        }

        [Fact]
        public void UpdatePendingPOStatusRefusesCriteriaWithoutLines()
        {
            PendingOrders();

            // A status value without a line id is refused in the same way as the fitting update.
            var error = Assert.ThrowsAny<Exception>(() => Program.Run("MMReportsBLL", "UpdatePendingPOStatus", new[] { StockReportRows.Criteria(null, null, "PendingPOStatus", "1") }, TestDatabase.Login()));

            Assert.Contains("UNID0068", (error.InnerException ?? error).Message);
            // The bolt line's pending 4 is unchanged, so nothing was written before the refusal.
            Assert.Equal(new[] { "4" }, TestDatabase.Rows("SELECT PENDINGQUANTITY FROM TPENDINGALLOCATION WHERE ALLOTEDALLOCATIONID = 15911"));
        }

        [Fact]
        public void GetMMHeadWithDetailAndChargesRegisterGivesEachLineWithItsOwnAndItsDocumentsCharges()
        {
            Orders();
            TestDatabase.Execute("DELETE FROM MCHARGEELEMENT WHERE CHARGEELEMENTID IN (1501, 1502)");
            TestDatabase.Execute("INSERT INTO MCHARGEELEMENT (CHARGEELEMENTID, CHARGEELEMENTCODE, CHARGEELEMENTNAME) VALUES (1501, 'GST', 'Goods and services tax'), (1502, 'FRT', 'Freight')");
            TestDatabase.Execute("DELETE FROM MCHARGEDETAIL WHERE CHARGEDETAILID IN (1501, 1502)");
            // Both charge details belong to charge 1501, one for GST and one for freight.
            TestDatabase.Execute("INSERT INTO MCHARGEDETAIL (CHARGEDETAILID, CHARGEID, SLNO, CHARGEELEMENTID) VALUES (1501, 1501, 1, 1501), (1502, 1501, 2, 1502)");
            TestDatabase.Execute("DELETE FROM TMMCHARGES WHERE DOCUMENTID IN (1591, 1592)");
            TestDatabase.Execute("INSERT INTO TMMCHARGES (DOCUMENTCHARGESID, DOCUMENTID, DOCUMENTDETAILID, SLNO, CHARGEDETAILID, CALCULATEDVALUE, AMOUNTPLUS) VALUES "
                + "(15921, 1592, 15921, 1, 1501, 3.24, 3.24), (15922, 1592, -1, 2, 1502, 5, 5), (15911, 1591, 15911, 1, 1501, 3.6, 3.6)");

            // The criteria select document 1592 alone, so PO/1's charge is left out.
            string json = (string)Program.Run("MMReportsBLL", "GetMMHeadWithDetailAndChargesRegister", new[] { "0", "10", StockReportRows.Criteria(null, null, "DocumentId", "1592") }, TestDatabase.Login());

            // PO/2's single line is reported twice: once with its own GST and once with the
            // freight row, which keeps the detail id -1.
            Assert.Equal(new[] { "PO/2 BOLT 15921 GST 3.24", "PO/2 BOLT -1 FRT 5" }, StockReportRows.Fields(json, "DocumentNumber", "ItemCode", "MMChargesDocumentDetailId", "ChargeElementCode", "CalculatedValue"));
        }

        [Fact]
        public void GetWhereUsedRegisterGivesEachLineWithTheDocumentsThatUsedIt()
        {
            Orders();
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID = 1594");
            // GRN/94 is a document of type 1501 that takes goods from PO/1.
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, DOCUMENTNUMBER, DOCUMENTDATE, BIZTRANSACTIONTYPEID, OUID, PARTYID, STOREID, STATUS) VALUES (1594, 'GRN/94', '2026-04-15', 1501, 1, 1501, 1501, 0)");
            TestDatabase.Execute("DELETE FROM TPENDINGALLOCATION WHERE ALLOTEDALLOCATIONID IN (15911, 15921, 15941)");
            // Allocation 15941 points back to 15911 through PREALLOTEDALLOCATIONID, which links
            // the receipt to PO/1's bolt line. The other two allocations use -1 there.
            TestDatabase.Execute("INSERT INTO TPENDINGALLOCATION (ALLOTEDALLOCATIONID, PREALLOTEDALLOCATIONID, OBJECTHEADERID, OBJECTID, ITEMID, SKUID, PENDINGQUANTITY) VALUES "
                + "(15911, -1, 1591, 15911, 1501, 1501, 4), (15921, -1, 1592, 15921, 1501, 1501, 6), (15941, 15911, 1594, 15941, 1501, 1501, 0)");

            string json = (string)Program.Run("MMReportsBLL", "GetWhereUsedRegister", new[] { "0", "10", StockReportRows.Criteria(null, null, "BIZTransactionTypeId", "1506", "ItemId", "1501") }, TestDatabase.Login());

            // PO/1 shows the document that used it. PO/2 and the cancelled PO/3 have no follow-up
            // document and show null.
            Assert.Equal(new[] { "PO/1 BOLT 10 GRN/94", "PO/2 BOLT 6 null", "PO/3 BOLT 1 null" }, StockReportRows.Fields(json, "DocumentNumber", "ItemCode", "OrderQuantity", "AdjDocumentNumber"));
        }

        [Fact]
        public void GetDutyAbstractGivesTheDutyTypesChargesOfTheDocuments()
        {
            // The document value and charge amounts expected below come from the rows
            // RegisterBLLTests.ChargedSale inserts for type 8801.
            RegisterBLLTests.ChargedSale();

            string json = (string)Program.Run("MMReportsBLL", "GetDutyAbstract", new[] { "0", "0", "10", StockReportRows.Criteria(null, null, "BIZTransactionTypeId", "8801") }, TestDatabase.Login());

            // The input and amount columns for each GST half are reported apart, and other charges
            // add up to 50.
            Assert.Equal(new[] { "NODUTY 286 9 18 9 18 50" }, StockReportRows.Fields(json, "TransactionTypeCode", "DocumentValue", "CGSTInput", "CGSTAmount", "SGSTInput", "SGSTAmount", "OthersAmount"));
        }

        [Fact]
        public void GetDutyAbstractCarriesTheGrandTotalsOfDocumentsWithGSTAndNoDuty()
        {
            RegisterBLLTests.ChargedSale();

            // This runs the same call as the test above, and here it checks the grand-total
            // fields.
            string json = (string)Program.Run("MMReportsBLL", "GetDutyAbstract", new[] { "0", "0", "10", StockReportRows.Criteria(null, null, "BIZTransactionTypeId", "8801") }, TestDatabase.Login());

            // The totals tested the duty amounts alone, found none and came back empty.
            Assert.Equal(new[] { "NODUTY 18 18 286" }, StockReportRows.Fields(json, "TransactionTypeCode", "TotalCGSTAmount", "TotalSGSTAmount", "TotalDocumentValue"));
        }

        [Fact]
        public void GetOBLARIOPrescriptionReportGivesTheActiveDocumentsWithTheirPrescriptions()
        {
            // Prescriptions are deleted before the heads they refer to.
            TestDatabase.Execute("DELETE FROM TERPGLASSPRESCRIPTION WHERE ERPGLASSPRESCRIPTIONID IN (15761, 15762, 15764)");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID IN (15761, 15762, 15763, 15764)");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 1576");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (1576, 'OPT', 'Optical sale', -1799999905, 1, 1)");
            // The statuses are 1 for OPT/1, 0 for OPT/2 and OPT/3, and 2 for OPT/4.
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, DOCUMENTNUMBER, DOCUMENTDATE, BIZTRANSACTIONTYPEID, OUID, STATUS) VALUES "
                + "(15761, 'OPT/1', '2026-04-02', 1576, 1, 1), (15762, 'OPT/2', '2026-04-03', 1576, 1, 0), (15763, 'OPT/3', '2026-04-04', 1576, 1, 0), (15764, 'OPT/4', '2026-04-05', 1576, 1, 2)");
            // A prescription on the active, the pending and the deleted sale; none on OPT/3.
            TestDatabase.Execute("INSERT INTO TERPGLASSPRESCRIPTION (ERPGLASSPRESCRIPTIONID, DOCUMENTID, RDVSPH, RDVCY, RDVAXIS, LDVSPH, LDVCY, LDVAXIS, RNVSPH, LNVSPH) VALUES "
                + "(15761, 15761, '-1.25', '-0.50', '90', '-1.00', '-0.25', '80', '+1.50', '+1.50'), (15762, 15762, '+0.75', '0', '0', '+1.00', '0', '0', '+2.00', '+2.00'), "
                + "(15764, 15764, '-3.00', '0', '0', '-3.00', '0', '0', '0', '0')");

            string json = (string)Program.Run("MMReportsBLL", "GetOBLARIOPrescriptionReport", new[] { "0", "10", StockReportRows.Criteria(null, null, "BIZTransactionTypeId", "1576") }, TestDatabase.Login());

            // Only documents with a prescription and a status other than 2 appear. OPT/3 has no
            // prescription and OPT/4 has status 2. The prescription values are text and come back
            // exactly as stored.
            Assert.Equal(new[] { "OPT/1 OPT -1.25 -0.50 90 -1.00 -0.25 80 +1.50 +1.50", "OPT/2 OPT +0.75 0 0 +1.00 0 0 +2.00 +2.00" },
                StockReportRows.Fields(json, "DocumentNumber", "BIZTransactionTypeCode", "RDVSPH", "RDVCY", "RDVAXIS", "LDVSPH", "LDVCY", "LDVAXIS", "RNVSPH", "LNVSPH"));
        }

        [Fact]
        public void GetSalesRegisterChargesWithDimensionGivesEachActiveLineWithItsStockType()
        {
            Orders();
            // Every line is reset to stock type 0 first, so only the nut line differs.
            TestDatabase.Execute("UPDATE TMMDETAIL SET STOCKPOSTTYPE = 0 WHERE DOCUMENTID IN (1591, 1592, 1593)");
            TestDatabase.Execute("UPDATE TMMDETAIL SET STOCKPOSTTYPE = 2 WHERE DOCUMENTDETAILID = 15912");

            string json = (string)Program.Run("MMReportsBLL", "GetSalesRegisterChargesWithDimension", new[] { "0", "10", OrderCriteria }, TestDatabase.Login());

            // The cancelled PO/3 is left out. Each row joins the line's organisation unit, store,
            // party and item codes with its own stock type, serial number and rate.
            Assert.Equal(new[] { "OU1 PO/1 Purchase order SUP15 ST15 0 1 BOLT 2", "OU1 PO/1 Purchase order SUP15 ST15 2 2 NUT 1", "OU1 PO/2 Purchase order SUP16 ST15 0 1 BOLT 3" },
                StockReportRows.Fields(json, "OUCODE", "NUMBER", "Type", "PARTYCODE", "STORECODE", "STOCKTYPE", "SLNO", "ITEMCODE", "RATE"));
        }
    }
}
