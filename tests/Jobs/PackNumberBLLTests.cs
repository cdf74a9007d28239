/*
 * Tests PackNumberBLL's pack-number calls. These cover pick lists filtered by lot or by number
 * with their remaining stock, put-away posting into the bin ledger, bin and shade updates, the
 * put-away load by item, and the split of one pack into new ones. Each test first removes the rows
 * it will write and inserts just the rows its case needs. It then runs the call through
 * Program.Run and compares the reply or the table rows as joined text. Some tests empty whole
 * tables, so their results take nothing from rows other test classes leave.
 */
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
            // The tables are wiped whole, so the lot filter is checked against exactly two packs,
            // one in each lot.
            TestDatabase.Execute("DELETE FROM TPACKNUMBER");
            TestDatabase.Execute("DELETE FROM TLOT");
            TestDatabase.Execute("INSERT INTO TLOT (LOTID, LOTNUMBER) VALUES (1284, 'LOT-4'), (1285, 'LOT-5')");
            // A good quantity of 12.5 checks that fractional quantities come through unchanged.
            TestDatabase.Execute("INSERT INTO TPACKNUMBER (PACKNUMBERID, PACKNUMBER, LOTID, GOODQUANTITY, STATUS) VALUES (1, 'P-1', 1284, 12.5, 'OPEN'), (2, 'P-2', 1285, 3, 'OPEN')");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"LotId\",\"FieldValue\":\"1284\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("PackNumberBLL", "GetSelectListPackNumber", new[] { criteria }, TestDatabase.Login());

            List<PackNumberPicklistDTO> packs = JsonConvert.DeserializeObject<List<PackNumberPicklistDTO>>(json);
            // Only P-1 of lot 1284 comes back, with the lot number LOT-4 and its good quantity
            // given as Quantity.
            Assert.Equal(new[] { "1 P-1 LOT-4 12.5 OPEN" }, packs.Select(p => p.PackNumberPicklistId + " " + p.PackNumberPicklistNumber + " " + p.LotNumber + " " + p.Quantity + " " + p.PackNumberStatus));
        }

        [Fact]
        public void PacksAndLotsHoldOnlyTheUninspectedPacksOfTheSearchWithStockLeft()
        {
            // Whole tables are cleared so that the pack lines below are the only ones summed.
            TestDatabase.Execute("DELETE FROM TPACKDETAIL");
            TestDatabase.Execute("DELETE FROM TPACKNUMBER");
            TestDatabase.Execute("DELETE FROM TLOT");
            TestDatabase.Execute("DELETE FROM MSKU");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME) VALUES (7, 'S7', 'Red 40')");
            TestDatabase.Execute("INSERT INTO TLOT (LOTID, LOTNUMBER) VALUES (1284, 'LOT-4')");
            // P-10 and P-11 share the text P-1 with the searched number, and P-11 is marked
            // inspected with INSPECTEDSTATUS 1.
            TestDatabase.Execute("INSERT INTO TPACKNUMBER (PACKNUMBERID, PACKNUMBER, LOTID, OUID, INSPECTEDSTATUS) VALUES (1, 'P-1', 1284, 1, 0), (2, 'P-2', 1284, 1, 0), (3, 'P-10', 1284, 1, 0), (4, 'P-11', 1284, 1, 1)");
            // Post type 0 lines add and type 1 lines subtract. P-1 has 10 in and 4 out, leaving 6,
            // with net 5-2=3 and gross 6-2=4. P-10 has 5 in and 5 out, leaving 0.
            TestDatabase.Execute("INSERT INTO TPACKDETAIL (PACKDETAILID, PACKNUMBERID, SKUID, OUID, STOCKPOSTTYPE, GOODQUANTITY, NETWEIGHT, GROSSWEIGHT, TAREWEIGHT) VALUES "
                + "(1, 1, 7, 1, 0, 10, 5, 6, 1), (2, 1, 7, 1, 1, 4, 2, 2, 0), (3, 2, 7, 1, 0, 8, 4, 4, 0), (4, 3, 7, 1, 0, 5, 1, 1, 0), (5, 3, 7, 1, 1, 5, 1, 1, 0), (6, 4, 7, 1, 0, 9, 1, 1, 0)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"PackNumber\",\"FieldValue\":\"P-1\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("PackNumberBLL", "GetPacnumberAndLot", new[] { criteria }, TestDatabase.Login());

            List<PackNumberLotPicklistDTO> packs = JsonConvert.DeserializeObject<List<PackNumberLotPicklistDTO>>(json);
            // Only P-1 is expected: P-2 has another number, P-10 has no stock left and P-11 is
            // inspected. Quantities are cast to int for the text, and the tare weight is not
            // checked.
            Assert.Equal(new[] { "1 P-1 LOT-4 6 3 4 Red 40" }, packs.Select(p => p.PackNumberId + " " + p.PackNumber + " " + p.LotNumber + " " + (int)p.Quantity + " " + (int)p.NetWeight + " " + (int)p.GrossWeight + " " + p.SKUName));
        }

        [Fact]
        public void SavePutAwayBinLedgerPostsEachPutAwayIntoItsBin()
        {
            // Removes bin ledger rows left under this document number by an earlier run.
            TestDatabase.Execute("DELETE FROM TBINLEDGER WHERE BINLEDGERNUMBER = 'GRN/00191'");
            string putAways = "[{\"OUId\":1,\"PeriodId\":1,\"BizTransactionTypeId\":1191,\"DocumentId\":71,\"DocumnetNumber\":\"GRN/00191\",\"DocumentDate\":\"2026-05-04T00:00:00\",\"DocumentDetailId\":711,\"SlNo\":1,"
                + "\"ItemId\":1192,\"SKUId\":1193,\"LotId\":-1,\"PackId\":-1,\"PackNumberId\":-1,\"BinId\":5,\"BinSlNo\":1,\"BinQuantity\":\"6\",\"GoodBinQuantity\":\"6\",\"RejectedBinQuantity\":\"0\",\"ReworkBinQuantity\":\"0\",\"OtherBinQuantity\":\"0\",\"StockPostType\":0,\"ObjectHeaderTypeId\":-1899997952,\"ObjectTypeId\":-1899997854},"
                + "{\"OUId\":1,\"PeriodId\":1,\"BizTransactionTypeId\":1191,\"DocumentId\":71,\"DocumnetNumber\":\"GRN/00191\",\"DocumentDate\":\"2026-05-04T00:00:00\",\"DocumentDetailId\":711,\"SlNo\":1,"
                + "\"ItemId\":1192,\"SKUId\":1193,\"LotId\":-1,\"PackId\":-1,\"PackNumberId\":-1,\"BinId\":6,\"BinSlNo\":2,\"BinQuantity\":\"4\",\"GoodBinQuantity\":\"4\",\"RejectedBinQuantity\":\"0\",\"ReworkBinQuantity\":\"0\",\"OtherBinQuantity\":\"0\",\"StockPostType\":0,\"ObjectHeaderTypeId\":-1899997952,\"ObjectTypeId\":-1899997854}]";

            bool saved = (bool)Program.Run("PackNumberBLL", "SavePutAwayBinLedger", new[] { putAways }, TestDatabase.Login());

            Assert.True(saved);
            // Each put-away becomes one bin ledger row. DocumentId goes to OBJECTHEADERID,
            // DocumentDetailId to OBJECTID, BinQuantity to QUANTITY and the document number to
            // REFERENCENUMBER, ordered by BinSlNo.
            Assert.Equal(new[] { "1 5 71 711 6 GRN/00191", "2 6 71 711 4 GRN/00191" }, TestDatabase.Rows("SELECT BINSLNO, BINID, OBJECTHEADERID, OBJECTID, QUANTITY, REFERENCENUMBER FROM TBINLEDGER WHERE BINLEDGERNUMBER = 'GRN/00191' ORDER BY BINSLNO"));
        }

        [Fact]
        public void UpdateBinDetailsInPackNumberPutsEachPackNumberInItsBin()
        {
            TestDatabase.Execute("DELETE FROM TPACKNUMBER WHERE PACKNUMBERID IN (1194, 1195)");
            // Both pack numbers start with no bin (-1), so the one left out of the update can be
            // seen to stay that way.
            TestDatabase.Execute("INSERT INTO TPACKNUMBER (PACKNUMBERID, PACKNUMBER, BINID) VALUES (1194, 'PN-1', -1), (1195, 'PN-2', -1)");
            string updates = "[{\"PackNumberId\":1194,\"BinId\":5,\"Remarks\":\"Rack A\"}]";

            bool updated = (bool)Program.Run("PackNumberBLL", "UpdateBinDetailsInPackNumber", new[] { updates }, TestDatabase.Login());

            Assert.True(updated);
            // Only 1194 was in the list: 1195 keeps bin -1 and no remarks, which the rows show as
            // null.
            Assert.Equal(new[] { "1194 5 Rack A", "1195 -1 null" }, TestDatabase.Rows("SELECT PACKNUMBERID, BINID, REMARKS FROM TPACKNUMBER WHERE PACKNUMBERID IN (1194, 1195) ORDER BY 1"));
        }

        [Fact]
        public void SaveUpdatePackNumberShadeEntryStoresTheShadeOfEachPackNumber()
        {
            TestDatabase.Execute("DELETE FROM TPACKNUMBER WHERE PACKNUMBERID IN (1194, 1195)");
            // 1194 starts with an empty shade, while 1195 has shade B and is not in the list.
            TestDatabase.Execute("INSERT INTO TPACKNUMBER (PACKNUMBERID, PACKNUMBER, SHADE, GOODQUANTITY) VALUES (1194, 'PN-1', '', 12), (1195, 'PN-2', 'B', 8)");
            string shades = "[{\"PackNumberId\":1194,\"PackNumberNumber\":\"PN-1\",\"PackNumberShade\":\"A2\",\"PackNumberGoodQuantity\":12,\"PackNumberStatus\":\"OPEN\"}]";

            bool saved = (bool)Program.Run("PackNumberBLL", "SaveUpdatePackNumberShadeEntry", new[] { shades }, TestDatabase.Login());

            Assert.True(saved);
            // Only the shade of 1194 changes, to A2. Good quantities stay 12 and 8, and 1195 keeps
            // B.
            Assert.Equal(new[] { "1194 PN-1 A2 12", "1195 PN-2 B 8" }, TestDatabase.Rows("SELECT PACKNUMBERID, PACKNUMBER, SHADE, GOODQUANTITY FROM TPACKNUMBER WHERE PACKNUMBERID IN (1194, 1195) ORDER BY 1"));
        }

        [Fact]
        public void SaveUpdatePackNumberShadeEntryTakesPackNumbersUnderAnUmmAlQuraCalendarCulture()
        {
            // The pack number has an id of its own, so this test does not meet the rows of the
            // shade test above.
            TestDatabase.Execute("DELETE FROM TPACKNUMBER WHERE PACKNUMBERID = 946300");
            TestDatabase.Execute("INSERT INTO TPACKNUMBER (PACKNUMBERID, PACKNUMBER, SHADE, GOODQUANTITY) VALUES (946300, 'T9463-PN', '', 12)");
            string shades = "[{\"PackNumberId\":946300,\"PackNumberNumber\":\"T9463-PN\",\"PackNumberShade\":\"C1\",\"PackNumberGoodQuantity\":12,\"PackNumberStatus\":\"OPEN\"}]";
            // The thread's culture is saved and switched to ar-SA, whose default calendar is Umm
            // al-Qura, for the call only. The finally block restores it so later tests on this
            // thread run under the old culture.
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("ar-SA");
            try
            {
                Assert.True((bool)Program.Run("PackNumberBLL", "SaveUpdatePackNumberShadeEntry", new[] { shades }, TestDatabase.Login()));
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }

            // The stored row is checked after the culture is back, so the comparison text is not
            // formatted under ar-SA.
            Assert.Equal(new[] { "946300 T9463-PN C1 12" }, TestDatabase.Rows("SELECT PACKNUMBERID, PACKNUMBER, SHADE, GOODQUANTITY FROM TPACKNUMBER WHERE PACKNUMBERID = 946300"));
        }

        [Fact]
        public void GetLoadPutAwayDetailsGivesThePackNumbersOfTheItemReceivedOnAGoodsReceiptWithTheirBins()
        {
            // Rows with these fixed ids are removed first so the inserts below do not clash with
            // an earlier run.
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
            // Both packs are of item 1273 in bin R-9, but PN-74 is in lot 1278, which no receipt
            // holds.
            TestDatabase.Execute("INSERT INTO TPACKNUMBER (PACKNUMBERID, PACKNUMBER, LOTID, ITEMID, SKUID, BINID, OUID, GOODQUANTITY, STATUS) VALUES (1273, 'PN-73', 1277, 1273, 1274, 1279, 1, 12, 'OPEN'), (1274, 'PN-74', 1278, 1273, 1274, 1279, 1, 8, 'OPEN')");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ItemId\",\"FieldValue\":\"1273\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("PackNumberBLL", "GetLoadPutAwayDetails", new[] { criteria }, TestDatabase.Login());

            List<PutAwayDTO> packs = JsonConvert.DeserializeObject<List<PutAwayDTO>>(json);
            // Only PN-73 comes back, with its bin number, lot number, item code and SKU name
            // looked up. GoodQuantity is cast to double so that 12 prints without decimals.
            Assert.Equal(new[] { "1273 PN-73 R-9 LOT-77 CLOTH Blue 12" }, packs.Select(p => p.PackNumberId + " " + p.PackNumber + " " + p.BinNumber + " " + p.LotNumber + " " + p.ItemCode + " " + p.SKUName + " " + (double)p.GoodQuantity));
        }

        [Fact]
        public void SaveUpdatePackNumberSplitsThePacksBalanceIntoTheNewPackNumbers()
        {
            // The split numbers its new pack numbers and pack lines from the low auto-numbers that the other pack tests' rows take.
            TestDatabase.Execute("DELETE FROM TPACKDETAIL");
            // Pack numbers are emptied and rows with the fixed ids below are removed, so the
            // masters can be inserted again.
            TestDatabase.Execute("DELETE FROM TPACKNUMBER");
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTID = 3176");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID = 3176");
            TestDatabase.Execute("DELETE FROM MPARTYBRANCH WHERE PARTYBRANCHID = 3175");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 3174");
            TestDatabase.Execute("DELETE FROM MSTORE WHERE STOREID = 3171");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 3172");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 3173");
            // Entity and unit rows are added only when missing, since earlier tests may already
            // have made them.
            TestDatabase.Execute("INSERT INTO MENTITY (ENTITYID) VALUES (-1899997952), (-1899997854) ON CONFLICT DO NOTHING");
            TestDatabase.Execute("INSERT INTO MORGANIZATIONUNIT (OUID, ORGANIZATIONUNITCODE) VALUES (1, 'OU1') ON CONFLICT DO NOTHING");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (3172, 'CLOTH', 'Cloth')");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME) VALUES (3173, 'RED', 'Red')");
            TestDatabase.Execute("INSERT INTO MSTORE (STOREID, STORECODE, STORENAME, OUID) VALUES (3171, 'FG', 'Finished goods', 1)");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (3174, 'GRN', 'Receipt', -1, 1, 1)");
            TestDatabase.Execute("INSERT INTO MPARTYBRANCH (PARTYBRANCHID, PARTYBRANCHCODE, PARTYBRANCHNAME) VALUES (3175, 'SUP', 'Supplier')");
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, DOCUMENTNUMBER) VALUES (3176, 'GRN/76')");
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, ITEMID, SKUID) VALUES (31761, 3176, 3172, 3173)");
            // Pack number PN-70 came in with 10 on line 31761 of receipt GRN/76 into store 3171; 3 of it went out again.
            TestDatabase.Execute("INSERT INTO TPACKNUMBER (PACKNUMBERID, PACKNUMBER, GOODQUANTITY, STATUS) VALUES (3170, 'PN-70', 10, 'OPEN')");
            TestDatabase.Execute("INSERT INTO TPACKDETAIL (PACKDETAILID, SLNO, PACKNUMBERID, BIZTRANSACTIONTYPEID, OBJECTHEADERTYPEID, OBJECTHEADERID, OBJECTTYPEID, OBJECTID, ITEMID, SKUID, OUID, STOREID, STOCKPOSTTYPE, QUANTITY, GOODQUANTITY, "
                + "PARTYBRANCHID, DOCUMENTDETAILID, STOCKLEDGERNUMBER, STOCKLEDGERDATE, REFERENCEDATE) VALUES "
                + "(31701, 1, 3170, 3174, -1899997952, 3176, -1899997854, 31761, 3172, 3173, 1, 3171, 0, 10, 10, 3175, 31761, 'GRN/76', '2026-05-04', '2026-05-04'), "
                + "(31702, 1, 3170, 3174, -1899997952, 3176, -1899997854, 31761, 3172, 3173, 1, 3171, 1, 3, 3, 3175, 31761, 'ISS/1', '2026-05-05', '2026-05-05')");
            // The save numbers its rows by auto-number: start past the rows other tests wrote.
            TestDatabase.Execute("INSERT INTO MAUTONUMBER (KEYNAME, LASTNUMBER) SELECT 'PACKNUMBER', GREATEST(MAX(PACKNUMBERID), 0) FROM TPACKNUMBER WHERE PACKNUMBERID < 3170 "
                + "UNION ALL SELECT 'PACKDETAIL', GREATEST(MAX(PACKDETAILID), 0) FROM TPACKDETAIL WHERE PACKDETAILID < 31701 "
                + "ON CONFLICT (KEYNAME) DO UPDATE SET LASTNUMBER = GREATEST(MAUTONUMBER.LASTNUMBER, EXCLUDED.LASTNUMBER)");
            // The two new packs take 4 and 3, which together make up PN-70's balance of 7.
            string packs = "[{\"PackNumberId\":0,\"PackNumberNumber\":\"PN-70A\",\"PackNumberGoodQuantity\":4,\"PackNumberQuantity\":4,\"PackNumberStatus\":\"OPEN\",\"StoreId\":3171},"
                + "{\"PackNumberId\":0,\"PackNumberNumber\":\"PN-70B\",\"PackNumberGoodQuantity\":3,\"PackNumberQuantity\":3,\"PackNumberStatus\":\"OPEN\",\"StoreId\":3171}]";

            // The second argument is the id of the pack being split.
            bool saved = (bool)Program.Run("PackNumberBLL", "SaveUpdatePackNumber", new[] { packs, "3170" }, TestDatabase.Login());

            // The rows are read and the split rows deleted before the assertions, so a failing
            // assertion leaves no split rows behind.
            List<string> numbers = TestDatabase.Rows("SELECT PACKNUMBER, GOODQUANTITY, STATUS FROM TPACKNUMBER WHERE PACKNUMBER LIKE 'PN-70%' ORDER BY 1");
            List<string> details = TestDatabase.Rows("SELECT n.PACKNUMBER, d.STOCKPOSTTYPE, CAST(d.GOODQUANTITY AS INTEGER), d.STOREID, d.ITEMID, d.DOCUMENTDETAILID FROM TPACKDETAIL d, TPACKNUMBER n "
                + "WHERE n.PACKNUMBERID = d.PACKNUMBERID AND n.PACKNUMBER LIKE 'PN-70%' AND d.PACKDETAILID NOT IN (31701, 31702) ORDER BY 1");
            TestDatabase.Execute("DELETE FROM TPACKDETAIL WHERE PACKNUMBERID IN (SELECT PACKNUMBERID FROM TPACKNUMBER WHERE PACKNUMBER LIKE 'PN-70%')");
            TestDatabase.Execute("DELETE FROM TPACKNUMBER WHERE PACKNUMBER LIKE 'PN-70%'");
            Assert.True(saved);
            // PN-70 keeps good quantity 10 but its status becomes SPLITTED, while the new packs
            // are OPEN with their own quantities.
            Assert.Equal(new[] { "PN-70 10 SPLITTED", "PN-70A 4 OPEN", "PN-70B 3 OPEN" }, numbers);
            // The balance left in PN-70 (10 in, 3 out) goes out of it; each new pack number comes in with its quantity.
            Assert.Equal(new[] { "PN-70 1 7 3171 3172 31761", "PN-70A 0 4 3171 3172 31761", "PN-70B 0 3 3171 3172 31761" }, details);
        }
    }
}
