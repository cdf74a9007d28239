/*
 * Tests the excise payment layer: its picklist filtered by number, saving a new payment with its
 * duty lines, saving a second payment beside the first, and refusing a date outside the payment's
 * period. SetUpPayment empties the excise tables and seeds period 811 and transaction type 801.
 * Payment builds the JSON of a two-line payment for a given date, so each save test calls
 * SetUpPayment first and then passes Payment's result to Program.Run.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.TExcise;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class TExciseBLLTests
    {
        [Fact]
        public void SelectListHoldsOnlyTheDocumentsOfTheCriteria()
        {
            TestDatabase.Execute("DELETE FROM TEXCISE");
            TestDatabase.Execute("INSERT INTO TEXCISE (EXCISEID, EXCISENUMBER) VALUES (1, 'A/1'), (2, 'A/2'), (3, 'A/3')");
            // NotEqualTo on A/2 keeps documents 1 and 3; the list is sorted by id before the
            // comparison because its order is not pinned.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ExciseNumber\",\"FieldValue\":\"A/2\",\"OperationType\":\"NotEqualTo\"}]}]}";

            string json = (string)Program.Run("TExciseBLL", "GetSelectListTExcise", new[] { "0", "0", criteria }, TestDatabase.Login());

            List<TExcisePicklistDTO> documents = JsonConvert.DeserializeObject<List<TExcisePicklistDTO>>(json);
            Assert.Equal(new[] { "1 A/1", "3 A/3" }, documents.OrderBy(d => d.Id).Select(d => d.Id + " " + d.ExciseNumber));
        }
            /// <summary>
            /// Lines are deleted before their headers, and the period and type rows are deleted by
            /// id, so each test starts with no excise documents and a known period 811 running from
            /// 2026-04-01 to 2027-03-31.
            /// </summary>
            private static void SetUpPayment()
        {
            TestDatabase.Execute("DELETE FROM TEXCISEDETAIL");
            TestDatabase.Execute("DELETE FROM TEXCISE");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 801");
            TestDatabase.Execute("DELETE FROM MPERIOD WHERE PERIODID = 811");
            TestDatabase.Execute("INSERT INTO MPERIOD (PERIODID, PERIODCODE, FROMDATE, TODATE) VALUES (811, 'FY26', '2026-04-01', '2027-03-31')");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONCLASSID, OUID, PERIODID, NOGENERATIONTYPE) VALUES (801, 'EXP', -1, 1, 811, 1)");
        }

        private static string Payment(string Date)
        {
            return "{\"TExciseId\":0,\"PeriodId\":811,\"BizTransactionTypeId\":801,\"OUId\":1,\"TExciseExciseNumber\":\"EX-1\",\"TExciseExciseDate\":\"" + Date + "T00:00:00\","
                + "\"TExciseDetailArray\":[{\"TExciseDetailSlno\":1,\"ExciseRegisterId\":-1,\"DutyTariffId\":-1,\"TExciseDetailBedAmount\":100,\"TExciseDetailParticulars\":\"BED\"},"
                + "{\"TExciseDetailSlno\":2,\"ExciseRegisterId\":-1,\"DutyTariffId\":-1,\"TExciseDetailCessAmount\":2,\"TExciseDetailParticulars\":\"Cess\"}]}";
        }

        [Fact]
        public void SaveTExciseStoresThePaymentWithItsLines()
        {
            SetUpPayment();

            int id = (int)Program.Run("TExciseBLL", "SaveTExcise", new[] { Payment("2026-05-10") }, TestDatabase.Login());

            Assert.Equal(new[] { id + " EX-1 2026-05-10 811 801 1" }, TestDatabase.Rows("SELECT EXCISEID, EXCISENUMBER, EXCISEDATE::date::text, PERIODID, BIZTRANSACTIONTYPEID, OUID FROM TEXCISE"));
            Assert.Equal(new[] { id + " 1 BED 100 0", id + " 2 Cess 0 2" }, TestDatabase.Rows("SELECT EXCISEID, SLNO, PARTICULARS, BEDAMOUNT, CESSAMOUNT FROM TEXCISEDETAIL ORDER BY SLNO"));
        }

        [Fact]
        public void SaveTExciseOfASecondPaymentStoresItsLinesBesideTheFirstOnes()
        {
            SetUpPayment();

            int first = (int)Program.Run("TExciseBLL", "SaveTExcise", new[] { Payment("2026-05-10") }, TestDatabase.Login());
            // Replace changes only the excise number, the one place EX-1 occurs, so the second
            // payment differs from the first in number and date alone.
            int second = (int)Program.Run("TExciseBLL", "SaveTExcise", new[] { Payment("2026-05-11").Replace("EX-1", "EX-2") }, TestDatabase.Login());

            Assert.Equal(new[] { first + " 1 BED", first + " 2 Cess", second + " 1 BED", second + " 2 Cess" }, TestDatabase.Rows("SELECT EXCISEID, SLNO, PARTICULARS FROM TEXCISEDETAIL ORDER BY EXCISEID, SLNO"));
        }

        [Fact]
        public void SaveTExciseRefusesADateOutsideThePeriod()
        {
            SetUpPayment();

            // 2027-05-10 falls after the period's end of 2027-03-31, so the save must throw; the
            // error text is checked for the code, and the header count of zero shows nothing was
            // saved.
            System.Exception error = Assert.ThrowsAny<System.Exception>(() => Program.Run("TExciseBLL", "SaveTExcise", new[] { Payment("2027-05-10") }, TestDatabase.Login()));

            Assert.Contains("UNIB0083", error.ToString());
            Assert.Equal(0L, TestDatabase.Scalar("SELECT COUNT(*) FROM TEXCISE"));
        }
    }
}
