/*
 * Checks the machine and machine-type picklists. Each test empties its table, inserts known rows
 * and calls the method by class and method name through Program.Run with one JSON criteria string
 * and the test login, then compares the returned JSON, read back as DTOs, as id-code-name text.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.Machine;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class MachineBLLTests
    {
        [Fact]
        public void GetSelectListMachineReturnsOnlyTheMachinesThatMatchTheCriteria()
        {
            TestDatabase.Execute("DELETE FROM MMACHINE");
            // The three codes are passed as the $1 to $3 parameters after the SQL; M2 is the row
            // the filter has to drop.
            TestDatabase.Execute("INSERT INTO MMACHINE (MACHINEID, MACHINECODE, MACHINENAME) VALUES (1, $1, 'Lathe'), (2, $2, 'Press'), (3, $3, 'Drill')", "M1", "M2", "M3");
            // For the In operation FieldValue is a comma-separated list, so M1,M3 must select
            // machines 1 and 3 only.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Code\",\"FieldValue\":\"M1,M3\",\"OperationType\":\"In\"}]}]}";

            string json = (string)Program.Run("MachineBLL", "GetSelectListMachine", new[] { criteria }, TestDatabase.Login());

            List<MachinePicklistDTO> rows = JsonConvert.DeserializeObject<List<MachinePicklistDTO>>(json);
            // Sorted by Id first, because Assert.Equal compares the two sequences in order.
            Assert.Equal(new[] { "1 M1 Lathe", "3 M3 Drill" }, rows.OrderBy(r => r.Id).Select(r => r.Id + " " + r.Code + " " + r.Name));
        }

        [Fact]
        public void GetSelectListMachineTypeReturnsOnlyTheMachineTypesThatMatchTheCriteria()
        {
            TestDatabase.Execute("DELETE FROM MMACHINETYPE");
            TestDatabase.Execute("INSERT INTO MMACHINETYPE (MACHINETYPEID, MACHINETYPECODE, MACHINETYPENAME) VALUES (1, $1, 'Cutting'), (2, $2, 'Forming')", "CUT", "FORM");
            // EqualTo against FORM must leave out CUT, so a single row with id 2 is expected.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Code\",\"FieldValue\":\"FORM\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("MachineBLL", "GetSelectListMachineType", new[] { criteria }, TestDatabase.Login());

            List<MachineTypePicklistDTO> rows = JsonConvert.DeserializeObject<List<MachineTypePicklistDTO>>(json);
            Assert.Equal(new[] { "2 FORM Forming" }, rows.Select(r => r.MachineTypePicklistId + " " + r.MachineTypePicklistCode + " " + r.MachineTypePicklistName));
        }
    }
}
