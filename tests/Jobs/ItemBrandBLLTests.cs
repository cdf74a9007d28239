/*
 * Checks that the item-brand pick list filters by code and that saving a brand with an existing id
 * updates that row. Each test empties MITEMBRAND first, so the table holds only its own rows.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.ItemBrand;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class ItemBrandBLLTests
    {
        [Fact]
        public void GetSelectListItemBrandReturnsOnlyTheBrandsThatMatchTheCriteria()
        {
            TestDatabase.Execute("DELETE FROM MITEMBRAND");
            TestDatabase.Execute("INSERT INTO MITEMBRAND (ITEMBRANDID, ITEMBRANDCODE, ITEMBRANDNAME) VALUES (1, $1, 'Acme'), (2, $2, 'Zenith')", "ACM", "ZEN");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Code\",\"FieldValue\":\"ZEN\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("ItemBrandBLL", "GetSelectListItemBrand", new[] { criteria }, TestDatabase.Login());

            List<ItemBrandPicklistDTO> rows = JsonConvert.DeserializeObject<List<ItemBrandPicklistDTO>>(json);
            // Only ZEN matches the EqualTo filter on Code.
            Assert.Equal(new[] { "2 ZEN Zenith" }, rows.Select(r => r.Id + " " + r.Code + " " + r.Name));
        }

        [Fact]
        public void SaveItemBrandUpdatesTheBrandOfTheGivenId()
        {
            TestDatabase.Execute("DELETE FROM MITEMBRAND");
            TestDatabase.Execute("INSERT INTO MITEMBRAND (ITEMBRANDID, ITEMBRANDCODE, ITEMBRANDNAME, CREATEDBYID) VALUES (5, 'OLD', 'Old name', 9)");
            // Id 5 already exists, so the save must update it; the JSON repeats created-by 9.
            string brand = "{\"ItemBrandId\":5,\"ItemBrandCode\":\"NEW\",\"ItemBrandName\":\"New name\",\"ItemBrandRemarks\":\"renamed\",\"ItemBrandCreatedById\":9}";

            int id = (int)Program.Run("ItemBrandBLL", "SaveItemBrand", new[] { brand }, TestDatabase.Login());

            Assert.Equal(5, id);
            object row = TestDatabase.Scalar("SELECT ITEMBRANDCODE || ' ' || ITEMBRANDNAME || ' ' || REMARKS || ' ' || CREATEDBYID || ' ' || MODIFIEDBYID || ' ' || COUNT(*) OVER () FROM MITEMBRAND");
            // Code, name and remarks take the new values, CREATEDBYID stays 9, MODIFIEDBYID
            // becomes 1, and COUNT(*) OVER () of 1 shows no second row was added.
            Assert.Equal("NEW New name renamed 9 1 1", row);
        }
    }
}
