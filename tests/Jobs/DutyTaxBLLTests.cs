/*
 * Checks the duty and tax business calls through Program.Run against the test database. A theory
 * first checks that the GST raw-data filters append only the period and unit conditions of the
 * criteria to a caller's SQL. Most excise reports then read a goods receipt built by SetUpReceipt,
 * and the as-such reports read a sale of part of that receipt built by SetUpSaleAsSuch, which
 * calls SetUpReceipt first. Tests add extra masters or charges after the setup, and a few delete
 * their own rows before asserting, since the database is the only state the tests share. Results
 * are read as JSON arrays by property name, or as CSV or a count string.
 */
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class DutyTaxBLLTests
    {
        /// <summary>
        /// Each case names a filter method with the date column and the unit column it is expected
        /// to write. The date column differs per source table, while the unit column is always the
        /// table's OUID.
        /// </summary>
        [Theory]
        [InlineData("ApplyGSTRawSales", "RAWSALES.InvoiceDate", "RAWSALES.OUID")]
        [InlineData("ApplyGSTRawPurchaseInvoiceDate", "RAWPURCHASE.PURCHASEINVOICEDATE", "RAWPURCHASE.OUID")]
        [InlineData("ApplyGSTRawPurchaseReferenceDate", "RAWPURCHASE.INVOICEDATE", "RAWPURCHASE.OUID")]
        [InlineData("ApplyGSTRawNotes", "RAWNotes.NOTEDATE", "RAWNotes.OUID")]
        [InlineData("ApplyGSTRawAdvance", "RAWAdvance.RECEIPTDATE", "RAWAdvance.OUID")]
        public void TheGSTRawDataFilterAddsThePeriodAndUnitOfTheCriteria(string Method, string DateColumn, string UnitColumn)
        {
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"PeriodFromDate\",\"FieldValue\":\"2026-04-01\",\"OperationType\":\"EqualTo\"},"
                + "{\"FieldName\":\"PeriodToDate\",\"FieldValue\":\"2026-04-30\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"OUId\",\"FieldValue\":3,\"OperationType\":\"EqualTo\"},"
                + "{\"FieldName\":\"ItemId\",\"FieldValue\":9,\"OperationType\":\"EqualTo\"}]}]}";

            // The base SQL already ends in a WHERE clause, so the filter is expected to append
            // conditions to it rather than start one.
            string sql = (string)Program.Run("DutyTaxBLL", Method, new[] { "select 1 where 1=1", criteria }, TestDatabase.Login());

            Assert.StartsWith("select 1 where 1=1", sql);
            Assert.Contains(DateColumn + " >= '2026-04-01'", sql);
            Assert.Contains(DateColumn + " <= '2026-04-30'", sql);
            Assert.Contains(UnitColumn + " = 3", sql);
            // Item 9 is in the criteria but must not appear, so only the period and unit
            // conditions are taken. No other part of the expected SQL contains a 9, so the check
            // cannot match by accident.
            Assert.DoesNotContain("9", sql);
        }

        [Fact]
        public void GSTSelectListGivesTheRegistrationsOfTheClient()
        {
            // Empties the whole GST table so that only these three registrations exist: two for
            // client 7 and one for client 8.
            TestDatabase.Execute("DELETE FROM MGST");
            TestDatabase.Execute("INSERT INTO MGST (GSTID, GSTIN, LEGALNAME, CLIENTID) VALUES (1, '33AAACA1234A1Z5', 'Acme Tamil Nadu', 7), (2, '29AAACA1234A1Z1', 'Acme Karnataka', 7), (3, '27AAACZ9999Z1Z9', 'Zenith', 8)");

            string json = (string)Program.Run("DutyTaxBLL", "GSTSelectList", new[] { "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ClientId\",\"FieldValue\":\"7\",\"OperationType\":\"EqualTo\"}]}]}" }, TestDatabase.Login());

            // Results are sorted as strings before comparing, so the order in which the call
            // returns them does not matter. Client 8's registration must be left out.
            Assert.Equal(new[] { "1 Acme Tamil Nadu 33AAACA1234A1Z5", "2 Acme Karnataka 29AAACA1234A1Z1" }, JArray.Parse(json).Select(r => r["Id"] + " " + r["LegalName"] + " " + r["GSTIn"]).OrderBy(r => r));
        }

        /// <summary>
        /// Receipt GRN/981 from Acme (981, branch ACME-CHN) of 10 bolts (item 981, tariff 7318, stocked in
        /// KG) with an assessable value of 1000 and a basic duty of 12% (120).
        /// </summary>
        private static void SetUpReceipt()
        {
            // Deletes run child to parent (charges, detail lines, heads, then masters) and cover
            // document 982 too, so a sale left by SetUpSaleAsSuch is cleared as well.
            TestDatabase.Execute("DELETE FROM TMMCHARGES WHERE DOCUMENTID IN (981, 982)");
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTID IN (981, 982)");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID IN (981, 982)");
            TestDatabase.Execute("DELETE FROM MCHARGEDETAIL WHERE CHARGEDETAILID IN (981, 982)");
            TestDatabase.Execute("DELETE FROM MACCOUNT WHERE ACCOUNTID = 981");
            TestDatabase.Execute("DELETE FROM MPARTYBRANCH WHERE PARTYBRANCHID = 981");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 981");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 981");
            TestDatabase.Execute("DELETE FROM MDUTYTARIFF WHERE DUTYTARIFFID = 981");
            TestDatabase.Execute("INSERT INTO MDUTYTARIFF (DUTYTARIFFID, DUTYTARIFFCODE) VALUES (981, '7318')");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME, DUTYTARIFFID) VALUES (981, 'BOLT', 'Hex bolt', 981)");
            TestDatabase.Execute("INSERT INTO MACCOUNT (ACCOUNTID, ACCOUNTCODE, ACCOUNTNAME) VALUES (981, 'ACME', 'Acme')");
            TestDatabase.Execute("INSERT INTO MPARTYBRANCH (PARTYBRANCHID, PARTYBRANCHCODE, PARTYBRANCHNAME) VALUES (981, 'ACME-CHN', 'Acme Chennai')");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (981, 'GRN', -1, 1, 1)");
            // Charge 981 is the assessable value (AVAL) and charge 982 the basic duty (DUTYBED).
            // The receipt's two charge rows point at them.
            TestDatabase.Execute("INSERT INTO MCHARGEDETAIL (CHARGEDETAILID, CHARGENATURE) VALUES (981, 'AVAL'), (982, 'DUTYBED')");
            // Header fields the reports are expected to return: party 981 (ACME), duty-paid branch
            // 981 (ACME-CHN) and duty-paid bill B-77.
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, DOCUMENTNUMBER, DOCUMENTDATE, PARTYID, BIZTRANSACTIONTYPEID, DUTYPAIDPARTYBRANCHID, DUTYPAIDBILLNUMBER) VALUES (981, 'GRN/981', '2026-04-10', 981, 981, 981, 'B-77')");
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, SLNO, ITEMID, TRANSACTIONACTUALQUANTITY, DUTYAMOUNT, BALANCEDUTY) VALUES (981, 981, 1, 981, 10, 120, 120)");
            TestDatabase.Execute("INSERT INTO TMMCHARGES (DOCUMENTCHARGESID, DOCUMENTID, DOCUMENTDETAILID, CHARGEDETAILID, INPUTVALUE, CALCULATEDVALUE) VALUES (9811, 981, 981, 981, 0, 1000), (9812, 981, 981, 982, 12, 120)");
            // The unit is added after the item and then linked through STOCKUOMID, because the
            // item insert does not set it.
            TestDatabase.Execute("DELETE FROM MUOM WHERE UOMID = 981");
            TestDatabase.Execute("INSERT INTO MUOM (UOMID, UOMCODE) VALUES (981, 'KG')");
            TestDatabase.Execute("UPDATE MITEM SET STOCKUOMID = 981 WHERE ITEMID = 981");
        }

        [Fact]
        public void GetExciseDutyCreditAvailableGivesTheDutyOfEachReceivedLineWithItsCharges()
        {
            SetUpReceipt();
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"PartyId\",\"FieldValue\":\"981\",\"OperationType\":\"EqualTo\"}]}]}";

            // Passed as "0", "-1", "-1" and the criteria. The paging test below passes 0 and 10 in
            // the second and third places.
            string json = (string)Program.Run("DutyTaxBLL", "GetExciseDutyCreditAvailable", new[] { "0", "-1", "-1", criteria }, TestDatabase.Login());

            // One row per receipt line: quantity and duty come from the detail line, the
            // assessable value 1000 from the AVAL charge, and the 12 and 120 from the DUTYBED
            // input and calculated values.
            Assert.Equal(new[] { "GRN/981 ACME ACME-CHN B-77 BOLT 7318 10 120 1000 12 120" }, JArray.Parse(json).Select(r => r["DocumentNumber"] + " " + r["AccountCode"] + " " + r["PartyBranchCode"] + " " + r["DutyPaidBillNumber"] + " " + r["ItemCode"] + " " + r["DutyTariffCode"] + " "
                + (double)r["Quantity"] + " " + (double)r["DutyAmount"] + " " + (double)r["AssesableValue"] + " " + (double)r["DutyPercentage"] + " " + (double)r["AssesableDutyAmount"]));
        }

        [Fact]
        public void GetExciseDutyCreditAvailableOfAPageEndsWithTheGrandTotalsOfTheLines()
        {
            SetUpReceipt();
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"PartyId\",\"FieldValue\":\"981\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("DutyTaxBLL", "GetExciseDutyCreditAvailable", new[] { "0", "0", "10", criteria }, TestDatabase.Login());

            // The one line of 10 bolts with a duty of 120 has two charge rows (AVAL and DUTYBED).
            JToken totals = JArray.Parse(json).Last();
            // Quantity 10 and duty 120, not 20 and 240, so the totals are expected per line even
            // though the line has two charge rows.
            Assert.Equal("10 120 120", (double)totals["Quantity"] + " " + (double)totals["DutyAmount"] + " " + (double)totals["AssesableDutyAmount"]);
        }

        [Fact]
        public void GetExciseDutyCreditAvailableItemLevelGivesTheDutyOfEachReceivedItem()
        {
            SetUpReceipt();
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ItemId\",\"FieldValue\":\"981\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("DutyTaxBLL", "GetExciseDutyCreditAvailableItemLevel", new[] { "-1", "-1", criteria }, TestDatabase.Login());

            // Here the unit code KG, reached through the item's stock unit, is expected beside the
            // charge values. The criteria filter on the item rather than the party.
            Assert.Equal(new[] { "GRN/981 ACME BOLT KG 7318 10 1000 12 120" }, JArray.Parse(json).Select(r => r["DocumentNumber"] + " " + r["AccountCode"] + " " + r["ItemCode"] + " " + r["Uom"] + " " + r["DutyTariffCode"] + " "
                + (double)r["Quantity"] + " " + (double)r["AssesableValue"] + " " + (double)r["DutyPercentage"] + " " + (double)r["AssesableDutyAmount"]));
        }

        [Fact]
        public void GetDutyItemLevelGivesEachItemsQuantityTaxableValueAndGSTOfTheTransactionType()
        {
            SetUpReceipt();
            TestDatabase.Execute("DELETE FROM MPARTY WHERE PARTYID = 981");
            TestDatabase.Execute("DELETE FROM MTRANSACTIONTYPE WHERE TRANSACTIONTYPEID = 981");
            TestDatabase.Execute("INSERT INTO MPARTY (PARTYID, PARTYCODE, PARTYNAME) VALUES (981, 'ACME', 'Acme')");
            TestDatabase.Execute("INSERT INTO MTRANSACTIONTYPE (TRANSACTIONTYPEID, TRANSACTIONTYPECODE, TRANSACTIONTYPENAME) VALUES (981, 'GSTPUR', 'GST purchase')");
            // GSTTARIFFID is set to 981, the id of the tariff coded 7318, and 7318 is expected as
            // the SOLVOFENCode.
            TestDatabase.Execute("UPDATE MITEM SET GSTTARIFFID = 981 WHERE ITEMID = 981");
            // The head gets transaction type 981, so GSTPUR is expected as the row's transaction
            // type code.
            TestDatabase.Execute("UPDATE TMMHEAD SET DUTYTRANSACTIONTYPEID = 981 WHERE DOCUMENTID = 981");
            TestDatabase.Execute("DELETE FROM MCHARGEDETAIL WHERE CHARGEDETAILID = 983");
            TestDatabase.Execute("INSERT INTO MCHARGEDETAIL (CHARGEDETAILID, CHARGENATURE) VALUES (983, 'CGST')");
            // Adds a CGST charge on the same line with an input of 9 and a calculated 90, read
            // back as CGSTInput and CGSTAmount.
            TestDatabase.Execute("INSERT INTO TMMCHARGES (DOCUMENTCHARGESID, DOCUMENTID, DOCUMENTDETAILID, CHARGEDETAILID, INPUTVALUE, CALCULATEDVALUE) VALUES (9813, 981, 981, 983, 9, 90)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"PartyId\",\"FieldValue\":\"981\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("DutyTaxBLL", "GetDutyItemLevel", new[] { "0", "-1", "-1", criteria }, TestDatabase.Login());

            // TaxableValue 1000 matches the AVAL charge and TotalQty 10 matches the line quantity.
            Assert.Equal(new[] { "BOLT 7318 GSTPUR KG 10 1000 9 90" }, JArray.Parse(json).Select(r => r["ItemCode"] + " " + r["SOLVOFENCode"] + " " + r["TransactionTypeCode"] + " " + r["UOMCode"] + " "
                + (double)r["TotalQty"] + " " + (double)r["TaxableValue"] + " " + (double)r["CGSTInput"] + " " + (double)r["CGSTAmount"]));
        }

        [Fact]
        public void GetDutyItemLevelByTariffCarriesTheGrandTotalsOfItsRows()
        {
            SetUpReceipt();
            TestDatabase.Execute("DELETE FROM MPARTY WHERE PARTYID = 981");
            TestDatabase.Execute("DELETE FROM MTRANSACTIONTYPE WHERE TRANSACTIONTYPEID = 981");
            TestDatabase.Execute("INSERT INTO MPARTY (PARTYID, PARTYCODE, PARTYNAME) VALUES (981, 'ACME', 'Acme')");
            TestDatabase.Execute("INSERT INTO MTRANSACTIONTYPE (TRANSACTIONTYPEID, TRANSACTIONTYPECODE, TRANSACTIONTYPENAME) VALUES (981, 'GSTPUR', 'GST purchase')");
            TestDatabase.Execute("UPDATE MITEM SET GSTTARIFFID = 981 WHERE ITEMID = 981");
            TestDatabase.Execute("DELETE FROM MCHARGEDETAIL WHERE CHARGEDETAILID = 983");
            TestDatabase.Execute("INSERT INTO MCHARGEDETAIL (CHARGEDETAILID, CHARGENATURE) VALUES (983, 'CGST')");
            TestDatabase.Execute("INSERT INTO TMMCHARGES (DOCUMENTCHARGESID, DOCUMENTID, DOCUMENTDETAILID, CHARGEDETAILID, INPUTVALUE, CALCULATEDVALUE) VALUES (9813, 981, 981, 983, 9, 90)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"PartyId\",\"FieldValue\":\"981\",\"OperationType\":\"EqualTo\"}]}]}";

            // Uses "2" as the first argument. Unlike the item-level test, this setup never sets
            // DUTYTRANSACTIONTYPEID on the head.
            string json = (string)Program.Run("DutyTaxBLL", "GetDutyItemLevel", new[] { "2", "-1", "-1", criteria }, TestDatabase.Login());

            // The totals were counted once for each transaction type there is (here the none row and GSTPUR).
            Assert.Equal(new[] { "7318 90 90" }, JArray.Parse(json).Select(r => r["SOLVOFENCode"] + " " + (double)r["CGSTAmount"] + " " + (double)r["TotalCGSTAmount"]));
        }

        [Fact]
        public void GetRG23DReportGivesTheRegisteredReceiptLinesWithTheirDuty()
        {
            SetUpReceipt();
            // Records excise register page 5 and entry 12 on the receipt line, which the report is
            // expected to return as is.
            TestDatabase.Execute("UPDATE TMMDETAIL SET EXCISEREGISTERPAGENO = 5, EXCISEREGISTERLASTNO = 12 WHERE DOCUMENTDETAILID = 981");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ItemId\",\"FieldValue\":\"981\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("DutyTaxBLL", "GetRG23DReport", new[] { "-1", "-1", criteria }, TestDatabase.Login());

            // SupplierCode is ACME and DutyPartyBranchCode is ACME-CHN. The duty values 12 and 120
            // match the DUTYBED charge row.
            Assert.Equal(new[] { "GRN/981 ACME ACME-CHN BOLT 5 12 10 12 120" }, JArray.Parse(json).Select(r => r["DocumentNumber"] + " " + r["SupplierCode"] + " " + r["DutyPartyBranchCode"] + " " + r["ItemCode"] + " " + r["ExciseRegisterPageNo"] + " " + r["ExciseRegisterLastNo"] + " "
                + (double)r["SupplierQuantity"] + " " + (double)r["DutyPercentage"] + " " + (double)r["DutyAmount"]));
        }

        [Fact]
        public void GetARE3RegisterReportGivesTheDocumentLinesWithTheirBasicDuty()
        {
            SetUpReceipt();
            TestDatabase.Execute("DELETE FROM MPARTY WHERE PARTYID = 981");
            // Adds a party row for id 981 with the name Acme, the name expected in PartyName.
            TestDatabase.Execute("INSERT INTO MPARTY (PARTYID, PARTYCODE, PARTYNAME) VALUES (981, 'ACME', 'Acme')");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ItemId\",\"FieldValue\":\"981\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("DutyTaxBLL", "GetARE3RegisterReport", new[] { "-1", "-1", criteria }, TestDatabase.Login());

            // BEDAmount 120 equals the calculated value of the DUTYBED charge row.
            Assert.Equal(new[] { "GRN/981 BOLT Acme 120" }, JArray.Parse(json).Select(r => r["DocumentNumber"] + " " + r["ItemCode"] + " " + r["PartyName"] + " " + (double)r["BEDAmount"]));
        }

        [Fact]
        public void GetCommissionReportGivesTheAgentsCommissionOnEachDocumentLine()
        {
            SetUpReceipt();
            TestDatabase.Execute("DELETE FROM MCHARGEDETAIL WHERE CHARGEDETAILID = 984");
            TestDatabase.Execute("DELETE FROM MACCOUNT WHERE ACCOUNTID = 982");
            TestDatabase.Execute("INSERT INTO MCHARGEDETAIL (CHARGEDETAILID, CHARGENATURE) VALUES (984, 'COMMISSION')");
            TestDatabase.Execute("INSERT INTO MACCOUNT (ACCOUNTID, ACCOUNTCODE, ACCOUNTNAME) VALUES (982, 'AGENT', 'Agent')");
            // A COMMISSION charge on the receipt line with an input of 2 and a calculated 20, owed
            // to account 982. That account's code, AGENT, is expected as AgentCode.
            TestDatabase.Execute("INSERT INTO TMMCHARGES (DOCUMENTCHARGESID, DOCUMENTID, DOCUMENTDETAILID, CHARGEDETAILID, INPUTVALUE, CALCULATEDVALUE, PARTYACCOUNTID) VALUES (9814, 981, 981, 984, 2, 20, 982)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"PartyId\",\"FieldValue\":\"981\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("DutyTaxBLL", "GetCommissionReport", new[] { "-1", "-1", criteria }, TestDatabase.Login());

            // CommisionAmount is read under that exact property name.
            Assert.Equal(new[] { "GRN/981 ACME AGENT BOLT 2 20" }, JArray.Parse(json).Select(r => r["DocumentNumber"] + " " + r["AccountCode"] + " " + r["AgentCode"] + " " + r["ItemCode"] + " " + (double)r["CommissionInput"] + " " + (double)r["CommisionAmount"]));
        }

        [Fact]
        public void PrepareRawDataExportGivesTheRawSalesOfThePeriodAndUnitAsCsv()
        {
            // Empties the whole raw sales table so only the three rows below can be exported.
            TestDatabase.Execute("DELETE FROM RAWSALES");
            // INV/1 is in April at unit 3, INV/2 is in May at unit 3, and INV/3 is in April at
            // unit 4. Only INV/1 fits the criteria below.
            TestDatabase.Execute("INSERT INTO RAWSALES (SALESGSTIN, INVOICENUMBER, INVOICEDATE, INVOICEVALUE, CUSTOMERCODE, ITEMCODE, QUANTITY, TAXABLEVALUE, CGSTAMOUNT, OUID) VALUES "
                + "('33AAACA1234A1Z5', 'INV/1', '2026-04-10', 118, 'ACME', 'BOLT', 10, 100, 9, 3), ('33AAACA1234A1Z5', 'INV/2', '2026-05-10', 59, 'ACME', 'NUT', 5, 50, 4.5, 3), ('29AAACA1234A1Z1', 'INV/3', '2026-04-12', 10, 'ZEN', 'NUT', 1, 10, 1, 4)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Type\",\"FieldValue\":\"0\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"PeriodFromDate\",\"FieldValue\":\"2026-04-01\",\"OperationType\":\"EqualTo\"},"
                + "{\"FieldName\":\"PeriodToDate\",\"FieldValue\":\"2026-04-30\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"OUId\",\"FieldValue\":3,\"OperationType\":\"EqualTo\"}]}]}";

            string csv = (string)Program.Run("DutyTaxBLL", "PrepareRawDataExport", new[] { criteria }, TestDatabase.Login());

            // Splits on line feeds and trims any carriage return, so the check holds for either
            // line ending. Trimming the whole text first drops a trailing newline, so no empty
            // last line is left.
            string[] lines = csv.Trim().Split('\n').Select(l => l.TrimEnd('\r')).ToArray();
            Assert.StartsWith("SalesGSTIN,SublocationCode,InvoiceType,InvoiceNumber,InvoiceDate,InvoiceValue,CustomerCode", lines[0]);
            // Only the first seven columns of each data line are compared. The empty sublocation
            // and invoice type show as two empty fields, and the date is printed with a time of
            // 00:00:00.
            Assert.Equal(new[] { "33AAACA1234A1Z5,,,INV/1,2026-04-10 00:00:00,118,ACME" }, lines.Skip(1).Select(l => string.Join(",", l.Split(',').Take(7))));
        }

        /// <summary>
        /// The receipt and a sale INV/982 to a customer (983) of 4 of its bolts (line 982 allotted to
        /// the receipt line), assessed at 400 with 12% duty (48).
        /// </summary>
        private static void SetUpSaleAsSuch()
        {
            // Rebuilds the receipt first, then deletes and re-adds sale 982 under the same
            // business transaction type 981.
            SetUpReceipt();
            TestDatabase.Execute("DELETE FROM TMMCHARGES WHERE DOCUMENTID = 982");
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTID = 982");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID = 982");
            TestDatabase.Execute("DELETE FROM MACCOUNT WHERE ACCOUNTID = 983");
            TestDatabase.Execute("INSERT INTO MACCOUNT (ACCOUNTID, ACCOUNTCODE, ACCOUNTNAME) VALUES (983, 'CUST', 'Customer')");
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, DOCUMENTNUMBER, DOCUMENTDATE, PARTYID, BIZTRANSACTIONTYPEID) VALUES (982, 'INV/982', '2026-04-20', 983, 981)");
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, SLNO, ITEMID, TRANSACTIONACTUALQUANTITY, ALLOTEDDOCUMENTDETAILID) VALUES (982, 982, 1, 981, 4, 981)");
            // The sale's AVAL of 400 and DUTYBED of 12% with 48 use the same two charge kinds as
            // the receipt.
            TestDatabase.Execute("INSERT INTO TMMCHARGES (DOCUMENTCHARGESID, DOCUMENTID, DOCUMENTDETAILID, CHARGEDETAILID, INPUTVALUE, CALCULATEDVALUE) VALUES (9821, 982, 982, 981, 0, 400), (9822, 982, 982, 982, 12, 48)");
        }

        [Fact]
        public void GetAsSuchAvailedDocumentWiseGivesEachSaleWithTheReceiptItWasAvailedFrom()
        {
            SetUpSaleAsSuch();
            // The criteria list is empty, so every sale in the database may come back. The
            // assertion therefore keeps only document 982.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[]}]}";

            string json = (string)Program.Run("DutyTaxBLL", "GetAsSuchAvailedDocumentWise", new[] { "-1", "-1", criteria }, TestDatabase.Login());

            // Each sale row carries its own values (4, 400, 48) beside the number, account and
            // branch of the receipt it was allotted from.
            Assert.Equal(new[] { "INV/982 CUST 4 400 48 GRN/981 ACME ACME-CHN" }, JArray.Parse(json).Where(r => (int)r["SalesDocumentId"] == 982).Select(r => r["SalesDocumentNumber"] + " " + r["SalesAccountCode"] + " " + (double)r["SalesQuantity"] + " "
                + (double)r["SalesAssesableValue"] + " " + (double)r["SalesDutyAmount"] + " " + r["DocumentNumber"] + " " + r["AccountCode"] + " " + r["PartyBranchCode"]));
        }

        [Fact]
        public void GetAsSuchDocumentAnnexureGivesEachSaleWithItsReceiptAndTheSuppliersAddressAndExciseRegistration()
        {
            SetUpSaleAsSuch();
            TestDatabase.Execute("DELETE FROM MADDRESS WHERE ADDRESSID = 984");
            // The address is reached through the branch's default address, and the receipt head is
            // tied to that branch two lines below.
            TestDatabase.Execute("INSERT INTO MADDRESS (ADDRESSID, ADDRESSLINE1, VATTINNUMBER, EXCISERANGE, EXCISEDIVISION) VALUES (984, '4 Mill Road', 'TIN-77', 'R-II', 'Div-3')");
            TestDatabase.Execute("UPDATE MPARTYBRANCH SET DEFAULTADDRESSID = 984 WHERE PARTYBRANCHID = 981");
            TestDatabase.Execute("UPDATE TMMHEAD SET PARTYBRANCHID = 981 WHERE DOCUMENTID = 981");

            string json = (string)Program.Run("DutyTaxBLL", "GetAsSuchDocumentAnnexure", new[] { "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[]}]}" }, TestDatabase.Login());

            // The row joins the sale's 4, 400, 12% and 48 with the receipt's 10, 1000, 120 and
            // bill B-77, plus the branch address with its TIN, excise range and division.
            Assert.Equal(new[] { "INV/982 CUST 4 400 12 48 GRN/981 ACME 10 1000 120 B-77 4 Mill Road TIN-77 R-II Div-3" }, JArray.Parse(json).Where(r => (int)r["SalesDocumentId"] == 982).Select(r => r["SalesDocumentNumber"] + " " + r["SalesAccountCode"] + " " + (double)r["SalesQuantity"] + " "
                + (double)r["SalesAssesableValue"] + " " + (double)r["SalesDutyPercentage"] + " " + (double)r["SalesDutyAmount"] + " " + r["DocumentNumber"] + " " + r["AccountCode"] + " " + (double)r["Quantity"] + " " + (double)r["AssesableValue"] + " "
                + (double)r["DutyAmount"] + " " + r["DutyPaidBillNumber"] + " " + r["AddressLine1"] + " " + r["VATTINNumber"] + " " + r["ExciseRange"] + " " + r["ExciseDivision"]));
        }

        [Fact]
        public void GetDetailsOfAsSuchGivesTheReceivedLinesWithTheirDuty()
        {
            SetUpSaleAsSuch();
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"PartyId\",\"FieldValue\":\"981\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("DutyTaxBLL", "GetDetailsOfAsSuch", new[] { "0", "-1", "-1", criteria }, TestDatabase.Login());

            // Only the receipt line of party 981 is listed, with its own quantity 10 rather than
            // the 4 sold from it.
            Assert.Equal(new[] { "GRN/981 ACME BOLT 10 1000 12 120" }, JArray.Parse(json).Select(r => r["DocumentNumber"] + " " + r["AccountCode"] + " " + r["ItemCode"] + " " + (double)r["Quantity"] + " " + (double)r["AssesableValue"] + " " + (double)r["DutyPercentage"] + " " + (double)r["DutyAmount"]));
        }

        [Fact]
        public void GetDetailsOfAsSuchFiltersByPeriodAndGivesTheIssueAddressOfTheSale()
        {
            SetUpSaleAsSuch();
            TestDatabase.Execute("DELETE FROM MADDRESS WHERE ADDRESSID IN (986, 987)");
            // One address is for object 983, the customer's id, and one for object 981, each under
            // its own object type id. They are expected back as IssueGeoCode and ManufGeoCode.
            TestDatabase.Execute("INSERT INTO MADDRESS (ADDRESSID, OBJECTTYPEID, OBJECTID, GEOCODE) VALUES (986, -1899999858, 983, 'GEO-CUST'), (987, -1899999839, 981, 'GEO-CHN')");
            TestDatabase.Execute("UPDATE TMMHEAD SET PERIODID = 1 WHERE DOCUMENTID = 981");
            // The sale line's balance quantity is set to -4, yet SoldQuantity is expected as 4.
            TestDatabase.Execute("UPDATE TMMDETAIL SET BALANCEQUANTITY = -4 WHERE DOCUMENTDETAILID = 982");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"PartyId\",\"FieldValue\":\"981\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"PeriodId\",\"FieldValue\":\"1\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("DutyTaxBLL", "GetDetailsOfAsSuch", new[] { "0", "-1", "-1", criteria }, TestDatabase.Login());

            // The addresses are removed before asserting, so a failing assertion does not leave
            // them behind for other tests.
            TestDatabase.Execute("DELETE FROM MADDRESS WHERE ADDRESSID IN (986, 987)");
            Assert.Equal(new[] { "GRN/981 INV/982 4 GEO-CHN GEO-CUST" }, JArray.Parse(json).Select(r => r["DocumentNumber"] + " " + r["SoldDocumentNumber"] + " " + (double)r["SoldQuantity"] + " " + r["ManufGeoCode"] + " " + r["IssueGeoCode"]));
        }

        [Fact]
        public void GetAsSuchStockTotalComparisonGivesTheStockOfEachItemAndStoreWithItsAsSuchBalance()
        {
            SetUpSaleAsSuch();
            TestDatabase.Execute("DELETE FROM TSTOCKPOSITION WHERE STOREID = 985");
            TestDatabase.Execute("DELETE FROM MSTORE WHERE STOREID = 985");
            // The store is registered under unit 985, while its stock position is held under unit
            // 1.
            TestDatabase.Execute("INSERT INTO MSTORE (STOREID, STORECODE, STORENAME, OUID) VALUES (985, 'RM', 'Raw materials', 985)");
            TestDatabase.Execute("INSERT INTO TSTOCKPOSITION (OUID, STOREID, ITEMID, SKUID, QUANTITY) VALUES (1, 985, 981, -1, 6)");
            TestDatabase.Execute("UPDATE TMMHEAD SET OUID = 1, STOREID = 985 WHERE DOCUMENTID = 981");
            // The receipt line's remaining balance is set to 6, the 10 received less the 4 sold.
            TestDatabase.Execute("UPDATE TMMDETAIL SET BALANCEQUANTITY = 6 WHERE DOCUMENTDETAILID = 981");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ItemId\",\"FieldValue\":\"981\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"StoreId\",\"FieldValue\":\"985\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"AsSuchComparison\",\"FieldValue\":\"1\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("DutyTaxBLL", "GetAsSuchStockTotalComparison", new[] { "-1", "-1", criteria }, TestDatabase.Login());

            // The stock row is removed before asserting, so a failing assertion cannot leave it
            // behind.
            TestDatabase.Execute("DELETE FROM TSTOCKPOSITION WHERE STOREID = 985");
            // The login's unit (1) is read, not a unit of the criteria. Received 10, sold 4 of them as such: 6 in stock and 6 still as such.
            Assert.Equal(new[] { "BOLT RM KG 6 6" }, JArray.Parse(json).Select(r => r["ItemCode"] + " " + r["StoreCode"] + " " + r["UOMCode"] + " " + (double)r["SystemStock"] + " " + (double)r["AsSuchQty"]));
        }

        [Fact]
        public void GetAsSuchStockTotalComparisonCountsTheRowsItLists()
        {
            SetUpSaleAsSuch();
            TestDatabase.Execute("DELETE FROM TSTOCKPOSITION WHERE STOREID = 985");
            TestDatabase.Execute("DELETE FROM MSTORE WHERE STOREID = 985");
            TestDatabase.Execute("INSERT INTO MSTORE (STOREID, STORECODE, STORENAME, OUID) VALUES (985, 'RM', 'Raw materials', 985)");
            TestDatabase.Execute("INSERT INTO TSTOCKPOSITION (OUID, STOREID, ITEMID, SKUID, QUANTITY) VALUES (1, 985, 981, -1, 6)");
            TestDatabase.Execute("UPDATE TMMHEAD SET OUID = 1, STOREID = 985 WHERE DOCUMENTID = 981");
            TestDatabase.Execute("UPDATE TMMDETAIL SET BALANCEQUANTITY = 6 WHERE DOCUMENTDETAILID = 981");
            // Unlike the test above, the criteria give no StoreId.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ItemId\",\"FieldValue\":\"981\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"AsSuchComparison\",\"FieldValue\":\"1\",\"OperationType\":\"EqualTo\"}]}]}";

            // A fourth argument of "true" makes the call return a count as a string instead of the
            // JSON rows.
            string count = (string)Program.Run("DutyTaxBLL", "GetAsSuchStockTotalComparison", new[] { "-1", "-1", criteria, "true" }, TestDatabase.Login());

            TestDatabase.Execute("DELETE FROM TSTOCKPOSITION WHERE STOREID = 985");
            // One row, the bolt in RM with 6 still as such. Category and store are not given (the count took them
            // as -1 and found nothing), and the count reads the as-such balance as the rows do.
            Assert.Equal("1", count);
        }
    }
}
