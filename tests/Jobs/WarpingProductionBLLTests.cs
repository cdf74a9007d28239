using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.WarpingProduction;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class WarpingProductionBLLTests
    {
        public WarpingProductionBLLTests()
        {
            TestDatabase.Execute("DELETE FROM TWARPINGPRODUCTION");
        }

        [Fact]
        public void GetSelectListWarpingProductionReturnsOnlyTheProductionsThatMatchTheCriteria()
        {
            TestDatabase.Execute("INSERT INTO TWARPINGPRODUCTION (WARPINGPRODUCTIONID, WARPINGPRODUCTIONNUMBER, BEAMSTICKERNUMBER) VALUES (1, 'WP-1', 'B1/1'), (2, 'X-2', 'B1/2'), (3, 'WP-3', 'B1/3')");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Number\",\"FieldValue\":\"WP-\",\"OperationType\":\"Like\"}]}]}";

            string json = (string)Program.Run("WarpingProductionBLL", "GetSelectListWarpingProduction", new[] { criteria }, TestDatabase.Login());

            List<WarpingProductionPicklistDTO> rows = JsonConvert.DeserializeObject<List<WarpingProductionPicklistDTO>>(json);
            Assert.Equal(new[] { "1 WP-1 B1/1", "3 WP-3 B1/3" }, rows.OrderBy(r => r.Id).Select(r => r.Id + " " + r.Number + " " + r.BeamStickerNumber));
        }
    }
}
