/*
 * Runs the shared charge passes on MMHeadImportusingDump; the head test expects additions of 20
 * (FRT 8 plus DUTY 12) and deductions of 9.5, which is DISC at 10 % of the basic value 95.
 */
using Evrenia.MM.Example;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class MMHeadImportusingDumpTests
    {
        [Fact]
        public void LineDeductionsStayInTheForeignCurrencyTotalsAndLinesTakeThePartyBranchCurrency()
        {
            Assert.Equal("5 5 5 5", ImportChargeTestData.LinePass("MMHeadImportusingDump"));
        }

        [Fact]
        public void HeadChargesSumTheLineTotalsTheirFormulasName()
        {
            TalraVia.DTO.MMHead.MMHeadDTO head = (TalraVia.DTO.MMHead.MMHeadDTO)Program.Run("MMHeadImportusingDump", "AssignValueToChargeHeader", new[] { ImportChargeTestData.HeadCharges(), "5" }, TestDatabase.Login());

            Assert.Equal("20 9.5", head.MMHeadTotalOtherAmountPlus + " " + head.MMHeadTotalOtherAmountMinus);
        }
    }
}
