/*
 * Exercises the excise-register business layer against a test database through Program.Run. The
 * constructor runs before each test: it empties the register and register-line tables and seeds
 * two units and one period. The Login helper points the login at unit 771 and period 773, which
 * the select-list and detail tests rely on to leave out lines of unit 772. Tests cover the
 * criteria select list, saving a new register with its lines, and reading a register's lines with
 * the unit and period codes joined in.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.Excise;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class ExciseBLLTests
    {
        public ExciseBLLTests()
        {
            TestDatabase.Execute("DELETE FROM MEXCISEREGISTERDETAIL");
            TestDatabase.Execute("DELETE FROM MEXCISEREGISTER");
            // The units and the period are deleted before being inserted again, so their fixed IDs
            // never collide with rows left by an earlier run.
            TestDatabase.Execute("DELETE FROM MORGANIZATIONUNIT WHERE OUID IN (771, 772)");
            TestDatabase.Execute("DELETE FROM MPERIOD WHERE PERIODID = 773");
            TestDatabase.Execute("INSERT INTO MORGANIZATIONUNIT (OUID, ORGANIZATIONUNITCODE) VALUES (771, 'PLANT1'), (772, 'PLANT2')");
            TestDatabase.Execute("INSERT INTO MPERIOD (PERIODID, PERIODCODE, FROMDATE, TODATE) VALUES (773, 'FY24', '2024-04-01', '2025-03-31')");
        }

        /// <summary>
        /// Starts from the shared test login and overrides only the working unit and period.
        /// </summary>
        static LoginDTO Login()
        {
            LoginDTO login = TestDatabase.Login();
            login.WorkOUId = 771;
            login.WorkPeriodId = 773;
            return login;
        }

        [Fact]
        public void SelectListHoldsTheRegistersOfTheUnitAndPeriodThatMatchTheCriteria()
        {
            // Register 1 has a line in unit 771 and register 2 only in unit 772. Register 3 is in
            // unit 771, but its name lacks RG1. Only register 1 meets both the Like criterion and
            // the login's unit and period.
            TestDatabase.Execute("INSERT INTO MEXCISEREGISTER (EXCISEREGISTERID, EXCISEREGISTERNAME) VALUES (1, 'RG1 plant'), (2, 'RG1 other plant'), (3, 'PLA')");
            TestDatabase.Execute("INSERT INTO MEXCISEREGISTERDETAIL (EXCISEREGISTERDETAILID, EXCISEREGISTERID, OUID, PERIODID) VALUES (11, 1, 771, 773), (21, 2, 772, 773), (31, 3, 771, 773)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Name\",\"FieldValue\":\"RG1\",\"OperationType\":\"Like\"}]}]}";

            string json = (string)Program.Run("ExciseBLL", "GetSelectListExcise", new[] { "-1", "-1", criteria }, Login());

            List<ExcisePicklistDTO> registers = JsonConvert.DeserializeObject<List<ExcisePicklistDTO>>(json);
            Assert.Equal(new[] { "1 RG1 plant" }, registers.Select(r => r.Id + " " + r.Name));
        }

        [Fact]
        public void SaveOfANewRegisterNumbersItAndItsLines()
        {
            // The second line gives no last number or page number, and the save stores both as 0.
            string json = "{\"ExciseId\":0,\"ExciseName\":\"RG23A\",\"PageType\":1,\"ExciseDetailArray\":["
                + "{\"OUId\":771,\"PeriodId\":773,\"ExciseDetailLastNumber\":40,\"ExciseDetailPageNo\":4},{\"OUId\":772,\"PeriodId\":773}]}";

            int id = (int)Program.Run("ExciseBLL", "SaveExcise", new[] { json }, Login());

            Assert.Equal(new[] { "RG23A 1" }, TestDatabase.Rows("SELECT EXCISEREGISTERNAME, PAGETYPE FROM MEXCISEREGISTER WHERE EXCISEREGISTERID = $1", id));
            // Line IDs follow the register's ID by one per line. Ordering by OUID keeps the lines
            // in the order they were sent.
            Assert.Equal(new[] { (id + 1) + " 771 773 40 4", (id + 2) + " 772 773 0 0" },
                TestDatabase.Rows("SELECT EXCISEREGISTERDETAILID, OUID, PERIODID, LASTNUMBER, PAGENO FROM MEXCISEREGISTERDETAIL WHERE EXCISEREGISTERID = $1 ORDER BY OUID", id));
        }

        [Fact]
        public void DetailsHoldOnlyTheLinesOfTheRegisterForTheUnitAndPeriod()
        {
            TestDatabase.Execute("INSERT INTO MEXCISEREGISTER (EXCISEREGISTERID, EXCISEREGISTERNAME) VALUES (1, 'RG1'), (2, 'PLA')");
            TestDatabase.Execute("INSERT INTO MEXCISEREGISTERDETAIL (EXCISEREGISTERDETAILID, EXCISEREGISTERID, OUID, PERIODID, LASTNUMBER, PAGENO) VALUES "
                + "(11, 1, 771, 773, 15, 2), (12, 1, 772, 773, 9, 1), (21, 2, 771, 773, 3, 1)");

            string json = (string)Program.Run("ExciseBLL", "GetExciseRegisterDetails", new[] { "1" }, Login());

            List<ExciseDetailDTO> lines = JsonConvert.DeserializeObject<List<ExciseDetailDTO>>(json);
            Assert.Equal(new[] { "11 1 771 PLANT1 773 FY24 15 2" },
                lines.Select(l => l.ExciseDetailId + " " + l.ExciseRegisterId + " " + l.OUId + " " + l.OUCode + " " + l.PeriodId + " " + l.PeriodCode + " " + l.ExciseDetailLastNumber + " " + l.ExciseDetailPageNo));
        }
    }
}
