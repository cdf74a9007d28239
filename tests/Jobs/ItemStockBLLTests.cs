/*
 * Tests ItemStockBLL's stock-row queries, reports and saves against MITEMSTOCK. The constructor
 * seeds a small set of stores and stock rows before each test, because xUnit builds a new instance
 * of the class for every test. PlantStock adds a larger set with categories, a warehouse and bins
 * for the report and bin tests. Criteria builds the single EqualTo condition that most calls take.
 * Tests that add stock, plan lines or unit links of their own delete them again, some before their
 * assertions run.
 */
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
        /// 11701 (bolt, ISCRITICAL 1: not critical, bin R1), 11702 (nut, critical, bin R1) and 11703 (nut, critical, bin R2); store 1177 holds
        /// row 11704 (bolt, bin R7).
        /// </summary>
        public ItemStockBLLTests()
        {
            // Deletes by item and by store, so rows that any earlier save put into these stores go
            // too. Stock rows are removed before the items, stores and units they point at.
            TestDatabase.Execute("DELETE FROM MITEMSTOCK WHERE ITEMID IN (1171, 1172) OR STOREID IN (1175, 1177)");
            TestDatabase.Execute("DELETE FROM MITEMOU WHERE ITEMID IN (1171, 1172)");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID IN (1171, 1172)");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 1173");
            TestDatabase.Execute("DELETE FROM MUOM WHERE UOMID = 1174");
            TestDatabase.Execute("DELETE FROM MSTORE WHERE STOREID IN (1175, 1177)");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (1171, 'BOLT', 'Bolt'), (1172, 'NUT', 'Nut')");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME) VALUES (1173, 'M6', 'M6')");
            TestDatabase.Execute("INSERT INTO MUOM (UOMID, UOMCODE, UOMNAME) VALUES (1174, 'NOS', 'Numbers')");
            // Store 1175 belongs to party branch 1176, while 1177 has branch -1, so only the main
            // store's rows can be reached through the branch.
            TestDatabase.Execute("INSERT INTO MSTORE (STOREID, STORECODE, STORENAME, OUID, PARTYBRANCHID) VALUES (1175, 'MAIN', 'Main store', 1, 1176), (1177, 'SIDE', 'Side store', 1, -1)");
            TestDatabase.Execute("INSERT INTO MITEMSTOCK (ITEMSTOCKID, STOREID, ITEMID, SKUID, UOMID, ISCRITICAL, STOCKONHAND, ROL, BINNUMBER) VALUES "
                + "(11701, 1175, 1171, 1173, 1174, 1, 5, 20, 'R1'), (11702, 1175, 1172, 1173, 1174, 0, 50, 10, 'R1'), (11703, 1175, 1172, 1173, 1174, 0, 40, 10, 'R2'), (11704, 1177, 1171, 1173, 1174, 0, 9, 2, 'R7')");
        }

        /// <summary>
        /// FieldValue is always written as a JSON string, e.g. Criteria("ItemId", "1171") gives
        /// "FieldValue":"1171".
        /// </summary>
        static string Criteria(string FieldName, string FieldValue)
        {
            return "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"" + FieldName + "\",\"FieldValue\":\"" + FieldValue + "\",\"OperationType\":\"EqualTo\"}]}]}";
        }

        [Fact]
        public void GetItemStockOnCriteriaGivesTheStockRowsOfTheItemWithTheirStoreAndUOM()
        {
            string json = (string)Program.Run("ItemStockBLL", "GetItemStockOnCriteria", new[] { Criteria("ItemId", "1171") }, TestDatabase.Login());

            List<ItemStockDTO> rows = JsonConvert.DeserializeObject<List<ItemStockDTO>>(json);
            // Item 1171 has one row in each store. Store, item, SKU and UOM ids come back as
            // codes, and on hand and ROL come back as seeded.
            Assert.Equal(new[] { "11701 MAIN BOLT M6 NOS 5 20", "11704 SIDE BOLT M6 NOS 9 2" }, rows.OrderBy(r => r.ItemStockId).Select(r => r.ItemStockId + " " + r.StoreCode + " " + r.ItemCode + " " + r.SKUCode + " " + r.UOMCode + " " + r.ItemStockStockOnHand + " " + r.ItemStockRol));
        }

        [Fact]
        public void GetItemStockOnCriteriaTakesThePlannedQuantitiesOfTheSKUOffTheReorderLevelInOneRow()
        {
            // Two work plan lines of SKU 1173 plan 3 and 4.
            TestDatabase.Execute("DELETE FROM TWORKPLANDETAIL WHERE WORKPLANDETAILID IN (11705, 11706) OR SKUID = 1173");
            // Both lines are for SKU 1173, the SKU of every seeded stock row.
            TestDatabase.Execute("INSERT INTO TWORKPLANDETAIL (WORKPLANDETAILID, WORKPLANID, SKUID, PLANNEDQUANTITY) VALUES (11705, 1178, 1173, 3), (11706, 1178, 1173, 4)");
            // The finally block removes the plan lines even when the call or an assertion fails,
            // because the constructor does not clear TWORKPLANDETAIL.
            try
            {
                string json = (string)Program.Run("ItemStockBLL", "GetItemStockOnCriteria", new[] { Criteria("ItemId", "1171") }, TestDatabase.Login());

                List<ItemStockDTO> rows = JsonConvert.DeserializeObject<List<ItemStockDTO>>(json);
                // The planned 3 + 4 = 7 is taken off each row's ROL: 20 - 7 = 13 in the main store
                // and 2 - 7 = -5 in the side store, so the result can fall below zero.
                Assert.Equal(new[] { "11701 MAIN 13", "11704 SIDE -5" }, rows.OrderBy(r => r.ItemStockId).Select(r => r.ItemStockId + " " + r.StoreCode + " " + r.ItemStockRol));
            }
            finally
            {
                TestDatabase.Execute("DELETE FROM TWORKPLANDETAIL WHERE WORKPLANDETAILID IN (11705, 11706)");
            }
        }

        [Fact]
        public void GetSelectListItemStockGivesEachBinNumberOfTheStoreOnce()
        {
            // Store 1175 has rows in bin R1 twice and in bin R2 once.
            string json = (string)Program.Run("ItemStockBLL", "GetSelectListItemStock", new[] { Criteria("Store.Id", "1175") }, TestDatabase.Login());

            List<ItemStockPicklistDTO> bins = JsonConvert.DeserializeObject<List<ItemStockPicklistDTO>>(json);
            // R1 is listed once, although rows 11701 and 11702 share it.
            Assert.Equal(new[] { "R1", "R2" }, bins.Select(b => b.BinNumber).OrderBy(b => b));
        }

        [Fact]
        public void GetCriticalItemStockGivesTheCriticalRowsOfTheStoresOfThePartyBranch()
        {
            // The argument is a party branch, not a store; store 1175 is reached through its
            // PARTYBRANCHID 1176.
            string json = (string)Program.Run("ItemStockBLL", "GetCriticalItemStock", new[] { "1176" }, TestDatabase.Login());

            List<CriticalItemStockDTO> rows = JsonConvert.DeserializeObject<List<CriticalItemStockDTO>>(json);
            // Both nut rows, 11702 and 11703, come back. Bolt row 11701 is not critical, and store
            // 1177 is not under this branch.
            Assert.Equal(new[] { "NUT 40 10 NOS", "NUT 50 10 NOS" }, rows.Select(r => r.ItemCode + " " + r.StockOnHand + " " + r.Rol + " " + r.UOMCode).OrderBy(r => r));
        }

        [Fact]
        public void DeleteItemStockOnStoreRemovesTheNamedRowsOnly()
        {
            // Row 11703 is a nut row, but 11704 is a bolt row, so the pair 11704 and 1172 matches
            // nothing.
            bool deleted = (bool)Program.Run("ItemStockBLL", "DeleteItemStockOnStore", new[] { "[{\"ItemStockId\":11703,\"ItemId\":1172},{\"ItemStockId\":11704,\"ItemId\":1172}]" }, TestDatabase.Login());

            Assert.True(deleted);
            // Only 11703 is gone, because a row is removed only when both its id and its item
            // match.
            Assert.Equal(new[] { "11701", "11702", "11704" }, TestDatabase.Rows("SELECT ITEMSTOCKID FROM MITEMSTOCK WHERE ITEMID IN (1171, 1172) ORDER BY 1"));
        }

        [Fact]
        public void SaveItemStockBasedOnUpdateUpdatesTheRowOfTheItemStoreAndSKU()
        {
            // ItemStockId is 0, yet store 1177, item 1171 and SKU 1173 already have row 11704.
            string stock = "[{\"ItemStockId\":0,\"StoreId\":1177,\"ItemId\":1171,\"SKUId\":1173,\"UOMId\":1174,\"ItemStockStockOnHand\":7,\"ItemStockRol\":3,\"ItemStockBinNumber\":\"R9\",\"CycleClassId\":-1,\"BinId\":-1}]";

            bool saved = (bool)Program.Run("ItemStockBLL", "SaveItemStockBasedOnUpdate", new[] { stock }, TestDatabase.Login());

            Assert.True(saved);
            // Row 11704 keeps its id and takes on hand 7, ROL 3 and bin R9. No new row appears,
            // and 11701 in the other store is untouched.
            Assert.Equal(new[] { "11701 1175 5 20 R1", "11704 1177 7 3 R9" }, TestDatabase.Rows("SELECT ITEMSTOCKID, STOREID, STOCKONHAND, ROL, BINNUMBER FROM MITEMSTOCK WHERE ITEMID = 1171 ORDER BY 1"));
        }

        [Fact]
        public void GetItemStockDetailGivesTheStockRowsOfTheStore()
        {
            // The store id is sent both as the first argument and in the criteria.
            string json = (string)Program.Run("ItemStockBLL", "GetItemStockDetail", new[] { "1175", Criteria("StoreId", "1175") }, TestDatabase.Login());

            List<ItemStockDTO> rows = JsonConvert.DeserializeObject<List<ItemStockDTO>>(json);
            // IsCritical comes back as stored: 1 for the bolt and 0 for the nuts.
            Assert.Equal(new[] { "11701 BOLT R1 1", "11702 NUT R1 0", "11703 NUT R2 0" }, rows.Where(r => r.StoreId == 1175).Select(r => r.ItemStockId + " " + r.ItemCode + " " + r.ItemStockBinNumber + " " + r.ItemStockIsCritical).OrderBy(r => r));
            // The side store's row 11704 must not appear.
            Assert.DoesNotContain(rows, r => r.ItemStockId == 11704);
        }

        [Fact]
        public void GetItemStockBinNumberPicklistGivesEachStockBinNumberOnce()
        {
            string json = (string)Program.Run("ItemStockBLL", "GetItemStockBinNumberPicklist", new[] { "{}" }, TestDatabase.Login());

            List<ItemStockPicklistDTO> bins = JsonConvert.DeserializeObject<List<ItemStockPicklistDTO>>(json);
            // Only the three fixture bins are compared, because other tests, such as the
            // PlantStock ones, leave other bin numbers in the table.
            Assert.Equal(new[] { "R1", "R2", "R7" }, bins.Select(b => b.BinNumber).Where(b => b == "R1" || b == "R2" || b == "R7").OrderBy(b => b));
        }

        /// <summary>
        /// Unit 3144 (plant) with stores 3145 (main) and 3148 (side); items 3146 (bolt) and 3147 (nut) of category 3140,
        /// sub-category 3141 and group 3142, SKU 3149, UOM 3143, cycle class 3150; warehouse 3151 of the main store with
        /// bins 3153 (S31A), 3154 (S31B) and 3155 (no number). Stock rows: 31451 (bolt, main, bin S31A), 31452 (nut, main, bin
        /// 3155), 31481 (bolt, side, no bin).
        /// </summary>
        static void PlantStock()
        {
            // Store 3158 is included so that the store added by the item-save test is cleared on
            // the next run.
            TestDatabase.Execute("DELETE FROM MITEMSTOCK WHERE ITEMID IN (3146, 3147) OR STOREID IN (3145, 3148, 3158)");
            TestDatabase.Execute("DELETE FROM MITEMOU WHERE ITEMID IN (3146, 3147)");
            TestDatabase.Execute("DELETE FROM MBIN WHERE BINID IN (3153, 3154, 3155) OR WAREHOUSEID = 3151");
            TestDatabase.Execute("DELETE FROM MWAREHOUSE WHERE WAREHOUSEID = 3151");
            TestDatabase.Execute("DELETE FROM MBINTYPE WHERE BINTYPEID = 3152");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID IN (3146, 3147)");
            TestDatabase.Execute("DELETE FROM MSTORE WHERE STOREID IN (3145, 3148, 3158)");
            TestDatabase.Execute("DELETE FROM MITEMCATEGORY WHERE ITEMCATEGORYID = 3140");
            TestDatabase.Execute("DELETE FROM MITEMSUBCATEGORY WHERE ITEMSUBCATEGORYID = 3141");
            TestDatabase.Execute("DELETE FROM MITEMGROUP WHERE ITEMGROUPID = 3142");
            TestDatabase.Execute("DELETE FROM MUOM WHERE UOMID = 3143");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 3149");
            TestDatabase.Execute("DELETE FROM MCYCLECLASS WHERE CYCLECLASSID = 3150");
            TestDatabase.Execute("INSERT INTO MITEMCATEGORY (ITEMCATEGORYID, ITEMCATEGORYCODE, ITEMCATEGORYNAME) VALUES (3140, 'FAST', 'Fasteners')");
            TestDatabase.Execute("INSERT INTO MITEMSUBCATEGORY (ITEMSUBCATEGORYID, ITEMSUBCATEGORYCODE, ITEMSUBCATEGORYNAME) VALUES (3141, 'BOLTS', 'Bolts')");
            TestDatabase.Execute("INSERT INTO MITEMGROUP (ITEMGROUPID, ITEMGROUPCODE, ITEMGROUPNAME) VALUES (3142, 'STEEL', 'Steel')");
            TestDatabase.Execute("INSERT INTO MUOM (UOMID, UOMCODE, UOMNAME) VALUES (3143, 'NOS', 'Numbers')");
            // OU 3144 may already exist from an earlier run. ON CONFLICT (OUID) DO NOTHING stops
            // the insert failing then.
            TestDatabase.Execute("INSERT INTO MORGANIZATIONUNIT (OUID, ORGANIZATIONUNITCODE, ORGANIZATIONUNITNAME) VALUES (3144, 'PLT', 'Plant') ON CONFLICT (OUID) DO NOTHING");
            TestDatabase.Execute("INSERT INTO MSTORE (STOREID, STORECODE, STORENAME, OUID) VALUES (3145, 'MAIN', 'Main store', 3144), (3148, 'SIDE', 'Side store', 3144)");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME, CATEGORYID, SUBCATEGORYID, ITEMGROUPID) VALUES (3146, 'BOLT', 'Bolt', 3140, 3141, 3142), (3147, 'NUT', 'Nut', 3140, 3141, 3142)");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME) VALUES (3149, 'M6', 'M6')");
            TestDatabase.Execute("INSERT INTO MCYCLECLASS (CYCLECLASSID, CYCLECLASS, DESCRIPTION) VALUES (3150, 'A', 'Monthly')");
            TestDatabase.Execute("INSERT INTO MWAREHOUSE (WAREHOUSEID, WAREHOUSECODE, WAREHOUSENAME, STOREID) VALUES (3151, 'WH1', 'Warehouse one', 3145)");
            TestDatabase.Execute("INSERT INTO MBINTYPE (BINTYPEID, BINTYPECODE, BINTYPENAME) VALUES (3152, 'RACK', 'Rack')");
            // Bin 3155 has an empty number, and bin 3154 is used by no stock row.
            TestDatabase.Execute("INSERT INTO MBIN (BINID, BINNUMBER, BINTYPEID, WAREHOUSEID) VALUES (3153, 'S31A', 3152, 3151), (3154, 'S31B', 3152, 3151), (3155, '', 3152, 3151)");
            // Row 31452 has an empty BINNUMBER and points at bin 3155. Row 31481 has BINNUMBER X9
            // but BINID -1.
            TestDatabase.Execute("INSERT INTO MITEMSTOCK (ITEMSTOCKID, STOREID, ITEMID, SKUID, UOMID, ISCRITICAL, STOCKONHAND, ROL, BINNUMBER, CYCLECLASSID, BINID) VALUES "
                + "(31451, 3145, 3146, 3149, 3143, 0, 5, 20, 'S31A', 3150, 3153), (31452, 3145, 3147, 3149, 3143, 0, 7, 10, '', 3150, 3155), (31481, 3148, 3146, 3149, 3143, 0, 9, 2, 'X9', 3150, -1)");
        }

        [Fact]
        public void GetItemStockReportGivesTheStoresStockRowsWithTheItemsClassesAndUnit()
        {
            PlantStock();

            // Only store 3145's rows come back: 31451 and 31452.
            string json = (string)Program.Run("ItemStockBLL", "GetItemStockReport", new[] { "0", "10", Criteria("StoreId", "3145") }, TestDatabase.Login());

            List<ItemStockReportDTO> rows = JsonConvert.DeserializeObject<List<ItemStockReportDTO>>(json);
            // The nut's string ends with a space because its bin number is empty. ROL 20 and 10
            // are as seeded.
            Assert.Equal(new[] { "PLT MAIN BOLT FAST BOLTS STEEL NOS 20 S31A", "PLT MAIN NUT FAST BOLTS STEEL NOS 10 " }, rows.OrderBy(r => r.ItemId).Select(r => r.OrganizationUnitCode + " " + r.StoreCode + " " + r.ItemCode + " "
                + r.CategoryCode + " " + r.SubCategoryCode + " " + r.ItemGroupCode + " " + r.UOMCode + " " + r.ItemStockRol + " " + r.ItemStockBinNumber));
        }

        [Fact]
        public void GetItemStockForItemGivesTheItemsStockRowsThatHaveABin()
        {
            PlantStock();

            // Item 3146 in store 3145 gives only row 31451.
            string json = (string)Program.Run("ItemStockBLL", "GetItemStockForItem", new[] { "3146", Criteria("StoreId", "3145") }, TestDatabase.Login());

            List<TalraVia.DTO.Item.ItemStockForItemDTO> rows = JsonConvert.DeserializeObject<List<TalraVia.DTO.Item.ItemStockForItemDTO>>(json);
            // Cycle class A and bin 3153 / S31A are looked up from the row's ids. The side store's
            // row 31481 has BINID -1 and is not included.
            Assert.Equal(new[] { "31451 MAIN BOLT M6 NOS A 5 20 3153 S31A" }, rows.Select(r => r.ItemStockId + " " + r.StoreCode + " " + r.ItemCode + " " + r.SKUCode + " " + r.UOMCode + " "
                + r.CycleClass + " " + (double)r.StockOnHand + " " + (double)r.ROL + " " + r.BinId + " " + r.BinNumber));
        }

        [Fact]
        public void GetUnAssignedItemGivesTheStoresStockRowsWhoseBinHasNoNumber()
        {
            PlantStock();

            // Of store 3145's rows, 31451 uses bin S31A. Only 31452 uses bin 3155, whose number is
            // empty.
            string json = (string)Program.Run("ItemStockBLL", "GetUnAssignedItem", new[] { "0", "10", Criteria("StoreId", "3145") }, TestDatabase.Login());

            List<UnAssignedItemDTO> rows = JsonConvert.DeserializeObject<List<UnAssignedItemDTO>>(json);
            Assert.Equal(new[] { "3147 NUT FAST MAIN NOS 3155" }, rows.Select(r => r.ItemId + " " + r.ItemCode + " " + r.CategoryCode + " " + r.StoreCode + " " + r.UOMCode + " " + r.BinId));
        }

        [Fact]
        public void GetUnAssignedBinGivesTheWarehousesBinsThatNoStockRowUses()
        {
            PlantStock();

            // Warehouse 3151 has bins 3153, 3154 and 3155, and stock rows use 3153 and 3155.
            string json = (string)Program.Run("ItemStockBLL", "GetUnAssignedBin", new[] { "0", "10", Criteria("WareHouseId", "3151") }, TestDatabase.Login());

            List<UnAssignedBinDTO> rows = JsonConvert.DeserializeObject<List<UnAssignedBinDTO>>(json);
            // Bin 3154 is the only one left. It is reported with its type and warehouse codes and
            // with BinStatus Request.
            Assert.Equal(new[] { "3154 S31B RACK WH1 Request" }, rows.Select(r => r.BinId + " " + r.BinNumber + " " + r.BinTypeCode + " " + r.WareHouseCode + " " + r.BinStatus));
        }

        [Fact]
        public void SaveItemStockBasedOnItemSaveUpdatesTheItemsStoreRowAndAddsANewStoreWithItsUnit()
        {
            PlantStock();
            // Store 3158 belongs to OU 3159. The item has no MITEMOU link to that OU yet and is
            // linked to 3144 only.
            TestDatabase.Execute("INSERT INTO MSTORE (STOREID, STORECODE, STORENAME, OUID) VALUES (3158, 'NEW', 'New store', 3159)");
            TestDatabase.Execute("INSERT INTO MITEMOU (ITEMOUID, ITEMID, OUID) VALUES (31441, 3146, 3144)");
            // Both stock lines have ItemStockId 0. One is for store 3148, where row 31481 already
            // exists for this item and SKU; the other is for the new store 3158.
            string item = "{\"ItemId\":3146,\"ItemCode\":\"BOLT\",\"ItemName\":\"Bolt\",\"ItemStockDTO\":["
                + "{\"ItemStockId\":0,\"StoreId\":3148,\"ItemId\":3146,\"SKUId\":3149,\"UOMId\":3143,\"ItemStockStockOnHand\":11,\"ItemStockRol\":4,\"ItemStockBinNumber\":\"X10\",\"CycleClassId\":3150,\"BinId\":-1},"
                + "{\"ItemStockId\":0,\"StoreId\":3158,\"ItemId\":3146,\"SKUId\":3149,\"UOMId\":3143,\"ItemStockStockOnHand\":3,\"ItemStockRol\":1,\"ItemStockBinNumber\":\"N1\",\"CycleClassId\":3150,\"BinId\":-1}]}";

            bool saved = (bool)Program.Run("ItemStockBLL", "SaveItemStockBasedOnItemSave", new[] { item }, TestDatabase.Login());

            // Results are read and the added rows removed before asserting, so a failing assertion
            // leaves no extra stock rows or unit links behind.
            List<string> stock = TestDatabase.Rows("SELECT CASE WHEN ITEMSTOCKID = 31481 THEN 'kept' ELSE 'new' END, STOREID, STOCKONHAND, ROL, BINNUMBER FROM MITEMSTOCK WHERE ITEMID = 3146 AND STOREID IN (3148, 3158) ORDER BY STOREID");
            List<string> units = TestDatabase.Rows("SELECT OUID FROM MITEMOU WHERE ITEMID = 3146 ORDER BY OUID");
            TestDatabase.Execute("DELETE FROM MITEMSTOCK WHERE STOREID = 3158");
            TestDatabase.Execute("DELETE FROM MITEMOU WHERE ITEMID = 3146");
            Assert.True(saved);
            // Row 31481 is kept and updated to 11, 4 and X10, and store 3158 gets a new row.
            Assert.Equal(new[] { "kept 3148 11 4 X10", "new 3158 3 1 N1" }, stock);
            // The save adds an MITEMOU link for 3159, the OU of the new store, next to the
            // existing 3144.
            Assert.Equal(new[] { "3144", "3159" }, units);
        }

        [Fact]
        public void SaveItemStockBasedOnItemSaveKeepsEachSKUsRowOfTheStore()
        {
            PlantStock();
            // Two lines for the same store 3148, with SKUs 3149 and 3160. The existing row 31481
            // is for SKU 3149.
            string item = "{\"ItemId\":3146,\"ItemCode\":\"BOLT\",\"ItemName\":\"Bolt\",\"ItemStockDTO\":["
                + "{\"ItemStockId\":0,\"StoreId\":3148,\"ItemId\":3146,\"SKUId\":3149,\"UOMId\":3143,\"ItemStockStockOnHand\":11,\"ItemStockRol\":4,\"ItemStockBinNumber\":\"X10\",\"CycleClassId\":3150,\"BinId\":-1},"
                + "{\"ItemStockId\":0,\"StoreId\":3148,\"ItemId\":3146,\"SKUId\":3160,\"UOMId\":3143,\"ItemStockStockOnHand\":3,\"ItemStockRol\":1,\"ItemStockBinNumber\":\"X11\",\"CycleClassId\":3150,\"BinId\":-1}]}";

            bool saved = (bool)Program.Run("ItemStockBLL", "SaveItemStockBasedOnItemSave", new[] { item }, TestDatabase.Login());

            List<string> stock = TestDatabase.Rows("SELECT CASE WHEN ITEMSTOCKID = 31481 THEN 'kept' ELSE 'new' END, SKUID, STOCKONHAND, BINNUMBER FROM MITEMSTOCK WHERE ITEMID = 3146 AND STOREID = 3148 ORDER BY SKUID");
            // Only the added SKU 3160 row is removed, because row 31481 is recreated by PlantStock
            // anyway.
            TestDatabase.Execute("DELETE FROM MITEMSTOCK WHERE ITEMID = 3146 AND STOREID = 3148 AND SKUID = 3160");
            TestDatabase.Execute("DELETE FROM MITEMOU WHERE ITEMID = 3146");
            Assert.True(saved);
            // SKU 3149 updates row 31481, while SKU 3160 gets a row of its own instead of
            // overwriting it.
            Assert.Equal(new[] { "kept 3149 11 X10", "new 3160 3 X11" }, stock);
        }
    }
}
