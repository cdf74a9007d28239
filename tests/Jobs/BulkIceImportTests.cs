/*
 * Tests the bulk import job against bulk import 1990, which has two file templates. One test
 * checks that a file is rewritten with its columns in the template's order. The other checks that
 * a file number with no template is refused. Files are staged through
 * CSVFileProcessingTests.WithAttachments.
 */
using System;
using System.IO;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.MM.Example;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class BulkIceImportTests
    {
        /// <summary>A bulk import of two files: the first turned into NUMBER, ITEMCODE, QUANTITY, the second into ITEMCODE, RATE.</summary>
        private static void SetUp()
        {
            TestDatabase.Execute("DELETE FROM MBULKICEDETAIL WHERE BULKICEID = 1990");
            TestDatabase.Execute("DELETE FROM MBULKICE WHERE BULKICEID = 1990");
            // File number 1 is expected to use the first of the two templates below; the one with
            // spaces after its commas still yields plain column names.
            TestDatabase.Execute("INSERT INTO MBULKICE (BULKICEID, BULKICECODE, BULKICENAME, NUMBEROFFILES) VALUES (1990, 'I10BI', 'Receipts', 2)");
            TestDatabase.Execute("INSERT INTO MBULKICEDETAIL (BULKICEDETAILID, BULKICEID, FILETEMPLATE, TEMPTABLENAME) VALUES (1991, 1990, 'NUMBER, ITEMCODE, QUANTITY', 'T1'), (1992, 1990, 'ITEMCODE,RATE', 'T2')");
        }

        [Fact]
        public void BulkImportWritesTheFileUnderItsTemplatesColumnsInTheTemplatesOrder()
        {
            SetUp();

            // The input has the template's columns in another order and case, plus an Extra
            // column. The output keeps only NUMBER, ITEMCODE and QUANTITY in template order, with
            // the quoted NUT,M8 still quoted.
            string text = CSVFileProcessingTests.WithAttachments(() =>
            {
                string target = (string)Program.Run("BulkIceImport", "Bulk_Import", new[] { "1", "1990", "in.csv", "", "", "", "" }, TestDatabase.Login());
                Assert.EndsWith("in.csv", target);
                // The returned name lies under AttachmentFolder of the temporary LogPath, so the
                // file is read inside the lambda, before WithAttachments restores the setting.
                return File.ReadAllText(Path.Combine((string)FrameworkSettings.Settings["CommonConfig"]["LogPath"], "AttachmentFolder", target));
            }, "in.csv", "Quantity,number,Extra,ItemCode\n10,D1,x,BOLT\n5,D2,y,\"NUT,M8\"\n");

            Assert.Equal("NUMBER,ITEMCODE,QUANTITY\nD1,BOLT,10\nD2,\"NUT,M8\",5\n", text.Replace("\r\n", "\n"));
        }

        [Fact]
        public void BulkImportRefusesAFileNumberTheBulkImportHasNoTemplateFor()
        {
            SetUp();

            Exception error = Record.Exception(() => CSVFileProcessingTests.WithAttachments(() => (string)Program.Run("BulkIceImport", "Bulk_Import", new[] { "3", "1990", "in.csv", "", "", "", "" }, TestDatabase.Login()), "in.csv", "NUMBER\nD1\n"));

            // The message is taken from the inner exception when one exists, since the job's
            // failure may arrive wrapped.
            Assert.Contains("There is no file template in BulkIce 1990 for file 3", (error.InnerException ?? error).Message);
        }
    }
}
