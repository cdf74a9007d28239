using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.Pack;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class PackNumberBLLTests
    {
        [Fact]
        public void SelectListHoldsOnlyThePacksOfTheLotWithTheirLotNumber()
        {
            TestDatabase.Execute("DELETE FROM TPACKNUMBER");
            TestDatabase.Execute("DELETE FROM TLOT");
            TestDatabase.Execute("INSERT INTO TLOT (LOTID, LOTNUMBER) VALUES (1284, 'LOT-4'), (1285, 'LOT-5')");
            TestDatabase.Execute("INSERT INTO TPACKNUMBER (PACKNUMBERID, PACKNUMBER, LOTID, GOODQUANTITY, STATUS) VALUES (1, 'P-1', 1284, 12.5, 'OPEN'), (2, 'P-2', 1285, 3, 'OPEN')");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"LotId\",\"FieldValue\":\"1284\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("PackNumberBLL", "GetSelectListPackNumber", new[] { criteria }, TestDatabase.Login());

            List<PackNumberPicklistDTO> packs = JsonConvert.DeserializeObject<List<PackNumberPicklistDTO>>(json);
            Assert.Equal(new[] { "1 P-1 LOT-4 12.5 OPEN" }, packs.Select(p => p.PackNumberPicklistId + " " + p.PackNumberPicklistNumber + " " + p.LotNumber + " " + p.Quantity + " " + p.PackNumberStatus));
        }

        [Fact]
        public void PacksAndLotsHoldOnlyTheUninspectedPacksOfTheSearchWithStockLeft()
        {
            TestDatabase.Execute("DELETE FROM TPACKDETAIL");
            TestDatabase.Execute("DELETE FROM TPACKNUMBER");
            TestDatabase.Execute("DELETE FROM TLOT");
            TestDatabase.Execute("DELETE FROM MSKU");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME) VALUES (7, 'S7', 'Red 40')");
            TestDatabase.Execute("INSERT INTO TLOT (LOTID, LOTNUMBER) VALUES (1284, 'LOT-4')");
            TestDatabase.Execute("INSERT INTO TPACKNUMBER (PACKNUMBERID, PACKNUMBER, LOTID, OUID, INSPECTEDSTATUS) VALUES (1, 'P-1', 1284, 1, 0), (2, 'P-2', 1284, 1, 0), (3, 'P-10', 1284, 1, 0), (4, 'P-11', 1284, 1, 1)");
            TestDatabase.Execute("INSERT INTO TPACKDETAIL (PACKDETAILID, PACKNUMBERID, SKUID, OUID, STOCKPOSTTYPE, GOODQUANTITY, NETWEIGHT, GROSSWEIGHT, TAREWEIGHT) VALUES "
                + "(1, 1, 7, 1, 0, 10, 5, 6, 1), (2, 1, 7, 1, 1, 4, 2, 2, 0), (3, 2, 7, 1, 0, 8, 4, 4, 0), (4, 3, 7, 1, 0, 5, 1, 1, 0), (5, 3, 7, 1, 1, 5, 1, 1, 0), (6, 4, 7, 1, 0, 9, 1, 1, 0)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"PackNumber\",\"FieldValue\":\"P-1\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("PackNumberBLL", "GetPacnumberAndLot", new[] { criteria }, TestDatabase.Login());

            List<PackNumberLotPicklistDTO> packs = JsonConvert.DeserializeObject<List<PackNumberLotPicklistDTO>>(json);
            Assert.Equal(new[] { "1 P-1 LOT-4 6 3 4 Red 40" }, packs.Select(p => p.PackNumberId + " " + p.PackNumber + " " + p.LotNumber + " " + (int)p.Quantity + " " + (int)p.NetWeight + " " + (int)p.GrossWeight + " " + p.SKUName));
        }

        [Fact]
        public void SavePutAwayBinLedgerPostsEachPutAwayIntoItsBin()
        {
            TestDatabase.Execute("DELETE FROM TBINLEDGER WHERE BINLEDGERNUMBER = 'GRN/00191'");
            string putAways = "[{\"OUId\":1,\"PeriodId\":1,\"BizTransactionTypeId\":1191,\"DocumentId\":71,\"DocumnetNumber\":\"GRN/00191\",\"DocumentDate\":\"2026-05-04T00:00:00\",\"DocumentDetailId\":711,\"SlNo\":1,"
                + "\"ItemId\":1192,\"SKUId\":1193,\"LotId\":-1,\"PackId\":-1,\"PackNumberId\":-1,\"BinId\":5,\"BinSlNo\":1,\"BinQuantity\":\"6\",\"GoodBinQuantity\":\"6\",\"RejectedBinQuantity\":\"0\",\"ReworkBinQuantity\":\"0\",\"OtherBinQuantity\":\"0\",\"StockPostType\":0,\"ObjectHeaderTypeId\":-1899997952,\"ObjectTypeId\":-1899997854},"
                + "{\"OUId\":1,\"PeriodId\":1,\"BizTransactionTypeId\":1191,\"DocumentId\":71,\"DocumnetNumber\":\"GRN/00191\",\"DocumentDate\":\"2026-05-04T00:00:00\",\"DocumentDetailId\":711,\"SlNo\":1,"
                + "\"ItemId\":1192,\"SKUId\":1193,\"LotId\":-1,\"PackId\":-1,\"PackNumberId\":-1,\"BinId\":6,\"BinSlNo\":2,\"BinQuantity\":\"4\",\"GoodBinQuantity\":\"4\",\"RejectedBinQuantity\":\"0\",\"ReworkBinQuantity\":\"0\",\"OtherBinQuantity\":\"0\",\"StockPostType\":0,\"ObjectHeaderTypeId\":-1899997952,\"ObjectTypeId\":-1899997854}]";

            bool saved = (bool)Program.Run("PackNumberBLL", "SavePutAwayBinLedger", new[] { putAways }, TestDatabase.Login());

            Assert.True(saved);
            Assert.Equal(new[] { "1 5 71 711 6 GRN/00191", "2 6 71 711 4 GRN/00191" }, TestDatabase.Rows("SELECT BINSLNO, BINID, OBJECTHEADERID, OBJECTID, QUANTITY, REFERENCENUMBER FROM TBINLEDGER WHERE BINLEDGERNUMBER = 'GRN/00191' ORDER BY BINSLNO"));
        }

        [Fact]
        public void UpdateBinDetailsInPackNumberPutsEachPackNumberInItsBin()
        {
            TestDatabase.Execute("DELETE FROM TPACKNUMBER WHERE PACKNUMBERID IN (1194, 1195)");
            TestDatabase.Execute("INSERT INTO TPACKNUMBER (PACKNUMBERID, PACKNUMBER, BINID) VALUES (1194, 'PN-1', -1), (1195, 'PN-2', -1)");
            string updates = "[{\"PackNumberId\":1194,\"BinId\":5,\"Remarks\":\"Rack A\"}]";

            bool updated = (bool)Program.Run("PackNumberBLL", "UpdateBinDetailsInPackNumber", new[] { updates }, TestDatabase.Login());

            Assert.True(updated);
            Assert.Equal(new[] { "1194 5 Rack A", "1195 -1 null" }, TestDatabase.Rows("SELECT PACKNUMBERID, BINID, REMARKS FROM TPACKNUMBER WHERE PACKNUMBERID IN (1194, 1195) ORDER BY 1"));
        }

        [Fact]
        public void SaveUpdatePackNumberShadeEntryStoresTheShadeOfEachPackNumber()
        {
            TestDatabase.Execute("DELETE FROM TPACKNUMBER WHERE PACKNUMBERID IN (1194, 1195)");
            TestDatabase.Execute("INSERT INTO TPACKNUMBER (PACKNUMBERID, PACKNUMBER, SHADE, GOODQUANTITY) VALUES (1194, 'PN-1', '', 12), (1195, 'PN-2', 'B', 8)");
            string shades = "[{\"PackNumberId\":1194,\"PackNumberNumber\":\"PN-1\",\"PackNumberShade\":\"A2\",\"PackNumberGoodQuantity\":12,\"PackNumberStatus\":\"OPEN\"}]";

            bool saved = (bool)Program.Run("PackNumberBLL", "SaveUpdatePackNumberShadeEntry", new[] { shades }, TestDatabase.Login());

            Assert.True(saved);
            Assert.Equal(new[] { "1194 PN-1 A2 12", "1195 PN-2 B 8" }, TestDatabase.Rows("SELECT PACKNUMBERID, PACKNUMBER, SHADE, GOODQUANTITY FROM TPACKNUMBER WHERE PACKNUMBERID IN (1194, 1195) ORDER BY 1"));
        }

        [Fact]
        public void GetLoadPutAwayDetailsGivesThePackNumbersOfTheItemReceivedOnAGoodsReceiptWithTheirBins()
        {
            TestDatabase.Execute("DELETE FROM TPACKNUMBER WHERE PACKNUMBERID IN (1273, 1274)");
            TestDatabase.Execute("DELETE FROM TLOTDETAIL WHERE LOTDETAILID = 1275");
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTDETAILID = 12761");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID = 1276");
            TestDatabase.Execute("DELETE FROM TLOT WHERE LOTID IN (1277, 1278)");
            TestDatabase.Execute("DELETE FROM MBIN WHERE BINID = 1279");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 1273");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 1274");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (1273, 'CLOTH', 'Cloth')");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME) VALUES (1274, 'BLUE', 'Blue')");
            TestDatabase.Execute("INSERT INTO MBIN (BINID, BINNUMBER) VALUES (1279, 'R-9')");
            TestDatabase.Execute("INSERT INTO TLOT (LOTID, LOTNUMBER) VALUES (1277, 'LOT-77'), (1278, 'LOT-78')");
            // Goods receipt 1276 received lot 1277 on its line 12761; lot 1278 came on no receipt.
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, DOCUMENTNUMBER, OUID) VALUES (1276, 'GRN/00076', 1)");
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, SLNO, ITEMID, SKUID) VALUES (12761, 1276, 1, 1273, 1274)");
            TestDatabase.Execute("INSERT INTO TLOTDETAIL (LOTDETAILID, LOTID, OBJECTHEADERTYPEID, OBJECTHEADERID, OBJECTTYPEID, OBJECTID, QUANTITY, GOODQUANTITY) VALUES (1275, 1277, -1899997952, 1276, -1899997854, 12761, 20, 20)");
            TestDatabase.Execute("INSERT INTO TPACKNUMBER (PACKNUMBERID, PACKNUMBER, LOTID, ITEMID, SKUID, BINID, OUID, GOODQUANTITY, STATUS) VALUES (1273, 'PN-73', 1277, 1273, 1274, 1279, 1, 12, 'OPEN'), (1274, 'PN-74', 1278, 1273, 1274, 1279, 1, 8, 'OPEN')");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ItemId\",\"FieldValue\":\"1273\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("PackNumberBLL", "GetLoadPutAwayDetails", new[] { criteria }, TestDatabase.Login());

            List<PutAwayDTO> packs = JsonConvert.DeserializeObject<List<PutAwayDTO>>(json);
            Assert.Equal(new[] { "1273 PN-73 R-9 LOT-77 CLOTH Blue 12" }, packs.Select(p => p.PackNumberId + " " + p.PackNumber + " " + p.BinNumber + " " + p.LotNumber + " " + p.ItemCode + " " + p.SKUName + " " + (double)p.GoodQuantity));
        }
    }
}
