/*
 * Checks duty tariffs and their dated versions, whose lines assign a duty table to a tariff. The
 * constructor clears version lines, versions and tariffs before each test. Duty tables, items and
 * MGCM rows live in shared tables, so each test deletes and reinserts only the ids it uses. The
 * tests cover the select list, saving a new tariff, reading version details, adding and rewriting
 * versions, and deleting a tariff together with everything under it.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.DutyTariff;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class DutyTariffBLLTests
    {
        public DutyTariffBLLTests()
        {
            TestDatabase.Execute("DELETE FROM MDUTYTARIFFVERSIONDETAIL");
            TestDatabase.Execute("DELETE FROM MDUTYTARIFFVERSION");
            TestDatabase.Execute("DELETE FROM MDUTYTARIFF");
        }

        [Fact]
        public void SelectListHoldsOnlyTheDutyTariffsOfTheCriteria()
        {
            TestDatabase.Execute("INSERT INTO MDUTYTARIFF (DUTYTARIFFID, DUTYTARIFFCODE, DUTYTARIFFNAME) VALUES (1, '8471', 'Computers'), (2, '8517', 'Phones')");
            // No OperationType is given. With codes 8471 and 8517 seeded, only the tariff whose
            // code equals 8517 comes back.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Code\",\"FieldValue\":\"8517\"}]}]}";

            string json = (string)Program.Run("DutyTariffBLL", "GetSelectListDutyTariff", new[] { criteria }, TestDatabase.Login());

            List<DutyTariffPicklistDTO> tariffs = JsonConvert.DeserializeObject<List<DutyTariffPicklistDTO>>(json);
            Assert.Equal(new[] { "2 8517 Phones" }, tariffs.Select(t => t.Id + " " + t.Code + " " + t.Name));
        }

        [Fact]
        public void SaveOfANewDutyTariffStoresItWithItsVersionLines()
        {
            TestDatabase.Execute("DELETE FROM MDUTYTABLE WHERE DUTYTABLEID = 951");
            TestDatabase.Execute("INSERT INTO MDUTYTABLE (DUTYTABLEID, DUTYTABLECODE) VALUES (951, 'GST18')");
            // The tariff, version and line ids are all 0, so everything is new. The line's
            // DutyTariffId of 0 has to end up as the new tariff's id.
            string json = "{\"DutyTariffId\":0,\"DutyTariffCode\":\"8471\",\"DutyTariffName\":\"Computers\",\"DutyTariffTariffType\":1,"
                + "\"DutyTariffVersionDTO\":{\"DutyTariffVersionId\":0,\"DutyTariffVersionWithEffectFrom\":\"2024-04-01\",\"DutyTariffVersionWithEffectTo\":\"2025-03-31\","
                + "\"DutyTariffVersionDetailArray\":[{\"DutyTariffVersionDetailId\":0,\"DutyTariffId\":0,\"DutyTariffCode\":\"8471\",\"DutyTableId\":951}]}}";

            // The job returns the id of the new tariff.
            int id = (int)Program.Run("DutyTariffBLL", "SaveDutyTariffNew", new[] { json }, TestDatabase.Login());

            Assert.Equal(new[] { id + " 8471 Computers 1" }, TestDatabase.Rows("SELECT DUTYTARIFFID, DUTYTARIFFCODE, DUTYTARIFFNAME, TARIFFTYPE FROM MDUTYTARIFF"));
            // The join checks that the single line sits under a version starting 2024-04-01, has
            // SLNO 1, and points at both the new tariff and duty table 951.
            Assert.Equal(new[] { "1 " + id + " 951 2024-04-01" }, TestDatabase.Rows("SELECT d.SLNO, d.DUTYTARIFFID, d.DUTYTABLEID, to_char(v.WITHEFFECTFROM, 'YYYY-MM-DD') FROM MDUTYTARIFFVERSIONDETAIL d JOIN MDUTYTARIFFVERSION v ON v.DUTYTARIFFVERSIONID = d.DUTYTARIFFVERSIONID"));
        }

        [Fact]
        public void DetailsHoldTheVersionLinesOfTheCriteriaTariffWithTheirDutyTables()
        {
            TestDatabase.Execute("DELETE FROM MDUTYTABLE WHERE DUTYTABLEID = 952");
            TestDatabase.Execute("DELETE FROM MGCM WHERE GCMID = 953");
            TestDatabase.Execute("INSERT INTO MDUTYTABLE (DUTYTABLEID, DUTYTABLECODE) VALUES (952, 'GST18')");
            TestDatabase.Execute("INSERT INTO MGCM (GCMID, GCMCODE) VALUES (953, 'DBK')");
            // Both tariffs share drawback 953, whose MGCM code DBK is expected in the result.
            TestDatabase.Execute("INSERT INTO MDUTYTARIFF (DUTYTARIFFID, DUTYTARIFFCODE, DUTYDRAWBACKID) VALUES (1, '8471', 953), (2, '8517', 953)");
            TestDatabase.Execute("INSERT INTO MDUTYTARIFFVERSION (DUTYTARIFFVERSIONID, WITHEFFECTFROM) VALUES (11, '2024-04-01'), (21, '2024-04-01')");
            TestDatabase.Execute("INSERT INTO MDUTYTARIFFVERSIONDETAIL (DUTYTARIFFVERSIONDETAILID, DUTYTARIFFVERSIONID, SLNO, DUTYTARIFFID, DUTYTABLEID) VALUES (12, 11, 1, 1, 952), (22, 21, 1, 2, 952)");
            // Only tariff 2 is requested, so the line of version 11, which belongs to tariff 1,
            // must be left out.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"DutyTariffId\",\"FieldValue\":\"2\"}]}]}";

            string json = (string)Program.Run("DutyTariffBLL", "GetDutyTariffDetails", new[] { criteria }, TestDatabase.Login());

            List<DutyTariffDetailsDTO> details = JsonConvert.DeserializeObject<List<DutyTariffDetailsDTO>>(json);
            // The single row carries the tariff code, version 21, the code of duty table 952 and
            // the drawback code, each joined from its own table.
            Assert.Equal(new[] { "8517 21 GST18 DBK" }, details.Select(d => d.DutyTariffCode + " " + d.DutyTariffVersionId + " " + d.DutyTableCode + " " + d.DutyDrawBackCode));
        }

        [Fact]
        public void SaveOfANewVersionClosesThePreviousVersionTheDayBeforeItStarts()
        {
            TestDatabase.Execute("INSERT INTO MDUTYTARIFF (DUTYTARIFFID, DUTYTARIFFCODE) VALUES (1, '8471')");
            // Version 11 runs from 2024-04-01 to 2025-03-31, and the next insert gives it a line
            // for tariff 1.
            TestDatabase.Execute("INSERT INTO MDUTYTARIFFVERSION (DUTYTARIFFVERSIONID, WITHEFFECTFROM, WITHEFFECTTO) VALUES (11, '2024-04-01', '2025-03-31')");
            TestDatabase.Execute("INSERT INTO MDUTYTARIFFVERSIONDETAIL (DUTYTARIFFVERSIONDETAILID, DUTYTARIFFVERSIONID, SLNO, DUTYTARIFFID) VALUES (12, 11, 1, 1)");
            // The new version starts 2024-10-01, inside the span of version 11, and has a line for
            // the same tariff.
            string json = "{\"DutyTariffVersionId\":0,\"DutyTariffVersionWithEffectFrom\":\"2024-10-01\",\"DutyTariffVersionWithEffectTo\":\"2025-03-31\","
                + "\"DutyTariffVersionDetailArray\":[{\"DutyTariffVersionDetailId\":0,\"DutyTariffId\":1}]}";

            int id = (int)Program.Run("DutyTariffBLL", "SaveDutyTariffVersion", new[] { json, "null", "1" }, TestDatabase.Login());

            // Version 11 now ends on 2024-09-30, the day before the new start. The new version,
            // whose id the job returned, keeps its own end of 2025-03-31.
            Assert.Equal(new[] { "11 2024-09-30", id + " 2025-03-31" }, TestDatabase.Rows("SELECT DUTYTARIFFVERSIONID, to_char(WITHEFFECTTO, 'YYYY-MM-DD') FROM MDUTYTARIFFVERSION ORDER BY WITHEFFECTFROM"));
        }

        [Fact]
        public void SaveOfAnExistingVersionReplacesItsLinesAndMovesTheTariffsItemsToTheNewDutyTable()
        {
            TestDatabase.Execute("DELETE FROM MDUTYTABLE WHERE DUTYTABLEID IN (951, 952)");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 954");
            TestDatabase.Execute("INSERT INTO MDUTYTABLE (DUTYTABLEID, DUTYTABLECODE) VALUES (951, 'GST18'), (952, 'GST12')");
            // Item 954 is bound to tariff 1 with duty table 951, the same table the existing
            // version line uses.
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, GSTTARIFFID, GSTTABLEID) VALUES (954, 'PC', 1, 951)");
            TestDatabase.Execute("INSERT INTO MDUTYTARIFF (DUTYTARIFFID, DUTYTARIFFCODE) VALUES (1, '8471')");
            TestDatabase.Execute("INSERT INTO MDUTYTARIFFVERSION (DUTYTARIFFVERSIONID, WITHEFFECTFROM, WITHEFFECTTO) VALUES (11, '2024-04-01', '2025-03-31')");
            TestDatabase.Execute("INSERT INTO MDUTYTARIFFVERSIONDETAIL (DUTYTARIFFVERSIONDETAILID, DUTYTARIFFVERSIONID, SLNO, DUTYTARIFFID, DUTYTABLEID) VALUES (12, 11, 1, 1, 951)");
            // DutyTariffVersionId 11 names the existing version. Its single line, sent with id 0,
            // now points at duty table 952.
            string json = "{\"DutyTariffVersionId\":11,\"TempUpdateGSTType\":0,\"DutyTariffVersionWithEffectFrom\":\"2024-04-01\",\"DutyTariffVersionWithEffectTo\":\"2025-03-31\","
                + "\"DutyTariffVersionDetailArray\":[{\"DutyTariffVersionDetailId\":0,\"DutyTariffId\":1,\"DutyTableId\":952}]}";

            // Saving an existing version returns that same id, 11.
            Assert.Equal(11, (int)Program.Run("DutyTariffBLL", "SaveDutyTariffVersion", new[] { json, "null", "1" }, TestDatabase.Login()));

            // Only one line remains under version 11, and it points at table 952, so the old line
            // to 951 was replaced rather than added to.
            Assert.Equal(new[] { "11 952" }, TestDatabase.Rows("SELECT DUTYTARIFFVERSIONID, DUTYTABLEID FROM MDUTYTARIFFVERSIONDETAIL"));
            // The item of tariff 1 follows the new line and moves to duty table 952.
            Assert.Equal(new[] { "952" }, TestDatabase.Rows("SELECT GSTTABLEID FROM MITEM WHERE ITEMID = 954"));
        }

        [Fact]
        public void DeleteOfATariffRemovesItWithItsVersionsAndLeavesTheOthers()
        {
            TestDatabase.Execute("INSERT INTO MDUTYTARIFF (DUTYTARIFFID, DUTYTARIFFCODE) VALUES (1, '8471'), (2, '8517')");
            TestDatabase.Execute("INSERT INTO MDUTYTARIFFVERSION (DUTYTARIFFVERSIONID, WITHEFFECTFROM) VALUES (11, '2024-04-01'), (14, '2025-04-01'), (21, '2024-04-01')");
            TestDatabase.Execute("INSERT INTO MDUTYTARIFFVERSIONDETAIL (DUTYTARIFFVERSIONDETAILID, DUTYTARIFFVERSIONID, SLNO, DUTYTARIFFID) VALUES (12, 11, 1, 1), (13, 11, 2, 1), (15, 14, 1, 1), (22, 21, 1, 2)");

            Assert.True((bool)Program.Run("DutyTariffBLL", "DeleteDutyTariffNew", new[] { "1" }, TestDatabase.Login()));

            Assert.Equal(new[] { "2 21 22" }, TestDatabase.Rows("SELECT t.DUTYTARIFFID, v.DUTYTARIFFVERSIONID, d.DUTYTARIFFVERSIONDETAILID FROM MDUTYTARIFF t, MDUTYTARIFFVERSION v, MDUTYTARIFFVERSIONDETAIL d WHERE d.DUTYTARIFFID = t.DUTYTARIFFID AND d.DUTYTARIFFVERSIONID = v.DUTYTARIFFVERSIONID"));
            // Versions are checked apart from the join, so a version left behind without lines
            // would still show up here; only version 21 should remain.
            Assert.Equal(new[] { "21" }, TestDatabase.Rows("SELECT DUTYTARIFFVERSIONID FROM MDUTYTARIFFVERSION"));
        }
    }
}
