/*
 * Exercises the efficiency-setting business layer against a test database. Each test seeds rows
 * with raw SQL, calls an operation through Program.Run by class and method name with string
 * arguments and a login, then reads the tables back or deserializes the returned JSON. Saving,
 * deleting and the criteria-filtered select list are covered.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.Efficiency;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class EfficiencyBLLTests
    {
        public EfficiencyBLLTests()
        {
            // Bands are cleared before the settings they belong to. xUnit builds a new instance
            // for each test, so every test starts with both tables empty.
            TestDatabase.Execute("DELETE FROM MEFFICIENCYDETAIL");
            TestDatabase.Execute("DELETE FROM MEFFICIENCY");
        }

        [Fact]
        public void SaveOfANewSettingNumbersItAndItsBandsInOrder()
        {
            string json = "{\"EfficiencyId\":0,\"EfficiencyType\":1,\"EfficiencySettingName\":\"Loom bands\",\"EfficiencyDetailArray\":["
                + "{\"EfficiencyDetailSlNo\":1,\"EfficiencyDetailValueFrom\":0,\"EfficiencyDetailValueTo\":80,\"EfficiencyDetailPercentage\":90},"
                + "{\"EfficiencyDetailSlNo\":2,\"EfficiencyDetailValueFrom\":80,\"EfficiencyDetailValueTo\":100,\"EfficiencyDetailPercentage\":100}]}";

            // Program.Run returns object, so the new setting's ID is unboxed. EfficiencyId is sent
            // as 0 for this new setting.
            int id = (int)Program.Run("EfficiencyBLL", "SaveEfficiency", new[] { json }, TestDatabase.Login());

            Assert.Equal(new[] { "1 Loom bands" }, TestDatabase.Rows("SELECT TYPE, SETTINGNAME FROM MEFFICIENCY WHERE EFFICIENCYID = $1", id));
            // The band IDs are expected right after the setting's ID, so the setting and its bands
            // draw from one running number. A setting saved as 50 gets bands 51 and 52, in array
            // order.
            Assert.Equal(new[] { (id + 1) + " 1 0 80 90", (id + 2) + " 2 80 100 100" },
                TestDatabase.Rows("SELECT EFFICIENCYDETAILID, SLNO, VALUEFROM, VALUETO, PERCENTAGE FROM MEFFICIENCYDETAIL WHERE EFFICIENCYID = $1 ORDER BY SLNO", id));
        }

        [Fact]
        public void DeleteRemovesTheSettingWithItsBands()
        {
            TestDatabase.Execute("INSERT INTO MEFFICIENCY (EFFICIENCYID, TYPE, SETTINGNAME) VALUES (1, 1, 'Looms'), (2, 1, 'Warping')");
            // Each setting gets one band, so the test can show that band 21 of setting 2 survives
            // while band 11 goes with setting 1.
            TestDatabase.Execute("INSERT INTO MEFFICIENCYDETAIL (EFFICIENCYDETAILID, EFFICIENCYID, SLNO) VALUES (11, 1, 1), (21, 2, 1)");

            bool deleted = (bool)Program.Run("EfficiencyBLL", "DeleteEfficiency", new[] { "1" }, TestDatabase.Login());

            Assert.True(deleted);
            Assert.Equal(new[] { "2" }, TestDatabase.Rows("SELECT EFFICIENCYID FROM MEFFICIENCY"));
            Assert.Equal(new[] { "21" }, TestDatabase.Rows("SELECT EFFICIENCYDETAILID FROM MEFFICIENCYDETAIL"));
        }

        [Fact]
        public void SelectListHoldsOnlyTheSettingsOfTheCriteria()
        {
            TestDatabase.Execute("INSERT INTO MEFFICIENCY (EFFICIENCYID, TYPE, SETTINGNAME) VALUES (1, 1, 'Looms'), (2, 2, 'Warping'), (3, 1, 'Looms night')");
            // The criterion is Type 1, which settings 1 and 3 carry and setting 2 does not.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Type\",\"FieldValue\":1}]}]}";

            string json = (string)Program.Run("EfficiencyBLL", "GetSelectListEfficiency", new[] { criteria }, TestDatabase.Login());

            List<EfficiencyPicklistDTO> settings = JsonConvert.DeserializeObject<List<EfficiencyPicklistDTO>>(json);
            // The list is sorted by Id, so the check does not depend on the order the rows come
            // back in.
            Assert.Equal(new[] { "1 Looms", "3 Looms night" }, settings.OrderBy(s => s.Id).Select(s => s.Id + " " + s.SettingName));
        }
    }
}
