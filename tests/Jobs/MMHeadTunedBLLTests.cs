using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.MMHead;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class MMHeadTunedBLLTests
    {
        public MMHeadTunedBLLTests()
        {
            MMHeadTestData.SetUp();
            MMHeadTestData.TwoDocuments();
        }

        [Fact]
        public void ContractPicklistGivesTheLinesOfTheItemWithTheirPartyAndRevision()
        {
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ItemId\",\"FieldValue\":\"942\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("MMHeadTunedBLL", "ContractPicklist", new[] { "0", "10", criteria }, TestDatabase.Login());

            List<ContractPicklistDTO> rows = JsonConvert.DeserializeObject<List<ContractPicklistDTO>>(json);
            Assert.Equal(new[] { "SUP1 SUP1-HO GRN/00011 812 1", "SUP1 SUP1-HO ISS/00001 821 1" }, rows.Select(r => r.PartyCode + " " + r.PartyBranchCode + " " + r.DocumentNumber + " " + r.DocumentDetailId + " " + r.RevisionNo));
        }

        /// <summary>
        /// Order 801 with its bolt line (a lens-category item, -1499999987) worth 1000, and an
        /// advance document 803 against it of the given amount.
        /// </summary>
        static void LensOrderWithAdvance(int Advance)
        {
            TestDatabase.Execute("UPDATE MITEM SET CATEGORYID = -1499999987 WHERE ITEMID = 941");
            TestDatabase.Execute("UPDATE TMMDETAIL SET ITEMNETVALUEFC = 1000 WHERE DOCUMENTDETAILID = 811");
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, BIZTRANSACTIONTYPEID, OUID, PERIODID, DOCUMENTNUMBER, DOCUMENTDATE, PARTYID, PARTYBRANCHID, STOREID, CREATEDBYID, ADVANCEDOCUMENTID, ADVANCEAMOUNT) VALUES (803, 902, 1, 1, 'ADV/00001', '2026-05-05', 911, 912, 931, 1, 801, $1)", Advance);
        }

        [Fact]
        public void SOAdvanceCheckingPassesAnOrderWhoseAdvanceIsFortyPercentOfItsLensValue()
        {
            LensOrderWithAdvance(400);

            object result = Program.Run("MMHeadTunedBLL", "SOAdvanceChecking", new[] { "801" }, TestDatabase.Login());
            TestDatabase.Execute("UPDATE MITEM SET CATEGORYID = -1 WHERE ITEMID = 941");

            Assert.Equal(true, result);
        }

        [Fact]
        public void SOAdvanceCheckingRefusesAnAdvanceBelowFortyPercentOfTheLensValue()
        {
            LensOrderWithAdvance(300);

            System.Exception error = Assert.ThrowsAny<System.Exception>(() => Program.Run("MMHeadTunedBLL", "SOAdvanceChecking", new[] { "801" }, TestDatabase.Login()));
            TestDatabase.Execute("UPDATE MITEM SET CATEGORYID = -1 WHERE ITEMID = 941");

            Assert.Contains("Current 40% of your Lens Item Value is 400", (error.InnerException ?? error).Message);
        }

        [Fact]
        public void SOAdvanceCheckingRefusesAnOrderWithoutALensItem()
        {
            System.Exception error = Assert.ThrowsAny<System.Exception>(() => Program.Run("MMHeadTunedBLL", "SOAdvanceChecking", new[] { "802" }, TestDatabase.Login()));

            Assert.Contains("There is no Lens Category Item in selected SO.", (error.InnerException ?? error).Message);
        }

        [Fact]
        public void PaymentTermsAreTheNamesOfTheTermsOfTheNamedDocuments()
        {
            TestDatabase.Execute("DELETE FROM MPAYMENTTERM WHERE PAYMENTTERMID IN (971, 972)");
            TestDatabase.Execute("INSERT INTO MPAYMENTTERM (PAYMENTTERMID, PAYMENTTERMCODE, PAYMENTTERMNAME) VALUES (971, 'N30', 'Net 30 days'), (972, 'ADV', 'Advance')");
            TestDatabase.Execute("UPDATE TMMHEAD SET PAYMENTTERMSID = 971 WHERE DOCUMENTID = 801");
            TestDatabase.Execute("UPDATE TMMHEAD SET PAYMENTTERMSID = 972 WHERE DOCUMENTID = 802");

            string json = (string)Program.Run("MMHeadTunedBLL", "GetPaymentTermsByMMheadId", new[] { "{\"DocumentIds\":\"801\"}" }, TestDatabase.Login());

            List<TalraVia.DTO.PaymentTerm.PaymentTermLiteDTO> rows = JsonConvert.DeserializeObject<List<TalraVia.DTO.PaymentTerm.PaymentTermLiteDTO>>(json);
            Assert.Equal(new[] { "801 Net 30 days" }, rows.Select(r => r.DocumentId + " " + r.PaymentTermName));
        }
    }
}
