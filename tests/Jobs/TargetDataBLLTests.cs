/*
 * Tests the target data layer: saving a new target data with its lines, loading an item-wise,
 * party-split target for one period and unit, and deleting one target data together with its
 * lines. The constructor, which xUnit runs before each test, empties the target data tables. It
 * also seeds target 961 and items 962 PEN and 963 INK, which every test relies on.
 */
using System.Linq;
using Evrenia.MM.Example;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class TargetDataBLLTests
    {
        public TargetDataBLLTests()
        {
            TestDatabase.Execute("DELETE FROM MTARGETDATADETAIL");
            TestDatabase.Execute("DELETE FROM MTARGETDATA");
            TestDatabase.Execute("DELETE FROM MTARGET WHERE TARGETID = 961");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID IN (962, 963)");
            TestDatabase.Execute("INSERT INTO MTARGET (TARGETID, TARGETCODE) VALUES (961, 'SALES')");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE) VALUES (962, 'PEN'), (963, 'INK')");
        }

        [Fact]
        public void SaveOfANewTargetDataStoresItsLinesNumberedInOrder()
        {
            // Both lines carry id 0, so both are new. INK (963) is listed before PEN (962) to show
            // that the serial numbers follow the array order, not the item ids.
            string json = "{\"TargetDataId\":0,\"TargetId\":961,\"TargetDataFromDate\":\"2024-04-01\",\"TargetDataToDate\":\"2024-04-30\",\"TargetDataDetailArray\":["
                + "{\"TargetDataDetailId\":0,\"ItemId\":963,\"TargetDataDetailQuantity\":5,\"TargetDataDetailAmount\":50},"
                + "{\"TargetDataDetailId\":0,\"ItemId\":962,\"TargetDataDetailQuantity\":2,\"TargetDataDetailAmount\":8}]}";

            int id = (int)Program.Run("TargetDataBLL", "SaveTargetData", new[] { json }, TestDatabase.Login());

            Assert.Equal(new[] { id + " 961 2024-04-30" }, TestDatabase.Rows("SELECT TARGETDATAID, TARGETID, to_char(TODATE, 'YYYY-MM-DD') FROM MTARGETDATA"));
            // The line ids are expected right after the header's, as id + 1 and id + 2, so the
            // header and its lines draw from one sequence in that order.
            Assert.Equal(new[] { (id + 1) + " 1 963 50", (id + 2) + " 2 962 8" }, TestDatabase.Rows("SELECT TARGETDATADETAILID, SLNO, ITEMID, AMOUNT FROM MTARGETDATADETAIL WHERE TARGETDATAID = $1 ORDER BY SLNO", id));
        }

        [Fact]
        public void LoadingTargetDataGivesEachItemOfTheUnitAndPartyOfAnItemwisePartySplitTargetWithItsPeriodsAmount()
        {
            TestDatabase.Execute("DELETE FROM MITEMOU WHERE ITEMOUID IN (9621, 9631)");
            TestDatabase.Execute("DELETE FROM MPARTY WHERE PARTYID IN (964, 965)");
            // Item-wise (-1199999925), split by party (-1199999914).
            TestDatabase.Execute("UPDATE MTARGET SET ITEMLEVELID = -1199999925, SPLITTYPEID = -1199999914 WHERE TARGETID = 961");
            // PEN is placed in unit 1 and INK in unit 2, so only PEN belongs to the unit the
            // criteria ask for.
            TestDatabase.Execute("INSERT INTO MITEMOU (ITEMOUID, ITEMID, OUID) VALUES (9621, 962, 1), (9631, 963, 2)");
            TestDatabase.Execute("INSERT INTO MPARTY (PARTYID, PARTYCODE, PARTYNAME) VALUES (964, 'ACME', 'Acme'), (965, 'ZEN', 'Zen')");
            TestDatabase.Execute("INSERT INTO MTARGETDATA (TARGETDATAID, TARGETID, OUID, GBPERIODDETAILID, FROMDATE, TODATE) VALUES (1, 961, 1, 5, '2024-04-01', '2024-04-30'), (2, 961, 1, 6, '2024-05-01', '2024-05-31')");
            // Target data 1 is the April period 5, with lines of 50 and 8; target data 2 is May,
            // with a line of 70 that the period filter should leave out.
            TestDatabase.Execute("INSERT INTO MTARGETDATADETAIL (TARGETDATADETAILID, TARGETDATAID, SLNO, ITEMID, AMOUNT) VALUES (11, 1, 1, 962, 50), (12, 1, 2, 963, 8), (21, 2, 1, 962, 70)");
            // April (1711929600000 to 1714435200000 ms), period detail 5, unit 1.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"FromDate\",\"FieldValue\":\"1711929600000\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"ToDate\",\"FieldValue\":\"1714435200000\",\"OperationType\":\"EqualTo\"},"
                + "{\"FieldName\":\"GBPeriodDetailId\",\"FieldValue\":\"5\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"OUId\",\"FieldValue\":\"1\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"TargetId\",\"FieldValue\":\"961\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("TargetDataBLL", "LoadingTargetData", new[] { "-1", "-1", criteria }, TestDatabase.Login());

            // The item-unit rows are removed before the assertions, so they do not linger into
            // later tests when an assertion fails.
            TestDatabase.Execute("DELETE FROM MITEMOU WHERE ITEMOUID IN (9621, 9631)");
            // Rows are narrowed to the parties and items seeded here, since the database may hold
            // others. The expected 58 is 50 + 8, the April total, given to PEN under each of the
            // two parties.
            Assert.Equal(new[] { "PEN ACME 58", "PEN ZEN 58" }, Newtonsoft.Json.Linq.JArray.Parse(json).Where(r => (int)r["PartyId"] > 963 && (int)r["PartyId"] < 966 && (int)r["ItemId"] > 961 && (int)r["ItemId"] < 964)
                .Select(r => r["ItemCode"] + " " + r["PartyCode"] + " " + (double)r["Amount"]).OrderBy(r => r));
        }

        [Fact]
        public void DeleteRemovesTheTargetDataWithItsLines()
        {
            // Two target data with one line each let the test show that only the lines of the
            // deleted one go.
            TestDatabase.Execute("INSERT INTO MTARGETDATA (TARGETDATAID, TARGETID, FROMDATE, TODATE) VALUES (1, 961, '2024-04-01', '2024-04-30'), (2, 961, '2024-05-01', '2024-05-31')");
            TestDatabase.Execute("INSERT INTO MTARGETDATADETAIL (TARGETDATADETAILID, TARGETDATAID, SLNO, ITEMID) VALUES (11, 1, 1, 962), (21, 2, 1, 962)");

            bool deleted = (bool)Program.Run("TargetDataBLL", "Delete", new[] { "1" }, TestDatabase.Login());

            Assert.True(deleted);
            Assert.Equal(new[] { "2" }, TestDatabase.Rows("SELECT TARGETDATAID FROM MTARGETDATA"));
            Assert.Equal(new[] { "21" }, TestDatabase.Rows("SELECT TARGETDATADETAILID FROM MTARGETDATADETAIL"));
        }
    }
}
