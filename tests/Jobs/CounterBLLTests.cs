/*
 * Checks CounterBLL's two counter lists. GetSelectListCounter filters counters by the ids in the
 * criteria. The CounterSelectList tests expect only counters whose operation has status 0 and
 * whose code or name matches the search text. Each test clears operations before counters and
 * inserts three counters fresh.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.Counter;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class CounterBLLTests
    {
        [Fact]
        public void SelectListHoldsOnlyTheCountersOfTheGivenIds()
        {
            // Operations point at counter ids, so they are removed first.
            TestDatabase.Execute("DELETE FROM TCOUNTEROPERATION");
            TestDatabase.Execute("DELETE FROM MCOUNTER");
            TestDatabase.Execute("INSERT INTO MCOUNTER (COUNTERID, COUNTERCODE, COUNTERNAME) VALUES (1, 'C1', 'Front desk'), (2, 'C2', 'Back desk'), (3, 'C3', 'Kiosk')");
            // The In operation takes the ids as one comma-separated value.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Id\",\"FieldValue\":\"2,3\",\"OperationType\":\"In\"}]}]}";

            string json = (string)Program.Run("CounterBLL", "GetSelectListCounter", new[] { criteria }, TestDatabase.Login());

            List<CounterPicklistDTO> counters = JsonConvert.DeserializeObject<List<CounterPicklistDTO>>(json);
            // Sorted by id because the call's order is not asserted.
            Assert.Equal(new[] { "2 C2 Back desk", "3 C3 Kiosk" }, counters.OrderBy(c => c.Id).Select(c => c.Id + " " + c.Code + " " + c.Name));
        }

        [Fact]
        public void CounterSelectListHoldsOnlyOpenCountersMatchingTheSearch()
        {
            TestDatabase.Execute("DELETE FROM TCOUNTEROPERATION");
            TestDatabase.Execute("DELETE FROM MCOUNTER");
            TestDatabase.Execute("INSERT INTO MCOUNTER (COUNTERID, COUNTERCODE, COUNTERNAME) VALUES (1, 'DESK1', 'Front desk'), (2, 'DESK2', 'Back desk'), (3, 'KIOSK', 'Kiosk')");
            // Counters 1 and 3 have status 0, and counter 2 has status 1.
            TestDatabase.Execute("INSERT INTO TCOUNTEROPERATION (COUNTEROPERATIONID, COUNTERID, COUNTERSTATUS) VALUES (1, 1, 0), (2, 2, 1), (3, 3, 0)");
            // No OperationType is given; the same search text goes to both Code and Name.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Code\",\"FieldValue\":\"DESK\"},{\"FieldName\":\"Name\",\"FieldValue\":\"DESK\"}]}]}";

            string json = (string)Program.Run("CounterBLL", "CounterSelectList", new[] { criteria }, TestDatabase.Login());

            List<CounterDTO> counters = JsonConvert.DeserializeObject<List<CounterDTO>>(json);
            // DESK2 is left out by its status 1, and KIOSK because it does not match DESK.
            Assert.Equal(new[] { "1 DESK1 Front desk" }, counters.Select(c => c.CounterId + " " + c.CounterCode + " " + c.CounterName));
        }

        [Fact]
        public void CounterSelectListSearchedByCodeAloneHoldsOnlyOpenCountersOfTheCode()
        {
            TestDatabase.Execute("DELETE FROM TCOUNTEROPERATION");
            TestDatabase.Execute("DELETE FROM MCOUNTER");
            TestDatabase.Execute("INSERT INTO MCOUNTER (COUNTERID, COUNTERCODE, COUNTERNAME) VALUES (1, 'DESK1', 'Front desk'), (2, 'DESK2', 'Back desk'), (3, 'KIOSK', 'Kiosk')");
            TestDatabase.Execute("INSERT INTO TCOUNTEROPERATION (COUNTEROPERATIONID, COUNTERID, COUNTERSTATUS) VALUES (1, 1, 0), (2, 2, 1), (3, 3, 0)");
            // With Code alone, the result is the same as with both fields.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Code\",\"FieldValue\":\"DESK\"}]}]}";

            string json = (string)Program.Run("CounterBLL", "CounterSelectList", new[] { criteria }, TestDatabase.Login());

            List<CounterDTO> counters = JsonConvert.DeserializeObject<List<CounterDTO>>(json);
            Assert.Equal(new[] { "1 DESK1 Front desk" }, counters.Select(c => c.CounterId + " " + c.CounterCode + " " + c.CounterName));
        }
    }
}
