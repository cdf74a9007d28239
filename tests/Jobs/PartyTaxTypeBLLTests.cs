/*
 * Exercises the party tax type logic through Program.Run: saving a header with its lines, deleting
 * a header together with its lines, and filtering the select list by criteria JSON. Tables are
 * emptied before each test, detail first, and each test seeds only the rows it reads back.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.PartyTaxType;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class PartyTaxTypeBLLTests
    {
        public PartyTaxTypeBLLTests()
        {
            TestDatabase.Execute("DELETE FROM MPARTYTAXTYPEDETAIL");
            TestDatabase.Execute("DELETE FROM MPARTYTAXTYPE");
        }

        [Fact]
        public void SaveInsertsANewTaxTypeWithItsLinesAndGivesItsId()
        {
            // Deleting the fixed lookup ids first lets the test be rerun without duplicate-key
            // failures, since the constructor leaves these tables alone.
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONCLASS WHERE BIZTRANSACTIONCLASSID = 911");
            TestDatabase.Execute("DELETE FROM MTRANSACTIONTYPE WHERE TRANSACTIONTYPEID IN (912, 913)");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONCLASS (BIZTRANSACTIONCLASSID, BIZTRANSACTIONCLASSCODE) VALUES (911, 'SALE')");
            TestDatabase.Execute("INSERT INTO MTRANSACTIONTYPE (TRANSACTIONTYPEID, TRANSACTIONTYPECODE) VALUES (912, 'CGST'), (913, 'IGST')");
            // Id 0 marks a new tax type; the single line points at the class and transaction types
            // seeded just above.
            string json = "{\"PartyTaxTypeId\":0,\"PartyTaxTypeCode\":\"LOCAL\",\"PartyTaxTypeName\":\"Local party\",\"PartyTaxTypeLocationType\":1,"
                + "\"PartyTaxTypeDetailArray\":[{\"PartyTaxTypeDetailSlNo\":1,\"BIZTransactionClassId\":911,\"TransactionTypeId\":912,\"DutyTransactionTypeId\":913}]}";

            int id = (int)Program.Run("PartyTaxTypeBLL", "SavePartyTaxType", new[] { json }, TestDatabase.Login());

            Assert.Equal(new[] { "LOCAL Local party 1" }, TestDatabase.Rows("SELECT PARTYTAXTYPECODE, PARTYTAXTYPENAME, LOCATIONTYPE FROM MPARTYTAXTYPE WHERE PARTYTAXTYPEID = $1", id));
            // The detail id is expected to follow the header id directly, so a header saved as 40
            // would have its one line at 41.
            Assert.Equal(new[] { (id + 1) + " 1 911 912 913" }, TestDatabase.Rows("SELECT PARTYTAXTYPEDETAILID, SLNO, BIZTRANSACTIONCLASSID, TRANSACTIONTYPEID, DUTYTRANSACTIONTYPEID FROM MPARTYTAXTYPEDETAIL WHERE PARTYTAXTYPEID = $1", id));
        }

        [Fact]
        public void DeleteRemovesTheTaxTypeWithItsLines()
        {
            TestDatabase.Execute("INSERT INTO MPARTYTAXTYPE (PARTYTAXTYPEID, PARTYTAXTYPECODE) VALUES (1, 'LOCAL'), (2, 'INTER')");
            TestDatabase.Execute("INSERT INTO MPARTYTAXTYPEDETAIL (PARTYTAXTYPEDETAILID, PARTYTAXTYPEID, SLNO) VALUES (11, 1, 1), (12, 1, 2), (21, 2, 1)");

            bool deleted = (bool)Program.Run("PartyTaxTypeBLL", "DeletePartyTaxType", new[] { "1" }, TestDatabase.Login());

            Assert.True(deleted);
            Assert.Equal(new[] { "2" }, TestDatabase.Rows("SELECT PARTYTAXTYPEID FROM MPARTYTAXTYPE"));
            Assert.Equal(new[] { "21" }, TestDatabase.Rows("SELECT PARTYTAXTYPEDETAILID FROM MPARTYTAXTYPEDETAIL"));
        }

        [Fact]
        public void SelectListHoldsOnlyTheTaxTypesOfTheCriteria()
        {
            TestDatabase.Execute("INSERT INTO MPARTYTAXTYPE (PARTYTAXTYPEID, PARTYTAXTYPECODE, PARTYTAXTYPENAME) VALUES (1, 'LOCAL', 'Local party'), (2, 'INTER', 'Interstate party'), (3, 'EXPORT', 'Export')");
            // Like on Name with the value party should match Local party and Interstate party but
            // not Export.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Name\",\"FieldValue\":\"party\",\"OperationType\":\"Like\"}]}]}";

            string json = (string)Program.Run("PartyTaxTypeBLL", "GetSelectListPartyTaxType", new[] { criteria }, TestDatabase.Login());

            List<PartyTaxTypePicklistDTO> types = JsonConvert.DeserializeObject<List<PartyTaxTypePicklistDTO>>(json);
            // Only Id and Code are compared; ordering by Id removes any dependence on the returned
            // order.
            Assert.Equal(new[] { "1 LOCAL", "2 INTER" }, types.OrderBy(t => t.Id).Select(t => t.Id + " " + t.Code));
        }
    }
}
