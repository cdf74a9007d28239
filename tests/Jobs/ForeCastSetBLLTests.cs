/*
 * Checks that the forecast-set picklist, reached through Program.Run with the BLL and method
 * names, the criteria JSON and a test login, returns only the sets named by an Id In criterion.
 * MFORECASTSET is emptied and given exactly three sets first, so the result depends on no other
 * rows.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.ForeCastSet;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class ForeCastSetBLLTests
    {
        [Fact]
        public void SelectListHoldsOnlyTheSetsOfTheGivenIds()
        {
            TestDatabase.Execute("DELETE FROM MFORECASTSET");
            TestDatabase.Execute("INSERT INTO MFORECASTSET (FORECASTSETID, FORECASTSETCODE, FORECASTSETNAME) VALUES (1, 'MON', 'Monthly'), (2, 'QTR', 'Quarterly'), (3, 'YR', 'Yearly')");
            // Id In "1,3" passes both ids as one comma-separated string and must leave out set 2.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Id\",\"FieldValue\":\"1,3\",\"OperationType\":\"In\"}]}]}";

            string json = (string)Program.Run("ForeCastSetBLL", "GetSelectListForeCastSet", new[] { criteria }, TestDatabase.Login());

            List<ForeCastSetPicklistDTO> sets = JsonConvert.DeserializeObject<List<ForeCastSetPicklistDTO>>(json);
            Assert.Equal(new[] { "1 MON Monthly", "3 YR Yearly" }, sets.OrderBy(s => s.Id).Select(s => s.Id + " " + s.Code + " " + s.Name));
        }
    }
}
