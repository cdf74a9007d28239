using System;
using System.Collections.Generic;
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
    }
}
