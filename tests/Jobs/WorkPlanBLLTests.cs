/*
 * Exercises WorkPlanBLL through Program.Run. WorkPlanSave takes a plan as JSON with nested lines
 * and allocations and returns the new plan id, and GetSelectListWorkPlan filters plans by a
 * criteria document. Each test clears the tables it reads and seeds the rows the call relies on.
 * It then compares stored rows, read back by TestDatabase.Rows as space-joined column values, with
 * the expected strings.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.WorkPlan;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class WorkPlanBLLTests
    {
        [Fact]
        public void WorkPlanSaveStoresThePlanWithItsLinesAndAllocations()
        {
            // Allocations are deleted first, then lines, then plans, so no row is left referring
            // to a removed parent.
            TestDatabase.Execute("DELETE FROM TWORKPLANALLOCATION");
            TestDatabase.Execute("DELETE FROM TWORKPLANDETAIL");
            TestDatabase.Execute("DELETE FROM TWORKPLAN");
            // Transaction type 1442 is removed and inserted again so the insert below cannot
            // collide with a row left by an earlier run.
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 1442");
            // ON CONFLICT DO NOTHING lets this run on every test without failing once user 1
            // exists.
            TestDatabase.Execute("INSERT INTO MUSER (USERID, USERCODE, USERNAME) VALUES (1, 'admin', 'Administrator') ON CONFLICT DO NOTHING");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID, NOGENERATIONTYPE) VALUES (1442, 'WP', 'Work plan', -1, 1, 1, 1)");
            string plan = "{\"WorkPlanId\":0,\"BizTransactionTypeId\":1442,\"OUId\":1,\"PeriodId\":1,\"WorkPlanWorkPlanNumber\":\"WP-9\",\"WorkPlanWorkPlanDate\":\"2026-05-01T00:00:00\","
                + "\"WorkPlanDetailArray\":[{\"WorkPlanDetailSlNo\":1,\"IndentDetailId\":1412,\"SKUId\":1404,\"WorkPlanDetailRequiredQuantity\":100,\"WorkPlanDetailPlannedQuantity\":80,"
                + "\"WorkPlanAllocationArray\":[{\"WorkPlanAllocationActionType\":1,\"WorkPlanAllocationAllotedQuantity\":50},{\"WorkPlanAllocationActionType\":2,\"WorkPlanAllocationAllotedQuantity\":30}]}]}";

            // The plan goes in with WorkPlanId 0, and the assertions below expect the stored plan
            // and its line to carry the id returned here.
            int id = (int)Program.Run("WorkPlanBLL", "WorkPlanSave", new[] { plan }, TestDatabase.Login());

            // CREATEDBYID is expected to be 1, the user row seeded above.
            Assert.Equal(new[] { id + " WP-9 1442 1" }, TestDatabase.Rows("SELECT WORKPLANID, WORKPLANNUMBER, BIZTRANSACTIONTYPEID, CREATEDBYID FROM TWORKPLAN"));
            Assert.Equal(new[] { id + " 1 1412 1404 100 80" }, TestDatabase.Rows("SELECT WORKPLANID, SLNO, INDENTDETAILID, SKUID, REQUIREDQUANTITY, PLANNEDQUANTITY FROM TWORKPLANDETAIL"));
            // Ordering by action type makes the two allocations of the single line compare as 1
            // 50, then 2 30.
            Assert.Equal(new[] { "1 50", "2 30" }, TestDatabase.Rows("SELECT a.ACTIONTYPE, a.ALLOTEDQUANTITY FROM TWORKPLANALLOCATION a JOIN TWORKPLANDETAIL d ON d.WORKPLANDETAILID = a.WORKPLANDETAILID ORDER BY a.ACTIONTYPE"));
        }

        [Fact]
        public void WorkPlanSaveNumbersTheLinesAndAllocationsOfSeveralLinesInTheBlockItTakes()
        {
            TestDatabase.Execute("DELETE FROM TWORKPLANALLOCATION");
            TestDatabase.Execute("DELETE FROM TWORKPLANDETAIL");
            TestDatabase.Execute("DELETE FROM TWORKPLAN");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 1442");
            TestDatabase.Execute("INSERT INTO MUSER (USERID, USERCODE, USERNAME) VALUES (1, 'admin', 'Administrator') ON CONFLICT DO NOTHING");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID, NOGENERATIONTYPE) VALUES (1442, 'WP', 'Work plan', -1, 1, 1, 1)");
            string plan = "{\"WorkPlanId\":0,\"BizTransactionTypeId\":1442,\"OUId\":1,\"PeriodId\":1,\"WorkPlanWorkPlanNumber\":\"WP-9\",\"WorkPlanWorkPlanDate\":\"2026-05-01T00:00:00\",\"WorkPlanDetailArray\":["
                + "{\"WorkPlanDetailSlNo\":1,\"IndentDetailId\":1412,\"SKUId\":1404,\"WorkPlanDetailRequiredQuantity\":100,\"WorkPlanDetailPlannedQuantity\":80,\"WorkPlanAllocationArray\":[{\"WorkPlanAllocationActionType\":1,\"WorkPlanAllocationAllotedQuantity\":50}]},"
                + "{\"WorkPlanDetailSlNo\":2,\"IndentDetailId\":1412,\"SKUId\":1404,\"WorkPlanDetailRequiredQuantity\":40,\"WorkPlanDetailPlannedQuantity\":40,\"WorkPlanAllocationArray\":[{\"WorkPlanAllocationActionType\":2,\"WorkPlanAllocationAllotedQuantity\":30}]}]}";

            int id = (int)Program.Run("WorkPlanBLL", "WorkPlanSave", new[] { plan }, TestDatabase.Login());

            // The plan takes a block of five numbers: the plan, then each line followed by its allocation.
            Assert.Equal(new[] { (id + 1) + " 1 " + (id + 2) + " 50", (id + 3) + " 2 " + (id + 4) + " 30" }, TestDatabase.Rows(
                "SELECT d.WORKPLANDETAILID, d.SLNO, a.WORKPLANALLOCATIONID, a.ALLOTEDQUANTITY FROM TWORKPLANDETAIL d JOIN TWORKPLANALLOCATION a ON a.WORKPLANDETAILID = d.WORKPLANDETAILID ORDER BY d.SLNO"));
        }

        [Fact]
        public void SelectListHoldsOnlyTheDocumentsOfTheCriteria()
        {
            TestDatabase.Execute("DELETE FROM TWORKPLAN");
            // Three plans are seeded with only an id and a number, A/1 to A/3.
            TestDatabase.Execute("INSERT INTO TWORKPLAN (WORKPLANID, WORKPLANNUMBER) VALUES (1, 'A/1'), (2, 'A/2'), (3, 'A/3')");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"WorkPlanNumber\",\"FieldValue\":\"A/2\",\"OperationType\":\"NotEqualTo\"}]}]}";

            string json = (string)Program.Run("WorkPlanBLL", "GetSelectListWorkPlan", new[] { criteria }, TestDatabase.Login());

            List<WorkPlanPicklistDTO> documents = JsonConvert.DeserializeObject<List<WorkPlanPicklistDTO>>(json);
            // NotEqualTo on WorkPlanNumber A/2 excludes plan 2 and leaves 1 and 3; sorting by Id
            // means the returned order does not matter.
            Assert.Equal(new[] { "1 A/1", "3 A/3" }, documents.OrderBy(d => d.Id).Select(d => d.Id + " " + d.WorkPlanNumber));
        }
    }
}
