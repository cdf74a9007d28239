using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.Indent;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class IndentLibTests
    {
        /// <summary>
        /// Work orders 61 and 62 of OU 1 and the posted figures of their released lines: 611 still to
        /// produce (20 planned, 5 produced), 621 produced in full.
        /// </summary>
        public IndentLibTests()
        {
            TestDatabase.Execute("DELETE FROM TPOSTEDINDENTDETAIL WHERE INDENTDETAILID IN (611, 621)");
            TestDatabase.Execute("DELETE FROM TINDENT WHERE INDENTID IN (61, 62)");
            TestDatabase.Execute("INSERT INTO TINDENT (INDENTID, BIZTRANSACTIONTYPEID, OUID, PERIODID, INDENTDATE, INDENTNUMBER, COMBINEINDENTID, REFERENCEDATE) VALUES (61, 1261, 1, 1, '2026-05-04', 'WO/00061', 61, '2026-05-04'), (62, 1261, 1, 1, '2026-05-05', 'WO/00062', 62, '2026-05-05')");
            TestDatabase.Execute("INSERT INTO TPOSTEDINDENTDETAIL (INDENTDETAILID, INDENTID, COMBINEINDENTID, INDENTNUMBER, RELEASESTATUS, PLANNED, PRODUCED) VALUES (611, 61, 61, 'WO/00061', 3, 20, 5), (621, 62, 62, 'WO/00062', 6, 5, 5)");
        }

        [Fact]
        public void GetCombineIndentPickListGivesTheCombinationsWithReleasedLinesStillToProduce()
        {
            string json = (string)Program.Run("IndentLib", "GetCombineIndentPickList", new[] { "0", "10", "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[]}]}" }, TestDatabase.Login());

            List<IndentPicklistDTO> indents = JsonConvert.DeserializeObject<List<IndentPicklistDTO>>(json);
            Assert.Equal(new[] { "61 WO/00061" }, indents.Where(i => i.CombineIndentId == 61 || i.CombineIndentId == 62).Select(i => i.CombineIndentId + " " + i.IndentNumber));
        }
    }
}
