/*
 * Exercises the packing business object through Program.Run against a database seeded by three
 * static helpers. SetUp clears the packing tables and builds the masters for one packing type,
 * with counters set so that a new packing gets id 41 and number PKG/00007. Packed adds two saved
 * packings (41 with packs BX-1 and BX-2, 30 with BX-0) with their pack details and stock ledger
 * rows. PackedLots adds the lot rows those packings made. Each test calls SetUp first and Packed
 * only after it, because Packed updates item 1601, which SetUp inserts. Packing builds the JSON
 * for saving a new packing.
 */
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
            // Packing rows go first, then only the ledger rows of this object type, then the
            // fixed-id masters. This lets the inserts below reuse the same ids on every run.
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
            TestDatabase.Execute("DELETE FROM MAUTONUMBER WHERE KEYNAME IN ('PACKING', 'VNO1601', 'STOCKLEDGER')");
            // A counter holds the last number drawn. PACKING at 40 makes the next packing id 41,
            // and VNO1601 at 6 makes the next number of type 1601 PKG/00007, as the save tests
            // expect.
            TestDatabase.Execute("INSERT INTO MAUTONUMBER (KEYNAME, LASTNUMBER) VALUES ('PACKING', 40), ('VNO1601', 6)");
            // The ledger counter starts at the highest ledger id already below 1000000000, so ids
            // drawn by a save come after the rows left in the table.
            TestDatabase.Execute("INSERT INTO MAUTONUMBER (KEYNAME, LASTNUMBER) SELECT 'STOCKLEDGER', GREATEST(MAX(STOCKLEDGERID), 0) FROM TSTOCKLEDGER WHERE STOCKLEDGERID < 1000000000");
            TestDatabase.Execute("INSERT INTO MENTITY (ENTITYID, ENTITYCODE, ENTITYNAME) VALUES (-1399999916, 'PACKING', 'Packing')");
            TestDatabase.Execute("INSERT INTO MUSER (USERID, USERCODE, USERNAME) VALUES (1, 'admin', 'Admin')");
            // GetPackingRefusesAUserWithoutTheRight deletes this right and expects a 'has no
            // right' refusal from GetPacking.
            TestDatabase.Execute("INSERT INTO MUSERRIGHT (USERID, WEBSERVICEID) VALUES (1, -1399999919)");
            TestDatabase.Execute("INSERT INTO MORGANIZATIONUNIT (OUID, ORGANIZATIONUNITCODE, ORGANIZATIONUNITNAME) VALUES (1, 'OU1', 'Main unit')");
            TestDatabase.Execute("INSERT INTO MPERIOD (PERIODID, PERIODCODE, PERIODNAME, FROMDATE, TODATE) VALUES (1, '2026', '2026', '2026-01-01', '2026-12-31')");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONCLASS (BIZTRANSACTIONCLASSID, BIZTRANSACTIONCLASSCODE, BIZTRANSACTIONCLASSNAME, STOCKPOSTTYPE) VALUES (-1399999864, 'PKPROD', 'Packing production', 1)");
            TestDatabase.Execute("INSERT INTO MLOTTYPE (LOTTYPEID, LOTTYPENAME) VALUES (1601, 'Packing lots')");
            TestDatabase.Execute("INSERT INTO MWORKCENTER (WORKCENTERID, WORKCENTERCODE, WORKCENTERNAME) VALUES (1601, 'PK', 'Packing hall')");
            // TOPACKSTATUS 'PACKED' is the status saved packs of this type get, as GetPacking
            // shows for BX-1 and BX-2.
            // MultiplePackingSaveOfOtherClientsPostsThePacksOfAPackingProduction changes
            // NOGENERATIONTYPE from 1 to 0.
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID, NOGENERATIONTYPE, LOTTYPEID, WORKCENTERID, TOPACKSTATUS) "
                + "VALUES (1601, 'PKG', 'Packing', -1399999864, 1, 1, 1, 1601, 1601, 'PACKED')");
            TestDatabase.Execute("INSERT INTO MUOM (UOMID, UOMCODE, UOMNAME) VALUES (1601, 'KG', 'Kilogram')");
            // STOCKUOMID ties the item to unit KG, which the pack-wise stock reports as its UOM
            // code.
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME, STOCKUOMID) VALUES (1601, 'YARN', 'Cotton yarn', 1601)");
            TestDatabase.Execute("INSERT INTO MCOLOR (COLORID, COLORCODE, COLORNAME) VALUES (1601, 'RAW', 'Raw white')");
            TestDatabase.Execute("INSERT INTO MCOUNT (COUNTID, COUNTCODE, COUNTNAME) VALUES (1601, '40S', '40s')");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME, ITEMID, COLORID, COUNTID) VALUES (1601, 'YARN-40', 'Yarn 40s', 1601, 1601, 1601)");
            TestDatabase.Execute("INSERT INTO MSTORE (STOREID, STORECODE, STORENAME) VALUES (1601, 'FG', 'Finished goods'), (1602, 'RM', 'Raw material')");
            // Lot L-1 has the same item, SKU and unit as the packings, and it is the lot
            // GetPacking and the pack-wise stock report for them.
            TestDatabase.Execute("INSERT INTO TLOT (LOTID, LOTNUMBER, ITEMID, SKUID, OUID) VALUES (1601, 'L-1', 1601, 1601, 1)");
            TestDatabase.Execute("INSERT INTO MPACK (PACKID, PACKCODE, PACKNAME) VALUES (1601, 'BOX', 'Box')");
        }

        /// <summary>
        /// Packing 41 (PKG/00007, two packs BX-1 and BX-2 of 10 in lot L-1, store FG) as its save
        /// leaves it, and an older packing 30 of one pack BX-0.
        /// </summary>
        internal static void Packed()
        {
            // SetUp leaves item groups and categories alone, so these are cleared here before
            // being inserted again.
            TestDatabase.Execute("DELETE FROM MITEMGROUP WHERE ITEMGROUPID = 1601");
            TestDatabase.Execute("DELETE FROM MITEMCATEGORY WHERE ITEMCATEGORYID = 1601");
            TestDatabase.Execute("DELETE FROM MUSERRIGHT WHERE USERID = 1 AND WEBSERVICEID = -1399999918");
            // Adds a second right for user 1 next to SetUp's, deleting it first so the insert
            // can't duplicate it.
            TestDatabase.Execute("INSERT INTO MUSERRIGHT (USERID, WEBSERVICEID) VALUES (1, -1399999918)");
            TestDatabase.Execute("DELETE FROM MAUTONUMBER WHERE KEYNAME IN ('PACKNUMBER', 'PACKDETAIL')");
            // Both counters start at 100, above the fixed pack ids 3 to 5 and detail ids 1 to 3
            // inserted here. Rows a test creates on top of these then don't draw a taken id.
            TestDatabase.Execute("INSERT INTO MAUTONUMBER (KEYNAME, LASTNUMBER) VALUES ('PACKNUMBER', 100), ('PACKDETAIL', 100)");
            TestDatabase.Execute("INSERT INTO MITEMGROUP (ITEMGROUPID, ITEMGROUPCODE, ITEMGROUPNAME) VALUES (1601, 'YRN', 'Yarns')");
            TestDatabase.Execute("INSERT INTO MITEMCATEGORY (ITEMCATEGORYID, ITEMCATEGORYCODE, ITEMCATEGORYNAME) VALUES (1601, 'FG', 'Finished')");
            // The group and category reach the packing through its item, which is how
            // GetPackingProduction reports YRN and FG for packing 41.
            TestDatabase.Execute("UPDATE MITEM SET ITEMGROUPID = 1601, CATEGORYID = 1601 WHERE ITEMID = 1601");
            // Packing 41 has PACKTYPE 0 and two packs of 10 (net 20); packing 30 has PACKTYPE 1
            // and one pack. The summary test reports 0 as 'Single Item' and 1 as 'Assorted Item'
            // from exactly these rows.
            TestDatabase.Execute("INSERT INTO TPACKING (PACKINGID, OUID, PERIODID, BIZTRANSACTIONTYPEID, PACKINGNUMBER, PACKINGDATE, REFERENCENUMBER, REFERENCEDATE, STOREID, TOSTOREID, PACKID, PACKTYPE, ITEMID, SKUID, LOTID, "
                + "NUMBEROFPACKS, TOTALGROSSWEIGHT, TOTALNETWEIGHT, NETWEIGHTPERPACK, PACKNUMBERID, MODIFIEDBYID) VALUES "
                + "(41, 1, 1, 1601, 'PKG/00007', '2026-05-04', 'R-7', '2026-05-04', 1601, 1601, 1601, 0, 1601, 1601, 1601, 2, 22, 20, 10, -1, 1), "
                + "(30, 1, 1, 1601, 'PKG/00003', '2026-05-01', 'R-3', '2026-05-01', 1601, 1601, 1601, 1, 1601, 1601, 1601, 1, 11, 10, 10, -1, 1)");
            // Pack ids 4 and 5 are BX-1 and BX-2 of packing 41, and 3 is BX-0 of packing 30. All
            // three are in lot 1601 and store 1601 with status PACKED, which the pack-number, bin
            // and delete tests rely on.
            TestDatabase.Execute("INSERT INTO TPACKNUMBER (PACKNUMBERID, OUID, STOREID, WORKCENTERID, ITEMID, SKUID, LOTID, PACKID, PACKNUMBER, PACKTYPE, QUANTITY, GOODQUANTITY, NETQUANTITY, NETWEIGHT, STATUS, PACKSTATUS) VALUES "
                + "(4, 1, 1601, 1601, 1601, 1601, 1601, 1601, 'BX-1', 0, 10, 10, 10, 10, 'PACKED', 0), (5, 1, 1601, 1601, 1601, 1601, 1601, 1601, 'BX-2', 0, 10, 10, 10, 10, 'PACKED', 0), "
                + "(3, 1, 1601, 1601, 1601, 1601, 1601, 1601, 'BX-0', 0, 10, 10, 10, 10, 'PACKED', 0)");
            // Each detail ties one pack to its packing through OBJECTHEADERID and OBJECTID (41 or
            // 30), under the object type the ledger rows also use. Details 1 and 2 carry packing
            // 41's SLNO 1 and 2.
            TestDatabase.Execute("INSERT INTO TPACKDETAIL (PACKDETAILID, SLNO, PACKNUMBERID, BIZTRANSACTIONTYPEID, OBJECTHEADERTYPEID, OBJECTHEADERID, OBJECTTYPEID, OBJECTID, ITEMID, SKUID, OUID, STOREID, "
                + "QUANTITY, GOODQUANTITY, NETQUANTITY, STOCKPOSTTYPE, STOCKLEDGERDATE, REMARKS) VALUES "
                + "(1, 1, 4, 1601, -1399999916, 41, -1399999916, 41, 1601, 1601, 1, 1601, 10, 10, 10, 0, '2026-05-04', 'first'), "
                + "(2, 2, 5, 1601, -1399999916, 41, -1399999916, 41, 1601, 1601, 1, 1601, 10, 10, 10, 0, '2026-05-04', 'second'), "
                + "(3, 1, 3, 1601, -1399999916, 30, -1399999916, 30, 1601, 1601, 1, 1601, 10, 10, 10, 0, '2026-05-01', 'old')");
            // Each packing gets one ledger row holding the total of its packs (20 for 41, 10 for
            // 30), with post type 1 and the packing number. This is the shape the first test
            // expects a save to write.
            TestDatabase.Execute("INSERT INTO TSTOCKLEDGER (STOCKLEDGERNUMBER, STOCKLEDGERDATE, OUID, BIZTRANSACTIONTYPEID, OBJECTTYPEID, OBJECTID, STOREID, ITEMID, SKUID, STOCKPOSTTYPE, QUANTITY, GOODQUANTITY) VALUES "
                + "('PKG/00007', '2026-05-04', 1, 1601, -1399999916, 41, 1601, 1601, 1601, 1, 20, 20), ('PKG/00003', '2026-05-01', 1, 1601, -1399999916, 30, 1601, 1601, 1601, 1, 10, 10)");
        }

        /// <summary>A packing of the given pack rows (number, net quantity) as a new user sends it.</summary>
        internal static string Packing(params string[] Packs)
        {
            // PackingId 0 makes this a new packing. Counts and weights follow the number of packs,
            // so two packs give 2 packs, gross 22 and net 20, with each pack carrying quantity 10,
            // net 10 and gross 11.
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

            // With SetUp's counters the save returns PKG/00007 and stores the packing as id 41,
            // which the ledger and GetPacking lookups below use.
            string number = (string)Program.Run("PackingBLL", "PackingSave", new[] { Packing("BX-1", "BX-2") }, TestDatabase.Login());

            Assert.Equal("PKG/00007", number);
            // The save posts one ledger row for the packing that sums its two packs: quantity 20
            // and PACKQUANTITY 2.
            Assert.Equal(new[] { "PKG/00007 1601 1601 1 20 2" }, TestDatabase.Rows("SELECT STOCKLEDGERNUMBER, ITEMID, STOREID, STOCKPOSTTYPE, QUANTITY, PACKQUANTITY FROM TSTOCKLEDGER WHERE OBJECTTYPEID = -1399999916 AND OBJECTID = 41"));
            PackingDTO packing = JsonConvert.DeserializeObject<PackingDTO>((string)Program.Run("PackingBLL", "GetPacking", new[] { "41" }, TestDatabase.Login()));
            // The saved JSON carries only ids, so codes such as YARN, L-1 and BOX show that
            // GetPacking joins the item, lot and pack masters.
            Assert.Equal("41 PKG/00007 R-7 YARN L-1 BOX 20", packing.PackingId + " " + packing.PackingPackingNumber + " " + packing.PackingReferenceNumber + " " + packing.ItemCode + " " + packing.LotLotNumber + " " + packing.PackCode + " " + packing.PackingTotalNetWeight);
            // Both packs come back with the type's TOPACKSTATUS, PACKED, and with the header's
            // lot, since the pack JSON sent no lot.
            Assert.Equal(new[] { "BX-1 10 PACKED L-1", "BX-2 10 PACKED L-1" }, packing.PackNumberArray.Select(p => p.PackNumberNumber + " " + p.PackNumberQuantity + " " + p.PackNumberStatus + " " + p.LotLotNumber));
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"StoreId\",\"FieldValue\":\"1601\",\"OperationType\":\"EqualTo\"}]}]}";
            List<PackingReportDTO> stock = JsonConvert.DeserializeObject<List<PackingReportDTO>>((string)Program.Run("PackingBLL", "GetPackWiseStock", new[] { criteria }, TestDatabase.Login()));
            // FG and KG come from store 1601 and from the item's stock unit. Ordering by pack
            // number keeps the comparison independent of the order returned.
            Assert.Equal(new[] { "BX-1 YARN L-1 BOX FG KG", "BX-2 YARN L-1 BOX FG KG" }, stock.OrderBy(s => s.PackNumberNumber).Select(s => s.PackNumberNumber + " " + s.ItemCode + " " + s.LotNumber + " " + s.PackCode + " " + s.StoreCode + " " + s.UOMCode));
        }

        [Fact]
        public void MultiplePackingSaveSavesEachPackingOfTheListInOneGo()
        {
            SetUp();
            Evrenia.FrameworkDAL.DTO.Login.LoginDTO login = TestDatabase.Login();
            // This is the only test that changes the login's client id. The tests named for other
            // clients keep the id TestDatabase.Login gives.
            login.ClientId = -1399999831;
            // Two packings in one JSON array: the first has two packs, the second one.
            string packings = "[" + Packing("BX-1", "BX-2") + "," + Packing("BX-3") + "]";

            string numbers = (string)Program.Run("PackingBLL", "MultiplePackingSave", new[] { packings }, login);

            // The numbers come back comma-joined in list order and are drawn one after another
            // from VNO1601 (6 gives 7, then 8). The ids 41 and 42 come from the PACKING counter.
            Assert.Equal("PKG/00007,PKG/00008", numbers);
            // The join runs from each pack detail to its packing and its pack, which shows that
            // BX-3 went under packing 42 and not 41.
            Assert.Equal(new[] { "41 PKG/00007 BX-1", "41 PKG/00007 BX-2", "42 PKG/00008 BX-3" }, TestDatabase.Rows("SELECT p.PACKINGID, p.PACKINGNUMBER, n.PACKNUMBER FROM TPACKING p, TPACKDETAIL d, TPACKNUMBER n "
                + "WHERE d.OBJECTHEADERID = p.PACKINGID AND d.OBJECTHEADERTYPEID = -1399999916 AND n.PACKNUMBERID = d.PACKNUMBERID ORDER BY n.PACKNUMBER"));
        }

        [Fact]
        public void UpdateActualQuantityStoresThePickedLotQuantitiesAndTheirTotalOnThePackLine()
        {
            SetUp();
            Packed();
            // Three lot details in lot 1601. The lines below pick 1601 and 1602 for pack detail 1
            // and leave 1603 as a control.
            TestDatabase.Execute("DELETE FROM TLOTDETAIL WHERE LOTDETAILID IN (1601, 1602, 1603)");
            TestDatabase.Execute("INSERT INTO TLOTDETAIL (LOTDETAILID, LOTID, QUANTITY, GOODQUANTITY) VALUES (1601, 1601, 5, 5), (1602, 1601, 5, 5), (1603, 1601, 8, 8)");
            string lines = "[{\"PackingId\":41,\"PackDetailId\":1,\"LotDetailId\":1601,\"LotId\":1601,\"Quantity\":6},{\"PackingId\":41,\"PackDetailId\":1,\"LotDetailId\":1602,\"LotId\":1601,\"Quantity\":3.5}]";

            string answer = (string)Program.Run("PackingBLL", "UpdateActualQuantity", new[] { lines }, TestDatabase.Login());

            Assert.Equal("Record updated..", answer);
            // Each picked lot detail takes the line's quantity into QUANTITY and GOODQUANTITY,
            // replacing the 5 it held, while 1603 keeps its 8.
            Assert.Equal(new[] { "1601 6 6", "1602 3.5 3.5", "1603 8 8" }, TestDatabase.Rows("SELECT LOTDETAILID, QUANTITY, GOODQUANTITY FROM TLOTDETAIL WHERE LOTDETAILID IN (1601, 1602, 1603) ORDER BY LOTDETAILID"));
            // Pack detail 1 holds the sum of its two lines, 6 + 3.5 = 9.5, while detail 2 keeps
            // its 10.
            Assert.Equal(new[] { "1 9.5000 9.5000", "2 10.0000 10.0000" }, TestDatabase.Rows("SELECT PACKDETAILID, QUANTITY, GOODQUANTITY FROM TPACKDETAIL WHERE OBJECTHEADERID = 41 ORDER BY PACKDETAILID"));
            // Packing 41, whose detail was updated, gets STATUS 1, and packing 30 keeps 0.
            Assert.Equal(new[] { "30 0", "41 1" }, TestDatabase.Rows("SELECT PACKINGID, STATUS FROM TPACKING ORDER BY PACKINGID"));
        }

        [Fact]
        public void UpdateActualQuantityWritesAFractionalQuantityUnderACommaDecimalCulture()
        {
            SetUp();
            Packed();
            TestDatabase.Execute("DELETE FROM TLOTDETAIL WHERE LOTDETAILID = 1601");
            TestDatabase.Execute("INSERT INTO TLOTDETAIL (LOTDETAILID, LOTID, QUANTITY, GOODQUANTITY) VALUES (1601, 1601, 5, 5)");
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // Under de-DE the decimal separator is a comma, so 3.5 turned into text with the
            // current culture would read 3,5. The checks below require 3.5 to reach both tables.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                Program.Run("PackingBLL", "UpdateActualQuantity", new[] { "[{\"PackingId\":41,\"PackDetailId\":1,\"LotDetailId\":1601,\"LotId\":1601,\"Quantity\":3.5}]" }, TestDatabase.Login());
            }
            finally
            {
                // Restoring the culture in finally keeps a failing call from leaving de-DE on the
                // thread for later tests.
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }

            Assert.Equal(new[] { "3.5 3.5" }, TestDatabase.Rows("SELECT QUANTITY, GOODQUANTITY FROM TLOTDETAIL WHERE LOTDETAILID = 1601"));
            Assert.Equal(new[] { "3.5000 3.5000" }, TestDatabase.Rows("SELECT QUANTITY, GOODQUANTITY FROM TPACKDETAIL WHERE PACKDETAILID = 1"));
        }

        [Fact]
        public void UpdateActualQuantityRefusesAPackLineWithNoPickedLot()
        {
            SetUp();
            Packed();
            // LotDetailId 0 names no picked lot detail.
            string lines = "[{\"PackingId\":41,\"PackDetailId\":1,\"LotDetailId\":0,\"LotId\":1601,\"Quantity\":6}]";

            System.Exception error = Assert.ThrowsAny<System.Exception>(() => Program.Run("PackingBLL", "UpdateActualQuantity", new[] { lines }, TestDatabase.Login()));

            // Program.Run may hand the error back wrapped, so the message is read from the inner
            // exception when there is one.
            Assert.Contains("unknown error found in the data loaded", (error.InnerException ?? error).Message);
            // Detail 1 still holds 10, so the refused call wrote nothing to the pack line.
            Assert.Equal(new[] { "10.0000" }, TestDatabase.Rows("SELECT QUANTITY FROM TPACKDETAIL WHERE PACKDETAILID = 1"));
        }

        [Fact]
        public void PicklistDocumentItemGivesTheLinesOfTheDocumentStillToPack()
        {
            SetUp();
            Packed();
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTID IN (1611, 1612)");
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, SLNO, ITEMID, SKUID, GOODQUANTITY) VALUES (16111, 1611, 1, 1601, 1601, 30), (16112, 1611, 2, 1601, 1601, 10), (16121, 1612, 1, 1601, 1601, 50)");
            TestDatabase.Execute("UPDATE TPACKDETAIL SET DOCUMENTDETAILID = 16111 WHERE PACKDETAILID IN (1, 2)");
            TestDatabase.Execute("UPDATE TPACKDETAIL SET DOCUMENTDETAILID = 16112, QUANTITY = 10 WHERE PACKDETAILID = 3");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"DocumentId\",\"FieldValue\":\"1611\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("PackingBLL", "PicklistDocumentItem", new[] { criteria }, TestDatabase.Login());

            List<PackTempPicklistDTO> lines = JsonConvert.DeserializeObject<List<PackTempPicklistDTO>>(json);
            // Only 16111 is listed, with 10 pending, because a line with nothing left to pack is
            // not returned.
            Assert.Equal(new[] { "16111 YARN YARN-40 10" }, lines.Select(l => l.DocumentDetailId + " " + l.ItemCode + " " + l.SKUCode + " " + (int)l.PendingQuantity));
        }

        [Fact]
        public void PicklistDocumentItemCountsAReversedPackBackIntoWhatIsStillToPack()
        {
            SetUp();
            Packed();
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTID IN (1611, 1612)");
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, SLNO, ITEMID, SKUID, GOODQUANTITY) VALUES (16112, 1611, 2, 1601, 1601, 10)");
            TestDatabase.Execute("UPDATE TPACKDETAIL SET DOCUMENTDETAILID = 16112, QUANTITY = 10, STOCKPOSTTYPE = 0 WHERE PACKDETAILID = 3");
            TestDatabase.Execute("UPDATE TPACKDETAIL SET DOCUMENTDETAILID = 16112, QUANTITY = 4, STOCKPOSTTYPE = 1 WHERE PACKDETAILID = 2");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"DocumentId\",\"FieldValue\":\"1611\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("PackingBLL", "PicklistDocumentItem", new[] { criteria }, TestDatabase.Login());

            List<PackTempPicklistDTO> lines = JsonConvert.DeserializeObject<List<PackTempPicklistDTO>>(json);
            Assert.Equal(new[] { "16112 4" }, lines.Select(l => l.DocumentDetailId + " " + (int)l.PendingQuantity));
        }

        [Fact]
        public void MultiplePackingSaveOfOtherClientsPacksTheGivenPacksIntoNumberedCartons()
        {
            SetUp();
            Packed();
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 1602");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONCLASS WHERE BIZTRANSACTIONCLASSID = -1399999865");
            // PACKING is reset to 50 and VNO1602 starts at 1, so the carton packing is numbered
            // CTN/00002.
            TestDatabase.Execute("DELETE FROM MAUTONUMBER WHERE KEYNAME IN ('VNO1602', 'PACKING')");
            TestDatabase.Execute("INSERT INTO MAUTONUMBER (KEYNAME, LASTNUMBER) VALUES ('VNO1602', 1), ('PACKING', 50)");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONCLASS (BIZTRANSACTIONCLASSID, BIZTRANSACTIONCLASSCODE, BIZTRANSACTIONCLASSNAME, STOCKPOSTTYPE) VALUES (-1399999865, 'PK', 'Packing', 1)");
            // Type 1602 has TOPACKSTATUS 'CARTONED', which the carton pack receives below.
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID, NOGENERATIONTYPE, LOTTYPEID, WORKCENTERID, TOPACKSTATUS) "
                + "VALUES (1602, 'CTN', 'Cartons', -1399999865, 1, 1, 0, 1601, 1601, 'CARTONED')");
            // One carton 'C' of 20, made of the existing packs 4 (BX-1) and 5 (BX-2) at 10 each,
            // with an empty PackingPackNumberNumber.
            string packing = "{\"PackingId\":0,\"OUId\":1,\"PeriodId\":1,\"BizTransactionTypeId\":1602,\"PackingPackingDate\":\"2026-05-05T00:00:00\",\"PackingReferenceNumber\":\"R-8\",\"PackingReferenceDate\":\"2026-05-05T00:00:00\","
                + "\"StoreId\":1601,\"ToStoreId\":1601,\"PackId\":1601,\"ItemId\":1601,\"SKUId\":1601,\"LotId\":1601,\"PackingPackNumberNumber\":\"\",\"PackingTotalNetWeight\":20,\"PackNumberArray\":["
                + "{\"OUId\":1,\"StoreId\":1601,\"ItemId\":1601,\"SKUId\":1601,\"PackNumberNumber\":\"C\",\"PackNumberQuantity\":20,\"PackNumberNetQuantity\":20,\"PackDetailArray\":["
                + "{\"LotId\":1601,\"LotNumber\":\"L-1\",\"PackDetailPackNumberId\":4,\"PackNumberNumber\":\"BX-1\",\"PackDetailQuantity\":10},{\"LotId\":1601,\"LotNumber\":\"L-1\",\"PackDetailPackNumberId\":5,\"PackNumberNumber\":\"BX-2\",\"PackDetailQuantity\":10}]}]}";

            string numbers = (string)Program.Run("PackingBLL", "MultiplePackingSave", new[] { "[" + packing + "]" }, TestDatabase.Login());

            Assert.Equal("CTN/00002", numbers);
            Assert.Equal(new[] { "CTN/00002 1 CTN/00002/1" }, TestDatabase.Rows("SELECT PACKINGNUMBER, STATUS, PACKNUMBER FROM TPACKING WHERE BIZTRANSACTIONTYPEID = 1602"));
            // The carton is numbered as the packing number plus '/1' in place of the 'C' sent. It
            // takes the type's status, PACKSTATUS 1, quantity 10 + 10 = 20 and the lot of its
            // packs.
            Assert.Equal(new[] { "CTN/00002/1 CARTONED 1 20 1601" }, TestDatabase.Rows("SELECT PACKNUMBER, STATUS, PACKSTATUS, QUANTITY, LOTID FROM TPACKNUMBER WHERE PACKNUMBER LIKE 'CTN%'"));
            // The carton gets one detail of 20 with post type 0, and its remark lists each pack's
            // quantity with its lot.
            Assert.Equal(new[] { "CTN/00002/1 20.0000 0 Pcs Length (LotNo): 10(L-1),10(L-1)" }, TestDatabase.Rows("SELECT n.PACKNUMBER, d.QUANTITY, d.STOCKPOSTTYPE, d.REMARKS FROM TPACKDETAIL d, TPACKNUMBER n WHERE d.PACKNUMBERID = n.PACKNUMBERID AND d.BIZTRANSACTIONTYPEID = 1602"));
        }

        [Fact]
        public void MultiplePackingSaveOfOtherClientsPostsThePacksOfAPackingProduction()
        {
            SetUp();
            // With NOGENERATIONTYPE 0, type 1601 has the same setting as the carton test's type
            // 1602.
            TestDatabase.Execute("UPDATE MBIZTRANSACTIONTYPE SET NOGENERATIONTYPE = 0 WHERE BIZTRANSACTIONTYPEID = 1601");

            string numbers = (string)Program.Run("PackingBLL", "MultiplePackingSave", new[] { "[" + Packing("BX-1", "BX-2") + "]" }, TestDatabase.Login());

            Assert.Equal("PKG/00007", numbers);
            // Each pack gets a detail of its own 10, and a single ledger row posts their total of
            // 20 under the packing number.
            Assert.Equal(new[] { "BX-1 10.0000", "BX-2 10.0000" }, TestDatabase.Rows("SELECT n.PACKNUMBER, d.QUANTITY FROM TPACKDETAIL d, TPACKNUMBER n WHERE d.PACKNUMBERID = n.PACKNUMBERID AND d.BIZTRANSACTIONTYPEID = 1601 ORDER BY 1"));
            Assert.Equal(new[] { "PKG/00007 1 20" }, TestDatabase.Rows("SELECT STOCKLEDGERNUMBER, STOCKPOSTTYPE, QUANTITY FROM TSTOCKLEDGER WHERE OBJECTTYPEID = -1399999916"));
        }

        [Fact]
        public void GetPackingRefusesAUserWithoutTheRight()
        {
            SetUp();
            Packed();
            TestDatabase.Execute("DELETE FROM MUSERRIGHT WHERE USERID = 1 AND WEBSERVICEID = -1399999919");

            System.Exception error = Assert.ThrowsAny<System.Exception>(() => Program.Run("PackingBLL", "GetPacking", new[] { "41" }, TestDatabase.Login()));

            Assert.Contains("has no right", (error.InnerException ?? error).Message);
        }

        [Fact]
        public void PackingDeleteRefusesAPackingDatedFurtherBackThanTheTypeAllows()
        {
            SetUp();
            Packed();
            // With BACKDATEDAYS 1, packing 41's fixed date lies further back than the type allows,
            // so the delete is refused.
            TestDatabase.Execute("UPDATE MBIZTRANSACTIONTYPE SET BACKDATEDAYS = 1 WHERE BIZTRANSACTIONTYPEID = 1601");

            System.Exception error = Assert.ThrowsAny<System.Exception>(() => Program.Run("PackingBLL", "PackingDelete", new[] { "41" }, TestDatabase.Login()));

            Assert.Contains("days back", (error.InnerException ?? error).Message);
            // Both packings are still there, so the refusal left nothing half deleted.
            Assert.Equal(new[] { "30", "41" }, TestDatabase.Rows("SELECT PACKINGID FROM TPACKING ORDER BY PACKINGID"));
        }

        [Fact]
        public void BinConfirmationPutsEachGivenPackInItsBin()
        {
            SetUp();
            Packed();
            // Bins are removed by id and by number, so each number below resolves to the one bin
            // inserted here.
            TestDatabase.Execute("DELETE FROM MBIN WHERE BINID IN (1601, 1602) OR BINNUMBER IN ('PK-B1', 'PK-B2')");
            TestDatabase.Execute("INSERT INTO MBIN (BINID, BINNUMBER) VALUES (1601, 'PK-B1'), (1602, 'PK-B2')");
            string bins = "[{\"PackNumber\":\"BX-1\",\"BinNumber\":\"PK-B2\"},{\"PackNumber\":\"BX-0\",\"BinNumber\":\"PK-B1\"}]";

            string answer = (string)Program.Run("PackingBLL", "BinConfirmation", new[] { "0", bins }, TestDatabase.Login());

            Assert.Equal("Records updated..", answer);
            // BX-1 lands in bin 1602 and BX-0, from the other packing, in 1601. BX-2 wasn't listed
            // and keeps -1.
            Assert.Equal(new[] { "BX-0 1601", "BX-1 1602", "BX-2 -1" }, TestDatabase.Rows("SELECT PACKNUMBER, BINID FROM TPACKNUMBER ORDER BY PACKNUMBER"));
        }

        [Fact]
        public void PackingSaveRefusesAPackNumberThatIsAlreadyThereAndLeavesItsDocumentNumberToTheNext()
        {
            SetUp();
            // The first save draws PKG/00007 and creates pack BX-1.
            Program.Run("PackingBLL", "PackingSave", new[] { Packing("BX-1") }, TestDatabase.Login());

            var error = Assert.ThrowsAny<System.Exception>(() => Program.Run("PackingBLL", "PackingSave", new[] { Packing("BX-1") }, TestDatabase.Login()));

            // A second packing with the same pack number BX-1 is refused.
            Assert.Contains("Already Found", (error.InnerException ?? error).Message);
            Assert.Equal(new[] { "1" }, TestDatabase.Rows("SELECT COUNT(*) FROM TPACKING"));
            // VNO1601 stays at 7, so the refused save kept no number and the next save gets
            // PKG/00008.
            Assert.Equal(new[] { "7" }, TestDatabase.Rows("SELECT LASTNUMBER FROM MAUTONUMBER WHERE KEYNAME = 'VNO1601'"));
            Assert.Equal("PKG/00008", (string)Program.Run("PackingBLL", "PackingSave", new[] { Packing("BX-2") }, TestDatabase.Login()));
        }

        [Fact]
        public void PackingSaveRefusesFifoLotsThatDoNotMakeUpThePack()
        {
            SetUp();
            // Marks IsPickSlip 0 and attaches order SO/1 with FIFO lots of 4 and 5. Those make 9
            // against the pack's 10.
            string packing = Packing("BX-1").Replace("\"PackedById\":1,", "\"PackedById\":1,\"IsPickSlip\":0,")
                .Replace("\"PackNumberNetWeight\":10}", "\"PackNumberNetWeight\":10,\"MMHeadNumber\":\"SO/1\",\"PackDetailArray\":[{\"AutoFifoLotDTOArray\":[{\"LotId\":1601,\"LotQuantity\":4},{\"LotId\":1601,\"LotQuantity\":5}]}]}");

            var error = Assert.ThrowsAny<System.Exception>(() => Program.Run("PackingBLL", "PackingSave", new[] { packing }, TestDatabase.Login()));

            Assert.Contains("Batch and Order Quantity Mismatch for Order Number: SO/1", (error.InnerException ?? error).Message);
            // Nothing is saved when the lots don't make up the pack.
            Assert.Equal(new[] { "0" }, TestDatabase.Rows("SELECT COUNT(*) FROM TPACKING"));
        }
        [Fact]
        public void PackingDeleteRemovesThePackingWithItsPacksAndStockAndLeavesTheOthers()
        {
            SetUp();
            Packed();

            bool deleted = (bool)Program.Run("PackingBLL", "PackingDelete", new[] { "41" }, TestDatabase.Login());

            Assert.True(deleted);
            // Packing 30 survives with its pack BX-0, detail 3 and ledger row PKG/00003, while
            // everything of packing 41 is gone.
            Assert.Equal(new[] { "30" }, TestDatabase.Rows("SELECT PACKINGID FROM TPACKING"));
            Assert.Equal(new[] { "BX-0" }, TestDatabase.Rows("SELECT PACKNUMBER FROM TPACKNUMBER"));
            Assert.Equal(new[] { "3" }, TestDatabase.Rows("SELECT PACKDETAILID FROM TPACKDETAIL"));
            Assert.Equal(new[] { "PKG/00003" }, TestDatabase.Rows("SELECT STOCKLEDGERNUMBER FROM TSTOCKLEDGER WHERE OBJECTTYPEID = -1399999916"));
        }

        [Fact]
        public void DeletePackingFromPickSlipRemovesThePackingAndThePacksNamedAfterIt()
        {
            SetUp();
            Packed();
            // Renames packs 4 and 5 to PKG/00007/4 and PKG/00007/5, the packing number followed by
            // a slash and the pack id. These are the packs named after the packing.
            TestDatabase.Execute("UPDATE TPACKNUMBER SET PACKNUMBER = 'PKG/00007/' || PACKNUMBERID WHERE PACKNUMBERID IN (4, 5)");

            string answer = (string)Program.Run("PackingBLL", "DeletePackingFromPickSlip", new[] { "41" }, TestDatabase.Login());

            Assert.Equal("Record deleted successfully..", answer);
            Assert.Equal(new[] { "30" }, TestDatabase.Rows("SELECT PACKINGID FROM TPACKING"));
            Assert.Equal(new[] { "BX-0" }, TestDatabase.Rows("SELECT PACKNUMBER FROM TPACKNUMBER"));
            Assert.Equal(new[] { "3" }, TestDatabase.Rows("SELECT PACKDETAILID FROM TPACKDETAIL"));
            Assert.Equal(new[] { "PKG/00003" }, TestDatabase.Rows("SELECT STOCKLEDGERNUMBER FROM TSTOCKLEDGER WHERE OBJECTTYPEID = -1399999916"));
        }

        [Fact]
        public void DeletePackingFromPickSlipLeavesThePacksOfAnotherPackingWhoseNumberContainsIt()
        {
            SetUp();
            Packed();
            // Packing 41 becomes PK/1 and packing 30 PK/10. PK/10/1 begins with the text 'PK/1',
            // so this checks that it isn't taken for a pack of PK/1.
            TestDatabase.Execute("UPDATE TPACKING SET PACKINGNUMBER = CASE PACKINGID WHEN 41 THEN 'PK/1' ELSE 'PK/10' END");
            TestDatabase.Execute("UPDATE TPACKNUMBER SET PACKNUMBER = CASE PACKNUMBERID WHEN 4 THEN 'PK/1/1' WHEN 5 THEN 'PK/1/2' ELSE 'PK/10/1' END");

            Assert.Equal("Record deleted successfully..", (string)Program.Run("PackingBLL", "DeletePackingFromPickSlip", new[] { "41" }, TestDatabase.Login()));

            // Only packing 30's pack PK/10/1 remains.
            Assert.Equal(new[] { "PK/10/1" }, TestDatabase.Rows("SELECT PACKNUMBER FROM TPACKNUMBER"));
        }

        /// <summary>Lot L-41 that packing 41 made (its receipt on pack BX-1), and packing 30's receipt in lot L-1.</summary>
        internal static void PackedLots()
        {
            // Clears the lot details of type 1601 and lot 1602 first so the fixed rows can be
            // inserted again.
            TestDatabase.Execute("DELETE FROM TLOTDETAIL WHERE BIZTRANSACTIONTYPEID = 1601");
            TestDatabase.Execute("DELETE FROM TLOT WHERE LOTID = 1602");
            TestDatabase.Execute("INSERT INTO TLOT (LOTID, LOTNUMBER, ITEMID, SKUID, OUID) VALUES (1602, 'L-41', 1601, 1601, 1)");
            // Packing 41's detail points at pack 4 and lot 1602 (L-41), and packing 30's at pack 3
            // and lot 1601.
            TestDatabase.Execute("INSERT INTO TLOTDETAIL (BIZTRANSACTIONTYPEID, OBJECTHEADERTYPEID, OBJECTHEADERID, OBJECTTYPEID, OBJECTID, LOTID, QUANTITY, GOODQUANTITY, STOCKPOSTTYPE) VALUES "
                + "(1601, -1399999916, 41, -1899996087, 4, 1602, 10, 10, 0), (1601, -1399999916, 30, -1899996087, 3, 1601, 10, 10, 0)");
        }

        [Fact]
        public void PackingDeleteRemovesTheLotThePackingMadeWithItsDetails()
        {
            SetUp();
            Packed();
            PackedLots();

            Assert.True((bool)Program.Run("PackingBLL", "PackingDelete", new[] { "41" }, TestDatabase.Login()));

            // Lot 1602 and its detail go with packing 41, while lot 1601, which SetUp made, and
            // packing 30's detail stay.
            Assert.Equal(new[] { "1601" }, TestDatabase.Rows("SELECT LOTID FROM TLOT WHERE LOTID IN (1601, 1602)"));
            Assert.Equal(new[] { "30 1601" }, TestDatabase.Rows("SELECT OBJECTHEADERID, LOTID FROM TLOTDETAIL WHERE BIZTRANSACTIONTYPEID = 1601"));
        }

        [Fact]
        public void DeletePackingFromPickSlipRemovesTheLotThePackingMadeWithItsDetails()
        {
            SetUp();
            Packed();
            PackedLots();

            Assert.Equal("Record deleted successfully..", (string)Program.Run("PackingBLL", "DeletePackingFromPickSlip", new[] { "41" }, TestDatabase.Login()));

            Assert.Equal(new[] { "1601" }, TestDatabase.Rows("SELECT LOTID FROM TLOT WHERE LOTID IN (1601, 1602)"));
            Assert.Equal(new[] { "30 1601" }, TestDatabase.Rows("SELECT OBJECTHEADERID, LOTID FROM TLOTDETAIL WHERE BIZTRANSACTIONTYPEID = 1601"));
        }

        [Fact]
        public void GetMaxPackNumberAttributesGivesTheNextNumberAfterTheLastPackOfTheLatestPacking()
        {
            SetUp();
            Packed();

            string json = (string)Program.Run("PackingBLL", "GetMaxPackNumberAttributes", new[] { "1601", "1601", "1601", "1601", "1601" }, TestDatabase.Login());

            PackNumberAttributeDTO next = JsonConvert.DeserializeObject<PackNumberAttributeDTO>(json);
            // The latest packing is 41, whose last pack is BX-2, so the prefix is 'BX-' and LastNo
            // 3 is the number after 2.
            Assert.Equal("BX- 3 4", next.Prefix + " " + next.LastNo + " " + next.Length);
        }

        [Fact]
        public void GetMaxPackNumberAndLastNoGivesTheNextNumberAfterTheHighestPackOfTheLot()
        {
            SetUp();
            Packed();

            string json = (string)Program.Run("PackingBLL", "GetMaxPackNumberAndLastNo", new[] { "1601", "1601", "1601", "1601" }, TestDatabase.Login());

            PackNumberAttributeDTO next = JsonConvert.DeserializeObject<PackNumberAttributeDTO>(json);
            // BX-2 is the highest of BX-0, BX-1 and BX-2 in lot 1601, which gives the same prefix
            // and 3.
            Assert.Equal("BX- 3 4", next.Prefix + " " + next.LastNo + " " + next.Length);
        }

        [Fact]
        public void UpdateGivenPackNumberStatusTakesThePackOutOfThePacking()
        {
            SetUp();
            Packed();
            // FROMPACKSTATUS 'LOOSE' is the status BX-2 is given when taken out of the packing
            // below.
            TestDatabase.Execute("UPDATE MBIZTRANSACTIONTYPE SET FROMPACKSTATUS = 'LOOSE' WHERE BIZTRANSACTIONTYPEID = 1601");

            // The arguments are packing 41 and pack id 5, which is BX-2.
            string answer = (string)Program.Run("PackingBLL", "UpdateGivenPackNumberStatus", new[] { "41", "5" }, TestDatabase.Login());

            Assert.Equal("Record Updated/Deleted susccessfully..", answer);
            Assert.Equal(new[] { "BX-0 PACKED", "BX-1 PACKED", "BX-2 LOOSE" }, TestDatabase.Rows("SELECT PACKNUMBER, STATUS FROM TPACKNUMBER ORDER BY PACKNUMBER"));
            // Detail 2, the one tying BX-2 to packing 41, is deleted, while details 1 and 3 stay.
            Assert.Equal(new[] { "1", "3" }, TestDatabase.Rows("SELECT PACKDETAILID FROM TPACKDETAIL ORDER BY PACKDETAILID"));
        }

        [Fact]
        public void GetPackingProductionGivesThePackingsWithTheirPackRange()
        {
            SetUp();
            Packed();
            // Reference R-7 selects packing 41 only, since packing 30 has R-3.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ReferenceNumber\",\"FieldValue\":\"R-7\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("PackingBLL", "GetPackingProduction", new[] { "0", "10", criteria }, TestDatabase.Login());

            List<PackingProductionDTO> rows = JsonConvert.DeserializeObject<List<PackingProductionDTO>>(json);
            // GoodQuantity 20 is BX-1's 10 plus BX-2's 10, and the min and max pack numbers span
            // the packing's two packs.
            Assert.Equal(new[] { "PKG/00007 YARN YRN FG L-1 20 BX-1 BX-2" }, rows.Select(r => r.PackingNumber + " " + r.ItemCode + " " + r.ItemGroupCode + " " + r.ItemCategoryCode + " " + r.LotNumber + " " + r.GoodQuantity + " " + r.MINPackNumber + " " + r.MAXPackNumber));
        }

        [Fact]
        public void GetPackingProductionSummaryTotalsThePacksByItemAndPackType()
        {
            SetUp();
            Packed();
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ItemId\",\"FieldValue\":\"1601\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("PackingBLL", "GetPackingProductionSummary", new[] { "0", "10", criteria }, TestDatabase.Login());

            List<PackingProductionSummaryDTO> rows = JsonConvert.DeserializeObject<List<PackingProductionSummaryDTO>>(json);
            // Rows are totalled by item and pack type. Packing 41's type 0 shows as 'Single Item'
            // with 2 packs and net 20, and packing 30's type 1 as 'Assorted Item' with 1 and 10.
            // Ordering by PackType fixes the comparison order.
            Assert.Equal(new[] { "YARN YRN Assorted Item 1 10", "YARN YRN Single Item 2 20" }, rows.OrderBy(r => r.PackType).Select(r => r.ItemCode + " " + r.ItemGroupCode + " " + r.PackType + " " + (int)r.NumberOfPacks + " " + (int)r.NetWeight));
        }
    }
}
