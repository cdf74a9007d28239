/*
 * Checks that the cycle class select list keeps only rows whose code is in an In list. Three rows
 * are seeded, the criterion names two of their codes, and the job's JSON result from Program.Run
 * is deserialized and compared.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.CycleClass;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class CycleClassBLLTests
    {
        [Fact]
        public void GetSelectListCycleClassReturnsOnlyTheRowsThatMatchTheCriteria()
        {
            TestDatabase.Execute("DELETE FROM MCYCLECLASS");
            // The codes go in as $1 to $3 parameters, and only C2 falls outside the C1,C3 list.
            TestDatabase.Execute("INSERT INTO MCYCLECLASS (CYCLECLASSID, CYCLECLASS, DESCRIPTION) VALUES (1, $1, 'One'), (2, $2, 'Two'), (3, $3, 'Three')", "C1", "C2", "C3");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"CycleClasso\",\"FieldValue\":\"C1,C3\",\"OperationType\":\"In\"}]}]}";

            string json = (string)Program.Run("CycleClassBLL", "GetSelectListCycleClass", new[] { criteria }, TestDatabase.Login());

            List<CycleClassPicklistDTO> rows = JsonConvert.DeserializeObject<List<CycleClassPicklistDTO>>(json);
            // Sorting by Id makes the check independent of the order in which the job returns
            // rows.
            Assert.Equal(new[] { "1 C1 One", "3 C3 Three" }, rows.OrderBy(r => r.Id).Select(r => r.Id + " " + r.CycleClasso + " " + r.Description));
        }
    }
}
