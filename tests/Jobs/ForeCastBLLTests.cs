/*
 * Checks the forecast select lists against three seeded forecasts. One list is filtered by a Like
 * on the code; the other gives the versions held in a forecast's data lines.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.ForeCast;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class ForeCastBLLTests
    {
        public ForeCastBLLTests()
        {
            TestDatabase.Execute("DELETE FROM TFORECASTDATA");
            TestDatabase.Execute("DELETE FROM MFORECAST");
            // Two codes start with FC and one with BUD, so a Like on FC must leave out forecast 3.
            TestDatabase.Execute("INSERT INTO MFORECAST (FORECASTID, FORECASTCODE, FORECASTNAME) VALUES (1, 'FC24', 'Forecast 2024'), (2, 'FC25', 'Forecast 2025'), (3, 'BUD25', 'Budget 2025')");
        }

        [Fact]
        public void SelectListHoldsOnlyTheForecastsOfTheCriteria()
        {
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Code\",\"FieldValue\":\"FC\",\"OperationType\":\"Like\"}]}]}";

            string json = (string)Program.Run("ForeCastBLL", "GetSelectListForeCast", new[] { criteria }, TestDatabase.Login());

            List<ForeCastPicklistDTO> forecasts = JsonConvert.DeserializeObject<List<ForeCastPicklistDTO>>(json);
            Assert.Equal(new[] { "1 FC24 Forecast 2024", "2 FC25 Forecast 2025" }, forecasts.OrderBy(f => f.Id).Select(f => f.Id + " " + f.Code + " " + f.Name));
        }

        [Fact]
        public void VersionListHoldsEachVersionOfTheForecastOnceInOrder()
        {
            // Forecast 2 has versions 3, 1 and 3, and forecast 1 has version 2. The list must drop
            // the repeated 3, skip forecast 1 and sort, giving 1 then 3.
            TestDatabase.Execute("INSERT INTO TFORECASTDATA (FORECASTDATAID, FORECASTID, FCVERSION) VALUES (11, 2, 3), (12, 2, 1), (13, 2, 3), (14, 1, 2)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ForeCastId\",\"FieldValue\":\"2\"}]}]}";

            string json = (string)Program.Run("ForeCastBLL", "GetSelectListForeCastVersion", new[] { criteria }, TestDatabase.Login());

            List<ForeCastPicklistDTO> versions = JsonConvert.DeserializeObject<List<ForeCastPicklistDTO>>(json);
            Assert.Equal(new[] { 1, 3 }, versions.Select(v => v.FcVersion));
        }
    }
}
