using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.Item;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class SKUBLLTests
    {
        [Fact]
        public void GetSelectListSKUReturnsOnlyTheSKUsThatMatchTheCriteria()
        {
            TestDatabase.Execute("DELETE FROM MSKU");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME) VALUES (1, $1, 'Red 40s'), (2, $2, 'Blue 40s'), (3, $3, 'Green 60s')", "RED", "BLU", "GRN");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Code\",\"FieldValue\":\"RED,GRN\",\"OperationType\":\"In\"}]}]}";

            string json = (string)Program.Run("SKUBLL", "GetSelectListSKU", new[] { "0", "10", criteria }, TestDatabase.Login());

            List<SKUPicklistDTO> rows = JsonConvert.DeserializeObject<List<SKUPicklistDTO>>(json);
            Assert.Equal(new[] { "1 RED Red 40s", "3 GRN Green 60s" }, rows.OrderBy(r => r.Id).Select(r => r.Id + " " + r.Code + " " + r.Name));
        }

        [Fact]
        public void GetSelectListSKUWithTheNewSKUQuerySearchesCodeAndNameForTheText()
        {
            TestDatabase.Execute("DELETE FROM MSKU");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME, NETWEIGHT) VALUES (1, 'RED', 'Red 40s', 2.5), (2, 'BLU', 'Blue 60s', 1), (3, 'X40', 'Green', 4)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"NewSKUQuery\",\"FieldValue\":0},{\"FieldName\":\"Code\",\"FieldValue\":\"40\"}]}]}";

            string json = (string)Program.Run("SKUBLL", "GetSelectListSKU", new[] { "0", "10", criteria }, TestDatabase.Login());

            List<SKUPicklistDTO> rows = JsonConvert.DeserializeObject<List<SKUPicklistDTO>>(json);
            Assert.Equal(new[] { "1 RED Red 40s 2.5", "3 X40 Green 4" }, rows.OrderBy(r => r.Id).Select(r => r.Id + " " + r.Code + " " + r.Name + " " + (double)r.SKUNetWeight));
        }

        [Fact]
        public void ItemCodeBasedOnSkuNameReturnsTheItemAndSalesRateOfTheSKU()
        {
            TestDatabase.Execute("DELETE FROM MSKU");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID IN (981, 982)");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME, SALESRATE) VALUES (981, 'SHIRT', 'Shirt', 12.5), (982, 'CAP', 'Cap', 3)");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME, ITEMID) VALUES (5, 'SH-M', 'Shirt M', 981), (6, 'CP-L', 'Cap L', 982)");

            string json = (string)Program.Run("SKUBLL", "ItemCodeBasedOnSkuName", new[] { "{\"SKUId\":5}" }, TestDatabase.Login());

            ItemSkuRateDTO row = JsonConvert.DeserializeObject<List<ItemSkuRateDTO>>(json).Single();
            Assert.Equal("981 SHIRT Shirt 5 SH-M Shirt M", row.ItemId + " " + row.ItemCode + " " + row.ItemName + " " + row.SkuId + " " + row.SkuCode + " " + row.SkuName);
            Assert.Equal(12.5m, row.ItemRate);
        }

        [Fact]
        public void SaveBulkSKUInsertsTheNewSKUsAndUpdatesTheExistingOne()
        {
            TestDatabase.Execute("DELETE FROM MSKU");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME) VALUES (7, 'OLD', 'Old name')");
            string skus = "[{\"SKUId\":0,\"SKUCode\":\"S1\",\"SKUName\":\"Small\"},{\"SKUId\":7,\"SKUCode\":\"OLD\",\"SKUName\":\"New name\"},{\"SKUId\":0,\"SKUCode\":\"L1\",\"SKUName\":\"Large\"}]";

            bool saved = (bool)Program.Run("SKUBLL", "SaveBulkSKU", new[] { skus }, TestDatabase.Login());

            Assert.True(saved);
            object names = TestDatabase.Scalar("SELECT string_agg(SKUCODE || ' ' || SKUNAME, ', ' ORDER BY SKUCODE) FROM MSKU");
            Assert.Equal("L1 Large, OLD New name, S1 Small", names);
        }
    }
}
