/*
 * Checks that GetSelectListMaterialGroup, run through Program.Run, filters material groups by an
 * In criterion on Code and returns them as picklist JSON.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.MaterialGroup;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class MaterialGroupBLLTests
    {
        [Fact]
        public void SelectListHoldsOnlyTheGroupsWhoseCodeIsInTheCriteria()
        {
            TestDatabase.Execute("DELETE FROM MMATERIALGROUP");
            TestDatabase.Execute("INSERT INTO MMATERIALGROUP (MATERIALGROUPID, MATERIALGROUPCODE, MATERIALGROUPNAME) VALUES (1, 'RAW', 'Raw material'), (2, 'PKG', 'Packing'), (3, 'FIN', 'Finished')");
            // An In operation takes a comma-separated list: RAW,FIN selects groups 1 and 3 and
            // leaves PKG out.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Code\",\"FieldValue\":\"RAW,FIN\",\"OperationType\":\"In\"}]}]}";

            string json = (string)Program.Run("MaterialGroupBLL", "GetSelectListMaterialGroup", new[] { criteria }, TestDatabase.Login());

            List<MaterialGroupPicklistDTO> groups = JsonConvert.DeserializeObject<List<MaterialGroupPicklistDTO>>(json);
            // Sorting by Id keeps the check independent of the order the list comes back in.
            Assert.Equal(new[] { "1 RAW Raw material", "3 FIN Finished" }, groups.OrderBy(g => g.Id).Select(g => g.Id + " " + g.Code + " " + g.Name));
        }
    }
}
