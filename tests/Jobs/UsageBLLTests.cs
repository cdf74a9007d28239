using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.Usage;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class UsageBLLTests
    {
        public UsageBLLTests()
        {
            TestDatabase.Execute("DELETE FROM TUSAGEDETAIL");
            TestDatabase.Execute("DELETE FROM TUSAGE");
            TestDatabase.Execute("DELETE FROM MAUTONUMBER WHERE KEYNAME = 'VNO1202'");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 1202");
            TestDatabase.Execute("DELETE FROM MPERIOD WHERE PERIODID = 1203");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 1201");
            TestDatabase.Execute("INSERT INTO MORGANIZATIONUNIT (OUID, ORGANIZATIONUNITCODE) VALUES (1, 'HQ') ON CONFLICT DO NOTHING");
            TestDatabase.Execute("INSERT INTO MPERIOD (PERIODID, PERIODCODE, FROMDATE, TODATE) VALUES (1203, 'FY26', '2026-04-01', '2027-03-31')");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID, NOGENERATIONTYPE) VALUES (1202, 'US', 'Usage', -1, 1, 1203, 0)");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (1201, 'CALL', 'Call minutes')");
        }

        static string Line(double Quantity)
        {
            return "{\"UsageDetailId\":0,\"DocumentDetailId\":-1,\"ItemId\":1201,\"SKUId\":-1,\"PartyId\":-1,\"PartyBranchId\":-1,\"UOMId\":-1,\"UsageDetailQuantity\":" + Quantity + ","
                + "\"UsageDetailStartDate\":\"2026-05-01T00:00:00\",\"UsageDetailEndDate\":\"2026-05-31T00:00:00\"}";
        }

        static string NewUsage(string Date)
        {
            return "{\"UsageId\":0,\"PeriodId\":1203,\"OUId\":1,\"BizTransactionTypeId\":1202,\"UsageUsageDate\":\"" + Date + "\",\"UsageReferenceNumber\":\"M-5\",\"UsageReferenceDate\":\"2026-05-04T00:00:00\","
                + "\"UsageStartDate\":\"2026-05-01T00:00:00\",\"UsageEndDate\":\"2026-05-31T00:00:00\",\"UsageDetailArray\":[" + Line(120) + "," + Line(30) + "]}";
        }

        [Fact]
        public void SaveUsageStoresTheUsageWithItsLinesUnderTheNextNumber()
        {
            string number = (string)Program.Run("UsageBLL", "SaveUsage", new[] { NewUsage("2026-05-04T00:00:00") }, TestDatabase.Login());

            Assert.Equal("US/00001", number);
            Assert.Equal(new[] { "US/00001 M-5 1203 1" }, TestDatabase.Rows("SELECT USAGENUMBER, REFERENCENUMBER, PERIODID, CREATEDBYID FROM TUSAGE"));
            Assert.Equal(new[] { "1 1201 120", "2 1201 30" }, TestDatabase.Rows("SELECT d.SLNO, d.ITEMID, d.QUANTITY FROM TUSAGEDETAIL d JOIN TUSAGE u ON u.USAGEID = d.USAGEID ORDER BY d.SLNO"));
        }

        [Fact]
        public void SaveUsageRefusesADateOutsideThePeriod()
        {
            Assert.Throws<TargetInvocationException>(() => Program.Run("UsageBLL", "SaveUsage", new[] { NewUsage("2027-05-04T00:00:00") }, TestDatabase.Login()));

            Assert.Empty(TestDatabase.Rows("SELECT USAGEID FROM TUSAGE"));
        }

        static void TwoUsages()
        {
            TestDatabase.Execute("INSERT INTO TUSAGE (USAGEID, PERIODID, OUID, BIZTRANSACTIONTYPEID, USAGENUMBER, USAGEDATE, REFERENCENUMBER, REFERENCEDATE, STARTDATE, ENDDATE, CREATEDON, MODIFIEDON) VALUES "
                + "(1205, 1203, 1, 1202, 'US/00005', '2026-05-04', 'M-5', '2026-05-04', '2026-05-01', '2026-05-31', '2026-05-04', '2026-05-04'), (1206, 1203, 1, 1202, 'US/00006', '2026-06-04', 'M-6', '2026-06-04', '2026-06-01', '2026-06-30', '2026-06-04', '2026-06-04')");
            TestDatabase.Execute("INSERT INTO TUSAGEDETAIL (USAGEDETAILID, USAGEID, SLNO, ITEMID, QUANTITY, STARTDATE, ENDDATE) VALUES (12051, 1205, 1, 1201, 120, '2026-05-01', '2026-05-31'), (12052, 1205, 2, 1201, 30, '2026-05-01', '2026-05-31'), (12061, 1206, 1, 1201, 7, '2026-06-01', '2026-06-30')");
        }

        [Fact]
        public void GetUsageGivesTheUsageWithItsLines()
        {
            TwoUsages();

            string json = (string)Program.Run("UsageBLL", "GetUsage", new[] { "1205" }, TestDatabase.Login());

            UsageDTO usage = JsonConvert.DeserializeObject<UsageDTO>(json);
            Assert.Equal("US/00005 US FY26 M-5", usage.UsageNumber + " " + usage.BizTransactionTypeCode + " " + usage.PeriodCode + " " + usage.UsageReferenceNumber);
            Assert.Equal(new[] { "1 CALL 120", "2 CALL 30" }, usage.UsageDetailArray.Select(d => d.UsageDetailSlNo + " " + d.ItemCode + " " + d.UsageDetailQuantity));
        }

        [Fact]
        public void GetSelectListUsageGivesTheUsagesOfTheCriteria()
        {
            TwoUsages();
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Number\",\"FieldValue\":\"US/00006\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("UsageBLL", "GetSelectListUsage", new[] { "0", "10", criteria }, TestDatabase.Login());

            List<UsagePicklistDTO> usages = JsonConvert.DeserializeObject<List<UsagePicklistDTO>>(json);
            Assert.Equal(new[] { "1206 US/00006" }, usages.Select(u => u.Id + " " + u.Number));
        }

        [Fact]
        public void GetLoadUsageDetailGivesTheSalesOrderLinesInForceInThePeriodClippedToIt()
        {
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTID IN (1207, 1208)");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID IN (1207, 1208)");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 1204");
            TestDatabase.Execute("DELETE FROM MACCOUNT WHERE ACCOUNTID = 1205");
            TestDatabase.Execute("DELETE FROM MPARTY WHERE PARTYID = 1205");
            TestDatabase.Execute("DELETE FROM MPARTYBRANCH WHERE PARTYBRANCHID = 1206");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (1204, 'SO', 'Sales order', -1799999905, 1, 1)");
            TestDatabase.Execute("INSERT INTO MACCOUNT (ACCOUNTID, ACCOUNTCODE, ACCOUNTNAME) VALUES (1205, 'CUST', 'Customer')");
            TestDatabase.Execute("INSERT INTO MPARTY (PARTYID, PARTYCODE, PARTYNAME) VALUES (1205, 'CUST', 'Customer')");
            TestDatabase.Execute("INSERT INTO MPARTYBRANCH (PARTYBRANCHID, PARTYBRANCHCODE, PARTYBRANCHNAME, PARTYID) VALUES (1206, 'CUST-1', 'Customer main', 1205)");
            // Order 1207 is in force in May, order 1208 in June.
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, BIZTRANSACTIONTYPEID, OUID, DOCUMENTNUMBER, DOCUMENTDATE, PARTYID, PARTYBRANCHID, EFFECTIVEFROM, EFFECTIVETO, DOCUMENTSTATUS) VALUES "
                + "(1207, 1204, 1, 'SO/00007', '2026-04-20', 1205, 1206, '2026-05-01', '2026-05-31', 1), (1208, 1204, 1, 'SO/00008', '2026-04-20', 1205, 1206, '2026-06-01', '2026-06-30', 1)");
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, SLNO, ITEMID, SKUID, APPLICABLEFROM, APPLICABLETO) VALUES (12071, 1207, 1, 1201, -1, '2026-05-01', '2026-05-31'), (12081, 1208, 1, 1201, -1, '2026-06-01', '2026-06-30')");
            // 10 to 20 May 2026 as epoch milliseconds.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"PeriodFromDate\",\"FieldValue\":\"1778371200000\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"PeriodToDate\",\"FieldValue\":\"1779235200000\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("UsageBLL", "GetLoadUsageDetail", new[] { "0", "10", criteria }, TestDatabase.Login());

            List<LoadUsageDetailDTO> lines = JsonConvert.DeserializeObject<List<LoadUsageDetailDTO>>(json);
            Assert.Equal(new[] { "SO/00007 12071 CALL CUST-1 2026-05-10 2026-05-20" }, lines.Select(l => l.DocumentNumber + " " + l.DocumentDetailId + " " + l.ItemCode + " " + l.PartyBranchCode + " " + l.FromdDate.ToString("yyyy-MM-dd") + " " + l.ToDate.ToString("yyyy-MM-dd")));
        }
    }
}
