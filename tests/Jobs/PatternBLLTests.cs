/*
 * Checks the pattern logic through Program.Run: the select list with its parameter set ids, saving
 * a pattern with a line, loading an item's patterns with their lines, building filtered SQL from
 * criteria, deleting, and the pattern list report. The constructor empties the pattern detail and
 * pattern tables, detail first, and each test seeds any items, parties, SKUs or parameter sets it
 * reads.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.Pattern;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class PatternBLLTests
    {
        public PatternBLLTests()
        {
            TestDatabase.Execute("DELETE FROM MPATTERNDETAIL");
            TestDatabase.Execute("DELETE FROM MPATTERN");
        }

        [Fact]
        public void SelectListHoldsOnlyTheMatchingPatternsWithTheirParameterSets()
        {
            // The four parameter sets are cleared by id and reinserted, so the patterns below can
            // reference them on every run.
            TestDatabase.Execute("DELETE FROM MPARAMETERSET WHERE PARAMETERSETID BETWEEN 11 AND 14");
            TestDatabase.Execute("INSERT INTO MPARAMETERSET (PARAMETERSETID, PARAMETERSETCODE, PARAMETERSETNAME) VALUES (11, 'GS', 'Green sand'), (12, 'PR', 'Pouring'), (13, 'GSL', 'Green sand large'), (14, 'PRL', 'Pouring large')");
            // Pump body is the one name without Valve, so the Like filter must drop pattern 2
            // while keeping both valve housings and their two parameter set ids.
            TestDatabase.Execute("INSERT INTO MPATTERN (PATTERNID, PATTERNCODE, PATTERNNAME, PARAMETERSETID, POURINGPARAMETERSETID) VALUES "
                + "(1, 'VH1', 'Valve housing', 11, 12), (2, 'PB1', 'Pump body', 11, 12), (3, 'VH2', 'Valve housing large', 13, 14)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Name\",\"FieldValue\":\"Valve\",\"OperationType\":\"Like\"}]}]}";

            string json = (string)Program.Run("PatternBLL", "GetSelectListPattern", new[] { criteria }, TestDatabase.Login());

            List<PatternPicklistDTO> patterns = JsonConvert.DeserializeObject<List<PatternPicklistDTO>>(json);
            Assert.Equal(new[] { "1 VH1 Valve housing 11 12", "3 VH2 Valve housing large 13 14" },
                patterns.OrderBy(p => p.Id).Select(p => p.Id + " " + p.Code + " " + p.Name + " " + p.ParameterSetId + " " + p.PouringParameterSetId));
        }

        [Fact]
        public void SaveOfANewPatternStoresIt()
        {
            // The line carries no serial number, yet the detail check below expects SLNO 1 on the
            // stored row.
            string json = "{\"PatternId\":0,\"PatternCode\":\"VH1\",\"PatternName\":\"Valve housing\",\"PatternType\":1,\"ParameterSetId\":11,"
                + "\"PatternPouringWeight\":42.5,\"PatternRemarks\":\"Two cavities\",\"PatternDetailArray\":[{\"PatternDetailId\":0,\"ItemId\":1471,\"SKUId\":-1,\"PatternDetailQuantity\":2}]}";

            int id = (int)Program.Run("PatternBLL", "SavePattern", new[] { json }, TestDatabase.Login());

            // A single row is expected, so the new pattern must be the only one in the table after
            // the constructor's cleanup; weight 42.5 must survive unrounded.
            Assert.Equal(new[] { id + " VH1 Valve housing 1 11 42.5 Two cavities" },
                TestDatabase.Rows("SELECT PATTERNID, PATTERNCODE, PATTERNNAME, PATTERNTYPE, PARAMETERSETID, POURINGWEIGHT, REMARKS FROM MPATTERN"));
            Assert.Equal(new[] { id + " 1 1471 2" }, TestDatabase.Rows("SELECT PATTERNID, SLNO, ITEMID, QUANTITY FROM MPATTERNDETAIL"));
        }

        [Fact]
        public void GetPatternGivesThePatternsOfTheItemWithTheirLines()
        {
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID IN (1471, 1472)");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (1471, 'VALVE', 'Valve'), (1472, 'RING', 'Ring')");
            // Pattern 6 belongs to the same item but has no lines, and pattern 7 belongs to
            // another item, so only 5 and 6 should be returned.
            TestDatabase.Execute("INSERT INTO MPATTERN (PATTERNID, PATTERNCODE, PATTERNNAME, ITEMID) VALUES (5, 'VH1', 'Valve housing', 1471), (6, 'VH2', 'Valve cover', 1471), (7, 'RG1', 'Ring', 1472)");
            TestDatabase.Execute("INSERT INTO MPATTERNDETAIL (PATTERNDETAILID, PATTERNID, SLNO, ITEMID, QUANTITY) VALUES (51, 5, 1, 1471, 2), (52, 5, 2, 1472, 1)");

            string json = (string)Program.Run("PatternBLL", "GetPattern", new[] { "1471" }, TestDatabase.Login());

            List<PatternDTO> patterns = JsonConvert.DeserializeObject<List<PatternDTO>>(json);
            // For a pattern with no lines, string.Join over an empty array gives an empty string,
            // so the expectation is VH2 followed by a space, and PatternDetailArray must be an
            // empty list rather than null.
            Assert.Equal(new[] { "VH1 VALVE 2,RING 1", "VH2 " },
                patterns.OrderBy(p => p.PatternId).Select(p => p.PatternCode + " " + string.Join(",", p.PatternDetailArray.Select(d => d.ItemCode + " " + d.PatternDetailQuantity))));
        }

        [Fact]
        public void ApplyGetSelectListPatternAddsTheCriteriaOnTheirColumns()
        {
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ItemId\",\"FieldValue\":\"1472\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"Code\",\"FieldValue\":\"VH\",\"OperationType\":\"Like\"}]}]}";

            // ApplyGetSelectListPattern takes a base query and criteria and returns SQL text; the
            // aliases mp and mpd in the base query are the ones the mapped columns are expected to
            // use.
            string sql = (string)Program.Run("PatternBLL", "ApplyGetSelectListPattern", new[] { "select mp.PATTERNID from MPATTERN mp, MPATTERNDETAIL mpd where mp.PATTERNID = mpd.PATTERNID", criteria }, TestDatabase.Login());

            // The ItemId criterion maps to the detail table's item column, with the value written
            // as a quoted literal.
            Assert.Contains("mpd.ITEMID = '1472'", sql);
            Assert.Contains("mp.PATTERNCODE", sql);
        }

        [Fact]
        public void DeleteRemovesOnlyThePattern()
        {
            // Neither pattern has detail rows, so this checks only that the header with id 1 goes
            // and pattern 2 stays.
            TestDatabase.Execute("INSERT INTO MPATTERN (PATTERNID, PATTERNCODE, PATTERNNAME) VALUES (1, 'VH1', 'Valve housing'), (2, 'PB1', 'Pump body')");

            bool deleted = (bool)Program.Run("PatternBLL", "DeletePattern", new[] { "1" }, TestDatabase.Login());

            Assert.True(deleted);
            Assert.Equal(new[] { "2" }, TestDatabase.Rows("SELECT PATTERNID FROM MPATTERN"));
        }
    
        [Fact]
        public void ReportListsTheLinesOfThePatternsOfTheTypeWithTheirCavity()
        {
            // Each fixed id is deleted before it is inserted, so reruns start from the same party,
            // items, SKU and parameter set.
            TestDatabase.Execute("DELETE FROM MPARTY WHERE PARTYID = 1231");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID IN (1232, 1233)");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 1234");
            TestDatabase.Execute("DELETE FROM MPARAMETERSET WHERE PARAMETERSETID = 1235");
            TestDatabase.Execute("INSERT INTO MPARTY (PARTYID, PARTYCODE, PARTYNAME) VALUES (1231, 'FDY', 'Foundry')");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (1232, 'VALVE', 'Valve'), (1233, 'CAST', 'Valve casting')");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME, ITEMID) VALUES (1234, 'CAST-STD', 'Standard', 1233)");
            TestDatabase.Execute("INSERT INTO MPARAMETERSET (PARAMETERSETID, PARAMETERSETNAME) VALUES (1235, 'Green sand')");
            // Both patterns share party, item and parameter set and differ only in PatternType, so
            // the type criterion alone decides which pattern's lines appear.
            TestDatabase.Execute("INSERT INTO MPATTERN (PATTERNID, PATTERNCODE, PATTERNNAME, PATTERNTYPE, PARTYID, ITEMID, PARAMETERSETID) VALUES "
                + "(1, 'VH1', 'Valve housing', 1, 1231, 1232, 1235), (2, 'VH2', 'Valve housing core', 2, 1231, 1232, 1235)");
            // Pattern 1 has two lines with quantities 2 and 3; pattern 2's single line should be
            // filtered out with its header.
            TestDatabase.Execute("INSERT INTO MPATTERNDETAIL (PATTERNDETAILID, PATTERNID, SLNO, ITEMID, SKUID, QUANTITY) VALUES (3, 1, 1, 1233, 1234, 2), (4, 1, 2, 1233, 1234, 3), (5, 2, 1, 1233, 1234, 1)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"PatternType\",\"FieldValue\":\"1\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("PatternBLL", "GETPatternReport", new[] { "0", "-1", "-1", criteria }, TestDatabase.Login());

            List<PatternListReportDTO> lines = JsonConvert.DeserializeObject<List<PatternListReportDTO>>(json);
            // The expected cavity of 5 on both lines equals the sum of VH1's line quantities, 2 +
            // 3, while each line keeps its own quantity.
            Assert.Equal(new[] { "VH1 1 5 Green sand CAST Standard 2", "VH1 2 5 Green sand CAST Standard 3" },
                lines.OrderBy(l => l.SlNo).Select(l => l.PatternCode + " " + l.SlNo + " " + l.Cavity + " " + l.ParameterSetName + " " + l.DetailItemCode + " " + l.SKUName + " " + l.Quantity));
        }
    }
}
