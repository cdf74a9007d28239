using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.Label;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class LabelBLLTests
    {
        public LabelBLLTests()
        {
            TestDatabase.Execute("DELETE FROM MLABELNEEDLE");
            TestDatabase.Execute("DELETE FROM MLABEL");
            TestDatabase.Execute("INSERT INTO MLABEL (LABELID, LABELCODE, LABELNAME, DESIGNNO) VALUES (1, 'L-01', 'Woven', 'D-01'), (2, 'L-02', 'Printed', 'D-02')");
        }

        [Fact]
        public void SelectListHoldsOnlyTheLabelsOfTheCriteria()
        {
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Code\",\"FieldValue\":\"L-02\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("LabelBLL", "GetSelectListLabel", new[] { criteria }, TestDatabase.Login());

            List<LabelPicklistDTO> labels = JsonConvert.DeserializeObject<List<LabelPicklistDTO>>(json);
            Assert.Equal(new[] { "2 L-02 Printed" }, labels.Select(l => l.Id + " " + l.Code + " " + l.Name));
        }

        [Fact]
        public void GetReturnsTheLabelWithItsHighestNeedleNumber()
        {
            TestDatabase.Execute("INSERT INTO MLABELNEEDLE (LABELNEEDLEID, LABELID, NEEDLENUMBER) VALUES (1, 1, 3), (2, 1, 7), (3, 2, 9)");

            string json = (string)Program.Run("LabelBLL", "GetLabel", new[] { "1" }, TestDatabase.Login());

            LabelDTO label = JsonConvert.DeserializeObject<LabelDTO>(json);
            Assert.Equal("1 L-01 Woven D-01 7", label.LabelId + " " + label.LabelCode + " " + label.LabelName + " " + label.LabelDesignNo + " " + label.NeedleNumber);
        }

        [Fact]
        public void CodeNumbersOfAPartyComeNewestLabelFirst()
        {
            TestDatabase.Execute("INSERT INTO MLABEL (LABELID, CODENO, PARTYID) VALUES (3, 'C-3', 20), (4, 'C-4', 21), (5, 'C-5', 20)");

            string json = (string)Program.Run("LabelBLL", "GetCodeNoBasedOnParty", new[] { "20" }, TestDatabase.Login());

            List<LabelDTO> labels = JsonConvert.DeserializeObject<List<LabelDTO>>(json);
            Assert.Equal(new[] { "C-5", "C-3" }, labels.Select(l => l.LastCodeNo));
        }
    }
}
