using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.Item;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class SKUBLLTests
    {
        [Fact]
        public void GetSelectListSKUReturnsOnlyTheSKUsThatMatchTheCriteria()
        {
            TestDatabase.Execute("DELETE FROM MSKU");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME) VALUES (1, $1, 'Red 40s'), (2, $2, 'Blue 40s'), (3, $3, 'Green 60s')", "RED", "BLU", "GRN");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Code\",\"FieldValue\":\"RED,GRN\",\"OperationType\":\"In\"}]}]}";

            string json = (string)Program.Run("SKUBLL", "GetSelectListSKU", new[] { "0", "10", criteria }, TestDatabase.Login());

            List<SKUPicklistDTO> rows = JsonConvert.DeserializeObject<List<SKUPicklistDTO>>(json);
            Assert.Equal(new[] { "1 RED Red 40s", "3 GRN Green 60s" }, rows.OrderBy(r => r.Id).Select(r => r.Id + " " + r.Code + " " + r.Name));
        }
    }
}
