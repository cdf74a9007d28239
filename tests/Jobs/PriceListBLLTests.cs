/*
 * Checks the price-list operations by calling them by class and method name through Program.Run,
 * with JSON or id strings and a login, then comparing the database rows or the returned JSON with
 * expected values. Each test first calls SetUp, which empties the price-list and SKU tables and
 * writes item 601, units 1 and 2, SKU -1 and price-list type 611, so no test sees another's rows.
 * PriceList builds the JSON of one list for item 601, and each test varies its unit, MRP, sales
 * rate or SKU.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.PriceList;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class PriceListBLLTests
    {
        /// <summary>
        /// Detail and charge rows are cleared before the list headers they refer to. MSKU is
        /// emptied entirely, so a SKU code made by an earlier save, such as SHIRT-500, cannot still
        /// be there.
        /// </summary>
        private static void SetUp()
        {
            TestDatabase.Execute("DELETE FROM MPRICELISTCHARGES");
            TestDatabase.Execute("DELETE FROM MPRICELISTDETAIL");
            TestDatabase.Execute("DELETE FROM MPRICELIST");
            TestDatabase.Execute("DELETE FROM MSKU");
            TestDatabase.Execute("DELETE FROM MITEMOU WHERE ITEMID = 601");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID IN (601, 602)");
            TestDatabase.Execute("DELETE FROM MPRICELISTTYPE WHERE PRICELISTTYPEID = 611");
            TestDatabase.Execute("DELETE FROM MORGANIZATIONUNIT WHERE OUID IN (1, 2)");
            TestDatabase.Execute("INSERT INTO MORGANIZATIONUNIT (OUID, ORGANIZATIONUNITCODE, ORGANIZATIONUNITNAME) VALUES (1, 'OU1', 'Head office'), (2, 'BR', 'Branch')");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (601, 'SHIRT', 'Cotton shirt')");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE) VALUES (-1, 'NONE')");
            TestDatabase.Execute("INSERT INTO MPRICELISTTYPE (PRICELISTTYPEID, PRICELISTTYPECODE, PRICELISTTYPENAME) VALUES (611, 'RET', 'Retail')");
        }

        /// <summary>
        /// Numbers are joined with default double formatting, so 500 becomes "500". The dates get
        /// "T00:00:00" appended. Item 601 and type 611 are fixed, and the single detail line's rate
        /// is the sales rate.
        /// </summary>
        private static string PriceList(int OUId, double MRP, double SalesRate, string From = "2026-04-01", string To = "2027-03-31")
        {
            return "{\"PriceListId\":0,\"OUId\":" + OUId + ",\"ItemId\":601,\"ItemName\":\"Cotton shirt\",\"SKUId\":-1,\"PriceListEffectiveFrom\":\"" + From + "T00:00:00\",\"PriceListEffectiveTo\":\"" + To + "T00:00:00\","
                + "\"PriceListMRPRate\":" + MRP + ",\"PriceListBasicSalesRate\":" + SalesRate + ",\"PriceListTypeId\":611,"
                + "\"PriceListDetailArray\":[{\"PriceListDetailSlNo\":1,\"PriceListTypeId\":611,\"PriceListDetailRate\":" + SalesRate + ",\"ChargesId\":-1,\"PriceListChargesArray\":[]}]}";
        }

        /// <summary>
        /// One section holding one EqualTo criterion on ItemId 601, the criteria shape that the
        /// picklist and MRP reads take.
        /// </summary>
        private static string ItemCriteria()
        {
            return "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ItemId\",\"FieldValue\":\"601\",\"OperationType\":\"EqualTo\"}]}]}";
        }

        [Fact]
        public void SavePriceListStoresTheListWithItsLinesAndAnSKUOfTheMRP()
        {
            SetUp();

            // Program.Run returns object, and the save gives back the new list id as a long, which
            // is then used to build the expected rows.
            long id = (long)Program.Run("PriceListBLL", "SavePriceList", new[] { PriceList(1, 500, 400) }, TestDatabase.Login());

            // The input SKUId was -1, yet the row joins to SKU code SHIRT-500: the item code plus
            // the MRP 500. Version 1 and the other values come from the JSON.
            Assert.Equal(new[] { id + " 1 601 SHIRT-500 1 500 400 611" }, TestDatabase.Rows("SELECT p.PRICELISTID, p.OUID, p.ITEMID, s.SKUCODE, p.VERSIONSLNO, p.MRPRATE, p.BASICSALESRATE, p.PRICELISTTYPEID FROM MPRICELIST p JOIN MSKU s ON s.SKUID = p.SKUID"));
            Assert.Equal(new[] { id + " 1 611 400" }, TestDatabase.Rows("SELECT PRICELISTID, SLNO, PRICELISTTYPEID, RATE FROM MPRICELISTDETAIL"));
            // The item's default SKU is set to the SKU the save made.
            Assert.Equal(new[] { "SHIRT-500" }, TestDatabase.Rows("SELECT s.SKUCODE FROM MITEM i JOIN MSKU s ON s.SKUID = i.DEFAULTSKUID WHERE i.ITEMID = 601"));
        }

        [Fact]
        public void SavePriceListOfAnSKUTrackedItemKeepsTheChosenSKU()
        {
            SetUp();
            // With SKU tracking switched on, SKU 642 sent in the JSON is expected to be kept as
            // given and to become the item's default.
            TestDatabase.Execute("UPDATE MITEM SET ISSKUTRACKINGAPPLICABLE = 1 WHERE ITEMID = 601");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE) VALUES (642, 'SHIRT-RED')");

            Program.Run("PriceListBLL", "SavePriceList", new[] { PriceList(1, 500, 400).Replace("\"SKUId\":-1", "\"SKUId\":642") }, TestDatabase.Login());

            Assert.Equal(new[] { "642 642" }, TestDatabase.Rows("SELECT p.SKUID, i.DEFAULTSKUID FROM MPRICELIST p JOIN MITEM i ON i.ITEMID = p.ITEMID"));
        }

        [Fact]
        public void SavePriceListRefusesAZeroMRP()
        {
            SetUp();

            System.Exception error = Assert.ThrowsAny<System.Exception>(() => Program.Run("PriceListBLL", "SavePriceList", new[] { PriceList(1, 0, 400) }, TestDatabase.Login()));

            // Exception.ToString includes inner exceptions, so the message is found even when
            // Program.Run wraps the error.
            Assert.Contains("MRP cannot be zero", error.ToString());
        }

        [Fact]
        public void SavePriceListRefusesAnMRPBelowTheSalesRate()
        {
            SetUp();

            System.Exception error = Assert.ThrowsAny<System.Exception>(() => Program.Run("PriceListBLL", "SavePriceList", new[] { PriceList(1, 300, 400) }, TestDatabase.Login()));

            Assert.Contains("MRP Rate cannot be less than Sales Rate", error.ToString());
            // No header row remains after the refusal.
            Assert.Equal(0L, TestDatabase.Scalar("SELECT COUNT(*) FROM MPRICELIST"));
        }

        [Fact]
        public void SavePriceListRefusesASecondListOfTheSameRatesInForceOnTheDate()
        {
            SetUp();
            // List 91 for unit 1, item 601 and SKU -1 runs from 2026-01-01 to 2026-12-31 with MRP
            // 500. The new list starts 2026-04-01 with the same MRP, which falls inside that
            // range.
            TestDatabase.Execute("INSERT INTO MPRICELIST (PRICELISTID, OUID, ITEMID, SKUID, EFFECTIVEFROM, EFFECTIVETO, MRPRATE, BASICPURCHASERATE) VALUES (91, 1, 601, -1, '2026-01-01', '2026-12-31', 500, 0)");

            System.Exception error = Assert.ThrowsAny<System.Exception>(() => Program.Run("PriceListBLL", "SavePriceList", new[] { PriceList(1, 500, 400) }, TestDatabase.Login()));

            Assert.Contains("Already PriceList created", error.ToString());
        }

        [Fact]
        public void SavePriceListForMultipleOUSavesAListForEachUnitOfTheItem()
        {
            SetUp();
            // Item 601 is linked to units 1 and 2. The list below carries OUId 0, and one list is
            // expected for each linked unit.
            TestDatabase.Execute("INSERT INTO MITEMOU (ITEMOUID, ITEMID, OUID) VALUES (621, 601, 1), (622, 601, 2)");

            Assert.True((bool)Program.Run("PriceListBLL", "SavePriceListForMultipleOU", new[] { PriceList(0, 500, 400) }, TestDatabase.Login()));

            Assert.Equal(new[] { "1 500", "2 500" }, TestDatabase.Rows("SELECT OUID, MRPRATE FROM MPRICELIST ORDER BY OUID"));
        }

        [Fact]
        public void GetPriceListGivesTheListWithItsLines()
        {
            SetUp();
            long id = (long)Program.Run("PriceListBLL", "SavePriceList", new[] { PriceList(1, 500, 400) }, TestDatabase.Login());

            // The id goes in as a string. Codes such as SHIRT and RET are not in the saved JSON
            // and come back filled from the item, SKU and type rows.
            PriceListDTO list = JsonConvert.DeserializeObject<PriceListDTO>((string)Program.Run("PriceListBLL", "GetPriceList", new[] { id.ToString() }, TestDatabase.Login()));

            Assert.Equal("SHIRT SHIRT-500 500 RET", list.ItemCode + " " + list.SKUCode + " " + list.PriceListMRPRate + " " + list.PriceListTypeCode);
            Assert.Equal(new[] { "1 RET 400" }, list.PriceListDetailArray.Select(d => d.PriceListDetailSlNo + " " + d.PriceListTypeCode + " " + d.PriceListDetailRate));
        }

        [Fact]
        public void DeletePriceListRemovesTheListWithItsLinesAndLeavesTheOthers()
        {
            SetUp();
            long id = (long)Program.Run("PriceListBLL", "SavePriceList", new[] { PriceList(1, 500, 400) }, TestDatabase.Login());
            // A second list in unit 2 with no detail rows, which must survive the delete.
            TestDatabase.Execute("INSERT INTO MPRICELIST (PRICELISTID, OUID, ITEMID, SKUID, MRPRATE) VALUES (92, 2, 601, -1, 450)");

            Assert.True((bool)Program.Run("PriceListBLL", "DeletePriceList", new[] { id.ToString() }, TestDatabase.Login()));

            Assert.Equal(new[] { "92" }, TestDatabase.Rows("SELECT PRICELISTID FROM MPRICELIST"));
            Assert.Equal(0L, TestDatabase.Scalar("SELECT COUNT(*) FROM MPRICELISTDETAIL"));
        }

        [Fact]
        public void PriceListVersionPicklistGivesTheVersionsOfTheItem()
        {
            SetUp();
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE) VALUES (602, 'CAP')");
            TestDatabase.Execute("INSERT INTO MPRICELIST (PRICELISTID, OUID, ITEMID, SKUID, VERSIONSLNO, EFFECTIVEFROM, EFFECTIVETO, MRPRATE) VALUES (91, 1, 601, -1, 1, '2025-04-01', '2026-03-31', 450), (92, 1, 601, -1, 2, '2026-04-01', '2027-03-31', 500), (93, 1, 602, -1, 1, '2026-04-01', '2027-03-31', 90)");
            // This field is named "Item", not "ItemId" as in ItemCriteria.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Item\",\"FieldValue\":\"601\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("PriceListBLL", "PriceListVersionPicklist", new[] { criteria }, TestDatabase.Login());

            // Both versions of item 601 are expected and list 93 of item 602 is not. The ids are
            // sorted because the result order isn't asserted.
            Assert.Equal(new[] { 91L, 92L }, JsonConvert.DeserializeObject<List<PriceListVersionPicklistDTO>>(json).Select(p => p.PriceListId).OrderBy(p => p));
        }

        [Fact]
        public void GetDynamicMRPFromPriceListGivesTheMRPsOfTheItem()
        {
            SetUp();
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE) VALUES (602, 'CAP')");
            TestDatabase.Execute("INSERT INTO MPRICELIST (PRICELISTID, OUID, ITEMID, SKUID, MRPRATE) VALUES (91, 1, 601, -1, 450), (92, 1, 602, -1, 90)");

            string json = (string)Program.Run("PriceListBLL", "GetDynamicMRPFromPriceList", new[] { ItemCriteria() }, TestDatabase.Login());

            // Only item 601's MRP of 450 is expected, not the 90 of item 602.
            Assert.Equal(new[] { 450.0 }, JsonConvert.DeserializeObject<List<PriceListDTO>>(json).Select(p => p.PriceListMRPRate));
        }
    }
}
