using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.SizingProduction;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class SizingProductionBLLTests
    {
        public SizingProductionBLLTests()
        {
            TestDatabase.Execute("DELETE FROM TSIZINGPRODUCTION");
        }

        [Fact]
        public void GetSelectListSizingProductionReturnsOnlyTheProductionsThatMatchTheCriteria()
        {
            TestDatabase.Execute("INSERT INTO TSIZINGPRODUCTION (SIZINGPRODUCTIONID, SIZINGPRODUCTIONNUMBER, BEAMSTICKERNUMBER) VALUES (1, 'SZ-1', 'S1/1'), (2, 'X-2', 'S1/2'), (3, 'SZ-3', 'S1/3')");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ProductionNumber\",\"FieldValue\":\"SZ-\",\"OperationType\":\"Like\"}]}]}";

            string json = (string)Program.Run("SizingProductionBLL", "GetSelectListSizingProduction", new[] { criteria }, TestDatabase.Login());

            List<SizingProductionPicklistDTO> rows = JsonConvert.DeserializeObject<List<SizingProductionPicklistDTO>>(json);
            Assert.Equal(new[] { "1 SZ-1 S1/1", "3 SZ-3 S1/3" }, rows.OrderBy(r => r.Id).Select(r => r.Id + " " + r.ProductionNumber + " " + r.BeamStickerNumber));
        }
    }
}
