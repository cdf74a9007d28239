/*
 * Checks that the diecut select list filters on the Number field with an In criterion, returning
 * D1 and D3 out of three seeded diecuts.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.Diecut;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class DiecutBLLTests
    {
        [Fact]
        public void GetSelectListDiecutReturnsOnlyTheRowsThatMatchTheCriteria()
        {
            TestDatabase.Execute("DELETE FROM MDIECUT");
            TestDatabase.Execute("INSERT INTO MDIECUT (DIECUTID, DIECUTNUMBER) VALUES (1, $1), (2, $2), (3, $3)", "D1", "D2", "D3");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Number\",\"FieldValue\":\"D1,D3\",\"OperationType\":\"In\"}]}]}";

            string json = (string)Program.Run("DiecutBLL", "GetSelectListDiecut", new[] { criteria }, TestDatabase.Login());

            List<DiecutPicklistDTO> rows = JsonConvert.DeserializeObject<List<DiecutPicklistDTO>>(json);
            // Rows are sorted by Id before the comparison, so the order in which the job returns
            // them does not matter.
            Assert.Equal(new[] { "1 D1", "3 D3" }, rows.OrderBy(r => r.Id).Select(r => r.Id + " " + r.Number));
        }
    }
}
