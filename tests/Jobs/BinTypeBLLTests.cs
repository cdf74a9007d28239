/*
 * Checks that the bin-type pick list applies an In filter given as a comma-separated list of
 * codes.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.BinType;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class BinTypeBLLTests
    {
        [Fact]
        public void GetSelectListBinTypeReturnsOnlyTheRowsThatMatchTheCriteria()
        {
            TestDatabase.Execute("DELETE FROM MBINTYPE");
            // The three codes are bound in order to the parameters $1 to $3.
            TestDatabase.Execute("INSERT INTO MBINTYPE (BINTYPEID, BINTYPECODE, BINTYPENAME) VALUES (1, $1, 'One'), (2, $2, 'Two'), (3, $3, 'Three')", "C1", "C2", "C3");
            // In splits C1,C3 on the comma, so only types 1 and 3 should come back.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Code\",\"FieldValue\":\"C1,C3\",\"OperationType\":\"In\"}]}]}";

            string json = (string)Program.Run("BinTypeBLL", "GetSelectListBinType", new[] { "-1", "-1", criteria }, TestDatabase.Login());

            List<BinTypePicklistDTO> rows = JsonConvert.DeserializeObject<List<BinTypePicklistDTO>>(json);
            Assert.Equal(new[] { "1 C1 One", "3 C3 Three" }, rows.OrderBy(r => r.Id).Select(r => r.Id + " " + r.Code + " " + r.Name));
        }
    }
}
