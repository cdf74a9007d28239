using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.MRPRun;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class MRPRunBLLTests
    {
        /// <summary>
        /// MRP 1341 with run 913201 (one line) already stored.
        /// </summary>
        private static void SetUp()
        {
            TestDatabase.Execute("DELETE FROM TMRPRUNDETAILS");
            TestDatabase.Execute("DELETE FROM TMRPRUN");
            TestDatabase.Execute("DELETE FROM MMRP WHERE MRPID = 1341");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 1341");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 1341");
            TestDatabase.Execute("INSERT INTO MMRP (MRPID, MRPCODE, MRPNAME) VALUES (1341, 'MRP1', 'Main plan')");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (1341, 'FG', 'Finished good')");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME, ITEMID) VALUES (1341, 'STD', 'Standard', 1341)");
            TestDatabase.Execute("INSERT INTO TMRPRUN (MRPRUNID, MRPID, MRPDATE, TYPE) VALUES (913201, 1341, '2026-12-01', 1)");
            TestDatabase.Execute("INSERT INTO TMRPRUNDETAILS (MRPRUNDETAILID, MRPRUNID, SLNO, PLANITEMID, PLANSKUID, REQUIREDPERIOD, TOTALGROSSREQUIREMENT) VALUES (913202, 913201, 1, 1341, 1341, '2026-12-05', 12)");
        }

        [Fact]
        public void SaveMRPRunStoresTheRunWithItsLines()
        {
            SetUp();
            MRPRunDTO run = new MRPRunDTO { MRPId = 1341, MRPRunMRPDate = new DateTime(2026, 12, 13), MRPRunType = 1, MRPRunDetailArray = new List<MRPRunDetailDTO>
            {
                new MRPRunDetailDTO { MRPRunDetailSlNo = 1, PlanItemId = 1341, PlanSKUId = 1341, MRPRunDetailRequiredPeriod = new DateTime(2026, 12, 20), MRPRunDetailTotalGrossRequirement = 30 },
                new MRPRunDetailDTO { MRPRunDetailSlNo = 2, PlanItemId = 1341, PlanSKUId = 1341, MRPRunDetailRequiredPeriod = new DateTime(2026, 12, 27), MRPRunDetailTotalGrossRequirement = 45 }
            } };

            int id = (int)Program.Run("MRPRunBLL", "SaveMRPRun", new[] { JsonConvert.SerializeObject(run) }, TestDatabase.Login());

            Assert.Equal(new[] { "1341 2026-12-13 1" }, TestDatabase.Rows("SELECT MRPID, TO_CHAR(MRPDATE, 'YYYY-MM-DD'), TYPE FROM TMRPRUN WHERE MRPRUNID = $1", id));
            Assert.Equal(new[] { "1 2026-12-20 30", "2 2026-12-27 45" }, TestDatabase.Rows("SELECT SLNO, TO_CHAR(REQUIREDPERIOD, 'YYYY-MM-DD'), TOTALGROSSREQUIREMENT FROM TMRPRUNDETAILS WHERE MRPRUNID = $1 ORDER BY SLNO", id));
        }

        [Fact]
        public void DeleteMRPRunRemovesTheRunWithItsLines()
        {
            SetUp();

            object deleted = Program.Run("MRPRunBLL", "DeleteMRPRun", new[] { "913201" }, TestDatabase.Login());

            Assert.Equal(true, deleted);
            Assert.Equal(0L, TestDatabase.Scalar("SELECT COUNT(*) FROM TMRPRUN"));
            Assert.Equal(0L, TestDatabase.Scalar("SELECT COUNT(*) FROM TMRPRUNDETAILS"));
        }

        /// <summary>
        /// Run 913201's lines for FG: on 12-05 a need of 30 against 10 in stock and 5 scheduled in,
        /// on 12-12 a need of 4 against 10 in stock.
        /// </summary>
        private static void ShortageLines()
        {
            TestDatabase.Execute("DELETE FROM TMRPRUNDETAILS");
            TestDatabase.Execute("DELETE FROM MUOM WHERE UOMID = 1341");
            TestDatabase.Execute("INSERT INTO MUOM (UOMID, UOMCODE, UOMNAME) VALUES (1341, 'NOS', 'Numbers')");
            TestDatabase.Execute("UPDATE MITEM SET PURCHASEUOMID = 1341 WHERE ITEMID = 1341");
            TestDatabase.Execute("INSERT INTO TMRPRUNDETAILS (MRPRUNDETAILID, MRPRUNID, SLNO, PLANITEMID, PLANSKUID, REQUIREDPERIOD, TOTALGROSSREQUIREMENT, SOH, SCHEDULEDRECEIPTS) VALUES "
                + "(913202, 913201, 1, 1341, 1341, '2026-12-05', 30, 10, 5), (913203, 913201, 2, 1341, 1341, '2026-12-12', 4, 10, 0)");
        }

        private static string ShortageCriteria(params string[] FieldsAndValues)
        {
            List<string> attributes = new List<string>();
            for (int i = 0; i < FieldsAndValues.Length; i += 2)
            {
                attributes.Add("{\"FieldName\":\"" + FieldsAndValues[i] + "\",\"FieldValue\":\"" + FieldsAndValues[i + 1] + "\",\"OperationType\":\"EqualTo\"}");
            }
            return "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[" + string.Join(",", attributes) + "]}]}";
        }

        [Fact]
        public void GetShortageReportGivesTheLinesShortAfterStockAndScheduledReceipts()
        {
            SetUp();
            ShortageLines();

            string json = (string)Program.Run("MRPRunBLL", "GetShortageReport", new[] { "0", "10", ShortageCriteria("MRPRunId", "913201", "MRPId", "1341", "ShortageRequired", "0", "ShortageWithScheduleReceipt", "0") }, TestDatabase.Login());

            Assert.Equal(new[] { "FG STD 2026-12-05 30 10 20 15 NOS" }, JsonConvert.DeserializeObject<List<MrpRunShortageReportDTO>>(json)
                .Select(r => r.ItemCode + " " + r.SkuCode + " " + r.RequirePeriod.ToString("yyyy-MM-dd") + " " + (double)r.GrossRequirement + " " + (double)r.SOH + " " + (double)r.Shortage + " " + (double)r.ShortageWithSchReceipts + " " + r.UOMCode));
        }

        [Fact]
        public void GetStageWiseShortageReportGivesTheShortLinesOfTheRun()
        {
            SetUp();
            ShortageLines();

            string json = (string)Program.Run("MRPRunBLL", "GetStageWiseShortageReport", new[] { "0", "10", ShortageCriteria("MRPRunId", "913201", "MRPId", "1341", "Type", "0", "ShortageRequired", "0") }, TestDatabase.Login());

            Assert.Equal(new[] { "FG STD 2026-12-05 30 10" }, JsonConvert.DeserializeObject<List<MrpRunShortageReportDTO>>(json)
                .Select(r => r.ItemCode + " " + r.SkuCode + " " + r.RequirePeriod.ToString("yyyy-MM-dd") + " " + (double)r.GrossRequirement + " " + (double)r.SOH));
        }
    }
}
