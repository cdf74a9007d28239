using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.Pack;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class PackingBLLTests
    {
        /// <summary>
        /// A packing-production transaction type (one pack a pack row, stock posted to the store),
        /// its item, SKU, lot, store and pack, and no packing yet.
        /// </summary>
        internal static void SetUp()
        {
            TestDatabase.Execute("DELETE FROM TPACKDETAIL");
            TestDatabase.Execute("DELETE FROM TPACKNUMBER");
            TestDatabase.Execute("DELETE FROM TPACKING");
            TestDatabase.Execute("DELETE FROM TSTOCKLEDGER WHERE OBJECTTYPEID = -1399999916");
            TestDatabase.Execute("DELETE FROM MPACK");
            TestDatabase.Execute("DELETE FROM MENTITY WHERE ENTITYID = -1399999916");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 1601");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONCLASS WHERE BIZTRANSACTIONCLASSID = -1399999864");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 1601");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 1601");
            TestDatabase.Execute("DELETE FROM MCOLOR WHERE COLORID = 1601");
            TestDatabase.Execute("DELETE FROM MCOUNT WHERE COUNTID = 1601");
            TestDatabase.Execute("DELETE FROM MSTORE WHERE STOREID IN (1601, 1602)");
            TestDatabase.Execute("DELETE FROM MUOM WHERE UOMID = 1601");
            TestDatabase.Execute("DELETE FROM TLOT WHERE LOTID = 1601");
            TestDatabase.Execute("DELETE FROM MLOTTYPE WHERE LOTTYPEID = 1601");
            TestDatabase.Execute("DELETE FROM MWORKCENTER WHERE WORKCENTERID = 1601");
            TestDatabase.Execute("DELETE FROM MUSER WHERE USERID = 1");
            TestDatabase.Execute("DELETE FROM MUSERRIGHT WHERE USERID = 1 AND WEBSERVICEID = -1399999919");
            TestDatabase.Execute("DELETE FROM MORGANIZATIONUNIT WHERE OUID = 1");
            TestDatabase.Execute("DELETE FROM MPERIOD WHERE PERIODID = 1");
            TestDatabase.Execute("DELETE FROM MAUTONUMBER WHERE KEYNAME IN ('PACKING', 'VNO1601')");
            TestDatabase.Execute("INSERT INTO MAUTONUMBER (KEYNAME, LASTNUMBER) VALUES ('PACKING', 40), ('VNO1601', 6)");
            TestDatabase.Execute("INSERT INTO MENTITY (ENTITYID, ENTITYCODE, ENTITYNAME) VALUES (-1399999916, 'PACKING', 'Packing')");
            TestDatabase.Execute("INSERT INTO MUSER (USERID, USERCODE, USERNAME) VALUES (1, 'admin', 'Admin')");
            TestDatabase.Execute("INSERT INTO MUSERRIGHT (USERID, WEBSERVICEID) VALUES (1, -1399999919)");
            TestDatabase.Execute("INSERT INTO MORGANIZATIONUNIT (OUID, ORGANIZATIONUNITCODE, ORGANIZATIONUNITNAME) VALUES (1, 'OU1', 'Main unit')");
            TestDatabase.Execute("INSERT INTO MPERIOD (PERIODID, PERIODCODE, PERIODNAME, FROMDATE, TODATE) VALUES (1, '2026', '2026', '2026-01-01', '2026-12-31')");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONCLASS (BIZTRANSACTIONCLASSID, BIZTRANSACTIONCLASSCODE, BIZTRANSACTIONCLASSNAME, STOCKPOSTTYPE) VALUES (-1399999864, 'PKPROD', 'Packing production', 1)");
            TestDatabase.Execute("INSERT INTO MLOTTYPE (LOTTYPEID, LOTTYPENAME) VALUES (1601, 'Packing lots')");
            TestDatabase.Execute("INSERT INTO MWORKCENTER (WORKCENTERID, WORKCENTERCODE, WORKCENTERNAME) VALUES (1601, 'PK', 'Packing hall')");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID, NOGENERATIONTYPE, LOTTYPEID, WORKCENTERID, TOPACKSTATUS) "
                + "VALUES (1601, 'PKG', 'Packing', -1399999864, 1, 1, 1, 1601, 1601, 'PACKED')");
            TestDatabase.Execute("INSERT INTO MUOM (UOMID, UOMCODE, UOMNAME) VALUES (1601, 'KG', 'Kilogram')");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME, STOCKUOMID) VALUES (1601, 'YARN', 'Cotton yarn', 1601)");
            TestDatabase.Execute("INSERT INTO MCOLOR (COLORID, COLORCODE, COLORNAME) VALUES (1601, 'RAW', 'Raw white')");
            TestDatabase.Execute("INSERT INTO MCOUNT (COUNTID, COUNTCODE, COUNTNAME) VALUES (1601, '40S', '40s')");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME, ITEMID, COLORID, COUNTID) VALUES (1601, 'YARN-40', 'Yarn 40s', 1601, 1601, 1601)");
            TestDatabase.Execute("INSERT INTO MSTORE (STOREID, STORECODE, STORENAME) VALUES (1601, 'FG', 'Finished goods'), (1602, 'RM', 'Raw material')");
            TestDatabase.Execute("INSERT INTO TLOT (LOTID, LOTNUMBER, ITEMID, SKUID, OUID) VALUES (1601, 'L-1', 1601, 1601, 1)");
            TestDatabase.Execute("INSERT INTO MPACK (PACKID, PACKCODE, PACKNAME) VALUES (1601, 'BOX', 'Box')");
        }

        /// <summary>A packing of the given pack rows (number, net quantity) as a new user sends it.</summary>
        internal static string Packing(params string[] Packs)
        {
            return "{\"PackingId\":0,\"OUId\":1,\"PeriodId\":1,\"BizTransactionTypeId\":1601,\"PackingPackingDate\":\"2026-05-04T00:00:00\",\"PackingReferenceNumber\":\"R-7\","
                + "\"PackingReferenceDate\":\"2026-05-04T00:00:00\",\"StoreId\":1601,\"ToStoreId\":1601,\"PackId\":1601,\"ItemId\":1601,\"SKUId\":1601,\"LotId\":1601,\"PackedById\":1,"
                + "\"PackingNumbersOfPacks\":" + Packs.Length + ",\"PackingTotalGrossWeight\":" + (11 * Packs.Length) + ",\"PackingTotalNetWeight\":" + (10 * Packs.Length) + ",\"PackingNetWeightPerPack\":10,\"PackingRemarks\":\"two boxes\",\"PackNumberArray\":["
                + string.Join(",", Packs.Select(p => "{\"OUId\":1,\"StoreId\":1601,\"ItemId\":1601,\"SKUId\":1601,\"PackId\":1601,\"PackNumberNumber\":\"" + p
                    + "\",\"PackNumberQuantity\":10,\"PackNumberNetQuantity\":10,\"PackNumberGrossWeight\":11,\"PackNumberNetWeight\":10}")) + "]}";
        }

        [Fact]
        public void APackingOfTwoPacksComesBackWholeFromGetPackingAndShowsInThePackWiseStock()
        {
            SetUp();

            string number = (string)Program.Run("PackingBLL", "PackingSave", new[] { Packing("BX-1", "BX-2") }, TestDatabase.Login());

            Assert.Equal("PKG/00007", number);
            Assert.Equal(new[] { "PKG/00007 1601 1601 1 20 2" }, TestDatabase.Rows("SELECT STOCKLEDGERNUMBER, ITEMID, STOREID, STOCKPOSTTYPE, QUANTITY, PACKQUANTITY FROM TSTOCKLEDGER WHERE OBJECTTYPEID = -1399999916 AND OBJECTID = 41"));
            PackingDTO packing = JsonConvert.DeserializeObject<PackingDTO>((string)Program.Run("PackingBLL", "GetPacking", new[] { "41" }, TestDatabase.Login()));
            Assert.Equal("41 PKG/00007 R-7 YARN L-1 BOX 20", packing.PackingId + " " + packing.PackingPackingNumber + " " + packing.PackingReferenceNumber + " " + packing.ItemCode + " " + packing.LotLotNumber + " " + packing.PackCode + " " + packing.PackingTotalNetWeight);
            Assert.Equal(new[] { "BX-1 10 PACKED L-1", "BX-2 10 PACKED L-1" }, packing.PackNumberArray.Select(p => p.PackNumberNumber + " " + p.PackNumberQuantity + " " + p.PackNumberStatus + " " + p.LotLotNumber));
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"StoreId\",\"FieldValue\":\"1601\",\"OperationType\":\"EqualTo\"}]}]}";
            List<PackingReportDTO> stock = JsonConvert.DeserializeObject<List<PackingReportDTO>>((string)Program.Run("PackingBLL", "GetPackWiseStock", new[] { criteria }, TestDatabase.Login()));
            Assert.Equal(new[] { "BX-1 YARN L-1 BOX FG KG", "BX-2 YARN L-1 BOX FG KG" }, stock.OrderBy(s => s.PackNumberNumber).Select(s => s.PackNumberNumber + " " + s.ItemCode + " " + s.LotNumber + " " + s.PackCode + " " + s.StoreCode + " " + s.UOMCode));
        }

        [Fact]
        public void PackingSaveRefusesAPackNumberThatIsAlreadyThere()
        {
            SetUp();
            Program.Run("PackingBLL", "PackingSave", new[] { Packing("BX-1") }, TestDatabase.Login());

            var error = Assert.ThrowsAny<System.Exception>(() => Program.Run("PackingBLL", "PackingSave", new[] { Packing("BX-1") }, TestDatabase.Login()));

            Assert.Contains("Already Found", (error.InnerException ?? error).Message);
            Assert.Equal(new[] { "1" }, TestDatabase.Rows("SELECT COUNT(*) FROM TPACKING"));
        }

        [Fact]
        public void PackingSaveRefusesFifoLotsThatDoNotMakeUpThePack()
        {
            SetUp();
            string packing = Packing("BX-1").Replace("\"PackedById\":1,", "\"PackedById\":1,\"IsPickSlip\":0,")
                .Replace("\"PackNumberNetWeight\":10}", "\"PackNumberNetWeight\":10,\"MMHeadNumber\":\"SO/1\",\"PackDetailArray\":[{\"AutoFifoLotDTOArray\":[{\"LotId\":1601,\"LotQuantity\":4},{\"LotId\":1601,\"LotQuantity\":5}]}]}");

            var error = Assert.ThrowsAny<System.Exception>(() => Program.Run("PackingBLL", "PackingSave", new[] { packing }, TestDatabase.Login()));

            Assert.Contains("Batch and Order Quantity Mismatch for Order Number: SO/1", (error.InnerException ?? error).Message);
            Assert.Equal(new[] { "0" }, TestDatabase.Rows("SELECT COUNT(*) FROM TPACKING"));
        }
    }
}
