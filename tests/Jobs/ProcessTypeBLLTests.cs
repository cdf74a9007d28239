/*
 * Tests saving, deleting and listing process types with their process lines. xUnit builds a new
 * instance for each test, so the constructor empties both tables before every test. Each test then
 * writes only the rows it needs.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.Process;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class ProcessTypeBLLTests
    {
        public ProcessTypeBLLTests()
        {
            // Detail lines are cleared before their headers, the same child-first order the other
            // test classes use.
            TestDatabase.Execute("DELETE FROM MPROCESSTYPEDETAIL");
            TestDatabase.Execute("DELETE FROM MPROCESSTYPE");
        }

        [Fact]
        public void SaveOfANewProcessTypeStoresItWithItsProcesses()
        {
            string json = "{\"ProcessTypeId\":0,\"ProcessTypeCode\":\"DYE\",\"ProcessTypeName\":\"Dyeing\",\"ProcessTypeCharges\":12.5,"
                + "\"ProcessTypeDetailArray\":[{\"ProcessTypeDetailId\":0,\"ProcessTypeDetailSlNo\":1,\"ProcessId\":31},{\"ProcessTypeDetailId\":0,\"ProcessTypeDetailSlNo\":2,\"ProcessId\":32}]}";

            // Id 0 on the header and on both lines marks them as new. Save returns the new header
            // id as an int, which the assertions use to match the rows in both tables.
            int id = (int)Program.Run("ProcessTypeBLL", "Save", new[] { json }, TestDatabase.Login());

            Assert.Equal(new[] { id + " DYE Dyeing 12.5" }, TestDatabase.Rows("SELECT PROCESSTYPEID, PROCESSTYPECODE, PROCESSTYPENAME, CHARGES FROM MPROCESSTYPE"));
            // Both lines must carry the new header's id, with SLNO and PROCESSID as sent (1 with
            // 31, 2 with 32).
            Assert.Equal(new[] { id + " 1 31", id + " 2 32" }, TestDatabase.Rows("SELECT PROCESSTYPEID, SLNO, PROCESSID FROM MPROCESSTYPEDETAIL ORDER BY SLNO"));
        }

        [Fact]
        public void DeleteRemovesOnlyTheProcessTypeAndItsProcesses()
        {
            TestDatabase.Execute("INSERT INTO MPROCESSTYPE (PROCESSTYPEID, PROCESSTYPECODE, PROCESSTYPENAME) VALUES (1, 'DYE', 'Dyeing'), (2, 'PRT', 'Printing')");
            TestDatabase.Execute("INSERT INTO MPROCESSTYPEDETAIL (PROCESSTYPEDETAILID, PROCESSTYPEID, SLNO, PROCESSID) VALUES (11, 1, 1, 31), (21, 2, 1, 32)");

            bool deleted = (bool)Program.Run("ProcessTypeBLL", "Delete", new[] { "1" }, TestDatabase.Login());

            Assert.True(deleted);
            Assert.Equal(new[] { "2" }, TestDatabase.Rows("SELECT PROCESSTYPEID FROM MPROCESSTYPE"));
            Assert.Equal(new[] { "21" }, TestDatabase.Rows("SELECT PROCESSTYPEDETAILID FROM MPROCESSTYPEDETAIL"));
        }

        [Fact]
        public void GetSelectListProcessTypeGivesOnlyTheMatchingTypes()
        {
            TestDatabase.Execute("INSERT INTO MPROCESSTYPE (PROCESSTYPEID, PROCESSTYPECODE, PROCESSTYPENAME) VALUES (1, 'DYE', 'Dyeing'), (2, 'PRT', 'Printing'), (3, 'DYE2', 'Dyeing twice')");
            // Like "Dyeing" matches both Dyeing and Dyeing twice, but not Printing.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Name\",\"FieldValue\":\"Dyeing\",\"OperationType\":\"Like\"}]}]}";

            string json = (string)Program.Run("ProcessTypeBLL", "GetSelectListProcessType", new[] { criteria }, TestDatabase.Login());

            List<ProcessTypePicklistDTO> types = JsonConvert.DeserializeObject<List<ProcessTypePicklistDTO>>(json);
            Assert.Equal(new[] { "1 DYE Dyeing", "3 DYE2 Dyeing twice" }, types.OrderBy(t => t.Id).Select(t => t.Id + " " + t.Code + " " + t.Name));
        }
    }
}
