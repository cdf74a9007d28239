/*
 * Tests the process pick list and the lookup of the last process code. Each test empties MPROCESS
 * and writes its own rows before calling ProcessBLL through Program.Run.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.Process;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class ProcessBLLTests
    {
        [Fact]
        public void SelectListHoldsOnlyTheMatchingProcessesWithTheirRatesByName()
        {
            TestDatabase.Execute("DELETE FROM MPROCESS");
            TestDatabase.Execute("INSERT INTO MPROCESS (PROCESSID, PROCESSCODE, PROCESSNAME, RATETYPE, PROCESSCHARGES, RATEPER) VALUES "
                + "(1, 'WLD', 'Welding', 1, 12.5, 10), (2, 'CUT', 'Cutting', 2, 4, 1), (3, 'PNT', 'Painting', 0, 7, 100)");
            // Like on Name matches by substring: Cutting and Painting contain "ting", Welding does
            // not. The expected order, 2 then 3, is compared as written.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Name\",\"FieldValue\":\"ting\",\"OperationType\":\"Like\"}]}]}";

            string json = (string)Program.Run("ProcessBLL", "GetSelectListProcess", new[] { criteria }, TestDatabase.Login());

            List<ProcessPicklistDTO> processes = JsonConvert.DeserializeObject<List<ProcessPicklistDTO>>(json);
            // RateType, Charges and RatePer carry RATETYPE, PROCESSCHARGES and RATEPER. For
            // example, Cutting gives 2 4 1 and Painting gives 0 7 100.
            Assert.Equal(new[] { "2 CUT Cutting 2 4 1", "3 PNT Painting 0 7 100" },
                processes.Select(p => p.Id + " " + p.Code + " " + p.Name + " " + p.RateType + " " + p.Charges + " " + p.RatePer));
        }

        [Fact]
        public void LastProcessIsTheHighestCodeOfTheLatestCreated()
        {
            TestDatabase.Execute("DELETE FROM MPROCESS");
            TestDatabase.Execute("UPDATE MPROCESS SET PROCESSCODE = 'ZZZ', PROCESSNAME = 'None', CREATEDON = '2030-01-01' WHERE PROCESSID = -1");
            // P010 and P011 share the latest CREATEDON and P009 is older. The expected P011 is the
            // higher code of the two latest rows, not simply the highest code overall.
            TestDatabase.Execute("INSERT INTO MPROCESS (PROCESSID, PROCESSCODE, PROCESSNAME, CREATEDON) VALUES "
                + "(1, 'P009', 'Old', '2026-01-01'), (2, 'P010', 'New', '2026-02-01'), (3, 'P011', 'New too', '2026-02-01')");

            string code = (string)Program.Run("ProcessBLL", "LastProcessFromProcessMaster", new string[0], TestDatabase.Login());

            Assert.Equal("P011", code);
        }

        [Fact]
        public void LastProcessIsEmptyWithNoProcesses()
        {
            TestDatabase.Execute("DELETE FROM MPROCESS");

            string code = (string)Program.Run("ProcessBLL", "LastProcessFromProcessMaster", new string[0], TestDatabase.Login());

            // With no rows, the answer is an empty string, not null.
            Assert.Equal("", code);
        }
    }
}
