/*
 * Tests the non-conformance report logic end to end through Program.Run: picklists, the document
 * lookup, delete, the detailed report and its count, building an MM document from a report, and
 * Save with its actions. The constructor runs before each test. It empties the report tables child
 * first and seeds transaction type 1481, the shaft 1482, the gear 1483, and three reports with one
 * material line each and actions on the first two. WriteTheSupplierBranchInspectorAndShaftSKU adds
 * the party, address, employee and SKU rows that the MM and save tests read. ANewReportOnTheShaft
 * clears the seeded reports and returns the JSON that Save receives.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.NCR;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class NCRBLLTests
    {
        public NCRBLLTests()
        {
            // Root-cause rows go first, then actions, materials and reports, so each child table
            // is emptied before the table it points to.
            TestDatabase.Execute("DELETE FROM TNCRRCA");
            TestDatabase.Execute("DELETE FROM TNCRACTION");
            TestDatabase.Execute("DELETE FROM TNCRMATERIAL");
            TestDatabase.Execute("DELETE FROM TNCR");
            // Only the rows with these fixed ids are deleted and rewritten, leaving other
            // transaction types and items alone.
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 1481");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID IN (1482, 1483)");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (1481, 'NCR', 'Non-conformance', -1, 1, 1)");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (1482, 'SHAFT', 'Drive shaft'), (1483, 'GEAR', 'Spur gear')");
            // Report 3 is numbered XC-3, so a Like on NC- skips it; statuses 0 and 1 come back as
            // Pending and Open in the picklist test.
            TestDatabase.Execute("INSERT INTO TNCR (NCRID, BIZTRANSACTIONTYPEID, NCRNUMBER, DOCUMENTNUMBER, NCRSTATUS) VALUES (1, 1481, 'NC-1', 'GRN-7', 1), (2, 1481, 'NC-2', 'GRN-3', 0), (3, 1481, 'XC-3', 'GRN-9', 2)");
            TestDatabase.Execute("INSERT INTO TNCRMATERIAL (NCRMATERIALID, NCRID, SLNO, ITEMID, NCQUANTITY) VALUES (11, 1, 1, 1482, 4), (21, 2, 1, 1483, 2), (31, 3, 1, 1482, 1)");
            // Action 12 hangs on material 11 of report 1 and action 22 on material 21 of report 2;
            // report 3 has none.
            TestDatabase.Execute("INSERT INTO TNCRACTION (NCRACTIONID, NCRMATERIALID, NCRID, SLNO, ACTIONTYPE) VALUES (12, 11, 1, 1, 3), (22, 21, 2, 1, 1)");
        }

        [Fact]
        public void GetSelectListNCRGivesTheMatchingReportsWithTheirItemsInDocumentOrder()
        {
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Number\",\"FieldValue\":\"NC-\",\"OperationType\":\"Like\"}]}]}";

            string json = (string)Program.Run("NCRBLL", "GetSelectListNCR", new[] { criteria }, TestDatabase.Login());

            List<NCRPicklistDTO> reports = JsonConvert.DeserializeObject<List<NCRPicklistDTO>>(json);
            // Only reports 1 and 2 match. They come back ordered by document number, GRN-3 before
            // GRN-7, not by id, with the item code taken from each report's material line.
            Assert.Equal(new[] { "2 NC-2 GRN-3 Pending GEAR", "1 NC-1 GRN-7 Open SHAFT" }, reports.Select(r => r.Id + " " + r.Number + " " + r.DocumentNumber + " " + r.NCRStatusName + " " + r.ItemCode));
        }

        [Fact]
        public void GetDocumentIdGivesTheDocumentsOfTheTypeWithRejectedLines()
        {
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTID IN (1484, 1485, 1486)");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID IN (1484, 1485, 1486)");
            // Document 1484 has the type and two rejected lines, 1485 has the type but a rejected
            // quantity of 0, and 1486 has rejected stock under another type.
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, BIZTRANSACTIONTYPEID, DOCUMENTNUMBER) VALUES (1484, 1481, 'GRN-7'), (1485, 1481, 'GRN-8'), (1486, 1, 'GRN-9')");
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, REJECTEDQUANTITY) VALUES (14841, 1484, 2), (14842, 1484, 1), (14851, 1485, 0), (14861, 1486, 5)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"BizTransactionType.Id\",\"FieldValue\":\"1481\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("NCRBLL", "GetDocumentId", new[] { criteria }, TestDatabase.Login());

            List<DoumentPicklistDTO> documents = JsonConvert.DeserializeObject<List<DoumentPicklistDTO>>(json);
            // Only 1484 qualifies, and it appears once although two of its lines are rejected;
            // Name carries the document number.
            Assert.Equal(new[] { "1484 GRN-7" }, documents.Select(d => d.Id + " " + d.Name));
        }

        [Fact]
        public void DeleteRemovesOnlyTheReportWithItsLinesAndActions()
        {
            bool deleted = (bool)Program.Run("NCRBLL", "Delete", new[] { "1" }, TestDatabase.Login());

            Assert.True(deleted);
            // Report 1, its material 11 and its action 12 are gone; everything belonging to
            // reports 2 and 3 stays.
            Assert.Equal(new[] { "2", "3" }, TestDatabase.Rows("SELECT NCRID FROM TNCR ORDER BY NCRID"));
            Assert.Equal(new[] { "21", "31" }, TestDatabase.Rows("SELECT NCRMATERIALID FROM TNCRMATERIAL ORDER BY NCRMATERIALID"));
            Assert.Equal(new[] { "22" }, TestDatabase.Rows("SELECT NCRACTIONID FROM TNCRACTION"));
        }
            [Fact]
        public void GetNCRReportDetailsGivesTheReportsWithTheirMastersMaterialActionAndRootCauses()
        {
            // Only report 1 gets these master columns set to -1, and the result then holds it
            // alone, so reports 2 and 3, left without them, are not listed.
            TestDatabase.Execute("UPDATE TNCR SET NCRSUPPLIERCATEGORYID = -1, WORKCENTERID = -1, NCRPROCESSID = -1, EMPLOYEEID = -1, OBSERVEDBYID = -1, NCRAISEDBYID = -1, NCAPPROVEDBYID = -1, CLOSEDBYID = -1, ROOTCAUSEID = -1, DEFECTID = -1 WHERE NCRID = 1");
            TestDatabase.Execute("INSERT INTO TNCRRCA (NCRRCAID, NCRID, NCRMATERIALID, RCSLNO, ROOTCAUSE, RCVERIFIEDBYID, WHY1) VALUES (13, 1, 11, 1, 'Worn tool', -1, 'Tool not changed')");

            string json = (string)Program.Run("NCRBLL", "GetNCRReportDetails", new[] { "0", "10", "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[]}]}" }, TestDatabase.Login());

            Newtonsoft.Json.Linq.JToken report = Assert.Single(Newtonsoft.Json.Linq.JArray.Parse(json));
            // Each report row flattens header, transaction type, material and action: NC quantity
            // 4 comes from material 11 and action type 3 from action 12.
            Assert.Equal("NC-1 NCR GRN-7 SHAFT 4 3", report["NCRNumber"] + " " + report["BIZTransactionTypeCode"] + " " + report["NCRDocumentNumber"] + " " + report["ItemCode"] + " " + (double)report["NCRMaterialNCRQuantity"] + " " + report["NCRActionActionType"]);
            Assert.Equal(new[] { "Worn tool Tool not changed" }, report["NCRRCADTOs"].Select(r => r["RootCause"] + " " + r["Why1"]));
        }

        [Fact]
        public void GetNCRReportDetailsGivesTheDefectsNameBesideItsCode()
        {
            TestDatabase.Execute("DELETE FROM MDEFECT WHERE DEFECTID = 14822");
            TestDatabase.Execute("INSERT INTO MDEFECT (DEFECTID, DEFECTCODE, DEFECTNAME) VALUES (14822, 'SCR', 'Surface scratch')");
            // DefectId points report 1 at defect 14822, whose code and name the report row must
            // carry side by side.
            TestDatabase.Execute("UPDATE TNCR SET NCRSUPPLIERCATEGORYID = -1, WORKCENTERID = -1, NCRPROCESSID = -1, EMPLOYEEID = -1, OBSERVEDBYID = -1, NCRAISEDBYID = -1, NCAPPROVEDBYID = -1, CLOSEDBYID = -1, ROOTCAUSEID = -1, DEFECTID = 14822 WHERE NCRID = 1");

            string json = (string)Program.Run("NCRBLL", "GetNCRReportDetails", new[] { "0", "10", "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[]}]}" }, TestDatabase.Login());

            Newtonsoft.Json.Linq.JToken report = Assert.Single(Newtonsoft.Json.Linq.JArray.Parse(json));
            Assert.Equal("SCR Surface scratch", report["DefectCode"] + " " + report["DefectName"]);
        }

        [Fact]
        public void GetNCRReportDetailsCountsTheReportsItListsThoughTheyNameNoSupplierBranch()
        {
            // Reports 1 and 2 both get the master columns but no supplier branch, so the check is
            // that a missing branch drops a report from neither the list nor the count.
            TestDatabase.Execute("UPDATE TNCR SET NCRSUPPLIERCATEGORYID = -1, WORKCENTERID = -1, NCRPROCESSID = -1, EMPLOYEEID = -1, OBSERVEDBYID = -1, NCRAISEDBYID = -1, NCAPPROVEDBYID = -1, CLOSEDBYID = -1, ROOTCAUSEID = -1, DEFECTID = -1, PARTYBRANCHID = NULL WHERE NCRID IN (1, 2)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[]}]}";

            string json = (string)Program.Run("NCRBLL", "GetNCRReportDetails", new[] { "0", "10", criteria }, TestDatabase.Login());
            // A fourth argument of true makes the call return the count as a string instead of the
            // rows.
            string count = (string)Program.Run("NCRBLL", "GetNCRReportDetails", new[] { "0", "10", criteria, "true" }, TestDatabase.Login());

            Assert.Equal(2, Newtonsoft.Json.Linq.JArray.Parse(json).Count);
            Assert.Equal("2", count);
        }
            /// <summary>
        /// Supplier branch 14819 (party 14818, address in Bengaluru, currency 14813) and inspector
        /// 14820; the shaft (1482) counted in numbers (14811) with its default SKU 14812.
        /// </summary>
        private static void WriteTheSupplierBranchInspectorAndShaftSKU()
        {
            // Rows with fixed ids are deleted before being written again, the branch before its
            // party and address; the shared lookup rows below use ON CONFLICT DO NOTHING instead
            // and are kept when already present.
            TestDatabase.Execute("DELETE FROM MPARTYBRANCH WHERE PARTYBRANCHID = 14819");
            TestDatabase.Execute("DELETE FROM MPARTY WHERE PARTYID = 14818");
            TestDatabase.Execute("DELETE FROM MADDRESS WHERE ADDRESSID = 14817");
            TestDatabase.Execute("DELETE FROM MEMPLOYEE WHERE EMPLOYEEID = 14820");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 14812");
            TestDatabase.Execute("INSERT INTO MUOM (UOMID, UOMCODE, UOMNAME) VALUES (14811, 'NOS', 'Numbers') ON CONFLICT DO NOTHING");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME, ITEMID) VALUES (14812, 'SHAFT-S', 'Shaft', 1482)");
            // The GetMMFromNCR test expects its line to show this unit, NOS, and this SKU,
            // SHAFT-S, for the shaft.
            TestDatabase.Execute("UPDATE MITEM SET STOCKUOMID = 14811, DEFAULTSKUID = 14812 WHERE ITEMID = 1482");
            TestDatabase.Execute("INSERT INTO MCURRENCY (CURRENCYID, CURRENCYCODE, CURRENCYDECIMAL) VALUES (14813, 'RS', 2) ON CONFLICT DO NOTHING");
            TestDatabase.Execute("INSERT INTO MCITY (CITYID, CITYCODE, CITYNAME) VALUES (14814, 'BLR', 'Bengaluru') ON CONFLICT DO NOTHING");
            TestDatabase.Execute("INSERT INTO MREGION (REGIONID, REGIONCODE, REGIONNAME) VALUES (14815, 'KA', 'Karnataka') ON CONFLICT DO NOTHING");
            TestDatabase.Execute("INSERT INTO MCOUNTRY (COUNTRYID, COUNTRYCODE, COUNTRYNAME) VALUES (14816, 'XL', 'Xland') ON CONFLICT DO NOTHING");
            TestDatabase.Execute("INSERT INTO MADDRESS (ADDRESSID, ADDRESSLINE1, ZIPCODE, CITYID, STANDARDREGIONID, COUNTRYID) VALUES (14817, 'MG Road', '560001', 14814, 14815, 14816)");
            TestDatabase.Execute("INSERT INTO MPARTY (PARTYID, PARTYCODE, PARTYNAME) VALUES (14818, 'SUP1', 'Supplier one')");
            // The branch carries the default address and the currency that the MM head is expected
            // to show as its bill-to and ship-to address and as currency RS.
            TestDatabase.Execute("INSERT INTO MPARTYBRANCH (PARTYBRANCHID, PARTYBRANCHCODE, PARTYBRANCHNAME, PARTYID, DEFAULTADDRESSID, CURRENCYID) VALUES (14819, 'SUP1-BLR', 'Bengaluru office', 14818, 14817, 14813)");
            TestDatabase.Execute("INSERT INTO MEMPLOYEE (EMPLOYEEID, EMPLOYEECODE, EMPLOYEENAME) VALUES (14820, 'QA1', 'Inspector')");
        }

        [Fact]
        public void GetMMFromNCRGivesADocumentToTheSupplierBranchWithTheReportsMaterialAtItsRate()
        {
            WriteTheSupplierBranchInspectorAndShaftSKU();
            // The report names branch 14819 and raiser 14820, who shows up on the MM head as the
            // incharge QA1.
            TestDatabase.Execute("UPDATE TNCR SET NCRDATE = '2026-05-04', PARTYBRANCHID = 14819, NCRAISEDBYID = 14820 WHERE NCRID = 1");
            // The MM line is expected to carry QUANTITY 3, not NCQUANTITY 4: 3 at rate 2.5 gives a
            // net value of 7.5.
            TestDatabase.Execute("UPDATE TNCRMATERIAL SET QUANTITY = 3, RATE = 2.5 WHERE NCRMATERIALID = 11");

            string json = (string)Program.Run("NCRBLL", "GetMMFromNCR", new[] { "1" }, TestDatabase.Login());

            Newtonsoft.Json.Linq.JObject head = Newtonsoft.Json.Linq.JObject.Parse(json);
            // Ship-to and bill-to both resolve to the one branch and its address; the head date is
            // the report date, and the tax transaction type stays -1.
            Assert.Equal("SUP1 SUP1-BLR SUP1-BLR MG Road Bengaluru Karnataka Xland RS QA1 2026-05-04 -1", head["PartyCode"] + " " + head["PartyBranchCode"] + " " + head["ShipToPartyBranchCode"] + " " + head["BillToAddressLine1"] + " " + head["BillToAddressCityName"] + " " + head["ShipToAddressStandardRegionName"] + " " + head["ShipToAddressCountryName"] + " " + head["CurrencyCode"] + " " + head["InchargeCode"] + " " + ((System.DateTime)head["MMHeadDate"]).ToString("yyyy-MM-dd") + " " + head["TaxTransactionTypeId"]);
            Assert.Equal(7.5, (double)head["MMHeadTotalNetValue"]);
            Assert.Equal(new[] { "SHAFT SHAFT-S NOS 3 2.5 7.5" }, head["MMDetailArray"].Select(d => d["ItemCode"] + " " + d["SKUCode"] + " " + d["TransactionUOMCode"] + " " + (double)d["MMDetailTransactionQuantity"] + " " + (double)d["MMDetailRate"] + " " + (double)d["MMDetailItemNetValue"]));
        }

        [Fact]
        public void GetMMFromNCRTotalsTheQuantitiesOfTheLinesNotTheirValues()
        {
            WriteTheSupplierBranchInspectorAndShaftSKU();
            TestDatabase.Execute("UPDATE TNCR SET PARTYBRANCHID = 14819, NCRAISEDBYID = 14820 WHERE NCRID = 1");
            TestDatabase.Execute("UPDATE TNCRMATERIAL SET QUANTITY = 3, RATE = 2.5 WHERE NCRMATERIALID = 11");

            string json = (string)Program.Run("NCRBLL", "GetMMFromNCR", new[] { "1" }, TestDatabase.Login());

            // The single line has quantity 3 and value 7.5, so a total of 3 shows that the head
            // sums quantities.
            Assert.Equal(3, (double)Newtonsoft.Json.Linq.JObject.Parse(json)["MMHeadTotalQuantity"]);
        }

        /// <summary>
        /// The save takes its ids from the NCR auto-number, which starts at 1 on a fresh database:
        /// the reports the constructor wrote are removed first.
        /// </summary>
        private static string ANewReportOnTheShaft(int ObjectTypeId, string Action)
        {
            // Actions and materials are emptied before reports, child first, so the saved report
            // is the only one left for the single-row reads.
            TestDatabase.Execute("DELETE FROM TNCRACTION");
            TestDatabase.Execute("DELETE FROM TNCRMATERIAL");
            TestDatabase.Execute("DELETE FROM TNCR");
            // The type's generation setting is fixed at 1; with it, Save is expected to keep and
            // return the number NC-9 given in the JSON.
            TestDatabase.Execute("UPDATE MBIZTRANSACTIONTYPE SET NOGENERATIONTYPE = 1 WHERE BIZTRANSACTIONTYPEID = 1481");
            // Action is spliced in as raw JSON, so a caller can pass several action objects joined
            // by commas. NCRObjectId 14899 and NCRDocumentNumber PR-14899 match the production
            // line and production number that the stock-return tests set up.
            return "{\"NCRId\":0,\"BIZTransactionTypeId\":1481,\"OUId\":1,\"NCRNumber\":\"NC-9\",\"NCRDate\":\"2026-05-04T00:00:00\",\"PartyBranchId\":14819,\"RaisedById\":14820,"
                + "\"AllocationId\":-1,\"ObjectTypeId\":" + ObjectTypeId + ",\"NCRObjectId\":14899,\"NCRDocumentNumber\":\"PR-14899\","
                + "\"NCRMaterialArray\":[{\"NCRMaterialSlNo\":1,\"ItemId\":1482,\"SKUId\":14812,\"NCRMaterialNCRQuantity\":4,\"NCRMaterialRate\":2.5,\"NCRMaterialQuantity\":4,"
                + "\"NCRActionArray\":[" + Action + "]}]}";
        }

        [Fact]
        public void SaveStoresANewReportWithItsMaterialItsActionAndItsAllocation()
        {
            WriteTheSupplierBranchInspectorAndShaftSKU();
            string report = ANewReportOnTheShaft(-1, "{\"NCRActionSlno\":1,\"NCRActionNature\":1,\"NCRActionActionType\":3,\"NCRActionParticulars\":\"Rework\",\"WorkCenterId\":-1,\"PartyBranchId\":-1,\"AssignToEmployeeId\":-1,\"TaskId\":-1}");

            // Save returns the report number rather than an id, so the id is read back from TNCR.
            string number = (string)Program.Run("NCRBLL", "Save", new[] { report }, TestDatabase.Login());

            Assert.Equal("NC-9", number);
            string id = TestDatabase.Rows("SELECT NCRID FROM TNCR").Single();
            // Save also creates an allocation row whose short name is the report number.
            Assert.Equal(new[] { "NC-9 1481 14819 14820 NC-9" }, TestDatabase.Rows("SELECT n.NCRNUMBER, n.BIZTRANSACTIONTYPEID, n.PARTYBRANCHID, n.NCRAISEDBYID, a.ALLOCATIONSHORTNAME FROM TNCR n JOIN MALLOCATION a ON a.ALLOCATIONID = n.ALLOCATIONID"));
            Assert.Equal(new[] { id + " 1 1482 14812 4 2.5" }, TestDatabase.Rows("SELECT NCRID, SLNO, ITEMID, SKUID, NCQUANTITY, RATE FROM TNCRMATERIAL"));
            // The action is joined to its material line to confirm it is stored under that line
            // and under the new report.
            Assert.Equal(new[] { id + " 1 3 Rework" }, TestDatabase.Rows("SELECT a.NCRID, a.SLNO, a.ACTIONTYPE, a.PARTICULARS FROM TNCRACTION a JOIN TNCRMATERIAL m ON m.NCRMATERIALID = a.NCRMATERIALID"));
        }

        [Fact]
        public void SaveRefusesAStockReturnOnAProductionLineThatIsNotThere()
        {
            WriteTheSupplierBranchInspectorAndShaftSKU();
            TestDatabase.Execute("DELETE FROM TPRODUCTIONDETAIL WHERE PRODUCTIONDETAILID = 14899");
            // With this object type and action type 5, Save checks the production document
            // PR-14899. Its detail 14899 was deleted just above, so the save must fail.
            string report = ANewReportOnTheShaft(-1399999705, "{\"NCRActionSlno\":1,\"NCRActionNature\":0,\"NCRActionActionType\":5,\"WorkCenterId\":-1,\"PartyBranchId\":-1,\"AssignToEmployeeId\":-1,\"TaskId\":-1}");

            System.Exception refused = Assert.ThrowsAny<System.Exception>(() => Program.Run("NCRBLL", "Save", new[] { report }, TestDatabase.Login()));

            // The message is read from the inner exception when there is one, else from the
            // exception itself; an empty TNCR shows the failed save kept no report.
            Assert.Contains("Production document is not found please check the document number.PR-14899", (refused.InnerException ?? refused).Message);
            Assert.Empty(TestDatabase.Rows("SELECT NCRID FROM TNCR"));
        }

        [Fact]
        public void SaveReturnsTheRejectedQuantityOfTheProductionOnceForTwoStockReturnActions()
        {
            WriteTheSupplierBranchInspectorAndShaftSKU();
            TestDatabase.Execute("DELETE FROM TPRODUCTIONDETAIL WHERE PRODUCTIONDETAILID = 14899");
            TestDatabase.Execute("DELETE FROM TPRODUCTION WHERE PRODUCTIONID = 14898");
            TestDatabase.Execute("INSERT INTO MORGANIZATIONUNIT (OUID, ORGANIZATIONUNITCODE) VALUES (1, 'OU1') ON CONFLICT DO NOTHING");
            TestDatabase.Execute("INSERT INTO MSTORE (STOREID, STORECODE, STORENAME) VALUES (14897, 'QS', 'Quality store') ON CONFLICT DO NOTHING");
            // Production 14898 carries the number PR-14899 that the report names, with stock
            // posting on and store 14897 as both source and destination.
            TestDatabase.Execute("INSERT INTO TPRODUCTION (PRODUCTIONID, PRODUCTIONNUMBER, OUID, FROMSTOREID, TOSTOREID, ISSTOCKPOST) VALUES (14898, 'PR-14899', 1, 14897, 14897, 1)");
            // Its detail 14899 holds a rejected quantity of 4 of the shaft and SKU that the report
            // uses.
            TestDatabase.Execute("INSERT INTO TPRODUCTIONDETAIL (PRODUCTIONDETAILID, PRODUCTIONID, ITEMID, SKUID, REJECTEDQUANTITY) VALUES (14899, 14898, 1482, 14812, 4)");
            // The slot is filled with Replace rather than string.Format, since Format would read
            // the JSON braces as format items and throw.
            string action = "{\"NCRActionSlno\":{0},\"NCRActionNature\":0,\"NCRActionActionType\":5,\"WorkCenterId\":-1,\"PartyBranchId\":-1,\"AssignToEmployeeId\":-1,\"TaskId\":-1}";
            string report = ANewReportOnTheShaft(-1399999705, action.Replace("{0}", "1") + "," + action.Replace("{0}", "2"));

            Program.Run("NCRBLL", "Save", new[] { report }, TestDatabase.Login());

            // The ledger rows are captured first. The cleanup then runs before the assertion, so a
            // failing check cannot leave the production and stock rows behind.
            List<string> returned = TestDatabase.Rows("SELECT ITEMID, STOREID, STOCKPOSTTYPE, QUANTITY FROM TSTOCKLEDGER WHERE STOREID = 14897");
            TestDatabase.Execute("DELETE FROM TSTOCKLEDGER WHERE STOREID = 14897");
            TestDatabase.Execute("DELETE FROM TSTOCKPOSITION WHERE STOREID = 14897");
            TestDatabase.Execute("DELETE FROM TPRODUCTIONDETAIL WHERE PRODUCTIONDETAILID = 14899");
            TestDatabase.Execute("DELETE FROM TPRODUCTION WHERE PRODUCTIONID = 14898");
            // Two stock-return actions on the same line give one ledger row for quantity 4, not
            // two rows or 8.
            Assert.Equal(new[] { "1482 14897 0 4" }, returned);
        }
    }
}
