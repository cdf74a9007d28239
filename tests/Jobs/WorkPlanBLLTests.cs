using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.WorkPlan;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class WorkPlanBLLTests
    {
        [Fact]
        public void SelectListHoldsOnlyTheDocumentsOfTheCriteria()
        {
            TestDatabase.Execute("DELETE FROM TWORKPLAN");
            TestDatabase.Execute("INSERT INTO TWORKPLAN (WORKPLANID, WORKPLANNUMBER) VALUES (1, 'A/1'), (2, 'A/2'), (3, 'A/3')");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"WorkPlanNumber\",\"FieldValue\":\"A/2\",\"OperationType\":\"NotEqualTo\"}]}]}";

            string json = (string)Program.Run("WorkPlanBLL", "GetSelectListWorkPlan", new[] { criteria }, TestDatabase.Login());

            List<WorkPlanPicklistDTO> documents = JsonConvert.DeserializeObject<List<WorkPlanPicklistDTO>>(json);
            Assert.Equal(new[] { "1 A/1", "3 A/3" }, documents.OrderBy(d => d.Id).Select(d => d.Id + " " + d.WorkPlanNumber));
        }
    }
}
