/*
 * Checks two item subcategory operations end to end against the test database. Each test first
 * empties MITEMSUBCATEGORY and reseeds the categories it needs. It then calls the business class
 * through Program.Run with a JSON argument and a login, and reads the outcome back with SQL or by
 * deserializing the returned JSON.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.ItemSubCategory;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class ItemSubCategoryBLLTests
    {
        [Fact]
        public void SaveItemSubCategoryInsertsANewSubcategoryUnderItsCategory()
        {
            // Subcategory rows are cleared before category 81 is deleted and reinserted, so no
            // subcategory is left pointing at that category.
            TestDatabase.Execute("DELETE FROM MITEMSUBCATEGORY");
            TestDatabase.Execute("DELETE FROM MITEMCATEGORY WHERE ITEMCATEGORYID = 81");
            TestDatabase.Execute("INSERT INTO MITEMCATEGORY (ITEMCATEGORYID, ITEMCATEGORYCODE) VALUES (81, 'C81')");
            string subcategory = "{\"ItemSubCategoryId\":0,\"CodeCategoryId\":-1,\"ItemSubCategoryCode\":\"BOLT\",\"ItemSubCategoryName\":\"Bolts\",\"ItemSubCategoryItemCategoryId\":81}";

            // ItemSubCategoryId 0 makes the call insert the record. The call returns the id the
            // record was stored under, and the query below looks that id up.
            int id = (int)Program.Run("ItemSubCategoryBLL", "SaveItemSubCategory", new[] { subcategory }, TestDatabase.Login());

            object row = TestDatabase.Scalar("SELECT ITEMSUBCATEGORYCODE || ' ' || ITEMSUBCATEGORYNAME || ' ' || ITEMCATEGORYID FROM MITEMSUBCATEGORY WHERE ITEMSUBCATEGORYID = $1", id);
            Assert.Equal("BOLT Bolts 81", row);
        }

        [Fact]
        public void GetSelectListItemSubCategoryGivesTheMatchingSubcategoriesWithTheirCategory()
        {
            TestDatabase.Execute("DELETE FROM MITEMSUBCATEGORY");
            TestDatabase.Execute("DELETE FROM MITEMCATEGORY WHERE ITEMCATEGORYID IN (82, 83)");
            TestDatabase.Execute("INSERT INTO MITEMCATEGORY (ITEMCATEGORYID, ITEMCATEGORYCODE, ITEMCATEGORYNAME) VALUES (82, 'C82', 'Hardware'), (83, 'C83', 'Paint')");
            TestDatabase.Execute("INSERT INTO MITEMSUBCATEGORY (ITEMSUBCATEGORYID, ITEMSUBCATEGORYCODE, ITEMSUBCATEGORYNAME, ITEMCATEGORYID) VALUES (1, 'NUT', 'Nuts', 82), (2, 'ENAM', 'Enamel', 83), (3, 'SCR', 'Screws', 82)");
            // The In operation takes a comma-separated list, so NUT and ENAM match while SCR, also
            // under category 82, must not appear.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Code\",\"FieldValue\":\"NUT,ENAM\",\"OperationType\":\"In\"}]}]}";

            string json = (string)Program.Run("ItemSubCategoryBLL", "GetSelectListItemSubCategory", new[] { criteria }, TestDatabase.Login());

            List<ItemSubCategoryPicklistDTO> rows = JsonConvert.DeserializeObject<List<ItemSubCategoryPicklistDTO>>(json);
            // Each row's category name comes from MITEMCATEGORY through its category id. Rows are
            // sorted by id first because the call's own order is not what is checked.
            Assert.Equal(new[] { "1 NUT Nuts 82 Hardware", "2 ENAM Enamel 83 Paint" },
                rows.OrderBy(r => r.Id).Select(r => r.Id + " " + r.Code + " " + r.Name + " " + r.ItemSubCategoryItemCategoryId + " " + r.ItemSubCategoryItemCategoryName));
        }
    }
}
