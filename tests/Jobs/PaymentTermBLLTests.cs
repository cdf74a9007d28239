/*
 * Runs the payment term logic through Program.Run: saving under an existing id, deleting a term
 * with its lines, and filtering the select list. The constructor removes detail rows before
 * headers, so each test starts with no payment terms and seeds its own.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.PaymentTerm;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class PaymentTermBLLTests
    {
        public PaymentTermBLLTests()
        {
            TestDatabase.Execute("DELETE FROM MPAYMENTTERMDETAIL");
            TestDatabase.Execute("DELETE FROM MPAYMENTTERM");
        }

        [Fact]
        public void SaveOfAGivenIdReplacesTheLinesOfTheTerm()
        {
            TestDatabase.Execute("INSERT INTO MPAYMENTTERM (PAYMENTTERMID, PAYMENTTERMCODE, PAYMENTTERMNAME) VALUES (3, 'N30', 'Net 30')");
            TestDatabase.Execute("INSERT INTO MPAYMENTTERMDETAIL (PAYMENTTERMDETAILID, PAYMENTTERMID, SLNO, NUMBEROFDAYS, PAYMENTPERCENTAGE) VALUES (31, 3, 1, 30, 100)");
            // A nonzero PaymentTermId targets the existing term 3; the two new lines split the
            // payment 50/50 across 0 and 30 days.
            string json = "{\"PaymentTermId\":3,\"PaymentTermCode\":\"N30\",\"PaymentTermName\":\"Half now, half in 30\",\"PaymentTermDetailArray\":["
                + "{\"PaymentTermDetailSlNo\":1,\"PaymentTermDetailNumberOfDays\":0,\"PaymentTermDetailPaymentPercentage\":50},"
                + "{\"PaymentTermDetailSlNo\":2,\"PaymentTermDetailNumberOfDays\":30,\"PaymentTermDetailPaymentPercentage\":50}]}";

            int id = (int)Program.Run("PaymentTermBLL", "Save", new[] { json }, TestDatabase.Login());

            // Saving an existing term is expected to return the same id it was given, not a new
            // one.
            Assert.Equal(3, id);
            Assert.Equal(new[] { "Half now, half in 30" }, TestDatabase.Rows("SELECT PAYMENTTERMNAME FROM MPAYMENTTERM"));
            // Excluding detail 31 checks only the lines the save wrote; the next assertion proves
            // 31 itself is gone, so lines are replaced rather than appended.
            Assert.Equal(new[] { "1 0 50", "2 30 50" }, TestDatabase.Rows("SELECT SLNO, NUMBEROFDAYS, PAYMENTPERCENTAGE FROM MPAYMENTTERMDETAIL WHERE PAYMENTTERMID = 3 AND PAYMENTTERMDETAILID <> 31 ORDER BY SLNO"));
            Assert.Empty(TestDatabase.Rows("SELECT 1 FROM MPAYMENTTERMDETAIL WHERE PAYMENTTERMDETAILID = 31"));
        }

        [Fact]
        public void DeleteRemovesTheTermWithItsLines()
        {
            TestDatabase.Execute("INSERT INTO MPAYMENTTERM (PAYMENTTERMID, PAYMENTTERMCODE) VALUES (1, 'N30'), (2, 'N60')");
            TestDatabase.Execute("INSERT INTO MPAYMENTTERMDETAIL (PAYMENTTERMDETAILID, PAYMENTTERMID, SLNO) VALUES (11, 1, 1), (21, 2, 1)");

            bool deleted = (bool)Program.Run("PaymentTermBLL", "Delete", new[] { "1" }, TestDatabase.Login());

            Assert.True(deleted);
            Assert.Equal(new[] { "2" }, TestDatabase.Rows("SELECT PAYMENTTERMID FROM MPAYMENTTERM"));
            Assert.Equal(new[] { "21" }, TestDatabase.Rows("SELECT PAYMENTTERMDETAILID FROM MPAYMENTTERMDETAIL"));
        }

        [Fact]
        public void SelectListHoldsOnlyTheTermsOfTheCriteria()
        {
            TestDatabase.Execute("INSERT INTO MPAYMENTTERM (PAYMENTTERMID, PAYMENTTERMCODE, PAYMENTTERMNAME) VALUES (1, 'N30', 'Net 30'), (2, 'ADV', 'Advance'), (3, 'N60', 'Net 60')");
            // NotEqualTo on Code ADV should leave the two net terms, 1 and 3.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Code\",\"FieldValue\":\"ADV\",\"OperationType\":\"NotEqualTo\"}]}]}";

            string json = (string)Program.Run("PaymentTermBLL", "GetSelectListPaymentTerm", new[] { criteria }, TestDatabase.Login());

            List<PaymentTermPicklistDTO> terms = JsonConvert.DeserializeObject<List<PaymentTermPicklistDTO>>(json);
            // Id and Name are compared in Id order, so the returned order does not matter.
            Assert.Equal(new[] { "1 Net 30", "3 Net 60" }, terms.OrderBy(t => t.Id).Select(t => t.Id + " " + t.Name));
        }
    }
}
