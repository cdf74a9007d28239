/*
 * Checks saving, deleting, listing and searching item aliases. Each test first calls SetUp, which
 * empties the alias table and reseeds items BOLT and NUT and group FAST. It then calls
 * ItemAliasBLL through Program.Run and checks either the returned JSON or the table directly.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.ItemAlias;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class ItemAliasBLLTests
    {
        private static void SetUp()
        {
            // Every alias is removed, not just this test's ids, so each test sees exactly the
            // aliases it inserts.
            TestDatabase.Execute("DELETE FROM MITEMALIAS");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID IN (1101, 1102)");
            TestDatabase.Execute("DELETE FROM MITEMGROUP WHERE ITEMGROUPID = 1151");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (1101, 'BOLT', 'Bolt'), (1102, 'NUT', 'Nut')");
            TestDatabase.Execute("INSERT INTO MITEMGROUP (ITEMGROUPID, ITEMGROUPCODE, ITEMGROUPNAME) VALUES (1151, 'FAST', 'Fasteners')");
        }

        [Fact]
        public void ItemAliasSaveInsertsTheNewAliases()
        {
            SetUp();
            // ItemAliasId 0 marks a new alias, so the save inserts a row.
            string aliases = "[{\"ItemAliasId\":0,\"ItemId\":1101,\"AliasItemGroupId\":1151,\"ItemAliasAliasItemName\":\"Hex bolt\",\"ItemAliasAliasDrawingNumber\":\"D-7\",\"ItemAliasQuantityPer\":2.5}]";

            Program.Run("ItemAliasBLL", "ItemAliasSave", new[] { aliases }, TestDatabase.Login());

            // CREATEDBYID comes out as 1 though the JSON sets none, so the save fills it; the
            // float8 cast makes QUANTITYPER print as 2.5.
            Assert.Equal("1101 1151 Hex bolt D-7 2.5 1", TestDatabase.Scalar("SELECT ITEMID || ' ' || ALIASITEMGROUPID || ' ' || ALIASITEMNAME || ' ' || ALIASDRAWINGNUMBER || ' ' || QUANTITYPER::float8 || ' ' || CREATEDBYID FROM MITEMALIAS"));
        }

        [Fact]
        public void DeleteItemAliasRowWiseRemovesTheAliasOfTheId()
        {
            SetUp();
            TestDatabase.Execute("INSERT INTO MITEMALIAS (ITEMALIASID, ITEMID, ALIASITEMNAME) VALUES (1, 1101, 'Gone'), (2, 1101, 'Kept')");

            Program.Run("ItemAliasBLL", "DeleteItemAliasRowWise", new[] { "1" }, TestDatabase.Login());

            // STRING_AGG joins all remaining names, so "Kept" alone shows only alias 1 was
            // removed.
            Assert.Equal("Kept", TestDatabase.Scalar("SELECT STRING_AGG(ALIASITEMNAME, ',') FROM MITEMALIAS"));
        }

        [Fact]
        public void GetItemAliasListGivesOnlyTheAliasesOfTheItem()
        {
            SetUp();
            TestDatabase.Execute("INSERT INTO MITEMALIAS (ITEMALIASID, ITEMID, ALIASITEMNAME, ALIASITEMGROUPID, QUANTITYPER) VALUES (1, 1101, 'Hex bolt', 1151, 2), (2, 1102, 'Hex nut', 1151, 1)");

            string json = (string)Program.Run("ItemAliasBLL", "GetItemAliasList", new[] { "1101" }, TestDatabase.Login());

            List<ItemAliasDTO> rows = JsonConvert.DeserializeObject<List<ItemAliasDTO>>(json);
            // Item 1102's alias is left out; item code BOLT and group code FAST are joined in from
            // the item and group tables.
            Assert.Equal(new[] { "1 BOLT Hex bolt FAST 2" }, rows.Select(r => r.ItemAliasId + " " + r.ItemCode + " " + r.ItemAliasAliasItemName + " " + r.AliasItemGroupCode + " " + r.ItemAliasQuantityPer));
        }

        [Fact]
        public void ItemAliasSelectListGivesTheAliasesWhoseNameMatches()
        {
            SetUp();
            TestDatabase.Execute("INSERT INTO MITEMALIAS (ITEMALIASID, ITEMID, ALIASITEMNAME, ALIASITEMGROUPID) VALUES (1, 1101, 'Hex bolt', 1151), (2, 1102, 'Hex nut', 1151), (3, 1101, 'Carriage bolt', 1151)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Name\",\"FieldValue\":\"bolt\",\"OperationType\":\"EqualsTo\"}]}]}";

            string json = (string)Program.Run("ItemAliasBLL", "ItemAliasSelectList", new[] { "0", "10", criteria }, TestDatabase.Login());

            List<ItemAliasPicklistDTO> rows = JsonConvert.DeserializeObject<List<ItemAliasPicklistDTO>>(json);
            // Both aliases whose names contain "bolt" come back while Hex nut does not, and
            // GroupName carries the group's name rather than its code.
            Assert.Equal(new[] { "1 Hex bolt Fasteners", "3 Carriage bolt Fasteners" }, rows.OrderBy(r => r.Id).Select(r => r.Id + " " + r.AliasItemName + " " + r.GroupName));
        }
    }
}
