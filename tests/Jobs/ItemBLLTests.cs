using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TalraVia.DTO.Item;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class ItemBLLTests
    {
        /// <summary>
        /// The "none" (-1) rows of every master an item points at: the item get joins each of them.
        /// </summary>
        private static readonly string[] NoneRows =
        {
            "INSERT INTO MGCM (GCMID) VALUES (-1) ON CONFLICT DO NOTHING",
            "INSERT INTO MCODEDEFINE (CODEDEFINEID) VALUES (-1) ON CONFLICT DO NOTHING",
            "INSERT INTO MITEMCATEGORY (ITEMCATEGORYID, ITEMCATEGORYCODE) VALUES (-1, 'NONE') ON CONFLICT DO NOTHING",
            "INSERT INTO MITEMSUBCATEGORY (ITEMSUBCATEGORYID, ITEMSUBCATEGORYCODE) VALUES (-1, 'NONE') ON CONFLICT DO NOTHING",
            "INSERT INTO MITEMGROUP (ITEMGROUPID, ITEMGROUPCODE) VALUES (-1, 'NONE') ON CONFLICT DO NOTHING",
            "INSERT INTO MITEMBRAND (ITEMBRANDID, ITEMBRANDCODE) VALUES (-1, 'NONE') ON CONFLICT DO NOTHING",
            "INSERT INTO MMODEL (MODELID, MODELCODE) VALUES (-1, 'NONE') ON CONFLICT DO NOTHING",
            "INSERT INTO MPRICECATEGORY (PRICECATEGORYID, PRICECATEGORYCODE) VALUES (-1, 'NONE') ON CONFLICT DO NOTHING",
            "INSERT INTO MMATERIALGROUP (MATERIALGROUPID, MATERIALGROUPCODE) VALUES (-1, 'NONE') ON CONFLICT DO NOTHING",
            "INSERT INTO MPROCESSGROUP (PROCESSGROUPID, PROCESSGROUPCODE) VALUES (-1, 'NONE') ON CONFLICT DO NOTHING",
            "INSERT INTO MPARAMETERSET (PARAMETERSETID) VALUES (-1) ON CONFLICT DO NOTHING",
            "INSERT INTO MSKU (SKUID, SKUCODE) VALUES (-1, 'NONE') ON CONFLICT DO NOTHING",
            "INSERT INTO MUOM (UOMID, UOMCODE) VALUES (-1, 'NONE') ON CONFLICT DO NOTHING",
            "INSERT INTO MUOMSET (UOMSETID) VALUES (-1) ON CONFLICT DO NOTHING",
            "INSERT INTO MPACKSET (PACKSETID, PACKSETCODE) VALUES (-1, 'NONE') ON CONFLICT DO NOTHING",
            "INSERT INTO MPACK (PACKID, PACKCODE) VALUES (-1, 'NONE') ON CONFLICT DO NOTHING",
            "INSERT INTO MTAXTABLE (TAXTABLEID) VALUES (-1) ON CONFLICT DO NOTHING",
            "INSERT INTO MROUTING (ROUTINGID, ROUTINGCODE) VALUES (-1, 'NONE') ON CONFLICT DO NOTHING",
            "INSERT INTO MDUTYTABLE (DUTYTABLEID) VALUES (-1) ON CONFLICT DO NOTHING",
            "INSERT INTO MEMPLOYEE (EMPLOYEEID) VALUES (-1) ON CONFLICT DO NOTHING",
            "INSERT INTO MDUTYTARIFF (DUTYTARIFFID) VALUES (-1) ON CONFLICT DO NOTHING",
            "INSERT INTO TNESTINGPLAN (NESTINGPLANID, NESTINGPLANCODE) VALUES (-1, 'NONE') ON CONFLICT DO NOTHING",
            "INSERT INTO MCURRENCY (CURRENCYID, CURRENCYCODE) VALUES (-1, 'NONE') ON CONFLICT DO NOTHING",
            "INSERT INTO MASSETTYPE (ASSETTYPEID) VALUES (-1) ON CONFLICT DO NOTHING",
            "INSERT INTO MASSET (ASSETID) VALUES (-1) ON CONFLICT DO NOTHING",
            "INSERT INTO MCALLSET (CALLSETID) VALUES (-1) ON CONFLICT DO NOTHING",
            "INSERT INTO MCOLOR (COLORID, COLORCODE) VALUES (-1, 'NONE') ON CONFLICT DO NOTHING",
            "INSERT INTO MBOM (BOMID) VALUES (-1) ON CONFLICT DO NOTHING",
            "INSERT INTO MCYCLECLASS (CYCLECLASSID, CYCLECLASS) VALUES (-1, 'NONE') ON CONFLICT DO NOTHING",
            "INSERT INTO MACTIVITY (ACTIVITYID) VALUES (-1) ON CONFLICT DO NOTHING",
            "INSERT INTO MPARTY (PARTYID, PARTYCODE) VALUES (-1, 'NONE') ON CONFLICT DO NOTHING",
            "INSERT INTO MDEFERALPLAN (DEFERALPLANID) VALUES (-1) ON CONFLICT DO NOTHING",
            "INSERT INTO MSIZESET (SIZESETID) VALUES (-1) ON CONFLICT DO NOTHING",
            "INSERT INTO MSIZESETDETAIL (SIZESETDETAILID, SIZESETID) VALUES (-1, -1) ON CONFLICT DO NOTHING",
            "INSERT INTO MMEASURETYPE (MEASURETYPEID, MEASURETYPECODE) VALUES (-1, 'NONE') ON CONFLICT DO NOTHING",
            "INSERT INTO MSKUSETTING (SKUSETTINGID) VALUES (-1) ON CONFLICT DO NOTHING",
            "INSERT INTO MSUPPLYGROUP (SUPPLYGROUPID) VALUES (-1) ON CONFLICT DO NOTHING",
            "INSERT INTO MITEM (ITEMID, ITEMCODE) VALUES (-1, 'NONE') ON CONFLICT DO NOTHING",
            "INSERT INTO MSHAPE (SHAPEID) VALUES (-1) ON CONFLICT DO NOTHING",
            "INSERT INTO MMATERIAL (MATERIALID) VALUES (-1) ON CONFLICT DO NOTHING",
            "INSERT INTO MLOV (LOVID) VALUES (-1) ON CONFLICT DO NOTHING",
            "INSERT INTO MUSER (USERID, USERCODE) VALUES (1, 'admin') ON CONFLICT DO NOTHING"
        };

        private static void SetUp()
        {
            foreach (string table in new[] { "MITEMDETAIL", "MITEMADDON", "MITEMOU", "MITEMALIAS" })
            {
                TestDatabase.Execute("DELETE FROM " + table);
            }
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID <> -1");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID <> -1");
            foreach (string row in NoneRows)
            {
                TestDatabase.Execute(row);
            }
            TestDatabase.Execute("DELETE FROM MPARAMETER WHERE PARAMETERID IN (31, 32)");
            TestDatabase.Execute("DELETE FROM MUOM WHERE UOMID = 41");
            TestDatabase.Execute("DELETE FROM MMATERIALACCOUNT WHERE MATERIALACCOUNTID = 5");
            TestDatabase.Execute("INSERT INTO MPARAMETER (PARAMETERID, PARAMETERCODE, PARAMETERNAME) VALUES (31, 'GSM', 'Grams per square metre'), (32, 'SHR', 'Shrinkage')");
            TestDatabase.Execute("INSERT INTO MUOM (UOMID, UOMCODE, UOMNAME) VALUES (41, 'KG', 'Kilogram')");
            TestDatabase.Execute("INSERT INTO MMATERIALACCOUNT (MATERIALACCOUNTID, MATERIALACCOUNTCODE, MATERIALACCOUNTNAME) VALUES (5, 'FG', 'Finished goods')");
        }

        private static int SaveShirt()
        {
            string item = "{\"ItemName\":\"Cotton shirt\",\"ItemShortName\":\"Shirt\",\"MaterialAccountId\":5,\"StockUOMId\":41,\"ItemGSTType\":1,\"PostingIntoItemStock\":1,"
                + "\"ItemDetailArray\":[{\"ItemDetailSlNo\":1,\"ParameterId\":31,\"UOMId\":41,\"InputId\":-1,\"SKUId\":-1,\"ItemDetailMinimum\":140,\"ItemDetailMaximum\":160}],"
                + "\"ItemAddon\":[{\"FeAddon\":\"{}\"}]}";
            return (int)Program.Run("ItemBLL", "Save", new[] { item }, TestDatabase.Login());
        }

        [Fact]
        public void AnItemWithTwoSKUsSavedThroughTheStartComesBackWholeAndShowsInTheSelectList()
        {
            SetUp();

            int itemId = SaveShirt();
            string skus = "[{\"SKUId\":0,\"SKUCode\":\"SH-M\",\"SKUName\":\"Shirt M\",\"ItemId\":" + itemId + "},{\"SKUId\":0,\"SKUCode\":\"SH-L\",\"SKUName\":\"Shirt L\",\"ItemId\":" + itemId + "}]";
            Assert.True((bool)Program.Run("SKUBLL", "SaveBulkSKU", new[] { skus }, TestDatabase.Login()));
            List<string> skuIds = TestDatabase.Rows("SELECT SKUID FROM MSKU WHERE ITEMID = $1 ORDER BY SKUCODE", itemId);
            string details = "[" + string.Join(",", skuIds.Select((s, i) => "{\"ItemId\":" + itemId + ",\"SKUId\":" + s + ",\"ItemDetailSlNo\":" + (i + 2) + ",\"ParameterId\":32,\"UOMId\":41,\"InputId\":-1,\"ItemDetailMaximum\":" + (i + 3) + "}")) + "]";
            Assert.True((bool)Program.Run("ItemBLL", "NewSaveItemDetails", new[] { details }, TestDatabase.Login()));

            // The add-on entry carries a dynamic object that reads back as plain JSON only.
            JObject json = JObject.Parse((string)Program.Run("ItemBLL", "GetItem", new[] { itemId.ToString() }, TestDatabase.Login()));
            json.Remove("ItemAddon");
            ItemDTO item = json.ToObject<ItemDTO>();
            Assert.Equal("Cotton shirt Shirt KG FG", item.ItemName + " " + item.ItemShortName + " " + item.StockUOMCode + " " + item.MaterialAccountCode);
            Assert.Equal(new[] { "1 GSM 140 160", "2 SHR 0 3", "3 SHR 0 4" }, item.ItemDetailArray.OrderBy(d => d.ItemDetailSlNo).Select(d => d.ItemDetailSlNo + " " + d.ParameterCode + " " + d.ItemDetailMinimum + " " + d.ItemDetailMaximum));
            Assert.Equal(new[] { "Cotton shirt" }, item.ItemAliasDTOs.Select(a => a.ItemAliasAliasItemName));
            Assert.Equal(new[] { "SH-L", "SH-M" }, TestDatabase.Rows("SELECT SKUCODE FROM MSKU WHERE ITEMID = $1 ORDER BY SKUCODE", itemId));
            Assert.Equal(new[] { itemId + " 1 41" }, TestDatabase.Rows("SELECT o.ITEMID || ' ' || o.OUID || ' ' || i.STOCKUOMID FROM MITEMOU o JOIN MITEM i ON i.ITEMID = o.ITEMID"));
            Assert.Equal(new[] { itemId.ToString() }, TestDatabase.Rows("SELECT ITEMID FROM MITEMADDON"));

            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Code\",\"FieldValue\":\"" + item.ItemCode + "\",\"OperationType\":\"EqualTo\"}]}]}";
            List<ItemPicklistDTO> list = JsonConvert.DeserializeObject<List<ItemPicklistDTO>>((string)Program.Run("ItemBLL", "GetSelectListItem", new[] { "0", "10", criteria }, TestDatabase.Login()));
            Assert.Equal(new[] { itemId + " Cotton shirt Shirt" }, list.Select(i => i.ItemPicklistId + " " + i.ItemPicklistName + " " + i.ItemPicklistShortName));
        }
    }
}
