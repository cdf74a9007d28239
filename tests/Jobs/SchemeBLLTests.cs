/*
 * Tests the scheme business layer end to end. Each test seeds the scheme tables with direct SQL
 * through TestDatabase and calls a SchemeBLL method by name through Program.Run, passing string
 * arguments and a login. It then checks either the JSON returned, deserialized into the DTO types,
 * or the rows left behind. Search methods take a criteria JSON of sections, each holding field
 * names, values and optional operation types. The fixed ids 1201 and 1202 link the seeded price
 * list type and organization unit to the scheme rows that reference them.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.Scheme;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class SchemeBLLTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this runs before every test and gives each
        /// the same start. Child tables are emptied before MSCHEME so that no detail row outlives
        /// its scheme. The price list type and organization unit are deleted before they are
        /// inserted, so a rerun does not clash on their keys.
        /// </summary>
        public SchemeBLLTests()
        {
            TestDatabase.Execute("DELETE FROM MSCHEMEFREE");
            TestDatabase.Execute("DELETE FROM MSCHEMEITEM");
            TestDatabase.Execute("DELETE FROM MSCHEMEOU");
            TestDatabase.Execute("DELETE FROM MSCHEME");
            TestDatabase.Execute("DELETE FROM MPRICELISTTYPE WHERE PRICELISTTYPEID = 1201");
            TestDatabase.Execute("DELETE FROM MORGANIZATIONUNIT WHERE OUID = 1202");
            TestDatabase.Execute("INSERT INTO MPRICELISTTYPE (PRICELISTTYPEID, PRICELISTTYPECODE, PRICELISTTYPENAME) VALUES (1201, 'RTL', 'Retail')");
            TestDatabase.Execute("INSERT INTO MORGANIZATIONUNIT (OUID, ORGANIZATIONUNITCODE, ORGANIZATIONUNITNAME) VALUES (1202, 'BLR', 'Bangalore')");
        }

        [Fact]
        public void SelectListHoldsOnlyTheMatchingSchemes()
        {
            TestDatabase.Execute("INSERT INTO MSCHEME (SCHEMEID, SCHEMECODE, SCHEMENAME) VALUES (1, 'DIW', 'Diwali offer'), (2, 'MON', 'Monsoon sale'), (3, 'DIW2', 'Diwali combo')");
            // The Like criterion on Name should keep schemes 1 and 3, whose names contain the
            // word, and drop scheme 2.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Name\",\"FieldValue\":\"Diwali\",\"OperationType\":\"Like\"}]}]}";

            string json = (string)Program.Run("SchemeBLL", "GetSelectListScheme", new[] { criteria }, TestDatabase.Login());

            List<SchemePicklistDTO> schemes = JsonConvert.DeserializeObject<List<SchemePicklistDTO>>(json);
            // Results are sorted by Id before they are compared, so the order the service returns
            // them in is not checked.
            Assert.Equal(new[] { "1 DIW Diwali offer", "3 DIW2 Diwali combo" }, schemes.OrderBy(s => s.Id).Select(s => s.Id + " " + s.Code + " " + s.Name));
        }

        [Fact]
        public void GetGivesTheSchemeWithItsPriceListTypeAndOutlets()
        {
            TestDatabase.Execute("INSERT INTO MSCHEME (SCHEMEID, SCHEMECODE, SCHEMENAME, NATURE, PRICELISTTYPEID, REMARKS) VALUES (5, 'DIW', 'Diwali offer', 1, 1201, 'Festive')");
            TestDatabase.Execute("INSERT INTO MSCHEMEOU (SCHEMEOUID, SCHEMEID, OUID, VALIDFROM, VALIDTO) VALUES (6, 5, 1202, '2026-10-01', '2026-11-15')");

            string json = (string)Program.Run("SchemeBLL", "GetScheme", new[] { "5" }, TestDatabase.Login());

            SchemeDTO scheme = JsonConvert.DeserializeObject<SchemeDTO>(json);
            // Only PRICELISTTYPEID 1201 is stored on the scheme, yet the code RTL is expected, so
            // GetScheme must read it from MPRICELISTTYPE; the outlet code BLR likewise comes from
            // MORGANIZATIONUNIT.
            Assert.Equal("5 DIW Diwali offer 1 RTL Festive", scheme.SchemeId + " " + scheme.SchemeCode + " " + scheme.SchemeName + " " + scheme.SchemeNature + " " + scheme.PriceListTypeCode + " " + scheme.SchemeRemarks);
            Assert.Equal(new[] { "6 BLR 2026-11-15" }, scheme.SchemeOUDetailArray.Select(o => o.SchemeOUId + " " + o.OUCode + " " + o.SchemeOUValidTo.ToString("yyyy-MM-dd")));
        }

        [Fact]
        public void SaveOfANewSchemeStoresItWithItsOutlets()
        {
            // SchemeId 0 marks the scheme as new, and the outlet line carries no id of its own.
            string json = "{\"SchemeId\":0,\"SchemeCode\":\"MON\",\"SchemeName\":\"Monsoon sale\",\"SchemeNature\":2,\"PriceListTypeId\":1201,"
                + "\"SchemeOUDetailArray\":[{\"OUId\":1202,\"SchemeOUValidFrom\":\"2026-06-01T00:00:00\",\"SchemeOUValidTo\":\"2026-08-31T00:00:00\"}]}";

            // SaveScheme returns the id it assigned, and both assertions build their expected rows
            // from that id rather than from a fixed number.
            int id = (int)Program.Run("SchemeBLL", "SaveScheme", new[] { json }, TestDatabase.Login());

            Assert.Equal(new[] { id + " MON Monsoon sale 2 1201" }, TestDatabase.Rows("SELECT SCHEMEID, SCHEMECODE, SCHEMENAME, NATURE, PRICELISTTYPEID FROM MSCHEME"));
            Assert.Equal(new[] { id + " 1202 2026-08-31" }, TestDatabase.Rows("SELECT SCHEMEID, OUID, TO_CHAR(VALIDTO, 'YYYY-MM-DD') FROM MSCHEMEOU"));
        }

        [Fact]
        public void DeleteRemovesTheSchemeAndItsOutlets()
        {
            TestDatabase.Execute("INSERT INTO MSCHEME (SCHEMEID, SCHEMECODE, SCHEMENAME) VALUES (7, 'DIW', 'Diwali offer'), (8, 'MON', 'Monsoon sale')");
            // Each scheme gets one outlet, so the test can show that only the outlet of the
            // deleted scheme goes.
            TestDatabase.Execute("INSERT INTO MSCHEMEOU (SCHEMEOUID, SCHEMEID, OUID) VALUES (9, 7, 1202), (10, 8, 1202)");

            bool deleted = (bool)Program.Run("SchemeBLL", "DeleteScheme", new[] { "7" }, TestDatabase.Login());

            Assert.True(deleted);
            Assert.Equal(new[] { "8" }, TestDatabase.Rows("SELECT SCHEMEID FROM MSCHEME"));
            // Outlet 10 of scheme 8 must survive, while outlet 9 is removed together with scheme
            // 7.
            Assert.Equal(new[] { "10" }, TestDatabase.Rows("SELECT SCHEMEOUID FROM MSCHEMEOU"));
        }
    
        [Fact]
        public void DetailsForInventoryGiveTheFreeGoodsOfTheSlabTheQuantityFallsIn()
        {
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID IN (1203, 1204)");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 1205");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (1203, 'SOAP', 'Soap'), (1204, 'TOWEL', 'Towel')");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME) VALUES (1205, 'TOWEL-S', 'Towel small')");
            TestDatabase.Execute("INSERT INTO MSCHEME (SCHEMEID, SCHEMECODE, SCHEMENAME) VALUES (1, 'DIW', 'Diwali offer')");
            TestDatabase.Execute("INSERT INTO MSCHEMEOU (SCHEMEOUID, SCHEMEID, OUID) VALUES (2, 1, 1202)");
            // The same item has two slabs: quantities 10 to 49 map to scheme item 3, and 50 to 99
            // map to scheme item 4.
            TestDatabase.Execute("INSERT INTO MSCHEMEITEM (SCHEMEITEMID, SCHEMEID, SLNO, ITEMID, RANGEFROM, RANGETO, DISCOUNTPERTYPE) VALUES (3, 1, 1, 1203, 10, 49, 0), (4, 1, 2, 1203, 50, 99, 1)");
            TestDatabase.Execute("INSERT INTO MSCHEMEFREE (SCHEMEFREEID, SCHEMEITEMID, SCHEMEID, SLNO, FREETYPE, FREEITEMID, FREESKUID, FREEQUANTITY) VALUES (5, 3, 1, 1, 0, 1204, 1205, 1), (6, 4, 1, 1, 0, 1204, 1205, 8)");
            // Quantity 25 falls in the 10 to 49 slab, so only free row 5 is expected, not row 6 of
            // the higher slab.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Quantity\",\"FieldValue\":\"25\"},{\"FieldName\":\"OUId\",\"FieldValue\":\"1202\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"ItemId\",\"FieldValue\":\"1203\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("SchemeBLL", "GetSchemeDetailsForInventory", new[] { criteria }, TestDatabase.Login());

            List<SchemeForInvDTO> rows = JsonConvert.DeserializeObject<List<SchemeForInvDTO>>(json);
            // The expected free quantity is 2 while the stored FREEQUANTITY of row 5 is 1, so the
            // service works this value out from the quantity instead of copying it; the free item
            // code and SKU name come from MITEM and MSKU.
            Assert.Equal(new[] { "DIW 5 TOWEL Towel small 2" }, rows.Select(r => r.SchemeCode + " " + r.SchemeFreeId + " " + r.FreeItemCode + " " + r.FreeSKUName + " " + r.CalculatedFreeQuantity.ToString("0.##")));
        }
    
        [Fact]
        public void LensPicklistRunsTheItemQueryOfTheSchemeWithTheNameAndMarksTheItemsWithTheirSlab()
        {
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID IN (1206, 1207, 1208)");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (1206, 'LNS1', 'Lens clear'), (1207, 'LNS2', 'Lens tinted'), (1208, 'FRM1', 'Frame steel')");
            TestDatabase.Execute("INSERT INTO MSCHEME (SCHEMEID, SCHEMECODE, SCHEMENAME) VALUES (1, 'EYE', 'Eye care')");
            // Scheme item 3 has ITEMID -1, and its items come from the SQL in ITEMQUERY, bound
            // here as $1; scheme item 4 names item 1207 directly and has an empty query.
            TestDatabase.Execute("INSERT INTO MSCHEMEITEM (SCHEMEITEMID, SCHEMEID, SLNO, ITEMID, ITEMQUERY) VALUES (3, 1, 1, -1, $1), (4, 1, 2, 1207, '')",
                "select ITEMID as ItemId, ITEMCODE as ItemCode, ITEMNAME as ItemName from MITEM where ITEMID in (1206, 1207, 1208) and ITEMNAME like '%:name%' order by ITEMID");
            // The Name value Lens fills the :name placeholder of the stored query, so the query
            // returns 1206 and 1207 but not the frame 1208.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"SchemeId\",\"FieldValue\":\"1\"},{\"FieldName\":\"islensorframe\",\"FieldValue\":\"0\"},{\"FieldName\":\"Name\",\"FieldValue\":\"Lens\"}]}]}";

            string json = (string)Program.Run("SchemeBLL", "GetLensFrameItemPicklist", new[] { criteria }, TestDatabase.Login());

            List<SchemeLensFrameDTO> items = JsonConvert.DeserializeObject<List<SchemeLensFrameDTO>>(json);
            // Item 1206 is reported with scheme item 3, whose query found it. Item 1207 is also
            // found by that query but is reported with scheme item 4, which lists it directly.
            Assert.Equal(new[] { "1206 LNS1 3", "1207 LNS2 4" }, items.Select(i => i.ItemId + " " + i.ItemCode + " " + i.SchemeItemId));
        }
    }
}
