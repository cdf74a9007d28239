/*
 * Checks that the process-operation pick list treats a Like criterion on Name as a substring
 * match. It must return Cutting and Painting but not Welding; the table is emptied and three
 * operations are written first.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.ProcessOperation;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class ProcessOperationBLLTests
    {
        [Fact]
        public void SelectListHoldsOnlyTheOperationsWhoseNameMatches()
        {
            TestDatabase.Execute("DELETE FROM MPROCESSOPERATION");
            TestDatabase.Execute("INSERT INTO MPROCESSOPERATION (PROCESSOPERATIONID, PROCESSOPERATIONCODE, PROCESSOPERATIONNAME) VALUES (1, 'CUT', 'Cutting'), (2, 'WLD', 'Welding'), (3, 'PNT', 'Painting')");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Name\",\"FieldValue\":\"ting\",\"OperationType\":\"Like\"}]}]}";

            string json = (string)Program.Run("ProcessOperationBLL", "GetSelectListProcessOperation", new[] { criteria }, TestDatabase.Login());

            List<ProcessOperationPicklistDTO> operations = JsonConvert.DeserializeObject<List<ProcessOperationPicklistDTO>>(json);
            // The results are sorted by Id before they are compared, because the order they come
            // back in is not part of the check.
            Assert.Equal(new[] { "1 CUT Cutting", "3 PNT Painting" }, operations.OrderBy(o => o.Id).Select(o => o.Id + " " + o.Code + " " + o.Name));
        }
    }
}
