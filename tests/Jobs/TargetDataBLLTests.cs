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
            string json = "{\"TargetDataId\":0,\"TargetId\":961,\"TargetDataFromDate\":\"2024-04-01\",\"TargetDataToDate\":\"2024-04-30\",\"TargetDataDetailArray\":["
                + "{\"TargetDataDetailId\":0,\"ItemId\":963,\"TargetDataDetailQuantity\":5,\"TargetDataDetailAmount\":50},"
                + "{\"TargetDataDetailId\":0,\"ItemId\":962,\"TargetDataDetailQuantity\":2,\"TargetDataDetailAmount\":8}]}";

            int id = (int)Program.Run("TargetDataBLL", "SaveTargetData", new[] { json }, TestDatabase.Login());

            Assert.Equal(new[] { id + " 961 2024-04-30" }, TestDatabase.Rows("SELECT TARGETDATAID, TARGETID, to_char(TODATE, 'YYYY-MM-DD') FROM MTARGETDATA"));
            Assert.Equal(new[] { (id + 1) + " 1 963 50", (id + 2) + " 2 962 8" }, TestDatabase.Rows("SELECT TARGETDATADETAILID, SLNO, ITEMID, AMOUNT FROM MTARGETDATADETAIL WHERE TARGETDATAID = $1 ORDER BY SLNO", id));
        }

        [Fact]
        public void DeleteRemovesTheTargetDataWithItsLines()
        {
            TestDatabase.Execute("INSERT INTO MTARGETDATA (TARGETDATAID, TARGETID, FROMDATE, TODATE) VALUES (1, 961, '2024-04-01', '2024-04-30'), (2, 961, '2024-05-01', '2024-05-31')");
            TestDatabase.Execute("INSERT INTO MTARGETDATADETAIL (TARGETDATADETAILID, TARGETDATAID, SLNO, ITEMID) VALUES (11, 1, 1, 962), (21, 2, 1, 962)");

            bool deleted = (bool)Program.Run("TargetDataBLL", "Delete", new[] { "1" }, TestDatabase.Login());

            Assert.True(deleted);
            Assert.Equal(new[] { "2" }, TestDatabase.Rows("SELECT TARGETDATAID FROM MTARGETDATA"));
            Assert.Equal(new[] { "21" }, TestDatabase.Rows("SELECT TARGETDATADETAILID FROM MTARGETDATADETAIL"));
        }
    }
}
