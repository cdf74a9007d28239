using Evrenia.MM.Example;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class DutyTaxBLLTests
    {
        [Theory]
        [InlineData("ApplyGSTRawSales", "RAWSALES.InvoiceDate", "RAWSALES.OUID")]
        [InlineData("ApplyGSTRawPurchaseInvoiceDate", "RAWPURCHASE.PURCHASEINVOICEDATE", "RAWPURCHASE.OUID")]
        [InlineData("ApplyGSTRawPurchaseReferenceDate", "RAWPURCHASE.INVOICEDATE", "RAWPURCHASE.OUID")]
        [InlineData("ApplyGSTRawNotes", "RAWNotes.NOTEDATE", "RAWNotes.OUID")]
        [InlineData("ApplyGSTRawAdvance", "RAWAdvance.RECEIPTDATE", "RAWAdvance.OUID")]
        public void TheGSTRawDataFilterAddsThePeriodAndUnitOfTheCriteria(string Method, string DateColumn, string UnitColumn)
        {
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"PeriodFromDate\",\"FieldValue\":\"2026-04-01\",\"OperationType\":\"EqualTo\"},"
                + "{\"FieldName\":\"PeriodToDate\",\"FieldValue\":\"2026-04-30\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"OUId\",\"FieldValue\":3,\"OperationType\":\"EqualTo\"},"
                + "{\"FieldName\":\"ItemId\",\"FieldValue\":9,\"OperationType\":\"EqualTo\"}]}]}";

            string sql = (string)Program.Run("DutyTaxBLL", Method, new[] { "select 1 where 1=1", criteria }, TestDatabase.Login());

            Assert.StartsWith("select 1 where 1=1", sql);
            Assert.Contains(DateColumn + " >= '2026-04-01'", sql);
            Assert.Contains(DateColumn + " <= '2026-04-30'", sql);
            Assert.Contains(UnitColumn + " = 3", sql);
            Assert.DoesNotContain("9", sql);
        }
    }
}
