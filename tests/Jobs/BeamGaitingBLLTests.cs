/*
 * Tests the beam-gaiting jobs against the test database. Each test first deletes and inserts the
 * rows it needs, then calls a job by class and method name through Program.Run with string
 * arguments and a login. It then checks either the rows written or the JSON returned. The three
 * work-centre tests share WriteBeamsLoadedOnTwoWorkCentres, which rebuilds the same fixed ids each
 * time it is called.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.BeamGaiting;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class BeamGaitingBLLTests
    {
        [Fact]
        public void SaveOfANewBeamGaitingStoresItUnderItsNumber()
        {
            // Clearing every loading leaves the saved document as the only row, so the assertion
            // below can read the whole table without a filter.
            TestDatabase.Execute("DELETE FROM TBEAMGAITING");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 1441");
            // ON CONFLICT DO NOTHING keeps the user row if an earlier test already made it; the
            // assertion expects CREATEDBYID 1, the id of this user.
            TestDatabase.Execute("INSERT INTO MUSER (USERID, USERCODE, USERNAME) VALUES (1, 'admin', 'Administrator') ON CONFLICT DO NOTHING");
            // The type is deleted just above and reinserted here, so its settings are fixed
            // whatever earlier runs left behind.
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID, NOGENERATIONTYPE) VALUES (1441, 'BG', 'Beam gaiting', -1, 1, 1, 1)");
            // The value under BeamGaitingBeamGaitingDate is read back from the BEAMGAITINGDATE
            // column, and -1 is passed for both beam lots.
            string json = "{\"BeamGaitingId\":0,\"OUId\":1,\"BizTransactionTypeId\":1441,\"WorkCenterId\":7,\"MachineId\":8,\"BeamGaitingNumber\":\"BG-1\","
                + "\"BeamGaitingBeamGaitingDate\":\"2026-05-01T00:00:00\",\"UpperBeamLotId\":-1,\"LowerBeamLotId\":-1,\"BeamGaitingSpeed\":420,\"BeamGaitingWarpMeters\":1500,\"BeamGaitingPickPerInch\":56}";

            // The job returns the new row's id as a boxed int, and the expected row string starts
            // with that id.
            int id = (int)Program.Run("BeamGaitingBLL", "Save", new[] { json }, TestDatabase.Login());

            // The expected string follows the SELECT order: id, number, date, type, work centre 7,
            // machine 8, speed 420, warp meters 1500, picks 56 and creator 1.
            Assert.Equal(new[] { id + " BG-1 2026-05-01 1441 7 8 420 1500 56 1" },
                TestDatabase.Rows("SELECT BEAMGAITINGID, BEAMGAITINGNUMBER, TO_CHAR(BEAMGAITINGDATE, 'YYYY-MM-DD'), BIZTRANSACTIONTYPEID, WORKCENTERID, MACHINEID, SPEED, WARPMETERS, PICKPERINCH, CREATEDBYID FROM TBEAMGAITING"));
        }

        [Fact]
        public void SelectListHoldsOnlyTheDocumentsOfTheCriteria()
        {
            TestDatabase.Execute("DELETE FROM TBEAMGAITING");
            TestDatabase.Execute("INSERT INTO TBEAMGAITING (BEAMGAITINGID, BEAMGAITINGNUMBER) VALUES (1, 'A/1'), (2, 'A/2'), (3, 'A/3')");
            // NotEqualTo on Number against A/2 should keep the other two of the three rows just
            // inserted.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Number\",\"FieldValue\":\"A/2\",\"OperationType\":\"NotEqualTo\"}]}]}";

            string json = (string)Program.Run("BeamGaitingBLL", "GetSelectListBeamGaiting", new[] { criteria }, TestDatabase.Login());

            List<BeamGaitingPicklistDTO> documents = JsonConvert.DeserializeObject<List<BeamGaitingPicklistDTO>>(json);
            Assert.Equal(new[] { "1 A/1", "3 A/3" }, documents.OrderBy(d => d.Id).Select(d => d.Id + " " + d.Number));
        }
            /// <summary>
        /// Three loadings of beams on looms: two on work centre 1452 (one still running, one updated),
        /// one on another work centre.
        /// </summary>
        private static void WriteBeamsLoadedOnTwoWorkCentres()
        {
            // Loadings are deleted before the lots, indent line, indent, item, machine and work
            // centres they refer to, and the inserts below run in the reverse order.
            TestDatabase.Execute("DELETE FROM TBEAMGAITING WHERE BEAMGAITINGID IN (11, 12, 13)");
            TestDatabase.Execute("DELETE FROM TLOT WHERE LOTID IN (1456, 1457)");
            TestDatabase.Execute("DELETE FROM TINDENTDETAIL WHERE INDENTDETAILID = 1455");
            TestDatabase.Execute("DELETE FROM TINDENT WHERE INDENTID = 1454");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 1458");
            TestDatabase.Execute("DELETE FROM MMACHINE WHERE MACHINEID = 1459");
            TestDatabase.Execute("DELETE FROM MWORKCENTER WHERE WORKCENTERID IN (1452, 1453)");
            TestDatabase.Execute("INSERT INTO MORGANIZATIONUNIT (OUID, ORGANIZATIONUNITCODE, ORGANIZATIONUNITNAME) VALUES (1, 'OU1', 'Main') ON CONFLICT (OUID) DO NOTHING");
            TestDatabase.Execute("INSERT INTO MWORKCENTER (WORKCENTERID, WORKCENTERCODE, WORKCENTERNAME) VALUES (1452, 'WV1', 'Weaving 1'), (1453, 'WV2', 'Weaving 2')");
            TestDatabase.Execute("INSERT INTO MMACHINE (MACHINEID, MACHINECODE, MACHINENAME) VALUES (1459, 'L1', 'Loom 1')");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (1458, 'POPLIN', 'Poplin')");
            TestDatabase.Execute("INSERT INTO TINDENT (INDENTID, INDENTNUMBER) VALUES (1454, 'WO-W1')");
            TestDatabase.Execute("INSERT INTO TINDENTDETAIL (INDENTDETAILID, INDENTID, ITEMID) VALUES (1455, 1454, 1458)");
            TestDatabase.Execute("INSERT INTO TLOT (LOTID, LOTNUMBER) VALUES (1456, 'UB-1'), (1457, 'LB-1')");
            // Loadings 11 and 12 sit on work centre 1452 with UPDATETYPE 0 and 1; loading 13 sits
            // on 1453, so a filter on 1452 must drop it.
            TestDatabase.Execute("INSERT INTO TBEAMGAITING (BEAMGAITINGID, BEAMGAITINGNUMBER, OUID, BIZTRANSACTIONTYPEID, WORKCENTERID, MACHINEID, INDENTDETAILID, UPPERBEAMLOTID, LOWERBEAMLOTID, UPDATETYPE) VALUES "
                + "(11, 'BG/11', 1, 1441, 1452, 1459, 1455, 1456, 1457, 0), (12, 'BG/12', 1, 1441, 1452, 1459, 1455, 1456, 1457, 1), (13, 'BG/13', 1, 1441, 1453, 1459, 1455, 1456, 1457, 0)");
        }

        [Fact]
        public void GetBeamListForWorkCenterGivesTheBeamsLoadedOnTheWorkCentre()
        {
            WriteBeamsLoadedOnTwoWorkCentres();

            string json = (string)Program.Run("BeamGaitingBLL", "GetBeamListForWorkCenter", new[] { "1452" }, TestDatabase.Login());

            // Each expected string joins the loading number with the machine code, indent number
            // and item name, which the job reaches through the machine and the indent line.
            Assert.Equal(new[] { "BG/11 L1 WO-W1 Poplin", "BG/12 L1 WO-W1 Poplin" }, Newtonsoft.Json.Linq.JArray.Parse(json).Select(b => b["BeamGaitingNumber"] + " " + b["MachineCode"] + " " + b["IndentDetailIndentIndentNumber"] + " " + b["IndentDetailItemName"]).OrderBy(b => b));
        }

        [Fact]
        public void GetBeamListForRunOutGivesTheBeamsStillRunningOnTheWorkCentre()
        {
            WriteBeamsLoadedOnTwoWorkCentres();

            string json = (string)Program.Run("BeamGaitingBLL", "GetBeamListForRunOut", new[] { "1452" }, TestDatabase.Login());

            // Only loading 11 is expected: 12 shares the work centre but has UPDATETYPE 1, and 13
            // is on the other work centre.
            Assert.Equal(new[] { "BG/11" }, Newtonsoft.Json.Linq.JArray.Parse(json).Select(b => (string)b["BeamGaitingNumber"]));
        }

        [Fact]
        public void GetBeamListForRunOutGivesTheMetersWovenOnTheLoadingSoFar()
        {
            WriteBeamsLoadedOnTwoWorkCentres();
            // Two weaving lines on loading 11, of 120 and 80 meters.
            TestDatabase.Execute("DELETE FROM TWEAVINGDETAIL WHERE WEAVINGDETAILID IN (1460, 1461)");
            TestDatabase.Execute("INSERT INTO TWEAVINGDETAIL (WEAVINGDETAILID, WEAVINGID, SLNO, BEAMGAITINGID, CALCULATEDMETERS) VALUES (1460, 1, 1, 11, 120), (1461, 1, 2, 11, 80)");

            string json = (string)Program.Run("BeamGaitingBLL", "GetBeamListForRunOut", new[] { "1452" }, TestDatabase.Login());

            // CalcMeters is expected to be the sum of the loading's weaving lines, 120 + 80 = 200,
            // and loading 12 still does not appear.
            Assert.Equal(new[] { "BG/11 200" }, Newtonsoft.Json.Linq.JArray.Parse(json).Select(b => b["BeamGaitingNumber"] + " " + (double)b["CalcMeters"]));
        }
    }
}
