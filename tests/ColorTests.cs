/*
 * Clears MCOLOR, inserts three colours with their codes bound as $1 to $3, runs
 * ColorBLL.GetSelectListColor through Program.Run with an In criterion on Code, and reads the JSON
 * it returns as picklist rows.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.Color;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class ColorTests
    {
        [Fact]
        public void SelectListReturnsOnlyTheColoursThatMatchTheCodeCriteria()
        {
            TestDatabase.Execute("DELETE FROM MCOLOR");
            TestDatabase.Execute("INSERT INTO MCOLOR (COLORID, COLORCODE, COLORNAME) VALUES (1, $1, 'Red'), (2, $2, 'Blue'), (3, $3, 'Green')", "RED", "BLUE", "GREEN");
            // The In value is one comma-separated string; each listed code must match, so RED (1)
            // and GREEN (3) come back and BLUE (2) does not.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Code\",\"FieldValue\":\"RED,GREEN\",\"OperationType\":\"In\"}]}]}";

            string json = (string)Program.Run("ColorBLL", "GetSelectListColor", new[] { criteria }, TestDatabase.Login());

            List<ColorPicklistDTO> colours = JsonConvert.DeserializeObject<List<ColorPicklistDTO>>(json);
            // Sorting by Id makes the check independent of the order of the JSON.
            Assert.Equal(new[] { "1 RED Red", "3 GREEN Green" }, colours.OrderBy(c => c.Id).Select(c => c.Id + " " + c.Code + " " + c.Name));
        }
    }
}
