using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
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
            TestDatabase.Execute("DELETE FROM MMASTERSCHEDULEDETAIL");
            TestDatabase.Execute("DELETE FROM MMASTERSCHEDULE");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID IN (1321, 1322)");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 1321");
            TestDatabase.Execute("DELETE FROM MORGANIZATIONUNIT WHERE OUID = 1321");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (1321, 'FG', 'Finished good'), (1322, 'SUB', 'Sub assembly')");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME) VALUES (1321, 'STD', 'Standard')");
            TestDatabase.Execute("INSERT INTO MORGANIZATIONUNIT (OUID, ORGANIZATIONUNITCODE) VALUES (1321, 'PLANT')");
            TestDatabase.Execute("INSERT INTO MMASTERSCHEDULE (MASTERSCHEDULEID, MASTERSCHEDULECODE, MASTERSCHEDULENAME, OUID) VALUES (913001, 'MS1', 'January plan', 1321), (913002, 'MS2', 'February plan', 1321)");
            TestDatabase.Execute("INSERT INTO MMASTERSCHEDULEDETAIL (MASTERSCHEDULEDETAILID, MASTERSCHEDULEID, SLNO, ITEMID, SKUID, DATEFROM, DATETO, TOTALQUANTITY, BALANCEQUANTITY) VALUES "
                + "(913011, 913001, 1, 1321, 1321, '2026-12-20', '2026-12-20', 40, 40), (913012, 913001, 2, 1322, 1321, '2026-12-21', '2026-12-21', 15, 15), (913021, 913002, 1, 1321, 1321, '2027-01-05', '2027-01-05', 5, 5)");
        }

        [Fact]
        public void SaveMasterScheduleStoresTheNewSchedule()
        {
            SetUp();
            MasterScheduleDTO schedule = new MasterScheduleDTO { MasterScheduleCode = "MS3", MasterScheduleName = "March plan", OUId = 1321, OUGroupId = -1, MasterScheduleValidTillDate = new System.DateTime(2027, 3, 31) };

            int id = (int)Program.Run("MasterScheduleBLL", "SaveMasterSchedule", new[] { JsonConvert.SerializeObject(schedule) }, TestDatabase.Login());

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

            Assert.Equal(new[] { "FG STD", "SUB STD" }, JsonConvert.DeserializeObject<List<MasterScheduleDetailDTO>>(json).Select(l => l.ItemCode + " " + l.SKUCode).OrderBy(l => l));
        }

        [Fact]
        public void GetMasterScheduleDetailsGivesTheQuantitiesOfTheScheduleByItem()
        {
            SetUp();

            string json = (string)Program.Run("MasterScheduleBLL", "GetMasterScheduleDetails", new[] { "913001" }, TestDatabase.Login());

            Assert.Equal(new[] { "FG 40", "SUB 15" }, JsonConvert.DeserializeObject<List<MasterScheduleDetailsDTO>>(json).Select(l => l.ItemCode + " " + (double)l.TotalQuantity).OrderBy(l => l));
        }

        [Fact]
        public void GetSelectListMasterScheduleGivesOnlyTheMatchingSchedules()
        {
            SetUp();
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Code\",\"FieldValue\":\"MS2\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("MasterScheduleBLL", "GetSelectListMasterSchedule", new[] { criteria }, TestDatabase.Login());

            Assert.Equal(new[] { "913002 MS2 February plan" }, JsonConvert.DeserializeObject<List<MasterSchedulePicklistDTO>>(json).Select(s => s.Id + " " + s.Code + " " + s.Name));
        }

        [Fact]
        public void GetMasterScheduleListReportGivesOnlyTheMatchingSchedules()
        {
            SetUp();
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"MasterScheduleId\",\"FieldValue\":\"913001\",\"OperationType\":\"EqualTo\"}]}]}";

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

            Assert.Equal(new[] { "913021" }, TestDatabase.Rows("SELECT MASTERSCHEDULEDETAILID FROM MMASTERSCHEDULEDETAIL ORDER BY 1"));
        }
    }
}
