/*
 * Checks that the inspection-area pick list keeps only the areas whose name matches a Like
 * criteria. The test empties the table, seeds three areas through parameters $1 to $3, and reads
 * the JSON back as picklist rows.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.InspectionArea;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class InspectionAreaBLLTests
    {
        [Fact]
        public void SelectListHoldsOnlyTheAreasLikeTheCriteria()
        {
            TestDatabase.Execute("DELETE FROM MINSPECTIONAREA");
            TestDatabase.Execute("INSERT INTO MINSPECTIONAREA (INSPECTIONAREAID, AREA) VALUES (1, $1), (2, $2), (3, $3)", "Front panel", "Back", "Side panel");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Area\",\"FieldValue\":\"panel\",\"OperationType\":\"Like\"}]}]}";

            string json = (string)Program.Run("InspectionAreaBLL", "GetSelectListInspectionArea", new[] { criteria }, TestDatabase.Login());

            List<InspectionAreaPicklistDTO> areas = JsonConvert.DeserializeObject<List<InspectionAreaPicklistDTO>>(json);
            // "panel" matches Front panel and Side panel but not Back; sorting by id keeps the
            // check independent of the returned order.
            Assert.Equal(new[] { "1 Front panel", "3 Side panel" }, areas.OrderBy(a => a.Id).Select(a => a.Id + " " + a.Area));
        }
    }
}
