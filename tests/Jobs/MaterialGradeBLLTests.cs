/*
 * Exercises the material-grade business object through Program.Run, which takes a class name, a
 * method name, string arguments and a login; each test casts the result to the type it expects.
 * The constructor clears the grade table and rebuilds group 901 and item 902, so every test starts
 * with no grades and inserts only the rows it needs. Each test then checks a save, read, delete or
 * criteria list against the table or against the deserialized DTOs.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.MaterialGrade;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class MaterialGradeBLLTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this runs before every test. The deletes
        /// come first so the fixed ids 901 and 902 can be inserted again on each run.
        /// </summary>
        public MaterialGradeBLLTests()
        {
            TestDatabase.Execute("DELETE FROM MMATERIALGRADE");
            TestDatabase.Execute("DELETE FROM MMATERIALGROUP WHERE MATERIALGROUPID = 901");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 902");
            TestDatabase.Execute("INSERT INTO MMATERIALGROUP (MATERIALGROUPID, MATERIALGROUPCODE, MATERIALGROUPNAME) VALUES (901, 'STEEL', 'Steel')");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (902, 'ROD', 'Steel rod')");
        }

        [Fact]
        public void SaveInsertsANewGradeWithItsGroupAndItem()
        {
            // MaterialGradeId 0 marks a grade the save has to insert rather than update.
            string json = "{\"MaterialGradeId\":0,\"MaterialGradeCode\":\"SS304\",\"MaterialGradeName\":\"Stainless 304\",\"MaterialGroupId\":901,\"ItemId\":902}";

            string result = (string)Program.Run("MaterialGradeBLL", "SaveMaterialGrade", new[] { json }, TestDatabase.Login());

            Assert.Equal("Details saved successfully", result);
            // The MATERIALGRADEID > 0 filter checks that the save gave the row a positive id in
            // place of the 0 sent. The JSON carries no creator, so the trailing 1 comes from the
            // save itself.
            Assert.Equal(new[] { "Stainless 304 901 902 1" }, TestDatabase.Rows("SELECT MATERIALGRADENAME, MATERIALGROUPID, ITEMID, CREATEDBYID FROM MMATERIALGRADE WHERE MATERIALGRADECODE = 'SS304' AND MATERIALGRADEID > 0"));
        }

        [Fact]
        public void SaveOfAnExistingGradeKeepsItsCreator()
        {
            // Creator 7 differs from the saving user's 1, so the check below can tell a kept
            // creator from an overwritten one.
            TestDatabase.Execute("INSERT INTO MMATERIALGRADE (MATERIALGRADEID, MATERIALGRADECODE, MATERIALGRADENAME, CREATEDBYID, CREATEDON) VALUES (5, 'SS316', 'Stainless 316', 7, '2026-01-02 10:00')");
            string json = "{\"MaterialGradeId\":5,\"MaterialGradeCode\":\"SS316\",\"MaterialGradeName\":\"Stainless 316L\",\"MaterialGradeCreatedById\":7,\"MaterialGradeCreatedOn\":\"2026-01-02T10:00:00\"}";

            Program.Run("MaterialGradeBLL", "SaveMaterialGrade", new[] { json }, TestDatabase.Login());

            // The name becomes the 316L text while creator 7 and the creation time stay as seeded,
            // and the modifier becomes 1.
            Assert.Equal(new[] { "Stainless 316L 7 2026-01-02 10:00 1" }, TestDatabase.Rows("SELECT MATERIALGRADENAME, CREATEDBYID, TO_CHAR(CREATEDON, 'YYYY-MM-DD HH24:MI'), MODIFIEDBYID FROM MMATERIALGRADE"));
        }

        [Fact]
        public void GetReturnsTheGradeWithTheNamesOfItsGroupAndItem()
        {
            TestDatabase.Execute("INSERT INTO MMATERIALGRADE (MATERIALGRADEID, MATERIALGRADECODE, MATERIALGRADENAME, MATERIALGROUPID, ITEMID) VALUES (5, 'SS316', 'Stainless 316', 901, 902)");

            string json = (string)Program.Run("MaterialGradeBLL", "GetMaterialGrade", new[] { "5" }, TestDatabase.Login());

            MaterialGradeDTO grade = JsonConvert.DeserializeObject<MaterialGradeDTO>(json);
            // The grade row stores only ids, so 'Steel' and 'ROD' show that the read joins group
            // 901 and item 902.
            Assert.Equal("5 SS316 Stainless 316 Steel ROD", grade.MaterialGradeId + " " + grade.MaterialGradeCode + " " + grade.MaterialGradeName + " " + grade.MaterialGroupName + " " + grade.ItemCode);
        }

        [Fact]
        public void DeleteRemovesOnlyTheGradeOfTheId()
        {
            TestDatabase.Execute("INSERT INTO MMATERIALGRADE (MATERIALGRADEID, MATERIALGRADECODE) VALUES (1, 'SS304'), (2, 'SS316')");

            Program.Run("MaterialGradeBLL", "DeleteMaterialGrade", new[] { "2" }, TestDatabase.Login());

            Assert.Equal(new[] { "1" }, TestDatabase.Rows("SELECT MATERIALGRADEID FROM MMATERIALGRADE"));
        }

        [Fact]
        public void SelectListHoldsOnlyTheGradesOfTheCriteria()
        {
            TestDatabase.Execute("INSERT INTO MMATERIALGRADE (MATERIALGRADEID, MATERIALGRADECODE, MATERIALGRADENAME) VALUES (1, 'SS304', 'Stainless 304'), (2, 'MS', 'Mild steel'), (3, 'SS316', 'Stainless 316')");
            // The lower-case 'stainless' with Like still matches 'Stainless 304' and 'Stainless
            // 316', while 'Mild steel' stays out.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Name\",\"FieldValue\":\"stainless\",\"OperationType\":\"Like\"}]}]}";

            string json = (string)Program.Run("MaterialGradeBLL", "GetSelectListMaterialGrade", new[] { "-1", "-1", criteria }, TestDatabase.Login());

            List<MaterialGradePickListDTO> grades = JsonConvert.DeserializeObject<List<MaterialGradePickListDTO>>(json);
            Assert.Equal(new[] { "1 SS304", "3 SS316" }, grades.OrderBy(g => g.Id).Select(g => g.Id + " " + g.Code));
        }
    }
}
