using System;
using System.Linq;
using Evrenia.MM.Example;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class RegisterBLLTests
    {
        [Fact]
        public void GetPartyWiseTrackingReportSetsThePartysDeliveriesAgainstItsReceipts()
        {
            StockLedgerBLLTests.SetUpMasters();
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID IN (1581, 1582, 1583)");
            TestDatabase.Execute("DELETE FROM MPARTY WHERE PARTYID IN (1501, 1502)");
            TestDatabase.Execute("INSERT INTO MPARTY (PARTYID, PARTYCODE, PARTYNAME) VALUES (1501, 'JW15', 'Job worker 15'), (1502, 'JW16', 'Job worker 16')");
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, DOCUMENTNUMBER, DOCUMENTDATE, BIZTRANSACTIONTYPEID, OUID, PARTYID) VALUES "
                + "(1581, 'DC/1', '2026-04-02', 1502, 1, 1501), (1582, 'MIN/1', '2026-04-09', 1501, 1, 1501), (1583, 'DC/2', '2026-04-03', 1502, 1, 1502)");
            StockReportRows.Ledger(1581, "DC/1", "2026-04-02", 1502, 1501, 1, 10, 2);
            StockReportRows.Ledger(1582, "MIN/1", "2026-04-09", 1501, 1501, 0, 8, 2);
            StockReportRows.Ledger(1583, "DC/2", "2026-04-03", 1502, 1502, 1, 5, 1);

            string json = (string)Program.Run("RegisterBLL", "GetPartyWiseTrackingReport", new[] { "0", "10", StockReportRows.Criteria(null, null, "PartyId", "1501") }, TestDatabase.Login());

            Assert.Equal(new[] { "JW15 10 8 2 80" }, StockReportRows.Fields(json, "PartyCode", "DCQuantity", "MINQuantity", "Difference", "Percentage"));
        }
    }
}
