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
        public void GetWarpingProductionListOnWorkCenterGivesTheBeamsWarpedOnTheWorkCentre()
        {
            TestDatabase.Execute("DELETE FROM TWARPINGPRODUCTION");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 1553");
            TestDatabase.Execute("DELETE FROM MMACHINE WHERE MACHINEID = 1554");
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTDETAILID = 1555");
            TestDatabase.Execute("DELETE FROM TINDENTDETAIL WHERE INDENTDETAILID = 1556");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (1553, 'WARP', 'Warp yarn')");
            TestDatabase.Execute("INSERT INTO MMACHINE (MACHINEID, MACHINECODE, MACHINENAME) VALUES (1554, 'WM1', 'Warper 1')");
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, ITEMID) VALUES (1555, 1557, 1553)");
            TestDatabase.Execute("INSERT INTO TINDENTDETAIL (INDENTDETAILID, INDENTID, MMDETAILID) VALUES (1556, 1550, 1555)");
            TestDatabase.Execute("INSERT INTO TWARPINGPRODUCTION (WARPINGPRODUCTIONID, WARPINGPRODUCTIONNUMBER, WORKCENTERID, MACHINEID, INDENTDETAILID, BEAMSTICKERNUMBER, OUTPUTQTY) VALUES "
                + "(1, 'WP-1', 7, 1554, 1556, 'B-1', 300), (2, 'WP-2', 8, 1554, 1556, 'B-2', 200)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"WorkCenterId\",\"FieldValue\":\"7\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("WarpingProductionBLL", "GetWarpingProductionListOnWorkCenter", new[] { criteria }, TestDatabase.Login());

            List<WarpingProductionDTO> rows = JsonConvert.DeserializeObject<List<WarpingProductionDTO>>(json);
            Assert.Equal(new[] { "Warp yarn B-1 300 Warper 1" }, rows.Select(r => r.IndentDetailMMDetailItemName + " " + r.WarpingProductionBeamStickerNumber + " " + r.WarpingProductionOutputQty + " " + r.MachineName));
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
