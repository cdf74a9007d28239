/*
 * Tests RateBLL's saving, reading and listing of rates through Program.Run, checking the returned
 * number or JSON and the TRATE and TRATEDETAIL rows afterwards. The constructor runs before each
 * test and gives it period 933, items BOLT and NUT, and transaction type 931 on an empty rate
 * table. Tests that need an already saved rate write its rows directly with fixed ids.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.Rate;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class RateBLLTests
    {
        /// <summary>
        /// Every rate and line is cleared, and each fixed-id master row is deleted before it is
        /// inserted. The MAUTONUMBER row with key VNO931 is removed too, so the new-rate test can
        /// expect RAT/00001.
        /// </summary>
        public RateBLLTests()
        {
            TestDatabase.Execute("DELETE FROM TRATEDETAIL");
            TestDatabase.Execute("DELETE FROM TRATE");
            TestDatabase.Execute("DELETE FROM MPERIOD WHERE PERIODID = 933");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID IN (934, 935)");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 931");
            TestDatabase.Execute("DELETE FROM MAUTONUMBER WHERE KEYNAME = 'VNO931'");
            TestDatabase.Execute("INSERT INTO MPERIOD (PERIODID, PERIODCODE, FROMDATE, TODATE) VALUES (933, 'FY24', '2024-04-01', '2025-03-31')");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (934, 'BOLT', 'Bolt'), (935, 'NUT', 'Nut')");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (931, 'RAT', 1, 1, 933)");
        }

        [Fact]
        public void SaveOfANewRateNumbersItAndStoresItsLines()
        {
            // RateId 0 marks a new rate and no number is sent; the save is expected to assign one.
            string json = "{\"RateId\":0,\"PeriodId\":933,\"OUId\":1,\"BizTransactionTypeId\":931,\"RateRateDate\":\"2024-06-01T00:00:00\",\"RateDetailArray\":["
                + "{\"ItemId\":934,\"RateDetailFCRate\":2.5},{\"ItemId\":935,\"RateDetailFCRate\":0.75}]}";

            string number = (string)Program.Run("RateBLL", "SaveRate", new[] { json }, TestDatabase.Login());

            Assert.Equal("RAT/00001", number);
            Assert.Equal(new[] { "RAT/00001 933 931 2024-06-01" }, TestDatabase.Rows("SELECT RATENUMBER, PERIODID, BIZTRANSACTIONTYPEID, TO_CHAR(RATEDATE, 'YYYY-MM-DD') FROM TRATE"));
            // The lines are joined to their header to show that they belong to the saved rate,
            // numbered 1 and 2 in array order.
            Assert.Equal(new[] { "1 934 2.5", "2 935 0.75" }, TestDatabase.Rows("SELECT d.SLNO, d.ITEMID, d.FCRATE FROM TRATEDETAIL d JOIN TRATE r ON r.RATEID = d.RATEID ORDER BY d.SLNO"));
        }

        [Fact]
        public void SaveOfARateWithTwoSavedLinesKeepsItsNewLine()
        {
            TestDatabase.Execute("INSERT INTO TRATE (RATEID, PERIODID, BIZTRANSACTIONTYPEID, RATENUMBER, RATEDATE) VALUES (1, 933, 931, 'RAT/00007', '2024-06-01')");
            TestDatabase.Execute("INSERT INTO TRATEDETAIL (RATEDETAILID, RATEID, SLNO, ITEMID, FCRATE) VALUES (11, 1, 1, 934, 2.5), (12, 1, 2, 935, 0.75)");
            // The first two lines carry their saved RateDetailId; the third has none, which makes
            // it a new line for item 934 at 3.
            string json = "{\"RateId\":1,\"PeriodId\":933,\"OUId\":1,\"BizTransactionTypeId\":931,\"RateRateNumber\":\"RAT/00007\",\"RateRateDate\":\"2024-06-01T00:00:00\",\"RateDetailArray\":["
                + "{\"RateDetailId\":11,\"ItemId\":934,\"RateDetailFCRate\":2.5},{\"RateDetailId\":12,\"ItemId\":935,\"RateDetailFCRate\":0.75},{\"ItemId\":934,\"RateDetailFCRate\":3}]}";

            string number = (string)Program.Run("RateBLL", "SaveRate", new[] { json }, TestDatabase.Login());

            // The existing rate keeps its number RAT/00007 instead of drawing a new one.
            Assert.Equal("RAT/00007", number);
            Assert.Contains("934 3", TestDatabase.Rows("SELECT ITEMID, FCRATE FROM TRATEDETAIL WHERE RATEID = 1"));
        }

        [Fact]
        public void SaveOfARateWithTwoSavedLinesKeepsThoseLines()
        {
            TestDatabase.Execute("INSERT INTO TRATE (RATEID, PERIODID, BIZTRANSACTIONTYPEID, RATENUMBER, RATEDATE) VALUES (1, 933, 931, 'RAT/00007', '2024-06-01')");
            TestDatabase.Execute("INSERT INTO TRATEDETAIL (RATEDETAILID, RATEID, SLNO, ITEMID, FCRATE) VALUES (11, 1, 1, 934, 2.5), (12, 1, 2, 935, 0.75)");
            string json = "{\"RateId\":1,\"PeriodId\":933,\"OUId\":1,\"BizTransactionTypeId\":931,\"RateRateNumber\":\"RAT/00007\",\"RateRateDate\":\"2024-06-01T00:00:00\",\"RateDetailArray\":["
                + "{\"RateDetailId\":11,\"ItemId\":934,\"RateDetailFCRate\":2.5},{\"RateDetailId\":12,\"ItemId\":935,\"RateDetailFCRate\":0.75},{\"ItemId\":934,\"RateDetailFCRate\":3}]}";

            Program.Run("RateBLL", "SaveRate", new[] { json }, TestDatabase.Login());

            // The new line takes SLNO 3 after the two saved ones, and those two keep their items
            // and rates.
            Assert.Equal(new[] { "1 934 2.5", "2 935 0.75", "3 934 3" }, TestDatabase.Rows("SELECT SLNO, ITEMID, FCRATE FROM TRATEDETAIL WHERE RATEID = 1 ORDER BY SLNO"));
        }

        [Fact]
        public void GetReturnsTheRateWithItsLines()
        {
            TestDatabase.Execute("INSERT INTO TRATE (RATEID, PERIODID, BIZTRANSACTIONTYPEID, RATENUMBER, RATEDATE) VALUES (1, 933, 931, 'RAT/00007', '2024-06-01')");
            // The lines are inserted in reverse, so the expected order 11 then 12 shows the rate
            // returns them sorted rather than in insertion order.
            TestDatabase.Execute("INSERT INTO TRATEDETAIL (RATEDETAILID, RATEID, SLNO, ITEMID, FCRATE) VALUES (12, 1, 2, 935, 0.75), (11, 1, 1, 934, 2.5)");

            string json = (string)Program.Run("RateBLL", "GetRate", new[] { "1" }, TestDatabase.Login());

            RateDTO rate = JsonConvert.DeserializeObject<RateDTO>(json);
            Assert.Equal("1 RAT/00007 933 931", rate.RateId + " " + rate.RateRateNumber + " " + rate.PeriodId + " " + rate.BizTransactionTypeId);
            // ItemCode is not stored on the line; BOLT and NUT come from MITEM through each
            // ItemId.
            Assert.Equal(new[] { "11 BOLT 2.5", "12 NUT 0.75" }, rate.RateDetailArray.Select(d => d.RateDetailId + " " + d.ItemCode + " " + d.RateDetailFCRate));
        }

        [Fact]
        public void SelectListHoldsOnlyTheRatesOfTheCriteria()
        {
            // Only id and number are set; PRC/00001 is the row the Like condition must leave out.
            TestDatabase.Execute("INSERT INTO TRATE (RATEID, RATENUMBER) VALUES (1, 'RAT/00001'), (2, 'PRC/00001'), (3, 'RAT/00002')");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"RateNumber\",\"FieldValue\":\"RAT\",\"OperationType\":\"Like\"}]}]}";

            // The two leading arguments are both -1, with the criteria JSON third.
            string json = (string)Program.Run("RateBLL", "GetSelectListRate", new[] { "-1", "-1", criteria }, TestDatabase.Login());

            List<RatePicklistDTO> rates = JsonConvert.DeserializeObject<List<RatePicklistDTO>>(json);
            // Sorted by Id, since the list's own order is not part of what is checked.
            Assert.Equal(new[] { "1 RAT/00001", "3 RAT/00002" }, rates.OrderBy(r => r.Id).Select(r => r.Id + " " + r.RateNumber));
        }
    }
}
