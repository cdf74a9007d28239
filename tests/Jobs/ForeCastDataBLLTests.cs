/*
 * Exercises the forecast-data business layer against a test database through Program.Run. Before
 * each test all forecast lines are deleted, and a forecast, two items, a SKU and unit 1 are
 * seeded; the tests then insert lines with raw SQL. In the expectations FCSTATUS 0 marks an active
 * line: save sets older lines to 1 and stamps the next version, while the list and the lookup by
 * item and SKU keep only status 0. The report tests add master rows for the joins and a period
 * split into subperiods for the summary.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.ForeCastData;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class ForeCastDataBLLTests
    {
        public ForeCastDataBLLTests()
        {
            TestDatabase.Execute("DELETE FROM TFORECASTDATA");
            TestDatabase.Execute("DELETE FROM MFORECAST WHERE FORECASTID = 971");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID IN (972, 973)");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 974");
            TestDatabase.Execute("INSERT INTO MFORECAST (FORECASTID, FORECASTCODE) VALUES (971, 'FC24')");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (972, 'PEN', 'Pen'), (973, 'INK', 'Ink')");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME) VALUES (974, 'EACH', 'Each')");
            // Unit 1 is added only when it is absent, since other rows may already hold that ID.
            TestDatabase.Execute("INSERT INTO MORGANIZATIONUNIT (OUID, ORGANIZATIONUNITCODE) VALUES (1, 'OU1') ON CONFLICT DO NOTHING");
        }

        [Fact]
        public void SaveOfNewLinesRetiresTheOlderLinesAndStampsTheNextVersion()
        {
            // A version 2 line already exists for item 972. The save must retire it and number the
            // new lines one higher.
            TestDatabase.Execute("INSERT INTO TFORECASTDATA (FORECASTDATAID, FORECASTID, FCVERSION, ITEMID) VALUES (900, 971, 2, 972)");
            string json = "[{\"ForeCastDataId\":0,\"ForeCastId\":971,\"ItemId\":972,\"SKUId\":974,\"OUId\":1,\"ForeCastDataFromDate\":\"2024-04-01\",\"ForeCastDataToDate\":\"2024-04-30\",\"ForeCastDataQuantity\":40},"
                + "{\"ForeCastDataId\":0,\"ForeCastId\":971,\"ItemId\":973,\"SKUId\":974,\"OUId\":1,\"ForeCastDataFromDate\":\"2024-04-01\",\"ForeCastDataToDate\":\"2024-04-30\",\"ForeCastDataQuantity\":15}]";

            bool saved = (bool)Program.Run("ForeCastDataBLL", "SaveForeCastData", new[] { json }, TestDatabase.Login());

            Assert.True(saved);
            // The columns are ITEMID, FCSTATUS, FCVERSION and QUANTITY. The old line keeps version
            // 2 with status 1, and both new lines get status 0 and version 3 = 2 + 1.
            Assert.Equal(new[] { "972 1 2 0", "972 0 3 40", "973 0 3 15" }, TestDatabase.Rows("SELECT ITEMID, FCSTATUS, FCVERSION, QUANTITY FROM TFORECASTDATA ORDER BY FCVERSION, ITEMID"));
        }

        [Fact]
        public void ListHoldsTheActiveLinesOfTheForecastInTheWorkingUnit()
        {
            TestDatabase.Execute("INSERT INTO TFORECASTDATA (FORECASTDATAID, FORECASTID, OUID, ITEMID, SKUID, FCSTATUS) VALUES (1, 971, 1, 972, 974, 0), (2, 971, 1, 973, 974, 1), (3, 971, 2, 973, 974, 0)");

            string json = (string)Program.Run("ForeCastDataBLL", "GetForeCastDataList", new[] { "971" }, TestDatabase.Login());

            List<ForeCastDataDTO> lines = JsonConvert.DeserializeObject<List<ForeCastDataDTO>>(json);
            Assert.Equal(new[] { "1 PEN EACH" }, lines.Select(l => l.ForeCastDataId + " " + l.ItemCode + " " + l.SKUCode));
        }

        [Fact]
        public void LinesOfAnItemAndSKUAreTheActiveOnesOfTheForecast()
        {
            TestDatabase.Execute("INSERT INTO TFORECASTDATA (FORECASTDATAID, FORECASTID, OUID, ITEMID, SKUID, QUANTITY, FCSTATUS) VALUES (1, 971, 1, 972, 974, 40, 0), (2, 971, 1, 972, 974, 30, 1), (3, 971, 1, 973, 974, 15, 0)");

            string json = (string)Program.Run("ForeCastDataBLL", "GetForeCastDatas", new[] { "971", "972", "974" }, TestDatabase.Login());

            List<ForeCastDataDTO> lines = JsonConvert.DeserializeObject<List<ForeCastDataDTO>>(json);
            Assert.Equal(new[] { "1 40" }, lines.Select(l => l.ForeCastDataId + " " + l.ForeCastDataQuantity));
        }

        [Fact]
        public void DeleteRemovesTheLinesOfTheItemAndSKUOnly()
        {
            TestDatabase.Execute("INSERT INTO TFORECASTDATA (FORECASTDATAID, FORECASTID, ITEMID, SKUID) VALUES (1, 971, 972, 974), (2, 971, 973, 974)");

            bool deleted = (bool)Program.Run("ForeCastDataBLL", "DeleteForeCastDatas", new[] { "971", "972", "974" }, TestDatabase.Login());

            Assert.True(deleted);
            Assert.Equal(new[] { "2" }, TestDatabase.Rows("SELECT FORECASTDATAID FROM TFORECASTDATA"));
        }

        [Fact]
        public void ReportHoldsTheLinesOfTheCriteriaVersionWithTheirMasters()
        {
            // Each master the report joins is cleared and then seeded under a fixed ID, so both
            // lines resolve every join.
            TestDatabase.Execute("DELETE FROM MITEMCATEGORY WHERE ITEMCATEGORYID = 976");
            TestDatabase.Execute("DELETE FROM MITEMSUBCATEGORY WHERE ITEMSUBCATEGORYID = 977");
            TestDatabase.Execute("DELETE FROM MSTORE WHERE STOREID = 978");
            TestDatabase.Execute("DELETE FROM MALLOCATION WHERE ALLOCATIONID = 979");
            TestDatabase.Execute("DELETE FROM TTASK WHERE TASKID = 980");
            TestDatabase.Execute("DELETE FROM MPARTY WHERE PARTYID = 981");
            TestDatabase.Execute("DELETE FROM MUOM WHERE UOMID = 975");
            TestDatabase.Execute("INSERT INTO MITEMCATEGORY (ITEMCATEGORYID, ITEMCATEGORYCODE) VALUES (976, 'STAT')");
            TestDatabase.Execute("INSERT INTO MITEMSUBCATEGORY (ITEMSUBCATEGORYID, ITEMSUBCATEGORYCODE) VALUES (977, 'WRIT')");
            TestDatabase.Execute("INSERT INTO MSTORE (STOREID, STORECODE) VALUES (978, 'MAIN')");
            TestDatabase.Execute("INSERT INTO MALLOCATION (ALLOCATIONID, ALLOCATIONNAME) VALUES (979, 'Retail')");
            TestDatabase.Execute("INSERT INTO TTASK (TASKID, TASKNAME) VALUES (980, 'Plan')");
            TestDatabase.Execute("INSERT INTO MPARTY (PARTYID, PARTYCODE) VALUES (981, 'ACME')");
            TestDatabase.Execute("INSERT INTO MUOM (UOMID, UOMCODE) VALUES (975, 'NOS')");
            // The report's UOM code is reached through the item's purchase UOM, so both items are
            // pointed at NOS.
            TestDatabase.Execute("UPDATE MITEM SET PURCHASEUOMID = 975 WHERE ITEMID IN (972, 973)");
            TestDatabase.Execute("INSERT INTO TFORECASTDATA (FORECASTDATAID, FORECASTID, FCVERSION, FCSTATUS, ITEMID, SKUID, CATEGORYID, SUBCATEGORYID, STOREID, ALLOCATIONID, TASKID, PARTYID) VALUES "
                + "(1, 971, 2, 1, 972, 974, 976, 977, 978, 979, 980, 981), (2, 971, 3, 0, 973, 974, 976, 977, 978, 979, 980, 981)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"FCVersion\",\"FieldValue\":\"3\"}]}]}";

            string json = (string)Program.Run("ForeCastDataBLL", "GetForeCastReport", new[] { "0", "10", criteria }, TestDatabase.Login());

            List<ForeCastDataReportDTO> lines = JsonConvert.DeserializeObject<List<ForeCastDataReportDTO>>(json);
            // Status 0 comes out as the text Unlock, and each master appears by its code or name.
            Assert.Equal(new[] { "INK 3 Unlock NOS ACME Plan I" }, lines.Select(l => l.ItemCode + " " + l.FCVersion + " " + l.FCStatus + " " + l.UOMCode + " " + l.PartyCode + " " + l.TaskName + " " + l.Type));
        }

        [Fact]
        public void PeriodicSummaryAddsTheQuantitiesOfAnItemBySubPeriod()
        {
            TestDatabase.Execute("DELETE FROM MUOM WHERE UOMID = 975");
            TestDatabase.Execute("DELETE FROM MGBPERIODDETAIL WHERE GBPERIODID = 982");
            TestDatabase.Execute("DELETE FROM MGBPERIOD WHERE GBPERIODID = 982");
            TestDatabase.Execute("INSERT INTO MUOM (UOMID, UOMCODE) VALUES (975, 'NOS')");
            TestDatabase.Execute("UPDATE MITEM SET PURCHASEUOMID = 975 WHERE ITEMID IN (972, 973)");
            TestDatabase.Execute("INSERT INTO MGBPERIOD (GBPERIODID, GBPERIODFROMDATE, GBPERIODTODATE) VALUES (982, '2024-04-01', '2025-03-31')");
            // Subperiod APR spans April and MAY spans May of period 982. Each line is summed into
            // the subperiod whose dates contain it.
            TestDatabase.Execute("INSERT INTO MGBPERIODDETAIL (GBPERIODDETAILID, GBPERIODID, SUBPERIODNAME, SUBPERIODFROMDATE, SUBPERIODTODATE) VALUES "
                + "(983, 982, 'APR', '2024-04-01', '2024-04-30'), (984, 982, 'MAY', '2024-05-01', '2024-05-31')");
            // The April lines of 10 and 5 add up to 15 under APR, and the single May line of 7
            // stands alone.
            TestDatabase.Execute("INSERT INTO TFORECASTDATA (FORECASTDATAID, FORECASTID, ITEMID, SKUID, FORECASTFROMDATE, FORECASTTODATE, QUANTITY) VALUES "
                + "(1, 971, 972, 974, '2024-04-01', '2024-04-07', 10), (2, 971, 972, 974, '2024-04-08', '2024-04-14', 5), (3, 971, 972, 974, '2024-05-01', '2024-05-07', 7)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ForecastId\",\"FieldValue\":\"971\"}]}]}";

            string json = (string)Program.Run("ForeCastDataBLL", "GetForeCastPeriodicSummaryReport", new[] { "0", "10", criteria }, TestDatabase.Login());

            List<ForeCastDataReportDTO> lines = JsonConvert.DeserializeObject<List<ForeCastDataReportDTO>>(json);
            // The lines are sorted by subperiod name so APR comes before MAY whatever order the
            // report uses. The quantity is cast to int so it prints without decimals.
            Assert.Equal(new[] { "PEN APR 15", "PEN MAY 7" }, lines.OrderBy(l => l.SubPeriodName).Select(l => l.ItemCode + " " + l.SubPeriodName + " " + (int)l.ForeCastDataQuantity));
        }
    }
}
