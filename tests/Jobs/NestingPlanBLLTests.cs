/*
 * Runs the nesting-plan logic through Program.Run against seeded plans, plan lines, stock
 * positions, indent parts and routing data. The constructor runs before each test. It empties the
 * plan tables and rewrites the bracket 1461 and base plate 1462 that plan lines point to. Each
 * test then adds what its call reads and checks the returned JSON or the stored rows.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.NestingPlan;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class NestingPlanBLLTests
    {
        public NestingPlanBLLTests()
        {
            // Plan lines go before plans, child first, and the two items are deleted before being
            // inserted again so a rerun meets no earlier copy.
            TestDatabase.Execute("DELETE FROM TNESTINGPLANDETAIL");
            TestDatabase.Execute("DELETE FROM TNESTINGPLAN");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID IN (1461, 1462)");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (1461, 'BRKT', 'Bracket'), (1462, 'PLATE', 'Base plate')");
        }

        [Fact]
        public void SelectListHoldsOnlyTheMatchingPlans()
        {
            TestDatabase.Execute("INSERT INTO TNESTINGPLAN (NESTINGPLANID, NESTINGPLANCODE) VALUES (1, 'NP-A1'), (2, 'NP-B1'), (3, 'NP-A2')");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Code\",\"FieldValue\":\"NP-A\",\"OperationType\":\"Like\"}]}]}";

            string json = (string)Program.Run("NestingPlanBLL", "GetSelectListNestingPlan", new[] { "-1", "-1", criteria }, TestDatabase.Login());

            List<NestingPlanPicklistDTO> plans = JsonConvert.DeserializeObject<List<NestingPlanPicklistDTO>>(json);
            // Like on Code with NP-A matches plans 1 and 3 and leaves NP-B1 out.
            Assert.Equal(new[] { "1 NP-A1", "3 NP-A2" }, plans.OrderBy(p => p.Id).Select(p => p.Id + " " + p.Code));
        }

        [Fact]
        public void GetReadsThePlanBackWithItsLines()
        {
            TestDatabase.Execute("INSERT INTO TNESTINGPLAN (NESTINGPLANID, NESTINGPLANCODE, PLANTYPE, SHEETDIMENSION, SHEETWEIGHT, REMARKS) VALUES "
                + "(1, 'NP-A1', 1, '2500x1250x6', 147.5, 'First sheet'), (2, 'NP-B1', 1, '2000x1000x3', 47.1, 'Other')");
            // Plan 2's line for item 1461 must not appear when plan 1 is read.
            TestDatabase.Execute("INSERT INTO TNESTINGPLANDETAIL (NESTINGPLANDETAILID, NESTINGPLANID, SLNO, ITEMID, QUANTITY) VALUES (11, 1, 1, 1461, 12), (12, 1, 2, 1462, 4), (21, 2, 1, 1461, 6)");

            string json = (string)Program.Run("NestingPlanBLL", "GetNestingPlan", new[] { "1" }, TestDatabase.Login());

            NestingPlanDTO plan = JsonConvert.DeserializeObject<NestingPlanDTO>(json);
            Assert.Equal("1 NP-A1 2500x1250x6 147.5 First sheet",
                plan.NestingPlanId + " " + plan.NestingPlanCode + " " + plan.NestingPlanSheetDimension + " " + plan.NestingPlanSheetWeight + " " + plan.NestingPlanRemarks);
            // Lines are expected in serial-number order, bracket then plate, each with the item
            // code looked up from MITEM.
            Assert.Equal(new[] { "BRKT 12", "PLATE 4" }, plan.NestingPlanDetailArray.Select(d => d.ItemCode + " " + d.NestingPlanDetailQuantity));
        }

        [Fact]
        public void GetNestingPlanWithStoreGivesTheStockOfTheSheetAndOfEachComponentInTheStore()
        {
            // Earlier stock positions for both items are removed so that only the three written
            // here count.
            TestDatabase.Execute("DELETE FROM TSTOCKPOSITION WHERE ITEMID IN (1461, 1462)");
            TestDatabase.Execute("INSERT INTO TNESTINGPLAN (NESTINGPLANID, NESTINGPLANCODE, SHEETITEMID, SHEETSKUID) VALUES (1, 'NP-A1', 1462, -1)");
            TestDatabase.Execute("INSERT INTO TNESTINGPLANDETAIL (NESTINGPLANDETAILID, NESTINGPLANID, SLNO, ITEMID, SKUID, QUANTITY) VALUES (11, 1, 1, 1461, -1, 12)");
            // Store 1471 holds 3 of the sheet item 1462 and 40 of component 1461; store 1472 holds
            // 99 of 1461, which must be ignored.
            TestDatabase.Execute("INSERT INTO TSTOCKPOSITION (OUID, STOREID, ITEMID, SKUID, QUANTITY) VALUES (1, 1471, 1462, -1, 3), (1, 1471, 1461, -1, 40), (1, 1472, 1461, -1, 99)");

            string json = (string)Program.Run("NestingPlanBLL", "GetNestingPlanWithStore", new[] { "1", "1471" }, TestDatabase.Login());

            NestingPlanDTO plan = JsonConvert.DeserializeObject<NestingPlanDTO>(json);
            // NestingPlanItemStock is the sheet's stock in the chosen store, and each line's
            // ItemStock is that of its component there: 40, not 40 plus 99.
            Assert.Equal(3, plan.NestingPlanItemStock);
            Assert.Equal(new[] { "BRKT 12 40" }, plan.NestingPlanDetailArray.Select(d => d.ItemCode + " " + d.NestingPlanDetailQuantity + " " + d.ItemStock));
        }

        [Fact]
        public void NestingPlanDetailPicklistGivesThePlansThatCutTheItem()
        {
            TestDatabase.Execute("INSERT INTO TNESTINGPLAN (NESTINGPLANID, NESTINGPLANCODE) VALUES (1, 'NP-A1'), (2, 'NP-B1'), (3, 'NP-C1')");
            TestDatabase.Execute("INSERT INTO TNESTINGPLANDETAIL (NESTINGPLANDETAILID, NESTINGPLANID, SLNO, ITEMID, QUANTITY) VALUES (11, 1, 1, 1461, 12), (12, 1, 2, 1462, 4), (21, 2, 1, 1462, 6), (31, 3, 1, 1461, 8)");
            // EqualTo on Item with 1461 selects the plans whose lines cut that item: 1 and 3, but
            // not plan 2, which cuts only 1462.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Item\",\"FieldValue\":\"1461\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("NestingPlanBLL", "NestingPlanDetailPicklist", new[] { criteria }, TestDatabase.Login());

            List<NestingPlanDetailPicklistDTO> plans = JsonConvert.DeserializeObject<List<NestingPlanDetailPicklistDTO>>(json);
            // Quantity is the matching line's quantity: 12 on plan 1 and 8 on plan 3.
            Assert.Equal(new[] { "1 NP-A1 12", "3 NP-C1 8" }, plans.OrderBy(p => p.Id).Select(p => p.Id + " " + p.Code + " " + p.Quantity));
        }

        [Fact]
        public void GetNestingIndentDetailGivesThePartsStillToPlanOfTheSheetItem()
        {
            TestDatabase.Execute("DELETE FROM TINDENTMATERIALPART WHERE INDENTMATERIALPARTID IN (1465, 1466, 1467)");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 1463");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME, ITEMID) VALUES (1463, 'BRKT-S', 'Bracket', 1461)");
            // Parts 1465 and 1466 use 1462 as input; 1467 uses 1461 and must be left out.
            TestDatabase.Execute("INSERT INTO TINDENTMATERIALPART (INDENTMATERIALPARTID, INPUTITEMID, INPUTSKUID, PARTNUMBER, PARTMAINITEMID, PARTMAINSKUID, NUMBERPERUNIT, PLANNEDQUANTITY) VALUES "
                + "(1465, 1462, -1, 'P-1', 1461, 1463, 5, 2), (1466, 1462, -1, 'P-2', 1461, 1463, 5, 5), (1467, 1461, -1, 'P-3', 1461, 1463, 9, 0)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ItemId\",\"FieldValue\":\"1462\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("NestingPlanBLL", "GetNestingIndentDetail", new[] { "-1", "-1", criteria }, TestDatabase.Login());

            List<NestingIndentDetailDTO> parts = JsonConvert.DeserializeObject<List<NestingIndentDetailDTO>>(json);
            // Quantity is NUMBERPERUNIT less PLANNEDQUANTITY: part 1465 gives 5 − 2 = 3, while
            // 1466 gives 5 − 5 = 0 and is dropped. ItemCode is the part's main item, the bracket.
            Assert.Equal(new[] { "1465 P-1 BRKT 3" }, parts.Select(p => p.IndentMaterialPartId + " " + p.PartNumber + " " + p.ItemCode + " " + p.Quantity));
        }

        [Fact]
        public void SaveOfANewPlanStoresItWithItsLines()
        {
            // NestingPlanId 0 and line ids of 0 make Save insert the plan and both lines; it
            // returns the new plan id.
            string json = "{\"NestingPlanId\":0,\"NestingPlanCode\":\"NP-A1\",\"NestingPlanPlanType\":1,\"SheetItemId\":-1,\"SheetSKUId\":-1,"
                + "\"NestingPlanSheetDimension\":\"2500x1250x6\",\"NestingPlanSheetWeight\":147.5,\"NestingPlanRemarks\":\"First sheet\","
                + "\"NestingPlanDetailArray\":[{\"NestingPlanDetailId\":0,\"ItemId\":1461,\"SKUId\":-1,\"NestingPlanDetailQuantity\":12},{\"NestingPlanDetailId\":0,\"ItemId\":1462,\"SKUId\":-1,\"NestingPlanDetailQuantity\":4}]}";

            int id = (int)Program.Run("NestingPlanBLL", "SaveNestingPlan", new[] { json }, TestDatabase.Login());

            Assert.Equal(new[] { id + " NP-A1 1 2500x1250x6 147.5 First sheet" },
                TestDatabase.Rows("SELECT NESTINGPLANID, NESTINGPLANCODE, PLANTYPE, SHEETDIMENSION, SHEETWEIGHT, REMARKS FROM TNESTINGPLAN"));
            // Both lines are stored under the returned plan id; ORDER BY ITEMID fixes the row
            // order for the check.
            Assert.Equal(new[] { id + " 1461 12", id + " 1462 4" }, TestDatabase.Rows("SELECT NESTINGPLANID, ITEMID, QUANTITY FROM TNESTINGPLANDETAIL ORDER BY ITEMID"));
        }
            /// <summary>
        /// The BOR DAL never commits nor closes its session, and the HQL queries it runs flush the
        /// entities it loaded: every column those entities read is given a value (a NULL read into
        /// a date or number would be written back and its row kept locked for the rest of the run).
        /// </summary>
        [Fact]
        public void GetNestingPlanBORGivesTheResourcesOfTheComponentsRoutingAsTheSheets()
        {
            // The bill-of-resource, routing, version, detail, resource type and sheet item rows
            // with these ids are removed, bill of resource first, before the set below is written.
            TestDatabase.Execute("DELETE FROM MBILLOFRESOURCE WHERE BILLOFRESOURCEID IN (14635, 14636)");
            TestDatabase.Execute("DELETE FROM MROUTINGVERSIONDETAIL WHERE ROUTINGDETAILID = 14633");
            TestDatabase.Execute("DELETE FROM MROUTINGVERSION WHERE ROUTINGVERSIONID = 14632");
            TestDatabase.Execute("DELETE FROM MROUTING WHERE ROUTINGID = 14631");
            TestDatabase.Execute("DELETE FROM MRESOURCETYPE WHERE RESOURCETYPEID = 14634");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 1463");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (1463, 'SHEET', 'MS sheet')");
            // Only the bracket gets routing 14631; the plate gets -1 and so contributes no
            // resources.
            TestDatabase.Execute("UPDATE MITEM SET ROUTINGID = CASE ITEMID WHEN 1461 THEN 14631 ELSE -1 END WHERE ITEMID IN (1461, 1462)");
            TestDatabase.Execute("UPDATE MITEM SET INTRODUCEDDATE = '2026-01-01', ITEMREVISEDFROM = '2026-01-01', ITEMREVISEDTO = '2026-01-01', CREATEDON = '2026-01-01', MODIFIEDON = '2026-01-01' WHERE ITEMID = 1461");
            TestDatabase.Execute("INSERT INTO MROUTING (ROUTINGID, ROUTINGCODE, CREATEDBYID, CREATEDON, MODIFIEDBYID, MODIFIEDON) VALUES (14631, 'R-BRKT', 1, '2026-01-01', 1, '2026-01-01')");
            // The routing version has one detail line, 14633, to which both bill-of-resource rows
            // attach.
            TestDatabase.Execute("INSERT INTO MROUTINGVERSION (ROUTINGVERSIONID, ROUTINGID, VERSION, FROMDATE, TODATE) VALUES (14632, 14631, 1, '2026-01-01', '9999-12-31')");
            TestDatabase.Execute("INSERT INTO MROUTINGVERSIONDETAIL (ROUTINGDETAILID, ROUTINGVERSIONID, SLNO) VALUES (14633, 14632, 1)");
            TestDatabase.Execute("INSERT INTO MRESOURCETYPE (RESOURCETYPEID, RESOURCETYPECODE, RESOURCETYPENAME) VALUES (14634, 'LASER', 'Laser cutter')");
            // Row 14635 has type 1 with 1 resource for 0.5; row 14636 has type 0 with 3 resources
            // for 2.
            TestDatabase.Execute("INSERT INTO MBILLOFRESOURCE (BILLOFRESOURCEID, TYPE, SLNO, ITEMID, ROUTINGDETAILID, ROUTINGOPERATIONID, RESOURCETYPEID, NUMBEROFRESOURCES, TIMEREQUIRED, VERSION, FROMDATE, TODATE, NESTINGPLANID, WORKCENTERID) VALUES "
                + "(14635, 1, 1, 1461, 14633, -1, 14634, 1, 0.5, 1, '2026-01-01', '9999-12-31', -1, -1), (14636, 0, 1, 1461, 14633, -1, 14634, 3, 2, 1, '2026-01-01', '9999-12-31', -1, -1)");
            // The plan's sheet item is 1463, the SHEET item written above; its date and user
            // columns are filled for the same reason as the item's.
            TestDatabase.Execute("INSERT INTO TNESTINGPLAN (NESTINGPLANID, NESTINGPLANCODE, SHEETITEMID, PLANDATE, REFERENCEDATE, CREATEDBYID, CREATEDON, MODIFIEDBYID, MODIFIEDON) VALUES (1, 'NP-A1', 1463, '2026-05-01', '2026-05-01', 1, '2026-05-01', 1, '2026-05-01')");
            TestDatabase.Execute("INSERT INTO TNESTINGPLANDETAIL (NESTINGPLANDETAILID, NESTINGPLANID, SLNO, ITEMID, QUANTITY) VALUES (11, 1, 1, 1461, 12), (12, 1, 2, 1462, 4)");

            string json = (string)Program.Run("NestingPlanBLL", "GetNestingPlanBOR", new[] { "1" }, TestDatabase.Login());

            // Only row 14635 comes back, typed 0, under the sheet item and with routing detail -1.
            // So the type-1 resource of the bracket's routing is given to the sheet, and the
            // type-0 row 14636 is not.
            Assert.Equal(new[] { "14635 0 SHEET -1 LASER 1 0.5" }, Newtonsoft.Json.Linq.JArray.Parse(json).Select(r => r["BillOfResourceId"] + " " + r["BillOfResourceType"] + " " + r["ItemCode"] + " " + r["RoutingDetailId"] + " " + r["ResourceTypeCode"] + " " + (double)r["BillOfResourceNumberOfResources"] + " " + (double)r["BillOfResourceTimeRequired"]));
        }
    }
}
