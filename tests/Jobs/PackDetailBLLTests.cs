/*
 * Runs PackDetailBLL's calls through Program.Run: the pack-number list, the pack-number and
 * pack-line saves, and the packed-but-not-invoiced report. They take JSON text and give back JSON,
 * an id string or a flag. Tests start from PackingBLLTests.SetUp, and most add its Packed rows.
 * They then change single rows so the case under test has something to find or leave out. Where
 * ids are checked, the MAUTONUMBER row of the key is reset first, because each save takes the next
 * number after LASTNUMBER.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.Pack;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class PackDetailBLLTests
    {
        [Fact]
        public void GetPackNumberListGivesThePacksOfTheCriteriaWithTheirMasters()
        {
            PackingBLLTests.SetUp();
            PackingBLLTests.Packed();
            // Moving pack number 5 to LOOSE gives the Status criterion a row to leave out, so only
            // BX-0 and BX-1 are expected back.
            TestDatabase.Execute("UPDATE TPACKNUMBER SET STATUS = 'LOOSE' WHERE PACKNUMBERID = 5");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Status\",\"FieldValue\":\"PACKED\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"FifoTag\",\"FieldValue\":\"0\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("PackDetailBLL", "GetPackNumberList", new[] { criteria }, TestDatabase.Login());

            List<PackNumberDTO> packs = JsonConvert.DeserializeObject<List<PackNumberDTO>>(json);
            // The list is compared unsorted, so the order of the reply (BX-0 before BX-1) is part
            // of the check. Each row brings the codes of its store, work center, item, colour,
            // count, lot and pack with it.
            Assert.Equal(new[] { "BX-0 FG PK YARN Raw white 40s L-1 BOX 10", "BX-1 FG PK YARN Raw white 40s L-1 BOX 10" },
                packs.Select(p => p.PackNumberNumber + " " + p.StoreCode + " " + p.WorkCenterCode + " " + p.ItemCode + " " + p.SKUColorName + " " + p.SKUCountName + " " + p.LotLotNumber + " " + p.PackCode + " " + p.PackNumberQuantity));
        }

        [Fact]
        public void PackNumberSaveStoresNewPacksUnderNewNumbersAndGivesTheirIds()
        {
            PackingBLLTests.SetUp();
            // Resetting the PACKNUMBER auto-number to 90 means the two new packs must take 91 and
            // 92.
            TestDatabase.Execute("DELETE FROM MAUTONUMBER WHERE KEYNAME = 'PACKNUMBER'");
            TestDatabase.Execute("INSERT INTO MAUTONUMBER (KEYNAME, LASTNUMBER) VALUES ('PACKNUMBER', 90)");
            // Both packs carry PackNumberId 0 and are expected to be stored as new rows.
            string packs = "[{\"PackNumberId\":0,\"OUId\":1,\"StoreId\":1601,\"ItemId\":1601,\"SKUId\":1601,\"LotId\":1601,\"PackId\":1601,\"PackNumberNumber\":\"BL-1\",\"PackNumberQuantity\":5,\"PackNumberStatus\":\"PACKED\"},"
                + "{\"PackNumberId\":0,\"OUId\":1,\"StoreId\":1601,\"ItemId\":1601,\"SKUId\":1601,\"LotId\":1601,\"PackId\":1601,\"PackNumberNumber\":\"BL-2\",\"PackNumberQuantity\":7,\"PackNumberStatus\":\"PACKED\"}]";

            string ids = (string)Program.Run("PackDetailBLL", "PackNumberSave", new[] { packs }, TestDatabase.Login());

            // The new ids come back as one comma-joined string, in the order of the input list.
            Assert.Equal("91,92", ids);
            // The stored rows keep the number, quantity, lot and pack sent for each pack.
            Assert.Equal(new[] { "91 BL-1 5 1601 1601", "92 BL-2 7 1601 1601" }, TestDatabase.Rows("SELECT PACKNUMBERID, PACKNUMBER, QUANTITY, LOTID, PACKID FROM TPACKNUMBER ORDER BY PACKNUMBERID"));
        }

        [Fact]
        public void PackDetailSaveStoresTheLinesOfAPackUnderNewNumbers()
        {
            PackingBLLTests.SetUp();
            PackingBLLTests.Packed();
            TestDatabase.Execute("DELETE FROM MAUTONUMBER WHERE KEYNAME = 'PACKDETAIL'");
            // With the PACKDETAIL auto-number at 200, the single new line must take id 201.
            TestDatabase.Execute("INSERT INTO MAUTONUMBER (KEYNAME, LASTNUMBER) VALUES ('PACKDETAIL', 200)");
            // One line of quantity 4 on pack number 4 for object header 77, with a stock ledger
            // date that carries a time of day.
            string lines = "[{\"PackDetailId\":0,\"PackDetailPackNumberId\":4,\"BizTransactionTypeId\":1601,\"ObjectHeaderTypeId\":-1399999916,\"PackDetailObjectHeaderId\":77,\"ObjectTypeId\":-1399999916,\"PackDetailObjectId\":77,"
                + "\"ItemId\":1601,\"SKUId\":1601,\"OUId\":1,\"StoreId\":1601,\"PackDetailQuantity\":4,\"PackDetailStockPostType\":1,\"PackDetailStockLedgerDate\":\"2026-06-01T10:30:00\"}]";

            bool saved = (bool)Program.Run("PackDetailBLL", "PackDetailSave", new[] { lines }, TestDatabase.Login());

            Assert.True(saved);
            // The row shows serial number 1 and a planned quantity filled with the quantity 4,
            // though none was sent. The stock ledger date reads midnight, so the time of day in
            // the input is not kept.
            Assert.Equal(new[] { "201 1 4 77 4.0000 4.0000 1 2026-06-01 00:00" }, TestDatabase.Rows("SELECT PACKDETAILID, SLNO, PACKNUMBERID, OBJECTHEADERID, QUANTITY, PLANNEDQUANTITY, STOCKPOSTTYPE, TO_CHAR(STOCKLEDGERDATE, 'YYYY-MM-DD HH24:MI') FROM TPACKDETAIL WHERE OBJECTHEADERID = 77"));
        }

        [Fact]
        public void PackDetailSaveRefusesALineWithoutAPack()
        {
            PackingBLLTests.SetUp();
            // PackDetailPackNumberId -1 is the pack number the save must refuse.
            string lines = "[{\"PackDetailId\":0,\"PackDetailPackNumberId\":-1,\"BizTransactionTypeId\":1601,\"ObjectHeaderTypeId\":-1399999916,\"PackDetailObjectHeaderId\":77,\"ObjectTypeId\":-1399999916,\"PackDetailObjectId\":77,\"ItemId\":1601,\"SKUId\":1601,\"PackDetailQuantity\":4}]";

            System.Exception error = Assert.ThrowsAny<System.Exception>(() => Program.Run("PackDetailBLL", "PackDetailSave", new[] { lines }, TestDatabase.Login()));

            // The message is read from the inner exception when there is one, so the check holds
            // whether Program.Run hands the error on wrapped or as it was thrown.
            Assert.Contains("Pack Number cannot be NONE.", (error.InnerException ?? error).Message);
            // A count of 0 shows that nothing was written before the refusal. It also relies on
            // PackingBLLTests.SetUp leaving TPACKDETAIL empty, since this test does not call
            // Packed.
            Assert.Equal(new[] { "0" }, TestDatabase.Rows("SELECT COUNT(*) FROM TPACKDETAIL"));
        }
        [Fact]
        public void GetSaleOrderPackedandnotInvoicedReportGivesThePackedLinesOfTheOrdersNotYetInvoiced()
        {
            PackingBLLTests.SetUp();
            PackingBLLTests.Packed();
            // Rows of order 1611 left by an earlier run are removed before they are built again.
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTID = 1611");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID = 1611");
            TestDatabase.Execute("DELETE FROM MPARTY WHERE PARTYID = 1611");
            TestDatabase.Execute("INSERT INTO MPARTY (PARTYID, PARTYCODE, PARTYNAME) VALUES (1611, 'C-9', 'Asha Rao')");
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, DOCUMENTNUMBER, DOCUMENTDATE, PARTYID) VALUES (1611, 'SO/00012', '2026-04-20', 1611)");
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, SLNO, ITEMID, SKUID, GOODQUANTITY) VALUES (16111, 1611, 1, 1601, 1601, 30)");
            TestDatabase.Execute("UPDATE TPACKDETAIL SET DOCUMENTDETAILID = 16111 WHERE PACKDETAILID IN (1, 2)");
            TestDatabase.Execute("UPDATE TPACKDETAIL SET DOCUMENTDETAILID = 16119 WHERE PACKDETAILID = 3");
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTDETAILID = 16119");
            // Pack number 5 gets the status invoiced, written in lower case.
            TestDatabase.Execute("UPDATE TPACKNUMBER SET STATUS = 'invoiced' WHERE PACKNUMBERID = 5");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ReportType\",\"FieldValue\":\"0\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("PackDetailBLL", "GetSaleOrderPackedandnotInvoicedReport", new[] { "0", "10", criteria }, TestDatabase.Login());

            List<SaleOrderPackedandnotInvoicedReportDTO> rows = JsonConvert.DeserializeObject<List<SaleOrderPackedandnotInvoicedReportDTO>>(json);
            // Only the packed line of pack BX-1 with 10 good is expected. GoodQty is cast to int
            // so the text reads 10 without decimals.
            Assert.Equal(new[] { "PKG/00007 SO/00012 Asha Rao BX-1 YARN 10" }, rows.Select(r => r.PackingNumber + " " + r.DocumentNumber + " " + r.PartyName + " " + r.PackNumber + " " + r.ItemCode + " " + (int)r.GoodQty));
        }
    }
}
