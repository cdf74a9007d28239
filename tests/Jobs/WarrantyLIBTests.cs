/*
 * Exercises WarrantyLIB.WarrantySave on a sale document that holds a television and an extended
 * warranty item. The television, an own-warranty item, gets a warranty row on the new document.
 * The extended warranty is written onto the warranty of the earlier sale it names.
 * SaleOfTelevision seeds that earlier sale with its line, lot and warranty after clearing rows
 * under the same ids. Each test removes what the save wrote in a finally block, so a failed
 * assertion does not leave rows behind.
 */
using Evrenia.MM.Example;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class WarrantyLIBTests
    {
        /// <summary>
        /// Sale SAL/1661 of television TV-43 (SKU TV-43-B) in line 16611, lot SN-1661, with its warranty 1661;
        /// item EW-2Y is an extended warranty bought later.
        /// </summary>
        private static void SaleOfTelevision()
        {
            // Warranties of both documents are deleted, so rows an earlier failed run left on the
            // new document 1662 are cleared too.
            TestDatabase.Execute("DELETE FROM TWARRANTY WHERE DOCUMENTID IN (1661, 1662)");
            PackDetailLibTests.NumbersPast("WARRANTY", "TWARRANTY", "WARRANTYID");
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTDETAILID = 16611");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID = 1661");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 1661");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID IN (1661, 1662)");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 1661");
            TestDatabase.Execute("DELETE FROM TLOT WHERE LOTID = 1661");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (1661, 'SAL', 'Sale', -1, 1, 1)");
            // The television's master holds the warranty figures the save is expected to copy (12
            // months, 6 comprehensive, own flag 1); the extended warranty item carries vendor 77
            // and a different ISEWTYPE.
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME, ISEWTYPE, WARRANTYPERIOD, COMPREHENSIVEMONTHS, NONCOMPREHENSIVEMONTHS, ISEWOWN, EWVENDORID) VALUES "
                + "(1661, 'TV-43', 'Television 43', 1, 12, 6, 6, 1, -1), (1662, 'EW-2Y', 'Extended warranty 2 years', 2, 0, 0, 0, 0, 77)");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME, ITEMID) VALUES (1661, 'TV-43-B', 'Television black', 1661)");
            TestDatabase.Execute("INSERT INTO TLOT (LOTID, LOTNUMBER, ITEMID, SKUID) VALUES (1661, 'SN-1661', 1661, 1661)");
            // The earlier sale's transaction type code and document number are what the extended
            // warranty line names to find it.
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, BIZTRANSACTIONTYPEID, DOCUMENTNUMBER, DOCUMENTDATE) VALUES (1661, 1661, 'SAL/1661', '2026-01-10')");
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, SLNO, ITEMID, SKUID) VALUES (16611, 1661, 1, 1661, 1661)");
            // The earlier warranty starts with no extended warranty fields set; the first test
            // expects them to be filled in.
            TestDatabase.Execute("INSERT INTO TWARRANTY (WARRANTYID, DOCUMENTID, DOCUMENTDETAILID, ITEMID, SKUID, LOTID, LOTNUMBER) VALUES (1661, 1661, 16611, 1661, 1661, 1661, 'SN-1661')");
        }

        [Fact]
        public void WarrantySaveGivesOwnWarrantyItemsAWarrantyAndPutsExtendedWarrantiesOnTheEarlierSale()
        {
            SaleOfTelevision();
            string document = "{\"MMHeadId\":1662,\"OUId\":1,\"MMHeadDate\":\"2026-05-04T00:00:00\",\"MMDetailArray\":["
                + "{\"MMDetailId\":16621,\"ItemId\":1661,\"SKUId\":1661,\"LotId\":1661,\"LotNumber\":\"SN-1661\",\"WarrantyQuantity\":1,\"WarrantyWarrantyFrom\":\"2026-05-04T00:00:00\",\"WarrantyWarrantyTo\":\"2027-05-03T00:00:00\"},"
                + "{\"MMDetailId\":16622,\"ItemId\":1662,\"SKUId\":1661,\"WarrantyEwNumber\":\"EW-9\",\"WarrantyEwMonths\":24,\"WarrantyExtendedFrom\":\"2027-01-10T00:00:00\",\"WarrantyExtendedTo\":\"2029-01-09T00:00:00\","
                + "\"EXWBizTransactionTypeCode\":\"SAL\",\"EXWDocumentNumber\":\"SAL/1661\",\"EXWItemCode\":\"TV-43\",\"EXWSKUCode\":\"TV-43-B\",\"EXWLotNumber\":\"SN-1661\"}]}";

            try
            {
                // The first argument names both items of the document, "1661,1662"; the second
                // test passes only "1662", the one item its document holds.
                object saved = Program.Run("WarrantyLIB", "WarrantySave", new[] { "1661,1662", document, "-1899997952", "0" }, TestDatabase.Login());

                // The return value is compared as an object, since Program.Run gives it back
                // boxed.
                Assert.Equal(true, saved);
                // New warranty on document 1662: months and comprehensive months come from the
                // item master, since the line carries neither. The extended-warranty document date
                // is the document's own date, and the end date and quantity come from the line.
                Assert.Equal(new[] { "1662 16621 1661 SN-1661 12 6 1 2026-05-04 2027-05-03 1" },
                    TestDatabase.Rows("SELECT DOCUMENTID, DOCUMENTDETAILID, ITEMID, LOTNUMBER, WARRANTYINMONTHS, COMPREHENSIVEMONTHS, ISEWOWN, TO_CHAR(EWDOCUMENTDATE, 'YYYY-MM-DD'), TO_CHAR(WARRANTYTO, 'YYYY-MM-DD'), QUANTITY FROM TWARRANTY WHERE DOCUMENTID = 1662"));
                Assert.Equal(new[] { "16622 1662 77 EW-9 24 2026-05-04 2027-01-10 2029-01-09" },
                    TestDatabase.Rows("SELECT EWDOCUMENTDETAILID, EWITEMID, EWVENDORID, EWNUMBER, EWMONTHS, TO_CHAR(EWDOCUMENTDATE, 'YYYY-MM-DD'), TO_CHAR(EXTENDEDFROM, 'YYYY-MM-DD'), TO_CHAR(EXTENDEDTO, 'YYYY-MM-DD') FROM TWARRANTY WHERE WARRANTYID = 1661"));
            }
            finally
            {
                // Removes the new document's warranties whether or not the assertions passed.
                TestDatabase.Execute("DELETE FROM TWARRANTY WHERE DOCUMENTID = 1662");
            }
        }

        [Fact]
        public void WarrantySavePutsAnExtendedWarrantyOnTheLineOfTheEarlierSaleThatHoldsItsLot()
        {
            // The sale holds a second television of the same SKU in line 16612, lot SN-1663.
            SaleOfTelevision();
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTDETAILID = 16612");
            TestDatabase.Execute("DELETE FROM TLOT WHERE LOTID = 1663");
            TestDatabase.Execute("INSERT INTO TLOT (LOTID, LOTNUMBER, ITEMID, SKUID) VALUES (1663, 'SN-1663', 1661, 1661)");
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, SLNO, ITEMID, SKUID) VALUES (16612, 1661, 2, 1661, 1661)");
            // Warranty 1663 is on the same item and SKU as 1661, so only the lot can tell the two
            // apart.
            TestDatabase.Execute("INSERT INTO TWARRANTY (WARRANTYID, DOCUMENTID, DOCUMENTDETAILID, ITEMID, SKUID, LOTID, LOTNUMBER) VALUES (1663, 1661, 16612, 1661, 1661, 1663, 'SN-1663')");
            // The extended warranty line names lot SN-1663, the second television.
            string document = "{\"MMHeadId\":1662,\"OUId\":1,\"MMHeadDate\":\"2026-05-04T00:00:00\",\"MMDetailArray\":["
                + "{\"MMDetailId\":16622,\"ItemId\":1662,\"SKUId\":1661,\"WarrantyEwNumber\":\"EW-9\",\"WarrantyEwMonths\":24,\"WarrantyExtendedFrom\":\"2027-01-10T00:00:00\",\"WarrantyExtendedTo\":\"2029-01-09T00:00:00\","
                + "\"EXWBizTransactionTypeCode\":\"SAL\",\"EXWDocumentNumber\":\"SAL/1661\",\"EXWItemCode\":\"TV-43\",\"EXWSKUCode\":\"TV-43-B\",\"EXWLotNumber\":\"SN-1663\"}]}";

            try
            {
                // Only item 1662 is listed, as the document holds only the extended warranty line.
                Program.Run("WarrantyLIB", "WarrantySave", new[] { "1662", document, "-1899997952", "0" }, TestDatabase.Login());

                // EW-9 must land on warranty 1663 and leave 1661 without one.
                Assert.Equal(new[] { "1661 null", "1663 EW-9" }, TestDatabase.Rows("SELECT WARRANTYID, EWNUMBER FROM TWARRANTY WHERE DOCUMENTID = 1661 ORDER BY WARRANTYID"));
            }
            finally
            {
                TestDatabase.Execute("DELETE FROM TWARRANTY WHERE DOCUMENTID = 1661");
                TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTDETAILID = 16612");
            }
        }
    }
}
