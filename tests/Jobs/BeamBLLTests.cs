/*
 * Checks the beam lists BeamBLL gives for design 1189 through Program.Run. Design seeds the design
 * item, its order line, a warping line drawn on it, two warping beams on one machine and two
 * sizing lines planned on the first beam. Each test adjusts those rows before its call.
 * GetBeamListForDesign is expected to take the meters planned on each warping beam off its output,
 * and GetListOfBeams to take the lines planned on a beam lot off its good quantity. The returned
 * DTOs are flattened to strings and compared with balances worked out by hand.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.Beam;
using TalraVia.DTO.WarpingProduction;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class BeamBLLTests
    {
        /// <summary>
        /// Design 1189 with its order line 1183, the warping line 1184 drawn on it, the warping
        /// beams 1187 and 1188 (machine 1190) and the sizing lines 1185 and 1186 planned on beam 1187.
        /// </summary>
        static void Design()
        {
            // Every row is deleted by its fixed id before insert, so Design can run again at the
            // start of each test.
            TestDatabase.Execute("DELETE FROM TWARPINGPRODUCTION WHERE WARPINGPRODUCTIONID IN (1181, 1182)");
            TestDatabase.Execute("DELETE FROM TINDENTDETAIL WHERE INDENTDETAILID IN (1183, 1184, 1185, 1186, 1191)");
            TestDatabase.Execute("DELETE FROM TLOT WHERE LOTID IN (1187, 1188)");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 1189");
            TestDatabase.Execute("DELETE FROM MMACHINE WHERE MACHINEID = 1190");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (1189, 'DSN', 'Design')");
            TestDatabase.Execute("INSERT INTO MMACHINE (MACHINEID, MACHINECODE, MACHINENAME) VALUES (1190, 'WM1', 'Warper one')");
            TestDatabase.Execute("INSERT INTO TLOT (LOTID, LOTNUMBER) VALUES (1187, 'BEAM-1'), (1188, 'BEAM-2')");
            // 1183: the design's order line; 1184: the warping line drawn on it; 1185, 1186: sizing lines planned on beam 1187.
            TestDatabase.Execute("INSERT INTO TINDENTDETAIL (INDENTDETAILID, INDENTID, ITEMID, INDENTDETAILDOCUMENTID, BEAMLOTID, PLANNEDQUANTITY) VALUES "
                + "(1183, 1, 1189, -1, -1, 2000), (1184, 1, -1, 1183, -1, 2000), (1185, 2, -1, -1, 1187, 300), (1186, 2, -1, -1, 1187, 250)");
            TestDatabase.Execute("INSERT INTO TWARPINGPRODUCTION (WARPINGPRODUCTIONID, INDENTDETAILID, MACHINEID, ISSIZING, BEAMLOTID, BEAMSTICKERNUMBER, INPUTQUANTITY, OUTPUTQTY) VALUES "
                + "(1181, 1184, 1190, 0, 1187, 'ST-1', 1000, 1000), (1182, 1184, 1190, 0, 1188, 'ST-2', 500, 500)");
        }

        [Fact]
        public void GetBeamListForDesignGivesTheWarpingBeamsOfTheDesignWithTheMetersStillUnplanned()
        {
            Design();

            string json = (string)Program.Run("BeamBLL", "GetBeamListForDesign", new[] { "1189" }, TestDatabase.Login());

            List<WarpingProductionDTO> beams = JsonConvert.DeserializeObject<List<WarpingProductionDTO>>(json);
            Assert.Equal(new[] { "ST-1 450 Warper one", "ST-2 500 Warper one" }, beams.OrderBy(b => b.WarpingProductionBeamStickerNumber).Select(b => b.WarpingProductionBeamStickerNumber + " " + b.WarpingProductionOutputQty + " " + b.MachineName));
        }

        [Fact]
        public void GetListOfBeamsGivesTheDesignsBeamsWithTheMetersNotYetPlannedForWeaving()
        {
            // Only this test's lines stand in TINDENTDETAIL.
            TestDatabase.Execute("DELETE FROM TINDENTDETAIL");
            Design();
            // The beams' lot lines are cleared and their lots tied to the design item, so the good
            // quantities inserted below are all that each beam holds.
            TestDatabase.Execute("DELETE FROM TLOTDETAIL WHERE LOTID IN (1187, 1188)");
            TestDatabase.Execute("UPDATE TLOT SET ITEMID = 1189 WHERE LOTID IN (1187, 1188)");
            // 1183 <- 1184 <- 1185: a chain of drawn lines; 1185 and 1186 weave 550 of beam 1187's 1000 meters, 1191 uses up beam 1188.
            TestDatabase.Execute("UPDATE TINDENTDETAIL SET INDENTDETAILDOCUMENTID = 1184 WHERE INDENTDETAILID = 1185");
            TestDatabase.Execute("INSERT INTO TINDENTDETAIL (INDENTDETAILID, INDENTID, ITEMID, INDENTDETAILDOCUMENTID, BEAMLOTID, PLANNEDQUANTITY) VALUES (1191, 2, -1, -1, 1188, 500)");
            TestDatabase.Execute("INSERT INTO TLOTDETAIL (LOTDETAILID, LOTID, QUANTITY, GOODQUANTITY) VALUES (1192, 1187, 1000, 1000), (1193, 1188, 500, 500)");

            string json = (string)Program.Run("BeamBLL", "GetListOfBeams", new[] { "1189" }, TestDatabase.Login());

            List<BeamListsDTO> beams = JsonConvert.DeserializeObject<List<BeamListsDTO>>(json);
            Assert.Equal(new[] { "1187 BEAM-1 1000 450" }, beams.Select(b => b.SizingProductionBeamLotId + " " + b.StickerNumber + " " + b.IndentDetailPlannedQuantity + " " + b.BalanceMeters));
        }

        [Fact]
        public void GetListOfBeamsCountsEachWeavingLineOnceHoweverManyLinesAreDrawnOnOthers()
        {
            Design();
            TestDatabase.Execute("DELETE FROM TLOTDETAIL WHERE LOTID IN (1187, 1188)");
            TestDatabase.Execute("UPDATE TLOT SET ITEMID = 1189 WHERE LOTID IN (1187, 1188)");
            // 1185 and 1186 are both drawn on 1184, itself drawn on 1183; they weave 550 of beam 1187's 1000 meters.
            TestDatabase.Execute("UPDATE TINDENTDETAIL SET INDENTDETAILDOCUMENTID = 1184 WHERE INDENTDETAILID IN (1185, 1186)");
            // Beam 1188 gets no lot line in this test, so only beam 1187 is expected.
            TestDatabase.Execute("INSERT INTO TLOTDETAIL (LOTDETAILID, LOTID, QUANTITY, GOODQUANTITY) VALUES (1192, 1187, 1000, 1000)");

            string json = (string)Program.Run("BeamBLL", "GetListOfBeams", new[] { "1189" }, TestDatabase.Login());

            List<BeamListsDTO> beams = JsonConvert.DeserializeObject<List<BeamListsDTO>>(json);
            Assert.Equal(new[] { "1187 BEAM-1 1000 450" }, beams.Select(b => b.SizingProductionBeamLotId + " " + b.StickerNumber + " " + b.IndentDetailPlannedQuantity + " " + b.BalanceMeters));
        }
    }
}
