/*
 * Drives the material-account logic through Program.Run on the test database and checks the table
 * rows and picklist JSON it leaves. xUnit builds a fresh instance per test, so the constructor
 * empties accounts and their lines before every test. Each test then seeds its own rows and calls
 * Save, Delete or GetSelectListMaterialAccount.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.MaterialAccount;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class MaterialAccountBLLTests
    {
        public MaterialAccountBLLTests()
        {
            // Lines are removed before their headers, child before parent.
            TestDatabase.Execute("DELETE FROM MMATERIALACCOUNTDETAIL");
            TestDatabase.Execute("DELETE FROM MMATERIALACCOUNT");
        }

        [Fact]
        public void SaveOfANewAccountKeepsItsAccountsAndLines()
        {
            // The referenced account and transaction-type rows are deleted and then inserted
            // again, so a rerun meets no earlier copy of them.
            TestDatabase.Execute("DELETE FROM MACCOUNT WHERE ACCOUNTID IN (701, 702)");
            TestDatabase.Execute("DELETE FROM MTRANSACTIONTYPE WHERE TRANSACTIONTYPEID = 703");
            TestDatabase.Execute("INSERT INTO MACCOUNT (ACCOUNTID, ACCOUNTCODE, ACCOUNTNAME) VALUES (701, 'STK', 'Stock'), (702, 'SAL', 'Sales')");
            TestDatabase.Execute("INSERT INTO MTRANSACTIONTYPE (TRANSACTIONTYPEID, TRANSACTIONTYPECODE) VALUES (703, 'SALE')");
            string json = "{\"MaterialAccountId\":0,\"MaterialAccountCode\":\"RM\",\"MaterialAccountName\":\"Raw material\",\"StockAccountId\":701,"
                + "\"MaterialAccountDetailArray\":[{\"MaterialAccountDetailSlNo\":1,\"TransactionTypeId\":703,\"SalesAccountId\":702}]}";

            // Save returns the new header id, which the reads below filter on.
            int id = (int)Program.Run("MaterialAccountBLL", "Save", new[] { json }, TestDatabase.Login());

            // Rows gives each row as its columns joined by single spaces; CREATEDBYID is expected
            // to be 1 for this login.
            Assert.Equal(new[] { "RM Raw material 701 1" }, TestDatabase.Rows("SELECT MATERIALACCOUNTCODE, MATERIALACCOUNTNAME, STOCKACCOUNTID, CREATEDBYID FROM MMATERIALACCOUNT WHERE MATERIALACCOUNTID = $1", id));
            Assert.Equal(new[] { (id + 1) + " 1 703 702" }, TestDatabase.Rows("SELECT MATERIALACCOUNTDETAILID, SLNO, TRANSACTIONTYPEID, SALESACCOUNTID FROM MMATERIALACCOUNTDETAIL WHERE MATERIALACCOUNTID = $1", id));
        }

        [Fact]
        public void DeleteRemovesTheAccountWithItsLines()
        {
            TestDatabase.Execute("INSERT INTO MMATERIALACCOUNT (MATERIALACCOUNTID, MATERIALACCOUNTCODE) VALUES (1, 'RM'), (2, 'FG')");
            TestDatabase.Execute("INSERT INTO MMATERIALACCOUNTDETAIL (MATERIALACCOUNTDETAILID, MATERIALACCOUNTID, SLNO) VALUES (11, 1, 1), (21, 2, 1)");

            bool deleted = (bool)Program.Run("MaterialAccountBLL", "Delete", new[] { "1" }, TestDatabase.Login());

            Assert.True(deleted);
            Assert.Equal(new[] { "2" }, TestDatabase.Rows("SELECT MATERIALACCOUNTID FROM MMATERIALACCOUNT"));
            Assert.Equal(new[] { "21" }, TestDatabase.Rows("SELECT MATERIALACCOUNTDETAILID FROM MMATERIALACCOUNTDETAIL"));
        }

        [Fact]
        public void SelectListHoldsOnlyTheAccountsOfTheCriteria()
        {
            TestDatabase.Execute("INSERT INTO MMATERIALACCOUNT (MATERIALACCOUNTID, MATERIALACCOUNTCODE, MATERIALACCOUNTNAME) VALUES (1, 'RM', 'Raw material'), (2, 'FG', 'Finished goods'), (3, 'RM2', 'Raw imported')");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Code\",\"FieldValue\":\"RM\",\"OperationType\":\"Like\"}]}]}";

            string json = (string)Program.Run("MaterialAccountBLL", "GetSelectListMaterialAccount", new[] { criteria }, TestDatabase.Login());

            List<MaterialAccountPicklistDTO> accounts = JsonConvert.DeserializeObject<List<MaterialAccountPicklistDTO>>(json);
            // Like on RM matches RM and RM2 but not FG; sorting by Id keeps the result order out
            // of the check.
            Assert.Equal(new[] { "1 RM Raw material", "3 RM2 Raw imported" }, accounts.OrderBy(a => a.Id).Select(a => a.Id + " " + a.Code + " " + a.Name));
        }
    }
}
