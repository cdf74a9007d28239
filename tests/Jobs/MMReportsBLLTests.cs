using System;
using System.Linq;
using Evrenia.MM.Example;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class MMReportsBLLTests
    {
        [Fact]
        public void GetStockLedgerGivesThePeriodsPostingsOfTheItemInOrder()
        {
            StockReportRows.Seed();

            string json = (string)Program.Run("MMReportsBLL", "GetStockLedger", new[] { "0", "10", StockReportRows.Criteria(new DateTime(2026, 4, 1), new DateTime(2026, 4, 30), "ItemId", "1501") }, TestDatabase.Login());

            Assert.Equal(new[] { "GRN/2 GRN 6 0 18", "INV/3 SAL 0 4 10" },
                StockReportRows.Fields(json, "StockLedgerNumber", "BizTransactionTypeCode", "InwardQuantity", "OutwardQuantity", "PostedValue"));
        }

        [Fact]
        public void GetStockLedgerOpeningStockGivesEachItemsStockAndValueBeforeTheDate()
        {
            StockReportRows.Seed();

            string json = (string)Program.Run("MMReportsBLL", "GetStockLedgerOpeningStock", new[] { "1", "2026-04-15" }, TestDatabase.Login());

            Assert.Equal(new[] { "BOLT 16 43", "NUT 20 20" },
                StockReportRows.Fields(json, "ItemCode", "OpeningStock", "PostedValue").Where(r => r.StartsWith("BOLT ") || r.StartsWith("NUT ")));
        }
        [Fact]
        public void GetStockPositionGroupsThePositionsByTheDimensionWithTheirValue()
        {
            StockLedgerBLLTests.SetUpMasters();
            TestDatabase.Execute("UPDATE MITEM SET LASTPURCHASERATE = 2 WHERE ITEMID = 1501");
            TestDatabase.Execute("UPDATE MITEM SET LASTPURCHASERATE = 1 WHERE ITEMID = 1502");
            TestDatabase.Execute("INSERT INTO TSTOCKPOSITION (OUID, STOREID, ITEMID, SKUID, QUANTITY, REJECTEDQUANTITY) VALUES (1, 1501, 1501, 1501, 12, 1), (1, 1501, 1502, 1502, 15, 0)");

            string byItem = (string)Program.Run("MMReportsBLL", "GetStockPosition", new[] { "0", "0", "10", StockReportRows.Criteria(null, null, "StoreId", "1501") }, TestDatabase.Login());
            string byStore = (string)Program.Run("MMReportsBLL", "GetStockPosition", new[] { "7", "0", "10", StockReportRows.Criteria(null, null, "StoreId", "1501") }, TestDatabase.Login());

            Assert.Equal(new[] { "BOLT 13 12 1 24", "NUT 15 15 0 15" }, StockReportRows.Fields(byItem, "Code", "Quantity", "GoodQuantity", "RejectedQuantity", "PostedValue"));
            Assert.Equal(new[] { "ST15 28 27 1 39" }, StockReportRows.Fields(byStore, "Code", "Quantity", "GoodQuantity", "RejectedQuantity", "PostedValue"));
        }
    }
}
