using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.Pack;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class PackNumberBLLTests
    {
        [Fact]
        public void SelectListHoldsOnlyThePacksOfTheLotWithTheirLotNumber()
        {
            TestDatabase.Execute("DELETE FROM TPACKNUMBER");
            TestDatabase.Execute("DELETE FROM TLOT");
            TestDatabase.Execute("INSERT INTO TLOT (LOTID, LOTNUMBER) VALUES (4, 'LOT-4'), (5, 'LOT-5')");
            TestDatabase.Execute("INSERT INTO TPACKNUMBER (PACKNUMBERID, PACKNUMBER, LOTID, GOODQUANTITY, STATUS) VALUES (1, 'P-1', 4, 12.5, 'OPEN'), (2, 'P-2', 5, 3, 'OPEN')");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"LotId\",\"FieldValue\":\"4\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("PackNumberBLL", "GetSelectListPackNumber", new[] { criteria }, TestDatabase.Login());

            List<PackNumberPicklistDTO> packs = JsonConvert.DeserializeObject<List<PackNumberPicklistDTO>>(json);
            Assert.Equal(new[] { "1 P-1 LOT-4 12.5 OPEN" }, packs.Select(p => p.PackNumberPicklistId + " " + p.PackNumberPicklistNumber + " " + p.LotNumber + " " + p.Quantity + " " + p.PackNumberStatus));
        }
    }
}
