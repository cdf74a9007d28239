/*
 * Tests the bin jobs: a bin pick list, a bin-to-bin transfer save and read-back, ledger and stock
 * pick lists, a stock report with pending allocations and a storage-bin report. xUnit builds a new
 * instance for each test, so the constructor runs before every one. It resets the bins, their
 * warehouse, transfer type 1162 and that type's number counter. Transfer writes a fixed set of
 * ledger rows for item 1163, which four tests read. The storage-bin test builds its own store,
 * warehouse and bins under ids in the 3160 range.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.Bin;
using TalraVia.DTO.BinMaster;
using TalraVia.DTO.Pack;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class BinBLLTests
    {
        public BinBLLTests()
        {
            // The ledger is emptied before the bins because its rows name bins by BINID.
            TestDatabase.Execute("DELETE FROM TBINLEDGER");
            TestDatabase.Execute("DELETE FROM MBIN");
            TestDatabase.Execute("DELETE FROM MWAREHOUSE WHERE WAREHOUSEID = 1161");
            // Removing the counter row keyed VNO1162 lets the transfer save expect the number
            // BT/00001.
            TestDatabase.Execute("DELETE FROM MAUTONUMBER WHERE KEYNAME = 'VNO1162'");
            // Other types of class -1799999913 are deleted too, so 1162 is the only transaction
            // type left under that class.
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 1162 OR BIZTRANSACTIONCLASSID = -1799999913");
            TestDatabase.Execute("INSERT INTO MWAREHOUSE (WAREHOUSEID, WAREHOUSECODE, STOREID) VALUES (1161, 'WH1', 1)");
            // Three bins in warehouse 1161 of store 1: two numbered with the prefix A- and one
            // with B-.
            TestDatabase.Execute("INSERT INTO MBIN (BINID, BINNUMBER, WAREHOUSEID) VALUES (1, 'A-01', 1161), (2, 'A-02', 1161), (3, 'B-01', 1161)");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (1162, 'BT', 'Bin transfer', -1799999913, 1, 1)");
        }

        [Fact]
        public void GetSelectListBinGivesOnlyTheBinsOfTheNumber()
        {
            // Like with A- is expected to match A-01 and A-02 but not B-01.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Number\",\"FieldValue\":\"A-\",\"OperationType\":\"Like\"}]}]}";

            string json = (string)Program.Run("BinBLL", "GetSelectListBin", new[] { "0", "10", criteria }, TestDatabase.Login());

            List<BinPickListDTO> bins = JsonConvert.DeserializeObject<List<BinPickListDTO>>(json);
            Assert.Equal(new[] { "1 A-01", "2 A-02" }, bins.OrderBy(b => b.Id).Select(b => b.Id + " " + b.Number));
        }

        [Fact]
        public void BinTransferSaveMovesTheQuantityOutOfTheSourceBinIntoTheDestinations()
        {
            // Ten units leave source bin 1 and are split into 6 for bin 2 and 4 for bin 3, so the
            // detail quantities add up to the header's 10.
            string transfer = "{\"BinLedgerId\":0,\"BinLedgerDate\":\"2026-05-04T00:00:00\",\"ReferenceNumber\":\"R-1\",\"ReferenceDate\":\"2026-05-04T00:00:00\",\"OUId\":1,\"PeriodId\":1,"
                + "\"ItemId\":11,\"SKUId\":12,\"LotId\":-1,\"PackId\":-1,\"PackNumberId\":-1,\"DocQuantity\":10,\"GoodQuantity\":10,\"SourceBinId\":1,"
                + "\"BinToBinLedgerDetailDTOs\":[{\"DocQuantity\":6,\"GoodQuantity\":6,\"DestinationBinId\":2},{\"DocQuantity\":4,\"GoodQuantity\":4,\"DestinationBinId\":3}]}";

            string message = (string)Program.Run("BinBLL", "BinTransferSave", new[] { transfer }, TestDatabase.Login());

            Assert.Equal("Detail Saved succefully with Number:BT/00001", message);
            // Each expected row is SLNO, bin, post type and quantity. The source bin comes first
            // with post type 1 and all 10, then one row per destination with post type 0 and its
            // share.
            Assert.Equal(new[] { "1 1 1 10", "2 2 0 6", "3 3 0 4" }, TestDatabase.Rows("SELECT SLNO, BINID, STOCKPOSTTYPE, QUANTITY FROM TBINLEDGER WHERE BINLEDGERNUMBER = 'BT/00001' AND BIZTRANSACTIONTYPEID = 1162 ORDER BY SLNO"));
        }

        /// <summary>
        /// Writes transfer BT/00007 of a nut (10 out of bin 1, then 6 into bin 2 and 4 into bin 3)
        /// and a later BT/00008 that takes 1 out of bin 2.
        /// </summary>
        static void Transfer()
        {
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 1163");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 1164");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (1163, 'NUT', 'Nut')");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME) VALUES (1164, 'M8', 'M8')");
            TestDatabase.Execute("INSERT INTO TBINLEDGER (BINLEDGERID, BIZTRANSACTIONTYPEID, BINLEDGERNUMBER, BINLEDGERDATE, SLNO, ITEMID, SKUID, LOTID, PACKID, PACKNUMBERID, BINID, STOCKPOSTTYPE, QUANTITY) VALUES "
                + "(31, 1162, 'BT/00007', '2026-05-04', 1, 1163, 1164, -1, -1, -1, 1, 1, 10), (32, 1162, 'BT/00007', '2026-05-04', 2, 1163, 1164, -1, -1, -1, 2, 0, 6), "
                + "(33, 1162, 'BT/00007', '2026-05-04', 3, 1163, 1164, -1, -1, -1, 3, 0, 4), (34, 1162, 'BT/00008', '2026-05-05', 1, 1163, 1164, -1, -1, -1, 2, 1, 1)");
        }

        [Fact]
        public void BinTransferGetGivesTheSourceBinWithItsDestinations()
        {
            Transfer();

            string json = (string)Program.Run("BinBLL", "BinTransferGet", new[] { "1162", "BT/00007" }, TestDatabase.Login());

            BinToBinLedgerDTO transfer = JsonConvert.DeserializeObject<BinToBinLedgerDTO>(json);
            // The header is expected to carry id 31 of the source row, the item code, the source
            // bin number and the full 10.
            Assert.Equal("31 NUT A-01 10", transfer.BinLedgerId + " " + transfer.ItemCode + " " + transfer.SourceBinNumber + " " + (double)transfer.DocQuantity);
            // The destinations are ordered by bin number before comparing, so the job may return
            // them in any order.
            Assert.Equal(new[] { "A-02 6", "B-01 4" }, transfer.BinToBinLedgerDetailDTOs.OrderBy(d => d.DestinationBinNumber).Select(d => d.DestinationBinNumber + " " + (double)d.DocQuantity));
        }

        [Fact]
        public void BinLedgerPickListGivesTheLedgerRowsOfTheCriteria()
        {
            Transfer();
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Number\",\"FieldValue\":\"BT/00008\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("BinBLL", "BinLedgerPickList", new[] { "0", "10", criteria }, TestDatabase.Login());

            List<BinLedgerPickListDTO> rows = JsonConvert.DeserializeObject<List<BinLedgerPickListDTO>>(json);
            // Only the single row of BT/00008 matches, so exactly one entry, id 34 of type 1162,
            // is expected.
            Assert.Equal(new[] { "34 1162 BT/00008" }, rows.Select(r => r.Id + " " + r.BizTypeId + " " + r.BinLedgerNumber));
        }

        [Fact]
        public void BinPicklistFromBinLedgerGivesWhatEachBinOfTheStoreHoldsOfTheItem()
        {
            Transfer();
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ItemId\",\"FieldValue\":\"1163\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"StoreId\",\"FieldValue\":\"1\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("BinBLL", "BinPicklistFromBinLedger", new[] { "0", "10", criteria }, TestDatabase.Login());

            List<BinPicklistFromBinLedgerDTO> bins = JsonConvert.DeserializeObject<List<BinPicklistFromBinLedgerDTO>>(json);
            // Each bin nets post type 0 as in and 1 as out. A-01 has only the 10 out, giving -10.
            // A-02 has 6 in and 1 out, giving 5. B-01 has 4 in.
            Assert.Equal(new[] { "A-01 NUT -10", "A-02 NUT 5", "B-01 NUT 4" }, bins.Select(b => b.BinNumber + " " + b.ItemCode + " " + (double)b.Quantity).OrderBy(b => b));
        }

        [Fact]
        public void StockLedgerBINReportWithPendingGivesTheItemsStockOnceWhateverAllocationRowsItsDocumentLineHas()
        {
            Transfer();
            // Removes the item's stock from earlier runs, so the report sees only the row inserted
            // below.
            TestDatabase.Execute("DELETE FROM TSTOCKLEDGER WHERE ITEMID = 1163");
            TestDatabase.Execute("DELETE FROM TPENDINGALLOCATION WHERE ALLOTEDALLOCATIONID IN (1168, 1169)");
            // Document 1166, line 1167 takes 10 nuts in (1 rejected); two allocation rows of the line still wait for 4 and 3.
            TestDatabase.Execute("INSERT INTO TSTOCKLEDGER (STOCKLEDGERID, OUID, ITEMID, SKUID, OBJECTID, OBJECTDETAILID, STOCKPOSTTYPE, QUANTITY, REJECTEDQUANTITY) VALUES (1165, 1, 1163, 1164, 1166, 1167, 0, 10, 1)");
            // OBJECTHEADERID 1166 and OBJECTID 1167 here match the OBJECTID and OBJECTDETAILID of
            // the stock row above.
            TestDatabase.Execute("INSERT INTO TPENDINGALLOCATION (ALLOTEDALLOCATIONID, ITEMID, SKUID, OBJECTHEADERID, OBJECTID, QUANTITY) VALUES (1168, 1163, 1164, 1166, 1167, 4), (1169, 1163, 1164, 1166, 1167, 3)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ItemId\",\"FieldValue\":\"1163\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("BinBLL", "GetStockLedgerBINReport", new[] { "2", "0", "10", criteria }, TestDatabase.Login());

            // One row is expected with quantity 10, not 20, so the two allocation rows must not
            // repeat the stock; pending is their sum, 4 + 3 = 7, and rejected is 1.
            Assert.Equal(new[] { "NUT M8 10 7 1" }, Newtonsoft.Json.Linq.JArray.Parse(json).Select(r => r["ItemCode"] + " " + r["SKUCode"] + " " + (decimal)r["Quantity"] + " " + (decimal)r["PendingQuantity"] + " " + (decimal)r["RejectedQuantity"]));
        }

        [Fact]
        public void GetEmptyStorageBinGivesEachBinOfTheStoreWithWhatItHoldsAndItsValue()
        {
            TestDatabase.Execute("DELETE FROM MBINUSAGE WHERE BINUSAGEID IN (3166, 3167)");
            TestDatabase.Execute("DELETE FROM TSTOCKPOSITION WHERE ITEMID = 3164");
            TestDatabase.Execute("DELETE FROM MWAREHOUSE WHERE WAREHOUSEID = 3161");
            TestDatabase.Execute("DELETE FROM MBINTYPE WHERE BINTYPEID = 3162");
            TestDatabase.Execute("DELETE FROM MSTORE WHERE STOREID = 3160");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 3164");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 3165");
            TestDatabase.Execute("INSERT INTO MSTORE (STOREID, STORECODE, STORENAME, OUID) VALUES (3160, 'BINS', 'Bin store', 1)");
            TestDatabase.Execute("INSERT INTO MWAREHOUSE (WAREHOUSEID, WAREHOUSECODE, WAREHOUSENAME, STOREID) VALUES (3161, 'WH31', 'Warehouse', 3160)");
            TestDatabase.Execute("INSERT INTO MBINTYPE (BINTYPEID, BINTYPECODE, BINTYPENAME) VALUES (3162, 'RACK', 'Rack')");
            // T31A has BINSTATUS 2 and T31B has 0; the expected strings name these WIP and
            // Request.
            TestDatabase.Execute("INSERT INTO MBIN (BINID, BINNUMBER, BINTYPEID, WAREHOUSEID, BINSTATUS) VALUES (3163, 'T31A', 3162, 3161, 2), (3168, 'T31B', 3162, 3161, 0)");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (3164, 'BOLT', 'Bolt')");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME) VALUES (3165, 'M6', 'M6')");
            // Bin T31A holds 5 bolts at an average cost of 2.5; bin T31B holds nothing.
            TestDatabase.Execute("INSERT INTO MBINUSAGE (BINUSAGEID, BINID, ITEMID, SKUID, QUANTITY, GOODQUANTITY) VALUES (3166, 3163, 3164, 3165, 5, 5)");
            // The average cost is keyed by OU, item, SKU and store, here 2.5 for the bolt in store
            // 3160.
            TestDatabase.Execute("INSERT INTO TSTOCKPOSITION (OUID, ITEMID, SKUID, STOREID, AVERAGECOST) VALUES (1, 3164, 3165, 3160, 2.5)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"StoreId\",\"FieldValue\":\"3160\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("BinBLL", "GetEmptyStorageBin", new[] { "0", "10", criteria }, TestDatabase.Login());

            List<StorageBinDTO> bins = JsonConvert.DeserializeObject<List<StorageBinDTO>>(json);
            // T31A is expected with 5 bolts at cost 2.5 and a posted value of 5 × 2.5 = 12.5. T31B
            // has no usage row, so its item and SKU codes are blank and all three amounts are 0.
            Assert.Equal(new[] { "T31A WH31 RACK WIP BOLT M6 5 2.5 12.5", "T31B WH31 RACK Request   0 0 0" }, bins.OrderBy(b => b.BinNumber).Select(b => b.BinNumber + " " + b.WareHouseCode + " " + b.BinTypeCode + " "
                + b.BinStatusName + " " + b.ItemCode + " " + b.SKUCode + " " + (double)b.Quantity + " " + (double)b.Cost + " " + (double)b.PostedValue));
        }
    }
}
