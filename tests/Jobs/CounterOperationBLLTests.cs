/*
 * Checks CounterOperationBLL: saving, reading, deleting and listing counter operations, and the
 * cash figures it derives from vouchers, voucher details, collections and instruments. xUnit
 * creates the class again for each test, so the constructor resets the data first. It clears all
 * operations and rewrites counter 1171, period 1173 and transaction type 1172. Program.Run calls
 * the methods by reflection, so a thrown error arrives wrapped. The cash tests write their own
 * voucher rows and read one figure back from the JSON.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Evrenia.FrameworkDAL.DTO.SucessORErrorDTO;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.CounterOperation;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class CounterOperationBLLTests
    {
        /// <summary>
        /// Runs before every test: it clears every operation and writes counter 1171, period 1173
        /// and type 1172 again.
        /// </summary>
        public CounterOperationBLLTests()
        {
            TestDatabase.Execute("DELETE FROM TCOUNTEROPERATION");
            TestDatabase.Execute("DELETE FROM MCOUNTER WHERE COUNTERID = 1171");
            // Removes this number key, so the first save in a test is numbered 00001.
            TestDatabase.Execute("DELETE FROM MAUTONUMBER WHERE KEYNAME = 'VNO1172'");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 1172");
            TestDatabase.Execute("DELETE FROM MPERIOD WHERE PERIODID = 1173");
            // ON CONFLICT DO NOTHING keeps unit 1 if it is already there, and adds it if not.
            TestDatabase.Execute("INSERT INTO MORGANIZATIONUNIT (OUID, ORGANIZATIONUNITCODE) VALUES (1, 'OU1') ON CONFLICT DO NOTHING");
            TestDatabase.Execute("INSERT INTO MCOUNTER (COUNTERID, COUNTERCODE, COUNTERNAME) VALUES (1171, 'C1', 'Counter one')");
            TestDatabase.Execute("INSERT INTO MPERIOD (PERIODID, PERIODCODE, FROMDATE, TODATE) VALUES (1173, 'FY26', '2026-04-01', '2027-03-31')");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID, NOGENERATIONTYPE) VALUES (1172, 'CO', 'Counter opening', -1, 1, 1173, 0)");
        }

        /// <summary>
        /// Builds a new operation (id 0) on counter 1171 for cashier 1, opening with 500. The date
        /// is used both as the operation date and as the open time, so one argument moves both
        /// inside or outside period 1173.
        /// </summary>
        static string Operation(string Date)
        {
            return "{\"CounterOperationId\":0,\"OUId\":1,\"PeriodId\":1173,\"BizTransactionTypeId\":1172,\"CounterOperationDate\":\"" + Date + "\",\"CounterId\":1171,\"CashierId\":1,"
                + "\"CounterOperationCounterOpenTimeStamp\":\"" + Date + "\",\"CounterOperationOpenAmount\":500,\"CounterOperationRemarks\":\"Morning\"}";
        }

        [Fact]
        public void SaveCounterOperationStoresTheOpeningUnderTheNextNumber()
        {
            // Run returns an object, so it is serialized and read back as a SuccessDTO.
            string json = JsonConvert.SerializeObject(Program.Run("CounterOperationBLL", "SaveCounterOperation", new[] { Operation("2026-05-04T09:00:00") }, TestDatabase.Login()));

            SuccessDTO success = JsonConvert.DeserializeObject<SuccessDTO>(json);
            // The type code CO with a five-digit sequence that starts at 1.
            Assert.Equal("CO/00001", success.Body);
            Assert.Equal(new[] { success.Id + " CO/00001 1171 1 500 Morning" }, TestDatabase.Rows("SELECT COUNTEROPERATIONID, COUNTEROPERATIONNUMBER, COUNTERID, CASHIERID, OPENAMOUNT, REMARKS FROM TCOUNTEROPERATION"));
        }

        [Fact]
        public void SaveCounterOperationRefusesADateOutsideThePeriod()
        {
            // The date lies after the end of period 1173. The reflective call wraps the refusal,
            // so the message is read from InnerException.
            TargetInvocationException thrown = Assert.Throws<TargetInvocationException>(() => Program.Run("CounterOperationBLL", "SaveCounterOperation", new[] { Operation("2028-05-04T09:00:00") }, TestDatabase.Login()));

            Assert.Equal("Counter Operation Date is Not in Financial Range", thrown.InnerException.Message);
            // The refusal stores nothing.
            Assert.Empty(TestDatabase.Rows("SELECT COUNTEROPERATIONID FROM TCOUNTEROPERATION"));
        }

        [Fact]
        public void GetCounterOperationGivesTheOperationWithItsCounter()
        {
            TestDatabase.Execute("INSERT INTO TCOUNTEROPERATION (COUNTEROPERATIONID, COUNTERID, OUID, PERIODID, BIZTRANSACTIONTYPEID, COUNTEROPERATIONNUMBER, COUNTEROPERATIONDATE, OPENAMOUNT, CLOSEAMOUNT) VALUES (5, 1171, 1, 1173, 1172, 'CO/00005', '2026-05-04', 500, 1250)");

            string json = (string)Program.Run("CounterOperationBLL", "GetCounterOperation", new[] { "5" }, TestDatabase.Login());

            CounterOperationDTO operation = JsonConvert.DeserializeObject<CounterOperationDTO>(json);
            // The counter code and name come from MCOUNTER row 1171, not from the operation row.
            Assert.Equal("CO/00005 C1 Counter one 500 1250", operation.CounterOperationNumber + " " + operation.CounterCode + " " + operation.CounterName + " " + operation.CounterOperationOpenAmount + " " + operation.CounterOperationCloseAmount);
        }

        [Fact]
        public void DeleteCounterOperationRemovesThatOperationOnly()
        {
            TestDatabase.Execute("INSERT INTO TCOUNTEROPERATION (COUNTEROPERATIONID, COUNTERID) VALUES (5, 1171), (6, 1171)");

            // Only operation 5 is named.
            bool deleted = (bool)Program.Run("CounterOperationBLL", "DeleteCounterOperation", new[] { "5" }, TestDatabase.Login());

            Assert.True(deleted);
            Assert.Equal(new[] { "6" }, TestDatabase.Rows("SELECT COUNTEROPERATIONID FROM TCOUNTEROPERATION"));
        }

        [Fact]
        public void GetSelectListCounterOperationGivesOnlyTheMatchingOperations()
        {
            TestDatabase.Execute("INSERT INTO TCOUNTEROPERATION (COUNTEROPERATIONID, COUNTERID, COUNTEROPERATIONNUMBER) VALUES (5, 1171, 'CO/00005'), (6, 1171, 'CO/00006'), (7, 1171, 'XX/00007')");
            // Like with "CO/" matches 5 and 6 but not the XX/ row.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Number\",\"FieldValue\":\"CO/\",\"OperationType\":\"Like\"}]}]}";

            string json = (string)Program.Run("CounterOperationBLL", "GetSelectListCounterOperation", new[] { criteria }, TestDatabase.Login());

            List<CounterOperationPicklistDTO> operations = JsonConvert.DeserializeObject<List<CounterOperationPicklistDTO>>(json);
            Assert.Equal(new[] { "5 CO/00005", "6 CO/00006" }, operations.OrderBy(o => o.Id).Select(o => o.Id + " " + o.Number));
        }

        [Fact]
        public void GetCounterCloseAmountGivesTheLastClosingOfTheCounterInTheUnit()
        {
            // Rows 5 and 6 are closed in unit 1. Row 7 is later but has status 0. Row 8 is the
            // latest but belongs to unit 2.
            TestDatabase.Execute("INSERT INTO TCOUNTEROPERATION (COUNTEROPERATIONID, COUNTERID, OUID, COUNTERSTATUS, COUNTERCLOSETIMESTAMP, CLOSEAMOUNT) VALUES "
                + "(5, 1171, 1, 1, '2026-05-03 20:00', 900), (6, 1171, 1, 1, '2026-05-04 20:00', 1250), (7, 1171, 1, 0, '2026-05-05 20:00', 300), (8, 1171, 2, 1, '2026-05-06 20:00', 700)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"CounterId\",\"FieldValue\":\"1171\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("CounterOperationBLL", "GetCounterCloseAmount", new[] { criteria }, TestDatabase.Login());

            List<TalraVia.DTO.CounterOperation.CounterOperationClosingDTO> closings = JsonConvert.DeserializeObject<List<TalraVia.DTO.CounterOperation.CounterOperationClosingDTO>>(json);
            // Only 1250 comes back: row 5 is older, row 7 has status 0, and row 8 is left out by
            // its unit, though the criteria name only the counter.
            Assert.Equal(new[] { 1250.0 }, closings.Select(c => (double)c.CloseAmount));
        }

        [Fact]
        public void GetCounterCloseAmountLeavesOutAnotherCountersClosingAtTheSameTime()
        {
            TestDatabase.Execute("DELETE FROM MCOUNTER WHERE COUNTERID = 946401");
            TestDatabase.Execute("INSERT INTO MCOUNTER (COUNTERID, COUNTERCODE, COUNTERNAME) VALUES (946401, 'T9464C', 'T9464 counter')");
            // Both counters close at the same time, so matching on the time alone would also bring
            // in the 640 of counter 946401.
            TestDatabase.Execute("INSERT INTO TCOUNTEROPERATION (COUNTEROPERATIONID, COUNTERID, OUID, COUNTERSTATUS, COUNTERCLOSETIMESTAMP, CLOSEAMOUNT) VALUES "
                + "(946401, 1171, 1, 1, '2026-05-04 20:00', 1250), (946402, 946401, 1, 1, '2026-05-04 20:00', 640)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"CounterId\",\"FieldValue\":\"1171\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("CounterOperationBLL", "GetCounterCloseAmount", new[] { criteria }, TestDatabase.Login());

            List<TalraVia.DTO.CounterOperation.CounterOperationClosingDTO> closings = JsonConvert.DeserializeObject<List<TalraVia.DTO.CounterOperation.CounterOperationClosingDTO>>(json);
            Assert.Equal(new[] { 1250.0 }, closings.Select(c => (double)c.CloseAmount));
        }

        [Fact]
        public void CounterOpenCloseGivesTheCountersOperatedInTheStatus()
        {
            TestDatabase.Execute("DELETE FROM MCOUNTER WHERE COUNTERID = 1174");
            TestDatabase.Execute("INSERT INTO MCOUNTER (COUNTERID, COUNTERCODE, COUNTERNAME) VALUES (1174, 'C2', 'Counter two')");
            // Counter 1171's operation has status 0 and counter 1174's has status 1.
            TestDatabase.Execute("INSERT INTO TCOUNTEROPERATION (COUNTEROPERATIONID, COUNTERID, COUNTERSTATUS) VALUES (5, 1171, 0), (6, 1174, 1)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"CounterStatus\",\"FieldValue\":\"0\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("CounterOperationBLL", "CounterOpenClose", new[] { criteria }, TestDatabase.Login());

            List<TalraVia.DTO.Counter.CounterDTO> counters = JsonConvert.DeserializeObject<List<TalraVia.DTO.Counter.CounterDTO>>(json);
            // Only counter 1171 has an operation with status 0.
            Assert.Equal(new[] { "1171 C1" }, counters.Select(c => c.CounterId + " " + c.CounterCode));
        }

        [Fact]
        public void GetCounterOpenedTransactionsGivesTheCashBalanceOfTheOperationsVouchers()
        {
            TestDatabase.Execute("DELETE FROM TVOUCHERDETAIL WHERE VOUCHERID IN (1174, 1175)");
            TestDatabase.Execute("DELETE FROM TVOUCHER WHERE VOUCHERID IN (1174, 1175)");
            // The balance reads the cash account from the voucher's transaction type, here 1176.
            TestDatabase.Execute("UPDATE MBIZTRANSACTIONTYPE SET CASHACCOUNTID = 1176 WHERE BIZTRANSACTIONTYPEID = 1172");
            // Voucher 1174 of operation 5: 500 into the cash account, 120 out of it, 70 on another account; voucher 1175 of operation 6.
            TestDatabase.Execute("INSERT INTO TVOUCHER (VOUCHERID, VOUCHERDATE, OUID, BIZTRANSACTIONTYPEID, COUNTEROPERATIONID) VALUES (1174, '2026-05-04', 1, 1172, 5), (1175, '2026-05-04', 1, 1172, 6)");
            TestDatabase.Execute("INSERT INTO TVOUCHERDETAIL (VOUCHERDETAILID, VOUCHERID, VOUCHERACCOUNTID, DETAILTYPE, VOUCHERAMOUNT) VALUES "
                + "(11741, 1174, 1176, 0, 500), (11742, 1174, 1176, 1, 120), (11743, 1174, 1177, 0, 70), (11751, 1175, 1176, 0, 900)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"CounterOperationId\",\"FieldValue\":\"5\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("CounterOperationBLL", "GetCounterOpenedTransactions", new[] { criteria }, TestDatabase.Login());

            List<TalraVia.DTO.CounterOperation.CounterOperationClosingDTO> balances = JsonConvert.DeserializeObject<List<TalraVia.DTO.CounterOperation.CounterOperationClosingDTO>>(json);
            // 500 in (detail type 0) minus 120 out (type 1) gives 380. The 70 on account 1177 is
            // left out, and so is voucher 1175's 900, which belongs to operation 6.
            Assert.Equal(new[] { 380.0 }, balances.Select(b => (double)b.Balance));
        }

        [Fact]
        public void GetCashierTransaferGivesTheCashiersCashBalanceFromTheDateAndTheDaysCollection()
        {
            TestDatabase.Execute("DELETE FROM TVOUCHERDETAIL WHERE VOUCHERID IN (3103, 3104, 3105)");
            TestDatabase.Execute("DELETE FROM TVOUCHER WHERE VOUCHERID IN (3103, 3104, 3105)");
            TestDatabase.Execute("DELETE FROM TCOLLECTION WHERE COLLECTIONID IN (3106, 3107)");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 3101");
            // Type 3101 names 3102 as its cash account.
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID, CASHACCOUNTID) VALUES (3101, 'CSH', 'Cash', -1, 1, 1, 3102)");
            // Cashier 7: voucher 3103 of 2026-05-04 (500 in, 120 out of cash), voucher 3104 of the day before; voucher 3105 is cashier 8's.
            TestDatabase.Execute("INSERT INTO TVOUCHER (VOUCHERID, VOUCHERDATE, OUID, BIZTRANSACTIONTYPEID, MODIFIEDBYID) VALUES (3103, '2026-05-04', 1, 3101, 7), (3104, '2026-05-03', 1, 3101, 7), (3105, '2026-05-04', 1, 3101, 8)");
            TestDatabase.Execute("INSERT INTO TVOUCHERDETAIL (VOUCHERDETAILID, VOUCHERID, VOUCHERACCOUNTID, DETAILTYPE, VOUCHERAMOUNT) VALUES "
                + "(31031, 3103, 3102, 0, 500), (31032, 3103, 3102, 1, 120), (31041, 3104, 3102, 0, 1000), (31051, 3105, 3102, 0, 900)");
            // Cashier 7 collects 45 on the voucher day and 99 on the next day.
            TestDatabase.Execute("INSERT INTO TCOLLECTION (COLLECTIONID, OUID, COLLECTIONDATE, TOTALCOLLECTION, MODIFIEDBYID) VALUES (3106, 1, '2026-05-04', 45, 7), (3107, 1, '2026-05-05', 99, 7)");
            // 2026-05-04 as epoch milliseconds.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Date\",\"FieldValue\":\"1777852800000\"},{\"FieldName\":\"ModifiedById\",\"FieldValue\":\"7\"},{\"FieldName\":\"OUId\",\"FieldValue\":\"1\"}]}]}";

            string json = (string)Program.Run("CounterOperationBLL", "GetCashierTransafer", new[] { criteria }, TestDatabase.Login());

            List<CounterOperationClosingDTO> balances = JsonConvert.DeserializeObject<List<CounterOperationClosingDTO>>(json);
            // 500 − 120 + 45 = 425. The 1000 of the day before, cashier 8's 900 and the next day's
            // collection of 99 are all left out.
            Assert.Equal(new[] { 425.0 }, balances.Select(b => (double)b.BalanceAmount));
        }

        [Fact]
        public void GetCounterTransactionsGivesTheOperationsCashPerInstrument()
        {
            // Instrument lines are removed before the instruments and voucher rows they point at.
            TestDatabase.Execute("DELETE FROM TINSTRUMENT WHERE INSTRUMENTLINEID IN (31101, 31102, 31103)");
            TestDatabase.Execute("DELETE FROM MINSTRUMENT WHERE INSTRUMENTID IN (3110, 3111)");
            TestDatabase.Execute("DELETE FROM TVOUCHERDETAIL WHERE VOUCHERID IN (3103, 3104, 3105)");
            TestDatabase.Execute("DELETE FROM TVOUCHER WHERE VOUCHERID IN (3103, 3104, 3105)");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 3101");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID, CASHACCOUNTID) VALUES (3101, 'CSH', 'Cash', -1, 1, 1, 3102)");
            // Operation 3108: voucher 3103 takes 500 into cash (200 in cash, 300 by card) and pays 120 out in cash; voucher 3104 takes
            // 300 into cash with no instrument and 70 on another account. Voucher 3105 is operation 3109's.
            TestDatabase.Execute("INSERT INTO TVOUCHER (VOUCHERID, VOUCHERDATE, OUID, BIZTRANSACTIONTYPEID, COUNTEROPERATIONID) VALUES (3103, '2026-05-04', 1, 3101, 3108), (3104, '2026-05-04', 1, 3101, 3108), (3105, '2026-05-04', 1, 3101, 3109)");
            TestDatabase.Execute("INSERT INTO TVOUCHERDETAIL (VOUCHERDETAILID, VOUCHERID, VOUCHERACCOUNTID, DETAILTYPE, VOUCHERAMOUNT) VALUES "
                + "(31031, 3103, 3102, 0, 500), (31032, 3103, 3102, 1, 120), (31041, 3104, 3102, 0, 300), (31042, 3104, 3199, 0, 70), (31051, 3105, 3102, 0, 900)");
            // The expected rows show type 0 as Cash and type 5 as CC.
            TestDatabase.Execute("INSERT INTO MINSTRUMENT (INSTRUMENTID, INSTRUMENTNAME, INSTRUMENTTYPE) VALUES (3110, 'Cash', 0), (3111, 'Card', 5)");
            TestDatabase.Execute("INSERT INTO TINSTRUMENT (INSTRUMENTLINEID, VOUCHERDETAILID, INSTRUMENTID, INSTRUMENTAMOUNT) VALUES (31101, 31031, 3110, 200), (31102, 31031, 3111, 300), (31103, 31032, 3110, 120)");
            // Only the operation id is given, with no OperationType.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"CounterOperationId\",\"FieldValue\":\"3108\"}]}]}";

            string json = (string)Program.Run("CounterOperationBLL", "GetCounterTransactions", new[] { criteria }, TestDatabase.Login());

            List<CounterOperationClosingDTO> rows = JsonConvert.DeserializeObject<List<CounterOperationClosingDTO>>(json);
            // Card receives 300. Cash receives 200 and pays 120, leaving 80. The 300 of voucher
            // 3104, which has no instrument line, is shown as Others. The 70 on account 3199 and
            // voucher 3105 do not appear. The rows are sorted as strings because the order is not
            // fixed.
            Assert.Equal(new[] { "Card CC 300 0 300", "Cash Cash 200 120 80", "Others Others 300 0 300" }, rows.Select(r => r.InstrumenName + " " + r.InstrumentType + " " + (double)r.Receipt + " " + (double)r.Payment + " " + (double)r.Amount).OrderBy(r => r));
        }
    }
}
