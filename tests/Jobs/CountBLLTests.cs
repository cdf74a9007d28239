using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.Count;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class CountBLLTests
    {
        [Fact]
        public void GetSelectListCountReturnsOnlyTheMatchingCounts()
        {
            TestDatabase.Execute("DELETE FROM MCOUNT");
            TestDatabase.Execute("INSERT INTO MCOUNT (COUNTID, COUNTCODE, COUNTNAME) VALUES (1, '20S', '20s single'), (2, '40S', '40s single')");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Code\",\"FieldValue\":\"40S\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("CountBLL", "GetSelectListCount", new[] { criteria }, TestDatabase.Login());

            List<MCountPicklistDTO> rows = JsonConvert.DeserializeObject<List<MCountPicklistDTO>>(json);
            Assert.Equal(new[] { "2 40S 40s single" }, rows.Select(r => r.Id + " " + r.Code + " " + r.Name));
        }

        [Fact]
        public void DeleteRemovesTheCountAndItsMirrorItem()
        {
            TestDatabase.Execute("DELETE FROM MCOUNT");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID IN (701, 702)");
            TestDatabase.Execute("INSERT INTO MCOUNT (COUNTID, COUNTCODE, COUNTNAME) VALUES (701, '20S', '20s'), (702, '40S', '40s')");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (701, '20S', '20s'), (702, '40S', '40s')");

            bool deleted = (bool)Program.Run("CountBLL", "Delete", new[] { "701" }, TestDatabase.Login());

            Assert.True(deleted);
            Assert.Equal(new[] { "702" }, TestDatabase.Rows("SELECT COUNTID FROM MCOUNT"));
            Assert.Equal(new[] { "702" }, TestDatabase.Rows("SELECT ITEMID FROM MITEM WHERE ITEMID IN (701, 702)"));
        }
    }
}
