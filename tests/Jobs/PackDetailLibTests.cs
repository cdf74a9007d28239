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
    }
}
