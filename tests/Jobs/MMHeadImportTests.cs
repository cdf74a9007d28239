using System;
using Evrenia.MM.Example;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class MMHeadImportTests
    {
        internal const string TwoReceipts = "oucode,periodcode,number,date,type,partycode,partybranchcode,storecode,slno,stocktype,itemcode,quantity,rate,basic value\n"
            + "OU1,2026,D1,2026-05-04,GRN,SUP1,SUP1-HO,MAIN,1,I,BOLT,10,5,50\n"
            + "OU1,2026,D1,2026-05-04,GRN,SUP1,SUP1-HO,MAIN,2,I,NUT,5,9,45\n"
            + "OU1,2026,D2,2026-05-06,GRN,SUP1,SUP1-HO,MAIN,1,I,BOLT,4,5,20\n";

        /// <summary>The receipt rows of the document tests, with the none charge and the branch's currency an import reads.</summary>
        internal static void SetUp()
        {
            MMHeadTestData.SetUp();
            TestDatabase.Execute("INSERT INTO MCHARGE (CHARGEID, CHARGECODE) VALUES (-1, '') ON CONFLICT DO NOTHING");
            TestDatabase.Execute("UPDATE MPARTYBRANCH SET CURRENCYID = -1 WHERE PARTYBRANCHID = 912");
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

            string[] lines = msg.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(2, lines.Length);
            Assert.StartsWith("Record  saved for D1with ", lines[0]);
            Assert.StartsWith("Record  saved for D2with ", lines[1]);
            Assert.All(lines, l => Assert.Contains("Salesman/ReceivedBy/Incharge is set as none", l));
            Assert.Empty(TestDatabase.Rows("SELECT DOCUMENTID FROM TMMHEAD WHERE DOCUMENTID <> -1"));
        }

        [Fact]
        public void MMHeadCsvImportRefusesARowWithAnUnknownParty()
        {
            SetUp();

            Exception error = Record.Exception(() => CSVFileProcessingTests.WithAttachments(() => (string)Program.Run("MMHeadImport", "MMHeadCsvImport", new[] { "bad.csv" }, TestDatabase.Login()), "bad.csv", TwoReceipts.Replace("SUP1,SUP1-HO,MAIN,2", "NOBODY,SUP1-HO,MAIN,2")));

            Assert.Contains("Check Party for Column for row number 2", (error.InnerException ?? error).Message);
            Assert.Empty(TestDatabase.Rows("SELECT DOCUMENTID FROM TMMHEAD WHERE DOCUMENTID <> -1"));
        }
    }
}
