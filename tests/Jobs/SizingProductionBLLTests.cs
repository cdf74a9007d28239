/*
 * Tests the sizing production queries of SizingProductionBLL, each reached by name through
 * Program.Run. Tests seed production rows in TSIZINGPRODUCTION along with work order lines in
 * TINDENTDETAIL, their material in TINDENTMATERIAL, and the master rows these point to. Results
 * are read into DTOs or, for the report, as raw JSON objects by property name. An indent detail
 * can point to another through INDENTDETAILDOCUMENTID, and the expected item and design data can
 * only be reached through that parent.
 */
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
        /// <summary>
        /// Empties the production table before every test; other tables are cleared only for the
        /// ids each test inserts.
        /// </summary>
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
            // Detail 1566 has no MM detail of its own (-1) but points to 1565, whose MM detail
            // 1564 carries item 1561. So the expected item name, Sized warp, can only come through
            // that parent.
            TestDatabase.Execute("INSERT INTO TINDENTDETAIL (INDENTDETAILID, INDENTID, MMDETAILDOCUMENTDETAILID, INDENTDETAILDOCUMENTID) VALUES (1565, 1560, 1564, -1), (1566, 1560, -1, 1565)");
            // Both productions share shift, beam type and indent detail, and differ only in work
            // centre, 7 against 8.
            TestDatabase.Execute("INSERT INTO TSIZINGPRODUCTION (SIZINGPRODUCTIONID, SIZINGPRODUCTIONNUMBER, WORKCENTERID, SHIFTID, BEAMTYPEID, INDENTDETAILID, BEAMSTICKERNUMBER, OUTPUTQTY, MIXTYPE) VALUES "
                + "(1, 'SZ-1', 7, 1562, 1563, 1566, 'S-1', 900, 'PVA'), (2, 'SZ-2', 8, 1562, 1563, 1566, 'S-2', 700, 'PVA')");

            string json = (string)Program.Run("SizingProductionBLL", "GetSizingProductionListOnWorkCenter", new[] { "7" }, TestDatabase.Login());

            List<SizingProductionDTO> rows = JsonConvert.DeserializeObject<List<SizingProductionDTO>>(json);
            // Only SZ-1, on work centre 7, is expected, with its shift, beam type and item names
            // read from their master tables.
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
            // Like on ProductionNumber with SZ- keeps SZ-1 and SZ-3 and drops X-2.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ProductionNumber\",\"FieldValue\":\"SZ-\",\"OperationType\":\"Like\"}]}]}";

            string json = (string)Program.Run("SizingProductionBLL", "GetSelectListSizingProduction", new[] { criteria }, TestDatabase.Login());

            List<SizingProductionPicklistDTO> rows = JsonConvert.DeserializeObject<List<SizingProductionPicklistDTO>>(json);
            Assert.Equal(new[] { "1 SZ-1 S1/1", "3 SZ-3 S1/3" }, rows.OrderBy(r => r.Id).Select(r => r.Id + " " + r.ProductionNumber + " " + r.BeamStickerNumber));
        }

        [Fact]
        public void SizingProductionReportGivesTheSizedBeamWithItsWarpBeamAndWaste()
        {
            // Deletes run from dependent tables to master tables before the inserts, so reruns do
            // not clash on the fixed ids.
            TestDatabase.Execute("DELETE FROM TWARPINGPRODUCTION WHERE WARPINGPRODUCTIONID = 14951");
            TestDatabase.Execute("DELETE FROM TINDENTMATERIAL WHERE INDENTMATERIALID = 14950");
            TestDatabase.Execute("DELETE FROM TINDENTDETAIL WHERE INDENTDETAILID IN (14947, 14948, 14949)");
            TestDatabase.Execute("DELETE FROM TINDENT WHERE INDENTID = 14946");
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTDETAILID = 14945");
            TestDatabase.Execute("DELETE FROM MMACHINE WHERE MACHINEID IN (14943, 14944)");
            TestDatabase.Execute("DELETE FROM MMACHINETYPE WHERE MACHINETYPEID = 14942");
            TestDatabase.Execute("DELETE FROM MSHIFT WHERE SHIFTID = 14941");
            TestDatabase.Execute("DELETE FROM MFABRIC WHERE FABRICID = 14940");
            TestDatabase.Execute("INSERT INTO MFABRIC (FABRICID, FABRICNAME, CONSTRUCTION, TOTALENDS) VALUES (14940, 'Oxford', '40x40', 5600)");
            TestDatabase.Execute("INSERT INTO MSHIFT (SHIFTID, SHIFTCODE, SHIFTDESCRIPTION) VALUES (14941, 'B', 'Evening')");
            TestDatabase.Execute("INSERT INTO MMACHINETYPE (MACHINETYPEID, MACHINETYPECODE, MACHINETYPENAME) VALUES (14942, 'WB', 'Weaver beam')");
            TestDatabase.Execute("INSERT INTO MMACHINE (MACHINEID, MACHINECODE, MACHINENAME) VALUES (14943, 'SZ1', 'Sizer 1'), (14944, 'WM1', 'Warper 1')");
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, ITEMID) VALUES (14945, 14952, 14940)");
            TestDatabase.Execute("INSERT INTO TINDENT (INDENTID, INDENTNUMBER) VALUES (14946, 'WO-14946')");
            // Detail 14948 has no MM detail of its own but points to 14947, whose MM detail 14945
            // names fabric 14940. Detail 14948 also carries machine 14944 and rate 2.5.
            TestDatabase.Execute("INSERT INTO TINDENTDETAIL (INDENTDETAILID, INDENTID, MMDETAILDOCUMENTDETAILID, INDENTDETAILDOCUMENTID, MACHINEID, RATE) VALUES "
                + "(14947, 14946, 14945, -1, -1, 0), (14948, 14946, -1, 14947, 14944, 2.5), (14949, 14946, 14945, -1, -1, 0)");
            TestDatabase.Execute("INSERT INTO TINDENTMATERIAL (INDENTMATERIALID, INDENTDETAILID, TYPEOFDATA, FINALQUANTITY, NETQUANTITY) VALUES (14950, 14948, 0, 1000, 80)");
            TestDatabase.Execute("INSERT INTO TWARPINGPRODUCTION (WARPINGPRODUCTIONID, WARPINGPRODUCTIONNUMBER, MACHINEID, INDENTDETAILID, BEAMSTICKERNUMBER, OUTPUTQTY) VALUES (14951, 'WP-14951', 14944, 14949, 'W-1', 1000)");
            // Both productions fall on shift 14941. SZ-1 uses detail 14948, and SZ-2 uses detail
            // 14949.
            TestDatabase.Execute("INSERT INTO TSIZINGPRODUCTION (SIZINGPRODUCTIONID, SIZINGPRODUCTIONNUMBER, SIZINGPRODUCTIONDATE, SHIFTID, BEAMTYPEID, MACHINEID, INDENTDETAILID, BEAMSTICKERNUMBER, OUTPUTQTY, SIZEDWEIGHT, MIXTYPE) VALUES "
                + "(1, 'SZ-1', '2026-05-01', 14941, 14942, 14943, 14948, 'S-1', 900, 76, 'PVA'), (2, 'SZ-2', '2026-05-01', 14941, 14942, 14943, 14949, 'S-2', 700, 60, 'PVA')");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Shift\",\"FieldValue\":\"14941\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("SizingProductionBLL", "SizingProductionReport", new[] { "-1", "-1", criteria }, TestDatabase.Login());

            // Only SZ-1 is expected. Its waste meter fits 1000 - 900 = 100, from warp beam W-1 and
            // the sized meter. Its waste weight fits 80 - 76 = 4, from the material net quantity
            // and the sized weight. Its pick-up of 5 equals 4 out of 80 as a percentage. The
            // design Oxford and the counts 40x40 come from fabric 14940 through the parent detail.
            Assert.Equal(new[] { "SZ-1 WO-14946 Evening Oxford 40x40 Weaver beam Sizer 1 S-1 W-1 900 1000 100 80 4 5 2.5" }, Newtonsoft.Json.Linq.JArray.Parse(json).Select(o => o["SizingProductionNumber"] + " " + o["IndentNumber"] + " " + o["ShiftName"] + " " + o["DesignName"] + " " + o["WarpCounts"] + " " + o["BeamTypeName"] + " " + o["MachineName"] + " " + o["SizingBeamNumber"] + " " + o["WarpBeamNumber"]
                + " " + o["SizedMeter"] + " " + o["WarpMeter"] + " " + o["WasteMeter"] + " " + o["WarpingWeight"] + " " + o["WasteWeight"] + " " + o["PickUp"] + " " + o["Rate"]));
        }
    }
}
