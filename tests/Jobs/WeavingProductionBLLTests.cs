/*
 * Exercises two reads of WeavingProductionBLL: the pick list filtered by criteria, and the final
 * reading of a machine. The constructor empties the four weaving tables before each test, as xUnit
 * builds a new instance per test, so fixed ids can be inserted without clashing.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.WeavingProduction;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class WeavingProductionBLLTests
    {
        public WeavingProductionBLLTests()
        {
            TestDatabase.Execute("DELETE FROM TWEAVINGSTOPPAGE");
            TestDatabase.Execute("DELETE FROM TWEAVINGWORKER");
            TestDatabase.Execute("DELETE FROM TWEAVINGDETAIL");
            TestDatabase.Execute("DELETE FROM TWEAVINGPRODUCTION");
        }

        [Fact]
        public void GetSelectListWeavingProductionReturnsOnlyTheProductionsThatMatchTheCriteria()
        {
            // Only numbers carrying "WV-" should match, so X-2 should be dropped.
            TestDatabase.Execute("INSERT INTO TWEAVINGPRODUCTION (WEAVINGPRODUCTIONID, WEAVINGPRODUCTIONNUMBER, WEAVINGPRODUCTIONDATE) VALUES (1, 'WV-1', '2026-04-01'), (2, 'X-2', '2026-04-02'), (3, 'WV-3', '2026-04-03')");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Number\",\"FieldValue\":\"WV-\",\"OperationType\":\"Like\"}]}]}";

            string json = (string)Program.Run("WeavingProductionBLL", "GetSelectListWeavingProduction", new[] { criteria }, TestDatabase.Login());

            List<WeavingProductionPicklistDTO> rows = JsonConvert.DeserializeObject<List<WeavingProductionPicklistDTO>>(json);
            // Rows are sorted by id and the date formatted to the day, so the comparison depends
            // on neither the answer's order nor any time part.
            Assert.Equal(new[] { "1 WV-1 2026-04-01", "3 WV-3 2026-04-03" }, rows.OrderBy(r => r.Id).Select(r => r.Id + " " + r.Number + " " + r.Date.ToString("yyyy-MM-dd")));
        }

        [Fact]
        public void GetReadingForWeavingProductionReturnsTheHighestFinalReadingOfTheMachine()
        {
            // Machine 7 has readings of 1200 and 1850 on two productions; machine 8's 9900 is
            // higher but belongs to another machine.
            TestDatabase.Execute("INSERT INTO TWEAVINGDETAIL (WEAVINGDETAILID, WEAVINGID, SLNO, MACHINEID, FINALREADING) VALUES (1, 1, 1, 7, 1200), (2, 2, 1, 7, 1850), (3, 2, 2, 8, 9900)");

            // The single argument is the machine id.
            string json = (string)Program.Run("WeavingProductionBLL", "GetReadingForWeavingProduction", new[] { "7" }, TestDatabase.Login());

            List<WeavingReadingDTO> rows = JsonConvert.DeserializeObject<List<WeavingReadingDTO>>(json);
            // One reading, 1850: the highest of machine 7, not of the whole table.
            Assert.Equal(new[] { 1850d }, rows.Select(r => r.FinalReading));
        }
    }
}
