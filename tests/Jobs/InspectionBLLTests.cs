/*
 * Checks reading, listing, deleting, usage checks and reports of inspections against one shared
 * seed. xUnit builds a new instance for every test, so the constructor rebuilds the seed before
 * each one. The seed holds a period, an inspection class and type, an item and SKU, production
 * PR-7, and inspection QC-1 that loads it. Each test calls InspectionBLL through Program.Run, then
 * checks the JSON with JObject or JArray or reads the tables directly. Some tests add or remove
 * rows on top of the seed for their case.
 */
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class InspectionBLLTests
    {
        /// <summary>
        /// A production (PR-7) of 10 shirts, 8 good and 2 rejected, and its inspection QC-1 with the
        /// detail line of the production line and the result of the rejected 2.
        /// </summary>
        public InspectionBLLTests()
        {
            // Rows are cleared from the defect up to the period, each before the rows it refers
            // to; inspection 1490 is cleared because the list test adds it.
            TestDatabase.Execute("DELETE FROM TINSPECTIONDEFECT WHERE INSPECTIONDEFECTID = 1487");
            TestDatabase.Execute("DELETE FROM TINSPECTIONRESULT WHERE INSPECTIONRESULTID = 1498");
            TestDatabase.Execute("DELETE FROM TINSPECTIONDETAIL WHERE INSPECTIONDETAILID = 1497");
            TestDatabase.Execute("DELETE FROM TINSPECTION WHERE INSPECTIONID IN (1496, 1490)");
            TestDatabase.Execute("DELETE FROM TPRODUCTIONDETAIL WHERE PRODUCTIONDETAILID = 1495");
            TestDatabase.Execute("DELETE FROM TPRODUCTION WHERE PRODUCTIONID = 1494");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 1493");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 1492");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 1491");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONCLASS WHERE BIZTRANSACTIONCLASSID = 1491");
            TestDatabase.Execute("DELETE FROM MPERIOD WHERE PERIODID = 1491");
            // ON CONFLICT DO NOTHING reuses the OU and entity rows shared with other tests instead
            // of deleting and recreating them.
            TestDatabase.Execute("INSERT INTO MORGANIZATIONUNIT (OUID, ORGANIZATIONUNITCODE, ORGANIZATIONUNITNAME) VALUES (1, 'OU1', 'Main') ON CONFLICT (OUID) DO NOTHING");
            TestDatabase.Execute("INSERT INTO MENTITY (ENTITYID) VALUES (-1399999705), (-1399999703) ON CONFLICT DO NOTHING");
            TestDatabase.Execute("INSERT INTO MPERIOD (PERIODID, PERIODCODE, FROMDATE, TODATE) VALUES (1491, 'FY26', '2026-04-01', '2027-03-31')");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONCLASS (BIZTRANSACTIONCLASSID, BIZTRANSACTIONCLASSCODE, STOCKPOSTTYPE, ISWIPPOSTING) VALUES (1491, 'QC', 1, 0)");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (1491, 'QC', 'Inspection', 1491, 1, 1491)");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (1492, 'SHIRT', 'Shirt')");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME, ITEMID) VALUES (1493, 'SHIRT-S', 'Shirt', 1492)");
            // The production reuses the inspection type and period seeded above.
            TestDatabase.Execute("INSERT INTO TPRODUCTION (PRODUCTIONID, BIZTRANSACTIONTYPEID, OUID, PERIODID, PRODUCTIONDATE, PRODUCTIONNUMBER) VALUES (1494, 1491, 1, 1491, '2026-05-01', 'PR-7')");
            // The line records 10 produced as 8 good and 2 rejected, with rework and other at 0;
            // the delete test expects these figures to move.
            TestDatabase.Execute("INSERT INTO TPRODUCTIONDETAIL (PRODUCTIONDETAILID, PRODUCTIONID, SLNO, INDENTDETAILID, ITEMID, SKUID, QUANTITY, PRODUCTIONQUANTITY, GOODQUANTITY, REJECTEDQUANTITY, REWORKQUANTITY, OTHERQUANTITY) VALUES (1495, 1494, 1, -1, 1492, 1493, 10, 10, 8, 2, 0, 0)");
            // The load header pairs the first entity id with production 1494, the same pair the
            // CheckInspectionUsed tests pass in.
            TestDatabase.Execute("INSERT INTO TINSPECTION (INSPECTIONID, INSPECTIONDATE, OUID, PERIODID, BIZTRANSACTIONTYPEID, INSPECTIONNUMBER, LOADHEADEROBJECTTYPEID, LOADHEADEROBJECTID, TOTALQUANTITY) VALUES (1496, '2026-05-02', 1, 1491, 1491, 'QC-1', -1399999705, 1494, 10)");
            TestDatabase.Execute("INSERT INTO TINSPECTIONDETAIL (INSPECTIONDETAILID, INSPECTIONID, SLNO, LOADOBJECTTYPEID, LOADOBJECTID, ITEMID, SKUID, INSPECTEDQUANTITY, GOODQUANTITY, REJECTEDQUANTITY) VALUES (1497, 1496, 1, -1399999703, 1495, 1492, 1493, 10, 8, 2)");
            // The result row holds the 2 rejected pieces.
            TestDatabase.Execute("INSERT INTO TINSPECTIONRESULT (INSPECTIONRESULTID, INSPECTIONDETAILID, SLNO, ITEMID, SKUID, QUANTITY, INSPECTIONRESULTS) VALUES (1498, 1497, 1, 1492, 1493, 2, 2)");
        }

        [Fact]
        public void GetInspectionGivesTheInspectionWithItsProductionLinesAndResults()
        {
            string json = (string)Program.Run("InspectionBLL", "GetInspection", new[] { "1496" }, TestDatabase.Login());

            JObject inspection = JObject.Parse(json);
            // InspectionLoadHeaderObjectName yields the production's number PR-7 through
            // LOADHEADEROBJECTID; the double casts make numbers print as "10" whatever form the
            // JSON gives them.
            Assert.Equal("QC-1 QC PR-7 10", inspection["InspectionNumber"] + " " + inspection["BizTransactionTypeCode"] + " " + inspection["InspectionLoadHeaderObjectName"] + " " + (double)inspection["InspectionTotalQuantity"]);
            JToken line = Assert.Single(inspection["InspectionDetailArray"]);
            Assert.Equal("SHIRT 1495 8 2", line["ItemCode"] + " " + line["InspectionDetailLoadObjectId"] + " " + (double)line["InspectionDetailGoodQuantity"] + " " + (double)line["InspectionDetailRejectedQuantity"]);
            // The line's result list holds only result 1498 with its 2 pieces.
            Assert.Equal(new[] { "1498 2" }, line["InspectionResultArray"].Select(r => r["InspectionResultId"] + " " + (double)r["InspectionResultQuantity"]));
        }

        [Fact]
        public void GetSelectListInspectionGivesTheMatchingInspections()
        {
            // XQ-2 lacks the "QC-" text and is added to show such a row is left out.
            TestDatabase.Execute("INSERT INTO TINSPECTION (INSPECTIONID, INSPECTIONDATE, OUID, PERIODID, BIZTRANSACTIONTYPEID, INSPECTIONNUMBER) VALUES (1490, '2026-05-03', 1, 1491, 1491, 'XQ-2')");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Number\",\"FieldValue\":\"QC-\",\"OperationType\":\"Like\"}]}]}";

            string json = (string)Program.Run("InspectionBLL", "GetSelectListInspection", new[] { criteria }, TestDatabase.Login());

            Assert.Equal(new[] { "1496 QC-1" }, JArray.Parse(json).Select(i => i["Id"] + " " + i["Number"]));
        }

        [Fact]
        public void DeleteInspectionRemovesItAndTakesItsQuantitiesOffTheProductionLine()
        {
            // The cast to bool means the method must return a bool here.
            bool deleted = (bool)Program.Run("InspectionBLL", "DeleteInspection", new[] { "1496" }, TestDatabase.Login());

            Assert.True(deleted);
            // After the delete, good and rejected drop to 0 and OTHERQUANTITY takes 0 + 8 + 2 =
            // 10.
            Assert.Equal(new[] { "0 0 10" }, TestDatabase.Rows("SELECT GOODQUANTITY, REJECTEDQUANTITY, OTHERQUANTITY FROM TPRODUCTIONDETAIL WHERE PRODUCTIONDETAILID = 1495"));
            // The three counts are summed, so 0 proves the inspection, its detail and its result
            // are all gone; the sum comes back as a long.
            Assert.Equal(0L, TestDatabase.Scalar("SELECT (SELECT COUNT(*) FROM TINSPECTION WHERE INSPECTIONID = 1496) + (SELECT COUNT(*) FROM TINSPECTIONDETAIL WHERE INSPECTIONDETAILID = 1497) + (SELECT COUNT(*) FROM TINSPECTIONRESULT WHERE INSPECTIONRESULTID = 1498)"));
        }

        [Fact]
        public void CheckInspectionUsedRefusesAProductionWithAnInspection()
        {
            // ThrowsAny accepts the wrapped exception, and ToString includes inner messages, so
            // the text checks see the message however it was wrapped.
            System.Exception error = Assert.ThrowsAny<System.Exception>(() => Program.Run("InspectionBLL", "CheckInspectionUsed", new[] { "-1399999705", "1494" }, TestDatabase.Login()));

            Assert.Contains("Separate insepection found with Number", error.ToString());
            // The message also names the inspection that uses the production.
            Assert.Contains("QC-1", error.ToString());
        }

        [Fact]
        public void CheckInspectionUsedGivesNothingForAProductionWithoutInspection()
        {
            // With its only detail line removed, no inspection line refers to production 1494 any
            // longer.
            TestDatabase.Execute("DELETE FROM TINSPECTIONDETAIL WHERE INSPECTIONDETAILID = 1497");

            string used = (string)Program.Run("InspectionBLL", "CheckInspectionUsed", new[] { "-1399999705", "1494" }, TestDatabase.Login());

            // An empty string means no inspection uses the production.
            Assert.Equal("", used);
        }

        [Fact]
        public void CheckInspectionUsedRefusesAnotherDocumentType()
        {
            // "-1" stands where the production's entity id went above, and that type is refused.
            System.Exception error = Assert.ThrowsAny<System.Exception>(() => Program.Run("InspectionBLL", "CheckInspectionUsed", new[] { "-1", "1494" }, TestDatabase.Login()));

            Assert.Contains("ObjectDetailTypeId is not supported", error.ToString());
        }
            [Fact]
        public void GetInspectionReportGivesTheInspectedLinesWithTheirDefects()
        {
            TestDatabase.Execute("DELETE FROM MDEFECT WHERE DEFECTID = 1486");
            TestDatabase.Execute("DELETE FROM MUOM WHERE UOMID = 1485");
            // A point per defect of 4 times 2 defects gives the 8 points stored on the defect row
            // below.
            TestDatabase.Execute("INSERT INTO MDEFECT (DEFECTID, DEFECTCODE, DEFECTNAME, POINTPERDEFECT) VALUES (1486, 'HOLE', 'Hole', 4)");
            TestDatabase.Execute("INSERT INTO MUOM (UOMID, UOMCODE, UOMNAME) VALUES (1485, 'NOS', 'Numbers')");
            // Setting the item's stock unit lets the report show the unit name Numbers.
            TestDatabase.Execute("UPDATE MITEM SET STOCKUOMID = 1485 WHERE ITEMID = 1492");
            TestDatabase.Execute("INSERT INTO TINSPECTIONDEFECT (INSPECTIONDEFECTID, INSPECTIONDETAILID, SLNO, QUANTITYMARK, DEFECTID, NUMBEROFDEFECTS, POINTS) VALUES (1487, 1497, 1, 2.5, 1486, 2, 8)");

            string json = (string)Program.Run("InspectionBLL", "GetInspectionReport", new[] { "0", "10", "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[]}]}" }, TestDatabase.Login());

            // Other inspections may sit in the shared database, so only the QC-1 line is examined.
            JToken line = Assert.Single(JArray.Parse(json).Where(r => (string)r["InspectionNumber"] == "QC-1"));
            // Mark 2.5 and PointPerDefect 4 come from the defect rows, while good 8 and rejected 2
            // come from the inspection detail.
            Assert.Equal("QC SHIRT Numbers HOLE 4 2.5 8 2", line["BIZTransactionTypeCode"] + " " + line["ItemCode"] + " " + line["UOMName"] + " " + line["DefectCode"] + " " + (double)line["PointPerDefect"] + " " + (double)line["Mark"] + " " + (double)line["GoodQuantity"] + " " + (double)line["RejectedQuantity"]);
        }
        [Fact]
        public void GetInspectionReportCountsTheLinesItListsAlsoWithoutPacks()
        {
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ItemId\",\"FieldValue\":\"1492\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("InspectionBLL", "GetInspectionReport", new[] { "0", "10", criteria }, TestDatabase.Login());
            // A fourth argument "true" makes the same call return the number of matching lines as
            // text instead of the lines.
            string count = (string)Program.Run("InspectionBLL", "GetInspectionReport", new[] { "0", "10", criteria, "true" }, TestDatabase.Login());

            Assert.Equal(new[] { "QC-1" }, JArray.Parse(json).Select(r => (string)r["InspectionNumber"]));
            // Filtering on item 1492 lists one line, QC-1, and the count agrees with it.
            Assert.Equal("1", count);
        }
            [Fact]
        public void GetSeparateInspectionReportGivesTheInspectionLinesWithTheirProduction()
        {

            string json = (string)Program.Run("InspectionBLL", "GetSeparateInspectionReport", new[] { "0", "10", "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[]}]}" }, TestDatabase.Login());

            // Other inspections may sit in the shared database, so only the QC-1 line is checked.
            JToken line = Assert.Single(JArray.Parse(json).Where(r => (string)r["InspectionNumber"] == "QC-1"));
            // Inspected 10, good 8 and rejected 2 are the figures of detail 1497.
            Assert.Equal("SHIRT 10 8 2", line["ItemCode"] + " " + (double)line["InspectedQuantity"] + " " + (double)line["GoodQuantity"] + " " + (double)line["RejectedQuantity"]);
        }
    }
}
