using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.MMHead;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class MMHeadTunedBLLTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so these two calls run before every test and
        /// each test starts from the rows they write.
        /// </summary>
        public MMHeadTunedBLLTests()
        {
            MMHeadTestData.SetUp();
            MMHeadTestData.TwoDocuments();
        }

        [Fact]
        public void ContractPicklistGivesTheLinesOfTheItemWithTheirPartyAndRevision()
        {
            // Criteria follow the SectionCriteriaList and AttributesCriteriaList shape of field,
            // value and EqualTo; the leading "0" and "10" are passed unchanged in every list call
            // of this class.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ItemId\",\"FieldValue\":\"942\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("MMHeadTunedBLL", "ContractPicklist", new[] { "0", "10", criteria }, TestDatabase.Login());

            List<ContractPicklistDTO> rows = JsonConvert.DeserializeObject<List<ContractPicklistDTO>>(json);
            Assert.Equal(new[] { "SUP1 SUP1-HO GRN/00011 812 1", "SUP1 SUP1-HO ISS/00001 821 1" }, rows.Select(r => r.PartyCode + " " + r.PartyBranchCode + " " + r.DocumentNumber + " " + r.DocumentDetailId + " " + r.RevisionNo));
        }

        [Fact]
        public void ContractPicklistFiltersOnThePartyBranch()
        {
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"PartyBranchId\",\"FieldValue\":\"912\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"ItemId\",\"FieldValue\":\"942\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("MMHeadTunedBLL", "ContractPicklist", new[] { "0", "10", criteria }, TestDatabase.Login());

            // Both lines remain, since both documents are at branch 912.
            Assert.Equal(2, JsonConvert.DeserializeObject<List<ContractPicklistDTO>>(json).Count);
        }

        /// <summary>
        /// Order 801 with its bolt line (a lens-category item, -1499999987) worth 1000, and an
        /// advance document 803 against it of the given amount.
        /// </summary>
        static void LensOrderWithAdvance(int Advance)
        {
            // Forty per cent of the line value 1000 is 400, the threshold the two advance tests
            // fall on and below; each caller resets the item's category to -1 after the run.
            TestDatabase.Execute("UPDATE MITEM SET CATEGORYID = -1499999987 WHERE ITEMID = 941");
            TestDatabase.Execute("UPDATE TMMDETAIL SET ITEMNETVALUEFC = 1000 WHERE DOCUMENTDETAILID = 811");
            // The advance amount is bound as parameter $1, and ADVANCEDOCUMENTID ties document 803
            // back to order 801.
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, BIZTRANSACTIONTYPEID, OUID, PERIODID, DOCUMENTNUMBER, DOCUMENTDATE, PARTYID, PARTYBRANCHID, STOREID, CREATEDBYID, ADVANCEDOCUMENTID, ADVANCEAMOUNT) VALUES (803, 902, 1, 1, 'ADV/00001', '2026-05-05', 911, 912, 931, 1, 801, $1)", Advance);
        }

        [Fact]
        public void SOAdvanceCheckingPassesAnOrderWhoseAdvanceIsFortyPercentOfItsLensValue()
        {
            LensOrderWithAdvance(400);

            object result = Program.Run("MMHeadTunedBLL", "SOAdvanceChecking", new[] { "801" }, TestDatabase.Login());
            // The category is reset before the assert, so a failing assert does not leave item 941
            // in the lens category for later tests.
            TestDatabase.Execute("UPDATE MITEM SET CATEGORYID = -1 WHERE ITEMID = 941");

            // An advance of 400 is exactly 40 % of 1000, so the check passes at the boundary and
            // returns true.
            Assert.Equal(true, result);
        }

        [Fact]
        public void SOAdvanceCheckingRefusesAnAdvanceBelowFortyPercentOfTheLensValue()
        {
            // 300 falls 100 short of the 400 the check requires.
            LensOrderWithAdvance(300);

            System.Exception error = Assert.ThrowsAny<System.Exception>(() => Program.Run("MMHeadTunedBLL", "SOAdvanceChecking", new[] { "801" }, TestDatabase.Login()));
            TestDatabase.Execute("UPDATE MITEM SET CATEGORYID = -1 WHERE ITEMID = 941");

            // The message states the required 400, which is 40 % of the lens value 1000.
            Assert.Contains("Current 40% of your Lens Item Value is 400", (error.InnerException ?? error).Message);
        }

        [Fact]
        public void SOAdvanceCheckingRefusesAnOrderWithoutALensItem()
        {
            // Document 802 is used as seeded and has no item in the lens category.
            System.Exception error = Assert.ThrowsAny<System.Exception>(() => Program.Run("MMHeadTunedBLL", "SOAdvanceChecking", new[] { "802" }, TestDatabase.Login()));

            Assert.Contains("There is no Lens Category Item in selected SO.", (error.InnerException ?? error).Message);
        }

        [Fact]
        public void PaymentTermsAreTheNamesOfTheTermsOfTheNamedDocuments()
        {
            TestDatabase.Execute("DELETE FROM MPAYMENTTERM WHERE PAYMENTTERMID IN (971, 972)");
            TestDatabase.Execute("INSERT INTO MPAYMENTTERM (PAYMENTTERMID, PAYMENTTERMCODE, PAYMENTTERMNAME) VALUES (971, 'N30', 'Net 30 days'), (972, 'ADV', 'Advance')");
            // Each document gets its own term, so a result holding 802's term would show the
            // lookup ignoring the id it was given.
            TestDatabase.Execute("UPDATE TMMHEAD SET PAYMENTTERMSID = 971 WHERE DOCUMENTID = 801");
            TestDatabase.Execute("UPDATE TMMHEAD SET PAYMENTTERMSID = 972 WHERE DOCUMENTID = 802");

            string json = (string)Program.Run("MMHeadTunedBLL", "GetPaymentTermsByMMheadId", new[] { "{\"DocumentIds\":\"801\"}" }, TestDatabase.Login());

            List<TalraVia.DTO.PaymentTerm.PaymentTermLiteDTO> rows = JsonConvert.DeserializeObject<List<TalraVia.DTO.PaymentTerm.PaymentTermLiteDTO>>(json);
            // Only 801's term, Net 30 days, is expected; Advance, the term of 802, must not
            // appear.
            Assert.Equal(new[] { "801 Net 30 days" }, rows.Select(r => r.DocumentId + " " + r.PaymentTermName));
        }

        /// <summary>
        /// Call (lead) 9881 of supplier 911 at its branch 9896 (address in Bengaluru, currency 9891),
        /// on item 941 (object type item), allotted to employee 9897 who reports to 921. Mapped is
        /// whether the party is mapped to the OU of the login.
        /// </summary>
        static void CallOnItem(bool Mapped)
        {
            // Clearing the call, the party's OU mapping, the branch, the address and the employee
            // first lets either call test run after the other.
            TestDatabase.Execute("DELETE FROM TCALL WHERE CALLID = 9881");
            TestDatabase.Execute("DELETE FROM MPARTYACCOUNTOU WHERE PARTYID = 911");
            TestDatabase.Execute("DELETE FROM MPARTYBRANCH WHERE PARTYBRANCHID = 9896");
            TestDatabase.Execute("DELETE FROM MADDRESS WHERE ADDRESSID = 9895");
            TestDatabase.Execute("DELETE FROM MEMPLOYEE WHERE EMPLOYEEID = 9897");
            // ON CONFLICT DO NOTHING keeps the currency, city, region and country from an earlier
            // run, so these masters are added once and never deleted.
            TestDatabase.Execute("INSERT INTO MCURRENCY (CURRENCYID, CURRENCYCODE, CURRENCYDECIMAL) VALUES (9891, 'RS', 2) ON CONFLICT DO NOTHING");
            TestDatabase.Execute("INSERT INTO MCITY (CITYID, CITYCODE, CITYNAME) VALUES (9892, 'BLR', 'Bengaluru') ON CONFLICT DO NOTHING");
            TestDatabase.Execute("INSERT INTO MREGION (REGIONID, REGIONCODE, REGIONNAME) VALUES (9893, 'KA', 'Karnataka') ON CONFLICT DO NOTHING");
            TestDatabase.Execute("INSERT INTO MCOUNTRY (COUNTRYID, COUNTRYCODE, COUNTRYNAME) VALUES (9894, 'XL', 'Xland') ON CONFLICT DO NOTHING");
            TestDatabase.Execute("INSERT INTO MADDRESS (ADDRESSID, ADDRESSLINE1, ZIPCODE, CITYID, STANDARDREGIONID, COUNTRYID) VALUES (9895, 'MG Road', '560001', 9892, 9893, 9894)");
            TestDatabase.Execute("INSERT INTO MPARTYBRANCH (PARTYBRANCHID, PARTYBRANCHCODE, PARTYBRANCHNAME, PARTYID, DEFAULTADDRESSID, CURRENCYID) VALUES (9896, 'SUP1-BLR', 'Bengaluru office', 911, 9895, 9891)");
            TestDatabase.Execute("INSERT INTO MEMPLOYEE (EMPLOYEEID, EMPLOYEECODE, EMPLOYEENAME, REPORTINGTOEMPLOYEEID) VALUES (9897, 'E2', 'Engineer', 921)");
            // Stock unit 961 is the unit the loaded line is expected to carry as its transaction
            // unit, NOS.
            TestDatabase.Execute("UPDATE MITEM SET STOCKUOMID = 961, DEFAULTSKUID = -1 WHERE ITEMID = 941");
            TestDatabase.Execute("INSERT INTO TCALL (CALLID, CALLNUMBER, CALLDATE, REFERENCEDATE, CALLONOBJECTID, CALLONOBJECTTYPEID, BIZTRANSACTIONTYPEID, OUID, PARTYID, PARTYBRANCHID, ALLOTEDTOEMPLOYEEID, ALLOCATIONID) VALUES "
                + "(9881, 'CALL/00001', '2026-05-07', '2026-05-06', 941, -1399998987, -1, 1, 911, 9896, 9897, -1)");
            // Without this MPARTYACCOUNTOU row the party has no mapping to OU 1, which is what the
            // refusal test depends on.
            if (Mapped)
            {
                TestDatabase.Execute("INSERT INTO MPARTYACCOUNTOU (PARTYID, OUID) VALUES (911, 1)");
            }
        }

        [Fact]
        public void CallForMMLoadFormsAnIssueOfTheCallsItemToItsPartyBranch()
        {
            CallOnItem(true);

            string json = (string)Program.Run("MMHeadTunedBLL", "GetCallForMMLoad", new[] { "0", "9881" }, TestDatabase.Login());

            MMHeadDTO head = JsonConvert.DeserializeObject<MMHeadDTO>(json);
            // The call number becomes the reference number, and the address fields come from
            // branch 9896's default address 9895. The currency code is the branch currency RS. The
            // incharge is 921, the employee 9897 reports to, not 9897 itself. The total quantity
            // is 1.
            Assert.Equal("CALL/00001 911 9896 9895 MG Road Bengaluru Karnataka Xland RS 921 1", head.MMHeadReferenceNumber + " " + head.PartyId + " " + head.PartyBranchId + " " + head.BillToAddressId + " " + head.BillToAddressLine1 + " " + head.BillToAddressCityName + " " + head.BillToAddressStandardRegionName + " " + head.BillToAddressCountryName + " " + head.CurrencyCode + " " + head.InchargeId + " " + head.MMHeadTotalQuantity);
            // One line of the call's item 941 in its stock unit 961 (NOS) with a good quantity of
            // 1.
            Assert.Equal(new[] { "941 BOLT 961 NOS 1" }, head.MMDetailArray.Select(d => d.ItemId + " " + d.ItemCode + " " + d.TransactionUOMId + " " + d.TransactionUOMCode + " " + d.MMDetailGoodQuantity));
        }

        [Fact]
        public void CallForMMLoadRefusesACallWhosePartyIsNotMappedToTheUnit()
        {
            CallOnItem(false);

            System.Exception error = Assert.ThrowsAny<System.Exception>(() => Program.Run("MMHeadTunedBLL", "GetCallForMMLoad", new[] { "0", "9881" }, TestDatabase.Login()));

            // The message names the party of 911 as seeded.
            Assert.Contains("Supplier One is not mapped to this Org.Unit", (error.InnerException ?? error).Message);
        }

        [Fact]
        public void ItemReasonsOfAnNcrAreThoseOfTheDocumentItNames()
        {
            TestDatabase.Execute("DELETE FROM TITEMREASON WHERE ITEMREASONID IN (9931, 9932)");
            TestDatabase.Execute("DELETE FROM TNCR WHERE NCRID = 9901");
            TestDatabase.Execute("INSERT INTO MREASON (REASONID, REASONCODE, REASONNAME) VALUES (9921, 'DMG', 'Damaged') ON CONFLICT DO NOTHING");
            // The NCR names document number GRN/00011 and carries the same object type as the
            // headers of both item reasons.
            TestDatabase.Execute("INSERT INTO TNCR (NCRID, OBJECTTYPEID, DOCUMENTNUMBER, DOCUMENTDATE) VALUES (9901, -1899997952, 'GRN/00011', '2026-05-04')");
            // The two reasons sit on different documents, 801 and 802; only the one on 801, the
            // document GRN/00011 stands for, is expected back.
            TestDatabase.Execute("INSERT INTO TITEMREASON (ITEMREASONID, OBJECTHEADERTYPEID, OBJECTHEADERID, OBJECTTYPEID, OBJECTID, BIZTRANSACTIONTYPEID, ITEMID, SKUID, SLNO, REASONID, REJECTEDQUANTITY, LOTID) VALUES "
                + "(9931, -1899997952, 801, -1899997854, 811, 901, 941, -1, 1, 9921, 2, -1), (9932, -1899997952, 802, -1899997854, 821, 902, 942, -1, 1, 9921, 1, -1)");

            // The NCR's object type and id are the arguments; its rows are deleted straight after
            // the call, so the assert leaves none of them behind.
            string json = (string)Program.Run("MMHeadTunedBLL", "GetListItemReasonDTO", new[] { "-1899997952", "9901" }, TestDatabase.Login());
            TestDatabase.Execute("DELETE FROM TITEMREASON WHERE ITEMREASONID IN (9931, 9932)");
            TestDatabase.Execute("DELETE FROM TNCR WHERE NCRID = 9901");

            List<TalraVia.DTO.ItemReason.ItemReasonDTO> rows = JsonConvert.DeserializeObject<List<TalraVia.DTO.ItemReason.ItemReasonDTO>>(json);
            Assert.Equal(new[] { "801 811 BOLT DMG Damaged 2" }, rows.Select(r => r.ItemReasonObjectHeaderId + " " + r.ItemReasonObjectId + " " + r.ItemCode + " " + r.ReasonCode + " " + r.ReasonName + " " + r.ItemReasonRejectedQuantity));
        }

        [Fact]
        public void CommentsOfADocumentAndItsLinesAreCopiedToTheDocumentOfTheNumber()
        {
            TestDatabase.Execute("DELETE FROM TCOMMENT WHERE OBJECTID IN (801, 802, 811)");
            TestDatabase.Execute("INSERT INTO TCOMMENT (COMMENTID, USERID, TIMESTAMP, OBJECTTYPEID, OBJECTID, COMMENTTEXT, OUID) VALUES "
                + "(9941, 1, '2026-05-04', -1899997952, 801, 'Check the bolts', 1), (9942, 1, '2026-05-04', -1899997854, 811, 'Two rusty', 1)");

            // The last argument is a JSON string holding the target number ISS/00001, which
            // together with type 902 picks document 802 as the target.
            Program.Run("MMHeadTunedBLL", "AttachmentAndCommentTransferFromMM", new[] { "0", "801", "902", "\"ISS/00001\"" }, TestDatabase.Login());

            List<string> copied = TestDatabase.Rows("SELECT OBJECTTYPEID, COMMENTTEXT, CREATEDBYID FROM TCOMMENT WHERE OBJECTID = 802 ORDER BY COMMENTTEXT");
            TestDatabase.Execute("DELETE FROM TCOMMENT WHERE OBJECTID IN (801, 802, 811)");
            // Both copies, the head's and the line's, land on 802 under the head object type, each
            // with creator 1.
            Assert.Equal(new[] { "-1899997952 Check the bolts 1", "-1899997952 Two rusty 1" }, copied);
        }

        [Fact]
        public void CommentsCopiedTwiceTakeNumbersOfTheirOwn()
        {
            TestDatabase.Execute("DELETE FROM TCOMMENT WHERE OBJECTID IN (801, 802)");
            TestDatabase.Execute("INSERT INTO TCOMMENT (COMMENTID, USERID, TIMESTAMP, OBJECTTYPEID, OBJECTID, COMMENTTEXT, OUID) VALUES "
                + "(9945, 1, '2026-05-04', -1899997952, 801, 'One', 1), (9946, 1, '2026-05-04', -1899997952, 801, 'Two', 1), (9947, 1, '2026-05-04', -1899997952, 801, 'Three', 1), (9948, 1, '2026-05-04', -1899997952, 801, 'Four', 1), (9949, 1, '2026-05-04', -1899997952, 801, 'Five', 1)");

            Program.Run("MMHeadTunedBLL", "AttachmentAndCommentTransferFromMM", new[] { "0", "801", "902", "\"ISS/00001\"" }, TestDatabase.Login());
            // A second identical run copies all five comments again, giving ten; each copy takes a
            // new comment id, so the runs do not collide.
            Program.Run("MMHeadTunedBLL", "AttachmentAndCommentTransferFromMM", new[] { "0", "801", "902", "\"ISS/00001\"" }, TestDatabase.Login());

            List<string> copied = TestDatabase.Rows("SELECT COUNT(*) FROM TCOMMENT WHERE OBJECTID = 802");
            TestDatabase.Execute("DELETE FROM TCOMMENT WHERE OBJECTID IN (801, 802)");
            Assert.Equal(new[] { "10" }, copied);
        }

        [Fact]
        public void CommentTransferToADocumentNumberThatIsNotThereIsRefused()
        {
            // ISS/09999 matches no document, so the transfer throws before anything is copied.
            System.Exception error = Assert.ThrowsAny<System.Exception>(() => Program.Run("MMHeadTunedBLL", "AttachmentAndCommentTransferFromMM", new[] { "0", "801", "902", "\"ISS/09999\"" }, TestDatabase.Login()));

            Assert.Contains("There is no record found for ISS/09999", (error.InnerException ?? error).Message);
        }

        [Fact]
        public void CommentsOfACostingsLinesAreCopiedToTheDocumentMadeFromTheCosting()
        {
            TestDatabase.Execute("DELETE FROM TCOMMENT WHERE OBJECTID IN (801, 9981, 9982)");
            TestDatabase.Execute("DELETE FROM TCOSTINGDETAIL WHERE COSTINGDETAILID IN (9981, 9982)");
            // Marking 801 as made from costing 913401 makes it the document the costing's comments
            // go to.
            TestDatabase.Execute("UPDATE TMMHEAD SET OBJECTTYPEID = -1390135001, OBJECTID = 913401 WHERE DOCUMENTID = 801");
            TestDatabase.Execute("INSERT INTO TCOSTINGDETAIL (COSTINGDETAILID, COSTINGID) VALUES (9981, 913401), (9982, 913402)");
            TestDatabase.Execute("INSERT INTO TCOMMENT (COMMENTID, USERID, TIMESTAMP, OBJECTTYPEID, OBJECTID, COMMENTTEXT, OUID) VALUES "
                + "(9943, 1, '2026-05-04', -1390135001, 9981, 'Use grade A', 1), (9944, 1, '2026-05-04', -1390135001, 9982, 'Other costing', 1)");

            // The arguments are 1, the costing id and the costing object type; the copy lands on
            // the document whose OBJECTID is that costing.
            Program.Run("MMHeadTunedBLL", "AttachmentAndCommentTransferFromCosting", new[] { "1", "913401", "-1390135001" }, TestDatabase.Login());

            List<string> copied = TestDatabase.Rows("SELECT OBJECTTYPEID, COMMENTTEXT FROM TCOMMENT WHERE OBJECTID = 801");
            TestDatabase.Execute("DELETE FROM TCOMMENT WHERE OBJECTID IN (801, 9981, 9982)");
            TestDatabase.Execute("DELETE FROM TCOSTINGDETAIL WHERE COSTINGDETAILID IN (9981, 9982)");
            // Only the comment of 9981 arrives, now under the document object type.
            Assert.Equal(new[] { "-1899997952 Use grade A" }, copied);
        }

        [Fact]
        public void CommentTransferFromACostingNoDocumentWasMadeFromIsRefused()
        {
            // No document has OBJECTID 913409, so the call throws.
            System.Exception error = Assert.ThrowsAny<System.Exception>(() => Program.Run("MMHeadTunedBLL", "AttachmentAndCommentTransferFromCosting", new[] { "1", "913409", "-1390135001" }, TestDatabase.Login()));

            Assert.Contains("There is no record found for given costing in MM", (error.InnerException ?? error).Message);
        }

        [Fact]
        public void TransferAgainstWorkOrdersGivesEachMaterialStillToBeProducedWithItsStockAndWhatIsShort()
        {
            TestDatabase.Execute("DELETE FROM TSTOCKPOSITION WHERE ITEMID = 941 AND SKUID = 9441");
            TestDatabase.Execute("DELETE FROM TINDENTMATERIAL WHERE INDENTMATERIALID IN (7211, 7221)");
            TestDatabase.Execute("DELETE FROM TPOSTEDINDENTDETAIL WHERE INDENTDETAILID IN (721, 722)");
            TestDatabase.Execute("DELETE FROM TINDENTDETAIL WHERE INDENTDETAILID IN (721, 722)");
            TestDatabase.Execute("DELETE FROM TINDENT WHERE INDENTID = 9072");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 9441");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME, ITEMID) VALUES (9441, 'M8', 'M8 bolt', 941)");
            TestDatabase.Execute("INSERT INTO TINDENT (INDENTID, BIZTRANSACTIONTYPEID, OUID, PERIODID, INDENTDATE, INDENTNUMBER, STATUS) VALUES (9072, 902, 1, 1, '2026-05-06', 'WO/00072', 1)");
            TestDatabase.Execute("INSERT INTO TINDENTDETAIL (INDENTDETAILID, INDENTID, SLNO, ITEMID, SKUID, RELEASESTATUS) VALUES (721, 9072, 1, 942, -1, 1), (722, 9072, 2, 942, -1, 5)");
            TestDatabase.Execute("INSERT INTO TPOSTEDINDENTDETAIL (INDENTDETAILID, INDENTID, PLANNED, PRODUCED) VALUES (721, 9072, 10, 4), (722, 9072, 100, 0)");
            // Both lines need 2 of item 941, SKU 9441, per unit; 5 of it are in stock in store
            // 931.
            TestDatabase.Execute("INSERT INTO TINDENTMATERIAL (INDENTMATERIALID, INDENTDETAILID, SLNO, ITEMID, SKUID, MATERIALREQUIREDPER, TYPEOFDATA) VALUES (7211, 721, 1, 941, 9441, 2, 0), (7221, 722, 1, 941, 9441, 2, 0)");
            TestDatabase.Execute("INSERT INTO TSTOCKPOSITION (OUID, STOREID, ITEMID, SKUID, QUANTITY) VALUES (1, 931, 941, 9441, 5)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ItemId\",\"FieldValue\":\"941\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("MMHeadTunedBLL", "TransferMaterialAgainstWorkOrder", new[] { "0", "10", criteria }, TestDatabase.Login());

            TestDatabase.Execute("DELETE FROM TSTOCKPOSITION WHERE ITEMID = 941 AND SKUID = 9441");
            TestDatabase.Execute("DELETE FROM TINDENTMATERIAL WHERE INDENTMATERIALID IN (7211, 7221)");
            TestDatabase.Execute("DELETE FROM TPOSTEDINDENTDETAIL WHERE INDENTDETAILID IN (721, 722)");
            TestDatabase.Execute("DELETE FROM TINDENTDETAIL WHERE INDENTDETAILID IN (721, 722)");
            TestDatabase.Execute("DELETE FROM TINDENT WHERE INDENTID = 9072");
            List<TalraVia.DTO.Stock.TransferMaterialAgainstWorkOrderDTO> rows = JsonConvert.DeserializeObject<List<TalraVia.DTO.Stock.TransferMaterialAgainstWorkOrderDTO>>(json);
            Assert.Equal(new[] { "BOLT M8 12.0 5.0 7.0" }, rows.Select(r => r.ItemCode + " " + r.SkuCode + " " + r.RequiredQuantity + " " + r.StockQuantity + " " + r.BalanceQuantity));
        }

        /// <summary>
        /// Parents come before children: the department, work center, machine type, resource type,
        /// machine and process; the output item Bracket and a routing stage making it; and a BOM of
        /// type 2 using 2 of item 941 per bracket. Then come a work order for 5 brackets on that
        /// stage, machine 9505 booked for the month, and a business class and type 913 for the
        /// saved documents.
        /// </summary>
        static readonly string[] ConsumableBomRows =
        {
            "INSERT INTO MDEPARTMENT (DEPARTMENTID, DEPARTMENTCODE, DEPARTMENTNAME) VALUES (9501, 'PRS', 'Press shop')",
            "INSERT INTO MWORKCENTER (WORKCENTERID, WORKCENTERCODE, WORKCENTERNAME, DEPARTMENTID) VALUES (9502, 'WC-PRS', 'Press line', 9501)",
            "INSERT INTO MMACHINETYPE (MACHINETYPEID, MACHINETYPECODE, MACHINETYPENAME) VALUES (9503, 'PRESS', 'Press')",
            "INSERT INTO MRESOURCETYPE (RESOURCETYPEID, RESOURCETYPECODE, RESOURCETYPENAME, MACHINETYPEID) VALUES (9504, 'MC', 'Machine', 9503)",
            "INSERT INTO MMACHINE (MACHINEID, MACHINECODE, MACHINENAME, MACHINETYPEID, WORKCENTERID) VALUES (9505, 'P1', 'Press 1', 9503, 9502)",
            "INSERT INTO MPROCESS (PROCESSID, PROCESSCODE, PROCESSNAME) VALUES (9506, 'PRESS', 'Pressing')",
            "INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (9507, 'BRKT', 'Bracket')",
            "INSERT INTO MROUTINGVERSIONDETAIL (ROUTINGDETAILID, STAGE, PROCESSID, OUTPUTITEMID, OUTPUTSKUID, WORKCENTERID) VALUES (9508, 1, 9506, 9507, -1, 9502)",
            "INSERT INTO MBOM (BOMID, BOMCODE, BOMTYPE, PRODUCTIONITEMID, PRODUCTIONQTY, FROMDATE, TODATE) VALUES (9509, 'BRKT-C', 2, 9507, 1, '2026-01-01', '2026-12-31')",
            "INSERT INTO MBOMDETAIL (BOMLINEID, BOMID, SLNO, ITEMID, SKUID, BOMLEVEL, PRODUCTIONSTAGE, NETQUANTITY) VALUES (9510, 9509, 1, 941, -1, 0, 1, 2)",
            "INSERT INTO TINDENT (INDENTID, BIZTRANSACTIONTYPEID, OUID, PERIODID, INDENTDATE, INDENTNUMBER, STATUS) VALUES (9511, 902, 1, 1, '2026-05-01', 'WO/09511', 1)",
            "INSERT INTO TINDENTDETAIL (INDENTDETAILID, INDENTID, SLNO, ITEMID, SKUID, ROUTINGDETAILID, PLANNEDQUANTITY) VALUES (9512, 9511, 1, 9507, -1, 9508, 5)",
            "INSERT INTO TINDENTRESOURCE (INDENTRESOURCEID, INDENTDETAILID, SLNO, RESOURCETYPEID, MACHINEID, PLANSTARTDATE, PLANENDDATE) VALUES (9513, 9512, 1, 9504, 9505, '2026-05-01', '2026-05-31')",
            "INSERT INTO MBIZTRANSACTIONCLASS (BIZTRANSACTIONCLASSID, BIZTRANSACTIONCLASSCODE, BIZTRANSACTIONCLASSNAME, MODULEID, STOCKPOSTTYPE, WIPPOSTTYPE, ISWIPPOSTING, ISPARTYAPPLICABLE) VALUES (-1799999920, 'MI', 'Material indent', -1, 0, 2, 1, 1)",
            "INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID, STOREID, ISDELIVERYSCHEDULE, ISDELIVERYTRACKING, ISCOSTCENTER, ISFORMDETAILS, ISQUALITYDETAILS, ISALLOCATION) VALUES (913, 'MI', 'Material indent', -1799999920, 1, 1, 931, 1, 1, 1, 1, 1, 1)",
        };

        /// <summary>
        /// Children are removed before parents. The helper runs before the inserts to clear an
        /// earlier run and again after the job to clean up; it drops the type-913 documents with
        /// their ledger rows and lines, and clears VNO913 so numbering restarts.
        /// </summary>
        static void RemoveConsumableBomRows()
        {
            TestDatabase.Execute("DELETE FROM TSTOCKLEDGER WHERE OBJECTTYPEID = -1899997952 AND OBJECTID IN (SELECT DOCUMENTID FROM TMMHEAD WHERE BIZTRANSACTIONTYPEID = 913)");
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTID IN (SELECT DOCUMENTID FROM TMMHEAD WHERE BIZTRANSACTIONTYPEID = 913)");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE BIZTRANSACTIONTYPEID = 913");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 913");
            TestDatabase.Execute("DELETE FROM MAUTONUMBER WHERE KEYNAME = 'VNO913'");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONCLASS WHERE BIZTRANSACTIONCLASSID = -1799999920");
            TestDatabase.Execute("DELETE FROM TINDENTRESOURCE WHERE INDENTRESOURCEID = 9513");
            TestDatabase.Execute("DELETE FROM TINDENTDETAIL WHERE INDENTDETAILID = 9512");
            TestDatabase.Execute("DELETE FROM TINDENT WHERE INDENTID = 9511");
            TestDatabase.Execute("DELETE FROM MBOMDETAIL WHERE BOMLINEID = 9510");
            TestDatabase.Execute("DELETE FROM MBOM WHERE BOMID = 9509");
            TestDatabase.Execute("DELETE FROM MROUTINGVERSIONDETAIL WHERE ROUTINGDETAILID = 9508");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 9507");
            TestDatabase.Execute("DELETE FROM MPROCESS WHERE PROCESSID = 9506");
            TestDatabase.Execute("DELETE FROM MMACHINE WHERE MACHINEID = 9505");
            TestDatabase.Execute("DELETE FROM MRESOURCETYPE WHERE RESOURCETYPEID = 9504");
            TestDatabase.Execute("DELETE FROM MMACHINETYPE WHERE MACHINETYPEID = 9503");
            TestDatabase.Execute("DELETE FROM MWORKCENTER WHERE WORKCENTERID = 9502");
            TestDatabase.Execute("DELETE FROM MDEPARTMENT WHERE DEPARTMENTID = 9501");
        }

        [Fact]
        public void ConsumablesIndentGenerationSavesADocumentOfTheConsumablesTheMachinesPlannedWorkNeedsForItsDepartment()
        {
            RemoveConsumableBomRows();
            foreach (string sql in ConsumableBomRows)
            {
                TestDatabase.Execute(sql);
            }
            TestDatabase.Execute("UPDATE MITEM SET STOCKUOMID = 961 WHERE ITEMID = 941");
            TestDatabase.Execute("UPDATE MPARTYBRANCH SET CURRENCYID = -1 WHERE PARTYBRANCHID = -1");
            // PeriodToDate is the billing day as milliseconds since the Unix epoch in UTC, while
            // BillingDate is passed as a yyyy-MM-dd string.
            long day = new System.DateTimeOffset(2026, 5, 10, 0, 0, 0, System.TimeSpan.Zero).ToUnixTimeMilliseconds();
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"PeriodToDate\",\"FieldValue\":\"" + day + "\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"OUId\",\"FieldValue\":\"1\",\"OperationType\":\"EqualTo\"},"
                + "{\"FieldName\":\"BizTransactionTypeId\",\"FieldValue\":\"913\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"BillingDate\",\"FieldValue\":\"2026-05-10\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"InchargeId\",\"FieldValue\":\"921\",\"OperationType\":\"EqualTo\"}]}]}";

            object started;
            List<string> rows = new List<string>();
            using (Evrenia.Stubs.OutsideServices.MailServerStandIn mail = new Evrenia.Stubs.OutsideServices.MailServerStandIn(Evrenia.FrameworkDAL.Connection.FrameworkSettings.CommonConfig("MailServer"), int.Parse(Evrenia.FrameworkDAL.Connection.FrameworkSettings.CommonConfig("MailPort"))))
            {
                // The call returns true as the job starts; its document appears later.
                started = Program.Run("MMHeadTunedBLL", "GenerateMaterialIndentForConsumablesBOM", new[] { criteria }, TestDatabase.Login());
                // Polls every 500 ms, at most 60 times (30 s), until a document line of type 913
                // appears.
                for (int wait = 0; wait < 60 && rows.Count == 0; wait++)
                {
                    System.Threading.Thread.Sleep(500);
                    rows = TestDatabase.Rows("SELECT H.DOCUMENTNUMBER, H.DEPARTMENTID, D.ITEMID, D.TRANSACTIONQUANTITY FROM TMMHEAD H JOIN TMMDETAIL D ON D.DOCUMENTID = H.DOCUMENTID WHERE H.BIZTRANSACTIONTYPEID = 913");
                }
                System.Threading.Thread.Sleep(2000);
            }
            // Cleanup runs before the asserts, so a failing assert leaves none of the test's rows
            // behind.
            RemoveConsumableBomRows();
            Assert.Equal(true, started);
            // One document, MI/00001, for department 9501, the department of the work center whose
            // machine is booked, with 10 of item 941: 5 brackets × 2 each.
            Assert.Equal(new[] { "MI/00001 9501 941 10" }, rows);
        }

        /// <summary>
        /// Removes type-914 documents with their ledger rows, charges and lines, then the type, its
        /// numbering key and both trips, so the test can run again from 00001.
        /// </summary>
        static void RemoveTripInvoiceRows()
        {
            TestDatabase.Execute("DELETE FROM TSTOCKLEDGER WHERE OBJECTTYPEID = -1899997952 AND OBJECTID IN (SELECT DOCUMENTID FROM TMMHEAD WHERE BIZTRANSACTIONTYPEID = 914)");
            TestDatabase.Execute("DELETE FROM TMMCHARGES WHERE DOCUMENTID IN (SELECT DOCUMENTID FROM TMMHEAD WHERE BIZTRANSACTIONTYPEID = 914)");
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTID IN (SELECT DOCUMENTID FROM TMMHEAD WHERE BIZTRANSACTIONTYPEID = 914)");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE BIZTRANSACTIONTYPEID = 914");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 914");
            TestDatabase.Execute("DELETE FROM MAUTONUMBER WHERE KEYNAME = 'VNO914'");
            TestDatabase.Execute("DELETE FROM TTRIP WHERE TRIPID IN (9601, 9602)");
        }

        [Fact]
        public void InvoiceForReceivablesSavesAnInvoiceOfTheTypesItemForThePartysOpenTripsUpToTheBillingDate()
        {
            RemoveTripInvoiceRows();
            // DEFAULTITEMID 941 is the item the invoice line carries, and FIXEDACCOUNTID 951 is
            // set alongside it.
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID, STOREID, DEFAULTITEMID, FIXEDACCOUNTID, ISDELIVERYSCHEDULE, ISDELIVERYTRACKING, ISCOSTCENTER, ISFORMDETAILS, ISQUALITYDETAILS, ISALLOCATION) "
                + "VALUES (914, 'TRI', 'Trip invoice', -1399999875, 1, 1, 931, 941, 951, 1, 1, 1, 1, 1, 1)");
            // Two trips of party 911 at branch 912, both with MMHEADID -1: one worth 250 falls
            // before the billing date, the other worth 90 after it.
            TestDatabase.Execute("INSERT INTO TTRIP (TRIPID, TRIPNUMBER, TRIPDATE, OUID, PARTYID, PARTYBRANCHID, RECEIVABLEPAYABLE, TOTALAMOUNT, MMHEADID, STATUS) VALUES "
                + "(9601, 'TRIP-9601', '2026-05-05', 1, 911, 912, 0, 250, -1, 1), (9602, 'TRIP-9602', '2026-05-20', 1, 911, 912, 0, 90, -1, 1)");
            TestDatabase.Execute("UPDATE MPARTYBRANCH SET CURRENCYID = -1 WHERE PARTYBRANCHID = 912");
            TestDatabase.Execute("INSERT INTO MEMPLOYEE (EMPLOYEEID, EMPLOYEECODE, EMPLOYEENAME) VALUES (1, 'ADMIN', 'Administrator') ON CONFLICT DO NOTHING");
            // RecPayableLock 0 matches the RECEIVABLEPAYABLE 0 of both trips, so only the billing
            // date tells them apart.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"BizTransactionTypeId\",\"FieldValue\":\"914\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"BillingDate\",\"FieldValue\":\"2026-05-10\",\"OperationType\":\"EqualTo\"},"
                + "{\"FieldName\":\"RecPayableLock\",\"FieldValue\":\"0\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"OUId\",\"FieldValue\":\"1\",\"OperationType\":\"EqualTo\"}]}]}";

            object started;
            List<string> rows = new List<string>();
            using (Evrenia.Stubs.OutsideServices.MailServerStandIn mail = new Evrenia.Stubs.OutsideServices.MailServerStandIn(Evrenia.FrameworkDAL.Connection.FrameworkSettings.CommonConfig("MailServer"), int.Parse(Evrenia.FrameworkDAL.Connection.FrameworkSettings.CommonConfig("MailPort"))))
            {
                started = Program.Run("MMHeadTunedBLL", "GenerateInvoiceForReceivablesPayables", new[] { criteria }, TestDatabase.Login());
                // Polls the same way as the consumables test, here for document lines of type 914.
                for (int wait = 0; wait < 60 && rows.Count == 0; wait++)
                {
                    System.Threading.Thread.Sleep(500);
                    rows = TestDatabase.Rows("SELECT H.DOCUMENTNUMBER, H.PARTYID, H.PARTYBRANCHID, D.ITEMID, D.RATE FROM TMMHEAD H JOIN TMMDETAIL D ON D.DOCUMENTID = H.DOCUMENTID WHERE H.BIZTRANSACTIONTYPEID = 914");
                }
                System.Threading.Thread.Sleep(2000);
            }

            RemoveTripInvoiceRows();
            Assert.Equal(true, started);
            // Only the trip up to the billing date is billed, as one line of item 941 at rate 250,
            // and the cleared VNO914 makes the number TRI/00001.
            Assert.Equal(new[] { "TRI/00001 911 912 941 250" }, rows);
        }
    }
}
