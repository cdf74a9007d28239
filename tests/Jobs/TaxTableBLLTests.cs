/*
 * Tests the tax table layer in four ways: saving a new table with its lines, add-on rows and
 * periods; reading one back; deleting one with all its child rows; and its picklist filtered by
 * code. The constructor, which xUnit runs before each test, empties the four tax table tables,
 * children before parents. It also seeds transaction types 951 VAT and 952 CST for the lines to
 * point at.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TalraVia.DTO.TaxTable;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class TaxTableBLLTests
    {
        public TaxTableBLLTests()
        {
            TestDatabase.Execute("DELETE FROM MTAXTABLEDETAILADDON");
            TestDatabase.Execute("DELETE FROM MTAXTABLEDETAIL");
            TestDatabase.Execute("DELETE FROM MTAXTABLEPERIOD");
            TestDatabase.Execute("DELETE FROM MTAXTABLE");
            TestDatabase.Execute("DELETE FROM MTRANSACTIONTYPE WHERE TRANSACTIONTYPEID IN (951, 952)");
            TestDatabase.Execute("INSERT INTO MTRANSACTIONTYPE (TRANSACTIONTYPEID, TRANSACTIONTYPECODE, TRANSACTIONTYPENAME) VALUES (951, 'VAT', 'Value added tax'), (952, 'CST', 'Central sales tax')");
        }

        [Fact]
        public void SaveOfANewTaxTableStoresItsLinesAndPeriods()
        {
            string json = "{\"TaxTableId\":0,\"TaxTableCode\":\"VAT5\",\"TaxTableName\":\"VAT 5%\","
                + "\"TaxTableDetailArray\":[{\"TransactionTypeId\":951,\"TaxTableDetailSlNo\":1,\"TaxTableDetailAddon\":[{\"Id\":0}]},{\"TransactionTypeId\":952,\"TaxTableDetailSlNo\":2,\"TaxTableDetailAddon\":[]}],"
                + "\"TaxTablePeriodArray\":[{\"TaxTablePeriodSlNo\":1,\"TaxTablePeriodWithEffectFrom\":\"2024-04-01T00:00:00\",\"TaxTablePeriodWithEffectTo\":\"2025-03-31T00:00:00\"}]}";

            int id = (int)Program.Run("TaxTableBLL", "Save", new[] { json }, TestDatabase.Login());

            Assert.Equal(new[] { id + " VAT5 VAT 5%" }, TestDatabase.Rows("SELECT TAXTABLEID, TAXTABLECODE, TAXTABLENAME FROM MTAXTABLE"));
            // The expected ids show one sequence feeding the header, then the two lines in order,
            // then the period: id, id + 1, id + 2 and id + 3.
            Assert.Equal(new[] { (id + 1) + " 1 951", (id + 2) + " 2 952" }, TestDatabase.Rows("SELECT TAXTABLEDETAILID, SLNO, TRANSACTIONTYPEID FROM MTAXTABLEDETAIL WHERE TAXTABLEID = $1 ORDER BY SLNO", id));
            Assert.Equal(new[] { (id + 1).ToString() }, TestDatabase.Rows("SELECT TAXTABLEDETAILID FROM MTAXTABLEDETAILADDON"));
            Assert.Equal(new[] { (id + 3) + " 2024-04-01 2025-03-31" }, TestDatabase.Rows("SELECT TAXTABLEPERIODID, TO_CHAR(WITHEFFECTFROM, 'YYYY-MM-DD'), TO_CHAR(WITHEFFECTTO, 'YYYY-MM-DD') FROM MTAXTABLEPERIOD WHERE TAXTABLEID = $1", id));
        }

        [Fact]
        public void GetReturnsTheTaxTableWithItsLinesAndPeriods()
        {
            TestDatabase.Execute("INSERT INTO MTAXTABLE (TAXTABLEID, TAXTABLECODE, TAXTABLENAME) VALUES (1, 'VAT5', 'VAT 5%')");
            // Detail 12 is inserted before 11, so the expected order of 11 then 12 shows that the
            // lines come back sorted rather than in insertion order.
            TestDatabase.Execute("INSERT INTO MTAXTABLEDETAIL (TAXTABLEDETAILID, TAXTABLEID, SLNO, TRANSACTIONTYPEID) VALUES (12, 1, 2, 952), (11, 1, 1, 951)");
            TestDatabase.Execute("INSERT INTO MTAXTABLEDETAILADDON (TAXTABLEDETAILID) VALUES (11)");
            TestDatabase.Execute("INSERT INTO MTAXTABLEPERIOD (TAXTABLEPERIODID, TAXTABLEID, SLNO, WITHEFFECTFROM, WITHEFFECTTO) VALUES (13, 1, 1, '2024-04-01', '2025-03-31')");

            string json = (string)Program.Run("TaxTableBLL", "GetTaxTable", new[] { "1" }, TestDatabase.Login());

            JObject table = JObject.Parse(json);
            Assert.Equal("1 VAT5 VAT 5%", table["TaxTableId"] + " " + table["TaxTableCode"] + " " + table["TaxTableName"]);
            Assert.Equal(new[] { "11 VAT 1", "12 CST 0" }, table["TaxTableDetailArray"].Select(d => d["TaxTableDetailId"] + " " + d["TransactionTypeCode"] + " " + d["TaxTableDetailAddon"].Count()));
            Assert.Equal(new[] { "13" }, table["TaxTablePeriodArray"].Select(p => p["TaxTablePeriodId"].ToString()));
        }

        [Fact]
        public void DeleteRemovesTheTaxTableWithItsLinesAddOnRowsAndPeriods()
        {
            // Table 2 also gets one of every child row, so the checks show that only the rows of
            // table 1 are removed.
            TestDatabase.Execute("INSERT INTO MTAXTABLE (TAXTABLEID, TAXTABLECODE) VALUES (1, 'VAT5'), (2, 'CST2')");
            TestDatabase.Execute("INSERT INTO MTAXTABLEDETAIL (TAXTABLEDETAILID, TAXTABLEID, SLNO, TRANSACTIONTYPEID) VALUES (11, 1, 1, 951), (21, 2, 1, 952)");
            TestDatabase.Execute("INSERT INTO MTAXTABLEDETAILADDON (TAXTABLEDETAILID) VALUES (11), (21)");
            TestDatabase.Execute("INSERT INTO MTAXTABLEPERIOD (TAXTABLEPERIODID, TAXTABLEID, SLNO) VALUES (13, 1, 1), (23, 2, 1)");

            bool deleted = (bool)Program.Run("TaxTableBLL", "DeleteTaxTableAddon", new[] { "1" }, TestDatabase.Login());

            Assert.True(deleted);
            Assert.Equal(new[] { "2" }, TestDatabase.Rows("SELECT TAXTABLEID FROM MTAXTABLE"));
            Assert.Equal(new[] { "21" }, TestDatabase.Rows("SELECT TAXTABLEDETAILID FROM MTAXTABLEDETAIL"));
            Assert.Equal(new[] { "21" }, TestDatabase.Rows("SELECT TAXTABLEDETAILID FROM MTAXTABLEDETAILADDON"));
            Assert.Equal(new[] { "23" }, TestDatabase.Rows("SELECT TAXTABLEPERIODID FROM MTAXTABLEPERIOD"));
        }

        [Fact]
        public void SelectListHoldsOnlyTheTaxTablesOfTheCriteria()
        {
            TestDatabase.Execute("INSERT INTO MTAXTABLE (TAXTABLEID, TAXTABLECODE, TAXTABLENAME) VALUES (1, 'VAT5', 'VAT 5%'), (2, 'CST2', 'CST 2%'), (3, 'VAT12', 'VAT 12%')");
            // NotEqualTo on CST2 keeps tables 1 and 3; sorting by id before comparing keeps the
            // check independent of the list's order.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Code\",\"FieldValue\":\"CST2\",\"OperationType\":\"NotEqualTo\"}]}]}";

            string json = (string)Program.Run("TaxTableBLL", "GetSelectListTaxTable", new[] { criteria }, TestDatabase.Login());

            List<TaxTablePicklistDTO> tables = JsonConvert.DeserializeObject<List<TaxTablePicklistDTO>>(json);
            Assert.Equal(new[] { "1 VAT5 VAT 5%", "3 VAT12 VAT 12%" }, tables.OrderBy(t => t.Id).Select(t => t.Id + " " + t.Code + " " + t.Name));
        }
    }
}
