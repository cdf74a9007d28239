using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.Bin;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class BinBLLTests
    {
        public BinBLLTests()
        {
            TestDatabase.Execute("DELETE FROM TBINLEDGER");
            TestDatabase.Execute("DELETE FROM MBIN");
            TestDatabase.Execute("DELETE FROM MWAREHOUSE WHERE WAREHOUSEID = 1161");
            TestDatabase.Execute("DELETE FROM MAUTONUMBER WHERE KEYNAME = 'VNO1162'");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 1162 OR BIZTRANSACTIONCLASSID = -1799999913");
            TestDatabase.Execute("INSERT INTO MWAREHOUSE (WAREHOUSEID, WAREHOUSECODE, STOREID) VALUES (1161, 'WH1', 1)");
            TestDatabase.Execute("INSERT INTO MBIN (BINID, BINNUMBER, WAREHOUSEID) VALUES (1, 'A-01', 1161), (2, 'A-02', 1161), (3, 'B-01', 1161)");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (1162, 'BT', 'Bin transfer', -1799999913, 1, 1)");
        }

        [Fact]
        public void GetSelectListBinGivesOnlyTheBinsOfTheNumber()
        {
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Number\",\"FieldValue\":\"A-\",\"OperationType\":\"Like\"}]}]}";

            string json = (string)Program.Run("BinBLL", "GetSelectListBin", new[] { "0", "10", criteria }, TestDatabase.Login());

            List<BinPickListDTO> bins = JsonConvert.DeserializeObject<List<BinPickListDTO>>(json);
            Assert.Equal(new[] { "1 A-01", "2 A-02" }, bins.OrderBy(b => b.Id).Select(b => b.Id + " " + b.Number));
        }

        [Fact]
        public void BinTransferSaveMovesTheQuantityOutOfTheSourceBinIntoTheDestinations()
        {
            string transfer = "{\"BinLedgerId\":0,\"BinLedgerDate\":\"2026-05-04T00:00:00\",\"ReferenceNumber\":\"R-1\",\"ReferenceDate\":\"2026-05-04T00:00:00\",\"OUId\":1,\"PeriodId\":1,"
                + "\"ItemId\":11,\"SKUId\":12,\"LotId\":-1,\"PackId\":-1,\"PackNumberId\":-1,\"DocQuantity\":10,\"GoodQuantity\":10,\"SourceBinId\":1,"
                + "\"BinToBinLedgerDetailDTOs\":[{\"DocQuantity\":6,\"GoodQuantity\":6,\"DestinationBinId\":2},{\"DocQuantity\":4,\"GoodQuantity\":4,\"DestinationBinId\":3}]}";

            string message = (string)Program.Run("BinBLL", "BinTransferSave", new[] { transfer }, TestDatabase.Login());

            Assert.Equal("Detail Saved succefully with Number:BT/00001", message);
            Assert.Equal(new[] { "1 1 1 10", "2 2 0 6", "3 3 0 4" }, TestDatabase.Rows("SELECT SLNO, BINID, STOCKPOSTTYPE, QUANTITY FROM TBINLEDGER WHERE BINLEDGERNUMBER = 'BT/00001' AND BIZTRANSACTIONTYPEID = 1162 ORDER BY SLNO"));
        }
    }
}
