using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.ProcessGroup;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class ProcessGroupBLLTests
    {
        [Fact]
        public void DeleteRemovesOnlyTheGroupWithItsLines()
        {
            TestDatabase.Execute("DELETE FROM TPROCESSGROUPDETAIL");
            TestDatabase.Execute("DELETE FROM TPROCESSGROUP");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 1211");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (1211, 'PG', 1, 1, 1)");
            TestDatabase.Execute("INSERT INTO TPROCESSGROUP (PROCESSGROUPID, BIZTRANSACTIONTYPEID, PROCESSGROUPNUMBER) VALUES (1, 1211, 'PG/001'), (2, 1211, 'PG/002')");
            TestDatabase.Execute("INSERT INTO TPROCESSGROUPDETAIL (PROCESSGROUPDETAILID, PROCESSGROUPID, SLNO) VALUES (11, 1, 1), (12, 1, 2), (21, 2, 1)");

            bool deleted = (bool)Program.Run("ProcessGroupBLL", "Delete", new[] { "1" }, TestDatabase.Login());

            Assert.True(deleted);
            Assert.Equal(new[] { "2" }, TestDatabase.Rows("SELECT PROCESSGROUPID FROM TPROCESSGROUP"));
            Assert.Equal(new[] { "21" }, TestDatabase.Rows("SELECT PROCESSGROUPDETAILID FROM TPROCESSGROUPDETAIL"));
        }

        [Fact]
        public void SelectListHoldsEachGroupWithLinesOfTheTransactionTypeOnce()
        {
            TestDatabase.Execute("DELETE FROM TPROCESSGROUPDETAIL");
            TestDatabase.Execute("DELETE FROM TPROCESSGROUP");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID IN (1211, 1212)");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (1211, 'PG', 1, 1, 1), (1212, 'DG', 1, 1, 1)");
            TestDatabase.Execute("INSERT INTO TPROCESSGROUP (PROCESSGROUPID, BIZTRANSACTIONTYPEID, PROCESSGROUPNUMBER) VALUES (1, 1211, 'PG/001'), (2, 1211, 'PG/002'), (3, 1212, 'DG/001')");
            TestDatabase.Execute("INSERT INTO TPROCESSGROUPDETAIL (PROCESSGROUPDETAILID, PROCESSGROUPID, SLNO) VALUES (11, 1, 1), (12, 1, 2), (13, 3, 1)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"BizTransactionTypeId\",\"FieldValue\":\"1211\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("ProcessGroupBLL", "GetSelectListProcessGroup", new[] { criteria }, TestDatabase.Login());

            List<ProcessGroupPicklistDTO> groups = JsonConvert.DeserializeObject<List<ProcessGroupPicklistDTO>>(json);
            Assert.Equal(new[] { "1 PG/001" }, groups.Select(g => g.ProcessGroupPicklistId + " " + g.ProcessGroupPicklistProcessGroupNumber));
        }
    }
}
