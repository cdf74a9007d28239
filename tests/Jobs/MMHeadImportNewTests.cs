/*
 * Runs the newer CSV import of MMHeadImportNew on the two-receipt file after
 * MMHeadImportTests.SetUp. It checks that two documents are saved, D1 with two lines and D2 with
 * one, numbered I10GRN/00001 and I10GRN/00002 in date order.
 */
using System;
using Evrenia.MM.Example;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class MMHeadImportNewTests
    {
        [Fact]
        public void MMHeadCsvImportSavesOneDocumentForEachNumberWithItsLines()
        {
            MMHeadImportTests.SetUp();

            string msg = CSVFileProcessingTests.WithAttachments(() => (string)Program.Run("MMHeadImportNew", "MMHeadCsvImport", new[] { "two.csv" }, TestDatabase.Login()), "two.csv", MMHeadImportTests.TwoReceipts);

            Assert.Contains("Record  saved for D1with Record saved with :I10GRN/00001", msg);
            Assert.Contains("Record  saved for D2with Record saved with :I10GRN/00002", msg);
            // Totals follow from the file: D1 holds 10 + 5 = 15 units worth 50 + 45 = 95, and D2
            // holds 4 worth 20; every line takes account 951, the purchase account SetUp gives the
            // items' material account.
            Assert.Equal(new[] { "I10GRN/00001 2026-05-04 1974 1975 1976 1977 15 95", "I10GRN/00002 2026-05-06 1974 1975 1976 1977 4 20" }, TestDatabase.Rows("SELECT DOCUMENTNUMBER, TO_CHAR(DOCUMENTDATE, 'YYYY-MM-DD'), BIZTRANSACTIONTYPEID, PARTYID, PARTYBRANCHID, STOREID, TOTALQUANTITY, TOTALITEMBASICVALUE FROM TMMHEAD WHERE DOCUMENTID <> -1 ORDER BY DOCUMENTDATE"));
            Assert.Equal(new[] { "2026-05-04 1 1978 10 5 951", "2026-05-04 2 1979 5 9 951", "2026-05-06 1 1978 4 5 951" }, TestDatabase.Rows("SELECT TO_CHAR(H.DOCUMENTDATE, 'YYYY-MM-DD'), D.SLNO, D.ITEMID, D.TRANSACTIONQUANTITY, D.RATE, D.ACCOUNTID FROM TMMDETAIL D JOIN TMMHEAD H ON H.DOCUMENTID = D.DOCUMENTID WHERE H.DOCUMENTID <> -1 ORDER BY H.DOCUMENTDATE, D.SLNO"));
            // The stock the receipts posted goes, so that later saves of other classes may take its ledger ids.
            TestDatabase.Execute("DELETE FROM TSTOCKLEDGER WHERE OBJECTTYPEID = -1899997952");
        }
    }
}
