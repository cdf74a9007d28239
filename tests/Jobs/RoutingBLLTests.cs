/*
 * Tests RoutingBLL through Program.Run, covering picklists, reads of a routing or of one version
 * with their steps and operations, and deleting one step. It also covers saving new and edited
 * routings, and the operation report with its count and its unit filter. Most tests start from the
 * fixed routings of SetUp and change only what they need, while the save of a new routing clears
 * the tables itself. Results come back as JSON strings decoded to the routing DTOs, or are read
 * straight from tables. There, TestDatabase.Rows gives one string per row, with its columns joined
 * by spaces.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.Routing;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class RoutingBLLTests
    {
        /// <summary>
        /// Routing 1 with version 11 of two steps (the first with an operation); routing 2 with
        /// version 21 of one step.
        /// </summary>
        private static void SetUp()
        {
            // Operations go first and routing headers last, each table before the one its rows
            // hang from, so no child row is left pointing at a removed parent.
            TestDatabase.Execute("DELETE FROM MROUTINGOPERATION");
            TestDatabase.Execute("DELETE FROM MROUTINGVERSIONDETAIL");
            TestDatabase.Execute("DELETE FROM MROUTINGVERSION");
            TestDatabase.Execute("DELETE FROM MROUTING");
            // Process and process-operation rows are removed by id only, leaving other rows in
            // those tables alone.
            TestDatabase.Execute("DELETE FROM MPROCESS WHERE PROCESSID IN (1311, 1312)");
            TestDatabase.Execute("DELETE FROM MPROCESSOPERATION WHERE PROCESSOPERATIONID = 1311");
            TestDatabase.Execute("INSERT INTO MPROCESS (PROCESSID, PROCESSCODE, PROCESSNAME) VALUES (1311, 'TRN', 'Turning'), (1312, 'GRD', 'Grinding')");
            TestDatabase.Execute("INSERT INTO MPROCESSOPERATION (PROCESSOPERATIONID, PROCESSOPERATIONCODE, PROCESSOPERATIONNAME) VALUES (1311, 'FACE', 'Facing')");
            // Routing 3 has no version. Of the three names, only routings 1 and 3 start with
            // Shaft.
            TestDatabase.Execute("INSERT INTO MROUTING (ROUTINGID, ROUTINGCODE, ROUTINGNAME, REMARKS) VALUES "
                + "(1, 'SH1', 'Shaft turning', 'Lathe first'), (2, 'FL1', 'Flange drilling', 'Other'), (3, 'SH2', 'Shaft grinding', 'Other')");
            TestDatabase.Execute("INSERT INTO MROUTINGVERSION (ROUTINGVERSIONID, ROUTINGID, VERSION, FROMDATE, TODATE) VALUES (11, 1, 1, '2026-01-01', '9999-12-31'), (21, 2, 1, '2026-01-01', '9999-12-31')");
            // Steps 111 and 112 belong to version 11: step 111 runs process 1311 (TRN) with lead
            // time 2.5, and step 112 runs 1312 (GRD) with lead time 1. Step 211 is the only step
            // of version 21.
            TestDatabase.Execute("INSERT INTO MROUTINGVERSIONDETAIL (ROUTINGDETAILID, ROUTINGVERSIONID, SLNO, STAGE, PROCESSID, MANUFACTURINGLEADTIME) VALUES (111, 11, 1, 'S1', 1311, 2.5), (112, 11, 2, 'S2', 1312, 1), (211, 21, 1, 'S1', 1312, 4)");
            // The only routing operation belongs to step 111, so deleting that step should leave
            // this table empty.
            TestDatabase.Execute("INSERT INTO MROUTINGOPERATION (ROUTINGOPERATIONID, ROUTINGDETAILID, SLNO, OPERATIONID, RATE) VALUES (1111, 111, 1, 1311, 40)");
        }

        private static string Criteria(string Field, string Value, string Operation = "EqualTo")
        {
            // FieldValue is always written as a quoted JSON string, even for ids. Operation
            // defaults to EqualTo, and the select list test passes Like.
            return "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"" + Field + "\",\"FieldValue\":\"" + Value + "\",\"OperationType\":\"" + Operation + "\"}]}]}";
        }

        [Fact]
        public void SelectListHoldsOnlyTheMatchingRoutings()
        {
            SetUp();

            // Like with Shaft on Name matches SH1 and SH2 and leaves out FL1. Routing 3 is listed
            // even though it has no version.
            string json = (string)Program.Run("RoutingBLL", "GetSelectListRouting", new[] { Criteria("Name", "Shaft", "Like") }, TestDatabase.Login());

            List<RoutingPicklistDTO> routings = JsonConvert.DeserializeObject<List<RoutingPicklistDTO>>(json);
            Assert.Equal(new[] { "1 SH1 Shaft turning", "3 SH2 Shaft grinding" },
                routings.OrderBy(r => r.Id).Select(r => r.Id + " " + r.Code + " " + r.Name));
        }

        [Fact]
        public void GetReadsTheRoutingBackWithItsVersionsStepsAndOperations()
        {
            SetUp();

            string json = (string)Program.Run("RoutingBLL", "GetRouting", new[] { "1" }, TestDatabase.Login());

            RoutingDTO routing = JsonConvert.DeserializeObject<RoutingDTO>(json);
            Assert.Equal("1 SH1 Shaft turning Lathe first", routing.RoutingId + " " + routing.RoutingCode + " " + routing.RoutingName + " " + routing.RoutingRemarks);
            // Single fails unless version 11 is the routing's only version. The steps are then
            // compared without sorting, so they must come back in serial order.
            RoutingVersionDTO version = routing.RoutingVersionArray.Single();
            Assert.Equal(new[] { "1 S1 Turning 2.5", "2 S2 Grinding 1" }, version.RoutingVersionDetailArray.Select(d => d.RoutingVersionDetailSlNo + " " + d.RoutingVersionDetailStage + " " + d.ProcessName + " " + d.RoutingVersionDetailManufacturingLeadTime));
            // Only the first step carries an operation, FACE at rate 40 from routing operation
            // 1111.
            Assert.Equal(new[] { "FACE 40" }, version.RoutingVersionDetailArray[0].RoutingOperationArray.Select(o => o.OperationCode + " " + o.RoutingOperationRate));
        }

        [Fact]
        public void GetRoutingVersionDetailGivesTheVersionWithItsStepsAndOperations()
        {
            SetUp();

            // The argument is version id 11, not a routing id; the routing code SH1 comes back
            // along with the version.
            string json = (string)Program.Run("RoutingBLL", "GetRoutingVersionDetail", new[] { "11" }, TestDatabase.Login());

            RoutingVersionDTO version = JsonConvert.DeserializeObject<RoutingVersionDTO>(json);
            Assert.Equal("SH1 1", version.RoutingCode + " " + version.RoutingVersionVersion);
            // Here the steps are sorted by serial number before comparing, so the returned order
            // does not matter.
            Assert.Equal(new[] { "1 S1 Turning 2.5", "2 S2 Grinding 1" }, version.RoutingVersionDetailArray.OrderBy(d => d.RoutingVersionDetailSlNo).Select(d => d.RoutingVersionDetailSlNo + " " + d.RoutingVersionDetailStage + " " + d.ProcessName + " " + d.RoutingVersionDetailManufacturingLeadTime));
            Assert.Equal(new[] { "FACE 40" }, version.RoutingVersionDetailArray.Single(d => d.RoutingVersionDetailSlNo == 1).RoutingOperationArray.Select(o => o.OperationCode + " " + o.RoutingOperationRate));
        }

        [Fact]
        public void RoutingVersionPicklistGivesOnlyTheVersionsOfTheRouting()
        {
            SetUp();

            // Routing 1 has only version 11, so version 21 of routing 2 must not appear. The name
            // Shaft turning is stored only on the routing header.
            string json = (string)Program.Run("RoutingBLL", "RoutingVersionPicklist", new[] { Criteria("RoutingId", "1") }, TestDatabase.Login());

            List<RoutingVersionPicklistDTO> versions = JsonConvert.DeserializeObject<List<RoutingVersionPicklistDTO>>(json);
            Assert.Equal(new[] { "11 1 Shaft turning" }, versions.Select(v => v.RoutingVersionId + " " + v.RoutingVersion + " " + v.RoutingName));
        }

        [Fact]
        public void RoutingVersionDetailPicklistGivesOnlyTheStepsOfTheVersion()
        {
            SetUp();

            // The field is named RoutingVersion but is given version id 11. Steps 111 and 112 come
            // back with their process codes, and step 211 of version 21 stays out.
            string json = (string)Program.Run("RoutingBLL", "RoutingVersionDetailPicklist", new[] { Criteria("RoutingVersion", "11") }, TestDatabase.Login());

            List<RoutingVersionDetailDTO> steps = JsonConvert.DeserializeObject<List<RoutingVersionDetailDTO>>(json);
            Assert.Equal(new[] { "111 S1 TRN", "112 S2 GRD" }, steps.OrderBy(s => s.RoutingVersionDetailId).Select(s => s.RoutingVersionDetailId + " " + s.RoutingVersionDetailStage + " " + s.ProcessCode));
        }

        [Fact]
        public void DeleteRoutingProcessRemovesTheStepWithItsOperationsAndLeavesTheRest()
        {
            SetUp();

            object deleted = Program.Run("RoutingBLL", "DeleteRoutingProcess", new[] { "111" }, TestDatabase.Login());

            // The result is a boxed bool, compared with true as an object.
            Assert.Equal(true, deleted);
            // Step 112 of the same version and step 211 of version 21 survive; Rows gives the ids
            // as strings.
            Assert.Equal(new[] { "112", "211" }, TestDatabase.Rows("SELECT ROUTINGDETAILID FROM MROUTINGVERSIONDETAIL ORDER BY ROUTINGDETAILID"));
            // Operation 1111 hung from step 111, so the table is empty afterwards; COUNT gives a
            // bigint, hence 0L.
            Assert.Equal(0L, TestDatabase.Scalar("SELECT COUNT(*) FROM MROUTINGOPERATION"));
        }

        [Fact]
        public void RoutingSaveStoresTheRoutingWithItsVersionAndSteps()
        {
            // Clears the routing tables itself instead of calling SetUp, and seeds one item and
            // one process, both 913311, which the routing, version and step point at.
            TestDatabase.Execute("DELETE FROM MROUTINGOPERATION");
            TestDatabase.Execute("DELETE FROM MROUTINGVERSIONDETAIL");
            TestDatabase.Execute("DELETE FROM MROUTINGVERSION");
            TestDatabase.Execute("DELETE FROM MROUTING");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 913311");
            TestDatabase.Execute("DELETE FROM MPROCESS WHERE PROCESSID = 913311");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (913311, 'RFG', 'Routed good')");
            TestDatabase.Execute("INSERT INTO MPROCESS (PROCESSID, PROCESSCODE, PROCESSNAME) VALUES (913311, 'CUT', 'Cutting')");
            // The step has no operations, and every reference that the test does not check is -1
            // here and in the version and routing below.
            RoutingVersionDetailDTO step = new RoutingVersionDetailDTO { RoutingVersionDetailSlNo = 1, RoutingVersionDetailStage = "S1", RoutingVersionDetailStep = "1", ProcessId = 913311, CurrencyId = -1, PartyBranchId = -1,
                WorkCenterId = -1, RatePerUOMId = -1, OutputItemId = 913311, OutputSKUId = -1, LotTypeId = -1, ParameterSetId = -1, ProcessSheetId = -1, RoutingVersionDetailFixedLeadTime = 2, RoutingOperationArray = new List<RoutingOperationDTO>() };
            RoutingVersionDTO version = new RoutingVersionDTO { RoutingVersionVersion = 1, RoutingVersionFromDate = new System.DateTime(2026, 12, 13), RoutingVersionToDate = new System.DateTime(9999, 12, 31), ItemId = 913311, SKUId = -1, NestingPlanId = -1,
                RoutingVersionDetailArray = new List<RoutingVersionDetailDTO> { step } };
            RoutingDTO routing = new RoutingDTO { RoutingCode = "R-1", RoutingName = "Route one", RoutingProductType = 0, ItemId = 913311, CategoryId = -1, SubCategoryId = -1, ItemGroupId = -1, ModelId = -1, ProcessId = -1,
                RoutingVersionArray = new List<RoutingVersionDTO> { version } };

            // RoutingId stays 0, so the save inserts; the returned id is used to find the new
            // rows.
            int id = (int)Program.Run("RoutingBLL", "RoutingSave", new[] { JsonConvert.SerializeObject(routing) }, TestDatabase.Login());

            Assert.Equal(new[] { "R-1 Route one 913311" }, TestDatabase.Rows("SELECT ROUTINGCODE, ROUTINGNAME, ITEMID FROM MROUTING WHERE ROUTINGID = $1", id));
            // TO_CHAR turns the dates into YYYY-MM-DD text before comparing. The step must keep
            // stage S1, process and output item 913311, and a fixed lead time of 2.
            Assert.Equal(new[] { "2026-12-13 9999-12-31 S1 913311 913311 2" }, TestDatabase.Rows("SELECT TO_CHAR(v.FROMDATE, 'YYYY-MM-DD'), TO_CHAR(v.TODATE, 'YYYY-MM-DD'), d.STAGE, d.PROCESSID, d.OUTPUTITEMID, d.FIXEDLEADTIME "
                + "FROM MROUTINGVERSION v JOIN MROUTINGVERSIONDETAIL d ON d.ROUTINGVERSIONID = v.ROUTINGVERSIONID WHERE v.ROUTINGID = $1", id));
        }

        /// <summary>
        /// Builds a step from an id, a serial number and a process. The stage is S plus the serial,
        /// so Step(0, 1, 1312) gets stage S1. Lead-time lot size and variable quantity are both 1.
        /// </summary>
        private static RoutingVersionDetailDTO Step(int Id, short SlNo, int ProcessId)
        {
            return new RoutingVersionDetailDTO { RoutingVersionDetailId = Id, RoutingVersionDetailSlNo = SlNo, RoutingVersionDetailStage = "S" + SlNo, ProcessId = ProcessId, CurrencyId = -1, PartyBranchId = -1, WorkCenterId = -1,
                RatePerUOMId = -1, OutputItemId = 913311, OutputSKUId = -1, LotTypeId = -1, ParameterSetId = -1, ProcessSheetId = -1, RoutingVersionDetailLeadTimeLotSize = 1, RoutingVersionDetailVariableQuantity = 1,
                RoutingOperationArray = new List<RoutingOperationDTO>() };
        }

        [Fact]
        public void RoutingSaveOfAnEditedVersionDeletesTheRemovedStepAndNumbersTheNewOneFromItsBlock()
        {
            SetUp();
            // The edited version lists a new step with id 0 at serial 1 for process 1312, and
            // existing step 111 moved to serial 2. Step 112 is absent from the array and is named
            // in DeletedRoutingDetailIds.
            RoutingVersionDTO version = new RoutingVersionDTO { RoutingVersionId = 11, RoutingId = 1, RoutingVersionVersion = 1, RoutingVersionFromDate = new System.DateTime(2026, 1, 1), RoutingVersionToDate = new System.DateTime(9999, 12, 31),
                ItemId = 913311, SKUId = -1, NestingPlanId = -1, RoutingVersionDetailArray = new List<RoutingVersionDetailDTO> { Step(0, 1, 1312), Step(111, 2, 1311) } };
            RoutingDTO routing = new RoutingDTO { RoutingId = 1, RoutingCode = "SH1", RoutingName = "Shaft turning", RoutingProductType = 1, ItemId = 913311, CategoryId = -1, SubCategoryId = -1, ItemGroupId = -1, ModelId = -1, ProcessId = -1,
                IsBORPost = 1, DeletedRoutingDetailIds = "112", RoutingVersionArray = new List<RoutingVersionDTO> { version } };

            Program.Run("RoutingBLL", "RoutingSave", new[] { JsonConvert.SerializeObject(routing) }, TestDatabase.Login());

            // Reads the last number held under the ROUTING key of MAUTONUMBER after the save.
            object last = TestDatabase.Scalar("SELECT LASTNUMBER FROM MAUTONUMBER WHERE KEYNAME = 'ROUTING'");
            // Sorted by SLNO, the new step comes first with that last number as its id, followed
            // by step 111. Only two rows are expected, so step 112 must be gone.
            Assert.Equal(new[] { last + " 1312", "111 1311" }, TestDatabase.Rows("SELECT ROUTINGDETAILID, PROCESSID FROM MROUTINGVERSIONDETAIL WHERE ROUTINGVERSIONID = 11 ORDER BY SLNO"));
        }

        [Fact]
        public void GetRoutingVersionOperationReportGivesTheVersionsStepsWithTheirOperationsResourcesAndCosts()
        {
            SetUp();
            // Each id about to be inserted is deleted first, so the test can run again; every new
            // row uses 913312.
            TestDatabase.Execute("DELETE FROM MBILLOFRESOURCE WHERE BILLOFRESOURCEID = 913312");
            TestDatabase.Execute("DELETE FROM MRESOURCETYPECOST WHERE RESOURCETYPECOSTID = 913312");
            TestDatabase.Execute("DELETE FROM MRESOURCE WHERE RESOURCEID = 913312");
            TestDatabase.Execute("DELETE FROM MRESOURCETYPE WHERE RESOURCETYPEID = 913312");
            TestDatabase.Execute("DELETE FROM MOPERATION WHERE OPERATIONID = 913312");
            TestDatabase.Execute("DELETE FROM MWORKCENTER WHERE WORKCENTERID = 913312");
            TestDatabase.Execute("DELETE FROM MUOM WHERE UOMID = 913312");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 913312");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (913312, 'SHAFT', 'Shaft')");
            TestDatabase.Execute("INSERT INTO MUOM (UOMID, UOMCODE, UOMNAME) VALUES (913312, 'HRS', 'Hours')");
            TestDatabase.Execute("INSERT INTO MWORKCENTER (WORKCENTERID, WORKCENTERCODE, WORKCENTERNAME) VALUES (913312, 'LTH', 'Lathe')");
            TestDatabase.Execute("INSERT INTO MOPERATION (OPERATIONID, OPERATIONCODE, OPERATIONNAME) VALUES (913312, 'FACE', 'Facing')");
            TestDatabase.Execute("INSERT INTO MRESOURCETYPE (RESOURCETYPEID, RESOURCETYPECODE, RESOURCETYPENAME, RESOURCENATURE) VALUES (913312, 'OPR', 'Operator', 2)");
            TestDatabase.Execute("INSERT INTO MRESOURCE (RESOURCEID, RESOURCECODE, RESOURCENAME, RESOURCETYPEID) VALUES (913312, 'R1', 'Resource one', 913312)");
            // This cost of 50 for resource type 913312 is the COST expected on the first report
            // row.
            TestDatabase.Execute("INSERT INTO MRESOURCETYPECOST (RESOURCETYPECOSTID, RESOURCETYPEID, TYPE, PERIODFROM, PERIODTO, COST) VALUES (913312, 913312, 2, '2030-01-01', '2030-12-31', 50)");
            TestDatabase.Execute("UPDATE MROUTING SET ITEMID = 913312 WHERE ROUTINGID IN (1, 2)");
            TestDatabase.Execute("UPDATE MROUTINGVERSION SET TODATE = '2030-12-31' WHERE ROUTINGVERSIONID = 11");
            // Every step of both versions gets the hour unit, the shaft as its output, work center
            // LTH and location type 0, which the report shows as I.
            TestDatabase.Execute("UPDATE MROUTINGVERSIONDETAIL SET RATEPERUOMID = 913312, OUTPUTITEMID = 913312, OUTPUTSKUID = -1, WORKCENTERID = 913312, LOCATIONTYPE = 0");
            TestDatabase.Execute("UPDATE MROUTINGOPERATION SET OPERATIONID = 913312");
            // Only step 111 gets a bill of resource: two of resource R1 of type OPR, with a time
            // of 30.
            TestDatabase.Execute("INSERT INTO MBILLOFRESOURCE (BILLOFRESOURCEID, TYPE, SLNO, ROUTINGDETAILID, RESOURCETYPEID, RESOURCEID, NUMBEROFRESOURCES, TIMEREQUIRED, FROMDATE, TODATE) VALUES (913312, 0, 1, 111, 913312, 913312, 2, 30, '2026-01-01', '2030-12-31')");

            string json = (string)Program.Run("RoutingBLL", "GetRoutingVersionOperationReport", new[] { "0", "100", Criteria("RoutingVersionId", "11") }, TestDatabase.Login());

            // Step 2 has no operation and no resource line, so its operation, resource type and
            // resource codes are empty, leaving four spaces after HRS. Its resource count and cost
            // read 0.
            Assert.Equal(new[] { "SH1 SHAFT 1 TRN I LTH HRS FACE OPR R1 2 50", "SH1 SHAFT 2 GRD I LTH HRS    0 0" }, JsonConvert.DeserializeObject<List<RoutingVersionOperationReportDTO>>(json).OrderBy(r => r.SLNO)
                .Select(r => r.ROUTINGCODE + " " + r.ITEMCODE + " " + r.SLNO + " " + r.PROCESSCODE + " " + r.LOCATIONTYPE + " " + r.LOCATIONCODE + " " + r.UOMCODE + " " + r.OPERATIONCODE + " " + r.RESOURCETYPECODE + " " + r.RESOURCECODE + " " + (double)r.NUMBEROFRESOURCES + " " + (double)r.COST));
        }

        /// <summary>
        /// The shaft (913312) as the item of routings 1 and 2 and the output of every step, rated in
        /// hours (913312).
        /// </summary>
        private static void ShaftStepsInHours()
        {
            // The MITEMOU row 913392 is removed before item 913312, which it links to, and before
            // the unit-filter test inserts it again.
            TestDatabase.Execute("DELETE FROM MITEMOU WHERE ITEMOUID = 913392");
            TestDatabase.Execute("DELETE FROM MUOM WHERE UOMID = 913312");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 913312");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (913312, 'SHAFT', 'Shaft')");
            TestDatabase.Execute("INSERT INTO MUOM (UOMID, UOMCODE, UOMNAME) VALUES (913312, 'HRS', 'Hours')");
            TestDatabase.Execute("UPDATE MROUTING SET ITEMID = 913312 WHERE ROUTINGID IN (1, 2)");
            TestDatabase.Execute("UPDATE MROUTINGVERSIONDETAIL SET RATEPERUOMID = 913312, OUTPUTITEMID = 913312, OUTPUTSKUID = -1");
        }

        [Fact]
        public void GetRoutingVersionOperationReportCountsTheStepsItLists()
        {
            SetUp();
            ShaftStepsInHours();

            string json = (string)Program.Run("RoutingBLL", "GetRoutingVersionOperationReport", new[] { "0", "100", Criteria("RoutingVersionId", "11") }, TestDatabase.Login());
            // The same call with a fourth argument of true returns the row count as a string
            // instead of the rows.
            string count = (string)Program.Run("RoutingBLL", "GetRoutingVersionOperationReport", new[] { "0", "100", Criteria("RoutingVersionId", "11"), "true" }, TestDatabase.Login());

            Assert.Equal(2, JsonConvert.DeserializeObject<List<RoutingVersionOperationReportDTO>>(json).Count);
            // The count must equal the number of rows listed, the two steps of version 11.
            Assert.Equal("2", count);
        }

        [Fact]
        public void GetRoutingVersionOperationReportOfAUnitGivesOnlyTheStepsWhoseOutputTheUnitHolds()
        {
            SetUp();
            ShaftStepsInHours();
            // Links the shaft, the output of every step, to OU 1 only.
            TestDatabase.Execute("INSERT INTO MITEMOU (ITEMOUID, ITEMID, OUID) VALUES (913392, 913312, 1)");
            // Two criteria share one section. {0} is filled with Replace, since string.Format
            // would also try to read the JSON braces.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"RoutingVersionId\",\"FieldValue\":\"11\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"OUId\",\"FieldValue\":\"{0}\",\"OperationType\":\"EqualTo\"}]}]}";

            string holding = (string)Program.Run("RoutingBLL", "GetRoutingVersionOperationReport", new[] { "0", "100", criteria.Replace("{0}", "1") }, TestDatabase.Login());
            string other = (string)Program.Run("RoutingBLL", "GetRoutingVersionOperationReport", new[] { "0", "100", criteria.Replace("{0}", "2") }, TestDatabase.Login());

            // OU 1 gives both steps of version 11, while OU 2, which holds nothing, gives an empty
            // list.
            Assert.Equal(new[] { "1 TRN", "2 GRD" }, JsonConvert.DeserializeObject<List<RoutingVersionOperationReportDTO>>(holding).OrderBy(r => r.SLNO).Select(r => r.SLNO + " " + r.PROCESSCODE));
            Assert.Empty(JsonConvert.DeserializeObject<List<RoutingVersionOperationReportDTO>>(other));
        }
    }
}
