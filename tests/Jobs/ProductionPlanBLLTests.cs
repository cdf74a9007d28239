/*
 * Exercises ProductionPlanBLL through Program.Run, which takes a class name, a method name, string
 * arguments and a login, then checks either the JSON it returns, read back into the plan DTOs, or
 * the rows left in the test database. Each test rebuilds its data first. SetUp makes two plans of
 * transaction type 1351. PlanLines replaces their lines with branch, machine and duration data.
 * Machines must follow PlanLines, because it updates the machines PlanLines inserts, giving them a
 * type, a work centre and capacities. Results whose order the method does not fix are sorted
 * before comparing, and refusals arrive as a TargetInvocationException wrapping the BLL's own
 * error.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.ProductionPlan;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class ProductionPlanBLLTests
    {
        /// <summary>
        /// Plans PP/00001 (one line) and PP/00002 (one line) of transaction type 1351.
        /// </summary>
        private static void SetUp()
        {
            // Lines are cleared before the plans they point at, and every fixed-id row is deleted
            // before it is inserted, so the set-up can run again on whatever an earlier test left
            // behind.
            TestDatabase.Execute("DELETE FROM TPRODUCTIONPLANDETAIL");
            TestDatabase.Execute("DELETE FROM TPRODUCTIONPLAN");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 1351");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 1351");
            // The item and the transaction type are inserted before the plans and lines that refer
            // to their id 1351.
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (1351, 'FG', 'Finished good')");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (1351, 'PP', -1, 1, 1)");
            TestDatabase.Execute("INSERT INTO TPRODUCTIONPLAN (PRODUCTIONPLANID, PRODUCTIONPLANDATE, OUID, BIZTRANSACTIONTYPEID, PRODUCTIONPLANNUMBER, REFERENCENUMBER, PERIODID) VALUES "
                + "(913301, '2026-12-13', 1, 1351, 'PP/00001', 'R-1', 1), (913302, '2026-12-14', 1, 1351, 'PP/00002', 'R-2', 1)");
            TestDatabase.Execute("INSERT INTO TPRODUCTIONPLANDETAIL (PRODUCTIONPLANDETAILID, PRODUCTIONPLANID, SLNO, ITEMID, TOTALBATCHQUANTITY) VALUES (913311, 913301, 1, 1351, 20), (913321, 913302, 1, 1351, 30)");
        }

        /// <summary>
        /// Builds criteria JSON with one section holding a single EqualTo condition; Field and
        /// Value go into the text verbatim, so the tests pass only plain codes and ids.
        /// </summary>
        private static string Criteria(string Field, string Value)
        {
            return "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"" + Field + "\",\"FieldValue\":\"" + Value + "\",\"OperationType\":\"EqualTo\"}]}]}";
        }

        [Fact]
        public void GetSelectListProductionPlanGivesOnlyTheMatchingPlans()
        {
            SetUp();

            string json = (string)Program.Run("ProductionPlanBLL", "GetSelectListProductionPlan", new[] { Criteria("ProductionPlanNumber", "PP/00002") }, TestDatabase.Login());

            // Each plan is flattened into one string so that id, number, reference and date are
            // compared in a single assertion, and exactly one match is expected.
            Assert.Equal(new[] { "913302 PP/00002 R-2 2026-12-14" }, JsonConvert.DeserializeObject<List<ProductionPlanPicklistDTO>>(json)
                .Select(p => p.Id + " " + p.ProductionPlanNumber + " " + p.ReferenceNumber + " " + p.ProductionPlanDate.ToString("yyyy-MM-dd")));
        }

        [Fact]
        public void GetSelectListPlanDetailGivesOnlyTheMatchingPlans()
        {
            SetUp();

            // Only id and number are compared; PP/00002 must be filtered out.
            string json = (string)Program.Run("ProductionPlanBLL", "GetSelectListPlanDetail", new[] { Criteria("ProductionPlanNumber", "PP/00001") }, TestDatabase.Login());

            Assert.Equal(new[] { "913301 PP/00001" }, JsonConvert.DeserializeObject<List<ProductionPlanPicklistDTO>>(json).Select(p => p.Id + " " + p.ProductionPlanNumber));
        }

        /// <summary>
        /// Plan PP/00001's lines for branches PB1 (20 + 30) and PB2 (5) on machines M1 (2 + 3 hours)
        /// and M2 (4 hours) of process CUT.
        /// </summary>
        private static void PlanLines()
        {
            // Every line is removed, including those SetUp added, so afterwards plan 913302 has no
            // lines and plan 913301 has only the three below.
            TestDatabase.Execute("DELETE FROM TPRODUCTIONPLANDETAIL");
            TestDatabase.Execute("DELETE FROM MPARTYBRANCH WHERE PARTYBRANCHID IN (913351, 913352)");
            TestDatabase.Execute("DELETE FROM MMACHINE WHERE MACHINEID IN (913351, 913352)");
            TestDatabase.Execute("DELETE FROM MPROCESS WHERE PROCESSID = 913351");
            TestDatabase.Execute("INSERT INTO MPARTYBRANCH (PARTYBRANCHID, PARTYBRANCHCODE, PARTYBRANCHNAME) VALUES (913351, 'PB1', 'Branch one'), (913352, 'PB2', 'Branch two')");
            TestDatabase.Execute("INSERT INTO MPROCESS (PROCESSID, PROCESSCODE, PROCESSNAME) VALUES (913351, 'CUT', 'Cutting')");
            TestDatabase.Execute("INSERT INTO MMACHINE (MACHINEID, MACHINECODE, MACHINENAME, PROCESSID) VALUES (913351, 'M1', 'Machine one', 913351), (913352, 'M2', 'Machine two', 913351)");
            // Worked numbers: branch PB1 plans 20 + 30 = 50 and PB2 plans 5; machine M1 runs 2 + 3
            // = 5 hours and M2 runs 4, all under process CUT.
            TestDatabase.Execute("INSERT INTO TPRODUCTIONPLANDETAIL (PRODUCTIONPLANDETAILID, PRODUCTIONPLANID, SLNO, ITEMID, TOTALBATCHQUANTITY, PARTYBRANCHID, MACHINEID, DURATION) VALUES "
                + "(913311, 913301, 1, 1351, 20, 913351, 913351, 2), (913312, 913301, 2, 1351, 30, 913351, 913351, 3), (913313, 913301, 3, 1351, 5, 913352, 913352, 4)");
        }

        [Fact]
        public void GetTotalQtyBasedOnPartyGivesThePlannedQuantityOfEachBranch()
        {
            SetUp();
            PlanLines();

            // The criteria carry an empty attribute list, so no condition narrows the lines and
            // every branch appears.
            string json = (string)Program.Run("ProductionPlanBLL", "GetTotalQtyBasedOnParty", new[] { "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[]}]}" }, TestDatabase.Login());

            // Sorted, since the method does not fix the order of the branches.
            Assert.Equal(new[] { "PB1 Branch one 50", "PB2 Branch two 5" }, JsonConvert.DeserializeObject<List<ProductionPlanDetailDTO>>(json)
                .Select(p => p.PartyBranchCode + " " + p.PartyBranchName + " " + p.ProductionPlanDetailTotalNumberQty).OrderBy(p => p));
        }

        [Fact]
        public void GetTotalHoursBasedOnMachineGivesThePlannedHoursOfEachMachineOfTheProcess()
        {
            SetUp();
            PlanLines();

            // Machines are picked through their process 913351, which both M1 and M2 belong to.
            string json = (string)Program.Run("ProductionPlanBLL", "GetTotalHoursBasedOnMachine", new[] { Criteria("ProcessId", "913351") }, TestDatabase.Login());

            Assert.Equal(new[] { "M1 Machine one 5", "M2 Machine two 4" }, JsonConvert.DeserializeObject<List<ProductionPlanDetailDTO>>(json)
                .Select(p => p.MachineCode + " " + p.MachineName + " " + p.ProductionPlanDetailTotalNumberOfDuration).OrderBy(p => p));
        }

        [Fact]
        public void DeleteRemovesThePlanWithItsLinesAndLeavesTheOthers()
        {
            SetUp();
            // The right row for user 1 is deleted and then inserted, so exactly one exists
            // whatever an earlier run left.
            TestDatabase.Execute("DELETE FROM MUSERRIGHT WHERE USERID = 1 AND WEBSERVICEID = -1899996800");
            TestDatabase.Execute("INSERT INTO MUSERRIGHT (USERID, WEBSERVICEID) VALUES (1, -1899996800)");

            object deleted = Program.Run("ProductionPlanBLL", "Delete", new[] { "913301" }, TestDatabase.Login());

            // The result comes back boxed as object, so it is compared with true rather than
            // asserted as a bool.
            Assert.Equal(true, deleted);
            Assert.Equal(new[] { "913302" }, TestDatabase.Rows("SELECT PRODUCTIONPLANID FROM TPRODUCTIONPLAN"));
            Assert.Equal(new[] { "913321" }, TestDatabase.Rows("SELECT PRODUCTIONPLANDETAILID FROM TPRODUCTIONPLANDETAIL"));
        }

        [Fact]
        public void DeleteRefusesAUserWithoutTheRight()
        {
            SetUp();
            // With the right row gone, Delete has to refuse.
            TestDatabase.Execute("DELETE FROM MUSERRIGHT WHERE USERID = 1 AND WEBSERVICEID = -1899996800");

            // Program.Run calls the method by reflection, so the BLL's exception reaches the test
            // wrapped, and its text sits on InnerException.
            System.Reflection.TargetInvocationException thrown = Assert.Throws<System.Reflection.TargetInvocationException>(() => Program.Run("ProductionPlanBLL", "Delete", new[] { "913301" }, TestDatabase.Login()));

            Assert.Contains("no right to DELETE", thrown.InnerException.Message);
            // Both plans are still there, so the refusal happened before anything was deleted.
            Assert.Equal(new[] { "913301", "913302" }, TestDatabase.Rows("SELECT PRODUCTIONPLANID FROM TPRODUCTIONPLAN ORDER BY PRODUCTIONPLANID"));
        }

        [Fact]
        public void DeleteProductionPlanWithAllocationRemovesOnlyThatLine()
        {
            SetUp();
            // A second line on plan 913302 makes it visible that removing one line keeps its
            // sibling.
            TestDatabase.Execute("INSERT INTO TPRODUCTIONPLANDETAIL (PRODUCTIONPLANDETAILID, PRODUCTIONPLANID, SLNO, ITEMID, TOTALBATCHQUANTITY) VALUES (913322, 913302, 2, 1351, 5)");

            object deleted = Program.Run("ProductionPlanBLL", "DeleteProductionPlanWithAllocation", new[] { "913322" }, TestDatabase.Login());

            Assert.Equal(true, deleted);
            Assert.Equal(new[] { "913311", "913321" }, TestDatabase.Rows("SELECT PRODUCTIONPLANDETAILID FROM TPRODUCTIONPLANDETAIL ORDER BY PRODUCTIONPLANDETAILID"));
        }

        /// <summary>
        /// PP/00001 approved (lines of 1 + 2 batches at priority 1, 3 at priority 2), PP/00002 not (7 at
        /// priority 1): each line is counted once.
        /// </summary>
        [Fact]
        public void GetApprovedNonApprovedIndentsForProductionPlanGivesTheBatchesOfEachPriorityOfBothKindsOfPlan()
        {
            SetUp();
            PlanLines();
            TestDatabase.Execute("DELETE FROM MMACHINETYPE WHERE MACHINETYPEID = 913351");
            TestDatabase.Execute("INSERT INTO MMACHINETYPE (MACHINETYPEID, MACHINETYPECODE, MACHINETYPENAME) VALUES (913351, 'LTH', 'Lathe')");
            // Plan 913301 gets status 1 and plan 913302 status 0, and both plans get work centre
            // -1, which the expected rows carry back.
            TestDatabase.Execute("UPDATE TPRODUCTIONPLAN SET PROCESSID = 913351, WORKCENTERID = -1, STATUS = CASE WHEN PRODUCTIONPLANID = 913301 THEN 1 ELSE 0 END");
            // NUMBEROFBATCHES copies SLNO, so the three lines have 1, 2 and 3 batches, and only
            // SLNO 3 is priority 2.
            TestDatabase.Execute("UPDATE TPRODUCTIONPLANDETAIL SET MACHINETYPEID = 913351, PRIORITY = CASE WHEN SLNO = 3 THEN 2 ELSE 1 END, NUMBEROFBATCHES = SLNO");
            // Id 913321 is free again because PlanLines removed it; this gives the status-0 plan
            // one priority-1 line of 7 batches for 70.
            TestDatabase.Execute("INSERT INTO TPRODUCTIONPLANDETAIL (PRODUCTIONPLANDETAILID, PRODUCTIONPLANID, SLNO, ITEMID, TOTALBATCHQUANTITY, MACHINETYPEID, PRIORITY, NUMBEROFBATCHES) VALUES (913321, 913302, 1, 1351, 70, 913351, 1, 7)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ProcessId\",\"FieldValue\":\"913351\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"MachineTypeId\",\"FieldValue\":\"913351\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("ProductionPlanBLL", "GetApprovedNonApprovedIndentsForProductionPlan", new[] { criteria }, TestDatabase.Login());

            // Worked totals: priority 1 has 1 + 2 + 7 = 10 batches for 20 + 30 + 70 = 120, and
            // priority 2 has 3 batches for 5. Any line counted twice would raise these sums.
            Assert.Equal(new[] { "1 913351 -1 913351 10 120", "2 913351 -1 913351 3 5" }, JsonConvert.DeserializeObject<List<ProductionPlanIndentDTO>>(json)
                .Select(p => p.Priority + " " + p.ProcessId + " " + p.WorkCenterId + " " + p.MachineTypeId + " " + p.NumberOfBatches + " " + p.BatchTotalQuantity).OrderBy(p => p));
        }

        /// <summary>
        /// Two lathes (machine type LTH) of process CUT at work centre 913351, and plan PP/00001 made a
        /// production plan (class -1499999991) of that process and work centre.
        /// </summary>
        private static void Machines()
        {
            TestDatabase.Execute("DELETE FROM MMACHINETYPE WHERE MACHINETYPEID = 913351");
            TestDatabase.Execute("INSERT INTO MMACHINETYPE (MACHINETYPEID, MACHINETYPECODE, MACHINETYPENAME) VALUES (913351, 'LTH', 'Lathe')");
            // Only the two machines PlanLines inserted are updated, so calling this without
            // PlanLines changes no machine.
            TestDatabase.Execute("UPDATE MMACHINE SET MACHINETYPEID = 913351, WORKCENTERID = 913351, CAPACITY = 100, MINCAPACITY = 50, MAXCAPACITY = 100, LOTPERDAY = 2 WHERE MACHINEID IN (913351, 913352)");
            TestDatabase.Execute("UPDATE MBIZTRANSACTIONTYPE SET BIZTRANSACTIONCLASSID = -1499999991 WHERE BIZTRANSACTIONTYPEID = 1351");
            TestDatabase.Execute("UPDATE TPRODUCTIONPLAN SET PROCESSID = 913351, WORKCENTERID = 913351 WHERE PRODUCTIONPLANID = 913301");
        }

        [Fact]
        public void GetBatchCommitmentReportGivesThePlannedBatchesOfEachMachineTypeByPriorityWithTheirTotals()
        {
            SetUp();
            PlanLines();
            Machines();
            // Batches become SLNO + 1, giving 2, 3 and 4; the third line alone is priority 2.
            TestDatabase.Execute("UPDATE TPRODUCTIONPLANDETAIL SET MACHINETYPEID = 913351, PRIORITY = CASE WHEN SLNO = 3 THEN 2 ELSE 1 END, NUMBEROFBATCHES = SLNO + 1");

            // Both arguments are 913351, the id used here for the process and the work centre
            // alike.
            string json = (string)Program.Run("ProductionPlanBLL", "GetBatchCommitmentReport", new[] { "913351", "913351" }, TestDatabase.Login());

            // Worked rows: priority 1 has 2 + 3 = 5 batches and priority 2 has 4, each over the
            // two lathes. With no pending group, the T rows repeat the A rows.
            Assert.Equal(new[] { "A Lathe 1 2 5", "A Lathe 2 2 4", "T Lathe 1 2 5", "T Lathe 2 2 4" }, JsonConvert.DeserializeObject<List<BatchCommitmentDTO>>(json)
                .Select(r => r.ReportType + " " + r.MachineTypeName + " " + r.Priority + " " + r.NoOfMachines + " " + r.TotalBatches).OrderBy(r => r));
        }

        /// <summary>
        /// Process group 913361 of process CUT waits for 140, which two lathes (20 to 100 and 20 to
        /// 110 a batch) take in one full batch and one batch of the rest on the first of them.
        /// </summary>
        [Fact]
        public void GetBatchCommitmentReportPlacesAPendingGroupOnceWhenItsRestFitsTheFirstMachine()
        {
            SetUp();
            // This test does not call PlanLines, so it removes any allocation, group, machines and
            // type a previous test left, then inserts its own machines with only minimum and
            // maximum per batch.
            TestDatabase.Execute("DELETE FROM TALLOCATION WHERE ALLOCATIONID = 913361");
            TestDatabase.Execute("DELETE FROM TPROCESSGROUP WHERE PROCESSGROUPID = 913361");
            TestDatabase.Execute("DELETE FROM MMACHINE WHERE MACHINEID IN (913351, 913352)");
            TestDatabase.Execute("DELETE FROM MMACHINETYPE WHERE MACHINETYPEID = 913351");
            TestDatabase.Execute("INSERT INTO MMACHINETYPE (MACHINETYPEID, MACHINETYPECODE, MACHINETYPENAME) VALUES (913351, 'LTH', 'Lathe')");
            TestDatabase.Execute("INSERT INTO MMACHINE (MACHINEID, MACHINECODE, MACHINENAME, PROCESSID, MACHINETYPEID, WORKCENTERID, MINCAPACITY, MAXCAPACITY) VALUES "
                + "(913351, 'M1', 'Machine one', 913351, 913351, 913351, 20, 100), (913352, 'M2', 'Machine two', 913351, 913351, 913351, 20, 110)");
            TestDatabase.Execute("INSERT INTO TPROCESSGROUP (PROCESSGROUPID, PROCESSGROUPNUMBER, PROCESSGROUPDATE, PROCESSID, PRIORITY) VALUES (913361, 'PG/61', '2026-12-13', 913351, 3)");
            // The allocation of 140 under transaction type 1351 names group 913361 as both its
            // header and its object.
            TestDatabase.Execute("INSERT INTO TALLOCATION (ALLOCATIONID, BIZTRANSACTIONTYPEID, ALLOCATIONNATURE, OBJECTHEADERTYPEID, OBJECTHEADERID, OBJECTTYPEID, OBJECTID, ALLOCATIONTYPE, QUANTITY) VALUES "
                + "(913361, 1351, 1, -1, 913361, -1, 913361, 0, 140)");

            string json = (string)Program.Run("ProductionPlanBLL", "GetBatchCommitmentReport", new[] { "913351", "913351" }, TestDatabase.Login());

            // Worked placement: 140 is more than M1's maximum of 100, so one full batch of 100
            // goes on M1. The remaining 40 lies within M1's 20 to 100, so it becomes a second
            // batch there: one machine, two batches, at the group's priority 3. No A rows are
            // expected.
            Assert.Equal(new[] { "P Lathe 3 1 2", "T Lathe 3 1 2" }, JsonConvert.DeserializeObject<List<BatchCommitmentDTO>>(json)
                .Select(r => r.ReportType + " " + r.MachineTypeName + " " + r.Priority + " " + r.NoOfMachines + " " + r.TotalBatches).OrderBy(r => r));
        }

        [Fact]
        public void GetBatchCommitmentReportRefusesAProcessWithoutMachines()
        {
            SetUp();
            PlanLines();
            Machines();

            // Changing the second argument to 913399 leaves no machine matching it.
            System.Reflection.TargetInvocationException thrown = Assert.Throws<System.Reflection.TargetInvocationException>(() => Program.Run("ProductionPlanBLL", "GetBatchCommitmentReport", new[] { "913351", "913399" }, TestDatabase.Login()));

            // The refusal is identified by the code UNIB0125 inside the wrapped exception's
            // message.
            Assert.Contains("UNIB0125", thrown.InnerException.Message);
        }
    }
}
