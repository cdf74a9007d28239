/*
 * Supplies the receipt CSV and master rows the import tests share, and checks the older
 * MMHeadImport. SetUp gives OU 1 and period 1 the file's codes, then inserts a transaction type,
 * material account, business transaction type, supplier with branch, store and two items under ids
 * 1971 to 1979. It deletes those ids first, so every run starts from the same rows. The tests
 * expect the older import to save nothing: either it reports each document it hands on, or it
 * stops at a row it cannot resolve.
 */
using System;
using Evrenia.MM.Example;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class MMHeadImportTests
    {
        internal const string TwoReceipts = "oucode,periodcode,number,date,type,partycode,partybranchcode,storecode,taxtype,slno,stocktype,itemcode,quantity,rate,basic value\n"
            + "OU1,2026,D1,2026-05-04,I10GRN,I10SUP,I10SUP-HO,I10MAIN,PUR,1,I,I10BOLT,10,5,50\n"
            + "OU1,2026,D1,2026-05-04,I10GRN,I10SUP,I10SUP-HO,I10MAIN,PUR,2,I,I10NUT,5,9,45\n"
            + "OU1,2026,D2,2026-05-06,I10GRN,I10SUP,I10SUP-HO,I10MAIN,PUR,1,I,I10BOLT,4,5,20\n";

        /// <summary>The masters of the document tests, and a receipt type, supplier, store and items of codes only these tests use, with the items' purchase account.</summary>
        internal static void SetUp()
        {
            MMHeadTestData.SetUp();
            TestDatabase.Execute("UPDATE MORGANIZATIONUNIT SET ORGANIZATIONUNITCODE = 'OU1' WHERE OUID = 1");
            TestDatabase.Execute("UPDATE MPERIOD SET PERIODCODE = '2026' WHERE PERIODID = 1");
            // Deletes run detail, then account, then transaction type, the reverse of the inserts
            // below.
            TestDatabase.Execute("DELETE FROM MMATERIALACCOUNTDETAIL WHERE MATERIALACCOUNTID = 1972");
            TestDatabase.Execute("DELETE FROM MMATERIALACCOUNT WHERE MATERIALACCOUNTID = 1972");
            TestDatabase.Execute("DELETE FROM MTRANSACTIONTYPE WHERE TRANSACTIONTYPEID = 1971");
            TestDatabase.Execute("INSERT INTO MTRANSACTIONTYPE (TRANSACTIONTYPEID, TRANSACTIONTYPECODE, TYPE) VALUES (1971, 'PUR', 2)");
            TestDatabase.Execute("INSERT INTO MMATERIALACCOUNT (MATERIALACCOUNTID, MATERIALACCOUNTCODE) VALUES (1972, 'RM')");
            TestDatabase.Execute("INSERT INTO MMATERIALACCOUNTDETAIL (MATERIALACCOUNTDETAILID, MATERIALACCOUNTID, SLNO, TRANSACTIONTYPEID, PURCHASEACCOUNTID) VALUES (1973, 1972, 1, 1971, 951)");
            // Each entry ends in its id column, so appending BETWEEN 1974 AND 1979 clears the same
            // id range from five tables, branch before party.
            foreach (string table in new[] { "MPARTYBRANCH WHERE PARTYBRANCHID", "MPARTY WHERE PARTYID", "MSTORE WHERE STOREID", "MITEM WHERE ITEMID", "MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID" })
            {
                TestDatabase.Execute("DELETE FROM " + table + " BETWEEN 1974 AND 1979");
            }
            // Clearing the auto-number key of type 1974 lets each run number its documents from
            // 00001 again.
            TestDatabase.Execute("DELETE FROM MAUTONUMBER WHERE KEYNAME = 'VNO1974'");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID, ISDELIVERYSCHEDULE, ISDELIVERYTRACKING, ISCOSTCENTER, ISFORMDETAILS, ISQUALITYDETAILS, ISALLOCATION) VALUES (1974, 'I10GRN', 'Goods receipt', -1399999875, 1, 1, 1, 1, 1, 1, 1, 1)");
            TestDatabase.Execute("INSERT INTO MPARTY (PARTYID, PARTYCODE, PARTYNAME, ACCOUNTLINKID) VALUES (1975, 'I10SUP', 'Supplier', 951)");
            TestDatabase.Execute("INSERT INTO MPARTYBRANCH (PARTYBRANCHID, PARTYBRANCHCODE, PARTYBRANCHNAME, PARTYID, CURRENCYID) VALUES (1976, 'I10SUP-HO', 'Head office', 1975, -1)");
            TestDatabase.Execute("INSERT INTO MSTORE (STOREID, STORECODE, STORENAME) VALUES (1977, 'I10MAIN', 'Main store')");
            // Both items point at material account 1972, whose detail maps transaction type 1971
            // (PUR, the file's tax type) to purchase account 951.
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME, MATERIALACCOUNTID) VALUES (1978, 'I10BOLT', 'Bolt', 1972), (1979, 'I10NUT', 'Nut', 1972)");
        }

        /// <summary>
        /// The older import groups the rows by number into two documents and hands each to the
        /// document save; it sets no incharge, so the save refuses both and the import reports them.
        /// </summary>
        [Fact]
        public void MMHeadCsvImportHandsOneDocumentForEachNumberToTheSaveAndReportsItsAnswer()
        {
            SetUp();

            string msg = CSVFileProcessingTests.WithAttachments(() => (string)Program.Run("MMHeadImport", "MMHeadCsvImport", new[] { "two.csv" }, TestDatabase.Login()), "two.csv", TwoReceipts);

            // Splitting on CRLF and dropping empty entries leaves one line per document, so
            // exactly two are expected.
            string[] lines = msg.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(2, lines.Length);
            Assert.StartsWith("Record  saved for D1with ", lines[0]);
            Assert.StartsWith("Record  saved for D2with ", lines[1]);
            Assert.All(lines, l => Assert.Contains("Salesman/ReceivedBy/Incharge is set as none", l));
            // Apart from any row of id -1, TMMHEAD must stay empty after both refusals.
            Assert.Empty(TestDatabase.Rows("SELECT DOCUMENTID FROM TMMHEAD WHERE DOCUMENTID <> -1"));
        }

        [Fact]
        public void MMHeadCsvImportRefusesARowWithAnUnknownParty()
        {
            SetUp();

            // Replacing the party code of the second row with NOBODY makes that row fail to
            // resolve; Record.Exception captures whatever escapes WithAttachments.
            Exception error = Record.Exception(() => CSVFileProcessingTests.WithAttachments(() => (string)Program.Run("MMHeadImport", "MMHeadCsvImport", new[] { "bad.csv" }, TestDatabase.Login()), "bad.csv", TwoReceipts.Replace("I10SUP,I10SUP-HO,I10MAIN,PUR,2", "NOBODY,I10SUP-HO,I10MAIN,PUR,2")));

            // The message may arrive wrapped, so the inner exception is read when there is one.
            Assert.Contains("Check Party for Column for row number 2", (error.InnerException ?? error).Message);
            // The bad row stops the whole import: not even D2, whose row is valid, is saved.
            Assert.Empty(TestDatabase.Rows("SELECT DOCUMENTID FROM TMMHEAD WHERE DOCUMENTID <> -1"));
        }
    }
}
