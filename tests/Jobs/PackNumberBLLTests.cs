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
            TestDatabase.Execute("INSERT INTO TLOT (LOTID, LOTNUMBER) VALUES (4, 'LOT-4'), (5, 'LOT-5')");
            TestDatabase.Execute("INSERT INTO TPACKNUMBER (PACKNUMBERID, PACKNUMBER, LOTID, GOODQUANTITY, STATUS) VALUES (1, 'P-1', 4, 12.5, 'OPEN'), (2, 'P-2', 5, 3, 'OPEN')");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"LotId\",\"FieldValue\":\"4\",\"OperationType\":\"EqualTo\"}]}]}";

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
            TestDatabase.Execute("INSERT INTO TLOT (LOTID, LOTNUMBER) VALUES (4, 'LOT-4')");
            TestDatabase.Execute("INSERT INTO TPACKNUMBER (PACKNUMBERID, PACKNUMBER, LOTID, OUID, INSPECTEDSTATUS) VALUES (1, 'P-1', 4, 1, 0), (2, 'P-2', 4, 1, 0), (3, 'P-10', 4, 1, 0), (4, 'P-11', 4, 1, 1)");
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
    }
}
