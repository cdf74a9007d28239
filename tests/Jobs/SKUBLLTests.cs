/*
 * Tests of the SKU business layer. Each test calls a method by class and method name through
 * Program.Run, passing string arguments and a TestDatabase login, after first writing the rows it
 * needs. MSKU, or the rows under the test's own ids, is cleared at the start of each test, so rows
 * left by other tests cannot change the result. Most methods return JSON, which Json.NET turns
 * into DTO lists; GetSKUList returns a List<SKUDTO> object. Assertions join the fields into
 * space-separated strings, and several sort them first so that only the set of rows is checked.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.Item;
using Xunit;

namespace Evrenia.MM.Tests
{
    /// <summary>
    /// Holds no state of its own: every test builds its rows in the database and reads them back
    /// there.
    /// </summary>
    public class SKUBLLTests
    {
        [Fact]
        public void GetSelectListSKUReturnsOnlyTheSKUsThatMatchTheCriteria()
        {
            // Emptying MSKU first means the three rows inserted next are the only SKUs the query
            // can see.
            TestDatabase.Execute("DELETE FROM MSKU");
            // The codes are bound as $1, $2 and $3 in the order they follow the SQL; the names are
            // literals.
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME) VALUES (1, $1, 'Red 40s'), (2, $2, 'Blue 40s'), (3, $3, 'Green 60s')", "RED", "BLU", "GRN");
            // One section with one attribute: Code In "RED,GRN", a comma list, so SKUs 1 and 3
            // match and BLU is left out.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Code\",\"FieldValue\":\"RED,GRN\",\"OperationType\":\"In\"}]}]}";

            // The result is cast to string because this method hands its rows back as JSON text.
            string json = (string)Program.Run("SKUBLL", "GetSelectListSKU", new[] { "0", "10", criteria }, TestDatabase.Login());

            List<SKUPicklistDTO> rows = JsonConvert.DeserializeObject<List<SKUPicklistDTO>>(json);
            // Ordering by Id before projecting makes the check independent of the order the query
            // returns.
            Assert.Equal(new[] { "1 RED Red 40s", "3 GRN Green 60s" }, rows.OrderBy(r => r.Id).Select(r => r.Id + " " + r.Code + " " + r.Name));
        }

        [Fact]
        public void GetSelectListSKUWithTheNewSKUQuerySearchesCodeAndNameForTheText()
        {
            TestDatabase.Execute("DELETE FROM MSKU");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME, NETWEIGHT) VALUES (1, 'RED', 'Red 40s', 2.5), (2, 'BLU', 'Blue 60s', 1), (3, 'X40', 'Green', 4)");
            // NewSKUQuery is given together with Code "40" and no OperationType; the expected rows
            // show the text is looked for in code or name: Red 40s matches by name, X40 by code,
            // and Blue 60s by neither.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"NewSKUQuery\",\"FieldValue\":0},{\"FieldName\":\"Code\",\"FieldValue\":\"40\"}]}]}";

            string json = (string)Program.Run("SKUBLL", "GetSelectListSKU", new[] { "0", "10", criteria }, TestDatabase.Login());

            List<SKUPicklistDTO> rows = JsonConvert.DeserializeObject<List<SKUPicklistDTO>>(json);
            // The cast to double prints whole weights without a fractional part, so 4 appears as
            // "4" and 2.5 as "2.5".
            Assert.Equal(new[] { "1 RED Red 40s 2.5", "3 X40 Green 4" }, rows.OrderBy(r => r.Id).Select(r => r.Id + " " + r.Code + " " + r.Name + " " + (double)r.SKUNetWeight));
        }

        [Fact]
        public void ItemCodeBasedOnSkuNameReturnsTheItemAndSalesRateOfTheSKU()
        {
            TestDatabase.Execute("DELETE FROM MSKU");
            // MSKU is emptied before items 981 and 982 are removed, so no SKU row still points at
            // them; other MITEM rows are left alone.
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID IN (981, 982)");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME, SALESRATE) VALUES (981, 'SHIRT', 'Shirt', 12.5), (982, 'CAP', 'Cap', 3)");
            // SKU 5 belongs to item 981, which has sales rate 12.5; SKU 6 of item 982 shows that
            // only the SKU that was asked for comes back.
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME, ITEMID) VALUES (5, 'SH-M', 'Shirt M', 981), (6, 'CP-L', 'Cap L', 982)");

            // The single argument is a JSON object naming SKUId 5.
            string json = (string)Program.Run("SKUBLL", "ItemCodeBasedOnSkuName", new[] { "{\"SKUId\":5}" }, TestDatabase.Login());

            // Single() fails unless exactly one row comes back, so it also proves that SKU 6 was
            // not included.
            ItemSkuRateDTO row = JsonConvert.DeserializeObject<List<ItemSkuRateDTO>>(json).Single();
            Assert.Equal("981 SHIRT Shirt 5 SH-M Shirt M", row.ItemId + " " + row.ItemCode + " " + row.ItemName + " " + row.SkuId + " " + row.SkuCode + " " + row.SkuName);
            // The rate is compared as decimal 12.5m, the SALESRATE of item 981.
            Assert.Equal(12.5m, row.ItemRate);
        }

        [Fact]
        public void SaveBulkSKUInsertsTheNewSKUsAndUpdatesTheExistingOne()
        {
            TestDatabase.Execute("DELETE FROM MSKU");
            // New SKUs number from the SKU auto-number; starting it afresh keeps them clear of the row kept here.
            TestDatabase.Execute("DELETE FROM MAUTONUMBER WHERE KEYNAME = 'SKU'");
            // SKU 7 exists before the save, so the entry with SKUId 7 is an update, while the two
            // entries with SKUId 0 are new rows.
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME) VALUES (7, 'OLD', 'Old name')");
            string skus = "[{\"SKUId\":0,\"SKUCode\":\"S1\",\"SKUName\":\"Small\"},{\"SKUId\":7,\"SKUCode\":\"OLD\",\"SKUName\":\"New name\"},{\"SKUId\":0,\"SKUCode\":\"L1\",\"SKUName\":\"Large\"}]";

            bool saved = (bool)Program.Run("SKUBLL", "SaveBulkSKU", new[] { skus }, TestDatabase.Login());

            Assert.True(saved);
            // string_agg with ORDER BY SKUCODE gives one text value in code order (L1, OLD, S1),
            // whatever ids the new rows receive.
            object names = TestDatabase.Scalar("SELECT string_agg(SKUCODE || ' ' || SKUNAME, ', ' ORDER BY SKUCODE) FROM MSKU");
            // Exactly three pairs: OLD keeps its code and takes the new name, and no second row
            // for it remains.
            Assert.Equal("L1 Large, OLD New name, S1 Small", names);
        }
            /// <summary>
            /// Resets the masters for the GetSKUList tests. Each "TABLE:PREFIX" pair builds a
            /// delete on the PREFIXID column, e.g. MCOUNT:COUNT gives DELETE FROM MCOUNT WHERE
            /// COUNTID IN (961, 962).
            /// </summary>
            private static void SetUpSKUMasters()
        {
            TestDatabase.Execute("DELETE FROM MSKU");
            foreach (string table in new[] { "MCOUNT:COUNT", "MCOLOR:COLOR", "MPROCESS:PROCESS", "MITEMBRAND:ITEMBRAND" })
            {
                string[] parts = table.Split(':');
                TestDatabase.Execute("DELETE FROM " + parts[0] + " WHERE " + parts[1] + "ID IN (961, 962)");
            }
            // The delete before the insert lets the GCM row with id 0 be added again on every run
            // without a duplicate key.
            TestDatabase.Execute("DELETE FROM MGCM WHERE GCMID = 0");
            TestDatabase.Execute("INSERT INTO MGCM (GCMID, GCMCODE) VALUES (0, '')");
            // Two counts, 40s and 60s, and one colour, Red; both GetSKUList tests pair a count
            // with colour 961.
            TestDatabase.Execute("INSERT INTO MCOUNT (COUNTID, COUNTCODE, COUNTNAME) VALUES (961, '40S', '40s'), (962, '60S', '60s')");
            TestDatabase.Execute("INSERT INTO MCOLOR (COLORID, COLORCODE, COLORNAME) VALUES (961, 'RED', 'Red')");
        }

        [Fact]
        public void GetSKUListGivesTheSKUOfTheIndentLinesCountAndColour()
        {
            SetUpSKUMasters();
            // SKU 971 is count 961 with colour 961, and SKU 972 is count 962 with the same colour;
            // -1 fills item, process and brand.
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME, ITEMID, COUNTID, COLORID, PROCESSID, BRANDID, STYLEID) VALUES (971, 'R40', '40s / Red', -1, 961, 961, -1, -1, 0), (972, 'R60', '60s / Red', -1, 962, 961, -1, -1, 0)");
            // The line names count 961 and colour 961, so only SKU 971 matches both.
            string line = "{\"SKUCountId\":961,\"SKUCountName\":\"40s\",\"SKUColorId\":961,\"SKUColorName\":\"Red\"}";

            // The second argument is passed exactly as given; the result is a List<SKUDTO> object,
            // not JSON.
            List<SKUDTO> skus = (List<SKUDTO>)Program.Run("SKUBLL", "GetSKUList", new[] { line, "-1899997529" }, TestDatabase.Login());

            Assert.Equal(new[] { "971 R40 961 961" }, skus.Select(s => s.SKUId + " " + s.SKUCode + " " + s.CountId + " " + s.ColorId));
        }

        [Fact]
        public void GetSKUListMakesTheSKUOfACountAndColourThatHasNone()
        {
            SetUpSKUMasters();
            // SetUpSKUMasters emptied MSKU, so no SKU of count 962 with colour 961 exists when the
            // call is made.
            string line = "{\"SKUCountId\":962,\"SKUCountName\":\"60s\",\"SKUColorId\":961,\"SKUColorName\":\"Red\"}";

            List<SKUDTO> skus = (List<SKUDTO>)Program.Run("SKUBLL", "GetSKUList", new[] { line, "-1899997529" }, TestDatabase.Login());

            // The new SKU's name joins the count name and the colour name, "60s" and "Red", as
            // "60s / Red".
            Assert.Equal(new[] { "60s / Red" }, skus.Select(s => s.SKUName));
            // The id is taken from the returned SKU, so the check holds whatever id is assigned;
            // exactly one MSKU row must now exist, stored with count 962 and colour 961.
            Assert.Equal(new[] { skus[0].SKUId + " 60s / Red 962 961" }, TestDatabase.Rows("SELECT SKUID, SKUNAME, COUNTID, COLORID FROM MSKU"));
        }

        [Fact]
        public void GetSKUBasedOnStockGivesOnlyTheSKUsWithStockInTheUnit()
        {
            TestDatabase.Execute("DELETE FROM MSKU");
            TestDatabase.Execute("DELETE FROM TSTOCKPOSITION WHERE SKUID IN (981, 982, 983)");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME, NETWEIGHT) VALUES (981, 'S1', 'Small', 1), (982, 'M1', 'Medium', 2), (983, 'L1', 'Large', 3)");
            // SKU 981 has 4 under OUID 1, SKU 982 has 0 under OUID 1, and SKU 983 has 7, but under
            // OUID 2.
            TestDatabase.Execute("INSERT INTO TSTOCKPOSITION (OUID, ITEMID, SKUID, QUANTITY) VALUES (1, 5, 981, 4), (1, 5, 982, 0), (2, 5, 983, 7)");
            // StockBased 1 keeps only SKUs with stock: 982 drops out for its zero quantity and 983
            // because its stock is under OUID 2.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"StockBased\",\"FieldValue\":1}]}]}";

            string json = (string)Program.Run("SKUBLL", "GetSKUBasedOnStock", new[] { criteria }, TestDatabase.Login());

            Assert.Equal(new[] { "981 S1 Small" }, JsonConvert.DeserializeObject<List<SKUPicklistDTO>>(json).Select(s => s.Id + " " + s.Code + " " + s.Name));
        }

        [Fact]
        public void GetSKUBasedOnStockOfAllSKUsGivesAlsoTheSKUsWithNoStockInTheUnit()
        {
            TestDatabase.Execute("DELETE FROM MSKU");
            TestDatabase.Execute("DELETE FROM TSTOCKPOSITION WHERE SKUID IN (981, 982, 983)");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME, NETWEIGHT) VALUES (981, 'S1', 'Small', 1), (982, 'M1', 'Medium', 2), (983, 'L1', 'Large', 3)");
            // Unlike the previous test, SKU 982 has no position row at all here.
            TestDatabase.Execute("INSERT INTO TSTOCKPOSITION (OUID, ITEMID, SKUID, QUANTITY) VALUES (1, 5, 981, 4), (2, 5, 983, 7)");
            // StockBased 0 lists every SKU with its stock; 982 has no row and 983's 7 is under
            // OUID 2, so both show 0.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"StockBased\",\"FieldValue\":0}]}]}";

            string json = (string)Program.Run("SKUBLL", "GetSKUBasedOnStock", new[] { criteria }, TestDatabase.Login());

            // The strings are sorted after projection, and the cast to double prints 4 and 0
            // without decimals.
            Assert.Equal(new[] { "981 S1 Small 4", "982 M1 Medium 0", "983 L1 Large 0" }, JsonConvert.DeserializeObject<List<SKUPicklistDTO>>(json).Select(s => s.Id + " " + s.Code + " " + s.Name + " " + (double)s.Stock).OrderBy(s => s));
        }

        [Fact]
        public void GenerateSKUProposesAnSKUForEachColourTheItemHasNoneOf()
        {
            // Only the rows of item 981 and colours 981 and 982 are removed, the SKUs before their
            // item.
            TestDatabase.Execute("DELETE FROM MSKU WHERE ITEMID = 981");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 981");
            TestDatabase.Execute("DELETE FROM MCOLOR WHERE COLORID IN (981, 982)");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (981, 'TEE', 'T-shirt')");
            TestDatabase.Execute("INSERT INTO MCOLOR (COLORID, COLORCODE, COLORNAME) VALUES (981, 'RED', 'Red'), (982, 'BLU', 'Blue')");
            // The id lists start with a separator: an empty list (",") stands for "none".
            string generation = "{\"ItemId\":981,\"ItemCode\":\"TEE\",\"ItemName\":\"T-shirt\",\"ColorId\":\",981,982\",\"CountId\":\",\",\"ProcessId\":\",\",\"BrandId\":\",\",\"SKUStyleId\":\",\",\"SKUSizeId\":\",\",\"SKUPricePoint\":\",\",\"SKUGrade\":\",\",\"SKUSeason\":\",\"}";

            // The call returns JSON proposals.
            string json = (string)Program.Run("SKUBLL", "GenerateSKU", new[] { generation }, TestDatabase.Login());

            List<SKUDTO> skus = JsonConvert.DeserializeObject<List<SKUDTO>>(json);
            // One proposal per colour, each with SKUId 0 and CountId -1; the code joins the item
            // code and the colour code (TEE-RED) and the name joins the item code and the colour
            // name (TEE-Red).
            Assert.Equal(new[] { "0 TEE-BLU TEE-Blue 982 -1", "0 TEE-RED TEE-Red 981 -1" }, skus.Select(s => s.SKUId + " " + s.SKUCode + " " + s.SKUName + " " + s.ColorId + " " + s.CountId).OrderBy(s => s));
            // The proposals are only returned: no MSKU row is written for item 981.
            Assert.Empty(TestDatabase.Rows("SELECT SKUID FROM MSKU WHERE ITEMID = 981"));
        }

        [Fact]
        public void GenerateSKUGivesEveryGradeTheSizesOfTheSizeSet()
        {
            TestDatabase.Execute("DELETE FROM MSKU WHERE ITEMID = 983");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 983");
            TestDatabase.Execute("DELETE FROM MCOLOR WHERE COLORID = 983");
            // The size set's detail rows are removed before the set itself.
            TestDatabase.Execute("DELETE FROM MSIZESETDETAIL WHERE SIZESETID = 983");
            TestDatabase.Execute("DELETE FROM MSIZESET WHERE SIZESETID = 983");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (983, 'TOP', 'Top')");
            TestDatabase.Execute("INSERT INTO MCOLOR (COLORID, COLORCODE, COLORNAME) VALUES (983, 'RED', 'Red')");
            TestDatabase.Execute("INSERT INTO MSIZESET (SIZESETID, SIZESETCODE, SIZESETNAME) VALUES (983, 'SM', 'Small and medium')");
            // Size set 983 holds S and M at positions 1 and 2, with detail ids 983 and 984.
            TestDatabase.Execute("INSERT INTO MSIZESETDETAIL (SIZESETDETAILID, SIZESETID, SLNO, SIZEVALUE) VALUES (983, 983, 1, 'S'), (984, 983, 2, 'M')");
            // One colour, size set 983 and grades A and B: 1 × 2 sizes × 2 grades gives four SKUs.
            string generation = "{\"ItemId\":983,\"ItemCode\":\"TOP\",\"ItemName\":\"Top\",\"ColorId\":\",983\",\"CountId\":\",\",\"ProcessId\":\",\",\"BrandId\":\",\",\"SKUStyleId\":\",\",\"SKUSizeId\":\",983\",\"SKUPricePoint\":\",\",\"SKUGrade\":\",A,B\",\"SKUSeason\":\",\"}";

            string json = (string)Program.Run("SKUBLL", "GenerateSKU", new[] { generation }, TestDatabase.Login());

            List<SKUDTO> skus = JsonConvert.DeserializeObject<List<SKUDTO>>(json);
            // SKUSizeId holds the detail id (983 for S, 984 for M), not the set id; each code is
            // COLORCODE / SIZE-GRADE, e.g. RED / S-A.
            Assert.Equal(new[] { "983 RED / S-A A", "983 RED / S-B B", "984 RED / M-A A", "984 RED / M-B B" }, skus.Select(s => s.SKUSizeId + " " + s.SKUCode + " " + s.SKUGrade).OrderBy(s => s));
        }
    }
}
