/*
 * Runs the stock valuation job through Program.Run over 1 to 3 April 2026 for unit 1 and item
 * 1501, after locking 2 April, and expects the run to throw an error that names that locked day.
 * The master rows come from StockLedgerBLLTests.SetUpMasters, and each row this test seeds is
 * deleted by id before it is inserted, so a rerun does not collide with rows left from an earlier
 * run.
 */
using Evrenia.MM.Example;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class StockValuationTests
    {
        [Fact]
        public void StockValuationBLLRefusesAPeriodWithALockedDay()
        {
            StockLedgerBLLTests.SetUpMasters();
            TestDatabase.Execute("DELETE FROM MLOCKSETTING WHERE LOCKSETTINGID = 1501");
            TestDatabase.Execute("INSERT INTO MLOCKSETTING (LOCKSETTINGID, OUID, BIZTRANSACTIONCLASSID, LOCKID) VALUES (1501, 1, 1501, 1501)");
            TestDatabase.Execute("DELETE FROM TDAYLOCK WHERE DAYLOCKID = 1501");
            // The closed day 2026-04-02 lies inside the filter's range of 1 to 3 April, which is
            // what makes the run refuse the period.
            TestDatabase.Execute("INSERT INTO TDAYLOCK (DAYLOCKID, LOCKID, OUID, PERIODID, CLOSEDATE) VALUES (1501, 1501, 1, 1, '2026-04-02')");
            string filter = "{\"OUID\":1,\"FromDate\":\"2026-04-01T00:00:00\",\"ToDate\":\"2026-04-03T00:00:00\",\"IsMonthlyRun\":1,\"IsDailyRun\":0,\"ItemId\":1501}";

            var error = Assert.ThrowsAny<System.Exception>(() => Program.Run("StockValuation", "StockValuationBLL", new[] { filter }, TestDatabase.Login()));

            // The inner exception's message is checked when there is one, otherwise the
            // exception's own message.
            Assert.Contains("since day 02-Apr-2026 is locked", (error.InnerException ?? error).Message);
        }
    }
}
