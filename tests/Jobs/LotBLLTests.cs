/*
 * Tests the lot job class through Program.Run: saving and deleting lots, pick lists built from
 * criteria JSON, lot-number splitting, ledger-line saves and lot add-on values. The constructor
 * empties TLOT and seeds items 1131 and 1132 and SKU 1133 before each fact. Dispose removes the
 * lots and detail lines again, because their low ids would clash with lots saved by other test
 * classes. Several tests delete their own detail or info rows before asserting, so the cleanup
 * happens even when an assert fails. A service exception reaches the test wrapped in a
 * TargetInvocationException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.Lot;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class LotBLLTests : IDisposable
    {
        /// <summary>
        /// Item and SKU rows are deleted by id before they are inserted, so a rerun does not hit
        /// rows left by an earlier run.
        /// </summary>
        public LotBLLTests()
        {
            TestDatabase.Execute("DELETE FROM TLOT");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID IN (1131, 1132)");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 1133");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (1131, 'YARN', 'Yarn'), (1132, 'DYE', 'Dye')");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME) VALUES (1133, 'STD', 'Standard')");
        }

        /// <summary>The lots of these tests take low ids that a lot save of another class numbers too.</summary>
        public void Dispose()
        {
            // These are the detail lines that the opening-stock test inserts. They are removed
            // before TLOT is emptied.
            TestDatabase.Execute("DELETE FROM TLOTDETAIL WHERE LOTDETAILID IN (1157, 1158, 1159)");
            TestDatabase.Execute("DELETE FROM TLOT");
        }

        [Fact]
        public void LotSaveStoresANewLotUnderTheNextNumber()
        {
            // LotId 0 goes with a new lot, and -1 fills the process and lot type that are not
            // used.
            string lot = "{\"LotId\":0,\"LotLotNumber\":\"LT0042A\",\"ItemId\":1131,\"SKUId\":1133,\"LotLotDate\":\"2026-05-04T00:00:00\",\"LotRemarks\":\"First dyeing\",\"ProcessId\":-1,\"LotTypeId\":-1,\"LotMRPRate\":12.5}";

            int id = (int)Program.Run("LotBLL", "LotSave", new[] { lot }, TestDatabase.Login());

            // The query has no WHERE: the constructor emptied TLOT, so the saved lot is the only
            // row. Its MRP rate 12.5 and creator 1 come back as stored.
            Assert.Equal(new[] { id + " LT0042A 1131 1133 First dyeing 12.5 1" }, TestDatabase.Rows("SELECT LOTID, LOTNUMBER, ITEMID, SKUID, REMARKS, MRPRATE, CREATEDBYID FROM TLOT"));
        }

        [Fact]
        public void GetSelectListLotGivesOnlyTheMatchingLots()
        {
            TestDatabase.Execute("INSERT INTO TLOT (LOTID, LOTNUMBER, ITEMID, LOTDATE) VALUES (1, 'LT-1', 1131, '2026-05-01'), (2, 'LT-2', 1131, '2026-05-02'), (3, 'XX-3', 1132, '2026-05-03')");
            // A Like on LotNumber with "LT" matches LT-1 and LT-2 but not XX-3.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"LotNumber\",\"FieldValue\":\"LT\",\"OperationType\":\"Like\"}]}]}";

            string json = (string)Program.Run("LotBLL", "GetSelectListLot", new[] { "0", "10", criteria }, TestDatabase.Login());

            List<LotPicklistDTO> lots = JsonConvert.DeserializeObject<List<LotPicklistDTO>>(json);
            // The test sorts by Id before comparing, so the order the service returns is not part
            // of what is checked.
            Assert.Equal(new[] { "1 LT-1 2026-05-01", "2 LT-2 2026-05-02" }, lots.OrderBy(l => l.Id).Select(l => l.Id + " " + l.LotNumber + " " + l.LotDate.ToString("yyyy-MM-dd")));
        }

        [Fact]
        public void DeleteRemovesThatLotOnly()
        {
            TestDatabase.Execute("INSERT INTO TLOT (LOTID, LOTNUMBER) VALUES (1, 'LT-1'), (2, 'LT-2')");

            // Delete returns true, and only lot 2 remains.
            bool deleted = (bool)Program.Run("LotBLL", "Delete", new[] { "1" }, TestDatabase.Login());

            Assert.True(deleted);
            Assert.Equal(new[] { "2" }, TestDatabase.Rows("SELECT LOTID FROM TLOT"));
        }

        [Fact]
        public void GetMaxLotNumberAttributesSplitsTheHighestLotNumberOfTheItemInTheUnit()
        {
            // For item 1131 and SKU 1133 in unit 1, the lot numbers are LT0041A and LT0042A.
            // LT0099A is in unit 2 and LT0077A belongs to item 1132, so both are left out. LT0042A
            // splits into prefix LT, number 42, suffix A and length 7. The expected LastNo of 43
            // is one past the highest number.
            TestDatabase.Execute("INSERT INTO TLOT (LOTID, LOTNUMBER, ITEMID, SKUID, OUID) VALUES (1, 'LT0041A', 1131, 1133, 1), (2, 'LT0042A', 1131, 1133, 1), (3, 'LT0099A', 1131, 1133, 2), (4, 'LT0077A', 1132, 1133, 1)");

            string json = (string)Program.Run("LotBLL", "GetMaxLotNumberAttributes", new[] { "1131", "1133" }, TestDatabase.Login());

            LotNumberAttributeDTO attributes = JsonConvert.DeserializeObject<LotNumberAttributeDTO>(json);
            Assert.Equal("LT 43 A 7", attributes.Prefix + " " + attributes.LastNo + " " + attributes.Suffix + " " + attributes.Length);
        }

        [Fact]
        public void LotDetailSaveStoresTheLedgerLinesOfTheLotAndReplacesTheDocumentsEarlierOnes()
        {
            TestDatabase.Execute("DELETE FROM TLOTDETAIL WHERE LOTID = 1134");
            TestDatabase.Execute("INSERT INTO TLOT (LOTID, LOTNUMBER, ITEMID) VALUES (1134, 'LT-9', 1131)");
            // A line already stored for header 71 with quantity 99. After the save it must be
            // gone, leaving only the new line.
            TestDatabase.Execute("INSERT INTO TLOTDETAIL (LOTDETAILID, BIZTRANSACTIONTYPEID, OBJECTHEADERTYPEID, OBJECTHEADERID, OBJECTTYPEID, LOTID, QUANTITY) VALUES (1135, 11, -1899997952, 71, -1899997854, 1134, 99)");
            string lines = "[{\"BizTransactionTypeId\":11,\"ObjectHeaderTypeId\":-1899997952,\"LotDetailObjectHeaderId\":71,\"ObjectTypeId\":-1899997854,\"LotDetailObjectId\":711,\"LotDetailSlNo\":1,\"LotId\":1134,"
                + "\"LotDetailQuantity\":40,\"LotDetailGoodQuantity\":40,\"OUId\":1,\"StoreId\":1,\"PackId\":-1,\"PartyBranchId\":-1,\"UsedInLotId\":-1,\"ReasonId\":-1,\"BinId\":-1,\"IsPlannedQuantityToBeZeroInLotDetail\":1,"
                + "\"LotDetailStockLedgerDate\":\"2026-05-04T00:00:00\",\"LotDetailReferenceDate\":\"2026-05-04T00:00:00\"}]";

            bool saved = (bool)Program.Run("LotBLL", "LotDetailSave", new[] { lines, "1" }, TestDatabase.Login());

            Assert.True(saved);
            // Only object 711 remains, with quantity, good quantity and planned quantity all at
            // 40, so the earlier 99 line of the same document header was replaced.
            Assert.Equal(new[] { "711 40 40 40" }, TestDatabase.Rows("SELECT OBJECTID, QUANTITY, GOODQUANTITY, PLANNEDQUANTITY FROM TLOTDETAIL WHERE LOTID = 1134"));
        }

        [Fact]
        public void LotDetailSaveStoresTheLotInfoOfTheLinesThatCarryIt()
        {
            TestDatabase.Execute("DELETE FROM TLOTINFO");
            TestDatabase.Execute("DELETE FROM TLOTDETAIL WHERE LOTID IN (1134, 1136)");
            TestDatabase.Execute("INSERT INTO TLOT (LOTID, LOTNUMBER, ITEMID) VALUES (1134, 'LT-9', 1131), (1136, 'LT-8', 1131)");
            // An open JSON object. Each array element below closes it with its own LotId and,
            // where wanted, the lot info fields.
            string line = "{\"BizTransactionTypeId\":11,\"ObjectHeaderTypeId\":-1899997952,\"LotDetailObjectHeaderId\":71,\"ObjectTypeId\":-1899997854,\"LotDetailObjectId\":711,\"LotDetailSlNo\":1,"
                + "\"LotDetailQuantity\":40,\"OUId\":1,\"StoreId\":1,\"PackId\":-1,\"PartyBranchId\":-1,\"UsedInLotId\":-1,\"ReasonId\":-1,\"BinId\":-1,"
                + "\"LotDetailStockLedgerDate\":\"2026-05-04T00:00:00\",\"LotDetailReferenceDate\":\"2026-05-04T00:00:00\",";
            // The first line carries KRM, product code and DG set number for lot 1134. The second
            // line carries only lot 1136, which must not get a TLOTINFO row.
            string lines = "[" + line + "\"LotId\":1134,\"LotInfoKRM\":\"K-7\",\"LotInfoProductCode\":\"P-1\",\"LotInfoDgSetSlNo\":\"D-2\"}," + line + "\"LotId\":1136}]";

            Program.Run("LotBLL", "LotDetailSave", new[] { lines, "0" }, TestDatabase.Login());

            List<string> info = TestDatabase.Rows("SELECT LOTID, KRM, PRODUCTCODE, DGSETSLNO FROM TLOTINFO");
            // The rows are read first and both tables are cleared before the assert, so a failure
            // leaves nothing behind.
            TestDatabase.Execute("DELETE FROM TLOTDETAIL WHERE LOTID IN (1134, 1136)");
            TestDatabase.Execute("DELETE FROM TLOTINFO");
            Assert.Equal(new[] { "1134 K-7 P-1 D-2" }, info);
        }

        [Fact]
        public void LotSaveAndLotDetailSaveWorkUnderACultureThatCannotReadTheDefaultExpiryText()
        {
            // The ids starting 9468 keep this test's item, SKU and lot apart from the rows of the
            // other tests.
            TestDatabase.Execute("DELETE FROM TLOTDETAIL WHERE LOTID = 946802");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 946800");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 946801");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (946800, 'T9468YARN', 'T9468 Yarn')");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME) VALUES (946801, 'T9468STD', 'T9468 Standard')");
            TestDatabase.Execute("INSERT INTO TLOT (LOTID, LOTNUMBER, ITEMID) VALUES (946802, 'T9468LT-1', 946800)");
            string lot = "{\"LotId\":0,\"LotLotNumber\":\"T9468LT-2\",\"ItemId\":946800,\"SKUId\":946801,\"LotLotDate\":\"2026-05-04T00:00:00\",\"ProcessId\":-1,\"LotTypeId\":-1}";
            string lines = "[{\"BizTransactionTypeId\":11,\"ObjectHeaderTypeId\":-1899997952,\"LotDetailObjectHeaderId\":946803,\"ObjectTypeId\":-1899997854,\"LotDetailObjectId\":946804,\"LotDetailSlNo\":1,\"LotId\":946802,"
                + "\"LotDetailQuantity\":40,\"OUId\":1,\"StoreId\":1,\"PackId\":-1,\"PartyBranchId\":-1,\"UsedInLotId\":-1,\"ReasonId\":-1,\"BinId\":-1,"
                + "\"LotDetailStockLedgerDate\":\"2026-05-04T00:00:00\",\"LotDetailReferenceDate\":\"2026-05-04T00:00:00\"}]";
            // The thread culture is saved so the finally block can put it back.
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // The default calendar of ar-SA in .NET is not the Gregorian one, so date text read
            // under this culture is not read as it would be under the usual culture.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("ar-SA");
            int id;
            try
            {
                id = (int)Program.Run("LotBLL", "LotSave", new[] { lot }, TestDatabase.Login());
                Program.Run("LotBLL", "LotDetailSave", new[] { lines, "0" }, TestDatabase.Login());
            }
            finally
            {
                // Restoring the culture in finally keeps a failed call from leaving later tests on
                // this thread under ar-SA.
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }

            // The lines are read and deleted before the asserts, so cleanup happens even when an
            // assert fails.
            List<string> details = TestDatabase.Rows("SELECT OBJECTID, QUANTITY FROM TLOTDETAIL WHERE LOTID = 946802");
            TestDatabase.Execute("DELETE FROM TLOTDETAIL WHERE LOTID = 946802");
            // The new lot gave no expiry date, yet it is stored with expiry 9999-12-31. Lot
            // 946802, which was inserted directly, is excluded.
            Assert.Equal(new[] { id + " T9468LT-2 9999-12-31" }, TestDatabase.Rows("SELECT LOTID, LOTNUMBER, TO_CHAR(LOTEXPIRYDATE, 'YYYY-MM-DD') FROM TLOT WHERE ITEMID = 946800 AND LOTID <> 946802"));
            Assert.Equal(new[] { "946804 40" }, details);
        }

        /// <summary>
        /// Lots 1 to 3, the lot add-on fields ENGINE and CPNL, and the add-on values of lot 1.
        /// </summary>
        static void LotInfo()
        {
            TestDatabase.Execute("DELETE FROM TLOTINFO");
            // Clears the add-on field rows of this entity id, so only ENGINE and CPNL are defined.
            TestDatabase.Execute("DELETE FROM MADDONFIELDS WHERE ENTITYID = -1389443585");
            TestDatabase.Execute("INSERT INTO TLOT (LOTID, LOTNUMBER, ITEMID, LOTDATE) VALUES (1, 'LT-1', 1131, '2026-05-01'), (2, 'LT-2', 1131, '2026-05-02'), (3, 'XX-3', 1132, '2026-05-03')");
            TestDatabase.Execute("INSERT INTO MADDONFIELDS (ADDONFIELDID, ENTITYID, FIELDCODE, FIELDNAME) VALUES (1135, -1389443585, 'ENGINE', 'ENGINE'), (1136, -1389443585, 'CPNL', 'CPNL')");
            // TLOTINFO holds one column per add-on field, and lot 1 starts with values in both.
            TestDatabase.Execute("INSERT INTO TLOTINFO (LOTID, ENGINE, CPNL) VALUES (1, 'E-10', 'C-10')");
        }

        [Fact]
        public void PostToTLotInfoFromFEStoresTheAddonValuesOfTheLot()
        {
            LotInfo();
            // The CPNL value holds a single quote and is expected to be stored unchanged.
            string info = "{\"LotId\":2,\"LotInfoArrayDTOs\":[{\"FieldCode\":\"ENGINE\",\"FieldValue\":\"E-77\"},{\"FieldCode\":\"CPNL\",\"FieldValue\":\"C'9\"}]}";

            string message = (string)Program.Run("LotBLL", "PostToTLotInfoFromFE", new[] { info }, TestDatabase.Login());

            Assert.Equal("Record Saved Successfully", message);
            Assert.Equal(new[] { "1 E-10 C-10", "2 E-77 C'9" }, TestDatabase.Rows("SELECT LOTID, ENGINE, CPNL FROM TLOTINFO ORDER BY LOTID"));
        }

        [Fact]
        public void PostToTLotInfoFromFERefusesAFieldThatIsNoLotAddon()
        {
            LotInfo();
            string info = "{\"LotId\":2,\"LotInfoArrayDTOs\":[{\"FieldCode\":\"KRM\",\"FieldValue\":\"K-1\"}]}";

            // The service's exception arrives wrapped in a TargetInvocationException, and its own
            // message is in InnerException.
            System.Reflection.TargetInvocationException thrown = Assert.Throws<System.Reflection.TargetInvocationException>(() => Program.Run("LotBLL", "PostToTLotInfoFromFE", new[] { info }, TestDatabase.Login()));

            Assert.Equal("Unknown lot info field: KRM", thrown.InnerException.Message);
            // Only lot 1's row remains, so the refused field wrote nothing for lot 2.
            Assert.Equal(new[] { "1" }, TestDatabase.Rows("SELECT LOTID FROM TLOTINFO"));
        }

        [Fact]
        public void GetTLotInfoFromFEGivesTheAddonValuesOfTheLot()
        {
            LotInfo();

            string json = (string)Program.Run("LotBLL", "GetTLotInfoFromFE", new[] { "1" }, TestDatabase.Login());

            LotSimplifieddDTO lot = JsonConvert.DeserializeObject<List<LotSimplifieddDTO>>(json).Single();
            // The fields come back in the order ENGINE then CPNL, with lot 1's seeded values.
            Assert.Equal(new[] { "ENGINE E-10", "CPNL C-10" }, lot.LotInfoArrayDTOs.Select(f => f.FieldCode + " " + f.FieldValue));
        }

        [Fact]
        public void GetTLotInfoFromFEKeepsAValueWithACommaWhole()
        {
            LotInfo();
            // The engine value contains a comma, which must not split it into two values.
            TestDatabase.Execute("INSERT INTO TLOTINFO (LOTID, ENGINE, CPNL) VALUES (2, 'E-2, rev B', 'C-2')");

            string json = (string)Program.Run("LotBLL", "GetTLotInfoFromFE", new[] { "2" }, TestDatabase.Login());

            LotSimplifieddDTO lot = JsonConvert.DeserializeObject<List<LotSimplifieddDTO>>(json).Single();
            Assert.Equal(new[] { "ENGINE E-2, rev B", "CPNL C-2" }, lot.LotInfoArrayDTOs.Select(f => f.FieldCode + " " + f.FieldValue));
        }

        [Fact]
        public void DeleteTLotInfoFromFERemovesThatLotsValuesOnly()
        {
            LotInfo();
            TestDatabase.Execute("INSERT INTO TLOTINFO (LOTID, ENGINE) VALUES (3, 'E-30')");

            string message = (string)Program.Run("LotBLL", "DeleteTLotInfoFromFE", new[] { "1" }, TestDatabase.Login());

            Assert.Equal("Record deleted successfuly..", message);
            // Lot 1's values are gone, and lot 3's row is kept.
            Assert.Equal(new[] { "3" }, TestDatabase.Rows("SELECT LOTID FROM TLOTINFO"));
        }

        [Fact]
        public void GetSelectListLotWithAddonGivesTheLotsWhoseNumberOrAddonHoldsTheText()
        {
            LotInfo();
            TestDatabase.Execute("INSERT INTO TLOTINFO (LOTID, CPNL) VALUES (3, 'P-10')");
            // "-10" is found in no lot number. It matches lot 1's add-ons E-10 and C-10 and lot
            // 3's CPNL P-10, while lot 2 has no add-on row.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Number\",\"FieldValue\":\"-10\",\"OperationType\":\"Like\"}]}]}";

            string json = (string)Program.Run("LotBLL", "GetSelectListLotWithAddon", new[] { "0", "10", criteria }, TestDatabase.Login());

            List<LotPicklistWithInfoDTO> lots = JsonConvert.DeserializeObject<List<LotPicklistWithInfoDTO>>(json);
            // Lot 3 has no ENGINE value, which leaves the double space in "3 XX-3  P-10".
            Assert.Equal(new[] { "1 LT-1 E-10 C-10", "3 XX-3  P-10" }, lots.OrderBy(l => l.Id).Select(l => l.Id + " " + l.LotNumber + " " + l.Engine + " " + l.CPNL));
        }

        [Fact]
        public void UpdateMrpFromLotStoresTheRateOfThatLotOnly()
        {
            TestDatabase.Execute("INSERT INTO TLOT (LOTID, LOTNUMBER, ITEMID, LOTDATE, MRPRATE) VALUES (1, 'LT-1', 1131, '2026-05-01', 10), (2, 'LT-2', 1131, '2026-05-02', 20)");

            // Only LotId and LotMRPRate are sent, and lot 1's rate of 10 must stay untouched.
            bool updated = (bool)Program.Run("LotBLL", "UpdateMrpFromLot", new[] { "{\"LotId\":2,\"LotMRPRate\":45.5}" }, TestDatabase.Login());

            Assert.True(updated);
            Assert.Equal(new[] { "1 10", "2 45.5" }, TestDatabase.Rows("SELECT LOTID, MRPRATE FROM TLOT ORDER BY LOTID"));
        }

        [Fact]
        public void SpecailCharacterGivesALotWhoseTextsHoldSpecialCharacters()
        {
            // No lot row is seeded here, and TLOT is empty from the constructor.
            string json = (string)Program.Run("LotBLL", "SpecailCharacter", new[] { "1" }, TestDatabase.Login());

            LotDTO lot = JsonConvert.DeserializeObject<LotDTO>(json);
            // The ampersand and degree sign must survive the JSON round trip. A pipe joins the two
            // fields in the check.
            Assert.Equal("A & B| 180°", lot.LotLotNumber + "|" + lot.ItemCode);
        }

        [Fact]
        public void GetLotDetailForOpeningStockGivesTheLotLinesOfTheDocument()
        {
            TestDatabase.Execute("DELETE FROM TLOTDETAIL WHERE LOTDETAILID IN (1157, 1158, 1159)");
            TestDatabase.Execute("INSERT INTO TLOT (LOTID, LOTNUMBER, ITEMID, LOTDATE) VALUES (1, 'LT-1', 1131, '2026-05-01'), (2, 'LT-2', 1131, '2026-05-02')");
            TestDatabase.Execute("INSERT INTO TLOTDETAIL (LOTDETAILID, OBJECTHEADERID, OBJECTID, SLNO, LOTID, QUANTITY, GOODQUANTITY) VALUES (1157, 1150, 11501, 1, 1, 30, 30), (1158, 1150, 11501, 2, 2, 12, 10), (1159, 1151, 11511, 1, 1, 5, 5)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ObjectHeaderId\",\"FieldValue\":\"1150\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("LotBLL", "GetLotDetailForOpeningStock", new[] { criteria }, TestDatabase.Login());

            List<TalraVia.DTO.LotDetail.LotDetailDTO> lines = JsonConvert.DeserializeObject<List<TalraVia.DTO.LotDetail.LotDetailDTO>>(json);
            // The joined strings are sorted, so the order the service returns is not part of what
            // is checked.
            Assert.Equal(new[] { "1157 LT-1 30 30", "1158 LT-2 12 10" }, lines.Select(l => l.LotDetailId + " " + l.LotLotNumber + " " + l.LotDetailQuantity + " " + l.LotDetailGoodQuantity).OrderBy(l => l));
        }

        [Fact]
        public void GetLotSelectListForQuantityGivesTheLotsOfTheUnitWithStockLeft()
        {
            TestDatabase.Execute("DELETE FROM TLOTDETAIL WHERE LOTDETAILID BETWEEN 3161 AND 3165");
            TestDatabase.Execute("INSERT INTO TLOT (LOTID, LOTNUMBER, ITEMID, SKUID, LOTDATE, MRPRATE) VALUES (3166, 'LT-1', 1131, 1133, '2026-05-01', 20), (3167, 'LT-2', 1131, 1133, '2026-05-02', 25), (3168, 'LT-3', 1131, 1133, '2026-05-03', 30)");
            // Lot 1: 100 received (20 of it marked), 30 issued; lot 2: all 10 issued again; lot 3: stock of unit 2.
            TestDatabase.Execute("INSERT INTO TLOTDETAIL (LOTDETAILID, LOTID, OUID, STOCKPOSTTYPE, GOODQUANTITY, MARKEDGOODQUANTITY) VALUES "
                + "(3161, 3166, 1, 0, 100, 20), (3162, 3166, 1, 1, 30, 0), (3163, 3167, 1, 0, 10, 0), (3164, 3167, 1, 1, 10, 0), (3165, 3168, 2, 0, 50, 0)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ItemId\",\"FieldValue\":\"1131\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("LotBLL", "GetLotSelectListForQuantity", new[] { "0", "10", criteria }, TestDatabase.Login());

            TestDatabase.Execute("DELETE FROM TLOTDETAIL WHERE LOTDETAILID BETWEEN 3161 AND 3165");
            List<TalraVia.DTO.LotDetail.LotDetailPendingPicklistDTO> lots = JsonConvert.DeserializeObject<List<TalraVia.DTO.LotDetail.LotDetailPendingPicklistDTO>>(json);
            // Lot 3166: 100 received minus 30 issued gives good quantity 70. Taking off the 20
            // marked leaves 50 available. Lot 3167 nets to 0 and lot 3168 is stock of unit 2, so
            // neither is listed.
            Assert.Equal(new[] { "3166 LT-1 1131 1133 20 70 20 50" }, lots.Select(l => l.LotPicklistId + " " + l.LotPicklistNumber + " " + l.ItemId + " " + l.SkuId + " " + (double)l.MRPRate + " " + (double)l.GoodQuantity + " " + (double)l.MarkedGoodQuantity + " " + (double)l.AvailableLotQuantity));
        }

        [Fact]
        public void GetFromNoFromLotFunctionSplitsTheHighestLotNumberOfTheItemsSubCategory()
        {
            TestDatabase.Execute("UPDATE MITEM SET SUBCATEGORYID = 3110 WHERE ITEMID = 1131");
            TestDatabase.Execute("UPDATE MITEM SET SUBCATEGORYID = 3111 WHERE ITEMID = 1132");
            // Items 1131 and 1132 are in different subcategories, so OPT0099 of item 1132 is not
            // compared with the lots of item 1131.
            TestDatabase.Execute("INSERT INTO TLOT (LOTID, LOTNUMBER, ITEMID) VALUES (1, 'OPT0009', 1131), (2, 'OPT0012', 1131), (3, 'OPT0099', 1132)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ItemId\",\"FieldValue\":\"1131\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("LotBLL", "GetFromNoFromLotFunction", new[] { criteria }, TestDatabase.Login());

            LotMaxNoDTO max = JsonConvert.DeserializeObject<List<LotMaxNoDTO>>(json).Single();
            // The highest number of the subcategory, OPT0012, splits into prefix OPT and number
            // 12. Here the number is not increased, unlike the 43 of GetMaxLotNumberAttributes.
            Assert.Equal("OPT OPT0012 12", max.Prefix + " " + max.MaxLot + " " + max.LastNo);
        }
    }
}
