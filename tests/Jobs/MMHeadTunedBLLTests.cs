using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.MMHead;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class MMHeadTunedBLLTests
    {
        public MMHeadTunedBLLTests()
        {
            MMHeadTestData.SetUp();
            MMHeadTestData.TwoDocuments();
        }

        [Fact]
        public void ContractPicklistGivesTheLinesOfTheItemWithTheirPartyAndRevision()
        {
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ItemId\",\"FieldValue\":\"942\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("MMHeadTunedBLL", "ContractPicklist", new[] { "0", "10", criteria }, TestDatabase.Login());

            List<ContractPicklistDTO> rows = JsonConvert.DeserializeObject<List<ContractPicklistDTO>>(json);
            Assert.Equal(new[] { "SUP1 SUP1-HO GRN/00011 812 1", "SUP1 SUP1-HO ISS/00001 821 1" }, rows.Select(r => r.PartyCode + " " + r.PartyBranchCode + " " + r.DocumentNumber + " " + r.DocumentDetailId + " " + r.RevisionNo));
        }
    }
}
