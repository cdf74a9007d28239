/*
 * Checks CostingBLL's cost-head set lookups, its purchase cost list and BudgetUpdating against
 * rows written by SetUp. SetUp empties the costing and cost-head tables, child tables first, and
 * inserts two costings, so each test sees only these rows. The second costing is there to show
 * that filters by costing leave out its RM2 rate of 9. Criteria builds a one-field equality
 * filter. Lookups return JSON read into DTOs; BudgetUpdating returns a message, and the test reads
 * the stored rows back.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.Costing;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class CostingBLLTests
    {
        /// <summary>
        /// Cost head sets SET1 (Freight, Labour) and SET2 (Labour); a budget costing of order SO-913301
        /// for FG with its material lines RM1 (5 at 6) and RM2 (2 at 4), and costing 913302 of another
        /// order with RM2 (1 at 9).
        /// </summary>
        private static void SetUp()
        {
            // Child tables are cleared before their parents (expense, process, material, detail,
            // then costing), so no row is left pointing at a removed parent.
            TestDatabase.Execute("DELETE FROM TCOSTINGEXPENSE");
            TestDatabase.Execute("DELETE FROM TCOSTINGPROCESS");
            TestDatabase.Execute("DELETE FROM TCOSTINGMATERIAL");
            TestDatabase.Execute("DELETE FROM TCOSTINGDETAIL");
            TestDatabase.Execute("DELETE FROM TCOSTING");
            TestDatabase.Execute("DELETE FROM MCOSTHEADSETDETAIL");
            TestDatabase.Execute("DELETE FROM MCOSTHEADSET");
            TestDatabase.Execute("DELETE FROM MCOSTHEAD");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID = 913301");
            // The three item ids are removed before they are inserted again, so a rerun does not
            // fail on them.
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID BETWEEN 913301 AND 913303");
            TestDatabase.Execute("DELETE FROM MUOM WHERE UOMID = 913301");
            TestDatabase.Execute("INSERT INTO MUOM (UOMID, UOMCODE, UOMNAME) VALUES (913301, 'NOS', 'Numbers')");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME, STOCKUOMID, ISMAKEORBUY) VALUES (913301, 'FG', 'Finished good', 913301, 0), "
                + "(913302, 'RM1', 'Raw one', 913301, 1), (913303, 'RM2', 'Raw two', 913301, 1)");
            TestDatabase.Execute("INSERT INTO MCOSTHEAD (COSTHEADID, COSTHEADCODE, COSTHEADNAME) VALUES (913301, 'FRT', 'Freight'), (913302, 'LAB', 'Labour')");
            TestDatabase.Execute("INSERT INTO MCOSTHEADSET (COSTHEADSETID, COSTHEADSETCODE, COSTHEADSETNAME) VALUES (913301, 'SET1', 'Export set'), (913302, 'SET2', 'Local set')");
            TestDatabase.Execute("INSERT INTO MCOSTHEADSETDETAIL (COSTHEADSETDETAILID, COSTHEADSETID, SLNO, COSTHEADID, PARTICULARS) VALUES "
                + "(913301, 913301, 1, 913301, 'Sea freight'), (913302, 913301, 2, 913302, 'Packing labour'), (913303, 913302, 1, 913302, 'Labour')");
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, DOCUMENTNUMBER) VALUES (913301, 'SO-913301')");
            TestDatabase.Execute("INSERT INTO TCOSTING (COSTINGID, OUID, COSTINGTYPE, COSTANALYSISTYPE, COSTINGNUMBER) VALUES (913301, 1, 0, 0, 'SO-913301'), (913302, 1, 0, 0, 'SO-OTHER')");
            TestDatabase.Execute("INSERT INTO TCOSTINGDETAIL (COSTINGDETAILID, COSTINGID, ITEMID, SKUID, QUANTITY) VALUES (913301, 913301, 913301, -1, 10), (913302, 913302, 913301, -1, 1)");
            // Detail 913301 gets RM1 at 6 and RM2 at 4, and detail 913302 gets RM2 at 9. All
            // projected rates start at 0.
            TestDatabase.Execute("INSERT INTO TCOSTINGMATERIAL (COSTINGMATERIALID, COSTINGDETAILID, ITEMID, SKUID, FINALQUANTITY, AVAILABLERATE, PROJECTEDRATE) VALUES "
                + "(913301, 913301, 913302, -1, 5, 6, 0), (913302, 913301, 913303, -1, 2, 4, 0), (913303, 913302, 913303, -1, 1, 9, 0)");
        }

        /// <summary>
        /// Field and Value are placed into the JSON as they are, so they must not contain a quote
        /// or a backslash.
        /// </summary>
        private static string Criteria(string Field, string Value)
        {
            return "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"" + Field + "\",\"FieldValue\":\"" + Value + "\",\"OperationType\":\"EqualTo\"}]}]}";
        }

        [Fact]
        public void CostHeadSetSelectlistGivesTheMatchingSets()
        {
            SetUp();

            // Only SET2 has the code, so SET1 must not appear.
            string json = (string)Program.Run("CostingBLL", "CostHeadSetSelectlist", new[] { Criteria("Code", "SET2") }, TestDatabase.Login());

            Assert.Equal(new[] { "913302 SET2 Local set" }, JsonConvert.DeserializeObject<List<CostHeadSetPicklistDTO>>(json).Select(s => s.Id + " " + s.Code + " " + s.Name));
        }

        [Fact]
        public void GetCostHeadSetGivesTheSetWithItsHeads()
        {
            SetUp();

            string json = (string)Program.Run("CostingBLL", "GetCostHeadSet", new[] { "913301" }, TestDatabase.Login());

            // Sorted by serial because the call's order is not asserted. Only SET1's two heads
            // appear, not SET2's Labour line.
            Assert.Equal(new[] { "SET1 1 FRT Freight Sea freight", "SET1 2 LAB Labour Packing labour" }, JsonConvert.DeserializeObject<List<CostHeadSetDTO>>(json)
                .OrderBy(h => h.SlNo).Select(h => h.CostHeadSetCode + " " + h.SlNo + " " + h.CostHeadCode + " " + h.CostHeadName + " " + h.Particulars));
        }

        [Fact]
        public void PurchaseCostGivesTheCostingsMaterialsWithTheirRates()
        {
            SetUp();

            string json = (string)Program.Run("CostingBLL", "PurchaseCost", new[] { Criteria("CostingId", "913301") }, TestDatabase.Login());

            // The code of SKU -1 is read from MSKU, because SetUp does not write that row.
            string none = TestDatabase.Rows("SELECT SKUCODE FROM MSKU WHERE SKUID = -1")[0];
            // Only costing 913301's materials appear, with RM2 at 4, not the 9 of the other
            // costing. The strings are sorted because the order is not fixed.
            Assert.Equal(new[] { "RM1 " + none + " NOS 6", "RM2 " + none + " NOS 4" }, JsonConvert.DeserializeObject<List<PurchaseCostDTO>>(json)
                .Select(c => c.ItemCode + " " + c.SKUCode + " " + c.UOMCode + " " + (double)c.AvailableCost).OrderBy(c => c));
        }

        [Fact]
        public void BudgetUpdatingStoresTheExpensesAndProjectedRatesOfTheCostingLine()
        {
            SetUp();
            CostingDTO costing = new CostingDTO();
            costing.CostingDetailId = 913301;
            costing.DocumentId = 913301;
            costing.CostingType = 0;
            // Two at 50 gives the cost of 100 that the stored expense must keep.
            costing.CostExpancesDTO.Add(new CostExpancesDTO { Particulars = "Freight", Number = 2, Rate = 50, CurrencyId = -1, CurrencyConversion = 1, Cost = 100, CostHeadId = 913301 });
            // Projected rate 7 for RM1 on this costing line.
            costing.CostPurchaseDTO.Add(new CostPurchaseDTO { ItemId = 913302, SKUId = -1, ProjectedCost = 7 });

            object result = Program.Run("CostingBLL", "BudgetUpdating", new[] { JsonConvert.SerializeObject(costing) }, TestDatabase.Login());

            Assert.Equal("Details Updated", result);
            // The single expense row is stored under detail 913301 with type 0.
            Assert.Equal(new[] { "913301 0 Freight 2 50 100 913301" }, TestDatabase.Rows("SELECT COSTINGDETAILID, TYPE, PARTICULARS, NUMBER, RATEFC, COST, COSTHEADID FROM TCOSTINGEXPENSE"));
            // RM1's projected value is 5 × 7 = 35. Material 913303 of the other costing keeps rate
            // 0. The UNION's second branch gives a null third column, which Replace strips so that
            // row reads "913303 0".
            Assert.Equal(new[] { "913301 7 35", "913303 0" }, TestDatabase.Rows("SELECT COSTINGMATERIALID, PROJECTEDRATE, MATERIALPROJECTEDVALUE FROM TCOSTINGMATERIAL WHERE COSTINGMATERIALID = 913301 UNION ALL SELECT COSTINGMATERIALID, PROJECTEDRATE, NULL FROM TCOSTINGMATERIAL WHERE COSTINGMATERIALID = 913303").Select(r => r.Replace(" null", "")));
            // The detail's expense cost is the 100 of its one expense.
            Assert.Equal(new[] { "913301 100" }, TestDatabase.Rows("SELECT COSTINGDETAILID, EXPENSECOST FROM TCOSTINGDETAIL WHERE COSTINGDETAILID = 913301"));
        }
    }
}
