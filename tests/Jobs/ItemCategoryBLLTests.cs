/*
 * xUnit tests that run the ItemCategoryBLL job through Program.Run against the test database. One
 * checks that an In criterion on Code filters the picklist. The other checks that saving a new
 * category stores its fields. Each test empties MITEMCATEGORY first, so rows left by other tests
 * never reach the assertions.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.ItemCategory;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class ItemCategoryBLLTests
    {
        [Fact]
        public void GetSelectListItemCategoryReturnsOnlyTheCategoriesThatMatchTheCriteria()
        {
            TestDatabase.Execute("DELETE FROM MITEMCATEGORY");
            TestDatabase.Execute("INSERT INTO MITEMCATEGORY (ITEMCATEGORYID, ITEMCATEGORYCODE, ITEMCATEGORYNAME) VALUES (1, $1, 'Raw'), (2, $2, 'Finished'), (3, $3, 'Spares')", "RAW", "FIN", "SPR");
            // The In operation takes a comma-separated list. RAW and SPR match ids 1 and 3, while
            // FIN (id 2) is left out.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Code\",\"FieldValue\":\"RAW,SPR\",\"OperationType\":\"In\"}]}]}";

            string json = (string)Program.Run("ItemCategoryBLL", "GetSelectListItemCategory", new[] { criteria }, TestDatabase.Login());

            List<ItemCategoryPicklistDTO> rows = JsonConvert.DeserializeObject<List<ItemCategoryPicklistDTO>>(json);
            // Rows are sorted by Id before comparing, so the order the picklist returns them in
            // does not matter.
            Assert.Equal(new[] { "1 RAW Raw", "3 SPR Spares" }, rows.OrderBy(r => r.Id).Select(r => r.Id + " " + r.Code + " " + r.Name));
        }

        [Fact]
        public void SaveItemCategoryInsertsANewCategoryUnderANewNumber()
        {
            TestDatabase.Execute("DELETE FROM MITEMCATEGORY");
            // ItemCategoryId 0 asks for a new row. The id to look the row up by comes from the
            // value the save returns.
            string category = "{\"ItemCategoryId\":0,\"CodeCategoryId\":-1,\"ItemCategoryCode\":\"PKG\",\"ItemCategoryName\":\"Packing\",\"ItemCategoryRemarks\":\"boxes\",\"ItemCategoryIsAsset\":1}";

            int id = (int)Program.Run("ItemCategoryBLL", "SaveItemCategory", new[] { category }, TestDatabase.Login());

            Assert.True(id > 0);
            object row = TestDatabase.Scalar("SELECT ITEMCATEGORYCODE || ' ' || ITEMCATEGORYNAME || ' ' || REMARKS || ' ' || ISASSET || ' ' || CREATEDBYID FROM MITEMCATEGORY WHERE ITEMCATEGORYID = $1", id);
            // Code, name, remarks, ISASSET and CREATEDBYID are joined by spaces. The trailing 1 is
            // the CREATEDBYID stored for this login.
            Assert.Equal("PKG Packing boxes 1 1", row);
        }
    }
}
