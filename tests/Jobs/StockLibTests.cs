using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.Stock;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class StockLibTests
    {
        /// <summary>A material document of transaction type TypeId with one line of item 1501 in store 1501.</summary>
        internal static string Document(int Id, string Number, string Date, int TypeId, double Quantity, double Cost)
        {
            return "{\"Id\":" + Id + ",\"Number\":\"" + Number + "\",\"Date\":\"" + Date + "\",\"ReferenceNumber\":\"" + Number + "\",\"ReferenceDate\":\"" + Date + "\","
                + "\"OU\":{\"Id\":1},\"BizTransactionType\":{\"Id\":" + TypeId + "},\"Store\":{\"Id\":1501},\"Allocation\":{\"Id\":-1},\"PartyBranch\":{\"Id\":-1},"
                + "\"MMDetailArray\":[{\"Id\":" + (Id * 10) + ",\"Item\":{\"Id\":1501},\"SKU\":{\"Id\":1501},\"StockPostType\":0,\"TransactionActualQuantity\":" + Quantity
                + ",\"ActualQuantity\":" + Quantity + ",\"GoodQuantity\":" + Quantity + ",\"TransactionUOM\":{\"Id\":-1},\"TransactionCurrency\":{\"Id\":-1},"
                + "\"TransactionRateUOM\":{\"Id\":-1},\"Pack\":{\"Id\":-1},\"Rate\":" + Cost + ",\"RateConversion\":1,\"ItemPostedCost\":" + Cost + ",\"ItemNetCost\":" + Cost + "}]}";
        }

        [Fact]
        public void StockBatchSaveOfAReceiptOfTenAndAnIssueOfFourGivesAPositionOfSixAndALedgerWithItsRunningBalance()
        {
            StockLedgerBLLTests.SetUpMasters();

            Program.Run("StockLib", "StockBatchSave", new[] { Document(21, "GRN/21", "2026-05-01", 1501, 10, 2.5), "0", "-1899997952" }, TestDatabase.Login());
            Program.Run("StockLib", "StockBatchSave", new[] { Document(22, "ISS/22", "2026-05-02", 1502, 4, 2.5), "0", "-1899997952" }, TestDatabase.Login());

            Assert.Equal(new[] { "6" }, TestDatabase.Rows("SELECT QUANTITY FROM TSTOCKPOSITION WHERE OUID = 1 AND STOREID = 1501 AND ITEMID = 1501 AND SKUID = 1501"));
            string json = (string)Program.Run("StockLedgerBLL", "GetItemStockLedger", new[] { "0", "10", StockLedgerBLLTests.ItemCriteria }, TestDatabase.Login());
            List<ItemStockLedgerReportDTO> ledger = JsonConvert.DeserializeObject<List<ItemStockLedgerReportDTO>>(json);
            Assert.Equal(new[] { "GRN/21 10 0 10 25", "ISS/22 0 4 6 15" },
                ledger.Select(r => string.Join(" ", r.StockLedgerNumber, (double)r.InwardGoodQuantity, (double)r.OutwardGoodQuantity, (double)r.RunningClosing, (double)r.ClosingPostedValue)));
        }

        [Fact]
        public void StockBatchSaveRefusesAnIssueBeyondThePosition()
        {
            StockLedgerBLLTests.SetUpMasters();
            Program.Run("StockLib", "StockBatchSave", new[] { Document(21, "GRN/21", "2026-05-01", 1501, 10, 2.5), "0", "-1899997952" }, TestDatabase.Login());

            var error = Assert.ThrowsAny<System.Exception>(() => Program.Run("StockLib", "StockBatchSave", new[] { Document(22, "ISS/22", "2026-05-02", 1502, 12, 2.5), "0", "-1899997952" }, TestDatabase.Login()));

            Assert.Contains("Required Qty is >>>12", (error.InnerException ?? error).Message);
            Assert.Equal(new[] { "10" }, TestDatabase.Rows("SELECT QUANTITY FROM TSTOCKPOSITION WHERE ITEMID = 1501"));
            Assert.Equal(new[] { "GRN/21" }, TestDatabase.Rows("SELECT STOCKLEDGERNUMBER FROM TSTOCKLEDGER WHERE ITEMID = 1501"));
        }
        /// <summary>The document's DTO as the deletes take it: head, type and the line's good quantity.</summary>
        static string DocumentDTO(int Id, int TypeId, double Quantity)
        {
            return "{\"MMHeadId\":" + Id + ",\"BizTransactionTypeId\":" + TypeId + ",\"OUId\":1,\"StoreId\":1501,\"MMDetailArray\":[{\"ItemId\":1501,\"SKUId\":1501,"
                + "\"MMDetailGoodQuantity\":" + Quantity + ",\"MMDetailQuantityConversion\":1}]}";
        }

        [Fact]
        public void StockDeleteOfAnIssueRemovesItsLedgerRowsAndGivesItsQuantityBackToThePosition()
        {
            StockLedgerBLLTests.SetUpMasters();
            Program.Run("StockLib", "StockBatchSave", new[] { Document(21, "GRN/21", "2026-05-01", 1501, 10, 2.5), "0", "-1899997952" }, TestDatabase.Login());
            Program.Run("StockLib", "StockBatchSave", new[] { Document(22, "ISS/22", "2026-05-02", 1502, 4, 2.5), "0", "-1899997952" }, TestDatabase.Login());

            object result = Program.Run("StockLib", "StockDelete", new[] { DocumentDTO(22, 1502, 4), "-1899997952" }, TestDatabase.Login());

            Assert.Equal(true, result);
            Assert.Equal(new[] { "GRN/21" }, TestDatabase.Rows("SELECT STOCKLEDGERNUMBER FROM TSTOCKLEDGER WHERE ITEMID = 1501"));
            Assert.Equal(new[] { "10" }, TestDatabase.Rows("SELECT QUANTITY FROM TSTOCKPOSITION WHERE ITEMID = 1501"));
        }

        [Fact]
        public void StockLedgerDeleteRemovesTheDocumentsLedgerRowsOnly()
        {
            StockLedgerBLLTests.SetUpMasters();
            Program.Run("StockLib", "StockBatchSave", new[] { Document(21, "GRN/21", "2026-05-01", 1501, 10, 2.5), "0", "-1899997952" }, TestDatabase.Login());
            Program.Run("StockLib", "StockBatchSave", new[] { Document(22, "ISS/22", "2026-05-02", 1502, 4, 2.5), "0", "-1899997952" }, TestDatabase.Login());

            object result = Program.Run("StockLib", "StockLedgerDelete", new[] { DocumentDTO(21, 1501, 10), "-1899997952" }, TestDatabase.Login());

            Assert.Equal(true, result);
            Assert.Equal(new[] { "ISS/22" }, TestDatabase.Rows("SELECT STOCKLEDGERNUMBER FROM TSTOCKLEDGER WHERE ITEMID = 1501"));
            Assert.Equal(new[] { "6" }, TestDatabase.Rows("SELECT QUANTITY FROM TSTOCKPOSITION WHERE ITEMID = 1501"));
        }
    }
}
