/*
 * Tests AllocationBLL methods by running them through Program.Run with JSON criteria and reading
 * the JSON they return into allocation DTOs. The constructor removes and rebuilds the fixtures
 * before each test: party 1247 with branch 1248, work orders 41 and 42 with one detail and one
 * material line each, and allocations 51 and 52 of type 0 that hold each line's full quantity.
 * PendingWorkOrders and InvoiceAboveTheSuppliersRate add the rows that some tests need, and a few
 * tests write their own rows first. Pending quantity is seen through linked rows of type 1: they
 * point at an allocation through ALLOTEDALLOCATIONID and carry a negative quantity that lowers
 * what remains.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.Allocation;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class AllocationBLLTests
    {
        /// <summary>
        /// Work orders 41 (WO/00041, for party branch 1248) and 42 (WO/00042), a material line each
        /// (4111 of 30, 4211 of 8), and the status allocations of both materials (51, 52).
        /// </summary>
        public AllocationBLLTests()
        {
            // The deletes run in the reverse of the insert order, so each row goes before the row
            // it points to: allocations, material lines, detail lines, work orders, then the
            // branch and its party.
            TestDatabase.Execute("DELETE FROM TALLOCATION WHERE ALLOCATIONID IN (51, 52, 53, 54)");
            TestDatabase.Execute("DELETE FROM TINDENTMATERIAL WHERE INDENTMATERIALID IN (4111, 4211)");
            TestDatabase.Execute("DELETE FROM TINDENTDETAIL WHERE INDENTDETAILID IN (411, 421)");
            TestDatabase.Execute("DELETE FROM TINDENT WHERE INDENTID IN (41, 42)");
            TestDatabase.Execute("DELETE FROM MPARTYBRANCH WHERE PARTYBRANCHID = 1248");
            TestDatabase.Execute("DELETE FROM MPARTY WHERE PARTYID = 1247");
            TestDatabase.Execute("INSERT INTO MPARTY (PARTYID, PARTYCODE, PARTYNAME) VALUES (1247, 'CUST', 'Customer')");
            TestDatabase.Execute("INSERT INTO MPARTYBRANCH (PARTYBRANCHID, PARTYBRANCHCODE, PARTYBRANCHNAME, PARTYID) VALUES (1248, 'CUST-1', 'Customer main', 1247)");
            // Each work order is its own combine indent (COMBINEINDENTID equals INDENTID) and both
            // belong to branch 1248.
            TestDatabase.Execute("INSERT INTO TINDENT (INDENTID, BIZTRANSACTIONTYPEID, OUID, PERIODID, INDENTDATE, INDENTNUMBER, COMBINEINDENTID, PARTYBRANCHID, REFERENCEDATE, STATUS) VALUES "
                + "(41, 1241, 1, 1, '2026-05-04', 'WO/00041', 41, 1248, '2026-05-04', 1), (42, 1241, 1, 1, '2026-05-05', 'WO/00042', 42, 1248, '2026-05-05', 1)");
            TestDatabase.Execute("INSERT INTO TINDENTDETAIL (INDENTDETAILID, INDENTID, SLNO, RELEASEDATE) VALUES (411, 41, 1, '2026-05-04'), (421, 42, 1, '2026-05-05')");
            TestDatabase.Execute("INSERT INTO TINDENTMATERIAL (INDENTMATERIALID, INDENTDETAILID, SLNO, FINALQUANTITY) VALUES (4111, 411, 1, 30), (4211, 421, 1, 8)");
            // Type 0 rows with a positive quantity hold a line's full quantity; the linked rows
            // added later are type 1 with a negative quantity.
            TestDatabase.Execute("INSERT INTO TALLOCATION (ALLOCATIONID, BIZTRANSACTIONTYPEID, OBJECTHEADERTYPEID, OBJECTHEADERID, OBJECTTYPEID, OBJECTID, ALLOCATIONTYPE, QUANTITY) VALUES "
                + "(51, 1241, -1899997569, 41, -1899997494, 4111, 0, 30), (52, 1241, -1899997569, 42, -1899997494, 4211, 0, 8)");
        }

        /// <summary>
        /// Two EqualTo conditions: the header type of rows 51 and 52 and the given header name,
        /// which goes into the JSON as it stands and so must not hold a double quote.
        /// </summary>
        static string Criteria(string HeaderName)
        {
            return "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ObjectHeaderTypeId\",\"FieldValue\":\"-1899997569\",\"OperationType\":\"EqualTo\"},"
                + "{\"FieldName\":\"HeaderName\",\"FieldValue\":\"" + HeaderName + "\",\"OperationType\":\"EqualTo\"}]}]}";
        }

        [Fact]
        public void GetPendingGivesTheAllocationsOfTheWorkOrderWithItsNumberAndPartyBranch()
        {
            string json = (string)Program.Run("AllocationBLL", "GetPending", new[] { Criteria("WO/00041") }, TestDatabase.Login());

            List<AllocationDTO> pending = JsonConvert.DeserializeObject<List<AllocationDTO>>(json);
            Assert.Equal(new[] { "51 41 4111 30 WO/00041 Customer main" }, pending.Select(p => p.AllocationId + " " + p.AllocationObjectHeaderId + " " + p.AllocationObjectId + " " + p.AllocationQuantity + " " + p.HeaderName + " " + p.PartyBranchName));
        }

        [Fact]
        public void GetPendingSelectListGivesEachPendingWorkOrderOnce()
        {
            // The value WO/0004 is a prefix of both numbers, yet the test expects both work
            // orders, 41 and 42, each given once.
            string json = (string)Program.Run("AllocationBLL", "GetPendingSelectList", new[] { Criteria("WO/0004") }, TestDatabase.Login());

            List<AllocationDTO> headers = JsonConvert.DeserializeObject<List<AllocationDTO>>(json);
            Assert.Equal(new[] { "41 WO/00041", "42 WO/00042" }, headers.Select(h => h.AllocationObjectHeaderId + " " + h.HeaderName).OrderBy(h => h));
        }

        [Fact]
        public void GetAllocationListGivesTheAllocationsOfTheDocumentWithTheirTypeProcessAndAllotment()
        {
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 1241");
            TestDatabase.Execute("DELETE FROM MPROCESS WHERE PROCESSID = 1249");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (1241, 'WO', 'Work order', -1499999996, 1, 1)");
            TestDatabase.Execute("INSERT INTO MPROCESS (PROCESSID, PROCESSCODE, PROCESSNAME) VALUES (1249, 'DYE', 'Dyeing')");
            // ON CONFLICT DO NOTHING lets the two entity ids already exist without failing the
            // insert.
            TestDatabase.Execute("INSERT INTO MENTITY (ENTITYID) VALUES (-1899997569), (-1899997494) ON CONFLICT DO NOTHING");
            // Each allocation becomes its own allotted allocation, with process 1249, so the list
            // can show the process name Dyeing and AllotedAllocationId 51.
            TestDatabase.Execute("UPDATE TALLOCATION SET ALLOTEDALLOCATIONID = ALLOCATIONID, PROCESSID = 1249 WHERE ALLOCATIONID IN (51, 52)");
            // Header 41 limits the list to allocation 51.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ObjectHeaderId\",\"FieldValue\":\"41\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("AllocationBLL", "GetAllocationList", new[] { criteria }, TestDatabase.Login());

            List<AllocationDTO> allocations = JsonConvert.DeserializeObject<List<AllocationDTO>>(json);
            Assert.Equal(new[] { "51 WO 4111 30 Dyeing 51" }, allocations.Select(a => a.AllocationId + " " + a.BizTransactionTypeCode + " " + a.AllocationObjectId + " " + a.AllocationQuantity + " " + a.ProcessName + " " + a.AllotedAllocationId));
        }

        [Fact]
        public void GetPendingForContractPairsEachPendingLineWithThePendingLinesOfTheSameItemOfTheChosenType()
        {
            TestDatabase.Execute("DELETE FROM TALLOCATION WHERE ALLOCATIONID IN (1251, 1252, 1253)");
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTDETAILID IN (12511, 12521)");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID IN (1251, 1252)");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID IN (1251, 1252)");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 1254");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 1255");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (1251, 'PO', 'Purchase order', -1499999975, 1, 1), (1252, 'PC', 'Purchase contract', -1399999841, 1, 1)");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (1254, 'COTTON', 'Cotton')");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME) VALUES (1255, 'STD', 'Standard')");
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, BIZTRANSACTIONTYPEID, OUID, DOCUMENTNUMBER, DOCUMENTDATE, STATUS) VALUES (1251, 1251, 1, 'PO/00001', '2026-05-04', 1), (1252, 1252, 1, 'PC/00001', '2026-05-05', 1)");
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, SLNO, ITEMID, SKUID) VALUES (12511, 1251, 1, 1254, 1255), (12521, 1252, 1, 1254, 1255)");
            // The order line's 10, of which a receipt took 4 (linked row 1253); the contract line's 5.
            TestDatabase.Execute("INSERT INTO TALLOCATION (ALLOCATIONID, ALLOTEDALLOCATIONID, BIZTRANSACTIONTYPEID, OBJECTHEADERTYPEID, OBJECTHEADERID, OBJECTTYPEID, OBJECTID, ALLOCATIONTYPE, QUANTITY) VALUES "
                + "(1251, 1251, 1251, -1899997952, 1251, -1899997854, 12511, 0, 10), (1252, 1252, 1252, -1899997952, 1252, -1899997854, 12521, 0, 5), (1253, 1251, 1251, -1899997952, 97, -1899997854, 971, 1, -4)");
            // 1252 chooses the contract type as the side B lines to pair with.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"MultiBizTransactionId\",\"FieldValue\":\"1252\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("AllocationBLL", "GetPendingForContract", new[] { criteria }, TestDatabase.Login());

            List<AllocationNewDTO> pairs = JsonConvert.DeserializeObject<List<AllocationNewDTO>>(json);
            Assert.Equal(new[] { "PC/00001 COTTON 5 PC/00001 12521 5", "PO/00001 COTTON 6 PC/00001 12521 5" },
                pairs.Select(p => p.HeaderName + " " + p.ItemCode + " " + (double)p.AllocationQuantity + " " + p.BDocumentNumber + " " + p.BDocumentDetailId + " " + (double)p.BPendingQuantity).OrderBy(p => p));
        }

        /// <summary>
        /// The work orders' type 1241 with its class and transaction, the lines' item and SKU, and
        /// a later document's linked row 53 that takes all 30 of allocation 51.
        /// </summary>
        static void PendingWorkOrders()
        {
            // Deletes and inserts together let the helper run again after the constructor has
            // rebuilt rows 51 and 52.
            TestDatabase.Execute("DELETE FROM TALLOCATION WHERE ALLOCATIONID = 53");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 1241");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTION WHERE BIZTRANSACTIONID = 1257");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 1256");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 1255");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTION (BIZTRANSACTIONID) VALUES (1257)");
            // ON CONFLICT DO NOTHING keeps a class row that is already there.
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONCLASS (BIZTRANSACTIONCLASSID, BIZTRANSACTIONCLASSCODE) VALUES (-1499999996, 'WO') ON CONFLICT DO NOTHING");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, BIZTRANSACTIONID, OUID, PERIODID) VALUES (1241, 'WO', 'Work order', -1499999996, 1257, 1, 1)");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (1256, 'SHIRT', 'Shirt')");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME) VALUES (1255, 'STD', 'Standard')");
            // The work orders' detail lines get item SHIRT and SKU STD, which the new lists report
            // as ItemCode.
            TestDatabase.Execute("UPDATE TINDENTDETAIL SET ITEMID = 1256, SKUID = 1255 WHERE INDENTDETAILID IN (411, 421)");
            // Row 53 is type 1, linked to 51, with -30, so 51 has 30 - 30 = 0 pending.
            TestDatabase.Execute("INSERT INTO TALLOCATION (ALLOCATIONID, ALLOTEDALLOCATIONID, BIZTRANSACTIONTYPEID, OBJECTHEADERTYPEID, OBJECTHEADERID, OBJECTTYPEID, OBJECTID, ALLOCATIONTYPE, QUANTITY) VALUES (53, 51, 1241, -1899997952, 96, -1899997854, 961, 1, -30)");
        }

        /// <summary>
        /// Header type and object type of rows 51 and 52, with no header name, so every pending
        /// work order material matches.
        /// </summary>
        static string IndentMaterialCriteria()
        {
            return "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ObjectHeaderTypeId\",\"FieldValue\":\"-1899997569\",\"OperationType\":\"EqualTo\"},"
                + "{\"FieldName\":\"ObjectTypeId\",\"FieldValue\":\"-1899997494\",\"OperationType\":\"EqualTo\"}]}]}";
        }

        [Fact]
        public void GetPendingNewSelectListGivesTheWorkOrderMaterialsStillPendingWithTheirItem()
        {
            PendingWorkOrders();

            string json = (string)Program.Run("AllocationBLL", "GetPendingNewSelectList", new[] { IndentMaterialCriteria() }, TestDatabase.Login());

            List<AllocationNewDTO> pending = JsonConvert.DeserializeObject<List<AllocationNewDTO>>(json);
            // Other rows in the database can meet the same criteria, so only 51 and 52 are
            // checked; 51 has nothing pending and only 52, with its 8, remains.
            Assert.Equal(new[] { "52 42 4211 8 WO/00042 Customer main SHIRT" }, pending.Where(p => p.AllocationId == 51 || p.AllocationId == 52).Select(p => p.AllocationId + " " + p.AllocationObjectHeaderId + " " + p.AllocationObjectId + " " + (double)p.AllocationQuantity + " " + p.HeaderName + " " + p.PartyBranchName + " " + p.ItemCode));
        }

        [Fact]
        public void GetPendingNewListForProductionPlanGivesTheStockAllocationsOfTheWorkOrderMaterialsStillPending()
        {
            PendingWorkOrders();
            // Only stock allocations (nature 1) reach the plan: 52 is one, 51 (all taken) too.
            TestDatabase.Execute("INSERT INTO TALLOCATION (ALLOCATIONID, BIZTRANSACTIONTYPEID, ALLOCATIONNATURE, OBJECTHEADERTYPEID, OBJECTHEADERID, OBJECTTYPEID, OBJECTID, ALLOCATIONTYPE, QUANTITY) VALUES (54, 1241, 0, -1899997569, 42, -1899997494, 4211, 0, 8)");
            TestDatabase.Execute("UPDATE TALLOCATION SET ALLOCATIONNATURE = 1 WHERE ALLOCATIONID IN (51, 52)");

            string json = (string)Program.Run("AllocationBLL", "GetPendingNewListForProductionPlan", new[] { IndentMaterialCriteria() }, TestDatabase.Login());

            List<AllocationNewDTO> pending = JsonConvert.DeserializeObject<List<AllocationNewDTO>>(json);
            Assert.Equal(new[] { "52 42 4211 8 WO/00042 Customer main" }, pending.Where(p => p.AllocationId >= 51 && p.AllocationId <= 54).Select(p => p.AllocationId + " " + p.AllocationObjectHeaderId + " " + p.AllocationObjectId + " " + (double)p.AllocationQuantity + " " + p.HeaderName + " " + p.PartyBranchName));
        }

        [Fact]
        public void GetMMHeadBasedonCombineIndentIdClosesTheSessionItOpens()
        {
            // Counts the sessions idle inside an open transaction whose last query mentions
            // combineindentid; it is compared as text, so the numeric type Scalar returns does not
            // matter.
            const string OpenSessions = "SELECT COUNT(*) FROM pg_stat_activity WHERE datname = current_database() AND state = 'idle in transaction' AND query ILIKE '%combineindentid%'";
            string before = TestDatabase.Scalar(OpenSessions).ToString();

            // The two arguments go in as strings, the first 1249 and the second -1.
            Program.Run("AllocationBLL", "GetMMHeadBasedonCombineIndentId", new[] { "1249", "-1" }, TestDatabase.Login());

            // An unchanged count means the call did not leave its transaction open.
            Assert.Equal(before, TestDatabase.Scalar(OpenSessions).ToString());
        }

        /// <summary>
        /// Invoice PI/1 of supplier 1263 bills 100 kg of steel at 12 while the supplier's item rate
        /// in force on its date is 10.
        /// </summary>
        static void InvoiceAboveTheSuppliersRate()
        {
            TestDatabase.Execute("DELETE FROM MITEMPARTYDETAIL WHERE ITEMPARTYID = 1261");
            TestDatabase.Execute("DELETE FROM MITEMPARTY WHERE ITEMPARTYID = 1261");
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTID = 1262");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID = 1262");
            TestDatabase.Execute("DELETE FROM MACCOUNT WHERE ACCOUNTID = 1263");
            TestDatabase.Execute("DELETE FROM MCURRENCY WHERE CURRENCYID = 1264");
            TestDatabase.Execute("DELETE FROM MUSER WHERE USERID = 1265");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 1266");
            TestDatabase.Execute("DELETE FROM MUOM WHERE UOMID = 1267");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 1268");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONCLASS (BIZTRANSACTIONCLASSID, BIZTRANSACTIONCLASSCODE) VALUES (-1499999975, 'PO') ON CONFLICT DO NOTHING");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (1268, 'PINV', 'Purchase invoice', -1499999975, 1, 1)");
            TestDatabase.Execute("INSERT INTO MACCOUNT (ACCOUNTID, ACCOUNTCODE, ACCOUNTNAME) VALUES (1263, 'SUP', 'Supplier')");
            TestDatabase.Execute("INSERT INTO MCURRENCY (CURRENCYID, CURRENCYCODE) VALUES (1264, 'INR')");
            TestDatabase.Execute("INSERT INTO MUSER (USERID, USERCODE, USERNAME) VALUES (1265, 'BUY', 'Buyer')");
            // MATERIALACCOUNTID 77 of the item is one of the values the picklist must return.
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME, MATERIALACCOUNTID) VALUES (1266, 'STEEL', 'Steel', 77)");
            TestDatabase.Execute("INSERT INTO MUOM (UOMID, UOMCODE, UOMNAME) VALUES (1267, 'KG', 'Kilogram')");
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, BIZTRANSACTIONTYPEID, OUID, DOCUMENTNUMBER, DOCUMENTDATE, PARTYID, INCHARGEID, STATUS) VALUES (1262, 1268, 1, 'PI/1', '2026-05-10', 1263, 1265, 1)");
            // The invoice line is 100 KG of STEEL at 12 in INR, dated 2026-05-10.
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, SLNO, ITEMID, TRANSACTIONACTUALQUANTITY, RATE, TRANSACTIONRATEUOMID, TRANSACTIONCURRENCYID) VALUES (12621, 1262, 1, 1266, 100, 12, 1267, 1264)");
            TestDatabase.Execute("INSERT INTO MITEMPARTY (ITEMPARTYID, ITEMID, PARTYID, ITEMPARTYTYPE) VALUES (1261, 1266, 1263, 0)");
            // The party's rate of 10 is in force from 2026-05-01 to 2026-05-31, a period that
            // holds the invoice date.
            TestDatabase.Execute("INSERT INTO MITEMPARTYDETAIL (ITEMPARTYDETAILID, ITEMPARTYID, EFFECTIVEFROM, EFFECTIVETO, RATE) VALUES (12611, 1261, '2026-05-01', '2026-05-31', 10)");
        }

        [Fact]
        public void GetSupplementaryInvoicePicklistGivesTheItemsBilledAboveThePartysRateInForce()
        {
            InvoiceAboveTheSuppliersRate();
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"PartyId\",\"FieldValue\":\"1263\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("AllocationBLL", "GetSupplementaryInvoicePicklist", new[] { criteria }, TestDatabase.Login());

            List<TalraVia.DTO.MMHead.RateDifferenceDTO> items = JsonConvert.DeserializeObject<List<TalraVia.DTO.MMHead.RateDifferenceDTO>>(json);
            // The difference is the party's rate less the invoice rate: 10 - 12 = -2, shown with
            // the line's quantity, unit, currency and the item's material account.
            Assert.Equal(new[] { "1266 STEEL 100 KG INR 77 -2" }, items.Select(i => i.ItemId + " " + i.ItemCode + " " + (double)i.Quantity + " " + i.UOM + " " + i.CurrencyCode + " " + i.MaterialAccountId + " " + (double)i.Difference));
        }

        [Fact]
        public void GetSupplementaryInvoicePicklistGivesTheWholeRateAsTheDifferenceWhereNoRateOfThePartyIsInForce()
        {
            // The supplier's rate of 10 is in force from June only.
            InvoiceAboveTheSuppliersRate();
            // The rate's period no longer holds the invoice date of 2026-05-10.
            TestDatabase.Execute("UPDATE MITEMPARTYDETAIL SET EFFECTIVEFROM = '2026-06-01', EFFECTIVETO = '2026-06-30' WHERE ITEMPARTYDETAILID = 12611");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"PartyId\",\"FieldValue\":\"1263\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("AllocationBLL", "GetSupplementaryInvoicePicklist", new[] { criteria }, TestDatabase.Login());

            List<TalraVia.DTO.MMHead.RateDifferenceDTO> items = JsonConvert.DeserializeObject<List<TalraVia.DTO.MMHead.RateDifferenceDTO>>(json);
            // With no party rate in force the difference is 0 - 12 = -12, the whole invoice rate.
            Assert.Equal(new[] { "1266 STEEL -12" }, items.Select(i => i.ItemId + " " + i.ItemCode + " " + (double)i.Difference));
        }
    }
}
