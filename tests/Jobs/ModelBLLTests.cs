/*
 * Exercises the model logic through Program.Run in two ways: a Like search on model name for the
 * picklist, and SaveItemModel inserting a new model tied to a category and brand. The class has no
 * constructor, so each test clears MMODEL itself.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.Model;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class ModelBLLTests
    {
        [Fact]
        public void GetSelectListModelReturnsOnlyTheModelsThatMatchTheCriteria()
        {
            TestDatabase.Execute("DELETE FROM MMODEL");
            TestDatabase.Execute("INSERT INTO MMODEL (MODELID, MODELCODE, MODELNAME, SHORTNAME) VALUES (1, $1, 'Alpha', 'A'), (2, $2, 'Beta', 'B')", "MA", "MB");
            // Like on Name with Bet matches Beta only, so the single row is model 2 with code MB
            // and short name B.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Name\",\"FieldValue\":\"Bet\",\"OperationType\":\"Like\"}]}]}";

            string json = (string)Program.Run("ModelBLL", "GetSelectListModel", new[] { criteria }, TestDatabase.Login());

            List<ModelPicklistDTO> rows = JsonConvert.DeserializeObject<List<ModelPicklistDTO>>(json);
            Assert.Equal(new[] { "2 MB Beta B" }, rows.Select(r => r.Id + " " + r.Code + " " + r.Name + " " + r.ShortName));
        }

        [Fact]
        public void SaveItemModelInsertsANewModelWithItsCategoryBrandAndAGeneratedCode()
        {
            TestDatabase.Execute("DELETE FROM MMODEL");
            TestDatabase.Execute("DELETE FROM MITEMCATEGORY WHERE ITEMCATEGORYID = 71");
            TestDatabase.Execute("DELETE FROM MITEMBRAND WHERE ITEMBRANDID = 72");
            TestDatabase.Execute("INSERT INTO MITEMCATEGORY (ITEMCATEGORYID, ITEMCATEGORYCODE) VALUES (71, 'C71')");
            TestDatabase.Execute("INSERT INTO MITEMBRAND (ITEMBRANDID, ITEMBRANDCODE) VALUES (72, 'B72')");
            // ModelId 0 and an empty ModelCode are sent; the test expects Save to give the model a
            // five-digit code of its own.
            string model = "{\"ModelId\":0,\"ModelCode\":\"\",\"ModelName\":\"Gamma\",\"ModelShortName\":\"G\",\"ItemCategoryId\":71,\"ItemBrandId\":72}";

            int id = (int)Program.Run("ModelBLL", "SaveItemModel", new[] { model }, TestDatabase.Login());

            // The columns are joined with || into one string, so one Scalar call checks them all;
            // CREATEDBYID must be 1 for this login.
            object row = TestDatabase.Scalar("SELECT MODELNAME || ' ' || SHORTNAME || ' ' || ITEMCATEGORYID || ' ' || ITEMBRANDID || ' ' || CREATEDBYID FROM MMODEL WHERE MODELID = $1", id);
            Assert.Equal("Gamma G 71 72 1", row);
            Assert.Matches("^[0-9]{5}$", (string)TestDatabase.Scalar("SELECT MODELCODE FROM MMODEL WHERE MODELID = $1", id));
        }
    }
}
