/*
 * Tests for ItemReasonLIB, which writes and reads TITEMREASON rows. Each row attaches a reason,
 * with good and rejected quantities, to a document header and line. Each test calls SetUp to empty
 * TITEMREASON and the entity and reason tables, then seeds one item, one SKU and two reasons.
 * Results are compared as rows rendered by Columns, and the expected rows show which header and
 * line type ids each save method writes.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using TalraVia.Poco;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class ItemReasonLIBTests
    {
        /// <summary>
        /// Renders each TITEMREASON row as one space-separated string. The quantities are cast to
        /// float8 so that 3 reads as 3, and ordering by OBJECTID keeps the list stable.
        /// </summary>
        private const string Columns = "SELECT OBJECTHEADERTYPEID || ' ' || OBJECTHEADERID || ' ' || OBJECTTYPEID || ' ' || OBJECTID || ' ' || ITEMID || ' ' || SKUID || ' ' || REASONID || ' ' || GOODQUANTITY::float8 || ' ' || REJECTEDQUANTITY::float8 FROM TITEMREASON ORDER BY OBJECTID";

        /// <summary>
        /// Empties MENTITY and MREASON completely, then seeds the six entity ids that appear as
        /// header and line type ids in the expected rows. It also seeds reasons 1271 and 1272, item
        /// 1251 and SKU 1261.
        /// </summary>
        private static void SetUp()
        {
            TestDatabase.Execute("DELETE FROM TITEMREASON");
            TestDatabase.Execute("DELETE FROM MENTITY");
            TestDatabase.Execute("DELETE FROM MREASON");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 1261");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 1251");
            TestDatabase.Execute("INSERT INTO MENTITY (ENTITYID) VALUES (-1899997952), (-1899997854), (-1899996101), (-1899996098), (-1399999705), (-1399999703)");
            TestDatabase.Execute("INSERT INTO MREASON (REASONID, REASONCODE) VALUES (1271, 'SCRATCH'), (1272, 'DENT')");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE) VALUES (1251, 'PLATE')");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE) VALUES (1261, 'PLATE-1')");
        }

        [Fact]
        public void ItemReasonFormAndSaveSavesTheReasonsOfTheProductionLines()
        {
            SetUp();
            string production = "{\"ProductionDate\":\"2026-03-01T00:00:00\",\"ProductionDetailArray\":[{\"ItemReasonArray\":[{\"ItemId\":1251,\"SKUId\":1261,\"ReasonId\":1271,\"ItemReasonRejectedQuantity\":3}]}]}";
            // The second argument supplies the ids: header 81 and, by position, detail 82 for the
            // first production line.
            string saved = "{\"Id\":81,\"ProductionDetailArray\":[{\"Id\":82}]}";

            // The fourth argument is written as the header type id of the new row.
            Program.Run("ItemReasonLIB", "ItemReasonFormAndSave", new[] { production, saved, "0", "-1399999705" }, TestDatabase.Login());

            // The good quantity is 0 because the production line sends none. The rejected 3 comes
            // from the reason entry.
            Assert.Equal(new[] { "-1399999705 81 -1399999703 82 1251 1261 1271 0 3" }, TestDatabase.Rows(Columns));
        }

        [Fact]
        public void GetItemReasonGivesOnlyTheReasonsOfTheHeader()
        {
            SetUp();
            // Row 1 matches on both type and header id. Row 2 has the same type but header 41, and
            // row 3 the same header 40 but another type.
            TestDatabase.Execute("INSERT INTO TITEMREASON (ITEMREASONID, OBJECTHEADERTYPEID, OBJECTHEADERID, REASONID) VALUES (1, -1899997952, 40, 1271), (2, -1899997952, 41, 1272), (3, -1899996101, 40, 1272)");

            IList<ItemReason> reasons = (IList<ItemReason>)Program.Run("ItemReasonLIB", "GetItemReason", new[] { "-1899997952", "40" }, TestDatabase.Login());

            Assert.Equal(new[] { "1 1271" }, reasons.Select(r => r.Id + " " + r.Reason.Id));
        }

        [Fact]
        public void ItemReasonSaveForMMReplacesTheReasonsOfTheDocumentLines()
        {
            SetUp();
            TestDatabase.Execute("INSERT INTO TITEMREASON (ITEMREASONID, OBJECTHEADERTYPEID, OBJECTHEADERID, OBJECTID, REASONID) VALUES (1, -1899997952, 50, 1, 1272)");
            string head = "{\"MMHeadId\":50,\"MMHeadDate\":\"2026-03-02T00:00:00\",\"MMDetailArray\":[{\"MMDetailId\":51,\"ItemId\":1251,\"SKUId\":1261,\"MMDetailGoodQuantity\":9,\"ItemReasonDTOArray\":[{\"ReasonId\":1271,\"ItemReasonRejectedQuantity\":1}]}]}";

            Program.Run("ItemReasonLIB", "ItemReasonSaveForMM", new[] { head, "1" }, TestDatabase.Login());

            Assert.Equal(new[] { "-1899997952 50 -1899997854 51 1251 1261 1271 9 1" }, TestDatabase.Rows(Columns));
        }

        [Fact]
        public void ItemReasonSaveForInspectionSavesTheReasonsOfTheInspectionLines()
        {
            SetUp();
            // The inspection line spells the SKU field SkuId, where the MM line uses SKUId.
            string inspection = "{\"InspectionId\":60,\"InspectionDate\":\"2026-03-03T00:00:00\",\"InspectionDetailArray\":[{\"InspectionDetailId\":61,\"ItemId\":1251,\"SkuId\":1261,\"InspectionDetailGoodQuantity\":4,\"ItemReasonDTOArray\":[{\"ReasonId\":1272,\"ItemReasonRejectedQuantity\":2}]}]}";

            Program.Run("ItemReasonLIB", "ItemReasonSaveForInspection", new[] { inspection, "0" }, TestDatabase.Login());

            // The header and line type ids differ from the MM save's pair. Good 4 comes from the
            // line and rejected 2 from the reason entry.
            Assert.Equal(new[] { "-1899996101 60 -1899996098 61 1251 1261 1272 4 2" }, TestDatabase.Rows(Columns));
        }
    }
}
