/*
 * Tests saving and fetching the shares of target data. The constructor, which xUnit runs before
 * each test, empties the share, target data and target tables. It then seeds targets 1 and 2 with
 * target data 10 (target 1, unit 1), 11 (target 1, unit 2) and 20 (target 2, unit 1), which both
 * tests filter against.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.TargetShare;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class TargetShareBLLTests
    {
        public TargetShareBLLTests()
        {
            TestDatabase.Execute("DELETE FROM MTARGETSHARE");
            TestDatabase.Execute("DELETE FROM MTARGETDATA");
            TestDatabase.Execute("DELETE FROM MTARGET");
            TestDatabase.Execute("INSERT INTO MTARGET (TARGETID) VALUES (1), (2)");
            TestDatabase.Execute("INSERT INTO MTARGETDATA (TARGETDATAID, TARGETID, OUID) VALUES (10, 1, 1), (11, 1, 2), (20, 2, 1)");
        }

        [Fact]
        public void SaveAddsTheNewSharesAndRewritesTheGivenOnes()
        {
            // Share 5 starts at 100 percent. The payload rewrites it to 40 percent on 15 April and
            // adds a new share, with id 0, at 60 percent, and the final check shows that share 5
            // keeps its id.
            TestDatabase.Execute("INSERT INTO MTARGETSHARE (TARGETSHAREID, TARGETDATAID, SLNO, FORTHEDATE, SHAREPERCENTAGE) VALUES (5, 10, 1, '2024-04-30', 100)");
            string json = "[{\"TargetShareId\":5,\"TargetDataId\":10,\"TargetShareSlNo\":1,\"TargetShareForthdate\":\"2024-04-15T00:00:00\",\"TargetShareSharePercentage\":40},"
                + "{\"TargetShareId\":0,\"TargetDataId\":10,\"TargetShareSlNo\":2,\"TargetShareForthdate\":\"2024-04-30T00:00:00\",\"TargetShareSharePercentage\":60}]";

            bool saved = (bool)Program.Run("TargetShareBLL", "SaveTargetShares", new[] { json }, TestDatabase.Login());

            Assert.True(saved);
            Assert.Equal(new[] { "10 1 2024-04-15 40", "10 2 2024-04-30 60" }, TestDatabase.Rows("SELECT TARGETDATAID, SLNO, TO_CHAR(FORTHEDATE, 'YYYY-MM-DD'), SHAREPERCENTAGE FROM MTARGETSHARE ORDER BY SLNO"));
            Assert.Equal(new[] { "5" }, TestDatabase.Rows("SELECT TARGETSHAREID FROM MTARGETSHARE WHERE SLNO = 1"));
        }

        [Fact]
        public void GetHoldsOnlyTheSharesOfTheTargetInTheUnit()
        {
            // Each target data gets one share, so only share 1 matches target 1 in unit 1: share 2
            // is excluded by its unit and share 3 by its target.
            TestDatabase.Execute("INSERT INTO MTARGETSHARE (TARGETSHAREID, TARGETDATAID, SLNO, FORTHEDATE, SHAREPERCENTAGE) VALUES (1, 10, 1, '2024-04-30', 100), (2, 11, 1, '2024-04-30', 100), (3, 20, 1, '2024-04-30', 100)");

            string json = (string)Program.Run("TargetShareBLL", "Get", new[] { "1", "1" }, TestDatabase.Login());

            List<TargetShareDetailDTO> shares = JsonConvert.DeserializeObject<List<TargetShareDetailDTO>>(json);
            Assert.Equal(new[] { "1 10 100" }, shares.Select(s => s.TargetShareId + " " + s.TargetDataId + " " + (double)s.TargetShareSharePercentage));
        }
    }
}
