/*
 * Seeds three lot types, runs GetSelectListLotType of LotTypeBLL through Program.Run with a
 * criteria JSON filtering Id EqualTo 2, and expects the JSON list to hold only that row.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.LotType;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class LotTypeBLLTests
    {
        [Fact]
        public void SelectListHoldsOnlyTheLotTypeOfTheCriteriaId()
        {
            // Emptying the table first leaves the three inserted rows as the only candidates, so a
            // filter that returned nothing or everything would fail the assert.
            TestDatabase.Execute("DELETE FROM MLOTTYPE");
            TestDatabase.Execute("INSERT INTO MLOTTYPE (LOTTYPEID, LOTTYPENAME) VALUES (1, 'Dye lot'), (2, 'Roll'), (3, 'Bale')");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Id\",\"FieldValue\":\"2\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("LotTypeBLL", "GetSelectListLotType", new[] { criteria }, TestDatabase.Login());

            List<LotTypePicklistDTO> lotTypes = JsonConvert.DeserializeObject<List<LotTypePicklistDTO>>(json);
            Assert.Equal(new[] { "2 Roll" }, lotTypes.Select(l => l.Id + " " + l.Name));
        }
    }
}
