/*
 * Tests for ItemGroupBLL, run through Program.Run against the test database: a Code-filtered
 * picklist, a tree built from PARENTID links, and the insert of a child group. Each test first
 * clears MITEMGROUP and seeds its own rows, so the ids and codes in the assertions are fixed.
 * Top-level groups carry PARENTID -1 in the seed data.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TalraVia.DTO.ItemGroup;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class ItemGroupBLLTests
    {
        [Fact]
        public void GetSelectListItemGroupReturnsOnlyTheGroupsThatMatchTheCriteria()
        {
            TestDatabase.Execute("DELETE FROM MITEMGROUP");
            // All three seeds are top-level, so only the In list on Code decides which of them
            // come back.
            TestDatabase.Execute("INSERT INTO MITEMGROUP (ITEMGROUPID, ITEMGROUPCODE, ITEMGROUPNAME, PARENTID) VALUES (1, $1, 'Steel', -1), (2, $2, 'Copper', -1), (3, $3, 'Tin', -1)", "STL", "CU", "SN");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Code\",\"FieldValue\":\"STL,SN\",\"OperationType\":\"In\"}]}]}";

            string json = (string)Program.Run("ItemGroupBLL", "GetSelectListItemGroup", new[] { criteria }, TestDatabase.Login());

            List<ItemGroupPicklistDTO> rows = JsonConvert.DeserializeObject<List<ItemGroupPicklistDTO>>(json);
            // STL and SN match ids 1 and 3, and CU (id 2) is filtered out. Sorting by Id makes the
            // comparison independent of the returned order.
            Assert.Equal(new[] { "1 STL Steel", "3 SN Tin" }, rows.OrderBy(r => r.Id).Select(r => r.Id + " " + r.Code + " " + r.Name));
        }

        [Fact]
        public void GetItemGroupTreeNestsEachGroupUnderItsParent()
        {
            TestDatabase.Execute("DELETE FROM MITEMGROUP");
            // Metals and Plastics have PARENTID -1 and become roots. Ferrous points at group 1, so
            // it must appear under Metals and not as a third root.
            TestDatabase.Execute("INSERT INTO MITEMGROUP (ITEMGROUPID, ITEMGROUPCODE, ITEMGROUPNAME, PARENTID, LEVELS) VALUES (1, 'MET', 'Metals', -1, 1), (2, 'FER', 'Ferrous', 1, 2), (3, 'PLA', 'Plastics', -1, 1)");

            // With '{}' as criteria, every seeded group ends up in the tree.
            string json = (string)Program.Run("ItemGroupBLL", "GetItemGroupTree", new[] { "{}" }, TestDatabase.Login());

            JArray roots = JArray.Parse(json);
            Assert.Equal(new[] { "MET", "PLA" }, roots.Select(r => (string)r["Code"]).OrderBy(c => c));
            JToken metals = roots.Single(r => (string)r["Code"] == "MET");
            // A node gives its code under Code and its child nodes under children, and the child
            // here gives its name under data. Single also proves that Metals has exactly one
            // child.
            Assert.Equal("Ferrous", (string)metals["children"].Single()["data"]);
        }

        [Fact]
        public void SaveItemGroupInsertsANewGroupUnderItsParent()
        {
            TestDatabase.Execute("DELETE FROM MITEMGROUP");
            // Group 7 is seeded first so that the new group's ParentId 7 refers to an existing
            // row.
            TestDatabase.Execute("INSERT INTO MITEMGROUP (ITEMGROUPID, ITEMGROUPCODE, ITEMGROUPNAME, PARENTID) VALUES (7, 'MET', 'Metals', -1)");
            string group = "{\"ItemGroupId\":0,\"ItemGroupCode\":\"NF\",\"ItemGroupName\":\"Non ferrous\",\"ItemGroupLevels\":2,\"ItemGroupRemarks\":\"cu\",\"ParentId\":7}";

            int id = (int)Program.Run("ItemGroupBLL", "SaveItemGroup", new[] { group }, TestDatabase.Login());

            Assert.True(id > 0);
            object row = TestDatabase.Scalar("SELECT ITEMGROUPCODE || ' ' || ITEMGROUPNAME || ' ' || LEVELS || ' ' || REMARKS || ' ' || PARENTID || ' ' || CREATEDBYID FROM MITEMGROUP WHERE ITEMGROUPID = $1", id);
            // Expected: code, name, LEVELS 2 as sent, remarks, PARENTID 7 and CREATEDBYID 1,
            // joined by spaces.
            Assert.Equal("NF Non ferrous 2 cu 7 1", row);
        }
    }
}
