using System;
using System.Linq;
using Evrenia.MM.Example;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class MMReportsBLLTests
    {
        [Fact]
        public void GetStockLedgerGivesThePeriodsPostingsOfTheItemInOrder()
        {
            StockReportRows.Seed();

            string json = (string)Program.Run("MMReportsBLL", "GetStockLedger", new[] { "0", "10", StockReportRows.Criteria(new DateTime(2026, 4, 1), new DateTime(2026, 4, 30), "ItemId", "1501") }, TestDatabase.Login());

            Assert.Equal(new[] { "GRN/2 GRN 6 0 18", "INV/3 SAL 0 4 10" },
                StockReportRows.Fields(json, "StockLedgerNumber", "BizTransactionTypeCode", "InwardQuantity", "OutwardQuantity", "PostedValue"));
        }

        [Fact]
        public void GetStockLedgerOpeningStockGivesEachItemsStockAndValueBeforeTheDate()
        {
            StockReportRows.Seed();

            string json = (string)Program.Run("MMReportsBLL", "GetStockLedgerOpeningStock", new[] { "1", "2026-04-15" }, TestDatabase.Login());

            Assert.Equal(new[] { "BOLT 16 43", "NUT 20 20" },
                StockReportRows.Fields(json, "ItemCode", "OpeningStock", "PostedValue").Where(r => r.StartsWith("BOLT ") || r.StartsWith("NUT ")));
        }
        [Fact]
        public void GetStockPositionGroupsThePositionsByTheDimensionWithTheirValue()
        {
            StockLedgerBLLTests.SetUpMasters();
            TestDatabase.Execute("UPDATE MITEM SET LASTPURCHASERATE = 2 WHERE ITEMID = 1501");
            TestDatabase.Execute("UPDATE MITEM SET LASTPURCHASERATE = 1 WHERE ITEMID = 1502");
            TestDatabase.Execute("INSERT INTO TSTOCKPOSITION (OUID, STOREID, ITEMID, SKUID, QUANTITY, REJECTEDQUANTITY) VALUES (1, 1501, 1501, 1501, 12, 1), (1, 1501, 1502, 1502, 15, 0)");

            string byItem = (string)Program.Run("MMReportsBLL", "GetStockPosition", new[] { "0", "0", "10", StockReportRows.Criteria(null, null, "StoreId", "1501") }, TestDatabase.Login());
            string byStore = (string)Program.Run("MMReportsBLL", "GetStockPosition", new[] { "7", "0", "10", StockReportRows.Criteria(null, null, "StoreId", "1501") }, TestDatabase.Login());

            Assert.Equal(new[] { "BOLT 13 12 1 24", "NUT 15 15 0 15" }, StockReportRows.Fields(byItem, "Code", "Quantity", "GoodQuantity", "RejectedQuantity", "PostedValue"));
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
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTID IN (1591, 1592, 1593)");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID IN (1591, 1592, 1593)");
            TestDatabase.Execute("DELETE FROM MPARTY WHERE PARTYID IN (1501, 1502)");
            TestDatabase.Execute("INSERT INTO MPARTY (PARTYID, PARTYCODE, PARTYNAME) VALUES (1501, 'SUP15', 'Supplier 15'), (1502, 'SUP16', 'Supplier 16')");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 1506");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONCLASS WHERE BIZTRANSACTIONCLASSID = 1506");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONCLASS (BIZTRANSACTIONCLASSID, BIZTRANSACTIONCLASSCODE, BIZTRANSACTIONCLASSNAME, STOCKPOSTTYPE) VALUES (1506, 'PO', 'Purchase order', 2)");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (1506, 'PO', 'Purchase order', 1506, 1, 1)");
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, DOCUMENTNUMBER, DOCUMENTDATE, BIZTRANSACTIONTYPEID, OUID, PARTYID, STOREID, STATUS) VALUES "
                + "(1591, 'PO/1', '2026-04-03', 1506, 1, 1501, 1501, 0), (1592, 'PO/2', '2026-04-10', 1506, 1, 1502, 1501, 0), (1593, 'PO/3', '2026-04-12', 1506, 1, 1501, 1501, 2)");
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, SLNO, ITEMID, SKUID, GOODQUANTITY, RATE, ITEMBASICVALUE, ITEMNETVALUE, BALANCEQUANTITY) VALUES "
                + "(15911, 1591, 1, 1501, 1501, 10, 2, 20, 20, 4), (15912, 1591, 2, 1502, 1502, 5, 1, 5, 5, 0), (15921, 1592, 1, 1501, 1501, 6, 3, 18, 18, 6), (15931, 1593, 1, 1501, 1501, 1, 1, 1, 1, 0)");
        }

        internal static readonly string OrderCriteria = StockReportRows.Criteria(null, null, "BIZTransactionTypeId", "1506");

        [Fact]
        public void GetMMRegisterItemWiseReportSumsTheActiveDocumentsPerItem()
        {
            Orders();

            string json = (string)Program.Run("MMReportsBLL", "GetMMRegisterItemWiseReport", new[] { "1506", "0", "0", "10", OrderCriteria }, TestDatabase.Login());

            Assert.Equal(new[] { "BOLT 2 16 38 10 26", "NUT 1 5 5 0 0" }, StockReportRows.Fields(json, "ItemCode", "ActiveNumber", "TotalQuantity", "TotalValue", "PendingQuantity", "PendingValue"));
        }

        [Fact]
        public void GetMMRegisterPartyWiseSummaryReportSumsTheActiveDocumentsPerParty()
        {
            Orders();

            string json = (string)Program.Run("MMReportsBLL", "GetMMRegisterPartyWiseSummaryReport", new[] { "1506", "0", "0", "10", OrderCriteria }, TestDatabase.Login());

            Assert.Equal(new[] { "SUP15 1 15 25 4 8", "SUP16 1 6 18 6 18" }, StockReportRows.Fields(json, "PartyCode", "ActiveNumber", "TotalQuantity", "TotalValue", "PendingQuantity", "PendingValue"));
        }

        [Fact]
        public void GetMMPendingRegisterListReportGivesEachDocumentsOpenLines()
        {
            Orders();

            string json = (string)Program.Run("MMReportsBLL", "GetMMPendingRegisterListReport", new[] { "1506", "0", "0", "10", OrderCriteria }, TestDatabase.Login());

            Assert.Equal(new[] { "1591 SUP15 10 20 4 8", "1592 SUP16 6 18 6 18" }, StockReportRows.Fields(json, "DocumentId", "PartyCode", "TotalQuantity", "TotalValue", "PendingQuantity", "PendingValue"));
        }

        [Fact]
        public void GetMMPendingStatusReportCountsTheClasssDocumentsByStatus()
        {
            Orders();

            string json = (string)Program.Run("MMReportsBLL", "GetMMPendingStatusReport", new[] { "0", "10", OrderCriteria }, TestDatabase.Login());

            Assert.Equal(new[] { "1506 2 1 22 44 2 2 1 10 26" }, StockReportRows.Fields(json, "BiztransactionClassId", "ActiveNumber", "CancelledNumber", "TotalQuantity", "TotalValue",
                "PendingNumber", "NumberOfPendingParty", "NumberOfPendingItems", "PendingQuantity", "PendingValue"));
        }

        [Fact]
        public void GetItemWiseSummaryRegisterSumsTheDocumentsPerItem()
        {
            Orders();

            string json = (string)Program.Run("MMReportsBLL", "GetItemWiseSummaryRegister", new[] { OrderCriteria }, TestDatabase.Login());

            Assert.Equal(new[] { "BOLT 17 39", "NUT 5 5" }, StockReportRows.Fields(json, "ItemCode", "GoodQuantity", "ItemBasicValue"));
        }

        [Fact]
        public void GetDocumentHistoryGivesTheItemsActiveDocumentsNewestFirst()
        {
            Orders();

            string json = (string)Program.Run("MMReportsBLL", "GetDocumentHistory", new[] { StockReportRows.Criteria(null, null, "BIZTransactionTypeId", "1506", "ItemId", "1501") }, TestDatabase.Login());

            Assert.Equal(new[] { "PO/2 SUP16 6", "PO/1 SUP15 10" }, StockReportRows.Fields(json, "DocumentNumber", "AccountCode", "Quantity"));
        }
        [Fact]
        public void GetScheduleWisePendingGivesTheOpenSchedulesOfActiveDocuments()
        {
            Orders();
            TestDatabase.Execute("DELETE FROM TMMSCHEDULE WHERE MMSCHEDULEID IN (15911, 15912, 15921, 15931)");
            TestDatabase.Execute("INSERT INTO TMMSCHEDULE (MMSCHEDULEID, DOCUMENTID, DOCUMENTDETAILID, SCHEDULEDATE, SCHEDULEQUANTITY, GOODQUANTITY) VALUES "
                + "(15911, 1591, 15911, '2026-04-20', 10, 6), (15912, 1591, 15912, '2026-04-21', 5, 5), (15921, 1592, 15921, '2026-04-15', 6, 0), (15931, 1593, 15931, '2026-04-16', 1, 0)");

            string json = (string)Program.Run("MMReportsBLL", "GetScheduleWisePending", new[] { "0", "10", OrderCriteria }, TestDatabase.Login());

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

            Assert.Equal(new[] { "PO/1 BOLT 10 2026-04-20 6", "PO/1 BOLT 10 2026-04-25 4", "PO/1 NUT 5 0001-01-01 0", "PO/2 BOLT 6 0001-01-01 0", "PO/3 BOLT 1 0001-01-01 0" },
                StockReportRows.Fields(json, "DocumentNumber", "ItemCode", "GoodQuantity", "ScheduleDate", "ScheduleQuantity"));
        }

        /// <summary>Orders with the open quantities of their lines: 4 bolts of PO/1 and 6 of PO/2.</summary>
        static void PendingOrders()
        {
            Orders();
            TestDatabase.Execute("DELETE FROM TPENDINGALLOCATION WHERE ALLOTEDALLOCATIONID IN (15911, 15912, 15921)");
            TestDatabase.Execute("INSERT INTO TPENDINGALLOCATION (ALLOTEDALLOCATIONID, ALLOCATIONNATURE, OBJECTHEADERID, OBJECTID, ITEMID, SKUID, PENDINGQUANTITY) VALUES "
                + "(15911, 1, 1591, 15911, 1501, 1501, 4), (15912, 1, 1591, 15912, 1502, 1502, 0), (15921, 1, 1592, 15921, 1501, 1501, 6)");
        }

        [Fact]
        public void GetMMPendingRegisterGivesTheOpenLinesWithTheirPendingValue()
        {
            PendingOrders();

            string json = (string)Program.Run("MMReportsBLL", "GetMMPendingRegister", new[] { "1", "0", "10", OrderCriteria }, TestDatabase.Login());

            Assert.Equal(new[] { "PO/1 SUP15 BOLT 10 4 8", "PO/2 SUP16 BOLT 6 6 18" }, StockReportRows.Fields(json, "DocumentNumber", "AccountCode", "ItemCode", "TotalOrderQuantity", "TotalPending", "TotalPendingValue"));
        }

        [Fact]
        public void GetMMPendingRegisterWithoutScheduleGivesTheOpenLines()
        {
            PendingOrders();

            string json = (string)Program.Run("MMReportsBLL", "GetMMPendingRegisterWithoutSchedule", new[] { "0", "0", "10", OrderCriteria }, TestDatabase.Login());

            Assert.Equal(new[] { "PO/1 15911 10 4", "PO/2 15921 6 6" }, StockReportRows.Fields(json, "DocumentNumber", "DocumentDetailId", "GoodQuantity", "PendingBalanceQuantity"));
        }

        [Fact]
        public void GetMMHeadPendingRegisterGivesEachOpenDocumentWithItsPendingQuantity()
        {
            PendingOrders();
            TestDatabase.Execute("UPDATE TPENDINGALLOCATION SET PENDINGQUANTITY = 2 WHERE ALLOTEDALLOCATIONID = 15912");

            string json = (string)Program.Run("MMReportsBLL", "GetMMHeadPendingRegister", new[] { "0", "10", OrderCriteria }, TestDatabase.Login());

            Assert.Equal(new[] { "PO/1 SUP15 6", "PO/2 SUP16 6" }, StockReportRows.Fields(json, "DocumentNumber", "PartyCode", "PendingQuantity"));
        }

        [Fact]
        public void GetStockPositionDetailGivesEachPositionWithItsBinAndValue()
        {
            StockLedgerBLLTests.SetUpMasters();
            TestDatabase.Execute("UPDATE MITEM SET LASTPURCHASERATE = 2 WHERE ITEMID = 1501");
            TestDatabase.Execute("INSERT INTO TSTOCKPOSITION (OUID, STOREID, ITEMID, SKUID, QUANTITY, REJECTEDQUANTITY) VALUES (1, 1501, 1501, 1501, 12, 1), (1, 1501, 1502, 1502, 15, 0)");
            TestDatabase.Execute("DELETE FROM MITEMSTOCK WHERE ITEMSTOCKID = 1501");
            TestDatabase.Execute("INSERT INTO MITEMSTOCK (ITEMSTOCKID, STOREID, ITEMID, SKUID, BINNUMBER) VALUES (1501, 1501, 1501, 1501, 'R1-B2')");

            string json = (string)Program.Run("MMReportsBLL", "GetStockPositionDetail", new[] { "0", StockReportRows.Criteria(null, null, "StoreId", "1501"), "0", "10" }, TestDatabase.Login());

            Assert.Equal(new[] { "BOLT R1-B2 13 12 24", "NUT null 15 15 0" }, StockReportRows.Fields(json, "ItemCode", "BinNumber", "TotalQuantity", "GoodQuantity", "PostedValue"));
        }

        /// <summary>Orders with the suppliers' list rates: SUP15 bolts at 2 and nuts at 1.5, SUP16 bolts at 3.</summary>
        static void ListRates()
        {
            Orders();
            TestDatabase.Execute("DELETE FROM MITEMPARTY WHERE ITEMPARTYID IN (1501, 1502, 1503)");
            TestDatabase.Execute("INSERT INTO MITEMPARTY (ITEMPARTYID, ITEMID, SKUID, PARTYID, RATE) VALUES (1501, 1501, 1501, 1501, 2), (1502, 1502, 1502, 1501, 1.5), (1503, 1501, 1501, 1502, 3)");
        }

        [Fact]
        public void GetRateComparisonGivesTheLinesWhoseRateDiffersFromTheListRate()
        {
            ListRates();

            string all = (string)Program.Run("MMReportsBLL", "GetRateComparison", new[] { "0", OrderCriteria, "0", "10" }, TestDatabase.Login());
            string differing = (string)Program.Run("MMReportsBLL", "GetRateComparison", new[] { "1", OrderCriteria, "0", "10" }, TestDatabase.Login());

            Assert.Equal(new[] { "PO/1 BOLT SUP15 2", "PO/2 BOLT SUP16 3", "PO/3 BOLT SUP15 2", "PO/1 NUT SUP15 1.5" }, StockReportRows.Fields(all, "DocumentNumber", "ItemCode", "AccountCode", "MasterRate"));
            Assert.Equal(new[] { "PO/3 BOLT SUP15 2", "PO/1 NUT SUP15 1.5" }, StockReportRows.Fields(differing, "DocumentNumber", "ItemCode", "AccountCode", "MasterRate"));
        }

        [Fact]
        public void GetRateDifferenceGivesTheLinesOffTheListRateWithBothRates()
        {
            ListRates();

            string json = (string)Program.Run("MMReportsBLL", "GetRateDifference", new[] { "0", "0", "10", OrderCriteria }, TestDatabase.Login());

            Assert.Equal(new[] { "PO/1 NUT 1 1.5", "PO/3 BOLT 1 2" }, StockReportRows.Fields(json, "DocumentNumber", "ItemCode", "ItemRate", "MasterRate"));
        }

        [Fact]
        public void GetLoadMMPendingInDeliveryGivesTheOpenLinesOfActiveDeliveryTrackedOrders()
        {
            PendingOrders();
            TestDatabase.Execute("UPDATE MBIZTRANSACTIONTYPE SET ISDELIVERYTRACKING = 1 WHERE BIZTRANSACTIONTYPEID = 1506");
            TestDatabase.Execute("UPDATE MPARTY SET PARTYSHORTNAME = 'S15' WHERE PARTYID = 1501");

            string json = (string)Program.Run("MMReportsBLL", "GetLoadMMPendingInDelivery", new[] { "2", "0", "10", OrderCriteria }, TestDatabase.Login());

            Assert.Equal(new[] { "PO/1 S15 BOLT 4", "PO/2 null BOLT 6" }, StockReportRows.Fields(json, "DocumentNumber", "PartyShortName", "ItemCode", "DeliveryQty"));
        }
    }
}
