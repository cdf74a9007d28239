using Evrenia.MM.Example;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class PackDetailLibTests
    {
        /// <summary>The packing masters of PackingBLLTests, without the lots and packs these tests make.</summary>
        static void SetUp()
        {
            PackingBLLTests.SetUp();
            TestDatabase.Execute("DELETE FROM TLOT WHERE LOTNUMBER IN ('FL-1', 'FL-2', 'NL-1')");
            NumbersPast("LOT", "TLOT", "LOTID");
            NumbersPast("PACKNUMBER", "TPACKNUMBER", "PACKNUMBERID");
            NumbersPast("PACKDETAIL", "TPACKDETAIL", "PACKDETAILID");
            NumbersPast("MMHEAD", "TMMDETAIL", "DOCUMENTDETAILID");
            NumbersPast("LOTDETAIL", "TLOTDETAIL", "LOTDETAILID");
        }

        /// <summary>
        /// Moves the auto-number of Key forward (never back) past the highest id of Table, so that a save does not take
        /// the id of a row another test class left there.
        /// </summary>
        internal static void NumbersPast(string Key, string Table, string Id)
        {
            TestDatabase.Execute("INSERT INTO MAUTONUMBER (KEYNAME, LASTNUMBER) VALUES ('" + Key + "', 0) ON CONFLICT (KEYNAME) DO NOTHING");
            TestDatabase.Execute("UPDATE MAUTONUMBER SET LASTNUMBER = GREATEST(LASTNUMBER, (SELECT COALESCE(MAX(" + Id + "), 0) FROM " + Table + " WHERE " + Id + " < 1000000000)) WHERE KEYNAME = '" + Key + "'");
        }

        [Fact]
        public void FormLotAndSaveMakesALotOfEachPackNumberAndSavesThePackInIt()
        {
            SetUp();
            string packs = "[{\"OUId\":1,\"StoreId\":1601,\"ItemId\":1601,\"SKUId\":1601,\"PackId\":1601,\"PackNumberNumber\":\"FL-1\",\"PackNumberQuantity\":5,\"LotLotDate\":\"2026-05-04T00:00:00\"},"
                + "{\"OUId\":1,\"StoreId\":1601,\"ItemId\":1601,\"SKUId\":1601,\"PackId\":1601,\"PackNumberNumber\":\"FL-2\",\"PackNumberQuantity\":6,\"LotLotDate\":\"2026-05-04T00:00:00\"}]";
            try
            {
                object formed = Program.Run("PackDetailLib", "FormLotAndSave", new[] { packs }, TestDatabase.Login());

                Assert.Equal(true, formed);
                Assert.Equal(new[] { "FL-1 FL-1 1601 1601 2026-05-04 9999-12-31 FROMLOT 5 1601", "FL-2 FL-2 1601 1601 2026-05-04 9999-12-31 FROMLOT 6 1601" },
                    TestDatabase.Rows("SELECT p.PACKNUMBER, l.LOTNUMBER, l.ITEMID, l.SKUID, TO_CHAR(l.LOTDATE, 'YYYY-MM-DD'), TO_CHAR(l.LOTEXPIRYDATE, 'YYYY-MM-DD'), p.STATUS, p.QUANTITY::INT, p.STOREID "
                        + "FROM TPACKNUMBER p JOIN TLOT l ON l.LOTID = p.LOTID ORDER BY p.PACKNUMBER"));
            }
            finally
            {
                TestDatabase.Execute("DELETE FROM TPACKNUMBER WHERE PACKNUMBER IN ('FL-1', 'FL-2')");
                TestDatabase.Execute("DELETE FROM TLOT WHERE LOTNUMBER IN ('FL-1', 'FL-2')");
            }
        }

        [Fact]
        public void GetPackNumberGivesThePackOfTheKeyAndMakesOneWhereNoneIs()
        {
            SetUp();
            TestDatabase.Execute("INSERT INTO TPACKNUMBER (PACKNUMBERID, OUID, STOREID, WORKCENTERID, ITEMID, SKUID, LOTID, PACKNUMBER, QUANTITY) VALUES (1641, 1, 1601, 1601, 1601, 1601, 1601, 'GP-1', 10)");
            string pack = "{\"OUId\":1,\"StoreId\":1601,\"WorkCenterId\":1601,\"ItemId\":1601,\"SKUId\":1601,\"LotId\":1601,\"PackId\":1601,\"PackNumberNumber\":\"{0}\",\"PackNumberQuantity\":4}";

            try
            {
                object found = Program.Run("PackDetailLib", "GetPackNumber", new[] { pack.Replace("{0}", "GP-1") }, TestDatabase.Login());
                object made = Program.Run("PackDetailLib", "GetPackNumber", new[] { pack.Replace("{0}", "GP-2") }, TestDatabase.Login());

                Assert.Equal(1641, found);
                Assert.NotEqual(1641, made);
                Assert.Equal(new[] { "1641 GP-1 10", made + " GP-2 4" }, TestDatabase.Rows("SELECT PACKNUMBERID, PACKNUMBER, QUANTITY::INT FROM TPACKNUMBER ORDER BY PACKNUMBER"));
            }
            finally
            {
                TestDatabase.Execute("DELETE FROM TPACKNUMBER WHERE PACKNUMBER IN ('GP-1', 'GP-2')");
            }
        }

        [Fact]
        public void SaveAndGetLotIdGivesTheLotOfTheNumberAndMakesOneWhereNoneIs()
        {
            SetUp();
            string lot = "{\"LotLotNumber\":\"{0}\",\"ItemId\":1601,\"SKUId\":1601,\"LotLotDate\":\"2026-05-04T00:00:00\"}";
            try
            {
                object found = Program.Run("PackDetailLib", "SaveAndGetLotId", new[] { lot.Replace("{0}", "L-1") }, TestDatabase.Login());
                object made = Program.Run("PackDetailLib", "SaveAndGetLotId", new[] { lot.Replace("{0}", "NL-1") }, TestDatabase.Login());

                Assert.Equal(1601, found);
                Assert.Equal(new[] { made + " 1601 1601 2026-05-04" }, TestDatabase.Rows("SELECT LOTID, ITEMID, SKUID, TO_CHAR(LOTDATE, 'YYYY-MM-DD') FROM TLOT WHERE LOTNUMBER = 'NL-1'"));
            }
            finally
            {
                TestDatabase.Execute("DELETE FROM TLOT WHERE LOTNUMBER = 'NL-1'");
            }
        }

        [Fact]
        public void PackNumberUpdateOfAMaterialDocumentMakesItsPacksAndPostsThemThroughTheOpeningStockSave()
        {
            SetUp();
            TestDatabase.Execute("DELETE FROM TLOTDETAIL WHERE BIZTRANSACTIONTYPEID = 1671");
            TestDatabase.Execute("DELETE FROM TSTOCKLEDGER WHERE BIZTRANSACTIONTYPEID = 1671");
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTID = 1671");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID = 1671");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 1671");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONCLASS WHERE BIZTRANSACTIONCLASSID = -1799999919");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONCLASS (BIZTRANSACTIONCLASSID, BIZTRANSACTIONCLASSCODE, BIZTRANSACTIONCLASSNAME, MODULEID, STOCKPOSTTYPE, WIPPOSTTYPE, ISWIPPOSTING) VALUES (-1799999919, 'OPEN', 'Opening stock', -1, 0, 2, 1)");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID, ISREASONAPPLICABLE, WORKCENTERID, TOPACKSTATUS) "
                + "VALUES (1671, 'OPS', 'Opening stock', -1799999919, 1, 1, 1, 1601, 'OPENING')");
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, BIZTRANSACTIONTYPEID, OUID, PERIODID, DOCUMENTNUMBER, DOCUMENTDATE, STOREID, CREATEDBYID, STATUS) VALUES (1671, 1671, 1, 1, 'OPS/01671', '1899-12-31', 1601, 1, 1)");
            string lines = "[{\"ItemId\":1601,\"SKUId\":1601,\"ItemCode\":\"YARN\",\"TransactionUOMId\":1601,\"PackId\":1601,\"MMDetailSlNo\":1,\"MMDetailStockPostType\":1,\"MMDetailTransactionQuantity\":20,\"MMDetailTransactionActualQuantity\":20,"
                + "\"MMDetailActualQuantity\":20,\"MMDetailGoodQuantity\":20,\"MMDetailQuantityConversion\":1,\"MMDetailRate\":4,\"MMPackDetailArray\":["
                + "{\"PackDetailPackNumberId\":-1,\"PackNumberNumber\":\"new\",\"LotId\":1601,\"LotNumber\":\"L-1\",\"PackDetailQuantity\":12,\"PackDetailGoodQuantity\":12,\"PackDetailNetQuantity\":12},"
                + "{\"PackDetailPackNumberId\":-1,\"PackNumberNumber\":\"new\",\"LotId\":1601,\"LotNumber\":\"L-1\",\"PackDetailQuantity\":8,\"PackDetailGoodQuantity\":8,\"PackDetailNetQuantity\":8}]}]";

            try
            {
                object saved = Program.Run("MMHeadBLL", "SaveUpdateOpeningStock", new[] { lines, "1671", "1601" }, TestDatabase.Login());

                Assert.Equal(true, saved);
                Assert.Equal(new[] { "L-1/1 1601 1601 1601 12 OPENING", "L-1/2 1601 1601 1601 8 OPENING" }, TestDatabase.Rows("SELECT PACKNUMBER, STOREID, WORKCENTERID, LOTID, QUANTITY::INT, STATUS FROM TPACKNUMBER ORDER BY PACKNUMBER"));
                Assert.Equal(new[] { "L-1/1 1671 OPS/01671 0 12", "L-1/2 1671 OPS/01671 0 8" },
                    TestDatabase.Rows("SELECT n.PACKNUMBER, d.OBJECTHEADERID, d.STOCKLEDGERNUMBER, d.STOCKPOSTTYPE, d.QUANTITY::INT FROM TPACKDETAIL d JOIN TPACKNUMBER n ON n.PACKNUMBERID = d.PACKNUMBERID WHERE d.BIZTRANSACTIONTYPEID = 1671 ORDER BY 1"));
            }
            finally
            {
                TestDatabase.Execute("DELETE FROM TPACKDETAIL WHERE BIZTRANSACTIONTYPEID = 1671");
                TestDatabase.Execute("DELETE FROM TPACKNUMBER WHERE PACKNUMBER LIKE 'L-1/%'");
                TestDatabase.Execute("DELETE FROM TLOTDETAIL WHERE BIZTRANSACTIONTYPEID = 1671");
                TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTID = 1671");
            }
        }
    }
}
