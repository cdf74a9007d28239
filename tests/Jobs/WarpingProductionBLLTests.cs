/*
 * Checks the warping-production business calls end to end. Each test seeds rows straight into the
 * tables and runs a named method of WarpingProductionBLL through Program.Run, passing its
 * arguments as strings along with a test login. It then turns the JSON answer into DTOs and
 * compares them as space-joined strings. A production reaches its item name through its work order
 * line and that line's material line, so the tests insert the whole chain. Ids are fixed per test,
 * so each test can delete exactly the rows it is about to insert, and reruns start from the same
 * state.
 */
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
        /// <summary>
        /// xUnit builds a new instance for every test, so this clears all warping productions
        /// before each one; the select-list test relies on it, since it inserts without deleting
        /// first.
        /// </summary>
        public WarpingProductionBLLTests()
        {
            TestDatabase.Execute("DELETE FROM TWARPINGPRODUCTION");
        }

        [Fact]
        public void GetWarpingProductionListOnWorkCenterGivesTheBeamsWarpedOnTheWorkCentre()
        {
            TestDatabase.Execute("DELETE FROM TWARPINGPRODUCTION");
            // Only the rows of these ids are removed from the shared master and detail tables,
            // leaving rows other tests own in place.
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 1553");
            TestDatabase.Execute("DELETE FROM MMACHINE WHERE MACHINEID = 1554");
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTDETAILID = 1555");
            TestDatabase.Execute("DELETE FROM TINDENTDETAIL WHERE INDENTDETAILID = 1556");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (1553, 'WARP', 'Warp yarn')");
            TestDatabase.Execute("INSERT INTO MMACHINE (MACHINEID, MACHINECODE, MACHINENAME) VALUES (1554, 'WM1', 'Warper 1')");
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, ITEMID) VALUES (1555, 1557, 1553)");
            TestDatabase.Execute("INSERT INTO TINDENTDETAIL (INDENTDETAILID, INDENTID, MMDETAILDOCUMENTDETAILID) VALUES (1556, 1550, 1555)");
            // Two runs on the same machine and line, differing in work centre (7 and 8) and
            // output; the filter on work centre 7 should keep only the first.
            TestDatabase.Execute("INSERT INTO TWARPINGPRODUCTION (WARPINGPRODUCTIONID, WARPINGPRODUCTIONNUMBER, WORKCENTERID, MACHINEID, INDENTDETAILID, BEAMSTICKERNUMBER, OUTPUTQTY) VALUES "
                + "(1, 'WP-1', 7, 1554, 1556, 'B-1', 300), (2, 'WP-2', 8, 1554, 1556, 'B-2', 200)");
            // Criteria go in as JSON: a list of sections, each holding attribute conditions made
            // of a field name, a value given as a string and an operation.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"WorkCenterId\",\"FieldValue\":\"7\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("WarpingProductionBLL", "GetWarpingProductionListOnWorkCenter", new[] { criteria }, TestDatabase.Login());

            List<WarpingProductionDTO> rows = JsonConvert.DeserializeObject<List<WarpingProductionDTO>>(json);
            // Each row is compared as one string of item name, beam sticker, output and machine
            // name, so a wrong join shows up as a wrong word; an expected array of one also proves
            // the run on work centre 8 was dropped.
            Assert.Equal(new[] { "Warp yarn B-1 300 Warper 1" }, rows.Select(r => r.IndentDetailMMDetailItemName + " " + r.WarpingProductionBeamStickerNumber + " " + r.WarpingProductionOutputQty + " " + r.MachineName));
        }

        [Fact]
        public void GetIndentQuantityForWarpProductionGivesWhatTheWorkOrderLineStillHasToWarp()
        {
            TestDatabase.Execute("DELETE FROM TWARPINGPRODUCTION");
            TestDatabase.Execute("DELETE FROM TINDENTDETAIL WHERE INDENTDETAILID IN (1551, 1552)");
            TestDatabase.Execute("INSERT INTO TINDENTDETAIL (INDENTDETAILID, INDENTID, PLANNEDQUANTITY) VALUES (1551, 1550, 1000), (1552, 1550, 400)");
            TestDatabase.Execute("INSERT INTO TWARPINGPRODUCTION (WARPINGPRODUCTIONID, WARPINGPRODUCTIONNUMBER, INDENTDETAILID, OUTPUTQTY) VALUES (1, 'WP-1', 1551, 300), (2, 'WP-2', 1552, 100)");

            // The single argument is the work order line id, as a string.
            string json = (string)Program.Run("WarpingProductionBLL", "GetIndentQuantityForWarpProduction", new[] { "1551" }, TestDatabase.Login());

            List<TalraVia.DTO.Indent.IndentDetailDTO> rows = JsonConvert.DeserializeObject<List<TalraVia.DTO.Indent.IndentDetailDTO>>(json);
            // Expected: the planned quantity reduced by what was warped (1000 − 300 = 700), with
            // the untouched plan of 1000 in the original-quantity field.
            Assert.Equal(new[] { "1551 700 1000" }, rows.Select(r => r.IndentDetailId + " " + r.IndentDetailPlannedQuantity + " " + r.WarpingProductionIndentOriginalQuantity));
        }

        [Fact]
        public void GetSelectListWarpingProductionReturnsOnlyTheProductionsThatMatchTheCriteria()
        {
            // Fixed ids 1 to 3 are free because the constructor emptied the table.
            TestDatabase.Execute("INSERT INTO TWARPINGPRODUCTION (WARPINGPRODUCTIONID, WARPINGPRODUCTIONNUMBER, BEAMSTICKERNUMBER) VALUES (1, 'WP-1', 'B1/1'), (2, 'X-2', 'B1/2'), (3, 'WP-3', 'B1/3')");
            // The Like condition on Number should match the numbers carrying "WP-", which keeps
            // WP-1 and WP-3 and drops X-2.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Number\",\"FieldValue\":\"WP-\",\"OperationType\":\"Like\"}]}]}";

            string json = (string)Program.Run("WarpingProductionBLL", "GetSelectListWarpingProduction", new[] { criteria }, TestDatabase.Login());

            List<WarpingProductionPicklistDTO> rows = JsonConvert.DeserializeObject<List<WarpingProductionPicklistDTO>>(json);
            // Rows are sorted by id before comparing, so the test does not depend on the order of
            // the answer.
            Assert.Equal(new[] { "1 WP-1 B1/1", "3 WP-3 B1/3" }, rows.OrderBy(r => r.Id).Select(r => r.Id + " " + r.Number + " " + r.BeamStickerNumber));
        }
            /// <summary>
        /// Fabric 15581 ordered on material line 15584 and warped for work order lines 15586 (two
        /// colours) and 15587; the beam of 15587 is already taken into line 15588 of a later work
        /// order, and beam WP-3 is a sizing beam.
        /// </summary>
        [Fact]
        public void WarpingBeamStockReportGivesTheWarpedBeamsOfTheFabricNotYetTakenFurther()
        {
            // Clears any rows left under these ids by an earlier run, so the inserts below do not
            // meet duplicates.
            TestDatabase.Execute("DELETE FROM TINDENTMATERIAL WHERE INDENTMATERIALID IN (15589, 15590)");
            TestDatabase.Execute("DELETE FROM TINDENTDETAIL WHERE INDENTDETAILID IN (15586, 15587, 15588)");
            TestDatabase.Execute("DELETE FROM TINDENT WHERE INDENTID = 15585");
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTDETAILID = 15584");
            TestDatabase.Execute("DELETE FROM MMACHINE WHERE MACHINEID = 15582");
            TestDatabase.Execute("DELETE FROM MFABRIC WHERE FABRICID = 15581");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 15581");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (15581, 'OXF', 'Oxford')");
            // The fabric row carries the figures the report echoes back: construction as counts,
            // total ends, reed and pick. It shares id 15581 with the item, which is the id the
            // Design filter names.
            TestDatabase.Execute("INSERT INTO MFABRIC (FABRICID, FABRICNAME, WARPCONSTRUCTION, TOTALENDS, FINISHEDREED, FINISHEDPICK) VALUES (15581, 'Oxford', '2/40s', 4800, 96, 80)");
            TestDatabase.Execute("INSERT INTO MMACHINE (MACHINEID, MACHINECODE, MACHINENAME) VALUES (15582, 'WM2', 'Warper 2')");
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, ITEMID) VALUES (15584, 15583, 15581)");
            TestDatabase.Execute("INSERT INTO TINDENT (INDENTID, INDENTNUMBER) VALUES (15585, 'WO-15585')");
            TestDatabase.Execute("INSERT INTO TINDENTDETAIL (INDENTDETAILID, INDENTID, MMDETAILDOCUMENTDETAILID, LINKTYPEID, INDENTDETAILDOCUMENTID) VALUES "
                + "(15586, 15585, 15584, -1899997569, -1), (15587, 15585, 15584, -1899997569, -1), (15588, 15585, 15584, -1, 15587)");
            TestDatabase.Execute("INSERT INTO TINDENTMATERIAL (INDENTMATERIALID, INDENTDETAILID) VALUES (15589, 15586), (15590, 15586)");
            // Three beams: WP-1 on 15586, not sizing; WP-2 on 15587, whose beam is taken further;
            // and WP-3 on 15586 with ISSIZING 1. Only WP-1 should come back.
            TestDatabase.Execute("INSERT INTO TWARPINGPRODUCTION (WARPINGPRODUCTIONID, WARPINGPRODUCTIONNUMBER, WARPINGPRODUCTIONDATE, MACHINEID, INDENTDETAILID, ISSIZING, BEAMSTICKERNUMBER, OUTPUTQTY, WARPTYPE, BEAMWIDTH) VALUES "
                + "(1, 'WP-1', '2026-05-01', 15582, 15586, 0, 'B-1', 300, 1, 60), (2, 'WP-2', '2026-05-02', 15582, 15587, 0, 'B-2', 200, 1, 60), (3, 'WP-3', '2026-05-03', 15582, 15586, 1, 'B-3', 100, 1, 60)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Design\",\"FieldValue\":\"15581\",\"OperationType\":\"EqualTo\"}]}]}";

            // Two "-1" arguments come first, then the criteria; the Design condition selects
            // fabric 15581.
            string json = (string)Program.Run("WarpingProductionBLL", "WarpingBeamStockReport", new[] { "-1", "-1", criteria }, TestDatabase.Login());

            List<WarpingBeamStockReportDTO> rows = JsonConvert.DeserializeObject<List<WarpingBeamStockReportDTO>>(json);
            // NotEmpty runs first, so a report that returns nothing fails with a clear message
            // rather than a mismatched array.
            Assert.NotEmpty(rows);
            // Distinct folds rows that come back identical, so this checks which beams appear, not
            // how many times; the later report test checks the once-only count.
            Assert.Equal(new[] { "1 15586 WO-15585 2 WP-1 B-1 Oxford 2/40s 4800 300 96 80 1 60" },
                rows.Select(r => r.WarpingProductionId + " " + r.IndentDetailId + " " + r.IndentNumber + " " + r.Colors + " " + r.WarpingNumber + " " + r.BeamNo + " " + r.Design + " " + r.Counts + " " + (double)r.TotalEnds + " " + (double)r.ProducedMtrs + " " + r.Reed + " " + r.Pick + " " + r.BeamType + " " + (double)r.BeamWidth).Distinct());
        }

        /// <summary>
        /// Work order line 946701 (planned 1000) warped in two runs of different lengths, 300 and 200:
        /// one row with 500 still to warp, not one row per run length.
        /// </summary>
        [Fact]
        public void GetIndentQuantityForWarpProductionTotalsEveryRunOfTheLine()
        {
            TestDatabase.Execute("DELETE FROM TINDENTDETAIL WHERE INDENTDETAILID = 946701");
            TestDatabase.Execute("INSERT INTO TINDENTDETAIL (INDENTDETAILID, INDENTID, PLANNEDQUANTITY) VALUES (946701, 946700, 1000)");
            // Two runs of different output on the same line: 300 + 200 = 500 warped, leaving 1000
            // − 500 = 500.
            TestDatabase.Execute("INSERT INTO TWARPINGPRODUCTION (WARPINGPRODUCTIONID, WARPINGPRODUCTIONNUMBER, INDENTDETAILID, OUTPUTQTY) VALUES (946702, 'T9467-WP-1', 946701, 300), (946703, 'T9467-WP-2', 946701, 200)");

            string json = (string)Program.Run("WarpingProductionBLL", "GetIndentQuantityForWarpProduction", new[] { "946701" }, TestDatabase.Login());

            List<TalraVia.DTO.Indent.IndentDetailDTO> rows = JsonConvert.DeserializeObject<List<TalraVia.DTO.Indent.IndentDetailDTO>>(json);
            // One expected string means the two runs are summed into one row, not returned as a
            // row each.
            Assert.Equal(new[] { "946701 500 1000" }, rows.Select(r => r.IndentDetailId + " " + r.IndentDetailPlannedQuantity + " " + r.WarpingProductionIndentOriginalQuantity));
        }

        /// <summary>
        /// One warped beam of fabric 946710 while MITEM holds a second item (946716): the beam stock
        /// report gives the beam once, and its count is 1.
        /// </summary>
        [Fact]
        public void WarpingBeamStockReportGivesEachBeamOnceWhateverTheItemsInTheMaster()
        {
            TestDatabase.Execute("DELETE FROM TINDENTDETAIL WHERE INDENTDETAILID = 946715");
            TestDatabase.Execute("DELETE FROM TINDENT WHERE INDENTID = 946714");
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTDETAILID = 946712");
            TestDatabase.Execute("DELETE FROM MMACHINE WHERE MACHINEID = 946711");
            TestDatabase.Execute("DELETE FROM MFABRIC WHERE FABRICID = 946710");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID IN (946710, 946716)");
            // The second item, 946716, is linked to nothing; it is there to show the report gives
            // the beam once even when the item master holds more than one item.
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (946710, 'T9467-OXF', 'T9467 Oxford'), (946716, 'T9467-YRN', 'T9467 Yarn')");
            TestDatabase.Execute("INSERT INTO MFABRIC (FABRICID, FABRICNAME, WARPCONSTRUCTION, TOTALENDS, FINISHEDREED, FINISHEDPICK) VALUES (946710, 'T9467 Oxford', '2/40s', 4800, 96, 80)");
            TestDatabase.Execute("INSERT INTO MMACHINE (MACHINEID, MACHINECODE, MACHINENAME) VALUES (946711, 'T9467-WM', 'T9467 Warper')");
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, ITEMID) VALUES (946712, 946713, 946710)");
            TestDatabase.Execute("INSERT INTO TINDENT (INDENTID, INDENTNUMBER) VALUES (946714, 'T9467-WO')");
            // Same link type as the lines of the earlier report test, and no earlier line, so the
            // beam is not taken further.
            TestDatabase.Execute("INSERT INTO TINDENTDETAIL (INDENTDETAILID, INDENTID, MMDETAILDOCUMENTDETAILID, LINKTYPEID, INDENTDETAILDOCUMENTID) VALUES (946715, 946714, 946712, -1899997569, -1)");
            TestDatabase.Execute("INSERT INTO TWARPINGPRODUCTION (WARPINGPRODUCTIONID, WARPINGPRODUCTIONNUMBER, WARPINGPRODUCTIONDATE, MACHINEID, INDENTDETAILID, ISSIZING, BEAMSTICKERNUMBER, OUTPUTQTY, WARPTYPE, BEAMWIDTH) VALUES "
                + "(946717, 'T9467-WP-1', '2026-05-01', 946711, 946715, 0, 'T9467-B1', 300, 1, 60)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Design\",\"FieldValue\":\"946710\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("WarpingProductionBLL", "WarpingBeamStockReport", new[] { "-1", "-1", criteria }, TestDatabase.Login());
            // A fourth argument "true" asks the same report for a count, which comes back as a
            // string.
            string count = (string)Program.Run("WarpingProductionBLL", "WarpingBeamStockReport", new[] { "-1", "-1", criteria, "true" }, TestDatabase.Login());

            List<WarpingBeamStockReportDTO> rows = JsonConvert.DeserializeObject<List<WarpingBeamStockReportDTO>>(json);
            // There is no Distinct here, unlike the earlier report test, so a beam repeated in the
            // answer fails the test.
            Assert.Equal(new[] { "946717 T9467-B1" }, rows.Select(r => r.WarpingProductionId + " " + r.BeamNo));
            // The count must agree with the single row listed.
            Assert.Equal("1", count);
        }
    }
}
