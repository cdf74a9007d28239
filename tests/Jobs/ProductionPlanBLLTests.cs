using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.ProductionPlan;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class ProductionPlanBLLTests
    {
        /// <summary>
        /// Plans PP/00001 (one line) and PP/00002 (one line) of transaction type 1351.
        /// </summary>
        private static void SetUp()
        {
            TestDatabase.Execute("DELETE FROM TPRODUCTIONPLANDETAIL");
            TestDatabase.Execute("DELETE FROM TPRODUCTIONPLAN");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 1351");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 1351");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (1351, 'FG', 'Finished good')");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (1351, 'PP', -1, 1, 1)");
            TestDatabase.Execute("INSERT INTO TPRODUCTIONPLAN (PRODUCTIONPLANID, PRODUCTIONPLANDATE, OUID, BIZTRANSACTIONTYPEID, PRODUCTIONPLANNUMBER, REFERENCENUMBER, PERIODID) VALUES "
                + "(913301, '2026-12-13', 1, 1351, 'PP/00001', 'R-1', 1), (913302, '2026-12-14', 1, 1351, 'PP/00002', 'R-2', 1)");
            TestDatabase.Execute("INSERT INTO TPRODUCTIONPLANDETAIL (PRODUCTIONPLANDETAILID, PRODUCTIONPLANID, SLNO, ITEMID, TOTALBATCHQUANTITY) VALUES (913311, 913301, 1, 1351, 20), (913321, 913302, 1, 1351, 30)");
        }

        private static string Criteria(string Field, string Value)
        {
            return "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"" + Field + "\",\"FieldValue\":\"" + Value + "\",\"OperationType\":\"EqualTo\"}]}]}";
        }

        [Fact]
        public void GetSelectListProductionPlanGivesOnlyTheMatchingPlans()
        {
            SetUp();

            string json = (string)Program.Run("ProductionPlanBLL", "GetSelectListProductionPlan", new[] { Criteria("ProductionPlanNumber", "PP/00002") }, TestDatabase.Login());

            Assert.Equal(new[] { "913302 PP/00002 R-2 2026-12-14" }, JsonConvert.DeserializeObject<List<ProductionPlanPicklistDTO>>(json)
                .Select(p => p.Id + " " + p.ProductionPlanNumber + " " + p.ReferenceNumber + " " + p.ProductionPlanDate.ToString("yyyy-MM-dd")));
        }

        [Fact]
        public void GetSelectListPlanDetailGivesOnlyTheMatchingPlans()
        {
            SetUp();

            string json = (string)Program.Run("ProductionPlanBLL", "GetSelectListPlanDetail", new[] { Criteria("ProductionPlanNumber", "PP/00001") }, TestDatabase.Login());

            Assert.Equal(new[] { "913301 PP/00001" }, JsonConvert.DeserializeObject<List<ProductionPlanPicklistDTO>>(json).Select(p => p.Id + " " + p.ProductionPlanNumber));
        }
    }
}
