using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.ItemTemplate;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class ItemTemplateBOMBLLTests
    {
        [Fact]
        public void GetSelectListItemTemplateBOMReturnsOnlyTheMatchingVersions()
        {
            TestDatabase.Execute("DELETE FROM MITEMTEMPLATEBOM");
            TestDatabase.Execute("INSERT INTO MITEMTEMPLATEBOM (ITEMTEMPLATEBOMID, PRODUCTIONQTY, VERSIONNAME, SPREADSHEETNAME) VALUES (1, 10, 'V1', 'Sheet1'), (2, 20, 'V2', 'Sheet2')");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"VersionName\",\"FieldValue\":\"V2\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("ItemTemplateBOMBLL", "GetSelectListItemTemplateBOM", new[] { criteria }, TestDatabase.Login());

            List<ItemTemplateBOMPicklistDTO> rows = JsonConvert.DeserializeObject<List<ItemTemplateBOMPicklistDTO>>(json);
            Assert.Equal(new[] { "2 20 V2 Sheet2" }, rows.Select(r => r.Id + " " + r.ProductionQty + " " + r.VersionName + " " + r.SpreadSheetName));
        }

        [Fact]
        public void DeleteRemovesTheTemplateBOM()
        {
            TestDatabase.Execute("DELETE FROM MITEMTEMPLATEBOM");
            TestDatabase.Execute("INSERT INTO MITEMTEMPLATEBOM (ITEMTEMPLATEBOMID, PRODUCTIONQTY, VERSIONNAME) VALUES (1, 10, 'V1'), (2, 20, 'V2')");

            bool deleted = (bool)Program.Run("ItemTemplateBOMBLL", "Delete", new[] { "1" }, TestDatabase.Login());

            Assert.True(deleted);
            Assert.Equal(new[] { "2" }, TestDatabase.Rows("SELECT ITEMTEMPLATEBOMID FROM MITEMTEMPLATEBOM"));
        }
    }
}
