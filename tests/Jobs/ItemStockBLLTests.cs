using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.ItemStock;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class ItemStockBLLTests
    {
        /// <summary>
        /// Store 1175 (of party branch 1176) holding items 1171 and 1172 (SKU 1173, UOM 1174): stock rows
        /// 11701 (bolt, critical, bin R1), 11702 (nut, bin R1) and 11703 (nut, bin R2); store 1177 holds
        /// row 11704 (bolt, bin R7).
        /// </summary>
        public ItemStockBLLTests()
        {
            TestDatabase.Execute("DELETE FROM MITEMSTOCK WHERE ITEMID IN (1171, 1172) OR STOREID IN (1175, 1177)");
            TestDatabase.Execute("DELETE FROM MITEMOU WHERE ITEMID IN (1171, 1172)");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID IN (1171, 1172)");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 1173");
            TestDatabase.Execute("DELETE FROM MUOM WHERE UOMID = 1174");
            TestDatabase.Execute("DELETE FROM MSTORE WHERE STOREID IN (1175, 1177)");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (1171, 'BOLT', 'Bolt'), (1172, 'NUT', 'Nut')");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME) VALUES (1173, 'M6', 'M6')");
            TestDatabase.Execute("INSERT INTO MUOM (UOMID, UOMCODE, UOMNAME) VALUES (1174, 'NOS', 'Numbers')");
            TestDatabase.Execute("INSERT INTO MSTORE (STOREID, STORECODE, STORENAME, OUID, PARTYBRANCHID) VALUES (1175, 'MAIN', 'Main store', 1, 1176), (1177, 'SIDE', 'Side store', 1, -1)");
            TestDatabase.Execute("INSERT INTO MITEMSTOCK (ITEMSTOCKID, STOREID, ITEMID, SKUID, UOMID, ISCRITICAL, STOCKONHAND, ROL, BINNUMBER) VALUES "
                + "(11701, 1175, 1171, 1173, 1174, 1, 5, 20, 'R1'), (11702, 1175, 1172, 1173, 1174, 0, 50, 10, 'R1'), (11703, 1175, 1172, 1173, 1174, 0, 40, 10, 'R2'), (11704, 1177, 1171, 1173, 1174, 0, 9, 2, 'R7')");
        }

        static string Criteria(string FieldName, string FieldValue)
        {
            return "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"" + FieldName + "\",\"FieldValue\":\"" + FieldValue + "\",\"OperationType\":\"EqualTo\"}]}]}";
        }

        [Fact]
        public void GetItemStockOnCriteriaGivesTheStockRowsOfTheItemWithTheirStoreAndUOM()
        {
            string json = (string)Program.Run("ItemStockBLL", "GetItemStockOnCriteria", new[] { Criteria("ItemId", "1171") }, TestDatabase.Login());

            List<ItemStockDTO> rows = JsonConvert.DeserializeObject<List<ItemStockDTO>>(json);
            Assert.Equal(new[] { "11701 MAIN BOLT M6 NOS 5 20", "11704 SIDE BOLT M6 NOS 9 2" }, rows.OrderBy(r => r.ItemStockId).Select(r => r.ItemStockId + " " + r.StoreCode + " " + r.ItemCode + " " + r.SKUCode + " " + r.UOMCode + " " + r.ItemStockStockOnHand + " " + r.ItemStockRol));
        }

        [Fact]
        public void GetSelectListItemStockGivesEachBinNumberOfTheStoreOnce()
        {
            string json = (string)Program.Run("ItemStockBLL", "GetSelectListItemStock", new[] { Criteria("Store.Id", "1175") }, TestDatabase.Login());

            List<ItemStockPicklistDTO> bins = JsonConvert.DeserializeObject<List<ItemStockPicklistDTO>>(json);
            Assert.Equal(new[] { "R1", "R2" }, bins.Select(b => b.BinNumber).OrderBy(b => b));
        }

        [Fact]
        public void GetCriticalItemStockGivesTheUncriticalRowsOfTheStoresOfThePartyBranch()
        {
            string json = (string)Program.Run("ItemStockBLL", "GetCriticalItemStock", new[] { "1176" }, TestDatabase.Login());

            List<CriticalItemStockDTO> rows = JsonConvert.DeserializeObject<List<CriticalItemStockDTO>>(json);
            Assert.Equal(new[] { "NUT 40 10 NOS", "NUT 50 10 NOS" }, rows.Select(r => r.ItemCode + " " + r.StockOnHand + " " + r.Rol + " " + r.UOMCode).OrderBy(r => r));
        }

        [Fact]
        public void DeleteItemStockOnStoreRemovesTheNamedRowsOnly()
        {
            bool deleted = (bool)Program.Run("ItemStockBLL", "DeleteItemStockOnStore", new[] { "[{\"ItemStockId\":11703,\"ItemId\":1172},{\"ItemStockId\":11704,\"ItemId\":1172}]" }, TestDatabase.Login());

            Assert.True(deleted);
            Assert.Equal(new[] { "11701", "11702", "11704" }, TestDatabase.Rows("SELECT ITEMSTOCKID FROM MITEMSTOCK WHERE ITEMID IN (1171, 1172) ORDER BY 1"));
        }

        [Fact]
        public void SaveItemStockBasedOnUpdateUpdatesTheRowOfTheItemStoreAndSKU()
        {
            string stock = "[{\"ItemStockId\":0,\"StoreId\":1177,\"ItemId\":1171,\"SKUId\":1173,\"UOMId\":1174,\"ItemStockStockOnHand\":7,\"ItemStockRol\":3,\"ItemStockBinNumber\":\"R9\",\"CycleClassId\":-1,\"BinId\":-1}]";

            bool saved = (bool)Program.Run("ItemStockBLL", "SaveItemStockBasedOnUpdate", new[] { stock }, TestDatabase.Login());

            Assert.True(saved);
            Assert.Equal(new[] { "11701 1175 5 20 R1", "11704 1177 7 3 R9" }, TestDatabase.Rows("SELECT ITEMSTOCKID, STOREID, STOCKONHAND, ROL, BINNUMBER FROM MITEMSTOCK WHERE ITEMID = 1171 ORDER BY 1"));
        }

        [Fact]
        public void GetItemStockDetailGivesTheStockRowsOfTheStore()
        {
            string json = (string)Program.Run("ItemStockBLL", "GetItemStockDetail", new[] { "1175", Criteria("StoreId", "1175") }, TestDatabase.Login());

            List<ItemStockDTO> rows = JsonConvert.DeserializeObject<List<ItemStockDTO>>(json);
            Assert.Equal(new[] { "11701 BOLT R1 1", "11702 NUT R1 0", "11703 NUT R2 0" }, rows.Where(r => r.StoreId == 1175).Select(r => r.ItemStockId + " " + r.ItemCode + " " + r.ItemStockBinNumber + " " + r.ItemStockIsCritical).OrderBy(r => r));
            Assert.DoesNotContain(rows, r => r.ItemStockId == 11704);
        }

        [Fact]
        public void GetItemStockBinNumberPicklistGivesEachStockBinNumberOnce()
        {
            string json = (string)Program.Run("ItemStockBLL", "GetItemStockBinNumberPicklist", new[] { "{}" }, TestDatabase.Login());

            List<ItemStockPicklistDTO> bins = JsonConvert.DeserializeObject<List<ItemStockPicklistDTO>>(json);
            Assert.Equal(new[] { "R1", "R2", "R7" }, bins.Select(b => b.BinNumber).Where(b => b == "R1" || b == "R2" || b == "R7").OrderBy(b => b));
        }
    }
}
