/*
 * Exercises MMHeadBLL against a test database. Each test seeds rows with plain SQL through
 * TestDatabase, calls one BLL method by name through Program.Run with string arguments and a
 * login, and then checks the returned message, object or JSON, along with the rows the call wrote.
 * MMHeadTestData holds the masters every test needs and the receipt JSON that most Save tests
 * alter, either by exact string replacement or by JObject edits. Its SetUp runs from the test
 * class constructor, so each test starts with emptied document tables and type 901's numbering
 * reset. Many tests read their rows, undo their extra setup and only then assert, so cleanup runs
 * even when an assertion fails.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using Xunit;

namespace Evrenia.MM.Tests
{
    /// <summary>
    /// Rows a material document refers to: a goods receipt type (GRN, 901) with its supplier,
    /// receiver, store, items, account and unit.
    /// </summary>
    static class MMHeadTestData
    {
        /// <summary>
        /// Master rows that every test relies on. Shared rows use ON CONFLICT DO NOTHING, so a
        /// rerun keeps what is already there. Receipt class -1399999875 and type 901 are instead
        /// deleted and inserted again, so flags that single tests change on type 901 (batch, asset,
        /// fixed account settings) return to these values before the next test. Removing the VNO901
        /// auto number row is what lets a receipt saved through Save come back as GRN/00001, which
        /// many assertions expect.
        /// </summary>
        static readonly string[] ReceiptRows =
        {
            "INSERT INTO MPERIOD (PERIODID, PERIODCODE, PERIODNAME, FROMDATE, TODATE) VALUES (1, '2026', '2026-27', '2026-04-01', '2027-03-31') ON CONFLICT DO NOTHING",
            "INSERT INTO MORGANIZATIONUNIT (OUID, ORGANIZATIONUNITCODE, ORGANIZATIONUNITNAME) VALUES (1, 'OU1', 'Plant') ON CONFLICT DO NOTHING",
            "DELETE FROM MBIZTRANSACTIONCLASS WHERE BIZTRANSACTIONCLASSID = -1399999875",
            "INSERT INTO MBIZTRANSACTIONCLASS (BIZTRANSACTIONCLASSID, BIZTRANSACTIONCLASSCODE, BIZTRANSACTIONCLASSNAME, MODULEID, STOCKPOSTTYPE, WIPPOSTTYPE, ISWIPPOSTING, ISPARTYAPPLICABLE) VALUES (-1399999875, 'GRN', 'Goods receipt', -1, 0, 2, 1, 0)",
            "DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 901",
            "INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID, ISDELIVERYSCHEDULE, ISDELIVERYTRACKING, ISCOSTCENTER, ISFORMDETAILS, ISQUALITYDETAILS, ISALLOCATION) VALUES (901, 'GRN', 'Goods receipt note', -1399999875, 1, 1, 1, 1, 1, 1, 1, 1)",
            "DELETE FROM MAUTONUMBER WHERE KEYNAME = 'VNO901'",
            "INSERT INTO MPARTY (PARTYID, PARTYCODE, PARTYNAME, ACCOUNTLINKID) VALUES (911, 'SUP1', 'Supplier One', 951) ON CONFLICT DO NOTHING",
            "INSERT INTO MUSER (USERID, USERCODE, USERNAME) VALUES (1, 'admin', 'Administrator') ON CONFLICT DO NOTHING",
            "INSERT INTO MPARTYBRANCH (PARTYBRANCHID, PARTYBRANCHCODE, PARTYBRANCHNAME, PARTYID) VALUES (912, 'SUP1-HO', 'Head office', 911) ON CONFLICT DO NOTHING",
            "INSERT INTO MEMPLOYEE (EMPLOYEEID, EMPLOYEECODE, EMPLOYEENAME) VALUES (921, 'E1', 'Receiver') ON CONFLICT DO NOTHING",
            "INSERT INTO MSTORE (STOREID, STORECODE, STORENAME) VALUES (931, 'MAIN', 'Main store') ON CONFLICT DO NOTHING",
            "INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (941, 'BOLT', 'Bolt'), (942, 'NUT', 'Nut') ON CONFLICT DO NOTHING",
            "INSERT INTO MACCOUNT (ACCOUNTID, ACCOUNTCODE, ACCOUNTNAME) VALUES (951, 'PUR', 'Purchases') ON CONFLICT DO NOTHING",
            "INSERT INTO MUOM (UOMID, UOMCODE, UOMNAME) VALUES (961, 'NOS', 'Numbers') ON CONFLICT DO NOTHING",
        };

        /// <summary>
        /// Called from the test class constructor, so it runs before every test. Document tables
        /// are emptied first, then the master rows are written in array order. A test therefore
        /// finds only the documents it wrote itself, plus the masters listed above.
        /// </summary>
        public static void SetUp()
        {
            // Only ledger rows of the two test items are removed, leaving other items' stock as it
            // is; the document tables below are cleared in full.
            TestDatabase.Execute("DELETE FROM TSTOCKLEDGER WHERE ITEMID IN (941, 942)");
            // Charges, add-ons, schedules, detail processes and lines are emptied before TMMHEAD,
            // the table the tests join them to through DOCUMENTID.
            TestDatabase.Execute("DELETE FROM TMMCHARGES");
            TestDatabase.Execute("DELETE FROM TMMADDON");
            TestDatabase.Execute("DELETE FROM TMMSCHEDULE");
            TestDatabase.Execute("DELETE FROM TMMDETAILPROCESS");
            TestDatabase.Execute("DELETE FROM TMMDETAIL");
            // With TMMHEAD empty, any head a test finds afterwards was written by that test. The
            // COUNT(*) checks after a refused save rely on this, as do the "WHERE DOCUMENTID <>
            // -1" lists.
            TestDatabase.Execute("DELETE FROM TMMHEAD");
            foreach (string sql in ReceiptRows)
            {
                TestDatabase.Execute(sql);
            }
        }

        /// <summary>
        /// A new receipt from supplier 911 into store 931: 10 bolts at 5 and 5 nuts at 9.
        /// </summary>
        /// <summary>
        /// Two documents written with plain SQL: receipt 801 (GRN/00011, type 901) with 10 bolts,
        /// 4 of them indented (an input line, post type 2) and 5 nuts (post type 1); issue 802
        /// (ISS/00001, type 902) with 3 nuts, all indented.
        /// </summary>
        public static void TwoDocuments()
        {
            // Type 902 shares class -1399999875 with receipt type 901, so a criterion on that
            // class covers both documents. It is deleted first so that a rerun can insert it
            // again.
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 902");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (902, 'ISS', 'Issue', -1399999875, 1, 1)");
            // Heads 801 and 802 are written directly with fixed ids and numbers rather than
            // through Save, so no numbering, validation or stock posting runs and tests can name
            // them by id. TOTALQUANTITY 15 is the receipt's 10 bolts plus 5 nuts; the issue's is
            // 3.
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, BIZTRANSACTIONTYPEID, OUID, PERIODID, DOCUMENTNUMBER, DOCUMENTDATE, REFERENCENUMBER, PARTYID, PARTYBRANCHID, STOREID, CREATEDBYID, TOTALQUANTITY, STATUS) VALUES "
                + "(801, 901, 1, 1, 'GRN/00011', '2026-05-04', 'INV-11', 911, 912, 931, 1, 15, 1), (802, 902, 1, 1, 'ISS/00001', '2026-05-05', 'REQ-1', 911, 912, 931, 1, 3, 1)");
            // Lines in column order: id, document, serial, item, store, transaction, actual and
            // good quantity, indented quantity, stock post type. 811 has 10 bolts with 4 indented,
            // 812 has 5 nuts with none, and 821 has 3 nuts with all 3 indented. Later tests name
            // these line ids when they seed pending allocations, indent links and lots.
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, SLNO, ITEMID, STOREID, TRANSACTIONQUANTITY, TRANSACTIONACTUALQUANTITY, GOODQUANTITY, INDENTEDQUANTITY, STOCKPOSTTYPE) VALUES "
                + "(811, 801, 1, 941, 931, 10, 10, 10, 4, 2), (812, 801, 2, 942, 931, 5, 5, 5, 0, 1), (821, 802, 1, 942, 931, 3, 3, 3, 3, 2)");
        }

        /// <summary>
        /// The same receipt with a freight charge of 12 on the document and a tax charge of 5 on
        /// its bolt line.
        /// </summary>
        public const string ReceiptWithChargesJson = "{\"BizTransactionTypeId\":901,\"BizTransactionTypeBIZTransactionTypeClassId\":-1399999875,\"OUId\":1,\"MMHeadPeriodId\":1,\"MMHeadDate\":\"2026-05-04T00:00:00\",\"MMHeadReferenceNumber\":\"INV-77\",\"PartyId\":911,\"PartyBranchId\":912,\"ShipToPartyId\":911,\"InchargeId\":921,\"StoreId\":931,\"MMHeadFormsIssuedStatus\":1,\"MMHeadFormsReceivedStatus\":1,\"MMHeadTotalQuantity\":15,\"MMHeadTotalItemBasicValue\":95,\"MMHeadTotalNetValue\":95,\"MMHeadValue\":95,\"MMDetailArray\":[{\"MMDetailSlNo\":1,\"ItemId\":941,\"ItemCode\":\"BOLT\",\"StoreId\":931,\"AccountId\":951,\"TransactionUOMId\":961,\"TransactionRateUOMId\":961,\"MMDetailStockPostType\":1,\"MMDetailTransactionQuantity\":10,\"MMDetailTransactionActualQuantity\":10,\"MMDetailActualQuantity\":10,\"MMDetailGoodQuantity\":10,\"MMDetailQuantityConversion\":1,\"MMDetailRateConversion\":1,\"MMDetailTransactionRate\":5,\"MMDetailRate\":5,\"MMDetailItemBasicValue\":50,\"MMDetailItemNetValue\":50,\"MMDetailItemPostedCost\":5,\"MMDetailRateFC\":5,\"MMDetailTransactionCurrencyConversion\":1,\"MMChargesArray\":[{\"MMChargesSlNo\":1,\"FormulaId\":-1,\"ChargeDetailId\":-1,\"CurrencyId\":-1,\"PartyAccountId\":-1,\"ContraAccountId\":-1,\"PersonId\":-1,\"MMChargesCalculatedOn\":50,\"MMChargesInputValue\":10,\"MMChargesCalculatedValue\":5,\"MMChargesAmountPlus\":5,\"MMChargesRemarks\":\"Tax\"}],\"MMDetailItemPlus\":5},{\"MMDetailSlNo\":2,\"ItemId\":942,\"ItemCode\":\"NUT\",\"StoreId\":931,\"AccountId\":951,\"TransactionUOMId\":961,\"TransactionRateUOMId\":961,\"MMDetailStockPostType\":1,\"MMDetailTransactionQuantity\":5,\"MMDetailTransactionActualQuantity\":5,\"MMDetailActualQuantity\":5,\"MMDetailGoodQuantity\":5,\"MMDetailQuantityConversion\":1,\"MMDetailRateConversion\":1,\"MMDetailTransactionRate\":9,\"MMDetailRate\":9,\"MMDetailItemBasicValue\":45,\"MMDetailItemNetValue\":45,\"MMDetailItemPostedCost\":9,\"MMDetailRateFC\":9,\"MMDetailTransactionCurrencyConversion\":1}],\"MMHeadCurrencyConversion\":1,\"MMChargesArray\":[{\"MMChargesSlNo\":1,\"DocumentDetailId\":-1,\"FormulaId\":-1,\"ChargeDetailId\":-1,\"CurrencyId\":-1,\"PartyAccountId\":-1,\"ContraAccountId\":-1,\"PersonId\":-1,\"MMChargesCalculatedValue\":12,\"MMChargesAmountPlus\":12,\"MMChargesRemarks\":\"Freight\"}],\"MMHeadTotalOtherAmountPlus\":12,\"MMHeadTotalItemAmountPlus\":5}";

        /// <summary>
        /// Type 901, incharge 921, account 951 and unit 961 on both lines, conversions 1. The head
        /// totals equal the lines' sums: quantity 10 + 5 = 15, value 50 + 45 = 95. Tests derive
        /// variants with string Replace, so every replaced fragment must match this text exactly,
        /// including key order and the absence of spaces.
        /// </summary>
        public const string ReceiptJson = "{\"BizTransactionTypeId\":901,\"BizTransactionTypeBIZTransactionTypeClassId\":-1399999875,\"OUId\":1,\"MMHeadPeriodId\":1,\"MMHeadDate\":\"2026-05-04T00:00:00\",\"MMHeadReferenceNumber\":\"INV-77\",\"PartyId\":911,\"PartyBranchId\":912,\"ShipToPartyId\":911,\"InchargeId\":921,\"StoreId\":931,\"MMHeadFormsIssuedStatus\":1,\"MMHeadFormsReceivedStatus\":1,\"MMHeadTotalQuantity\":15,\"MMHeadTotalItemBasicValue\":95,\"MMHeadTotalNetValue\":95,\"MMHeadValue\":95,\"MMDetailArray\":[{\"MMDetailSlNo\":1,\"ItemId\":941,\"ItemCode\":\"BOLT\",\"StoreId\":931,\"AccountId\":951,\"TransactionUOMId\":961,\"TransactionRateUOMId\":961,\"MMDetailStockPostType\":1,\"MMDetailTransactionQuantity\":10,\"MMDetailTransactionActualQuantity\":10,\"MMDetailActualQuantity\":10,\"MMDetailGoodQuantity\":10,\"MMDetailQuantityConversion\":1,\"MMDetailRateConversion\":1,\"MMDetailTransactionRate\":5,\"MMDetailRate\":5,\"MMDetailItemBasicValue\":50,\"MMDetailItemNetValue\":50,\"MMDetailItemPostedCost\":5,\"MMDetailRateFC\":5,\"MMDetailTransactionCurrencyConversion\":1},{\"MMDetailSlNo\":2,\"ItemId\":942,\"ItemCode\":\"NUT\",\"StoreId\":931,\"AccountId\":951,\"TransactionUOMId\":961,\"TransactionRateUOMId\":961,\"MMDetailStockPostType\":1,\"MMDetailTransactionQuantity\":5,\"MMDetailTransactionActualQuantity\":5,\"MMDetailActualQuantity\":5,\"MMDetailGoodQuantity\":5,\"MMDetailQuantityConversion\":1,\"MMDetailRateConversion\":1,\"MMDetailTransactionRate\":9,\"MMDetailRate\":9,\"MMDetailItemBasicValue\":45,\"MMDetailItemNetValue\":45,\"MMDetailItemPostedCost\":9,\"MMDetailRateFC\":9,\"MMDetailTransactionCurrencyConversion\":1}],\"MMHeadCurrencyConversion\":1}";
    }

    /// <summary>
    /// xUnit creates a new instance for each test, so the constructor's SetUp and Dispose's ledger
    /// cleanup surround every test in this class.
    /// </summary>
    public class MMHeadBLLTests : System.IDisposable
    {
        public MMHeadBLLTests()
        {
            MMHeadTestData.SetUp();
        }

        /// <summary>
        /// The ledger rows the documents posted are removed again, so that no other test reads them.
        /// </summary>
        public void Dispose()
        {
            // Tests that post stock for other items, such as item 9943 in the WMS transfer test,
            // delete those ledger rows themselves.
            TestDatabase.Execute("DELETE FROM TSTOCKLEDGER WHERE ITEMID IN (941, 942)");
        }

        /// <summary>
        /// A first save of the receipt: numbering by type, the head and its two lines, and one
        /// ledger row per line.
        /// </summary>
        [Fact]
        public void SaveOfANewReceiptNumbersItByItsTypeStoresTheHeadAndBothLinesAndPostsTheirStock()
        {
            // The receipt JSON is Save's only argument. Save answers with a message that carries
            // the number it assigned, not an id, so later queries find the head by its number.
            string result = (string)Program.Run("MMHeadBLL", "Save", new[] { MMHeadTestData.ReceiptJson }, TestDatabase.Login());

            // The number is the type code, a slash and a five-digit counter. The counter starts at
            // 1 because SetUp removed VNO901.
            Assert.Equal("Record saved with :GRN/00001", result);
            // Date, type, party, branch, store, incharge and reference from the JSON land on the
            // head. TO_CHAR turns the date into comparable text.
            Assert.Equal(new[] { "GRN/00001 2026-05-04 901 911 912 931 921 INV-77" }, TestDatabase.Rows("SELECT DOCUMENTNUMBER, TO_CHAR(DOCUMENTDATE, 'YYYY-MM-DD'), BIZTRANSACTIONTYPEID, PARTYID, PARTYBRANCHID, STOREID, INCHARGEID, REFERENCENUMBER FROM TMMHEAD WHERE DOCUMENTID <> -1"));
            // Rates and basic values are stored as the JSON gives them: 10 × 5 = 50 and 5 × 9 =
            // 45. Both lines carry store 931 and account 951.
            Assert.Equal(new[] { "1 941 10 5 50 931 951", "2 942 5 9 45 931 951" }, TestDatabase.Rows("SELECT D.SLNO, D.ITEMID, D.TRANSACTIONQUANTITY, D.RATE, D.ITEMBASICVALUE, D.STOREID, D.ACCOUNTID FROM TMMDETAIL D JOIN TMMHEAD H ON H.DOCUMENTID = D.DOCUMENTID WHERE H.DOCUMENTNUMBER = 'GRN/00001' ORDER BY D.SLNO"));
            // Ledger rows are tied to their lines through OBJECTID (head id) and OBJECTDETAILID
            // (line id) under object type -1899997952. Each line yields one row numbered with the
            // document number and holding its good quantity and value, 10/50 and 5/45; the
            // ledger's STOCKPOSTTYPE reads 0 for these lines.
            Assert.Equal(new[] { "GRN/00001 941 931 0 10 50", "GRN/00001 942 931 0 5 45" }, TestDatabase.Rows("SELECT L.STOCKLEDGERNUMBER, L.ITEMID, L.STOREID, L.STOCKPOSTTYPE, L.GOODQUANTITY, L.POSTEDVALUE FROM TSTOCKLEDGER L JOIN TMMDETAIL D ON D.DOCUMENTDETAILID = L.OBJECTDETAILID AND D.DOCUMENTID = L.OBJECTID WHERE L.OBJECTTYPEID = -1899997952 ORDER BY D.SLNO"));
        }

        [Fact]
        public void SaveOfAnExistingReceiptKeepsItsNumberAndIdsAndStoresTheChanges()
        {
            // The first save creates GRN/00001. Its head id and line ids are read back so the
            // second save can name the same rows.
            Program.Run("MMHeadBLL", "Save", new[] { MMHeadTestData.ReceiptJson }, TestDatabase.Login());
            int documentId = System.Convert.ToInt32(TestDatabase.Scalar("SELECT DOCUMENTID FROM TMMHEAD WHERE DOCUMENTNUMBER = 'GRN/00001'"));
            // Ids come back ordered by SLNO, which is also the order of MMDetailArray (serials 1
            // then 2), so index i pairs each stored id with its JSON line.
            List<string> lineIds = TestDatabase.Rows("SELECT DOCUMENTDETAILID FROM TMMDETAIL WHERE DOCUMENTID = $1 ORDER BY SLNO", documentId);
            Dictionary<string, object> receipt = JsonConvert.DeserializeObject<Dictionary<string, object>>(MMHeadTestData.ReceiptJson);
            // A nested array in a Dictionary<string, object> comes back as a JSON token. ToString
            // turns it into text again so it can be read as a list of dictionaries and edited by
            // key.
            List<Dictionary<string, object>> lines = JsonConvert.DeserializeObject<List<Dictionary<string, object>>>(receipt["MMDetailArray"].ToString());
            // With MMHeadId and MMHeadNumber present, Save treats the document as existing. The
            // document list test further down shows that a second save without them is numbered
            // GRN/00002.
            receipt["MMHeadId"] = documentId;
            receipt["MMHeadNumber"] = "GRN/00001";
            receipt["MMHeadReferenceNumber"] = "INV-78";
            receipt["MMHeadTotalQuantity"] = 16;
            // The chained assignment gives all three totals 104: the bolts' 50 plus the nuts' new
            // 6 × 9 = 54.
            receipt["MMHeadTotalItemBasicValue"] = receipt["MMHeadTotalNetValue"] = receipt["MMHeadValue"] = 104;
            for (int i = 0; i < lines.Count; i++)
            {
                // MMDetailId ties each JSON line to its stored row, so the lines are updated in
                // place instead of added; the line id comparison below checks this.
                lines[i]["MMDetailId"] = int.Parse(lineIds[i]);
            }
            // Only the nut line changes. All four quantities go from 5 to 6 together so they stay
            // equal, and basic and net value become 54.
            lines[1]["MMDetailTransactionQuantity"] = lines[1]["MMDetailTransactionActualQuantity"] = lines[1]["MMDetailActualQuantity"] = lines[1]["MMDetailGoodQuantity"] = 6;
            lines[1]["MMDetailItemBasicValue"] = lines[1]["MMDetailItemNetValue"] = 54;
            // The edited list replaces the array in the dictionary, which is then serialized back
            // to JSON for Save.
            receipt["MMDetailArray"] = lines;

            string result = (string)Program.Run("MMHeadBLL", "Save", new[] { JsonConvert.SerializeObject(receipt) }, TestDatabase.Login());

            Assert.Equal("Record saved with :GRN/00001", result);
            // One head remains, with the first save's id and number and the new reference.
            Assert.Equal(new[] { documentId + " GRN/00001 INV-78" }, TestDatabase.Rows("SELECT DOCUMENTID, DOCUMENTNUMBER, REFERENCENUMBER FROM TMMHEAD WHERE DOCUMENTID <> -1"));
            // The same two line ids as before: the bolt keeps 10 and the nut now shows 6.
            Assert.Equal(new[] { lineIds[0] + " 10", lineIds[1] + " 6" }, TestDatabase.Rows("SELECT DOCUMENTDETAILID, TRANSACTIONQUANTITY FROM TMMDETAIL WHERE DOCUMENTID = $1 ORDER BY SLNO", documentId));
            // Exactly one ledger row per item after the resave. The earlier posting of 5 nuts was
            // replaced by 6 rather than left beside it.
            Assert.Equal(new[] { "941 10", "942 6" }, TestDatabase.Rows("SELECT ITEMID, GOODQUANTITY FROM TSTOCKLEDGER WHERE OBJECTTYPEID = -1899997952 AND OBJECTID = $1 ORDER BY ITEMID", documentId));
        }

        [Fact]
        public void SaveStoresTheDocumentsChargesAndItsLinesCharges()
        {
            // The document charge is freight of 12 with DocumentDetailId -1. The bolt line carries
            // a tax whose JSON gives input 10 on a base of 50 and a calculated 5. That 5 is also
            // the line's MMDetailItemPlus and the head's MMHeadTotalItemAmountPlus.
            string result = (string)Program.Run("MMHeadBLL", "Save", new[] { MMHeadTestData.ReceiptWithChargesJson }, TestDatabase.Login());

            Assert.Equal("Record saved with :GRN/00001", result);
            // The left join keeps the freight row, whose DOCUMENTDETAILID matches no line, and
            // COALESCE prints its serial as -1. Ordering by AMOUNTPLUS descending puts 12 before
            // 5.
            Assert.Equal(new[] { "-1 1 12 Freight", "1 1 5 Tax" }, TestDatabase.Rows("SELECT COALESCE(D.SLNO, -1), C.SLNO, C.AMOUNTPLUS, C.REMARKS FROM TMMCHARGES C JOIN TMMHEAD H ON H.DOCUMENTID = C.DOCUMENTID LEFT JOIN TMMDETAIL D ON D.DOCUMENTDETAILID = C.DOCUMENTDETAILID AND D.DOCUMENTID = H.DOCUMENTID WHERE H.DOCUMENTNUMBER = 'GRN/00001' ORDER BY C.AMOUNTPLUS DESC"));
        }

        [Fact]
        public void SaveRefusesALineWhoseChargesDoNotMakeItsAddedAmount()
        {
            // Lowering the bolt line's ItemPlus from 5 to 4 leaves its single tax of 5 unmatched.
            // Replace hits only that line, because the nut line carries no ItemPlus key.
            string json = MMHeadTestData.ReceiptWithChargesJson.Replace("\"MMDetailItemPlus\":5", "\"MMDetailItemPlus\":4");

            // This refusal comes back as Save's returned text rather than as an exception.
            string result = (string)Program.Run("MMHeadBLL", "Save", new[] { json }, TestDatabase.Login());

            Assert.Contains("does not have ItemPlus matching with Charge Amount Plus", result);
            // No charge row of the refused document is kept; SetUp had emptied TMMCHARGES, so the
            // count is exactly 0.
            Assert.Equal(0L, TestDatabase.Scalar("SELECT COUNT(*) FROM TMMCHARGES"));
        }

        [Fact]
        public void SaveRefusesADocumentWhoseReceiverIsNone()
        {
            // InchargeId -1 is refused. The ids of 921 appear only once in the JSON, so the
            // replacement cannot touch another field.
            string json = MMHeadTestData.ReceiptJson.Replace("\"InchargeId\":921", "\"InchargeId\":-1");

            // Returned as text, and no head is stored.
            string result = (string)Program.Run("MMHeadBLL", "Save", new[] { json }, TestDatabase.Login());

            Assert.Contains("Salesman/ReceivedBy/Incharge is set as none", result);
            Assert.Equal(0L, TestDatabase.Scalar("SELECT COUNT(*) FROM TMMHEAD WHERE DOCUMENTID <> -1"));
        }

        [Fact]
        public void SaveRefusesALineWithoutQuantity()
        {
            // Only the nut line has TransactionActualQuantity 5 (the bolt's is 10), so the second
            // line alone becomes zero. The message names the line by its ItemCode, NUT.
            string json = MMHeadTestData.ReceiptJson.Replace("\"MMDetailTransactionActualQuantity\":5", "\"MMDetailTransactionActualQuantity\":0");

            string result = (string)Program.Run("MMHeadBLL", "Save", new[] { json }, TestDatabase.Login());

            Assert.Contains("Quantity Is zero for the Item Name>>NUT", result);
            Assert.Equal(0L, TestDatabase.Scalar("SELECT COUNT(*) FROM TMMHEAD WHERE DOCUMENTID <> -1"));
        }
        [Fact]
        public void SelectListOfPendingDocumentsGivesTheLinesStillToBeIndentedOfTheType()
        {
            MMHeadTestData.TwoDocuments();
            // PendingQuantityZeroTag 1 together with class -1399999875. Types 901 and 902 share
            // that class, so issue 802 is a candidate as well.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"PendingQuantityZeroTag\",\"FieldValue\":\"1\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"BizTransactionClassId\",\"FieldValue\":\"-1399999875\",\"OperationType\":\"EqualTo\"}]}]}";

            // The first two arguments page the result, as the paging test further down shows; the
            // third is the criteria.
            string json = (string)Program.Run("MMHeadBLL", "GetSelectListForDocument", new[] { "0", "10", criteria }, TestDatabase.Login());

            List<TalraVia.DTO.MMHead.MMHeadPicklistDTO> rows = JsonConvert.DeserializeObject<List<TalraVia.DTO.MMHead.MMHeadPicklistDTO>>(json);
            // Only receipt 801's bolt line is listed, with 4 of 10 indented. The receipt's nut
            // line, whose stock post type is 1, and the issue's line, indented in full, are left
            // out.
            Assert.Equal(new[] { "801 GRN/00011 BOLT SUP1" }, rows.Select(r => r.MMHeadPicklistId + " " + r.MMHeadPicklistNumber + " " + r.MMHeadItemCode + " " + r.MMHeadPartyCode));
        }

        [Fact]
        public void SelectListForNCRGivesTheDocumentsWithALineOfTheItem()
        {
            MMHeadTestData.TwoDocuments();
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ItemId\",\"FieldValue\":\"941\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("MMHeadBLL", "MMHeadSelectListforNCR", new[] { "0", "10", criteria }, TestDatabase.Login());

            List<TalraVia.DTO.MMHead.MMHeadDTOForNCR> rows = JsonConvert.DeserializeObject<List<TalraVia.DTO.MMHead.MMHeadDTOForNCR>>(json);
            Assert.Equal(new[] { "801 GRN/00011 INV-11" }, rows.Select(r => r.Id + " " + r.DocumentNumber + " " + r.ReferenceNumber));
        }

        [Fact]
        public void SelectListForNCRGivesADocumentOfSeveralLinesOnce()
        {
            MMHeadTestData.TwoDocuments();
            // The filter reaches the party through the branch; both documents use branch 912 of
            // party 911.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"PartyBranchParty.Id\",\"FieldValue\":\"911\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("MMHeadBLL", "MMHeadSelectListforNCR", new[] { "0", "10", criteria }, TestDatabase.Login());

            List<TalraVia.DTO.MMHead.MMHeadDTOForNCR> rows = JsonConvert.DeserializeObject<List<TalraVia.DTO.MMHead.MMHeadDTOForNCR>>(json);
            // Receipt 801 has two lines yet appears once: this list has one row per document.
            // OrderBy makes the check independent of the row order returned.
            Assert.Equal(new[] { "801 GRN/00011", "802 ISS/00001" }, rows.Select(r => r.Id + " " + r.DocumentNumber).OrderBy(r => r));
        }

        [Fact]
        public void OrderBookingMultiPickListGivesTheLinesOfTheDocumentsOfTheType()
        {
            MMHeadTestData.TwoDocuments();
            // Type 901 only, so issue 802 (type 902) stays out even though it shares the class.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"BizTransactionTypeId\",\"FieldValue\":\"901\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("MMHeadBLL", "OrderBookingMultiPickList", new[] { criteria }, TestDatabase.Login());

            List<TalraVia.DTO.MMHead.MMHeadPicklistDTO> rows = JsonConvert.DeserializeObject<List<TalraVia.DTO.MMHead.MMHeadPicklistDTO>>(json);
            // One row per line of 801, with item and party names taken from the masters and actual
            // quantities 10 and 5. The rows are sorted because the method's own order is not part
            // of the check.
            Assert.Equal(new[] { "GRN/00011 Bolt 10 Supplier One", "GRN/00011 Nut 5 Supplier One" }, rows.Select(r => r.MMHeadPicklistNumber + " " + r.MMHeadItemName + " " + r.MMHeadTransactionActualQuantity + " " + r.MMHeadPartyName).OrderBy(r => r));
        }

        [Fact]
        public void ItemWiseDetailGivesTheLinesOfTheDocument()
        {
            MMHeadTestData.TwoDocuments();
            // Document 802 is the issue. Its only line, 821, carries 3 nuts as its original
            // quantity.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"DocumentId\",\"FieldValue\":\"802\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("MMHeadBLL", "GetMMDetailForItemWise", new[] { criteria }, TestDatabase.Login());

            List<TalraVia.DTO.MMHead.MMDetailItemWiseDTO> rows = JsonConvert.DeserializeObject<List<TalraVia.DTO.MMHead.MMDetailItemWiseDTO>>(json);
            Assert.Equal(new[] { "821 NUT 3" }, rows.Select(r => r.MMDetailId + " " + r.ItemCode + " " + r.OriginalQuantity));
        }

        [Fact]
        public void UpdateOfTheDeliveryTypeChangesTheNamedLinesOnly()
        {
            MMHeadTestData.TwoDocuments();

            Program.Run("MMHeadBLL", "UpdateMMDetailDeliveryType", new[] { "[{\"DocumentDetailId\":812,\"DeliveryType\":3}]" }, TestDatabase.Login());

            // Lines not named keep DELIVERYTYPE 0, including 811 in the same document as 812.
            Assert.Equal(new[] { "811 0", "812 3", "821 0" }, TestDatabase.Rows("SELECT DOCUMENTDETAILID, DELIVERYTYPE FROM TMMDETAIL WHERE DOCUMENTID IN (801, 802) ORDER BY DOCUMENTDETAILID"));
        }

        [Fact]
        public void UpdateOfIssuedFormsStoresTheFormAndPartyReferenceOnTheDocument()
        {
            MMHeadTestData.TwoDocuments();
            // FormNature 0 sends the form to the issued columns (FORMSISSUED...). The party
            // reference number and date also go onto head 801.
            string forms = "[{\"DocumentId\":801,\"FormNature\":0,\"FormNumber\":\"F-1\",\"FormType\":\"C\",\"FormStatus\":1,\"FormsDate\":\"2026-05-10\",\"PartyReferenceNumber\":\"P-9\",\"PartyReferenceDate\":\"2026-05-09\"}]";

            Program.Run("MMHeadBLL", "UpdateIssuedandReceived", new[] { forms }, TestDatabase.Login());

            // Head 802 is not in the list, so its form columns stay null and its status stays 0;
            // TestDatabase.Rows prints a null column as the word null.
            Assert.Equal(new[] { "801 F-1 C 1 2026-05-10 P-9 2026-05-09", "802 null null 0 null null null" }, TestDatabase.Rows("SELECT DOCUMENTID, FORMSISSUEDNUMBER, FORMSISSUEDTYPE, FORMSISSUEDSTATUS, TO_CHAR(FORMSISSUEDDATE, 'YYYY-MM-DD'), PARTYREFERENCENUMBER, TO_CHAR(PARTYREFERENCEDATE, 'YYYY-MM-DD') FROM TMMHEAD WHERE DOCUMENTID IN (801, 802) ORDER BY DOCUMENTID"));
        }

        /// <summary>
        /// Three value sets built from values 9601 North, 9602 South and 9603 Steel. 9611 is North
        /// with Steel, 9612 is South with Steel, and 9613 is South alone. -1 fills the unused
        /// levels. Sets are deleted before the values they name.
        /// </summary>
        static void DimensionSets()
        {
            TestDatabase.Execute("DELETE FROM MBIZDIMENSIONVALUESET WHERE BIZDIMENSIONVALUESETID IN (9611, 9612, 9613)");
            TestDatabase.Execute("DELETE FROM MBIZDIMENSIONVALUE WHERE BIZDIMENSIONVALUEID IN (9601, 9602, 9603)");
            TestDatabase.Execute("INSERT INTO MBIZDIMENSIONVALUE (BIZDIMENSIONVALUEID, BIZDIMENSIONVALUECODE, BIZDIMENSIONVALUENAME) VALUES (9601, 'N', 'North zone'), (9602, 'S', 'South zone'), (9603, 'ST', 'Steel')");
            TestDatabase.Execute("INSERT INTO MBIZDIMENSIONVALUESET (BIZDIMENSIONVALUESETID, V1, V2, V3, V4, V5) VALUES (9611, 9601, 9603, -1, -1, -1), (9612, 9602, 9603, -1, -1, -1), (9613, 9602, -1, -1, -1, -1)");
        }

        [Fact]
        public void DimensionValueSetPicklistGivesTheSetsWhoseFirstLevelMatchesTheName()
        {
            DimensionSets();
            // The Name South is matched against the first level: 9612 and 9613 qualify, while 9611
            // (North, Steel) does not, even though it shares Steel.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Name\",\"FieldValue\":\"South\",\"OperationType\":\"EqualTo\"}]}]}";

            // The first argument is the level, here 1, followed by the paging pair and the
            // criteria.
            string json = (string)Program.Run("MMHeadBLL", "GetDimensionValueSetPicklist", new[] { "1", "0", "10", criteria }, TestDatabase.Login());

            List<TalraVia.DTO.MMHead.BizDimensionValueSetPicklistDTO> sets = JsonConvert.DeserializeObject<List<TalraVia.DTO.MMHead.BizDimensionValueSetPicklistDTO>>(json);
            // 9613 has no second level, so its L2Name is empty and its row ends in a space.
            // Ordering by id fixes the row order.
            Assert.Equal(new[] { "9612 South zone Steel", "9613 South zone " }, sets.OrderBy(d => d.Id).Select(d => d.Id + " " + d.L1Name + " " + d.L2Name));
        }

        [Fact]
        public void DimensionValueSetPicklistOfTheSecondLevelAsksForTheFirstLevel()
        {
            DimensionSets();

            // A level-2 list with empty criteria must throw because no first-level filter is
            // given. Program.Run may hand the exception on wrapped, so the tests read the inner
            // exception's message when there is one.
            System.Exception error = Assert.ThrowsAny<System.Exception>(() => Program.Run("MMHeadBLL", "GetDimensionValueSetPicklist", new[] { "2", "0", "10", "{\"SectionCriteriaList\":[]}" }, TestDatabase.Login()));

            Assert.Contains("L1 filter must be selected", (error.InnerException ?? error).Message);
        }

        [Fact]
        public void DimensionValueSetIdIsTheSetOfTheFiveValues()
        {
            DimensionSets();

            // The five arguments are the values for levels V1 to V5. 9602, 9603 and three -1 match
            // set 9612 exactly, and its id comes back as text.
            string id = (string)Program.Run("MMHeadBLL", "GetDimensionValueSetId", new[] { "9602", "9603", "-1", "-1", "-1" }, TestDatabase.Login());

            Assert.Equal("9612", id);
        }

        [Fact]
        public void DimensionValueSetIdOfValuesNoSetHoldsIsRefused()
        {
            DimensionSets();

            // 9601 with -1 at every other level matches no set: 9611 also holds 9603 at V2, and a
            // set must agree at all five levels.
            System.Exception error = Assert.ThrowsAny<System.Exception>(() => Program.Run("MMHeadBLL", "GetDimensionValueSetId", new[] { "9601", "-1", "-1", "-1", "-1" }, TestDatabase.Login()));

            Assert.Contains("There is no record found in bizdimensionset", (error.InnerException ?? error).Message);
        }

        /// <summary>
        /// Adds the opening document that SaveUpdateOpeningStock and GetMMDetailForOpeningStock
        /// look up by type and store: head 831 of type 903 for store 931, with no lines yet. Class
        /// -1799999919 and type 903 are deleted and written again so that reruns start from these
        /// values; SetUp's clearing of TMMHEAD removes the head.
        /// </summary>
        static void OpeningStockHead()
        {
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONCLASS WHERE BIZTRANSACTIONCLASSID = -1799999919");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONCLASS (BIZTRANSACTIONCLASSID, BIZTRANSACTIONCLASSCODE, BIZTRANSACTIONCLASSNAME, MODULEID, STOCKPOSTTYPE, WIPPOSTTYPE, ISWIPPOSTING) VALUES (-1799999919, 'OPEN', 'Opening stock', -1, 0, 2, 1)");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 903");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID, ISREASONAPPLICABLE) VALUES (903, 'OPS', 'Opening stock', -1799999919, 1, 1, 1)");
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, BIZTRANSACTIONTYPEID, OUID, PERIODID, DOCUMENTNUMBER, DOCUMENTDATE, STOREID, CREATEDBYID, STATUS) VALUES (831, 903, 1, 1, 'OPS/00001', '1899-12-31', 931, 1, 1)");
        }

        [Fact]
        public void OpeningStockSaveAddsTheLinesToTheStoresOpeningDocumentAndPostsTheirStock()
        {
            OpeningStockHead();
            // One bolt line of 20 at rate 4, without MMDetailId.
            string lines = "[{\"ItemId\":941,\"ItemCode\":\"BOLT\",\"TransactionUOMId\":961,\"MMDetailSlNo\":1,\"MMDetailStockPostType\":1,\"MMDetailTransactionQuantity\":20,\"MMDetailTransactionActualQuantity\":20,\"MMDetailActualQuantity\":20,\"MMDetailGoodQuantity\":20,\"MMDetailQuantityConversion\":1,\"MMDetailRate\":4}]";

            // The arguments are the lines JSON, type 903 and store 931, which together lead to
            // head 831. The method returns a boolean rather than a message.
            object saved = Program.Run("MMHeadBLL", "SaveUpdateOpeningStock", new[] { lines, "903", "931" }, TestDatabase.Login());

            Assert.Equal(true, saved);
            // The line joins head 831 with store 931 and basic value 20 × 4 = 80.
            Assert.Equal(new[] { "941 20 4 80 931" }, TestDatabase.Rows("SELECT ITEMID, GOODQUANTITY, RATE, ITEMBASICVALUE, STOREID FROM TMMDETAIL WHERE DOCUMENTID = 831"));
            // Its ledger row carries the opening document's number, OPS/00001, with good quantity
            // 20 and value 80.
            Assert.Equal(new[] { "OPS/00001 941 931 0 20 80" }, TestDatabase.Rows("SELECT STOCKLEDGERNUMBER, ITEMID, STOREID, STOCKPOSTTYPE, GOODQUANTITY, POSTEDVALUE FROM TSTOCKLEDGER WHERE OBJECTTYPEID = -1899997952 AND OBJECTID = 831"));
        }

        [Fact]
        public void OpeningStockSavedAgainKeepsOneLotRowForALineWithALot()
        {
            OpeningStockHead();
            // Lot detail rows are removed before lot 9881 itself. The lot belongs to item 941, the
            // item of the line.
            TestDatabase.Execute("DELETE FROM TLOTDETAIL WHERE LOTID = 9881");
            TestDatabase.Execute("DELETE FROM TLOT WHERE LOTID = 9881");
            TestDatabase.Execute("INSERT INTO TLOT (LOTID, LOTNUMBER, ITEMID, SKUID) VALUES (9881, 'OPS-L1', 941, -1)");
            // MMDetailId 0 marks the line as new on the first save. One lot entry covers all 20
            // units.
            string lines = "[{\"MMDetailId\":0,\"ItemId\":941,\"ItemCode\":\"BOLT\",\"TransactionUOMId\":961,\"MMDetailSlNo\":1,\"MMDetailStockPostType\":1,\"MMDetailTransactionQuantity\":20,\"MMDetailTransactionActualQuantity\":20,\"MMDetailActualQuantity\":20,\"MMDetailGoodQuantity\":20,\"MMDetailQuantityConversion\":1,\"MMDetailRate\":4,"
                + "\"MMLotDetailArray\":[{\"LotId\":9881,\"LotLotNumber\":\"OPS-L1\",\"LotDetailQuantity\":20,\"LotDetailGoodQuantity\":20}]}]";
            Program.Run("MMHeadBLL", "SaveUpdateOpeningStock", new[] { lines, "903", "931" }, TestDatabase.Login());
            // The id the first save gave the line is read back so the second save can name it.
            string lineId = TestDatabase.Scalar("SELECT DOCUMENTDETAILID FROM TMMDETAIL WHERE DOCUMENTID = 831").ToString();

            // The second save names the line by its id. If its lot rows were added again rather
            // than replaced, two rows would show below.
            Program.Run("MMHeadBLL", "SaveUpdateOpeningStock", new[] { lines.Replace("\"MMDetailId\":0", "\"MMDetailId\":" + lineId), "903", "931" }, TestDatabase.Login());

            // Lot rows of the line are found by object type -1899997854 and the line id. They are
            // read first so that the lot cleanup runs before the assertions.
            List<string> lots = TestDatabase.Rows("SELECT LOTID, GOODQUANTITY FROM TLOTDETAIL WHERE OBJECTTYPEID = -1899997854 AND OBJECTID = $1", int.Parse(lineId));
            TestDatabase.Execute("DELETE FROM TLOTDETAIL WHERE LOTID = 9881");
            TestDatabase.Execute("DELETE FROM TLOT WHERE LOTID = 9881");
            // Exactly one lot row, of 20, after two saves.
            Assert.Equal(new[] { "9881 20" }, lots);
        }

        [Fact]
        public void OpeningStockSaveRefusesALineWhoseActualQuantityIsNotItsParts()
        {
            OpeningStockHead();
            // Actual 20 against good 18, with no rejected, rework or other quantity. 18 is not 20,
            // so the rule that actual equals the sum of those parts fails.
            string lines = "[{\"ItemId\":941,\"ItemCode\":\"BOLT\",\"MMDetailActualQuantity\":20,\"MMDetailGoodQuantity\":18,\"MMDetailQuantityConversion\":1,\"MMDetailRate\":4}]";

            System.Exception error = Assert.ThrowsAny<System.Exception>(() => Program.Run("MMHeadBLL", "SaveUpdateOpeningStock", new[] { lines, "903", "931" }, TestDatabase.Login()));

            Assert.Contains("Actual Quantity should be equal to sum of Good,Rejected,Rework and Other Quantities", (error.InnerException ?? error).Message);
            // The refusal is thrown, and no line reaches head 831.
            Assert.Equal(0L, TestDatabase.Scalar("SELECT COUNT(*) FROM TMMDETAIL WHERE DOCUMENTID = 831"));
        }

        [Fact]
        public void OpeningStockLinesAreThoseOfTheItemInTheStoresOpeningDocument()
        {
            OpeningStockHead();
            // Two lines already in opening document 831: bolts 20 at 4 and nuts 7 at 9.
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, SLNO, ITEMID, STOREID, GOODQUANTITY, RATE) VALUES (841, 831, 1, 941, 931, 20, 4), (842, 831, 2, 942, 931, 7, 9)");

            string json = (string)Program.Run("MMHeadBLL", "GetMMDetailForOpeningStock", new[] { "903", "931", "941", "-1" }, TestDatabase.Login());

            List<TalraVia.DTO.MMHead.MMDetailDTO> rows = JsonConvert.DeserializeObject<List<TalraVia.DTO.MMHead.MMDetailDTO>>(json);
            Assert.Equal(new[] { "841 831 20" }, rows.Select(r => r.MMDetailId + " " + r.DocumentId + " " + r.MMDetailGoodQuantity));
        }

        [Fact]
        public void IrnNumberIsTheOneStoredOnTheDocument()
        {
            MMHeadTestData.TwoDocuments();
            // Only 801 gets an IRN; 802 keeps none.
            TestDatabase.Execute("UPDATE TMMHEAD SET IRN = 'IRN-801' WHERE DOCUMENTID = 801");

            string irn = (string)Program.Run("MMHeadBLL", "GetIrnNumberForDocument", new[] { "801" }, TestDatabase.Login());
            string none = (string)Program.Run("MMHeadBLL", "GetIrnNumberForDocument", new[] { "802" }, TestDatabase.Login());

            // Joining the two answers shows IRN-801 for 801 and nothing for 802, whether that
            // second call returned null or an empty string.
            Assert.Equal("IRN-801|", irn + "|" + none);
        }

        [Fact]
        public void EWayNumberIsTheOneStoredOnTheDocument()
        {
            MMHeadTestData.TwoDocuments();
            // EBNUMBER on the head is what the call returns for 801.
            TestDatabase.Execute("UPDATE TMMHEAD SET EBNUMBER = 'EWB-801' WHERE DOCUMENTID = 801");

            string eway = (string)Program.Run("MMHeadBLL", "GetEwayNumberForDocument", new[] { "801" }, TestDatabase.Login());

            Assert.Equal("EWB-801", eway);
        }

        [Fact]
        public void SKUNumberSavesANewSKUNamedAfterItsCountAndColourAndGivesItsId()
        {
            // The row of id 9791 is removed, and the SKU counter is set to 9790 whether or not its
            // row exists. The next SKU id is therefore 9791.
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 9791");
            TestDatabase.Execute("INSERT INTO MAUTONUMBER (KEYNAME, LASTNUMBER) VALUES ('SKU', 9790) ON CONFLICT (KEYNAME) DO UPDATE SET LASTNUMBER = 9790");

            // Count and colour ids are -1 and their names are given. A new SKU is saved and its id
            // is returned as an int.
            object id = Program.Run("MMHeadBLL", "SKUNumber", new[] { "{\"SKUCountId\":-1,\"SKUColorId\":-1,\"SKUCountName\":\"40s\",\"SKUColorName\":\"Red\"}" }, TestDatabase.Login());

            // The name is read before the row is deleted, so cleanup runs before the assertions.
            List<string> names = TestDatabase.Rows("SELECT SKUNAME FROM MSKU WHERE SKUID = $1", (int)id);
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 9791");
            Assert.Equal(9791, (int)id);
            // The name is the count and the colour joined by " / ".
            Assert.Equal(new[] { "40s / Red" }, names);
        }

        [Fact]
        public void RecostingSharesTheDocumentsCostChargeOverItsLinesByValueAndRepricesTheirLedgerRows()
        {
            // Purchase invoice class -1799999918 and type 904. With mode 1, recosting picks up
            // document 805 of this type.
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONCLASS WHERE BIZTRANSACTIONCLASSID = -1799999918");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONCLASS (BIZTRANSACTIONCLASSID, BIZTRANSACTIONCLASSCODE, BIZTRANSACTIONCLASSNAME, MODULEID) VALUES (-1799999918, 'PINV', 'Purchase invoice', -1)");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 904");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (904, 'PINV', 'Purchase invoice', -1799999918, 1, 1)");
            TestDatabase.Execute("DELETE FROM MCHARGEDETAIL WHERE CHARGEDETAILID = 9731");
            // Charge detail 9731 has INCLUDEINCOST 0. The result below shows its amount going into
            // the lines' cost.
            TestDatabase.Execute("INSERT INTO MCHARGEDETAIL (CHARGEDETAILID, CHARGEID, SLNO, INCLUDEINCOST, INCLUDEINREALISATION) VALUES (9731, -1, 1, 0, 1)");
            // Document 805 with a gross total of 95 over lines of 50 and 45.
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, BIZTRANSACTIONTYPEID, OUID, PERIODID, DOCUMENTNUMBER, DOCUMENTDATE, PARTYID, PARTYBRANCHID, STOREID, CREATEDBYID, TOTALITEMGROSSVALUE, STATUS) VALUES (805, 904, 1, 1, 'PINV/00001', '2026-05-06', 911, 912, 931, 1, 95, 1)");
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, SLNO, ITEMID, STOREID, GOODQUANTITY, RATE, ITEMGROSSVALUE) VALUES (851, 805, 1, 941, 931, 10, 5, 50), (852, 805, 2, 942, 931, 5, 9, 45)");
            // A head-level charge (DOCUMENTDETAILID -1) of 19, to be shared over the lines.
            TestDatabase.Execute("INSERT INTO TMMCHARGES (DOCUMENTCHARGESID, DOCUMENTID, DOCUMENTDETAILID, SLNO, CHARGEDETAILID, AMOUNTPLUS, AMOUNTMINUS) VALUES (861, 805, -1, 1, 9731, 19, 0)");
            // Only the bolt line has a ledger row, at cost 5 and value 50, so the repricing can be
            // seen on it.
            TestDatabase.Execute("INSERT INTO TSTOCKLEDGER (STOCKLEDGERNUMBER, OUID, OBJECTTYPEID, OBJECTID, OBJECTDETAILTYPEID, OBJECTDETAILID, ITEMID, STOREID, TRANSACTIONACTUALQUANTITY, POSTEDCOST, POSTEDVALUE) VALUES ('PINV/00001', 1, -1899997952, 805, -1899997854, 851, 941, 931, 10, 5, 50)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"OUId\",\"FieldValue\":\"1\",\"OperationType\":\"EqualTo\"}]}]}";

            // Mode 1 recosts; the criteria limit the run to unit 1.
            string result = (string)Program.Run("MMHeadBLL", "UpdateRelisationValueAndCost", new[] { "1", criteria }, TestDatabase.Login());

            Assert.Equal("Posting Done", result);
            // The 19 is shared by gross value. Bolt: 50 / 95 × 19 = 10, so cost value 60 and unit
            // cost 60 / 10 = 6. Nut: 45 / 95 × 19 = 9, so cost value 54 and unit cost 54 / 5 =
            // 10.8. Posted and net cost both take the unit cost.
            Assert.Equal(new[] { "851 60 6 6", "852 54 10.8 10.8" }, TestDatabase.Rows("SELECT DOCUMENTDETAILID, ITEMCOSTVALUE, ITEMPOSTEDCOST, ITEMNETCOST FROM TMMDETAIL WHERE DOCUMENTID = 805 ORDER BY SLNO"));
            // The bolt's ledger row moves from cost 5 and value 50 to 6 and 60.
            Assert.Equal(new[] { "6 60" }, TestDatabase.Rows("SELECT POSTEDCOST, POSTEDVALUE FROM TSTOCKLEDGER WHERE OBJECTID = 805 AND OBJECTTYPEID = -1899997952"));
        }

        [Fact]
        public void RecostingOfATypeItDoesNotKnowIsRefused()
        {
            // Mode 2 is refused with an exception; modes 0 and 1 are the ones the other tests use.
            System.Exception error = Assert.ThrowsAny<System.Exception>(() => Program.Run("MMHeadBLL", "UpdateRelisationValueAndCost", new[] { "2", "{\"SectionCriteriaList\":[]}" }, TestDatabase.Login()));

            Assert.Contains("Type not supported", (error.InnerException ?? error).Message);
        }

        [Fact]
        public void RealisationOfASalesInvoiceWithoutDocumentChargesIsTheBasicValueOfEachLine()
        {
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 906");
            // Type 906 belongs to class -1799999904, which mode 0 values in this test.
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (906, 'SINV', 'Sales invoice', -1799999904, 1, 1)");
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, BIZTRANSACTIONTYPEID, OUID, PERIODID, DOCUMENTNUMBER, DOCUMENTDATE, PARTYID, PARTYBRANCHID, STOREID, CREATEDBYID, TOTALITEMGROSSVALUE, STATUS) VALUES (806, 906, 1, 1, 'SINV/00001', '2026-05-06', 911, 912, 931, 1, 95, 1)");
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, SLNO, ITEMID, STOREID, GOODQUANTITY, RATE, ITEMGROSSVALUE) VALUES (861, 806, 1, 941, 931, 10, 5, 50), (862, 806, 2, 942, 931, 5, 9, 45)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"OUId\",\"FieldValue\":\"1\",\"OperationType\":\"EqualTo\"}]}]}";

            // Mode 0 fills realisation values rather than cost.
            string result = (string)Program.Run("MMHeadBLL", "UpdateRelisationValueAndCost", new[] { "0", criteria }, TestDatabase.Login());

            // Type 906 is removed before the assertions, so a failing check does not leave it for
            // later tests.
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 906");
            Assert.Equal("Posting Done", result);
            // With no document charges, each line's realisation value is its gross value: 50 and
            // 45.
            Assert.Equal(new[] { "861 50", "862 45" }, TestDatabase.Rows("SELECT DOCUMENTDETAILID, ITEMREALISATIONVALUE FROM TMMDETAIL WHERE DOCUMENTID = 806 ORDER BY SLNO"));
        }

        [Fact]
        public void RecostingOfAPurchaseInvoiceWithoutDocumentChargesCostsEachLineAtItsBasicValue()
        {
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONCLASS WHERE BIZTRANSACTIONCLASSID = -1799999918");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONCLASS (BIZTRANSACTIONCLASSID, BIZTRANSACTIONCLASSCODE, BIZTRANSACTIONCLASSNAME, MODULEID) VALUES (-1799999918, 'PINV', 'Purchase invoice', -1)");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 904");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (904, 'PINV', 'Purchase invoice', -1799999918, 1, 1)");
            // Document 807 of type 904 has no charges at all.
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, BIZTRANSACTIONTYPEID, OUID, PERIODID, DOCUMENTNUMBER, DOCUMENTDATE, PARTYID, PARTYBRANCHID, STOREID, CREATEDBYID, TOTALITEMGROSSVALUE, STATUS) VALUES (807, 904, 1, 1, 'PINV/00002', '2026-05-06', 911, 912, 931, 1, 95, 1)");
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, SLNO, ITEMID, STOREID, GOODQUANTITY, RATE, ITEMGROSSVALUE) VALUES (871, 807, 1, 941, 931, 10, 5, 50), (872, 807, 2, 942, 931, 5, 9, 45)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"OUId\",\"FieldValue\":\"1\",\"OperationType\":\"EqualTo\"}]}]}";

            string result = (string)Program.Run("MMHeadBLL", "UpdateRelisationValueAndCost", new[] { "1", criteria }, TestDatabase.Login());

            Assert.Equal("Posting Done", result);
            // With nothing to share, cost value equals gross value and unit cost equals the rate:
            // 50 / 10 = 5 and 45 / 5 = 9.
            Assert.Equal(new[] { "871 50 5 5", "872 45 9 9" }, TestDatabase.Rows("SELECT DOCUMENTDETAILID, ITEMCOSTVALUE, ITEMPOSTEDCOST, ITEMNETCOST FROM TMMDETAIL WHERE DOCUMENTID = 807 ORDER BY SLNO"));
        }

        [Fact]
        public void BatchGridGivesEachUnitALotLineOfTheLotOfTheLinesBatchNumber()
        {
            // Batch settings on type 901: ISBATCHDETAILS 0 and ISBATCHCREATIONPOSSIBLE 1.
            // ReceiptRows restores the type at the next SetUp.
            TestDatabase.Execute("UPDATE MBIZTRANSACTIONTYPE SET ISBATCHDETAILS = 0, ISBATCHCREATIONPOSSIBLE = 1 WHERE BIZTRANSACTIONTYPEID = 901");
            TestDatabase.Execute("DELETE FROM TLOT WHERE LOTID = 9741");
            // Lot B-7 for item 941 already exists, so the batch number on the line can name it.
            TestDatabase.Execute("INSERT INTO TLOT (LOTID, LOTNUMBER, ITEMID, SKUID, LOTDATE) VALUES (9741, 'B-7', 941, -1, '2026-05-01')");
            Newtonsoft.Json.Linq.JObject receipt = Newtonsoft.Json.Linq.JObject.Parse(MMHeadTestData.ReceiptJson);
            // The bolt line names batch B-7, and the nut line is removed so that the grid holds
            // only the bolt.
            receipt["MMDetailArray"][0]["MMDetailBatchNumber"] = "B-7";
            ((Newtonsoft.Json.Linq.JArray)receipt["MMDetailArray"]).RemoveAt(1);

            // AssignBatchGrid returns the document object with lot lines filled in, not JSON. Its
            // arguments are the document and type 901.
            TalraVia.DTO.MMHead.MMHeadDTO grid = (TalraVia.DTO.MMHead.MMHeadDTO)Program.Run("MMHeadBLL", "AssignBatchGrid", new[] { receipt.ToString(), "901" }, TestDatabase.Login());

            TestDatabase.Execute("DELETE FROM TLOT WHERE LOTID = 9741");
            // 10 lot lines summing to 10 for 10 bolts, all of lot 9741 and number B-7: the
            // existing lot is used rather than a new one.
            Assert.Equal(new[] { "10 10 9741 B-7" }, grid.MMDetailArray.Select(d => d.MMLotDetailArray.Count + " " + d.MMLotDetailArray.Sum(l => l.LotDetailQuantity) + " " + string.Join(",", d.MMLotDetailArray.Select(l => l.LotId).Distinct()) + " " + string.Join(",", d.MMLotDetailArray.Select(l => l.LotLotNumber).Distinct())));
        }

        [Fact]
        public void DocumentDetailPicklistGivesTheLinesOfTheDocumentsWithTheirItemAndParty()
        {
            // Saved through Save so that the picklist finds a numbered document whose items and
            // party have names.
            Program.Run("MMHeadBLL", "Save", new[] { MMHeadTestData.ReceiptJson }, TestDatabase.Login());

            // An empty attribute list: no filter beyond paging.
            string json = (string)Program.Run("MMHeadBLL", "MMHeadDocumentDetailPicklist", new[] { "0", "10", "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[]}]}" }, TestDatabase.Login());

            List<TalraVia.DTO.MMHead.MMHeadDetailPicklistDTO> rows = JsonConvert.DeserializeObject<List<TalraVia.DTO.MMHead.MMHeadDetailPicklistDTO>>(json);
            // Rows without a document number are dropped before comparing. Each line appears with
            // the head's number and reference, its item code, and the party and branch names.
            Assert.Equal(new[] { "GRN/00001 INV-77 BOLT Supplier One Head office", "GRN/00001 INV-77 NUT Supplier One Head office" },
                rows.Where(r => !string.IsNullOrEmpty(r.DocumentNumber)).Select(r => r.DocumentNumber + " " + r.ReferenceNumber + " " + r.ItemCode + " " + r.PartyName + " " + r.PartyBranchName).OrderBy(r => r));
        }

        [Fact]
        public void WhereUsedOfAnItemGivesTheDocumentLinesOfItWithWhatIsStillPending()
        {
            MMHeadTestData.TwoDocuments();
            TestDatabase.Execute("DELETE FROM TPENDINGALLOCATION WHERE ALLOTEDALLOCATIONID IN (9811, 9812)");
            TestDatabase.Execute("INSERT INTO TPENDINGALLOCATION (ALLOTEDALLOCATIONID, BIZTRANSACTIONTYPEID, ALLOCATIONNATURE, OBJECTHEADERTYPEID, OBJECTHEADERID, OBJECTTYPEID, OBJECTID, ITEMID, PENDINGQUANTITY) VALUES "
                + "(9811, 901, 0, -1899997952, 801, -1899997854, 811, 941, 6), (9812, 901, 0, -1899997952, 801, -1899997854, 812, 942, 5)");

            // Item 941 only, so the nut's allocation row plays no part.
            string json = (string)Program.Run("MMHeadBLL", "GetMMWhereUsedBasedItem", new[] { "941" }, TestDatabase.Login());
            TestDatabase.Execute("DELETE FROM TPENDINGALLOCATION WHERE ALLOTEDALLOCATIONID IN (9811, 9812)");

            List<TalraVia.DTO.MMHead.MMItemWhereUsedDTO> rows = JsonConvert.DeserializeObject<List<TalraVia.DTO.MMHead.MMItemWhereUsedDTO>>(json);
            // Rows of type name Master Schedule are dropped before comparing. The bolt line shows
            // type code, number, party name as particulars, original 10 and pending 6; quantities
            // print with one decimal.
            Assert.Equal(new[] { "GRN GRN/00011 Supplier One 10.0 6.0" }, rows.Where(r => r.BizTransactionTypeName != "Master Schedule").Select(r => r.BizTransactionTypeCode + " " + r.DocumentNumber + " " + r.Particulars + " " + r.OriginalQuantity + " " + r.PendingQuantity));
        }

        [Fact]
        public void IndentDetailForOrderGivesTheIndentsLinkedToTheDocumentsLines()
        {
            MMHeadTestData.TwoDocuments();
            TestDatabase.Execute("DELETE FROM TINDENTDETAIL WHERE INDENTID IN (9851, 9861)");
            TestDatabase.Execute("DELETE FROM TINDENT WHERE INDENTID IN (9851, 9861)");
            TestDatabase.Execute("INSERT INTO TINDENT (INDENTID, INDENTNUMBER, INDENTDATE) VALUES (9851, 'IND/00001', '2026-05-01'), (9861, 'IND/00002', '2026-05-02')");
            TestDatabase.Execute("INSERT INTO TINDENTDETAIL (INDENTDETAILID, INDENTID, LINKTYPEID, MMDETAILDOCUMENTDETAILID) VALUES (9852, 9851, -1899997952, 811), (9853, 9851, -1899997952, 812), (9862, 9861, -1899997952, 821)");

            // For document 801 the answer is indent 9851 alone, listed once although two of the
            // document's lines link to it.
            string json = (string)Program.Run("MMHeadBLL", "GetIndentDetailForOrder", new[] { "801" }, TestDatabase.Login());
            TestDatabase.Execute("DELETE FROM TINDENTDETAIL WHERE INDENTID IN (9851, 9861)");
            TestDatabase.Execute("DELETE FROM TINDENT WHERE INDENTID IN (9851, 9861)");

            List<TalraVia.DTO.Indent.IndentDetailDTO> rows = JsonConvert.DeserializeObject<List<TalraVia.DTO.Indent.IndentDetailDTO>>(json);
            Assert.Equal(new[] { "9851 IND/00001 2026-05-01" }, rows.Select(r => r.IndentId + " " + r.IndentIndentNumber + " " + r.IndentIndentDate.ToString("yyyy-MM-dd")));
        }

        [Fact]
        public void IssuedFormsFollowUpGivesTheDocumentsWithTheFormIssuedOnEach()
        {
            MMHeadTestData.TwoDocuments();
            // Only 801 gets issued form C-77 of type C and net value 95; 802 keeps none.
            TestDatabase.Execute("UPDATE TMMHEAD SET FORMSISSUEDTYPE = 'C', FORMSISSUEDNUMBER = 'C-77', FORMSRECEIVEDTYPE = 'H', TOTALNETVALUE = 95 WHERE DOCUMENTID = 801");
            // FormNature 0 selects the issued-form columns, as in UpdateIssuedandReceived.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"FormNature\",\"FieldValue\":\"0\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("MMHeadBLL", "GetIssuedReceivedCriteriaDetails", new[] { "0", "10", criteria }, TestDatabase.Login());

            List<TalraVia.DTO.MMHead.MMHeadFormFollowUpDTO> rows = JsonConvert.DeserializeObject<List<TalraVia.DTO.MMHead.MMHeadFormFollowUpDTO>>(json);
            // Both documents are listed. The issue shows net value 0 and empty form type and
            // number, which is why its text ends in two spaces.
            Assert.Equal(new[] { "GRN/00011 GRN SUP1 1 95 C C-77", "ISS/00001 ISS SUP1 1 0  " },
                rows.Where(r => !string.IsNullOrEmpty(r.DocumentNumber)).Select(r => r.DocumentNumber + " " + r.BizTransactionTypeCode + " " + r.PartyCode + " " + r.OUId + " " + r.TotalNetValue + " " + r.FormType + " " + r.FormNumber).OrderBy(r => r));
        }

        [Fact]
        public void UpdateOfAVendorDetailStoresItsStatusAndShareOnTheNamedItemPartyOnly()
        {
            TestDatabase.Execute("DELETE FROM MITEMPARTY WHERE ITEMPARTYID IN (9871, 9872)");
            // Two item-party rows of supplier 911: 9871 for bolts and 9872 for nuts with share 10.
            TestDatabase.Execute("INSERT INTO MITEMPARTY (ITEMPARTYID, ITEMID, PARTYID, PARTYSTATUS, SHAREPERCENTAGE) VALUES (9871, 941, 911, 0, 0), (9872, 942, 911, 0, 10)");

            // The first argument picks row 9871, and the second carries the new status and share.
            string result = (string)Program.Run("MMHeadBLL", "UpdateVendorDetail", new[] { "9871", "{\"PartyStatus\":1,\"SharePercentage\":60.5}" }, TestDatabase.Login());

            List<string> rows = TestDatabase.Rows("SELECT ITEMPARTYID, PARTYSTATUS, SHAREPERCENTAGE FROM MITEMPARTY WHERE ITEMPARTYID IN (9871, 9872) ORDER BY ITEMPARTYID");
            TestDatabase.Execute("DELETE FROM MITEMPARTY WHERE ITEMPARTYID IN (9871, 9872)");
            Assert.Equal("Data updated..", result);
            // Only 9871 changes, to status 1 and share 60.5; 9872 keeps 0 and 10.
            Assert.Equal(new[] { "9871 1 60.5", "9872 0 10" }, rows);
        }

        [Fact]
        public void DespatchUpdateStoresTheTransportDetailsOnTheDocumentWithTheNewVehicleItSaves()
        {
            MMHeadTestData.TwoDocuments();
            // VehicleId 0 with a vehicle number: afterwards a vehicle of that number exists and
            // head 801 points at it.
            string despatch = "{\"MMHeadId\":801,\"BizTransactionTypeId\":901,\"PartyBranchId\":912,\"BillToAddressId\":-1,\"PaymentTermId\":-1,\"VoucherId\":-1,\"VehicleId\":0,\"VehicleNumber\":\"KA01AB1234\",\"DriverId\":-1,\"TransporterId\":-1,\"GateEntryId\":-1,\"PosttoGateEntry\":1,"
                + "\"MMHeadLRNumber\":\"LR-9\",\"MMHeadPartyMaterialNumber\":\"PM-5\",\"MMHeadPartyMaterialDate\":\"2026-05-10T00:00:00\",\"MMHeadReferenceNumber\":\"INV-11\",\"MMHeadDate\":\"2026-05-04T00:00:00\"}";

            Program.Run("MMHeadBLL", "UpdateDespatch", new[] { despatch }, TestDatabase.Login());

            // The head's LR and party material numbers are stored, and its VEHICLEID leads to a
            // vehicle with the given number.
            Assert.Equal(new[] { "LR-9 PM-5 KA01AB1234" }, TestDatabase.Rows("SELECT H.LRNUMBER, H.PARTYMATERIALNUMBER, V.VEHICLENUMBER FROM TMMHEAD H JOIN MVEHICLE V ON V.VEHICLEID = H.VEHICLEID WHERE H.DOCUMENTID = 801"));
            // Head 802 is not named, so its vehicle stays -1.
            Assert.Equal(new[] { "ISS/00001 -1" }, TestDatabase.Rows("SELECT DOCUMENTNUMBER, VEHICLEID FROM TMMHEAD WHERE DOCUMENTID = 802"));
        }

        [Fact]
        public void DespatchOfAHeavyTruckLoadPostedToTheGateEntrySavesTheGateEntryAndTheDespatch()
        {
            MMHeadTestData.TwoDocuments();
            // All gate entries are removed, so the one found afterwards came from this call.
            TestDatabase.Execute("DELETE FROM TGATEENTRY");
            // PosttoGateEntry 0 with a load weight of 40000.5 and a total net weight of 36000.25.
            // The fractions show whether the values survive exactly.
            string despatch = "{\"MMHeadId\":801,\"MMHeadNumber\":\"GRN/00011\",\"BizTransactionTypeId\":901,\"PartyId\":911,\"PartyBranchId\":912,\"BillToAddressId\":-1,\"PaymentTermId\":-1,\"VoucherId\":-1,\"VehicleId\":-1,\"VehicleNumber\":\"KA01AB1234\",\"DriverId\":-1,\"TransporterId\":-1,\"GateEntryId\":-1,\"PosttoGateEntry\":0,"
                + "\"MMHeadVehicleLoadWeight\":40000.5,\"MMHeadTotalNetWeight\":36000.25,\"MMHeadLRNumber\":\"LR-9\",\"MMHeadPartyMaterialDate\":\"2026-05-10T00:00:00\",\"MMHeadReferenceDate\":\"2026-05-04T00:00:00\",\"MMHeadDate\":\"2026-05-04T00:00:00\"}";

            // With a gate entry made, UpdateDespatch returns the gate entry's number.
            string gateEntryNumber = (string)Program.Run("MMHeadBLL", "UpdateDespatch", new[] { despatch }, TestDatabase.Login());

            // The gate entry linked to head 801 through GATEENTRYID has the load weight as
            // LOADINGWEIGHT and the net weight as GROSSWEIGHT.
            Assert.Equal(new[] { gateEntryNumber + " 40000.5 36000.25" }, TestDatabase.Rows("SELECT G.GATEENTRYNUMBER, G.LOADINGWEIGHT, G.GROSSWEIGHT FROM TGATEENTRY G JOIN TMMHEAD H ON H.GATEENTRYID = G.GATEENTRYID WHERE H.DOCUMENTID = 801"));
        }

        /// <summary>
        /// NCR 9901 on receipt GRN/00011 for the bolt; the bolt line's lots: 9902 with 2 rejected,
        /// 9903 with 3 to rework.
        /// </summary>
        static void NcrOnTheBoltLine()
        {
            MMHeadTestData.TwoDocuments();
            TestDatabase.Execute("DELETE FROM TNCRMATERIAL WHERE NCRID = 9901");
            TestDatabase.Execute("DELETE FROM TNCR WHERE NCRID = 9901");
            TestDatabase.Execute("DELETE FROM TLOTDETAIL WHERE LOTID IN (9902, 9903)");
            TestDatabase.Execute("DELETE FROM TLOT WHERE LOTID IN (9902, 9903)");
            TestDatabase.Execute("INSERT INTO TNCR (NCRID, OBJECTTYPEID, DOCUMENTNUMBER) VALUES (9901, -1899997952, 'GRN/00011')");
            TestDatabase.Execute("INSERT INTO TNCRMATERIAL (NCRMATERIALID, NCRID, ITEMID, SKUID) VALUES (9911, 9901, 941, -1)");
            TestDatabase.Execute("INSERT INTO TLOT (LOTID, LOTNUMBER) VALUES (9902, 'LOT-A'), (9903, 'LOT-B')");
            TestDatabase.Execute("INSERT INTO TLOTDETAIL (OBJECTTYPEID, OBJECTID, LOTID, REJECTEDQUANTITY, REWORKQUANTITY) VALUES (-1899997854, 811, 9902, 2, 0), (-1899997854, 811, 9903, 0, 3)");
        }

        [Fact]
        public void NcrLotListGivesTheRejectedLotsOfTheNcrsDocumentLine()
        {
            NcrOnTheBoltLine();

            // The first argument, 0, is the type of list; 9901 is the NCR.
            string json = (string)Program.Run("MMHeadBLL", "GetNcrLotList", new[] { "0", "9901" }, TestDatabase.Login());
            TestDatabase.Execute("DELETE FROM TLOTDETAIL WHERE LOTID IN (9902, 9903)");

            List<TalraVia.DTO.Lot.NCRLotDTO> rows = JsonConvert.DeserializeObject<List<TalraVia.DTO.Lot.NCRLotDTO>>(json);
            // Only LOT-A, with 2 rejected, is listed; LOT-B has rework only. Quantities print with
            // one decimal.
            Assert.Equal(new[] { "LOT-A 2.0 0.0" }, rows.Select(r => r.LotNumber + " " + r.RejectedQuantity + " " + r.ReworkQuantity));
        }

        [Fact]
        public void NcrLotListOfATypeItDoesNotKnowIsRefused()
        {
            // Type 2 is refused; no NCR rows are needed for this check.
            System.Exception error = Assert.ThrowsAny<System.Exception>(() => Program.Run("MMHeadBLL", "GetNcrLotList", new[] { "2", "9901" }, TestDatabase.Login()));

            Assert.Contains("Type is not supported", (error.InnerException ?? error).Message);
        }

        [Fact]
        public void FormRegisterGivesEachDocumentWithItsFormAndItsDutyAndSalesTaxCharges()
        {
            MMHeadTestData.TwoDocuments();
            TestDatabase.Execute("DELETE FROM MCHARGEDETAIL WHERE CHARGEDETAILID IN (9953, 9954)");
            TestDatabase.Execute("DELETE FROM MCHARGEELEMENT WHERE CHARGEELEMENTID IN (9951, 9952)");
            // Elements of nature DUTYBED and TAXST. The report puts the first into the duty
            // columns and the second into the CST columns, as the expected values show.
            TestDatabase.Execute("INSERT INTO MCHARGEELEMENT (CHARGEELEMENTID, CHARGEELEMENTCODE, CHARGEELEMENTNAME, NATURE) VALUES (9951, 'BED', 'Basic excise duty', 'DUTYBED'), (9952, 'CST', 'Central sales tax', 'TAXST')");
            TestDatabase.Execute("INSERT INTO MCHARGEDETAIL (CHARGEDETAILID, CHARGEID, SLNO, CHARGEELEMENTID) VALUES (9953, -1, 1, 9951), (9954, -1, 2, 9952)");
            TestDatabase.Execute("INSERT INTO TMMCHARGES (DOCUMENTCHARGESID, DOCUMENTID, DOCUMENTDETAILID, SLNO, CHARGEDETAILID, CALCULATEDVALUE, AMOUNTPLUS) VALUES (9961, 801, 811, 1, 9953, 7, 7), (9962, 801, -1, 2, 9954, 3, 3)");
            // Form C-77 and net value 105 = 95 + 7 + 3 on receipt 801.
            TestDatabase.Execute("UPDATE TMMHEAD SET FORMSISSUEDTYPE = 'C', FORMSISSUEDNUMBER = 'C-77', TOTALNETVALUE = 105 WHERE DOCUMENTID = 801");

            string json = (string)Program.Run("MMHeadBLL", "GetFormRegisterReport", new[] { "0", "10", "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[]}]}" }, TestDatabase.Login());

            List<TalraVia.DTO.MMHead.FormRegisterReportDTO> rows = JsonConvert.DeserializeObject<List<TalraVia.DTO.MMHead.FormRegisterReportDTO>>(json);
            // DutyValue and CSTValue are each document's own: 7 and 3 for the receipt, 0 for the
            // issue. FinalDutyValue and FinalCSTValue carry totals over all listed documents, 7
            // and 3 on both rows.
            Assert.Equal(new[] { "GRN/00011 C 7 3 7 3", "ISS/00001  0 0 7 3" },
                rows.Where(r => !string.IsNullOrEmpty(r.DocumentNumber)).Select(r => r.DocumentNumber + " " + r.FormsReceivedType + " " + r.DutyValue.ToString("0.##") + " " + r.CSTValue.ToString("0.##") + " " + r.FinalDutyValue.ToString("0.##") + " " + r.FinalCSTValue.ToString("0.##")).OrderBy(r => r));
        }

        [Fact]
        public void BatchGridFormsALotLineForEachUnitOfABatchStockedUniqueBatchItemOnly()
        {
            // Batch details set on type 901 for this test; ReceiptRows restores it at the next
            // SetUp.
            TestDatabase.Execute("UPDATE MBIZTRANSACTIONTYPE SET ISBATCHDETAILS = 0 WHERE BIZTRANSACTIONTYPEID = 901");
            // The bolt gets 0 for batch stock and unique batch, and the nut gets 1 for batch
            // stock. Since the bolt receives lot lines and the nut none, 0 is the set value for
            // these flags.
            TestDatabase.Execute("UPDATE MITEM SET ISBATCHSTOCK = 0, ISUNIQUEBATCH = 0 WHERE ITEMID = 941");
            TestDatabase.Execute("UPDATE MITEM SET ISBATCHSTOCK = 1 WHERE ITEMID = 942");

            // The whole receipt goes in, and lot lines are formed on the returned object without
            // being saved.
            TalraVia.DTO.MMHead.MMHeadDTO head = (TalraVia.DTO.MMHead.MMHeadDTO)Program.Run("MMHeadBLL", "AssignBatchGrid", new[] { MMHeadTestData.ReceiptJson, "901" }, TestDatabase.Login());
            // The nut's flag is reset before the assertions.
            TestDatabase.Execute("UPDATE MITEM SET ISBATCHSTOCK = 0 WHERE ITEMID = 942");

            // 10 lot lines of one unit each for the 10 bolts, and none for the 5 nuts.
            Assert.Equal(new[] { "941 10 10", "942 0 0" }, head.MMDetailArray.Select(d => d.ItemId + " " + d.MMLotDetailArray.Count + " " + d.MMLotDetailArray.Sum(l => l.LotDetailGoodQuantity)));
        }

        /// <summary>The receipt as a quotation (class -1799999906) that posts its prices to the item party.</summary>
        static string QuotationJson()
        {
            // The class key follows the type key in ReceiptJson, so this one Replace changes the
            // class and appends UpdateItemParty 1 and a party reference date, while the type stays
            // 901.
            return MMHeadTestData.ReceiptJson.Replace("\"BizTransactionTypeBIZTransactionTypeClassId\":-1399999875", "\"BizTransactionTypeBIZTransactionTypeClassId\":-1799999906,\"UpdateItemParty\":1,\"MMHeadPartyReferenceDate\":\"2026-05-04T00:00:00\"");
        }

        /// <summary>
        /// Removes supplier 911's prices for the two items, details before the item-party rows they
        /// belong to. Tests call it before and after posting.
        /// </summary>
        static void RemoveItemPartiesOfTheSupplier()
        {
            TestDatabase.Execute("DELETE FROM MITEMPARTYDETAIL WHERE ITEMPARTYID IN (SELECT ITEMPARTYID FROM MITEMPARTY WHERE PARTYID = 911 AND ITEMID IN (941, 942))");
            TestDatabase.Execute("DELETE FROM MITEMPARTY WHERE PARTYID = 911 AND ITEMID IN (941, 942)");
        }

        [Fact]
        public void ItemPartyPostingStoresTheQuotationsRatesAsTheSuppliersItemPrices()
        {
            RemoveItemPartiesOfTheSupplier();

            // The second argument is 0. The quotation's rates become the supplier's prices.
            Program.Run("MMHeadBLL", "ItemPartyPosting", new[] { QuotationJson(), "0" }, TestDatabase.Login());

            List<string> prices = TestDatabase.Rows("SELECT P.ITEMID, P.ITEMPARTYTYPE, D.RATE, TO_CHAR(D.EFFECTIVEFROM, 'YYYY-MM-DD') FROM MITEMPARTY P JOIN MITEMPARTYDETAIL D ON D.ITEMPARTYID = P.ITEMPARTYID WHERE P.PARTYID = 911 AND P.ITEMID IN (941, 942) ORDER BY P.ITEMID");
            RemoveItemPartiesOfTheSupplier();
            // ITEMPARTYTYPE 1 and rates 5 and 9, printed with four decimals and effective from the
            // party reference date.
            Assert.Equal(new[] { "941 1 5.0000 2026-05-04", "942 1 9.0000 2026-05-04" }, prices);
        }

        [Fact]
        public void ItemPartyPostingRefusesASecondQuotationOfTheSameDate()
        {
            RemoveItemPartiesOfTheSupplier();
            // A first posting stores the prices for the date.
            Program.Run("MMHeadBLL", "ItemPartyPosting", new[] { QuotationJson(), "0" }, TestDatabase.Login());

            // The same quotation again, with the same party, items and date, throws.
            System.Exception error = Assert.ThrowsAny<System.Exception>(() => Program.Run("MMHeadBLL", "ItemPartyPosting", new[] { QuotationJson(), "0" }, TestDatabase.Login()));
            // Cleanup runs before the assertion.
            RemoveItemPartiesOfTheSupplier();

            Assert.Contains("Already a Quotation is available for selected Party,Item And Date", (error.InnerException ?? error).Message);
        }

        /// <summary>
        /// The unit's company, branch and division, which the register's and the document list's
        /// inner joins need; the unit's and the supplier branch's addresses.
        /// </summary>
        static void RegisterRows()
        {
            // The two documents, plus company 991, branch 992 and division 993, which unit 1 is
            // made to point at.
            MMHeadTestData.TwoDocuments();
            TestDatabase.Execute("DELETE FROM MCOMPANY WHERE COMPANYID = 991");
            TestDatabase.Execute("DELETE FROM MBRANCH WHERE BRANCHID = 992");
            TestDatabase.Execute("DELETE FROM MDIVISION WHERE DIVISIONID = 993");
            TestDatabase.Execute("INSERT INTO MCOMPANY (COMPANYID, COMPANYCODE, COMPANYNAME, COMPANYSHORTNAME) VALUES (991, 'CO1', 'Company One', 'C1')");
            TestDatabase.Execute("INSERT INTO MBRANCH (BRANCHID, BRANCHCODE, BRANCHNAME, BRANCHSHORTNAME) VALUES (992, 'BR1', 'Branch One', 'B1')");
            TestDatabase.Execute("INSERT INTO MDIVISION (DIVISIONID, DIVISIONCODE, DIVISIONNAME, DIVISIONSHORTNAME) VALUES (993, 'DV1', 'Division One', 'D1')");
            // Unit 1 now names them, so the inner joins of the register and the document list find
            // a row.
            TestDatabase.Execute("UPDATE MORGANIZATIONUNIT SET COMPANYID = 991, BRANCHID = 992, DIVISIONID = 993 WHERE OUID = 1");
            TestDatabase.Execute("DELETE FROM MADDRESS WHERE ADDRESSID IN (9073, 9074)");
            // City and country are kept if already present.
            TestDatabase.Execute("INSERT INTO MCITY (CITYID, CITYCODE, CITYNAME) VALUES (9071, 'PNQ', 'Pune') ON CONFLICT DO NOTHING");
            TestDatabase.Execute("INSERT INTO MCOUNTRY (COUNTRYID, COUNTRYCODE, COUNTRYNAME) VALUES (9072, 'IN', 'India') ON CONFLICT DO NOTHING");
            // Addresses for unit 1 and party branch 912, told apart by OBJECTTYPEID and OBJECTID.
            TestDatabase.Execute("INSERT INTO MADDRESS (ADDRESSID, ADDRESSLINE1, CITYID, COUNTRYID, OBJECTTYPEID, OBJECTID) VALUES (9073, 'Plant road', 9071, 9072, -1899999977, 1), (9074, 'Supplier street', 9071, 9072, -1899999839, 912)");
        }

        [Fact]
        public void RegisterGivesTheDocumentsOfTheTypeWithTheirUnitPartyAndStore()
        {
            RegisterRows();
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"BizTransactionTypeId\",\"FieldValue\":\"901\",\"OperationType\":\"EqualTo\"}]}]}";

            // Criteria only; this method takes no paging arguments.
            string json = (string)Program.Run("MMHeadBLL", "GetMMHeadRegister", new[] { criteria }, TestDatabase.Login());

            List<TalraVia.DTO.MMHead.MMHeadDTO> rows = JsonConvert.DeserializeObject<List<TalraVia.DTO.MMHead.MMHeadDTO>>(json);
            // One row, for receipt 801, with the codes of its type, unit, party, branch and store.
            // Issue 802, of type 902, is filtered out.
            Assert.Equal(new[] { "GRN OU1 SUP1 SUP1-HO MAIN" }, rows.Select(r => r.BizTransactionTypeCode + " " + r.OUCode + " " + r.PartyCode + " " + r.PartyBranchCode + " " + r.StoreCode));
        }

        [Fact]
        public void DocumentListGivesTheDocumentsOfTheTypeWithTheirUnitPartyAndStore()
        {
            RegisterRows();
            // Type 902 this time, so only the issue qualifies.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"BizTransactionTypeId\",\"FieldValue\":\"902\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("MMHeadBLL", "GetMMHeadDocument", new[] { criteria }, TestDatabase.Login());

            List<TalraVia.DTO.MMHead.MMHeadDTO> rows = JsonConvert.DeserializeObject<List<TalraVia.DTO.MMHead.MMHeadDTO>>(json);
            // Distinct leaves one text per document, however many rows the method returns for it.
            Assert.Equal(new[] { "ISS OU1 SUP1 SUP1-HO MAIN" }, rows.Select(r => r.BizTransactionTypeCode + " " + r.OUCode + " " + r.PartyCode + " " + r.PartyBranchCode + " " + r.StoreCode).Distinct());
        }

        [Fact]
        public void ChargesOfTheDocumentRangeAreGivenWithTheirFormula()
        {
            MMHeadTestData.TwoDocuments();
            TestDatabase.Execute("DELETE FROM MFORMULA WHERE FORMULAID = 891");
            TestDatabase.Execute("INSERT INTO MFORMULA (FORMULAID, FORMULACODE, FORMULANAME, EXPRESSION, FORMULATYPE) VALUES (891, 'FRT', 'Freight', '[VALUE]*0.1', 1)");
            // Head-level charges 891 on document 801 and 892 on document 802, both using formula
            // 891.
            TestDatabase.Execute("INSERT INTO TMMCHARGES (DOCUMENTCHARGESID, DOCUMENTID, DOCUMENTDETAILID, SLNO, FORMULAID, CHARGEDETAILID, INPUTVALUE, CALCULATEDVALUE, AMOUNTPLUS) VALUES (891, 801, -1, 1, 891, -1, 10, 12, 12), (892, 802, -1, 1, 891, -1, 10, 3, 3)");

            // The two arguments bound a document id range. 801 to 801 takes the first charge only.
            string json = (string)Program.Run("MMHeadBLL", "GetMMChargesDocument", new[] { "801", "801" }, TestDatabase.Login());

            List<TalraVia.DTO.MMHead.MMChargesDTO> rows = JsonConvert.DeserializeObject<List<TalraVia.DTO.MMHead.MMChargesDTO>>(json);
            // The charge comes with its document id, the head-level detail id -1, and the
            // formula's code, name and expression.
            Assert.Equal(new[] { "801 -1 FRT Freight [VALUE]*0.1" }, rows.Select(r => r.DocumentId + " " + r.DocumentDetailId + " " + r.FormulaCode + " " + r.FormulaName + " " + r.FormulaExpression));
        }

        [Fact]
        public void CopyFromIndentFormsADocumentOfTheIndentsLinesAndMaterialsWithTheirStockLessReservations()
        {
            // Stock positions and reservations in store 931 and the indent rows are cleared first,
            // each child before its parent.
            TestDatabase.Execute("DELETE FROM TSTOCKPOSITION WHERE ITEMID IN (941, 942) AND STOREID = 931");
            TestDatabase.Execute("DELETE FROM TRESERVATION WHERE ITEMID IN (941, 942) AND STOREID = 931");
            TestDatabase.Execute("DELETE FROM TINDENTMATERIAL WHERE INDENTMATERIALID = 7111");
            TestDatabase.Execute("DELETE FROM TINDENTDETAIL WHERE INDENTDETAILID = 711");
            TestDatabase.Execute("DELETE FROM TINDENT WHERE INDENTID = 9071");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 905");
            // Type 905 carries store 931, which the copied document takes.
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID, STOREID) VALUES (905, 'WO', 'Work order', -1399999875, 1, 1, 931)");
            // Both items get stock unit 961, whose code NOS appears on the copied lines.
            TestDatabase.Execute("UPDATE MITEM SET STOCKUOMID = 961 WHERE ITEMID IN (941, 942)");
            TestDatabase.Execute("INSERT INTO TINDENT (INDENTID, BIZTRANSACTIONTYPEID, OUID, PERIODID, INDENTDATE, INDENTNUMBER) VALUES (9071, 905, 1, 1, '2026-05-06', 'WO/00071')");
            // The indent line plans 6 bolts.
            TestDatabase.Execute("INSERT INTO TINDENTDETAIL (INDENTDETAILID, INDENTID, SLNO, ITEMID, SKUID, PLANNEDQUANTITY) VALUES (711, 9071, 1, 941, -1, 6)");
            // Under that line, a material of 4 nuts.
            TestDatabase.Execute("INSERT INTO TINDENTMATERIAL (INDENTMATERIALID, INDENTDETAILID, SLNO, ITEMID, SKUID, FINALQUANTITY, TYPEOFDATA) VALUES (7111, 711, 1, 942, -1, 4, 0)");
            // Store 931 holds 20 bolts and 9 nuts.
            TestDatabase.Execute("INSERT INTO TSTOCKPOSITION (OUID, STOREID, ITEMID, SKUID, QUANTITY) VALUES (1, 931, 941, -1, 20), (1, 931, 942, -1, 9)");
            // 5 bolts are reserved, with a balance of 5.
            TestDatabase.Execute("INSERT INTO TRESERVATION (OUID, ITEMID, SKUID, STOREID, RESERVEDFROMTYPE, FOROBJECTHEADERTYPEID, FOROBJECTHEADERID, FORALLOTEDALLOCATIONID, RESERVEDQUANTITY, BALANCEQUANTITY) VALUES (1, 941, -1, 931, 0, 5, 55, -1, 5, 5)");

            string json = (string)Program.Run("MMHeadBLL", "GetCopyFromIndent", new[] { "9071" }, TestDatabase.Login());

            // Cleanup runs before parsing and asserting.
            TestDatabase.Execute("DELETE FROM TSTOCKPOSITION WHERE ITEMID IN (941, 942) AND STOREID = 931");
            TestDatabase.Execute("DELETE FROM TRESERVATION WHERE ITEMID IN (941, 942) AND STOREID = 931");
            TestDatabase.Execute("DELETE FROM TINDENTMATERIAL WHERE INDENTMATERIALID = 7111");
            TestDatabase.Execute("DELETE FROM TINDENTDETAIL WHERE INDENTDETAILID = 711");
            TestDatabase.Execute("DELETE FROM TINDENT WHERE INDENTID = 9071");
            // Single() requires exactly one document in the answer.
            TalraVia.DTO.MMHead.MMHeadDTO document = JsonConvert.DeserializeObject<List<TalraVia.DTO.MMHead.MMHeadDTO>>(json).Single();
            // The store comes from type 905, and the indent number becomes the reference document
            // number.
            Assert.Equal("931 WO/00071", document.StoreId + " " + document.ReferenceDocumentNumber);
            Assert.Equal(new[] { "1 BOLT 6 NOS 20 5 15", "2 NUT 4 NOS 9 0 9" }, document.MMDetailArray.Select(d => d.MMDetailSlNo + " " + d.ItemCode + " " + d.MMDetailTransactionQuantity + " " + d.TransactionUOMCode + " " + d.StockPositionTotalQuantity + " " + d.StockPositionReservedQuantity + " " + d.StockPositionAvailableQuantity));
        }

        /// <summary>
        /// The receipt with party reference PR-1 saved through the start, and the party reference
        /// duplicate check (PARTYREFNODUPLICHECK, type 2: refuse) set on its type.
        /// </summary>
        static void ReceiptWithPartyReferenceCheck()
        {
            // Detail, setting and checking rows are removed in that order.
            TestDatabase.Execute("DELETE FROM TCHECKINGSETTINGDETAIL WHERE CHECKINGSETTINGDETAILID = 9093");
            TestDatabase.Execute("DELETE FROM TCHECKINGSETTING WHERE CHECKINGSETTINGID = 9092");
            TestDatabase.Execute("DELETE FROM MCHECKING WHERE CHECKINGID = 9091");
            TestDatabase.Execute("INSERT INTO MCHECKING (CHECKINGID, CHECKINGCODE, CHECKINGNAME) VALUES (9091, 'PARTYREFNODUPLICHECK', 'Party reference duplicate')");
            // The setting applies to class -1399999875 and type 901.
            TestDatabase.Execute("INSERT INTO TCHECKINGSETTING (CHECKINGSETTINGID, BIZTRANSACTIONCLASSID, BIZTRANSACTIONTYPEID) VALUES (9092, -1399999875, 901)");
            // The detail ties setting 9092 to checking 9091 with CHECKINGTYPE 2.
            TestDatabase.Execute("INSERT INTO TCHECKINGSETTINGDETAIL (CHECKINGSETTINGDETAILID, CHECKINGSETTINGID, CHECKINGID, CHECKINGTYPE) VALUES (9093, 9092, 9091, 2)");
            // Saved as GRN/00001, with party reference PR-1 added after the reference number.
            // Later checks compare against this saved document.
            Program.Run("MMHeadBLL", "Save", new[] { MMHeadTestData.ReceiptJson.Replace("\"MMHeadReferenceNumber\":\"INV-77\"", "\"MMHeadReferenceNumber\":\"INV-77\",\"MMHeadPartyReferenceNumber\":\"PR-1\"") }, TestDatabase.Login());
        }

        /// <summary>
        /// Removes the same three rows as ReceiptWithPartyReferenceCheck, in the same order.
        /// </summary>
        static void RemovePartyReferenceCheck()
        {
            TestDatabase.Execute("DELETE FROM TCHECKINGSETTINGDETAIL WHERE CHECKINGSETTINGDETAILID = 9093");
            TestDatabase.Execute("DELETE FROM TCHECKINGSETTING WHERE CHECKINGSETTINGID = 9092");
            TestDatabase.Execute("DELETE FROM MCHECKING WHERE CHECKINGID = 9091");
        }

        [Fact]
        public void CheckingSettingPassesANewDocumentWhosePartyReferenceIsNotYetUsed()
        {
            ReceiptWithPartyReferenceCheck();
            // A new document (no MMHeadId) with reference INV-78 and party reference PR-2, which
            // is not yet in use.
            string document = MMHeadTestData.ReceiptJson.Replace("\"MMHeadReferenceNumber\":\"INV-77\"", "\"MMHeadReferenceNumber\":\"INV-78\",\"MMHeadPartyReferenceNumber\":\"PR-2\"");

            // The arguments are the document, a type list with id and class, and a third string.
            // The method returns true when the checks pass.
            object passed = Program.Run("MMHeadBLL", "CheckingSettingMM", new[] { document, "[{\"Id\":901,\"BIZTransactionTypeClassId\":-1399999875}]", "session" }, TestDatabase.Login());

            // The settings are removed before the assertion.
            RemovePartyReferenceCheck();
            Assert.Equal(true, passed);
        }

        [Fact]
        public void CheckingSettingRefusesANewDocumentWithThePartyReferenceOfASavedOne()
        {
            ReceiptWithPartyReferenceCheck();
            // PR-1 is already the party reference of the saved receipt, so the check throws.
            string document = MMHeadTestData.ReceiptJson.Replace("\"MMHeadReferenceNumber\":\"INV-77\"", "\"MMHeadReferenceNumber\":\"INV-78\",\"MMHeadPartyReferenceNumber\":\"PR-1\"");

            System.Exception error = Assert.ThrowsAny<System.Exception>(() => Program.Run("MMHeadBLL", "CheckingSettingMM", new[] { document, "[{\"Id\":901,\"BIZTransactionTypeClassId\":-1399999875}]", "session" }, TestDatabase.Login()));

            RemovePartyReferenceCheck();
            Assert.Contains("Party Reference Duplicate found.Please change Party Reference No.", (error.InnerException ?? error).Message);
        }

        /// <summary>
        /// The receipt saved through the start, its bolt line received 8 of the 10 it names against
        /// an earlier document, with the unit's variance type 908 (class -1399999951) or none.
        /// </summary>
        static string ReceiptWithAShortLine(bool WithVarianceType)
        {
            // Type 908 is dropped on every call and created again only when WithVarianceType is
            // true; class -1399999951 is kept if already present.
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 908");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONCLASS (BIZTRANSACTIONCLASSID, BIZTRANSACTIONCLASSCODE, BIZTRANSACTIONCLASSNAME, MODULEID) VALUES (-1399999951, 'VAR', 'Variance', -1) ON CONFLICT DO NOTHING");
            if (WithVarianceType)
            {
                TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (908, 'VAR', 'Variance', -1399999951, 1, 1)");
            }
            // Saved as GRN/00001. The returned JSON carries its head id, which the variance line
            // then refers to.
            Program.Run("MMHeadBLL", "Save", new[] { MMHeadTestData.ReceiptJson }, TestDatabase.Login());
            Newtonsoft.Json.Linq.JObject receipt = Newtonsoft.Json.Linq.JObject.Parse(MMHeadTestData.ReceiptJson);
            receipt["MMHeadId"] = System.Convert.ToInt32(TestDatabase.Scalar("SELECT DOCUMENTID FROM TMMHEAD WHERE DOCUMENTNUMBER = 'GRN/00001'"));
            // The bolt line is marked as taken from document 801 with an actual quantity of 8
            // against its 10: 10 − 8 = 2 short.
            receipt["MMDetailArray"][0]["PreviousDocumentId"] = 801;
            receipt["MMDetailArray"][0]["MMDetailActualQuantity"] = 8;
            // PreviousDocumentId -1 on the nut line, which gets no variance line.
            receipt["MMDetailArray"][1]["PreviousDocumentId"] = -1;
            return receipt.ToString();
        }

        [Fact]
        public void VarianceFormsADocumentOfTheVarianceTypeWithTheShortQuantityOfEachLine()
        {
            string receipt = ReceiptWithAShortLine(true);
            // The saved receipt's id, which the variance line is expected to carry.
            int documentId = System.Convert.ToInt32(TestDatabase.Scalar("SELECT DOCUMENTID FROM TMMHEAD WHERE DOCUMENTNUMBER = 'GRN/00001'"));

            // The arguments are the document, type settings for 901 (IsQuantityVariance 0,
            // IsQualityVariance 1) and an address list. The variance is formed and returned, not
            // saved.
            TalraVia.DTO.MMHead.MMHeadDTO variance = (TalraVia.DTO.MMHead.MMHeadDTO)Program.Run("MMHeadBLL", "FormingAutoMMHeadVariance", new[] { receipt, "[{\"Id\":901,\"IsQuantityVariance\":0,\"IsQualityVariance\":1}]", "[{\"FromAddress\":1}]" }, TestDatabase.Login());

            // Type 908 is removed before the assertions.
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 908");
            // Head id 0 shows the variance is unsaved. Its type is the unit's variance type 908 of
            // class -1399999951.
            Assert.Equal("0 908 -1399999951", variance.MMHeadId + " " + variance.BizTransactionTypeId + " " + variance.BizTransactionTypeBIZTransactionTypeClassId);
            // One line, for the bolt: 2 short, variance type 0, VarianceExcessOrLess 1, value 2 ×
            // 5 = 10, and AllotedHeaderObjectId equal to the receipt's id.
            Assert.Equal(new[] { "941 2 0 1 10 " + documentId }, variance.MMDetailArray.Select(d => d.ItemId + " " + d.MMDetailTransactionQuantity + " " + d.MMDetailVarianceType + " " + d.VarianceExcessOrLess + " " + d.MMDetailItemBasicValue + " " + d.AllotedHeaderObjectId));
        }

        [Fact]
        public void VarianceOfAForeignCurrencyLineValuesItsForeignAmountAtTheLinesForeignRate()
        {
            Newtonsoft.Json.Linq.JObject receipt = Newtonsoft.Json.Linq.JObject.Parse(ReceiptWithAShortLine(true));
            // Currency conversion 10 on the head and a foreign rate of 0.5 on the bolt line.
            receipt["MMHeadCurrencyConversion"] = 10;
            receipt["MMDetailArray"][0]["MMDetailRateFC"] = 0.5;

            TalraVia.DTO.MMHead.MMHeadDTO variance = (TalraVia.DTO.MMHead.MMHeadDTO)Program.Run("MMHeadBLL", "FormingAutoMMHeadVariance", new[] { receipt.ToString(), "[{\"Id\":901,\"IsQuantityVariance\":0,\"IsQualityVariance\":1}]", "[{\"FromAddress\":1}]" }, TestDatabase.Login());

            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 908");
            // Base value stays 2 × 5 = 10, and the foreign value is 2 × 0.5 = 1.
            Assert.Equal(new[] { "2 10 1" }, variance.MMDetailArray.Select(d => d.MMDetailTransactionQuantity + " " + d.MMDetailItemBasicValue + " " + d.MMDetailItemBasicValueFC));
        }

        [Fact]
        public void VarianceOfAUnitWithoutAVarianceTypeIsRefused()
        {
            // Unit 1 has no variance type in this run.
            string receipt = ReceiptWithAShortLine(false);

            System.Exception error = Assert.ThrowsAny<System.Exception>(() => Program.Run("MMHeadBLL", "FormingAutoMMHeadVariance", new[] { receipt, "[{\"Id\":901,\"IsQuantityVariance\":0,\"IsQualityVariance\":1}]", "[{\"FromAddress\":1}]" }, TestDatabase.Login()));

            Assert.Contains("No business transaction type found for the variance.", (error.InnerException ?? error).Message);
        }

        /// <summary>
        /// The WMS transfer type 910 (class -1799990003, no party) into store 931, and the WMS
        /// lines of the given item code: 4 in its stock unit NOS.
        /// </summary>
        static string WmsTransfer(string ItemCode)
        {
            // Type 910, its counter VNO910 and class -1799990003 are dropped so that the transfer
            // numbers as WMS/00001.
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 910");
            TestDatabase.Execute("DELETE FROM MAUTONUMBER WHERE KEYNAME = 'VNO910'");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONCLASS WHERE BIZTRANSACTIONCLASSID = -1799990003");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONCLASS (BIZTRANSACTIONCLASSID, BIZTRANSACTIONCLASSCODE, BIZTRANSACTIONCLASSNAME, MODULEID, STOCKPOSTTYPE, WIPPOSTTYPE, ISWIPPOSTING, ISPARTYAPPLICABLE) VALUES (-1799990003, 'WMS', 'WMS stock transfer', -1, 0, 2, 1, 1)");
            // Type 910 names store 931, which the saved document and its ledger rows take.
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID, STOREID, ISDELIVERYSCHEDULE, ISDELIVERYTRACKING, ISCOSTCENTER, ISFORMDETAILS, ISQUALITYDETAILS, ISALLOCATION) VALUES (910, 'WMS', 'WMS transfer', -1799990003, 1, 1, 931, 1, 1, 1, 1, 1, 1)");
            // Item 9943 (WMS-BOLT) with stock unit 9962 (WMSNOS). Its ledger rows go before the
            // item, and the item before the unit.
            TestDatabase.Execute("DELETE FROM TSTOCKLEDGER WHERE ITEMID = 9943");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 9943");
            TestDatabase.Execute("DELETE FROM MUOM WHERE UOMID = 9962");
            TestDatabase.Execute("INSERT INTO MUOM (UOMID, UOMCODE, UOMNAME) VALUES (9962, 'WMSNOS', 'WMS numbers')");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME, STOCKUOMID) VALUES (9943, 'WMS-BOLT', 'WMS bolt', 9962)");
            // The payload carries its own login, serialized into the JSON, with a mail id set on
            // it.
            Evrenia.FrameworkDAL.DTO.Login.LoginDTO login = TestDatabase.Login();
            login.UserPrimaryMailId = "wms@localhost";
            // One transfer line given by codes, not ids: item code, stock unit code, 4 units, an
            // as-on time and unit code OU1.
            return "{\"WMSStockTransferDTOs\":[{\"ItemCode\":\"" + ItemCode + "\",\"StockUOMCode\":\"WMSNOS\",\"StockQuantity\":4,\"StockAson\":\"2026-05-07T00:00:00\",\"OUCode\":\"OU1\"}],\"LoginDTO\":" + JsonConvert.SerializeObject(login) + "}";
        }

        [Fact]
        public void WmsStockTransferSavesADocumentOfTheWmsTypeWithTheLinesInTheTypesStoreAndPostsTheirStock()
        {
            string result;
            List<Evrenia.Stubs.OutsideServices.MailServerStandInMessage> mails;
            // A local mail server is started on the configured host and port and collects messages
            // sent during the call; leaving the using block disposes it.
            using (Evrenia.Stubs.OutsideServices.MailServerStandIn mail = new Evrenia.Stubs.OutsideServices.MailServerStandIn(Evrenia.FrameworkDAL.Connection.FrameworkSettings.CommonConfig("MailServer"), int.Parse(Evrenia.FrameworkDAL.Connection.FrameworkSettings.CommonConfig("MailPort"))))
            {
                result = (string)Program.Run("MMHeadBLL", "StockTransferWMSAsynchProcess", new[] { WmsTransfer("WMS-BOLT") }, TestDatabase.Login());
                // Messages are read inside the using block, before the server is disposed.
                mails = mail.Messages;
            }

            Assert.Equal("Record saved with :WMS/00001", result);
            // A mail whose subject reports a successful post was sent.
            Assert.Contains(mails, m => m.Subject.Contains("Stock Transfer WMS POST Success"));
            // Ledger rows are read and then removed before the assertions, because Dispose clears
            // only items 941 and 942.
            List<string> ledger = TestDatabase.Rows("SELECT L.STOCKLEDGERNUMBER, L.ITEMID, L.STOREID, L.GOODQUANTITY FROM TSTOCKLEDGER L JOIN TMMHEAD H ON H.DOCUMENTID = L.OBJECTID WHERE L.OBJECTTYPEID = -1899997952 AND H.BIZTRANSACTIONTYPEID = 910");
            TestDatabase.Execute("DELETE FROM TSTOCKLEDGER WHERE ITEMID = 9943");
            // The head has store 931 from the type, and its line has item 9943 and 4 units in unit
            // 9962, resolved from the codes.
            Assert.Equal(new[] { "WMS/00001 931 9943 4 9962" }, TestDatabase.Rows("SELECT H.DOCUMENTNUMBER, H.STOREID, D.ITEMID, D.TRANSACTIONQUANTITY, D.TRANSACTIONUOMID FROM TMMHEAD H JOIN TMMDETAIL D ON D.DOCUMENTID = H.DOCUMENTID WHERE H.BIZTRANSACTIONTYPEID = 910"));
            Assert.Equal(new[] { "WMS/00001 9943 931 4" }, ledger);
        }

        [Fact]
        public void WmsStockTransferRefusesAnItemCodeThatIsNotThere()
        {
            System.Exception error;
            using (Evrenia.Stubs.OutsideServices.MailServerStandIn mail = new Evrenia.Stubs.OutsideServices.MailServerStandIn(Evrenia.FrameworkDAL.Connection.FrameworkSettings.CommonConfig("MailServer"), int.Parse(Evrenia.FrameworkDAL.Connection.FrameworkSettings.CommonConfig("MailPort"))))
            {
                // An unknown item code throws while the same mail server runs.
                error = Assert.ThrowsAny<System.Exception>(() => Program.Run("MMHeadBLL", "StockTransferWMSAsynchProcess", new[] { WmsTransfer("NO-SUCH-ITEM") }, TestDatabase.Login()));
            }

            Assert.Contains("Item is not found with Code NO-SUCH-ITEM", (error.InnerException ?? error).Message);
            // No head of type 910 is stored.
            Assert.Equal(0L, TestDatabase.Scalar("SELECT COUNT(*) FROM TMMHEAD WHERE BIZTRANSACTIONTYPEID = 910"));
        }

        /// <summary>
        /// Purchase type 9241 (purchase invoice class -1799999923, which credits the supplier and
        /// debits the material account) that posts accounts (ACCOUNTPOSTTYPE 0, which its documents
        /// carry as IsAccountPosting 0), whose lines post to purchase account 9242; the vouchers,
        /// deferral plans, asset lines and supplier prices any save left are removed.
        /// </summary>
        static void PostingRows()
        {
            // Runs at both ends of the posting tests: first to clear leftovers, then to remove
            // what the test saved. Bill allocations and instruments under the voucher details of
            // types 9241 and 9246 go first, then those details, then the vouchers.
            TestDatabase.Execute("DELETE FROM TBILLALLOCATION WHERE VOUCHERDETAILID IN (SELECT D.VOUCHERDETAILID FROM TVOUCHERDETAIL D JOIN TVOUCHER V ON V.VOUCHERID = D.VOUCHERID WHERE V.BIZTRANSACTIONTYPEID IN (9241, 9246))");
            TestDatabase.Execute("DELETE FROM TVOUCHERINSTRUMENT WHERE VOUCHERDETAILID IN (SELECT D.VOUCHERDETAILID FROM TVOUCHERDETAIL D JOIN TVOUCHER V ON V.VOUCHERID = D.VOUCHERID WHERE V.BIZTRANSACTIONTYPEID IN (9241, 9246))");
            TestDatabase.Execute("DELETE FROM TVOUCHERDETAIL WHERE VOUCHERID IN (SELECT VOUCHERID FROM TVOUCHER WHERE BIZTRANSACTIONTYPEID IN (9241, 9246))");
            TestDatabase.Execute("DELETE FROM TVOUCHER WHERE BIZTRANSACTIONTYPEID IN (9241, 9246)");
            // Pre-vouchers and asset lines of any document head.
            TestDatabase.Execute("DELETE FROM TPREVOUCHER WHERE OBJECTHEADERID IN (SELECT DOCUMENTID FROM TMMHEAD)");
            TestDatabase.Execute("DELETE FROM TFAM WHERE OBJECTHEADERID IN (SELECT DOCUMENTID FROM TMMHEAD)");
            // Supplier 911's prices for the two items.
            TestDatabase.Execute("DELETE FROM MITEMPARTYDETAIL WHERE ITEMPARTYID IN (SELECT ITEMPARTYID FROM MITEMPARTY WHERE PARTYID = 911 AND ITEMID IN (941, 942))");
            TestDatabase.Execute("DELETE FROM MITEMPARTY WHERE PARTYID = 911 AND ITEMID IN (941, 942)");
            // Types that single posting tests add.
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID IN (9243, 9244, 9246)");
            // The purchase class is inserted, or set back to these flags if it already exists.
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONCLASS (BIZTRANSACTIONCLASSID, BIZTRANSACTIONCLASSCODE, BIZTRANSACTIONCLASSNAME, MODULEID, STOCKPOSTTYPE, WIPPOSTTYPE, ISWIPPOSTING, ISPARTYAPPLICABLE) VALUES (-1799999923, 'PUR', 'Purchase', -1, 0, 2, 1, 0) "
                + "ON CONFLICT (BIZTRANSACTIONCLASSID) DO UPDATE SET MODULEID = -1, STOCKPOSTTYPE = 0, WIPPOSTTYPE = 2, ISWIPPOSTING = 1, ISPARTYAPPLICABLE = 0");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 9241");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID, ISDELIVERYSCHEDULE, ISDELIVERYTRACKING, ISCOSTCENTER, ISFORMDETAILS, ISQUALITYDETAILS, ISALLOCATION, ACCOUNTPOSTTYPE) VALUES (9241, 'PUR', 'Purchase', -1799999923, 1, 1, 1, 1, 1, 1, 1, 1, 0)");
            // Counter reset, so the purchase numbers as PUR/00001.
            TestDatabase.Execute("DELETE FROM MAUTONUMBER WHERE KEYNAME = 'VNO9241'");
            // Purchase account 9242, which the lines post to.
            TestDatabase.Execute("INSERT INTO MACCOUNT (ACCOUNTID, ACCOUNTCODE, ACCOUNTNAME) VALUES (9242, 'PURCH', 'Purchase of material') ON CONFLICT DO NOTHING");
        }

        /// <summary>The receipt of 10 bolts at 5 and 5 nuts at 9 as a purchase of type 9241 that posts accounts.</summary>
        static string Purchase()
        {
            // Type and class sit side by side in ReceiptJson, so the first Replace switches both
            // and adds IsAccountPosting 0. The second Replace moves every line's account from 951
            // to 9242, while 951 remains supplier 911's account link.
            return MMHeadTestData.ReceiptJson.Replace("\"BizTransactionTypeId\":901,\"BizTransactionTypeBIZTransactionTypeClassId\":-1399999875", "\"BizTransactionTypeId\":9241,\"BizTransactionTypeBIZTransactionTypeClassId\":-1799999923,\"IsAccountPosting\":0")
                .Replace("\"AccountId\":951", "\"AccountId\":9242");
        }

        [Fact]
        public void SaveOfAPurchaseWhoseTypePostsAccountsStoresItsVoucherItsStockAndTheSuppliersPrices()
        {
            PostingRows();
            // UpdateItemParty 1 and a party reference date two days before the document date.
            string json = Purchase().Replace("\"IsAccountPosting\":0", "\"IsAccountPosting\":0,\"UpdateItemParty\":1,\"MMHeadPartyReferenceDate\":\"2026-05-02T00:00:00\"");

            string result = (string)Program.Run("MMHeadBLL", "Save", new[] { json }, TestDatabase.Login());

            // The voucher shares the document number. The last column compares the head's
            // VOUCHERID with the voucher's.
            List<string> voucher = TestDatabase.Rows("SELECT V.VOUCHERNUMBER, V.VOUCHERAMOUNT, TO_CHAR(V.VOUCHERDATE, 'YYYY-MM-DD'), V.OUID, V.PERIODID, H.VOUCHERID = V.VOUCHERID FROM TVOUCHER V JOIN TMMHEAD H ON H.DOCUMENTNUMBER = V.VOUCHERNUMBER WHERE V.BIZTRANSACTIONTYPEID = 9241");
            List<string> lines = TestDatabase.Rows("SELECT D.VOUCHERACCOUNTID, D.DETAILTYPE, D.VOUCHERAMOUNT FROM TVOUCHERDETAIL D JOIN TVOUCHER V ON V.VOUCHERID = D.VOUCHERID WHERE V.BIZTRANSACTIONTYPEID = 9241 ORDER BY D.SLNO");
            List<string> ledger = TestDatabase.Rows("SELECT L.STOCKLEDGERNUMBER, L.ITEMID, L.GOODQUANTITY, L.POSTEDVALUE FROM TSTOCKLEDGER L JOIN TMMDETAIL D ON D.DOCUMENTDETAILID = L.OBJECTDETAILID AND D.DOCUMENTID = L.OBJECTID WHERE L.OBJECTTYPEID = -1899997952 ORDER BY D.SLNO");
            List<string> prices = TestDatabase.Rows("SELECT P.ITEMID, P.ITEMPARTYTYPE, D.RATE, TO_CHAR(D.EFFECTIVEFROM, 'YYYY-MM-DD') FROM MITEMPARTY P JOIN MITEMPARTYDETAIL D ON D.ITEMPARTYID = P.ITEMPARTYID WHERE P.PARTYID = 911 AND P.ITEMID IN (941, 942) ORDER BY P.ITEMID");
            // Cleanup runs before the assertions.
            PostingRows();
            Assert.Equal("Record saved with :PUR/00001", result);
            // Amounts print with four decimals, so stripping .0000 keeps the expected text short.
            // The voucher holds 50 + 45 = 95, dated on the document date, for unit 1 and period 1,
            // and the head points at it.
            Assert.Equal(new[] { "PUR/00001 95 2026-05-04 1 1 True" }, voucher.Select(v => v.Replace(".0000", "")));
            // DETAILTYPE 1 on supplier account 951 and 0 on purchase account 9242, each for 95.
            // The unbalanced-voucher test shows 0 counted as debit and 1 as credit.
            Assert.Equal(new[] { "951 1 95", "9242 0 95" }, lines.Select(l => l.Replace(".0000", "")));
            Assert.Equal(new[] { "PUR/00001 941 10 50", "PUR/00001 942 5 45" }, ledger);
            // Prices take the party reference date as their start, not the document date.
            Assert.Equal(new[] { "941 1 5.0000 2026-05-02", "942 1 9.0000 2026-05-02" }, prices);
        }

        [Fact]
        public void SaveOfAPurchaseWithoutAnAgreementNumberGivesTheSuppliersBillTheReferenceNumber()
        {
            PostingRows();
            // BILLALLOCATIONTYPE 1 on account 951, so its voucher line carries a bill.
            TestDatabase.Execute("UPDATE MACCOUNT SET BILLALLOCATIONTYPE = 1 WHERE ACCOUNTID = 951");
            string json = Purchase().Replace("\"IsAccountPosting\":0", "\"IsAccountPosting\":0,\"AgreementNumber\":null");

            Program.Run("MMHeadBLL", "Save", new[] { json }, TestDatabase.Login());

            // The bills under the voucher of type 9241.
            List<string> bills = TestDatabase.Rows("SELECT B.DETAILNUMBER, B.REFERENCENUMBER FROM TBILLALLOCATION B JOIN TVOUCHERDETAIL D ON D.VOUCHERDETAILID = B.VOUCHERDETAILID JOIN TVOUCHER V ON V.VOUCHERID = D.VOUCHERID WHERE V.BIZTRANSACTIONTYPEID = 9241");
            // The account is reset before the assertion.
            TestDatabase.Execute("UPDATE MACCOUNT SET BILLALLOCATIONTYPE = NULL WHERE ACCOUNTID = 951");
            PostingRows();
            // With no agreement number, both the bill's detail number and its reference take the
            // document reference INV-77.
            Assert.Equal(new[] { "INV-77 INV-77" }, bills);
        }

        [Fact]
        public void SaveOfAnExistingPurchaseReplacesItsVoucherByTheNewValues()
        {
            PostingRows();
            Program.Run("MMHeadBLL", "Save", new[] { Purchase() }, TestDatabase.Login());
            int documentId = System.Convert.ToInt32(TestDatabase.Scalar("SELECT DOCUMENTID FROM TMMHEAD WHERE DOCUMENTNUMBER = 'PUR/00001'"));
            // The voucher id the first save gave the head.
            int voucherId = System.Convert.ToInt32(TestDatabase.Scalar("SELECT VOUCHERID FROM TMMHEAD WHERE DOCUMENTID = $1", documentId));
            Newtonsoft.Json.Linq.JObject purchase = Newtonsoft.Json.Linq.JObject.Parse(Purchase());
            purchase["MMHeadId"] = documentId;
            purchase["MMHeadNumber"] = "PUR/00001";
            purchase["MMHeadTotalQuantity"] = 16;
            // Totals 104 = 50 + 6 × 9.
            purchase["MMHeadTotalItemBasicValue"] = purchase["MMHeadTotalNetValue"] = purchase["MMHeadValue"] = 104;
            List<string> lineIds = TestDatabase.Rows("SELECT DOCUMENTDETAILID FROM TMMDETAIL WHERE DOCUMENTID = $1 ORDER BY SLNO", documentId);
            for (int i = 0; i < lineIds.Count; i++)
            {
                // Line ids are paired with the JSON lines by serial order.
                purchase["MMDetailArray"][i]["MMDetailId"] = int.Parse(lineIds[i]);
            }
            // All four nut quantities go to 6 together, and its value to 54.
            purchase["MMDetailArray"][1]["MMDetailGoodQuantity"] = purchase["MMDetailArray"][1]["MMDetailActualQuantity"] = purchase["MMDetailArray"][1]["MMDetailTransactionQuantity"] = purchase["MMDetailArray"][1]["MMDetailTransactionActualQuantity"] = 6;
            purchase["MMDetailArray"][1]["MMDetailItemBasicValue"] = purchase["MMDetailArray"][1]["MMDetailItemNetValue"] = 54;

            string result = (string)Program.Run("MMHeadBLL", "Save", new[] { purchase.ToString() }, TestDatabase.Login());

            List<string> vouchers = TestDatabase.Rows("SELECT V.VOUCHERID, V.VOUCHERAMOUNT FROM TVOUCHER V WHERE V.BIZTRANSACTIONTYPEID = 9241");
            List<string> lines = TestDatabase.Rows("SELECT D.VOUCHERACCOUNTID, D.DETAILTYPE, D.VOUCHERAMOUNT FROM TVOUCHERDETAIL D JOIN TVOUCHER V ON V.VOUCHERID = D.VOUCHERID WHERE V.BIZTRANSACTIONTYPEID = 9241 ORDER BY D.SLNO");
            PostingRows();
            Assert.Equal("Record saved with :PUR/00001", result);
            // Still one voucher of type 9241, with the same id, now for 104.
            Assert.Equal(new[] { voucherId + " 104" }, vouchers.Select(v => v.Replace(".0000", "")));
            // Both detail lines now hold 104; no line of 95 remains.
            Assert.Equal(new[] { "951 1 104", "9242 0 104" }, lines.Select(l => l.Replace(".0000", "")));
        }

        [Fact]
        public void SaveRefusesADocumentWhoseGivenVoucherDoesNotBalanceAndKeepsNothingOfIt()
        {
            PostingRows();
            // A voucher supplied with the document: credit 95 to 951 (type 1) and debit 90 to 9242
            // (type 0).
            string json = Purchase().Replace("\"IsAccountPosting\":0", "\"IsAccountPosting\":0,\"VoucherDTO\":{\"VoucherVoucherDate\":\"2026-05-04T00:00:00\",\"VoucherReferenceNumber\":\"INV-77\",\"VoucherDetailArray\":["
                + "{\"VoucherAccountId\":951,\"VoucherDetailDetailType\":1,\"VoucherDetailAmount\":95},{\"VoucherAccountId\":9242,\"VoucherDetailDetailType\":0,\"VoucherDetailAmount\":90}]}");

            // This refusal is thrown, unlike the validation refusals that Save returns as text.
            System.Exception error = Assert.ThrowsAny<System.Exception>(() => Program.Run("MMHeadBLL", "Save", new[] { json }, TestDatabase.Login()));

            // The message names reference INV-77 and both sides: debit 90, credit 95.
            Assert.Contains("Voucher INV-77 is not balanced: debit 90, credit 95.", (error.InnerException ?? error).Message);
            // No head and no ledger row remain, so the stock posting is undone together with the
            // rejected voucher.
            Assert.Equal(0L, TestDatabase.Scalar("SELECT COUNT(*) FROM TMMHEAD WHERE DOCUMENTID <> -1"));
            Assert.Equal(0L, TestDatabase.Scalar("SELECT COUNT(*) FROM TSTOCKLEDGER WHERE ITEMID IN (941, 942)"));
        }

        [Fact]
        public void SaveOfADocumentWithPaymentInstrumentsStoresTheirAdvanceVoucherAgainstTheTypesFixedAccount()
        {
            PostingRows();
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTION (BIZTRANSACTIONID) VALUES (9245) ON CONFLICT DO NOTHING");
            // Type 9246 is the type whose BIZTRANSACTIONID is 9245.
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID, BIZTRANSACTIONID) VALUES (9246, 'BPV', 'Bank payment', -1399999875, 1, 1, 9245)");
            // Receipt type 901 gets fixed account 951 and account transaction 9245, which leads to
            // type 9246 for the advance voucher.
            TestDatabase.Execute("UPDATE MBIZTRANSACTIONTYPE SET FIXEDACCOUNTID = 951, ACCOUNTBIZTRANSACTIONID = 9245 WHERE BIZTRANSACTIONTYPEID = 901");
            TestDatabase.Execute("INSERT INTO MACCOUNT (ACCOUNTID, ACCOUNTCODE, ACCOUNTNAME) VALUES (952, 'BANK', 'Bank') ON CONFLICT DO NOTHING");
            // ReceiptJson ends with MMHeadCurrencyConversion 1 and the closing brace, so this
            // replacement appends one head-level instrument of 40 on bank account 952.
            string json = MMHeadTestData.ReceiptJson.Replace("\"MMHeadCurrencyConversion\":1}", "\"MMHeadCurrencyConversion\":1,\"InstrumentHeaderTemp\":[{\"VoucherInstrumentAmount\":40,\"VoucherInstrumentFCAmount\":40,\"AccountId\":952,\"InstrumentId\":-1}]}");

            Program.Run("MMHeadBLL", "Save", new[] { json }, TestDatabase.Login());

            // The head points at the voucher, and ADVANCEDOCUMENTID is compared with the head's
            // own id.
            List<string> head = TestDatabase.Rows("SELECT H.ADVANCEACCOUNTID, H.ADVANCEAMOUNT, H.ADVANCEDOCUMENTID = H.DOCUMENTID, V.BIZTRANSACTIONTYPEID, V.VOUCHERAMOUNT FROM TMMHEAD H JOIN TVOUCHER V ON V.VOUCHERID = H.VOUCHERID WHERE H.DOCUMENTNUMBER = 'GRN/00001'");
            List<string> lines = TestDatabase.Rows("SELECT D.VOUCHERACCOUNTID, D.DETAILTYPE, D.VOUCHERAMOUNT FROM TVOUCHERDETAIL D JOIN TMMHEAD H ON H.VOUCHERID = D.VOUCHERID WHERE H.DOCUMENTNUMBER = 'GRN/00001' ORDER BY D.SLNO");
            PostingRows();
            // Advance account 951 and amount 40 on the head; a voucher of type 9246 for 40.
            Assert.Equal(new[] { "951 40 True 9246 40" }, head.Select(h => h.Replace(".0000", "")));
            // Debit 40 to bank 952 and credit 40 to the fixed account 951, in serial order.
            Assert.Equal(new[] { "952 0 40", "951 1 40" }, lines.Select(l => l.Replace(".0000", "")));
        }

        [Fact]
        public void SaveStoresThePreVoucherOfALineWithADeferralPlan()
        {
            PostingRows();
            Newtonsoft.Json.Linq.JObject receipt = Newtonsoft.Json.Linq.JObject.Parse(MMHeadTestData.ReceiptJson);
            // An empty object as MainDeferalPlanArray on the nut line is enough for a pre-voucher
            // to be written for it.
            receipt["MMDetailArray"][1]["MainDeferalPlanArray"] = new Newtonsoft.Json.Linq.JObject();

            Program.Run("MMHeadBLL", "Save", new[] { receipt.ToString() }, TestDatabase.Login());

            // Pre-vouchers are joined to lines through OBJECTHEADERID (head) and OBJECTID (line).
            List<string> rows = TestDatabase.Rows("SELECT P.OBJECTHEADERTYPEID, P.OBJECTTYPEID, D.SLNO FROM TPREVOUCHER P JOIN TMMDETAIL D ON D.DOCUMENTDETAILID = P.OBJECTID AND D.DOCUMENTID = P.OBJECTHEADERID");
            PostingRows();
            // One row, for serial 2; the bolt line, which has no plan, gets none.
            Assert.Equal(new[] { "-1899997952 -1899997854 2" }, rows);
        }

        [Fact]
        public void SaveOfADocumentWhoseTypePostsAssetsStoresAnAssetLineForEachLine()
        {
            PostingRows();
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONCLASS (BIZTRANSACTIONCLASSID, BIZTRANSACTIONCLASSCODE, BIZTRANSACTIONCLASSNAME, MODULEID) VALUES (-1399999832, 'ART', 'Asset retirement', -1) ON CONFLICT DO NOTHING");
            // Class -1399999832 and its type 9243 in unit 1.
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (9243, 'ART', 'Asset retirement', -1399999832, 1, 1)");
            // ASSETPOSTTYPE 2 on the receipt type.
            TestDatabase.Execute("UPDATE MBIZTRANSACTIONTYPE SET ASSETPOSTTYPE = 2 WHERE BIZTRANSACTIONTYPEID = 901");
            // Both items set with ISASSET 0.
            TestDatabase.Execute("UPDATE MITEM SET ISASSET = 0 WHERE ITEMID IN (941, 942)");

            Program.Run("MMHeadBLL", "Save", new[] { MMHeadTestData.ReceiptJson }, TestDatabase.Login());

            // Asset lines are joined to document lines by head and item. The last column checks
            // that OBJECTID is the line id.
            List<string> rows = TestDatabase.Rows("SELECT F.FAMNUMBER, F.ITEMID, F.ASSETQUANTITY, F.ASSETRATE, F.OBJECTID = D.DOCUMENTDETAILID FROM TFAM F JOIN TMMDETAIL D ON D.DOCUMENTID = F.OBJECTHEADERID AND D.ITEMID = F.ITEMID ORDER BY F.SLNO");
            PostingRows();
            // Each line gets one asset line, numbered with the document number and holding its
            // quantity and rate.
            Assert.Equal(new[] { "GRN/00001 941 10 5 True", "GRN/00001 942 5 9 True" }, rows.Select(r => r.Replace(".0000", "")));
        }

        [Fact]
        public void SaveOfADocumentWhoseTypeAcquiresAssetsFormsAnAssetOfEachItemThatTheItemShows()
        {
            PostingRows();
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONCLASS (BIZTRANSACTIONCLASSID, BIZTRANSACTIONCLASSCODE, BIZTRANSACTIONCLASSNAME, MODULEID) VALUES (-1399999835, 'AAQ', 'Asset acquisition', -1) ON CONFLICT DO NOTHING");
            // Class -1399999835 and its type 9244 in unit 1.
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (9244, 'AAQ', 'Asset acquisition', -1399999835, 1, 1)");
            // ASSETPOSTTYPE 1 on the receipt type this time.
            TestDatabase.Execute("UPDATE MBIZTRANSACTIONTYPE SET ASSETPOSTTYPE = 1 WHERE BIZTRANSACTIONTYPEID = 901");
            // Asset settings for both items: ISASSET 0, ASSETBATCHLINKTYPE 0, ASSETLINKTYPE 2,
            // with -1 or 1 for the other ids.
            TestDatabase.Execute("UPDATE MITEM SET ISASSET = 0, ASSETBATCHLINKTYPE = 0, ASSETLINKTYPE = 2, CODECATEGORYID = -1, CREATEDBYID = 1, MODIFIEDBYID = 1, SHAPEID = -1, MATERIALID = -1 WHERE ITEMID IN (941, 942)");

            // ItemName Bolt is added to the bolt line.
            Program.Run("MMHeadBLL", "Save", new[] { MMHeadTestData.ReceiptJson.Replace("\"ItemCode\":\"BOLT\"", "\"ItemCode\":\"BOLT\",\"ItemName\":\"Bolt\"") }, TestDatabase.Login());

            // The item is read through ItemBLL.GetItem to see the asset it now carries.
            Newtonsoft.Json.Linq.JObject item = Newtonsoft.Json.Linq.JObject.Parse((string)Program.Run("ItemBLL", "GetItem", new[] { "941" }, TestDatabase.Login()));
            // Asset lines, their type, and whether their ASSETID is the item's.
            List<string> fam = TestDatabase.Rows("SELECT F.BIZTRANSACTIONTYPEID, F.ASSETID = I.ASSETID FROM TFAM F JOIN TMMHEAD H ON H.DOCUMENTID = F.OBJECTHEADERID JOIN MITEM I ON I.ITEMID = F.ITEMID ORDER BY F.SLNO");
            // The assets are removed and the items unlinked before the assertions.
            TestDatabase.Execute("DELETE FROM MASSET WHERE ASSETID IN (SELECT ASSETID FROM MITEM WHERE ITEMID IN (941, 942))");
            TestDatabase.Execute("UPDATE MITEM SET ASSETID = -1, ASSETLINKTYPE = 0 WHERE ITEMID IN (941, 942)");
            PostingRows();
            // The bolt's asset takes the item's code and name.
            Assert.Equal("BOLT Bolt", item["AssetCode"] + " " + item["AssetName"]);
            // Two asset lines, both of type 9244 and both tied to their items' assets.
            Assert.Equal(new[] { "9244 True", "9244 True" }, fam);
        }

        [Fact]
        public void DocumentListGivesEachReceiptsIdNumberDateReferenceQuantityAndValue()
        {
            RegisterRows();
            // The list ties the head's incharge (employee 921) to a user of the same id.
            TestDatabase.Execute("INSERT INTO MUSER (USERID, USERCODE, USERNAME) VALUES (921, 'E1', 'Receiver') ON CONFLICT DO NOTHING");
            // The first save gives GRN/00001.
            Program.Run("MMHeadBLL", "Save", new[] { MMHeadTestData.ReceiptJson }, TestDatabase.Login());
            // A second receipt with reference INV-78 and a later date becomes GRN/00002; the date
            // Replace changes only MMHeadDate.
            Program.Run("MMHeadBLL", "Save", new[] { MMHeadTestData.ReceiptJson.Replace("INV-77", "INV-78").Replace("2026-05-04", "2026-05-06") }, TestDatabase.Login());
            // Type 901 and ReferenceNumber Like INV-7, which both references match.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"BizTransactionTypeId\",\"FieldValue\":\"901\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"ReferenceNumber\",\"FieldValue\":\"INV-7\",\"OperationType\":\"Like\"}]}]}";

            string json = (string)Program.Run("MMHeadBLL", "GetMMHeadDocument", new[] { criteria }, TestDatabase.Login());

            List<TalraVia.DTO.MMHead.MMHeadDTO> rows = JsonConvert.DeserializeObject<List<TalraVia.DTO.MMHead.MMHeadDTO>>(json);
            // Ids ordered by number, so they line up with the sorted rows.
            List<string> ids = TestDatabase.Rows("SELECT DOCUMENTID FROM TMMHEAD WHERE REFERENCENUMBER IN ('INV-77', 'INV-78') ORDER BY DOCUMENTNUMBER");
            // Each row carries id, number, date, reference, total quantity 15 and net value 95
            // from the JSON totals.
            Assert.Equal(new[] { ids[0] + " GRN/00001 2026-05-04 INV-77 15 95", ids[1] + " GRN/00002 2026-05-06 INV-78 15 95" }, rows.OrderBy(r => r.MMHeadNumber).Select(r => r.MMHeadId + " " + r.MMHeadNumber + " " + r.MMHeadDate.ToString("yyyy-MM-dd") + " " + r.MMHeadReferenceNumber + " " + r.MMHeadTotalQuantity + " " + r.MMHeadTotalNetValue));
        }

        /// <summary>
        /// Type 9221 (code ORD, class -1399999875) like the receipt's, with the given delivery
        /// schedule, delivery tracking and allocation flags (0 = yes), pending posting on; the
        /// receipt as a document of it, both lines due on 2026-05-20.
        /// </summary>
        static string OrderOfType(int IsDeliverySchedule, int IsDeliveryTracking, int IsAllocation)
        {
            // Type 9221 and its counter are reset, so the order numbers as ORD/00001.
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 9221");
            TestDatabase.Execute("DELETE FROM MAUTONUMBER WHERE KEYNAME = 'VNO9221'");
            // $1, $2 and $3 take the three flags in order.
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID, ISDELIVERYSCHEDULE, ISDELIVERYTRACKING, ISCOSTCENTER, ISFORMDETAILS, ISQUALITYDETAILS, ISALLOCATION, ALLOCATIONNATURE, PENDINGPOSTING, ISPENDINGPOST) VALUES (9221, 'ORD', 'Order', -1399999875, 1, 1, $1, $2, 1, 1, 1, $3, 0, 1, 1)", IsDeliverySchedule, IsDeliveryTracking, IsAllocation);
            // The class key stays -1399999875, which 9221 shares. ItemName Bolt goes on the bolt
            // line only. The required delivery date is put after each MMDetailStockPostType 1, so
            // both lines get it.
            return MMHeadTestData.ReceiptJson.Replace("\"BizTransactionTypeId\":901", "\"BizTransactionTypeId\":9221").Replace("\"ItemCode\":\"BOLT\"", "\"ItemCode\":\"BOLT\",\"ItemName\":\"Bolt\"").Replace("\"MMDetailStockPostType\":1,", "\"MMDetailStockPostType\":1,\"MMDetailRequiredDeliveryDate\":\"2026-05-20T00:00:00\",");
        }

        [Fact]
        public void SaveOfAnOrderWhoseTypeAsksForDeliverySchedulesGivesEachLineOneOfItsQuantityDueItsLeadTimeEarlier()
        {
            // The bolt gets a post-processing lead time of 3 in unit 1; the nut has none.
            TestDatabase.Execute("DELETE FROM MITEMOU WHERE ITEMOUID = 9222");
            TestDatabase.Execute("INSERT INTO MITEMOU (ITEMOUID, ITEMID, OUID, POSTPROCESSINGLEADTIME) VALUES (9222, 941, 1, 3)");

            // Delivery schedule on (0); tracking and allocation off (1).
            string result = (string)Program.Run("MMHeadBLL", "Save", new[] { OrderOfType(0, 1, 1) }, TestDatabase.Login());

            // The lead time row is removed before the assertions.
            TestDatabase.Execute("DELETE FROM MITEMOU WHERE ITEMOUID = 9222");
            Assert.Equal("Record saved with :ORD/00001", result);
            // One schedule per line, serial 1, with schedule and good quantity equal to the
            // line's. The bolt's 10 fall 3 days before the required date and the nut's 5 on it,
            // both with remarks NONE.
            Assert.Equal(new[] { "1 1 10 10 2026-05-17 NONE", "2 1 5 5 2026-05-20 NONE" }, TestDatabase.Rows("SELECT D.SLNO, S.SLNO, S.SCHEDULEQUANTITY, S.GOODQUANTITY, TO_CHAR(S.SCHEDULEDATE, 'YYYY-MM-DD'), S.REMARKS FROM TMMSCHEDULE S JOIN TMMDETAIL D ON D.DOCUMENTDETAILID = S.DOCUMENTDETAILID JOIN TMMHEAD H ON H.DOCUMENTID = D.DOCUMENTID WHERE H.BIZTRANSACTIONTYPEID = 9221 ORDER BY D.SLNO"));
        }

        [Fact]
        public void SaveOfAnOrderWhoseTypeTracksDeliveriesGivesEachLineOneScheduleOnItsDueDate()
        {
            // Tracking on, schedule and allocation off; there is no lead time row here.
            string result = (string)Program.Run("MMHeadBLL", "Save", new[] { OrderOfType(1, 0, 1) }, TestDatabase.Login());

            Assert.Equal("Record saved with :ORD/00001", result);
            // Each line gets one schedule of its whole quantity on the required date.
            Assert.Equal(new[] { "1 10 2026-05-20", "2 5 2026-05-20" }, TestDatabase.Rows("SELECT D.SLNO, S.SCHEDULEQUANTITY, TO_CHAR(S.SCHEDULEDATE, 'YYYY-MM-DD') FROM TMMSCHEDULE S JOIN TMMDETAIL D ON D.DOCUMENTDETAILID = S.DOCUMENTDETAILID JOIN TMMHEAD H ON H.DOCUMENTID = D.DOCUMENTID WHERE H.BIZTRANSACTIONTYPEID = 9221 ORDER BY D.SLNO"));
        }

        [Fact]
        public void SaveOfADocumentWhoseTypeAllocatesMakesItAnAllocationOfItsOwn()
        {
            // Allocations of earlier ORD documents are cleared.
            TestDatabase.Execute("DELETE FROM MALLOCATION WHERE ALLOCATIONSHORTNAME LIKE 'ORD/%'");

            // Allocation on, schedule and tracking off.
            Program.Run("MMHeadBLL", "Save", new[] { OrderOfType(1, 1, 0) }, TestDatabase.Login());

            // The head's ALLOCATIONID leads to the allocation. The CASE prints own when its
            // OBJECTID is the head's id.
            List<string> allocations = TestDatabase.Rows("SELECT A.ALLOCATIONNAME, A.ALLOCATIONSHORTNAME, A.DESCRIPTION, A.OBJECTTYPEID, A.PARTYID, CASE WHEN A.OBJECTID = H.DOCUMENTID THEN 'own' END FROM MALLOCATION A JOIN TMMHEAD H ON H.ALLOCATIONID = A.ALLOCATIONID WHERE H.BIZTRANSACTIONTYPEID = 9221");
            TestDatabase.Execute("DELETE FROM MALLOCATION WHERE ALLOCATIONSHORTNAME LIKE 'ORD/%'");
            // The name is the number, "- DT :" and the document date as day-month-year. The short
            // name is the number, and the description is the first line's item name, Bolt. It has
            // the head object type and party 911.
            Assert.Equal(new[] { "ORD/00001- DT :04-05-2026 ORD/00001 Bolt -1899997952 911 own" }, allocations);
        }

        [Fact]
        public void SaveOfADocumentWhoseTypeAllocatesLineWiseMakesEachLineAnAllocationOfItsOwn()
        {
            TestDatabase.Execute("DELETE FROM MALLOCATION WHERE ALLOCATIONSHORTNAME LIKE 'ORD/%'");

            // LinewiseTracking 0 after the currency conversion moves allocations to line level.
            Program.Run("MMHeadBLL", "Save", new[] { OrderOfType(1, 1, 0).Replace("\"MMHeadCurrencyConversion\":1", "\"MMHeadCurrencyConversion\":1,\"LinewiseTracking\":0") }, TestDatabase.Login());

            // Allocations are joined through each line's ALLOCATIONID; the last column is the
            // head's.
            List<string> allocations = TestDatabase.Rows("SELECT D.SLNO, A.ALLOCATIONNAME, A.OBJECTTYPEID, CASE WHEN A.OBJECTID = D.DOCUMENTDETAILID THEN 'own' END, H.ALLOCATIONID FROM MALLOCATION A JOIN TMMDETAIL D ON D.ALLOCATIONID = A.ALLOCATIONID JOIN TMMHEAD H ON H.DOCUMENTID = D.DOCUMENTID WHERE H.BIZTRANSACTIONTYPEID = 9221 ORDER BY D.SLNO");
            TestDatabase.Execute("DELETE FROM MALLOCATION WHERE ALLOCATIONSHORTNAME LIKE 'ORD/%'");
            // Each line's allocation is named number-itemcode-serial followed by the date and is
            // owned by the line itself; the head's ALLOCATIONID stays -1.
            Assert.Equal(new[] { "1 ORD/00001-BOLT-1- DT :04-05-2026 -1899997854 own -1", "2 ORD/00001-NUT-2- DT :04-05-2026 -1899997854 own -1" }, allocations);
        }

        [Fact]
        public void SaveRefusesANewDocumentWhosePartyReferenceASavedOneHasWhereTheTypesSettingSaysSo()
        {
            ReceiptWithPartyReferenceCheck();
            // The same duplicate PR-1 as in the checking test, this time through Save.
            string document = MMHeadTestData.ReceiptJson.Replace("\"MMHeadReferenceNumber\":\"INV-77\"", "\"MMHeadReferenceNumber\":\"INV-78\",\"MMHeadPartyReferenceNumber\":\"PR-1\"");

            System.Exception error = Assert.ThrowsAny<System.Exception>(() => Program.Run("MMHeadBLL", "Save", new[] { document }, TestDatabase.Login()));

            RemovePartyReferenceCheck();
            Assert.Contains("Party Reference Duplicate found.Please change Party Reference No.", (error.InnerException ?? error).Message);
            // Only the first receipt's head, INV-77, remains.
            Assert.Equal(new[] { "INV-77" }, TestDatabase.Rows("SELECT REFERENCENUMBER FROM TMMHEAD WHERE DOCUMENTID <> -1"));
        }

        /// <summary>
        /// Type 9223 of the given class and code, like the receipt's; the receipt as a document
        /// of it, saved through the start.
        /// </summary>
        static string SaveOfClass(int ClassId, string Code)
        {
            // Type 9223, its counter and the given class are removed, so reruns start clean.
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 9223");
            TestDatabase.Execute("DELETE FROM MAUTONUMBER WHERE KEYNAME = 'VNO9223'");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONCLASS WHERE BIZTRANSACTIONCLASSID = $1", ClassId);
            // $2 fills both the code and the name.
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONCLASS (BIZTRANSACTIONCLASSID, BIZTRANSACTIONCLASSCODE, BIZTRANSACTIONCLASSNAME, MODULEID, STOCKPOSTTYPE, WIPPOSTTYPE, ISWIPPOSTING, ISPARTYAPPLICABLE) VALUES ($1, $2, $2, -1, 0, 2, 1, 0)", ClassId, Code);
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID, ISDELIVERYSCHEDULE, ISDELIVERYTRACKING, ISCOSTCENTER, ISFORMDETAILS, ISQUALITYDETAILS, ISALLOCATION) VALUES (9223, $1, $1, $2, 1, 1, 1, 1, 1, 1, 1, 1)", Code, ClassId);
            // Type and class are replaced together, as in Purchase.
            string document = MMHeadTestData.ReceiptJson.Replace("\"BizTransactionTypeId\":901,\"BizTransactionTypeBIZTransactionTypeClassId\":-1399999875", "\"BizTransactionTypeId\":9223,\"BizTransactionTypeBIZTransactionTypeClassId\":" + ClassId);
            return (string)Program.Run("MMHeadBLL", "Save", new[] { document }, TestDatabase.Login());
        }

        [Fact]
        public void SaveOfAnInvoiceStoresItsLinesAndTheirStockWithoutAPostedCost()
        {
            // Class -1799999914 with code INV.
            string result = SaveOfClass(-1799999914, "INV");

            Assert.Equal("Record saved with :INV/00001", result);
            // The rates are kept, while ITEMPOSTEDCOST is 0 where the JSON gives 5 and 9.
            Assert.Equal(new[] { "1 5 0", "2 9 0" }, TestDatabase.Rows("SELECT D.SLNO, D.RATE, D.ITEMPOSTEDCOST FROM TMMDETAIL D JOIN TMMHEAD H ON H.DOCUMENTID = D.DOCUMENTID WHERE H.BIZTRANSACTIONTYPEID = 9223 ORDER BY D.SLNO"));
            // Ledger rows hold the quantities 10 and 5 with value 0.
            Assert.Equal(new[] { "941 0 10 0", "942 0 5 0" }, TestDatabase.Rows("SELECT L.ITEMID, L.STOCKPOSTTYPE, L.GOODQUANTITY, L.POSTEDVALUE FROM TSTOCKLEDGER L JOIN TMMHEAD H ON H.DOCUMENTID = L.OBJECTID WHERE L.OBJECTTYPEID = -1899997952 AND H.BIZTRANSACTIONTYPEID = 9223 ORDER BY L.ITEMID"));
        }

        [Fact]
        public void SaveOfADeliveryNotePostsTheValueOfItsStockWithoutItsQuantities()
        {
            // Class -1799999909 with code DN.
            string result = SaveOfClass(-1799999909, "DN");

            Assert.Equal("Record saved with :DN/00001", result);
            // Ledger rows hold values 50 and 45 with good quantity and quantity 0.
            Assert.Equal(new[] { "941 0 0 0 50", "942 0 0 0 45" }, TestDatabase.Rows("SELECT L.ITEMID, L.STOCKPOSTTYPE, L.GOODQUANTITY, L.QUANTITY, L.POSTEDVALUE FROM TSTOCKLEDGER L JOIN TMMHEAD H ON H.DOCUMENTID = L.OBJECTID WHERE L.OBJECTTYPEID = -1899997952 AND H.BIZTRANSACTIONTYPEID = 9223 ORDER BY L.ITEMID"));
        }

        [Fact]
        public void SavesOfTwoDocumentsWithTheSameVehicleNumberButNoVehicleShareTheOneVehicleTheFirstSaved()
        {
            TestDatabase.Execute("DELETE FROM MVEHICLE WHERE VEHICLENUMBER = 'KA22B9221'");
            // VehicleId -1 with a vehicle number and an empty LR number, inserted after the head's
            // StoreId.
            string receipt = MMHeadTestData.ReceiptJson.Replace("\"StoreId\":931,\"MMHeadFormsIssuedStatus\"", "\"StoreId\":931,\"VehicleId\":-1,\"VehicleNumber\":\"KA22B9221\",\"MMHeadLRNumber\":\"\",\"MMHeadFormsIssuedStatus\"");

            Program.Run("MMHeadBLL", "Save", new[] { receipt }, TestDatabase.Login());
            // A second save with the same vehicle number and reference INV-78.
            Program.Run("MMHeadBLL", "Save", new[] { receipt.Replace("INV-77", "INV-78") }, TestDatabase.Login());

            // Grouped by vehicle: a single row means a single vehicle, and the count is the number
            // of heads pointing at it.
            List<string> vehicles = TestDatabase.Rows("SELECT V.VEHICLENUMBER, V.SOURCETYPE, COUNT(H.DOCUMENTID) FROM MVEHICLE V LEFT JOIN TMMHEAD H ON H.VEHICLEID = V.VEHICLEID WHERE V.VEHICLENUMBER = 'KA22B9221' GROUP BY V.VEHICLEID");
            // The LR pending list for type 901 and its class, through RegisterBLL.
            string pending = (string)Program.Run("RegisterBLL", "GetLRPending", new[] { "0", "10", StockReportRows.Criteria(null, null, "BIZTransactionTypeId", "901", "biztransactionclassid", "-1399999875") }, TestDatabase.Login());
            TestDatabase.Execute("DELETE FROM MVEHICLE WHERE VEHICLENUMBER = 'KA22B9221'");
            // One vehicle, SOURCETYPE 5, shared by two documents.
            Assert.Equal(new[] { "KA22B9221 5 2" }, vehicles);
            // Both documents show the vehicle number in the LR pending list.
            Assert.Equal(new[] { "GRN/00001 KA22B9221", "GRN/00002 KA22B9221" }, StockReportRows.Fields(pending, "DocumentNumber", "VehicleNumber").OrderBy(r => r));
        }

        /// <summary>
        /// Receipt type 9261 (code RCV, like the receipt's) that tracks quantity variances
        /// (ISQUANTITYVARIANCE 0) and the unit's variance type 9263 (class -1399999951); the
        /// receipt as a document of it asking for variance tracking whose bolt line, taken from line 9264 of an earlier document
        /// 9262, names 10 and was received 8.
        /// </summary>
        static string ReceiptTrackingQuantityVariance()
        {
            // Types 9261 and 9263 and their counters are reset.
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID IN (9261, 9263)");
            TestDatabase.Execute("DELETE FROM MAUTONUMBER WHERE KEYNAME IN ('VNO9261', 'VNO9263')");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONCLASS (BIZTRANSACTIONCLASSID, BIZTRANSACTIONCLASSCODE, BIZTRANSACTIONCLASSNAME, MODULEID) VALUES (-1399999951, 'VAR', 'Variance', -1) ON CONFLICT DO NOTHING");
            // 9261 has ISQUANTITYVARIANCE 0; 9263 is of the variance class in unit 1.
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID, ISDELIVERYSCHEDULE, ISDELIVERYTRACKING, ISCOSTCENTER, ISFORMDETAILS, ISQUALITYDETAILS, ISALLOCATION, ISQUANTITYVARIANCE) VALUES "
                + "(9261, 'RCV', 'Receipt', -1399999875, 1, 1, 1, 1, 1, 1, 1, 1, 0), (9263, 'VAR', 'Variance', -1399999951, 1, 1, 1, 1, 1, 1, 1, 1, 1)");
            Newtonsoft.Json.Linq.JObject receipt = Newtonsoft.Json.Linq.JObject.Parse(MMHeadTestData.ReceiptJson.Replace("\"BizTransactionTypeId\":901", "\"BizTransactionTypeId\":9261"));
            // Variance tracking asked for on the head.
            receipt["VarianceTrackingRequired"] = 0;
            receipt["MMDetailArray"][0]["PreviousDocumentId"] = 9262;
            receipt["MMDetailArray"][0]["AllotedObjectId"] = 9264;
            // Actual, good and transaction actual quantity are 8, while the transaction quantity
            // stays 10.
            receipt["MMDetailArray"][0]["MMDetailActualQuantity"] = receipt["MMDetailArray"][0]["MMDetailGoodQuantity"] = receipt["MMDetailArray"][0]["MMDetailTransactionActualQuantity"] = 8;
            receipt["MMDetailArray"][0]["MMDetailItemBasicValue"] = receipt["MMDetailArray"][0]["MMDetailItemNetValue"] = 40;
            // Totals 13 = 8 + 5 and 85 = 40 + 45.
            receipt["MMHeadTotalQuantity"] = 13;
            receipt["MMHeadTotalItemBasicValue"] = receipt["MMHeadTotalNetValue"] = receipt["MMHeadValue"] = 85;
            return receipt.ToString();
        }

        [Fact]
        public void SaveOfADocumentWhoseTypeTracksQuantityVariancesSavesItsVarianceDocumentBesideIt()
        {
            string document = ReceiptTrackingQuantityVariance();

            // One Save stores the receipt and its variance document.
            string result = (string)Program.Run("MMHeadBLL", "Save", new[] { document }, TestDatabase.Login());

            // Source lines, with their ids first.
            List<string> source = TestDatabase.Rows("SELECT D.DOCUMENTDETAILID, D.SLNO, D.ITEMID, D.TRANSACTIONQUANTITY, D.ACTUALQUANTITY FROM TMMDETAIL D JOIN TMMHEAD H ON H.DOCUMENTID = D.DOCUMENTID WHERE H.BIZTRANSACTIONTYPEID = 9261 ORDER BY D.SLNO");
            // Variance lines of type 9263, with their ids last.
            List<string> variance = TestDatabase.Rows("SELECT H.DOCUMENTNUMBER, D.SLNO, D.ITEMID, D.TRANSACTIONQUANTITY, D.ACTUALQUANTITY, D.VARIANCETYPE, D.RATE, D.ITEMBASICVALUE, D.DOCUMENTDETAILID FROM TMMDETAIL D JOIN TMMHEAD H ON H.DOCUMENTID = D.DOCUMENTID WHERE H.BIZTRANSACTIONTYPEID = 9263");
            // The types are removed before the assertions.
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID IN (9261, 9263)");
            Assert.Equal("Record saved with :RCV/00001", result);
            // With the ids cut off the front: the bolt names 10 and got 8; the nut names 5 and got
            // 5.
            Assert.Equal(new[] { "1 941 10 8", "2 942 5 5" }, source.Select(r => r.Substring(r.IndexOf(' ') + 1)));
            // With the id cut off the end: VAR/00001, serial 1, bolt, 2 and 2, variance type 0,
            // rate 5, value 2 × 5 = 10.
            Assert.Equal(new[] { "VAR/00001 1 941 2 2 0 5 10" }, variance.Select(r => r.Substring(0, r.LastIndexOf(' '))));
            // The variance line's id is not among the source line ids, so it is a line of its own.
            Assert.DoesNotContain(variance[0].Substring(variance[0].LastIndexOf(' ') + 1), source.Select(r => r.Substring(0, r.IndexOf(' '))));
        }

        [Fact]
        public void SaveOfADocumentWhoseTypeTracksVariancesInAUnitWithoutAVarianceTypeIsRefusedAndKeepsNothing()
        {
            string document = ReceiptTrackingQuantityVariance();
            // The variance type made by the helper is removed.
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 9263");

            System.Exception error = Assert.ThrowsAny<System.Exception>(() => Program.Run("MMHeadBLL", "Save", new[] { document }, TestDatabase.Login()));

            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 9261");
            Assert.Contains("No business transaction type found for the variance.", (error.InnerException ?? error).Message);
            // No head and no ledger rows: the receipt's own save is undone together with the
            // failed variance.
            Assert.Equal(0L, TestDatabase.Scalar("SELECT COUNT(*) FROM TMMHEAD WHERE DOCUMENTID <> -1"));
            Assert.Equal(0L, TestDatabase.Scalar("SELECT COUNT(*) FROM TSTOCKLEDGER WHERE ITEMID IN (941, 942)"));
        }

        /// <summary>
        /// Sales orders of type 9971 (class -1799999905): 9972 (PRQ/09972) with 10 bolts, and 9973
        /// (PRQ/09973) with 6 nuts, all planned by indent 9974, and 4 bolts.
        /// </summary>
        static void ProcurementOrders()
        {
            // Indent 9974 and type 9971 are removed.
            TestDatabase.Execute("DELETE FROM TINDENTDETAIL WHERE INDENTID = 9974");
            TestDatabase.Execute("DELETE FROM TINDENT WHERE INDENTID = 9974");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 9971");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (9971, 'PRQ', 'Sales order', -1799999905, 1, 1)");
            // Two orders; 9973's TOTALQUANTITY is 10 = 6 + 4.
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, BIZTRANSACTIONTYPEID, OUID, PERIODID, DOCUMENTNUMBER, DOCUMENTDATE, REFERENCENUMBER, PARTYID, PARTYBRANCHID, STOREID, CREATEDBYID, TOTALQUANTITY, STATUS) VALUES "
                + "(9972, 9971, 1, 1, 'PRQ/09972', '2026-05-04', 'PO-72', 911, 912, 931, 1, 10, 1), (9973, 9971, 1, 1, 'PRQ/09973', '2026-05-05', 'PO-73', 911, 912, 931, 1, 10, 1)");
            // 99721 holds 10 bolts on 9972; 99731 holds 6 nuts and 99732 holds 4 bolts on 9973.
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, SLNO, ITEMID, STOREID, TRANSACTIONQUANTITY, TRANSACTIONACTUALQUANTITY, GOODQUANTITY, STOCKPOSTTYPE) VALUES "
                + "(99721, 9972, 1, 941, 931, 10, 10, 10, 1), (99731, 9973, 1, 942, 931, 6, 6, 6, 1), (99732, 9973, 2, 941, 931, 4, 4, 4, 1)");
            TestDatabase.Execute("INSERT INTO TINDENT (INDENTID, INDENTNUMBER, INDENTDATE) VALUES (9974, 'IND/09974', '2026-05-06')");
            TestDatabase.Execute("INSERT INTO TINDENTDETAIL (INDENTDETAILID, INDENTID, LINKTYPEID, MMDETAILDOCUMENTDETAILID, INDENTDETAILDOCUMENTID, PLANNEDQUANTITY) VALUES (99741, 9974, -1899997952, 99731, -1, 6)");
        }

        [Fact]
        public void ProcurementMultiPickListGivesOnlyTheLinesStillOpenForIndents()
        {
            ProcurementOrders();
            // ProcurementCondition 1 together with type 9971.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ProcurementCondition\",\"FieldValue\":\"1\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"BizTransactionTypeId\",\"FieldValue\":\"9971\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("MMHeadBLL", "OrderBookingMultiPickList", new[] { criteria }, TestDatabase.Login());
            TestDatabase.Execute("DELETE FROM TINDENTDETAIL WHERE INDENTID = 9974");
            TestDatabase.Execute("DELETE FROM TINDENT WHERE INDENTID = 9974");

            List<TalraVia.DTO.MMHead.MMHeadPicklistDTO> rows = JsonConvert.DeserializeObject<List<TalraVia.DTO.MMHead.MMHeadPicklistDTO>>(json);
            // The bolt lines of 10 and 4 remain; the nut line, planned in full, does not.
            Assert.Equal(new[] { "PRQ/09972 Bolt 10", "PRQ/09973 Bolt 4" }, rows.Select(r => r.MMHeadPicklistNumber + " " + r.MMHeadItemName + " " + r.MMHeadTransactionActualQuantity).OrderBy(r => r));
        }

        [Fact]
        public void SelectListOfPendingDocumentsIsPagedInTheOrderOfTheirNumbers()
        {
            // Head 9975, numbered GRN/00022, is inserted before 9976, numbered GRN/00021, so
            // insert order and number order differ.
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, BIZTRANSACTIONTYPEID, OUID, PERIODID, DOCUMENTNUMBER, DOCUMENTDATE, REFERENCENUMBER, PARTYID, PARTYBRANCHID, STOREID, CREATEDBYID, TOTALQUANTITY, STATUS) VALUES (9975, 901, 1, 1, 'GRN/00022', '2026-05-04', 'INV-22', 911, 912, 931, 1, 10, 1)");
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, SLNO, ITEMID, STOREID, TRANSACTIONQUANTITY, TRANSACTIONACTUALQUANTITY, GOODQUANTITY, INDENTEDQUANTITY, STOCKPOSTTYPE) VALUES (99751, 9975, 1, 941, 931, 10, 10, 10, 0, 2)");
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, BIZTRANSACTIONTYPEID, OUID, PERIODID, DOCUMENTNUMBER, DOCUMENTDATE, REFERENCENUMBER, PARTYID, PARTYBRANCHID, STOREID, CREATEDBYID, TOTALQUANTITY, STATUS) VALUES (9976, 901, 1, 1, 'GRN/00021', '2026-05-04', 'INV-21', 911, 912, 931, 1, 10, 1)");
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, SLNO, ITEMID, STOREID, TRANSACTIONQUANTITY, TRANSACTIONACTUALQUANTITY, GOODQUANTITY, INDENTEDQUANTITY, STOCKPOSTTYPE) VALUES (99761, 9976, 1, 941, 931, 10, 10, 10, 0, 2)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"PendingQuantityZeroTag\",\"FieldValue\":\"1\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"BizTransactionTypeId\",\"FieldValue\":\"901\",\"OperationType\":\"EqualTo\"}]}]}";

            // Pages 0 and 1, with one row each.
            string first = (string)Program.Run("MMHeadBLL", "GetSelectListForDocument", new[] { "0", "1", criteria }, TestDatabase.Login());
            string second = (string)Program.Run("MMHeadBLL", "GetSelectListForDocument", new[] { "1", "1", criteria }, TestDatabase.Login());

            // GRN/00021 comes first, so the paging follows the document number, not the insert
            // order.
            Assert.Equal(new[] { "GRN/00021" }, JsonConvert.DeserializeObject<List<TalraVia.DTO.MMHead.MMHeadPicklistDTO>>(first).Select(r => r.MMHeadPicklistNumber));
            Assert.Equal(new[] { "GRN/00022" }, JsonConvert.DeserializeObject<List<TalraVia.DTO.MMHead.MMHeadPicklistDTO>>(second).Select(r => r.MMHeadPicklistNumber));
        }

        [Fact]
        public void WhereUsedOfAnItemGivesItsLinesThatHaveNoPendingAllocationToo()
        {
            MMHeadTestData.TwoDocuments();
            TestDatabase.Execute("DELETE FROM TPENDINGALLOCATION WHERE ALLOTEDALLOCATIONID = 9977");
            TestDatabase.Execute("INSERT INTO TPENDINGALLOCATION (ALLOTEDALLOCATIONID, BIZTRANSACTIONTYPEID, ALLOCATIONNATURE, OBJECTHEADERTYPEID, OBJECTHEADERID, OBJECTTYPEID, OBJECTID, ITEMID, PENDINGQUANTITY) VALUES (9977, 901, 0, -1899997952, 801, -1899997854, 812, 942, 2)");

            string json = (string)Program.Run("MMHeadBLL", "GetMMWhereUsedBasedItem", new[] { "942" }, TestDatabase.Login());
            TestDatabase.Execute("DELETE FROM TPENDINGALLOCATION WHERE ALLOTEDALLOCATIONID = 9977");

            List<TalraVia.DTO.MMHead.MMItemWhereUsedDTO> rows = JsonConvert.DeserializeObject<List<TalraVia.DTO.MMHead.MMItemWhereUsedDTO>>(json);
            Assert.Equal(new[] { "GRN/00011 5.0 2.0", "ISS/00001 3.0 0.0" }, rows.Where(r => r.BizTransactionTypeName != "Master Schedule").Select(r => r.DocumentNumber + " " + r.OriginalQuantity + " " + r.PendingQuantity).OrderBy(r => r));
        }

        /// <summary>
        /// The two documents; receipt 801 with form C received, a net value of 105, and two
        /// charges: a duty of 7 on its bolt line and a sales tax of 3 on the document.
        /// </summary>
        static void FormRegisterRows()
        {
            // The two documents from TwoDocuments.
            MMHeadTestData.TwoDocuments();
            TestDatabase.Execute("DELETE FROM MCHARGEDETAIL WHERE CHARGEDETAILID IN (9978, 9979)");
            TestDatabase.Execute("DELETE FROM MCHARGEELEMENT WHERE CHARGEELEMENTID IN (9978, 9979)");
            TestDatabase.Execute("INSERT INTO MCHARGEELEMENT (CHARGEELEMENTID, CHARGEELEMENTCODE, CHARGEELEMENTNAME, NATURE) VALUES (9978, 'BED2', 'Basic excise duty', 'DUTYBED'), (9979, 'CST2', 'Central sales tax', 'TAXST')");
            TestDatabase.Execute("INSERT INTO MCHARGEDETAIL (CHARGEDETAILID, CHARGEID, SLNO, CHARGEELEMENTID) VALUES (9978, -1, 1, 9978), (9979, -1, 2, 9979)");
            TestDatabase.Execute("INSERT INTO TMMCHARGES (DOCUMENTCHARGESID, DOCUMENTID, DOCUMENTDETAILID, SLNO, CHARGEDETAILID, CALCULATEDVALUE, AMOUNTPLUS) VALUES (9978, 801, 811, 1, 9978, 7, 7), (9979, 801, -1, 2, 9979, 3, 3)");
            // Received form C-78 of type C; net value 105 = 95 + 7 + 3.
            TestDatabase.Execute("UPDATE TMMHEAD SET FORMSRECEIVEDTYPE = 'C', FORMSRECEIVEDNUMBER = 'C-78', TOTALNETVALUE = 105 WHERE DOCUMENTID = 801");
        }

        [Fact]
        public void FormRegisterOfAReceivedFormTypeGivesTheDocumentsThatReceivedIt()
        {
            FormRegisterRows();
            // Only documents that received form type C.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"FormReceivedType\",\"FieldValue\":\"C\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("MMHeadBLL", "GetFormRegisterReport", new[] { "0", "10", criteria }, TestDatabase.Login());

            List<TalraVia.DTO.MMHead.FormRegisterReportDTO> rows = JsonConvert.DeserializeObject<List<TalraVia.DTO.MMHead.FormRegisterReportDTO>>(json);
            // Only the receipt received C.
            Assert.Equal(new[] { "GRN/00011 C C-78" }, rows.Select(r => r.DocumentNumber + " " + r.FormsReceivedType + " " + r.FormsReceivedNumber));
        }

        [Fact]
        public void FormRegisterTotalsAndCountTakeEachDocumentOnceWhateverItsCharges()
        {
            FormRegisterRows();
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[]}]}";

            string json = (string)Program.Run("MMHeadBLL", "GetFormRegisterReport", new[] { "0", "10", criteria }, TestDatabase.Login());
            // A fourth argument "true" asks for the count instead of rows, returned as text.
            string count = (string)Program.Run("MMHeadBLL", "GetFormRegisterReport", new[] { "0", "10", criteria, "true" }, TestDatabase.Login());

            List<TalraVia.DTO.MMHead.FormRegisterReportDTO> rows = JsonConvert.DeserializeObject<List<TalraVia.DTO.MMHead.FormRegisterReportDTO>>(json);
            // Totals 105, 7 and 3 on every row. The receipt is counted once although two charge
            // rows join it.
            Assert.Equal(new[] { "105 7 3" }, rows.Select(r => r.FinalTotalNetValue.ToString("0.##") + " " + r.FinalDutyValue.ToString("0.##") + " " + r.FinalCSTValue.ToString("0.##")).Distinct());
            // Two documents, not one row per charge.
            Assert.Equal("2", count);
        }

        [Fact]
        public void RegisterAndDocumentListGiveTheForeignOtherAmountRoundOffAndModificationTime()
        {
            RegisterRows();
            // Foreign totals and a modification time on 801.
            TestDatabase.Execute("UPDATE TMMHEAD SET TOTALITEMAMOUNTMINUSFC = 4, TOTALOTHERAMOUNTPLUSFC = 12, TOTALNETVALUEFC = 100, ROUNDOFFFC = 0.5, MODIFIEDON = '2026-05-07 10:30:00' WHERE DOCUMENTID = 801");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"BizTransactionTypeId\",\"FieldValue\":\"901\",\"OperationType\":\"EqualTo\"}]}]}";

            string register = (string)Program.Run("MMHeadBLL", "GetMMHeadRegister", new[] { criteria }, TestDatabase.Login());
            string list = (string)Program.Run("MMHeadBLL", "GetMMHeadDocument", new[] { criteria }, TestDatabase.Login());

            // The register gives other amount 12 and round-off 0.5 in foreign currency.
            Assert.Equal(new[] { "12 0.5" }, JsonConvert.DeserializeObject<List<TalraVia.DTO.MMHead.MMHeadDTO>>(register).Select(r => r.MMHeadTotalOtherAmountPlusFC + " " + r.MMHeadRoundOffFC));
            // The list gives the same two values plus the modification time to the minute;
            // Distinct folds repeated rows.
            Assert.Equal(new[] { "12 0.5 2026-05-07 10:30" }, JsonConvert.DeserializeObject<List<TalraVia.DTO.MMHead.MMHeadDTO>>(list).Select(r => r.MMHeadTotalOtherAmountPlusFC + " " + r.MMHeadRoundOffFC + " " + r.MMHeadModifiedOn.ToString("yyyy-MM-dd HH:mm")).Distinct());
        }
    }
}
