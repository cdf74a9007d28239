/*
 * Tests the terms layer: saving a new terms set whose lines either point at an existing term or
 * describe a new one, and the picklists of terms and of terms sets. The constructor, which xUnit
 * runs before each test, empties the set lines, the sets and the terms in that order, so every
 * test starts with none.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.Terms;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class TermsBLLTests
    {
        public TermsBLLTests()
        {
            TestDatabase.Execute("DELETE FROM MTERMSSETDETAIL");
            TestDatabase.Execute("DELETE FROM MTERMSSET");
            TestDatabase.Execute("DELETE FROM MTERMS");
        }

        [Fact]
        public void SaveOfANewTermsSetStoresItsLinesAndCreatesTheNewTerms()
        {
            TestDatabase.Execute("INSERT INTO MTERMS (TERMSID, TERMSSECTION, TERMSDESCRIPTION, TERMSTYPE) VALUES (5, 'Payment', '30 days net', 1)");
            string json = "{\"TermsSetId\":0,\"TermsSetName\":\"Purchase terms\",\"TermsSetIsPurchaseApplicable\":1,\"TermsSetDetailArray\":["
                + "{\"TermsSetDetailSlNo\":1,\"TermsId\":5,\"TermsSetDetailReferenceNo\":\"P1\"},"
                + "{\"TermsSetDetailSlNo\":2,\"TermsId\":0,\"TermsSection\":\"Delivery\",\"TermsDescription\":\"Ex works\",\"TermsType\":2}]}";

            int id = (int)Program.Run("TermsBLL", "SaveTermsSet", new[] { json }, TestDatabase.Login());

            Assert.Equal(new[] { id + " Purchase terms 1" }, TestDatabase.Rows("SELECT TERMSSETID, TERMSSETNAME, ISPURCHASEAPPLICABLE FROM MTERMSSET"));
            Assert.Equal(new[] { "1 Payment 30 days net P1", "2 Delivery Ex works null" },
                TestDatabase.Rows("SELECT d.SLNO, t.TERMSSECTION, t.TERMSDESCRIPTION, d.REFERENCENO FROM MTERMSSETDETAIL d JOIN MTERMS t ON t.TERMSID = d.TERMSID WHERE d.TERMSSETID = $1 ORDER BY d.SLNO", id));
            // A count of 2 means term 5 was reused and only one new term was added.
            Assert.Equal(new[] { "2" }, TestDatabase.Rows("SELECT COUNT(*) FROM MTERMS"));
        }

        [Fact]
        public void TermsSelectListHoldsOnlyTheTermsOfTheCriteria()
        {
            TestDatabase.Execute("INSERT INTO MTERMS (TERMSID, TERMSSECTION, TERMSDESCRIPTION) VALUES (1, 'Payment', '30 days net'), (2, 'Delivery', 'Ex works'), (3, 'Payment', 'Advance')");
            // Terms 1 and 3 are in the Payment section, so the EqualTo criterion on Section keeps
            // them and drops term 2.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Section\",\"FieldValue\":\"Payment\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("TermsBLL", "GetSelectListTerms", new[] { criteria }, TestDatabase.Login());

            List<TermsPicklistDTO> terms = JsonConvert.DeserializeObject<List<TermsPicklistDTO>>(json);
            Assert.Equal(new[] { "1 Payment 30 days net", "3 Payment Advance" }, terms.OrderBy(t => t.Id).Select(t => t.Id + " " + t.Section + " " + t.Description));
        }

        [Fact]
        public void TermsSetSelectListHoldsOnlyTheSetsOfTheCriteria()
        {
            TestDatabase.Execute("INSERT INTO MTERMSSET (TERMSSETID, TERMSSETNAME) VALUES (1, 'Purchase terms'), (2, 'Sales terms'), (3, 'Export terms')");
            // NotEqualTo on the name drops set 2 and keeps sets 1 and 3, which are compared after
            // sorting by id.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Name\",\"FieldValue\":\"Sales terms\",\"OperationType\":\"NotEqualTo\"}]}]}";

            string json = (string)Program.Run("TermsBLL", "GetSelectListTermsSet", new[] { criteria }, TestDatabase.Login());

            List<TermsSetPicklistDTO> sets = JsonConvert.DeserializeObject<List<TermsSetPicklistDTO>>(json);
            Assert.Equal(new[] { "1 Purchase terms", "3 Export terms" }, sets.OrderBy(s => s.Id).Select(s => s.Id + " " + s.Name));
        }
    }
}
