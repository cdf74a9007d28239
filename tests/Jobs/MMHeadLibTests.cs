/*
 * Tests that run MMHeadLib methods by class and method name through Program.Run, passing JSON
 * strings and a login. They check how vouchers, bill allocations, charges, schedules, asset lines,
 * pre-vouchers, advances and item prices are formed from a goods receipt. Most tests seed rows
 * under fixed ids with TestDatabase, run the method, read rows or DTO fields back, remove their
 * rows, and only then assert, so a failing check leaves nothing behind for later tests. Shared
 * helpers build the data the tests reuse: a fully pending bill, a payment against it, a saved
 * two-line receipt, a bank-receipt type and an advance document.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class MMHeadLibTests
    {
        /// <summary>
        /// Store 9641 whose default dimension set 9631 holds North zone (9621) and Steel (9622).
        /// </summary>
        public MMHeadLibTests()
        {
            // xUnit makes a new instance for each fact, so this reset and seed runs before every
            // test. The deletes go store first, then dimension set, then values, so no row is
            // removed while another still points at it.
            TestDatabase.Execute("DELETE FROM MSTORE WHERE STOREID = 9641");
            TestDatabase.Execute("DELETE FROM MBIZDIMENSIONVALUESET WHERE BIZDIMENSIONVALUESETID = 9631");
            TestDatabase.Execute("DELETE FROM MBIZDIMENSIONVALUE WHERE BIZDIMENSIONVALUEID IN (9621, 9622)");
            // The two named dimension values are the only non-default members that set 9631
            // carries.
            TestDatabase.Execute("INSERT INTO MBIZDIMENSIONVALUE (BIZDIMENSIONVALUEID, BIZDIMENSIONVALUENAME) VALUES (9621, 'North zone'), (9622, 'Steel')");
            // Only slots V1 and V2 are used; the other three hold -1. The voucher test expects all
            // five slots copied as they are, -1 included.
            TestDatabase.Execute("INSERT INTO MBIZDIMENSIONVALUESET (BIZDIMENSIONVALUESETID, V1, V2, V3, V4, V5) VALUES (9631, 9621, 9622, -1, -1, -1)");
            // Store 9641 points at set 9631, and that link is how the voucher test reaches the
            // dimensions.
            TestDatabase.Execute("INSERT INTO MSTORE (STOREID, STORECODE, STORENAME, DEFAULTBIZDIMENSIONVALUESETID) VALUES (9641, 'NZ', 'North store', 9631)");
        }

        [Fact]
        public void VoucherDimensionsAreTheStoresDefaultDimensionSetOnEveryVoucherLine()
        {
            // The document has no lines, so the only link to the dimensions is the store id 9641,
            // the second argument. The two voucher lines on accounts 951 and 911 carry only their
            // account ids.
            Evrenia.AccountsDAL.DTO.Voucher.VoucherDTO voucher = (Evrenia.AccountsDAL.DTO.Voucher.VoucherDTO)Program.Run("MMHeadLib", "FormDimesionForVoucher",
                new[] { "{\"MMDetailArray\":[]}", "9641", "{\"VoucherDetailArray\":[{\"VoucherAccountId\":951},{\"VoucherAccountId\":911}]}" }, TestDatabase.Login());

            // Each voucher line is expected to receive the set's V1 to V5 as L1 to L5, in order:
            // 9621, 9622 and then -1 three times.
            Assert.Equal(new[] { "951 9621 9622 -1 -1 -1", "911 9621 9622 -1 -1 -1" },
                voucher.VoucherDetailArray.Select(l => l.VoucherAccountId + " " + l.L1Id + " " + l.L2Id + " " + l.L3Id + " " + l.L4Id + " " + l.L5Id));
        }

        [Fact]
        public void BillAllocationIsFormedForTheVoucherLinesOnAnAccountThatAllocatesBillsAutomatically()
        {
            // Both accounts are removed first so the insert that follows cannot collide with rows
            // left by an earlier run.
            TestDatabase.Execute("DELETE FROM MACCOUNT WHERE ACCOUNTID IN (9651, 9652)");
            // Supplier account 9651 has allocation type 2 and freight account 9652 has type 0. The
            // test shows that only type 2 gets an allocation formed.
            TestDatabase.Execute("INSERT INTO MACCOUNT (ACCOUNTID, ACCOUNTCODE, ACCOUNTNAME, BILLALLOCATIONTYPE) VALUES (9651, 'SUPP', 'Suppliers', 2), (9652, 'FRT', 'Freight', 0)");
            // The voucher and reference dates differ. The assertion shows the due date follows the
            // voucher date, not the reference date.
            string voucher = "{\"VoucherVoucherNumber\":\"GRN/00007\",\"VoucherVoucherDate\":\"2026-05-04T00:00:00\",\"VoucherReferenceDate\":\"2026-05-03T00:00:00\",\"VoucherDetailArray\":["
                + "{\"VoucherAccountId\":9651,\"VoucherDetailDetailType\":1,\"VoucherDetailAmount\":100},{\"VoucherAccountId\":9652,\"VoucherDetailDetailType\":0,\"VoucherDetailAmount\":100}]}";

            Evrenia.AccountsDAL.DTO.Voucher.VoucherDTO formed = (Evrenia.AccountsDAL.DTO.Voucher.VoucherDTO)Program.Run("MMHeadLib", "AutoAllocationFormaingIfSettingFound", new[] { voucher }, TestDatabase.Login());
            // The accounts are removed before the assertions, so a failed check leaves no account
            // rows behind.
            TestDatabase.Execute("DELETE FROM MACCOUNT WHERE ACCOUNTID IN (9651, 9652)");

            // The one allocation on the supplier line is expected to take the voucher number as
            // its detail number, the voucher date as its due date, and the line amount 100 in
            // full. Its allocated amount is -100, the same sign as the seeded pending bill.
            Assert.Equal(new[] { "GRN/00007 2026-05-04 100 -100" }, formed.VoucherDetailArray[0].VoucherBillAllocationArray.Select(b => b.VoucherBillAllocationDetailNumber + " " + b.VoucherBillAllocationDueDate.ToString("yyyy-MM-dd") + " " + b.VoucherBillAllocationFullAmount + " " + b.VoucherBillAllocationAllocatedAmount));
            // The line on the type 0 freight account must get an empty allocation list, not a
            // missing one.
            Assert.Empty(formed.VoucherDetailArray[1].VoucherBillAllocationArray);
        }

        /// <summary>
        /// Voucher 9701 of unit 1 whose line on account 9651 holds bill INV-1 of 100, pending in full
        /// (allocated -100).
        /// </summary>
        static void PendingBill()
        {
            // Rows are deleted child first, allocation then detail then voucher then account, and
            // the inserts below rebuild them in the reverse order.
            TestDatabase.Execute("DELETE FROM TBILLALLOCATION WHERE BILLALLOCATIONLINEID = 9703");
            TestDatabase.Execute("DELETE FROM TVOUCHERDETAIL WHERE VOUCHERDETAILID = 9702");
            TestDatabase.Execute("DELETE FROM TVOUCHER WHERE VOUCHERID = 9701");
            TestDatabase.Execute("DELETE FROM MACCOUNT WHERE ACCOUNTID = 9651");
            TestDatabase.Execute("INSERT INTO MACCOUNT (ACCOUNTID, ACCOUNTCODE, ACCOUNTNAME, BILLALLOCATIONTYPE) VALUES (9651, 'SUPP', 'Suppliers', 2)");
            TestDatabase.Execute("INSERT INTO TVOUCHER (VOUCHERID, OUID) VALUES (9701, 1)");
            // The detail has no sub-account (-1), so the bill lookup can match it on voucher
            // account 9651 alone.
            TestDatabase.Execute("INSERT INTO TVOUCHERDETAIL (VOUCHERDETAILID, VOUCHERID, VOUCHERACCOUNTID, SUBACCOUNTID) VALUES (9702, 9701, 9651, -1)");
            // The allocated amount of -100 against a full amount of 100 marks the bill as wholly
            // unsettled. The -1 ids leave allocation line, route, in-charge, price category and
            // currency unset.
            TestDatabase.Execute("INSERT INTO TBILLALLOCATION (BILLALLOCATIONLINEID, VOUCHERDETAILID, SLNO, ALLOCATIONTYPE, DETAILNUMBER, REFERENCENUMBER, FULLAMOUNT, ALLOCATEDAMOUNT, ALLOCATIONLINEID, ROUTEID, INCHARGEID, PRICECATEGORYID, CURRENCYID) VALUES "
                + "(9703, 9702, 1, 0, 'INV-1', 'INV-1', 100, -100, -1, -1, -1, -1, -1)");
        }

        static void RemovePendingBill()
        {
            // This mirrors the deletes in PendingBill. It is called right after the method under
            // test, so the bill rows are gone before any assertion can fail.
            TestDatabase.Execute("DELETE FROM TBILLALLOCATION WHERE BILLALLOCATIONLINEID = 9703");
            TestDatabase.Execute("DELETE FROM TVOUCHERDETAIL WHERE VOUCHERDETAILID = 9702");
            TestDatabase.Execute("DELETE FROM TVOUCHER WHERE VOUCHERID = 9701");
            TestDatabase.Execute("DELETE FROM MACCOUNT WHERE ACCOUNTID = 9651");
        }

        /// <summary>A payment PAY/1 of Amount on account 9651 that allocates 150 against bill INV-1.</summary>
        static string Payment(int Amount)
        {
            // Only the detail amount changes between callers. The single type 2 allocation always
            // claims 150 against INV-1, so Payment(150) allocates exactly the amount and
            // Payment(200) leaves 50 unallocated.
            return "{\"OrganizationUnitId\":1,\"VoucherVoucherNumber\":\"PAY/1\",\"VoucherDetailArray\":[{\"VoucherAccountId\":9651,\"VoucherDetailDetailType\":0,\"VoucherDetailAmount\":" + Amount
                + ",\"VoucherBillAllocationArray\":[{\"VoucherBillAllocationType\":2,\"AllocationLineDetailNumber\":\"INV-1\",\"VoucherBillAllocationDetailNumber\":\"PAY/1\",\"VoucherBillAllocationAllocatedAmount\":150}]}]}";
        }

        [Fact]
        public void AutoBillAllocationSettlesTheBillsPendingAmountAndLeavesTheRestAsANewReference()
        {
            PendingBill();

            // The payment's 150 exceeds the bill's pending 100.
            Evrenia.AccountsDAL.DTO.Voucher.VoucherDTO formed = (Evrenia.AccountsDAL.DTO.Voucher.VoucherDTO)Program.Run("MMHeadLib", "VoucherAutoBillAllocationFormation", new[] { Payment(150) }, TestDatabase.Login());
            RemovePendingBill();

            Assert.Equal(new[] { "2 9703 100", "0 -1 50" }, formed.VoucherDetailArray[0].VoucherBillAllocationArray.Select(b => b.VoucherBillAllocationType + " " + b.AllocationLineId + " " + b.VoucherBillAllocationAllocatedAmount));
        }

        [Fact]
        public void AutoAdjustmentPutsTheAmountBeyondTheAllocationsOnAccountAndSettlesTheBill()
        {
            PendingBill();

            // The payment is 200, but its allocations claim only 150.
            Evrenia.AccountsDAL.DTO.Voucher.VoucherDTO formed = (Evrenia.AccountsDAL.DTO.Voucher.VoucherDTO)Program.Run("MMHeadLib", "AutoAdustDetailWithAllocation", new[] { Payment(200) }, TestDatabase.Login());
            RemovePendingBill();

            // The bill is still settled for 100. Two new-reference entries of 50 follow: one is
            // the allocation's excess (150 - 100), the other the payment's amount beyond its
            // allocations (200 - 150).
            Assert.Equal(new[] { "2 9703 100", "0 -1 50", "0 -1 50" }, formed.VoucherDetailArray[0].VoucherBillAllocationArray.Select(b => b.VoucherBillAllocationType + " " + b.AllocationLineId + " " + b.VoucherBillAllocationAllocatedAmount));
        }

        [Fact]
        public void HeaderChargesAreWorkedOutFromTheirFormulasOverTheDocumentsTotals()
        {
            // The closing brace of the receipt JSON is cut off so a charges array can be added to
            // the head.
            string receipt = MMHeadTestData.ReceiptJson.Substring(0, MMHeadTestData.ReceiptJson.Length - 1)
                + ",\"MMChargesArray\":[{\"MMChargesSlNo\":1,\"FormulaName\":\"FRT\",\"FormulaExpression\":\"TotalValue*10/100\",\"ChargeDetailOperationType\":0,\"MMChargesCurrencyConversion\":1},"
                + "{\"MMChargesSlNo\":2,\"FormulaName\":\"DISC\",\"FormulaExpression\":\"{FRT_Calc}/2\",\"ChargeDetailOperationType\":1,\"MMChargesCurrencyConversion\":1}]}";

            // The second argument, 5, shows up as the head's CurrencyId.
            TalraVia.DTO.MMHead.MMHeadDTO head = (TalraVia.DTO.MMHead.MMHeadDTO)Program.Run("MMHeadLib", "AssignValueToChargeHeader", new[] { receipt, "5" }, TestDatabase.Login());

            // FRT is 10 % of the total value 95, which is 9.5, and it adds because its operation
            // type is 0. DISC takes FRT's calculated value through {FRT_Calc} and halves it to
            // 4.75, and it deducts because its operation type is 1.
            Assert.Equal("5 9.5 4.75", head.CurrencyId + " " + head.MMHeadTotalOtherAmountPlus + " " + head.MMHeadTotalOtherAmountMinus);
            // Each charge puts its calculated value on the plus or minus side by operation type
            // and leaves the other side 0.
            Assert.Equal(new[] { "FRT 9.5 9.5 0", "DISC 4.75 0 4.75" }, head.MMChargesArray.Select(c => c.FormulaName + " " + c.MMChargesCalculatedValue + " " + c.MMChargesAmountPlus + " " + c.MMChargesAmountMinus));
        }

        [Fact]
        public void AsyncHeaderChargesOfLinesWithoutGrossValueGoToTheLastLine()
        {
            // Only FRT is added here, so the head's plus total is FRT's 9.5 alone.
            string receipt = MMHeadTestData.ReceiptJson.Substring(0, MMHeadTestData.ReceiptJson.Length - 1)
                + ",\"MMChargesArray\":[{\"MMChargesSlNo\":1,\"FormulaName\":\"FRT\",\"FormulaExpression\":\"TotalValue*10/100\",\"ChargeDetailOperationType\":0,\"MMChargesCurrencyConversion\":1}]}";

            // This async variant takes a session string as its second argument, not a currency id.
            TalraVia.DTO.MMHead.MMHeadDTO head = (TalraVia.DTO.MMHead.MMHeadDTO)Program.Run("MMHeadLib", "AssignValueToChargeHeaderForAsync", new[] { receipt, "session" }, TestDatabase.Login());

            Assert.Equal(9.5, head.MMHeadTotalOtherAmountPlus);
            // The whole 9.5 of the head charge is expected on the second, last line (942), with 0
            // on the first.
            Assert.Equal(new[] { "941 0", "942 9.5" }, head.MMDetailArray.Select(d => d.ItemId + " " + d.MMDetailItemOtherAmountPlusFC));
        }

        [Fact]
        public void LineChargesAreWorkedOutFromTheirFormulasOverTheLinesValueAndAddedToIt()
        {
            // A TAX charge is attached only to the bolt line. The string is spliced in where the
            // first line's JSON object closes and the second begins.
            string receipt = MMHeadTestData.ReceiptJson.Replace("\"MMDetailTransactionCurrencyConversion\":1},{\"MMDetailSlNo\":2",
                "\"MMDetailTransactionCurrencyConversion\":1,\"MMChargesArray\":[{\"MMChargesSlNo\":1,\"FormulaName\":\"TAX\",\"FormulaExpression\":\"Value*12/100\",\"ChargeDetailOperationType\":0,\"MMChargesCurrencyConversion\":1}]},{\"MMDetailSlNo\":2");

            // The second argument, 5, is the same currency value the line-pass helper uses.
            TalraVia.DTO.MMHead.MMHeadDTO head = (TalraVia.DTO.MMHead.MMHeadDTO)Program.Run("MMHeadLib", "AssignValueToChargeDetail", new[] { receipt, "5" }, TestDatabase.Login());

            // TAX on the bolt line is 50 * 12 / 100 = 6, and the line's net value becomes 50 + 6 =
            // 56. The nut line has no charges, so it keeps 0 and its basic value 45, and no charge
            // text follows its fields.
            Assert.Equal(new[] { "941 6 56 TAX 6", "942 0 45" }, head.MMDetailArray.Select(d => d.ItemId + " " + d.MMDetailItemPlus + " " + d.MMDetailItemNetValue + string.Concat(d.MMChargesArray.Select(c => " " + c.FormulaName + " " + c.MMChargesAmountPlus))));
            // The head total for added line charges sums the lines: 6 + 0.
            Assert.Equal(6, head.MMHeadTotalItemAmountPlus);
        }

        [Fact]
        public void LineDeductionsStayInTheForeignCurrencyTotalsAndLinesTakeThePartyBranchCurrency()
        {
            // With 10 % DISC on the line value 50, the expected values are deduction 5, foreign
            // deduction 5, line currency 5 (the party branch currency passed in) and head foreign
            // deduction 5.
            Assert.Equal("5 5 5 5", ImportChargeTestData.LinePass("MMHeadLib"));
        }

        /// <summary>
        /// The receipt of two lines (10 bolts at 5, 5 nuts at 9, on account 951 of supplier 911)
        /// saved through the start, as the document JSON with its id and number.
        /// </summary>
        static Newtonsoft.Json.Linq.JObject SavedReceipt()
        {
            // SetUp runs first to put in place the master rows the save needs.
            MMHeadTestData.SetUp();
            // The receipt is saved as-is through the business layer. Its id and line ids are read
            // back from the database afterwards, not from the call's result.
            Program.Run("MMHeadBLL", "Save", new[] { MMHeadTestData.ReceiptJson }, TestDatabase.Login());
            // The stock ledger rows of items 941 and 942 are cleared right after the save.
            TestDatabase.Execute("DELETE FROM TSTOCKLEDGER WHERE ITEMID IN (941, 942)");
            Newtonsoft.Json.Linq.JObject receipt = Newtonsoft.Json.Linq.JObject.Parse(MMHeadTestData.ReceiptJson);
            // The saved header is found by document number GRN/00001, so exactly one such document
            // must exist at this point.
            receipt["MMHeadId"] = System.Convert.ToInt32(TestDatabase.Scalar("SELECT DOCUMENTID FROM TMMHEAD WHERE DOCUMENTNUMBER = 'GRN/00001'"));
            receipt["MMHeadNumber"] = "GRN/00001";
            // Line ids come back ordered by SLNO and are written to the JSON lines by position.
            // This relies on the array order matching the serial numbers.
            List<string> lineIds = TestDatabase.Rows("SELECT DOCUMENTDETAILID FROM TMMDETAIL WHERE DOCUMENTID = $1 ORDER BY SLNO", (int)receipt["MMHeadId"]);
            for (int i = 0; i < lineIds.Count; i++)
            {
                receipt["MMDetailArray"][i]["MMDetailId"] = int.Parse(lineIds[i]);
            }
            return receipt;
        }

        [Fact]
        public void VoucherOfASavedReceiptDebitsTheSupplierAndCreditsTheLinesAccountWithTheBasicValue()
        {
            Newtonsoft.Json.Linq.JObject receipt = SavedReceipt();

            // The arguments are the saved receipt, the document number as a JSON string, a type
            // object with Id 901 and IsCashCredit 1, and a session string.
            TalraVia.DTO.MMHead.MMHeadDTO formed = (TalraVia.DTO.MMHead.MMHeadDTO)Program.Run("MMHeadLib", "VoucherFormingFromMMHead",
                new[] { receipt.ToString(), "\"GRN/00001\"", "{\"Id\":901,\"IsCashCredit\":1}", "session" }, TestDatabase.Login());

            // The voucher takes type 901 from the type object, an amount of 95 (the basic value,
            // 50 + 45), the receipt's date, and INV-77 as its reference number.
            Assert.Equal("901 95 2026-05-04 INV-77", formed.VoucherDTO.BizTransactionTypeId + " " + formed.VoucherDTO.VoucherVoucherAmount + " " + formed.VoucherDTO.VoucherVoucherDate.ToString("yyyy-MM-dd") + " " + formed.VoucherDTO.VoucherReferenceNumber);
            // Both voucher lines are on account 951 for 95. One has detail type 0 and the other
            // detail type 1.
            Assert.Equal(new[] { "951 95 0", "951 95 1" }, formed.VoucherDTO.VoucherDetailArray.Select(l => l.VoucherAccountId + " " + l.VoucherDetailAmount + " " + l.VoucherDetailDetailType));
        }

        [Fact]
        public void PreVoucherPostingSavesAPreVoucherForEachLineWithADeferralPlan()
        {
            Newtonsoft.Json.Linq.JObject receipt = SavedReceipt();
            // An empty object is enough to mark the first line as having a deferral plan. The
            // second line has none.
            receipt["MMDetailArray"][0]["MainDeferalPlanArray"] = new Newtonsoft.Json.Linq.JObject();
            // Pre-vouchers left by earlier runs for this header are removed so the row count
            // checked below is exact.
            TestDatabase.Execute("DELETE FROM TPREVOUCHER WHERE OBJECTHEADERID = $1", (int)receipt["MMHeadId"]);

            // The third argument, 0, is the value the posting test passes. The reposting test
            // passes 1.
            object posted = Program.Run("MMHeadLib", "PreVoucherPostingFromMMHead", new[] { receipt.ToString(), "{\"Id\":901,\"BIZTransaction\":{\"Id\":77}}", "0", "session" }, TestDatabase.Login());

            List<string> rows = TestDatabase.Rows("SELECT POSTBIZTRANSACTIONID, OBJECTHEADERTYPEID, OBJECTTYPEID, OBJECTID FROM TPREVOUCHER WHERE OBJECTHEADERID = $1", (int)receipt["MMHeadId"]);
            TestDatabase.Execute("DELETE FROM TPREVOUCHER WHERE OBJECTHEADERID = $1", (int)receipt["MMHeadId"]);
            // The method is expected to return the boolean true, and the comparison is against an
            // object.
            Assert.Equal(true, posted);
            // One row is expected, for the marked first line only. It carries business transaction
            // 77 from the type's BIZTransaction, fixed header and object type ids, and the line's
            // detail id as the object id.
            Assert.Equal(new[] { "77 -1899997952 -1899997854 " + receipt["MMDetailArray"][0]["MMDetailId"] }, rows);
        }

        [Fact]
        public void PreVoucherRepostingKeepsAPreVoucherForEachLineWithADeferralPlan()
        {
            Newtonsoft.Json.Linq.JObject receipt = SavedReceipt();
            // Here both lines get a deferral plan, so two rows are expected.
            receipt["MMDetailArray"][0]["MainDeferalPlanArray"] = new Newtonsoft.Json.Linq.JObject();
            receipt["MMDetailArray"][1]["MainDeferalPlanArray"] = new Newtonsoft.Json.Linq.JObject();
            TestDatabase.Execute("DELETE FROM TPREVOUCHER WHERE OBJECTHEADERID = $1", (int)receipt["MMHeadId"]);

            Program.Run("MMHeadLib", "PreVoucherPostingFromMMHead", new[] { receipt.ToString(), "{\"Id\":901,\"BIZTransaction\":{\"Id\":77}}", "1", "session" }, TestDatabase.Login());

            // Rows come ordered by OBJECTID. The expected array puts the first line's id first, so
            // the check relies on that id sorting lower.
            List<string> rows = TestDatabase.Rows("SELECT OBJECTID FROM TPREVOUCHER WHERE OBJECTHEADERID = $1 ORDER BY OBJECTID", (int)receipt["MMHeadId"]);
            TestDatabase.Execute("DELETE FROM TPREVOUCHER WHERE OBJECTHEADERID = $1", (int)receipt["MMHeadId"]);
            // Ids are compared as strings because TestDatabase.Rows returns text.
            Assert.Equal(new[] { (string)receipt["MMDetailArray"][0]["MMDetailId"], (string)receipt["MMDetailArray"][1]["MMDetailId"] }, rows);
        }

        [Fact]
        public void FAMPostingOfARetirementTypeStoresAnAssetLineForEachDocumentLine()
        {
            Newtonsoft.Json.Linq.JObject receipt = SavedReceipt();
            TestDatabase.Execute("DELETE FROM TFAM WHERE OBJECTHEADERID = $1", (int)receipt["MMHeadId"]);
            // The type is deleted and reinserted. The class insert uses ON CONFLICT DO NOTHING so
            // it can be shared across runs.
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 906");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONCLASS (BIZTRANSACTIONCLASSID, BIZTRANSACTIONCLASSCODE, BIZTRANSACTIONCLASSNAME, MODULEID) VALUES (-1399999832, 'ART', 'Asset retirement', -1) ON CONFLICT DO NOTHING");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (906, 'ART', 'Asset retirement', -1399999832, 1, 1)");
            // Both items are marked as non-assets before posting.
            TestDatabase.Execute("UPDATE MITEM SET ISASSET = 0 WHERE ITEMID IN (941, 942)");

            // AssetPostType 2 is used with type 906, whose class is the one inserted above.
            object posted = Program.Run("MMHeadLib", "FAMPosting", new[] { receipt.ToString(), "\"GRN/00001\"", "[{\"Id\":901,\"AssetPostType\":2}]", "session" }, TestDatabase.Login());

            List<string> rows = TestDatabase.Rows("SELECT FAMNUMBER, BIZTRANSACTIONTYPEID, ITEMID, ASSETQUANTITY, ASSETRATE FROM TFAM WHERE OBJECTHEADERID = $1 ORDER BY SLNO", (int)receipt["MMHeadId"]);
            TestDatabase.Execute("DELETE FROM TFAM WHERE OBJECTHEADERID = $1", (int)receipt["MMHeadId"]);
            Assert.Equal(true, posted);
            // Each document line is expected to give one asset row. The row carries the document
            // number, type 906, the line's item, its quantity (10 or 5) and its rate (5 or 9).
            Assert.Equal(new[] { "GRN/00001 906 941 10 5", "GRN/00001 906 942 5 9" }, rows);
        }

        [Fact]
        public void FAMPostingOfAnAcquisitionTypeSkipsAnItemWithoutAssetLinkAndFormsTheNextItemsAssetWithItsModel()
        {
            Newtonsoft.Json.Linq.JObject receipt = SavedReceipt();
            TestDatabase.Execute("DELETE FROM TFAM WHERE OBJECTHEADERID = $1", (int)receipt["MMHeadId"]);
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 9098");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONCLASS (BIZTRANSACTIONCLASSID, BIZTRANSACTIONCLASSCODE, BIZTRANSACTIONCLASSNAME, MODULEID) VALUES (-1399999835, 'AAQ', 'Asset acquisition', -1) ON CONFLICT DO NOTHING");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (9098, 'AAQ', 'Asset acquisition', -1399999835, 1, 1)");
            TestDatabase.Execute("INSERT INTO MMODEL (MODELID, MODELCODE, MODELNAME) VALUES (9097, 'M9', 'Model 9') ON CONFLICT DO NOTHING");
            // Both items are reset to asset link type 0. Only 942 is then given link type 2 and
            // model 9097.
            TestDatabase.Execute("UPDATE MITEM SET ISASSET = 0, ASSETBATCHLINKTYPE = 0, ASSETLINKTYPE = 0, CODECATEGORYID = -1, CREATEDBYID = 1, MODIFIEDBYID = 1, SHAPEID = -1, MATERIALID = -1 WHERE ITEMID IN (941, 942)");
            TestDatabase.Execute("UPDATE MITEM SET ASSETLINKTYPE = 2, MODELID = 9097 WHERE ITEMID = 942");

            // AssetPostType 1 is used with type 9098, whose class is the one inserted just above.
            Program.Run("MMHeadLib", "FAMPosting", new[] { receipt.ToString(), "\"GRN/00001\"", "[{\"Id\":901,\"AssetPostType\":1}]", "session" }, TestDatabase.Login());

            // The join to MASSET keeps only asset rows that had an asset created, and it reads
            // each asset's model.
            List<string> rows = TestDatabase.Rows("SELECT F.ITEMID, A.MODELID FROM TFAM F JOIN MASSET A ON A.ASSETID = F.ASSETID WHERE F.OBJECTHEADERID = $1 ORDER BY F.SLNO", (int)receipt["MMHeadId"]);
            TestDatabase.Execute("DELETE FROM TFAM WHERE OBJECTHEADERID = $1", (int)receipt["MMHeadId"]);
            // The assets created for the two items are deleted, and the items' asset links are
            // reset, so later tests start without them.
            TestDatabase.Execute("DELETE FROM MASSET WHERE ITEMID IN (941, 942)");
            TestDatabase.Execute("UPDATE MITEM SET ASSETID = -1, ASSETLINKTYPE = 0, MODELID = -1 WHERE ITEMID IN (941, 942)");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 9098");
            // Item 941, with link type 0, is skipped. Item 942's asset takes model 9097.
            Assert.Equal(new[] { "942 9097" }, rows);
        }

        static void AdvanceAccountRows()
        {
            // This is called before and after the advance test. It removes every voucher of type
            // 907 child first (instruments, allocations, details, voucher), then reseeds the type,
            // so each call leaves the same starting rows.
            TestDatabase.Execute("DELETE FROM TVOUCHERINSTRUMENT WHERE VOUCHERDETAILID IN (SELECT D.VOUCHERDETAILID FROM TVOUCHERDETAIL D JOIN TVOUCHER V ON V.VOUCHERID = D.VOUCHERID WHERE V.BIZTRANSACTIONTYPEID = 907)");
            TestDatabase.Execute("DELETE FROM TBILLALLOCATION WHERE VOUCHERDETAILID IN (SELECT D.VOUCHERDETAILID FROM TVOUCHERDETAIL D JOIN TVOUCHER V ON V.VOUCHERID = D.VOUCHERID WHERE V.BIZTRANSACTIONTYPEID = 907)");
            TestDatabase.Execute("DELETE FROM TVOUCHERDETAIL WHERE VOUCHERID IN (SELECT VOUCHERID FROM TVOUCHER WHERE BIZTRANSACTIONTYPEID = 907)");
            TestDatabase.Execute("DELETE FROM TVOUCHER WHERE BIZTRANSACTIONTYPEID = 907");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 907");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTION (BIZTRANSACTIONID) VALUES (77) ON CONFLICT DO NOTHING");
            // Type 907 is linked to business transaction 77, the id the advance test passes as
            // AccountBizTransaction.
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID, BIZTRANSACTIONID) VALUES (907, 'BRV', 'Bank receipt', -1399999875, 1, 1, 77)");
            // Bank account 952 is the account the advance's instrument is drawn on.
            TestDatabase.Execute("INSERT INTO MACCOUNT (ACCOUNTID, ACCOUNTCODE, ACCOUNTNAME) VALUES (952, 'BANK', 'Bank') ON CONFLICT DO NOTHING");
        }

        [Fact]
        public void AdvancePostingSavesAVoucherOfTheInstrumentsAgainstTheTypesFixedAccount()
        {
            Newtonsoft.Json.Linq.JObject receipt = SavedReceipt();
            AdvanceAccountRows();
            // One instrument of 40 on bank account 952, with no instrument id (-1), is the advance
            // being posted.
            receipt["InstrumentHeaderTemp"] = Newtonsoft.Json.Linq.JArray.Parse("[{\"VoucherInstrumentAmount\":40,\"VoucherInstrumentFCAmount\":40,\"AccountId\":952,\"InstrumentId\":-1}]");

            TalraVia.DTO.MMHead.MMHeadDTO posted = (TalraVia.DTO.MMHead.MMHeadDTO)Program.Run("MMHeadLib", "VoucherForAdvancedAccountPosting",
                new[] { receipt.ToString(), "{\"Id\":901,\"FixedAccount\":{\"Id\":951},\"AccountBizTransaction\":{\"Id\":77}}", "session" }, TestDatabase.Login());

            // The voucher is looked up by the id the method set on the returned head, and also by
            // type 907, the type linked to business transaction 77.
            List<string> lines = TestDatabase.Rows("SELECT D.VOUCHERACCOUNTID, D.DETAILTYPE, D.VOUCHERAMOUNT FROM TVOUCHERDETAIL D JOIN TVOUCHER V ON V.VOUCHERID = D.VOUCHERID WHERE V.VOUCHERID = $1 AND V.BIZTRANSACTIONTYPEID = 907 ORDER BY D.SLNO", posted.VoucherId);
            AdvanceAccountRows();
            // The head is expected to record the fixed account 951, the instrument's 40 and its
            // own id as the advance document.
            Assert.Equal("951 40 " + receipt["MMHeadId"], posted.AdvanceAccountId + " " + posted.MMHeadAdvanceAmount + " " + posted.AdvanceDocumentId);
            Assert.Equal(new[] { "952 0 40", "951 1 40" }, lines);
        }

        [Fact]
        public void AdvancePostingRefusesATypeWithoutAFixedAccount()
        {
            Newtonsoft.Json.Linq.JObject receipt = SavedReceipt();

            // A fixed account id of -1 means no account is linked.
            System.Exception error = Assert.ThrowsAny<System.Exception>(() => Program.Run("MMHeadLib", "VoucherForAdvancedAccountPosting",
                new[] { receipt.ToString(), "{\"Id\":901,\"FixedAccount\":{\"Id\":-1},\"AccountBizTransaction\":{\"Id\":77}}", "session" }, TestDatabase.Login()));

            // The message is searched on the inner exception when there is one, else on the
            // exception itself.
            Assert.Contains("Please Link Account in Fixed Account for this Biztransactiontype.", (error.InnerException ?? error).Message);
        }

        [Fact]
        public void VehicleFormAndSaveSavesANewVehicleOfTheNumberAndGivesItsId()
        {
            TestDatabase.Execute("DELETE FROM MVEHICLE WHERE VEHICLENUMBER = 'MH12AB9071'");

            // The vehicle number is passed as a JSON string. The method returns the new vehicle's
            // id as an int.
            int id = (int)Program.Run("MMHeadLib", "VehicleFormAndSave", new[] { "\"MH12AB9071\"", "session" }, TestDatabase.Login());

            List<string> rows = TestDatabase.Rows("SELECT VEHICLEID, SOURCETYPE FROM MVEHICLE WHERE VEHICLENUMBER = 'MH12AB9071'");
            TestDatabase.Execute("DELETE FROM MVEHICLE WHERE VEHICLENUMBER = 'MH12AB9071'");
            // Exactly one vehicle row is expected for the number, and its id must equal the
            // returned id. Its source type must be 5.
            Assert.Equal(new[] { id + " 5" }, rows);
        }

        [Fact]
        public void ChargeFormingPutsTheHeaderChargesLinesOnTheDocumentAndWorksOutTheLineChargesOnEachLine()
        {
            Newtonsoft.Json.Linq.JObject receipt = SavedReceipt();
            TestDatabase.Execute("DELETE FROM MCHARGEDETAIL WHERE CHARGEID IN (9081, 9084)");
            TestDatabase.Execute("DELETE FROM MCHARGE WHERE CHARGEID IN (9081, 9084)");
            TestDatabase.Execute("DELETE FROM MFORMULA WHERE FORMULAID IN (9082, 9085)");
            // TAX works on a line's value and FRT on the document's total value.
            TestDatabase.Execute("INSERT INTO MFORMULA (FORMULAID, FORMULACODE, FORMULANAME, EXPRESSION) VALUES (9082, 'TAX', 'TAX', 'Value*12/100'), (9085, 'FRT', 'FRT', 'TotalValue*10/100')");
            TestDatabase.Execute("INSERT INTO MCHARGE (CHARGEID, CHARGECODE, CHARGENAME) VALUES (9081, 'TAX', 'Tax'), (9084, 'FRT', 'Freight')");
            // Both charge details add (operation type 0) and post to account 951 on both sides.
            TestDatabase.Execute("INSERT INTO MCHARGEDETAIL (CHARGEDETAILID, CHARGEID, SLNO, FORMULAID, OPERATIONTYPE, PARTYACCOUNTID, CONTRAACCOUNTID, INPUTVALUETYPE, INPUTDATAFIELDTYPE) VALUES "
                + "(9083, 9081, 1, 9082, 0, 951, 951, 0, ''), (9086, 9084, 1, 9085, 0, 951, 951, 0, '')");
            TestDatabase.Execute("UPDATE MPARTYBRANCH SET CURRENCYID = -1 WHERE PARTYBRANCHID = 912");

            // The second argument is the header charge 9084 (FRT) and the third the line charge
            // 9081 (TAX).
            TalraVia.DTO.MMHead.MMHeadDTO formed = (TalraVia.DTO.MMHead.MMHeadDTO)Program.Run("MMHeadLib", "FormingMMHeaderAndDetailCharge", new[] { receipt.ToString(), "9084", "9081", "session" }, TestDatabase.Login());

            // The header charge keeps its charge detail 9086 and has no document line (-1). It
            // takes party account 951.
            Assert.Equal(new[] { "FRT 9086 -1 951" }, formed.MMChargesArray.Select(c => c.FormulaName + " " + c.ChargeDetailId + " " + c.DocumentDetailId + " " + c.PartyAccountId));
            // TAX is 12 % of each line value: 50 * 12 / 100 = 6 and 45 * 12 / 100 = 5.4.
            Assert.Equal(new[] { "941 6 TAX 9083 6", "942 5.4 TAX 9083 5.4" }, formed.MMDetailArray.Select(d => d.ItemId + " " + d.MMDetailItemPlus + string.Concat(d.MMChargesArray.Select(c => " " + c.FormulaName + " " + c.ChargeDetailId + " " + c.MMChargesAmountPlus))));
            // 6 + 5.4 is compared to six decimal places, since the double sum need not be exactly
            // 11.4.
            Assert.Equal(11.4, formed.MMHeadTotalItemAmountPlus, 6);
        }

        [Fact]
        public void ScheduleFormingGivesEachLineOneScheduleOfItsQuantityDueItsPostProcessingLeadTimeBeforeTheRequiredDate()
        {
            Newtonsoft.Json.Linq.JObject receipt = SavedReceipt();
            foreach (Newtonsoft.Json.Linq.JToken line in receipt["MMDetailArray"])
            {
                // Every line gets the same required delivery date, so the date difference below
                // comes only from lead time.
                line["MMDetailRequiredDeliveryDate"] = "2026-05-20T00:00:00";
            }
            TestDatabase.Execute("DELETE FROM MITEMOU WHERE ITEMOUID = 90941");
            // Only item 941 gets an OU row, with a post-processing lead time of 2.
            TestDatabase.Execute("INSERT INTO MITEMOU (ITEMOUID, ITEMID, OUID, POSTPROCESSINGLEADTIME) VALUES (90941, 941, 1, 2)");

            TalraVia.DTO.MMHead.MMHeadDTO formed = (TalraVia.DTO.MMHead.MMHeadDTO)Program.Run("MMHeadLib", "FormingScheduleArray", new[] { receipt.ToString(), "0", "session" }, TestDatabase.Login());

            TestDatabase.Execute("DELETE FROM MITEMOU WHERE ITEMOUID = 90941");
            // Item 941's single schedule falls 2 days before the required date. Item 942 has no
            // lead time row, so its schedule keeps the required date. Each schedule carries its
            // line's full quantity (10 or 5), supplier 911 and branch 912.
            Assert.Equal(new[] { "941 1 2026-05-18 10 911 912", "942 1 2026-05-20 5 911 912" },
                formed.MMDetailArray.SelectMany(d => d.MMScheduleArray.Select(c => d.ItemId + " " + c.MMScheduleSlNo + " " + c.MMScheduleScheduleDate.ToString("yyyy-MM-dd") + " " + c.MMScheduleScheduleQuantity + " " + c.PartyId + " " + c.PartyBranchId)));
        }

        [Fact]
        public void ItemPartyPostingAsyncStoresTheReceiptsRatesAsTheSuppliersItemPrices()
        {
            Newtonsoft.Json.Linq.JObject receipt = SavedReceipt();
            // This flag is set on the receipt before the method is called.
            receipt["UpdateItemParty"] = 1;
            TestDatabase.Execute("DELETE FROM MITEMPARTYDETAIL WHERE ITEMPARTYID IN (SELECT ITEMPARTYID FROM MITEMPARTY WHERE PARTYID = 911 AND ITEMID IN (941, 942))");
            TestDatabase.Execute("DELETE FROM MITEMPARTY WHERE PARTYID = 911 AND ITEMID IN (941, 942)");

            // The call returns once work is started. The price rows are written later, which is
            // why the test polls.
            object started = Program.Run("MMHeadLib", "ItemPartyPostingAsync", new[] { receipt.ToString() }, TestDatabase.Login());

            List<string> prices = new List<string>();
            // The query is polled every half second, up to 60 times, so for about 30 seconds,
            // until both items have a price.
            for (int wait = 0; wait < 60 && prices.Count < 2; wait++)
            {
                System.Threading.Thread.Sleep(500);
                prices = TestDatabase.Rows("SELECT P.ITEMID, D.RATE FROM MITEMPARTY P JOIN MITEMPARTYDETAIL D ON D.ITEMPARTYID = P.ITEMPARTYID WHERE P.PARTYID = 911 AND P.ITEMID IN (941, 942) ORDER BY P.ITEMID");
            }
            TestDatabase.Execute("DELETE FROM MITEMPARTYDETAIL WHERE ITEMPARTYID IN (SELECT ITEMPARTYID FROM MITEMPARTY WHERE PARTYID = 911 AND ITEMID IN (941, 942))");
            TestDatabase.Execute("DELETE FROM MITEMPARTY WHERE PARTYID = 911 AND ITEMID IN (941, 942)");
            Assert.Equal(true, started);
            // The rates come back as text with four decimals, the receipt's 5 and 9.
            Assert.Equal(new[] { "941 5.0000", "942 9.0000" }, prices);
        }

        [Fact]
        public void ItemPartyPostingAsyncOnTheDateOfTheSuppliersItemPriceUpdatesThatPrice()
        {
            Newtonsoft.Json.Linq.JObject receipt = SavedReceipt();
            receipt["UpdateItemParty"] = 1;
            TestDatabase.Execute("DELETE FROM MITEMPARTYDETAIL WHERE ITEMPARTYID IN (SELECT ITEMPARTYID FROM MITEMPARTY WHERE PARTYID = 911 AND ITEMID IN (941, 942))");
            TestDatabase.Execute("DELETE FROM MITEMPARTY WHERE PARTYID = 911 AND ITEMID IN (941, 942)");
            Program.Run("MMHeadLib", "ItemPartyPostingAsync", new[] { receipt.ToString() }, TestDatabase.Login());
            // This first posting is allowed the same 30 seconds to write both prices before the
            // rate is changed.
            for (int wait = 0; wait < 60 && TestDatabase.Rows("SELECT P.ITEMID FROM MITEMPARTY P JOIN MITEMPARTYDETAIL D ON D.ITEMPARTYID = P.ITEMPARTYID WHERE P.PARTYID = 911 AND P.ITEMID IN (941, 942)").Count < 2; wait++)
            {
                System.Threading.Thread.Sleep(500);
            }
            // Only the bolt line's foreign-currency rate changes, from 5 to 6.
            receipt["MMDetailArray"][0]["MMDetailRateFC"] = 6;

            Program.Run("MMHeadLib", "ItemPartyPostingAsync", new[] { receipt.ToString() }, TestDatabase.Login());

            List<string> prices = new List<string>();
            // Polling stops once the bolt price on the receipt date reads 6, or after 30 tries,
            // about 15 seconds.
            for (int wait = 0; wait < 30 && !prices.Contains("941 2026-05-04 6.0000"); wait++)
            {
                System.Threading.Thread.Sleep(500);
                prices = TestDatabase.Rows("SELECT P.ITEMID, TO_CHAR(D.EFFECTIVEFROM, 'YYYY-MM-DD'), D.RATE FROM MITEMPARTY P JOIN MITEMPARTYDETAIL D ON D.ITEMPARTYID = P.ITEMPARTYID WHERE P.PARTYID = 911 AND P.ITEMID IN (941, 942) ORDER BY P.ITEMID");
            }
            TestDatabase.Execute("DELETE FROM MITEMPARTYDETAIL WHERE ITEMPARTYID IN (SELECT ITEMPARTYID FROM MITEMPARTY WHERE PARTYID = 911 AND ITEMID IN (941, 942))");
            TestDatabase.Execute("DELETE FROM MITEMPARTY WHERE PARTYID = 911 AND ITEMID IN (941, 942)");
            // Still exactly one row per item is expected. The bolt's price on the same date is
            // changed to 6 and no second row is added; the nut keeps 9.
            Assert.Equal(new[] { "941 2026-05-04 6.0000", "942 2026-05-04 9.0000" }, prices);
        }

        /// <summary>
        /// DISC takes its rate through {DISC_Input} and deducts. CGST works on the value after
        /// DISC, through {DISC_Calc}, at the rate named CGST and read from the duty table input,
        /// and it adds.
        /// </summary>
        const string LineCharges = "[{\"MMChargesSlNo\":1,\"FormulaName\":\"DISC\",\"FormulaExpression\":\"Value*{DISC_Input}/100\",\"ChargeDetailOperationType\":1,\"GenChargeDetailInputId\":-1499999995},"
            + "{\"MMChargesSlNo\":2,\"FormulaName\":\"CGST\",\"FormulaExpression\":\"(Value-{DISC_Calc})*CGST/100\",\"ChargeDetailOperationType\":0,\"ChargeDetailInputName\":\"CGST\",\"InputDataFieldType\":\"DutyTable\",\"GenChargeDetailInputId\":5}]";

        [Fact]
        public void AsyncLineChargesTakeTheLinesDiscountAndTheGivenTaxRateAndWorkOutEachCharge()
        {
            // The third argument supplies the CGST rate 9 by name.
            List<TalraVia.DTO.MMHead.MMChargesDTO> charges = (List<TalraVia.DTO.MMHead.MMChargesDTO>)Program.Run("MMHeadLib", "DetailChargesPostingForAsynchMM",
                new[] { "{\"ItemId\":941,\"MMDetailItemBasicValue\":50,\"MMDetailDiscountPercentage\":10}", LineCharges, "{\"CGST\":9}", "session" }, TestDatabase.Login());

            // DISC takes the line's discount of 10: 50 * 10 / 100 = 5, deducted. CGST is (50 - 5)
            // * 9 / 100 = 4.05, added, and it reports 9 as its input.
            Assert.Equal(new[] { "DISC 10 5 0 5", "CGST 9 4.05 4.05 0" }, charges.Select(c => c.FormulaName + " " + c.MMChargesInputValue + " " + c.MMChargesCalculatedValue + " " + c.MMChargesAmountPlus + " " + c.MMChargesAmountMinus));
        }

        [Fact]
        public void AsyncLineChargesKeepAManuallyEnteredInputAndWorkTheChargeOutFromIt()
        {
            // The tax argument is "null". FRT's input of 2.5 is already on the charge.
            List<TalraVia.DTO.MMHead.MMChargesDTO> charges = (List<TalraVia.DTO.MMHead.MMChargesDTO>)Program.Run("MMHeadLib", "DetailChargesPostingForAsynchMM",
                new[] { "{\"ItemId\":941,\"MMDetailGoodQuantity\":4,\"MMDetailItemBasicValue\":50}", "[{\"MMChargesSlNo\":1,\"FormulaName\":\"FRT\",\"FormulaExpression\":\"Quantity*{FRT_Input}\",\"ChargeDetailOperationType\":0,\"MMChargesInputValue\":2.5}]", "null", "session" }, TestDatabase.Login());

            // The entered 2.5 is kept and multiplied by the good quantity 4: 4 * 2.5 = 10, added.
            Assert.Equal(new[] { "FRT 2.5 10 10 0" }, charges.Select(c => c.FormulaName + " " + c.MMChargesInputValue + " " + c.MMChargesCalculatedValue + " " + c.MMChargesAmountPlus + " " + c.MMChargesAmountMinus));
        }

        [Fact]
        public void CostingLineChargesTakeTheLinesDiscountAndWorkOutTheTaxFromTheDutyTableRate()
        {
            List<TalraVia.DTO.MMHead.MMChargesDTO> charges = (List<TalraVia.DTO.MMHead.MMChargesDTO>)Program.Run("MMHeadLib", "DetailChargesPostingForCosting",
                new[] { "{\"ItemId\":941,\"MMDetailItemBasicValue\":50,\"MMDetailDiscountPercentage\":10}", LineCharges, "{\"CGST\":9}", "session" }, TestDatabase.Login());

            // This gives the same amounts as the async method. Here, though, CGST's input value is
            // reported as 0 while its calculated 4.05 still uses the rate of 9.
            Assert.Equal(new[] { "DISC 10 5 0 5", "CGST 0 4.05 4.05 0" }, charges.Select(c => c.FormulaName + " " + c.MMChargesInputValue + " " + c.MMChargesCalculatedValue + " " + c.MMChargesAmountPlus + " " + c.MMChargesAmountMinus));
        }

        [Fact]
        public void MrpScheduleFormingGivesAScheduleForEachActionOfTheItemItsLeadTimeBeforeDueButNotBeforeTheDocument()
        {
            Newtonsoft.Json.Linq.JObject receipt = SavedReceipt();
            TestDatabase.Execute("DELETE FROM MITEMOU WHERE ITEMOUID = 90941");
            // Item 941 gets a lead time of 3.
            TestDatabase.Execute("INSERT INTO MITEMOU (ITEMOUID, ITEMID, OUID, LEADTIME) VALUES (90941, 941, 1, 3)");
            string actions = "[{\"PlanItemId\":941,\"MRPActionPlannedDueDate\":\"2026-05-20T00:00:00\",\"MRPActionImplementedQuantity\":7},{\"PlanItemId\":942,\"MRPActionPlannedDueDate\":\"2026-05-21T00:00:00\",\"MRPActionImplementedQuantity\":4},"
                + "{\"PlanItemId\":941,\"MRPActionPlannedDueDate\":\"2026-05-05T00:00:00\",\"MRPActionImplementedQuantity\":2}]";

            // The second argument, 941, picks the actions for that item. The action for item 942
            // is left out.
            List<TalraVia.DTO.MMHead.MMScheduleDTO> schedules = (List<TalraVia.DTO.MMHead.MMScheduleDTO>)Program.Run("MMHeadLib", "FormingScheduleArrayInCaseOfMrp", new[] { receipt.ToString(), "941", actions, "0", "session" }, TestDatabase.Login());

            TestDatabase.Execute("DELETE FROM MITEMOU WHERE ITEMOUID = 90941");
            // The first 941 action's due date less 3 days gives its schedule date. For the second
            // action, due date less 3 days falls before the document's date, so its schedule takes
            // the document date instead. Schedules are numbered 1 and 2 in action order.
            Assert.Equal(new[] { "1 2026-05-17 7 911", "2 2026-05-04 2 911" }, schedules.Select(c => c.MMScheduleSlNo + " " + c.MMScheduleScheduleDate.ToString("yyyy-MM-dd") + " " + c.MMScheduleScheduleQuantity + " " + c.PartyId));
        }

        [Fact]
        public void FormMMHeadFormsADocumentOfTheReleaseTypeWithALineForTheMrpActionsItem()
        {
            MMHeadTestData.SetUp();
            TestDatabase.Execute("DELETE FROM TMRPACTION WHERE MRPACTIONID = 90951");
            TestDatabase.Execute("DELETE FROM TMRPRUN WHERE MRPRUNID = 90952");
            TestDatabase.Execute("DELETE FROM MMRP WHERE MRPID = 90953");
            TestDatabase.Execute("INSERT INTO MMRP (MRPID, MRPCODE, MRPNAME) VALUES (90953, 'MRP9', 'Spares plan')");
            TestDatabase.Execute("INSERT INTO TMRPRUN (MRPRUNID, MRPID, MRPDATE, TYPE) VALUES (90952, 90953, '2026-12-13', 1)");
            TestDatabase.Execute("INSERT INTO TMRPACTION (MRPACTIONID, MRPRUNID, SLNO, PLANITEMID, PLANSKUID, PLANNEDQUANTITY) VALUES (90951, 90952, 1, 941, -1, 7)");
            // The supplier's control account is set to 951. The assertion on the line's account
            // depends on it.
            TestDatabase.Execute("UPDATE MPARTYBRANCH SET CURRENCYID = -1 WHERE PARTYBRANCHID = 912");
            TestDatabase.Execute("UPDATE MPARTY SET CONTROLACCOUNTID = 951 WHERE PARTYID = 911");
            string actions = "[{\"MRPActionId\":90951,\"ReleaseBizTransactionTypeId\":901,\"PartyId\":911,\"PartyBranchId\":912,\"PlanItemId\":941,\"PlanSKUId\":-1,\"MRPActionPlannedStartDate\":\"2027-01-10T00:00:00\","
                + "\"MRPActionPlannedDueDate\":\"2027-01-20T00:00:00\",\"MRPActionImplementedQuantity\":7,\"AllocationId\":-1}]";

            // The first argument is the list of MRP actions. Each action names its release type,
            // party, branch, item and quantity.
            TalraVia.DTO.MMHead.MMHeadDTO formed = (TalraVia.DTO.MMHead.MMHeadDTO)Program.Run("MMHeadLib", "FormMMHead", new[] { actions, "session" }, TestDatabase.Login());

            TestDatabase.Execute("DELETE FROM TMRPACTION WHERE MRPACTIONID = 90951");
            TestDatabase.Execute("DELETE FROM TMRPRUN WHERE MRPRUNID = 90952");
            TestDatabase.Execute("DELETE FROM MMRP WHERE MRPID = 90953");
            // The control account is reset to NULL so later tests do not see 951.
            TestDatabase.Execute("UPDATE MPARTY SET CONTROLACCOUNTID = NULL WHERE PARTYID = 911");
            // The head is formed but not saved (id 0). It takes type 901 from the action, the
            // MRP's name reached through run 90952 as its reference number, and the action's
            // party, branch and quantity 7.
            Assert.Equal("0 901 Spares plan 911 912 7", formed.MMHeadId + " " + formed.BizTransactionTypeId + " " + formed.MMHeadReferenceNumber + " " + formed.PartyId + " " + formed.PartyBranchId + " " + formed.MMHeadTotalQuantity);
            // The line takes item 941 and quantity 7, and account 951, the party's control
            // account.
            Assert.Equal(new[] { "941 7 951" }, formed.MMDetailArray.Select(d => d.ItemId + " " + d.MMDetailTransactionQuantity + " " + d.AccountId));
        }

        [Fact]
        public void GenerateMMHeadDTOSavesADocumentOfTheTypeForEachDepartmentWithTheGivenLines()
        {
            MMHeadTestData.SetUp();
            TestDatabase.Execute("UPDATE MPARTYBRANCH SET CURRENCYID = -1 WHERE PARTYBRANCHID = 912");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"BizTransactionTypeId\",\"FieldValue\":\"901\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"BillingDate\",\"FieldValue\":\"2026-05-09\",\"OperationType\":\"EqualTo\"},"
                + "{\"FieldName\":\"InchargeId\",\"FieldValue\":\"921\",\"OperationType\":\"EqualTo\"}]}]}";
            // One line, department -1, so the department grouping named in the third argument
            // gives a single document.
            string lines = "[{\"PartyId\":911,\"PartyBranchId\":912,\"DutyTransactionTypeId\":-1,\"AccountId\":951,\"ItemId\":941,\"SKUId\":-1,\"ItemCode\":\"BOLT\",\"ItemName\":\"Bolt\",\"StockUOMId\":961,\"Rate\":5,\"CurrencyId\":-1,\"Quantity\":3,\"SlNo\":1,"
                + "\"DepartmentId\":-1,\"SoDocumentId\":-1,\"PartyReferenceNo\":\"PR-9\",\"DocumentDetailIds\":\"\"}]";

            object generated = Program.Run("MMHeadLib", "GenerateMMHeadDTO", new[] { criteria, lines, "\"DEPARTMENT\"" }, TestDatabase.Login());

            // All documents of type 901 are read, so the expected single row also shows no other
            // document of that type exists at this point.
            List<string> rows = TestDatabase.Rows("SELECT H.DOCUMENTNUMBER, H.PARTYID, H.PARTYREFERENCENUMBER, H.INCHARGEID, TO_CHAR(H.DOCUMENTDATE, 'YYYY-MM-DD'), D.ITEMID, D.TRANSACTIONQUANTITY, D.RATE FROM TMMHEAD H JOIN TMMDETAIL D ON D.DOCUMENTID = H.DOCUMENTID WHERE H.BIZTRANSACTIONTYPEID = 901");
            TestDatabase.Execute("DELETE FROM TSTOCKLEDGER WHERE ITEMID IN (941, 942)");
            Assert.Equal(true, generated);
            // The saved document takes its type, date and in-charge 921 from the criteria. It
            // takes party 911, reference PR-9, item 941, quantity 3 and rate 5 from the line.
            Assert.Equal(new[] { "GRN/00001 911 PR-9 921 2026-05-09 941 3 5" }, rows);
        }

        [Fact]
        public void BdcChargeFormingTakesTheTaxRateOfTheOldDocumentsLineChargeAndWorksOutTheNewLinesCharge()
        {
            MMHeadTestData.SetUp();
            MMHeadTestData.TwoDocuments();
            TestDatabase.Execute("UPDATE MPARTYBRANCH SET CURRENCYID = -1 WHERE PARTYBRANCHID = 912");
            TestDatabase.Execute("DELETE FROM MCHARGE WHERE CHARGEID = 9088");
            TestDatabase.Execute("DELETE FROM MFORMULA WHERE FORMULAID = 9087");
            TestDatabase.Execute("INSERT INTO MFORMULA (FORMULAID, FORMULACODE, FORMULANAME, EXPRESSION) VALUES (9087, 'CGSTO', 'CGST output', 'Value*9/100')");
            TestDatabase.Execute("INSERT INTO MCHARGE (CHARGEID, CHARGECODE, CHARGENAME) VALUES (9088, 'GST', 'GST')");
            TestDatabase.Execute("INSERT INTO TMMCHARGES (DOCUMENTCHARGESID, DOCUMENTID, DOCUMENTDETAILID, SLNO, FORMULAID, CHARGEDETAILID, INPUTVALUE, CALCULATEDVALUE, AMOUNTPLUS) VALUES (9089, 801, 811, 1, 9087, -1, 9, 4.5, 4.5)");
            Newtonsoft.Json.Linq.JObject document = Newtonsoft.Json.Linq.JObject.Parse(MMHeadTestData.ReceiptJson);
            // Only the new document's bolt line gets a CGSTI charge, whose rate comes from its
            // input placeholder.
            document["MMDetailArray"][0]["MMChargesArray"] = Newtonsoft.Json.Linq.JArray.Parse("[{\"MMChargesSlNo\":1,\"FormulaCode\":\"CGSTI\",\"FormulaName\":\"CGSTI\",\"FormulaExpression\":\"Value*{CGSTI_Input}/100\",\"ChargeDetailOperationType\":0,\"MMChargesCurrencyConversion\":1}]");

            // The arguments after the document are old document 801, item 941, -1, charge 9088 and
            // the old detail ids as a JSON string.
            TalraVia.DTO.MMHead.MMHeadDTO formed = (TalraVia.DTO.MMHead.MMHeadDTO)Program.Run("MMHeadLib", "FormingMMHeaderAndDetailChargeforBDC", new[] { document.ToString(), "801", "941", "-1", "9088", "\"811\"", "session" }, TestDatabase.Login());

            // CGSTI takes the old charge's input 9 and works out 50 * 9 / 100 = 4.5 on the bolt
            // line. The nut line has no charge and stays at 0.
            Assert.Equal(new[] { "941 4.5 CGSTI 9 4.5", "942 0" }, formed.MMDetailArray.Select(d => d.ItemId + " " + d.MMDetailItemPlus + string.Concat(d.MMChargesArray.Select(c => " " + c.FormulaCode + " " + c.MMChargesInputValue + " " + c.MMChargesAmountPlus))));
        }

        /// <summary>
        /// Documents 801 and 802 (TwoDocuments); advance 802 posted as voucher 9094 (bank 952
        /// debit 40, supplier account 951 credit 40) when Posted.
        /// </summary>
        static void AdvanceDocument(bool Posted)
        {
            // This reseeds documents 801 and 802 each time. It then clears voucher 9094, details
            // first, before optionally posting it again.
            MMHeadTestData.SetUp();
            MMHeadTestData.TwoDocuments();
            TestDatabase.Execute("DELETE FROM TVOUCHERDETAIL WHERE VOUCHERID = 9094");
            TestDatabase.Execute("DELETE FROM TVOUCHER WHERE VOUCHERID = 9094");
            TestDatabase.Execute("INSERT INTO MACCOUNT (ACCOUNTID, ACCOUNTCODE, ACCOUNTNAME) VALUES (952, 'BANK', 'Bank') ON CONFLICT DO NOTHING");
            if (Posted)
            {
                TestDatabase.Execute("INSERT INTO TVOUCHER (VOUCHERID, VOUCHERNUMBER, VOUCHERDATE, OUID, PERIODID, BIZTRANSACTIONTYPEID, VOUCHERAMOUNT) VALUES (9094, 'ADV/1', '2026-05-01', 1, 1, 901, 40)");
                TestDatabase.Execute("INSERT INTO TVOUCHERDETAIL (VOUCHERDETAILID, VOUCHERID, SLNO, VOUCHERACCOUNTID, DETAILTYPE, VOUCHERAMOUNT, VOUCHERAMOUNTFC) VALUES (9095, 9094, 1, 952, 0, 40, 40), (9096, 9094, 2, 951, 1, 40, 40)");
                // Linking document 802 to voucher 9094 is what makes the advance count as posted.
                TestDatabase.Execute("UPDATE TMMHEAD SET VOUCHERID = 9094 WHERE DOCUMENTID = 802");
            }
        }

        /// <summary>
        /// GSTDocumentIds names document 802 as the advance. The voucher line's account 951 is the
        /// account matched against the advance voucher.
        /// </summary>
        const string InvoiceAgainstAdvance = "{\"OUId\":1,\"MMHeadPeriodId\":1,\"MMHeadId\":801,\"MMHeadDate\":\"2026-05-04T00:00:00\",\"MMHeadReferenceNumber\":\"INV-11\",\"InchargeId\":921,\"GSTDocumentIds\":\"802\",\"IsAccountPosting\":0,"
            + "\"VoucherDTO\":{\"VoucherDetailArray\":[{\"VoucherAccountId\":951,\"VoucherDetailVoucherLineNarration\":\"Advance adjusted\"}]}}";

        [Fact]
        public void GstAdvancePaymentIsAPaymentOfTheAdvanceVouchersAmountOnTheAccountTheDocumentsVoucherShares()
        {
            AdvanceDocument(true);

            // The second argument, 909, becomes the payment's type.
            Evrenia.AccountsDAL.DTO.Payment.PaymentDTO payment = (Evrenia.AccountsDAL.DTO.Payment.PaymentDTO)Program.Run("MMHeadLib", "FormingGSTAdvancePayment", new[] { InvoiceAgainstAdvance, "909", "session" }, TestDatabase.Login());

            TestDatabase.Execute("DELETE FROM TVOUCHERDETAIL WHERE VOUCHERID = 9094");
            // The head's voucher link is reset between deleting the details and deleting the
            // voucher, so no head still points at a deleted voucher.
            TestDatabase.Execute("UPDATE TMMHEAD SET VOUCHERID = -1 WHERE DOCUMENTID = 802");
            TestDatabase.Execute("DELETE FROM TVOUCHER WHERE VOUCHERID = 9094");
            // The payment takes its OU and reference number from the document, and takes the
            // document's in-charge 921 as the preparer.
            Assert.Equal("909 1 INV-11 921", payment.BizTransactionTypeId + " " + payment.OUId + " " + payment.PaymentReferenceNumber + " " + payment.PreparedById);
            // One payment line is expected on shared account 951. It carries the advance voucher's
            // 40 and the voucher line's narration, with document 801 as the object.
            Assert.Equal(new[] { "951 40 Advance adjusted 801" }, payment.PaymentDetailArray.Select(p => p.PayToAccountId + " " + p.PaymentDetailAmountRequired + " " + p.PaymentDetailRemarks + " " + p.PaymentDetailObjectId));
        }

        [Fact]
        public void GstAdvancePaymentRefusesAnAdvanceWithoutAVoucher()
        {
            // Document 802 is left without a voucher here.
            AdvanceDocument(false);

            System.Exception error = Assert.ThrowsAny<System.Exception>(() => Program.Run("MMHeadLib", "FormingGSTAdvancePayment", new[] { InvoiceAgainstAdvance, "909", "session" }, TestDatabase.Login()));

            // The message is searched on the inner exception when there is one, else on the
            // exception itself.
            Assert.Contains("Make Sure Voucher is posted for Advance", (error.InnerException ?? error).Message);
        }
    }
}
