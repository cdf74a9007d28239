/*
 * Runs the bill-of-resource business calls end to end against the test database. Each test reseeds
 * fixed rows, then calls one method by class and method name through Program.Run, passing JSON or
 * plain-string arguments and the test login. It then checks either the returned value or the rows
 * left in the tables. The database is the only shared state, so every test starts with SetUp, and
 * tests that need routings, machines or an older version add those rows afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.BIllOfResource;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class BillOfResourceBLLTests
    {
        /// <summary>
        /// Item resources (type 1) of items 1361 (version 1) and 1362, with resource type 1361.
        /// </summary>
        private static void SetUp()
        {
            // The whole bill-of-resource table is emptied, not just the rows for these items, so
            // rows left by other tests cannot appear in the full-table row lists asserted below.
            // Each delete runs before its matching insert so a rerun never meets duplicate keys.
            TestDatabase.Execute("DELETE FROM MBILLOFRESOURCE");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID IN (1361, 1362)");
            TestDatabase.Execute("DELETE FROM MRESOURCETYPE WHERE RESOURCETYPEID = 1361");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (1361, 'FG', 'Finished good'), (1362, 'SUB', 'Sub assembly')");
            TestDatabase.Execute("INSERT INTO MRESOURCETYPE (RESOURCETYPEID, RESOURCETYPECODE, RESOURCETYPENAME) VALUES (1361, 'LAB', 'Labour')");
            // Seeds two type-1 rows, both version 1 and open from 2026-12-01 to 9999-12-31: item
            // 1361 needs 2 resources for 1.5 and item 1362 needs 1 resource for 4. Routing,
            // operation, nesting plan and work centre are all -1.
            TestDatabase.Execute("INSERT INTO MBILLOFRESOURCE (BILLOFRESOURCEID, TYPE, SLNO, ITEMID, ROUTINGDETAILID, ROUTINGOPERATIONID, RESOURCETYPEID, NUMBEROFRESOURCES, TIMEREQUIRED, VERSION, FROMDATE, TODATE, NESTINGPLANID, WORKCENTERID) VALUES "
                + "(913401, 1, 1, 1361, -1, -1, 1361, 2, 1.5, 1, '2026-12-01', '9999-12-31', -1, -1), (913402, 1, 1, 1362, -1, -1, 1361, 1, 4, 1, '2026-12-01', '9999-12-31', -1, -1)");
        }

        /// <summary>
        /// Builds criteria JSON with one section holding a single EqualTo condition on ItemId. For
        /// 1361 the value is the quoted string "1361".
        /// </summary>
        private static string ItemCriteria(int ItemId)
        {
            return "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ItemId\",\"FieldValue\":\"" + ItemId + "\",\"OperationType\":\"EqualTo\"}]}]}";
        }

        [Fact]
        public void SaveBillOfResourceDetailStoresTheItemsResources()
        {
            SetUp();
            // A second resource for item 1361 with serial number 2, so the seeded row with serial
            // 1 should survive beside it.
            List<BillOfResourceDTO> resources = new List<BillOfResourceDTO>
            {
                new BillOfResourceDTO { BillOfResourceType = 1, BillOfResourceSlNo = 2, ItemId = 1361, RoutingDetailId = -1, RoutingOperationId = -1, ResourceTypeId = 1361, NestingPlanId = -1, WorkCenterId = -1,
                    BillOfResourceNumberOfResources = 3, BillOfResourceTimeRequired = 0.5, BillOfResourceFromDate = new DateTime(2026, 12, 1), BillOfResourceToDate = new DateTime(9999, 12, 31) }
            };

            object saved = Program.Run("BillOfResourceBLL", "SaveBillOfResourceDetail", new[] { JsonConvert.SerializeObject(resources) }, TestDatabase.Login());

            Assert.Equal(true, saved);
            // The rows are ordered by serial number, so the expected list is the seeded row
            // (serial 1, 2 resources, 1.5) followed by the saved one (serial 2, 3 resources, 0.5).
            Assert.Equal(new[] { "1 2 1.5", "2 3 0.5" }, TestDatabase.Rows("SELECT SLNO, NUMBEROFRESOURCES, TIMEREQUIRED FROM MBILLOFRESOURCE WHERE ITEMID = 1361 ORDER BY SLNO"));
        }

        [Fact]
        public void SaveBillOfResourceDetailOfANewVersionThatFailsLeavesTheEarlierVersionOpen()
        {
            SetUp();
            // Adds an earlier type-0 version 1 of item 1361, open from 2026-01-01 with no end,
            // which a new version saved from 2026-12-01 would have to follow.
            TestDatabase.Execute("INSERT INTO MBILLOFRESOURCE (BILLOFRESOURCEID, TYPE, SLNO, ITEMID, ROUTINGDETAILID, ROUTINGOPERATIONID, RESOURCETYPEID, NUMBEROFRESOURCES, VERSION, FROMDATE, TODATE, NESTINGPLANID, WORKCENTERID) VALUES "
                + "(913403, 0, 1, 1361, -1, -1, 1361, 1, 1, '2026-01-01', '9999-12-31', -1, -1)");
            // The counter's last number is set just below the id of the row inserted above
            // (913403), and the save that follows is expected to throw.
            TestDatabase.Execute("DELETE FROM MAUTONUMBER WHERE KEYNAME = 'BILLOFRESOURCE'");
            TestDatabase.Execute("INSERT INTO MAUTONUMBER (KEYNAME, LASTNUMBER) VALUES ('BILLOFRESOURCE', 913402)");
            List<BillOfResourceDTO> resources = new List<BillOfResourceDTO>
            {
                new BillOfResourceDTO { BillOfResourceType = 0, BillOfResourceSlNo = 1, ItemId = 1361, RoutingDetailId = -1, RoutingOperationId = -1, ResourceTypeId = 1361, NestingPlanId = -1, WorkCenterId = -1,
                    BillOfResourceNumberOfResources = 2, BillOfResourceVersion = 1, BillOfResourceFromDate = new DateTime(2026, 12, 1), BillOfResourceToDate = new DateTime(9999, 12, 31) }
            };

            Assert.ThrowsAny<Exception>(() => Program.Run("BillOfResourceBLL", "SaveBillOfResourceDetail", new[] { JsonConvert.SerializeObject(resources) }, TestDatabase.Login()));

            // After the failed save, the only type-0 row must still be 913403 at version 1 with
            // its end date unchanged at 9999-12-31.
            Assert.Equal(new[] { "913403 1 9999-12-31" }, TestDatabase.Rows("SELECT BILLOFRESOURCEID, VERSION, TO_CHAR(TODATE, 'YYYY-MM-DD') FROM MBILLOFRESOURCE WHERE TYPE = 0"));
        }

        [Fact]
        public void BillOfResourceVersionPicklistGivesTheVersionsOfTheItem()
        {
            SetUp();

            string json = (string)Program.Run("BillOfResourceBLL", "BillOfResourceVersionPicklist", new[] { ItemCriteria(1361) }, TestDatabase.Login());

            // Item 1361 has one seeded version, so the picklist should give exactly one entry:
            // item 1361, version 1, starting 2026-12-01.
            Assert.Equal(new[] { "1361 1 2026-12-01" }, JsonConvert.DeserializeObject<List<BillOfResourcePicklistDTO>>(json).Select(v => v.ItemId + " " + v.Version + " " + v.FromDate.ToString("yyyy-MM-dd")));
        }

        [Fact]
        public void GetBillOfResourceListsGivesTheResourcesOfTheItem()
        {
            SetUp();

            // The second argument is passed as the string "0".
            string json = (string)Program.Run("BillOfResourceBLL", "GetBillOfResourceLists", new[] { ItemCriteria(1362), "0" }, TestDatabase.Login());

            // Only item 1362's row should come back, with its item code SUB taken from MITEM and
            // its single resource.
            Assert.Equal(new[] { "913402 SUB 1" }, JsonConvert.DeserializeObject<List<BillOfResourceDTO>>(json).Select(r => r.BillOfResourceId + " " + r.ItemCode + " " + r.BillOfResourceNumberOfResources));
        }

        [Fact]
        public void GetBillOfResourceListsOfAWorkCentreGivesTheRoutingStepsLeadTimeInDaysAsHours()
        {
            SetUp();
            // Clears earlier routing rows in child-to-parent order: version details, then
            // versions, then the routing.
            TestDatabase.Execute("DELETE FROM MROUTINGVERSIONDETAIL WHERE ROUTINGVERSIONID = 913421");
            TestDatabase.Execute("DELETE FROM MROUTINGVERSION WHERE ROUTINGID = 913421");
            TestDatabase.Execute("DELETE FROM MROUTING WHERE ROUTINGID = 913421");
            TestDatabase.Execute("INSERT INTO MROUTING (ROUTINGID, ROUTINGCODE, ITEMID) VALUES (913421, 'R-SUB', 1362)");
            TestDatabase.Execute("INSERT INTO MROUTINGVERSION (ROUTINGVERSIONID, ROUTINGID, VERSION, FROMDATE, TODATE) VALUES (913421, 913421, 1, '2026-01-01', '9999-12-31')");
            // The step has a manufacturing lead time of 1.5 with LEADTIMEUOM 3, and this value is
            // expected to replace the time on the resource row.
            TestDatabase.Execute("INSERT INTO MROUTINGVERSIONDETAIL (ROUTINGDETAILID, ROUTINGVERSIONID, SLNO, PROCESSID, WORKCENTERID, MANUFACTURINGLEADTIME, LEADTIMEUOM) VALUES (913421, 913421, 1, 913421, -1, 1.5, 3)");
            // The criteria name the item twice (ItemId and ItemIds), the routing step's process
            // 913421 and work centre -1, which matches the step and the seeded resource row.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ItemId\",\"FieldValue\":\"1362\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"ItemIds\",\"FieldValue\":\"1362\",\"OperationType\":\"EqualTo\"},"
                + "{\"FieldName\":\"ProcessId\",\"FieldValue\":\"913421\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"WorkCenterId\",\"FieldValue\":\"-1\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("BillOfResourceBLL", "GetBillOfResourceLists", new[] { criteria, "0" }, TestDatabase.Login());

            // The seeded row 913402 stores a time of 4, yet 36 is expected: 1.5 × 24 from the
            // routing step, as the test name describes.
            Assert.Equal(new[] { "913402 36" }, JsonConvert.DeserializeObject<List<BillOfResourceDTO>>(json).Select(r => r.BillOfResourceId + " " + r.BillOfResourceTimeRequired));
        }

        [Fact]
        public void DeleteBillOfResourceOnDetailRemovesOnlyTheNamedResource()
        {
            SetUp();
            // Only the id and the routing keys are filled in; the other DTO fields keep their
            // defaults.
            List<BillOfResourceDTO> resources = new List<BillOfResourceDTO> { new BillOfResourceDTO { BillOfResourceId = 913401, ItemId = 1361, RoutingDetailId = -1, RoutingOperationId = -1 } };

            Program.Run("BillOfResourceBLL", "DeleteBillOfResourceOnDetail", new[] { JsonConvert.SerializeObject(resources) }, TestDatabase.Login());

            // Row 913401 is gone and 913402 of the other item is untouched.
            Assert.Equal(new[] { "913402" }, TestDatabase.Rows("SELECT BILLOFRESOURCEID FROM MBILLOFRESOURCE"));
        }

        [Fact]
        public void DeleteBillOfResourceOnResourceTypeAnswersTrueAndLeavesTheResources()
        {
            SetUp();

            // The resource type id is passed as a plain string, not JSON.
            object deleted = Program.Run("BillOfResourceBLL", "DeleteBillOfResourceOnResourceType", new[] { "1361" }, TestDatabase.Login());

            Assert.Equal(true, deleted);
            // The call reports true, yet both seeded rows that use resource type 1361 are still
            // present.
            Assert.Equal(new[] { "913401", "913402" }, TestDatabase.Rows("SELECT BILLOFRESOURCEID FROM MBILLOFRESOURCE ORDER BY BILLOFRESOURCEID"));
        }

        [Fact]
        public void GetBillOfResourceListGivesTheResourcesOfTheItemsLatestRoutingStepOfTheProcessWithTheMachine()
        {
            SetUp();
            TestDatabase.Execute("DELETE FROM MROUTINGVERSIONDETAIL WHERE ROUTINGVERSIONID IN (913411, 913412)");
            TestDatabase.Execute("DELETE FROM MROUTINGVERSION WHERE ROUTINGID = 913411");
            TestDatabase.Execute("DELETE FROM MROUTING WHERE ROUTINGID = 913411");
            TestDatabase.Execute("DELETE FROM MMACHINE WHERE MACHINEID = 913411");
            // Sets the resource nature of type 1361 to 0; the machine code and name are then
            // expected from MMACHINE row 913411, which the resource rows name through RESOURCEID.
            TestDatabase.Execute("UPDATE MRESOURCETYPE SET RESOURCENATURE = 0 WHERE RESOURCETYPEID = 1361");
            TestDatabase.Execute("INSERT INTO MMACHINE (MACHINEID, MACHINECODE, MACHINENAME) VALUES (913411, 'M1', 'Machine one')");
            TestDatabase.Execute("INSERT INTO MROUTING (ROUTINGID, ROUTINGCODE, ITEMID) VALUES (913411, 'R-FG', 1361)");
            // Two routing versions of item 1361: version 1 ends 2026-06-30 and version 2 runs from
            // 2026-07-01 with no end.
            TestDatabase.Execute("INSERT INTO MROUTINGVERSION (ROUTINGVERSIONID, ROUTINGID, VERSION, FROMDATE, TODATE) VALUES (913411, 913411, 1, '2026-01-01', '2026-06-30'), (913412, 913411, 2, '2026-07-01', '9999-12-31')");
            // Step 913411 belongs to version 1 and step 913412 to version 2, both for process
            // 913411. Step 913413 is in version 2 but for process 913412.
            TestDatabase.Execute("INSERT INTO MROUTINGVERSIONDETAIL (ROUTINGDETAILID, ROUTINGVERSIONID, SLNO, PROCESSID) VALUES (913411, 913411, 1, 913411), (913412, 913412, 1, 913411), (913413, 913412, 2, 913412)");
            // One type-0 resource per routing step, with 1, 2 and 3 resources, so the count in the
            // result shows which step was picked.
            TestDatabase.Execute("INSERT INTO MBILLOFRESOURCE (BILLOFRESOURCEID, TYPE, SLNO, ITEMID, ROUTINGDETAILID, ROUTINGOPERATIONID, RESOURCETYPEID, RESOURCEID, NUMBEROFRESOURCES, VERSION, FROMDATE, TODATE, NESTINGPLANID, WORKCENTERID) VALUES "
                + "(913411, 0, 1, 1361, 913411, -1, 1361, 913411, 1, 1, '2026-01-01', '9999-12-31', -1, -1), (913412, 0, 1, 1361, 913412, -1, 1361, 913411, 2, 1, '2026-01-01', '9999-12-31', -1, -1), "
                + "(913413, 0, 1, 1361, 913413, -1, 1361, 913411, 3, 1, '2026-01-01', '9999-12-31', -1, -1)");
            // The Type condition of 0 keeps out the seeded type-1 rows 913401 and 913402.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ItemId\",\"FieldValue\":\"1361\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"ProcessId\",\"FieldValue\":\"913411\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"Type\",\"FieldValue\":\"0\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("BillOfResourceBLL", "GetBillOfResourceList", new[] { criteria }, TestDatabase.Login());

            // Only 913412 is expected: 913411 hangs on a step of the older version and 913413 on a
            // step of another process.
            Assert.Equal(new[] { "913412 913412 M1 Machine one 2" }, JsonConvert.DeserializeObject<List<BillOfResourceDTO>>(json)
                .Select(r => r.BillOfResourceId + " " + r.RoutingDetailId + " " + r.BillOfResourceResourceCode + " " + r.BillOfResourceResourceName + " " + r.BillOfResourceNumberOfResources));
        }
    }
}
