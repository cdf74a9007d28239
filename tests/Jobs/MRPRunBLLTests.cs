/*
 * Drives saving and deleting MRP runs, and three report calls, through Program.Run against the
 * test database. SetUp empties the run tables and seeds MRP 1341 with item FG, SKU STD and run
 * 913201, which holds one line. ShortageLines must follow SetUp, because it updates item 1341 and
 * refers to run 913201. It replaces the lines with two that carry stock and scheduled receipts,
 * and gives the item purchase unit NOS. ShortageCriteria builds the EqualTo criteria JSON that the
 * shortage reports take. The schedule receipt test seeds its own purchase-order rows under id
 * 8802.
 */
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
            // Both run tables are emptied without a filter, lines before runs. Only run 913201 and
            // its line exist afterwards, which the delete test relies on when it expects zero
            // rows.
            TestDatabase.Execute("DELETE FROM TMRPRUNDETAILS");
            TestDatabase.Execute("DELETE FROM TMRPRUN");
            // Only the master ids seeded below are removed, so their inserts don't collide with an
            // earlier run.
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
            // MRPRunId is left unset, so the save creates a new run. Its id comes back from
            // Program.Run and is used to read the rows.
            MRPRunDTO run = new MRPRunDTO { MRPId = 1341, MRPRunMRPDate = new DateTime(2026, 12, 13), MRPRunType = 1, MRPRunDetailArray = new List<MRPRunDetailDTO>
            {
                new MRPRunDetailDTO { MRPRunDetailSlNo = 1, PlanItemId = 1341, PlanSKUId = 1341, MRPRunDetailRequiredPeriod = new DateTime(2026, 12, 20), MRPRunDetailTotalGrossRequirement = 30 },
                new MRPRunDetailDTO { MRPRunDetailSlNo = 2, PlanItemId = 1341, PlanSKUId = 1341, MRPRunDetailRequiredPeriod = new DateTime(2026, 12, 27), MRPRunDetailTotalGrossRequirement = 45 }
            } };

            int id = (int)Program.Run("MRPRunBLL", "SaveMRPRun", new[] { JsonConvert.SerializeObject(run) }, TestDatabase.Login());

            // Dates are read back through TO_CHAR as text, so the comparison doesn't depend on how
            // a date value would be formatted.
            Assert.Equal(new[] { "1341 2026-12-13 1" }, TestDatabase.Rows("SELECT MRPID, TO_CHAR(MRPDATE, 'YYYY-MM-DD'), TYPE FROM TMRPRUN WHERE MRPRUNID = $1", id));
            Assert.Equal(new[] { "1 2026-12-20 30", "2 2026-12-27 45" }, TestDatabase.Rows("SELECT SLNO, TO_CHAR(REQUIREDPERIOD, 'YYYY-MM-DD'), TOTALGROSSREQUIREMENT FROM TMRPRUNDETAILS WHERE MRPRUNID = $1 ORDER BY SLNO", id));
        }

        [Fact]
        public void DeleteMRPRunRemovesTheRunWithItsLines()
        {
            SetUp();

            // The result stays an object and is compared with true, so a result that isn't a bool
            // fails the assertion instead of failing the cast.
            object deleted = Program.Run("MRPRunBLL", "DeleteMRPRun", new[] { "913201" }, TestDatabase.Login());

            Assert.Equal(true, deleted);
            // COUNT(*) comes back as a 64-bit value, hence 0L. Both counts reach zero only if the
            // run and its single line from SetUp were both removed.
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

        /// <summary>
        /// Expects an even count, taken as pairs in order: a field name, then its value. Each pair
        /// becomes one EqualTo attribute in a single section. For example, ("MRPRunId", "913201")
        /// yields one attribute with FieldName MRPRunId and FieldValue 913201. Values are
        /// concatenated without escaping, so they must not contain quotes.
        /// </summary>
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

            // On 12-05 the need of 30 against 10 in stock leaves 20 short, and with 5 scheduled
            // in, 15 short. On 12-12 the need of 4 against 10 in stock is not short, so only one
            // row is expected. NOS comes from the purchase unit set in ShortageLines.
            string json = (string)Program.Run("MRPRunBLL", "GetShortageReport", new[] { "0", "10", ShortageCriteria("MRPRunId", "913201", "MRPId", "1341", "ShortageRequired", "0", "ShortageWithScheduleReceipt", "0") }, TestDatabase.Login());

            Assert.Equal(new[] { "FG STD 2026-12-05 30 10 20 15 NOS" }, JsonConvert.DeserializeObject<List<MrpRunShortageReportDTO>>(json)
                .Select(r => r.ItemCode + " " + r.SkuCode + " " + r.RequirePeriod.ToString("yyyy-MM-dd") + " " + (double)r.GrossRequirement + " " + (double)r.SOH + " " + (double)r.Shortage + " " + (double)r.ShortageWithSchReceipts + " " + r.UOMCode));
        }

        [Fact]
        public void GetStageWiseShortageReportGivesTheShortLinesOfTheRun()
        {
            SetUp();
            ShortageLines();

            // The same data gives one row: the 12-05 line, with 30 needed against 10 in stock. The
            // 12-12 line, 4 against 10, is not short.
            string json = (string)Program.Run("MRPRunBLL", "GetStageWiseShortageReport", new[] { "0", "10", ShortageCriteria("MRPRunId", "913201", "MRPId", "1341", "Type", "0", "ShortageRequired", "0") }, TestDatabase.Login());

            Assert.Equal(new[] { "FG STD 2026-12-05 30 10" }, JsonConvert.DeserializeObject<List<MrpRunShortageReportDTO>>(json)
                .Select(r => r.ItemCode + " " + r.SkuCode + " " + r.RequirePeriod.ToString("yyyy-MM-dd") + " " + (double)r.GrossRequirement + " " + (double)r.SOH));
        }

        [Fact]
        public void GetStageWiseShortageReportGivesOnlyTheLinesOfTheRunAsked()
        {
            SetUp();
            ShortageLines();
            // A later run 913211 of the same MRP, short too: 50 needed on 12-19 against 10 in stock.
            TestDatabase.Execute("INSERT INTO TMRPRUN (MRPRUNID, MRPID, MRPDATE, TYPE) VALUES (913211, 1341, '2026-12-14', 1)");
            // This line is short too, so if it appeared in the result, the report would be
            // ignoring the MRPRunId in the criteria. The check expects it absent.
            TestDatabase.Execute("INSERT INTO TMRPRUNDETAILS (MRPRUNDETAILID, MRPRUNID, SLNO, PLANITEMID, PLANSKUID, REQUIREDPERIOD, TOTALGROSSREQUIREMENT, SOH, SCHEDULEDRECEIPTS) VALUES (913212, 913211, 1, 1341, 1341, '2026-12-19', 50, 10, 0)");

            // The criteria still name run 913201, even though run 913211 belongs to the same MRP
            // 1341.
            string json = (string)Program.Run("MRPRunBLL", "GetStageWiseShortageReport", new[] { "0", "10", ShortageCriteria("MRPRunId", "913201", "MRPId", "1341", "Type", "0", "ShortageRequired", "0") }, TestDatabase.Login());

            Assert.Equal(new[] { "FG STD 2026-12-05 30 10" }, JsonConvert.DeserializeObject<List<MrpRunShortageReportDTO>>(json)
                .Select(r => r.ItemCode + " " + r.SkuCode + " " + r.RequirePeriod.ToString("yyyy-MM-dd") + " " + (double)r.GrossRequirement + " " + (double)r.SOH));
        }

        [Fact]
        public void ScheduleReceiptReportGivesWhatIsStillToComeOnEachScheduleOfAnOrder()
        {
            // PO/88 orders 10 valves in two schedules of 5; 4 came (6 pending), so 1 of the first and 5 of the second are to come.
            TestDatabase.Execute("DELETE FROM TMMSCHEDULE WHERE DOCUMENTDETAILID = 8802");
            // Rows keyed 8802 are cleared from schedules, pending allocation and allocation up
            // through detail, header and masters, so the inserts below can be rerun.
            TestDatabase.Execute("DELETE FROM TPENDINGALLOCATION WHERE ALLOTEDALLOCATIONID = 8802");
            TestDatabase.Execute("DELETE FROM TALLOCATION WHERE ALLOCATIONID = 8802");
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTID = 8802");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID = 8802");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 8802");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 8802");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 8802");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (8802, 'VALVE', 'Valve')");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME) VALUES (8802, 'VALVE-S', 'Valve std')");
            // This class row is not deleted above. ON CONFLICT DO NOTHING lets the insert pass
            // when the row already exists.
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONCLASS (BIZTRANSACTIONCLASSID, BIZTRANSACTIONCLASSCODE, STOCKPOSTTYPE) VALUES (-1499999975, 'PO', 0) ON CONFLICT DO NOTHING");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (8802, 'PO88', 'Purchase order', -1499999975, 1, 1)");
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, DOCUMENTNUMBER, DOCUMENTDATE, BIZTRANSACTIONTYPEID, OUID, STATUS) VALUES (8802, 'PO/88', '2099-04-01', 8802, 1, 1)");
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, SLNO, ITEMID, SKUID, TRANSACTIONACTUALQUANTITY, PLANDELIVERYDATE) VALUES (8802, 8802, 1, 8802, 8802, 10, '2099-05-01')");
            TestDatabase.Execute("INSERT INTO TALLOCATION (ALLOCATIONID, ALLOTEDALLOCATIONID, BIZTRANSACTIONTYPEID, ALLOCATIONNATURE, ALLOCATIONTYPE, OBJECTHEADERTYPEID, OBJECTHEADERID, OBJECTTYPEID, OBJECTID, QUANTITY) VALUES (8802, -1, 8802, 1, 0, -1899997952, 8802, -1899997854, 8802, 10)");
            // 10 were allotted and 6 are still pending, so 4 have been received against this order
            // line.
            TestDatabase.Execute("INSERT INTO TPENDINGALLOCATION (ALLOTEDALLOCATIONID, PREALLOTEDALLOCATIONID, BIZTRANSACTIONTYPEID, OBJECTHEADERID, OBJECTTYPEID, OBJECTID, ITEMID, SKUID, OUID, QUANTITY, PENDINGQUANTITY) VALUES (8802, -1, 8802, 8802, -1899997854, 8802, 8802, 8802, 1, 10, 6)");
            // The two schedules split the 10 ordered into 5 each, dated a month apart.
            TestDatabase.Execute("INSERT INTO TMMSCHEDULE (MMSCHEDULEID, DOCUMENTID, DOCUMENTDETAILID, SLNO, SCHEDULEDATE, SCHEDULEQUANTITY) VALUES (8802, 8802, 8802, 1, '2099-05-01', 5), (8803, 8802, 8802, 2, '2099-06-01', 5)");

            string json = (string)Program.Run("MRPRunBLL", "ScheduleReceiptReport", new[] { "0", "10", StockReportRows.Criteria(null, null, "ItemId", "8802") }, TestDatabase.Login());

            // Fields picks the named values from each JSON row. Sorting the joined strings makes
            // the check independent of the report's row order.
            Assert.Equal(new[] { "VALVE VALVE-S 2099-05-01 1", "VALVE VALVE-S 2099-06-01 5" },
                StockReportRows.Fields(json, "ItemCode", "SkuCode", "ScheduleDate", "PurchaseOrder_SchedulePending").OrderBy(r => r));
        }
    }
}
