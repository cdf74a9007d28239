/*
 * Tests of the stock library. They save material documents and productions into the stock ledger
 * (TSTOCKLEDGER) and the stock position (TSTOCKPOSITION), delete them again, and build ledger
 * lines without storing them. Every test starts from StockLedgerBLLTests.SetUpMasters, directly or
 * through MovementType, which further changes class and type 1501 for the posting paths. The
 * helpers build documents as JSON text: Document in the nested-Id form, DocumentDTO and HeadDTO in
 * the flat DTO form, and HeadPoco as Document with the line's store added. StockSave and
 * StockNewSave take a DTO and a saved form together.
 */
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
            // The line id is Id × 10, e.g. 210 for document 21. The quantity fills transaction,
            // actual and good quantity alike, the cost fills rate, posted and net cost, rate
            // conversion is 1, and -1 fills the unused references.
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

            // A receipt of 10 at 2.5 under type 1501, then an issue of 4 under type 1502. The
            // order matters: an issue beyond the position is refused, as
            // StockBatchSaveRefusesAnIssueBeyondThePosition shows.
            Program.Run("StockLib", "StockBatchSave", new[] { Document(21, "GRN/21", "2026-05-01", 1501, 10, 2.5), "0", "-1899997952" }, TestDatabase.Login());
            Program.Run("StockLib", "StockBatchSave", new[] { Document(22, "ISS/22", "2026-05-02", 1502, 4, 2.5), "0", "-1899997952" }, TestDatabase.Login());

            // The position is 10 − 4 = 6.
            Assert.Equal(new[] { "6" }, TestDatabase.Rows("SELECT QUANTITY FROM TSTOCKPOSITION WHERE OUID = 1 AND STOREID = 1501 AND ITEMID = 1501 AND SKUID = 1501"));
            // The ledger is read back through StockLedgerBLL with the item criteria shared from
            // StockLedgerBLLTests.
            string json = (string)Program.Run("StockLedgerBLL", "GetItemStockLedger", new[] { "0", "10", StockLedgerBLLTests.ItemCriteria }, TestDatabase.Login());
            List<ItemStockLedgerReportDTO> ledger = JsonConvert.DeserializeObject<List<ItemStockLedgerReportDTO>>(json);
            // The running closing goes 10 then 6, and the closing value 10 × 2.5 = 25 then 6 × 2.5
            // = 15.
            Assert.Equal(new[] { "GRN/21 10 0 10 25", "ISS/22 0 4 6 15" },
                ledger.Select(r => string.Join(" ", r.StockLedgerNumber, (double)r.InwardGoodQuantity, (double)r.OutwardGoodQuantity, (double)r.RunningClosing, (double)r.ClosingPostedValue)));
        }

        [Fact]
        public void StockBatchSaveOfAProductionReceivesEachOutputLineAsItsOwnItemAndUnit()
        {
            StockLedgerBLLTests.SetUpMasters();
            // Production 41 has two output lines, item 1501 in UOM 1 of 5 and item 1502 in UOM 2
            // of 3, and neither has input items.
            string production = "{\"Id\":41,\"Number\":\"PRD/41\",\"Date\":\"2026-05-03\",\"ReferenceNumber\":\"PRD/41\",\"ReferenceDate\":\"2026-05-03\",\"OU\":{\"Id\":1},"
                + "\"BIZTransactionType\":{\"Id\":1501},\"FromStore\":{\"Id\":1501},\"ToStore\":{\"Id\":1501},\"WorkCenter\":{\"Id\":-1},\"ProductionDetailArray\":["
                + "{\"Item\":{\"Id\":1501},\"SKU\":{\"Id\":1501},\"UOM\":{\"Id\":1},\"ProductionQuantity\":5,\"Quantity\":5,\"ProductionItemsArray\":[]},"
                + "{\"Item\":{\"Id\":1502},\"SKU\":{\"Id\":1502},\"UOM\":{\"Id\":2},\"ProductionQuantity\":3,\"Quantity\":3,\"ProductionItemsArray\":[]}]}";

            Program.Run("StockLib", "StockBatchSave", new[] { production, "0", "-1399999705" }, TestDatabase.Login());

            // Each output line gets its own ledger row, carrying its own item and UOM.
            Assert.Equal(new[] { "1501 1 5", "1502 2 3" }, TestDatabase.Rows("SELECT ITEMID, UOMID, ACTUALQUANTITY FROM TSTOCKLEDGER WHERE OBJECTID = 41 AND ITEMID IN (1501, 1502) ORDER BY ITEMID"));
            Assert.Equal(new[] { "1501 5", "1502 3" }, TestDatabase.Rows("SELECT ITEMID, QUANTITY FROM TSTOCKPOSITION WHERE ITEMID IN (1501, 1502) ORDER BY ITEMID"));
        }

        [Fact]
        public void StockSaveOfAProductionPostsItsOutputAtTheCostOfItsOwnItem()
        {
            StockLedgerBLLTests.SetUpMasters();
            TestDatabase.Execute("DELETE FROM MPRODUCTCOST WHERE PRODUCTCOSTID IN (1501, 1502)");
            // Cost 4 for item 1501 under OUID 1 and cost 9 for item 1502 under OUID 2; only the
            // first fits this production of item 1501 in OU 1.
            TestDatabase.Execute("INSERT INTO MPRODUCTCOST (PRODUCTCOSTID, OUID, ITEMID, SKUID, FROMDATE, MATERIALCOST) VALUES (1501, 1, 1501, 1501, '2026-04-01', 4), (1502, 2, 1502, 1502, '2026-04-01', 9)");
            // StockSave takes the DTO first, then the saved form, then the two further arguments.
            string dto = "{\"ProductionId\":41,\"BIZTransactionTypeId\":1501,\"OUId\":1,\"ProductionDate\":\"2026-05-03T00:00:00\",\"ProductionReferenceDate\":\"2026-05-03T00:00:00\",\"FromStoreId\":1501,\"ToStoreId\":1501,"
                + "\"ProductionDetailArray\":[{\"ItemId\":1501,\"SKUId\":1501,\"UOMId\":1,\"ProductionDetailProductionQuantity\":5,\"ProductionItemsArray\":[]}]}";
            string poco = "{\"Id\":41,\"Number\":\"PRD/41\",\"BIZTransactionType\":{\"Id\":1501},\"ProductionDetailArray\":[{\"Item\":{\"Id\":1501},\"SKU\":{\"Id\":1501},\"ProductionQuantity\":5,\"ProductionItemsArray\":[]}]}";

            object result = Program.Run("StockLib", "StockSave", new[] { dto, poco, "0", "-1399999705" }, TestDatabase.Login());

            Assert.Equal(true, result);
            // The rate 4 comes from MPRODUCTCOST, so the posted value is 5 × 4 = 20; item 1502 is
            // no line here and gets no row.
            Assert.Equal(new[] { "PRD/41 1501 5 4 20" }, TestDatabase.Rows("SELECT STOCKLEDGERNUMBER, ITEMID, GOODQUANTITY, RATE, POSTEDVALUE FROM TSTOCKLEDGER WHERE OBJECTID = 41 AND ITEMID IN (1501, 1502)"));
        }

        [Fact]
        public void StockBatchSaveRefusesAnIssueBeyondThePosition()
        {
            StockLedgerBLLTests.SetUpMasters();
            Program.Run("StockLib", "StockBatchSave", new[] { Document(21, "GRN/21", "2026-05-01", 1501, 10, 2.5), "0", "-1899997952" }, TestDatabase.Login());

            // An issue of 12 against a position of 10. The error may arrive wrapped in another
            // exception, so the message is read from InnerException when there is one.
            var error = Assert.ThrowsAny<System.Exception>(() => Program.Run("StockLib", "StockBatchSave", new[] { Document(22, "ISS/22", "2026-05-02", 1502, 12, 2.5), "0", "-1899997952" }, TestDatabase.Login()));

            Assert.Contains("Required Qty is >>>12", (error.InnerException ?? error).Message);
            // The position stays 10 and only the receipt's ledger row exists, so the refused issue
            // left nothing behind.
            Assert.Equal(new[] { "10" }, TestDatabase.Rows("SELECT QUANTITY FROM TSTOCKPOSITION WHERE ITEMID = 1501"));
            Assert.Equal(new[] { "GRN/21" }, TestDatabase.Rows("SELECT STOCKLEDGERNUMBER FROM TSTOCKLEDGER WHERE ITEMID = 1501"));
        }
        /// <summary>The document's DTO as the deletes take it: head, type and the line's good quantity.</summary>
        static string DocumentDTO(int Id, int TypeId, double Quantity)
        {
            // Only what the deletes read: head id, type, OU 1, store 1501, and one line of item
            // and SKU 1501 with quantity conversion 1.
            return "{\"MMHeadId\":" + Id + ",\"BizTransactionTypeId\":" + TypeId + ",\"OUId\":1,\"StoreId\":1501,\"MMDetailArray\":[{\"ItemId\":1501,\"SKUId\":1501,"
                + "\"MMDetailGoodQuantity\":" + Quantity + ",\"MMDetailQuantityConversion\":1}]}";
        }

        [Fact]
        public void StockDeleteOfAnIssueRemovesItsLedgerRowsAndGivesItsQuantityBackToThePosition()
        {
            StockLedgerBLLTests.SetUpMasters();
            Program.Run("StockLib", "StockBatchSave", new[] { Document(21, "GRN/21", "2026-05-01", 1501, 10, 2.5), "0", "-1899997952" }, TestDatabase.Login());
            Program.Run("StockLib", "StockBatchSave", new[] { Document(22, "ISS/22", "2026-05-02", 1502, 4, 2.5), "0", "-1899997952" }, TestDatabase.Login());

            // The DTO repeats the issue's id 22, type 1502 and quantity 4.
            object result = Program.Run("StockLib", "StockDelete", new[] { DocumentDTO(22, 1502, 4), "-1899997952" }, TestDatabase.Login());

            Assert.Equal(true, result);
            Assert.Equal(new[] { "GRN/21" }, TestDatabase.Rows("SELECT STOCKLEDGERNUMBER FROM TSTOCKLEDGER WHERE ITEMID = 1501"));
            // The 4 issued go back: 6 + 4 = 10.
            Assert.Equal(new[] { "10" }, TestDatabase.Rows("SELECT QUANTITY FROM TSTOCKPOSITION WHERE ITEMID = 1501"));
        }

        [Fact]
        public void StockLedgerDeleteRemovesTheDocumentsLedgerRowsOnly()
        {
            StockLedgerBLLTests.SetUpMasters();
            Program.Run("StockLib", "StockBatchSave", new[] { Document(21, "GRN/21", "2026-05-01", 1501, 10, 2.5), "0", "-1899997952" }, TestDatabase.Login());
            Program.Run("StockLib", "StockBatchSave", new[] { Document(22, "ISS/22", "2026-05-02", 1502, 4, 2.5), "0", "-1899997952" }, TestDatabase.Login());

            // Receipt 21's ledger rows are deleted, while issue 22 stays.
            object result = Program.Run("StockLib", "StockLedgerDelete", new[] { DocumentDTO(21, 1501, 10), "-1899997952" }, TestDatabase.Login());

            Assert.Equal(true, result);
            Assert.Equal(new[] { "ISS/22" }, TestDatabase.Rows("SELECT STOCKLEDGERNUMBER FROM TSTOCKLEDGER WHERE ITEMID = 1501"));
            // The position stays 6: StockLedgerDelete touches only ledger rows, whereas
            // StockDelete also gave the quantity back.
            Assert.Equal(new[] { "6" }, TestDatabase.Rows("SELECT QUANTITY FROM TSTOCKPOSITION WHERE ITEMID = 1501"));
        }

        /// <summary>
        /// A receipt of Quantity bolts at 2.5 (document 31, GRN/31 of 1 May, type 1501) as the
        /// document DTO the stock saves read, its lines of line post type PostType.
        /// </summary>
        static string HeadDTO(double Quantity, int PostType)
        {
            // Invariant culture keeps a point as the decimal separator in the JSON numbers,
            // whatever the machine's culture.
            string q = Quantity.ToString(System.Globalization.CultureInfo.InvariantCulture);
            return "{\"MMHeadId\":31,\"MMHeadNumber\":\"GRN/31\",\"MMHeadDate\":\"2026-05-01T00:00:00\",\"MMHeadReferenceNumber\":\"GRN/31\",\"MMHeadReferenceDate\":\"2026-05-01T00:00:00\","
                + "\"BizTransactionTypeId\":1501,\"OUId\":1,\"StoreId\":1501,\"PartyBranchId\":-1,\"MMDetailArray\":[{\"MMDetailId\":310,\"ItemId\":1501,\"SKUId\":1501,"
                + "\"MMDetailStockPostType\":" + PostType + ",\"MMDetailGoodQuantity\":" + q + ",\"MMDetailActualQuantity\":" + q + ",\"MMDetailTransactionActualQuantity\":" + q + ","
                + "\"MMDetailQuantityConversion\":1,\"MMDetailRate\":2.5,\"MMDetailRateConversion\":1,\"MMDetailItemPostedCost\":2.5,\"MMDetailItemNetCost\":2.5,"
                + "\"TransactionUOMId\":-1,\"TransactionCurrencyId\":-1,\"TransactionRateUOMId\":-1,\"PackId\":-1}]}";
        }

        /// <summary>The saved document of HeadDTO as the saves read it, its line in store 1501.</summary>
        static string HeadPoco()
        {
            // Inserts a Store object right after the line's Pack, adding store 1501 to the detail.
            // The replace needs the exact text Document writes, and the quantity here stays 10
            // whatever HeadDTO is given.
            return Document(31, "GRN/31", "2026-05-01", 1501, 10, 2.5).Replace("\"Pack\":{\"Id\":-1},", "\"Pack\":{\"Id\":-1},\"Store\":{\"Id\":1501},");
        }

        /// <summary>The receipt type 1501 as a movement type of the materials module.</summary>
        static void MovementType()
        {
            StockLedgerBLLTests.SetUpMasters();
            // Module 1501 is recreated, then class 1501 is linked to it and type 1501 is marked as
            // a movement type. These updates change rows SetUpMasters made, so it has to run
            // first.
            TestDatabase.Execute("DELETE FROM MMODULE WHERE MODULEID = 1501");
            TestDatabase.Execute("INSERT INTO MMODULE (MODULEID, MODULECODE, MODULENAME) VALUES (1501, 'MM', 'Materials')");
            TestDatabase.Execute("UPDATE MBIZTRANSACTIONCLASS SET MODULEID = 1501 WHERE BIZTRANSACTIONCLASSID = 1501");
            TestDatabase.Execute("UPDATE MBIZTRANSACTIONTYPE SET ISMOVEMENTTYPE = 1 WHERE BIZTRANSACTIONTYPEID = 1501");
        }

        [Fact]
        public void StockSaveOfAReceiptStoresItsLedgerRow()
        {
            StockLedgerBLLTests.SetUpMasters();
            // WIP posting is switched off for class 1501 before the save.
            TestDatabase.Execute("UPDATE MBIZTRANSACTIONCLASS SET ISWIPPOSTING = 0 WHERE BIZTRANSACTIONCLASSID = 1501");

            object result = Program.Run("StockLib", "StockSave", new[] { HeadDTO(10, 0), HeadPoco(), "0", "-1899997952" }, TestDatabase.Login());

            Assert.Equal(true, result);
            // One ledger row for object 31 with post type 0 and value 10 × 2.5 = 25.
            Assert.Equal(new[] { "GRN/31 2026-05-01 31 0 10 25" },
                TestDatabase.Rows("SELECT STOCKLEDGERNUMBER, to_char(STOCKLEDGERDATE, 'YYYY-MM-DD'), OBJECTID, STOCKPOSTTYPE, GOODQUANTITY, POSTEDVALUE FROM TSTOCKLEDGER WHERE ITEMID = 1501"));
        }

        [Fact]
        public void StockNewSaveGivesTheLedgerLinesOfTheDocumentWithoutStoringThem()
        {
            MovementType();

            // The result is serialized and read back as a StockLedgerDTO list, so the check does
            // not depend on the type the call returns.
            string json = JsonConvert.SerializeObject(Program.Run("StockLib", "StockNewSave", new[] { HeadDTO(10, 1), HeadPoco(), "0", "-1899997952" }, TestDatabase.Login()));

            List<StockLedgerDTO> lines = JsonConvert.DeserializeObject<List<StockLedgerDTO>>(json);
            Assert.Equal(new[] { "GRN/31 2026-05-01 1501 1501 0 10 25" }, lines.Select(l => string.Join(" ", l.StockLedgerStockLedgerNumber, l.StockLedgerStockLedgerDate.ToString("yyyy-MM-dd"),
                l.StoreId, l.ItemId, l.StockLedgerStockPostType, l.StockLedgerGoodQuantity, l.StockLedgerPostedValue)));
            // Nothing is written to TSTOCKLEDGER.
            Assert.Empty(TestDatabase.Rows("SELECT STOCKLEDGERNUMBER FROM TSTOCKLEDGER WHERE ITEMID = 1501"));
        }

        [Fact]
        public void StockNewSaveOfAnInputLineGivesItsIssueAndOneWorkInProgressRow()
        {
            MovementType();
            // Type 1501 turns from a movement type into an issue type, and class 1501 gets input
            // post type 1 and output and WIP post type 0.
            TestDatabase.Execute("UPDATE MBIZTRANSACTIONTYPE SET ISMOVEMENTTYPE = 0, ISSUETYPE = 1 WHERE BIZTRANSACTIONTYPEID = 1501");
            TestDatabase.Execute("UPDATE MBIZTRANSACTIONCLASS SET INPUTPOSTTYPE = 1, OUTPUTPOSTTYPE = 0, WIPPOSTTYPE = 0 WHERE BIZTRANSACTIONCLASSID = 1501");

            string json = JsonConvert.SerializeObject(Program.Run("StockLib", "StockNewSave", new[] { HeadDTO(10, 1), HeadPoco(), "0", "-1899997952" }, TestDatabase.Login()));

            List<StockLedgerDTO> lines = JsonConvert.DeserializeObject<List<StockLedgerDTO>>(json);
            // The first row has location type 0 and post type 1, the second location type 1 and
            // post type 2, both for 10.
            Assert.Equal(new[] { "0 1 10", "1 2 10" }, lines.Select(l => string.Join(" ", l.StockLedgerLocationType, l.StockLedgerStockPostType, l.StockLedgerGoodQuantity)));
        }

        [Fact]
        public void StockLedgerPostingOfATwoSidedTransferStoresTheQuantityInBothStores()
        {
            MovementType();
            // Class post type 3 together with type transfer post type 2 makes the posting
            // two-sided.
            TestDatabase.Execute("UPDATE MBIZTRANSACTIONCLASS SET STOCKPOSTTYPE = 3 WHERE BIZTRANSACTIONCLASSID = 1501");
            TestDatabase.Execute("UPDATE MBIZTRANSACTIONTYPE SET TRANSFERSTOCKPOSTTYPE = 2 WHERE BIZTRANSACTIONTYPEID = 1501");

            // In the DTO text, StoreId is replaced by FromStoreId 1501 and ToStoreId 1502.
            object result = Program.Run("StockLib", "StockLedgerPosting", new[] { HeadDTO(10, 1).Replace("\"StoreId\":1501,", "\"FromStoreId\":1501,\"ToStoreId\":1502,"), "-1899997952" }, TestDatabase.Login());

            Assert.Equal(true, result);
            // The from store gets post type 1 and the to store post type 0, each with quantity 10.
            Assert.Equal(new[] { "1501 1 10", "1502 0 10" }, TestDatabase.Rows("SELECT STOREID, STOCKPOSTTYPE, ACTUALQUANTITY FROM TSTOCKLEDGER WHERE ITEMID = 1501 ORDER BY STOREID"));
        }

        [Fact]
        public void StockLedgerPostingOfATwoSidedTransferValuesBothEntriesAtItsGoodQuantity()
        {
            MovementType();
            TestDatabase.Execute("UPDATE MBIZTRANSACTIONCLASS SET STOCKPOSTTYPE = 3 WHERE BIZTRANSACTIONCLASSID = 1501");
            TestDatabase.Execute("UPDATE MBIZTRANSACTIONTYPE SET TRANSFERSTOCKPOSTTYPE = 2 WHERE BIZTRANSACTIONTYPEID = 1501");

            Program.Run("StockLib", "StockLedgerPosting", new[] { HeadDTO(10, 1).Replace("\"StoreId\":1501,", "\"FromStoreId\":1501,\"ToStoreId\":1502,"), "-1899997952" }, TestDatabase.Login());

            // Both entries carry good quantity 10 and value 10 × 2.5 = 25.
            Assert.Equal(new[] { "1501 10 25", "1502 10 25" }, TestDatabase.Rows("SELECT STOREID, GOODQUANTITY, POSTEDVALUE FROM TSTOCKLEDGER WHERE ITEMID = 1501 ORDER BY STOREID"));
        }

        [Fact]
        public void StockLedgerPostingOfAMovementStoresItsLedgerRow()
        {
            MovementType();

            // StockLedgerPosting takes only the DTO and one further argument, with no saved
            // document.
            object result = Program.Run("StockLib", "StockLedgerPosting", new[] { HeadDTO(10, 1), "-1899997952" }, TestDatabase.Login());

            Assert.Equal(true, result);
            Assert.Equal(new[] { "GRN/31 2026-05-01 0 10 25" },
                TestDatabase.Rows("SELECT STOCKLEDGERNUMBER, to_char(STOCKLEDGERDATE, 'YYYY-MM-DD'), STOCKPOSTTYPE, GOODQUANTITY, POSTEDVALUE FROM TSTOCKLEDGER WHERE ITEMID = 1501"));
        }

        [Fact]
        public void ItemListForStockGivesTheDocumentsItemLinesForTheStockCheck()
        {
            StockLedgerBLLTests.SetUpMasters();

            // The result is serialized, and StockReportRows.Fields picks the named fields in the
            // order listed.
            string json = JsonConvert.SerializeObject(Program.Run("StockLib", "ItemListForStock", new[] { HeadDTO(10, 0), "-1899997952" }, TestDatabase.Login()));

            // The object id 31, the class, store, item and SKU ids 1501, then quantity 10 and rate
            // 2.5 from the line.
            Assert.Equal(new[] { "31 1501 1501 1501 1501 10 2.5" }, StockReportRows.Fields(json, "ItemListStockObjectId", "BizTransactionClassId", "StoreId", "ItemId", "SKUId", "ItemListStockGoodQuantity", "ItemListStockRate"));
        }

        [Fact]
        public void StockPositionDeleteOfAReceiptTakesItsQuantityOffThePosition()
        {
            StockLedgerBLLTests.SetUpMasters();
            // The position starts at 10 in store 1501.
            TestDatabase.Execute("INSERT INTO TSTOCKPOSITION (OUID, STOREID, ITEMID, SKUID, QUANTITY) VALUES (1, 1501, 1501, 1501, 10)");

            // Removes a receipt of 4 with post type 0. The last two arguments are class 1501 with
            // StockPostType 0 and type 1501 with TransferStockPostType 0.
            object result = Program.Run("StockLib", "StockPositionDelete", new[] { HeadDTO(4, 0), "-1899997952", "{\"Id\":1501,\"StockPostType\":0}", "{\"Id\":1501,\"TransferStockPostType\":0}" }, TestDatabase.Login());

            Assert.Equal(true, result);
            // The position is 10 − 4 = 6.
            Assert.Equal(new[] { "6" }, TestDatabase.Rows("SELECT QUANTITY FROM TSTOCKPOSITION WHERE ITEMID = 1501"));
        }
    }
}
