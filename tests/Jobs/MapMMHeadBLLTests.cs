/*
 * Checks how an MM document's header and detail charges are built from a charge's lines. The
 * constructor rebuilds charge 971 on top of MMHeadTestData.SetUp, and xUnit runs it again before
 * each test. Each test then calls AssignHeaderCharges or AssignDetailCharges and compares the
 * charge array as text.
 */
using System.Linq;
using Evrenia.MM.Example;
using TalraVia.DTO.MMHead;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class MapMMHeadBLLTests
    {
        /// <summary>
        /// Charge 971 (freight) of two lines: line 1 without formula, line 2 with formula 972 and
        /// account 951 on both sides.
        /// </summary>
        public MapMMHeadBLLTests()
        {
            MMHeadTestData.SetUp();
            // Details are deleted before the charge that owns them, and the formula insert skips
            // an existing 972, so the setup can run before every test.
            TestDatabase.Execute("DELETE FROM MCHARGEDETAIL WHERE CHARGEID = 971");
            TestDatabase.Execute("DELETE FROM MCHARGE WHERE CHARGEID = 971");
            TestDatabase.Execute("INSERT INTO MFORMULA (FORMULAID, FORMULACODE, FORMULANAME) VALUES (972, 'FRT', 'Freight') ON CONFLICT DO NOTHING");
            TestDatabase.Execute("INSERT INTO MCHARGE (CHARGEID, CHARGECODE, CHARGENAME) VALUES (971, 'FRT', 'Freight')");
            TestDatabase.Execute("INSERT INTO MCHARGEDETAIL (CHARGEDETAILID, CHARGEID, SLNO, FORMULAID, OPERATIONTYPE, PARTYACCOUNTID, CONTRAACCOUNTID, INPUTVALUETYPE) VALUES "
                + "(9712, 971, 2, 972, 1, 951, 951, 1), (9711, 971, 1, -1, 1, -1, -1, 0)");
        }

        [Fact]
        public void HeaderChargesAreTheChargesLinesInOrderInThePartyBranchsCurrency()
        {
            MMHeadDTO head = (MMHeadDTO)Program.Run("MapMMHeadBLL", "AssignHeaderCharges", new[] { "971", "{\"PartyBranchId\":912}", "1", "5" }, TestDatabase.Login());

            // With party branch 912 each line gets currency 5 and conversion 4; in the detail
            // test, branch -1 leaves currency -1 and conversion 1.
            Assert.Equal(new[] { "1 -1 9711 -1 5 4 -1", "2 972 9712 951 5 4 -1" },
                head.MMChargesArray.Select(c => c.MMChargesSlNo + " " + c.FormulaId + " " + c.ChargeDetailId + " " + c.PartyAccountId + " " + c.CurrencyId + " " + c.MMChargesCurrencyConversion + " " + c.DocumentDetailId));
        }

        [Fact]
        public void HeaderChargesOfAChargeThatIsNotThereAreRefused()
        {
            System.Exception error = Assert.ThrowsAny<System.Exception>(() => Program.Run("MapMMHeadBLL", "AssignHeaderCharges", new[] { "979", "{\"PartyBranchId\":912}", "1", "5" }, TestDatabase.Login()));

            // The message is looked for on the inner exception when there is one, otherwise on the
            // error itself.
            Assert.Contains("Charge is not present for given charge id 979", (error.InnerException ?? error).Message);
        }

        [Fact]
        public void DetailChargesAreTheChargesLinesOnTheLineInTheHomeCurrencyWithoutABranch()
        {
            MMDetailDTO line = (MMDetailDTO)Program.Run("MapMMHeadBLL", "AssignDetailCharges", new[] { "971", "{\"PartyBranchId\":-1}", "1", "5", "{\"MMDetailSlNo\":1,\"ItemId\":941}" }, TestDatabase.Login());

            // Item 941 from the line JSON comes back, so the same detail is returned with the
            // charges set on it.
            Assert.Equal(941, line.ItemId);
            Assert.Equal(new[] { "1 -1 9711 -1 -1 1", "2 972 9712 951 -1 1" },
                line.MMChargesArray.Select(c => c.MMChargesSlNo + " " + c.FormulaId + " " + c.ChargeDetailId + " " + c.PartyAccountId + " " + c.CurrencyId + " " + c.MMChargesCurrencyConversion));
        }
    }
}
