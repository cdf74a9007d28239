/*
 * Tests save, read, delete and select-list for template parts, which template BOMs refer to by
 * ItemTemplatePartId. Each test runs Clear first, which empties every BOM table before the part
 * tables so nothing that refers to a part survives the part's removal. Results are checked by
 * querying the tables as space-joined rows or by deserializing the JSON that Program.Run hands
 * back.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.ItemTemplate;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class ItemTemplatePartBLLTests
    {
        private static void Clear()
        {
            TestDatabase.Execute("DELETE FROM MITEMTEMPLATEBOMDETAILPARAMETER");
            TestDatabase.Execute("DELETE FROM MITEMTEMPLATEBOMDETAIL");
            TestDatabase.Execute("DELETE FROM MITEMTEMPLATEBOM");
            // Part parameter lines go before the parts they belong to.
            TestDatabase.Execute("DELETE FROM MITEMTEMPLATEPARTVSPARAMETER");
            TestDatabase.Execute("DELETE FROM MITEMTEMPLATEPART");
        }

        [Fact]
        public void SaveOfANewPartStoresThePartWithItsParameterLines()
        {
            Clear();
            string part = "{\"ItemTemplatePartId\":0,\"ItemTemplatePartCode\":\"LEG\",\"ItemTemplatePartName\":\"Table leg\",\"ItemTemplatePartLinkItemId\":-1,"
                + "\"ItemTemplatePartVsParameterArray\":[{\"ItemTemplatePartVsParameterSlNo\":1,\"ItemTemplatePartVsParameterParameterTextValue\":\"Length\",\"ItemTemplatePartVsParameterCellNumber\":\"B2\"}]}";

            // ItemTemplatePartId 0 makes the call insert the part and its parameter lines and
            // return the new part id.
            int id = (int)Program.Run("ItemTemplatePartBLL", "Save", new[] { part }, TestDatabase.Login());

            Assert.Equal(new[] { id + " LEG Table leg" }, TestDatabase.Rows("SELECT ITEMTEMPLATEPARTID || ' ' || ITEMTEMPLATEPARTCODE || ' ' || ITEMTEMPLATEPARTNAME FROM MITEMTEMPLATEPART"));
            // Each parameter line stores the new part id, its serial number, text value and cell
            // reference. For example, part 3 gives 3 1 Length B2.
            Assert.Equal(new[] { id + " 1 Length B2" }, TestDatabase.Rows("SELECT ITEMTEMPLATEPARTID || ' ' || SLNO || ' ' || PARAMETERTEXTVALUE || ' ' || CELLNUMBER FROM MITEMTEMPLATEPARTVSPARAMETER"));
        }

        [Fact]
        public void GetReturnsThePartWithItsLinkedItem()
        {
            Clear();
            // Item 801 is reset so the link target exists with a known code and name.
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 801");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (801, 'OAK', 'Oak plank')");
            TestDatabase.Execute("INSERT INTO MITEMTEMPLATEPART (ITEMTEMPLATEPARTID, ITEMTEMPLATEPARTCODE, ITEMTEMPLATEPARTNAME, LINKITEMID) VALUES (5, 'TOP', 'Table top', 801)");

            string json = (string)Program.Run("ItemTemplatePartBLL", "Get", new[] { "5" }, TestDatabase.Login());

            ItemTemplatePartDTO dto = JsonConvert.DeserializeObject<ItemTemplatePartDTO>(json);
            // The link item code and name are not stored on the part. The expected OAK and Oak
            // plank come from MITEM through LINKITEMID 801.
            Assert.Equal("5 TOP Table top 801 OAK Oak plank", dto.ItemTemplatePartId + " " + dto.ItemTemplatePartCode + " " + dto.ItemTemplatePartName + " "
                + dto.ItemTemplatePartLinkItemId + " " + dto.ItemTemplatePartLinkItemCode + " " + dto.ItemTemplatePartLinkItemName);
        }

        [Fact]
        public void DeleteRemovesThePartAndItsParameterLines()
        {
            Clear();
            TestDatabase.Execute("INSERT INTO MITEMTEMPLATEPART (ITEMTEMPLATEPARTID, ITEMTEMPLATEPARTCODE) VALUES (1, 'LEG'), (2, 'TOP')");
            // Each part gets one parameter line, 11 for part 1 and 21 for part 2. This shows that
            // the delete removes only the lines of the part it was given.
            TestDatabase.Execute("INSERT INTO MITEMTEMPLATEPARTVSPARAMETER (ITEMTEMPLATEPARTVSPARAMETERID, ITEMTEMPLATEPARTID, SLNO) VALUES (11, 1, 1), (21, 2, 1)");

            bool deleted = (bool)Program.Run("ItemTemplatePartBLL", "Delete", new[] { "1" }, TestDatabase.Login());

            Assert.True(deleted);
            Assert.Equal(new[] { "2" }, TestDatabase.Rows("SELECT ITEMTEMPLATEPARTID FROM MITEMTEMPLATEPART"));
            Assert.Equal(new[] { "21" }, TestDatabase.Rows("SELECT ITEMTEMPLATEPARTVSPARAMETERID FROM MITEMTEMPLATEPARTVSPARAMETER"));
        }

        [Fact]
        public void GetSelectListItemTemplatePartReturnsOnlyTheMatchingParts()
        {
            Clear();
            TestDatabase.Execute("INSERT INTO MITEMTEMPLATEPART (ITEMTEMPLATEPARTID, ITEMTEMPLATEPARTCODE, ITEMTEMPLATEPARTNAME) VALUES (1, 'LEG', 'Table leg'), (2, 'TOP', 'Table top')");
            // EqualTo on Code matches TOP exactly, so LEG is excluded.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Code\",\"FieldValue\":\"TOP\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("ItemTemplatePartBLL", "GetSelectListItemTemplatePart", new[] { criteria }, TestDatabase.Login());

            List<ItemTemplatePartPicklistDTO> rows = JsonConvert.DeserializeObject<List<ItemTemplatePartPicklistDTO>>(json);
            Assert.Equal(new[] { "2 TOP Table top" }, rows.Select(r => r.Id + " " + r.Code + " " + r.Name));
        }
    }
}
