/*
 * Exercises the pending schedule and pending sales analysis reports through Program.Run, over the
 * orders seeded by MMReportsBLLTests with accounts, a currency, open allocations and delivery
 * schedules added. Orders takes the allocation nature of PO/1's open line, and
 * OrdersOfBranchesInTheSouth builds on Orders(1) with a region and party branches. Results are
 * read as space-joined field values through StockReportRows.
 */
using System.Linq;
using Evrenia.MM.Example;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class PendingDocumentBLLTests
    {
        /// <summary>
        /// The orders of MMReportsBLLTests with accounts and a currency for their parties and lines,
        /// and the open quantities of their lines: PO/1's bolts nothing received (10 open, 15911,
        /// schedules of 6 and 4), PO/2's bolts 6 open (15921).
        /// </summary>
        static void Orders(int Nature)
        {
            // The base orders come first; every statement below updates or adds rows that hang off
            // documents 1591 to 1593.
            MMReportsBLLTests.Orders();
            TestDatabase.Execute("DELETE FROM MACCOUNT WHERE ACCOUNTID IN (1501, 1502)");
            TestDatabase.Execute("INSERT INTO MACCOUNT (ACCOUNTID, ACCOUNTCODE, ACCOUNTNAME) VALUES (1501, 'SUP15', 'Supplier 15'), (1502, 'SUP16', 'Supplier 16')");
            TestDatabase.Execute("DELETE FROM MCURRENCY WHERE CURRENCYID = 1501");
            TestDatabase.Execute("INSERT INTO MCURRENCY (CURRENCYID, CURRENCYCODE, CURRENCYNAME) VALUES (1501, 'INR', 'Rupee')");
            // Copying good quantity, rate and net value into the actual quantity, net cost and
            // realisation value columns gives the reports the same numbers as the base orders.
            TestDatabase.Execute("UPDATE TMMDETAIL SET TRANSACTIONCURRENCYID = 1501, TRANSACTIONACTUALQUANTITY = GOODQUANTITY, ITEMNETCOST = RATE, ITEMREALISATIONVALUE = ITEMNETVALUE WHERE DOCUMENTID IN (1591, 1592, 1593)");
            TestDatabase.Execute("DELETE FROM TPENDINGALLOCATION WHERE ALLOTEDALLOCATIONID IN (15911, 15912, 15921)");
            // Nature is bound as $1 only for PO/1's allocation 15911; PO/2's allocation 15921
            // always has nature 0.
            TestDatabase.Execute("INSERT INTO TPENDINGALLOCATION (ALLOTEDALLOCATIONID, ALLOCATIONNATURE, OBJECTHEADERTYPEID, OBJECTHEADERID, OBJECTTYPEID, OBJECTID, ITEMID, SKUID, PENDINGQUANTITY) VALUES "
                + "(15911, $1, -1899997952, 1591, -1899997854, 15911, 1501, 1501, 10), (15921, 0, -1899997952, 1592, -1899997854, 15921, 1501, 1501, 6)", Nature);
            TestDatabase.Execute("DELETE FROM TMMSCHEDULE WHERE MMSCHEDULEID IN (15911, 15912, 15921, 15931)");
            // PO/1's bolt line gets two schedules, 6 and 4, which add up to its open quantity of
            // 10; PO/2's line gets none.
            TestDatabase.Execute("INSERT INTO TMMSCHEDULE (MMSCHEDULEID, DOCUMENTID, DOCUMENTDETAILID, SLNO, SCHEDULEDATE, SCHEDULEQUANTITY) VALUES (15911, 1591, 15911, 1, '2026-04-20', 6), (15912, 1591, 15911, 2, '2026-04-25', 4)");
        }

        [Fact]
        public void GetPendingScheduleGivesTheOpenLinesSchedulesWithWhatIsDueOnEach()
        {
            // With Orders(0), both open allocations have nature 0.
            Orders(0);

            string json = (string)Program.Run("PendingDocumentBLL", "GetPendingSchedule", new[] { StockReportRows.Criteria(null, null, "BIZTransactionTypeId", "1506", "Pending", "1") }, TestDatabase.Login());

            // The line's order and pending quantity stand on one of its schedule rows only.
            Assert.Equal(new[] { "PO/1 SUP15 BOLT INR 2026-04-20 6 6", "PO/1 SUP15 BOLT INR 2026-04-25 4 4", "PO/2 SUP16 BOLT INR 0001-01-01 6 6" },
                StockReportRows.Fields(json, "DocumentNumber", "AccountCode", "ItemCode", "CurrencyCode", "ScheduleDate", "ScheduleQuantity", "SchedulePending"));
            // The order and pending quantities appear on one schedule row per line and read 0 0 on
            // the others, which is why PO/1's second schedule gives 0 0 here.
            Assert.Equal(new[] { "0 0", "10 10", "6 6" }, StockReportRows.Fields(json, "OrderQuantity", "Pending").OrderBy(r => r));
        }

        [Fact]
        public void GetPendingScheduleSetsAPartReceiptAgainstTheSchedulesInTurn()
        {
            Orders(0);
            // 7 of PO/1's 10 bolts received: the first schedule (6) is met, 3 of the second (4) are due.
            TestDatabase.Execute("UPDATE TPENDINGALLOCATION SET PENDINGQUANTITY = 3 WHERE ALLOTEDALLOCATIONID = 15911");

            // Of the 3 still open, the first schedule of 6 takes none, since it was met first, and
            // the second of 4 shows all 3 as due.
            string json = (string)Program.Run("PendingDocumentBLL", "GetPendingSchedule", new[] { StockReportRows.Criteria(null, null, "BIZTransactionTypeId", "1506", "Pending", "1") }, TestDatabase.Login());

            Assert.Equal(new[] { "PO/1 2026-04-20 6 0", "PO/1 2026-04-25 4 3" },
                StockReportRows.Fields(json, "DocumentNumber", "ScheduleDate", "ScheduleQuantity", "SchedulePending").Where(r => r.StartsWith("PO/1 ")));
        }

        [Fact]
        public void GetPendingScheduleOfPendingType2KeepsTheSchedulesDueByTheToDate()
        {
            Orders(0);

            // The to-date falls between PO/1's two schedule dates, so only the first schedule is
            // kept, and PO/2's line, which has no schedule, drops out.
            string json = (string)Program.Run("PendingDocumentBLL", "GetPendingSchedule", new[] { StockReportRows.Criteria(null, new System.DateTime(2026, 4, 22), "BIZTransactionTypeId", "1506", "Pending", "2") }, TestDatabase.Login());

            Assert.Equal(new[] { "PO/1 2026-04-20 6 6" }, StockReportRows.Fields(json, "DocumentNumber", "ScheduleDate", "ScheduleQuantity", "SchedulePending"));
        }

        [Fact]
        public void GetPendingSalesAnalysisGivesEachPartysRealisedAndPendingValue()
        {
            // This builds on Orders(1), so PO/1's allocation has nature 1 and PO/2's has nature 0.
            OrdersOfBranchesInTheSouth();

            string json = (string)Program.Run("PendingDocumentBLL", "GetPendingSalesAnalysis", new[] { "0", "10", StockReportRows.Criteria(null, null, "BIZTransactionTypeId", "1506") }, TestDatabase.Login());

            // SUP15's pending value falls under stock and SUP16's under process, matching the two
            // allocation natures; 0 fills the column that does not apply.
            Assert.Equal(new[] { "SUP15 26 20 0", "SUP16 18 0 18" },
                StockReportRows.Fields(json, "PartyCode", "RealisationValue", "PendingSalesOrderValueStock", "PendingSalesOrderValueProcess").OrderBy(r => r));
        }

        [Fact]
        public void GetPendingSalesAnalysisCountsEachLinesBasicValueOnce()
        {
            OrdersOfBranchesInTheSouth();
            // Each order line gets a deduction of 1, so a party's ItemMinus counts its lines.
            TestDatabase.Execute("UPDATE TMMDETAIL SET ITEMMINUS = 1 WHERE DOCUMENTID IN (1591, 1592, 1593)");

            string json = (string)Program.Run("PendingDocumentBLL", "GetPendingSalesAnalysis", new[] { "0", "10", StockReportRows.Criteria(null, null, "BIZTransactionTypeId", "1506") }, TestDatabase.Login());

            // Both parties' orders have lines with open allocations; their basic value and
            // deductions still count once a line.
            Assert.Equal(new[] { "SUP15 26 3 23", "SUP16 18 1 17" },
                StockReportRows.Fields(json, "PartyCode", "ItemBasicValue", "ItemMinus", "BasicAfterDisc").OrderBy(r => r));
        }

        /// <summary>
        /// The orders of Orders(1), each placed by its party's branch, both branches in the region SOUTH.
        /// </summary>
        private static void OrdersOfBranchesInTheSouth()
        {
            Orders(1);
            // Region, branches and addresses are deleted by id first, so the helper can run before
            // every test that needs it.
            TestDatabase.Execute("DELETE FROM MREGION WHERE REGIONID = 1501");
            TestDatabase.Execute("INSERT INTO MREGION (REGIONID, REGIONCODE, REGIONNAME) VALUES (1501, 'SOUTH', 'South')");
            TestDatabase.Execute("DELETE FROM MPARTYBRANCH WHERE PARTYBRANCHID IN (1501, 1502)");
            TestDatabase.Execute("INSERT INTO MPARTYBRANCH (PARTYBRANCHID, PARTYBRANCHCODE, PARTYID) VALUES (1501, 'SUP15-B', 1501), (1502, 'SUP16-B', 1502)");
            TestDatabase.Execute("DELETE FROM MADDRESS WHERE ADDRESSID IN (1501, 1502)");
            // Both branch addresses point to region 1501, which puts the two parties in the same
            // region.
            TestDatabase.Execute("INSERT INTO MADDRESS (ADDRESSID, OBJECTTYPEID, OBJECTID, STANDARDREGIONID) VALUES (1501, -1899999839, 1501, 1501), (1502, -1899999839, 1502, 1501)");
            // Setting the branch to the party id works because each branch was inserted with the
            // same id as its party, 1501 and 1502.
            TestDatabase.Execute("UPDATE TMMHEAD SET PARTYBRANCHID = PARTYID WHERE DOCUMENTID IN (1591, 1592, 1593)");
        }
    }
}
