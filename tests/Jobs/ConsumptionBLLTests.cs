/*
 * Checks the consumption report calls of ConsumptionBLL, run through Program.Run against the test
 * database. Each test first runs Issues, which rewrites the same masters and ledger rows for item
 * 1501, so the tests start from the same rows whatever ran before. Every call passes four strings:
 * a grouping number, two paging numbers and BoltCriteria. The paging test moves the second from 0
 * to 1 with 1 as the third. The JSON that comes back is read with StockReportRows.Fields, which
 * joins the named fields of each row with spaces.
 */
using Evrenia.MM.Example;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class ConsumptionBLLTests
    {
        /// <summary>
        /// The bolt (1501) with its category, sub category, group, brand, model and material
        /// account (consumption account 1501), issued for consumption (type 1507 of the consumption
        /// class -1799999917) in store 1501: 4 at 2.5 on 10 April and 1 back on 12 April, against
        /// allocation 1501 (type 1501) at work centre 1501 of department 1501.
        /// </summary>
        static void Issues()
        {
            // The masters from the stock-ledger tests must already hold item 1501, because the
            // MITEM UPDATE below changes no row when that item is missing.
            StockLedgerBLLTests.SetUpMasters();
            // Each master row is deleted by its id before it is inserted, so the insert does not
            // fail on a key left by an earlier run.
            TestDatabase.Execute("DELETE FROM MITEMCATEGORY WHERE ITEMCATEGORYID = 1501");
            TestDatabase.Execute("INSERT INTO MITEMCATEGORY (ITEMCATEGORYID, ITEMCATEGORYCODE, ITEMCATEGORYNAME) VALUES (1501, 'HW', 'Hardware')");
            TestDatabase.Execute("DELETE FROM MITEMSUBCATEGORY WHERE ITEMSUBCATEGORYID = 1501");
            TestDatabase.Execute("INSERT INTO MITEMSUBCATEGORY (ITEMSUBCATEGORYID, ITEMSUBCATEGORYCODE, ITEMSUBCATEGORYNAME) VALUES (1501, 'FAST', 'Fasteners')");
            TestDatabase.Execute("DELETE FROM MITEMGROUP WHERE ITEMGROUPID = 1501");
            TestDatabase.Execute("INSERT INTO MITEMGROUP (ITEMGROUPID, ITEMGROUPCODE, ITEMGROUPNAME) VALUES (1501, 'STD', 'Standard')");
            TestDatabase.Execute("DELETE FROM MITEMBRAND WHERE ITEMBRANDID = 1501");
            TestDatabase.Execute("INSERT INTO MITEMBRAND (ITEMBRANDID, ITEMBRANDCODE, ITEMBRANDNAME) VALUES (1501, 'ACME', 'Acme')");
            TestDatabase.Execute("DELETE FROM MMODEL WHERE MODELID = 1501");
            TestDatabase.Execute("INSERT INTO MMODEL (MODELID, MODELCODE, MODELNAME) VALUES (1501, 'M8', 'M8')");
            TestDatabase.Execute("DELETE FROM MACCOUNT WHERE ACCOUNTID = 1501");
            TestDatabase.Execute("INSERT INTO MACCOUNT (ACCOUNTID, ACCOUNTCODE, ACCOUNTNAME) VALUES (1501, 'CONS', 'Consumption')");
            TestDatabase.Execute("DELETE FROM MMATERIALACCOUNT WHERE MATERIALACCOUNTID = 1501");
            TestDatabase.Execute("INSERT INTO MMATERIALACCOUNT (MATERIALACCOUNTID, MATERIALACCOUNTCODE, MATERIALACCOUNTNAME, CONSUMPTIONACCOUNTID) VALUES (1501, 'MAT', 'Materials', 1501)");
            // Links the bolt to the masters above, so the report can find its category, brand,
            // model and material account.
            TestDatabase.Execute("UPDATE MITEM SET CATEGORYID = 1501, SUBCATEGORYID = 1501, ITEMGROUPID = 1501, ITEMBRANDID = 1501, MODELID = 1501, MATERIALACCOUNTID = 1501 WHERE ITEMID = 1501");
            TestDatabase.Execute("DELETE FROM MUOM WHERE UOMID = 1501");
            TestDatabase.Execute("INSERT INTO MUOM (UOMID, UOMCODE, UOMNAME) VALUES (1501, 'NOS', 'Numbers')");
            TestDatabase.Execute("DELETE FROM MALLOCATIONTYPE WHERE ALLOCATIONTYPEID = 1501");
            TestDatabase.Execute("INSERT INTO MALLOCATIONTYPE (ALLOCATIONTYPEID, ALLOCATIONTYPECODE, ALLOCATIONTYPENAME) VALUES (1501, 'JOB', 'Job')");
            TestDatabase.Execute("DELETE FROM MALLOCATION WHERE ALLOCATIONID = 1501");
            TestDatabase.Execute("INSERT INTO MALLOCATION (ALLOCATIONID, ALLOCATIONNAME, ALLOCATIONSHORTNAME, ALLOCATIONTYPEID) VALUES (1501, 'Job 1', 'J1', 1501)");
            TestDatabase.Execute("DELETE FROM MDEPARTMENT WHERE DEPARTMENTID = 1501");
            TestDatabase.Execute("INSERT INTO MDEPARTMENT (DEPARTMENTID, DEPARTMENTCODE, DEPARTMENTNAME) VALUES (1501, 'MNT', 'Maintenance')");
            TestDatabase.Execute("DELETE FROM MWORKCENTER WHERE WORKCENTERID = 1501");
            TestDatabase.Execute("INSERT INTO MWORKCENTER (WORKCENTERID, WORKCENTERCODE, WORKCENTERNAME, DEPARTMENTID) VALUES (1501, 'WC1', 'Press shop', 1501)");
            // The type row is deleted and inserted again, but the class row is upserted: a class
            // row already there keeps its code and stock post type, and only ISCONSUMPTION is set
            // to 0.
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 1507");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONCLASS (BIZTRANSACTIONCLASSID, BIZTRANSACTIONCLASSCODE, STOCKPOSTTYPE, ISCONSUMPTION) VALUES (-1799999917, 'CONS', 1, 0) ON CONFLICT (BIZTRANSACTIONCLASSID) DO UPDATE SET ISCONSUMPTION = 0");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (1507, 'CIS', 'Consumption issue', -1799999917, 1, 1)");
            // The sixth argument is 1 here and 0 on the next line, matching the issue and the
            // return in the summary: 4 out and 1 back leaves a net of 3.
            StockReportRows.Ledger(1, "CIS/1", "2026-04-10", 1507, 1501, 1, 4, 2.5);
            StockReportRows.Ledger(2, "CIS/2", "2026-04-12", 1507, 1501, 0, 1, 2.5);
            // The ledger helper does not set UOM, allocation or work centre, so they are filled in
            // afterwards. The report needs them for the NOS unit, the JOB allocation type and the
            // MNT department, which it reaches through work centre 1501.
            TestDatabase.Execute("UPDATE TSTOCKLEDGER SET UOMID = 1501, ALLOCATIONID = 1501, WORKCENTERID = 1501 WHERE ITEMID = 1501");
        }

        /// <summary>
        /// Filters on ItemId 1501 only, so ledger rows of other items left in the database do not
        /// reach the report.
        /// </summary>
        static readonly string BoltCriteria = StockReportRows.Criteria(null, null, "ItemId", "1501");

        [Fact]
        public void GetConsumptionDetailGivesTheNetIssuesOfEachItemAndSku()
        {
            Issues();

            // Grouping 0 gives one row per item and SKU, as the first assertion reads it.
            string byItem = (string)Program.Run("ConsumptionBLL", "GetConsumptionDetail", new[] { "0", "0", "10", BoltCriteria }, TestDatabase.Login());
            // Grouping 10 gives one row per department, reached through the work centre.
            string byDepartment = (string)Program.Run("ConsumptionBLL", "GetConsumptionDetail", new[] { "10", "0", "10", BoltCriteria }, TestDatabase.Login());

            // Net quantity 4 − 1 = 3, and value 3 × 2.5 = 7.5. The good quantity equals the issued
            // quantity.
            Assert.Equal(new[] { "BOLT BOLT-S NOS 3 3 7.5" }, StockReportRows.Fields(byItem, "ItemCode", "SkuCode", "UOM", "IssueQuantity", "IssueGoodQuantity", "IssueValue"));
            // The same 3 and 7.5, now under the department of work centre 1501.
            Assert.Equal(new[] { "MNT Maintenance BOLT 3 7.5" }, StockReportRows.Fields(byDepartment, "Code", "Name", "ItemCode", "IssueQuantity", "IssueValue"));
        }

        [Fact]
        public void GetConsumptionDetailGivesEveryPageTheTotalsOfTheConsumptionRows()
        {
            Issues();
            // 2 more bolts issued under the nut's SKU (a second row) and a receipt of 10 bolts
            // whose class (1501) is not one of the consumption classes the rows are taken from.
            StockReportRows.Ledger(3, "CIS/3", "2026-04-13", 1507, 1501, 1, 2, 2.5);
            // Issued on 11 April, between the two earlier issues, so only its class keeps it out
            // of the totals.
            StockReportRows.Ledger(4, "GRN/C4", "2026-04-11", 1501, 1501, 0, 10, 2.5);
            // Runs again because the two new ledger rows also need UOM, allocation and work centre
            // before the report will show them.
            TestDatabase.Execute("UPDATE TSTOCKLEDGER SET UOMID = 1501, ALLOCATIONID = 1501, WORKCENTERID = 1501 WHERE ITEMID = 1501");
            // Moving CIS/3 to SKU 1502 makes a second item-and-SKU row, so a page size of 1 gives
            // two pages.
            TestDatabase.Execute("UPDATE TSTOCKLEDGER SET SKUID = 1502 WHERE STOCKLEDGERNUMBER = 'CIS/3'");
            TestDatabase.Execute("UPDATE MBIZTRANSACTIONCLASS SET ISCONSUMPTION = 0 WHERE BIZTRANSACTIONCLASSID = 1501");

            // Page size 1, first page.
            string first = (string)Program.Run("ConsumptionBLL", "GetConsumptionDetail", new[] { "0", "0", "1", BoltCriteria }, TestDatabase.Login());
            // Page size 1, next page.
            string second = (string)Program.Run("ConsumptionBLL", "GetConsumptionDetail", new[] { "0", "1", "1", BoltCriteria }, TestDatabase.Login());

            // Total quantity 4 − 1 + 2 = 5, and value 5 × 2.5 = 12.5. The receipt of 10 is not
            // counted. Both pages show the same totals, so the totals cover every row and not just
            // the page shown.
            Assert.Equal(new[] { "5 12.5" }, StockReportRows.Fields(first, "TotalIssueQuantity", "TotalIssueValue"));
            Assert.Equal(new[] { "5 12.5" }, StockReportRows.Fields(second, "TotalIssueQuantity", "TotalIssueValue"));
        }

        [Fact]
        public void GetConsumptionSummaryGivesTheNetIssuesOfEachGroup()
        {
            Issues();

            // Grouping 7 groups by allocation type.
            string json = (string)Program.Run("ConsumptionBLL", "GetConsumptionSummary", new[] { "7", "0", "10", BoltCriteria }, TestDatabase.Login());

            // JOB is the type of allocation 1501, and the net issues are again 3 and 7.5.
            Assert.Equal(new[] { "JOB Job 3 7.5" }, StockReportRows.Fields(json, "Code", "Name", "IssueQuantity", "IssueValue"));
        }
    }
}
