/*
 * Tests that run ProductionBLL methods through Program.Run against a shared test database and
 * check what each method returns or writes. Each test seeds the master and transaction rows it
 * needs with fixed ids, deleting those ids first so that a rerun starts from the same state. It
 * then calls a method by name with string arguments and the login from TestDatabase.Login. Query
 * methods take a criteria JSON of sections holding attribute filters (field, value, operation) and
 * answer with JSON. The tests read that JSON into DTOs or a JArray and flatten it to space-joined
 * strings for comparison. The constructor empties only the production tables, so other tables keep
 * earlier tests' rows, which is why many assertions filter results to the seeded ids.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.Indent;
using TalraVia.DTO.Production;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class ProductionBLLTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this runs before every test and leaves all
        /// production tables empty. That is why tests can reuse production ids such as 1 and 2
        /// without deleting them first. Rows are removed before the rows they point at: stoppages
        /// and resources, then operations, processes, items and details, then the headers. In that
        /// order no header is removed while lines that name it still exist. Tables outside
        /// production are never cleared here, so tests that write to them delete their own ids
        /// first.
        /// </summary>
        public ProductionBLLTests()
        {
            TestDatabase.Execute("DELETE FROM TPRODUCTIONSTOPPAGE");
            TestDatabase.Execute("DELETE FROM TPRODUCTIONRESOURCE");
            TestDatabase.Execute("DELETE FROM TPRODUCTIONOPERATION");
            TestDatabase.Execute("DELETE FROM TPRODUCTIONPROCESS");
            TestDatabase.Execute("DELETE FROM TPRODUCTIONITEMS");
            TestDatabase.Execute("DELETE FROM TPRODUCTIONDETAIL");
            TestDatabase.Execute("DELETE FROM TPRODUCTION");
            TestDatabase.Execute("DELETE FROM TPRODUCTIONITEM");
        }

        /// <summary>
        /// A production of one output (10 shirts) from two inputs (20 m of fabric and 5 buttons), with
        /// its process, operation and resource, as the production save writes it.
        /// </summary>
        private static void WriteAProductionOfOneOutputFromTwoInputs()
        {
            // Deleting the fixed ids first lets the helper run again after a failed test left rows
            // behind. The production tables need no delete because the constructor has already
            // emptied them.
            TestDatabase.Execute("DELETE FROM MPERIOD WHERE PERIODID = 1421");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 1421");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID IN (1401, 1402, 1403)");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID IN (1404, 1405, 1406)");
            TestDatabase.Execute("DELETE FROM TINDENTDETAIL WHERE INDENTDETAILID = 1412");
            TestDatabase.Execute("DELETE FROM TINDENT WHERE INDENTID = 1411");
            // ON CONFLICT (OUID) DO NOTHING keeps organization unit 1 when an earlier test already
            // wrote it, instead of failing on the duplicate key. The same PostgreSQL form recurs
            // wherever unit 1 is needed.
            TestDatabase.Execute("INSERT INTO MORGANIZATIONUNIT (OUID, ORGANIZATIONUNITCODE, ORGANIZATIONUNITNAME) VALUES (1, 'OU1', 'Main') ON CONFLICT (OUID) DO NOTHING");
            TestDatabase.Execute("INSERT INTO MPERIOD (PERIODID, PERIODCODE, FROMDATE, TODATE) VALUES (1421, 'FY26', '2026-04-01', '2027-03-31')");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (1421, 'PRD', 'Production', -1, 1, 1421)");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (1401, 'SHIRT', 'Shirt'), (1402, 'FABRIC', 'Fabric'), (1403, 'BUTTON', 'Button')");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME, ITEMID) VALUES (1404, 'SHIRT-S', 'Shirt', 1401), (1405, 'FABRIC-S', 'Fabric', 1402), (1406, 'BUTTON-S', 'Button', 1403)");
            TestDatabase.Execute("INSERT INTO TINDENT (INDENTID, INDENTNUMBER) VALUES (1411, 'WO-1')");
            // Indent detail 1412 is the work-order line that the output row names through
            // INDENTDETAILID. GetProduction hands its id back as IndentDetailId.
            TestDatabase.Execute("INSERT INTO TINDENTDETAIL (INDENTDETAILID, INDENTID, ITEMID, SKUID, ROUTINGDETAILID) VALUES (1412, 1411, 1401, 1404, -1)");
            TestDatabase.Execute("INSERT INTO TPRODUCTION (PRODUCTIONID, BIZTRANSACTIONTYPEID, OUID, PERIODID, PRODUCTIONDATE, PRODUCTIONNUMBER, REFERENCENUMBER) VALUES (1, 1421, 1, 1421, '2026-05-01', 'PR-1', 'WO-1')");
            // STARTTIME 480 and ENDTIME 600 are minutes past midnight: 480 / 60 = 8 and 600 / 60 =
            // 10, which the GetProduction test expects back as 08:00 and 10:00.
            TestDatabase.Execute("INSERT INTO TPRODUCTIONDETAIL (PRODUCTIONDETAILID, PRODUCTIONID, SLNO, INDENTDETAILID, ITEMID, SKUID, QUANTITY, PRODUCTIONQUANTITY, GOODQUANTITY, STARTTIME, ENDTIME) VALUES (2, 1, 1, 1412, 1401, 1404, 10, 10, 10, 480, 600)");
            // The two input rows hang off detail 2, not off the production header. Their
            // GOODQUANTITY values are 20 for fabric and 5 for buttons, in SLNO order 1 and 2.
            TestDatabase.Execute("INSERT INTO TPRODUCTIONITEMS (PRODUCTIONITEMID, PRODUCTIONDETAILID, SLNO, ITEMID, SKUID, GOODQUANTITY) VALUES (3, 2, 1, 1402, 1405, 20), (4, 2, 2, 1403, 1406, 5)");
            // Process 5 hangs off detail 2 by PRODUCTIONDETAILID, and operation 6 hangs off
            // process 5 by PRODUCTIONPROCESSID, so together they form the chain down to the
            // resource.
            TestDatabase.Execute("INSERT INTO TPRODUCTIONPROCESS (PRODUCTIONPROCESSID, PRODUCTIONDETAILID, SLNO, STARTDATE, STARTTIME, ENDDATE, ENDTIME) VALUES (5, 2, 1, '2026-05-01', 480, '2026-05-01', 600)");
            TestDatabase.Execute("INSERT INTO TPRODUCTIONOPERATION (PRODUCTIONOPERATIONID, PRODUCTIONPROCESSID, SLNO, STARTDATE, STARTTIME, ENDDATE, ENDTIME) VALUES (6, 5, 1, '2026-05-01', 480, '2026-05-01', 600)");
            // Resource 7 names every level above it (production 1, detail 2, process 5, operation
            // 6). It carries DURATION 120, which is 600 − 480, and QUANTITY 10.
            TestDatabase.Execute("INSERT INTO TPRODUCTIONRESOURCE (PRODUCTIONRESOURCEID, PRODUCTIONID, PRODUCTIONDETAILID, PRODUCTIONPROCESSID, PRODUCTIONOPERATIONID, SLNO, DURATION, STARTDATE, STARTTIME, ENDDATE, ENDTIME, QUANTITY) VALUES (7, 1, 2, 5, 6, 1, 120, '2026-05-01', 480, '2026-05-01', 600, 10)");
        }

        /// <summary>
        /// GetProduction takes the production id as its only argument and returns one ProductionDTO
        /// as JSON. The DTO nests the output lines, each line's input items, and the process,
        /// operation and resource arrays. The checks walk that nesting from the header down, so a
        /// level that came back empty or doubled fails the Assert.Single calls.
        /// </summary>
        [Fact]
        public void GetProductionGivesTheProductionWithItsOutputInputsAndResource()
        {
            WriteAProductionOfOneOutputFromTwoInputs();

            // Program.Run calls the named ProductionBLL method with string arguments and the test
            // login. It returns an object that each test casts to the method's result, here JSON
            // text.
            string json = (string)Program.Run("ProductionBLL", "GetProduction", new[] { "1" }, TestDatabase.Login());

            // Newtonsoft fills only the DTO members whose names it finds in the JSON, so a renamed
            // field would come back null or 0 and fail the string checks below.
            ProductionDTO production = JsonConvert.DeserializeObject<ProductionDTO>(json);
            // Joining several fields into one string checks them in a single assertion and shows
            // every value when it fails. The same pattern runs through the whole file.
            Assert.Equal("PR-1 WO-1 1421", production.ProductionNumber + " " + production.ProductionReferenceNumber + " " + production.BIZTransactionTypeId);
            // Assert.Single both requires exactly one output line and hands that line back for the
            // next checks.
            ProductionDetailDTO output = Assert.Single(production.ProductionDetailArray);
            // ItemCode SHIRT is joined from MITEM through the line's ITEMID 1401. The two Cal
            // fields render the stored minutes 480 and 600 as clock times.
            Assert.Equal("SHIRT 10 1412 08:00 10:00", output.ItemCode + " " + output.ProductionDetailGoodQuantity + " " + output.IndentDetailId + " " + output.ProductionDetailCalStartTime + " " + output.ProductionDetailCalEndTime);
            // Comparing whole sequences also fixes their order, so the inputs must come back
            // fabric then buttons, which is both their SLNO order and their id order.
            Assert.Equal(new[] { "FABRIC 20", "BUTTON 5" }, output.ProductionItemsArray.Select(i => i.ItemCode + " " + i.ProductionItemsGoodQuantity));
            // Two nested Assert.Single calls require exactly one process under the line and
            // exactly one operation under that process.
            ProductionOperationDTO operation = Assert.Single(Assert.Single(output.ProductionProcessArray).ProductionOperationArray);
            // Duration 120 and quantity 10 pass through from resource row 7. Its start and end
            // times format the same way as the line's.
            Assert.Equal(new[] { "120 10 08:00 10:00" }, operation.ProductionResourceArray.Select(r => r.ProductionResourceDuration + " " + r.ProductionResourceQuantity + " " + r.ProductionResourceCalStartTime + " " + r.ProductionResourceCalEndTime));
        }

        /// <summary>
        /// DeleteProduction must remove the pack number, pack detail and lot that the production's
        /// save made, not only the production header. The pack detail and lot detail name the
        /// production through BIZTRANSACTIONTYPEID 1431, a shared OBJECTHEADERTYPEID value and
        /// OBJECTHEADERID 1, which is the production's id. The lot and the pack number hang off
        /// those detail rows.
        /// </summary>
        [Fact]
        public void DeleteProductionDeletesThePackNumberAndLotItsSaveMade()
        {
            // Only this test's fixed ids are removed beforehand, so rows that other tests left in
            // these tables stay where they are.
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 1431");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONCLASS WHERE BIZTRANSACTIONCLASSID = 1431");
            TestDatabase.Execute("DELETE FROM TPACKDETAIL WHERE PACKDETAILID = 1433");
            TestDatabase.Execute("DELETE FROM TPACKNUMBER WHERE PACKNUMBERID = 1432");
            TestDatabase.Execute("DELETE FROM TLOTDETAIL WHERE BIZTRANSACTIONTYPEID = 1431");
            TestDatabase.Execute("DELETE FROM TLOT WHERE LOTID = 1434");
            TestDatabase.Execute("INSERT INTO MORGANIZATIONUNIT (OUID, ORGANIZATIONUNITCODE, ORGANIZATIONUNITNAME) VALUES (1, 'OU1', 'Main') ON CONFLICT (OUID) DO NOTHING");
            // Class 1431 carries STOCKPOSTTYPE 0, the same value the pack detail and lot detail
            // below carry.
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONCLASS (BIZTRANSACTIONCLASSID, BIZTRANSACTIONCLASSCODE, BIZTRANSACTIONCLASSNAME, STOCKPOSTTYPE) VALUES (1431, 'PRD', 'Production', 0)");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (1431, 'PRD', 'Production', 1431, 1, 1)");
            TestDatabase.Execute("INSERT INTO TPRODUCTION (PRODUCTIONID, BIZTRANSACTIONTYPEID, OUID, PERIODID, PRODUCTIONDATE, PRODUCTIONNUMBER) VALUES (1, 1431, 1, 1, '2026-05-01', 'PR-1')");
            TestDatabase.Execute("INSERT INTO TLOT (LOTID, LOTNUMBER, OUID) VALUES (1434, 'L-PR-1', 1)");
            TestDatabase.Execute("INSERT INTO TPACKNUMBER (PACKNUMBERID, OUID, LOTID, PACKNUMBER) VALUES (1432, 1, 1434, 'BX-PR-1')");
            // Pack detail 1433 ties pack number 1432 (and through it lot 1434) to production 1 of
            // type 1431.
            TestDatabase.Execute("INSERT INTO TPACKDETAIL (PACKDETAILID, PACKNUMBERID, BIZTRANSACTIONTYPEID, OBJECTHEADERTYPEID, OBJECTHEADERID, STOCKPOSTTYPE) VALUES (1433, 1432, 1431, -1399999705, 1, 0)");
            TestDatabase.Execute("INSERT INTO TLOTDETAIL (BIZTRANSACTIONTYPEID, OBJECTHEADERTYPEID, OBJECTHEADERID, LOTID, STOCKPOSTTYPE) VALUES (1431, -1399999705, 1, 1434, 0)");

            // The method takes the production id and returns a bool, which must be true here.
            Assert.True((bool)Program.Run("ProductionBLL", "DeleteProduction", new[] { "1" }, TestDatabase.Login()));

            // TPRODUCTION is counted whole because the constructor emptied it, so only production
            // 1 could be there. The pack and lot tables are counted by the ids seeded here, since
            // they may hold other tests' rows. The query yields one row of four counts, and all
            // four must be 0.
            Assert.Equal(new[] { "0 0 0 0" }, TestDatabase.Rows("SELECT (SELECT COUNT(*) FROM TPRODUCTION), (SELECT COUNT(*) FROM TPACKDETAIL WHERE PACKDETAILID = 1433), "
                + "(SELECT COUNT(*) FROM TPACKNUMBER WHERE PACKNUMBERID = 1432), (SELECT COUNT(*) FROM TLOT WHERE LOTID = 1434)"));
        }

        /// <summary>
        /// Writes four work orders in two period groups. CWO-1 heads combined order 1441, and CWO-2
        /// is its amendment 1 (COMBINEINDENTID 1441, AMENDMENTSLNO 1). XWO-3 is its own combined
        /// order in PERIODID 2, and CWO-4 stands alone in period 1. Only TINDENT is written, so
        /// these work orders have no lines.
        /// </summary>
        private static void WriteThreeWorkOrdersOfTwoCombinedOrders()
        {
            TestDatabase.Execute("DELETE FROM TINDENT WHERE INDENTID IN (1441, 1442, 1443, 1444)");
            // Three numbers contain CWO and one is XWO-3. The indent-report test shows that Like
            // matches anywhere in the number, since a filter of 'WO-' finds CWO-1.
            TestDatabase.Execute("INSERT INTO TINDENT (INDENTID, INDENTNUMBER, COMBINEINDENTID, AMENDMENTSLNO, PERIODID) VALUES "
                + "(1441, 'CWO-1', 1441, 0, 1), (1442, 'CWO-2', 1441, 1, 1), (1443, 'XWO-3', 1443, 0, 2), (1444, 'CWO-4', 1444, 0, 1)");
        }

        /// <summary>
        /// GetCombineIndentSelectList gives one row per combined order among the work orders whose
        /// number matches. CWO-2 belongs to combined order 1441, and the allowed strings show it
        /// only through 1441's row, never as a row of its own. XWO-3 fails the Like on 'CWO'.
        /// Assert.All only checks that every row is one of the two allowed strings, so with
        /// NotEmpty it demands at least one of them and forbids any other, but not both.
        /// </summary>
        [Fact]
        public void GetCombineIndentSelectListGivesTheCombinedOrdersOfTheMatchingWorkOrders()
        {
            WriteThreeWorkOrdersOfTwoCombinedOrders();
            // The criteria JSON holds one section with one attribute filter: FieldName names what
            // to filter, FieldValue gives the text, and OperationType gives the comparison (here
            // Like).
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"IndentNumber\",\"FieldValue\":\"CWO\",\"OperationType\":\"Like\"}]}]}";

            string json = (string)Program.Run("ProductionBLL", "GetCombineIndentSelectList", new[] { "-1", "-1", criteria }, TestDatabase.Login());

            // The same IndentAndCombineIndentSelectListDTO carries both this list and the indent
            // report below.
            List<IndentAndCombineIndentSelectListDTO> rows = JsonConvert.DeserializeObject<List<IndentAndCombineIndentSelectListDTO>>(json);
            Assert.NotEmpty(rows);
            // In each expected string, SlNo equals the work order's AMENDMENTSLNO, which is 0 for
            // both heads.
            Assert.All(rows.Select(r => r.CombineIndentId + " " + r.IndentNumber + " " + r.SlNo), r => Assert.Contains(r, new[] { "1441 CWO-1 0", "1444 CWO-4 0" }));
        }

        /// <summary>
        /// GetIndentReportSelectList lists each matching work order under its own IndentId, unlike
        /// the combined list. CWO-2 therefore appears as 1442 under combined order 1441, with SlNo
        /// 1. XWO-3 matches 'WO-' but carries PERIODID 2 while the other three carry 1, and the
        /// allowed strings leave it out. The test therefore relies on TestDatabase.Login giving a
        /// login in period 1.
        /// </summary>
        [Fact]
        public void GetIndentReportSelectListGivesTheMatchingWorkOrdersOfTheLoginPeriod()
        {
            WriteThreeWorkOrdersOfTwoCombinedOrders();
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"IndentNumber\",\"FieldValue\":\"WO-\",\"OperationType\":\"Like\"}]}]}";

            string json = (string)Program.Run("ProductionBLL", "GetIndentReportSelectList", new[] { "-1", "-1", criteria }, TestDatabase.Login());

            // Work orders of other tests can match 'WO-' as well, so the result is cut down to ids
            // 1441 to 1444 before any check.
            List<IndentAndCombineIndentSelectListDTO> rows = JsonConvert.DeserializeObject<List<IndentAndCombineIndentSelectListDTO>>(json).Where(r => r.IndentId >= 1441 && r.IndentId <= 1444).ToList();
            Assert.NotEmpty(rows);
            // As in the combined-list test, Assert.All forbids any row outside the three allowed
            // strings but does not demand all three.
            Assert.All(rows.Select(r => r.IndentId + " " + r.CombineIndentId + " " + r.IndentNumber + " " + r.SlNo), r => Assert.Contains(r, new[] { "1441 1441 CWO-1 0", "1442 1441 CWO-2 1", "1444 1444 CWO-4 0" }));
        }

        /// <summary>
        /// Only production 1 qualifies. Its two lines point at indent detail 1451, which has
        /// NESTINGPLANID 7, and carry the LINKTYPEID value that the first three lines share.
        /// Production 2's line has that link type, but its indent detail 1452 has NESTINGPLANID -1.
        /// Production 3's line points at the nested detail but with LINKTYPEID -1. Although
        /// production 1 has two qualifying lines, it comes back as a single row.
        /// </summary>
        [Fact]
        public void NestingProductionPicklistGivesOnlyTheProductionsOfNestedWorkOrderLines()
        {
            TestDatabase.Execute("DELETE FROM TINDENTDETAIL WHERE INDENTDETAILID IN (1451, 1452)");
            // Both indent details name INDENTID 1441 and set only NESTINGPLANID, which is the
            // field that separates them.
            TestDatabase.Execute("INSERT INTO TINDENTDETAIL (INDENTDETAILID, INDENTID, NESTINGPLANID) VALUES (1451, 1441, 7), (1452, 1441, -1)");
            TestDatabase.Execute("INSERT INTO TPRODUCTION (PRODUCTIONID, PRODUCTIONNUMBER, PRODUCTIONDATE, REFERENCENUMBER) VALUES (1, 'PR-1', '2026-04-01', 'WO-1'), (2, 'PR-2', '2026-04-02', 'WO-2'), (3, 'PR-3', '2026-04-03', 'WO-3')");
            // Production 1 gets two lines, 11 and 12, on the same nested detail, which tests that
            // the picklist does not repeat the production once per line.
            TestDatabase.Execute("INSERT INTO TPRODUCTIONDETAIL (PRODUCTIONDETAILID, PRODUCTIONID, SLNO, INDENTDETAILID, LINKTYPEID) VALUES (11, 1, 1, 1451, -1399999842), (12, 1, 2, 1451, -1399999842), (21, 2, 1, 1452, -1399999842), (31, 3, 1, 1451, -1)");

            // An empty SectionCriteriaList applies no filter, so the result rests only on the
            // nesting and link rules above. Since the constructor cleared all productions, nothing
            // else can appear.
            string json = (string)Program.Run("ProductionBLL", "NestingProductionPicklist", new[] { "{\"SectionCriteriaList\":[]}" }, TestDatabase.Login());

            List<ProductionPicklistDTO> rows = JsonConvert.DeserializeObject<List<ProductionPicklistDTO>>(json);
            // Id, Number and ReferenceNumber of the picklist DTO hold the production's id,
            // PRODUCTIONNUMBER and REFERENCENUMBER.
            Assert.Equal(new[] { "1 PR-1 WO-1" }, rows.Select(r => r.Id + " " + r.Number + " " + r.ReferenceNumber));
        }

        /// <summary>
        /// A Like filter of 'PR-' on Number must drop X-2, and the rows must come back sorted by
        /// number in descending order. The four seeded productions are the only ones present, but
        /// the test checks just the PR- prefix, the presence of PR-1 and the order.
        /// </summary>
        [Fact]
        public void GetSelectListProductionGivesOnlyTheMatchingProductions()
        {
            // X-2 is the only number that does not start with PR-. The dates rise with the id and
            // so do not decide the order.
            TestDatabase.Execute("INSERT INTO TPRODUCTION (PRODUCTIONID, PRODUCTIONNUMBER, PRODUCTIONDATE, REFERENCENUMBER) VALUES (1, 'PR-1', '2026-04-01', 'WO-1'), (2, 'X-2', '2026-04-02', 'WO-2'), (3, 'PR-3', '2026-04-03', 'WO-3'), (4, 'PR-4', '2026-04-04', 'WO-4')");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Number\",\"FieldValue\":\"PR-\",\"OperationType\":\"Like\"}]}]}";

            string json = (string)Program.Run("ProductionBLL", "GetSelectListProduction", new[] { criteria }, TestDatabase.Login());

            List<ProductionPicklistDTO> rows = JsonConvert.DeserializeObject<List<ProductionPicklistDTO>>(json);
            Assert.NotEmpty(rows);
            // Assert.StartsWith on every row is what rules out X-2.
            Assert.All(rows, r => Assert.StartsWith("PR-", r.Number));
            Assert.Contains("1 PR-1 WO-1", rows.Select(r => r.Id + " " + r.Number + " " + r.ReferenceNumber));
            // The expected sequence is the returned numbers sorted in descending order, which for
            // the three PR rows is PR-4, PR-3, PR-1. Any other order fails.
            Assert.Equal(rows.Select(r => r.Number).OrderByDescending(n => n), rows.Select(r => r.Number));
        }

        /// <summary>
        /// GetProductionDetails filtered by ProductionId 1 gives one row per production line. Each
        /// row holds the header's number and reference beside the line's quantity and the item's
        /// code and name. Production 2's TROUSER line is left out. The TPRODUCTIONITEM rows 31 and
        /// 32 name both items, and the single expected row shows they do not multiply the line.
        /// </summary>
        [Fact]
        public void GetProductionDetailsGivesTheLinesOfTheProductionWithTheirItems()
        {
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID IN (1401, 1402)");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (1401, 'SHIRT', 'Shirt'), (1402, 'TROUSER', 'Trouser')");
            TestDatabase.Execute("INSERT INTO TPRODUCTION (PRODUCTIONID, PRODUCTIONNUMBER, PRODUCTIONDATE, REFERENCENUMBER) VALUES (1, 'PR-1', '2026-04-01', 'WO-1'), (2, 'PR-2', '2026-04-02', 'WO-2')");
            TestDatabase.Execute("INSERT INTO TPRODUCTIONDETAIL (PRODUCTIONDETAILID, PRODUCTIONID, SLNO, ITEMID, QUANTITY) VALUES (11, 1, 1, 1401, 40), (21, 2, 1, 1402, 15)");
            // TPRODUCTIONITEM is the table the constructor clears last. Its rows here carry no
            // production id at all.
            TestDatabase.Execute("INSERT INTO TPRODUCTIONITEM (PRODUCTIONITEMID, SLNO, ITEMID) VALUES (31, 1, 1401), (32, 1, 1402)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ProductionId\",\"FieldValue\":\"1\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("ProductionBLL", "GetProductionDetails", new[] { criteria }, TestDatabase.Login());

            List<ProductionDTO> rows = JsonConvert.DeserializeObject<List<ProductionDTO>>(json);
            // ProductionQuantity carries the line's QUANTITY 40, and ItemCode and ItemName come
            // from MITEM through ITEMID 1401.
            Assert.Equal(new[] { "PR-1 WO-1 40 SHIRT Shirt" }, rows.Select(r => r.ProductionNumber + " " + r.ProductionReferenceNumber + " " + (double)r.ProductionQuantity + " " + r.ItemCode + " " + r.ItemName));
        }
            /// <summary>
            /// ResourceTypePicklist filtered by Item lists the resource types named in that item's
            /// bill of resource. Item 1471's row names LAB, while MAC appears only on item 1472's
            /// row and must not come back.
            /// </summary>
            [Fact]
        public void ResourceTypePicklistGivesTheResourceTypesOfTheItemsBillOfResource()
        {
            TestDatabase.Execute("DELETE FROM MBILLOFRESOURCE WHERE BILLOFRESOURCEID IN (914701, 914702)");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID IN (1471, 1472)");
            TestDatabase.Execute("DELETE FROM MRESOURCETYPE WHERE RESOURCETYPEID IN (1471, 1472)");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (1471, 'FG', 'Finished good'), (1472, 'SUB', 'Sub assembly')");
            TestDatabase.Execute("INSERT INTO MRESOURCETYPE (RESOURCETYPEID, RESOURCETYPECODE, RESOURCETYPENAME) VALUES (1471, 'LAB', 'Labour'), (1472, 'MAC', 'Machine')");
            // Both bill rows have TYPE 1 and SLNO 1, with -1 for routing detail, operation,
            // nesting plan and work centre. They differ only in item, resource type, count and
            // time, so the item filter alone separates them.
            TestDatabase.Execute("INSERT INTO MBILLOFRESOURCE (BILLOFRESOURCEID, TYPE, SLNO, ITEMID, ROUTINGDETAILID, ROUTINGOPERATIONID, RESOURCETYPEID, NUMBEROFRESOURCES, TIMEREQUIRED, VERSION, FROMDATE, TODATE, NESTINGPLANID, WORKCENTERID) VALUES "
                + "(914701, 1, 1, 1471, -1, -1, 1471, 2, 1.5, 1, '2026-12-01', '9999-12-31', -1, -1), (914702, 1, 1, 1472, -1, -1, 1472, 1, 4, 1, '2026-12-01', '9999-12-31', -1, -1)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Item\",\"FieldValue\":\"1471\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("ProductionBLL", "ResourceTypePicklist", new[] { criteria }, TestDatabase.Login());

            // JArray.Parse reads the answer without a DTO, so the JSON names Id, Code and Name are
            // checked directly.
            Assert.Equal(new[] { "1471 LAB Labour" }, Newtonsoft.Json.Linq.JArray.Parse(json).Select(r => r["Id"] + " " + r["Code"] + " " + r["Name"]));
        }
            /// <summary>
            /// With WorkbenchScreen set to 1, the picklist draws its processes from the work
            /// orders' PROCESSID. CUT, used by two work orders, must come back once and STI once.
            /// PRS, used by none, must not come back.
            /// </summary>
            [Fact]
        public void ProcessPicklistOfTheWorkbenchGivesTheProcessesOfTheWorkOrdersOnce()
        {
            TestDatabase.Execute("DELETE FROM TINDENT WHERE INDENTID IN (1475, 1476, 1477)");
            TestDatabase.Execute("DELETE FROM MPROCESS WHERE PROCESSID IN (1478, 1479, 1480)");
            TestDatabase.Execute("INSERT INTO MPROCESS (PROCESSID, PROCESSCODE, PROCESSNAME) VALUES (1478, 'CUT', 'Cutting'), (1479, 'STI', 'Stitching'), (1480, 'PRS', 'Pressing')");
            // WO-C1 and WO-C2 both point at process 1478. This is the duplicate that the picklist
            // must collapse to one row.
            TestDatabase.Execute("INSERT INTO TINDENT (INDENTID, INDENTNUMBER, PROCESSID) VALUES (1475, 'WO-C1', 1478), (1476, 'WO-C2', 1478), (1477, 'WO-S1', 1479)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"WorkbenchScreen\",\"FieldValue\":\"1\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("ProductionBLL", "ProcessPicklist", new[] { criteria }, TestDatabase.Login());

            List<string> processes = Newtonsoft.Json.Linq.JArray.Parse(json).Select(p => p["Id"] + " " + p["Code"] + " " + p["Name"]).ToList();
            // MPROCESS keeps other tests' processes, so only rows whose id starts with 147 are
            // compared. They are sorted first, which makes the check independent of the method's
            // own order.
            Assert.Equal(new[] { "1478 CUT Cutting", "1479 STI Stitching" }, processes.Where(p => p.StartsWith("147")).OrderBy(p => p));
        }
            /// <summary>
            /// The seeded chain runs from MROUTING by ITEMID, to its MROUTINGVERSION, to the
            /// version's detail, to that detail's MROUTINGOPERATION rows. Each operation row's
            /// OPERATIONID names an MPROCESSOPERATION. Filtering by Item 1484 must reach COLLAR and
            /// CUFF, while HEM hangs off the trouser routing and must not appear.
            /// </summary>
            [Fact]
        public void OperationPicklistGivesTheOperationsOfTheItemsRouting()
        {
            // Rows are deleted from operations up to routings, the reverse of the order the
            // inserts below use.
            TestDatabase.Execute("DELETE FROM MROUTINGOPERATION WHERE ROUTINGOPERATIONID IN (914801, 914802, 914803)");
            TestDatabase.Execute("DELETE FROM MROUTINGVERSIONDETAIL WHERE ROUTINGDETAILID IN (914801, 914802)");
            TestDatabase.Execute("DELETE FROM MROUTINGVERSION WHERE ROUTINGVERSIONID IN (914801, 914802)");
            TestDatabase.Execute("DELETE FROM MROUTING WHERE ROUTINGID IN (914801, 914802)");
            TestDatabase.Execute("DELETE FROM MPROCESSOPERATION WHERE PROCESSOPERATIONID IN (1481, 1482, 1483)");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID IN (1484, 1485)");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (1484, 'SHIRT', 'Shirt'), (1485, 'TROUSER', 'Trouser')");
            TestDatabase.Execute("INSERT INTO MPROCESSOPERATION (PROCESSOPERATIONID, PROCESSOPERATIONCODE, PROCESSOPERATIONNAME) VALUES (1481, 'COLLAR', 'Collar attach'), (1482, 'CUFF', 'Cuff attach'), (1483, 'HEM', 'Hemming')");
            TestDatabase.Execute("INSERT INTO MROUTING (ROUTINGID, ROUTINGCODE, ITEMID) VALUES (914801, 'R-SH', 1484), (914802, 'R-TR', 1485)");
            // Both versions run from 2026-01-01 to 9999-12-31, so their validity has no practical
            // end.
            TestDatabase.Execute("INSERT INTO MROUTINGVERSION (ROUTINGVERSIONID, ROUTINGID, FROMDATE, TODATE) VALUES (914801, 914801, '2026-01-01', '9999-12-31'), (914802, 914802, '2026-01-01', '9999-12-31')");
            TestDatabase.Execute("INSERT INTO MROUTINGVERSIONDETAIL (ROUTINGDETAILID, ROUTINGVERSIONID, SLNO) VALUES (914801, 914801, 1), (914802, 914802, 1)");
            // Operations 914801 and 914802 sit under routing detail 914801, the shirt's. Operation
            // 914803 sits under 914802, the trouser's.
            TestDatabase.Execute("INSERT INTO MROUTINGOPERATION (ROUTINGOPERATIONID, ROUTINGDETAILID, SLNO, OPERATIONID) VALUES (914801, 914801, 1, 1481), (914802, 914801, 2, 1482), (914803, 914802, 1, 1483)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Item\",\"FieldValue\":\"1484\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("ProductionBLL", "OperationPicklist", new[] { criteria }, TestDatabase.Login());

            // Sorting the flattened rows leaves only their content to be checked, not their order.
            Assert.Equal(new[] { "1481 COLLAR Collar attach", "1482 CUFF Cuff attach" }, Newtonsoft.Json.Linq.JArray.Parse(json).Select(o => o["Id"] + " " + o["Code"] + " " + o["Name"]).OrderBy(o => o));
        }
            /// <summary>
            /// GetRouting filtered by ItemId returns routing rows that carry the item's id, code
            /// and name. Routing R-VS of item 1487 must not come back, so exactly one row is
            /// expected.
            /// </summary>
            [Fact]
        public void GetRoutingGivesTheItemOfTheRouting()
        {
            TestDatabase.Execute("DELETE FROM MROUTING WHERE ROUTINGID IN (914811, 914812)");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID IN (1486, 1487)");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (1486, 'JACKET', 'Jacket'), (1487, 'VEST', 'Vest')");
            TestDatabase.Execute("INSERT INTO MROUTING (ROUTINGID, ROUTINGCODE, ITEMID) VALUES (914811, 'R-JK', 1486), (914812, 'R-VS', 1487)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ItemId\",\"FieldValue\":\"1486\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("ProductionBLL", "GetRouting", new[] { criteria }, TestDatabase.Login());

            // ItemCode and ItemName are joined from MITEM through the routing's ITEMID.
            Assert.Equal(new[] { "1486 JACKET Jacket" }, Newtonsoft.Json.Linq.JArray.Parse(json).Select(r => r["ItemId"] + " " + r["ItemCode"] + " " + r["ItemName"]));
        }
            /// <summary>
            /// PicklistProductionOperation filtered by RoutingDetailId lists the operations under
            /// that routing step, each with its PARAMETERSETID: POCKET with 7 and BUTTON with -1.
            /// Operation 914823 also uses BUTTON, but it sits under step 914829 and is left out.
            /// </summary>
            [Fact]
        public void PicklistProductionOperationGivesTheOperationsOfTheRoutingStep()
        {
            TestDatabase.Execute("DELETE FROM MROUTINGOPERATION WHERE ROUTINGOPERATIONID IN (914821, 914822, 914823)");
            TestDatabase.Execute("DELETE FROM MPROCESSOPERATION WHERE PROCESSOPERATIONID IN (1488, 1489)");
            TestDatabase.Execute("INSERT INTO MPROCESSOPERATION (PROCESSOPERATIONID, PROCESSOPERATIONCODE, PROCESSOPERATIONNAME) VALUES (1488, 'POCKET', 'Pocket attach'), (1489, 'BUTTON', 'Buttoning')");
            // No routing detail row 914820 or 914829 is written. The operation rows carry those
            // ids in ROUTINGDETAILID directly.
            TestDatabase.Execute("INSERT INTO MROUTINGOPERATION (ROUTINGOPERATIONID, ROUTINGDETAILID, SLNO, OPERATIONID, PARAMETERSETID) VALUES (914821, 914820, 1, 1488, 7), (914822, 914820, 2, 1489, -1), (914823, 914829, 1, 1489, -1)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"RoutingDetailId\",\"FieldValue\":\"914820\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("ProductionBLL", "PicklistProductionOperation", new[] { criteria }, TestDatabase.Login());

            Assert.Equal(new[] { "1488 POCKET 7", "1489 BUTTON -1" }, Newtonsoft.Json.Linq.JArray.Parse(json).Select(o => o["ProcessOperationId"] + " " + o["ProcessOperationCode"] + " " + o["ParameterSetId"]).OrderBy(o => o));
        }
            [Fact]
        public void UpdateTpostedIndentDetailSlnoSetsTheRoutingStepOfThePostedLineOnly()
        {
            TestDatabase.Execute("DELETE FROM TPOSTEDINDENTDETAIL WHERE INDENTDETAILID IN (1491, 1492)");
            // Both posted lines start at step 1, so a change to the wrong line, or to both, would
            // show in the check below.
            TestDatabase.Execute("INSERT INTO TPOSTEDINDENTDETAIL (INDENTDETAILID, INDENTID, ROUTINGDETAILSLNO) VALUES (1491, 1490, 1), (1492, 1490, 1)");

            bool updated = (bool)Program.Run("ProductionBLL", "UpdateTpostedIndentDetailSlno", new[] { "1491", "3" }, TestDatabase.Login());

            Assert.True(updated);
            // TestDatabase.Rows gives one string per result row, with the columns joined by single
            // spaces. Here the rows come in INDENTDETAILID order.
            Assert.Equal(new[] { "1491 3", "1492 1" }, TestDatabase.Rows("SELECT INDENTDETAILID, ROUTINGDETAILSLNO FROM TPOSTEDINDENTDETAIL WHERE INDENTDETAILID IN (1491, 1492) ORDER BY INDENTDETAILID"));
        }

        [Fact]
        public void GetWorkOrderPendingBasedonIndentDetailGivesThePlannedLessProducedOfTheLine()
        {
            TestDatabase.Execute("DELETE FROM TPOSTEDINDENTDETAIL WHERE INDENTDETAILID IN (1493, 1494)");
            TestDatabase.Execute("INSERT INTO TPOSTEDINDENTDETAIL (INDENTDETAILID, INDENTID, PLANNED, PRODUCED) VALUES (1493, 1490, 100, 40), (1494, 1490, 100, 10)");

            string json = (string)Program.Run("ProductionBLL", "GetWorkOrderPendingBasedonIndentDetail", new[] { "1493" }, TestDatabase.Login());

            // The expected array holds exactly one value, so exactly one DTO may come back.
            Assert.Equal(new[] { 60.0 }, JsonConvert.DeserializeObject<List<ProductionDetailDTO>>(json).Select(d => d.ProductionDetailProductionQuantity));
        }

        /// <summary>
        /// Among the production lines of store 14903, only those with a quantity left to inspect
        /// come back. PR-1's line has OTHERQUANTITY 4 and is listed with QtyToInspect 4. PR-2's
        /// line has OTHERQUANTITY 0 and is dropped, although both lines have QUANTITY 10.
        /// </summary>
        [Fact]
        public void GetInspectionPendingFromProductionGivesTheLinesWithAQuantityToInspect()
        {
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 14901");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 14902");
            TestDatabase.Execute("DELETE FROM MSTORE WHERE STOREID = 14903");
            TestDatabase.Execute("DELETE FROM TINDENTDETAIL WHERE INDENTDETAILID = 14905");
            TestDatabase.Execute("DELETE FROM TINDENT WHERE INDENTID = 14904");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (14901, 'SHIRT', 'Shirt')");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME, ITEMID) VALUES (14902, 'SHIRT-S', 'Shirt small', 14901)");
            TestDatabase.Execute("INSERT INTO MSTORE (STOREID, STORECODE, STORENAME) VALUES (14903, 'QC', 'Quality store')");
            TestDatabase.Execute("INSERT INTO TINDENT (INDENTID, INDENTNUMBER) VALUES (14904, 'WO-14904')");
            TestDatabase.Execute("INSERT INTO TINDENTDETAIL (INDENTDETAILID, INDENTID, ITEMID, SKUID) VALUES (14905, 14904, 14901, 14902)");
            // The store filter matches each production header's FROMSTOREID, and StoreName is read
            // from that store.
            TestDatabase.Execute("INSERT INTO TPRODUCTION (PRODUCTIONID, PRODUCTIONNUMBER, PRODUCTIONDATE, FROMSTOREID) VALUES (1, 'PR-1', '2026-05-01', 14903), (2, 'PR-2', '2026-05-02', 14903)");
            // Both lines point at indent detail 14905, so IndentNumber WO-14904 comes from the
            // work order through the line.
            TestDatabase.Execute("INSERT INTO TPRODUCTIONDETAIL (PRODUCTIONDETAILID, PRODUCTIONID, SLNO, INDENTDETAILID, ITEMID, SKUID, QUANTITY, OTHERQUANTITY) VALUES (3, 1, 1, 14905, 14901, 14902, 10, 4), (4, 2, 1, 14905, 14901, 14902, 10, 0)");

            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"StoreId\",\"FieldValue\":\"14903\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("ProductionBLL", "GetInspectionPendingFromProduction", new[] { "-1", "-1", criteria }, TestDatabase.Login());

            Assert.Equal(new[] { "PR-1 SHIRT SHIRT-S WO-14904 4 Quality store" }, Newtonsoft.Json.Linq.JArray.Parse(json).Select(o => o["ProductionNumber"] + " " + o["ItemCode"] + " " + o["SKUCode"] + " " + o["IndentNumber"] + " " + o["QtyToInspect"] + " " + o["StoreName"]));
        }

        /// <summary>
        /// Operator 14910 with resource 14912 on loom 14913, assigned to work order 14914 from 9 to 11 May
        /// and from 20 to 21 May 2026, and from 9 to 11 May without the loom.
        /// </summary>
        private static void WriteTheOperatorsAssignments()
        {
            // Resource rows are deleted first, then the line and the work order they hang off,
            // then the masters they name.
            TestDatabase.Execute("DELETE FROM TINDENTRESOURCE WHERE INDENTRESOURCEID IN (14916, 14917, 14918)");
            TestDatabase.Execute("DELETE FROM TINDENTDETAIL WHERE INDENTDETAILID = 14915");
            TestDatabase.Execute("DELETE FROM TINDENT WHERE INDENTID = 14914");
            TestDatabase.Execute("DELETE FROM MEMPLOYEE WHERE EMPLOYEEID = 14910");
            TestDatabase.Execute("DELETE FROM MRESOURCETYPE WHERE RESOURCETYPEID = 14911");
            TestDatabase.Execute("DELETE FROM MRESOURCE WHERE RESOURCEID = 14912");
            TestDatabase.Execute("DELETE FROM MMACHINE WHERE MACHINEID = 14913");
            TestDatabase.Execute("INSERT INTO MEMPLOYEE (EMPLOYEEID, EMPLOYEECODE, EMPLOYEENAME) VALUES (14910, 'E1', 'Operator')");
            TestDatabase.Execute("INSERT INTO MRESOURCETYPE (RESOURCETYPEID, RESOURCETYPECODE, RESOURCETYPENAME) VALUES (14911, 'OP', 'Operator')");
            TestDatabase.Execute("INSERT INTO MRESOURCE (RESOURCEID, RESOURCECODE, RESOURCENAME, RESOURCETYPEID) VALUES (14912, 'R1', 'Operator 1', 14911)");
            TestDatabase.Execute("INSERT INTO MMACHINE (MACHINEID, MACHINECODE, MACHINENAME) VALUES (14913, 'M1', 'Loom 1')");
            TestDatabase.Execute("INSERT INTO TINDENT (INDENTID, INDENTNUMBER, STATUS) VALUES (14914, 'WO-14914', 1)");
            TestDatabase.Execute("INSERT INTO TINDENTDETAIL (INDENTDETAILID, INDENTID, RELEASESTATUS) VALUES (14915, 14914, 1)");
            // Rows 14916 and 14917 differ only in their dates. Row 14918 repeats 14916's dates and
            // times but has MACHINEID -1, so a machine filter can tell the two apart. All three
            // have PLANSTARTTIME 480 and PLANENDTIME 600.
            TestDatabase.Execute("INSERT INTO TINDENTRESOURCE (INDENTRESOURCEID, INDENTDETAILID, RESOURCETYPEID, MACHINEID, EMPLOYEEID, RESOURCEID, PLANSTARTDATE, PLANENDDATE, PLANSTARTTIME, PLANENDTIME) VALUES "
                + "(14916, 14915, 14911, 14913, 14910, 14912, '2026-05-09', '2026-05-11', 480, 600), (14917, 14915, 14911, 14913, 14910, 14912, '2026-05-20', '2026-05-21', 480, 600), (14918, 14915, 14911, -1, 14910, 14912, '2026-05-09', '2026-05-11', 480, 600)");
        }

        /// <summary>
        /// The employee, resource and machine are all fixed, and the from and to bounds are the
        /// same instant, a single day. Only 14916 comes back: 14917 lies on other dates, and 14918
        /// does not name machine 14913. The row carries the booking's times 480 and 600 unchanged.
        /// </summary>
        [Fact]
        public void AvailabilityCheckingGivesTheWorkOrdersTheResourceIsAssignedToOnTheDay()
        {
            WriteTheOperatorsAssignments();
            // PeriodFromDate and PeriodToDate take Unix time in milliseconds, the same form the
            // OEE test builds with ToUnixTimeMilliseconds.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"EmployeeId\",\"FieldValue\":\"14910\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"ResourceId\",\"FieldValue\":\"14912\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"MachineId\",\"FieldValue\":\"14913\",\"OperationType\":\"EqualTo\"},"
                + "{\"FieldName\":\"PeriodFromDate\",\"FieldValue\":\"1778371200000\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"PeriodToDate\",\"FieldValue\":\"1778371200000\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("ProductionBLL", "AvailabilityChecking", new[] { criteria }, TestDatabase.Login());

            Assert.Equal(new[] { "14916 14915 WO-14914 480 600" }, Newtonsoft.Json.Linq.JArray.Parse(json).Select(o => o["IndentResourceId"] + " " + o["IndentDetailId"] + " " + o["IndentNumber"] + " " + o["IndentResourcePlanStartTime"] + " " + o["IndentResourcePlanEndTime"]));
        }

        /// <summary>
        /// Here the bounds span several days, and again only 14916 comes back. By the test's name,
        /// a booking lying wholly between the days asked counts. 14917's later dates fall outside
        /// the bounds, and 14918 still fails the machine filter.
        /// </summary>
        [Fact]
        public void AvailabilityCheckingGivesAnAssignmentLyingWhollyBetweenTheDaysAsked()
        {
            WriteTheOperatorsAssignments();
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"EmployeeId\",\"FieldValue\":\"14910\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"ResourceId\",\"FieldValue\":\"14912\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"MachineId\",\"FieldValue\":\"14913\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"PeriodFromDate\",\"FieldValue\":\"1778198400000\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"PeriodToDate\",\"FieldValue\":\"1778544000000\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("ProductionBLL", "AvailabilityChecking", new[] { criteria }, TestDatabase.Login());

            // Only the booking id and the work-order number are checked here. Times and lines were
            // covered by the single-day test.
            Assert.Equal(new[] { "14916 WO-14914" }, Newtonsoft.Json.Linq.JArray.Parse(json).Select(o => o["IndentResourceId"] + " " + o["IndentNumber"]));
        }

        [Fact]
        public void GetItemWiseWOStatusReportGivesThePostedLinesOfTheCombinedOrder()
        {
            TestDatabase.Execute("DELETE FROM TPOSTEDINDENTDETAIL WHERE INDENTDETAILID IN (14924, 14925)");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 14921");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 14922");
            TestDatabase.Execute("DELETE FROM MPROCESS WHERE PROCESSID = 14923");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (14921, 'SHIRT', 'Shirt')");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME, ITEMID) VALUES (14922, 'SHIRT-S', 'Shirt small', 14921)");
            TestDatabase.Execute("INSERT INTO MPROCESS (PROCESSID, PROCESSCODE, PROCESSNAME) VALUES (14923, 'STITCH', 'Stitching')");
            // No TINDENT rows are written for 14920 or 14926, because the posted rows carry
            // INDENTNUMBER and COMBINEINDENTID themselves.
            TestDatabase.Execute("INSERT INTO TPOSTEDINDENTDETAIL (INDENTDETAILID, INDENTID, INDENTNUMBER, COMBINEINDENTID, ITEMID, SKUID, PROCESSID, ROUTINGDETAILSLNO, PLANNED, PRODUCED, GOODQUANTITY, REJECTEDQUANTITY) VALUES "
                + "(14924, 14920, 'WO-14920', 14920, 14921, 14922, 14923, 1, 100, 60, 55, 5), (14925, 14926, 'WO-14926', 14926, 14921, 14922, 14923, 1, 50, 0, 0, 0)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"CombineIndentId\",\"FieldValue\":\"14920\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("ProductionBLL", "GetItemWiseWOStatusReport", new[] { "-1", "-1", criteria }, TestDatabase.Login());

            Assert.Equal(new[] { "WO-14920 SHIRT SHIRT-S STITCH 100 60 55 5" }, Newtonsoft.Json.Linq.JArray.Parse(json).Select(o => o["IndentNumber"] + " " + o["ItemCode"] + " " + o["SKUCode"] + " " + o["ProcessCode"] + " " + o["Planned"] + " " + o["Produced"] + " " + o["GoodQuantity"] + " " + o["RejectedQuantity"]));
        }

        [Fact]
        public void GetWOClosingReportGivesTheReleasedPostedLinesWithTheirClosedQuantity()
        {
            TestDatabase.Execute("DELETE FROM TPOSTEDINDENTDETAIL WHERE INDENTDETAILID IN (14934, 14936)");
            TestDatabase.Execute("DELETE FROM TINDENTDETAIL WHERE INDENTDETAILID IN (14934, 14935, 14936, 14937)");
            TestDatabase.Execute("DELETE FROM TINDENT WHERE INDENTID = 14930");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 14931");
            TestDatabase.Execute("DELETE FROM MWORKCENTER WHERE WORKCENTERID = 14932");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 14938");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 14939");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (14938, 'TROUSER', 'Trouser')");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME, ITEMID) VALUES (14939, 'TROUSER-M', 'Trouser medium', 14938)");
            TestDatabase.Execute("INSERT INTO MWORKCENTER (WORKCENTERID, WORKCENTERCODE, WORKCENTERNAME) VALUES (14932, 'SEW', 'Sewing')");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (14931, 'WO', 'Work order', -1, 1, 1)");
            TestDatabase.Execute("INSERT INTO TINDENT (INDENTID, INDENTNUMBER, INDENTDATE, BIZTRANSACTIONTYPEID, WORKCENTERID) VALUES (14930, 'WO-14930', '2026-05-01', 14931, 14932)");
            TestDatabase.Execute("INSERT INTO TINDENTDETAIL (INDENTDETAILID, INDENTID, ITEMID, SKUID, RELEASESTATUS, INDENTDETAILDOCUMENTID, ALLOCATIONID, PLANNEDQUANTITY) VALUES "
                + "(14934, 14930, 14938, 14939, 5, -1, -1, 100), (14935, 14930, 14938, 14939, 0, 14934, -1, 20), (14936, 14930, 14938, 14939, 1, -1, -1, 50), (14937, 14930, 14938, 14939, 0, 14936, -1, 10)");
            TestDatabase.Execute("INSERT INTO TPOSTEDINDENTDETAIL (INDENTDETAILID, INDENTID, INDENTNUMBER, COMBINEINDENTID, ITEMID, SKUID, ROUTINGDETAILSLNO, PLANNED, PRODUCED, GOODQUANTITY, REJECTEDQUANTITY) VALUES "
                + "(14934, 14930, 'WO-14930', 14930, 14938, 14939, 1, 100, 60, 55, 5), (14936, 14930, 'WO-14930', 14930, 14938, 14939, 1, 50, 0, 0, 0)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"IndentId\",\"FieldValue\":\"14930\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("ProductionBLL", "GetWOClosingReport", new[] { "-1", "-1", criteria }, TestDatabase.Login());

            Assert.Equal(new[] { "WO-14930 TROUSER TROUSER-M Sewing 100 60 55 5 20 0" }, Newtonsoft.Json.Linq.JArray.Parse(json).Select(o => o["IndentNumber"] + " " + o["ItemCode"] + " " + o["SKUCode"] + " " + o["WorkCenterName"] + " " + o["PlannedQuantity"] + " " + o["Produced"] + " " + o["GoodQuantity"] + " " + o["RejectedQuantity"] + " " + o["ClosedQuantity"] + " " + o["RejClosedQuantity"]));
        }

        [Fact]
        public void GetItemWiseProductionSummaryGivesTheItemsProductionOfThePeriod()
        {
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 14960");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID IN (14961, 14962)");
            TestDatabase.Execute("DELETE FROM MUOM WHERE UOMID = 14963");
            TestDatabase.Execute("INSERT INTO MUOM (UOMID, UOMCODE, UOMNAME) VALUES (14963, 'PCS', 'Pieces')");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME, DEFAULTSKUID, STOCKUOMID) VALUES (14960, 'JACKET', 'Jacket', 14961, 14963)");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME, ITEMID) VALUES (14961, 'JACKET-F', 'Jacket finished', 14960), (14962, 'JACKET-C', 'Jacket cut', 14960)");
            TestDatabase.Execute("INSERT INTO TPRODUCTION (PRODUCTIONID, PRODUCTIONNUMBER, PRODUCTIONDATE) VALUES (1, 'PR-1', '2026-05-10'), (2, 'PR-2', '2026-06-20')");
            TestDatabase.Execute("INSERT INTO TPRODUCTIONDETAIL (PRODUCTIONDETAILID, PRODUCTIONID, SLNO, ITEMID, SKUID, PRODUCTIONQUANTITY, GOODQUANTITY, REJECTEDQUANTITY, REWORKQUANTITY) VALUES "
                + "(3, 1, 1, 14960, 14961, 10, 8, 2, 1), (4, 1, 2, 14960, 14962, 5, 5, 0, 0), (5, 2, 1, 14960, 14961, 100, 100, 0, 0)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ItemId\",\"FieldValue\":\"14960\",\"OperationType\":\"EqualTo\"},"
                + "{\"FieldName\":\"PeriodFromDate\",\"FieldValue\":\"1777593600000\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"PeriodToDate\",\"FieldValue\":\"1780185600000\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("ProductionBLL", "GetItemWiseProductionSummary", new[] { "-1", "-1", criteria }, TestDatabase.Login());

            Assert.Equal(new[] { "JACKET PCS 10 8 2 -2 1" }, Newtonsoft.Json.Linq.JArray.Parse(json).Select(o => o["ItemCode"] + " " + o["UOMCode"] + " " + o["Produced"] + " " + o["Accepted"] + " " + o["Rejected"] + " " + o["WIP"] + " " + o["Rework"]));
        }

        /// <summary>
        /// The register lists the lines of documents whose header STOREID is 14973, so SP-2 of the
        /// main store is left out. STOCKPOSTTYPE decides each line's column: 1 becomes Type I/P
        /// with its quantity in InputQty, 2 becomes O/P in OutPutQty, and 3 becomes Waste in Waste,
        /// with the other two columns 0. The rows must come back in SLNO order 1, 2, 3.
        /// </summary>
        [Fact]
        public void GetStoreProductionRegisterReportGivesTheStoresDocumentLinesAsInputOutputAndWaste()
        {
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTDETAILID IN (14980, 14981, 14982, 14983)");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID IN (14970, 14971)");
            TestDatabase.Execute("DELETE FROM MSTORE WHERE STOREID IN (14973, 14974)");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 14975");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 14976");
            TestDatabase.Execute("DELETE FROM MUOM WHERE UOMID = 14977");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 14978");
            TestDatabase.Execute("INSERT INTO MSTORE (STOREID, STORECODE, STORENAME) VALUES (14973, 'PRD', 'Production store'), (14974, 'MAIN', 'Main store')");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (14975, 'DOUGH', 'Dough')");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME, ITEMID) VALUES (14976, 'DOUGH-1', 'Dough', 14975)");
            TestDatabase.Execute("INSERT INTO MUOM (UOMID, UOMCODE, UOMNAME) VALUES (14977, 'KG', 'Kilogram')");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (14978, 'SPR', 'Store production', -1, 1, 1)");
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, DOCUMENTNUMBER, DOCUMENTDATE, BIZTRANSACTIONTYPEID, STOREID) VALUES (14970, 'SP-1', '2026-05-01', 14978, 14973), (14971, 'SP-2', '2026-05-01', 14978, 14974)");
            // All three SP-1 lines have the same item, SKU and UOM. Only STOCKPOSTTYPE and
            // quantity differ, so the Type column alone tells them apart.
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, SLNO, ITEMID, SKUID, TRANSACTIONUOMID, STOCKPOSTTYPE, TRANSACTIONACTUALQUANTITY) VALUES "
                + "(14980, 14970, 1, 14975, 14976, 14977, 1, 12), (14981, 14970, 2, 14975, 14976, 14977, 2, 10), (14982, 14970, 3, 14975, 14976, 14977, 3, 2), (14983, 14971, 1, 14975, 14976, 14977, 2, 7)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"StoreId\",\"FieldValue\":\"14973\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("ProductionBLL", "GetStoreProductionRegisterReport", new[] { "-1", "-1", criteria }, TestDatabase.Login());

            // StoreCode PRD comes from the document header's store. UomCode KG comes from each
            // line's TRANSACTIONUOMID.
            Assert.Equal(new[] { "SP-1 1 DOUGH KG I/P 12 0 0 PRD", "SP-1 2 DOUGH KG O/P 0 10 0 PRD", "SP-1 3 DOUGH KG Waste 0 0 2 PRD" }, Newtonsoft.Json.Linq.JArray.Parse(json).Select(o => o["DocumentNumber"] + " " + o["SlNo"] + " " + o["ItemCode"] + " " + o["UomCode"] + " " + o["Type"] + " " + o["InputQty"] + " " + o["OutPutQty"] + " " + o["Waste"] + " " + o["StoreCode"]));
        }

        [Fact]
        public void GetProductionWithBatchVarianceReportGivesTheItemsProducedAgainstTheirBatch()
        {
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTDETAILID IN (14998, 14999, 149001)");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID IN (14996, 14997)");
            TestDatabase.Execute("DELETE FROM MBOM WHERE BOMID = 14995");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID IN (14993, 14994)");
            TestDatabase.Execute("DELETE FROM MUOM WHERE UOMID = 14992");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 14991");
            TestDatabase.Execute("DELETE FROM MITEMCATEGORY WHERE ITEMCATEGORYID = 14990");
            TestDatabase.Execute("INSERT INTO MITEMCATEGORY (ITEMCATEGORYID, ITEMCATEGORYCODE, ITEMCATEGORYNAME) VALUES (14990, 'FG', 'Finished goods')");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME, CATEGORYID) VALUES (14991, 'JAM', 'Jam', 14990)");
            TestDatabase.Execute("INSERT INTO MUOM (UOMID, UOMCODE, UOMNAME) VALUES (14992, 'KG', 'Kilogram')");
            // The two types differ in BIZTRANSACTIONCLASSID, and only the first type's document is
            // counted.
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (14993, 'SPR', 'Store production', -1799999908, 1, 1), (14994, 'ISS', 'Issue', -1, 1, 1)");
            // BOM 14995 for item 14991 runs from 2026-01-01 to 2027-01-01, so it covers the
            // documents dated 1 May 2026.
            TestDatabase.Execute("INSERT INTO MBOM (BOMID, BOMCODE, PRODUCTIONITEMID, PRODUCTIONQTY, FROMDATE, TODATE) VALUES (14995, 'JAM-BOM', 14991, 50, '2026-01-01', '2027-01-01')");
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, DOCUMENTNUMBER, DOCUMENTDATE, BIZTRANSACTIONTYPEID) VALUES (14996, 'SP-14996', '2026-05-01', 14993), (14997, 'IS-14997', '2026-05-01', 14994)");
            // Each line carries PACKQUANTITY, ACTUALQUANTITY and TRANSACTIONQUANTITY, the three
            // sources of the summed columns.
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, SLNO, ITEMID, TRANSACTIONUOMID, PACKQUANTITY, ACTUALQUANTITY, TRANSACTIONQUANTITY) VALUES "
                + "(14998, 14996, 1, 14991, 14992, 2, 48, 50), (14999, 14996, 2, 14991, 14992, 1, 26, 25), (149001, 14997, 1, 14991, 14992, 9, 90, 90)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"CategoryId\",\"FieldValue\":\"14990\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("ProductionBLL", "GetProductionWithBatchVarianceReport", new[] { "-1", "-1", criteria }, TestDatabase.Login());

            // ItemCategoryCode FG comes from the item's CATEGORYID, which is also the value the
            // criteria filter on.
            Assert.Equal(new[] { "JAM 50 KG 3 74 75 -1 FG" }, Newtonsoft.Json.Linq.JArray.Parse(json).Select(o => o["ItemCode"] + " " + o["Batch"] + " " + o["UOM"] + " " + o["PackQuantity"] + " " + o["OutputQuantity"] + " " + o["ProductionQuantity"] + " " + o["WastageExcess"] + " " + o["ItemCategoryCode"]));
        }

        /// <summary>
        /// Each production of item 149010 comes back once, with its quality parameters. PR-1 has
        /// two PH rows: sample 1 (actual 6.5, status 0) and sample 0 (actual 9, status 1). Only the
        /// sample-1 row appears, and its status 0 shows as Accepted. PR-2 has no parameter rows yet
        /// still appears, with an empty ParameterCode, UOMCode and ParameterStatus and an Actual of
        /// 0.
        /// </summary>
        [Fact]
        public void GetWOProductionWithQualtityParametersGivesEachProductionWithItsSampledParameters()
        {
            TestDatabase.Execute("DELETE FROM TMMPARAMETER WHERE DOCUMENTPARAMETERID IN (149018, 149019)");
            TestDatabase.Execute("DELETE FROM MPARAMETER WHERE PARAMETERID = 149016");
            TestDatabase.Execute("DELETE FROM MUOM WHERE UOMID = 149017");
            TestDatabase.Execute("DELETE FROM TINDENTDETAIL WHERE INDENTDETAILID = 149013");
            TestDatabase.Execute("DELETE FROM TINDENT WHERE INDENTID = 149012");
            TestDatabase.Execute("DELETE FROM MWORKCENTER WHERE WORKCENTERID = 149014");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 149015");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 149010");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 149011");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (149010, 'SOAP', 'Soap')");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME, ITEMID) VALUES (149011, 'SOAP-100', 'Soap 100 g', 149010)");
            TestDatabase.Execute("INSERT INTO MWORKCENTER (WORKCENTERID, WORKCENTERCODE, WORKCENTERNAME) VALUES (149014, 'MIX', 'Mixing')");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (149015, 'PRD', 'Production', -1, 1, 1)");
            TestDatabase.Execute("INSERT INTO TINDENT (INDENTID, INDENTNUMBER) VALUES (149012, 'WO-149012')");
            TestDatabase.Execute("INSERT INTO TINDENTDETAIL (INDENTDETAILID, INDENTID, ITEMID, SKUID) VALUES (149013, 149012, 149010, 149011)");
            TestDatabase.Execute("INSERT INTO MUOM (UOMID, UOMCODE, UOMNAME) VALUES (149017, 'PH', 'pH')");
            TestDatabase.Execute("INSERT INTO MPARAMETER (PARAMETERID, PARAMETERCODE, PARAMETERNAME, UOMID) VALUES (149016, 'PH', 'Acidity', 149017)");
            TestDatabase.Execute("INSERT INTO TPRODUCTION (PRODUCTIONID, PRODUCTIONNUMBER, PRODUCTIONDATE, BIZTRANSACTIONTYPEID, WORKCENTERID) VALUES (1, 'PR-1', '2026-05-01', 149015, 149014), (2, 'PR-2', '2026-05-02', 149015, 149014)");
            TestDatabase.Execute("INSERT INTO TPRODUCTIONDETAIL (PRODUCTIONDETAILID, PRODUCTIONID, SLNO, INDENTDETAILID, ITEMID, SKUID, PRODUCTIONQUANTITY, GOODQUANTITY, REJECTEDQUANTITY) VALUES (3, 1, 1, 149013, 149010, 149011, 10, 9, 1), (4, 2, 1, 149013, 149010, 149011, 5, 5, 0)");
            // Both parameter rows name production 1 in OBJECTHEADERID and OBJECTID alike, with the
            // same value in both type columns. They differ in SAMPLENUMBER, ACTUAL and
            // PARAMETERSTATUS.
            TestDatabase.Execute("INSERT INTO TMMPARAMETER (DOCUMENTPARAMETERID, OBJECTID, OBJECTHEADERID, OBJECTTYPEID, OBJECTHEADERTYPEID, SAMPLENUMBER, SLNO, PARAMETERID, MINIMUM, MAXIMUM, STANDARD, ACTUAL, PARAMETERSTATUS) VALUES "
                + "(149018, 1, 1, -1399999705, -1399999705, 1, 1, 149016, 5, 7, 6, 6.5, 0), (149019, 1, 1, -1399999705, -1399999705, 0, 1, 149016, 5, 7, 6, 9, 1)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ItemId\",\"FieldValue\":\"149010\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("ProductionBLL", "GetWOProductionWithQualtityParameters", new[] { "-1", "-1", criteria }, TestDatabase.Login());

            // In PR-2's string, the runs of spaces are the empty parameter fields. The final empty
            // field is its ParameterStatus.
            Assert.Equal(new[] { "PR-1 WO-149012 SOAP-100 MIX 10 9 1 PH PH 6.5 Accepted", "PR-2 WO-149012 SOAP-100 MIX 5 5 0   0 " }, Newtonsoft.Json.Linq.JArray.Parse(json).Select(o => o["ProductionNumber"] + " " + o["IndentNumber"] + " " + o["SKUCode"] + " " + o["WorkCenterCode"] + " " + o["ProductionQuantity"] + " " + o["GoodQuantity"] + " " + o["RejectedQuantity"] + " " + o["ParameterCode"] + " " + o["UOMCode"] + " " + o["Actual"] + " " + o["ParameterStatus"]));
        }

        [Fact]
        public void GetRejectionReportByItemSumsTheRejectedAndReworkedLinesOfThePeriod()
        {
            TestDatabase.Execute("DELETE FROM TINDENTDETAIL WHERE INDENTDETAILID = 149037");
            TestDatabase.Execute("DELETE FROM TINDENT WHERE INDENTID = 149036");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 149030");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 149031");
            TestDatabase.Execute("DELETE FROM MUOM WHERE UOMID = 149032");
            TestDatabase.Execute("DELETE FROM MPROCESS WHERE PROCESSID = 149033");
            TestDatabase.Execute("DELETE FROM MWORKCENTER WHERE WORKCENTERID = 149034");
            TestDatabase.Execute("DELETE FROM MEMPLOYEE WHERE EMPLOYEEID = 149035");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (149030, 'CAP', 'Cap')");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME, ITEMID) VALUES (149031, 'CAP-1', 'Cap', 149030)");
            TestDatabase.Execute("INSERT INTO MUOM (UOMID, UOMCODE, UOMNAME) VALUES (149032, 'PCS', 'Pieces')");
            TestDatabase.Execute("INSERT INTO MPROCESS (PROCESSID, PROCESSCODE, PROCESSNAME) VALUES (149033, 'MOULD', 'Moulding')");
            TestDatabase.Execute("INSERT INTO MWORKCENTER (WORKCENTERID, WORKCENTERCODE, WORKCENTERNAME) VALUES (149034, 'PRESS', 'Press shop')");
            TestDatabase.Execute("INSERT INTO MEMPLOYEE (EMPLOYEEID, EMPLOYEECODE, EMPLOYEENAME) VALUES (149035, 'SUP', 'Supervisor')");
            TestDatabase.Execute("INSERT INTO TINDENT (INDENTID, INDENTNUMBER, PROCESSID) VALUES (149036, 'WO-149036', 149033)");
            TestDatabase.Execute("INSERT INTO TINDENTDETAIL (INDENTDETAILID, INDENTID, ITEMID, SKUID) VALUES (149037, 149036, 149030, 149031)");
            // Productions 1 and 6 have TYPE 0 and production 2 has TYPE 1. All three share the
            // in-charge and the work centre.
            TestDatabase.Execute("INSERT INTO TPRODUCTION (PRODUCTIONID, PRODUCTIONNUMBER, PRODUCTIONDATE, TYPE, INCHARGEID, WORKCENTERID) VALUES (1, 'PR-1', '2026-05-10', 0, 149035, 149034), (2, 'PR-2', '2026-05-11', 1, 149035, 149034), (6, 'PR-6', '2026-06-20', 0, 149035, 149034)");
            // Every line costs 5 for process and 20 for material per unit, so the values above are
            // simple multiples of the counted quantities.
            TestDatabase.Execute("INSERT INTO TPRODUCTIONDETAIL (PRODUCTIONDETAILID, PRODUCTIONID, SLNO, INDENTDETAILID, ITEMID, SKUID, UOMID, PRODUCTIONQUANTITY, GOODQUANTITY, REJECTEDQUANTITY, REWORKQUANTITY, PROCESSCOST, MATERIALCOST) VALUES "
                + "(3, 1, 1, 149037, 149030, 149031, 149032, 10, 8, 2, 0, 5, 20), (4, 1, 2, 149037, 149030, 149031, 149032, 6, 6, 0, 0, 5, 20), (5, 2, 1, 149037, 149030, 149031, 149032, 4, 3, 0, 1, 5, 20), (7, 6, 1, 149037, 149030, 149031, 149032, 9, 0, 9, 0, 5, 20)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ItemId\",\"FieldValue\":\"149030\",\"OperationType\":\"EqualTo\"},"
                + "{\"FieldName\":\"PeriodFromDate\",\"FieldValue\":\"1777593600000\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"PeriodToDate\",\"FieldValue\":\"1780185600000\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("ProductionBLL", "GetRejectionReport", new[] { "0", "0", "-1", "-1", criteria }, TestDatabase.Login());

            // Accepeted is spelled as in the report's JSON, and the test must read the field by
            // that exact name.
            Assert.Equal(new[] { "149030 CAP 10 4 11 1 2 70 280 10 40" }, Newtonsoft.Json.Linq.JArray.Parse(json).Select(o => o["Id"] + " " + o["Code"] + " " + o["Produced"] + " " + o["ReProcessed"] + " " + o["Accepeted"] + " " + o["Rework"] + " " + o["Rejected"] + " " + o["ProcessValue"] + " " + o["MaterialValue"] + " " + o["RejectionProcessValue"] + " " + o["RejectionMaterialValue"]));
        }

        [Fact]
        public void GetNestingPlanReportGivesTheLinesOfThePlansOfTheSheetWithTheirTotals()
        {
            TestDatabase.Execute("DELETE FROM TNESTINGPLANDETAIL WHERE NESTINGPLANDETAILID IN (149052, 149053, 149054)");
            TestDatabase.Execute("DELETE FROM TNESTINGPLAN WHERE NESTINGPLANID IN (149050, 149051)");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID IN (149040, 149042)");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID IN (149041, 149043)");
            TestDatabase.Execute("DELETE FROM TLOT WHERE LOTID = 149044");
            TestDatabase.Execute("DELETE FROM TPACKNUMBER WHERE PACKNUMBERID = 149045");
            TestDatabase.Execute("DELETE FROM MEMPLOYEE WHERE EMPLOYEEID IN (149046, 149047)");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (149040, 'SHEET', 'Steel sheet'), (149042, 'PART', 'Bracket')");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME, ITEMID) VALUES (149041, 'SHEET-2MM', 'Sheet 2 mm', 149040), (149043, 'PART-A', 'Bracket A', 149042)");
            TestDatabase.Execute("INSERT INTO TLOT (LOTID, LOTNUMBER) VALUES (149044, 'LOT-149044')");
            TestDatabase.Execute("INSERT INTO TPACKNUMBER (PACKNUMBERID, PACKNUMBER) VALUES (149045, 'PK-149045')");
            TestDatabase.Execute("INSERT INTO MEMPLOYEE (EMPLOYEEID, EMPLOYEECODE, EMPLOYEENAME) VALUES (149046, 'PLN', 'Planner'), (149047, 'APR', 'Approver')");
            // Both plans share the lot, pack, preparer and approver. Only the plan type and the
            // sheet item and SKU differ.
            TestDatabase.Execute("INSERT INTO TNESTINGPLAN (NESTINGPLANID, NESTINGPLANCODE, PLANTYPE, SHEETITEMID, SHEETSKUID, LOTID, PACKNUMBERID, PLANPREPAREDBYID, PLANAPPROVEDBYID) VALUES "
                + "(149050, 'NP-149050', 0, 149040, 149041, 149044, 149045, 149046, 149047), (149051, 'NP-149051', 1, 149042, 149043, 149044, 149045, 149046, 149047)");
            // Plan 149050 holds two lines, of types 0 and 1, and plan 149051 holds one. The sum 12
            // covers only plan 149050's lines.
            TestDatabase.Execute("INSERT INTO TNESTINGPLANDETAIL (NESTINGPLANDETAILID, NESTINGPLANID, SLNO, TYPE, ITEMID, SKUID, QUANTITY, WEIGHT, TOTALWEIGHT) VALUES "
                + "(149052, 149050, 1, 0, 149042, 149043, 4, 2.5, 10), (149053, 149050, 2, 1, 149042, 149043, 2, 1, 2), (149054, 149051, 1, 0, 149042, 149043, 7, 1, 7)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"SheetItemId\",\"FieldValue\":\"149040\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("ProductionBLL", "GetNestingPlanReport", new[] { "-1", "-1", criteria }, TestDatabase.Login());

            // The rows must come back in SLNO order, 1 then 2.
            Assert.Equal(new[] { "NP-149050 T SHEET LOT-149044 PK-149045 PLN APR 1 I PART-A 4 10 12", "NP-149050 T SHEET LOT-149044 PK-149045 PLN APR 2 R PART-A 2 2 12" },
                Newtonsoft.Json.Linq.JArray.Parse(json).Select(o => o["NestingPlanCode"] + " " + o["Type"] + " " + o["ItemCode"] + " " + o["LotNumber"] + " " + o["PackNumber"] + " " + o["PreparedByCode"] + " " + o["ApprovedByCode"] + " " + o["SlNo"] + " " + o["DetailType"] + " " + o["DetailSKUCode"] + " " + o["Quantity"] + " " + o["TotalWeight"] + " " + o["TotalWeightSum"]));
        }

        [Fact]
        public void ResourceAssignedWorkOrderGivesTheMatchingWorkOrdersThatHaveResources()
        {
            TestDatabase.Execute("DELETE FROM TINDENTRESOURCE WHERE INDENTRESOURCEID = 149070");
            TestDatabase.Execute("DELETE FROM TINDENTDETAIL WHERE INDENTDETAILID IN (149069, 149072)");
            TestDatabase.Execute("DELETE FROM TINDENT WHERE INDENTID IN (149068, 149071)");
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTDETAILID = 149067");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID = 149066");
            TestDatabase.Execute("DELETE FROM TNESTINGPLAN WHERE NESTINGPLANID = 149065");
            TestDatabase.Execute("DELETE FROM MWORKCENTER WHERE WORKCENTERID = 149064");
            TestDatabase.Execute("DELETE FROM MPROCESS WHERE PROCESSID = 149063");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 149062");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 149061");
            TestDatabase.Execute("DELETE FROM MEMPLOYEE WHERE EMPLOYEEID = 149060");
            TestDatabase.Execute("INSERT INTO MEMPLOYEE (EMPLOYEEID, EMPLOYEECODE, EMPLOYEENAME) VALUES (149060, 'INC', 'In charge')");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (149061, 'GEAR', 'Gear')");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME, ITEMID) VALUES (149062, 'GEAR-20', 'Gear 20 teeth', 149061)");
            TestDatabase.Execute("INSERT INTO MPROCESS (PROCESSID, PROCESSCODE, PROCESSNAME) VALUES (149063, 'CUT', 'Cutting')");
            TestDatabase.Execute("INSERT INTO MWORKCENTER (WORKCENTERID, WORKCENTERCODE, WORKCENTERNAME) VALUES (149064, 'LASER', 'Laser')");
            TestDatabase.Execute("INSERT INTO TNESTINGPLAN (NESTINGPLANID, NESTINGPLANCODE) VALUES (149065, 'NP-149065')");
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, DOCUMENTNUMBER) VALUES (149066, 'SO-149066')");
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, ITEMID) VALUES (149067, 149066, 149061)");
            TestDatabase.Execute("INSERT INTO TINDENT (INDENTID, INDENTNUMBER, STATUS, OUID, RECEIVEDBYID, PROCESSID, WORKCENTERID) VALUES "
                + "(149068, 'RA-149068', 1, 1, 149060, 149063, 149064), (149071, 'RA-149071', 1, 1, 149060, 149063, 149064)");
            TestDatabase.Execute("INSERT INTO TINDENTDETAIL (INDENTDETAILID, INDENTID, ITEMID, SKUID, NESTINGPLANID, MMDETAILDOCUMENTDETAILID, PLANNEDQUANTITY) VALUES "
                + "(149069, 149068, 149061, 149062, 149065, 149067, 40), (149072, 149071, 149061, 149062, 149065, 149067, 30)");
            // The resource row sets only its id and line. Its mere presence is what separates the
            // two work orders.
            TestDatabase.Execute("INSERT INTO TINDENTRESOURCE (INDENTRESOURCEID, INDENTDETAILID) VALUES (149070, 149069)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Number\",\"FieldValue\":\"RA-1490\",\"OperationType\":\"Like\"}]}]}";

            string json = (string)Program.Run("ProductionBLL", "ResourceAssignedWorkOrder", new[] { criteria }, TestDatabase.Login());

            // InchargeCode INC is the employee named by the header's RECEIVEDBYID.
            Assert.Equal(new[] { "RA-149068 CUT LASER INC GEAR GEAR-20 NP-149065 SO-149066 40" }, Newtonsoft.Json.Linq.JArray.Parse(json).Select(o => o["IndentNumber"] + " " + o["ProcessCode"] + " " + o["WorkCenterCode"] + " " + o["InchargeCode"] + " " + o["ItemCode"] + " " + o["SKUCode"] + " " + o["NestingPlanCode"] + " " + o["DocumentNumber"] + " " + o["PlannedQuantity"]));
        }

        /// <summary>
        /// Work order 149080 produced 60 of its 100 shirts from cloth issued 30 m (value 300) and returned
        /// 5 m (value 50).
        /// </summary>
        private static void WriteTheClothIssuedToTheShirtOrder()
        {
            // Ledger rows go first, then the material, the posted line and the line that share id
            // 149089, then the masters.
            TestDatabase.Execute("DELETE FROM TSTOCKLEDGER WHERE STOCKLEDGERID IN (149091, 149092)");
            TestDatabase.Execute("DELETE FROM TINDENTMATERIAL WHERE INDENTMATERIALID = 149090");
            TestDatabase.Execute("DELETE FROM TPOSTEDINDENTDETAIL WHERE INDENTDETAILID = 149089");
            TestDatabase.Execute("DELETE FROM TINDENTDETAIL WHERE INDENTDETAILID = 149089");
            TestDatabase.Execute("DELETE FROM TINDENT WHERE INDENTID = 149080");
            TestDatabase.Execute("DELETE FROM MALLOCATION WHERE ALLOCATIONID = 149088");
            TestDatabase.Execute("DELETE FROM MPARTYBRANCH WHERE PARTYBRANCHID = 149087");
            TestDatabase.Execute("DELETE FROM MWORKCENTER WHERE WORKCENTERID = 149086");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 149085");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID IN (149083, 149084)");
            TestDatabase.Execute("DELETE FROM MUOM WHERE UOMID = 149082");
            TestDatabase.Execute("DELETE FROM MITEMCATEGORY WHERE ITEMCATEGORYID = 149081");
            TestDatabase.Execute("INSERT INTO MITEMCATEGORY (ITEMCATEGORYID, ITEMCATEGORYCODE, ITEMCATEGORYNAME) VALUES (149081, 'RM', 'Raw material')");
            TestDatabase.Execute("INSERT INTO MUOM (UOMID, UOMCODE, UOMNAME) VALUES (149082, 'MTR', 'Metre')");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME, CATEGORYID, STOCKUOMID) VALUES (149083, 'CLOTH', 'Cloth', 149081, 149082), (149084, 'SHIRT', 'Shirt', 149081, 149082)");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME, ITEMID) VALUES (149085, 'CLOTH-W', 'Cloth white', 149083)");
            TestDatabase.Execute("INSERT INTO MWORKCENTER (WORKCENTERID, WORKCENTERCODE, WORKCENTERNAME) VALUES (149086, 'CUT', 'Cutting')");
            TestDatabase.Execute("INSERT INTO MPARTYBRANCH (PARTYBRANCHID, PARTYBRANCHCODE, PARTYBRANCHNAME) VALUES (149087, 'JW-1', 'Job worker')");
            TestDatabase.Execute("INSERT INTO MALLOCATION (ALLOCATIONID, ALLOCATIONNAME, DESCRIPTION) VALUES (149088, 'SO-7', 'Order 7')");
            TestDatabase.Execute("INSERT INTO TINDENT (INDENTID, INDENTNUMBER, INDENTDATE, COMBINEINDENTID, WORKCENTERID, PARTYBRANCHID) VALUES (149080, 'WO-149080', '2026-05-01', 149080, 149086, 149087)");
            TestDatabase.Execute("INSERT INTO TINDENTDETAIL (INDENTDETAILID, INDENTID, ITEMID, ALLOCATIONID, PLANNEDQUANTITY) VALUES (149089, 149080, 149084, 149088, 100)");
            TestDatabase.Execute("INSERT INTO TPOSTEDINDENTDETAIL (INDENTDETAILID, INDENTID, PRODUCED) VALUES (149089, 149080, 60)");
            // The material row links the cloth SKU 149085 to the shirt line. The ledger rows below
            // carry the same item, SKU and INDENTDETAILID.
            TestDatabase.Execute("INSERT INTO TINDENTMATERIAL (INDENTMATERIALID, INDENTDETAILID, ITEMID, SKUID, TYPEOFDATA) VALUES (149090, 149089, 149083, 149085, 0)");
            // STOCKPOSTTYPE 1 marks the 30 m issue worth 300, and 0 marks the 5 m return worth 50.
            // Both have STOREID -1 and UOM 149082.
            TestDatabase.Execute("INSERT INTO TSTOCKLEDGER (STOCKLEDGERID, ITEMID, SKUID, INDENTDETAILID, STOREID, STOCKPOSTTYPE, GOODQUANTITY, POSTEDVALUE, TRANSACTIONUOMID) VALUES "
                + "(149091, 149083, 149085, 149089, -1, 1, 30, 300, 149082), (149092, 149083, 149085, 149089, -1, 0, 5, 50, 149082)");
        }

        /// <summary>
        /// For combined order 149080 the report gives one row, for the cloth. GoodQuantity 25 is 30
        /// issued less 5 returned, and TotalValue 250 is 300 less 50. TotalCost 10 is 250 / 25.
        /// Beside these stand the allocation name, the work order's planned 100 and produced 60,
        /// the UOM and work-centre codes, and the category and item codes of both the shirt and the
        /// cloth.
        /// </summary>
        [Fact]
        public void WorkOrderMaterialConsumptionGivesTheMaterialIssuedNetToTheProducedWorkOrder()
        {
            WriteTheClothIssuedToTheShirtOrder();
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"CombineIndentId\",\"FieldValue\":\"149080\",\"OperationType\":\"EqualTo\"}]}]}";

            // The try/finally removes the ledger rows even when an assertion fails, so no later
            // test reads them.
            try
            {
                string json = (string)Program.Run("ProductionBLL", "WorkOrderMaterialConsumption", new[] { "-1", "-1", criteria }, TestDatabase.Login());

                // CategoryCode RM is the category that both seeded items share. IndentItemCode is
                // the shirt and ItemCode the cloth.
                Assert.Equal(new[] { "SO-7 WO-149080 100 60 MTR CUT RM SHIRT CLOTH CLOTH-W 25 250 10" }, Newtonsoft.Json.Linq.JArray.Parse(json).Select(o => o["AllocationName"] + " " + o["IndentNumber"] + " " + o["PlannedQuantity"] + " " + o["ProducedQuantity"] + " " + o["UOMCode"] + " " + o["PartyWorkCenterCode"] + " " + o["CategoryCode"] + " " + o["IndentItemCode"] + " " + o["ItemCode"] + " " + o["SKUCode"] + " " + o["GoodQuantity"] + " " + o["TotalValue"] + " " + o["TotalCost"]));
            }
            finally
            {
                TestDatabase.Execute("DELETE FROM TSTOCKLEDGER WHERE STOCKLEDGERID IN (149091, 149092)");
            }
        }

        /// <summary>
        /// With a single material row, FinalTotalValue must equal that row's TotalValue, 250, since
        /// there is only one value to total.
        /// </summary>
        [Fact]
        public void WorkOrderMaterialConsumptionTotalsTheMaterialIssuedLessWhatWasReturned()
        {
            WriteTheClothIssuedToTheShirtOrder();
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"CombineIndentId\",\"FieldValue\":\"149080\",\"OperationType\":\"EqualTo\"}]}]}";

            try
            {
                string json = (string)Program.Run("ProductionBLL", "WorkOrderMaterialConsumption", new[] { "-1", "-1", criteria }, TestDatabase.Login());

                // Only the two value fields are read, which keeps this test independent of the
                // other columns.
                Assert.Equal(new[] { "250 250" }, Newtonsoft.Json.Linq.JArray.Parse(json).Select(o => o["TotalValue"] + " " + o["FinalTotalValue"]));
            }
            finally
            {
                TestDatabase.Execute("DELETE FROM TSTOCKLEDGER WHERE STOCKLEDGERID IN (149091, 149092)");
            }
        }

        // The remaining ProductionBLL reports (ids 148xxx, dates in 2031).
        private const string March2031 = "{\"FieldName\":\"PeriodFromDate\",\"FieldValue\":\"1930089600000\",\"OperationType\":\"GreaterThanOrEqual\"},{\"FieldName\":\"PeriodToDate\",\"FieldValue\":\"1932681600000\",\"OperationType\":\"LessThanOrEqual\"}";

        /// <summary>
        /// Store 148003 holds PLATE 50 and BOWL 12 in TSTOCKPOSITION, valued at the items' MRPRATE:
        /// 50 × 10 = 500 and 12 × 4 = 48. Document quantities of the period are added per item.
        /// SO-148010 gives PLATE 20 + 5 = 25, worth 25 × 10 = 250, while SO-148011, dated 2 April,
        /// stays out. BOWL has no document line, so it shows 0 and 0 with empty party and UOM
        /// codes. BOWL's row must come first.
        /// </summary>
        [Fact]
        public void GetProductionStockPlanningReportGivesTheStoresStockWithTheSalesOrdersOfThePeriod()
        {
            TestDatabase.Execute("DELETE FROM TSTOCKPOSITION WHERE STOREID = 148003");
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTDETAILID IN (148012, 148013, 148014)");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID IN (148010, 148011)");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 148009");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID IN (148007, 148008)");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID IN (148005, 148006)");
            TestDatabase.Execute("DELETE FROM MSTORE WHERE STOREID = 148003");
            TestDatabase.Execute("DELETE FROM MPARTY WHERE PARTYID = 148002");
            TestDatabase.Execute("DELETE FROM MUOM WHERE UOMID = 148001");
            TestDatabase.Execute("INSERT INTO MUOM (UOMID, UOMCODE, UOMNAME) VALUES (148001, 'NOS', 'Numbers')");
            TestDatabase.Execute("INSERT INTO MPARTY (PARTYID, PARTYCODE, PARTYNAME) VALUES (148002, 'CUST', 'Customer')");
            TestDatabase.Execute("INSERT INTO MSTORE (STOREID, STORECODE, STORENAME, OUID, PARTYBRANCHID) VALUES (148003, 'FG-STORE', 'Finished goods', 1, 148004)");
            // MRPRATE is the per-unit rate that both the stock value and the document value use.
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME, MRPRATE) VALUES (148005, 'PLATE', 'Plate', 10), (148006, 'BOWL', 'Bowl', 4)");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME, ITEMID) VALUES (148007, 'PLATE-W', 'Plate white', 148005), (148008, 'BOWL-W', 'Bowl white', 148006)");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (148009, 'SO', 'Sales order', -1799999905, 1, 1)");
            // Stock position rows carry no id of their own, so they are deleted by store before
            // and after the test.
            TestDatabase.Execute("INSERT INTO TSTOCKPOSITION (OUID, STOREID, ITEMID, SKUID, QUANTITY) VALUES (1, 148003, 148005, 148007, 50), (1, 148003, 148006, 148008, 12)");
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, BIZTRANSACTIONTYPEID, DOCUMENTDATE, DOCUMENTNUMBER, PARTYID, PARTYBRANCHID) VALUES (148010, 148009, '2031-03-10', 'SO-148010', 148002, 148004), (148011, 148009, '2031-04-02', 'SO-148011', 148002, 148004)");
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, SLNO, ITEMID, SKUID, ACTUALQUANTITY, TRANSACTIONUOMID) VALUES (148012, 148010, 1, 148005, 148007, 20, 148001), (148013, 148010, 2, 148005, 148007, 5, 148001), (148014, 148011, 1, 148005, 148007, 100, 148001)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[" + March2031 + ",{\"FieldName\":\"StoreId\",\"FieldValue\":\"148003\",\"OperationType\":\"EqualTo\"}]}]}";

            // Only TSTOCKPOSITION is removed afterwards. The other rows are deleted by id at the
            // start of the next run.
            try
            {
                string json = (string)Program.Run("ProductionBLL", "GetProductionStockPlanningReport", new[] { "-1", "-1", criteria }, TestDatabase.Login());

                // BOWL's string ends in two spaces because its PartyCode and UOMCode are empty.
                Assert.Equal(new[] { "FG-STORE BOWL BOWL-W 12 48 0 0  ", "FG-STORE PLATE PLATE-W 50 500 25 250 CUST NOS" },
                    Newtonsoft.Json.Linq.JArray.Parse(json).Select(o => o["StoreCode"] + " " + o["ItemCode"] + " " + o["SKUCode"] + " " + o["StoreStockQuantity"] + " " + o["StockValue"] + " " + o["SOQuantity"] + " " + o["SOValue"] + " " + o["PartyCode"] + " " + o["UOMCode"]));
            }
            finally
            {
                TestDatabase.Execute("DELETE FROM TSTOCKPOSITION WHERE STOREID = 148003");
            }
        }

        /// <summary>
        /// The register for OU 1 and type 148101 lists WO-148107 only, since WO-148108 belongs to
        /// OU 2. Its ledger issue IS-1, of −30 and −300, shows with a positive sign as AdjQuantity
        /// 30 and ItemValue 300. ItemCost 10 is 300 / 30, and Quantity 100 is the line's planned
        /// quantity. With a single row, the totals repeat 300 and 10. AdjBIZTransactionTypeName
        /// comes from the ledger row's BIZTRANSACTIONTYPEID 148102.
        /// </summary>
        [Fact]
        public void WorkOrderIssueRegisterGivesTheMaterialIssuedToTheWorkOrdersOfTheUnitWithTheirTotal()
        {
            TestDatabase.Execute("DELETE FROM TSTOCKLEDGER WHERE STOCKLEDGERID IN (148113, 148114)");
            TestDatabase.Execute("DELETE FROM TINDENTMATERIAL WHERE INDENTMATERIALID IN (148111, 148112)");
            TestDatabase.Execute("DELETE FROM TINDENTDETAIL WHERE INDENTDETAILID IN (148109, 148110)");
            TestDatabase.Execute("DELETE FROM TINDENT WHERE INDENTID IN (148107, 148108)");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 148106");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID IN (148103, 148105)");
            TestDatabase.Execute("DELETE FROM MUOM WHERE UOMID = 148104");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID IN (148101, 148102)");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (148101, 'WO', 'Work order', -1499999999, 1, 1), (148102, 'ISS', 'Issue to work order', -1, 1, 1)");
            TestDatabase.Execute("INSERT INTO MUOM (UOMID, UOMCODE, UOMNAME) VALUES (148104, 'PCS', 'Pieces')");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME, STOCKUOMID) VALUES (148103, 'SHIRT', 'Shirt', 148104), (148105, 'CLOTH', 'Cloth', 148104)");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME, ITEMID) VALUES (148106, 'CLOTH-W', 'Cloth white', 148105)");
            // The two work orders share the type and differ in OUID and date, so only the OUId
            // filter can drop WO-148108.
            TestDatabase.Execute("INSERT INTO TINDENT (INDENTID, INDENTNUMBER, INDENTDATE, OUID, BIZTRANSACTIONTYPEID) VALUES (148107, 'WO-148107', '2031-03-05', 1, 148101), (148108, 'WO-148108', '2031-03-06', 2, 148101)");
            TestDatabase.Execute("INSERT INTO TINDENTDETAIL (INDENTDETAILID, INDENTID, ITEMID, PLANNEDQUANTITY) VALUES (148109, 148107, 148103, 100), (148110, 148108, 148103, 40)");
            TestDatabase.Execute("INSERT INTO TINDENTMATERIAL (INDENTMATERIALID, INDENTDETAILID, SLNO, ITEMID, SKUID, REQUIREDQUANTITY, TYPEOFDATA) VALUES (148111, 148109, 1, 148105, 148106, 30, 0), (148112, 148110, 1, 148105, 148106, 12, 0)");
            // The ledger rows reach the work-order lines through INDENTDETAILID and carry a
            // negative QUANTITY and POSTEDVALUE. IS-2's −12 and −96 belong to the other unit's
            // work order.
            TestDatabase.Execute("INSERT INTO TSTOCKLEDGER (STOCKLEDGERID, STOCKLEDGERNUMBER, STOCKLEDGERDATE, BIZTRANSACTIONTYPEID, OBJECTTYPEID, INDENTDETAILID, ITEMID, SKUID, QUANTITY, POSTEDVALUE) VALUES (148113, 'IS-1', '2031-03-07', 148102, -1899997494, 148109, 148105, 148106, -30, -300), (148114, 'IS-2', '2031-03-07', 148102, -1899997494, 148110, 148105, 148106, -12, -96)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[" + March2031 + ",{\"FieldName\":\"OUId\",\"FieldValue\":\"1\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"BIZTransactionTypeId\",\"FieldValue\":\"148101\",\"OperationType\":\"EqualTo\"}]}]}";

            try
            {
                string json = (string)Program.Run("ProductionBLL", "WorkOrderIssueRegister", new[] { "-1", "-1", criteria }, TestDatabase.Login());

                Assert.Equal(new[] { "WO-148107 I SHIRT CLOTH CLOTH-W PCS 100 300 10 Issue to work order IS-1 30 300 10" },
                    Newtonsoft.Json.Linq.JArray.Parse(json).Select(o => o["IndentNumber"] + " " + o["ItemType"] + " " + o["OutputItemCode"] + " " + o["ItemCode"] + " " + o["SKUCode"] + " " + o["UOMCode"] + " " + o["Quantity"] + " " + o["ItemValue"] + " " + o["ItemCost"] + " " + o["AdjBIZTransactionTypeName"] + " " + o["AdjDocumentNumber"] + " " + o["AdjQuantity"] + " " + o["TotalItemValue"] + " " + o["TotalItemCost"]));
            }
            finally
            {
                TestDatabase.Execute("DELETE FROM TSTOCKLEDGER WHERE STOCKLEDGERID IN (148113, 148114)");
            }
        }

        /// <summary>
        /// Production 148204 of work centre 148201 stopped 30 and 15 minutes for a power cut and 60 for a
        /// tool change; production 148205 of work centre 148299 stopped 99 minutes for a power cut.
        /// </summary>
        private static void WriteTheStoppagesOfTwoWorkCentres()
        {
            // Only the reasons need deleting, because every production table is already empty from
            // the constructor.
            TestDatabase.Execute("DELETE FROM MREASON WHERE REASONID IN (148202, 148203)");
            // Both reasons share REASONTYPEID 148212, for which no row is written.
            TestDatabase.Execute("INSERT INTO MREASON (REASONID, REASONCODE, REASONNAME, REASONTYPEID) VALUES (148202, 'POWER', 'Power cut', 148212), (148203, 'TOOL', 'Tool change', 148212)");
            // The two productions share a date and differ only in WORKCENTERID, which is what the
            // WorkCenterId filter tests.
            TestDatabase.Execute("INSERT INTO TPRODUCTION (PRODUCTIONID, PRODUCTIONNUMBER, PRODUCTIONDATE, WORKCENTERID) VALUES (148204, 'PR-148204', '2031-03-10', 148201), (148205, 'PR-148205', '2031-03-10', 148299)");
            TestDatabase.Execute("INSERT INTO TPRODUCTIONDETAIL (PRODUCTIONDETAILID, PRODUCTIONID, SLNO) VALUES (148206, 148204, 1), (148207, 148205, 1)");
            // Stoppages 148208 and 148209 both use reason POWER on production 148204, so grouping
            // by reason must add them.
            TestDatabase.Execute("INSERT INTO TPRODUCTIONSTOPPAGE (PRODUCTIONSTOPPAGEID, PRODUCTIONID, PRODUCTIONDETAILID, SLNO, STOPPAGEREASONID, STOPPAGEDURATION) VALUES (148208, 148204, 148206, 1, 148202, 30), (148209, 148204, 148206, 2, 148202, 15), (148210, 148204, 148206, 3, 148203, 60), (148211, 148205, 148207, 1, 148202, 99)");
        }

        /// <summary>
        /// With type 2, the register groups by reason for work centre 148201. POWER sums 30 + 15 =
        /// 45 and TOOL gives 60, while production 148205's 99 minutes at work centre 148299 stay
        /// out. StoppageSummaryDuration 105 is 45 + 60 on every row, and
        /// CallStoppageSummaryDuration writes it as hours and minutes, 01:45. The rows are sorted
        /// before comparing, so their order does not matter.
        /// </summary>
        [Fact]
        public void StoppageRegisterByReasonSumsTheStoppagesOfEachReasonWithTheirTotal()
        {
            WriteTheStoppagesOfTwoWorkCentres();
            // The filter field is the lower-case name type, spelled as the method reads it.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"type\",\"FieldValue\":\"2\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"WorkCenterId\",\"FieldValue\":\"148201\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("ProductionBLL", "StoppageRegister", new[] { "-1", "-1", criteria }, TestDatabase.Login());

            Assert.Equal(new[] { "POWER 45 105 01:45", "TOOL 60 105 01:45" },
                Newtonsoft.Json.Linq.JArray.Parse(json).Select(o => o["ReasonCode"] + " " + o["StoppageDuration"] + " " + o["StoppageSummaryDuration"] + " " + o["CallStoppageSummaryDuration"]).OrderBy(r => r));
        }

        /// <summary>
        /// Type 1 also yields one row per reason here, with 45 and 60 minutes in
        /// StoppageDurationMinute. The other work centre's 99 minutes stay out again.
        /// </summary>
        [Fact]
        public void StoppageRegisterByAllocationSumsOnlyTheStoppagesOfTheWorkCentresProductions()
        {
            WriteTheStoppagesOfTwoWorkCentres();
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"type\",\"FieldValue\":\"1\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"WorkCenterId\",\"FieldValue\":\"148201\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("ProductionBLL", "StoppageRegister", new[] { "-1", "-1", criteria }, TestDatabase.Login());

            // Only the reason code and the minute figure are compared.
            Assert.Equal(new[] { "POWER 45", "TOOL 60" },
                Newtonsoft.Json.Linq.JArray.Parse(json).Select(o => o["ReasonCode"] + " " + o["StoppageDurationMinute"]).OrderBy(r => r));
        }

        /// <summary>
        /// Grouped by item (GroupType 3), GEAR's reasons sum over both productions. BURR appears on
        /// both, so its production quantity is 100 + 50 = 150 and its rejected quantity 5 + 2 = 7.
        /// CRACK appears only on PR-148317, giving 100 and a rework of 3. SumOfProductionQuantity
        /// adds the quantity of each production line that has the reason, not the quantity the
        /// reason row itself holds.
        /// </summary>
        [Fact]
        public void RejectionReworkReasonRegisterSummaryByItemSumsEachReasonsQuantitiesAgainstTheProduction()
        {
            TestDatabase.Execute("DELETE FROM TITEMREASON WHERE ITEMREASONID IN (148327, 148328, 148329)");
            TestDatabase.Execute("DELETE FROM TINDENTDETAIL WHERE INDENTDETAILID = 148316");
            TestDatabase.Execute("DELETE FROM TINDENT WHERE INDENTID = 148315");
            TestDatabase.Execute("DELETE FROM MREASON WHERE REASONID IN (148313, 148314)");
            TestDatabase.Execute("DELETE FROM MMACHINE WHERE MACHINEID = 148312");
            TestDatabase.Execute("DELETE FROM MEMPLOYEE WHERE EMPLOYEEID = 148311");
            TestDatabase.Execute("DELETE FROM MRESOURCE WHERE RESOURCEID = 148309");
            TestDatabase.Execute("DELETE FROM MRESOURCETYPE WHERE RESOURCETYPEID = 148308");
            TestDatabase.Execute("DELETE FROM MWORKCENTER WHERE WORKCENTERID = 148307");
            TestDatabase.Execute("DELETE FROM MPROCESS WHERE PROCESSID = 148306");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 148305");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 148304");
            TestDatabase.Execute("DELETE FROM MITEMGROUP WHERE ITEMGROUPID = 148303");
            TestDatabase.Execute("DELETE FROM MITEMSUBCATEGORY WHERE ITEMSUBCATEGORYID = 148302");
            TestDatabase.Execute("DELETE FROM MITEMCATEGORY WHERE ITEMCATEGORYID = 148301");
            TestDatabase.Execute("INSERT INTO MITEMCATEGORY (ITEMCATEGORYID, ITEMCATEGORYCODE, ITEMCATEGORYNAME) VALUES (148301, 'FG', 'Finished goods')");
            TestDatabase.Execute("INSERT INTO MITEMSUBCATEGORY (ITEMSUBCATEGORYID, ITEMSUBCATEGORYCODE, ITEMSUBCATEGORYNAME) VALUES (148302, 'GEARS', 'Gears')");
            TestDatabase.Execute("INSERT INTO MITEMGROUP (ITEMGROUPID, ITEMGROUPCODE, ITEMGROUPNAME) VALUES (148303, 'SPUR', 'Spur gears')");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME, CATEGORYID, SUBCATEGORYID, ITEMGROUPID) VALUES (148304, 'GEAR', 'Gear', 148301, 148302, 148303)");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME, ITEMID) VALUES (148305, 'GEAR-20', 'Gear 20 teeth', 148304)");
            TestDatabase.Execute("INSERT INTO MPROCESS (PROCESSID, PROCESSCODE, PROCESSNAME) VALUES (148306, 'MILL', 'Milling')");
            TestDatabase.Execute("INSERT INTO MWORKCENTER (WORKCENTERID, WORKCENTERCODE, WORKCENTERNAME) VALUES (148307, 'MC', 'Machine shop')");
            TestDatabase.Execute("INSERT INTO MRESOURCETYPE (RESOURCETYPEID, RESOURCETYPECODE, RESOURCETYPENAME) VALUES (148308, 'CNC', 'CNC mills')");
            TestDatabase.Execute("INSERT INTO MRESOURCE (RESOURCEID, RESOURCECODE, RESOURCENAME, RESOURCETYPEID) VALUES (148309, 'CNC-1', 'CNC mill 1', 148308)");
            TestDatabase.Execute("INSERT INTO MEMPLOYEE (EMPLOYEEID, EMPLOYEECODE, EMPLOYEENAME) VALUES (148311, 'OP-1', 'Operator')");
            TestDatabase.Execute("INSERT INTO MMACHINE (MACHINEID, MACHINECODE, MACHINENAME) VALUES (148312, 'M-1', 'Mill 1')");
            TestDatabase.Execute("INSERT INTO MREASON (REASONID, REASONCODE, REASONNAME) VALUES (148313, 'BURR', 'Burr'), (148314, 'CRACK', 'Crack')");
            TestDatabase.Execute("INSERT INTO TINDENT (INDENTID, INDENTNUMBER, PROCESSID) VALUES (148315, 'WO-148315', 148306)");
            TestDatabase.Execute("INSERT INTO TINDENTDETAIL (INDENTDETAILID, INDENTID, ITEMID, SKUID) VALUES (148316, 148315, 148304, 148305)");
            TestDatabase.Execute("INSERT INTO TPRODUCTION (PRODUCTIONID, PRODUCTIONNUMBER, PRODUCTIONDATE, WORKCENTERID) VALUES (148317, 'PR-148317', '2031-03-10', 148307), (148318, 'PR-148318', '2031-03-11', 148307)");
            TestDatabase.Execute("INSERT INTO TPRODUCTIONDETAIL (PRODUCTIONDETAILID, PRODUCTIONID, SLNO, INDENTDETAILID, ITEMID, SKUID, PRODUCTIONQUANTITY, GOODQUANTITY, REJECTEDQUANTITY, REWORKQUANTITY) VALUES (148319, 148317, 1, 148316, 148304, 148305, 100, 92, 5, 3), (148320, 148318, 1, 148316, 148304, 148305, 50, 48, 2, 0)");
            // Each line carries a process, operation and resource row naming MILL, CNC-1, OP-1 and
            // M-1, with 120 and 60 minutes.
            TestDatabase.Execute("INSERT INTO TPRODUCTIONPROCESS (PRODUCTIONPROCESSID, PRODUCTIONDETAILID, SLNO, PROCESSID) VALUES (148321, 148319, 1, 148306), (148322, 148320, 1, 148306)");
            TestDatabase.Execute("INSERT INTO TPRODUCTIONOPERATION (PRODUCTIONOPERATIONID, PRODUCTIONPROCESSID, SLNO) VALUES (148323, 148321, 1), (148324, 148322, 1)");
            TestDatabase.Execute("INSERT INTO TPRODUCTIONRESOURCE (PRODUCTIONRESOURCEID, PRODUCTIONID, PRODUCTIONDETAILID, PRODUCTIONPROCESSID, PRODUCTIONOPERATIONID, SLNO, RESOURCEID, EMPLOYEEID, MACHINEID, DURATION) VALUES (148325, 148317, 148319, 148321, 148323, 1, 148309, 148311, 148312, 120), (148326, 148318, 148320, 148322, 148324, 1, 148309, 148311, 148312, 60)");
            TestDatabase.Execute("INSERT INTO TITEMREASON (ITEMREASONID, OBJECTHEADERTYPEID, OBJECTHEADERID, OBJECTTYPEID, OBJECTID, ITEMID, SKUID, REASONID, REJECTEDQUANTITY, REWORKQUANTITY) VALUES (148327, -1399999705, 148317, -1399999703, 148319, 148304, 148305, 148313, 5, 0), (148328, -1399999705, 148317, -1399999703, 148319, 148304, 148305, 148314, 0, 3), (148329, -1399999705, 148318, -1399999703, 148320, 148304, 148305, 148313, 2, 0)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"GroupType\",\"FieldValue\":\"3\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"ItemId\",\"FieldValue\":\"148304\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("ProductionBLL", "RejectionReworkReasonRegisterSummary", new[] { "1", "-1", "-1", criteria }, TestDatabase.Login());

            // The two sums are read as doubles so that they print the same way whatever numeric
            // form the JSON holds.
            Assert.Equal(new[] { "GEAR GEAR-20 BURR 150 7 0", "GEAR GEAR-20 CRACK 100 0 3" },
                Newtonsoft.Json.Linq.JArray.Parse(json).Select(o => o["Code"] + " " + o["SKUCode"] + " " + o["ReasonCode"] + " " + o["SumOfProductionQuantity"] + " " + (double)o["SumOfReasonRejectedQuantity"] + " " + (double)o["SumOfReasonReworkQuantity"]).OrderBy(r => r));
        }

        /// <summary>
        /// For machines 148401 and 148402 in March 2031 with period type 2, the report lists the
        /// TASKNATURE 2 tasks planned in the period. Both come back under Mar-31, the sub-period
        /// that holds their PLANSTARTON. Task 148409 has nature 1 and task 148410 starts in April,
        /// so both stay out. Type shows M, and 148408's NULL ACTUALENDON comes back as 0001-01-01,
        /// the default DateTime.
        /// </summary>
        [Fact]
        public void GetMachineCalibrationReportGivesTheMachinesCalibrationTasksOfThePeriodBySubPeriod()
        {
            TestDatabase.Execute("DELETE FROM TTASK WHERE TASKID IN (148407, 148408, 148409, 148410)");
            TestDatabase.Execute("DELETE FROM MGBPERIODDETAIL WHERE GBPERIODDETAILID IN (148405, 148406)");
            TestDatabase.Execute("DELETE FROM MGBPERIOD WHERE GBPERIODID = 148404");
            TestDatabase.Execute("DELETE FROM MACTIVITY WHERE ACTIVITYID = 148403");
            TestDatabase.Execute("DELETE FROM MMACHINE WHERE MACHINEID IN (148401, 148402)");
            TestDatabase.Execute("INSERT INTO MMACHINE (MACHINEID, MACHINECODE, MACHINENAME) VALUES (148401, 'CMM-1', 'Measuring machine 1'), (148402, 'CMM-2', 'Measuring machine 2')");
            TestDatabase.Execute("INSERT INTO MACTIVITY (ACTIVITYID, ACTIVITYCODE, ACTIVITYNAME) VALUES (148403, 'CAL', 'Calibration')");
            // Period 148404 has PERIODTYPE 2, the value the criteria ask for. Its two sub-periods
            // are named Mar-31 and Apr-31.
            TestDatabase.Execute("INSERT INTO MGBPERIOD (GBPERIODID, GBPERIODFROMDATE, GBPERIODTODATE, PERIODTYPE) VALUES (148404, '2031-01-01', '2031-12-31', 2)");
            TestDatabase.Execute("INSERT INTO MGBPERIODDETAIL (GBPERIODDETAILID, GBPERIODID, SUBPERIODNAME, SUBPERIODFROMDATE, SUBPERIODTODATE) VALUES (148405, 148404, 'Mar-31', '2031-03-01', '2031-03-31'), (148406, 148404, 'Apr-31', '2031-04-01', '2031-04-30')");
            // Task 148407 has all three dates, with ORIGINALPLANNEDDATE two days before
            // PLANSTARTON. Task 148408 has no actual end.
            TestDatabase.Execute("INSERT INTO TTASK (TASKID, TASKNAME, TASKNATURE, MACHINEID, ACTIVITYID, PLANSTARTON, ORIGINALPLANNEDDATE, ACTUALENDON) VALUES (148407, 'Calibrate CMM-1', 2, 148401, 148403, '2031-03-10', '2031-03-08', '2031-03-11'), (148408, 'Calibrate CMM-2', 2, 148402, 148403, '2031-03-20', '2031-03-20', NULL), (148409, 'Asset check', 1, 148401, 148403, '2031-03-12', NULL, NULL), (148410, 'Calibrate CMM-1 again', 2, 148401, 148403, '2031-04-15', NULL, NULL)");
            // The In operation takes its ids as a comma-separated list in FieldValue.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[" + March2031 + ",{\"FieldName\":\"MachineId\",\"FieldValue\":\"148401,148402\",\"OperationType\":\"In\"},{\"FieldName\":\"PeriodType\",\"FieldValue\":\"2\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("ProductionBLL", "GetMachineCalibrationReport", new[] { "0", "-1", "-1", criteria }, TestDatabase.Login());

            // Dates are read as DateTime and formatted, so only their date part is compared.
            Assert.Equal(new[] { "148407 M CMM-1 CAL Mar-31 2031-03-10 2031-03-08 2031-03-11", "148408 M CMM-2 CAL Mar-31 2031-03-20 2031-03-20 0001-01-01" },
                Newtonsoft.Json.Linq.JArray.Parse(json).Select(o => o["TaskId"] + " " + o["Type"] + " " + o["Code"] + " " + o["ActivityCode"] + " " + o["SubPeriodName"] + " " + o.Value<System.DateTime>("StartDate").ToString("yyyy-MM-dd") + " " + o.Value<System.DateTime>("OriginalDate").ToString("yyyy-MM-dd") + " " + o.Value<System.DateTime>("EndDate").ToString("yyyy-MM-dd")));
        }

            /// <summary>
            /// Work order 14710 (STATUS 1) with two released lines, 14711 and 14712 (RELEASESTATUS
            /// 1), and one resource row, 14713, on 14711 that has no plan dates or times yet. Both
            /// status-update tests start from this state.
            /// </summary>
            private static void WriteAWorkOrderOfTwoReleasedLinesWithAResource()
        {
            TestDatabase.Execute("DELETE FROM TINDENTRESOURCE WHERE INDENTRESOURCEID = 14713");
            TestDatabase.Execute("DELETE FROM TINDENTDETAIL WHERE INDENTDETAILID IN (14711, 14712)");
            TestDatabase.Execute("DELETE FROM TINDENT WHERE INDENTID = 14710");
            TestDatabase.Execute("INSERT INTO TINDENT (INDENTID, INDENTNUMBER, STATUS) VALUES (14710, 'WO-14710', 1)");
            TestDatabase.Execute("INSERT INTO TINDENTDETAIL (INDENTDETAILID, INDENTID, RELEASESTATUS) VALUES (14711, 14710, 1), (14712, 14710, 1)");
            TestDatabase.Execute("INSERT INTO TINDENTRESOURCE (INDENTRESOURCEID, INDENTDETAILID) VALUES (14713, 14711)");
        }

        [Fact]
        public void UpdateWOStatusClosesTheLineAndItsWorkOrderAndPlansTheResource()
        {
            WriteAWorkOrderOfTwoReleasedLinesWithAResource();
            string status = "{\"IndentId\":14710,\"IndentDetailId\":14711,\"ReleseStatus\":5,\"ReleseDate\":\"2026-07-03T14:05:00\",\"IndentResourceId\":14713,"
                + "\"StartDate\":\"2026-07-04T00:00:00\",\"EndDate\":\"2026-07-05T00:00:00\",\"StartTime\":\"08:30\",\"EndTime\":\"17:00\"}";

            string result = (string)Program.Run("ProductionBLL", "UpdateWOStatus", new[] { status }, TestDatabase.Login());

            Assert.Contains("indentdetail.Id=14711", result);
            Assert.Equal(new[] { "14711 5 2026-07-03 14:05", "14712 1 null" }, TestDatabase.Rows("SELECT INDENTDETAILID, RELEASESTATUS, TO_CHAR(RELEASEDATE, 'YYYY-MM-DD HH24:MI') FROM TINDENTDETAIL WHERE INDENTID = 14710 ORDER BY 1"));
            Assert.Equal("2", TestDatabase.Rows("SELECT STATUS FROM TINDENT WHERE INDENTID = 14710").Single());
            // TO_CHAR formats the dates, and the plan times come back as stored minutes.
            Assert.Equal("2026-07-04 510 2026-07-05 1020", TestDatabase.Rows("SELECT TO_CHAR(PLANSTARTDATE, 'YYYY-MM-DD'), PLANSTARTTIME, TO_CHAR(PLANENDDATE, 'YYYY-MM-DD'), PLANENDTIME FROM TINDENTRESOURCE WHERE INDENTRESOURCEID = 14713").Single());
        }

        [Fact]
        public void ListUpdateWOStatusReleasesEachLineAndLeavesTheWorkOrderOpen()
        {
            WriteAWorkOrderOfTwoReleasedLinesWithAResource();
            // Both entries carry IndentResourceId -1 and no start or end fields.
            string statuses = "[{\"IndentId\":14710,\"IndentDetailId\":14711,\"ReleseStatus\":2,\"ReleseDate\":\"2026-07-03T00:00:00\",\"IndentResourceId\":-1},"
                + "{\"IndentId\":14710,\"IndentDetailId\":14712,\"ReleseStatus\":3,\"ReleseDate\":\"2026-07-06T00:00:00\",\"IndentResourceId\":-1}]";

            string result = (string)Program.Run("ProductionBLL", "ListUpdateWOStatus", new[] { statuses }, TestDatabase.Login());

            Assert.Contains("indentdetail.Id=14712", result);
            Assert.Equal(new[] { "14711 2 2026-07-03", "14712 3 2026-07-06" }, TestDatabase.Rows("SELECT INDENTDETAILID, RELEASESTATUS, TO_CHAR(RELEASEDATE, 'YYYY-MM-DD') FROM TINDENTDETAIL WHERE INDENTID = 14710 ORDER BY 1"));
            Assert.Equal("1", TestDatabase.Rows("SELECT STATUS FROM TINDENT WHERE INDENTID = 14710").Single());
            // Resource 14713 is unchanged from the helper: null start date and start time 0.
            Assert.Equal("null 0", TestDatabase.Rows("SELECT PLANSTARTDATE, PLANSTARTTIME FROM TINDENTRESOURCE WHERE INDENTRESOURCEID = 14713").Single());
        }

        [Fact]
        public void GetPendingProductionGivesThePlanLinesOfTheMachineWithQuantityLeftForTheProcessAndItsPreviousProcess()
        {
            TestDatabase.Execute("DELETE FROM TPRODUCTIONPLANDETAIL WHERE PRODUCTIONPLANDETAILID IN (148513, 148514)");
            TestDatabase.Execute("DELETE FROM TPRODUCTIONPLAN WHERE PRODUCTIONPLANID = 148512");
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTDETAILID = 148511");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID = 148510");
            TestDatabase.Execute("DELETE FROM MROUTINGVERSIONDETAIL WHERE ROUTINGDETAILID IN (148507, 148508, 148509)");
            TestDatabase.Execute("DELETE FROM MROUTINGVERSION WHERE ROUTINGVERSIONID = 148506");
            TestDatabase.Execute("DELETE FROM MMACHINE WHERE MACHINEID = 148505");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 148504");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 148503");
            TestDatabase.Execute("DELETE FROM MUOM WHERE UOMID = 148502");
            TestDatabase.Execute("DELETE FROM MPROCESS WHERE PROCESSID IN (148500, 148501, 148515)");
            TestDatabase.Execute("INSERT INTO MPROCESS (PROCESSID, PROCESSCODE, PROCESSNAME) VALUES (148500, 'CUT', 'Cutting'), (148501, 'STITCH', 'Stitching'), (148515, 'PRESS', 'Pressing')");
            TestDatabase.Execute("INSERT INTO MUOM (UOMID, UOMCODE, UOMNAME) VALUES (148502, 'PCS', 'Pieces')");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME, STOCKUOMID) VALUES (148503, 'SHIRT', 'Shirt', 148502)");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME, ITEMID) VALUES (148504, 'SHIRT-M', 'Shirt medium', 148503)");
            TestDatabase.Execute("INSERT INTO MMACHINE (MACHINEID, MACHINECODE, MACHINENAME) VALUES (148505, 'SEW-1', 'Sewing line 1')");
            // The version is found through ROUTINGID 148516, which the document line below also
            // carries. No MROUTING row is written.
            TestDatabase.Execute("INSERT INTO MROUTINGVERSION (ROUTINGVERSIONID, ROUTINGID, ITEMID) VALUES (148506, 148516, 148503)");
            TestDatabase.Execute("INSERT INTO MROUTINGVERSIONDETAIL (ROUTINGDETAILID, ROUTINGVERSIONID, SLNO, PROCESSID) VALUES (148507, 148506, 1, 148500), (148508, 148506, 2, 148501), (148509, 148506, 3, 148515)");
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, DOCUMENTNUMBER) VALUES (148510, 'SO-148510')");
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, SLNO, ITEMID, SKUID, ROUTINGID, REQUIREDDELIVERYDATE) VALUES (148511, 148510, 1, 148503, 148504, 148516, '2031-03-20')");
            TestDatabase.Execute("INSERT INTO TPRODUCTIONPLAN (PRODUCTIONPLANID, PRODUCTIONPLANNUMBER) VALUES (148512, 'PP-148512')");
            TestDatabase.Execute("INSERT INTO TPRODUCTIONPLANDETAIL (PRODUCTIONPLANDETAILID, PRODUCTIONPLANID, SLNO, ITEMID, SKUID, MACHINEID, DOCUMENTDETAILID, TOTALBATCHQUANTITY) VALUES (148513, 148512, 1, 148503, 148504, 148505, 148511, 100), (148514, 148512, 2, 148503, 148504, 148505, 148511, 40)");
            TestDatabase.Execute("INSERT INTO TPRODUCTION (PRODUCTIONID, PRODUCTIONNUMBER, PRODUCTIONDATE) VALUES (148517, 'PR-148517', '2031-03-10'), (148518, 'PR-148518', '2031-03-11')");
            // Each production line names its plan line through PRODUCTIONPLANDETAILID. Those are
            // the quantities set against the plans.
            TestDatabase.Execute("INSERT INTO TPRODUCTIONDETAIL (PRODUCTIONDETAILID, PRODUCTIONID, SLNO, PRODUCTIONPLANDETAILID, DOCUMENTDETAILID, ITEMID, SKUID, PRODUCTIONQUANTITY) VALUES (148519, 148517, 1, 148513, 148511, 148503, 148504, 30), (148520, 148518, 1, 148514, 148511, 148503, 148504, 40)");
            // Both production processes name STITCH, so the made quantities count only against
            // that step.
            TestDatabase.Execute("INSERT INTO TPRODUCTIONPROCESS (PRODUCTIONPROCESSID, PRODUCTIONDETAILID, SLNO, PROCESSID) VALUES (148521, 148519, 1, 148501), (148522, 148520, 1, 148501)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ProcessId\",\"FieldValue\":\"148501\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"MachineId\",\"FieldValue\":\"148505\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("ProductionBLL", "GetPendingProduction", new[] { "0", criteria }, TestDatabase.Login());

            // UOMCode PCS is the item's STOCKUOMID, and OrderNumber is the document's number.
            Assert.Equal(new[] { "148513 SO-148510 SHIRT SHIRT-M SEW-1 STITCH CUT PCS 100 30" },
                Newtonsoft.Json.Linq.JArray.Parse(json).Select(o => o["ProductionPlanDetailId"] + " " + o["OrderNumber"] + " " + o["ItemCode"] + " " + o["SKUCode"] + " " + o["MachineCode"] + " " + o["HeadProcessCode"] + " " + o["PreviousProcessCode"] + " " + o["UOMCode"] + " " + o["TotalQuantity"] + " " + o["ProductionQty"]));
        }

        /// <summary>
        /// A combined work order of two routing steps (WO-148610 the first, WO-148611 the last) of a nested
        /// bracket, 100 planned each; the first step packed 96 (4 rejected), the last 58 (1 rejected); a work
        /// order not yet released (status 0) of the same item.
        /// </summary>
        private static void WriteACombinedWorkOrderOfTwoRoutingStepsWithTheirProduction()
        {
            // Deletes run from the resource and lines up to the masters. Productions need none,
            // since the constructor emptied them.
            TestDatabase.Execute("DELETE FROM TINDENTRESOURCE WHERE INDENTRESOURCEID = 148626");
            TestDatabase.Execute("DELETE FROM TINDENTDETAIL WHERE INDENTDETAILID IN (148612, 148613, 148621)");
            TestDatabase.Execute("DELETE FROM TINDENT WHERE INDENTID IN (148610, 148611, 148620)");
            TestDatabase.Execute("DELETE FROM MROUTINGVERSIONDETAIL WHERE ROUTINGDETAILID IN (148603, 148607)");
            TestDatabase.Execute("DELETE FROM MROUTINGVERSION WHERE ROUTINGVERSIONID = 148602");
            TestDatabase.Execute("DELETE FROM MROUTING WHERE ROUTINGID = 148600");
            TestDatabase.Execute("DELETE FROM TNESTINGPLAN WHERE NESTINGPLANID = 148601");
            TestDatabase.Execute("DELETE FROM MALLOCATION WHERE ALLOCATIONID = 148604");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 148606");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 148605");
            TestDatabase.Execute("DELETE FROM MEMPLOYEE WHERE EMPLOYEEID = 148608");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 148609");
            TestDatabase.Execute("DELETE FROM MPROCESS WHERE PROCESSID = 148616");
            TestDatabase.Execute("DELETE FROM MWORKCENTER WHERE WORKCENTERID = 148617");
            TestDatabase.Execute("DELETE FROM MPARTYBRANCH WHERE PARTYBRANCHID = 148618");
            TestDatabase.Execute("DELETE FROM MPARTY WHERE PARTYID = 148619");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (148605, 'BRACKET', 'Bracket')");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME, ITEMID) VALUES (148606, 'BRACKET-S', 'Bracket steel', 148605)");
            TestDatabase.Execute("INSERT INTO TNESTINGPLAN (NESTINGPLANID, NESTINGPLANCODE, SHEETITEMID, SHEETSKUID) VALUES (148601, 'NP-148601', 148605, 148606)");
            TestDatabase.Execute("INSERT INTO MALLOCATION (ALLOCATIONID, ALLOCATIONNAME) VALUES (148604, 'SO-77')");
            TestDatabase.Execute("INSERT INTO MEMPLOYEE (EMPLOYEEID, EMPLOYEECODE, EMPLOYEENAME) VALUES (148608, 'SUP', 'Supervisor')");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (148609, 'WO', 'Work order', -1499999999, 1, 1)");
            TestDatabase.Execute("INSERT INTO MPROCESS (PROCESSID, PROCESSCODE, PROCESSNAME) VALUES (148616, 'LASER', 'Laser cutting')");
            TestDatabase.Execute("INSERT INTO MWORKCENTER (WORKCENTERID, WORKCENTERCODE, WORKCENTERNAME) VALUES (148617, 'SHOP', 'Sheet metal shop')");
            TestDatabase.Execute("INSERT INTO MPARTY (PARTYID, PARTYCODE, PARTYNAME) VALUES (148619, 'SELF', 'Own works')");
            TestDatabase.Execute("INSERT INTO MPARTYBRANCH (PARTYBRANCHID, PARTYBRANCHCODE, PARTYBRANCHNAME, PARTYID) VALUES (148618, 'SELF-1', 'Own works', 148619)");
            TestDatabase.Execute("INSERT INTO MROUTING (ROUTINGID, ROUTINGCODE, ITEMID) VALUES (148600, 'R-BRACKET', 148605)");
            TestDatabase.Execute("INSERT INTO MROUTINGVERSION (ROUTINGVERSIONID, ROUTINGID, ITEMID) VALUES (148602, 148600, 148605)");
            TestDatabase.Execute("INSERT INTO MROUTINGVERSIONDETAIL (ROUTINGDETAILID, ROUTINGVERSIONID, SLNO, PROCESSID) VALUES (148603, 148602, 1, 148616), (148607, 148602, 2, 148616)");
            // WO-148610 and WO-148611 share COMBINEINDENTID 148610 and STATUS 1. WO-148620 is its
            // own combined order, with STATUS 0.
            TestDatabase.Execute("INSERT INTO TINDENT (INDENTID, INDENTNUMBER, INDENTDATE, EXPECTEDFIRSTDELIVERYDATE, COMBINEINDENTID, STATUS, OUID, BIZTRANSACTIONTYPEID, RECEIVEDBYID, PROCESSID, WORKCENTERID, PARTYBRANCHID) VALUES (148610, 'WO-148610', '2031-03-04', '2031-03-05', 148610, 1, 1, 148609, 148608, 148616, 148617, 148618), (148611, 'WO-148611', '2031-03-04', '2031-03-05', 148610, 1, 1, 148609, 148608, 148616, 148617, 148618), (148620, 'WO-148620', '2031-03-04', '2031-03-05', 148620, 0, 1, 148609, 148608, 148616, 148617, 148618)");
            TestDatabase.Execute("INSERT INTO TINDENTDETAIL (INDENTDETAILID, INDENTID, ITEMID, SKUID, ROUTINGDETAILID, NESTINGPLANID, ALLOCATIONID, PLANNEDQUANTITY, RELEASESTATUS) VALUES (148612, 148610, 148605, 148606, 148603, 148601, 148604, 100, 3), (148613, 148611, 148605, 148606, 148607, 148601, 148604, 100, 3), (148621, 148620, 148605, 148606, 148603, 148601, 148604, 70, 0)");
            // The one resource booking, on the first step's line, is planned for 2031-03-06 from
            // 480 to 960 minutes.
            TestDatabase.Execute("INSERT INTO TINDENTRESOURCE (INDENTRESOURCEID, INDENTDETAILID, PLANSTARTDATE, PLANSTARTTIME, PLANENDDATE, PLANENDTIME, PLANDURATION) VALUES (148626, 148612, '2031-03-06', 480, '2031-03-06', 960, 480)");
            TestDatabase.Execute("INSERT INTO TPRODUCTION (PRODUCTIONID, PRODUCTIONNUMBER, PRODUCTIONDATE) VALUES (148622, 'PR-148622', '2031-03-07')");
            // The first step's line made 100 (96 good, 4 rejected) and the last step's line made
            // 60 (59 good, 1 rejected).
            TestDatabase.Execute("INSERT INTO TPRODUCTIONDETAIL (PRODUCTIONDETAILID, PRODUCTIONID, SLNO, INDENTDETAILID, ITEMID, SKUID, PRODUCTIONQUANTITY, GOODQUANTITY, REJECTEDQUANTITY) VALUES (148623, 148622, 1, 148612, 148605, 148606, 100, 96, 4), (148624, 148622, 2, 148613, 148605, 148606, 60, 59, 1)");
            // The item rows carry GOODQUANTITY and PACKQUANTITY: 96 and 96 for the first step, 59
            // and 58 for the last.
            TestDatabase.Execute("INSERT INTO TPRODUCTIONITEMS (PRODUCTIONITEMID, PRODUCTIONDETAILID, SLNO, ITEMID, SKUID, GOODQUANTITY, PACKQUANTITY) VALUES (148625, 148623, 1, 148605, 148606, 96, 96), (148627, 148624, 1, 148605, 148606, 59, 58)");
        }

        /// <summary>
        /// GetWOProductLevel gives one row per combined order of item BRACKET in March. NoofProcess
        /// is 2, for the two steps. StartDate is the work-order date at midnight, and EndDate falls
        /// on the resource booking's day, 2031-03-06, at 08:00. Produced 58 is the last step's
        /// PACKQUANTITY, not its good 59, and Rejected 5 is 4 + 1. BalanceQuantity 4 equals the
        /// planned 100 less the first step's 96. WO-148620, with status 0, gives no row.
        /// </summary>
        [Fact]
        public void GetWOProductLevelGivesTheCombinedOrderWithWhatItsFirstAndLastStepsProduced()
        {
            WriteACombinedWorkOrderOfTwoRoutingStepsWithTheirProduction();
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[" + March2031 + ",{\"FieldName\":\"ItemId\",\"FieldValue\":\"148605\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("ProductionBLL", "GetWOProductLevel", new[] { "-1", "-1", criteria }, TestDatabase.Login());

            // Dates are formatted down to the minute, so both the day and the time of each bound
            // are checked.
            Assert.Equal(new[] { "148610 WO-148610 2 SO-77 BRACKET 2031-03-04 00:00 2031-03-06 08:00 100 58 5 34 4" },
                Newtonsoft.Json.Linq.JArray.Parse(json).Select(o => o["CombineIndentId"] + " " + o["IndentNumber"] + " " + o["NoofProcess"] + " " + o["AllocationName"] + " " + o["ItemCode"] + " " + o.Value<System.DateTime>("StartDate").ToString("yyyy-MM-dd HH:mm") + " " + o.Value<System.DateTime>("EndDate").ToString("yyyy-MM-dd HH:mm") + " " + o["Planned"] + " " + o["Produced"] + " " + o["Rejected"] + " " + o["InProcess"] + " " + o["BalanceQuantity"]));
        }

        /// <summary>
        /// With a final argument of "true", the method returns a count as text instead of rows.
        /// Filtered to lot 541021, the flat report has two lot rows: 541023 on the first step's
        /// line and 541025 on the last step's. Row 541024 belongs to the other lot.
        /// </summary>
        [Fact]
        public void GetProductionLOTCOnsumptionDetailsCountsTheLotRowsOfTheFlatReportFilteredByLot()
        {
            WriteACombinedWorkOrderOfTwoRoutingStepsWithTheirProduction();
            TestDatabase.Execute("DELETE FROM TLOTDETAIL WHERE LOTDETAILID IN (541023, 541024, 541025)");
            TestDatabase.Execute("DELETE FROM TLOT WHERE LOTID IN (541021, 541022)");
            // The production is given type 148609 here, because the helper leaves its
            // BIZTRANSACTIONTYPEID unset.
            TestDatabase.Execute("UPDATE TPRODUCTION SET BIZTRANSACTIONTYPEID = 148609 WHERE PRODUCTIONID = 148622");
            TestDatabase.Execute("INSERT INTO TLOT (LOTID, LOTNUMBER) VALUES (541021, 'LOT-541021'), (541022, 'LOT-541022')");
            // Each lot detail names production 148622 in OBJECTHEADERID and one of its lines in
            // OBJECTID.
            TestDatabase.Execute("INSERT INTO TLOTDETAIL (LOTDETAILID, LOTID, OBJECTHEADERTYPEID, OBJECTHEADERID, OBJECTTYPEID, OBJECTID, GOODQUANTITY) VALUES "
                + "(541023, 541021, -1399999705, 148622, -1399999703, 148623, 60), (541024, 541022, -1399999705, 148622, -1399999703, 148623, 36), (541025, 541021, -1399999705, 148622, -1399999703, 148624, 59)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ReportType\",\"FieldValue\":\"1\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"ItemId\",\"FieldValue\":\"148605\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"LotId\",\"FieldValue\":\"541021\",\"OperationType\":\"EqualTo\"}]}]}";

            // The method's result is the count itself, as a string.
            string count = (string)Program.Run("ProductionBLL", "GetProductionLOTCOnsumptionDetails", new[] { "-1", "-1", criteria, "true" }, TestDatabase.Login());

            Assert.Equal("2", count);
        }

        /// <summary>
        /// Leading arguments 0 and 0 group by item. BRACKET has two released work orders planned at
        /// 100 + 100 = 200. Production 154 equals the two steps' pack quantities, 96 + 58, and the
        /// balance is 200 − 154 = 46. WO-148620, with status 0, and its 70 are not counted.
        /// </summary>
        [Fact]
        public void GetWorkOrderSummaryReportByItemSumsTheReleasedWorkOrdersOfThePeriod()
        {
            WriteACombinedWorkOrderOfTwoRoutingStepsWithTheirProduction();
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[" + March2031 + ",{\"FieldName\":\"ItemId\",\"FieldValue\":\"148605\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("ProductionBLL", "GetWorkOrderSummaryReport", new[] { "0", "0", "-1", "-1", criteria }, TestDatabase.Login());

            Assert.Equal(new[] { "148605 BRACKET 2 200 154 46" },
                Newtonsoft.Json.Linq.JArray.Parse(json).Select(o => o["Id"] + " " + o["Code"] + " " + o["NoofWorkOrder"] + " " + o["PlannedQuantity"] + " " + o["ProductionQuantity"] + " " + o["BalanceQuantity"]));
        }

        /// <summary>
        /// A work order (WO-148715) of 10 frames welded in two resource bookings of 90 and 30 minutes (welders
        /// cost 120 an hour in 2031) and 30 m of pipe issued to it, 5 m returned (600 and 100).
        /// </summary>
        private static void WriteAWorkOrderWithItsIssuedMaterialAndWeldingResource()
        {
            // Ledger rows and the work-order chain are deleted before the masters they name.
            TestDatabase.Execute("DELETE FROM TSTOCKLEDGER WHERE STOCKLEDGERID IN (148718, 148719)");
            TestDatabase.Execute("DELETE FROM TINDENTMATERIAL WHERE INDENTMATERIALID = 148717");
            TestDatabase.Execute("DELETE FROM TINDENTDETAIL WHERE INDENTDETAILID = 148716");
            TestDatabase.Execute("DELETE FROM TINDENT WHERE INDENTID = 148715");
            TestDatabase.Execute("DELETE FROM MRESOURCETYPECOST WHERE RESOURCETYPECOSTID = 148714");
            TestDatabase.Execute("DELETE FROM MMACHINE WHERE MACHINEID = 148713");
            TestDatabase.Execute("DELETE FROM MEMPLOYEE WHERE EMPLOYEEID = 148712");
            TestDatabase.Execute("DELETE FROM MRESOURCE WHERE RESOURCEID = 148711");
            TestDatabase.Execute("DELETE FROM MRESOURCETYPE WHERE RESOURCETYPEID = 148710");
            TestDatabase.Execute("DELETE FROM TNESTINGPLAN WHERE NESTINGPLANID = 148709");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID IN (148707, 148708)");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID IN (148704, 148705)");
            TestDatabase.Execute("DELETE FROM MUOM WHERE UOMID = 148706");
            TestDatabase.Execute("DELETE FROM MPARTYBRANCH WHERE PARTYBRANCHID = 148702");
            TestDatabase.Execute("DELETE FROM MPARTY WHERE PARTYID = 148703");
            TestDatabase.Execute("DELETE FROM MWORKCENTER WHERE WORKCENTERID = 148701");
            TestDatabase.Execute("DELETE FROM MPROCESS WHERE PROCESSID = 148700");
            TestDatabase.Execute("INSERT INTO MPROCESS (PROCESSID, PROCESSCODE, PROCESSNAME) VALUES (148700, 'WELD', 'Welding')");
            TestDatabase.Execute("INSERT INTO MWORKCENTER (WORKCENTERID, WORKCENTERCODE, WORKCENTERNAME) VALUES (148701, 'FAB', 'Fabrication')");
            TestDatabase.Execute("INSERT INTO MPARTY (PARTYID, PARTYCODE, PARTYNAME) VALUES (148703, 'SELF', 'Own works')");
            TestDatabase.Execute("INSERT INTO MPARTYBRANCH (PARTYBRANCHID, PARTYBRANCHCODE, PARTYBRANCHNAME, PARTYID) VALUES (148702, 'SELF-1', 'Own works', 148703)");
            TestDatabase.Execute("INSERT INTO MUOM (UOMID, UOMCODE, UOMNAME) VALUES (148706, 'MTR', 'Metre')");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME, STOCKUOMID) VALUES (148704, 'FRAME', 'Frame', 148706), (148705, 'PIPE', 'Pipe', 148706)");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME, ITEMID) VALUES (148707, 'FRAME-S', 'Frame steel', 148704), (148708, 'PIPE-S', 'Pipe steel', 148705)");
            TestDatabase.Execute("INSERT INTO TNESTINGPLAN (NESTINGPLANID, NESTINGPLANCODE, SHEETITEMID, SHEETSKUID) VALUES (148709, 'NP-148709', 148704, 148707)");
            TestDatabase.Execute("INSERT INTO MRESOURCETYPE (RESOURCETYPEID, RESOURCETYPECODE, RESOURCETYPENAME) VALUES (148710, 'WELDER', 'Welders')");
            TestDatabase.Execute("INSERT INTO MRESOURCE (RESOURCEID, RESOURCECODE, RESOURCENAME, RESOURCETYPEID) VALUES (148711, 'W-1', 'Welding set 1', 148710)");
            TestDatabase.Execute("INSERT INTO MEMPLOYEE (EMPLOYEEID, EMPLOYEECODE, EMPLOYEENAME) VALUES (148712, 'OP-1', 'Operator')");
            TestDatabase.Execute("INSERT INTO MMACHINE (MACHINEID, MACHINECODE, MACHINENAME) VALUES (148713, 'M-1', 'Welding machine')");
            // The welders' cost row has TYPE 1 and COST 120 for 2031. The actual-cost figures
            // below apply it as 120 an hour.
            TestDatabase.Execute("INSERT INTO MRESOURCETYPECOST (RESOURCETYPECOSTID, RESOURCETYPEID, TYPE, PERIODFROM, PERIODTO, COST) VALUES (148714, 148710, 1, '2031-01-01', '2031-12-31', 120)");
            TestDatabase.Execute("INSERT INTO TINDENT (INDENTID, INDENTNUMBER, INDENTDATE, COMBINEINDENTID, OUID, PROCESSID, WORKCENTERID, PARTYBRANCHID) VALUES (148715, 'WO-148715', '2031-03-05', 148715, 1, 148700, 148701, 148702)");
            TestDatabase.Execute("INSERT INTO TINDENTDETAIL (INDENTDETAILID, INDENTID, SLNO, ITEMID, SKUID, NESTINGPLANID, PLANNEDQUANTITY) VALUES (148716, 148715, 1, 148704, 148707, 148709, 10)");
            TestDatabase.Execute("INSERT INTO TINDENTMATERIAL (INDENTMATERIALID, INDENTDETAILID, SLNO, ITEMID, SKUID, TYPEOFDATA) VALUES (148717, 148716, 1, 148705, 148708, 0)");
            // STOCKPOSTTYPE 1 is the issue of 30 worth 600, and 0 is the return of 5 worth 100.
            TestDatabase.Execute("INSERT INTO TSTOCKLEDGER (STOCKLEDGERID, INDENTDETAILID, ITEMID, SKUID, STOCKPOSTTYPE, GOODQUANTITY, POSTEDVALUE) VALUES (148718, 148716, 148705, 148708, 1, 30, 600), (148719, 148716, 148705, 148708, 0, 5, 100)");
            TestDatabase.Execute("INSERT INTO TPRODUCTION (PRODUCTIONID, PRODUCTIONNUMBER, PRODUCTIONDATE) VALUES (148720, 'PR-148720', '2031-03-08')");
            TestDatabase.Execute("INSERT INTO TPRODUCTIONDETAIL (PRODUCTIONDETAILID, PRODUCTIONID, SLNO, INDENTDETAILID, ITEMID, SKUID, PRODUCTIONQUANTITY, GOODQUANTITY, REJECTEDQUANTITY) VALUES (148721, 148720, 1, 148716, 148704, 148707, 10, 9, 1)");
            // Two bookings for the same type, resource, employee and machine, of 90 and 30
            // minutes, total 120 minutes.
            TestDatabase.Execute("INSERT INTO TPRODUCTIONRESOURCE (PRODUCTIONRESOURCEID, PRODUCTIONID, PRODUCTIONDETAILID, SLNO, RESOURCETYPEID, RESOURCEID, EMPLOYEEID, MACHINEID, DURATION) VALUES (148722, 148720, 148721, 1, 148710, 148711, 148712, 148713, 90), (148723, 148720, 148721, 2, 148710, 148711, 148712, 148713, 30)");
        }

        /// <summary>
        /// One row per work-order line, with its production and costs. ResourceValue 240 is (90 +
        /// 30) minutes at 120 an hour, and MaterialValue 500 is 600 issued less 100 returned. Per
        /// unit of the 10 produced, resource is 24, material 50 and total 74. DurationPerQuantity
        /// is 12, from 120 minutes. With a single row, the totals 240, 500 and 740 repeat its
        /// values.
        /// </summary>
        [Fact]
        public void WorkOrderActualCostGivesTheLinesResourceAndMaterialValuePerQuantityWithTheirTotals()
        {
            WriteAWorkOrderWithItsIssuedMaterialAndWeldingResource();
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Item\",\"FieldValue\":\"148704\",\"OperationType\":\"EqualTo\"}]}]}";

            try
            {
                string json = (string)Program.Run("ProductionBLL", "WorkOrderActualCost", new[] { "-1", "-1", criteria }, TestDatabase.Login());

                Assert.Equal(new[] { "WO-148715 FAB SELF-1 FRAME WELD 10 9 1 240 500 24 50 74 120 12 240 500 740" },
                    Newtonsoft.Json.Linq.JArray.Parse(json).Select(o => o["IndentNumber"] + " " + o["WorkCenterCode"] + " " + o["PartyBranchCode"] + " " + o["ItemCode"] + " " + o["ProcessCode"] + " " + o["QuantityProduced"] + " " + o["GoodQuantityProduced"] + " " + o["RejectedQuantityProduced"] + " " + o["ResourceValue"] + " " + o["MaterialValue"] + " " + (double)o["ResourceCostPerQuantity"] + " " + (double)o["MaterialCostPerQuantity"] + " " + (double)o["TotalCostPerQuantity"] + " " + o["Duration"] + " " + (double)o["DurationPerQuantity"] + " " + o["TotalResourceValue"] + " " + o["TotalMaterialValue"] + " " + o["SumOfResourceMaterialValue"]));
            }
            finally
            {
                TestDatabase.Execute("DELETE FROM TSTOCKLEDGER WHERE STOCKLEDGERID IN (148718, 148719)");
            }
        }

        /// <summary>
        /// Material cost nets the issue against the return: GoodQuantity 25 is 30 − 5,
        /// MaterialValue 500 is 600 − 100, and MaterialCost 20 is 500 / 25. The row also names the
        /// work order's item and SKU, the pipe's item and SKU, the UOM, the process and the
        /// work-centre code.
        /// </summary>
        [Fact]
        public void WorkOrderMaterialCostGivesTheMaterialIssuedNetOfReturnsWithItsCost()
        {
            WriteAWorkOrderWithItsIssuedMaterialAndWeldingResource();
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ItemId\",\"FieldValue\":\"148704\",\"OperationType\":\"EqualTo\"}]}]}";

            try
            {
                string json = (string)Program.Run("ProductionBLL", "WorkOrderMaterialCost", new[] { "-1", "-1", criteria }, TestDatabase.Login());

                Assert.Equal(new[] { "WO-148715 FRAME FRAME-S PIPE PIPE-S MTR WELD FAB 25 20 500" },
                    Newtonsoft.Json.Linq.JArray.Parse(json).Select(o => o["IndentNumber"] + " " + o["IndentItemCode"] + " " + o["IndentSKUCode"] + " " + o["ItemCode"] + " " + o["SKUCode"] + " " + o["UOMCode"] + " " + o["ProcessCode"] + " " + o["PartyWorkCenterCode"] + " " + o["GoodQuantity"] + " " + o["MaterialCost"] + " " + o["MaterialValue"]));
            }
            finally
            {
                TestDatabase.Execute("DELETE FROM TSTOCKLEDGER WHERE STOCKLEDGERID IN (148718, 148719)");
            }
        }

        /// <summary>
        /// Filtered by Indent 148715, the two bookings of production PR-148720, with the same
        /// resource type, resource, employee and machine, come back as one row. Duration 120 is 90
        /// + 30, ResourceCost is the rate of 120, and ResourceValue 240 is 120 minutes at 120 an
        /// hour.
        /// </summary>
        [Fact]
        public void WorkOrderResourceCostGivesEachProductionOfTheWorkOrderWithItsResourcesTimeAndValue()
        {
            WriteAWorkOrderWithItsIssuedMaterialAndWeldingResource();
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Indent\",\"FieldValue\":\"148715\",\"OperationType\":\"EqualTo\"}]}]}";

            try
            {
                string json = (string)Program.Run("ProductionBLL", "WorkOrderResourceCost", new[] { "-1", "-1", criteria }, TestDatabase.Login());

                Assert.Equal(new[] { "WO-148715 PR-148720 FRAME WELD WELDER W-1 OP-1 M-1 120 120 240" },
                    Newtonsoft.Json.Linq.JArray.Parse(json).Select(o => o["IndentNumber"] + " " + o["ProductionNumber"] + " " + o["ItemCode"] + " " + o["ProcessCode"] + " " + o["ResourceTypeCode"] + " " + o["ResourceCode"] + " " + o["EmployeeCode"] + " " + o["MachineCode"] + " " + o["Duration"] + " " + o["ResourceCost"] + " " + o["ResourceValue"]));
            }
            finally
            {
                TestDatabase.Execute("DELETE FROM TSTOCKLEDGER WHERE STOCKLEDGERID IN (148718, 148719)");
            }
        }

        [Fact]
        public void WorkOrderResourcePendingGivesTheOpenLinesOfTheUnitsWorkOrdersThatHaveNoResourcesYet()
        {
            TestDatabase.Execute("DELETE FROM TINDENTRESOURCE WHERE INDENTRESOURCEID = 148815");
            TestDatabase.Execute("DELETE FROM TINDENTDETAIL WHERE INDENTDETAILID IN (148812, 148813, 148814)");
            TestDatabase.Execute("DELETE FROM TINDENT WHERE INDENTID = 148811");
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTDETAILID = 148810");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID = 148809");
            TestDatabase.Execute("DELETE FROM MROUTINGVERSIONDETAIL WHERE ROUTINGDETAILID = 148808");
            TestDatabase.Execute("DELETE FROM TNESTINGPLAN WHERE NESTINGPLANID = 148807");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 148806");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 148805");
            TestDatabase.Execute("DELETE FROM MWORKCENTER WHERE WORKCENTERID = 148804");
            TestDatabase.Execute("DELETE FROM MPROCESS WHERE PROCESSID = 148803");
            TestDatabase.Execute("DELETE FROM MEMPLOYEE WHERE EMPLOYEEID = 148802");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 148801");
            TestDatabase.Execute("DELETE FROM MREPORTFORMAT WHERE REPORTFORMATID = 148800");
            TestDatabase.Execute("INSERT INTO MREPORTFORMAT (REPORTFORMATID, REPORTFORMATNAME, REPORTFILE, DATASOURCEFILENAME) VALUES (148800, 'Work order card', 'wocard.jrxml', 'wocard')");
            // The work-order type names report format 148800. That link is how the format's file
            // and source name reach the row.
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID, REPORTFORMATID) VALUES (148801, 'WO', 'Work order', -1499999999, 1, 1, 148800)");
            TestDatabase.Execute("INSERT INTO MEMPLOYEE (EMPLOYEEID, EMPLOYEECODE, EMPLOYEENAME) VALUES (148802, 'SUP', 'Supervisor')");
            TestDatabase.Execute("INSERT INTO MPROCESS (PROCESSID, PROCESSCODE, PROCESSNAME) VALUES (148803, 'PAINT', 'Painting')");
            TestDatabase.Execute("INSERT INTO MWORKCENTER (WORKCENTERID, WORKCENTERCODE, WORKCENTERNAME, WORKINGMINUTES, STARTTIME) VALUES (148804, 'PAINTSHOP', 'Paint shop', 480, 420)");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (148805, 'DOOR', 'Door')");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME, ITEMID) VALUES (148806, 'DOOR-W', 'Door white', 148805)");
            TestDatabase.Execute("INSERT INTO TNESTINGPLAN (NESTINGPLANID, NESTINGPLANCODE) VALUES (148807, 'NP-148807')");
            // Routing detail 148808 has SLNO 3 and a lead time of 2.5 and hangs off no version
            // row.
            TestDatabase.Execute("INSERT INTO MROUTINGVERSIONDETAIL (ROUTINGDETAILID, SLNO, PROCESSID, MANUFACTURINGLEADTIME) VALUES (148808, 3, 148803, 2.5)");
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, DOCUMENTNUMBER) VALUES (148809, 'SO-148809')");
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, SLNO, ITEMID) VALUES (148810, 148809, 1, 148805)");
            TestDatabase.Execute("INSERT INTO TINDENT (INDENTID, INDENTNUMBER, INDENTDATE, OUID, STATUS, BIZTRANSACTIONTYPEID, RECEIVEDBYID, PROCESSID, WORKCENTERID) VALUES (148811, 'WO-148811', '2031-03-05', 1, 1, 148801, 148802, 148803, 148804)");
            TestDatabase.Execute("INSERT INTO TINDENTDETAIL (INDENTDETAILID, INDENTID, SLNO, ITEMID, SKUID, ROUTINGDETAILID, MMDETAILDOCUMENTDETAILID, NESTINGPLANID, PLANNEDQUANTITY, RELEASESTATUS) VALUES (148812, 148811, 1, 148805, 148806, 148808, 148810, 148807, 12, 3), (148813, 148811, 2, 148805, 148806, 148808, 148810, 148807, 8, 3), (148814, 148811, 3, 148805, 148806, 148808, 148810, 148807, 5, 4)");
            TestDatabase.Execute("INSERT INTO TINDENTRESOURCE (INDENTRESOURCEID, INDENTDETAILID) VALUES (148815, 148813)");
            // This method's date filters are named FromDate and ToDate, not PeriodFromDate and
            // PeriodToDate. They use the same Unix-millisecond bounds as March2031.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"FromDate\",\"FieldValue\":\"1930089600000\",\"OperationType\":\"GreaterThanOrEqual\"},{\"FieldName\":\"ToDate\",\"FieldValue\":\"1932681600000\",\"OperationType\":\"LessThanOrEqual\"},{\"FieldName\":\"IndentId\",\"FieldValue\":\"148811\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("ProductionBLL", "WorkOrderResourcePending", new[] { criteria }, TestDatabase.Login());

            // InvariantCulture keeps 2.5 from printing with a decimal comma under other cultures.
            Assert.Equal(new[] { "WO-148811 148812 DOOR DOOR-W 12 SO-148809 PAINT PAINTSHOP 480 420 SUP NP-148807 3 2.5 148800 wocard.jrxml wocard" },
                Newtonsoft.Json.Linq.JArray.Parse(json).Select(o => o["IndentNumber"] + " " + o["IndentDetailId"] + " " + o["ItemCode"] + " " + o["SKUCode"] + " " + o["PlannedQuantity"] + " " + o["DocumentNumber"] + " " + o["ProcessCode"] + " " + o["WorkCenterCode"] + " " + o["WorkingMinutes"] + " " + o["WorkCenterStartTime"] + " " + o["InchargeCode"] + " " + o["NestingPlanCode"] + " " + o["SlNo"] + " " + ((double)o["MFGLeadTime"]).ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + o["ReportFormatId"] + " " + o["FileName"] + " " + o["SourceName"]));
        }

        /// <summary>
        /// Work order 148911 for 20 pumps, produced by production 148913 with two sessions of fitting bench
        /// 148907 (600 and 120 minutes, the first with a stoppage of 30), at 4800 a day of 480 minutes.
        /// </summary>
        private static void WriteThePumpWorkOrderWithItsProduction()
        {
            // The cost row is deleted first, then the work order, the masters and the UOMs.
            TestDatabase.Execute("DELETE FROM MRESOURCETYPECOST WHERE RESOURCETYPECOSTID = 148910");
            TestDatabase.Execute("DELETE FROM TINDENTDETAIL WHERE INDENTDETAILID = 148912");
            TestDatabase.Execute("DELETE FROM TINDENT WHERE INDENTID = 148911");
            TestDatabase.Execute("DELETE FROM MMACHINE WHERE MACHINEID = 148909");
            TestDatabase.Execute("DELETE FROM MEMPLOYEE WHERE EMPLOYEEID = 148908");
            TestDatabase.Execute("DELETE FROM MRESOURCE WHERE RESOURCEID = 148907");
            TestDatabase.Execute("DELETE FROM MRESOURCETYPE WHERE RESOURCETYPEID = 148907");
            TestDatabase.Execute("DELETE FROM MWORKCENTER WHERE WORKCENTERID = 148905");
            TestDatabase.Execute("DELETE FROM MPROCESS WHERE PROCESSID = 148904");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 148903");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 148902");
            TestDatabase.Execute("DELETE FROM MUOM WHERE UOMID IN (148900, 148901)");
            TestDatabase.Execute("INSERT INTO MUOM (UOMID, UOMCODE, UOMNAME) VALUES (148900, 'NOS', 'Numbers'), (148901, 'DAY', 'Day')");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME, PURCHASEUOMID) VALUES (148902, 'PUMP', 'Pump', 148900)");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME, ITEMID) VALUES (148903, 'PUMP-1HP', 'Pump 1 HP', 148902)");
            TestDatabase.Execute("INSERT INTO MPROCESS (PROCESSID, PROCESSCODE, PROCESSNAME) VALUES (148904, 'ASSY', 'Assembly')");
            // WORKINGMINUTES 480 is the length of a day when minutes are costed at a daily rate.
            TestDatabase.Execute("INSERT INTO MWORKCENTER (WORKCENTERID, WORKCENTERCODE, WORKCENTERNAME, WORKINGMINUTES) VALUES (148905, 'ASSYLINE', 'Assembly line', 480)");
            // The type has RESOURCENATURE 1, which the report shows as Employee.
            TestDatabase.Execute("INSERT INTO MRESOURCETYPE (RESOURCETYPEID, RESOURCETYPECODE, RESOURCETYPENAME, RESOURCENATURE) VALUES (148907, 'FITTER', 'Fitters', 1)");
            // The resource shares id 148907 with its type. The second usage-summary test adds a
            // resource whose id differs.
            TestDatabase.Execute("INSERT INTO MRESOURCE (RESOURCEID, RESOURCECODE, RESOURCENAME, RESOURCETYPEID) VALUES (148907, 'F-1', 'Fitting bench 1', 148907)");
            TestDatabase.Execute("INSERT INTO MEMPLOYEE (EMPLOYEEID, EMPLOYEECODE, EMPLOYEENAME) VALUES (148908, 'FIT-1', 'Fitter')");
            TestDatabase.Execute("INSERT INTO MMACHINE (MACHINEID, MACHINECODE, MACHINENAME) VALUES (148909, 'PRESS-1', 'Press')");
            // The cost of 4800 is given per UOM DAY (148901), which the report shows as
            // CostUomCode.
            TestDatabase.Execute("INSERT INTO MRESOURCETYPECOST (RESOURCETYPECOSTID, RESOURCETYPEID, TYPE, PERIODFROM, PERIODTO, COST, UOMID) VALUES (148910, 148907, 0, '2031-01-01', '2031-12-31', 4800, 148901)");
            TestDatabase.Execute("INSERT INTO TINDENT (INDENTID, INDENTNUMBER, INDENTDATE, OUID, PROCESSID, WORKCENTERID) VALUES (148911, 'WO-148911', '2031-03-05', 1, 148904, 148905)");
            TestDatabase.Execute("INSERT INTO TINDENTDETAIL (INDENTDETAILID, INDENTID, SLNO, ITEMID, SKUID, PLANNEDQUANTITY) VALUES (148912, 148911, 1, 148902, 148903, 20)");
            TestDatabase.Execute("INSERT INTO TPRODUCTION (PRODUCTIONID, PRODUCTIONNUMBER, PRODUCTIONDATE) VALUES (148913, 'PR-148913', '2031-03-06')");
            TestDatabase.Execute("INSERT INTO TPRODUCTIONDETAIL (PRODUCTIONDETAILID, PRODUCTIONID, SLNO, INDENTDETAILID, ITEMID, SKUID, PRODUCTIONQUANTITY) VALUES (148914, 148913, 1, 148912, 148902, 148903, 20)");
            TestDatabase.Execute("INSERT INTO TPRODUCTIONPROCESS (PRODUCTIONPROCESSID, PRODUCTIONDETAILID, SLNO, PROCESSID) VALUES (148915, 148914, 1, 148904)");
            TestDatabase.Execute("INSERT INTO TPRODUCTIONOPERATION (PRODUCTIONOPERATIONID, PRODUCTIONPROCESSID, SLNO) VALUES (148916, 148915, 1)");
            // Two sessions of the same resource, on 6 and 7 March, of 600 and 120 minutes.
            TestDatabase.Execute("INSERT INTO TPRODUCTIONRESOURCE (PRODUCTIONRESOURCEID, PRODUCTIONID, PRODUCTIONDETAILID, PRODUCTIONPROCESSID, PRODUCTIONOPERATIONID, SLNO, RESOURCEID, RESOURCETYPEID, EMPLOYEEID, MACHINEID, DURATION, STARTDATE) VALUES (148917, 148913, 148914, 148915, 148916, 1, 148907, 148907, 148908, 148909, 600, '2031-03-06'), (148918, 148913, 148914, 148915, 148916, 2, 148907, 148907, 148908, 148909, 120, '2031-03-07')");
            // The stoppage names resource row 148917, the 600-minute session.
            TestDatabase.Execute("INSERT INTO TPRODUCTIONSTOPPAGE (PRODUCTIONSTOPPAGEID, PRODUCTIONID, PRODUCTIONDETAILID, PRODUCTIONRESOURCEID, SLNO, STOPPAGEDURATION) VALUES (148919, 148913, 148914, 148917, 1, 30)");
        }

        /// <summary>
        /// One row per resource on the work order. TotalDuration 720 is 600 + 120, shown as 12:00,
        /// and the stoppage is 30, shown as 00:30. Cost 7200 is 720 minutes over a 480-minute day,
        /// which is 1.5 days, at 4800 a day. Days 1, Hrs 4, Mins 0 split the 720 minutes into one
        /// 480-minute day plus 240 minutes. With a single row, the Final fields repeat the totals.
        /// PlannedQtyUOMCode NOS comes from the item's PURCHASEUOMID.
        /// </summary>
        [Fact]
        public void GetWOResourcewiseUsageSummaryGivesEachResourcesTimeStoppageAndCostOnTheWorkOrder()
        {
            WriteThePumpWorkOrderWithItsProduction();
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"IndentId\",\"FieldValue\":\"148911\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("ProductionBLL", "GetWOResourcewiseUsageSummary", new[] { "-1", "-1", criteria }, TestDatabase.Login());

            // ProcessName carries ASSY, the process code, in this report's JSON.
            Assert.Equal(new[] { "WO-148911 PUMP PUMP-1HP ASSY F-1 Employee 20 20 NOS 720 12:00 30 00:30 4800 7200 DAY 1 4 0 720 30 7200" },
                Newtonsoft.Json.Linq.JArray.Parse(json).Select(o => o["IndentNumber"] + " " + o["ItemCode"] + " " + o["SkuCode"] + " " + o["ProcessName"] + " " + o["ResourceCode"] + " " + o["ResourceNature"] + " " + o["PlannedQuantity"] + " " + o["QtyProduced"] + " " + o["PlannedQtyUOMCode"] + " " + o["TotalDuration"] + " " + o["CallDurationTotal"] + " " + o["StoppageDuration"] + " " + o["CallStoppageDuration"] + " " + o["Rate"] + " " + o["Cost"] + " " + o["CostUomCode"] + " " + o["Days"] + " " + o["Hrs"] + " " + o["Mins"] + " " + o["FinalTotalDuration"] + " " + o["FinalStoppageDuration"] + " " + o["FinalCost"]));
        }

        /// <summary>
        /// Moving booking 148918 to a second resource of the same type splits the result into two
        /// rows. F-1 keeps its 600 minutes and F-148920 gets 120, while FinalTotalDuration stays
        /// the work order's 720 on both. Both resources come back, although only F-1's id equals
        /// its type's id.
        /// </summary>
        [Fact]
        public void GetWOResourcewiseUsageSummaryGivesAResourceWhoseIdIsNotItsTypes()
        {
            WriteThePumpWorkOrderWithItsProduction();
            TestDatabase.Execute("DELETE FROM MRESOURCE WHERE RESOURCEID = 148920");
            TestDatabase.Execute("INSERT INTO MRESOURCE (RESOURCEID, RESOURCECODE, RESOURCENAME, RESOURCETYPEID) VALUES (148920, 'F-148920', 'Fitting bench 2', 148907)");
            // Only the 120-minute session moves. The 600-minute session and its stoppage stay on
            // F-1.
            TestDatabase.Execute("UPDATE TPRODUCTIONRESOURCE SET RESOURCEID = 148920 WHERE PRODUCTIONRESOURCEID = 148918");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"IndentId\",\"FieldValue\":\"148911\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("ProductionBLL", "GetWOResourcewiseUsageSummary", new[] { "-1", "-1", criteria }, TestDatabase.Login());

            Assert.Equal(new[] { "F-1 600 720", "F-148920 120 720" },
                Newtonsoft.Json.Linq.JArray.Parse(json).Select(o => o["ResourceCode"] + " " + o["TotalDuration"] + " " + o["FinalTotalDuration"]).OrderBy(r => r));
        }

        /// <summary>
        /// With a first argument of 3, the summary groups by resource type over March for item
        /// VALVE. LATHE has planned 10 + 5 = 15 and 90 + 60 = 150 minutes (2.5 hours) over 2 work
        /// orders, with Cost 100 = rate 50 × 2 and CostValue 750 = 50 × 15. DRILL has planned 10
        /// and 30 minutes (0.5 hours) over 1 work order, with 20 and 200. The totals are 3 work
        /// orders (1 + 2, so WO-148939 counts under both types), 180 minutes, 3 hours, 120 and 950.
        /// </summary>
        [Fact]
        public void GetWorkOrderPlanSummaryReportByResourceTypeSumsThePlannedTimeAndCostOfThePeriodsWorkOrders()
        {
            TestDatabase.Execute("DELETE FROM TINDENTRESOURCE WHERE INDENTRESOURCEID IN (148943, 148944, 148945)");
            TestDatabase.Execute("DELETE FROM TINDENTDETAIL WHERE INDENTDETAILID IN (148941, 148942)");
            TestDatabase.Execute("DELETE FROM TINDENT WHERE INDENTID IN (148939, 148940)");
            TestDatabase.Execute("DELETE FROM MRESOURCETYPECOST WHERE RESOURCETYPECOSTID IN (148937, 148938)");
            TestDatabase.Execute("DELETE FROM MRESOURCETYPE WHERE RESOURCETYPEID IN (148935, 148936)");
            TestDatabase.Execute("DELETE FROM TNESTINGPLAN WHERE NESTINGPLANID = 148934");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 148933");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 148932");
            TestDatabase.Execute("DELETE FROM MPROCESS WHERE PROCESSID = 148931");
            TestDatabase.Execute("DELETE FROM MWORKCENTER WHERE WORKCENTERID = 148930");
            TestDatabase.Execute("INSERT INTO MWORKCENTER (WORKCENTERID, WORKCENTERCODE, WORKCENTERNAME) VALUES (148930, 'MACH', 'Machining')");
            TestDatabase.Execute("INSERT INTO MPROCESS (PROCESSID, PROCESSCODE, PROCESSNAME) VALUES (148931, 'TURN', 'Turning')");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME, DEFAULTSKUID) VALUES (148932, 'VALVE', 'Valve', 148933)");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME, ITEMID) VALUES (148933, 'VALVE-2IN', 'Valve 2 inch', 148932)");
            TestDatabase.Execute("INSERT INTO TNESTINGPLAN (NESTINGPLANID, NESTINGPLANCODE, SHEETITEMID, SHEETSKUID) VALUES (148934, 'NP-148934', 148932, 148933)");
            TestDatabase.Execute("INSERT INTO MRESOURCETYPE (RESOURCETYPEID, RESOURCETYPECODE, RESOURCETYPENAME) VALUES (148935, 'LATHE', 'Lathes'), (148936, 'DRILL', 'Drills')");
            // Both rates are TYPE 0 and cover all of 2031: LATHE at 50 and DRILL at 20.
            TestDatabase.Execute("INSERT INTO MRESOURCETYPECOST (RESOURCETYPECOSTID, RESOURCETYPEID, TYPE, PERIODFROM, PERIODTO, COST) VALUES (148937, 148935, 0, '2031-01-01', '2031-12-31', 50), (148938, 148936, 0, '2031-01-01', '2031-12-31', 20)");
            TestDatabase.Execute("INSERT INTO TINDENT (INDENTID, INDENTNUMBER, INDENTDATE, OUID, WORKCENTERID, PROCESSID) VALUES (148939, 'WO-148939', '2031-03-05', 1, 148930, 148931), (148940, 'WO-148940', '2031-03-06', 1, 148930, 148931)");
            TestDatabase.Execute("INSERT INTO TINDENTDETAIL (INDENTDETAILID, INDENTID, SLNO, ITEMID, SKUID, NESTINGPLANID, PLANNEDQUANTITY) VALUES (148941, 148939, 1, 148932, 148933, 148934, 10), (148942, 148940, 1, 148932, 148933, 148934, 5)");
            // Work order 148939's line books LATHE 90 and DRILL 30. Work order 148940's line books
            // LATHE 60.
            TestDatabase.Execute("INSERT INTO TINDENTRESOURCE (INDENTRESOURCEID, INDENTDETAILID, SLNO, RESOURCETYPEID, PLANDURATION) VALUES (148943, 148941, 1, 148935, 90), (148944, 148941, 2, 148936, 30), (148945, 148942, 1, 148935, 60)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[" + March2031 + ",{\"FieldName\":\"ItemId\",\"FieldValue\":\"148932\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("ProductionBLL", "GetWorkOrderPlanSummaryReport", new[] { "3", "-1", "-1", criteria }, TestDatabase.Login());

            // DurationHrs is formatted with the invariant culture so that 0.5 and 2.5 always print
            // with a point.
            Assert.Equal(new[] { "DRILL 10 30 0.5 1 20 200 3 180 3 120 950", "LATHE 15 150 2.5 2 100 750 3 180 3 120 950" },
                Newtonsoft.Json.Linq.JArray.Parse(json).Select(o => o["Code"] + " " + o["PlannedQuantity"] + " " + o["Duration"] + " " + ((double)o["DurationHrs"]).ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + o["NoofWorkOrder"] + " " + o["Cost"] + " " + o["CostValue"] + " " + o["TotalNoofWorkOrder"] + " " + o["TotalDuration"] + " " + (double)o["TotalDurationHrs"] + " " + o["TotalCost"] + " " + o["TotalCostValue"]));
        }

        /// <summary>
        /// By item (a first argument of 0) for work centre 541001. WO-541009's line is BRACKET on
        /// its non-default SKU 541006 with no nesting plan, and it counts under BRACKET with 8.
        /// WO-541010's line has item -1 and nesting plan 541008, and it counts under the plan's
        /// sheet item PLATE with 3. Each item has one work order, two in total.
        /// </summary>
        [Fact]
        public void GetWorkOrderPlanSummaryReportByItemKeepsAWorkOrderOfANonDefaultSKUBesideANestingPlansSheet()
        {
            TestDatabase.Execute("DELETE FROM TINDENTDETAIL WHERE INDENTDETAILID IN (541011, 541012)");
            TestDatabase.Execute("DELETE FROM TINDENT WHERE INDENTID IN (541009, 541010)");
            TestDatabase.Execute("DELETE FROM TNESTINGPLAN WHERE NESTINGPLANID = 541008");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID IN (541005, 541006, 541007)");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID IN (541003, 541004)");
            TestDatabase.Execute("DELETE FROM MPROCESS WHERE PROCESSID = 541002");
            TestDatabase.Execute("DELETE FROM MWORKCENTER WHERE WORKCENTERID = 541001");
            TestDatabase.Execute("INSERT INTO MWORKCENTER (WORKCENTERID, WORKCENTERCODE, WORKCENTERNAME) VALUES (541001, 'PRESS', 'Pressing')");
            TestDatabase.Execute("INSERT INTO MPROCESS (PROCESSID, PROCESSCODE, PROCESSNAME) VALUES (541002, 'CUT', 'Cutting')");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME, DEFAULTSKUID) VALUES (541003, 'BRACKET', 'Bracket', 541005), (541004, 'PLATE', 'Steel plate', 541007)");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME, ITEMID) VALUES (541005, 'BRACKET-S', 'Bracket small', 541003), (541006, 'BRACKET-L', 'Bracket large', 541003), (541007, 'PLATE-2MM', 'Plate 2 mm', 541004)");
            TestDatabase.Execute("INSERT INTO TNESTINGPLAN (NESTINGPLANID, NESTINGPLANCODE, SHEETITEMID, SHEETSKUID) VALUES (541008, 'NP-541008', 541004, 541007)");
            TestDatabase.Execute("INSERT INTO TINDENT (INDENTID, INDENTNUMBER, INDENTDATE, OUID, WORKCENTERID, PROCESSID) VALUES (541009, 'WO-541009', '2031-03-05', 1, 541001, 541002), (541010, 'WO-541010', '2031-03-06', 1, 541001, 541002)");
            // The first line names item and SKU with NESTINGPLANID -1. The second names only the
            // nesting plan, with item and SKU -1.
            TestDatabase.Execute("INSERT INTO TINDENTDETAIL (INDENTDETAILID, INDENTID, SLNO, ITEMID, SKUID, NESTINGPLANID, PLANNEDQUANTITY) VALUES (541011, 541009, 1, 541003, 541006, -1, 8), (541012, 541010, 1, -1, -1, 541008, 3)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[" + March2031 + ",{\"FieldName\":\"WorkCenterId\",\"FieldValue\":\"541001\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("ProductionBLL", "GetWorkOrderPlanSummaryReport", new[] { "0", "-1", "-1", criteria }, TestDatabase.Login());

            // TotalNoofWorkOrder is 2 on both rows, the sum of each item's 1.
            Assert.Equal(new[] { "541003 BRACKET 8 1 2", "541004 PLATE 3 1 2" },
                Newtonsoft.Json.Linq.JArray.Parse(json).Select(o => o["Id"] + " " + o["Code"] + " " + o["PlannedQuantity"] + " " + o["NoofWorkOrder"] + " " + o["TotalNoofWorkOrder"]));
        }

        /// <summary>
        /// Calendar 148950's two days come back, each with the calendar's code and name. The night
        /// shift's day, on calendar 148951, stays out. The rows are sorted before comparing.
        /// </summary>
        [Fact]
        public void GetCalendarDetailGivesTheDaysOfTheCalendarWithItsCodeAndName()
        {
            TestDatabase.Execute("DELETE FROM MCALENDARDETAIL WHERE CALENDARDETAILID IN (148952, 148953, 148954)");
            TestDatabase.Execute("DELETE FROM MCALENDAR WHERE CALENDARID IN (148950, 148951)");
            TestDatabase.Execute("INSERT INTO MCALENDAR (CALENDARID, CALENDARCODE, CALENDARNAME) VALUES (148950, 'GEN', 'General shift'), (148951, 'NIGHT', 'Night shift')");
            TestDatabase.Execute("INSERT INTO MCALENDARDETAIL (CALENDARDETAILID, CALENDARID, SLNO, DETAILDATE, DETAILDAY, DETAILTYPE, PARTICULARS) VALUES (148952, 148950, 1, '2031-03-02', 'Sunday', 0, 'Weekly off'), (148953, 148950, 2, '2031-03-03', 'Monday', 1, 'Working day'), (148954, 148951, 1, '2031-03-03', 'Monday', 2, 'Half day')");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Calendar\",\"FieldValue\":\"148950\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("ProductionBLL", "GetCalendarDetail", new[] { "-1", "-1", criteria }, TestDatabase.Login());

            // CalendarDetailDate is read as a DateTime and compared by day only.
            Assert.Equal(new[] { "148952 GEN General shift 1 2031-03-02 Sunday 0 Weekly off", "148953 GEN General shift 2 2031-03-03 Monday 1 Working day" },
                Newtonsoft.Json.Linq.JArray.Parse(json).Select(o => o["CalendarDetailId"] + " " + o["CalendarCode"] + " " + o["CalendarName"] + " " + o["CalendarDetailSlNo"] + " " + o.Value<System.DateTime>("CalendarDetailDate").ToString("yyyy-MM-dd") + " " + o["CalendarDetailDay"] + " " + o["CalendarDetailType"] + " " + o["CalendarDetailParticulars"]).OrderBy(r => r));
        }

        /// <summary>
        /// For department 148960 in March, OP-A worked 960 minutes with 60 overtime. Personal 30
        /// and Official 45 are its timeslips of TYPE 1 and 0, and Networked 885 is 960 − 30 − 45.
        /// It booked 600, had a stoppage of 60 and a task of 90, so NetBooked 630 is 600 − 60 + 90.
        /// BookingPer 77.97 is 690 / 885, 690 being 600 + 90. The clock strings are 885 and 630
        /// minutes. The totals are 1200 = 960 + 240, 1125 = 885 + 240, and 630. OP-C gets no row.
        /// </summary>
        [Fact]
        public void GetAttendanceVSBookingReportGivesEachEmployeesAttendanceAgainstTheTimeBookedWithTheirTotals()
        {
            TestDatabase.Execute("DELETE FROM TACTIONDETAIL WHERE TACTIONDETAILID = 148977");
            TestDatabase.Execute("DELETE FROM TTIMESLIP WHERE TIMESLIPID IN (148969, 148970)");
            TestDatabase.Execute("DELETE FROM TOVERTIMEDETAIL WHERE OVERTIMEDETAILID = 148968");
            TestDatabase.Execute("DELETE FROM TOVERTIME WHERE OVERTIMEID = 148967");
            TestDatabase.Execute("DELETE FROM TDAILYATTENDANCE WHERE DAILYATTENDANCEID IN (148964, 148965, 148966)");
            TestDatabase.Execute("DELETE FROM MEMPLOYEE WHERE EMPLOYEEID IN (148961, 148962, 148963)");
            TestDatabase.Execute("DELETE FROM MDEPARTMENT WHERE DEPARTMENTID = 148960");
            TestDatabase.Execute("INSERT INTO MDEPARTMENT (DEPARTMENTID, DEPARTMENTCODE, DEPARTMENTNAME, ISPRODUCTION) VALUES (148960, 'PROD', 'Production', 1)");
            TestDatabase.Execute("INSERT INTO MEMPLOYEE (EMPLOYEEID, EMPLOYEECODE, EMPLOYEENAME, DEPARTMENTID, STATUS, ISDAILYREPORT) VALUES (148961, 'OP-A', 'Operator A', 148960, 1, 0), (148962, 'OP-B', 'Operator B', 148960, 1, 0), (148963, 'OP-C', 'Daily worker', 148960, 1, 1)");
            // OP-A has two days of 480 minutes, with 60 extra on the first. OP-B has one day of
            // 240. OP-C has no attendance.
            TestDatabase.Execute("INSERT INTO TDAILYATTENDANCE (DAILYATTENDANCEID, EMPLOYEEID, DEPARTMENTID, ATTENDANCEDATE, WORKEDHOURS, EXTRAHOURS) VALUES (148964, 148961, 148960, '2031-03-05', 480, 60), (148965, 148961, 148960, '2031-03-06', 480, 0), (148966, 148962, 148960, '2031-03-05', 240, 0)");
            TestDatabase.Execute("INSERT INTO TOVERTIME (OVERTIMEID, OUID, FORTHEDATE) VALUES (148967, 1, '2031-03-05')");
            TestDatabase.Execute("INSERT INTO TOVERTIMEDETAIL (OVERTIMEDETAILID, OVERTIMEID, EMPLOYEEID, DURATION) VALUES (148968, 148967, 148961, 60)");
            // Both timeslips belong to OP-A: 30 minutes of TYPE 1 with STATUS 1, and 45 of TYPE 0
            // with STATUS 0.
            TestDatabase.Execute("INSERT INTO TTIMESLIP (TIMESLIPID, OUID, EMPLOYEEID, ATTENDANCEDATE, TYPE, DURATION, STATUS) VALUES (148969, 1, 148961, '2031-03-05', 1, 30, 1), (148970, 1, 148961, '2031-03-06', 0, 45, 0)");
            // The 90-minute action detail is the TaskBooked figure, by ATTENDEDBYEMPLOYEEID.
            TestDatabase.Execute("INSERT INTO TACTIONDETAIL (TACTIONDETAILID, ATTENDEDBYEMPLOYEEID, PERIODFROM, PERIODTO, DURATION) VALUES (148977, 148961, '2031-03-06', '2031-03-06', 90)");
            TestDatabase.Execute("INSERT INTO TPRODUCTION (PRODUCTIONID, PRODUCTIONNUMBER, PRODUCTIONDATE, OUID) VALUES (148971, 'PR-148971', '2031-03-05', 1)");
            TestDatabase.Execute("INSERT INTO TPRODUCTIONDETAIL (PRODUCTIONDETAILID, PRODUCTIONID, SLNO) VALUES (148972, 148971, 1)");
            TestDatabase.Execute("INSERT INTO TPRODUCTIONPROCESS (PRODUCTIONPROCESSID, PRODUCTIONDETAILID, SLNO) VALUES (148973, 148972, 1)");
            TestDatabase.Execute("INSERT INTO TPRODUCTIONOPERATION (PRODUCTIONOPERATIONID, PRODUCTIONPROCESSID, SLNO) VALUES (148974, 148973, 1)");
            // The resource booking of 600 names OP-A as EMPLOYEEID. The stoppage of 60 below hangs
            // off it.
            TestDatabase.Execute("INSERT INTO TPRODUCTIONRESOURCE (PRODUCTIONRESOURCEID, PRODUCTIONID, PRODUCTIONDETAILID, PRODUCTIONPROCESSID, PRODUCTIONOPERATIONID, SLNO, EMPLOYEEID, DURATION) VALUES (148975, 148971, 148972, 148973, 148974, 1, 148961, 600)");
            TestDatabase.Execute("INSERT INTO TPRODUCTIONSTOPPAGE (PRODUCTIONSTOPPAGEID, PRODUCTIONID, PRODUCTIONDETAILID, PRODUCTIONRESOURCEID, SLNO, STOPPAGEDURATION) VALUES (148976, 148971, 148972, 148975, 1, 60)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[" + March2031 + ",{\"FieldName\":\"DepartmentId\",\"FieldValue\":\"148960\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("ProductionBLL", "GetAttendanceVSBookingReport", new[] { "-1", "-1", criteria }, TestDatabase.Login());

            // OP-B's booked and task figures are all 0, so its BookingPer is 0, and its 240
            // minutes show as 04:00.
            Assert.Equal(new[] { "OP-A PROD 960 60 30 45 885 600 60 90 630 77.97 14:45 10:30 1200 1125 630", "OP-B PROD 240 0 0 0 240 0 0 0 0 0 04:00 00:00 1200 1125 630" },
                Newtonsoft.Json.Linq.JArray.Parse(json).Select(o => o["EmployeeCode"] + " " + o["DepartmentCode"] + " " + o["WorkedHours"] + " " + o["OtHours"] + " " + o["Personal"] + " " + o["Official"] + " " + o["Networked"] + " " + o["Booked"] + " " + o["StoppageDuration"] + " " + o["TaskBooked"] + " " + o["NetBooked"] + " " + ((double)o["BookingPer"]).ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + o["CallNetworked"] + " " + o["CallNetBooked"] + " " + o["TotalWorkedHours"] + " " + o["TotalNetworked"] + " " + o["TotalNetBooked"]));
        }

        /// <summary>
        /// Welding set 148983 (welders) booked 300 minutes on an order and 120 on none in March 2031, with a
        /// stoppage of 30 and a welder's overtime of 60, against its work centres' calendar.
        /// </summary>
        private static void WriteTheWeldersBookedTime()
        {
            // Deletes run from overtime and period rows through the calendar and people to the
            // resource type.
            TestDatabase.Execute("DELETE FROM TOVERTIMEDETAIL WHERE OVERTIMEDETAILID = 148638");
            TestDatabase.Execute("DELETE FROM TOVERTIME WHERE OVERTIMEID = 148637");
            TestDatabase.Execute("DELETE FROM MGBPERIODDETAIL WHERE GBPERIODDETAILID = 148993");
            TestDatabase.Execute("DELETE FROM MGBPERIOD WHERE GBPERIODID = 148992");
            TestDatabase.Execute("DELETE FROM MCALENDARDETAIL WHERE CALENDARDETAILID IN (148990, 148991)");
            TestDatabase.Execute("DELETE FROM MCALENDAR WHERE CALENDARID = 148989");
            TestDatabase.Execute("DELETE FROM MEMPLOYEE WHERE EMPLOYEEID = 148988");
            TestDatabase.Execute("DELETE FROM MSHIFT WHERE SHIFTID = 148987");
            TestDatabase.Execute("DELETE FROM MGCM WHERE GCMID = 148986");
            TestDatabase.Execute("DELETE FROM MMACHINE WHERE MACHINEID = 148985");
            TestDatabase.Execute("DELETE FROM MMACHINETYPE WHERE MACHINETYPEID = 148984");
            TestDatabase.Execute("DELETE FROM MRESOURCE WHERE RESOURCEID = 148983");
            TestDatabase.Execute("DELETE FROM MWORKCENTER WHERE WORKCENTERID IN (148981, 148982)");
            TestDatabase.Execute("DELETE FROM MRESOURCETYPE WHERE RESOURCETYPEID = 148980");
            TestDatabase.Execute("INSERT INTO MRESOURCETYPE (RESOURCETYPEID, RESOURCETYPECODE, RESOURCETYPENAME) VALUES (148980, 'WELDER', 'Welders')");
            // FAB has 480 working minutes and MACH has 420.
            TestDatabase.Execute("INSERT INTO MWORKCENTER (WORKCENTERID, WORKCENTERCODE, WORKCENTERNAME, WORKINGMINUTES) VALUES (148981, 'FAB', 'Fabrication', 480), (148982, 'MACH', 'Machining', 420)");
            // The resource belongs to FAB, and the machine below belongs to MACH.
            TestDatabase.Execute("INSERT INTO MRESOURCE (RESOURCEID, RESOURCECODE, RESOURCENAME, RESOURCETYPEID, WORKCENTERID) VALUES (148983, 'W-1', 'Welding set 1', 148980, 148981)");
            TestDatabase.Execute("INSERT INTO MMACHINETYPE (MACHINETYPEID, MACHINETYPECODE, MACHINETYPENAME) VALUES (148984, 'WM', 'Welding machines')");
            TestDatabase.Execute("INSERT INTO MMACHINE (MACHINEID, MACHINECODE, MACHINENAME, MACHINETYPEID, WORKCENTERID) VALUES (148985, 'M-1', 'Welding machine', 148984, 148982)");
            TestDatabase.Execute("INSERT INTO MGCM (GCMID, GCMCODE, GCMNAME) VALUES (148986, 'SKILLED', 'Skilled')");
            TestDatabase.Execute("INSERT INTO MSHIFT (SHIFTID, SHIFTCODE, SHIFTDESCRIPTION) VALUES (148987, 'GEN', 'General')");
            TestDatabase.Execute("INSERT INTO MEMPLOYEE (EMPLOYEEID, EMPLOYEECODE, EMPLOYEENAME, WORKTYPEID, SHIFTID) VALUES (148988, 'W-OP', 'Welder', 148986, 148987)");
            TestDatabase.Execute("INSERT INTO MCALENDAR (CALENDARID, CALENDARCODE, CALENDARNAME) VALUES (148989, 'FAB', 'Fabrication calendar')");
            // The calendar has 12 March with DETAILTYPE 1 and 13 March with DETAILTYPE 2, the two
            // production dates.
            TestDatabase.Execute("INSERT INTO MCALENDARDETAIL (CALENDARDETAILID, CALENDARID, SLNO, DETAILDATE, DETAILTYPE) VALUES (148990, 148989, 1, '2031-03-12', 1), (148991, 148989, 2, '2031-03-13', 2)");
            TestDatabase.Execute("INSERT INTO MGBPERIOD (GBPERIODID, GBPERIODFROMDATE, GBPERIODTODATE, PERIODTYPE) VALUES (148992, '2031-01-01', '2031-12-31', 3)");
            TestDatabase.Execute("INSERT INTO MGBPERIODDETAIL (GBPERIODDETAILID, GBPERIODID, SUBPERIODNAME, SUBPERIODFROMDATE, SUBPERIODTODATE) VALUES (148993, 148992, 'Mar-31', '2031-03-01', '2031-03-31')");
            TestDatabase.Execute("INSERT INTO TOVERTIME (OVERTIMEID, OUID, FORTHEDATE) VALUES (148637, 1, '2031-03-12')");
            TestDatabase.Execute("INSERT INTO TOVERTIMEDETAIL (OVERTIMEDETAILID, OVERTIMEID, EMPLOYEEID, DURATION) VALUES (148638, 148637, 148988, 60)");
            TestDatabase.Execute("INSERT INTO TPRODUCTION (PRODUCTIONID, PRODUCTIONNUMBER, PRODUCTIONDATE, OUID) VALUES (148994, 'PR-148994', '2031-03-12', 1), (148997, 'PR-148997', '2031-03-13', 1)");
            // The first line carries ALLOCATIONID 148996 and the second carries -1. The report
            // splits the booked time into Project and Others on that field.
            TestDatabase.Execute("INSERT INTO TPRODUCTIONDETAIL (PRODUCTIONDETAILID, PRODUCTIONID, SLNO, ALLOCATIONID) VALUES (148995, 148994, 1, 148996), (148998, 148997, 1, -1)");
            TestDatabase.Execute("INSERT INTO TPRODUCTIONPROCESS (PRODUCTIONPROCESSID, PRODUCTIONDETAILID, SLNO) VALUES (148630, 148995, 1), (148631, 148998, 1)");
            TestDatabase.Execute("INSERT INTO TPRODUCTIONOPERATION (PRODUCTIONOPERATIONID, PRODUCTIONPROCESSID, SLNO) VALUES (148632, 148630, 1), (148633, 148631, 1)");
            // Both bookings name the same resource, type, machine and employee, with 300 and 120
            // minutes.
            TestDatabase.Execute("INSERT INTO TPRODUCTIONRESOURCE (PRODUCTIONRESOURCEID, PRODUCTIONID, PRODUCTIONDETAILID, PRODUCTIONPROCESSID, PRODUCTIONOPERATIONID, SLNO, RESOURCEID, RESOURCETYPEID, MACHINEID, EMPLOYEEID, DURATION) VALUES (148634, 148994, 148995, 148630, 148632, 1, 148983, 148980, 148985, 148988, 300), (148635, 148997, 148998, 148631, 148633, 1, 148983, 148980, 148985, 148988, 120)");
            TestDatabase.Execute("INSERT INTO TPRODUCTIONSTOPPAGE (PRODUCTIONSTOPPAGEID, PRODUCTIONID, PRODUCTIONDETAILID, PRODUCTIONRESOURCEID, SLNO, STOPPAGEDURATION) VALUES (148636, 148994, 148995, 148634, 1, 30)");
        }

        /// <summary>
        /// By resource type and sub-period (leading 0, 0, and period type 3), WELDER in Mar-31 has
        /// Project 300, the booking on an allocated line, and Others 120, the booking with
        /// ALLOCATIONID -1. WorkMinutes 720 shows as 12:00. OTminutes 60 is the welder's overtime
        /// of 12 March, and the stoppage of 30 is the one on the 300-minute booking.
        /// UtilizationWord 04:30 stands for 270 minutes.
        /// </summary>
        [Fact]
        public void GetResourceTypeUtilizationReportGivesEachResourceTypesBookedTimeAgainstItsWorkingAndOvertimeMinutesBySubPeriod()
        {
            WriteTheWeldersBookedTime();
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"PeriodId\",\"FieldValue\":\"148992\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"ResourceTypeId\",\"FieldValue\":\"148980\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("ProductionBLL", "GetResourceTypeUtilizationReport", new[] { "0", "0", "-1", "-1", "3", criteria }, TestDatabase.Login());

            // ResourceTypeId comes back as a number and is printed as it stands.
            Assert.Equal(new[] { "Mar-31 148980 WELDER 300 120 720 60 30 12:00 04:30" },
                Newtonsoft.Json.Linq.JArray.Parse(json).Select(o => o["SubPeriodName"] + " " + o["ResourceTypeId"] + " " + o["ResourceTypeCode"] + " " + o["Project"] + " " + o["Others"] + " " + o["WorkMinutes"] + " " + o["OTminutes"] + " " + o["StoppageDuration"] + " " + o["WorkMinutesWord"] + " " + o["UtilizationWord"]));
        }

        /// <summary>
        /// Leading arguments 1 and 1 give one row per resource. W-1, the type's only resource,
        /// carries the same figures as the type row.
        /// </summary>
        [Fact]
        public void GetResourceTypeUtilizationReportByResourceAndSubPeriodGivesEachResourcesBookedTime()
        {
            WriteTheWeldersBookedTime();
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"PeriodId\",\"FieldValue\":\"148992\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"ResourceTypeId\",\"FieldValue\":\"148980\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("ProductionBLL", "GetResourceTypeUtilizationReport", new[] { "1", "1", "-1", "-1", "3", criteria }, TestDatabase.Login());

            // Only the resource code and the minute figures are compared. There is no sub-period
            // name in this check.
            Assert.Equal(new[] { "W-1 300 120 720 60 30 04:30" },
                Newtonsoft.Json.Linq.JArray.Parse(json).Select(o => o["ResourceCode"] + " " + o["Project"] + " " + o["Others"] + " " + o["WorkMinutes"] + " " + o["OTminutes"] + " " + o["StoppageDuration"] + " " + o["UtilizationWord"]));
        }

        /// <summary>
        /// Machine 926005 of work centre 926001 (480 minutes a day) worked two calendar days: on the
        /// first, production 926010 made 10 (9 good, 1 rejected) in 400 minutes with a productive
        /// stoppage of 40, its work-order line standing at 30 minutes a unit; the second had 60 minutes
        /// of planned idle time and no production.
        /// </summary>
        [Fact]
        public void GetOEEReportByMachineSumsEachMachinesDaysOfThePeriod()
        {
            // Each fixed id is deleted first. Calendar 926002 gets detail rows but no MCALENDAR
            // row.
            TestDatabase.Execute("DELETE FROM TRESOURCEPLAN WHERE RESOURCEPLANID = 926030");
            TestDatabase.Execute("DELETE FROM TINDENTRESOURCE WHERE INDENTRESOURCEID = 926021");
            TestDatabase.Execute("DELETE FROM MBILLOFRESOURCE WHERE BILLOFRESOURCEID = 926022");
            TestDatabase.Execute("DELETE FROM MREASON WHERE REASONID = 926014");
            TestDatabase.Execute("DELETE FROM MMACHINE WHERE MACHINEID = 926005");
            TestDatabase.Execute("DELETE FROM MCALENDARDETAIL WHERE CALENDARDETAILID IN (926003, 926004)");
            TestDatabase.Execute("DELETE FROM MWORKCENTER WHERE WORKCENTERID = 926001");
            // The work centre's CALENDARID 926002 is what ties it to the two calendar days below.
            TestDatabase.Execute("INSERT INTO MWORKCENTER (WORKCENTERID, WORKCENTERCODE, WORKCENTERNAME, WORKINGMINUTES, OUID, CALENDARID) VALUES (926001, 'PRESS', 'Press shop', 480, 1, 926002)");
            TestDatabase.Execute("INSERT INTO MCALENDARDETAIL (CALENDARDETAILID, CALENDARID, SLNO, DETAILDATE, DETAILTYPE) VALUES (926003, 926002, 1, '2032-06-01', 1), (926004, 926002, 2, '2032-06-02', 1)");
            TestDatabase.Execute("INSERT INTO MMACHINE (MACHINEID, MACHINECODE, MACHINENAME, WORKCENTERID) VALUES (926005, 'PR-1', 'Press one', 926001)");
            TestDatabase.Execute("INSERT INTO MREASON (REASONID, REASONCODE, ISPRODUCTIVE) VALUES (926014, 'TOOL', 1)");
            TestDatabase.Execute("INSERT INTO MBILLOFRESOURCE (BILLOFRESOURCEID, RESOURCETYPEID, TIMEREQUIRED) VALUES (926022, 926023, 30)");
            TestDatabase.Execute("INSERT INTO TINDENTRESOURCE (INDENTRESOURCEID, INDENTDETAILID, SLNO, BILLOFRESOURCEID, RESOURCETYPEID) VALUES (926021, 926020, 1, 926022, 926023)");
            // A resource plan row of 60 minutes with PLANNATURE 1 on 2 June, the day with no
            // production.
            TestDatabase.Execute("INSERT INTO TRESOURCEPLAN (RESOURCEPLANID, OUID, MACHINEID, STARTDATE, MINUTES, PLANNATURE) VALUES (926030, 1, 926005, '2032-06-02', 60, 1)");
            TestDatabase.Execute("INSERT INTO TPRODUCTION (PRODUCTIONID, PRODUCTIONNUMBER, PRODUCTIONDATE, OUID) VALUES (926010, 'PR-926010', '2032-06-01', 1)");
            TestDatabase.Execute("INSERT INTO TPRODUCTIONDETAIL (PRODUCTIONDETAILID, PRODUCTIONID, SLNO, INDENTDETAILID, QUANTITY, PRODUCTIONQUANTITY, GOODQUANTITY, REJECTEDQUANTITY) VALUES (926011, 926010, 1, 926020, 10, 10, 9, 1)");
            TestDatabase.Execute("INSERT INTO TPRODUCTIONRESOURCE (PRODUCTIONRESOURCEID, PRODUCTIONID, PRODUCTIONDETAILID, SLNO, RESOURCEID, MACHINEID, EMPLOYEEID, DURATION) VALUES (926012, 926010, 926011, 1, -1, 926005, -1, 400)");
            // The stoppage's reason 926014 has ISPRODUCTIVE 1, and the stoppage hangs off resource
            // row 926012.
            TestDatabase.Execute("INSERT INTO TPRODUCTIONSTOPPAGE (PRODUCTIONSTOPPAGEID, PRODUCTIONID, PRODUCTIONDETAILID, PRODUCTIONRESOURCEID, SLNO, STOPPAGEREASONID, STOPPAGEDURATION) VALUES (926013, 926010, 926011, 926012, 1, 926014, 40)");
            // The bounds are midnight UTC on 1 and 2 June 2032, in Unix milliseconds, the form
            // that every period filter in this file uses.
            long from = new System.DateTimeOffset(2032, 6, 1, 0, 0, 0, System.TimeSpan.Zero).ToUnixTimeMilliseconds();
            long to = new System.DateTimeOffset(2032, 6, 2, 0, 0, 0, System.TimeSpan.Zero).ToUnixTimeMilliseconds();
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"PeriodFromDate\",\"FieldValue\":\"" + from + "\",\"OperationType\":\"GreaterThanOrEqual\"},"
                + "{\"FieldName\":\"PeriodToDate\",\"FieldValue\":\"" + to + "\",\"OperationType\":\"LessThanOrEqual\"},{\"FieldName\":\"MachineId\",\"FieldValue\":\"926005\",\"OperationType\":\"EqualTo\"},"
                + "{\"FieldName\":\"ReportType\",\"FieldValue\":\"1\",\"OperationType\":\"EqualTo\"}]}]}";

            // The answer maps onto OEEReportDTO, whose EquipemntCode holds the machine code PR-1.
            string json = (string)Program.Run("ProductionBLL", "GetOEEReport", new[] { "0", "10", criteria }, TestDatabase.Login());

            // RunTime 360 equals 400 minutes less the 40 of stoppage. StandardDuration 300 is 10
            // made × 30 minutes. Performance 300 / 360 rounds to 83.33, and Quality 90 is 9 good
            // out of 10.
            Assert.Equal(new[] { "PR-1 PRESS 1020 360 75 10 9 1 300 83.33 90 62.5" }, JsonConvert.DeserializeObject<List<OEEReportDTO>>(json).Select(r => string.Join(" ", r.EquipemntCode, r.WorkCenterCode,
                (double)r.PlannedProductionTime, r.RunTime, (double)r.Availability, (double)r.ProductionQuantity, (double)r.GoodQuantity, (double)r.RejectedQuantity, (double)r.StandardDuration,
                (double)System.Math.Round(r.Performance, 2), (double)r.Quality, (double)r.OEE)));
        }

        /// <summary>
        /// A cutting production (14754, PR-9) of work order 14742 that cut 3 panels and 2 frames,
        /// each routed through one step that asks for batches: panels numbered by lot type 14748
        /// (CT, 8 wide, from 57), frames, a unique-batch item, by lot type 14757 (FR, 5 wide, from 7).
        /// </summary>
        [Fact]
        public void GenerateLotInCuttingProductionGivesEachPanelALotAndTheFramesOneLot()
        {
            // The lots' own ids are not fixed here, so lot details of production 14754 and every
            // lot of the two lot types are removed instead.
            TestDatabase.Execute("DELETE FROM TLOTDETAIL WHERE OBJECTHEADERTYPEID = -1399999705 AND OBJECTHEADERID = 14754");
            TestDatabase.Execute("DELETE FROM TLOT WHERE LOTTYPEID IN (14748, 14757)");
            TestDatabase.Execute("DELETE FROM MLOTTYPE WHERE LOTTYPEID IN (14748, 14757)");
            TestDatabase.Execute("DELETE FROM MROUTINGVERSIONDETAIL WHERE ROUTINGDETAILID IN (14747, 14753)");
            TestDatabase.Execute("DELETE FROM MROUTINGVERSION WHERE ROUTINGVERSIONID IN (14746, 14752)");
            TestDatabase.Execute("DELETE FROM MROUTING WHERE ROUTINGID IN (14744, 14751)");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID IN (14745, 14750)");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID IN (14743, 14749)");
            TestDatabase.Execute("DELETE FROM TINDENT WHERE INDENTID = 14742");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 14741");
            // The cutting type 14741 is the first argument passed to the method below.
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONCLASSID, OUID, PERIODID, ISBATCHCREATIONPOSSIBLE) VALUES (14741, 'CUT', -1, 1, 1, 0)");
            TestDatabase.Execute("INSERT INTO TINDENT (INDENTID, INDENTNUMBER) VALUES (14742, 'WO-14742')");
            // PANEL has ISUNIQUEBATCH 0 and FRAME has 1. Both have ISBATCHSTOCK 0, and each names
            // its routing.
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME, ISBATCHSTOCK, ISUNIQUEBATCH, ROUTINGID) VALUES (14743, 'PANEL', 'Side panel', 0, 0, 14744), (14749, 'FRAME', 'Frame', 0, 1, 14751)");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME, ITEMID) VALUES (14745, 'PANEL-S', 'Panel', 14743), (14750, 'FRAME-S', 'Frame', 14749)");
            TestDatabase.Execute("INSERT INTO MROUTING (ROUTINGID, ROUTINGCODE, ITEMID) VALUES (14744, 'R-PANEL', 14743), (14751, 'R-FRAME', 14749)");
            TestDatabase.Execute("INSERT INTO MROUTINGVERSION (ROUTINGVERSIONID, ROUTINGID, VERSION, FROMDATE, TODATE) VALUES (14746, 14744, 1, '2026-01-01', '9999-12-31'), (14752, 14751, 1, '2026-01-01', '9999-12-31')");
            // Each single-step routing names the output item and SKU, BATCHTYPE 1, and the lot
            // type that numbers its lots.
            TestDatabase.Execute("INSERT INTO MROUTINGVERSIONDETAIL (ROUTINGDETAILID, ROUTINGVERSIONID, SLNO, OUTPUTITEMID, OUTPUTSKUID, BATCHTYPE, LOTTYPEID) VALUES (14747, 14746, 1, 14743, 14745, 1, 14748), (14753, 14752, 1, 14749, 14750, 1, 14757)");
            // LOTNUMBERSIZE is the full width, prefix included. CT plus 57 padded to 8 gives
            // CT000057, and FR plus 7 padded to 5 gives FR007. FROMNUMBER is stored as text.
            TestDatabase.Execute("INSERT INTO MLOTTYPE (LOTTYPEID, LOTTYPENAME, LOTNUMBERINGTYPE, PREFIX, SUFFIX, LOTNUMBERSIZE, FROMNUMBER) VALUES (14748, 'Cut panels', 0, 'CT', '', 8, '57'), (14757, 'Frames', 0, 'FR', '', 5, '7')");
            TestDatabase.Execute("INSERT INTO TPRODUCTION (PRODUCTIONID, BIZTRANSACTIONTYPEID, OUID, PERIODID, PRODUCTIONDATE, PRODUCTIONNUMBER) VALUES (14754, 14741, 1, 1, '2026-05-01', 'PR-9')");
            TestDatabase.Execute("INSERT INTO TPRODUCTIONDETAIL (PRODUCTIONDETAILID, PRODUCTIONID, SLNO, ITEMID, SKUID, QUANTITY, GOODQUANTITY) VALUES (14755, 14754, 1, 14743, 14745, 3, 3), (14756, 14754, 2, 14749, 14750, 2, 2)");

            try
            {
                // The arguments are the transaction type, the work order, the production id and
                // its number. The return value is not checked, only the rows written.
                Program.Run("ProductionBLL", "GenerateLotInCuttingProduction", new[] { "14741", "14742", "14754", "PR-9" }, TestDatabase.Login());

                // PANEL's 3 each get a lot of quantity 1, numbered on from 57. FRAME's 2 share one
                // lot of quantity 2. Every lot detail points at its production line as OBJECTID
                // and carries the number PR-9 as STOCKLEDGERNUMBER.
                Assert.Equal(new[] { "CT000057 14743 14745 14755 1", "CT000058 14743 14745 14755 1", "CT000059 14743 14745 14755 1", "FR007 14749 14750 14756 2" },
                    TestDatabase.Rows("SELECT l.LOTNUMBER, l.ITEMID, l.SKUID, d.OBJECTID, d.QUANTITY FROM TLOT l JOIN TLOTDETAIL d ON d.LOTID = l.LOTID WHERE d.OBJECTHEADERTYPEID = -1399999705 AND d.OBJECTHEADERID = 14754 AND d.STOCKLEDGERNUMBER = 'PR-9' ORDER BY l.LOTNUMBER"));
                // Each lot type's FROMNUMBER moves past the numbers used: 57 + 3 = 60 and 7 + 1 =
                // 8.
                Assert.Equal(new[] { "14748 60", "14757 8" }, TestDatabase.Rows("SELECT LOTTYPEID, FROMNUMBER FROM MLOTTYPE WHERE LOTTYPEID IN (14748, 14757) ORDER BY LOTTYPEID"));
            }
            finally
            {
                // The lots take their ids from the LOT auto-number; other classes' lot reports read every lot line.
                TestDatabase.Execute("DELETE FROM TLOTDETAIL WHERE OBJECTHEADERTYPEID = -1399999705 AND OBJECTHEADERID = 14754");
                TestDatabase.Execute("DELETE FROM TLOT WHERE LOTTYPEID IN (14748, 14757)");
            }
        }

        /// <summary>
        /// Type 0 gives the detail view: each production-receipt line beside every issue and return
        /// document that refers to its document through REFERENCEDOCUMENTID. PRD/96 pairs with
        /// ISS/97 and with RET/98. The return shows with a negative quantity and value, −10 and
        /// −30.
        /// </summary>
        [Fact]
        public void GetCostOfItemForTheDayReportSetsEachProductionLineAgainstTheIssuesAndReturnsOfItsDocument()
        {
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTID IN (14796, 14797, 14798)");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID IN (14796, 14797, 14798)");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID IN (14793, 14794, 14795)");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID IN (14791, 14792)");
            TestDatabase.Execute("DELETE FROM MUOM WHERE UOMID = 14790");
            TestDatabase.Execute("INSERT INTO MUOM (UOMID, UOMCODE, UOMNAME) VALUES (14790, 'NOS', 'Numbers')");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (14791, 'SHIRT', 'Shirt'), (14792, 'CLOTH', 'Cloth')");
            // A production receipt, an issue to it and a return from it.
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES "
                + "(14793, 'PRD', -1799999908, 1, 1), (14794, 'ISS', -1799999917, 1, 1), (14795, 'RET', -1799999916, 1, 1)");
            // The issue and the return name 14796 as REFERENCEDOCUMENTID, while the receipt itself
            // carries -1.
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, DOCUMENTNUMBER, DOCUMENTDATE, BIZTRANSACTIONTYPEID, REFERENCEDOCUMENTID) VALUES "
                + "(14796, 'PRD/96', '2026-05-02', 14793, -1), (14797, 'ISS/97', '2026-05-01', 14794, 14796), (14798, 'RET/98', '2026-05-02', 14795, 14796)");
            // ITEMPOSTEDCOST 3 is the cloth's unit cost on both the issue and the return. The
            // receipt line's is 0.
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, SLNO, ITEMID, ACTUALQUANTITY, TRANSACTIONQUANTITY, TRANSACTIONUOMID, ITEMPOSTEDCOST) VALUES "
                + "(147961, 14796, 1, 14791, 50, 50, 14790, 0), (147971, 14797, 1, 14792, 40, 40, 14790, 3), (147981, 14798, 1, 14792, 10, 10, 14790, 3)");
            // No item filter is given, so the rows of other documents in the database may come
            // back as well.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Type\",\"FieldValue\":\"0\",\"OperationType\":\"EqualTo\"}]}]}";

            // Rows of other documents are dropped by number before the comparison below.
            string json = (string)Program.Run("ProductionBLL", "GetCostOfItemForTheDayReport", new[] { "0", "100", criteria }, TestDatabase.Login());

            // 40 issued at 3 less 10 returned at 3: 90 for the 50 shirts, 1.80 each.
            Assert.Equal(new[] { "PRD/96 SHIRT 50 90 1.8 ISS/97 CLOTH 40 120", "PRD/96 SHIRT 50 90 1.8 RET/98 CLOTH -10 -30" },
                Newtonsoft.Json.Linq.JArray.Parse(json).Where(r => (string)r["DocumentNumber"] == "PRD/96")
                    .Select(r => r["DocumentNumber"] + " " + r["ItemCode"] + " " + (double)r["ActualQuantity"] + " " + (double)r["TotalIssueValue"] + " " + (double)r["TotalMaterialCost"]
                        + " " + r["IssueDocumentNumber"] + " " + r["IssueItemCode"] + " " + (double)r["IssueQuantity"] + " " + (double)r["IssueValue"]).OrderBy(r => r));
        }

        /// <summary>
        /// Operator TB7-A (department 149700) worked 480 minutes on the last day of March 2031 and
        /// closed a task of 360 minutes there at 15:00.
        /// </summary>
        [Fact]
        public void GetAttendanceVSBookingReportCountsATaskEndingDuringTheLastDayOfThePeriod()
        {
            // Deletes run from the action detail and attendance up to the department.
            TestDatabase.Execute("DELETE FROM TACTIONDETAIL WHERE TACTIONDETAILID = 149703");
            TestDatabase.Execute("DELETE FROM TDAILYATTENDANCE WHERE DAILYATTENDANCEID = 149702");
            TestDatabase.Execute("DELETE FROM MEMPLOYEE WHERE EMPLOYEEID = 149701");
            TestDatabase.Execute("DELETE FROM MDEPARTMENT WHERE DEPARTMENTID = 149700");
            TestDatabase.Execute("INSERT INTO MDEPARTMENT (DEPARTMENTID, DEPARTMENTCODE, DEPARTMENTNAME, ISPRODUCTION) VALUES (149700, 'ASM7', 'Assembly', 1)");
            TestDatabase.Execute("INSERT INTO MEMPLOYEE (EMPLOYEEID, EMPLOYEECODE, EMPLOYEENAME, DEPARTMENTID, STATUS, ISDAILYREPORT) VALUES (149701, 'TB7-A', 'Fitter A', 149700, 1, 0)");
            TestDatabase.Execute("INSERT INTO TDAILYATTENDANCE (DAILYATTENDANCEID, EMPLOYEEID, DEPARTMENTID, ATTENDANCEDATE, WORKEDHOURS, EXTRAHOURS) VALUES (149702, 149701, 149700, '2031-03-31', 480, 0)");
            // The task runs from 09:00 to 15:00 on 31 March, so its end carries a time later than
            // midnight on the period's last day.
            TestDatabase.Execute("INSERT INTO TACTIONDETAIL (TACTIONDETAILID, ATTENDEDBYEMPLOYEEID, PERIODFROM, PERIODTO, DURATION) VALUES (149703, 149701, '2031-03-31 09:00', '2031-03-31 15:00', 360)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[" + March2031 + ",{\"FieldName\":\"DepartmentId\",\"FieldValue\":\"149700\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("ProductionBLL", "GetAttendanceVSBookingReport", new[] { "-1", "-1", criteria }, TestDatabase.Login());

            // TaskBooked, NetBooked and TotalTaskBooked are all 360, and BookingPer 75 is 360 /
            // 480.
            Assert.Equal(new[] { "TB7-A 480 360 360 75 360" },
                Newtonsoft.Json.Linq.JArray.Parse(json).Select(o => o["EmployeeCode"] + " " + o["WorkedHours"] + " " + o["TaskBooked"] + " " + o["NetBooked"] + " " + ((double)o["BookingPer"]).ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + o["TotalTaskBooked"]));
        }

        /// <summary>
        /// Operator TB7-B (department 149705) worked 480 minutes on 10 March 2031 and closed two tasks
        /// that day, of 120 minutes at 11:00 and of 180 minutes at 16:00.
        /// </summary>
        [Fact]
        public void GetAttendanceVSBookingReportDailyViewGivesOneRowADayWithAllTheTasksEndingThatDay()
        {
            // Deletes run from the two tasks and the attendance up to the department.
            TestDatabase.Execute("DELETE FROM TACTIONDETAIL WHERE TACTIONDETAILID IN (149708, 149709)");
            TestDatabase.Execute("DELETE FROM TDAILYATTENDANCE WHERE DAILYATTENDANCEID = 149707");
            TestDatabase.Execute("DELETE FROM MEMPLOYEE WHERE EMPLOYEEID = 149706");
            TestDatabase.Execute("DELETE FROM MDEPARTMENT WHERE DEPARTMENTID = 149705");
            TestDatabase.Execute("INSERT INTO MDEPARTMENT (DEPARTMENTID, DEPARTMENTCODE, DEPARTMENTNAME, ISPRODUCTION) VALUES (149705, 'PNT7', 'Paint shop', 1)");
            TestDatabase.Execute("INSERT INTO MEMPLOYEE (EMPLOYEEID, EMPLOYEECODE, EMPLOYEENAME, DEPARTMENTID, STATUS, ISDAILYREPORT) VALUES (149706, 'TB7-B', 'Painter B', 149705, 1, 0)");
            TestDatabase.Execute("INSERT INTO TDAILYATTENDANCE (DAILYATTENDANCEID, EMPLOYEEID, DEPARTMENTID, ATTENDANCEDATE, WORKEDHOURS, EXTRAHOURS) VALUES (149707, 149706, 149705, '2031-03-10', 480, 0)");
            // Both tasks end on 10 March, at 11:00 and at 16:00.
            TestDatabase.Execute("INSERT INTO TACTIONDETAIL (TACTIONDETAILID, ATTENDEDBYEMPLOYEEID, PERIODFROM, PERIODTO, DURATION) VALUES (149708, 149706, '2031-03-10 09:00', '2031-03-10 11:00', 120), (149709, 149706, '2031-03-10 13:00', '2031-03-10 16:00', 180)");
            // AttendanceVsBookingType 1 asks for the daily view.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[" + March2031 + ",{\"FieldName\":\"DepartmentId\",\"FieldValue\":\"149705\",\"OperationType\":\"EqualTo\"},"
                + "{\"FieldName\":\"AttendanceVsBookingType\",\"FieldValue\":\"1\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("ProductionBLL", "GetAttendanceVSBookingReport", new[] { "-1", "-1", criteria }, TestDatabase.Login());

            // There is one row for 10 March. TaskBooked 300 is 120 + 180, from both tasks, and
            // BookingPer 62.5 is 300 / 480.
            Assert.Equal(new[] { "TB7-B 2031-03-10 480 300 62.5" },
                Newtonsoft.Json.Linq.JArray.Parse(json).Select(o => o["EmployeeCode"] + " " + o.Value<System.DateTime>("AttendanceDate").ToString("yyyy-MM-dd") + " " + o["WorkedHours"] + " " + o["TaskBooked"] + " " + ((double)o["BookingPer"]).ToString(System.Globalization.CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// Leading arguments 12 and 2 give the category report. For WASHER7 in March, only
        /// PR-149719 counts (10 produced, 8 accepted, 2 rejected). PR-149720, dated 15 April, stays
        /// out.
        /// </summary>
        [Fact]
        public void GetRejectionReportByCategorySumsOnlyTheProductionOfThePeriodAndItemAsked()
        {
            TestDatabase.Execute("DELETE FROM TINDENTDETAIL WHERE INDENTDETAILID = 149718");
            TestDatabase.Execute("DELETE FROM TINDENT WHERE INDENTID = 149717");
            TestDatabase.Execute("DELETE FROM MEMPLOYEE WHERE EMPLOYEEID = 149716");
            TestDatabase.Execute("DELETE FROM MWORKCENTER WHERE WORKCENTERID = 149715");
            TestDatabase.Execute("DELETE FROM MPROCESS WHERE PROCESSID = 149714");
            TestDatabase.Execute("DELETE FROM MUOM WHERE UOMID = 149713");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 149712");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 149711");
            TestDatabase.Execute("DELETE FROM MITEMCATEGORY WHERE ITEMCATEGORYID = 149710");
            TestDatabase.Execute("INSERT INTO MITEMCATEGORY (ITEMCATEGORYID, ITEMCATEGORYCODE, ITEMCATEGORYNAME) VALUES (149710, 'FAST7', 'Fasteners')");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME, CATEGORYID) VALUES (149711, 'WASHER7', 'Washer', 149710)");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME, ITEMID) VALUES (149712, 'WASHER7-S', 'Washer', 149711)");
            TestDatabase.Execute("INSERT INTO MUOM (UOMID, UOMCODE, UOMNAME) VALUES (149713, 'NOS7', 'Numbers')");
            TestDatabase.Execute("INSERT INTO MPROCESS (PROCESSID, PROCESSCODE, PROCESSNAME) VALUES (149714, 'STAMP7', 'Stamping')");
            TestDatabase.Execute("INSERT INTO MWORKCENTER (WORKCENTERID, WORKCENTERCODE, WORKCENTERNAME) VALUES (149715, 'PRESS7', 'Press shop')");
            TestDatabase.Execute("INSERT INTO MEMPLOYEE (EMPLOYEEID, EMPLOYEECODE, EMPLOYEENAME) VALUES (149716, 'SUP7', 'Supervisor')");
            TestDatabase.Execute("INSERT INTO TINDENT (INDENTID, INDENTNUMBER, PROCESSID) VALUES (149717, 'WO-149717', 149714)");
            TestDatabase.Execute("INSERT INTO TINDENTDETAIL (INDENTDETAILID, INDENTID, ITEMID, SKUID) VALUES (149718, 149717, 149711, 149712)");
            // The two productions differ only in number and date, so the period bound alone must
            // drop the second.
            TestDatabase.Execute("INSERT INTO TPRODUCTION (PRODUCTIONID, PRODUCTIONNUMBER, PRODUCTIONDATE, TYPE, INCHARGEID, WORKCENTERID) VALUES (149719, 'PR-149719', '2031-03-10', 0, 149716, 149715), (149720, 'PR-149720', '2031-04-15', 0, 149716, 149715)");
            TestDatabase.Execute("INSERT INTO TPRODUCTIONDETAIL (PRODUCTIONDETAILID, PRODUCTIONID, SLNO, INDENTDETAILID, ITEMID, SKUID, UOMID, PRODUCTIONQUANTITY, GOODQUANTITY, REJECTEDQUANTITY, REWORKQUANTITY) VALUES "
                + "(149721, 149719, 1, 149718, 149711, 149712, 149713, 10, 8, 2, 0), (149722, 149720, 1, 149718, 149711, 149712, 149713, 5, 5, 0, 0)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[" + March2031 + ",{\"FieldName\":\"ItemId\",\"FieldValue\":\"149711\",\"OperationType\":\"EqualTo\"}]}]}";

            // The category code FAST7 comes from the item's CATEGORYID.
            string json = (string)Program.Run("ProductionBLL", "GetRejectionReport", new[] { "12", "2", "-1", "-1", criteria }, TestDatabase.Login());

            Assert.Equal(new[] { "FAST7 WASHER7 WASHER7-S 10 8 2" },
                Newtonsoft.Json.Linq.JArray.Parse(json).Select(o => o["ItemCategoryCode"] + " " + o["Code"] + " " + o["SKUCode"] + " " + o["Produced"] + " " + o["Accepeted"] + " " + o["Rejected"]));
        }

        /// <summary>
        /// A first argument of 9 asks for the total: one row with Id -1 and Code Total, holding the
        /// same 2, 200, 154 and 46 as the by-item row.
        /// </summary>
        [Fact]
        public void GetWorkOrderSummaryReportTotalSumsTheReleasedWorkOrdersOfThePeriodInOneRow()
        {
            WriteACombinedWorkOrderOfTwoRoutingStepsWithTheirProduction();
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[" + March2031 + ",{\"FieldName\":\"ItemId\",\"FieldValue\":\"148605\",\"OperationType\":\"EqualTo\"}]}]}";

            // The other arguments and the criteria match the by-item test, so only the first
            // argument differs.
            string json = (string)Program.Run("ProductionBLL", "GetWorkOrderSummaryReport", new[] { "9", "0", "-1", "-1", criteria }, TestDatabase.Login());

            Assert.Equal(new[] { "-1 Total 2 200 154 46" },
                Newtonsoft.Json.Linq.JArray.Parse(json).Select(o => o["Id"] + " " + o["Code"] + " " + o["NoofWorkOrder"] + " " + o["PlannedQuantity"] + " " + o["ProductionQuantity"] + " " + o["BalanceQuantity"]));
        }

        /// <summary>
        /// The press's work-order line 926020 also stands in a second resource type (926025, 20 minutes
        /// a unit); the by-machine figures stay those of one standard resource a line.
        /// </summary>
        [Fact]
        public void GetOEEReportByMachineCountsAWorkOrderLineOfTwoStandardResourcesOnce()
        {
            TestDatabase.Execute("DELETE FROM TINDENTRESOURCE WHERE INDENTRESOURCEID = 926024");
            TestDatabase.Execute("DELETE FROM MBILLOFRESOURCE WHERE BILLOFRESOURCEID = 926026");
            TestDatabase.Execute("INSERT INTO MBILLOFRESOURCE (BILLOFRESOURCEID, RESOURCETYPEID, TIMEREQUIRED) VALUES (926026, 926025, 20)");
            TestDatabase.Execute("INSERT INTO TINDENTRESOURCE (INDENTRESOURCEID, INDENTDETAILID, SLNO, BILLOFRESOURCEID, RESOURCETYPEID) VALUES (926024, 926020, 2, 926026, 926025)");
            try
            {
                // The by-machine test runs as it stands, with all its assertions. StandardDuration
                // must therefore still be 10 × 30 = 300, not 300 plus 10 × 20.
                GetOEEReportByMachineSumsEachMachinesDaysOfThePeriod();
            }
            finally
            {
                // The extra rows are removed even after a failure, so that the by-machine test,
                // run on its own, sees a single resource row.
                TestDatabase.Execute("DELETE FROM TINDENTRESOURCE WHERE INDENTRESOURCEID = 926024");
                TestDatabase.Execute("DELETE FROM MBILLOFRESOURCE WHERE BILLOFRESOURCEID = 926026");
            }
        }

        /// <summary>
        /// A receipt of 50 shirts (PRD/149748, 12 March 2031, garments) against which 40 m of cloth
        /// (fabrics) were issued at 3 and 10 m returned at 3; the shirt's BOM of 2031 makes 25.
        /// </summary>
        private static void WriteAShirtReceiptWithItsClothIssueAndReturn()
        {
            // The BOM is deleted first, then the documents, the types, the items, the categories
            // and the UOM.
            TestDatabase.Execute("DELETE FROM MBOM WHERE BOMID = 149754");
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTID IN (149748, 149749, 149750)");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID IN (149748, 149749, 149750)");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID IN (149745, 149746, 149747)");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID IN (149741, 149742)");
            TestDatabase.Execute("DELETE FROM MITEMCATEGORY WHERE ITEMCATEGORYID IN (149743, 149744)");
            TestDatabase.Execute("DELETE FROM MUOM WHERE UOMID = 149740");
            TestDatabase.Execute("INSERT INTO MUOM (UOMID, UOMCODE, UOMNAME) VALUES (149740, 'MTR7', 'Metres')");
            TestDatabase.Execute("INSERT INTO MITEMCATEGORY (ITEMCATEGORYID, ITEMCATEGORYCODE, ITEMCATEGORYNAME) VALUES (149743, 'GARMENT7', 'Garments'), (149744, 'FABRIC7', 'Fabrics')");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME, CATEGORYID) VALUES (149741, 'SHIRT7', 'Shirt', 149743), (149742, 'CLOTH7', 'Cloth', 149744)");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES "
                + "(149745, 'PRD7', -1799999908, 1, 1), (149746, 'ISS7', -1799999917, 1, 1), (149747, 'RET7', -1799999916, 1, 1)");
            // The issue (11 March) and the return (12 March) name receipt 149748 as
            // REFERENCEDOCUMENTID.
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, DOCUMENTNUMBER, DOCUMENTDATE, BIZTRANSACTIONTYPEID, REFERENCEDOCUMENTID) VALUES "
                + "(149748, 'PRD/149748', '2031-03-12', 149745, -1), (149749, 'ISS/149749', '2031-03-11', 149746, 149748), (149750, 'RET/149750', '2031-03-12', 149747, 149748)");
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, SLNO, ITEMID, ACTUALQUANTITY, TRANSACTIONQUANTITY, TRANSACTIONUOMID, ITEMPOSTEDCOST) VALUES "
                + "(149751, 149748, 1, 149741, 50, 50, 149740, 0), (149752, 149749, 1, 149742, 40, 40, 149740, 3), (149753, 149750, 1, 149742, 10, 10, 149740, 3)");
            // The BOM makes 25 and runs from 2031-01-01 to 2031-12-31, covering the receipt of 12
            // March.
            TestDatabase.Execute("INSERT INTO MBOM (BOMID, BOMCODE, PRODUCTIONITEMID, PRODUCTIONQTY, FROMDATE, TODATE) VALUES (149754, 'BOM-SHIRT7', 149741, 25, '2031-01-01', '2031-12-31')");
        }

        /// <summary>
        /// The detail view gives PRD/149748 paired with its issue and with its return.
        /// ProductionQty 25 on both rows is the PRODUCTIONQTY of the BOM whose dates cover the
        /// receipt.
        /// </summary>
        [Fact]
        public void GetCostOfItemForTheDayReportGivesTheProductionQuantityOfTheBOMValidOnTheDocumentDate()
        {
            WriteAShirtReceiptWithItsClothIssueAndReturn();
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Type\",\"FieldValue\":\"0\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"ItemId\",\"FieldValue\":\"149741\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("ProductionBLL", "GetCostOfItemForTheDayReport", new[] { "0", "100", criteria }, TestDatabase.Login());

            // The pairs are sorted, so the issue row and the return row may come back in either
            // order.
            Assert.Equal(new[] { "PRD/149748 ISS/149749 25", "PRD/149748 RET/149750 25" },
                Newtonsoft.Json.Linq.JArray.Parse(json).Select(r => r["DocumentNumber"] + " " + r["IssueDocumentNumber"] + " " + r["ProductionQty"]).OrderBy(r => r));
        }

        /// <summary>
        /// Type 1 nets per issued item: 40 issued less 10 returned is 30, at 3 each, for a value of
        /// 90. ItemCategoryCode carries FABRIC7, the cloth's category, and IssueCategoryCode
        /// carries GARMENT7, the shirt's. HeaderUomCode is MTR7.
        /// </summary>
        [Fact]
        public void GetCostOfItemForTheDayReportSummaryNetsTheIssuesAndReturnsOfTheProductionReceipts()
        {
            WriteAShirtReceiptWithItsClothIssueAndReturn();
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Type\",\"FieldValue\":\"1\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"ItemId\",\"FieldValue\":\"149741\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("ProductionBLL", "GetCostOfItemForTheDayReport", new[] { "0", "100", criteria }, TestDatabase.Login());

            // Quantity, cost and value are read as doubles and printed in their shortest form.
            Assert.Equal(new[] { "FABRIC7 CLOTH7 GARMENT7 MTR7 30 3 90" },
                Newtonsoft.Json.Linq.JArray.Parse(json).Select(r => r["ItemCategoryCode"] + " " + r["IssueItemCode"] + " " + r["IssueCategoryCode"] + " " + r["HeaderUomCode"] + " " + (double)r["IssueQuantity"] + " " + (double)r["IssueCost"] + " " + (double)r["IssueValue"]));
        }
    }
}
