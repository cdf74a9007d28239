using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.Production;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class ProductionBLLTests
    {
        public ProductionBLLTests()
        {
            TestDatabase.Execute("DELETE FROM TPRODUCTIONSTOPPAGE");
            TestDatabase.Execute("DELETE FROM TPRODUCTIONRESOURCE");
            TestDatabase.Execute("DELETE FROM TPRODUCTIONOPERATION");
            TestDatabase.Execute("DELETE FROM TPRODUCTIONPROCESS");
            TestDatabase.Execute("DELETE FROM TPRODUCTIONITEMS");
            TestDatabase.Execute("DELETE FROM TPRODUCTIONDETAIL");
            TestDatabase.Execute("DELETE FROM TPRODUCTION");
            TestDatabase.Execute("DELETE FROM TPRODUCTIONITEM");
        }

        [Fact]
        public void GetSelectListProductionGivesOnlyTheMatchingProductions()
        {
            TestDatabase.Execute("INSERT INTO TPRODUCTION (PRODUCTIONID, PRODUCTIONNUMBER, PRODUCTIONDATE, REFERENCENUMBER) VALUES (1, 'PR-1', '2026-04-01', 'WO-1'), (2, 'X-2', '2026-04-02', 'WO-2'), (3, 'PR-3', '2026-04-03', 'WO-3'), (4, 'PR-4', '2026-04-04', 'WO-4')");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Number\",\"FieldValue\":\"PR-\",\"OperationType\":\"Like\"}]}]}";

            string json = (string)Program.Run("ProductionBLL", "GetSelectListProduction", new[] { criteria }, TestDatabase.Login());

            List<ProductionPicklistDTO> rows = JsonConvert.DeserializeObject<List<ProductionPicklistDTO>>(json);
            Assert.NotEmpty(rows);
            Assert.All(rows, r => Assert.StartsWith("PR-", r.Number));
            Assert.Contains("1 PR-1 WO-1", rows.Select(r => r.Id + " " + r.Number + " " + r.ReferenceNumber));
            Assert.Equal(rows.Select(r => r.Number).OrderByDescending(n => n), rows.Select(r => r.Number));
        }

        [Fact]
        public void GetProductionDetailsGivesTheLinesOfTheProductionWithTheirItems()
        {
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID IN (1401, 1402)");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (1401, 'SHIRT', 'Shirt'), (1402, 'TROUSER', 'Trouser')");
            TestDatabase.Execute("INSERT INTO TPRODUCTION (PRODUCTIONID, PRODUCTIONNUMBER, PRODUCTIONDATE, REFERENCENUMBER) VALUES (1, 'PR-1', '2026-04-01', 'WO-1'), (2, 'PR-2', '2026-04-02', 'WO-2')");
            TestDatabase.Execute("INSERT INTO TPRODUCTIONDETAIL (PRODUCTIONDETAILID, PRODUCTIONID, SLNO, ITEMID, QUANTITY) VALUES (11, 1, 1, 1401, 40), (21, 2, 1, 1402, 15)");
            TestDatabase.Execute("INSERT INTO TPRODUCTIONITEM (PRODUCTIONITEMID, SLNO, ITEMID) VALUES (31, 1, 1401), (32, 1, 1402)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ProductionId\",\"FieldValue\":\"1\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("ProductionBLL", "GetProductionDetails", new[] { criteria }, TestDatabase.Login());

            List<ProductionDTO> rows = JsonConvert.DeserializeObject<List<ProductionDTO>>(json);
            Assert.Equal(new[] { "PR-1 WO-1 40 SHIRT Shirt" }, rows.Select(r => r.ProductionNumber + " " + r.ProductionReferenceNumber + " " + (double)r.ProductionQuantity + " " + r.ItemCode + " " + r.ItemName));
        }
    }
}
