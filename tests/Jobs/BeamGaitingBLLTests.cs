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
