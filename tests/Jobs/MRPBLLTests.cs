/*
 * Checks that the MRP pick list, called through Program.Run with a JSON criteria string, applies a
 * GreaterThan filter on Id. Of the two seeded rows, only id 2 passes a threshold of 1.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.MRP;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class MRPBLLTests
    {
        [Fact]
        public void SelectListHoldsOnlyTheMRPsAfterTheGivenId()
        {
            TestDatabase.Execute("DELETE FROM MMRP");
            TestDatabase.Execute("INSERT INTO MMRP (MRPID, MRPCODE, MRPNAME) VALUES (1, 'WK', 'Weekly run'), (2, 'MN', 'Monthly run')");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Id\",\"FieldValue\":\"1\",\"OperationType\":\"GreaterThan\"}]}]}";

            string json = (string)Program.Run("MRPBLL", "GetSelectListMRP", new[] { criteria }, TestDatabase.Login());

            List<MRPPicklistDTO> mrps = JsonConvert.DeserializeObject<List<MRPPicklistDTO>>(json);
            // No ordering is applied because exactly one row is expected.
            Assert.Equal(new[] { "2 MN Monthly run" }, mrps.Select(m => m.Id + " " + m.Code + " " + m.Name));
        }
    }
}
