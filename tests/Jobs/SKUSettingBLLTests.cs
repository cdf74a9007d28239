/*
 * Tests of the SKU setting business layer, called through Program.Run like the other job tests.
 * xUnit builds a new instance for every test, so the constructor runs before each one. It empties
 * the setting detail and setting tables, details first, and recreates process 7, which the saved
 * detail line refers to. Save is checked for replacing the lines of an existing setting. The
 * select list is checked for the rows that match a criteria, and, with a fourth argument "true",
 * for a count that comes back as a string.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.SKUSetting;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class SKUSettingBLLTests
    {
        public SKUSettingBLLTests()
        {
            // Details are deleted before their settings, so no detail is left pointing at a
            // removed setting.
            TestDatabase.Execute("DELETE FROM MSKUSETTINGDETAIL");
            TestDatabase.Execute("DELETE FROM MSKUSETTING");
            TestDatabase.Execute("DELETE FROM MPROCESS WHERE PROCESSID = 7");
            TestDatabase.Execute("INSERT INTO MPROCESS (PROCESSID, PROCESSCODE, PROCESSNAME) VALUES (7, 'CUT', 'Cutting')");
        }

        [Fact]
        public void SaveOfAGivenIdReplacesTheLinesOfTheSetting()
        {
            // Setting 3 starts with one line, "Old", which the save must replace.
            TestDatabase.Execute("INSERT INTO MSKUSETTING (SKUSETTINGID, SKUSETTINGCODE, SKUSETTINGNAME) VALUES (3, 'STD', 'Standard')");
            TestDatabase.Execute("INSERT INTO MSKUSETTINGDETAIL (SKUSETTINGDETAILID, SKUSETTINGID, SLNO, PARTICULARS) VALUES (31, 3, 1, 'Old')");
            // SKUSettingId 3 matches the stored setting, so the save changes it rather than adding
            // one; its single line has process 7 and filter type 1.
            string json = "{\"SKUSettingId\":3,\"SKUSettingCode\":\"STD\",\"SKUSettingName\":\"Standard sizes\",\"SKUSettingDetailArray\":["
                + "{\"SKUSettingDetailSlNo\":1,\"SKUSettingDetailParticulars\":\"Cut\",\"SKUSettingDetailSKUCodeExpression\":\"{IT}-{D1}\",\"ProcessId\":7,\"SKUSettingDetailFilterType\":1}]}";

            string name = (string)Program.Run("SKUSettingBLL", "SaveSKUSetting", new[] { json }, TestDatabase.Login());

            // The save returns the name it stored.
            Assert.Equal("Standard sizes", name);
            Assert.Equal(new[] { "Standard sizes" }, TestDatabase.Rows("SELECT SKUSETTINGNAME FROM MSKUSETTING"));
            Assert.Equal(new[] { "3 1 Cut {IT}-{D1} 7 1" }, TestDatabase.Rows("SELECT SKUSETTINGID, SLNO, PARTICULARS, SKUCODEEXPRESSION, PROCESSID, FILTERTYPE FROM MSKUSETTINGDETAIL"));
        }

        [Fact]
        public void SelectListHoldsOnlyTheSettingsOfTheCriteria()
        {
            TestDatabase.Execute("INSERT INTO MSKUSETTING (SKUSETTINGID, SKUSETTINGCODE, SKUSETTINGNAME) VALUES (1, 'STD', 'Standard'), (2, 'COL', 'Colour'), (3, 'SIZ', 'Size')");
            // EqualTo compares the whole code, so only COL matches.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Code\",\"FieldValue\":\"COL\",\"OperationType\":\"EqualTo\"}]}]}";

            // The two leading "-1" arguments are passed exactly as given; the rows come back as
            // JSON.
            string json = (string)Program.Run("SKUSettingBLL", "GetSelectListSKUSetting", new[] { "-1", "-1", criteria }, TestDatabase.Login());

            List<SKUSettingPickListDTO> settings = JsonConvert.DeserializeObject<List<SKUSettingPickListDTO>>(json);
            Assert.Equal(new[] { "2 COL Colour" }, settings.Select(s => s.Id + " " + s.Code + " " + s.Name));
        }

        [Fact]
        public void CountOfTheSelectListIsTheNumberOfSettingsOfTheCriteria()
        {
            TestDatabase.Execute("INSERT INTO MSKUSETTING (SKUSETTINGID, SKUSETTINGCODE, SKUSETTINGNAME) VALUES (1, 'STD', 'Standard'), (2, 'COL', 'Colour'), (3, 'SIZ', 'Size')");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Code\",\"FieldValue\":\"STD,COL\",\"OperationType\":\"In\"}]}]}";

            // With "true" appended, the method returns the count as text instead of rows; STD and
            // COL give 2 even though the second argument is "1".
            string count = (string)Program.Run("SKUSettingBLL", "GetSelectListSKUSetting", new[] { "0", "1", criteria, "true" }, TestDatabase.Login());

            Assert.Equal("2", count);
        }
    }
}
