using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.Routing;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class RoutingBLLTests
    {
        [Fact]
        public void SelectListHoldsOnlyTheMatchingRoutings()
        {
            TestDatabase.Execute("DELETE FROM MROUTING");
            TestDatabase.Execute("INSERT INTO MROUTING (ROUTINGID, ROUTINGCODE, ROUTINGNAME) VALUES "
                + "(1, 'SH1', 'Shaft turning'), (2, 'FL1', 'Flange drilling'), (3, 'SH2', 'Shaft grinding')");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Name\",\"FieldValue\":\"Shaft\",\"OperationType\":\"Like\"}]}]}";

            string json = (string)Program.Run("RoutingBLL", "GetSelectListRouting", new[] { criteria }, TestDatabase.Login());

            List<RoutingPicklistDTO> routings = JsonConvert.DeserializeObject<List<RoutingPicklistDTO>>(json);
            Assert.Equal(new[] { "1 SH1 Shaft turning", "3 SH2 Shaft grinding" },
                routings.OrderBy(r => r.Id).Select(r => r.Id + " " + r.Code + " " + r.Name));
        }

        [Fact]
        public void GetReadsTheRoutingBack()
        {
            TestDatabase.Execute("DELETE FROM MROUTING");
            TestDatabase.Execute("INSERT INTO MROUTING (ROUTINGID, ROUTINGCODE, ROUTINGNAME, REMARKS) VALUES "
                + "(1, 'SH1', 'Shaft turning', 'Lathe first'), (2, 'FL1', 'Flange drilling', 'Other')");

            string json = (string)Program.Run("RoutingBLL", "GetRouting", new[] { "1" }, TestDatabase.Login());

            RoutingDTO routing = JsonConvert.DeserializeObject<RoutingDTO>(json);
            Assert.Equal("1 SH1 Shaft turning Lathe first", routing.RoutingId + " " + routing.RoutingCode + " " + routing.RoutingName + " " + routing.RoutingRemarks);
        }
    }
}
