/*
 * Exercises the item business layer end to end against a shared test database. Tests seed rows
 * with TestDatabase.Execute, call an ItemBLL or SKUBLL method by name through Program.Run with
 * string arguments and a login, then check the result or the rows left behind. Results arrive as
 * JSON text, as objects, or as base64 over gzip or protocol buffer data, and each test decodes
 * them before comparing. SetUp clears item data and inserts the masters that saves need, and most
 * other helpers build on it through SetUpItems. Fixed ids are deleted before they are inserted,
 * and many tests remove their rows again before asserting. Expected values are space-joined
 * strings, so one equality covers many fields.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.MM.Example;
using Evrenia.Stubs.OutsideServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TalraVia.DTO.Item;
using Xunit;

namespace Evrenia.MM.Tests
{
    /// <summary>
    /// Has no fields, so every piece of state lives in the database. Each test depends on the
    /// helpers to reset the rows it reads, and order between tests must not matter.
    /// </summary>
    public class ItemBLLTests
    {
        /// <summary>
        /// Resets item data to the rows kept under id -1 and reinserts the fixed masters that
        /// SaveShirt and the detail saves point to: parameters 31 (GSM) and 32 (SHR), unit of
        /// measure 41 (KG) and material account 5 (FG). Call it before anything that expects MITEM
        /// to hold nothing but its -1 row.
        /// </summary>
        private static void SetUp()
        {
            // The item's child tables are emptied outright before MSKU and MITEM are trimmed. That
            // way no detail, add-on, unit or alias row is left pointing at an item that is about
            // to go.
            foreach (string table in new[] { "MITEMDETAIL", "MITEMADDON", "MITEMOU", "MITEMALIAS" })
            {
                TestDatabase.Execute("DELETE FROM " + table);
            }
            // Clears the add-on field definitions under this entity id, which SetUpAddonFields
            // fills, so a test that defines no add-on fields sees none.
            TestDatabase.Execute("DELETE FROM MADDONFIELDS WHERE ENTITYID = -1399687673");
            // Rows with id -1 survive in MSKU and MITEM. The seeds and payloads here use -1 as the
            // SKU or item a row points to when it has none, for example SKUId -1 on item-level
            // details.
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID <> -1");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID <> -1");
            // ON CONFLICT keeps this insert from failing when user 1 is already present from an
            // earlier run. The GetItemCriteria test sets this user as creator and modifier.
            TestDatabase.Execute("INSERT INTO MUSER (USERID, USERCODE) VALUES (1, 'admin') ON CONFLICT DO NOTHING");
            // Each master is deleted before it is inserted, so rerunning the suite on the same
            // database does not collide on these fixed ids.
            TestDatabase.Execute("DELETE FROM MPARAMETER WHERE PARAMETERID IN (31, 32)");
            TestDatabase.Execute("DELETE FROM MUOM WHERE UOMID = 41");
            TestDatabase.Execute("DELETE FROM MMATERIALACCOUNT WHERE MATERIALACCOUNTID = 5");
            // The codes GSM and SHR are what the detail assertions later read back as
            // ParameterCode. In the same way, unit 41 reads back as KG and account 5 as FG.
            TestDatabase.Execute("INSERT INTO MPARAMETER (PARAMETERID, PARAMETERCODE, PARAMETERNAME) VALUES (31, 'GSM', 'Grams per square metre'), (32, 'SHR', 'Shrinkage')");
            TestDatabase.Execute("INSERT INTO MUOM (UOMID, UOMCODE, UOMNAME) VALUES (41, 'KG', 'Kilogram')");
            TestDatabase.Execute("INSERT INTO MMATERIALACCOUNT (MATERIALACCOUNTID, MATERIALACCOUNTCODE, MATERIALACCOUNTNAME) VALUES (5, 'FG', 'Finished goods')");
        }

        /// <summary>
        /// Saves one item through ItemBLL.Save and returns, cast to int, the id the save hands
        /// back. The item carries material account 5, stock unit 41 and one detail line: slot 1,
        /// parameter 31, range 140 to 160, with SKU -1 so it belongs to the item itself. It also
        /// carries an add-on entry holding an empty object.
        /// </summary>
        private static int SaveShirt()
        {
            // ItemGSTType 1 needs no tariff, unlike type 0, which
            // SaveRefusesAGSTTypeItemWithoutTariff shows is refused without one. Both names stay
            // inside the 150 and 40 character limits tested further down.
            string item = "{\"ItemName\":\"Cotton shirt\",\"ItemShortName\":\"Shirt\",\"MaterialAccountId\":5,\"StockUOMId\":41,\"ItemGSTType\":1,\"PostingIntoItemStock\":1,"
                + "\"ItemDetailArray\":[{\"ItemDetailSlNo\":1,\"ParameterId\":31,\"UOMId\":41,\"InputId\":-1,\"SKUId\":-1,\"ItemDetailMinimum\":140,\"ItemDetailMaximum\":160}],"
                + "\"ItemAddon\":[{\"FeAddon\":\"{}\"}]}";
            return (int)Program.Run("ItemBLL", "Save", new[] { item }, TestDatabase.Login());
        }

        /// <summary>
        /// Ties three saves together: the item save, the bulk SKU save and the detail save. It then
        /// reads the item back through GetItem and finds it through GetSelectListItem by the code
        /// the save assigned.
        /// </summary>
        [Fact]
        public void AnItemWithTwoSKUsSavedThroughTheStartComesBackWholeAndShowsInTheSelectList()
        {
            SetUp();

            int itemId = SaveShirt();
            string skus = "[{\"SKUId\":0,\"SKUCode\":\"SH-M\",\"SKUName\":\"Shirt M\",\"ItemId\":" + itemId + "},{\"SKUId\":0,\"SKUCode\":\"SH-L\",\"SKUName\":\"Shirt L\",\"ItemId\":" + itemId + "}]";
            Assert.True((bool)Program.Run("SKUBLL", "SaveBulkSKU", new[] { skus }, TestDatabase.Login()));
            // Ordered by SKUCODE, so index 0 is SH-L and index 1 is SH-M. The detail built from
            // index i gets slot i + 2 and maximum i + 3. That gives SH-L slot 2 with maximum 3,
            // and SH-M slot 3 with maximum 4.
            List<string> skuIds = TestDatabase.Rows("SELECT SKUID FROM MSKU WHERE ITEMID = $1 ORDER BY SKUCODE", itemId);
            // No ItemDetailMinimum is sent for these lines, and the check below reads them back
            // with a minimum of 0.
            string details = "[" + string.Join(",", skuIds.Select((s, i) => "{\"ItemId\":" + itemId + ",\"SKUId\":" + s + ",\"ItemDetailSlNo\":" + (i + 2) + ",\"ParameterId\":32,\"UOMId\":41,\"InputId\":-1,\"ItemDetailMaximum\":" + (i + 3) + "}")) + "]";
            Assert.True((bool)Program.Run("ItemBLL", "NewSaveItemDetails", new[] { details }, TestDatabase.Login()));

            // The add-on entry carries a dynamic object that reads back as plain JSON only.
            JObject json = JObject.Parse((string)Program.Run("ItemBLL", "GetItem", new[] { itemId.ToString() }, TestDatabase.Login()));
            json.Remove("ItemAddon");
            ItemDTO item = json.ToObject<ItemDTO>();
            // One string covers four fields: the two names as saved, KG looked up from stock unit
            // 41, and FG looked up from material account 5.
            Assert.Equal("Cotton shirt Shirt KG FG", item.ItemName + " " + item.ItemShortName + " " + item.StockUOMCode + " " + item.MaterialAccountCode);
            // Sorted by slot, so the order of the returned array does not matter. Slot 1 is
            // SaveShirt's GSM line with 140 and 160; slots 2 and 3 are the SHR lines traced above.
            Assert.Equal(new[] { "1 GSM 140 160", "2 SHR 0 3", "3 SHR 0 4" }, item.ItemDetailArray.OrderBy(d => d.ItemDetailSlNo).Select(d => d.ItemDetailSlNo + " " + d.ParameterCode + " " + d.ItemDetailMinimum + " " + d.ItemDetailMaximum));
            // The save left exactly one alias, named like the item, although SaveShirt sent no
            // alias at all.
            Assert.Equal(new[] { "Cotton shirt" }, item.ItemAliasDTOs.Select(a => a.ItemAliasAliasItemName));
            Assert.Equal(new[] { "SH-L", "SH-M" }, TestDatabase.Rows("SELECT SKUCODE FROM MSKU WHERE ITEMID = $1 ORDER BY SKUCODE", itemId));
            // SetUp emptied MITEMOU, so this join returning one row shows the save wrote a single
            // unit row, for unit 1. It also shows that stock unit 41 was stored on the item.
            Assert.Equal(new[] { itemId + " 1 41" }, TestDatabase.Rows("SELECT o.ITEMID || ' ' || o.OUID || ' ' || i.STOCKUOMID FROM MITEMOU o JOIN MITEM i ON i.ITEMID = o.ITEMID"));
            // Exactly one add-on row exists, for this item, created from the empty FeAddon object.
            Assert.Equal(new[] { itemId.ToString() }, TestDatabase.Rows("SELECT ITEMID FROM MITEMADDON"));

            // Built by hand in the same shape the Criteria helper makes: one section, one
            // attribute, Code EqualTo the code the save generated and GetItem returned.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Code\",\"FieldValue\":\"" + item.ItemCode + "\",\"OperationType\":\"EqualTo\"}]}]}";
            // The arguments are page index 0, page size 10 and the criteria JSON. The paged calls
            // in this file follow that order.
            List<ItemPicklistDTO> list = JsonConvert.DeserializeObject<List<ItemPicklistDTO>>((string)Program.Run("ItemBLL", "GetSelectListItem", new[] { "0", "10", criteria }, TestDatabase.Login()));
            Assert.Equal(new[] { itemId + " Cotton shirt Shirt" }, list.Select(i => i.ItemPicklistId + " " + i.ItemPicklistName + " " + i.ItemPicklistShortName));
        }

        /// <summary>
        /// Checks that details saved again with their ItemDetailId stay the same rows rather than
        /// new ones. It also checks that every detail id handed out stays within the ITEM counter
        /// in MAUTONUMBER.
        /// </summary>
        [Fact]
        public void NewSaveItemDetailsSavedAgainWithTheirIdsTakeNumbersOfTheirOwnBlock()
        {
            SetUp();
            int itemId = SaveShirt();
            string skus = "[{\"SKUId\":0,\"SKUCode\":\"SH-M\",\"SKUName\":\"Shirt M\",\"ItemId\":" + itemId + "},{\"SKUId\":0,\"SKUCode\":\"SH-L\",\"SKUName\":\"Shirt L\",\"ItemId\":" + itemId + "}]";
            Assert.True((bool)Program.Run("SKUBLL", "SaveBulkSKU", new[] { skus }, TestDatabase.Login()));
            // Ordered by SKUID here, unlike the first test, because the expected rows at the end
            // are sorted by SKUID too.
            List<string> skuIds = TestDatabase.Rows("SELECT SKUID FROM MSKU WHERE ITEMID = $1 ORDER BY SKUID", itemId);
            // These details carry no ItemDetailId, so the save treats both as new rows.
            string details = "[" + string.Join(",", skuIds.Select(s => "{\"ItemId\":" + itemId + ",\"SKUId\":" + s + ",\"ParameterId\":32,\"UOMId\":41,\"InputId\":-1}")) + "]";
            Assert.True((bool)Program.Run("ItemBLL", "NewSaveItemDetails", new[] { details }, TestDatabase.Login()));

            // The two details saved again as they came back, each with its Id; then a new detail of the item itself.
            string again = "[" + string.Join(",", TestDatabase.Rows("SELECT ITEMDETAILID, SKUID FROM MITEMDETAIL WHERE SKUID <> -1 ORDER BY SKUID").Select(r => r.Split(' ')).Select(r => "{\"ItemDetailId\":" + r[0] + ",\"ItemId\":" + itemId + ",\"SKUId\":" + r[1] + ",\"ParameterId\":32,\"UOMId\":41,\"InputId\":-1}")) + "]";
            // Each row string splits on its space into ITEMDETAILID and SKUID. The payload sends
            // those back as ItemDetailId and SKUId, with the same parameter, unit and input as
            // before.
            Assert.True((bool)Program.Run("ItemBLL", "NewSaveItemDetails", new[] { again }, TestDatabase.Login()));
            // A fresh item-level detail, SKU -1 and parameter 31, which is the same pair SaveShirt
            // already stored.
            Assert.True((bool)Program.Run("ItemBLL", "NewSaveItemDetails", new[] { "[{\"ItemId\":" + itemId + ",\"SKUId\":-1,\"ParameterId\":31,\"UOMId\":41,\"InputId\":-1}]" }, TestDatabase.Login()));

            // Three rows in all. The SKU rows were not doubled by the second save. Only one
            // item-level parameter 31 row is left after the third call, although SaveShirt and
            // that call each sent one.
            Assert.Equal(new[] { "-1 31", skuIds[0] + " 32", skuIds[1] + " 32" }, TestDatabase.Rows("SELECT SKUID, PARAMETERID FROM MITEMDETAIL WHERE ITEMID = $1 ORDER BY SKUID", itemId));
            // Counts detail ids above the LASTNUMBER stored under key ITEM, and none may exceed
            // it. Rows yields strings, hence the expected "0".
            Assert.Equal(new[] { "0" }, TestDatabase.Rows("SELECT COUNT(*) FROM MITEMDETAIL WHERE ITEMDETAILID > (SELECT LASTNUMBER FROM MAUTONUMBER WHERE KEYNAME = 'ITEM')"));
        }
            /// <summary>
            /// Adds three plain items straight into MITEM without going through Save: 901 BOLT, 902
            /// NUT and 903 WASHER. Both 901 and 902 are named Hex, so a Like on Hex matches them.
            /// Only 901 and 902 get a unit row, both in unit 1 (ITEMOUID 911 and 912); 903 has
            /// none.
            /// </summary>
            private static void SetUpItems()
        {
            SetUp();
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME, ITEMSHORTNAME) VALUES (901, 'BOLT', 'Hex bolt', 'Bolt'), (902, 'NUT', 'Hex nut', 'Nut'), (903, 'WASHER', 'Flat washer', 'Washer')");
            TestDatabase.Execute("INSERT INTO MITEMOU (ITEMOUID, ITEMID, OUID) VALUES (911, 901, 1), (912, 902, 1)");
        }

        /// <summary>
        /// Builds criteria JSON for a single condition: one section holding one attribute with the
        /// given field, value and operation. The value is pasted in as it is, so In takes a
        /// comma-separated list such as BOLT,WASHER as one string.
        /// </summary>
        private static string Criteria(string Field, string Value, string Operation)
        {
            return "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"" + Field + "\",\"FieldValue\":\"" + Value + "\",\"OperationType\":\"" + Operation + "\"}]}]}";
        }

        /// <summary>
        /// The supply group is set straight in MITEM after the save. GetItem must return it next to
        /// SKUSettingId, which stays -1 because the saved JSON carried no SKU setting.
        /// </summary>
        [Fact]
        public void GetItemGivesTheSupplyGroupApartFromTheSKUSetting()
        {
            SetUp();
            int itemId = SaveShirt();
            // The delete runs first so that a supply group 1277 left by an earlier run cannot
            // block the insert.
            TestDatabase.Execute("DELETE FROM MSUPPLYGROUP WHERE SUPPLYGROUPID = 1277");
            TestDatabase.Execute("INSERT INTO MSUPPLYGROUP (SUPPLYGROUPID, SUPPLYGROUPCODE, SUPPLYGROUPNAME) VALUES (1277, 'SG1', 'Cotton suppliers')");
            TestDatabase.Execute("UPDATE MITEM SET SUPPLYGROUPID = 1277 WHERE ITEMID = $1", itemId);

            JObject item = JObject.Parse((string)Program.Run("ItemBLL", "GetItem", new[] { itemId.ToString() }, TestDatabase.Login()));

            // Read from the raw JObject rather than from ItemDTO, so the keys checked are the
            // exact JSON names GetItem writes.
            Assert.Equal("-1 1277 SG1", item["SKUSettingId"] + " " + item["SupplyGroupId"] + " " + item["SupplyGroupCode"]);
        }

        [Fact]
        public void GetSelectListItemNewGivesOnlyTheItemsOfTheCodes()
        {
            SetUpItems();

            // In with BOLT,WASHER matches 901 and 903 and leaves NUT out.
            string json = (string)Program.Run("ItemBLL", "GetSelectListItemNew", new[] { "0", "10", Criteria("Code", "BOLT,WASHER", "In") }, TestDatabase.Login());

            List<ItemPickListDTONew> rows = JsonConvert.DeserializeObject<List<ItemPickListDTONew>>(json);
            // Sorted by Id, so the check holds whatever order the rows come back in.
            Assert.Equal(new[] { "901 BOLT Hex bolt", "903 WASHER Flat washer" }, rows.OrderBy(r => r.Id).Select(r => r.Id + " " + r.Code + " " + r.Name));
        }

        [Fact]
        public void GetSelectListItemObjectGivesTheItemsAsObjects()
        {
            SetUpItems();

            // This variant returns the list itself rather than JSON, so the result is cast
            // straight to List<ItemPickListDTONew>.
            List<ItemPickListDTONew> rows = (List<ItemPickListDTONew>)Program.Run("ItemBLL", "GetSelectListItemObject", new[] { "0", "10", Criteria("Code", "NUT", "EqualTo") }, TestDatabase.Login());

            Assert.Equal(new[] { "902 NUT Hex nut Nut" }, rows.Select(r => r.Id + " " + r.Code + " " + r.Name + " " + r.ShortName));
        }

        [Fact]
        public void GetSelectListDecompressGivesTheItemsAsCompressedJson()
        {
            SetUpItems();

            // The returned string is base64. Decoded, it is gzip data whose content is the JSON
            // list, and the using blocks below undo it in that order.
            string zipped = (string)Program.Run("ItemBLL", "GetSelectListDecompress", new[] { "0", "10", Criteria("Code", "BOLT", "EqualTo") }, TestDatabase.Login());

            // Both the GZipStream and the reader are disposed by the using blocks once the list
            // has been read.
            using (System.IO.Compression.GZipStream zip = new System.IO.Compression.GZipStream(new System.IO.MemoryStream(System.Convert.FromBase64String(zipped)), System.IO.Compression.CompressionMode.Decompress))
            using (System.IO.StreamReader reader = new System.IO.StreamReader(zip))
            {
                List<ItemPickListDTONew> rows = JsonConvert.DeserializeObject<List<ItemPickListDTONew>>(reader.ReadToEnd());
                Assert.Equal(new[] { "901 BOLT Bolt" }, rows.Select(r => r.Id + " " + r.Code + " " + r.ShortName));
            }
        }

        [Fact]
        public void GetSelectListItemProtoBufGivesTheItemsInProtocolBuffers()
        {
            SetUpItems();

            // Base64 again, this time over a protocol buffer encoding of the list, which
            // ProtoBuf.Serializer reads back into the same DTO type. In with NUT,WASHER gives 902
            // and 903.
            string encoded = (string)Program.Run("ItemBLL", "GetSelectListItemProtoBuf", new[] { "0", "10", Criteria("Code", "NUT,WASHER", "In") }, TestDatabase.Login());

            List<ItemPickListDTONew> rows = ProtoBuf.Serializer.Deserialize<List<ItemPickListDTONew>>(new System.IO.MemoryStream(System.Convert.FromBase64String(encoded)));
            Assert.Equal(new[] { "902 NUT", "903 WASHER" }, rows.OrderBy(r => r.Id).Select(r => r.Id + " " + r.Code));
        }

        [Fact]
        public void GetItemSelectlistFromOUGivesOnlyTheItemsWithAUnitRow()
        {
            SetUpItems();

            // Like Hex matches BOLT and NUT by name. Both also have a unit row from SetUpItems, so
            // both come back.
            string json = (string)Program.Run("ItemBLL", "GetItemSelectlistFromOU", new[] { "0", "10", Criteria("Name", "Hex", "Like") }, TestDatabase.Login());

            List<ItemPicklistDTO> rows = JsonConvert.DeserializeObject<List<ItemPicklistDTO>>(json);
            Assert.Equal(new[] { "901 BOLT", "902 NUT" }, rows.OrderBy(r => r.ItemPicklistId).Select(r => r.ItemPicklistId + " " + r.ItemPicklistCode));
        }

        [Fact]
        public void GetItemSelectListCriteriaGivesTheItemsOfTheUnitThatMatch()
        {
            SetUpItems();

            // The field here is named ItemCode, where the other select lists filter on Code.
            string json = (string)Program.Run("ItemBLL", "GetItemSelectListCriteria", new[] { "0", "10", Criteria("ItemCode", "NUT", "EqualTo") }, TestDatabase.Login());

            List<ItemPicklistDTO> rows = JsonConvert.DeserializeObject<List<ItemPicklistDTO>>(json);
            Assert.Equal(new[] { "902 NUT Hex nut Nut" }, rows.Select(r => r.ItemPicklistId + " " + r.ItemPicklistCode + " " + r.ItemPicklistName + " " + r.ItemPicklistShortName));
        }

        [Fact]
        public void GetItemSelectlistFromQueryGivesTheItemsThatMatch()
        {
            SetUpItems();

            // This method takes only the criteria, with no page index and no page size.
            string json = (string)Program.Run("ItemBLL", "GetItemSelectlistFromQuery", new[] { Criteria("Code", "WASHER", "EqualTo") }, TestDatabase.Login());

            List<ItemPicklistDTO> rows = JsonConvert.DeserializeObject<List<ItemPicklistDTO>>(json);
            Assert.Equal(new[] { "903 WASHER Flat washer" }, rows.Select(r => r.ItemPicklistId + " " + r.ItemPicklistCode + " " + r.ItemPicklistName));
        }

        /// <summary>
        /// Seeds its own shape and material rows and needs no SetUp. Results are compared as exact
        /// JSON text, so property order (Id, Code, Name) and compact formatting are part of what is
        /// checked.
        /// </summary>
        [Fact]
        public void GetShapeAndMaterialSelectListsGiveTheRowsThatMatch()
        {
            TestDatabase.Execute("DELETE FROM MSHAPE WHERE SHAPEID IN (1, 2)");
            TestDatabase.Execute("DELETE FROM MMATERIAL WHERE MATERIALID IN (1, 2)");
            TestDatabase.Execute("INSERT INTO MSHAPE (SHAPEID, SHAPECODE, SHAPENAME) VALUES (1, 'ROD', 'Round rod'), (2, 'PLT', 'Plate')");
            TestDatabase.Execute("INSERT INTO MMATERIAL (MATERIALID, MATERIALNCODE, MATERIALNAME) VALUES (1, 'MS', 'Mild steel'), (2, 'SS', 'Stainless steel')");

            string shapes = (string)Program.Run("ItemBLL", "GetShapeSelectList", new[] { "0", "10", Criteria("Code", "ROD", "EqualTo") }, TestDatabase.Login());
            // Materials are filtered by Name Like Stainless, which leaves Mild steel out.
            string materials = (string)Program.Run("ItemBLL", "GetMaterialSelectList", new[] { "0", "10", Criteria("Name", "Stainless", "Like") }, TestDatabase.Login());

            Assert.Equal("[{\"Id\":1,\"Code\":\"ROD\",\"Name\":\"Round rod\"}]", shapes);
            Assert.Equal("[{\"Id\":2,\"Code\":\"SS\",\"Name\":\"Stainless steel\"}]", materials);
        }

        [Fact]
        public void GetItemWithSkuListGivesEachItemWithItsSKUs()
        {
            SetUpItems();
            // Only 901 gets a stock unit and a last purchase rate, which read back below as KG and
            // 2.5.
            TestDatabase.Execute("UPDATE MITEM SET STOCKUOMID = 41, LASTPURCHASERATE = 2.5 WHERE ITEMID = 901");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME, ITEMID) VALUES (921, 'M8', 'M8 bolt', 901), (922, 'M10', 'M10 bolt', 901)");

            // An empty SectionCriteriaList applies no filter, so every item comes back and the
            // checks pick rows by ItemId.
            string json = (string)Program.Run("ItemBLL", "GetItemWithSkuList", new[] { "0", "10", "{\"SectionCriteriaList\":[]}" }, TestDatabase.Login());

            List<ItemWithSKUListDTO> rows = JsonConvert.DeserializeObject<List<ItemWithSKUListDTO>>(json);
            // Item 901 gives one row per SKU, each carrying the item's code, unit and rate.
            // Ordered as strings, M10 sorts before M8.
            Assert.Equal(new[] { "BOLT M10 KG 2.5", "BOLT M8 KG 2.5" }, rows.Where(r => r.ItemId == 901).Select(r => r.ItemCode + " " + r.SKUCode + " " + r.UOMCode + " " + r.Rate).OrderBy(r => r));
            // Item 902 has no SKU but still gives one row. Its SKUCode is empty, hence the two
            // spaces, and its SKUId is 0.
            Assert.Equal(new[] { "NUT  0" }, rows.Where(r => r.ItemId == 902).Select(r => r.ItemCode + " " + r.SKUCode + " " + r.SKUId));
        }

        [Fact]
        public void DeleteItemRemovesTheItemWithItsLinesAndLeavesTheOthers()
        {
            // Gives 901 and 902 a detail and an alias each, next to their unit rows from
            // SetUpItems. Only 901 gets an add-on and a stock row, so the checks can tell what
            // went with 901 from what stayed with 902.
            SetUpItems();
            TestDatabase.Execute("INSERT INTO MITEMDETAIL (ITEMDETAILID, ITEMID) VALUES (931, 901), (932, 902)");
            TestDatabase.Execute("INSERT INTO MITEMALIAS (ITEMALIASID, ITEMID, ALIASITEMNAME) VALUES (941, 901, 'Bolt'), (942, 902, 'Nut')");
            TestDatabase.Execute("INSERT INTO MITEMADDON (ITEMID) VALUES (901)");
            // MITEMSTOCK is emptied first, so the count of 0 below depends only on 901's row.
            TestDatabase.Execute("DELETE FROM MITEMSTOCK");
            TestDatabase.Execute("INSERT INTO MITEMSTOCK (ITEMSTOCKID, ITEMID, STOREID) VALUES (951, 901, 1)");

            Assert.True((bool)Program.Run("ItemBLL", "DeleteItem", new[] { "901" }, TestDatabase.Login()));

            // STRING_AGG folds the remaining ids into one ordered string, and ITEMID > 0 leaves
            // out the -1 row. Item 903 stays even though it had no child rows.
            Assert.Equal(new[] { "902 903" }, TestDatabase.Rows("SELECT STRING_AGG(ITEMID::text, ' ' ORDER BY ITEMID) FROM MITEM WHERE ITEMID > 0"));
            // One row of five columns. 902's detail 932, unit row 912 and alias 942 remain, while
            // 901's add-on and stock rows are gone, so both counts are 0.
            Assert.Equal(new[] { "932 912 942 0 0" }, TestDatabase.Rows("SELECT (SELECT STRING_AGG(ITEMDETAILID::text, ',') FROM MITEMDETAIL), (SELECT STRING_AGG(ITEMOUID::text, ',') FROM MITEMOU), (SELECT STRING_AGG(ITEMALIASID::text, ',') FROM MITEMALIAS), (SELECT COUNT(*) FROM MITEMADDON), (SELECT COUNT(*) FROM MITEMSTOCK)"));
        }

        [Fact]
        public void DeleteItemFeatureOnItemRemovesOnlyTheFeaturesOfTheItem()
        {
            // Works on MITEMFEATURE alone, so it needs no SetUp. Items 901 and 902 get one feature
            // each, and only 901's must be removed.
            TestDatabase.Execute("DELETE FROM MITEMFEATURE");
            TestDatabase.Execute("INSERT INTO MITEMFEATURE (ITEMFEATUREID, ITEMID, SLNO, FEATUREDESCRIPTION) VALUES (1, 901, 1, 'Zinc plated'), (2, 902, 1, 'Nylon insert')");

            Assert.True((bool)Program.Run("ItemBLL", "DeleteItemFeatureOnItem", new[] { "901" }, TestDatabase.Login()));

            Assert.Equal(new[] { "902 Nylon insert" }, TestDatabase.Rows("SELECT ITEMID || ' ' || FEATUREDESCRIPTION FROM MITEMFEATURE"));
        }

        [Fact]
        public void SaveRefusesAnItemWithoutMaterialAccountAndKeepsNothing()
        {
            SetUp();
            // MaterialAccountId -1 means no account at all, and the save must throw.
            string item = "{\"ItemName\":\"Cotton shirt\",\"ItemShortName\":\"Shirt\",\"MaterialAccountId\":-1,\"ItemGSTType\":1,\"PostingIntoItemStock\":1}";

            System.Exception error = Assert.ThrowsAny<System.Exception>(() => Program.Run("ItemBLL", "Save", new[] { item }, TestDatabase.Login()));

            // The message may sit on the exception itself or on its inner exception, so both texts
            // are searched.
            Assert.Contains("Material Account", error.InnerException != null ? error.InnerException.Message + error.Message : error.Message);
            // Compared with a long, since a PostgreSQL COUNT is bigint. No item above the -1 row
            // was kept by the refused save.
            Assert.Equal(0L, TestDatabase.Scalar("SELECT COUNT(*) FROM MITEM WHERE ITEMID > 0"));
        }

        [Fact]
        public void SaveRefusesAGSTTypeItemWithoutTariff()
        {
            SetUp();
            // ItemGSTType 0 together with GSTTariffId -1, which describes a GST-type item with no
            // tariff.
            string item = "{\"ItemName\":\"Cotton shirt\",\"ItemShortName\":\"Shirt\",\"MaterialAccountId\":5,\"ItemGSTType\":0,\"GSTTariffId\":-1,\"PostingIntoItemStock\":1}";

            System.Exception error = Assert.ThrowsAny<System.Exception>(() => Program.Run("ItemBLL", "Save", new[] { item }, TestDatabase.Login()));

            // ToString includes inner exceptions, so the expected code string is found at whatever
            // depth it was raised.
            Assert.Contains("SOLVOFEN", error.ToString());
            Assert.Equal(0L, TestDatabase.Scalar("SELECT COUNT(*) FROM MITEM WHERE ITEMID > 0"));
        }

        [Fact]
        public void SaveRefusesANameLongerThan150()
        {
            SetUp();
            // The name is 151 characters, one over the 150 the message names.
            string item = "{\"ItemName\":\"" + new string('x', 151) + "\",\"ItemShortName\":\"Shirt\",\"MaterialAccountId\":5,\"ItemGSTType\":1,\"PostingIntoItemStock\":1}";

            System.Exception error = Assert.ThrowsAny<System.Exception>(() => Program.Run("ItemBLL", "Save", new[] { item }, TestDatabase.Login()));

            Assert.Contains("Item Name can not be more than 150", error.ToString());
        }

        [Fact]
        public void SaveRefusesAShortNameLongerThan40()
        {
            SetUp();
            // The short name is 41 characters, one over the limit of 40.
            string item = "{\"ItemName\":\"Cotton shirt\",\"ItemShortName\":\"" + new string('x', 41) + "\",\"MaterialAccountId\":5,\"ItemGSTType\":1,\"PostingIntoItemStock\":1}";

            System.Exception error = Assert.ThrowsAny<System.Exception>(() => Program.Run("ItemBLL", "Save", new[] { item }, TestDatabase.Login()));

            Assert.Contains("Item Short Name can not be more than 40", error.ToString());
        }

        /// <summary>
        /// Item 901 in a class of its own: category 71, subcategory 72, group 73, brand 74, model 75.
        /// </summary>
        private static void SetUpItemClass()
        {
            SetUpItems();
            // Each class master is deleted by id and reinserted. Then only 901 is pointed at all
            // five, and 902 and 903 get none.
            TestDatabase.Execute("DELETE FROM MITEMCATEGORY WHERE ITEMCATEGORYID = 71");
            TestDatabase.Execute("DELETE FROM MITEMSUBCATEGORY WHERE ITEMSUBCATEGORYID = 72");
            TestDatabase.Execute("DELETE FROM MITEMGROUP WHERE ITEMGROUPID = 73");
            TestDatabase.Execute("DELETE FROM MITEMBRAND WHERE ITEMBRANDID = 74");
            TestDatabase.Execute("DELETE FROM MMODEL WHERE MODELID = 75");
            TestDatabase.Execute("INSERT INTO MITEMCATEGORY (ITEMCATEGORYID, ITEMCATEGORYCODE, ITEMCATEGORYNAME) VALUES (71, 'FAST', 'Fasteners')");
            TestDatabase.Execute("INSERT INTO MITEMSUBCATEGORY (ITEMSUBCATEGORYID, ITEMSUBCATEGORYCODE, ITEMSUBCATEGORYNAME) VALUES (72, 'HEX', 'Hexagonal')");
            TestDatabase.Execute("INSERT INTO MITEMGROUP (ITEMGROUPID, ITEMGROUPCODE, ITEMGROUPNAME) VALUES (73, 'STEEL', 'Steel parts')");
            TestDatabase.Execute("INSERT INTO MITEMBRAND (ITEMBRANDID, ITEMBRANDCODE, ITEMBRANDNAME) VALUES (74, 'UNB', 'Unbrako')");
            TestDatabase.Execute("INSERT INTO MMODEL (MODELID, MODELCODE, MODELNAME) VALUES (75, 'M8X40', 'M8 x 40')");
            TestDatabase.Execute("UPDATE MITEM SET CATEGORYID = 71, SUBCATEGORYID = 72, ITEMGROUPID = 73, ITEMBRANDID = 74, MODELID = 75 WHERE ITEMID = 901");
        }

        /// <summary>
        /// One case per class select list. Each method takes only the criteria, filters on Code,
        /// and must return the single class row as Id, Code and Name.
        /// </summary>
        [Theory]
        [InlineData("DIMItemCategorySelectList", "FAST", "71 FAST Fasteners")]
        [InlineData("DIMItemSubCategorySelectList", "HEX", "72 HEX Hexagonal")]
        [InlineData("DIMItemGroupSelectList", "STEEL", "73 STEEL Steel parts")]
        [InlineData("DIMItemBrandSelectList", "UNB", "74 UNB Unbrako")]
        [InlineData("DIMItemModelSelectList", "M8X40", "75 M8X40 M8 x 40")]
        public void TheDIMItemClassSelectListsGiveTheClassesOfTheItemsThatMatch(string Method, string Code, string Expected)
        {
            SetUpItemClass();

            // Results are read as a JArray by key, so all five methods are checked against the
            // same three names.
            JArray rows = JArray.Parse((string)Program.Run("ItemBLL", Method, new[] { Criteria("Code", Code, "EqualTo") }, TestDatabase.Login()));

            Assert.Equal(new[] { Expected }, rows.Select(r => r["Id"] + " " + r["Code"] + " " + r["Name"]));
        }

        [Fact]
        public void DIMOuSelectListGivesTheUnitsThatMatch()
        {
            // Needs no SetUp because it touches only units 71 and 72. The Code filter must pick
            // PLANT-B alone.
            TestDatabase.Execute("DELETE FROM MORGANIZATIONUNIT WHERE OUID IN (71, 72)");
            TestDatabase.Execute("INSERT INTO MORGANIZATIONUNIT (OUID, ORGANIZATIONUNITCODE, ORGANIZATIONUNITNAME) VALUES (71, 'PLANT-A', 'Plant A'), (72, 'PLANT-B', 'Plant B')");

            JArray rows = JArray.Parse((string)Program.Run("ItemBLL", "DIMOuSelectList", new[] { Criteria("Code", "PLANT-B", "EqualTo") }, TestDatabase.Login()));

            Assert.Equal(new[] { "72 PLANT-B Plant B" }, rows.Select(r => r["Id"] + " " + r["Code"] + " " + r["Name"]));
        }

        [Fact]
        public void ItemOuListReportGivesTheUnitRowsOfTheItems()
        {
            SetUpItems();
            // ON CONFLICT lets this run whether or not unit 1 already exists.
            TestDatabase.Execute("INSERT INTO MORGANIZATIONUNIT (OUID, ORGANIZATIONUNITCODE, ORGANIZATIONUNITNAME) VALUES (1, 'OU1', 'Head office') ON CONFLICT DO NOTHING");
            // Two nesting plans exist but only NP-2 is set on unit row 912. Seeing NP-2 in the
            // single result row shows the plan is read from that unit row.
            TestDatabase.Execute("DELETE FROM TNESTINGPLAN WHERE NESTINGPLANID IN (1291, 1292)");
            TestDatabase.Execute("INSERT INTO TNESTINGPLAN (NESTINGPLANID, NESTINGPLANCODE) VALUES (1291, 'NP-1'), (1292, 'NP-2')");
            TestDatabase.Execute("UPDATE MITEMOU SET LOTSIZE = 25, LEADTIME = 4, NESTINGPLANID = 1292 WHERE ITEMOUID = 912");

            // Filtered on ItemId 902, so only unit row 912 should come back.
            JArray rows = JArray.Parse((string)Program.Run("ItemBLL", "ItemOuListReport", new[] { "0", "10", Criteria("ItemId", "902", "EqualTo") }, TestDatabase.Login()));

            // The plans are removed before the assertion, so a failing check does not leave them
            // behind.
            TestDatabase.Execute("DELETE FROM TNESTINGPLAN WHERE NESTINGPLANID IN (1291, 1292)");
            // The unit comes once, with its own nesting plan.
            Assert.Equal(new[] { "912 902 NUT 1 25 4 NP-2" }, rows.Select(r => r["ItemOuId"] + " " + r["ItemId"] + " " + r["ItemCode"] + " " + r["OUId"] + " " + r["LotSize"] + " " + r["LeadTime"] + " " + r["NestingPlanCode"]));
        }

        [Fact]
        public void GetItemAliasDetailReportGivesTheItemsWithTheirSKUsAndClass()
        {
            SetUpItemClass();
            // Only 901 gets a SKU, in addition to the class SetUpItemClass gave it.
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME, ITEMID) VALUES (921, 'M8', 'M8 bolt', 901)");
            string criteria = Criteria("ReportType", "0", "EqualTo");

            JArray rows = JArray.Parse((string)Program.Run("ItemBLL", "GetItemAliasDetailReport", new[] { "0", "10", criteria }, TestDatabase.Login()));

            // ReportType 0 lists items by SKU. ItemId > 0 drops any -1 row. Items 902 and 903,
            // which have neither SKU nor class, give no row with a positive id.
            Assert.Equal(new[] { "901 BOLT M8 FAST Hexagonal UNB M8X40" }, rows.Where(r => (int)r["ItemId"] > 0).Select(r => r["ItemId"] + " " + r["ItemCode"] + " " + r["SKUCode"] + " " + r["ItemCategoryCode"] + " " + r["ItemSubCategoryName"] + " " + r["ItemBrandCode"] + " " + r["ModelCode"]));
        }

        [Fact]
        public void GetItemAliasDetailReportByAliasGivesEachAliasWithItsItemsClass()
        {
            SetUpItemClass();
            // One alias of 901 with its own alias group 73, which reads back as STEEL next to the
            // item's category, subcategory, brand and model.
            TestDatabase.Execute("INSERT INTO MITEMALIAS (ITEMALIASID, ITEMID, ALIASITEMNAME, ALIASITEMGROUPID) VALUES (931, 901, 'Allen bolt', 73)");

            // ReportType 1 lists by alias. The result must be exactly this one row, with nothing
            // for the items that have no alias.
            JArray rows = JArray.Parse((string)Program.Run("ItemBLL", "GetItemAliasDetailReport", new[] { "0", "10", Criteria("ReportType", "1", "EqualTo") }, TestDatabase.Login()));

            Assert.Equal(new[] { "901 BOLT FAST HEX Hexagonal UNB M8X40 Allen bolt STEEL" }, rows.Select(r => r["ItemId"] + " " + r["ItemCode"] + " " + r["ItemCategoryCode"] + " " + r["ItemSubCategoryCode"] + " " + r["ItemSubCategoryName"] + " " + r["ItemBrandCode"] + " " + r["ModelCode"] + " " + r["ItemAliasAliasItemName"] + " " + r["AliasItemGroupCode"]));
        }

        [Fact]
        public void GetDetailsFromItemOuGivesTheUnitSettingsAndTheOpenForecastBalance()
        {
            SetUpItems();
            // Only unit row 911 of item 901 gets a lot size, safety days and lead time.
            TestDatabase.Execute("UPDATE MITEMOU SET LOTSIZE = 50, SAFETYDAYS = 3, LEADTIME = 7 WHERE ITEMOUID = 911");
            TestDatabase.Execute("DELETE FROM TFORECASTDATA WHERE FORECASTDATAID IN (961, 962)");
            // Two forecasts for 901 in unit 1. Forecast 961 has FCSTATUS 0 and 100, of which 30 is
            // consumed. Forecast 962 has FCSTATUS 1 and 500.
            TestDatabase.Execute("INSERT INTO TFORECASTDATA (FORECASTDATAID, OUID, ITEMID, QUANTITY, CONSUMEDQUANTITY, FCSTATUS) VALUES (961, 1, 901, 100, 30, 0), (962, 1, 901, 500, 0, 1)");

            string json = (string)Program.Run("ItemBLL", "GetDetailsFromItemOu", new[] { "901" }, TestDatabase.Login());

            TestDatabase.Execute("DELETE FROM TFORECASTDATA WHERE FORECASTDATAID IN (961, 962)");
            // BalanceQuantity 70 is 100 − 30 from forecast 961 alone; the 500 of forecast 962 is
            // not added.
            Assert.Equal(new[] { "50 3 70 7" }, JArray.Parse(json).Select(r => r["LotSize"] + " " + r["SafetyDays"] + " " + r["BalanceQuantity"] + " " + r["LeadTime"]));
        }

        [Fact]
        public void GetItemDetailsQualityParameterGivesTheQualityLinesOfTheItemsParameterSet()
        {
            SetUp();
            // An item tied to parameter set 81, inserted directly so it can take id 901 without
            // SetUpItems.
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME, QUALITYPARAMETERSETID) VALUES (901, 'FABRIC', 'Grey fabric', 81)");
            TestDatabase.Execute("DELETE FROM MPARAMETERSETDETAIL WHERE PARAMETERSETID = 81");
            TestDatabase.Execute("DELETE FROM MLOV WHERE LOVID = 82");
            TestDatabase.Execute("INSERT INTO MPARAMETERSETDETAIL (PARAMETERSETDETAILID, PARAMETERSETID, PARAMETERID, SLNO, REJECTIONTYPE) VALUES (811, 81, 31, 1, 1), (812, 81, 32, 2, 0)");
            TestDatabase.Execute("INSERT INTO MLOV (LOVID, LOVCODE, LOVNAME, SCORE) VALUES (82, 'OK', 'Within limits', 5)");
            TestDatabase.Execute("UPDATE MPARAMETER SET UOMID = 41 WHERE PARAMETERID IN (31, 32)");
            // Details 831 (parameter 31, TYPE 1) and 832 (parameter 32, TYPE 0). Both use input
            // 82, which reads back as Within limits.
            TestDatabase.Execute("INSERT INTO MITEMDETAIL (ITEMDETAILID, ITEMID, PARAMETERID, INPUTID, MINIMUM, MAXIMUM, TYPE) VALUES (831, 901, 31, 82, 140, 160, 1), (832, 901, 32, 82, 0, 3, 0)");

            string json = (string)Program.Run("ItemBLL", "GetItemDetailsQualityParameter", new[] { "0", "10", Criteria("ItemId", "901", "EqualTo") }, TestDatabase.Login());

            // Only the GSM line comes back: its detail TYPE and its set line's rejection type are
            // both 1. The SHR line, with 0 in both, is left out. UOMCode KG comes from the
            // parameter's UOMID set above.
            Assert.Equal(new[] { "1 GSM KG 140 160 Within limits 1" }, JArray.Parse(json).Select(r => r["ItemDetailSlNo"] + " " + r["ParameterCode"] + " " + r["UOMCode"] + " " + r["ItemDetailMinimum"] + " " + r["ItemDetailMaximum"] + " " + r["InputName"] + " " + r["RejectionType"]));
        }

        [Fact]
        public void GetParameterSetListGivesTheParametersOfTheSet()
        {
            SetUp();
            TestDatabase.Execute("DELETE FROM MPARAMETERSETDETAIL WHERE PARAMETERSETID IN (81, 82)");
            TestDatabase.Execute("DELETE FROM MPARAMETERSET WHERE PARAMETERSETID IN (81, 82)");
            TestDatabase.Execute("DELETE FROM MLOVTYPE WHERE LOVTYPEID = 83");
            TestDatabase.Execute("INSERT INTO MLOVTYPE (LOVTYPEID, LOVTYPECODE, LOVTYPENAME) VALUES (83, 'SHADE', 'Shades')");
            TestDatabase.Execute("INSERT INTO MPARAMETERSET (PARAMETERSETID, PARAMETERSETCODE, PARAMETERSETNAME) VALUES (81, 'FAB', 'Fabric checks'), (82, 'YRN', 'Yarn checks')");
            // Parameter 31 is data type 0 with no LOV type. Parameter 32 gets data type 1, info
            // type 2 and LOV type 83, so the two lines differ in every text column checked.
            TestDatabase.Execute("UPDATE MPARAMETER SET UOMID = 41, LOVTYPEID = -1, PARAMETERDATATYPE = 0 WHERE PARAMETERID = 31");
            TestDatabase.Execute("UPDATE MPARAMETER SET UOMID = 41, LOVTYPEID = 83, PARAMETERDATATYPE = 1, TYPEOFINFO = 2 WHERE PARAMETERID = 32");
            TestDatabase.Execute("INSERT INTO MPARAMETERSETDETAIL (PARAMETERSETDETAILID, PARAMETERSETID, PARAMETERID, SLNO, REJECTIONTYPE) VALUES (811, 81, 31, 1, 1), (812, 81, 32, 2, 0), (813, 82, 31, 1, 0)");

            string json = (string)Program.Run("ItemBLL", "GetParameterSetList", new[] { "0", "10", Criteria("ParameterSetId", "81", "EqualTo") }, TestDatabase.Login());

            // The texts come from codes. Rejection type 1 gives Any one and 0 gives Average; data
            // type 0 gives Numeric and 1 gives Text. Info type 2 gives LOV, and 31's info type,
            // not set in this test, gives Entry. LOVTYPEName is empty for 31, hence the trailing
            // space, and Shades for 32. Rows are sorted as strings.
            Assert.Equal(new[] { "FAB 1 GSM Any one Numeric Entry ", "FAB 2 SHR Average Text LOV Shades" }, JArray.Parse(json).Select(r => r["ParameterSetCode"] + " " + r["SlNo"] + " " + r["ParameterCode"] + " " + r["TxtRejectionType"] + " " + r["DataType"] + " " + r["TxtTypeofInfo"] + " " + r["LOVTYPEName"]).OrderBy(r => r));
        }

        /// <summary>
        /// Defines one optional add-on field, code ITEMID with sort order 1, under the entity id
        /// SetUp also clears. It does not call SetUp, so its callers run SetUpItems first.
        /// </summary>
        private static void SetUpAddonFields()
        {
            TestDatabase.Execute("DELETE FROM MADDONFIELDS WHERE ENTITYID = -1399687673");
            TestDatabase.Execute("INSERT INTO MADDONFIELDS (ADDONFIELDID, ENTITYID, FIELDCODE, FIELDNAME, ISMANDATORY, SORTORDER) VALUES (971, -1399687673, 'ITEMID', 'ITEMID', 0, 1)");
        }

        [Fact]
        public void ItemMasterListAddonReportGivesTheItemsWithAnAddonRowAndTheirAddonValues()
        {
            SetUpItems();
            SetUpAddonFields();
            // Only 902 gets an add-on row, so it is the only item the report lists. Its unit and
            // account read back as KG and FG.
            TestDatabase.Execute("UPDATE MITEM SET STOCKUOMID = 41, MATERIALACCOUNTID = 5 WHERE ITEMID = 902");
            TestDatabase.Execute("INSERT INTO MITEMADDON (ITEMID) VALUES (902)");

            // A section whose attribute list is empty applies no filter.
            string json = (string)Program.Run("ItemBLL", "ItemMasterListAddonReport", new[] { "0", "10", "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[]}]}" }, TestDatabase.Login());

            // The ITEMID field's value reads back as 902, the item's own id.
            Assert.Equal(new[] { "902 NUT KG FG ITEMID 902" }, JArray.Parse(json).Select(r => r["ItemId"] + " " + r["ItemCode"] + " " + r["UomCode"] + " " + r["MaterialAccountCode"] + " " + r["FieldCode"] + " " + r["FieldValue"]));
        }

        [Fact]
        public void ItemMasterListAddonReportGivesTheAddonValuesOfTheItemsOfALaterPage()
        {
            SetUpItems();
            SetUpAddonFields();
            TestDatabase.Execute("UPDATE MITEM SET STOCKUOMID = 41, MATERIALACCOUNTID = 5 WHERE ITEMID IN (901, 902)");
            // This time both items match material account 5, and both have an add-on row.
            TestDatabase.Execute("INSERT INTO MITEMADDON (ITEMID) VALUES (901), (902)");

            // The second page of one item each of the two: the field list is not paged with the items.
            string json = (string)Program.Run("ItemBLL", "ItemMasterListAddonReport", new[] { "1", "1", Criteria("MaterialAccountId", "5", "EqualTo") }, TestDatabase.Login());

            // Page 1 of size 1 holds a single item. Its field value must be that same item's id,
            // not the id of the item on page 0.
            JArray rows = JArray.Parse(json);
            Assert.Single(rows);
            Assert.Equal("ITEMID " + rows[0]["ItemId"], rows[0]["FieldCode"] + " " + rows[0]["FieldValue"]);
        }

        [Fact]
        public void GetItemWithDynamicAddonGivesTheItemWithItsOptionalAddonValues()
        {
            SetUpItems();
            SetUpAddonFields();
            // Adds a second field, mandatory and with sort order 2, next to the optional ITEMID
            // one.
            TestDatabase.Execute("INSERT INTO MADDONFIELDS (ADDONFIELDID, ENTITYID, FIELDCODE, FIELDNAME, ISMANDATORY, SORTORDER) VALUES (972, -1399687673, 'REQUIRED', 'REQUIRED', 1, 2)");
            TestDatabase.Execute("INSERT INTO MITEMADDON (ITEMID) VALUES (902)");

            // The arguments are 1 and the item id 902, with no criteria.
            JObject item = JObject.Parse((string)Program.Run("ItemBLL", "GetItemWithDynamicAddon", new[] { "1", "902" }, TestDatabase.Login()));

            // The add-on fields are removed before the assertions, so a failed check does not
            // leave the mandatory field behind for later tests.
            TestDatabase.Execute("DELETE FROM MADDONFIELDS WHERE ENTITYID = -1399687673");
            Assert.Equal("902 NUT Hex nut", item["ItemId"] + " " + item["ItemCode"] + " " + item["ItemName"]);
            // Only the optional ITEMID field is listed. The mandatory REQUIRED field is not among
            // ItemWithDynamicAddonFieldDTOs.
            Assert.Equal(new[] { "ITEMID 902" }, item["ItemWithDynamicAddonFieldDTOs"].Select(f => f["FieldCode"] + " " + f["FieldValue"]));
        }

        [Fact]
        public void DeleteItemWhereUsedRemovesTheItemWithItsUnitRowsAndLeavesTheOthers()
        {
            SetUpItems();
            // Item 902 gets an add-on row here, and the next lines give it a detail and an alias
            // and give 901 a detail of its own. Document lines of 901 to 903 are deleted so that
            // none of these items counts as used.
            TestDatabase.Execute("INSERT INTO MITEMADDON (ITEMID) VALUES (902)");
            TestDatabase.Execute("INSERT INTO MITEMDETAIL (ITEMDETAILID, ITEMID) VALUES (9021, 902), (9011, 901)");
            TestDatabase.Execute("INSERT INTO MITEMALIAS (ITEMALIASID, ITEMID) VALUES (9022, 902)");
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE ITEMID IN (901, 902, 903)");

            // Must return true once 902 and its rows are gone.
            Assert.True((bool)Program.Run("ItemBLL", "DeleteItemWhereUsed", new[] { "902" }, TestDatabase.Login()));

            // 901 and 903 remain, together with 901's unit row 911 and detail 9011. 902's unit row
            // 912, add-on, detail 9021 and alias 9022 are all removed.
            Assert.Equal(new[] { "901 903" }, TestDatabase.Rows("SELECT STRING_AGG(ITEMID::text, ' ' ORDER BY ITEMID) FROM MITEM WHERE ITEMID > 0"));
            Assert.Equal(new[] { "911 0" }, TestDatabase.Rows("SELECT (SELECT STRING_AGG(ITEMOUID::text, ',') FROM MITEMOU), (SELECT COUNT(*) FROM MITEMADDON)"));
            Assert.Equal(new[] { "9011 0" }, TestDatabase.Rows("SELECT (SELECT STRING_AGG(ITEMDETAILID::text, ',') FROM MITEMDETAIL), (SELECT COUNT(*) FROM MITEMALIAS)"));
        }

        [Fact]
        public void DeleteItemWhereUsedRefusesAnItemUsedInADocument()
        {
            SetUpItems();
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTDETAILID = 991");
            // A document line that uses 903 makes the item count as used in a transaction.
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, ITEMID) VALUES (991, 991, 903)");

            System.Exception error = Assert.ThrowsAny<System.Exception>(() => Program.Run("ItemBLL", "DeleteItemWhereUsed", new[] { "903" }, TestDatabase.Login()));

            // The line is deleted before the assertions, so it does not stay behind if a check
            // fails.
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTDETAILID = 991");
            Assert.Contains("Item is used in Transaction", error.ToString());
            // The refusal leaves the item in place, so one row for 903 remains.
            Assert.Equal(1L, TestDatabase.Scalar("SELECT COUNT(*) FROM MITEM WHERE ITEMID = 903"));
        }

        [Fact]
        public void GetItemCriteriaGivesTheItemWithItsMastersLinesAndAddon()
        {
            SetUpItems();
            SetUpAddonFields();
            // User 1, set here as creator and modifier, is the one SetUp inserts.
            TestDatabase.Execute("UPDATE MITEM SET CODECATEGORYID = -1, CREATEDBYID = 1, MODIFIEDBYID = 1, STOCKUOMID = 41 WHERE ITEMID = 902");
            TestDatabase.Execute("INSERT INTO MITEMDETAIL (ITEMDETAILID, ITEMID, PARAMETERID, UOMID, INPUTID, MINIMUM, MAXIMUM) VALUES (931, 902, 31, 41, -1, 5, 6)");
            TestDatabase.Execute("INSERT INTO MITEMADDON (ITEMID) VALUES (902)");

            // Filtered on ItemId 902, so one item comes back with its detail lines and add-on
            // nested inside it.
            JArray items = JArray.Parse((string)Program.Run("ItemBLL", "GetItemCriteria", new[] { "0", "10", Criteria("ItemId", "902", "EqualTo") }, TestDatabase.Login()));

            Assert.Equal(new[] { "902 NUT Hex nut" }, items.Select(i => i["ItemId"] + " " + i["ItemCode"] + " " + i["ItemName"]));
            Assert.Equal(new[] { "GSM 5 6" }, items[0]["ItemDetailArray"].Select(d => d["ParameterCode"] + " " + d["ItemDetailMinimum"] + " " + d["ItemDetailMaximum"]));
            // GetAddon is a string, checked only to contain 902, the value of the ITEMID add-on
            // field.
            Assert.Contains("902", (string)items[0]["ItemAddon"][0]["GetAddon"]);
        }

        [Fact]
        public void GetItemMasterReportDetailsGivesTheItemsOfTheCategoryWithTheirMastersAndDocumentLink()
        {
            SetUpItems();
            TestDatabase.Execute("DELETE FROM MITEMCATEGORY WHERE ITEMCATEGORYID = 71");
            TestDatabase.Execute("DELETE FROM MGCM WHERE GCMID = 72");
            TestDatabase.Execute("INSERT INTO MITEMCATEGORY (ITEMCATEGORYID, ITEMCATEGORYCODE, ITEMCATEGORYNAME) VALUES (71, 'FAST', 'Fasteners')");
            TestDatabase.Execute("INSERT INTO MGCM (GCMID, GCMCODE, GCMNAME) VALUES (72, 'RM', 'Raw material')");
            // 901 and 902 get category 71, item type 72 (RM), stock unit 41 and stock posting 1.
            // Only 901 gets a DEFAULTCMSID in the next line, so only its row should carry a
            // document link.
            TestDatabase.Execute("UPDATE MITEM SET CATEGORYID = 71, ITEMTYPEID = 72, STOCKUOMID = 41, ISSTOCKPOSTING = 1 WHERE ITEMID IN (901, 902)");
            TestDatabase.Execute("UPDATE MITEM SET DEFAULTCMSID = 'node-901' WHERE ITEMID = 901");

            JArray rows;
            // Credentials from the common config are handed to the outside-services object for the
            // first call, which builds CmsUrl. The using block disposes that object before the
            // count call runs.
            using (OutsideServicesStandIn standIn = new OutsideServicesStandIn(FrameworkSettings.CommonConfig("OutsideServicesStandIn")))
            {
                standIn.Give(OutsideServicesStandIn.AlfrescoUsers, new { userId = FrameworkSettings.CommonConfig("AlfrescoUser"), password = FrameworkSettings.CommonConfig("AlfrescoPassword") });
                // The fourth argument is the literal text null.
                rows = JArray.Parse((string)Program.Run("ItemBLL", "GetItemMasterReportDetails", new[] { "0", "10", Criteria("Category", "71", "EqualTo"), "null" }, TestDatabase.Login()));
            }
            // With a fifth argument of true, the method returns the row count as a string rather
            // than the rows. Two items sit in category 71.
            string count = (string)Program.Run("ItemBLL", "GetItemMasterReportDetails", new[] { "0", "10", Criteria("Category", "71", "EqualTo"), "null", "true" }, TestDatabase.Login());

            // Category, item type and their masters are reset before asserting, so no later test
            // finds them.
            TestDatabase.Execute("UPDATE MITEM SET CATEGORYID = -1, ITEMTYPEID = -1 WHERE ITEMID IN (901, 902)");
            TestDatabase.Execute("DELETE FROM MGCM WHERE GCMID = 72");
            TestDatabase.Execute("DELETE FROM MITEMCATEGORY WHERE ITEMCATEGORYID = 71");
            Assert.Equal(new[] { "901 BOLT Fasteners RM KG 1", "902 NUT Fasteners RM KG 1" }, rows.Select(r => r["Id"] + " " + r["Code"] + " " + r["Category"]["Name"] + " " + r["Type"]["Code"] + " " + r["StockUOM"]["Code"] + " " + r["IsStockPosting"]).OrderBy(r => r));
            // CmsUrl must hold the content path for node-901 together with a value that starts
            // with TICKET_.
            Assert.Contains("/nodes/node-901/content?attachment=false&alf_ticket=TICKET_", (string)rows.Single(r => (int)r["Id"] == 901)["CmsUrl"]);
            Assert.Equal("2", count);
        }

        /// <summary>
        /// Document 991 with a line of bolts (991) and a line of nuts (992); document 992 with washers.
        /// </summary>
        private static void SetUpDocuments()
        {
            SetUpItems();
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTID IN (991, 992)");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID IN (991, 992)");
            // Every item gets stock unit 41, which reads back as StockUOMCode KG.
            TestDatabase.Execute("UPDATE MITEM SET STOCKUOMID = 41 WHERE ITEMID > 0");
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, DOCUMENTNUMBER, DOCUMENTDATE) VALUES (991, 'INV/991', '2026-04-10'), (992, 'INV/992', '2026-04-11')");
            // Each line's PRODUCTDESCRIPTION differs from its item's name, so a result shows which
            // of the two a method reads.
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, SLNO, ITEMID, PRODUCTDESCRIPTION, GOODQUANTITY, TRANSACTIONQUANTITY) VALUES (991, 991, 1, 901, 'Bolts M8', 40, 40), (992, 991, 2, 902, 'Nuts M8', 60, 60), (993, 992, 1, 903, 'Washers', 10, 10)");
        }

        [Fact]
        public void GetItemBasedOnDocumentGivesTheLinesOfTheDocument()
        {
            SetUpDocuments();

            string json = (string)Program.Run("ItemBLL", "GetItemBasedOnDocument", new[] { "0", "10", Criteria("DocumentId", "991", "EqualTo") }, TestDatabase.Login());

            // Name comes from the line description (Bolts M8) rather than the item name, and
            // Quantity is 40 and 60 for the two lines of document 991. Document 992's washers are
            // left out.
            Assert.Equal(new[] { "991 901 BOLT Bolts M8 40 KG", "992 902 NUT Nuts M8 60 KG" }, JArray.Parse(json).Select(r => r["DocumentDetailId"] + " " + r["Id"] + " " + r["Code"] + " " + r["Name"] + " " + r["Quantity"] + " " + r["StockUOMCode"]).OrderBy(r => r));
        }

        [Fact]
        public void GetItemBasedOnDocumentRefusesCriteriaWithoutADocument()
        {
            // The criteria carry no DocumentId and the method must throw, so no rows are seeded.
            System.Exception error = Assert.ThrowsAny<System.Exception>(() => Program.Run("ItemBLL", "GetItemBasedOnDocument", new[] { "0", "10", Criteria("Name", "Bolt", "EqualTo") }, TestDatabase.Login()));

            Assert.Contains("Document must be supplied", error.ToString());
        }

        [Fact]
        public void GetItemsFromMMDetailGivesTheItemsOfTheDocumentLines()
        {
            SetUpDocuments();

            string json = (string)Program.Run("ItemBLL", "GetItemsFromMMDetail", new[] { Criteria("DocumentId", "992", "EqualTo") }, TestDatabase.Login());

            // For document 992, Name is the item's own name Flat washer rather than the line
            // description Washers. It comes with line id 993, slot 1 and quantity 10.
            Assert.Equal(new[] { "903 WASHER Flat washer 993 1 10" }, JArray.Parse(json).Select(r => r["Id"] + " " + r["Code"] + " " + r["Name"] + " " + r["DocumentDetailId"] + " " + r["Slno"] + " " + r["Quantity"]));
        }

        [Fact]
        public void GetItemsFromManifestItemGivesEachItemOfTheBookedLinesOnce()
        {
            SetUpDocuments();
            TestDatabase.Execute("DELETE FROM TBOOKINGDETAIL WHERE BOOKINGID = 996");
            TestDatabase.Execute("DELETE FROM TBOOKING WHERE BOOKINGID = 996");
            TestDatabase.Execute("INSERT INTO TBOOKING (BOOKINGID) VALUES (996)");
            // The bolts' line is booked twice, the nuts' line not at all.
            TestDatabase.Execute("INSERT INTO TBOOKINGDETAIL (BOOKINGDETAILID, BOOKINGID, DOCUMENTID, DOCUMENTDETAILID) VALUES (9961, 996, 991, 991), (9962, 996, 991, 991), (9963, 996, 992, 993)");

            // Like Hex filters on name. The washers' line is booked but its name does not match;
            // the nuts match but their line is not booked. The bolts, booked twice, must come
            // once.
            string json = (string)Program.Run("ItemBLL", "GetItemsFromManifestItem", new[] { Criteria("Name", "Hex", "Like") }, TestDatabase.Login());

            TestDatabase.Execute("DELETE FROM TBOOKINGDETAIL WHERE BOOKINGID = 996");
            TestDatabase.Execute("DELETE FROM TBOOKING WHERE BOOKINGID = 996");
            Assert.Equal(new[] { "901 BOLT Hex bolt" }, JArray.Parse(json).Select(r => r["Id"] + " " + r["Code"] + " " + r["Name"]));
        }

        [Fact]
        public void GetSelectListItemDocumentWiseGivesEachItemOfTheDocumentOnce()
        {
            SetUpDocuments();
            // A second line of 901 in document 991, so the bolts now appear on two lines.
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, SLNO, ITEMID) VALUES (994, 991, 3, 901)");

            string json = (string)Program.Run("ItemBLL", "GetSelectListItemDocumentWise", new[] { "0", "10", Criteria("DocumentId", "991", "EqualTo") }, TestDatabase.Login());

            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTDETAILID = 994");
            Assert.Equal(new[] { "901 BOLT", "902 NUT" }, JArray.Parse(json).Select(r => r["ItemPicklistId"] + " " + r["ItemPicklistCode"]).OrderBy(r => r));
        }

        [Fact]
        public void GetSlabRateFromQuantityGivesTheRateOfTheQuantitysSlab()
        {
            SetUpItems();
            TestDatabase.Execute("DELETE FROM MPRICELISTDETAIL WHERE PRICELISTID = 995");
            TestDatabase.Execute("DELETE FROM MPRICELIST WHERE PRICELISTID = 995");
            TestDatabase.Execute("INSERT INTO MPRICELIST (PRICELISTID, OUID, ITEMID, SKUID, EFFECTIVEFROM, EFFECTIVETO, ISSLAB) VALUES (995, 1, 901, -1, '2026-04-01', '2026-06-30', 1)");
            // Price list 995 covers 901 in unit 1, SKU -1, with ISSLAB 1. Its slabs are 1 to 9 at
            // 12.5 and 10 to 99 at 11.
            TestDatabase.Execute("INSERT INTO MPRICELISTDETAIL (PRICELISTDETAILID, PRICELISTID, FROMQUANTITY, TOQUANTITY, RATE) VALUES (9951, 995, 1, 9, 12.5), (9952, 995, 10, 99, 11)");
            // Both period dates fall inside the list's effective range, and quantity 15 falls in
            // the 10 to 99 slab.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"PeriodFromDate\",\"FieldValue\":\"2026-04-10\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"PeriodToDate\",\"FieldValue\":\"2026-04-10\",\"OperationType\":\"EqualTo\"},"
                + "{\"FieldName\":\"Qty\",\"FieldValue\":\"15\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"ItemId\",\"FieldValue\":\"901\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("ItemBLL", "GetSlabRateFromQuantity", new[] { criteria }, TestDatabase.Login());

            TestDatabase.Execute("DELETE FROM MPRICELISTDETAIL WHERE PRICELISTID = 995");
            TestDatabase.Execute("DELETE FROM MPRICELIST WHERE PRICELISTID = 995");
            // Quantity 15 yields rate 11; 12.5 would mean the first slab had been taken.
            Assert.Equal(new[] { "11" }, JArray.Parse(json).Select(r => r["PriceListDetailRate"].ToString()));
        }

        [Fact]
        public void ExchangeItemReportGivesEachExchangedLineWithTheItemTakenFor()
        {
            SetUpDocuments();
            TestDatabase.Execute("DELETE FROM TCOUNTEROPERATION WHERE COUNTEROPERATIONID = 997");
            TestDatabase.Execute("DELETE FROM MCOUNTER WHERE COUNTERID = 997");
            TestDatabase.Execute("DELETE FROM MPARTY WHERE PARTYID = 997");
            TestDatabase.Execute("DELETE FROM MEMPLOYEE WHERE EMPLOYEEID = 997");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 997");
            TestDatabase.Execute("INSERT INTO MCOUNTER (COUNTERID, COUNTERCODE) VALUES (997, 'C1')");
            // The head's COUNTERSESSIONID 997 points to this counter operation, which points to
            // counter C1. Party, in-charge and transaction type on the head supply WALKIN, E997
            // and POS.
            TestDatabase.Execute("INSERT INTO TCOUNTEROPERATION (COUNTEROPERATIONID, COUNTERID) VALUES (997, 997)");
            TestDatabase.Execute("INSERT INTO MPARTY (PARTYID, PARTYCODE, PARTYNAME) VALUES (997, 'WALKIN', 'Walk-in customer')");
            TestDatabase.Execute("INSERT INTO MEMPLOYEE (EMPLOYEEID, EMPLOYEECODE) VALUES (997, 'E997')");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (997, 'POS', -1, 1, 1)");
            TestDatabase.Execute("UPDATE TMMHEAD SET PARTYID = 997, INCHARGEID = 997, COUNTERSESSIONID = 997, BIZTRANSACTIONTYPEID = 997 WHERE DOCUMENTID = 991");
            // The nuts (992) were given in exchange for the bolts (991).
            TestDatabase.Execute("UPDATE TMMDETAIL SET STOCKPOSTTYPE = 0, FREEFORDOCUMENTDETAILID = 991 WHERE DOCUMENTDETAILID = 992");
            // The bolts' line gets STOCKPOSTTYPE 1, while the nuts' line was given 0 above.
            TestDatabase.Execute("UPDATE TMMDETAIL SET STOCKPOSTTYPE = 1 WHERE DOCUMENTDETAILID = 991");

            string json = (string)Program.Run("ItemBLL", "ExchangeItemReport", new[] { "0", "10", Criteria("DocumentId", "991", "EqualTo") }, TestDatabase.Login());

            // One row, for the nuts line (NUT, 60), with ExchangeforCode BOLT taken from the line
            // its FREEFORDOCUMENTDETAILID points to. The bolts line gives no row of its own.
            Assert.Equal(new[] { "INV/991 WALKIN E997 C1 NUT 60 BOLT" }, JArray.Parse(json).Select(r => r["DocumentNumber"] + " " + r["PartyCode"] + " " + r["EmployeeCode"] + " " + r["CounterCode"] + " " + r["ItemCode"] + " " + r["GoodQuantity"] + " " + r["ExchangeforCode"]));
        }

        [Fact]
        public void UpdateRoutingSetsTheRoutingAndTheRawMaterialOfItsLastVersion()
        {
            SetUpItems();
            TestDatabase.Execute("DELETE FROM MROUTINGVERSION WHERE ROUTINGID = 61");
            TestDatabase.Execute("DELETE FROM MROUTING WHERE ROUTINGID = 61");
            TestDatabase.Execute("INSERT INTO MROUTING (ROUTINGID, ROUTINGCODE) VALUES (61, 'R61')");
            // Routing 61 has a single version, consuming 3 of item 902 with SKU -1.
            TestDatabase.Execute("INSERT INTO MROUTINGVERSION (ROUTINGVERSIONID, ROUTINGID, VERSION, ITEMID, SKUID, QUANTITY) VALUES (611, 61, 1, 902, -1, 3)");

            // The arguments are routing 61 and item 901. The return value is not checked, only the
            // rows left behind.
            Program.Run("ItemBLL", "UpdateRouting", new[] { "61", "901" }, TestDatabase.Login());

            TestDatabase.Execute("DELETE FROM MROUTINGVERSION WHERE ROUTINGID = 61");
            TestDatabase.Execute("DELETE FROM MROUTING WHERE ROUTINGID = 61");
            // 901 now carries routing 61 and, from the version, raw material item 902, SKU -1 and
            // quantity 3. 902 is untouched at -1 -1 -1 0.
            Assert.Equal(new[] { "901 61 902 -1 3", "902 -1 -1 -1 0" }, TestDatabase.Rows("SELECT ITEMID, ROUTINGID, RAWMATERIALITEMID, RAWMATERIALSKUID, RAWMATERIALQUANTITY FROM MITEM WHERE ITEMID IN (901, 902) ORDER BY ITEMID"));
        }

        [Fact]
        public void GetSelectListItemFastSerailizationGivesTheItemsOfTheCodeWithTheirDefaultSKUAndUnit()
        {
            SetUpItems();
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME, ITEMID) VALUES (9011, 'B-M8', 'Bolt M8', 901)");
            // 901's default SKU 9011 and stock unit 41 come back as DefaultSkuId, its code and
            // name, and KG. DefaultBomId is -1 because no BOM was set.
            TestDatabase.Execute("UPDATE MITEM SET DEFAULTSKUID = 9011, STOCKUOMID = 41 WHERE ITEMID = 901");

            string json = (string)Program.Run("ItemBLL", "GetSelectListItemFastSerailization", new[] { "0", "10", Criteria("Code", "BOLT", "EqualTo") }, TestDatabase.Login());

            Assert.Equal(new[] { "901 BOLT Hex bolt 9011 B-M8 Bolt M8 KG -1" }, JArray.Parse(json).Select(r => r["Id"] + " " + r["Code"] + " " + r["Name"] + " " + r["DefaultSkuId"] + " " + r["DefaultSkuCode"] + " " + r["DefaultSkuName"] + " " + r["StockUOMCode"] + " " + r["DefaultBomId"]));
        }

        /// <summary>
        /// A bracket (12081, routing 1209 of the given BOM type) made from plate (12082) in two steps at work centre 1211
        /// (in-charge 1212): step 1 in house, step 2 outside; the issue and receipt types 12071 and 12072 of unit and period 1207.
        /// </summary>
        private static void SetUpBracketRouting(int BOMType)
        {
            SetUpItems();
            // Leftover rows are deleted children first: version details, versions and routing,
            // then the work centre, employee, process and transaction types the routing uses.
            foreach (string table in new[] { "MROUTINGVERSIONDETAIL WHERE ROUTINGVERSIONID = 12091", "MROUTINGVERSION WHERE ROUTINGID = 1209", "MROUTING WHERE ROUTINGID = 1209", "MWORKCENTER WHERE WORKCENTERID = 1211",
                "MEMPLOYEE WHERE EMPLOYEEID = 1212", "MPROCESS WHERE PROCESSID = 1210", "MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID IN (12071, 12072)" })
            {
                TestDatabase.Execute("DELETE FROM " + table);
            }
            // The issue and receipt types of a unit and period of their own (1207).
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (12071, 'MI', -1399999916, 1207, 1207), (12072, 'MR', -1399999908, 1207, 1207)");
            TestDatabase.Execute("INSERT INTO MPROCESS (PROCESSID, PROCESSCODE) VALUES (1210, 'CUT')");
            TestDatabase.Execute("INSERT INTO MEMPLOYEE (EMPLOYEEID, EMPLOYEECODE) VALUES (1212, 'E1212')");
            TestDatabase.Execute("INSERT INTO MWORKCENTER (WORKCENTERID, WORKCENTERCODE, INCHARGEID) VALUES (1211, 'WC1', 1212)");
            // The items and SKUs carry their dates as a
            // save writes them (the job leaves a session open, and a loaded row with a null date would be written back and stay locked).
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, BOMTYPE, ROUTINGID, STOCKUOMID, INTRODUCEDDATE, ITEMREVISEDFROM, ITEMREVISEDTO, CREATEDON, MODIFIEDON) "
                + "SELECT i, c, b, r, 41, d, d, d, d, d FROM (VALUES (12081, 'BRACKET', " + BOMType + ", 1209), (12082, 'PLATE', 0, -1)) v (i, c, b, r), (SELECT TIMESTAMP '2026-04-01' AS d) t");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, ITEMID, PROCESSID, CREATEDON, MODIFIEDON) VALUES (12083, 'PLATE-5', 12082, 1210, '2026-04-01', '2026-04-01'), (12084, 'BRACKET-L', 12081, -1, '2026-04-01', '2026-04-01')");
            TestDatabase.Execute("INSERT INTO MROUTING (ROUTINGID, ROUTINGCODE, ITEMID) VALUES (1209, 'R1209', 12081)");
            // One version over the seeded dates, needing 2.5 of plate SKU 12083 per bracket, so 4
            // brackets need 10 and 5 need 12.5.
            TestDatabase.Execute("INSERT INTO MROUTINGVERSION (ROUTINGVERSIONID, ROUTINGID, VERSION, FROMDATE, TODATE, WORKORDERTYPE, QUANTITY, ITEMID, SKUID, NESTINGPLANID) VALUES (12091, 1209, 1, '2026-04-01', '2026-12-31', 0, 2.5, 12082, 12083, -1)");
            // Step 1 (LOCATIONTYPE 0, rate 7) and step 2 (LOCATIONTYPE 1, rate 9) both output
            // bracket SKU 12084 at work centre 1211, each with one split.
            TestDatabase.Execute("INSERT INTO MROUTINGVERSIONDETAIL (ROUTINGDETAILID, ROUTINGVERSIONID, SLNO, PROCESSID, PARTYBRANCHID, WORKCENTERID, LOCATIONTYPE, STANDARDRATE, OUTPUTITEMID, OUTPUTSKUID, SPLITS) "
                + "VALUES (120911, 12091, 1, 1210, -1, 1211, 0, 7, 12081, 12084, 1), (120912, 12091, 2, 1210, -1, 1211, 1, 9, 12081, 12084, 1)");
        }

        [Fact]
        public void GetNestingItemRoutingGivesAnIndentForEachStepOfTheRoutingChainEachTakingTheStepBefore()
        {
            SetUpBracketRouting(4);
            Evrenia.FrameworkDAL.DTO.Login.LoginDTO login = TestDatabase.Login();
            // The work unit and period are set to 1207, the unit and period that types 12071 and
            // 12072 belong to.
            login.WorkOUId = 1207;
            login.WorkPeriodId = 1207;
            // One line of 4 brackets with every routing id at -1, so the routing comes from the
            // bracket's own ROUTINGID 1209.
            string items = "[{\"ItemId\":12081,\"SKUId\":12084,\"Quantity\":4,\"From\":0,\"RoutingId\":-1,\"RoutingVersionId\":-1,\"RoutingDetailId\":-1,\"IsWipWorkOrder\":1,\"BiztransactionTypeId\":-1,\"DefaultBOMId\":-1}]";

            JArray indents = JArray.Parse((string)Program.Run("ItemBLL", "GetNestingItemRouting", new[] { items }, login));

            // One indent per step. Step 1 gets type 12071 and IndentNature 1; step 2 gets 12072
            // and 2. Both use process 1210 at work centre 1211, received by its in-charge 1212,
            // with IsSingle 1. Combine is 1 for the first and 0 for the second.
            Assert.Equal(new[] { "12071 1 1210 1211 1212 1 1", "12072 2 1210 1211 1212 1 0" }, indents.Select(i => i["BizTransactionTypeId"] + " " + i["IndentNature"] + " " + i["ProcessId"] + " " + i["WorkCenterId"] + " " + i["ReceivedbyId"] + " " + i["IsSingle"] + " " + i["Combine"]));
            // Step 1 plans 4 at rate 7 and takes 10 of plate (4 × 2.5). Step 2 plans 4 at rate 9,
            // and its material is the 4 brackets step 1 makes, which is how each step takes the
            // one before.
            Assert.Equal(new[] { "12081 12084 120911 4 7 | 12082 12083 10 1210", "12081 12084 120912 4 9 | 12081 12084 4 1210" }, indents.Select(i => i["IndentDetailArray"][0]).Select(d => d["ItemId"] + " " + d["SKUId"] + " " + d["RoutingDetailId"] + " " + (double)d["IndentDetailPlannedQuantity"] + " " + (double)d["IndentDetailRate"]
                + " | " + d["IndentMaterialArray"][0]["ItemId"] + " " + d["IndentMaterialArray"][0]["SKUId"] + " " + (double)d["IndentMaterialArray"][0]["IndentMaterialTotalQuantity"] + " " + d["IndentMaterialArray"][0]["ProcessId"]));
        }

        [Fact]
        public void GetNestingItemRoutingGivesEachLineItsOwnStepsAndScalesTheMaterialOfASplitStep()
        {
            SetUpBracketRouting(4);
            // Step 1 is now split into two batches.
            TestDatabase.Execute("UPDATE MROUTINGVERSIONDETAIL SET SPLITS = 2 WHERE ROUTINGDETAILID = 120911");
            // The second line's reads flush the routing as loaded, in a session the job leaves open: its row carries the ids and dates a save writes.
            TestDatabase.Execute("UPDATE MROUTING SET CREATEDBYID = -1, MODIFIEDBYID = -1, CREATEDON = '2026-04-01', MODIFIEDON = '2026-04-01' WHERE ROUTINGID = 1209");
            Evrenia.FrameworkDAL.DTO.Login.LoginDTO login = TestDatabase.Login();
            login.WorkOUId = 1207;
            login.WorkPeriodId = 1207;
            string line = "{\"ItemId\":12081,\"SKUId\":12084,\"Quantity\":4,\"From\":0,\"RoutingId\":-1,\"RoutingVersionId\":-1,\"RoutingDetailId\":-1,\"IsWipWorkOrder\":1,\"BiztransactionTypeId\":-1,\"DefaultBOMId\":-1}";

            // Two identical lines are sent in one call.
            JArray indents = JArray.Parse((string)Program.Run("ItemBLL", "GetNestingItemRouting", new[] { "[" + line + "," + line + "]" }, login));

            // Step 1 in two batches of 2, its 10 of plate shared out; step 2 once.
            string[] steps = { "120911 2 5", "120911 2 5", "120912 4 4" };
            // Concat repeats the three expected indents for the second line. Each line gets its
            // own set, in input order, and none is merged with the other's.
            Assert.Equal(steps.Concat(steps), indents.Select(i => i["IndentDetailArray"][0]).Select(d => d["RoutingDetailId"] + " " + (double)d["IndentDetailPlannedQuantity"] + " " + (double)d["IndentMaterialArray"][0]["IndentMaterialTotalQuantity"]));
        }

        [Fact]
        public void GetNestingItemRoutingGivesEachBatchOfASplitStepItsOwnQuantities()
        {
            SetUpBracketRouting(4);
            TestDatabase.Execute("UPDATE MROUTINGVERSIONDETAIL SET SPLITS = 2 WHERE ROUTINGDETAILID = 120911");
            Evrenia.FrameworkDAL.DTO.Login.LoginDTO login = TestDatabase.Login();
            login.WorkOUId = 1207;
            login.WorkPeriodId = 1207;
            // Quantity 5 does not halve evenly.
            string items = "[{\"ItemId\":12081,\"SKUId\":12084,\"Quantity\":5,\"From\":0,\"RoutingId\":-1,\"RoutingVersionId\":-1,\"RoutingDetailId\":-1,\"IsWipWorkOrder\":1,\"BiztransactionTypeId\":-1,\"DefaultBOMId\":-1}]";

            // Each batch's plate is its own quantity times 2.5: 2 × 2.5 = 5 and 3 × 2.5 = 7.5,
            // which adds up to the 12.5 that 5 brackets need.
            JArray indents = JArray.Parse((string)Program.Run("ItemBLL", "GetNestingItemRouting", new[] { items }, login));

            // Step 1's 5 in batches of 2 and 3, its 12.5 of plate shared out as 5 and 7.5.
            Assert.Equal(new[] { "120911 2 5", "120911 3 7.5", "120912 5 5" }, indents.Select(i => i["IndentDetailArray"][0]).Select(d => d["RoutingDetailId"] + " " + (double)d["IndentDetailPlannedQuantity"] + " " + (double)d["IndentMaterialArray"][0]["IndentMaterialTotalQuantity"]));
        }

        [Fact]
        public void GetNestingItemRoutingForMRPGivesTheIndentsOfTheItemsRoutingWithTheWorkOrderAndSubcontractTypes()
        {
            // BOMType 5 on the bracket, instead of the 4 used above.
            SetUpBracketRouting(5);
            string items = "[{\"ItemId\":12081,\"SKUId\":12084,\"Quantity\":4,\"DefaultBOMId\":-1}]";

            // The issue and receipt types are passed as arguments and the login is left unchanged.
            // The result is an object, not JSON text, so JArray.FromObject converts it.
            JArray json = JArray.FromObject(Program.Run("ItemBLL", "GetNestingItemRoutingForMRP", new[] { items, "12071", "12072" }, TestDatabase.Login()));

            // Only one indent comes back, for step 2 done outside: type 12072, IndentNature 2,
            // IsSingle 0 and Combine 1. In-house step 1 gives none. Its detail and material match
            // step 2 of the earlier call.
            Assert.Equal(new[] { "12072 2 1210 1211 0 1 | 12081 12084 120912 4 9 | 12081 12084 4 1210" }, json.Select(i => i["BizTransactionTypeId"] + " " + i["IndentNature"] + " " + i["ProcessId"] + " " + i["WorkCenterId"] + " " + i["IsSingle"] + " " + i["Combine"] + " | "
                + i["IndentDetailArray"][0]["ItemId"] + " " + i["IndentDetailArray"][0]["SKUId"] + " " + i["IndentDetailArray"][0]["RoutingDetailId"] + " " + (double)i["IndentDetailArray"][0]["IndentDetailPlannedQuantity"] + " " + (double)i["IndentDetailArray"][0]["IndentDetailRate"] + " | "
                + i["IndentDetailArray"][0]["IndentMaterialArray"][0]["ItemId"] + " " + i["IndentDetailArray"][0]["IndentMaterialArray"][0]["SKUId"] + " " + (double)i["IndentDetailArray"][0]["IndentMaterialArray"][0]["IndentMaterialTotalQuantity"] + " " + i["IndentDetailArray"][0]["IndentMaterialArray"][0]["ProcessId"]));
        }

        /// <summary>
        /// Nesting plans 1291-1293; plan 3 has no detail; plan 1 has two details of the same quantity.
        /// </summary>
        private static void SetUpNestingPlans()
        {
            SetUpItems();
            TestDatabase.Execute("DELETE FROM TNESTINGPLANDETAIL WHERE NESTINGPLANID IN (1291, 1292, 1293)");
            TestDatabase.Execute("DELETE FROM TNESTINGPLAN WHERE NESTINGPLANID IN (1291, 1292, 1293)");
            TestDatabase.Execute("INSERT INTO TNESTINGPLAN (NESTINGPLANID, NESTINGPLANCODE) VALUES (1291, 'NP-1'), (1292, 'NP-2'), (1293, 'NP-3')");
            // Plan 1291 has two details of 4, plan 1292 has details of 6 and 9, and plan 1293 has
            // none.
            TestDatabase.Execute("INSERT INTO TNESTINGPLANDETAIL (NESTINGPLANDETAILID, NESTINGPLANID, SLNO, QUANTITY) VALUES (12911, 1291, 1, 4), (12912, 1291, 2, 4), (12921, 1292, 1, 6), (12922, 1292, 2, 9)");
        }

        [Fact]
        public void GetNestingPlanItemGivesEachPlanWithADetailAndItsQuantities()
        {
            SetUpNestingPlans();

            // No filter is applied, so the checks keep only ids 1291 to 1293 and ignore any other
            // plans present.
            string json = (string)Program.Run("ItemBLL", "GetNestingPlanItem", new[] { "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[]}]}" }, TestDatabase.Login());

            TestDatabase.Execute("DELETE FROM TNESTINGPLANDETAIL WHERE NESTINGPLANID IN (1291, 1292, 1293)");
            TestDatabase.Execute("DELETE FROM TNESTINGPLAN WHERE NESTINGPLANID IN (1291, 1292, 1293)");
            // 1291's two details of 4 give a single row, 1292 gives one row per quantity, and
            // 1293, without a detail, gives none.
            Assert.Equal(new[] { "1291 NP-1 4", "1292 NP-2 6", "1292 NP-2 9" }, JArray.Parse(json).Where(r => (int)r["ItemPicklistId"] > 1290 && (int)r["ItemPicklistId"] < 1294).Select(r => r["ItemPicklistId"] + " " + r["ItemPicklistCode"] + " " + r["Quantity"]).OrderBy(r => r));
        }

        [Fact]
        public void GetNestingPlanItemGivesOnlyThePlanOfTheIdAsked()
        {
            SetUpNestingPlans();

            // Id 1292 alone must come back, with its two quantities 6 and 9.
            string json = (string)Program.Run("ItemBLL", "GetNestingPlanItem", new[] { Criteria("Id", "1292", "EqualTo") }, TestDatabase.Login());

            TestDatabase.Execute("DELETE FROM TNESTINGPLANDETAIL WHERE NESTINGPLANID IN (1291, 1292, 1293)");
            TestDatabase.Execute("DELETE FROM TNESTINGPLAN WHERE NESTINGPLANID IN (1291, 1292, 1293)");
            Assert.Equal(new[] { "1292 NP-2 6", "1292 NP-2 9" }, JArray.Parse(json).Select(r => r["ItemPicklistId"] + " " + r["ItemPicklistCode"] + " " + r["Quantity"]).OrderBy(r => r));
        }

        /// <summary>
        /// Bolts in two SKUs (9011 M8, 9012 M10); 30 + 4 of the M8 in stock in unit 1, and a sales order line
        /// (1285) of the M8 allotted 12, of which a later document took 5.
        /// </summary>
        private static void SetUpStockAndAllocation()
        {
            SetUpItems();
            TestDatabase.Execute("DELETE FROM TSTOCKPOSITION WHERE ITEMID IN (901, 902, 903)");
            TestDatabase.Execute("DELETE FROM TALLOCATION WHERE ALLOCATIONID IN (1286, 1287)");
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTDETAILID = 1285");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID = 1284");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 1283");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONCLASS WHERE BIZTRANSACTIONCLASSID = 1282");
            TestDatabase.Execute("DELETE FROM MMODULE WHERE MODULEID = 1281");
            TestDatabase.Execute("UPDATE MITEM SET STOCKUOMID = 41 WHERE ITEMID > 0");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME, ITEMID) VALUES (9011, 'B-M8', 'Bolt M8', 901), (9012, 'B-M10', 'Bolt M10', 901)");
            TestDatabase.Execute("INSERT INTO MMODULE (MODULEID, MODULECODE, MODULENAME) VALUES (1281, 'SAL', 'Sales')");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONCLASS (BIZTRANSACTIONCLASSID, BIZTRANSACTIONCLASSCODE, BIZTRANSACTIONCLASSNAME, MODULEID) VALUES (1282, 'SO', 'Sales order', 1281)");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (1283, 'SO', 1282, 1, 1)");
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, OUID, BIZTRANSACTIONTYPEID) VALUES (1284, 1, 1283)");
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, ITEMID, SKUID) VALUES (1285, 1284, 901, 9011)");
            TestDatabase.Execute("INSERT INTO TALLOCATION (ALLOCATIONID, ALLOTEDALLOCATIONID, BIZTRANSACTIONTYPEID, ALLOCATIONNATURE, OBJECTHEADERTYPEID, OBJECTHEADERID, OBJECTTYPEID, OBJECTID, QUANTITY, ALLOCATIONTYPE) "
                + "VALUES (1286, -1, 1283, 0, -1899997952, 1284, -1899997854, 1285, 12, 0), (1287, 1286, 1283, 0, -1899997952, 1284, -1899997854, 1285, -5, 1)");
            // M8 has 30 and 4 in two stores of unit 1. M10 has 8, but only in unit 2.
            TestDatabase.Execute("INSERT INTO TSTOCKPOSITION (OUID, STOREID, ITEMID, SKUID, QUANTITY) VALUES (1, 1, 901, 9011, 30), (1, 2, 901, 9011, 4), (2, 1, 901, 9012, 8)");
        }

        [Fact]
        public void ItemStatusReportGivesEachSKUsStockAndWhatIsStillPendingOnItsAllocations()
        {
            SetUpStockAndAllocation();

            string json = (string)Program.Run("ItemBLL", "ItemStatusReport", new[] { "0", "10", Criteria("ItemId", "901", "EqualTo") }, TestDatabase.Login());

            TestDatabase.Execute("DELETE FROM TSTOCKPOSITION WHERE ITEMID IN (901, 902, 903)");
            TestDatabase.Execute("DELETE FROM TALLOCATION WHERE ALLOCATIONID IN (1286, 1287)");
            // M8 shows SOH 34 (30 + 4 in unit 1) and Pending 7 (12 − 5). M10 shows 0 and 0,
            // because its unit 2 stock is not counted, and has empty class and module codes, hence
            // the spaces.
            Assert.Equal(new[] { "B-M8 34 7 SO SAL KG", "B-M10 0 0   KG" }, JArray.Parse(json).Select(r => r["SKUCode"] + " " + r["SOH"] + " " + r["Pending"] + " " + r["BIZTransactionClassCode"] + " " + r["ModuleCode"] + " " + r["UOMCode"]));
        }

        [Fact]
        public void GetItemWipStockGivesTheStockOfTheItemsRoutingOutputsInForce()
        {
            SetUpStockAndAllocation();
            TestDatabase.Execute("DELETE FROM MROUTINGVERSIONDETAIL WHERE ROUTINGVERSIONID IN (12881, 12882)");
            TestDatabase.Execute("DELETE FROM MROUTINGVERSION WHERE ROUTINGID = 1288");
            TestDatabase.Execute("DELETE FROM MROUTING WHERE ROUTINGID = 1288");
            TestDatabase.Execute("INSERT INTO MROUTING (ROUTINGID, ROUTINGCODE, ITEMID) VALUES (1288, 'R1288', 901)");
            // Version 1 is in force, version 2 has ended.
            TestDatabase.Execute("INSERT INTO MROUTINGVERSION (ROUTINGVERSIONID, ROUTINGID, VERSION, FROMDATE, TODATE) VALUES (12881, 1288, 1, now() - interval '10 days', now() + interval '10 days'), (12882, 1288, 2, now() - interval '20 days', now() - interval '11 days')");
            // Version 1's steps output M8 and M10, and version 2's step outputs M8. A row carrying
            // 128821 would therefore mean the ended version had been used.
            TestDatabase.Execute("INSERT INTO MROUTINGVERSIONDETAIL (ROUTINGDETAILID, ROUTINGVERSIONID, SLNO, OUTPUTITEMID, OUTPUTSKUID) VALUES (128811, 12881, 1, 901, 9011), (128812, 12881, 2, 901, 9012), (128821, 12882, 1, 901, 9011)");

            // The ordinal sort puts B-M8 30 before B-M8 4, because 3 sorts below 4. Both rows
            // carry version 1's step 128811.
            string json = (string)Program.Run("ItemBLL", "GetItemWipStock", new[] { "901" }, TestDatabase.Login());

            TestDatabase.Execute("DELETE FROM MROUTINGVERSIONDETAIL WHERE ROUTINGVERSIONID IN (12881, 12882)");
            TestDatabase.Execute("DELETE FROM MROUTINGVERSION WHERE ROUTINGID = 1288");
            TestDatabase.Execute("DELETE FROM MROUTING WHERE ROUTINGID = 1288");
            TestDatabase.Execute("DELETE FROM TSTOCKPOSITION WHERE ITEMID IN (901, 902, 903)");
            TestDatabase.Execute("DELETE FROM TALLOCATION WHERE ALLOCATIONID IN (1286, 1287)");
            // A row a stock position of unit 1; the M10 has stock only in unit 2.
            Assert.Equal(new[] { "B-M8 30 1288 128811", "B-M8 4 1288 128811" }, JArray.Parse(json).Select(r => r["SkuCode"] + " " + r["Quantity"] + " " + r["RoutingId"] + " " + r["RoutingDetailId"]).OrderBy(r => r, System.StringComparer.Ordinal));
        }

        [Fact]
        public void GetItemAverageRateGivesTheAverageCostOfTheStockOfEachLine()
        {
            SetUpItems();
            TestDatabase.Execute("DELETE FROM TSTOCKPOSITION WHERE ITEMID IN (901, 902, 903)");
            // 901 has 10 at 42.5 in store 1 and 4 at 40 in store 2; 902 has no stock.
            TestDatabase.Execute("INSERT INTO TSTOCKPOSITION (OUID, STOREID, ITEMID, SKUID, QUANTITY, AVERAGECOST) VALUES (1, 1, 901, -1, 10, 42.5), (1, 2, 901, -1, 4, 40)");

            // Each line asks for store 1.
            string json = (string)Program.Run("ItemBLL", "GetItemAverageRate", new[] { "[{\"ItemId\":901,\"SkuId\":-1,\"StoreId\":1},{\"ItemId\":902,\"SkuId\":-1,\"StoreId\":1}]" }, TestDatabase.Login());

            TestDatabase.Execute("DELETE FROM TSTOCKPOSITION WHERE ITEMID IN (901, 902, 903)");
            // 901's rate is store 1's 42.5, not a blend with store 2's 40, and 902 gives 0. The
            // invariant 0.0 format prints both values the same way on any culture.
            Assert.Equal(new[] { "901 42.5", "902 0.0" }, JArray.Parse(json).Select(r => r["ItemId"] + " " + ((double)r["AverageRate"]).ToString("0.0", System.Globalization.CultureInfo.InvariantCulture)));
        }
    }
}
