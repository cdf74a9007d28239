/*
 * Checks CountBLL's picklist, delete and save, each run through Program.Run with the test login.
 * Delete and save also touch MITEM: the tests expect a count's item to share the count's id. Save
 * builds that item from the settings that SetUpYarn writes. The refusal tests check the exception
 * text, and one also checks that no count was stored.
 */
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
            // All counts are cleared, so the picklist sees only the two inserted here.
            TestDatabase.Execute("DELETE FROM MCOUNT");
            TestDatabase.Execute("INSERT INTO MCOUNT (COUNTID, COUNTCODE, COUNTNAME) VALUES (1, '20S', '20s single'), (2, '40S', '40s single')");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Code\",\"FieldValue\":\"40S\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("CountBLL", "GetSelectListCount", new[] { criteria }, TestDatabase.Login());

            List<MCountPicklistDTO> rows = JsonConvert.DeserializeObject<List<MCountPicklistDTO>>(json);
            // The EqualTo filter on Code leaves only count 2.
            Assert.Equal(new[] { "2 40S 40s single" }, rows.Select(r => r.Id + " " + r.Code + " " + r.Name));
        }

        [Fact]
        public void DeleteRemovesTheCountAndItsMirrorItem()
        {
            TestDatabase.Execute("DELETE FROM MCOUNT");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID IN (701, 702)");
            TestDatabase.Execute("INSERT INTO MCOUNT (COUNTID, COUNTCODE, COUNTNAME) VALUES (701, '20S', '20s'), (702, '40S', '40s')");
            // Item rows with the same ids and codes as the counts.
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (701, '20S', '20s'), (702, '40S', '40s')");

            bool deleted = (bool)Program.Run("CountBLL", "Delete", new[] { "701" }, TestDatabase.Login());

            Assert.True(deleted);
            Assert.Equal(new[] { "702" }, TestDatabase.Rows("SELECT COUNTID FROM MCOUNT"));
            // Item 701 goes with count 701, and 702 stays in both tables.
            Assert.Equal(new[] { "702" }, TestDatabase.Rows("SELECT ITEMID FROM MITEM WHERE ITEMID IN (701, 702)"));
        }
            /// <summary>
            /// Clears every item with a positive id, so the save test can read back the one item
            /// the save creates. Then it writes one setting row that points at code define 21, and
            /// the YARN GCM row.
            /// </summary>
            private static void SetUpYarn()
        {
            TestDatabase.Execute("DELETE FROM MCOUNT");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID > 0");
            TestDatabase.Execute("DELETE FROM MDBLEVELSETTING");
            TestDatabase.Execute("DELETE FROM MCODEDEFINE WHERE CODEDEFINEID = 21");
            TestDatabase.Execute("DELETE FROM MGCM WHERE GCMID = -1799999989");
            TestDatabase.Execute("INSERT INTO MDBLEVELSETTING (YARNCALCULATIONTYPE, YARNCODEDEFINEID) VALUES ('NE', 21)");
            TestDatabase.Execute("INSERT INTO MCODEDEFINE (CODEDEFINEID) VALUES (21)");
            TestDatabase.Execute("INSERT INTO MGCM (GCMID, GCMCODE) VALUES (-1799999989, 'YARN')");
        }

        [Fact]
        public void SaveStoresTheCountAndItsYarnItem()
        {
            SetUpYarn();

            // Id 0 asks for a new count. The int returned is the new id, which both tables are
            // checked against.
            int id = (int)Program.Run("CountBLL", "Save", new[] { "{\"MCountId\":0,\"MCountCode\":\"40S\",\"MCountName\":\"40s cotton\",\"CategoryId\":-1,\"SubCategoryId\":-1,\"MCountSingleCount\":40}" }, TestDatabase.Login());

            // Stored with single count 40 and created-by id 1.
            Assert.Equal(new[] { id + " 40S 40s cotton 40 1" }, TestDatabase.Rows("SELECT COUNTID, COUNTCODE, COUNTNAME, SINGLECOUNT, CREATEDBYID FROM MCOUNT"));
            // The item takes the count's id, uses the code as both item code and short name, gets
            // code category 21 from the setting and item type -1799999989 from the GCM row, and
            // status 1.
            Assert.Equal(new[] { id + " 40S 40s cotton 40S 21 -1799999989 1" }, TestDatabase.Rows("SELECT ITEMID, ITEMCODE, ITEMNAME, ITEMSHORTNAME, CODECATEGORYID, ITEMTYPEID, STATUS FROM MITEM WHERE ITEMID > 0"));
        }

        [Fact]
        public void SaveRefusesACodeLongerThanTen()
        {
            SetUpYarn();

            // The code has 12 characters, two over the limit. ThrowsAny and ToString are used so
            // the message is found even inside a wrapping exception.
            System.Exception error = Assert.ThrowsAny<System.Exception>(() => Program.Run("CountBLL", "Save", new[] { "{\"MCountId\":0,\"MCountCode\":\"40S-COMBED-X\",\"MCountName\":\"40s\"}" }, TestDatabase.Login()));

            Assert.Contains("CountCode can not be more than 10", error.ToString());
        }

        [Fact]
        public void SaveRefusesANameLongerThan35()
        {
            SetUpYarn();

            // 36 characters, one over the limit.
            System.Exception error = Assert.ThrowsAny<System.Exception>(() => Program.Run("CountBLL", "Save", new[] { "{\"MCountId\":0,\"MCountCode\":\"40S\",\"MCountName\":\"" + new string('x', 36) + "\"}" }, TestDatabase.Login()));

            Assert.Contains("CountName can not be more than 35", error.ToString());
        }

        [Fact]
        public void SaveRefusesWithoutTheYarnSetting()
        {
            SetUpYarn();
            // Removes the setting row that save needs.
            TestDatabase.Execute("DELETE FROM MDBLEVELSETTING");

            System.Exception error = Assert.ThrowsAny<System.Exception>(() => Program.Run("CountBLL", "Save", new[] { "{\"MCountId\":0,\"MCountCode\":\"40S\",\"MCountName\":\"40s\"}" }, TestDatabase.Login()));

            Assert.Contains("UNIB0068", error.ToString());
            // The refusal leaves MCOUNT empty. Scalar gives COUNT(*) as a long, so the expected
            // value is 0L.
            Assert.Equal(0L, TestDatabase.Scalar("SELECT COUNT(*) FROM MCOUNT"));
        }
    }
}
