using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.TExcise;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class TExciseBLLTests
    {
        [Fact]
        public void SelectListHoldsOnlyTheDocumentsOfTheCriteria()
        {
            TestDatabase.Execute("DELETE FROM TEXCISE");
            TestDatabase.Execute("INSERT INTO TEXCISE (EXCISEID, EXCISENUMBER) VALUES (1, 'A/1'), (2, 'A/2'), (3, 'A/3')");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ExciseNumber\",\"FieldValue\":\"A/2\",\"OperationType\":\"NotEqualTo\"}]}]}";

            string json = (string)Program.Run("TExciseBLL", "GetSelectListTExcise", new[] { "0", "0", criteria }, TestDatabase.Login());

            List<TExcisePicklistDTO> documents = JsonConvert.DeserializeObject<List<TExcisePicklistDTO>>(json);
            Assert.Equal(new[] { "1 A/1", "3 A/3" }, documents.OrderBy(d => d.Id).Select(d => d.Id + " " + d.ExciseNumber));
        }
    }
}
