using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.ProcessingProduction;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class ProcessingProductionBLLTests
    {
        public ProcessingProductionBLLTests()
        {
            TestDatabase.Execute("DELETE FROM TPRODUCTIONITEM");
            TestDatabase.Execute("DELETE FROM TPROCESSINGPRODUCTION");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID IN (1701, 1702)");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (1701, 'DYE', -1, -1, -1), (1702, 'PRT', -1, -1, -1)");
        }

        [Fact]
        public void GetSelectListProcessingProductionReturnsOnlyTheProductionsOfTheTypeThatHaveItems()
        {
            TestDatabase.Execute("INSERT INTO TPROCESSINGPRODUCTION (PROCESSINGPRODUCTIONID, BIZTRANSACTIONTYPEID, PRODUCTIONNUMBER) VALUES (1, 1701, 'PP-1'), (2, 1702, 'PP-2'), (3, 1701, 'PP-3'), (4, 1701, 'PP-4')");
            TestDatabase.Execute("INSERT INTO TPRODUCTIONITEM (PRODUCTIONITEMID, PROCESSINGPRODUCTIONID, SLNO) VALUES (11, 1, 1), (12, 1, 2), (21, 2, 1), (41, 4, 1)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"BIZTransactionTypeId\",\"FieldValue\":\"1701\",\"OperationType\":\"Equal\"}]}]}";

            string json = (string)Program.Run("ProcessingProductionBLL", "GetSelectListProcessingProduction", new[] { criteria }, TestDatabase.Login());

            List<ProcessingProductionPicklistDTO> rows = JsonConvert.DeserializeObject<List<ProcessingProductionPicklistDTO>>(json);
            Assert.Equal(new[] { "1 PP-1", "4 PP-4" }, rows.Select(r => r.ProcessingProductionPicklistId + " " + r.ProcessingProductionPicklistProductionNumber));
        }

        [Fact]
        public void GetProcessingProductionReturnsTheProduction()
        {
            TestDatabase.Execute("INSERT INTO TPROCESSINGPRODUCTION (PROCESSINGPRODUCTIONID, BIZTRANSACTIONTYPEID, PRODUCTIONNUMBER, PROCESSINGPRODUCTIONDATE, REMARKS) VALUES (1, 1701, 'PP-1', '2026-04-01', 'first dye lot')");

            string json = (string)Program.Run("ProcessingProductionBLL", "GetProcessingProduction", new[] { "1" }, TestDatabase.Login());

            ProcessingProductionDTO production = JsonConvert.DeserializeObject<ProcessingProductionDTO>(json);
            Assert.Equal("PP-1 1701 first dye lot 2026-04-01", production.ProcessingProductionProductionNumber + " " + production.BizTransactionTypeId + " " + production.ProcessingProductionRemarks + " " + production.ProcessingProductionProcessingProductionDate.ToString("yyyy-MM-dd"));
        }
    }
}
