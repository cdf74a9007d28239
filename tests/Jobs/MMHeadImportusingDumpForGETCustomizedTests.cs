/*
 * Runs the shared line and head charge passes on MMHeadImportusingDumpForGETCustomized; the head
 * test checks only the added other amount, 20, made of FRT (TAX 6 + INS 2 = 8) and DUTY (twice
 * TAX, 12).
 */
using Evrenia.MM.Example;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class MMHeadImportusingDumpForGETCustomizedTests
    {
        [Fact]
        public void LineDeductionsStayInTheForeignCurrencyTotalsAndLinesTakeThePartyBranchCurrency()
        {
            Assert.Equal("5 5 5 5", ImportChargeTestData.LinePass("MMHeadImportusingDumpForGETCustomized"));
        }

        [Fact]
        public void HeadChargesSumEachLineTotalTheirFormulasNameOnce()
        {
            TalraVia.DTO.MMHead.MMHeadDTO head = (TalraVia.DTO.MMHead.MMHeadDTO)Program.Run("MMHeadImportusingDumpForGETCustomized", "AssignValueToChargeHeader", new[] { ImportChargeTestData.HeadCharges(), "5" }, TestDatabase.Login());

            Assert.Equal(20, head.MMHeadTotalOtherAmountPlus);
        }
    }
}
