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
    }
}
