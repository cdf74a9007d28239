/*
 * Checks that the machine details for a production plan count the machines of one process and work
 * center by type. Machines of another process or work center are inserted beside them, and the
 * result is compared as type, count, capacities and lots per day.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.Machine;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class MachineTypeBLLTests
    {
        [Fact]
        public void MachineDetailsCountTheMachinesOfEachTypeOnlyOfTheProcessAndWorkCenter()
        {
            TestDatabase.Execute("DELETE FROM MMACHINE");
            TestDatabase.Execute("DELETE FROM MMACHINETYPE");
            TestDatabase.Execute("INSERT INTO MMACHINETYPE (MACHINETYPEID, MACHINETYPECODE, MACHINETYPENAME) VALUES (1, 'LOOM', 'Loom'), (2, 'CUT', 'Cutter')");
            // Machines 1 to 3 have process 10 and work center 20; machine 4 differs only in
            // process and machine 5 only in work center, so both must be left out.
            TestDatabase.Execute("INSERT INTO MMACHINE (MACHINEID, MACHINECODE, MACHINETYPEID, PROCESSID, WORKCENTERID, CAPACITY, MINCAPACITY, MAXCAPACITY, LOTPERDAY) VALUES "
                + "(1, 'L1', 1, 10, 20, 100, 50, 120, 2), (2, 'L2', 1, 10, 20, 100, 50, 120, 2), (3, 'C1', 2, 10, 20, 40, 10, 60, 4), "
                + "(4, 'L3', 1, 11, 20, 100, 50, 120, 2), (5, 'C2', 2, 10, 21, 40, 10, 60, 4)");

            string json = (string)Program.Run("MachineTypeBLL", "GetMachineDetailsForProductionPlan", new[] { "10", "20" }, TestDatabase.Login());

            List<MachineDetailDTO> details = JsonConvert.DeserializeObject<List<MachineDetailDTO>>(json);
            // Both loom rows carry 100/50/120 and the expected capacity is 100 rather than 200, so
            // capacities are not summed while x2 counts the machines.
            Assert.Equal(new[] { "1 LOOM Loom x2 100/50/120 2", "2 CUT Cutter x1 40/10/60 4" },
                details.OrderBy(d => d.MachineTypeId).Select(d => d.MachineTypeId + " " + d.MachineTypeCode + " " + d.MachineTypeName + " x" + d.MachineNoOfMachines
                    + " " + d.MachineCapacity + "/" + d.MachineMinCapacity + "/" + d.MachineMaxCapacity + " " + d.MachineLotPerDay));
        }
    }
}
