/*
 * Exercises the exemption business layer against a test database through Program.Run. Before each
 * test the exemption table is emptied, and a period, a party and a business transaction type are
 * seeded under fixed IDs. The get and save tests use these rows to check joined codes and the
 * generated number. Covered are the Like-filtered select list, fetching one exemption with its
 * party and period, and saving a new one.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.Exemption;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class ExemptionBLLTests
    {
        public ExemptionBLLTests()
        {
            TestDatabase.Execute("DELETE FROM TEXEMPTION");
            TestDatabase.Execute("DELETE FROM MPERIOD WHERE PERIODID = 783");
            TestDatabase.Execute("DELETE FROM MPARTY WHERE PARTYID = 784");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 781");
            TestDatabase.Execute("INSERT INTO MPERIOD (PERIODID, PERIODCODE, FROMDATE, TODATE) VALUES (783, 'FY24', '2024-04-01', '2025-03-31')");
            TestDatabase.Execute("INSERT INTO MPARTY (PARTYID, PARTYCODE, PARTYNAME) VALUES (784, 'EXP01', 'Exporter one')");
            // Transaction type 781 carries the code EXM, which the save test expects as the prefix
            // of the generated number.
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (781, 'EXM', 1, 1, 783)");
        }

        [Fact]
        public void SelectListHoldsOnlyTheExemptionsOfTheCriteria()
        {
            // A Like on EXM matches exemptions 1 and 3 but not CT3/00001.
            TestDatabase.Execute("INSERT INTO TEXEMPTION (EXEMPTIONID, EXEMPTIONNUMBER) VALUES (1, 'EXM/00001'), (2, 'CT3/00001'), (3, 'EXM/00002')");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Number\",\"FieldValue\":\"EXM\",\"OperationType\":\"Like\"}]}]}";

            string json = (string)Program.Run("ExemptionBLL", "GetSelectListExemption", new[] { "-1", "-1", criteria }, TestDatabase.Login());

            List<ExemptionPicklistDTO> exemptions = JsonConvert.DeserializeObject<List<ExemptionPicklistDTO>>(json);
            Assert.Equal(new[] { "1 EXM/00001", "3 EXM/00002" }, exemptions.OrderBy(e => e.Id).Select(e => e.Id + " " + e.Number));
        }

        [Fact]
        public void GetGivesTheExemptionWithItsPartyAndPeriod()
        {
            // One exemption is tied to period 783 and party 784, so the get must join in FY24,
            // EXP01 and Exporter one.
            TestDatabase.Execute("INSERT INTO TEXEMPTION (EXEMPTIONID, EXEMPTIONNUMBER, EXEMPTIONDATE, PERIODID, PARTYID, EXEMPTIONAMOUNT, BALANCE) VALUES (5, 'EXM/00005', '2024-06-01', 783, 784, 1000, 400)");

            string json = (string)Program.Run("ExemptionBLL", "GetExemption", new[] { "5" }, TestDatabase.Login());

            ExemptionDTO exemption = JsonConvert.DeserializeObject<ExemptionDTO>(json);
            // The date is formatted to its day alone, so any time part in the DTO does not affect
            // the comparison.
            Assert.Equal("5 EXM/00005 2024-06-01 FY24 EXP01 Exporter one 1000 400",
                exemption.ExemptionId + " " + exemption.ExemptionNumber + " " + exemption.ExemptionDate.ToString("yyyy-MM-dd") + " " + exemption.PeriodCode + " "
                + exemption.PartyCode + " " + exemption.PartyName + " " + exemption.ExemptionExemptionAmount + " " + exemption.ExemptionBalance);
        }

        [Fact]
        public void SaveOfANewExemptionGivesItTheNextNumberOfItsTransactionType()
        {
            // The JSON sends ExemptionId 0 and no number, so the number comes from the save using
            // transaction type 781.
            string json = "{\"ExemptionId\":0,\"PeriodId\":783,\"BizTransactionTypeId\":781,\"ExemptionDate\":\"2024-07-15T00:00:00\",\"PartyId\":784,"
                + "\"ExemptionExemptionAmount\":2500,\"ExemptionRemarks\":\"CT-3\"}";

            string number = (string)Program.Run("ExemptionBLL", "SaveExemption", new[] { json }, TestDatabase.Login());

            Assert.StartsWith("EXM/", number);
            // The constructor emptied TEXEMPTION, so exactly one row must exist, holding the
            // returned number and the sent fields.
            Assert.Equal(new[] { number + " 783 781 784 2500 CT-3" },
                TestDatabase.Rows("SELECT EXEMPTIONNUMBER, PERIODID, BIZTRANSACTIONTYPEID, PARTYID, EXEMPTIONAMOUNT, REMARKS FROM TEXEMPTION"));
        }
    }
}
