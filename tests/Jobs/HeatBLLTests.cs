/*
 * Checks the heat BLL methods against the heat tables: the picklist filter, reading a heat with
 * its detail and ladle lines, saving a new or existing heat, deleting one, and the ladle picklist.
 * Each test starts with SetUp, which seeds three heats, one detail line and three ladles. The save
 * and delete tests then add the period, transaction class and type rows they need, removing those
 * ids first so reruns can insert them again. Times sit in the tables as minutes and reach callers
 * as hh:mm text.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.Heat;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class HeatBLLTests
    {
        private static void SetUp()
        {
            // Ladle and detail rows go before THEAT, so no line is left pointing at a removed
            // HEATID.
            TestDatabase.Execute("DELETE FROM THEATLADDLE");
            TestDatabase.Execute("DELETE FROM THEATDETAIL");
            TestDatabase.Execute("DELETE FROM THEAT");
            // Only item 1451 is removed and reinserted, so the row that the detail line and the
            // saved heat use exists once, whatever ran before.
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 1451");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (1451, 'SCRAP', 'Steel scrap')");
            // STARTTIME and ENDTIME are minutes: heat 1 runs from 150 to 215, which GetHeat
            // reports as 02:30 and 03:35. Heat 3's number starts with X, so the picklist filter is
            // checked on more than one prefix.
            TestDatabase.Execute("INSERT INTO THEAT (HEATID, HEATNUMBER, HEATDATE, STARTTIME, ENDTIME, POURWEIGHT) VALUES (1, 'H-1', '2026-04-01', 150, 215, 900), (2, 'H-2', '2026-04-02', 60, 120, 800), (3, 'X-3', '2026-04-03', 0, 30, 700)");
            TestDatabase.Execute("INSERT INTO THEATDETAIL (HEATDETAILID, HEATID, SLNO, ITEMID, QUANTITY) VALUES (11, 1, 1, 1451, 950)");
            // Ladles 21 and 22 belong to heat 1 and ladle 23 to heat 2; the tests rely on ladle 23
            // surviving to show that only heat 1's ladles are touched.
            TestDatabase.Execute("INSERT INTO THEATLADDLE (HEATLADDLEID, HEATID, SLNO, WEIGHT) VALUES (21, 1, 1, 450), (22, 1, 2, 450), (23, 2, 1, 800)");
        }

        [Fact]
        public void GetSelectListHeatGivesOnlyTheMatchingHeats()
        {
            SetUp();
            // Number In "H-1,X-3" keeps heats 1 and 3 and leaves H-2 out.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Number\",\"FieldValue\":\"H-1,X-3\",\"OperationType\":\"In\"}]}]}";

            // Here the criteria is the third argument, after "0" and "10", while the other
            // picklists in these tests take it alone.
            string json = (string)Program.Run("HeatBLL", "GetSelectListHeat", new[] { "0", "10", criteria }, TestDatabase.Login());

            List<HeatPicklistDTO> heats = JsonConvert.DeserializeObject<List<HeatPicklistDTO>>(json);
            Assert.Equal(new[] { "1 H-1", "3 X-3" }, heats.OrderBy(h => h.Id).Select(h => h.Id + " " + h.Number));
        }

        [Fact]
        public void GetHeatGivesTheHeatWithItsLinesAndTimesAsHoursAndMinutes()
        {
            SetUp();

            string json = (string)Program.Run("HeatBLL", "GetHeat", new[] { "1" }, TestDatabase.Login());

            HeatDTO heat = JsonConvert.DeserializeObject<HeatDTO>(json);
            // Worked example: 150 minutes is 2 hours and 30 minutes, giving "02:30"; 215 minutes
            // is 3 hours and 35 minutes, giving "03:35".
            Assert.Equal("H-1 02:30 03:35 900", heat.HeatNumber + " " + heat.HeatCalcStartTime + " " + heat.HeatCalcEndTime + " " + heat.HeatPourWeight);
            // The line carries ItemCode SCRAP, which comes from the MITEM row for ITEMID 1451
            // rather than from THEATDETAIL.
            Assert.Equal(new[] { "SCRAP 950" }, heat.HeatDetailArray.Select(d => d.ItemCode + " " + d.HeatDetailQuantity));
            // Only ladles 21 and 22 are expected; ladle 23 of heat 2 must not appear.
            Assert.Equal(new[] { 450.0, 450.0 }, heat.HeatLaddleArray.Select(l => l.HeatLaddleWeight));
        }

        [Fact]
        public void SaveHeatStoresTheHeatWithItsLinesAndIssuesItsCharge()
        {
            SetUp();
            // The seeded heats are cleared again so the saved heat is the only THEAT row, while
            // the MITEM row from SetUp stays for the detail line.
            TestDatabase.Execute("DELETE FROM THEATLADDLE");
            TestDatabase.Execute("DELETE FROM THEATDETAIL");
            TestDatabase.Execute("DELETE FROM THEAT");
            // Rows with the fixed ids used below are removed first so the inserts succeed on a
            // rerun.
            TestDatabase.Execute("DELETE FROM MPERIOD WHERE PERIODID = 1461");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 1461");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONCLASS WHERE BIZTRANSACTIONCLASSID = 1461");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 1452");
            TestDatabase.Execute("DELETE FROM MSTORE WHERE STOREID = 1453");
            TestDatabase.Execute("DELETE FROM TSTOCKLEDGER WHERE ITEMID = 1451");
            TestDatabase.Execute("INSERT INTO MPERIOD (PERIODID, PERIODCODE, FROMDATE, TODATE) VALUES (1461, 'FY26', '2026-04-01', '2027-03-31')");
            // The class has STOCKPOSTTYPE 1, the value that the ledger row posted for the heat is
            // expected to carry.
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONCLASS (BIZTRANSACTIONCLASSID, BIZTRANSACTIONCLASSCODE, STOCKPOSTTYPE, ISWIPPOSTING) VALUES (1461, 'HT', 1, 1)");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID, NOGENERATIONTYPE, CURRENCYID) VALUES (1461, 'HT', 'Heat', 1461, 1, 1461, 1, -1)");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME, ITEMID) VALUES (1452, 'SCRAP-S', 'Steel scrap', 1451)");
            TestDatabase.Execute("INSERT INTO MSTORE (STOREID, STORECODE, STORENAME) VALUES (1453, 'MLT', 'Melting')");
            // The store starts with 1000 good units of item 1451 under SKU 1452 with STOCKPOSTTYPE
            // 0. This row has no transaction type, so the ledger assertion below, which filters on
            // type 1461, does not count it.
            TestDatabase.Execute("INSERT INTO TSTOCKLEDGER (OUID, STOREID, ITEMID, SKUID, STOCKPOSTTYPE, GOODQUANTITY, QUANTITY) VALUES (1, 1453, 1451, 1452, 0, 1000, 1000)");
            // HeatId 0 and line ids 0 mark a new heat and new lines. Times go in as hh:mm text,
            // and the detail line names the item, SKU and quantity of the charge.
            string heat = "{\"HeatId\":0,\"HeatNumber\":\"H-7\",\"PeriodId\":1461,\"OUId\":1,\"BizTransactionTypeId\":1461,\"StoreId\":1453,\"HeatDate\":\"2026-05-01T00:00:00\","
                + "\"HeatCalcStartTime\":\"02:30\",\"HeatCalcEndTime\":\"03:35\",\"HeatPourWeight\":900,"
                + "\"HeatDetailArray\":[{\"HeatDetailId\":0,\"ItemId\":1451,\"SKUId\":1452,\"HeatDetailQuantity\":950}],\"HeatLaddleArray\":[{\"HeatLaddleId\":0,\"HeatLaddleWeight\":450}]}";

            string number = (string)Program.Run("HeatBLL", "SaveHeat", new[] { heat }, TestDatabase.Login());

            Assert.Equal("H-7", number);
            // Times are stored back as minutes: 02:30 is 2 × 60 + 30 = 150 and 03:35 is 3 × 60 +
            // 35 = 215.
            Assert.Equal(new[] { "H-7 150 215 900" }, TestDatabase.Rows("SELECT HEATNUMBER, STARTTIME, ENDTIME, POURWEIGHT FROM THEAT WHERE BIZTRANSACTIONTYPEID = 1461"));
            Assert.Equal(new[] { "1 1451 950" }, TestDatabase.Rows("SELECT d.SLNO, d.ITEMID, d.QUANTITY FROM THEATDETAIL d JOIN THEAT h ON h.HEATID = d.HEATID WHERE h.HEATNUMBER = 'H-7'"));
            Assert.Equal(new[] { "1 450" }, TestDatabase.Rows("SELECT l.SLNO, l.WEIGHT FROM THEATLADDLE l JOIN THEAT h ON h.HEATID = l.HEATID WHERE h.HEATNUMBER = 'H-7'"));
            // One ledger row is posted under the heat's type: store 1453, item 1451, STOCKPOSTTYPE
            // 1 from the class, and good quantity 950, the detail line's quantity.
            Assert.Equal(new[] { "1453 1451 1 950" }, TestDatabase.Rows("SELECT STOREID, ITEMID, STOCKPOSTTYPE, GOODQUANTITY FROM TSTOCKLEDGER WHERE BIZTRANSACTIONTYPEID = 1461"));
        }

        [Fact]
        public void SaveHeatOfASavedHeatWhoseLinesWereAllRemovedDeletesThem()
        {
            SetUp();
            TestDatabase.Execute("DELETE FROM MPERIOD WHERE PERIODID = 1461");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 1461");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONCLASS WHERE BIZTRANSACTIONCLASSID = 1461");
            TestDatabase.Execute("INSERT INTO MPERIOD (PERIODID, PERIODCODE, FROMDATE, TODATE) VALUES (1461, 'FY26', '2026-04-01', '2027-03-31')");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONCLASS (BIZTRANSACTIONCLASSID, BIZTRANSACTIONCLASSCODE, STOCKPOSTTYPE, ISWIPPOSTING) VALUES (1461, 'HT', 1, 1)");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID, NOGENERATIONTYPE, CURRENCYID) VALUES (1461, 'HT', 'Heat', 1461, 1, 1461, 1, -1)");
            // HeatId 1 names seeded heat 1 and both line arrays are empty; no StoreId is given
            // here.
            string heat = "{\"HeatId\":1,\"HeatNumber\":\"H-1\",\"PeriodId\":1461,\"OUId\":1,\"BizTransactionTypeId\":1461,\"HeatDate\":\"2026-04-01T00:00:00\",\"HeatCalcStartTime\":\"02:30\",\"HeatCalcEndTime\":\"03:35\",\"HeatPourWeight\":900,"
                + "\"HeatDetailArray\":[],\"HeatLaddleArray\":[]}";

            Program.Run("HeatBLL", "SaveHeat", new[] { heat }, TestDatabase.Login());

            Assert.Empty(TestDatabase.Rows("SELECT HEATDETAILID FROM THEATDETAIL"));
            Assert.Equal(new[] { "23" }, TestDatabase.Rows("SELECT HEATLADDLEID FROM THEATLADDLE"));
        }

        [Fact]
        public void DeleteHeatRemovesTheHeatWithItsLinesAndItsStockLedgerRowsOnly()
        {
            SetUp();
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 1461");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONCLASS WHERE BIZTRANSACTIONCLASSID = 1461");
            // Ledger rows of this object type are cleared so that only the two inserted below
            // exist.
            TestDatabase.Execute("DELETE FROM TSTOCKLEDGER WHERE OBJECTTYPEID = -1399999242");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONCLASS (BIZTRANSACTIONCLASSID, BIZTRANSACTIONCLASSCODE, STOCKPOSTTYPE, ISWIPPOSTING) VALUES (1461, 'HT', 1, 1)");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (1461, 'HT', 'Heat', 1461, 1, 1)");
            TestDatabase.Execute("UPDATE THEAT SET BIZTRANSACTIONTYPEID = 1461");
            // OBJECTID ties each ledger row to a heat: 950 to heat 1 and 800 to heat 2.
            TestDatabase.Execute("INSERT INTO TSTOCKLEDGER (OUID, ITEMID, STOCKPOSTTYPE, GOODQUANTITY, OBJECTTYPEID, OBJECTID) VALUES (1, 1451, 1, 950, -1399999242, 1), (1, 1451, 1, 800, -1399999242, 2)");

            bool deleted = (bool)Program.Run("HeatBLL", "DeleteHeat", new[] { "1" }, TestDatabase.Login());

            Assert.True(deleted);
            // Heats 2 and 3 stay, as do ladle 23 and heat 2's ledger row of 800, so the delete
            // reaches heat 1 alone.
            Assert.Equal(new[] { "2", "3" }, TestDatabase.Rows("SELECT HEATID FROM THEAT ORDER BY HEATID"));
            Assert.Empty(TestDatabase.Rows("SELECT HEATDETAILID FROM THEATDETAIL"));
            Assert.Equal(new[] { "23" }, TestDatabase.Rows("SELECT HEATLADDLEID FROM THEATLADDLE"));
            Assert.Equal(new[] { "2 800" }, TestDatabase.Rows("SELECT OBJECTID, GOODQUANTITY FROM TSTOCKLEDGER WHERE OBJECTTYPEID = -1399999242"));
        }

        [Fact]
        public void HeatLaddelPicklistGivesOnlyTheLadlesOfTheHeat()
        {
            SetUp();
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"HeatId\",\"FieldValue\":\"1\",\"OperationType\":\"EqualsTo\"}]}]}";

            string json = (string)Program.Run("HeatBLL", "HeatLaddelPicklist", new[] { criteria }, TestDatabase.Login());

            List<HeatLaddelPicklistDTO> ladles = JsonConvert.DeserializeObject<List<HeatLaddelPicklistDTO>>(json);
            // LaddelId and LaddelSlNo carry HEATLADDLEID and SLNO, so ladles 21 and 22 come back
            // with serials 1 and 2.
            Assert.Equal(new[] { "21 1", "22 2" }, ladles.OrderBy(l => l.LaddelId).Select(l => l.LaddelId + " " + l.LaddelSlNo));
        }
    }
}
