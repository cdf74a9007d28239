/*
 * Runs the IndentLib work-order methods end to end against the shared test database. Each test
 * seeds rows with raw SQL, then calls a method by class and method name through Program.Run with
 * string arguments and a login. It then checks the JSON or object that comes back, or the rows
 * left behind. xUnit builds a new instance for every test, so the constructor reseeds work orders
 * 61 and 62 before each one. Errors thrown inside a called method arrive wrapped in
 * TargetInvocationException, so the refusal tests read the inner message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.Indent;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class IndentLibTests
    {
        /// <summary>
        /// Work orders 61 and 62 of OU 1 and the posted figures of their released lines: 611 still to
        /// produce (20 planned, 5 produced), 621 produced in full.
        /// </summary>
        public IndentLibTests()
        {
            // Detail rows are cleared before the work orders their INDENTID names, and the deletes
            // let the inserts below reuse fixed ids on every run.
            TestDatabase.Execute("DELETE FROM TPOSTEDINDENTDETAIL WHERE INDENTDETAILID IN (611, 621)");
            TestDatabase.Execute("DELETE FROM TINDENT WHERE INDENTID IN (61, 62)");
            // Each work order is its own combination (COMBINEINDENTID equals INDENTID), so the
            // pick list can show it under its own id.
            TestDatabase.Execute("INSERT INTO TINDENT (INDENTID, BIZTRANSACTIONTYPEID, OUID, PERIODID, INDENTDATE, INDENTNUMBER, COMBINEINDENTID, REFERENCEDATE) VALUES (61, 1261, 1, 1, '2026-05-04', 'WO/00061', 61, '2026-05-04'), (62, 1261, 1, 1, '2026-05-05', 'WO/00062', 62, '2026-05-05')");
            TestDatabase.Execute("INSERT INTO TPOSTEDINDENTDETAIL (INDENTDETAILID, INDENTID, COMBINEINDENTID, INDENTNUMBER, RELEASESTATUS, PLANNED, PRODUCED) VALUES (611, 61, 61, 'WO/00061', 3, 20, 5), (621, 62, 62, 'WO/00062', 6, 5, 5)");
        }

        [Fact]
        public void GetCombineIndentPickListGivesTheCombinationsWithReleasedLinesStillToProduce()
        {
            // The call passes "0", "10" and a criteria whose single section has no attributes, so
            // no field filter narrows the list.
            string json = (string)Program.Run("IndentLib", "GetCombineIndentPickList", new[] { "0", "10", "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[]}]}" }, TestDatabase.Login());

            List<IndentPicklistDTO> indents = JsonConvert.DeserializeObject<List<IndentPicklistDTO>>(json);
            // Other rows in the shared database may also come back, so only combinations 61 and 62
            // are compared, and 62, with nothing left to produce, must be absent.
            Assert.Equal(new[] { "61 WO/00061" }, indents.Where(i => i.CombineIndentId == 61 || i.CombineIndentId == 62).Select(i => i.CombineIndentId + " " + i.IndentNumber));
        }

        /// <summary>
        /// Work order 63 (its own type 1263) with line 631 and two inputs, 6311 (10 of item 1264) and
        /// 6312 (4 of item 1267), each with its own allocation (6301, 6302) still wholly pending.
        /// </summary>
        static void WorkOrderWithTwoInputs()
        {
            // Allocation 6303 is cleared here as well because the refusal test adds it, and the
            // closing test would otherwise see that issue.
            TestDatabase.Execute("DELETE FROM TALLOCATION WHERE ALLOCATIONID IN (6301, 6302, 6303)");
            TestDatabase.Execute("DELETE FROM TINDENTMATERIAL WHERE INDENTMATERIALID IN (6311, 6312)");
            TestDatabase.Execute("DELETE FROM TINDENTDETAIL WHERE INDENTDETAILID = 631");
            TestDatabase.Execute("DELETE FROM TINDENT WHERE INDENTID = 63");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 1263");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID IN (1264, 1267)");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 1265");
            TestDatabase.Execute("DELETE FROM MUOM WHERE UOMID = 1266");
            // Work order 63 gets a type of its own so its allocations can name type 1263.
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (1263, 'WO', 'Work order', -1499999996, 1, 1)");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (1264, 'YARN', 'Yarn'), (1267, 'DYE', 'Dye')");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME) VALUES (1265, 'STD', 'Standard')");
            TestDatabase.Execute("INSERT INTO MUOM (UOMID, UOMCODE, UOMNAME) VALUES (1266, 'KG', 'Kilogram')");
            TestDatabase.Execute("INSERT INTO TINDENT (INDENTID, BIZTRANSACTIONTYPEID, OUID, PERIODID, INDENTDATE, INDENTNUMBER, COMBINEINDENTID, REFERENCEDATE, EXPECTEDFIRSTDELIVERYDATE, STATUS) VALUES (63, 1263, 1, 1, '2026-05-06', 'WO/00063', 63, '2026-05-06', '2026-05-06', 1)");
            TestDatabase.Execute("INSERT INTO TINDENTDETAIL (INDENTDETAILID, INDENTID, SLNO, RELEASESTATUS, RELEASEDATE) VALUES (631, 63, 1, 1, '2026-05-06')");
            TestDatabase.Execute("INSERT INTO TINDENTMATERIAL (INDENTMATERIALID, INDENTDETAILID, SLNO, ITEMID, SKUID, UOMID, FINALQUANTITY) VALUES (6311, 631, 1, 1264, 1265, 1266, 10), (6312, 631, 2, 1267, 1265, 1266, 4)");
            // Each allocation's ALLOTEDALLOCATIONID is its own id and its QUANTITY equals the
            // input's final quantity, so nothing has been taken from either yet.
            TestDatabase.Execute("INSERT INTO TALLOCATION (ALLOCATIONID, ALLOTEDALLOCATIONID, BIZTRANSACTIONTYPEID, OBJECTHEADERTYPEID, OBJECTHEADERID, OBJECTTYPEID, OBJECTID, ALLOCATIONTYPE, QUANTITY) VALUES "
                + "(6301, 6301, 1263, -1899997569, 63, -1899997494, 6311, 0, 10), (6302, 6302, 1263, -1899997569, 63, -1899997494, 6312, 0, 4)");
        }

        [Fact]
        public void IssueQuantityforWorkorderLetsAWorkOrderWithNothingIssuedClose()
        {
            WorkOrderWithTwoInputs();

            // An empty string is the answer that lets the work order close.
            string result = (string)Program.Run("IndentLib", "IssueQuantityforWorkorder", new[] { "63" }, TestDatabase.Login());

            Assert.Equal("", result);
        }

        [Fact]
        public void IssueQuantityforWorkorderRefusesAWorkOrderWithAnIssue()
        {
            WorkOrderWithTwoInputs();
            // An issue took 3 of the yarn (its linked row 6303).
            TestDatabase.Execute("INSERT INTO TALLOCATION (ALLOCATIONID, ALLOTEDALLOCATIONID, BIZTRANSACTIONTYPEID, OBJECTHEADERTYPEID, OBJECTHEADERID, OBJECTTYPEID, OBJECTID, ALLOCATIONTYPE, QUANTITY) VALUES (6303, 6301, 1263, -1899997952, 98, -1899997854, 981, 1, -3)");

            // The only difference from the test above is the issue row, which points back at 6301
            // through ALLOTEDALLOCATIONID with a negative quantity of 3.
            TargetInvocationException thrown = Assert.Throws<TargetInvocationException>(() => Program.Run("IndentLib", "IssueQuantityforWorkorder", new[] { "63" }, TestDatabase.Login()));

            // The expected text must match the thrown message character for character, including
            // both trailing dots.
            Assert.Equal("Issue is made so work order can not be closed..", thrown.InnerException.Message);
        }

        [Fact]
        public void GetMinMaxSubContractPickListGivesTheSubcontractWorkOrdersOfTheCombinationStillToWork()
        {
            // Only this test's lines and headers are cleared; the constructor's rows for 61 and 62
            // stay but lie outside combination 64.
            TestDatabase.Execute("DELETE FROM TPOSTEDINDENTDETAIL WHERE INDENTDETAILID IN (641, 651, 661)");
            TestDatabase.Execute("DELETE FROM TINDENT WHERE INDENTID IN (64, 65, 66)");
            // Subcontract work orders (nature 2) of combination 64: 64 heads it, 65 has nothing to work on, 66 has 3.
            TestDatabase.Execute("INSERT INTO TINDENT (INDENTID, BIZTRANSACTIONTYPEID, OUID, PERIODID, INDENTDATE, INDENTNUMBER, COMBINEINDENTID, NATURE, REFERENCEDATE) VALUES "
                + "(64, 1261, 1, 1, '2026-05-04', 'SC/00064', 64, 2, '2026-05-04'), (65, 1261, 1, 1, '2026-05-05', 'SC/00065', 64, 2, '2026-05-05'), (66, 1261, 1, 1, '2026-05-06', 'SC/00066', 64, 2, '2026-05-06')");
            // AVAILABLETOWORK decides membership: 65 with 0 must drop out and 66 with 3 stay,
            // while 64 also has 0 yet is expected back as the head of the combination.
            TestDatabase.Execute("INSERT INTO TPOSTEDINDENTDETAIL (INDENTDETAILID, INDENTID, COMBINEINDENTID, INDENTNUMBER, AVAILABLETOWORK) VALUES (641, 64, 64, 'SC/00064', 0), (651, 65, 64, 'SC/00065', 0), (661, 66, 64, 'SC/00066', 3)");
            // The combination filter is required, as the next test shows by leaving it out.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"CombineIndentId\",\"FieldValue\":\"64\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("IndentLib", "GetMinMaxSubContractPickList", new[] { "0", "-1", "-1", criteria }, TestDatabase.Login());

            List<IndentPicklistDTO> indents = JsonConvert.DeserializeObject<List<IndentPicklistDTO>>(json);
            // Ids and numbers are sorted as strings before comparing, so the test does not depend
            // on the order the list comes back in.
            Assert.Equal(new[] { "64 SC/00064", "66 SC/00066" }, indents.Select(i => i.Id + " " + i.IndentNumber).OrderBy(i => i));
        }

        [Fact]
        public void GetMinMaxSubContractPickListRefusesACriteriaWithoutTheCombination()
        {
            // Same leading arguments as above, but an empty attribute list, so no CombineIndentId
            // filter is present.
            TargetInvocationException thrown = Assert.Throws<TargetInvocationException>(() => Program.Run("IndentLib", "GetMinMaxSubContractPickList", new[] { "0", "-1", "-1", "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[]}]}" }, TestDatabase.Login()));

            Assert.Equal("CombineIndentId must be given for filter..", thrown.InnerException.Message);
        }

        [Fact]
        public void CalcDateCarriesTheDurationOverTheWorkCentresWorkingDays()
        {
            // The delete lets the insert reuse id 1268 on every run.
            TestDatabase.Execute("DELETE FROM MWORKCENTER WHERE WORKCENTERID = 1268");
            // The centre works 480 minutes a day from 09:00.
            TestDatabase.Execute("INSERT INTO MWORKCENTER (WORKCENTERID, WORKCENTERCODE, WORKCENTERNAME, STARTTIME, WORKINGMINUTES) VALUES (1268, 'WC68', 'Dyeing', 540, 480)");

            // A job of 600 minutes from 10:00: 420 on the first day, the other 180 from 09:00 the next.
            DateTime end = (DateTime)Program.Run("IndentLib", "CalcDate", new[] { "1268", "\"2026-05-04T00:00:00\"", "600", "600" }, TestDatabase.Login());

            // The third argument is the start in minutes past midnight and the fourth the length,
            // and the day closes at 540 + 480 = 1020 minutes, so the 180 minutes left over end at
            // 540 + 180 = 720, which is 12:00.
            Assert.Equal(new DateTime(2026, 5, 5, 12, 0, 0), end);

            // A job of 120 minutes from 17:30, after the 17:00 closing: all of it from 09:00 the next day.
            end = (DateTime)Program.Run("IndentLib", "CalcDate", new[] { "1268", "\"2026-05-04T00:00:00\"", "1050", "120" }, TestDatabase.Login());

            // Start 1050 already lies past the 1020 close, so no minutes fall on the first day and
            // the job ends at 540 + 120 = 660, which is 11:00.
            Assert.Equal(new DateTime(2026, 5, 5, 11, 0, 0), end);
        }

        [Fact]
        public void AssignIndentResoucreDuringSaveKeepsOnlyTheResourcesThatNameSomething()
        {
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 1269");
            // Item 1269 is the product the line names; the delete keeps the insert repeatable.
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (1269, 'SHIRT', 'Shirt')");
            // A line that brings its resources: one of resource type 1121, one naming no type, machine, worker or bill of resource.
            string indents = "[{\"IndentId\":0,\"IndentIndentDate\":\"2026-05-04T00:00:00\",\"MrpActionDate\":\"\",\"IndentDetailArray\":[{\"ItemId\":1269,\"SKUId\":-1,\"IndentDetailPlannedQuantity\":20,\"IndentResourceArray\":["
                + "{\"BillofResourceId\":-1,\"ResourceTypeId\":1121,\"MachineId\":-1,\"EmployeeId\":-1,\"IndentResourcePlanDuration\":95},"
                + "{\"BillofResourceId\":-1,\"ResourceTypeId\":-1,\"MachineId\":-1,\"EmployeeId\":-1,\"IndentResourcePlanDuration\":5}]}]}]";

            // The method takes the indent list as JSON and returns IndentDTO objects rather than
            // JSON text.
            List<IndentDTO> result = (List<IndentDTO>)Program.Run("IndentLib", "AssignIndentResoucreDuringSave", new[] { indents }, TestDatabase.Login());

            // Only the resource with type 1121 and duration 95 survives; the one whose every id is
            // -1 is dropped.
            Assert.Equal(new[] { "1121 95" }, result[0].IndentDetailArray[0].IndentResourceArray.Select(r => r.ResourceTypeId + " " + r.IndentResourcePlanDuration));
        }

        [Fact]
        public void FormIndentFormsAnIndentOfTheMrpActionsReleaseTypeWithOneLineAndItsMaterial()
        {
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 1270");
            // This type row supplies the class, OU and period the formed indent is expected to
            // carry.
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (1270, 'WO70', 'Work order', -1499999996, 1, 1)");
            string action = "{\"ReleaseBizTransactionTypeId\":1270,\"MRPActionPlannedStartDate\":\"2026-05-04T00:00:00\",\"LeadTime\":3,\"PartyBranchId\":7,"
                + "\"PlanItemId\":1269,\"PlanSKUId\":-1,\"MRPActionPlannedQuantity\":40,\"MRPActionImplementedQuantity\":25}";

            // The second argument hands in a session; the call further down leaves it out.
            IndentDTO indent = (IndentDTO)Program.Run("IndentLib", "FormIndent", new[] { action, "session" }, TestDatabase.Login());

            // The expected completion date is the planned start moved on by the three days of
            // LeadTime. OU 1 and period 1 match type 1270's row, and PartyBranchId 7 comes
            // straight from the action.
            Assert.Equal("1270 -1499999996 1 1 7 2026-05-07", indent.BizTransactionTypeId + " " + indent.BizTransactionTypeBIZTransactionTypeClassId + " " + indent.OUId + " " + indent.PeriodId + " " + indent.PartyBranchId + " " + indent.IndentExpectedCompletionDate.ToString("yyyy-MM-dd"));
            // One line with one material: the line's planned quantity and the material's final
            // quantity both take the implemented 25, while the required quantity takes the planned
            // 40.
            Assert.Equal(new[] { "1269 25 40 25" }, indent.IndentDetailArray.SelectMany(d => d.IndentMaterialArray.Select(m => d.ItemId + " " + d.IndentDetailPlannedQuantity + " " + m.IndentMaterialRequiredQuantity + " " + m.IndentMaterialFinalQuantity)));

            // Without a session handed in, it reads the type in one of its own.
            indent = (IndentDTO)Program.Run("IndentLib", "FormIndent", new[] { action }, TestDatabase.Login());

            // The class id is still read from type 1270, so the lookup works in both call forms.
            Assert.Equal("1270 -1499999996", indent.BizTransactionTypeId + " " + indent.BizTransactionTypeBIZTransactionTypeClassId);
        }
    }
}
