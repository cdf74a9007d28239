/*
 * Checks that the defect select list keeps only rows whose code is in the comma-separated In list,
 * by seeding three defects and comparing the deserialized JSON result.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.Defect;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class DefectBLLTests
    {
        [Fact]
        public void GetSelectListDefectReturnsOnlyTheRowsThatMatchTheCriteria()
        {
            TestDatabase.Execute("DELETE FROM MDEFECT");
            TestDatabase.Execute("INSERT INTO MDEFECT (DEFECTID, DEFECTCODE, DEFECTNAME) VALUES (1, $1, 'One'), (2, $2, 'Two'), (3, $3, 'Three')", "C1", "C2", "C3");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Code\",\"FieldValue\":\"C1,C3\",\"OperationType\":\"In\"}]}]}";

            string json = (string)Program.Run("DefectBLL", "GetSelectListDefect", new[] { criteria }, TestDatabase.Login());

            List<DefectPicklistDTO> rows = JsonConvert.DeserializeObject<List<DefectPicklistDTO>>(json);
            // Expects 1 C1 One and 3 C3 Three because C2 is outside C1,C3; ordering by Id keeps
            // the comparison stable.
            Assert.Equal(new[] { "1 C1 One", "3 C3 Three" }, rows.OrderBy(r => r.Id).Select(r => r.Id + " " + r.Code + " " + r.Name));
        }
    }
}
