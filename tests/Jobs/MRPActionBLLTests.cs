/*
 * Tests for MRPActionBLL that call its methods by name through Program.Run, passing string
 * arguments and a test login, against a shared test database. Each test first resets a fixed set
 * of rows keyed on ids 913501, 913502 and item 1371 through SetUp. ActionRows, SecondUnitOfTheItem
 * and ReleaseRows add more rows on top, and they must run after SetUp because they update or
 * extend the run, item and action rows it creates. Results are checked either on the returned JSON
 * or objects or by reading rows back with TestDatabase.Rows. Failures inside a called method reach
 * the test wrapped in a TargetInvocationException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.MM.Example;
using Evrenia.Stubs.OutsideServices;
using Newtonsoft.Json;
using TalraVia.DTO.Indent;
using TalraVia.DTO.MRPRun;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class MRPActionBLLTests
    {
        private static void SetUp()
        {
            // Every TMRPACTION row is removed, not only those of run 913501. The single-row
            // assertion after SaveMRPAction depends on the table being empty beforehand.
            TestDatabase.Execute("DELETE FROM TMRPACTION");
            TestDatabase.Execute("DELETE FROM TMRPRUNDETAILS WHERE MRPRUNID = 913501");
            TestDatabase.Execute("DELETE FROM TMRPRUN WHERE MRPRUNID = 913501");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 1371");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (1371, 'FG', 'Finished good')");
            // The run starts with MRPID -1. ActionRows later points it at MRP 913501 so that
            // RunCriteria's MRPId filter can match it.
            TestDatabase.Execute("INSERT INTO TMRPRUN (MRPRUNID, MRPID, MRPDATE, TYPE) VALUES (913501, -1, '2026-12-13', 1)");
            // The detail line asks for 25 planned order releases of item 1371, SKU -1, required on
            // 2026-12-20. This matches the quantity and due date that Action(25) proposes.
            TestDatabase.Execute("INSERT INTO TMRPRUNDETAILS (MRPRUNDETAILID, MRPRUNID, SLNO, PLANITEMID, PLANSKUID, REQUIREDPERIOD, PLANNEDORDERRELEASES) VALUES (913502, 913501, 1, 1371, -1, '2026-12-20', 25)");
        }

        /// <summary>
        /// Builds a proposed action for detail 913502 of run 913501 with plan status 1 and the
        /// given quantity. Every reference id is -1, so the action points at none of the rows that
        /// ActionRows creates.
        /// </summary>
        private static MRPActionDTO Action(double Quantity)
        {
            return new MRPActionDTO { MRPRunId = 913501, MRPRunDetailId = 913502, MRPActionSlNo = 1, PlanItemId = 1371, PlanSKUId = -1, MRPActionPlanStatus = 1, MRPActionPlannedQuantity = Quantity,
                MRPActionPlannedStartDate = new DateTime(2026, 12, 15), MRPActionPlannedDueDate = new DateTime(2026, 12, 20), MRPActionPlannedOrderDate = new DateTime(2026, 12, 14),
                StoreId = -1, AllocationId = -1, ReleaseBizTransactionTypeId = -1, PartyId = -1, PartyBranchId = -1, AlternateBOMId = -1, AlternateRoutingId = -1 };
        }

        [Fact]
        public void SaveMRPActionStoresTheProposedOrders()
        {
            SetUp();

            // The list is serialized to JSON and passed as SaveMRPAction's single string argument.
            Program.Run("MRPActionBLL", "SaveMRPAction", new[] { JsonConvert.SerializeObject(new List<MRPActionDTO> { Action(25) }) }, TestDatabase.Login());

            // SetUp emptied TMRPACTION, so a one-element result proves exactly one row was
            // written. That row carries run 913501, detail 913502, item 1371, quantity 25, due
            // date 2026-12-20 and plan status 1, all taken unchanged from the DTO.
            Assert.Equal(new[] { "913501 913502 1371 25 2026-12-20 1" }, TestDatabase.Rows("SELECT MRPRUNID, MRPRUNDETAILID, PLANITEMID, PLANNEDQUANTITY, TO_CHAR(PLANNEDDUEDATE, 'YYYY-MM-DD'), PLANSTATUS FROM TMRPACTION"));
        }

        [Fact]
        public void SaveMRPActionRefusesAnEmptyList()
        {
            SetUp();

            // An empty JSON array is rejected. The test expects the method's exception wrapped in
            // TargetInvocationException and checks for the message code UNIB0105 on the inner
            // exception.
            TargetInvocationException thrown = Assert.Throws<TargetInvocationException>(() => Program.Run("MRPActionBLL", "SaveMRPAction", new[] { "[]" }, TestDatabase.Login()));

            Assert.Contains("UNIB0105", thrown.InnerException.Message);
        }

        /// <summary>
        /// Run 913501 of MRP 913501 (of unit 1) with one proposed indent for FG, 25 to release, and the rows its
        /// reports join (the item's groups, store, BOM, routing, allocation, release type, task and
        /// party branch), all of ids of their own.
        /// </summary>
        private static void ActionRows()
        {
            // Each row holds a table name, a column list whose first column is the id, and the
            // values that follow the id. Every one of these rows gets id 913501.
            string[,] own = { { "MITEMCATEGORY", "ITEMCATEGORYID, ITEMCATEGORYCODE", "'CAT'" }, { "MITEMSUBCATEGORY", "ITEMSUBCATEGORYID, ITEMSUBCATEGORYCODE", "'SUBCAT'" },
                { "MITEMBRAND", "ITEMBRANDID, ITEMBRANDCODE", "'BRAND'" }, { "MMODEL", "MODELID, MODELCODE", "'MODEL'" }, { "MITEMGROUP", "ITEMGROUPID, ITEMGROUPCODE", "'GRP'" },
                { "MSTORE", "STOREID, STORECODE, STORENAME", "'ST', 'Main store'" }, { "MBOM", "BOMID, BOMCODE", "'B1'" }, { "MROUTING", "ROUTINGID, ROUTINGCODE", "'R1'" },
                { "MALLOCATION", "ALLOCATIONID, ALLOCATIONNAME", "'Free'" }, { "MBIZTRANSACTIONTYPE", "BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID", "'IND', 'Indent', -1, 1, 1" },
                { "TTASK", "TASKID, TASKNAME", "'Plan'" }, { "MPARTYBRANCH", "PARTYBRANCHID, PARTYBRANCHCODE", "'PB'" }, { "MMRP", "MRPID, MRPCODE, OUID", "'MRP1', 1" } };
            // Each table's id column is found by splitting the column list at its first comma. For
            // example, the MSTORE row yields "DELETE FROM MSTORE WHERE STOREID = 913501" followed
            // by "INSERT INTO MSTORE (STOREID, STORECODE, STORENAME) VALUES (913501, 'ST', 'Main
            // store')".
            for (int i = 0; i < own.GetLength(0); i++)
            {
                TestDatabase.Execute("DELETE FROM " + own[i, 0] + " WHERE " + own[i, 1].Split(',')[0] + " = 913501");
                TestDatabase.Execute("INSERT INTO " + own[i, 0] + " (" + own[i, 1] + ") VALUES (913501, " + own[i, 2] + ")");
            }
            TestDatabase.Execute("DELETE FROM MUOM WHERE UOMID = 1371");
            TestDatabase.Execute("INSERT INTO MUOM (UOMID, UOMCODE, UOMNAME) VALUES (1371, 'NOS', 'Numbers')");
            // The item takes UOM 1371 as both its purchase and stock UOM. The report test reads
            // the code NOS back as PurchaseUOMCode, and the item is linked to each of the group
            // rows inserted above.
            TestDatabase.Execute("UPDATE MITEM SET PURCHASEUOMID = 1371, STOCKUOMID = 1371, CATEGORYID = 913501, SUBCATEGORYID = 913501, ITEMBRANDID = 913501, MODELID = 913501, ITEMGROUPID = 913501 WHERE ITEMID = 1371");
            TestDatabase.Execute("DELETE FROM MITEMOU WHERE ITEMOUID = 913501");
            // The item is set up in OU 1, the same OU that the MRP row 913501 carries.
            TestDatabase.Execute("INSERT INTO MITEMOU (ITEMOUID, ITEMID, OUID) VALUES (913501, 1371, 1)");
            TestDatabase.Execute("UPDATE TMRPRUN SET MRPID = 913501 WHERE MRPRUNID = 913501");
            // Action 913501 proposes 25 with status 1, plan type 2 and planned action 1, and it is
            // firm. Its store, allocation, BOM, routing, release type, party branch and task all
            // point to the 913501 rows above, so the reports' joins can find every one of them.
            TestDatabase.Execute("INSERT INTO TMRPACTION (MRPACTIONID, MRPRUNID, MRPRUNDETAILID, SLNO, PLANITEMID, PLANSKUID, PLANNEDQUANTITY, PLANSTATUS, PLANTYPE, PLANNEDACTION, ISFIRMPLAN, STOREID, ALLOCATIONID, "
                + "ALTERNATEBOMID, ALERNATEROUTINGID, RELEASEBIZTRANSACTIONTYPEID, PARTYBRANCHID, TASKID) VALUES (913501, 913501, 913502, 1, 1371, -1, 25, 1, 2, 1, 1, 913501, 913501, 913501, 913501, 913501, 913501, 913501)");
        }

        /// <summary>
        /// One criteria section with two EqualTo filters, MRPRunId 913501 and MRPId 913501. Both
        /// report tests pass it as the third argument.
        /// </summary>
        private static string RunCriteria()
        {
            return "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"MRPRunId\",\"FieldValue\":\"913501\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"MRPId\",\"FieldValue\":\"913501\",\"OperationType\":\"EqualTo\"}]}]}";
        }

        [Fact]
        public void GetMRPActionDetailsGivesTheRunsProposedOrders()
        {
            SetUp();
            ActionRows();

            string json = (string)Program.Run("MRPActionBLL", "GetMRPActionDetails", new[] { "0", "10", RunCriteria() }, TestDatabase.Login());

            // The report returns words rather than stored codes. Plan status 1 comes back as
            // ToBeRelease, and the item's purchase UOM comes back as NOS.
            Assert.Equal(new[] { "FG NOS Make PR 25 ToBeRelease" }, JsonConvert.DeserializeObject<List<MRPActionDetailReportDTO>>(json)
                .Select(a => a.ItemCode + " " + a.PurchaseUOMCode + " " + a.Type + " " + a.PlanType + " " + a.PlannedQuantity + " " + a.PlanStatus));
        }

        [Fact]
        public void GetMRPRUNWITHActionGivesTheRunsLinesWithTheirActions()
        {
            SetUp();
            ActionRows();

            string json = (string)Program.Run("MRPActionBLL", "GetMRPRUNWITHAction", new[] { "0", "10", RunCriteria() }, TestDatabase.Login());

            // The same action reads as plan type Indent in this report but PR in
            // GetMRPActionDetails. The task name Plan is reached through TASKID. PlannedQuantity
            // is cast to double before joining, so the text is compared in double's format.
            Assert.Equal(new[] { "913501 FG 25 Indent ToBeRelease Plan" }, JsonConvert.DeserializeObject<List<MRPRunWithActionReportDTO>>(json)
                .Select(a => a.MRPActionId + " " + a.ItemCode + " " + (double)a.PlannedQuantity + " " + a.ActionPlanType + " " + a.ActionPlanStatus + " " + a.TaskName));
        }

        /// <summary>
        /// FG is set up in a second unit too (OU 2, a lead time of its own); the run's MRP plans for unit 1.
        /// </summary>
        private static void SecondUnitOfTheItem()
        {
            // Adds a second MITEMOU row for item 1371, in OU 2 with lead time 9. An item lookup
            // that ignored OU would then find two rows for the one action.
            TestDatabase.Execute("DELETE FROM MITEMOU WHERE ITEMOUID = 913502");
            TestDatabase.Execute("INSERT INTO MITEMOU (ITEMOUID, ITEMID, OUID, LEADTIME) VALUES (913502, 1371, 2, 9)");
        }

        [Fact]
        public void GetMRPActionDetailsGivesEachActionOnceForAnItemOfTwoUnits()
        {
            SetUp();
            ActionRows();
            SecondUnitOfTheItem();
            // SetUp never deletes MITEMOU, and ActionRows only deletes ITEMOUID 913501. The
            // finally block removes row 913502 even when the assertion fails, so it cannot leak
            // into later tests.
            try
            {
                string json = (string)Program.Run("MRPActionBLL", "GetMRPActionDetails", new[] { "0", "10", RunCriteria() }, TestDatabase.Login());

                // A single "FG 25" entry shows the action is not repeated once per OU row of the
                // item.
                Assert.Equal(new[] { "FG 25" }, JsonConvert.DeserializeObject<List<MRPActionDetailReportDTO>>(json).Select(a => a.ItemCode + " " + a.PlannedQuantity));
            }
            finally
            {
                TestDatabase.Execute("DELETE FROM MITEMOU WHERE ITEMOUID = 913502");
            }
        }

        [Fact]
        public void GetMRPRUNWITHActionGivesEachActionOnceForAnItemOfTwoUnits()
        {
            SetUp();
            ActionRows();
            SecondUnitOfTheItem();
            try
            {
                string json = (string)Program.Run("MRPActionBLL", "GetMRPRUNWITHAction", new[] { "0", "10", RunCriteria() }, TestDatabase.Login());

                Assert.Equal(new[] { "913501 FG 25" }, JsonConvert.DeserializeObject<List<MRPRunWithActionReportDTO>>(json).Select(a => a.MRPActionId + " " + a.ItemCode + " " + (double)a.PlannedQuantity));
            }
            finally
            {
                TestDatabase.Execute("DELETE FROM MITEMOU WHERE ITEMOUID = 913502");
            }
        }

        [Fact]
        public void ReAssignQuantityBasedOnWipTakesTheUnlinkedWipOffThePlannedQuantitiesFromTheLastOrderBack()
        {
            SetUp();
            TestDatabase.Execute("DELETE FROM TSTOCKPOSITION WHERE ITEMID = 1371");
            // The item has good unlinked WIP of 3 for SKU 913501 and 4 for SKU 913502 (plus 1
            // rework) in OU 1. A third row of 50 for SKU 913502 sits in OU 2.
            TestDatabase.Execute("INSERT INTO TSTOCKPOSITION (OUID, STOREID, ITEMID, SKUID, UNLINKEDWIPGOODQUANTITY, UNLINKEDWIPREWORKQUANTITY) VALUES (1, 1, 1371, 913501, 3, 0), (1, 1, 1371, 913502, 4, 1), (2, 1, 1371, 913502, 50, 0)");
            // Two indents for item 1371. The first plans 6 of SKU 913501. The second plans 10 of
            // SKU 913502 and carries one material needing 2.5 per unit.
            string indents = "[{\"IndentDetailArray\":[{\"ItemId\":1371,\"SKUId\":913501,\"IndentDetailPlannedQuantity\":6,\"IndentMaterialArray\":[]}]},"
                + "{\"IndentDetailArray\":[{\"ItemId\":1371,\"SKUId\":913502,\"IndentDetailPlannedQuantity\":10,\"IndentMaterialArray\":[{\"IndentMaterialMaterialRequiredPer\":2.5}]}]}]";

            List<IndentDTO> result = (List<IndentDTO>)Program.Run("MRPActionBLL", "ReAssignQuantityBasedOnWip", new[] { indents }, TestDatabase.Login());

            // For SKU 913502 the expectation is 10 - 4 = 6 planned and 4 allotted. WIP good reads
            // 4, not 54, so the OU 2 row is left out. Rework 1 is reported but not subtracted.
            // Material required is 6 × 2.5 = 15, with final 15. The SKU 913501 line is expected at
            // 0 planned and 0 allotted with WIP good 3.
            Assert.Equal(new[] { "0 0 3", "6 4 4 1 15 15" }, result.Select(i => i.IndentDetailArray[0]).Select(d => string.Join(" ", new[] { d.IndentDetailPlannedQuantity, d.IndentDetailAllotedGoodQuantity, d.StockPositionUnLinkedWIPGoodQuantity }
                .Concat(d.SKUId == 913502 ? new[] { d.StockPositionUnLinkedWIPReworkQuantity, d.IndentMaterialArray[0].IndentMaterialRequiredQuantity, d.IndentMaterialArray[0].IndentMaterialFinalQuantity } : new double[0]))));
        }

        /// <summary>
        /// The rows of a release of action 913501: its make-order type 913501 (class 913501) for supplier
        /// 913501, the action planned from tomorrow on, and no order of the type yet.
        /// </summary>
        private static void ReleaseRows()
        {
            // Calls SetUp and ActionRows itself, so each release test needs only this one call.
            SetUp();
            ActionRows();
            // Schedule and detail rows are found through their head's DOCUMENTID, so they are
            // deleted before the heads. Deleting the heads first would leave these subqueries
            // nothing to match.
            TestDatabase.Execute("DELETE FROM TMMSCHEDULE WHERE DOCUMENTID IN (SELECT DOCUMENTID FROM TMMHEAD WHERE BIZTRANSACTIONTYPEID = 913501)");
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTID IN (SELECT DOCUMENTID FROM TMMHEAD WHERE BIZTRANSACTIONTYPEID = 913501)");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE BIZTRANSACTIONTYPEID = 913501");
            TestDatabase.Execute("DELETE FROM MPARTY WHERE PARTYID = 913501");
            TestDatabase.Execute("DELETE FROM MACCOUNT WHERE ACCOUNTID = 913501");
            TestDatabase.Execute("DELETE FROM MEMPLOYEE WHERE EMPLOYEEID = 913501");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONCLASS WHERE BIZTRANSACTIONCLASSID = 913501");
            // Period 1 and OU 1 are not test-specific ids and are never deleted, so ON CONFLICT DO
            // NOTHING keeps any existing row. Period 1 is the one the release type 913501 refers
            // to.
            TestDatabase.Execute("INSERT INTO MPERIOD (PERIODID, PERIODCODE, PERIODNAME, FROMDATE, TODATE) VALUES (1, '2026', '2026-27', '2026-04-01', '2027-03-31') ON CONFLICT DO NOTHING");
            TestDatabase.Execute("INSERT INTO MORGANIZATIONUNIT (OUID, ORGANIZATIONUNITCODE, ORGANIZATIONUNITNAME) VALUES (1, 'OU1', 'Plant') ON CONFLICT DO NOTHING");
            // The account is inserted before the party, because party 913501 refers to it through
            // CONTROLACCOUNTID.
            TestDatabase.Execute("INSERT INTO MACCOUNT (ACCOUNTID, ACCOUNTCODE, ACCOUNTNAME) VALUES (913501, 'SUPAC', 'Supplier account')");
            TestDatabase.Execute("INSERT INTO MPARTY (PARTYID, PARTYCODE, PARTYNAME, CONTROLACCOUNTID) VALUES (913501, 'SUP', 'Supplier', 913501)");
            TestDatabase.Execute("INSERT INTO MEMPLOYEE (EMPLOYEEID, EMPLOYEECODE, EMPLOYEENAME) VALUES (913501, 'BUY', 'Buyer')");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONCLASS (BIZTRANSACTIONCLASSID, BIZTRANSACTIONCLASSCODE, BIZTRANSACTIONCLASSNAME, MODULEID, STOCKPOSTTYPE, WIPPOSTTYPE, ISWIPPOSTING, ISPARTYAPPLICABLE) VALUES (913501, 'MO', 'Make order', -1, 2, 2, 1, 0)");
            // Points release type 913501 at the new class 913501, replacing the class -1 that
            // ActionRows gave it, and switches on its form-details, cost-centre and allocation
            // flags.
            TestDatabase.Execute("UPDATE MBIZTRANSACTIONTYPE SET BIZTRANSACTIONCLASSID = 913501, ISFORMDETAILS = 1, ISCOSTCENTER = 1, ISALLOCATION = 1 WHERE BIZTRANSACTIONTYPEID = 913501");
            // Dates are set relative to CURRENT_DATE so that, on whatever day the test runs, the
            // order date is tomorrow, the start is in 2 days, the due date is in 7 and the firm
            // date is tomorrow. The action gets party 913501, branch -1 and plan type 1.
            TestDatabase.Execute("UPDATE TMRPACTION SET PARTYID = 913501, PARTYBRANCHID = -1, PLANTYPE = 1, RELEASETYPE = 0, PLANNEDSTARTDATE = CURRENT_DATE + 2, PLANNEDORDERDATE = CURRENT_DATE + 1, PLANNEDDUEDATE = CURRENT_DATE + 7, FIRMDATE = CURRENT_DATE + 1, REMARKS = '' WHERE MRPACTIONID = 913501");
            // Sets the item's introduced and revision dates from 2026-01-01 to 9999-12-31.
            TestDatabase.Execute("UPDATE MITEM SET INTRODUCEDDATE = '2026-01-01', ITEMREVISEDFROM = '2026-01-01', ITEMREVISEDTO = '9999-12-31', CREATEDON = '2026-01-01', MODIFIEDON = '2026-01-01' WHERE ITEMID = 1371");
        }

        [Fact]
        public void SavePRPOWOReleasesTheSelectedMakeActionAsAnOrderOfItsParty()
        {
            ReleaseRows();

            string result;
            using (new MailServerStandIn(FrameworkSettings.CommonConfig("MailServer"), int.Parse(FrameworkSettings.CommonConfig("MailPort"))))
            {
                result = (string)Program.Run("MRPActionBLL", "SavePRPOWO", new[] { "2", "913501", "1", "1", "[{\"MRPActionId\":913501}]" }, TestDatabase.Login());
            }

            // The reply names the new document, and its number begins with the type code IND/. The
            // substring from "IND/" onward, trimmed, is the DOCUMENTNUMBER looked up next.
            Assert.StartsWith(" Record saved with :IND/", result);
            string number = result.Substring(result.IndexOf("IND/")).Trim();
            // One head and detail pair exists for type 913501. It carries the action's party
            // 913501, branch -1, item 1371, quantity 25 and allocation 913501.
            Assert.Equal(new[] { number + " 913501 -1 1371 25 913501" }, TestDatabase.Rows("SELECT h.DOCUMENTNUMBER, h.PARTYID, h.PARTYBRANCHID, d.ITEMID, d.GOODQUANTITY, d.ALLOCATIONID FROM TMMHEAD h JOIN TMMDETAIL d ON d.DOCUMENTID = h.DOCUMENTID WHERE h.BIZTRANSACTIONTYPEID = 913501"));
            // Releasing moves the action's plan status from 1 to 2.
            Assert.Equal(new[] { "2" }, TestDatabase.Rows("SELECT PLANSTATUS FROM TMRPACTION WHERE MRPACTIONID = 913501"));
        }

        /// <summary>
        /// Order actions for FG (25) and SUB (7) of one allocation, neither item with a routing: the
        /// work order of each item is tried for that item (and refused, as it has no routing).
        /// </summary>
        [Fact]
        public void SavePRPOWORaisesTheWorkOrdersOfAnAllocationForEachOfItsItems()
        {
            ReleaseRows();
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 1372");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (1372, 'SUB', 'Sub assembly')");
            // Action 913501 is switched from plan type 1, as set by ReleaseRows, to plan type 2.
            TestDatabase.Execute("UPDATE TMRPACTION SET PLANTYPE = 2 WHERE MRPACTIONID = 913501");
            // Copies action 913501 as 913502 for item SUB with quantity 7 and serial number 2.
            // Allocation, party, dates and every other column stay the same.
            TestDatabase.Execute("INSERT INTO TMRPACTION (MRPACTIONID, MRPRUNID, MRPRUNDETAILID, SLNO, PLANITEMID, PLANSKUID, PLANNEDQUANTITY, PLANSTATUS, PLANTYPE, PLANNEDACTION, ISFIRMPLAN, STOREID, ALLOCATIONID, ALTERNATEBOMID, ALERNATEROUTINGID, "
                + "RELEASEBIZTRANSACTIONTYPEID, PARTYID, PARTYBRANCHID, TASKID, PLANNEDSTARTDATE, PLANNEDORDERDATE, PLANNEDDUEDATE, FIRMDATE, REMARKS) "
                + "SELECT 913502, MRPRUNID, MRPRUNDETAILID, 2, 1372, PLANSKUID, 7, PLANSTATUS, PLANTYPE, PLANNEDACTION, ISFIRMPLAN, STOREID, ALLOCATIONID, ALTERNATEBOMID, ALERNATEROUTINGID, "
                + "RELEASEBIZTRANSACTIONTYPEID, PARTYID, PARTYBRANCHID, TASKID, PLANNEDSTARTDATE, PLANNEDORDERDATE, PLANNEDDUEDATE, FIRMDATE, REMARKS FROM TMRPACTION WHERE MRPACTIONID = 913501");

            string result = (string)Program.Run("MRPActionBLL", "SavePRPOWO", new[] { "2", "913501", "0", "0", "[{\"MRPActionId\":913501},{\"MRPActionId\":913502}]" }, TestDatabase.Login());

            // The reply holds one line per item, each naming the item and its code. It is split on
            // CRLF, and lines are trimmed with blanks dropped before comparing, so both actions of
            // the allocation are tried separately.
            Assert.Equal(new[] { "Not done for Finished good because Routing not set for the Item Code:FG", "Not done for Sub assembly because Routing not set for the Item Code:SUB" },
                result.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).Select(l => l.Trim()).Where(l => l != ""));
        }

        [Fact]
        public void ExecuteSelectionWorkBenchStartsTheReleaseOfTheSelectedActionAndMailsTheOrdersNumber()
        {
            ReleaseRows();

            object started;
            MailServerStandInMessage mail = null;
            using (MailServerStandIn mailServer = new MailServerStandIn(FrameworkSettings.CommonConfig("MailServer"), int.Parse(FrameworkSettings.CommonConfig("MailPort"))))
            {
                // Takes the same arguments as the SavePRPOWO test. The mail is not expected by the
                // time the call returns, so it is polled for afterwards.
                started = Program.Run("MRPActionBLL", "ExecuteSelectionWorkBench", new[] { "2", "913501", "1", "1", "[{\"MRPActionId\":913501}]" }, TestDatabase.Login());
                // Checks every 500 ms, up to 60 times (30 seconds), and stops at the first message
                // whose subject contains "workbench".
                for (int wait = 0; wait < 60 && mail == null; wait++)
                {
                    System.Threading.Thread.Sleep(500);
                    mail = mailServer.Messages.FirstOrDefault(m => m.Subject.Contains("workbench"));
                }
            }

            Assert.Equal(true, started);
            // Single() requires exactly one order of type 913501 for party 913501 holding 25 of
            // item 1371.
            string number = TestDatabase.Rows("SELECT h.DOCUMENTNUMBER FROM TMMHEAD h JOIN TMMDETAIL d ON d.DOCUMENTID = h.DOCUMENTID WHERE h.BIZTRANSACTIONTYPEID = 913501 AND h.PARTYID = 913501 AND d.ITEMID = 1371 AND d.GOODQUANTITY = 25").Single();
            Assert.StartsWith("Execute workbench done", mail.Subject);
            // The mail body repeats the text that SavePRPOWO returns, after "Number are" and two
            // spaces.
            Assert.Contains("Number are  Record saved with :" + number, mail.Body);
            Assert.Equal(new[] { "2" }, TestDatabase.Rows("SELECT PLANSTATUS FROM TMRPACTION WHERE MRPACTIONID = 913501"));
        }

        [Fact]
        public void AssignIndentResoucreDuringSaveGivesTheLineTheResourcesOfItsStepsWorkCentreTimedOnItsCalendar()
        {
            SetUp();
            TestDatabase.Execute("DELETE FROM MBILLOFRESOURCE WHERE BILLOFRESOURCEID IN (913511, 913512)");
            TestDatabase.Execute("DELETE FROM MROUTINGVERSIONDETAIL WHERE ROUTINGDETAILID = 913511");
            TestDatabase.Execute("DELETE FROM MWORKCENTER WHERE WORKCENTERID = 913511");
            TestDatabase.Execute("DELETE FROM MRESOURCETYPE WHERE RESOURCETYPEID = 913511");
            TestDatabase.Execute("INSERT INTO MRESOURCETYPE (RESOURCETYPEID, RESOURCETYPECODE, RESOURCETYPENAME) VALUES (913511, 'OPR', 'Operator')");
            // The work centre starts at 480 and has 600 working minutes.
            TestDatabase.Execute("INSERT INTO MWORKCENTER (WORKCENTERID, WORKCENTERCODE, WORKCENTERNAME, STARTTIME, WORKINGMINUTES) VALUES (913511, 'LTH', 'Lathe', 480, 600)");
            // Routing step 913511 runs on work centre 913511 with lead time 3 in lead-time UOM 1.
            TestDatabase.Execute("INSERT INTO MROUTINGVERSIONDETAIL (ROUTINGDETAILID, ROUTINGVERSIONID, SLNO, WORKCENTERID, LEADTIMEUOM, MANUFACTURINGLEADTIME) VALUES (913511, 913511, 1, 913511, 1, 3)");
            // Bill of resource 913511 is type 4 and tied to the work centre. 913512 is type 0 and
            // tied to the routing step. Both are valid from 2026 onward.
            TestDatabase.Execute("INSERT INTO MBILLOFRESOURCE (BILLOFRESOURCEID, TYPE, SLNO, ROUTINGDETAILID, RESOURCETYPEID, WORKCENTERID, NESTINGPLANID, FROMDATE, TODATE) VALUES "
                + "(913511, 4, 1, -1, 913511, 913511, -1, '2026-01-01', '9999-12-31'), (913512, 0, 1, 913511, 913511, -1, -1, '2026-01-01', '9999-12-31')");
            string indent = "{\"IndentIndentDate\":\"2026-12-14T00:00:00\",\"IndentDetailArray\":[{\"RoutingDetailId\":913511,\"IndentDetailPlannedQuantity\":10,\"IndentDetailReleaseStatus\":3}]}";

            IndentDTO result = (IndentDTO)Program.Run("MRPActionBLL", "AssignIndentResoucreDuringSave", new[] { indent }, TestDatabase.Login());

            IndentDetailDTO line = result.IndentDetailArray[0];
            Assert.Equal(0, line.IndentDetailReleaseStatus);
            // Only the work centre's resource 913511 is expected. Its duration is 3 × 10 = 30,
            // with UOM 1 taken as minutes. It starts on the indent date at 0 and ends the same day
            // at 30. The line's release status goes from 3 to 0.
            Assert.Equal(new[] { "1 913511 913511 30 2026-12-14 0 2026-12-14 30" }, line.IndentResourceArray.Select(r => r.IndentResourceSlNo + " " + r.BillofResourceId + " " + r.ResourceTypeId + " " + r.IndentResourcePlanDuration + " "
                + r.IndentResourcePlanStartDate.ToString("yyyy-MM-dd") + " " + r.IndentResourcePlanStartTime + " " + r.IndentResourcePlanEndDate.ToString("yyyy-MM-dd") + " " + r.IndentResourcePlanEndTime));
        }

        [Fact]
        public void AssignIndentResoucreDuringSaveTurnsLeadTimesInHoursAndSecondsIntoMinutes()
        {
            SetUp();
            TestDatabase.Execute("DELETE FROM MBILLOFRESOURCE WHERE BILLOFRESOURCEID = 913511");
            TestDatabase.Execute("DELETE FROM MROUTINGVERSIONDETAIL WHERE ROUTINGDETAILID IN (913513, 913514)");
            TestDatabase.Execute("DELETE FROM MWORKCENTER WHERE WORKCENTERID = 913511");
            TestDatabase.Execute("DELETE FROM MRESOURCETYPE WHERE RESOURCETYPEID = 913511");
            TestDatabase.Execute("INSERT INTO MRESOURCETYPE (RESOURCETYPEID, RESOURCETYPECODE, RESOURCETYPENAME) VALUES (913511, 'OPR', 'Operator')");
            TestDatabase.Execute("INSERT INTO MWORKCENTER (WORKCENTERID, WORKCENTERCODE, WORKCENTERNAME, STARTTIME, WORKINGMINUTES) VALUES (913511, 'LTH', 'Lathe', 480, 600)");
            // Step 913513 has a lead time of 0.5 in UOM 2, and step 913514 has 90 in UOM 0, both
            // on the same work centre.
            TestDatabase.Execute("INSERT INTO MROUTINGVERSIONDETAIL (ROUTINGDETAILID, ROUTINGVERSIONID, SLNO, WORKCENTERID, LEADTIMEUOM, MANUFACTURINGLEADTIME) VALUES (913513, 913511, 1, 913511, 2, 0.5), (913514, 913511, 2, 913511, 0, 90)");
            TestDatabase.Execute("INSERT INTO MBILLOFRESOURCE (BILLOFRESOURCEID, TYPE, SLNO, ROUTINGDETAILID, RESOURCETYPEID, WORKCENTERID, NESTINGPLANID, FROMDATE, TODATE) VALUES (913511, 4, 1, -1, 913511, 913511, -1, '2026-01-01', '9999-12-31')");
            string indent = "{\"IndentIndentDate\":\"2026-12-14T00:00:00\",\"IndentDetailArray\":[{\"RoutingDetailId\":913513,\"IndentDetailPlannedQuantity\":10},{\"RoutingDetailId\":913514,\"IndentDetailPlannedQuantity\":10}]}";

            IndentDTO result = (IndentDTO)Program.Run("MRPActionBLL", "AssignIndentResoucreDuringSave", new[] { indent }, TestDatabase.Login());

            // UOM 2 acts as hours: 0.5 × 60 × 10 = 300 minutes. UOM 0 acts as seconds: 90 / 60 ×
            // 10 = 15 minutes. Each line gets the work centre's single resource, ending on the
            // indent date at its duration.
            Assert.Equal(new[] { "300 2026-12-14 300", "15 2026-12-14 15" }, result.IndentDetailArray.Select(d => d.IndentResourceArray.Single())
                .Select(r => r.IndentResourcePlanDuration + " " + r.IndentResourcePlanEndDate.ToString("yyyy-MM-dd") + " " + r.IndentResourcePlanEndTime));
        }
    }
}
