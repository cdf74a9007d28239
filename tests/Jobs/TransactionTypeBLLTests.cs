/*
 * Checks that the transaction type picklist keeps only the types whose Type field equals the
 * criterion. With types 1 and 3 set to 1 and type 2 set to 2 in an emptied MTRANSACTIONTYPE, types
 * 1 and 3 should come back with their code, name and type, compared after sorting by id.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.TransactionType;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class TransactionTypeBLLTests
    {
        [Fact]
        public void SelectListHoldsOnlyTheTransactionTypesOfTheCriteriaType()
        {
            TestDatabase.Execute("DELETE FROM MTRANSACTIONTYPE");
            TestDatabase.Execute("INSERT INTO MTRANSACTIONTYPE (TRANSACTIONTYPEID, TRANSACTIONTYPECODE, TRANSACTIONTYPENAME, TYPE) VALUES "
                + "(1, 'LS', 'Local sales', 1), (2, 'LP', 'Local purchase', 2), (3, 'IS', 'Interstate sales', 1)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Type\",\"FieldValue\":\"1\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("TransactionTypeBLL", "GetSelectListTransactionType", new[] { criteria }, TestDatabase.Login());

            List<TransactionTypePicklistDTO> types = JsonConvert.DeserializeObject<List<TransactionTypePicklistDTO>>(json);
            Assert.Equal(new[] { "1 LS Local sales 1", "3 IS Interstate sales 1" }, types.OrderBy(t => t.Id).Select(t => t.Id + " " + t.Code + " " + t.Name + " " + t.Type));
        }
    }
}
