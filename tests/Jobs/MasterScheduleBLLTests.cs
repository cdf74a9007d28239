/*
 * Runs the master schedule methods through Program.Run against fixed database rows and checks what
 * they return or leave in the tables. SetUp deletes every schedule and schedule line and rebuilds
 * two schedules, so each test begins from the same state. ReportRows adds the MRP, unit, party and
 * allocation rows the reports join and must come after SetUp; tests add their own stock, item,
 * forecast or MRP rows last. PartReceivedSalesOrder builds a separate schedule 946401 from a sales
 * order, and its test does not call SetUp.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.MM.Example;
using Evrenia.Stubs.OutsideServices;
using Newtonsoft.Json;
using TalraVia.DTO.MasterSchedule;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class MasterScheduleBLLTests
    {
        /// <summary>
        /// Schedules 913001 (MS1, FG 40 and SUB 15) and 913002 (MS2, FG 5), written as the saves store them.
        /// </summary>
        private static void SetUp()
        {
            // Lines are deleted before schedules, and only the item, SKU and unit ids used here
            // are removed, so other rows in those tables stay.
            TestDatabase.Execute("DELETE FROM MMASTERSCHEDULEDETAIL");
            TestDatabase.Execute("DELETE FROM MMASTERSCHEDULE");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID IN (1321, 1322)");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 1321");
            TestDatabase.Execute("DELETE FROM MORGANIZATIONUNIT WHERE OUID = 1321");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (1321, 'FG', 'Finished good'), (1322, 'SUB', 'Sub assembly')");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME) VALUES (1321, 'STD', 'Standard')");
            TestDatabase.Execute("INSERT INTO MORGANIZATIONUNIT (OUID, ORGANIZATIONUNITCODE) VALUES (1321, 'PLANT')");
            TestDatabase.Execute("INSERT INTO MMASTERSCHEDULE (MASTERSCHEDULEID, MASTERSCHEDULECODE, MASTERSCHEDULENAME, OUID) VALUES (913001, 'MS1', 'January plan', 1321), (913002, 'MS2', 'February plan', 1321)");
            // Each line starts with its balance equal to its total: MS1 holds FG 40 and SUB 15,
            // and MS2 holds FG 5 on a later date.
            TestDatabase.Execute("INSERT INTO MMASTERSCHEDULEDETAIL (MASTERSCHEDULEDETAILID, MASTERSCHEDULEID, SLNO, ITEMID, SKUID, DATEFROM, DATETO, TOTALQUANTITY, BALANCEQUANTITY) VALUES "
                + "(913011, 913001, 1, 1321, 1321, '2026-12-20', '2026-12-20', 40, 40), (913012, 913001, 2, 1322, 1321, '2026-12-21', '2026-12-21', 15, 15), (913021, 913002, 1, 1321, 1321, '2027-01-05', '2027-01-05', 5, 5)");
        }

        [Fact]
        public void SaveMasterScheduleStoresTheNewSchedule()
        {
            SetUp();
            // No id is set, and the id the save returns is used to read the stored row back.
            MasterScheduleDTO schedule = new MasterScheduleDTO { MasterScheduleCode = "MS3", MasterScheduleName = "March plan", OUId = 1321, OUGroupId = -1, MasterScheduleValidTillDate = new System.DateTime(2027, 3, 31) };

            int id = (int)Program.Run("MasterScheduleBLL", "SaveMasterSchedule", new[] { JsonConvert.SerializeObject(schedule) }, TestDatabase.Login());

            // TO_CHAR turns the stored date into text, so it compares as 2027-03-31 without a time
            // part.
            Assert.Equal(new[] { "MS3 March plan 1321 2027-03-31" }, TestDatabase.Rows("SELECT MASTERSCHEDULECODE, MASTERSCHEDULENAME, OUID, TO_CHAR(VALIDTILLDATE, 'YYYY-MM-DD') FROM MMASTERSCHEDULE WHERE MASTERSCHEDULEID = $1", id));
        }

        [Fact]
        public void SaveMasterScheduleDetailStoresTheNewLinesAndUpdatesTheOthers()
        {
            SetUp();
            List<MasterScheduleDetailDTO> lines = new List<MasterScheduleDetailDTO>
            {
                new MasterScheduleDetailDTO { MasterScheduleDetailId = 913012, MasterScheduleId = 913001, MasterScheduleDetailSlNo = 2, ItemId = 1322, SKUId = 1321, SourceObjectTypeId = -1, PartyId = -1, AllocationId = -1, MasterScheduleDetailTotalQuantity = 18, MasterScheduleDetailBalanceQuantity = 18 },
                new MasterScheduleDetailDTO { MasterScheduleId = 913001, MasterScheduleDetailSlNo = 3, ItemId = 1321, SKUId = 1321, SourceObjectTypeId = -1, PartyId = -1, AllocationId = -1, MasterScheduleDetailTotalQuantity = 7, MasterScheduleDetailBalanceQuantity = 7 }
            };

            object saved = Program.Run("MasterScheduleBLL", "SaveMasterScheduleDetail", new[] { JsonConvert.SerializeObject(lines) }, TestDatabase.Login());

            Assert.Equal(true, saved);
            Assert.Equal(new[] { "1 1321 40", "2 1322 18", "3 1321 7" }, TestDatabase.Rows("SELECT SLNO, ITEMID, TOTALQUANTITY FROM MMASTERSCHEDULEDETAIL WHERE MASTERSCHEDULEID = 913001 ORDER BY SLNO"));
        }

        [Fact]
        public void GetMasterScheduleDetailListGivesTheLinesOfTheSchedule()
        {
            SetUp();

            string json = (string)Program.Run("MasterScheduleBLL", "GetMasterScheduleDetailList", new[] { "913001" }, TestDatabase.Login());

            // The lines come back with item and SKU codes joined in; they are sorted because only
            // the content is checked.
            Assert.Equal(new[] { "FG STD", "SUB STD" }, JsonConvert.DeserializeObject<List<MasterScheduleDetailDTO>>(json).Select(l => l.ItemCode + " " + l.SKUCode).OrderBy(l => l));
        }

        [Fact]
        public void GetMasterScheduleDetailsGivesTheQuantitiesOfTheScheduleByItem()
        {
            SetUp();

            string json = (string)Program.Run("MasterScheduleBLL", "GetMasterScheduleDetails", new[] { "913001" }, TestDatabase.Login());

            // One row per item of schedule 913001; the FG 5 of MS2 must not be added into FG 40.
            Assert.Equal(new[] { "FG 40", "SUB 15" }, JsonConvert.DeserializeObject<List<MasterScheduleDetailsDTO>>(json).Select(l => l.ItemCode + " " + (double)l.TotalQuantity).OrderBy(l => l));
        }

        [Fact]
        public void GetSelectListMasterScheduleGivesOnlyTheMatchingSchedules()
        {
            SetUp();
            // EqualTo on Code MS2 must return schedule 913002 alone, with its name.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Code\",\"FieldValue\":\"MS2\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("MasterScheduleBLL", "GetSelectListMasterSchedule", new[] { criteria }, TestDatabase.Login());

            Assert.Equal(new[] { "913002 MS2 February plan" }, JsonConvert.DeserializeObject<List<MasterSchedulePicklistDTO>>(json).Select(s => s.Id + " " + s.Code + " " + s.Name));
        }

        [Fact]
        public void GetMasterScheduleListReportGivesOnlyTheMatchingSchedules()
        {
            SetUp();
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"MasterScheduleId\",\"FieldValue\":\"913001\",\"OperationType\":\"EqualTo\"}]}]}";

            // The criteria filter by MasterScheduleId, and the OU code PLANT comes from
            // organization unit 1321 of the schedule.
            string json = (string)Program.Run("MasterScheduleBLL", "GetMasterScheduleListReport", new[] { "0", "10", criteria }, TestDatabase.Login());

            Assert.Equal(new[] { "913001 MS1 PLANT" }, JsonConvert.DeserializeObject<List<MasterScheduleListReportDTO>>(json).Select(s => s.MasterScheduleId + " " + s.MasterScheduleCode + " " + s.OUCode));
        }

        [Fact]
        public void DeleteMasterScheduleRemovesOnlyThatSchedule()
        {
            SetUp();

            object deleted = Program.Run("MasterScheduleBLL", "DeleteMasterSchedule", new[] { "913002" }, TestDatabase.Login());

            Assert.Equal(true, deleted);
            Assert.Equal(new[] { "913001" }, TestDatabase.Rows("SELECT MASTERSCHEDULEID FROM MMASTERSCHEDULE"));
        }

        [Fact]
        public void DeleteMasterScheduleDetailRemovesOnlyThatLine()
        {
            SetUp();

            Program.Run("MasterScheduleBLL", "DeleteMasterScheduleDetail", new[] { "913012" }, TestDatabase.Login());

            // 913012 is gone, while 913011 of the same schedule and 913021 of MS2 stay.
            Assert.Equal(new[] { "913011", "913021" }, TestDatabase.Rows("SELECT MASTERSCHEDULEDETAILID FROM MMASTERSCHEDULEDETAIL ORDER BY 1"));
        }

        [Fact]
        public void DeleteMasterScheduleDetailsRemovesTheItemsLinesOfThatSchedule()
        {
            SetUp();

            Program.Run("MasterScheduleBLL", "DeleteMasterScheduleDetails", new[] { "913001", "1321", "1321" }, TestDatabase.Login());

            Assert.Equal(new[] { "913012", "913021" }, TestDatabase.Rows("SELECT MASTERSCHEDULEDETAILID FROM MMASTERSCHEDULEDETAIL ORDER BY 1"));
        }

        [Fact]
        public void DeleteDetailsRemovesEveryLineOfThatSchedule()
        {
            SetUp();

            Program.Run("MasterScheduleBLL", "DeleteDetails", new[] { "913001" }, TestDatabase.Login());

            // Both lines of 913001 go; 913021 of MS2 stays.
            Assert.Equal(new[] { "913021" }, TestDatabase.Rows("SELECT MASTERSCHEDULEDETAILID FROM MMASTERSCHEDULEDETAIL ORDER BY 1"));
        }

        /// <summary>
        /// The report rows the schedules' lines join: MRP 913001 of schedule MS1 at PLANT, the
        /// items' purchase unit, the "none" party and allocation; line 913012 fully planned.
        /// </summary>
        private static void ReportRows()
        {
            // Each insert here is preceded by a delete of the same id, so the rows can be rebuilt
            // before every report test.
            TestDatabase.Execute("DELETE FROM MMRP WHERE MRPID = 913001");
            TestDatabase.Execute("DELETE FROM MUOM WHERE UOMID = 1321");
            TestDatabase.Execute("INSERT INTO MUOM (UOMID, UOMCODE, UOMNAME) VALUES (1321, 'NOS', 'Numbers')");
            // Both items get purchase unit NOS, which the requirement report shows as
            // PurchaseUOMCode.
            TestDatabase.Execute("UPDATE MITEM SET PURCHASEUOMID = 1321 WHERE ITEMID IN (1321, 1322)");
            TestDatabase.Execute("INSERT INTO MMRP (MRPID, MRPCODE, MASTERSCHEDULEID, OUID) VALUES (913001, 'MRP-MS1', 913001, 1321)");
            TestDatabase.Execute("DELETE FROM MPARTY WHERE PARTYID = 913001");
            TestDatabase.Execute("DELETE FROM MALLOCATION WHERE ALLOCATIONID = 913001");
            TestDatabase.Execute("INSERT INTO MPARTY (PARTYID, PARTYCODE, PARTYNAME) VALUES (913001, 'CUST', 'Customer')");
            TestDatabase.Execute("INSERT INTO MALLOCATION (ALLOCATIONID, ALLOCATIONNAME) VALUES (913001, 'Free')");
            // There is no WHERE, so every line of both schedules gets party and allocation 913001
            // and SOURCETYPE 4. The reports below show that source type as DirectEntry or DE.
            TestDatabase.Execute("UPDATE MMASTERSCHEDULEDETAIL SET PARTYID = 913001, ALLOCATIONID = 913001, SOURCETYPE = 4");
            TestDatabase.Execute("UPDATE MMASTERSCHEDULEDETAIL SET BALANCEQUANTITY = 0 WHERE MASTERSCHEDULEDETAILID = 913012");
        }

        private static string ReportCriteria(string Extra)
        {
            // PeriodToDate and OUId 1321 are in every report's criteria. When Extra is not empty
            // it must begin with a comma, because it is appended inside the same attribute list.
            return "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"PeriodToDate\",\"FieldValue\":\"1798675200000\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"OUId\",\"FieldValue\":\"1321\",\"OperationType\":\"EqualTo\"}" + Extra + "]}]}";
        }

        [Fact]
        public void GetMasterSchedulePendingGivesTheLinesStillToPlan()
        {
            SetUp();
            ReportRows();

            string json = (string)Program.Run("MasterScheduleBLL", "GetMasterSchedulePending", new[] { "0", "10", ReportCriteria("") }, TestDatabase.Login());

            Assert.Equal(new[] { "PLANT FG DirectEntry 2026-12-20 40 40" }, JsonConvert.DeserializeObject<List<MasterSchedulePendingAndRegisterDTO>>(json)
                .Select(r => r.OUCode + " " + r.ItemCode + " " + r.Type + " " + r.ScheduleDate.ToString("yyyy-MM-dd") + " " + r.TotalQuantity + " " + r.BalanceQuantity));
        }

        [Fact]
        public void GetMasterScheduleRegisterGivesEveryLineOfTheSchedule()
        {
            SetUp();
            ReportRows();

            // The extra MasterScheduleId filter keeps MS2 out, and unlike the pending report, the
            // register still lists SUB with balance 0.
            string json = (string)Program.Run("MasterScheduleBLL", "GetMasterScheduleRegister", new[] { "0", "10", ReportCriteria(",{\"FieldName\":\"MasterScheduleId\",\"FieldValue\":\"913001\",\"OperationType\":\"EqualTo\"}") }, TestDatabase.Login());

            Assert.Equal(new[] { "FG 40 40", "SUB 15 0" }, JsonConvert.DeserializeObject<List<MasterSchedulePendingAndRegisterDTO>>(json)
                .Select(r => r.ItemCode + " " + r.TotalQuantity + " " + r.BalanceQuantity).OrderBy(r => r));
        }

        [Fact]
        public void GetMasterScheduleShortageReportGivesTheLinesWhoseStockFallsShortOfAllSchedules()
        {
            SetUp();
            ReportRows();
            // SUB's balance goes back to 15, so both MS1 lines are open again.
            TestDatabase.Execute("UPDATE MMASTERSCHEDULEDETAIL SET BALANCEQUANTITY = 15 WHERE MASTERSCHEDULEDETAILID = 913012");
            TestDatabase.Execute("DELETE FROM TSTOCKPOSITION WHERE ITEMID IN (1321, 1322)");
            TestDatabase.Execute("INSERT INTO TSTOCKPOSITION (OUID, STOREID, ITEMID, SKUID, QUANTITY) VALUES (1321, -1, 1321, 1321, 10), (1321, -1, 1322, 1321, 20)");

            string json = (string)Program.Run("MasterScheduleBLL", "GetMasterScheduleShortageReport", new[] { "0", "10", ReportCriteria(",{\"FieldName\":\"ShortageItem\",\"FieldValue\":\"0\",\"OperationType\":\"EqualTo\"}") }, TestDatabase.Login());

            // FG's required 45 is the open 40 of MS1 plus 5 of MS2, more than its stock of 10, so
            // FG is short. SUB needs 15 against stock 20 and is dropped.
            Assert.Equal(new[] { "FG DE 40 45 10" }, JsonConvert.DeserializeObject<List<MasterScheduleShortageReportDTO>>(json)
                .Select(r => r.ItemCode + " " + r.Type + " " + (double)r.TotalQuantity + " " + (double)r.TotalRequired + " " + (double)r.Stock));
        }

        [Fact]
        public void GetMasterScheduleShortageReportKeepsTheLineOfAnItemWithNoStockAtAll()
        {
            SetUp();
            ReportRows();
            TestDatabase.Execute("UPDATE MMASTERSCHEDULEDETAIL SET BALANCEQUANTITY = 15 WHERE MASTERSCHEDULEDETAILID = 913012");
            TestDatabase.Execute("DELETE FROM TSTOCKPOSITION WHERE ITEMID IN (1321, 1322)");
            // Only FG gets a stock row now; SUB has none at all.
            TestDatabase.Execute("INSERT INTO TSTOCKPOSITION (OUID, STOREID, ITEMID, SKUID, QUANTITY) VALUES (1321, -1, 1321, 1321, 10)");

            string json = (string)Program.Run("MasterScheduleBLL", "GetMasterScheduleShortageReport", new[] { "0", "10", ReportCriteria(",{\"FieldName\":\"ShortageItem\",\"FieldValue\":\"0\",\"OperationType\":\"EqualTo\"}") }, TestDatabase.Login());

            // SUB is kept with stock 0 and required 15, so a missing stock row counts as zero
            // stock rather than removing the item.
            Assert.Equal(new[] { "FG DE 40 45 10", "SUB DE 15 15 0" }, JsonConvert.DeserializeObject<List<MasterScheduleShortageReportDTO>>(json)
                .Select(r => r.ItemCode + " " + r.Type + " " + (double)r.TotalQuantity + " " + (double)r.TotalRequired + " " + (double)r.Stock).OrderBy(r => r));
        }

        [Fact]
        public void LoadMasterScheduleBasedonItemTypeLoadsTheMinMaxItemsShortOfTheirMaximum()
        {
            SetUp();
            ReportRows();
            TestDatabase.Execute("UPDATE MMASTERSCHEDULEDETAIL SET MRPRUNID = 5 WHERE MASTERSCHEDULEDETAILID = 913012");
            TestDatabase.Execute("DELETE FROM MITEMOU WHERE ITEMID IN (1321, 1322)");
            // Both items have min 50 and max 100 at OU 1, but only FG is marked ISMAKEORBUY 1.
            TestDatabase.Execute("INSERT INTO MITEMOU (ITEMOUID, ITEMID, OUID, MINLEVEL, MAXLEVEL, ISMAKEORBUY, MASTERPLANMETHOD) VALUES (913021, 1321, 1, 50, 100, 1, 0), (913022, 1322, 1, 50, 100, 0, 0)");
            TestDatabase.Execute("DELETE FROM TSTOCKPOSITION WHERE ITEMID IN (1321, 1322)");
            // Stock at OU 1 is FG 30 and SUB 10, both below the minimum of 50.
            TestDatabase.Execute("INSERT INTO TSTOCKPOSITION (OUID, STOREID, ITEMID, SKUID, QUANTITY) VALUES (1, -1, 1321, 1321, 30), (1, -1, 1322, 1321, 10)");

            object done = Program.Run("MasterScheduleBLL", "LoadMasterScheduleBasedonItemType", new[] { "913001", "0" }, TestDatabase.Login());

            Assert.Equal(true, done);
            // The schedule now holds one FG line of source type 5 for 70, which is the maximum 100
            // less stock 30, with MRP run -1, in place of the earlier 40. SUB gets no new line
            // although its stock is under the minimum.
            Assert.Equal(new[] { "1321 5 70 70 -1", "1322 4 15 0 5" }, TestDatabase.Rows("SELECT ITEMID, SOURCETYPE, TOTALQUANTITY, BALANCEQUANTITY, MRPRUNID FROM MMASTERSCHEDULEDETAIL WHERE MASTERSCHEDULEID = 913001 ORDER BY ITEMID"));
        }

        [Fact]
        public void SaveMasterScheduleDetailBasedOnQtyAddsALineForTheQuantityAfterTheLeadTime()
        {
            SetUp();
            ReportRows();
            // One workbench line: 12 of FG from 2026-12-20 with a lead time of 2 days.
            string workBench = "[{\"MasterScheduleId\":913001,\"ItemId\":1321,\"SKUId\":1321,\"MasterScheduleDetailTotalQuantity\":12,\"MasterScheduleDetailFromDate\":\"2026-12-20T00:00:00\",\"ItemLeadTime\":2}]";

            object saved = Program.Run("MasterScheduleBLL", "SaveMasterScheduleDetailBasedOnQty", new[] { workBench }, TestDatabase.Login());

            Assert.Equal(true, saved);
            // The new line is found by leaving out the fixture ids. It starts 2026-12-22, the from
            // date plus the 2-day lead time. It holds 12 as total, balance and planned quantity,
            // and takes SlNo 2 and party 913001.
            Assert.Equal(new[] { "1321 1321 2026-12-22 12 12 12 2 913001" }, TestDatabase.Rows("SELECT ITEMID, SKUID, TO_CHAR(DATEFROM, 'YYYY-MM-DD'), TOTALQUANTITY, BALANCEQUANTITY, PLANNEDQUANTITY, SLNO, PARTYID FROM MMASTERSCHEDULEDETAIL WHERE MASTERSCHEDULEDETAILID NOT IN (913011, 913012, 913021)"));
        }

        [Fact]
        public void GetMasterScheduleRequirementGivesTheRunsGrossRequirementOfEachItemBySubPeriod()
        {
            SetUp();
            ReportRows();
            TestDatabase.Execute("DELETE FROM TMRPRUNDETAILS WHERE MRPRUNID = 913001");
            TestDatabase.Execute("DELETE FROM TMRPRUN WHERE MRPRUNID = 913001");
            TestDatabase.Execute("DELETE FROM MGBPERIODDETAIL WHERE GBPERIODID = 913001");
            TestDatabase.Execute("DELETE FROM MGBPERIOD WHERE GBPERIODID = 913001");
            // Run 913001 belongs to MRP 913001, which ReportRows ties to schedule 913001.
            TestDatabase.Execute("INSERT INTO TMRPRUN (MRPRUNID, MRPID, MRPDATE, TYPE) VALUES (913001, 913001, '2026-12-13', 1)");
            // The run's gross requirements are FG 40 on 2026-12-20 and SUB 15 on 2026-12-21.
            TestDatabase.Execute("INSERT INTO TMRPRUNDETAILS (MRPRUNDETAILID, MRPRUNID, SLNO, PLANITEMID, PLANSKUID, REQUIREDPERIOD, TOTALGROSSREQUIREMENT) VALUES (913031, 913001, 1, 1321, 1321, '2026-12-20', 40), (913032, 913001, 2, 1322, 1321, '2026-12-21', 15)");
            TestDatabase.Execute("INSERT INTO MGBPERIOD (GBPERIODID, GBPERIODFROMDATE, GBPERIODTODATE, PERIODTYPE) VALUES (913001, '2026-12-01', '2027-01-31', 2)");
            // The sub-periods split the period into Dec-26 and Jan-27, with detail ids 913001 and
            // 913002.
            TestDatabase.Execute("INSERT INTO MGBPERIODDETAIL (GBPERIODDETAILID, GBPERIODID, SLNO, SUBPERIODNAME, SUBPERIODFROMDATE, SUBPERIODTODATE) VALUES (913001, 913001, 1, 'Dec-26', '2026-12-01', '2026-12-31'), (913002, 913001, 2, 'Jan-27', '2027-01-01', '2027-01-31')");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"PeriodFromDate\",\"FieldValue\":\"1796083200000\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"PeriodToDate\",\"FieldValue\":\"1801353600000\",\"OperationType\":\"EqualTo\"},"
                + "{\"FieldName\":\"PeriodId\",\"FieldValue\":\"913001\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"ReportType\",\"FieldValue\":\"0\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"TypeOfQuantity\",\"FieldValue\":\"0\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("MasterScheduleBLL", "GetMasterScheduleRequirement", new[] { "0", "10", criteria }, TestDatabase.Login());

            // Both requirement dates fall inside Dec-26, so each item shows that sub-period, id
            // 913001, with its full gross quantity; Jan-27 yields no row.
            Assert.Equal(new[] { "FG NOS Dec-26 913001 40", "SUB NOS Dec-26 913001 15" }, JsonConvert.DeserializeObject<List<MasterScheduleRequirementDTO>>(json)
                .Select(r => r.ItemCode + " " + r.PurchaseUOMCode + " " + r.SubPeriodName + " " + r.SubPeriodId + " " + r.Quantity));
        }

        [Fact]
        public void LoadMasterScheduleAsynchLoadsTheOpenForecastLinesAndCarriesTheForecastToANewVersion()
        {
            SetUp();
            ReportRows();
            TestDatabase.Execute("DELETE FROM TFORECASTDATA WHERE FORECASTID = 913011");
            TestDatabase.Execute("DELETE FROM MFORECAST WHERE FORECASTID = 913011");
            TestDatabase.Execute("INSERT INTO MFORECAST (FORECASTID, FORECASTCODE, FORECASTNAME) VALUES (913011, 'FC1', 'December forecast')");
            // Forecast line for SUB on 2026-12-24: 30 forecast, 5 already consumed, status 0, with
            // the party and allocation from ReportRows.
            TestDatabase.Execute("INSERT INTO TFORECASTDATA (FORECASTDATAID, FORECASTID, FCVERSION, OUID, ITEMID, SKUID, FORECASTFROMDATE, FORECASTTODATE, QUANTITY, CONSUMEDQUANTITY, FCSTATUS, PARTYID, ALLOCATIONID, TASKID) VALUES "
                + "(913011, 913011, 1, 1, 1322, 1321, '2026-12-24', '2026-12-24', 30, 5, 0, 913001, 913001, -1)");
            // Every existing line gets MRPRUNID 5, so the loaded lines are the ones the checks
            // find with MRPRUNID -1.
            TestDatabase.Execute("UPDATE MMASTERSCHEDULEDETAIL SET MRPRUNID = 5");
            LoginDTO login = TestDatabase.Login();
            // The mail id is set on a separate login that travels inside the filter; Program.Run
            // gets a fresh one.
            login.UserPrimaryMailId = "planner@localhost";
            MasterScheduleFilterDTO filter = new MasterScheduleFilterDTO { MasterScheduleId = 913001, SourceType = 0, ForeCastId = 913011, ItemIds = "", SalesOrderIds = "", BizTransactionTypeId = "-1", BizTransactionClassId = "-1", BizTransactionId = -1, LoginDTO = login };

            object done;
            // The run is made inside the using block that holds a MailServerStandIn on the
            // configured MailServer host and MailPort.
            using (new MailServerStandIn(FrameworkSettings.CommonConfig("MailServer"), int.Parse(FrameworkSettings.CommonConfig("MailPort"))))
            {
                done = Program.Run("MasterScheduleBLL", "LoadMasterScheduleAsynch", new[] { JsonConvert.SerializeObject(filter) }, TestDatabase.Login());
            }

            Assert.Equal(true, done);
            // The loaded line is for 25, the forecast's 30 less the 5 consumed. It is dated as the
            // forecast, marked Forecast in its remarks and carries the forecast's party.
            Assert.Equal(new[] { "1322 1321 2026-12-24 25 25 Forecast 913001" }, TestDatabase.Rows("SELECT ITEMID, SKUID, TO_CHAR(DATEFROM, 'YYYY-MM-DD'), TOTALQUANTITY, BALANCEQUANTITY, REMARKS, PARTYID FROM MMASTERSCHEDULEDETAIL WHERE MASTERSCHEDULEID = 913001 AND MRPRUNID = -1"));
            // Version 1 ends fully consumed, 30 of 30, with status 1, and a new version 2 carries
            // the whole 30 unconsumed with status 0.
            Assert.Equal(new[] { "1 30 30 1", "2 30 0 0" }, TestDatabase.Rows("SELECT FCVERSION, QUANTITY, CONSUMEDQUANTITY, FCSTATUS FROM TFORECASTDATA WHERE FORECASTID = 913011 ORDER BY FCVERSION"));
        }

        /// <summary>
        /// Sales order T9464SO/1 (946401, status 1, type 946401 included for planning): 100 of
        /// item 946401 scheduled as 40 on 2026-12-10 and 60 on 2026-12-20, 50 still pending.
        /// </summary>
        private static void PartReceivedSalesOrder()
        {
            // Rows are deleted child before parent: schedule lines, allocations, delivery
            // schedules and order lines before the head, then transaction types, classes and
            // transactions.
            TestDatabase.Execute("DELETE FROM MMASTERSCHEDULEDETAIL WHERE MASTERSCHEDULEID = 946401");
            TestDatabase.Execute("DELETE FROM MMASTERSCHEDULE WHERE MASTERSCHEDULEID = 946401");
            TestDatabase.Execute("DELETE FROM TPENDINGALLOCATION WHERE ALLOTEDALLOCATIONID = 946401");
            TestDatabase.Execute("DELETE FROM TMMSCHEDULE WHERE MMSCHEDULEID IN (946401, 946402)");
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTDETAILID = 946401");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID = 946401");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 946401");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONCLASS WHERE BIZTRANSACTIONCLASSID = 946401");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTION WHERE BIZTRANSACTIONID = 946401");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 946401");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (946401, 'T9464FG', 'T9464 finished good')");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTION (BIZTRANSACTIONID) VALUES (946401)");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONCLASS (BIZTRANSACTIONCLASSID, BIZTRANSACTIONCLASSCODE, BIZTRANSACTIONCLASSNAME) VALUES (946401, 'T9464SO', 'T9464 sales order')");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, BIZTRANSACTIONID, OUID, PERIODID, INCLUDEFORPLANNING) VALUES (946401, 'T9464SO', 'T9464 sales order', 946401, 946401, 1, 1, 0)");
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, DOCUMENTNUMBER, DOCUMENTDATE, BIZTRANSACTIONTYPEID, OUID, PARTYID, STATUS) VALUES (946401, 'T9464SO/1', '2026-12-01', 946401, 1, -1, 1)");
            // The order line is for 100 of the item, to be delivered by 2026-12-20.
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, SLNO, ITEMID, SKUID, GOODQUANTITY, TRANSACTIONACTUALQUANTITY, PLANDELIVERYDATE, ISFORECASTCONSUME) VALUES (946401, 946401, 1, 946401, -1, 100, 100, '2026-12-20', 1)");
            TestDatabase.Execute("INSERT INTO TMMSCHEDULE (MMSCHEDULEID, DOCUMENTID, DOCUMENTDETAILID, SLNO, SCHEDULEDATE, SCHEDULEQUANTITY) VALUES (946401, 946401, 946401, 1, '2026-12-10', 40), (946402, 946401, 946401, 2, '2026-12-20', 60)");
            // With 50 of the 100 still pending, 50 count as received against the schedules'
            // running totals of 40 and 100.
            TestDatabase.Execute("INSERT INTO TPENDINGALLOCATION (ALLOTEDALLOCATIONID, ALLOCATIONNATURE, OBJECTHEADERTYPEID, OBJECTHEADERID, OBJECTTYPEID, OBJECTID, ITEMID, SKUID, PENDINGQUANTITY) VALUES (946401, 1, -1899997952, 946401, -1899997854, 946401, 946401, -1, 50)");
            // The schedule header is created without lines; the load has to write them.
            TestDatabase.Execute("INSERT INTO MMASTERSCHEDULE (MASTERSCHEDULEID, MASTERSCHEDULECODE, MASTERSCHEDULENAME, OUID) VALUES (946401, 'T9464MS', 'T9464 plan', 1)");
        }

        [Fact]
        public void LoadMasterScheduleAsynchLoadsWhatIsStillDueOnEachScheduleOfAPartReceivedSalesOrder()
        {
            PartReceivedSalesOrder();
            LoginDTO login = TestDatabase.Login();
            login.UserPrimaryMailId = "planner@localhost";
            // SourceType is 1 here, against 0 in the forecast test, with ForeCastId -1 and the
            // sales order and item each passed as an id string.
            MasterScheduleFilterDTO filter = new MasterScheduleFilterDTO { MasterScheduleId = 946401, SourceType = 1, ForeCastId = -1, FromDate = new System.DateTime(1899, 1, 1), ToDate = new System.DateTime(1899, 1, 1), ItemIds = "946401", SalesOrderIds = "946401", BizTransactionTypeId = "-1", BizTransactionClassId = "-1", BizTransactionId = -1, LoginDTO = login };

            object done;
            using (new MailServerStandIn(FrameworkSettings.CommonConfig("MailServer"), int.Parse(FrameworkSettings.CommonConfig("MailPort"))))
            {
                done = Program.Run("MasterScheduleBLL", "LoadMasterScheduleAsynch", new[] { JsonConvert.SerializeObject(filter) }, TestDatabase.Login());
            }

            // 50 received: the first schedule (40) is met, 50 of the running total of 100 are due by the second.
            Assert.Equal(true, done);
            // Both schedule dates still get a line; the schedule already met is stored at 0 rather
            // than dropped.
            Assert.Equal(new[] { "2026-12-10 0 0", "2026-12-20 50 50" }, TestDatabase.Rows("SELECT TO_CHAR(DATEFROM, 'YYYY-MM-DD'), TOTALQUANTITY, BALANCEQUANTITY FROM MMASTERSCHEDULEDETAIL WHERE MASTERSCHEDULEID = 946401 ORDER BY DATEFROM"));
        }
    }
}
