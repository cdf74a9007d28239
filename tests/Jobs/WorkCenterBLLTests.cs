/*
 * Checks that GetSelectListWorkCenter, called by name through Program.Run, filters work centers by
 * a JSON criteria document and returns the matching rows as JSON picklist entries.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.WorkCenter;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class WorkCenterBLLTests
    {
        [Fact]
        public void GetSelectListWorkCenterReturnsOnlyTheRowsThatMatchTheCriteria()
        {
            TestDatabase.Execute("DELETE FROM MWORKCENTER");
            // The codes go in as the positional parameters $1 to $3, so the three rows get codes
            // C1, C2 and C3.
            TestDatabase.Execute("INSERT INTO MWORKCENTER (WORKCENTERID, WORKCENTERCODE, WORKCENTERNAME) VALUES (1, $1, 'One'), (2, $2, 'Two'), (3, $3, 'Three')", "C1", "C2", "C3");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Code\",\"FieldValue\":\"C1,C3\",\"OperationType\":\"In\"}]}]}";

            string json = (string)Program.Run("WorkCenterBLL", "GetSelectListWorkCenter", new[] { criteria }, TestDatabase.Login());

            List<WorkCenterPicklistDTO> rows = JsonConvert.DeserializeObject<List<WorkCenterPicklistDTO>>(json);
            // The In value "C1,C3" keeps rows 1 and 3 and drops C2; sorting by Id means the order
            // of the returned list does not matter.
            Assert.Equal(new[] { "1 C1 One", "3 C3 Three" }, rows.OrderBy(r => r.Id).Select(r => r.Id + " " + r.Code + " " + r.Name));
        }
    }
}
