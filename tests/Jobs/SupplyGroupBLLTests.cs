/*
 * Tests the supply-group business calls end to end against the test database. Each test seeds rows
 * with plain SQL and calls a method by class and method name through Program.Run, passing string
 * arguments and the test login. It then compares the returned value, and the rows read back as
 * space-joined strings, with what it expects. Every test starts from empty group tables because
 * the constructor clears them first.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.SupplyGroup;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class SupplyGroupBLLTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so this clearing runs before each one;
        /// details are deleted before the groups they reference. NoneRowsAttribute puts back any
        /// none row removed here once the test ends.
        /// </summary>
        public SupplyGroupBLLTests()
        {
            TestDatabase.Execute("DELETE FROM MSUPPLYGROUPDETAIL");
            TestDatabase.Execute("DELETE FROM MSUPPLYGROUP");
        }

        [Fact]
        public void SaveInsertsANewGroupWithItsShares()
        {
            // Deleting the unit and branches before inserting them lets the test run again without
            // the inserts colliding with rows left by an earlier run.
            TestDatabase.Execute("DELETE FROM MORGANIZATIONUNIT WHERE OUID = 921");
            TestDatabase.Execute("DELETE FROM MPARTYBRANCH WHERE PARTYBRANCHID IN (922, 923)");
            TestDatabase.Execute("INSERT INTO MORGANIZATIONUNIT (OUID, ORGANIZATIONUNITCODE) VALUES (921, 'HO')");
            TestDatabase.Execute("INSERT INTO MPARTYBRANCH (PARTYBRANCHID, PARTYBRANCHCODE) VALUES (922, 'ACME'), (923, 'GLOBEX')");
            // SupplyGroupId 0 marks a new group, so the save inserts one. The two share lines, 60
            // and 40, use the same unit with different branches.
            string json = "{\"SupplyGroupId\":0,\"SupplyGroupCode\":\"BOLTS\",\"SupplyGroupName\":\"Bolt suppliers\",\"SupplyGroupDetailArray\":["
                + "{\"SupplyGroupDetailSlNo\":1,\"OuId\":921,\"PartyBranchId\":922,\"SupplyGroupDetailSharePercent\":60},"
                + "{\"SupplyGroupDetailSlNo\":2,\"OuId\":921,\"PartyBranchId\":923,\"SupplyGroupDetailSharePercent\":40}]}";

            // The save hands back the name of the group it stored, not its id or code.
            string name = (string)Program.Run("SupplyGroupBLL", "SaveSupplyGroup", new[] { json }, TestDatabase.Login());

            Assert.Equal("Bolt suppliers", name);
            // The created-by column is expected to read 1, the user of the test login.
            Assert.Equal(new[] { "BOLTS 1" }, TestDatabase.Rows("SELECT SUPPLYGROUPCODE, CREATEDBYID FROM MSUPPLYGROUP"));
            // ROUND turns a stored share such as 60.00 into 60, so the joined row reads "1 921 922
            // 60".
            Assert.Equal(new[] { "1 921 922 60", "2 921 923 40" }, TestDatabase.Rows("SELECT d.SLNO, d.OUID, d.PARTYBRANCHID, ROUND(d.SHAREPERCENT) FROM MSUPPLYGROUPDETAIL d JOIN MSUPPLYGROUP g ON g.SUPPLYGROUPID = d.SUPPLYGROUPID ORDER BY d.SLNO"));
        }

        [Fact]
        public void SelectListHoldsOnlyTheGroupsOfTheCriteria()
        {
            TestDatabase.Execute("INSERT INTO MSUPPLYGROUP (SUPPLYGROUPID, SUPPLYGROUPCODE, SUPPLYGROUPNAME) VALUES (1, 'BOLTS', 'Bolt suppliers'), (2, 'NUTS', 'Nut suppliers'), (3, 'PAINT', 'Paint suppliers')");
            // The In operation takes a comma-separated list, so BOLTS and NUTS match and PAINT,
            // group 3, is left out.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Code\",\"FieldValue\":\"BOLTS,NUTS\",\"OperationType\":\"In\"}]}]}";

            string json = (string)Program.Run("SupplyGroupBLL", "GetSelectListSupplyGroup", new[] { "-1", "-1", criteria }, TestDatabase.Login());

            List<SupplyGroupPickListDTO> groups = JsonConvert.DeserializeObject<List<SupplyGroupPickListDTO>>(json);
            Assert.Equal(new[] { "1 BOLTS Bolt suppliers", "2 NUTS Nut suppliers" }, groups.OrderBy(g => g.Id).Select(g => g.Id + " " + g.Code + " " + g.Name));
        }

        [Fact]
        public void CountOfTheSelectListIsTheNumberOfGroupsOfTheCriteria()
        {
            TestDatabase.Execute("INSERT INTO MSUPPLYGROUP (SUPPLYGROUPID, SUPPLYGROUPCODE, SUPPLYGROUPNAME) VALUES (1, 'BOLTS', 'Bolt suppliers'), (2, 'NUTS', 'Nut suppliers'), (3, 'PAINT', 'Paint suppliers')");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Code\",\"FieldValue\":\"BOLTS,NUTS\",\"OperationType\":\"In\"}]}]}";

            // The trailing "true" makes the call return a count as a string. It comes out as 2
            // even with 1 as the second argument, so the count covers every matching group, not
            // one page.
            string count = (string)Program.Run("SupplyGroupBLL", "GetSelectListSupplyGroup", new[] { "0", "1", criteria, "true" }, TestDatabase.Login());

            Assert.Equal("2", count);
        }
    }
}
