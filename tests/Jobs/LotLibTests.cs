/*
 * Tests lot lookup in LotLib against two seeded lots of one item and SKU. GetLotId finds an
 * existing lot by item, SKU and number without adding a row. GetLotIdFromMMdetail saves a new lot
 * when no lot has the given number. Both build their input through Lot.
 */
using Evrenia.MM.Example;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class LotLibTests
    {
        /// <summary>
        /// Lots 1155 (LT-1) and 1156 (LT-2) of item 1153 and SKU 1154, no process and no lot type.
        /// </summary>
        public LotLibTests()
        {
            TestDatabase.Execute("DELETE FROM TLOT");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 1153");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 1154");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (1153, 'YARN', 'Yarn')");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME) VALUES (1154, 'STD', 'Standard')");
            TestDatabase.Execute("INSERT INTO TLOT (LOTID, LOTNUMBER, ITEMID, SKUID, PROCESSID, LOTTYPEID, LOTDATE) VALUES (1155, 'LT-1', 1153, 1154, -1, -1, '2026-05-01'), (1156, 'LT-2', 1153, 1154, -1, -1, '2026-05-02')");
        }

        /// <summary>
        /// Builds a new lot (LotId 0) for item 1153 and SKU 1154, where only the lot number varies.
        /// </summary>
        static string Lot(string Number)
        {
            return "{\"LotId\":0,\"LotLotNumber\":\"" + Number + "\",\"ItemId\":1153,\"SKUId\":1154,\"ProcessId\":-1,\"LotTypeId\":-1,\"LotLotDate\":\"2026-05-04T00:00:00\"}";
        }

        [Fact]
        public void GetLotIdGivesTheLotOfTheSameItemSKUAndNumber()
        {
            int id = (int)Program.Run("LotLib", "GetLotId", new[] { Lot("LT-2") }, TestDatabase.Login());

            Assert.Equal(1156, id);
            // The lookup adds no row: item 1153 still has lots 1155 and 1156 only.
            Assert.Equal(new[] { "1155", "1156" }, TestDatabase.Rows("SELECT LOTID FROM TLOT WHERE ITEMID = 1153 ORDER BY 1"));
        }

        [Fact]
        public void GetLotIdFromMMdetailSavesANewLotWhereNoneHasTheNumber()
        {
            int id = (int)Program.Run("LotLib", "GetLotIdFromMMdetail", new[] { Lot("LT-9") }, TestDatabase.Login());

            // The one new row, besides the seeded pair, holds the returned id, number LT-9 and SKU
            // 1154.
            Assert.Equal(new[] { id + " LT-9 1154" }, TestDatabase.Rows("SELECT LOTID, LOTNUMBER, SKUID FROM TLOT WHERE ITEMID = 1153 AND LOTID NOT IN (1155, 1156)"));
        }
    }
}
