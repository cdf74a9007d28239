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
        public void GetSizingProductionListOnWorkCenterGivesTheBeamsSizedOnTheWorkCentre()
        {
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 1561");
            TestDatabase.Execute("DELETE FROM MSHIFT WHERE SHIFTID = 1562");
            TestDatabase.Execute("DELETE FROM MMACHINETYPE WHERE MACHINETYPEID = 1563");
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTDETAILID = 1564");
            TestDatabase.Execute("DELETE FROM TINDENTDETAIL WHERE INDENTDETAILID IN (1565, 1566)");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (1561, 'SIZED', 'Sized warp')");
            TestDatabase.Execute("INSERT INTO MSHIFT (SHIFTID, SHIFTCODE, SHIFTDESCRIPTION) VALUES (1562, 'A', 'Morning')");
            TestDatabase.Execute("INSERT INTO MMACHINETYPE (MACHINETYPEID, MACHINETYPECODE, MACHINETYPENAME) VALUES (1563, 'WB', 'Weaver beam')");
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, ITEMID) VALUES (1564, 1567, 1561)");
            TestDatabase.Execute("INSERT INTO TINDENTDETAIL (INDENTDETAILID, INDENTID, MMDETAILID, INDENTDETAILDOCUMENTID) VALUES (1565, 1560, 1564, -1), (1566, 1560, -1, 1565)");
            TestDatabase.Execute("INSERT INTO TSIZINGPRODUCTION (SIZINGPRODUCTIONID, SIZINGPRODUCTIONNUMBER, WORKCENTERID, SHIFTID, BEAMTYPEID, INDENTDETAILID, BEAMSTICKERNUMBER, OUTPUTQTY, MIXTYPE) VALUES "
                + "(1, 'SZ-1', 7, 1562, 1563, 1566, 'S-1', 900, 'PVA'), (2, 'SZ-2', 8, 1562, 1563, 1566, 'S-2', 700, 'PVA')");

            string json = (string)Program.Run("SizingProductionBLL", "GetSizingProductionListOnWorkCenter", new[] { "7" }, TestDatabase.Login());

            List<SizingProductionDTO> rows = JsonConvert.DeserializeObject<List<SizingProductionDTO>>(json);
            Assert.Equal(new[] { "Sized warp Morning Weaver beam S-1 900 PVA" }, rows.Select(r => r.IndentDetailMMDetailItemName + " " + r.ShiftDescription + " " + r.BeamTypeName + " " + r.SizingProductionBeamStickerNumber + " " + r.SizingProductionOutputQty + " " + r.SizingProductionMixType));
        }

        [Fact]
        public void GetIndentQuantityForSizingProductionGivesWhatTheWorkOrderLineStillHasToSize()
        {
            TestDatabase.Execute("DELETE FROM TINDENTMATERIAL WHERE INDENTMATERIALID IN (1543, 1544)");
            TestDatabase.Execute("DELETE FROM TINDENTDETAIL WHERE INDENTDETAILID IN (1541, 1542)");
            TestDatabase.Execute("INSERT INTO TINDENTDETAIL (INDENTDETAILID, INDENTID) VALUES (1541, 1540), (1542, 1540)");
            TestDatabase.Execute("INSERT INTO TINDENTMATERIAL (INDENTMATERIALID, INDENTDETAILID, TYPEOFDATA, FINALQUANTITY, NETQUANTITY) VALUES (1543, 1541, 0, 1000, 80), (1544, 1542, 0, 500, 40)");
            TestDatabase.Execute("INSERT INTO TSIZINGPRODUCTION (SIZINGPRODUCTIONID, SIZINGPRODUCTIONNUMBER, INDENTDETAILID, OUTPUTQTY, SIZEDWEIGHT) VALUES (1, 'SZ-1', 1541, 300, 20), (2, 'SZ-2', 1541, 200, 15), (3, 'SZ-3', 1542, 100, 5)");

            string json = (string)Program.Run("SizingProductionBLL", "GetIndentQuantityForSizingProduction", new[] { "1541" }, TestDatabase.Login());

            List<SizingProductionQuantityDTO> rows = JsonConvert.DeserializeObject<List<SizingProductionQuantityDTO>>(json);
            Assert.Equal(new[] { "500 45" }, rows.Select(r => r.OutputQty + " " + r.Weight));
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
