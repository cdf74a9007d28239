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
        public void GetIndentQuantityForWarpProductionGivesWhatTheWorkOrderLineStillHasToWarp()
        {
            TestDatabase.Execute("DELETE FROM TWARPINGPRODUCTION");
            TestDatabase.Execute("DELETE FROM TINDENTDETAIL WHERE INDENTDETAILID IN (1551, 1552)");
            TestDatabase.Execute("INSERT INTO TINDENTDETAIL (INDENTDETAILID, INDENTID, PLANNEDQUANTITY) VALUES (1551, 1550, 1000), (1552, 1550, 400)");
            TestDatabase.Execute("INSERT INTO TWARPINGPRODUCTION (WARPINGPRODUCTIONID, WARPINGPRODUCTIONNUMBER, INDENTDETAILID, OUTPUTQTY) VALUES (1, 'WP-1', 1551, 300), (2, 'WP-2', 1552, 100)");

            string json = (string)Program.Run("WarpingProductionBLL", "GetIndentQuantityForWarpProduction", new[] { "1551" }, TestDatabase.Login());

            List<TalraVia.DTO.Indent.IndentDetailDTO> rows = JsonConvert.DeserializeObject<List<TalraVia.DTO.Indent.IndentDetailDTO>>(json);
            Assert.Equal(new[] { "1551 700 1000" }, rows.Select(r => r.IndentDetailId + " " + r.IndentDetailPlannedQuantity + " " + r.WarpingProductionIndentOriginalQuantity));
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
