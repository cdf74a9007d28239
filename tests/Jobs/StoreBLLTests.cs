using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.Store;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class StoreBLLTests
    {
        [Fact]
        public void GetSelectListStoreWithoutTransactionTypeReturnsTheMatchingStores()
        {
            TestDatabase.Execute("DELETE FROM MSTORE");
            TestDatabase.Execute("INSERT INTO MSTORE (STOREID, STORECODE, STORENAME) VALUES (1, 'MAIN', 'Main store'), (2, 'SPR', 'Spares')");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Code\",\"FieldValue\":\"SPR\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("StoreBLL", "GetSelectListStore", new[] { criteria }, TestDatabase.Login());

            List<StorePicklistDTO> rows = JsonConvert.DeserializeObject<List<StorePicklistDTO>>(json);
            Assert.Equal(new[] { "2 SPR Spares" }, rows.Select(r => r.Id + " " + r.Code + " " + r.Name));
        }
    }
}
