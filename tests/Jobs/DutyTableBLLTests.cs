/*
 * Checks saving, deleting, reading and listing duty tables. Each table has numbered lines that
 * point at a transaction type and may own add-on rows. The constructor clears add-ons, lines and
 * tables in that order, then reseeds transaction types 941 and 942 with the codes CGST and SGST,
 * which the read test expects to see joined onto the lines. Results are checked either as raw
 * table rows or by parsing the returned JSON.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TalraVia.DTO.DutyTable;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class DutyTableBLLTests
    {
        public DutyTableBLLTests()
        {
            TestDatabase.Execute("DELETE FROM MDUTYTABLEDETAILADDON");
            TestDatabase.Execute("DELETE FROM MDUTYTABLEDETAIL");
            TestDatabase.Execute("DELETE FROM MDUTYTABLE");
            TestDatabase.Execute("DELETE FROM MTRANSACTIONTYPE WHERE TRANSACTIONTYPEID IN (941, 942)");
            TestDatabase.Execute("INSERT INTO MTRANSACTIONTYPE (TRANSACTIONTYPEID, TRANSACTIONTYPECODE, TRANSACTIONTYPENAME) VALUES (941, 'CGST', 'Central tax'), (942, 'SGST', 'State tax')");
        }

        [Fact]
        public void SaveOfANewDutyTableStoresItsLinesWithTheirAddOnRows()
        {
            string json = "{\"DutyTableId\":0,\"DutyTableCode\":\"GST18\",\"DutyTableName\":\"GST 18%\",\"DutyTableDetailArray\":["
                + "{\"TransactionTypeId\":941,\"DutyTableDetailSlNo\":1,\"DutyTableDetailAddOn\":[{\"Id\":0}]},"
                + "{\"TransactionTypeId\":942,\"DutyTableDetailSlNo\":2,\"DutyTableDetailAddOn\":[]}]}";

            // The job returns the id of the new duty table.
            int id = (int)Program.Run("DutyTableBLL", "SaveDutyTable", new[] { json }, TestDatabase.Login());

            Assert.Equal(new[] { id + " GST18 GST 18%" }, TestDatabase.Rows("SELECT DUTYTABLEID, DUTYTABLECODE, DUTYTABLENAME FROM MDUTYTABLE"));
            // The lines take the ids right after the table's, in array order. With a table id of
            // 100 the lines would be 101 and 102, so the header and its lines draw from one
            // running sequence.
            Assert.Equal(new[] { (id + 1) + " 1 941", (id + 2) + " 2 942" }, TestDatabase.Rows("SELECT DUTYTABLEDETAILID, SLNO, TRANSACTIONTYPEID FROM MDUTYTABLEDETAIL WHERE DUTYTABLEID = $1 ORDER BY SLNO", id));
            Assert.Equal(new[] { (id + 1).ToString() }, TestDatabase.Rows("SELECT DUTYTABLEDETAILID FROM MDUTYTABLEDETAILADDON"));
        }

        [Fact]
        public void DeleteRemovesTheDutyTableWithItsLinesAndAddOnRows()
        {
            TestDatabase.Execute("INSERT INTO MDUTYTABLE (DUTYTABLEID, DUTYTABLECODE) VALUES (1, 'GST18'), (2, 'GST5')");
            TestDatabase.Execute("INSERT INTO MDUTYTABLEDETAIL (DUTYTABLEDETAILID, DUTYTABLEID, SLNO, TRANSACTIONTYPEID) VALUES (11, 1, 1, 941), (21, 2, 1, 941)");
            TestDatabase.Execute("INSERT INTO MDUTYTABLEDETAILADDON (DUTYTABLEDETAILID) VALUES (11), (21)");

            bool deleted = (bool)Program.Run("DutyTableBLL", "DeleteDutyTable", new[] { "1" }, TestDatabase.Login());

            Assert.True(deleted);
            Assert.Equal(new[] { "2" }, TestDatabase.Rows("SELECT DUTYTABLEID FROM MDUTYTABLE"));
            // Both the line and the add-on row of table 1 are gone, while those of table 2 remain.
            Assert.Equal(new[] { "21" }, TestDatabase.Rows("SELECT DUTYTABLEDETAILID FROM MDUTYTABLEDETAIL"));
            Assert.Equal(new[] { "21" }, TestDatabase.Rows("SELECT DUTYTABLEDETAILID FROM MDUTYTABLEDETAILADDON"));
        }

        [Fact]
        public void GetReturnsTheDutyTableWithItsLines()
        {
            TestDatabase.Execute("INSERT INTO MDUTYTABLE (DUTYTABLEID, DUTYTABLECODE, DUTYTABLENAME) VALUES (1, 'GST18', 'GST 18%')");
            TestDatabase.Execute("INSERT INTO MDUTYTABLEDETAIL (DUTYTABLEDETAILID, DUTYTABLEID, SLNO, TRANSACTIONTYPEID) VALUES (12, 1, 2, 942), (11, 1, 1, 941)");
            TestDatabase.Execute("INSERT INTO MDUTYTABLEDETAILADDON (DUTYTABLEDETAILID) VALUES (11)");

            string json = (string)Program.Run("DutyTableBLL", "GetDutyTable", new[] { "1" }, TestDatabase.Login());

            // The result is read as a JObject rather than a DTO so the nested line array and each
            // line's add-on array can be inspected directly.
            JObject table = JObject.Parse(json);
            Assert.Equal("1 GST18 GST 18%", table["DutyTableId"] + " " + table["DutyTableCode"] + " " + table["DutyTableName"]);
            Assert.Equal(new[] { "11 CGST 1", "12 SGST 0" }, table["DutyTableDetailArray"].Select(d => d["DutyTableDetailId"] + " " + d["TransactionTypeCode"] + " " + d["DutyTableDetailAddOn"].Count()));
        }

        [Fact]
        public void SelectListHoldsOnlyTheDutyTablesOfTheCriteria()
        {
            TestDatabase.Execute("INSERT INTO MDUTYTABLE (DUTYTABLEID, DUTYTABLECODE, DUTYTABLENAME) VALUES (1, 'GST18', 'GST 18%'), (2, 'GST5', 'GST 5%'), (3, 'GST12', 'GST 12%')");
            // NotEqualTo excludes only GST5, which leaves tables 1 and 3.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Code\",\"FieldValue\":\"GST5\",\"OperationType\":\"NotEqualTo\"}]}]}";

            string json = (string)Program.Run("DutyTableBLL", "GetSelectListDutyTable", new[] { criteria }, TestDatabase.Login());

            List<DutyTablePicklistDTO> tables = JsonConvert.DeserializeObject<List<DutyTablePicklistDTO>>(json);
            Assert.Equal(new[] { "1 GST18 GST 18%", "3 GST12 GST 12%" }, tables.OrderBy(t => t.Id).Select(t => t.Id + " " + t.Code + " " + t.Name));
        }
    }
}
