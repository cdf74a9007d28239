/*
 * Exercises save, select-list and delete for template bills of materials, and each test first
 * wipes the three BOM tables through Clear. Save sends one nested JSON document: a header with
 * detail lines, each holding parameter lines. The assertions read every table back as space-joined
 * rows. The other tests seed rows directly and call the business class by name through
 * Program.Run.
 */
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
        /// <summary>
        /// Deletes run from parameter lines to detail lines to headers, so no child row is left
        /// pointing at a removed parent.
        /// </summary>
        private static void Clear()
        {
            TestDatabase.Execute("DELETE FROM MITEMTEMPLATEBOMDETAILPARAMETER");
            TestDatabase.Execute("DELETE FROM MITEMTEMPLATEBOMDETAIL");
            TestDatabase.Execute("DELETE FROM MITEMTEMPLATEBOM");
        }

        [Fact]
        public void SaveOfANewTemplateBOMStoresItsLinesAndTheirParameters()
        {
            Clear();
            string bom = "{\"ItemTemplateBOMId\":0,\"ItemTemplatePartId\":-1,\"ItemTemplateBOMProductionQty\":10,\"ItemTemplateBOMVersionName\":\"V1\",\"ItemTemplateBOMDetailArray\":["
                + "{\"ItemTemplateBOMDetailSlNo\":1,\"ItemTemplatePartId\":-1,\"ItemTemplateBOMDetailQuantity\":4,\"ItemTemplateBOMDetailParameterArray\":["
                + "{\"ItemTemplateBOMDetailParameterSlNo\":1,\"ItemTemplateBOMDetailParameterParameterValue\":2.5,\"ItemTemplateBOMDetailParameterParameterTextValue\":\"Width\"}]}]}";

            // With ItemTemplateBOMId 0 the whole tree is inserted and the header id is returned.
            int id = (int)Program.Run("ItemTemplateBOMBLL", "Save", new[] { bom }, TestDatabase.Login());

            Assert.Equal(new[] { id + " 10 V1" }, TestDatabase.Rows("SELECT ITEMTEMPLATEBOMID || ' ' || PRODUCTIONQTY || ' ' || VERSIONNAME FROM MITEMTEMPLATEBOM"));
            // The detail row is expected to take the id right after the header and to carry the
            // header id as its parent. For example, header 7 gives detail 8.
            Assert.Equal(new[] { (id + 1) + " " + id + " 1 4" }, TestDatabase.Rows("SELECT ITEMTEMPLATEBOMDETAILID || ' ' || ITEMTEMPLATEBOMID || ' ' || SLNO || ' ' || QUANTITY FROM MITEMTEMPLATEBOMDETAIL"));
            // Parameter lines hang off the detail id, not the header id, and 2.5 and Width come
            // back unchanged.
            Assert.Equal(new[] { (id + 1) + " 2.5 Width" }, TestDatabase.Rows("SELECT ITEMTEMPLATEBOMDETAILID || ' ' || PARAMETERVALUE || ' ' || PARAMETERTEXTVALUE FROM MITEMTEMPLATEBOMDETAILPARAMETER"));
        }

        [Fact]
        public void GetSelectListItemTemplateBOMReturnsOnlyTheMatchingVersions()
        {
            Clear();
            TestDatabase.Execute("INSERT INTO MITEMTEMPLATEBOM (ITEMTEMPLATEBOMID, PRODUCTIONQTY, VERSIONNAME, SPREADSHEETNAME) VALUES (1, 10, 'V1', 'Sheet1'), (2, 20, 'V2', 'Sheet2')");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"VersionName\",\"FieldValue\":\"V2\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("ItemTemplateBOMBLL", "GetSelectListItemTemplateBOM", new[] { criteria }, TestDatabase.Login());

            List<ItemTemplateBOMPicklistDTO> rows = JsonConvert.DeserializeObject<List<ItemTemplateBOMPicklistDTO>>(json);
            Assert.Equal(new[] { "2 20 V2 Sheet2" }, rows.Select(r => r.Id + " " + r.ProductionQty + " " + r.VersionName + " " + r.SpreadSheetName));
        }

        [Fact]
        public void DeleteRemovesTheTemplateBOM()
        {
            Clear();
            TestDatabase.Execute("INSERT INTO MITEMTEMPLATEBOM (ITEMTEMPLATEBOMID, PRODUCTIONQTY, VERSIONNAME) VALUES (1, 10, 'V1'), (2, 20, 'V2')");

            // The id goes in as a string argument. The call must report true and leave version 2
            // untouched.
            bool deleted = (bool)Program.Run("ItemTemplateBOMBLL", "Delete", new[] { "1" }, TestDatabase.Login());

            Assert.True(deleted);
            Assert.Equal(new[] { "2" }, TestDatabase.Rows("SELECT ITEMTEMPLATEBOMID FROM MITEMTEMPLATEBOM"));
        }
    }
}
