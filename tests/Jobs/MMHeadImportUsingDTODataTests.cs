using System.IO;
using System.Linq;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.MM.Example;
using LumenWorks.Framework.IO.Csv;
using Xunit;

namespace Evrenia.MM.Tests
{
    /// <summary>
    /// The receipt of MMHeadTestData with charges, as the imports' charge passes take it.
    /// </summary>
    static class ImportChargeTestData
    {
        /// <summary>
        /// The bolt line (10 at 5) deducts DISC, 10 % of its value, and then carries NIL, which
        /// neither adds nor deducts.
        /// </summary>
        public static string LineCharges()
        {
            return MMHeadTestData.ReceiptJson.Replace("\"MMDetailTransactionCurrencyConversion\":1},{\"MMDetailSlNo\":2",
                "\"MMDetailTransactionCurrencyConversion\":1,\"MMChargesArray\":[{\"MMChargesSlNo\":1,\"FormulaName\":\"DISC\",\"FormulaExpression\":\"Value*10/100\",\"ChargeDetailOperationType\":1,\"MMChargesCurrencyConversion\":1},"
                + "{\"MMChargesSlNo\":2,\"FormulaName\":\"NIL\",\"FormulaExpression\":\"Value*1/100\",\"ChargeDetailOperationType\":2,\"MMChargesCurrencyConversion\":1}]},{\"MMDetailSlNo\":2");
        }

        /// <summary>
        /// The bolt line holds its worked-out TAX of 6 and INS of 2; the head adds FRT (TAX and INS
        /// over the lines) and DUTY (twice the TAX, written with spaces), deducts DISC (10 % of the
        /// basic value 95) and carries NIL, which neither adds nor deducts.
        /// </summary>
        public static string HeadCharges()
        {
            string receipt = MMHeadTestData.ReceiptJson.Replace("\"MMDetailTransactionCurrencyConversion\":1},{\"MMDetailSlNo\":2",
                "\"MMDetailTransactionCurrencyConversion\":1,\"MMChargesArray\":[{\"FormulaName\":\"TAX\",\"MMChargesCalculatedValue\":6,\"MMChargesFCCalculatedValue\":6},"
                + "{\"FormulaName\":\"INS\",\"MMChargesCalculatedValue\":2,\"MMChargesFCCalculatedValue\":2}]},{\"MMDetailSlNo\":2");
            return receipt.Substring(0, receipt.Length - 1)
                + ",\"MMChargesArray\":[{\"MMChargesSlNo\":1,\"FormulaName\":\"FRT\",\"FormulaExpression\":\"{{TOT_TAX}}+{{TOT_INS}}\",\"ChargeDetailOperationType\":0,\"MMChargesCurrencyConversion\":1},"
                + "{\"MMChargesSlNo\":2,\"FormulaName\":\"DUTY\",\"FormulaExpression\":\"{{TOT_TAX}} * 2\",\"ChargeDetailOperationType\":0,\"MMChargesCurrencyConversion\":1},"
                + "{\"MMChargesSlNo\":3,\"FormulaName\":\"DISC\",\"FormulaExpression\":\"TotalValue*10/100\",\"ChargeDetailOperationType\":1,\"MMChargesCurrencyConversion\":1},"
                + "{\"MMChargesSlNo\":4,\"FormulaName\":\"NIL\",\"FormulaExpression\":\"TotalValue\",\"ChargeDetailOperationType\":2,\"MMChargesCurrencyConversion\":1}]}";
        }

        /// <summary>
        /// The bolt line's deduction, its foreign-currency deduction and currency, and the
        /// document's foreign-currency deduction, after the line pass with party branch currency 5.
        /// </summary>
        public static string LinePass(string ClassName)
        {
            TalraVia.DTO.MMHead.MMHeadDTO head = (TalraVia.DTO.MMHead.MMHeadDTO)Program.Run(ClassName, "AssignValueToChargeDetail", new[] { LineCharges(), "5" }, TestDatabase.Login());
            TalraVia.DTO.MMHead.MMDetailDTO bolt = head.MMDetailArray[0];
            return bolt.MMDetailItemMinus + " " + bolt.MMDetailItemAmountMinusFC + " " + bolt.TransactionCurrencyId + " " + head.MMHeadTotalItemAmountMinusFC;
        }
    }

    public class MMHeadImportUsingDTODataTests
    {
        [Fact]
        public void LineDeductionsStayInTheForeignCurrencyTotalsAndLinesTakeThePartyBranchCurrency()
        {
            Assert.Equal("5 5 5 5", ImportChargeTestData.LinePass("MMHeadImportUsingDTOData"));
        }

        [Fact]
        public void HeadChargesSumTheLineTotalsTheirFormulasNameAndKeepTheDeductionsInForeignCurrency()
        {
            TalraVia.DTO.MMHead.MMHeadDTO head = (TalraVia.DTO.MMHead.MMHeadDTO)Program.Run("MMHeadImportUsingDTOData", "AssignValueToChargeHeader", new[] { ImportChargeTestData.HeadCharges(), "5" }, TestDatabase.Login());

            Assert.Equal("20 9.5 9.5", head.MMHeadTotalOtherAmountPlus + " " + head.MMHeadTotalOtherAmountMinus + " " + head.MMHeadTotalOtherAmountMinusFC);
        }

        /// <summary>
        /// The file SaveMMHeadData hands to the import, read as the import reads it (the import itself
        /// stops at its `sysdate` status insert on PostgreSQL).
        /// </summary>
        [Fact]
        public void SaveMMHeadDataKeepsAPartyNameWithACommaInItsOwnCell()
        {
            string json = "[{\"OUCODE\":\"OU1\",\"PERIODCODE\":\"2026\",\"NUMBER\":\"D1\",\"PARTYCODE\":\"ACME\",\"PARTYNAME\":\"Acme, Ltd\",\"PARTYBRANCHCODE\":\"MAIN\",\"ITEMCODE\":\"BOLT\",\"QUANTITY\":10}]";

            string file = CSVFileProcessingTests.WithAttachments(() =>
            {
                Record.Exception(() => Program.Run("MMHeadImportUsingDTOData", "SaveMMHeadData", new[] { json }, TestDatabase.Login()));
                return Directory.GetFiles(Path.Combine((string)FrameworkSettings.Settings["CommonConfig"]["LogPath"], "AttachmentFolder")).Single();
            });

            using (CsvReader csv = new CsvReader(new StreamReader(file), true))
            {
                Assert.True(csv.ReadNextRecord());
                Assert.Equal("ACME|Acme, Ltd|MAIN|BOLT", csv[7] + "|" + csv[8] + "|" + csv[9] + "|" + csv[16]);
            }
        }
    }
}
