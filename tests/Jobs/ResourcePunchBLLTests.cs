/*
 * Tests the resource punch methods by calling them by class and method name through Program.Run
 * against a seeded test database and checking the JSON, message or flag they return. The
 * constructor reseeds employees, work orders and punches under fixed ids before every test. Two
 * private helpers add the rows that only some tests need: machine and employee assignments on work
 * order details, and resource, item, machine, allocation and task links on chosen punches. Tests
 * compare joined strings of the returned fields, so the expected values carry every column being
 * checked.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Evrenia.MM.Tests
{
    /// <summary>
    /// xUnit builds a new instance for each fact, so the constructor below runs before every test
    /// and each test starts from the same seeded rows.
    /// </summary>
    public class ResourcePunchBLLTests
    {
        /// <summary>
        /// Two released work orders (WO-P1, WO-P2) and a planned one (WO-P3); employee 1434 punched on
        /// WO-P1 twice and on WO-P3, employee 1435 on WO-P2.
        /// </summary>
        public ResourcePunchBLLTests()
        {
            // Deletes come before inserts so the fixed ids never collide with rows left by an
            // earlier run; punches go first, then details, indents and employees they refer to.
            TestDatabase.Execute("DELETE FROM TRESOURCEPUNCH WHERE RESOURCEPUNCHID BETWEEN 1436 AND 1439 OR WORKORDERID IN (1431, 1432, 1433)");
            TestDatabase.Execute("DELETE FROM TINDENTDETAIL WHERE INDENTDETAILID IN (1441, 1442, 1443)");
            TestDatabase.Execute("DELETE FROM TINDENT WHERE INDENTID IN (1431, 1432, 1433)");
            TestDatabase.Execute("DELETE FROM MEMPLOYEE WHERE EMPLOYEEID IN (1434, 1435)");
            TestDatabase.Execute("INSERT INTO MEMPLOYEE (EMPLOYEEID, EMPLOYEECODE, EMPLOYEENAME) VALUES (1434, 'E1', 'Asha'), (1435, 'E2', 'Ravi')");
            TestDatabase.Execute("INSERT INTO TINDENT (INDENTID, INDENTNUMBER, INDENTDATE) VALUES (1431, 'WO-P1', '2026-05-01'), (1432, 'WO-P2', '2026-05-01'), (1433, 'WO-P3', '2026-05-01')");
            TestDatabase.Execute("INSERT INTO TINDENTDETAIL (INDENTDETAILID, INDENTID, RELEASESTATUS) VALUES (1441, 1431, 3), (1442, 1432, 6), (1443, 1433, 0)");
            // Punch 1437 is the only one with status 1 and a quantity (40); the rest are status 0
            // with quantity 0, and 1439 falls on the following day.
            TestDatabase.Execute("INSERT INTO TRESOURCEPUNCH (RESOURCEPUNCHID, EMPLOYEEID, WORKORDERID, TASKID, PUNCHDATETIME, STATUS, QUANTITY) VALUES "
                + "(1436, 1434, 1431, 1, '2026-05-01 08:00', 0, 0), (1437, 1434, 1431, 1, '2026-05-01 12:00', 1, 40), (1438, 1435, 1432, 1, '2026-05-01 08:00', 0, 0), (1439, 1434, 1433, 1, '2026-05-02 08:00', 0, 0)");
        }

        [Fact]
        public void GetResourcePunchOnWorkOrderGivesThePunchesOfTheWorkOrder()
        {
            // Program.Run takes the class name, the method name, the arguments as strings and a
            // login, and returns an object that this method fills with JSON text.
            string json = (string)Program.Run("ResourcePunchBLL", "GetResourcePunchOnWorkOrder", new[] { "1431" }, TestDatabase.Login());

            // Rows are flattened to "id code indent status quantity" strings and sorted, so the
            // order of the returned rows does not matter; the cast to double makes 40 print as 40
            // whatever numeric form the JSON uses.
            Assert.Equal(new[] { "1436 E1 WO-P1 0 0", "1437 E1 WO-P1 1 40" }, JArray.Parse(json).Select(p => p["ResourcePunchId"] + " " + p["EmployeeCode"] + " " + p["WorkOrderIndentNumber"] + " " + p["ResourcePunchStatus"] + " " + (double)p["ResourcePunchQuantity"]).OrderBy(p => p));
        }

        [Fact]
        public void ResourcePunchEmployeeStatusGivesTheReleasedWorkOrdersTheEmployeePunchedOn()
        {
            // Employee 1434 punched on 1431 and 1433, but only 1431 is expected because detail
            // 1443 of work order 1433 has release status 0.
            string json = (string)Program.Run("ResourcePunchBLL", "ResourcePunchEmployeeStatus", new[] { "{\"EmployeeId\":1434}" }, TestDatabase.Login());

            Assert.Equal(new[] { "1431 WO-P1" }, JArray.Parse(json).Select(w => w["IndentId"] + " " + w["IndentNumber"]));
        }
            [Fact]
        public void SaveResourcePunchStoresAStartPunchUnderANewNumber()
        {
            TestDatabase.Execute("DELETE FROM TRESOURCEPUNCH WHERE REMARKS = 'start of shift'");

            // Id 0 asks for a new punch; the assertions below check that the stored row got a
            // nonzero id.
            string message = (string)Program.Run("ResourcePunchBLL", "SaveResourcePunch", new[] { "[{\"ResourcePunchId\":0,\"EmployeeId\":1435,\"ResourceId\":-1,\"MachineId\":-1,\"WorkOrderId\":1432,\"AllocationId\":-1,\"ResourcePunchTaskId\":2,\"ResourcePunchStatus\":0,\"ResourcePunchRemarks\":\"start of shift\"}]" }, TestDatabase.Login());

            // An empty message is this method's result when the save succeeds.
            Assert.Equal("", message);
            List<string> punches = TestDatabase.Rows("SELECT RESOURCEPUNCHID, EMPLOYEEID, WORKORDERID, TASKID, STATUS FROM TRESOURCEPUNCH WHERE REMARKS = 'start of shift'");
            // Drops the generated id, the first column, so "N 1435 1432 2 0" compares as "1435
            // 1432 2 0" whatever N is.
            Assert.Equal(new[] { "1435 1432 2 0" }, punches.Select(p => p.Substring(p.IndexOf(' ') + 1)));
            Assert.NotEqual("0", punches[0].Split(' ')[0]);
        }

        [Fact]
        public void SaveResourcePunchRefusesAPunchWithoutRemarks()
        {
            // The payload carries no ResourcePunchRemarks. ThrowsAny accepts any exception type,
            // and ToString includes inner exception messages, so the text is found even if
            // Program.Run wraps the error.
            System.Exception error = Assert.ThrowsAny<System.Exception>(() => Program.Run("ResourcePunchBLL", "SaveResourcePunch", new[] { "[{\"ResourcePunchId\":0,\"EmployeeId\":1435,\"WorkOrderId\":1432,\"ResourcePunchStatus\":0}]" }, TestDatabase.Login()));

            Assert.Contains("Remarks is going null", error.ToString());
        }
            [Fact]
        public void ResourcePunchNewSaveStoresAStartPunchUnderANewNumber()
        {
            TestDatabase.Execute("DELETE FROM TRESOURCEPUNCH WHERE REMARKS = 'start of task'");

            // Same payload shape as SaveResourcePunch, but this method returns a bool rather than
            // a message.
            bool saved = (bool)Program.Run("ResourcePunchBLL", "ResourcePunchNewSave", new[] { "[{\"ResourcePunchId\":0,\"EmployeeId\":1434,\"ResourceId\":-1,\"MachineId\":-1,\"WorkOrderId\":1431,\"AllocationId\":-1,\"ResourcePunchTaskId\":3,\"ResourcePunchStatus\":0,\"ResourcePunchRemarks\":\"start of task\"}]" }, TestDatabase.Login());

            Assert.True(saved);
            List<string> punches = TestDatabase.Rows("SELECT RESOURCEPUNCHID, EMPLOYEEID, WORKORDERID, TASKID, STATUS FROM TRESOURCEPUNCH WHERE REMARKS = 'start of task'");
            Assert.Equal(new[] { "1434 1431 3 0" }, punches.Select(p => p.Substring(p.IndexOf(' ') + 1)));
            Assert.NotEqual("0", punches[0].Split(' ')[0]);
        }

        /// <summary>
        /// Links machine M1 and employee 1434 to detail 1441 (WO-P1), and M2 and employee 1435 to
        /// detail 1442 (WO-P2), one resource row each.
        /// </summary>
        private static void WriteTheResourcesOfTheWorkOrders()
        {
            TestDatabase.Execute("DELETE FROM TINDENTRESOURCE WHERE INDENTRESOURCEID IN (1446, 1447)");
            TestDatabase.Execute("DELETE FROM MMACHINE WHERE MACHINEID IN (1444, 1445)");
            TestDatabase.Execute("INSERT INTO MMACHINE (MACHINEID, MACHINECODE, MACHINENAME) VALUES (1444, 'M1', 'Loom 1'), (1445, 'M2', 'Loom 2')");
            TestDatabase.Execute("INSERT INTO TINDENTRESOURCE (INDENTRESOURCEID, INDENTDETAILID, SLNO, MACHINEID, EMPLOYEEID) VALUES (1446, 1441, 1, 1444, 1434), (1447, 1442, 1, 1445, 1435)");
        }

        [Fact]
        public void MachinePicklistGivesTheMachinesOfTheWorkOrder()
        {
            WriteTheResourcesOfTheWorkOrders();

            // The WorkOrder criterion holds a detail id, not an indent id: 1441 reaches resource
            // row 1446 and so only machine 1444.
            string json = (string)Program.Run("ResourcePunchBLL", "MachinePicklist", new[] { "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"WorkOrder\",\"FieldValue\":\"1441\",\"OperationType\":\"EqualTo\"}]}]}" }, TestDatabase.Login());

            Assert.Equal(new[] { "1444 M1 Loom 1" }, JArray.Parse(json).Select(m => m["Id"] + " " + m["Code"] + " " + m["Name"]));
        }

        [Fact]
        public void EmployeePicklistGivesTheEmployeesOfTheWorkOrder()
        {
            WriteTheResourcesOfTheWorkOrders();

            // Detail 1442 reaches resource row 1447, so only employee 1435 comes back.
            string json = (string)Program.Run("ResourcePunchBLL", "EmployeePicklist", new[] { "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"WorkOrder\",\"FieldValue\":\"1442\",\"OperationType\":\"EqualTo\"}]}]}" }, TestDatabase.Login());

            Assert.Equal(new[] { "1435 E2 Ravi" }, JArray.Parse(json).Select(e => e["Id"] + " " + e["Code"] + " " + e["Name"]));
        }
        /// <summary>
        /// Resource R1 (item LOOM, type MAC), machine M1, allocation Running and task T-1 given to the
        /// punches named.
        /// </summary>
        private static void WriteTheResourcesOfThePunches(string PunchIds)
        {
            // Machine 1444 is also written by the other helper; deleting it here first lets both
            // helpers run in either order without a duplicate key.
            TestDatabase.Execute("DELETE FROM MRESOURCE WHERE RESOURCEID = 1448");
            TestDatabase.Execute("DELETE FROM MRESOURCETYPE WHERE RESOURCETYPEID = 1449");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 1450");
            TestDatabase.Execute("DELETE FROM MMACHINE WHERE MACHINEID = 1444");
            TestDatabase.Execute("DELETE FROM MALLOCATION WHERE ALLOCATIONID = 1451");
            TestDatabase.Execute("DELETE FROM TTASK WHERE TASKID = 1452");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (1450, 'LOOM', 'Loom hours')");
            TestDatabase.Execute("INSERT INTO MRESOURCETYPE (RESOURCETYPEID, RESOURCETYPECODE, RESOURCETYPENAME) VALUES (1449, 'MAC', 'Machine')");
            TestDatabase.Execute("INSERT INTO MRESOURCE (RESOURCEID, RESOURCECODE, RESOURCENAME, RESOURCETYPEID, ITEMID) VALUES (1448, 'R1', 'Loom one', 1449, 1450)");
            TestDatabase.Execute("INSERT INTO MMACHINE (MACHINEID, MACHINECODE, MACHINENAME) VALUES (1444, 'M1', 'Loom 1')");
            TestDatabase.Execute("INSERT INTO MALLOCATION (ALLOCATIONID, ALLOCATIONNAME) VALUES (1451, 'Running')");
            TestDatabase.Execute("INSERT INTO TTASK (TASKID, TASKNUMBER, TASKDESCRIPTION) VALUES (1452, 'T-1', 'Weave')");
            // PunchIds is pasted into the IN list as given, so callers pass a comma-separated list
            // of ids.
            TestDatabase.Execute("UPDATE TRESOURCEPUNCH SET RESOURCEID = 1448, MACHINEID = 1444, ALLOCATIONID = 1451, TASKID = 1452 WHERE RESOURCEPUNCHID IN (" + PunchIds + ")");
        }

            [Fact]
        public void GetResourcePunchReportGivesThePunchesWithTheirResourceMachineEmployeeAndTask()
        {
            // Only punch 1437 gets the links, and exactly one row is expected back, so the
            // unlinked punches 1436, 1438 and 1439 do not appear in the report.
            WriteTheResourcesOfThePunches("1437");

            // The first two arguments are a zero-based row offset and a page size, as the paging
            // test shows; 0 and 10 cover every row here.
            string json = (string)Program.Run("ResourcePunchBLL", "GetResourcePunchReport", new[] { "0", "10", "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[]}]}" }, TestDatabase.Login());

            Assert.Equal(new[] { "WO-P1 1437 R1 LOOM MAC M1 E1 Running T-1" }, JArray.Parse(json).Select(p => p["IndentNumber"] + " " + p["ResourcePunchId"] + " " + p["ResourceCode"] + " " + p["ItemCode"] + " " + p["ResourceTypeCode"] + " " + p["MachineCode"] + " " + p["EmployeeCode"] + " " + p["AllocationName"] + " " + p["TaskNumber"]));
        }

        /// <summary>
        /// Punches 1436 and 1438 (08:00) and 1437 (12:00) of 1 May: the third row is 1437.
        /// </summary>
        [Fact]
        public void GetResourcePunchReportGivesTheAskedPageAndTheCountOfAllRows()
        {
            // Punch 1439 stays unlinked, so three rows match the report.
            WriteTheResourcesOfThePunches("1436, 1437, 1438");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[]}]}";

            // Offset 2 with page size 1 skips the two 08:00 punches and returns one row.
            string json = (string)Program.Run("ResourcePunchBLL", "GetResourcePunchReport", new[] { "2", "1", criteria }, TestDatabase.Login());
            // With a fourth argument of "true" the method returns the number of all matching rows
            // as a string, so the page size of 1 does not limit it and the result is 3.
            string count = (string)Program.Run("ResourcePunchBLL", "GetResourcePunchReport", new[] { "0", "1", criteria, "true" }, TestDatabase.Login());

            Assert.Equal(new[] { "1437" }, JArray.Parse(json).Select(p => (string)p["ResourcePunchId"]));
            Assert.Equal("3", count);
        }
    }
}
