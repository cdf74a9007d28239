/*
 * Checks that the target picklist returned by Program.Run holds only the target whose code matches
 * an EqualTo criterion. Of T24 and T25, seeded into an emptied MTARGET, only target 2 should
 * remain, with its code and name.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.Target;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class TargetBLLTests
    {
        [Fact]
        public void SelectListHoldsOnlyTheTargetsOfTheGivenCode()
        {
            TestDatabase.Execute("DELETE FROM MTARGET");
            TestDatabase.Execute("INSERT INTO MTARGET (TARGETID, TARGETCODE, TARGETNAME) VALUES (1, 'T24', 'Sales 2024'), (2, 'T25', 'Sales 2025')");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Code\",\"FieldValue\":\"T25\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("TargetBLL", "GetSelectListTarget", new[] { criteria }, TestDatabase.Login());

            List<TargetPicklistDTO> targets = JsonConvert.DeserializeObject<List<TargetPicklistDTO>>(json);
            Assert.Equal(new[] { "2 T25 Sales 2025" }, targets.Select(t => t.Id + " " + t.Code + " " + t.Name));
        }
    }
}
