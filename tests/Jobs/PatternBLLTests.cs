using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.Pattern;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class PatternBLLTests
    {
        public PatternBLLTests()
        {
            TestDatabase.Execute("DELETE FROM MPATTERN");
        }

        [Fact]
        public void SelectListHoldsOnlyTheMatchingPatternsWithTheirParameterSets()
        {
            TestDatabase.Execute("INSERT INTO MPATTERN (PATTERNID, PATTERNCODE, PATTERNNAME, PARAMETERSETID, POURINGPARAMETERSETID) VALUES "
                + "(1, 'VH1', 'Valve housing', 11, 12), (2, 'PB1', 'Pump body', 11, 12), (3, 'VH2', 'Valve housing large', 13, 14)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Name\",\"FieldValue\":\"Valve\",\"OperationType\":\"Like\"}]}]}";

            string json = (string)Program.Run("PatternBLL", "GetSelectListPattern", new[] { criteria }, TestDatabase.Login());

            List<PatternPicklistDTO> patterns = JsonConvert.DeserializeObject<List<PatternPicklistDTO>>(json);
            Assert.Equal(new[] { "1 VH1 Valve housing 11 12", "3 VH2 Valve housing large 13 14" },
                patterns.OrderBy(p => p.Id).Select(p => p.Id + " " + p.Code + " " + p.Name + " " + p.ParameterSetId + " " + p.PouringParameterSetId));
        }

        [Fact]
        public void SaveOfANewPatternStoresIt()
        {
            string json = "{\"PatternId\":0,\"PatternCode\":\"VH1\",\"PatternName\":\"Valve housing\",\"PatternType\":1,\"ParameterSetId\":11,"
                + "\"PatternPouringWeight\":42.5,\"PatternRemarks\":\"Two cavities\",\"PatternDetailArray\":[]}";

            int id = (int)Program.Run("PatternBLL", "SavePattern", new[] { json }, TestDatabase.Login());

            Assert.Equal(new[] { id + " VH1 Valve housing 1 11 42.5 Two cavities" },
                TestDatabase.Rows("SELECT PATTERNID, PATTERNCODE, PATTERNNAME, PATTERNTYPE, PARAMETERSETID, POURINGWEIGHT, REMARKS FROM MPATTERN"));
        }

        [Fact]
        public void DeleteRemovesOnlyThePattern()
        {
            TestDatabase.Execute("INSERT INTO MPATTERN (PATTERNID, PATTERNCODE, PATTERNNAME) VALUES (1, 'VH1', 'Valve housing'), (2, 'PB1', 'Pump body')");

            bool deleted = (bool)Program.Run("PatternBLL", "DeletePattern", new[] { "1" }, TestDatabase.Login());

            Assert.True(deleted);
            Assert.Equal(new[] { "2" }, TestDatabase.Rows("SELECT PATTERNID FROM MPATTERN"));
        }
    }
}
