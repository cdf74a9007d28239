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
            TestDatabase.Execute("DELETE FROM TBEAMGAITING");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 1441");
            TestDatabase.Execute("INSERT INTO MUSER (USERID, USERCODE, USERNAME) VALUES (1, 'admin', 'Administrator') ON CONFLICT DO NOTHING");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID, NOGENERATIONTYPE) VALUES (1441, 'BG', 'Beam gaiting', -1, 1, 1, 1)");
            string json = "{\"BeamGaitingId\":0,\"OUId\":1,\"BizTransactionTypeId\":1441,\"WorkCenterId\":7,\"MachineId\":8,\"BeamGaitingNumber\":\"BG-1\","
                + "\"BeamGaitingBeamGaitingDate\":\"2026-05-01T00:00:00\",\"UpperBeamLotId\":-1,\"LowerBeamLotId\":-1,\"BeamGaitingSpeed\":420,\"BeamGaitingWarpMeters\":1500,\"BeamGaitingPickPerInch\":56}";

            int id = (int)Program.Run("BeamGaitingBLL", "Save", new[] { json }, TestDatabase.Login());

            Assert.Equal(new[] { id + " BG-1 2026-05-01 1441 7 8 420 1500 56 1" },
                TestDatabase.Rows("SELECT BEAMGAITINGID, BEAMGAITINGNUMBER, TO_CHAR(BEAMGAITINGDATE, 'YYYY-MM-DD'), BIZTRANSACTIONTYPEID, WORKCENTERID, MACHINEID, SPEED, WARPMETERS, PICKPERINCH, CREATEDBYID FROM TBEAMGAITING"));
        }

        [Fact]
        public void SelectListHoldsOnlyTheDocumentsOfTheCriteria()
        {
            TestDatabase.Execute("DELETE FROM TBEAMGAITING");
            TestDatabase.Execute("INSERT INTO TBEAMGAITING (BEAMGAITINGID, BEAMGAITINGNUMBER) VALUES (1, 'A/1'), (2, 'A/2'), (3, 'A/3')");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Number\",\"FieldValue\":\"A/2\",\"OperationType\":\"NotEqualTo\"}]}]}";

            string json = (string)Program.Run("BeamGaitingBLL", "GetSelectListBeamGaiting", new[] { criteria }, TestDatabase.Login());

            List<BeamGaitingPicklistDTO> documents = JsonConvert.DeserializeObject<List<BeamGaitingPicklistDTO>>(json);
            Assert.Equal(new[] { "1 A/1", "3 A/3" }, documents.OrderBy(d => d.Id).Select(d => d.Id + " " + d.Number));
        }
    }
}
