/*
 * Checks that GetSelectListMeasureType, called through Program.Run with two -1 arguments before
 * the criteria, returns only the measure types whose code is in an In list.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.MeasureType;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class MeasureTypeBLLTests
    {
        [Fact]
        public void GetSelectListMeasureTypeReturnsOnlyTheRowsThatMatchTheCriteria()
        {
            TestDatabase.Execute("DELETE FROM MMEASURETYPE");
            // Execute binds the extra arguments to $1, $2 and $3 in order, so C1, C2 and C3 go to
            // ids 1, 2 and 3.
            TestDatabase.Execute("INSERT INTO MMEASURETYPE (MEASURETYPEID, MEASURETYPECODE, MEASURETYPENAME) VALUES (1, $1, 'One'), (2, $2, 'Two'), (3, $3, 'Three')", "C1", "C2", "C3");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Code\",\"FieldValue\":\"C1,C3\",\"OperationType\":\"In\"}]}]}";

            string json = (string)Program.Run("MeasureTypeBLL", "GetSelectListMeasureType", new[] { "-1", "-1", criteria }, TestDatabase.Login());

            List<MeasureTypePicklistDTO> rows = JsonConvert.DeserializeObject<List<MeasureTypePicklistDTO>>(json);
            Assert.Equal(new[] { "1 C1 One", "3 C3 Three" }, rows.OrderBy(r => r.Id).Select(r => r.Id + " " + r.Code + " " + r.Name));
        }
    }
}
