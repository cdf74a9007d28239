using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.MM.Example;
using Evrenia.Stubs.OutsideServices;
using Newtonsoft.Json;
using TalraVia.DTO.Usage;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class UsageBLLTests
    {
        public UsageBLLTests()
        {
            // Details are deleted before their usages, and the master rows are deleted before they
            // are inserted again, so each test starts from the same rows.
            TestDatabase.Execute("DELETE FROM TUSAGEDETAIL");
            TestDatabase.Execute("DELETE FROM TUSAGE");
            // Removing the numbering row under VNO1202 restarts the numbering, which is why a
            // first save is expected to get US/00001.
            TestDatabase.Execute("DELETE FROM MAUTONUMBER WHERE KEYNAME = 'VNO1202'");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 1202");
            TestDatabase.Execute("DELETE FROM MPERIOD WHERE PERIODID = 1203");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 1201");
            // Unit 1 is never deleted here, so ON CONFLICT DO NOTHING keeps the insert from
            // failing when the unit is already there.
            TestDatabase.Execute("INSERT INTO MORGANIZATIONUNIT (OUID, ORGANIZATIONUNITCODE) VALUES (1, 'OU1') ON CONFLICT DO NOTHING");
            TestDatabase.Execute("INSERT INTO MPERIOD (PERIODID, PERIODCODE, FROMDATE, TODATE) VALUES (1203, 'FY26', '2026-04-01', '2027-03-31')");
            // Type 1202 has code US, which becomes the prefix of the usage numbers. Its period
            // 1203 gives the range that usage dates are checked against.
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID, NOGENERATIONTYPE) VALUES (1202, 'US', 'Usage', -1, 1, 1203, 0)");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (1201, 'CALL', 'Call minutes')");
        }

        /// <summary>
        /// Builds one detail line for item 1201 with UsageDetailId 0, so the save treats it as new.
        /// The -1 values leave the other references unset. A whole quantity such as 120 prints as
        /// "120" in the JSON.
        /// </summary>
        static string Line(double Quantity)
        {
            return "{\"UsageDetailId\":0,\"DocumentDetailId\":-1,\"ItemId\":1201,\"SKUId\":-1,\"PartyId\":-1,\"PartyBranchId\":-1,\"UOMId\":-1,\"UsageDetailQuantity\":" + Quantity + ","
                + "\"UsageDetailStartDate\":\"2026-05-01T00:00:00\",\"UsageDetailEndDate\":\"2026-05-31T00:00:00\"}";
        }

        /// <summary>
        /// UsageId 0 makes this a new usage in period 1203 under type 1202, with two lines of 120
        /// and 30. Only the usage date changes between callers.
        /// </summary>
        static string NewUsage(string Date)
        {
            return "{\"UsageId\":0,\"PeriodId\":1203,\"OUId\":1,\"BizTransactionTypeId\":1202,\"UsageUsageDate\":\"" + Date + "\",\"UsageReferenceNumber\":\"M-5\",\"UsageReferenceDate\":\"2026-05-04T00:00:00\","
                + "\"UsageStartDate\":\"2026-05-01T00:00:00\",\"UsageEndDate\":\"2026-05-31T00:00:00\",\"UsageDetailArray\":[" + Line(120) + "," + Line(30) + "]}";
        }

        [Fact]
        public void SaveUsageStoresTheUsageWithItsLinesUnderTheNextNumber()
        {
            // A new save returns the number it gave the usage: the type code US, a slash, and the
            // next sequence, 00001 after the reset.
            string number = (string)Program.Run("UsageBLL", "SaveUsage", new[] { NewUsage("2026-05-04T00:00:00") }, TestDatabase.Login());

            Assert.Equal("US/00001", number);
            // The header keeps the sent reference and period, and its created-by column is
            // expected to be 1, the test login's user.
            Assert.Equal(new[] { "US/00001 M-5 1203 1" }, TestDatabase.Rows("SELECT USAGENUMBER, REFERENCENUMBER, PERIODID, CREATEDBYID FROM TUSAGE"));
            // Lines are numbered 1 and 2 in the order they are sent.
            Assert.Equal(new[] { "1 1201 120", "2 1201 30" }, TestDatabase.Rows("SELECT d.SLNO, d.ITEMID, d.QUANTITY FROM TUSAGEDETAIL d JOIN TUSAGE u ON u.USAGEID = d.USAGEID ORDER BY d.SLNO"));
        }

        [Fact]
        public void SaveUsageRefusesADateOutsideThePeriod()
        {
            // A usage date past the end of period 1203 is refused. The refusal reaches the test
            // wrapped in TargetInvocationException.
            Assert.Throws<TargetInvocationException>(() => Program.Run("UsageBLL", "SaveUsage", new[] { NewUsage("2027-05-04T00:00:00") }, TestDatabase.Login()));

            // No usage row may remain after the refusal.
            Assert.Empty(TestDatabase.Rows("SELECT USAGEID FROM TUSAGE"));
        }

        static void TwoUsages()
        {
            TestDatabase.Execute("INSERT INTO TUSAGE (USAGEID, PERIODID, OUID, BIZTRANSACTIONTYPEID, USAGENUMBER, USAGEDATE, REFERENCENUMBER, REFERENCEDATE, STARTDATE, ENDDATE, CREATEDON, MODIFIEDON) VALUES "
                + "(1205, 1203, 1, 1202, 'US/00005', '2026-05-04', 'M-5', '2026-05-04', '2026-05-01', '2026-05-31', '2026-05-04', '2026-05-04'), (1206, 1203, 1, 1202, 'US/00006', '2026-06-04', 'M-6', '2026-06-04', '2026-06-01', '2026-06-30', '2026-06-04', '2026-06-04')");
            TestDatabase.Execute("INSERT INTO TUSAGEDETAIL (USAGEDETAILID, USAGEID, SLNO, ITEMID, QUANTITY, STARTDATE, ENDDATE) VALUES (12051, 1205, 1, 1201, 120, '2026-05-01', '2026-05-31'), (12052, 1205, 2, 1201, 30, '2026-05-01', '2026-05-31'), (12061, 1206, 1, 1201, 7, '2026-06-01', '2026-06-30')");
        }

        [Fact]
        public void SaveUsageOfAStoredUsageSentWithItsTwoLinesAndANewOneStoresTheNewLine()
        {
            TwoUsages();
            // Sends stored usage 1205 with its reference changed to M-5A. Its two lines keep their
            // ids 12051 and 12052, and a third line with id 0 and quantity 45 is added.
            string usage = "{\"UsageId\":1205,\"PeriodId\":1203,\"OUId\":1,\"BizTransactionTypeId\":1202,\"UsageNumber\":\"US/00005\",\"UsageUsageDate\":\"2026-05-04T00:00:00\",\"UsageReferenceNumber\":\"M-5A\",\"UsageReferenceDate\":\"2026-05-04T00:00:00\","
                + "\"UsageStartDate\":\"2026-05-01T00:00:00\",\"UsageEndDate\":\"2026-05-31T00:00:00\",\"UsageDetailArray\":["
                + Line(120).Replace("\"UsageDetailId\":0", "\"UsageDetailId\":12051") + "," + Line(30).Replace("\"UsageDetailId\":0", "\"UsageDetailId\":12052") + "," + Line(45) + "]}";

            string number = (string)Program.Run("UsageBLL", "SaveUsage", new[] { usage }, TestDatabase.Login());

            // Saving a stored usage keeps and returns its number instead of taking a new one.
            Assert.Equal("US/00005", number);
            // Only usage 1205 takes the new reference; usage 1206 stays as it was.
            Assert.Equal(new[] { "1205 M-5A", "1206 M-6" }, TestDatabase.Rows("SELECT USAGEID, REFERENCENUMBER FROM TUSAGE ORDER BY USAGEID"));
            // Contains checks only that the new 45 line was stored; the other lines are checked in
            // the next test.
            Assert.Contains("1201 45", TestDatabase.Rows("SELECT ITEMID, QUANTITY FROM TUSAGEDETAIL WHERE USAGEID = 1205"));
        }

        [Fact]
        public void SaveUsageOfAStoredUsageKeepsTheStoredLineSentAgainAndDropsTheOneLeftOut()
        {
            TwoUsages();
            string usage = "{\"UsageId\":1205,\"PeriodId\":1203,\"OUId\":1,\"BizTransactionTypeId\":1202,\"UsageNumber\":\"US/00005\",\"UsageUsageDate\":\"2026-05-04T00:00:00\",\"UsageReferenceNumber\":\"M-5\",\"UsageReferenceDate\":\"2026-05-04T00:00:00\","
                + "\"UsageStartDate\":\"2026-05-01T00:00:00\",\"UsageEndDate\":\"2026-05-31T00:00:00\",\"UsageDetailArray\":[" + Line(120).Replace("\"UsageDetailId\":0", "\"UsageDetailId\":12051") + "," + Line(45) + "]}";

            Program.Run("UsageBLL", "SaveUsage", new[] { usage }, TestDatabase.Login());

            Assert.Equal(new[] { "12051 120", "45" }, TestDatabase.Rows("SELECT CASE WHEN USAGEDETAILID = 12051 THEN '12051 ' ELSE '' END || QUANTITY FROM TUSAGEDETAIL WHERE USAGEID = 1205 ORDER BY QUANTITY DESC"));
        }

        [Fact]
        public void GetUsageGivesTheUsageWithItsLines()
        {
            TwoUsages();

            // The id is passed as a string, like every argument given to Program.Run.
            string json = (string)Program.Run("UsageBLL", "GetUsage", new[] { "1205" }, TestDatabase.Login());

            UsageDTO usage = JsonConvert.DeserializeObject<UsageDTO>(json);
            // The type code and period code are read through the usage's type and period ids, not
            // stored on the usage.
            Assert.Equal("US/00005 US FY26 M-5", usage.UsageNumber + " " + usage.BizTransactionTypeCode + " " + usage.PeriodCode + " " + usage.UsageReferenceNumber);
            // The lines carry the item code CALL of item 1201 and come back in their serial order.
            Assert.Equal(new[] { "1 CALL 120", "2 CALL 30" }, usage.UsageDetailArray.Select(d => d.UsageDetailSlNo + " " + d.ItemCode + " " + d.UsageDetailQuantity));
        }

        [Fact]
        public void GetSelectListUsageGivesTheUsagesOfTheCriteria()
        {
            TwoUsages();
            // EqualTo on Number matches only US/00006, so usage 1205 is left out.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Number\",\"FieldValue\":\"US/00006\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("UsageBLL", "GetSelectListUsage", new[] { "0", "10", criteria }, TestDatabase.Login());

            List<UsagePicklistDTO> usages = JsonConvert.DeserializeObject<List<UsagePicklistDTO>>(json);
            Assert.Equal(new[] { "1206 US/00006" }, usages.Select(u => u.Id + " " + u.Number));
        }

        [Fact]
        public void GetLoadUsageDetailGivesTheSalesOrderLinesInForceInThePeriodClippedToIt()
        {
            // Earlier runs may have left orders 1207 and 1208 and their masters behind, so they
            // are deleted before being inserted again.
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTID IN (1207, 1208)");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID IN (1207, 1208)");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 1204");
            TestDatabase.Execute("DELETE FROM MACCOUNT WHERE ACCOUNTID = 1205");
            TestDatabase.Execute("DELETE FROM MPARTY WHERE PARTYID = 1205");
            TestDatabase.Execute("DELETE FROM MPARTYBRANCH WHERE PARTYBRANCHID = 1206");
            // Sales orders are recognised by the transaction class of their type, so type 1204
            // uses the same class value as type 3185 below.
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (1204, 'SO', 'Sales order', -1799999905, 1, 1)");
            TestDatabase.Execute("INSERT INTO MACCOUNT (ACCOUNTID, ACCOUNTCODE, ACCOUNTNAME) VALUES (1205, 'CUST', 'Customer')");
            TestDatabase.Execute("INSERT INTO MPARTY (PARTYID, PARTYCODE, PARTYNAME) VALUES (1205, 'CUST', 'Customer')");
            TestDatabase.Execute("INSERT INTO MPARTYBRANCH (PARTYBRANCHID, PARTYBRANCHCODE, PARTYBRANCHNAME, PARTYID) VALUES (1206, 'CUST-1', 'Customer main', 1205)");
            // Order 1207 is in force in May, order 1208 in June.
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, BIZTRANSACTIONTYPEID, OUID, DOCUMENTNUMBER, DOCUMENTDATE, PARTYID, PARTYBRANCHID, EFFECTIVEFROM, EFFECTIVETO, DOCUMENTSTATUS) VALUES "
                + "(1207, 1204, 1, 'SO/00007', '2026-04-20', 1205, 1206, '2026-05-01', '2026-05-31', 1), (1208, 1204, 1, 'SO/00008', '2026-04-20', 1205, 1206, '2026-06-01', '2026-06-30', 1)");
            // Each order has one line of item 1201, and each line applies over its own order's
            // month.
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, SLNO, ITEMID, SKUID, APPLICABLEFROM, APPLICABLETO) VALUES (12071, 1207, 1, 1201, -1, '2026-05-01', '2026-05-31'), (12081, 1208, 1, 1201, -1, '2026-06-01', '2026-06-30')");
            // 10 to 20 May 2026 as epoch milliseconds.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"PeriodFromDate\",\"FieldValue\":\"1778371200000\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"PeriodToDate\",\"FieldValue\":\"1779235200000\",\"OperationType\":\"EqualTo\"}]}]}";

            // The call returns the order lines whose range overlaps the criteria range.
            string json = (string)Program.Run("UsageBLL", "GetLoadUsageDetail", new[] { "0", "10", criteria }, TestDatabase.Login());

            List<LoadUsageDetailDTO> lines = JsonConvert.DeserializeObject<List<LoadUsageDetailDTO>>(json);
            Assert.Equal(new[] { "SO/00007 12071 CALL CUST-1 2026-05-10 2026-05-20" }, lines.Select(l => l.DocumentNumber + " " + l.DocumentDetailId + " " + l.ItemCode + " " + l.PartyBranchCode + " " + l.FromdDate.ToString("yyyy-MM-dd") + " " + l.ToDate.ToString("yyyy-MM-dd")));
        }

        /// <summary>
        /// Sales order SO/3181 of unit 3187 (customer 3182, branch 3183), in force in May 2026, with line 31811 of item 1201
        /// in minutes (UOM 3184), and the document store's stand-in holding the user of the settings.
        /// </summary>
        static OutsideServicesStandIn ContractAndDocumentStore()
        {
            // Detail rows are deleted before their order, and every master is cleared before it is
            // inserted again.
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTID = 3181");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID = 3181");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 3185");
            TestDatabase.Execute("DELETE FROM MACCOUNT WHERE ACCOUNTID = 3182");
            TestDatabase.Execute("DELETE FROM MPARTY WHERE PARTYID = 3182");
            TestDatabase.Execute("DELETE FROM MPARTYBRANCH WHERE PARTYBRANCHID = 3183");
            TestDatabase.Execute("DELETE FROM MUOM WHERE UOMID = 3184");
            // Clears the file records under this object type, so the export test's single expected
            // record is the only one left.
            TestDatabase.Execute("DELETE FROM TALFRESCOFILE WHERE OBJECTTYPEID = -1399832082");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (3185, 'SO31', 'Sales order', -1799999905, 1, 1)");
            TestDatabase.Execute("INSERT INTO MACCOUNT (ACCOUNTID, ACCOUNTCODE, ACCOUNTNAME) VALUES (3182, 'TEL', 'Telecom customer')");
            TestDatabase.Execute("INSERT INTO MPARTY (PARTYID, PARTYCODE, PARTYNAME) VALUES (3182, 'TEL', 'Telecom customer')");
            TestDatabase.Execute("INSERT INTO MPARTYBRANCH (PARTYBRANCHID, PARTYBRANCHCODE, PARTYBRANCHNAME, PARTYID) VALUES (3183, 'TEL-1', 'Telecom main', 3182)");
            TestDatabase.Execute("INSERT INTO MUOM (UOMID, UOMCODE, UOMNAME) VALUES (3184, 'MIN', 'Minutes')");
            // Order 3181 belongs to unit 3187, not unit 1, and carries reference PO-77, which the
            // import copies into the usage.
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, BIZTRANSACTIONTYPEID, OUID, DOCUMENTNUMBER, DOCUMENTDATE, REFERENCENUMBER, REFERENCEDATE, PARTYID, PARTYBRANCHID, EFFECTIVEFROM, EFFECTIVETO, DOCUMENTSTATUS) VALUES "
                + "(3181, 3185, 3187, 'SO/3181', '2026-04-20', 'PO-77', '2026-04-18', 3182, 3183, '2026-05-01', '2026-05-31', 1)");
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, SLNO, ITEMID, SKUID, TRANSACTIONUOMID, APPLICABLEFROM, APPLICABLETO) VALUES (31811, 3181, 1, 1201, -1, 3184, '2026-05-01', '2026-05-31')");
            OutsideServicesStandIn standIn = new OutsideServicesStandIn(FrameworkSettings.CommonConfig("OutsideServicesStandIn"));
            standIn.Give(OutsideServicesStandIn.AlfrescoUsers, new { userId = FrameworkSettings.CommonConfig("AlfrescoUser"), password = FrameworkSettings.CommonConfig("AlfrescoPassword") });
            return standIn;
        }

        /// <summary>The other usage tests' sales order lists read every order in force: SO/3181 goes again.</summary>
        static void RemoveContract()
        {
            // Detail rows go before their order.
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTID = 3181");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID = 3181");
        }

        [Fact]
        public void ExportUsageDetailToExcelUploadsTheContractLinesToTheDocumentStoreAndGivesTheirLink()
        {
            // 10 to 20 May 2026 as epoch milliseconds.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"PeriodFromDate\",\"FieldValue\":\"1778371200000\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"PeriodToDate\",\"FieldValue\":\"1779235200000\",\"OperationType\":\"EqualTo\"}]}]}";
            string link;
            Newtonsoft.Json.Linq.JArray documents;
            using (OutsideServicesStandIn standIn = ContractAndDocumentStore())
            {
                // The finally block removes the order even when the export throws, so it cannot
                // leak into other tests.
                try
                {
                    // The export lists the orders of the login's unit.
                    Evrenia.FrameworkDAL.DTO.Login.LoginDTO login = TestDatabase.Login();
                    // Setting the work unit to 3187 makes the export pick up order 3181.
                    login.WorkOUId = 3187;
                    link = (string)Program.Run("UsageBLL", "ExportUsageDetailToExcel", new[] { "0", "10", criteria }, login);
                    documents = standIn.Held(OutsideServicesStandIn.AlfrescoNodes);
                }
                finally
                {
                    RemoveContract();
                }
            }

            // Exactly one file must have been uploaded.
            Newtonsoft.Json.Linq.JToken document = Assert.Single(documents);
            Assert.Equal("UsagesDetail.csv", (string)document["name"]);
            // The file has one header and one row per order line. Quantity is 0.00 because no
            // usage has been entered yet, and ContractDate is the order's document date. Splitting
            // on both line endings keeps the check independent of the line-ending style.
            Assert.Equal(new[] { "SlNo,DocumentDetailId,ItemName,ContractNumber,ContractDate,Party,Branch,Quantity,UOM", "1,31811,Call minutes,SO/3181,2026-04-20,Telecom customer,Telecom main,0.00,Minutes" },
                ((string)document["content"]).Split(new[] { "\r\n", "\n" }, System.StringSplitOptions.RemoveEmptyEntries));
            // The returned string starts with the store address from the settings, followed by the
            // content path of the uploaded node's id.
            Assert.StartsWith(FrameworkSettings.CommonConfig("AlfrescoUrl") + "/alfresco/api/-default-/public/alfresco/versions/1/nodes/" + (string)document["id"] + "/content?attachment=true", link);
            // The upload is recorded by node id and file name.
            Assert.Equal(new[] { (string)document["id"] + " UsagesDetail.csv" }, TestDatabase.Rows("SELECT CMSID, FILENAME FROM TALFRESCOFILE WHERE OBJECTTYPEID = -1399832082"));
        }

        [Fact]
        public void ImportUsageDetailToExcelSavesTheUsageOfTheFilledInFileFromTheDocumentStore()
        {
            string number;
            using (OutsideServicesStandIn standIn = ContractAndDocumentStore())
            {
                standIn.Give(OutsideServicesStandIn.AlfrescoNodes, new { id = "usage-3186", name = "UsagesDetail.csv",
                    content = "SlNo,DocumentDetailId,ItemName,ContractNumber,ContractDate,Party,Branch,Quantity,UOM\r\n1,31811,Call minutes,SO/3181,2026-04-20,Telecom customer,Telecom main,45,Minutes" });
                // The header sends no id, period, unit or reference. The save takes the period
                // from the login and the reference from the order.
                string usage = "{\"BizTransactionTypeId\":1202,\"UsageUsageDate\":\"2026-05-21T00:00:00\",\"UsageStartDate\":\"2026-05-10T00:00:00\",\"UsageEndDate\":\"2026-05-20T00:00:00\"}";

                // The usage is saved in the login's period.
                Evrenia.FrameworkDAL.DTO.Login.LoginDTO login = TestDatabase.Login();
                // Period 1203 is the one whose range holds the usage date.
                login.WorkPeriodId = 1203;
                try
                {
                    // The first argument names the node to read, and the second is the usage
                    // header.
                    number = (string)Program.Run("UsageBLL", "ImportUsageDetailToExcel", new[] { "usage-3186", usage }, login);
                }
                finally
                {
                    RemoveContract();
                }
            }

            // The constructor reset the numbering, so the import's save takes the first number,
            // US/00001.
            Assert.Equal("US/00001", number);
            // The reference PO-77 comes from order 3181. The start and end dates come from the
            // sent header, not from the order.
            Assert.Equal(new[] { "US/00001 PO-77 2026-05-10 2026-05-20" }, TestDatabase.Rows("SELECT USAGENUMBER, REFERENCENUMBER, TO_CHAR(STARTDATE, 'YYYY-MM-DD'), TO_CHAR(ENDDATE, 'YYYY-MM-DD') FROM TUSAGE"));
            Assert.Equal(new[] { "1 31811 1201 3182 3183 3184 45" }, TestDatabase.Rows("SELECT d.SLNO, d.DOCUMENTDETAILID, d.ITEMID, d.PARTYID, d.PARTYBRANCHID, d.UOMID, d.QUANTITY FROM TUSAGEDETAIL d JOIN TUSAGE u ON u.USAGEID = d.USAGEID"));
        }
    }
}
