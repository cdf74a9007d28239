/*
 * Tests product costing: saving and deleting cost rows, listing a cost analysis's estimates,
 * loading items to be costed, the cost register, the item cost sheet built from a BOM, and the
 * material usage cost of a production. SetUp writes item 1331 with its SKU and unit, cost analyses
 * 1331 and 1332, and one open-ended estimate per analysis in the login's working unit. Tests then
 * add BOMs, routings, categories or productions on top. Decimal DTO fields are cast to double
 * before they are joined into the expected strings, so a value's stored scale does not change the
 * text. Program.Run hands exceptions back wrapped in TargetInvocationException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.Costing;
using TalraVia.DTO.ProductCost;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class ProductCostBLLTests
    {
        /// <summary>
        /// Estimated cost 913101 of item 1331 in the login's unit for cost analysis 1331, and an
        /// estimate of the same item for cost analysis 1332.
        /// </summary>
        private static void SetUp()
        {
            // All product costs are cleared, not just this class's ids, so the reports see only
            // the rows the test writes.
            TestDatabase.Execute("DELETE FROM MPRODUCTCOST");
            TestDatabase.Execute("DELETE FROM MCOSTANALYSIS WHERE COSTANALYSISID IN (1331, 1332)");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 1331");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 1331");
            TestDatabase.Execute("DELETE FROM MUOM WHERE UOMID = 1331");
            // $1 is bound to the login's WorkOUId. The unit is inserted only if missing, so reruns
            // do not fail on it.
            TestDatabase.Execute("INSERT INTO MORGANIZATIONUNIT (OUID, ORGANIZATIONUNITCODE, ORGANIZATIONUNITNAME) VALUES ($1, 'OU1', 'Main') ON CONFLICT (OUID) DO NOTHING", TestDatabase.Login().WorkOUId);
            TestDatabase.Execute("INSERT INTO MCOSTANALYSIS (COSTANALYSISID, COSTANALYSISCODE) VALUES (1331, 'CA1'), (1332, 'CA2')");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (1331, 'GEAR', 'Gear')");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME, ITEMID) VALUES (1331, 'STD', 'Standard', 1331)");
            TestDatabase.Execute("INSERT INTO MUOM (UOMID, UOMCODE, UOMNAME) VALUES (1331, 'NOS', 'Numbers')");
            // 913101 and 913102 differ only in their cost analysis and their costs (40 against
            // 55). This lets a test tell whether the analysis filter was applied.
            TestDatabase.Execute("INSERT INTO MPRODUCTCOST (PRODUCTCOSTID, OUID, TYPE, ITEMID, SKUID, QUANTITY, UOMID, BUYUOMID, FROMDATE, TODATE, MATERIALCOST, MATERIALTOTALCOST, TOTALCOST, COSTANALYSISID) VALUES "
                + "(913101, $1, 1, 1331, 1331, 1, 1331, 1331, '2026-12-01', '9999-12-31', 40, 40, 40, 1331), (913102, $1, 1, 1331, 1331, 1, 1331, 1331, '2026-12-01', '9999-12-31', 55, 55, 55, 1332)", TestDatabase.Login().WorkOUId);
        }

        [Fact]
        public void SaveProductCostStoresTheNewCostsAndRepricesTheOldOnes()
        {
            SetUp();
            // The first entry carries the existing id 913101 with a new material cost of 42. The
            // second has no id and starts later. A single call therefore both updates and inserts.
            List<ProductCostDTO> costs = new List<ProductCostDTO>
            {
                new ProductCostDTO { ProductCostId = 913101, OUId = 1, ItemId = 1331, SKUId = 1331, UOMId = 1331, ProductCostMaterialCost = 42 },
                new ProductCostDTO { OUId = TestDatabase.Login().WorkOUId, ProductCostType = 1, ItemId = 1331, SKUId = 1331, UOMId = 1331, BuyUOMId = 1331, CurrencyId = -1, CostAnalysisId = 1331,
                    ProductCostQuantity = 1, ProductCostFromDate = new DateTime(2027, 1, 1), ProductCostToDate = new DateTime(9999, 12, 31), ProductCostMaterialCost = 45, ProductCostMaterialTotalCost = 47 }
            };

            object saved = Program.Run("ProductCostBLL", "SaveProductCost", new[] { JsonConvert.SerializeObject(costs) }, TestDatabase.Login());

            Assert.Equal(true, saved);
            // 913101 now shows 42 for both MATERIALCOST and TOTALCOST, up from 40. The new row
            // shows material cost 45 and the material total 47 as its TOTALCOST. 913102 is kept
            // out by the analysis filter in the query.
            Assert.Equal(new[] { "2026-12-01 42 42", "2027-01-01 45 47" }, TestDatabase.Rows("SELECT TO_CHAR(FROMDATE, 'YYYY-MM-DD'), MATERIALCOST, TOTALCOST FROM MPRODUCTCOST WHERE COSTANALYSISID = 1331 ORDER BY FROMDATE"));
        }

        [Fact]
        public void SaveProductCostRefusesAnEmptyList()
        {
            SetUp();

            // An empty list is refused with MethodNotAllowedException, which Run hands back inside
            // TargetInvocationException.
            TargetInvocationException thrown = Assert.Throws<TargetInvocationException>(() => Program.Run("ProductCostBLL", "SaveProductCost", new[] { "[]" }, TestDatabase.Login()));

            Assert.IsType<MethodNotAllowedException>(thrown.InnerException);
        }

        [Fact]
        public void GetProductCostGivesTheEstimatesOfTheCostAnalysis()
        {
            SetUp();

            // The arguments are the cost analysis, then 0 and 10. Only 913101 of analysis 1331
            // comes back, not 913102 of analysis 1332.
            string json = (string)Program.Run("ProductCostBLL", "GetProductCost", new[] { "1331", "0", "10" }, TestDatabase.Login());

            Assert.Equal(new[] { "913101 GEAR STD 40" }, JsonConvert.DeserializeObject<List<ProductCostDTO>>(json).Select(c => c.ProductCostId + " " + c.ItemCode + " " + c.SKUCode + " " + (double)c.ProductCostMaterialCost));
        }

        [Fact]
        public void DeleteProductCostRemovesOnlyThatCost()
        {
            SetUp();

            // Delete answers with a fixed message. The remaining 913102 shows that the other
            // analysis's row is kept.
            string answer = (string)Program.Run("ProductCostBLL", "DeleteProductCost", new[] { "913101" }, TestDatabase.Login());

            Assert.Equal("Record deleted..", answer);
            Assert.Equal(new[] { "913102" }, TestDatabase.Rows("SELECT PRODUCTCOSTID FROM MPRODUCTCOST"));
        }

        [Fact]
        public void GetProductCostRegisterReportGivesTheCostsOfThePeriodByCostAnalysis()
        {
            SetUp();
            TestDatabase.Execute("INSERT INTO MPRODUCTCOST (PRODUCTCOSTID, OUID, TYPE, ITEMID, SKUID, QUANTITY, UOMID, BUYUOMID, FROMDATE, TODATE, TOTALCOST, COSTANALYSISID) VALUES "
                + "(913103, $1, 1, 1331, 1331, 1, 1331, 1331, '2026-12-01', '2026-12-31', 10, 1331), (913104, $1, 1, 1331, 1331, 1, 1331, 1331, '2026-12-01', '2026-12-31', 5, 1331), "
                + "(913105, $1, 1, 1331, 1331, 1, 1331, 1331, '2026-11-01', '2026-11-30', 7, 1332)", TestDatabase.Login().WorkOUId);
            // The period bounds are passed as numeric FieldValues. The single expected row holds
            // 15, which is 10 + 5 from 913103 and 913104, both of analysis 1331 within one month.
            // It leaves out 913101, which runs open-ended; 913102; and 913105, which is of the
            // other analysis and an earlier month.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"PeriodFromDate\",\"FieldValue\":\"1796083200000\",\"OperationType\":\"EqualTo\"},"
                + "{\"FieldName\":\"PeriodToDate\",\"FieldValue\":\"1798675200000\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("ProductCostBLL", "GetProductCostRegisterReport", new[] { "1", "0", "10", criteria }, TestDatabase.Login());

            Assert.Equal(new[] { "CA1 GEAR STD 15" }, JsonConvert.DeserializeObject<List<ProductCostRegisterReportDTO>>(json)
                .Select(r => r.CostAnalysisCode + " " + r.ItemCode + " " + r.SKUCode + " " + (double)r.TotalCost));
        }

        [Fact]
        public void GetProductCostRegisterReportOfACostAnalysisGivesEachRowTheTotalsOfTheAnalysis()
        {
            SetUp();
            // 913106 adds material cost 15 and total cost 18 to analysis 1331, beside 913101's 40
            // and 40.
            TestDatabase.Execute("INSERT INTO MPRODUCTCOST (PRODUCTCOSTID, OUID, TYPE, ITEMID, SKUID, QUANTITY, UOMID, BUYUOMID, FROMDATE, TODATE, MATERIALCOST, MATERIALTOTALCOST, TOTALCOST, COSTANALYSISID) VALUES "
                + "(913106, $1, 1, 1331, 1331, 1, 1331, 1331, '2026-11-01', '2026-11-30', 15, 15, 18, 1331)", TestDatabase.Login().WorkOUId);
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"CostAnalysisId\",\"FieldValue\":\"1331\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("ProductCostBLL", "GetProductCostRegisterReport", new[] { "0", "0", "10", criteria }, TestDatabase.Login());

            // Every row carries the analysis totals: material 40 + 15 = 55 and total 40 + 18 = 58.
            // The rows are sorted by MaterialCost because the returned order is not part of the
            // check.
            Assert.Equal(new[] { "CA1 15 55 58", "CA1 40 55 58" }, JsonConvert.DeserializeObject<List<ProductCostRegisterReportDTO>>(json).OrderBy(r => r.MaterialCost)
                .Select(r => r.CostAnalysisCode + " " + (double)r.MaterialCost + " " + (double)r.TotalMaterialCost + " " + (double)r.TotalTotalCost));
        }

        private static string LoadCriteria(string Extra)
        {
            // Extra is spliced after the category attribute inside the same list, so it must start
            // with a comma. An empty string leaves only the category filter.
            return "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"CategoryId\",\"FieldValue\":\"913601\",\"OperationType\":\"EqualTo\"}" + Extra + "]}]}";
        }

        [Fact]
        public void LoadDataForProductCostGivesTheItemsOfTheCriteriaWithTheirSkusUnitsAndPurchaseRatesNumberedAfterTheAnalysissCosts()
        {
            SetUp();
            TestDatabase.Execute("DELETE FROM MITEMCATEGORY WHERE ITEMCATEGORYID = 913601");
            TestDatabase.Execute("INSERT INTO MITEMCATEGORY (ITEMCATEGORYID, ITEMCATEGORYCODE) VALUES (913601, 'COSTED')");
            TestDatabase.Execute("UPDATE MCOSTANALYSIS SET PERIODFROM = '2026-12-01', PERIODTO = '2026-12-31' WHERE COSTANALYSISID = 1331");
            // The item is put in category 913601 so the criteria select it. Its stock and purchase
            // units and its purchase rate of 12.5 give the loader a rate to bring back.
            TestDatabase.Execute("UPDATE MITEM SET CATEGORYID = 913601, STOCKUOMID = 1331, PURCHASEUOMID = 1331, PURCHASERATE = 12.5 WHERE ITEMID = 1331");

            string json = (string)Program.Run("ProductCostBLL", "LoadDataForProductCost", new[] { LoadCriteria(",{\"FieldName\":\"CostAnalysisId\",\"FieldValue\":\"1331\",\"OperationType\":\"EqualTo\"}"), "0", "100" }, TestDatabase.Login());

            // The purchase rate 12.5 comes back as the material cost, and both unit codes are NOS
            // from unit 1331. SlNo 2 follows the one cost, 913101, that analysis 1331 already
            // holds.
            Assert.Equal(new[] { "GEAR STD NOS NOS 12.5 2" }, JsonConvert.DeserializeObject<List<ProductCostDTO>>(json)
                .Select(c => c.ItemCode + " " + c.SKUCode + " " + c.UOMCode + " " + c.BuyUOMCode + " " + (double)c.ProductCostMaterialCost + " " + c.ProductCostSlNo));
        }

        [Fact]
        public void LoadDataForProductCostWantsACostAnalysis()
        {
            SetUp();

            TargetInvocationException thrown = Assert.Throws<TargetInvocationException>(() => Program.Run("ProductCostBLL", "LoadDataForProductCost", new[] { LoadCriteria(""), "0", "100" }, TestDatabase.Login()));

            // Without a CostAnalysisId in the criteria, the call fails with this message. Here the
            // inner exception is read directly.
            Assert.Contains("Please select costanalysis", thrown.InnerException.Message);
        }

        [Fact]
        public void GetItemCostSheetReportGivesTheItemsCostWithItsBomLinesValuedAndTheirTotals()
        {
            SetUp();
            // Routings 913601 and 913621 are both cleared because the cost-sheet test and the
            // register test each write one for item 1331, and either may have run first.
            TestDatabase.Execute("DELETE FROM MROUTINGVERSIONDETAIL WHERE ROUTINGVERSIONID IN (913601, 913621)");
            TestDatabase.Execute("DELETE FROM MROUTINGVERSION WHERE ROUTINGVERSIONID IN (913601, 913621)");
            TestDatabase.Execute("DELETE FROM MROUTING WHERE ROUTINGID IN (913601, 913621)");
            TestDatabase.Execute("DELETE FROM MBOMDETAIL WHERE BOMID = 913601");
            TestDatabase.Execute("DELETE FROM MBOM WHERE BOMID = 913601");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 913602");
            TestDatabase.Execute("DELETE FROM MDUTYTABLE WHERE DUTYTABLEID = 913601");
            TestDatabase.Execute("INSERT INTO MDUTYTABLE (DUTYTABLEID, DUTYTABLECODE, DUTYTABLENAME) VALUES (913601, 'GST18', 'GST 18')");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (913602, 'STEEL', 'Steel')");
            // STEEL gets stock unit 1331 and duty table GST18, which its report row shows as
            // DutyTableCode.
            TestDatabase.Execute("UPDATE MITEM SET STOCKUOMID = 1331, GSTTABLEID = 913601 WHERE ITEMID = 913602");
            TestDatabase.Execute("UPDATE MITEM SET DEFAULTBOMID = 913601 WHERE ITEMID = 1331");
            TestDatabase.Execute("UPDATE MCOSTANALYSIS SET PERIODFROM = '2026-12-01', PERIODTO = '2026-12-31', COSTINGTYPE = 1 WHERE COSTANALYSISID = 1331");
            // B-GEAR is item 1331's default BOM with production quantity 2. Its single line needs
            // 4 of STEEL.
            TestDatabase.Execute("INSERT INTO MBOM (BOMID, BOMCODE, BOMTYPE, PRODUCTIONITEMID, UOMID, DEFAULTBOMID, VERSIONNAME, FROMDATE, TODATE, PRODUCTIONQTY) VALUES (913601, 'B-GEAR', 2, 1331, 1331, 913601, '1', '2026-01-01', '9999-12-31', 2)");
            TestDatabase.Execute("INSERT INTO MBOMDETAIL (BOMLINEID, BOMID, SLNO, ITEMID, SKUID, BOMLEVEL, NETQUANTITY, FINALQUANTITY) VALUES (913601, 913601, 1, 913602, -1, 0, 4, 4)");
            // STEEL is costed at 3 per unit.
            TestDatabase.Execute("INSERT INTO MPRODUCTCOST (PRODUCTCOSTID, OUID, TYPE, ITEMID, SKUID, QUANTITY, UOMID, FROMDATE, TODATE, MATERIALCOST, TOTALCOST, COSTANALYSISID) VALUES (913602, $1, 0, 913602, -1, 1, 1331, '2026-12-01', '2026-12-31', 3, 3, 1332)", TestDatabase.Login().WorkOUId);
            TestDatabase.Execute("INSERT INTO MROUTING (ROUTINGID, ROUTINGCODE, ITEMID) VALUES (913601, 'R-GEAR', 1331)");
            TestDatabase.Execute("INSERT INTO MROUTINGVERSION (ROUTINGVERSIONID, ROUTINGID, VERSION, FROMDATE, TODATE) VALUES (913601, 913601, 1, '2026-01-01', '9999-12-31')");
            TestDatabase.Execute("INSERT INTO MROUTINGVERSIONDETAIL (ROUTINGDETAILID, ROUTINGVERSIONID, SLNO, OUTPUTITEMID, OUTPUTSKUID) VALUES (913601, 913601, 1, 1331, 1331)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"CostAnalysisId\",\"FieldValue\":\"1331\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"ItemId\",\"FieldValue\":\"1331\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("ProductCostBLL", "GetItemCostSheetReport", new[] { "0", "10", criteria }, TestDatabase.Login());

            // MValue 12 is the net quantity 4 times STEEL's cost 3. In the totals, ValueLevel1 6
            // is 12 / 2 and MaterialWeight 2 is 4 / 2, where 2 is the BOM's production quantity.
            // The item's own material cost, 40, comes from 913101.
            Assert.Equal(new[] { "GEAR STD CA1 Estimated 40 STEEL 4 3 12 GST18 | 6 2 6" }, JsonConvert.DeserializeObject<List<ItemCostSheetReportDTO>>(json)
                .Select(r => r.ItemCode + " " + r.SkuCode + " " + r.AnalysisCode + " " + r.Type + " " + (double)r.MaterialCost + " " + r.BOMItemCode + " " + (double)r.NetQuantity + " " + (double)r.ProductMaterialCost + " " + (double)r.MValue + " " + r.DutyTableCode
                    + " | " + string.Join(" ", r.CostingTotal.Select(t => (double)t.ValueLevel1 + " " + (double)t.MaterialWeight + " " + (double)t.FinalCost))));
        }

        [Fact]
        public void GetItemCostSheetReportTotalsSeveralBomLinesEachAtItsOwnCostAgainstTheItemsMrp()
        {
            SetUp();
            TestDatabase.Execute("DELETE FROM MBOMDETAIL WHERE BOMID = 913601");
            TestDatabase.Execute("DELETE FROM MBOM WHERE BOMID = 913601");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID IN (913602, 913603)");
            TestDatabase.Execute("DELETE FROM MDUTYTABLE WHERE DUTYTABLEID = 913601");
            TestDatabase.Execute("INSERT INTO MDUTYTABLE (DUTYTABLEID, DUTYTABLECODE, DUTYTABLENAME) VALUES (913601, 'GST18', 'GST 18')");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME, STOCKUOMID, GSTTABLEID) VALUES (913602, 'STEEL', 'Steel', 1331, 913601), (913603, 'PAINT', 'Paint', 1331, 913601)");
            TestDatabase.Execute("UPDATE MITEM SET DEFAULTBOMID = 913601, MRPRATE = 100 WHERE ITEMID = 1331");
            TestDatabase.Execute("UPDATE MCOSTANALYSIS SET PERIODFROM = '2026-12-01', PERIODTO = '2026-12-31', COSTINGTYPE = 1 WHERE COSTANALYSISID = 1331");
            // Production quantity 5, with lines of 2 STEEL and 3 PAINT.
            TestDatabase.Execute("INSERT INTO MBOM (BOMID, BOMCODE, BOMTYPE, PRODUCTIONITEMID, UOMID, DEFAULTBOMID, VERSIONNAME, FROMDATE, TODATE, PRODUCTIONQTY) VALUES (913601, 'B-GEAR', 2, 1331, 1331, 913601, '1', '2026-01-01', '9999-12-31', 5)");
            TestDatabase.Execute("INSERT INTO MBOMDETAIL (BOMLINEID, BOMID, SLNO, ITEMID, SKUID, BOMLEVEL, NETQUANTITY, FINALQUANTITY) VALUES (913601, 913601, 1, 913602, -1, 0, 2, 2), (913602, 913601, 2, 913603, -1, 0, 3, 3)");
            // STEEL costs 10 and PAINT 5, which gives line values 2 × 10 = 20 and 3 × 5 = 15.
            TestDatabase.Execute("INSERT INTO MPRODUCTCOST (PRODUCTCOSTID, OUID, TYPE, ITEMID, SKUID, QUANTITY, UOMID, FROMDATE, TODATE, MATERIALCOST, TOTALCOST, COSTANALYSISID) VALUES "
                + "(913602, $1, 0, 913602, -1, 1, 1331, '2026-12-01', '2026-12-31', 10, 10, 1332), (913603, $1, 0, 913603, -1, 1, 1331, '2026-12-01', '2026-12-31', 5, 5, 1332)", TestDatabase.Login().WorkOUId);
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"CostAnalysisId\",\"FieldValue\":\"1331\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"ItemId\",\"FieldValue\":\"1331\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("ProductCostBLL", "GetItemCostSheetReport", new[] { "0", "10", criteria }, TestDatabase.Login());

            // Both rows carry the same totals. ValueLevel1 7 is (20 + 15) / 5, and 0.07 is 7 / 100
            // against the MRPRATE set above. MaterialWeight 1 is (2 + 3) / 5. FinalCost 7 and its
            // share 0.07 repeat the value and its share.
            Assert.Equal(new[] { "PAINT | 7 0.07 1 7 0.07", "STEEL | 7 0.07 1 7 0.07" }, JsonConvert.DeserializeObject<List<ItemCostSheetReportDTO>>(json).OrderBy(r => r.BOMItemCode)
                .Select(r => r.BOMItemCode + " | " + string.Join(" ", r.CostingTotal.Select(t => (double)t.ValueLevel1 + " " + (double)t.ValueLevel1Percentage + " " + (double)t.MaterialWeight + " " + (double)t.FinalCost + " " + (double)t.FinalCostPercentage))));
        }

        /// <summary>
        /// Production 913611 made 8 wheels for work order 913611 (order ORDER-9, SO-9) from 16 rubber, with
        /// the product costs of November and December 2026.
        /// </summary>
        private static void WriteTheWheelProduction()
        {
            // Starts from SetUp, so unit 1331, which the cost rows below use, already exists.
            SetUp();
            int ou = TestDatabase.Login().WorkOUId;
            // Rows are removed from production lines up through heads, order documents, stores,
            // allocation, SKU and items, the reverse of the inserts.
            TestDatabase.Execute("DELETE FROM TPRODUCTIONITEMS WHERE PRODUCTIONITEMID = 913611");
            TestDatabase.Execute("DELETE FROM TPRODUCTIONDETAIL WHERE PRODUCTIONDETAILID = 913611");
            TestDatabase.Execute("DELETE FROM TPRODUCTION WHERE PRODUCTIONID = 913611");
            TestDatabase.Execute("DELETE FROM TINDENTDETAIL WHERE INDENTID = 913611");
            TestDatabase.Execute("DELETE FROM TINDENT WHERE INDENTID = 913611");
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTID = 913611");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID = 913611");
            TestDatabase.Execute("DELETE FROM MSTORE WHERE STOREID IN (913611, 913612)");
            TestDatabase.Execute("DELETE FROM MALLOCATION WHERE ALLOCATIONID = 913611");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 913611");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID IN (913611, 913612)");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (913611, 'WHEEL', 'Wheel'), (913612, 'RUBBER', 'Rubber')");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME) VALUES (913611, 'STD', 'Standard')");
            TestDatabase.Execute("INSERT INTO MSTORE (STOREID, STORECODE, STORENAME) VALUES (913611, 'RM', 'Raw store'), (913612, 'FG', 'Finished store')");
            TestDatabase.Execute("INSERT INTO MALLOCATION (ALLOCATIONID, ALLOCATIONNAME, DESCRIPTION) VALUES (913611, 'ORDER-9', 'Order nine')");
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, DOCUMENTNUMBER, DOCUMENTDATE) VALUES (913611, 'SO-9', '2026-12-02')");
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID) VALUES (913611, 913611)");
            TestDatabase.Execute("INSERT INTO TINDENT (INDENTID, INDENTNUMBER, INDENTDATE, OUID) VALUES (913611, 'WO-9', '2026-12-03', $1)", ou);
            // The order line plans 10 wheels, which the report shows as the indent quantity beside
            // the 8 produced.
            TestDatabase.Execute("INSERT INTO TINDENTDETAIL (INDENTDETAILID, INDENTID, SLNO, MMDETAILDOCUMENTDETAILID, ITEMID, SKUID, PLANNEDQUANTITY) VALUES (913611, 913611, 1, 913611, 913611, 913611, 10)");
            TestDatabase.Execute("INSERT INTO TPRODUCTION (PRODUCTIONID, PRODUCTIONNUMBER, PRODUCTIONDATE, FROMSTOREID, TOSTOREID, STATUS, OUID) VALUES (913611, 'PR-9', '2026-12-05', 913611, 913612, 1, $1)", ou);
            TestDatabase.Execute("INSERT INTO TPRODUCTIONDETAIL (PRODUCTIONDETAILID, PRODUCTIONID, INDENTDETAILID, ITEMID, SKUID, QUANTITY, PRODUCTIONQUANTITY, ALLOCATIONID) VALUES (913611, 913611, 913611, 913611, 913611, 8, 8, 913611)");
            TestDatabase.Execute("INSERT INTO TPRODUCTIONITEMS (PRODUCTIONITEMID, PRODUCTIONDETAILID, SLNO, ITEMID, SKUID, GOODQUANTITY) VALUES (913611, 913611, 1, 913612, 913611, 16)");
            // WHEEL has one rate, 5. RUBBER has 2 and 9 over two different months, so the rate in
            // the report shows which month's cost was used.
            TestDatabase.Execute("INSERT INTO MPRODUCTCOST (PRODUCTCOSTID, OUID, TYPE, ITEMID, SKUID, QUANTITY, UOMID, FROMDATE, TODATE, TOTALCOST) VALUES "
                + "(913611, $1, 0, 913611, 913611, 1, 1331, '2026-12-01', '2026-12-31', 5), (913612, $1, 0, 913612, 913611, 1, 1331, '2026-12-01', '2026-12-31', 2), (913613, $1, 0, 913612, 913611, 1, 1331, '2026-11-01', '2026-11-30', 9)", ou);
        }

        [Fact]
        public void GetProductionMaterialUsageCostReportGivesEachProductionsMaterialsCostedAtThePeriodsRatesWithTheTotals()
        {
            WriteTheWheelProduction();
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"PeriodToDate\",\"FieldValue\":\"1798675200000\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"ItemId\",\"FieldValue\":\"913611\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("ProductCostBLL", "GetProductionMaterialUsageCostReport", new[] { "0", "10", criteria }, TestDatabase.Login());

            // Wheel cost 40 is 8 × 5, and rubber cost 32 is 16 × 2, the rate of the period's month
            // rather than 9. The last two values repeat 40 and 32 as totals.
            Assert.Equal(new[] { "ORDER-9 SO-9 WO-9 PR-9 Raw store Finished store WHEEL 10 8 5 40 RUBBER 16 2 32 40 32" }, JsonConvert.DeserializeObject<List<TalraVia.DTO.Production.ProductionMaterialUsageCost>>(json)
                .Select(r => r.AllocationName + " " + r.DocumentNumber + " " + r.IndentNumber + " " + r.ProdcutionNumber + " " + r.FromStore + " " + r.ToStore + " " + r.ProductCode + " " + (double)r.IndentQty + " " + (double)r.ProductQty
                    + " " + (double)r.ProductRate + " " + (double)r.ProductCost + " " + r.ItemCode + " " + (double)r.GoodQuantity + " " + (double)r.Rate + " " + (double)r.MaterialCost + " " + (double)r.TotalProductCost + " " + (double)r.TotalMaterialCost));
        }

        [Fact]
        public void GetProductionMaterialUsageCostReportWithoutAPeriodEndGivesTheProductionsUncosted()
        {
            WriteTheWheelProduction();
            // Without PeriodToDate, only the item is filtered.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ItemId\",\"FieldValue\":\"913611\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("ProductCostBLL", "GetProductionMaterialUsageCostReport", new[] { "0", "10", criteria }, TestDatabase.Login());

            // The same production comes back, but both costs are 0. The document number and stores
            // are not compared here.
            Assert.Equal(new[] { "ORDER-9 WO-9 PR-9 WHEEL 8 RUBBER 16 0 0" }, JsonConvert.DeserializeObject<List<TalraVia.DTO.Production.ProductionMaterialUsageCost>>(json)
                .Select(r => r.AllocationName + " " + r.IndentNumber + " " + r.ProdcutionNumber + " " + r.ProductCode + " " + (double)r.ProductQty + " " + r.ItemCode + " " + (double)r.GoodQuantity + " " + (double)r.ProductCost + " " + (double)r.MaterialCost));
        }

        [Fact]
        public void GetProductCostRegisterReportOfACostAnalysisGivesItsCostsWithTheProcessCostOfTheirRoutingStepsLocation()
        {
            SetUp();
            TestDatabase.Execute("DELETE FROM MROUTINGVERSIONDETAIL WHERE ROUTINGVERSIONID IN (913601, 913621)");
            TestDatabase.Execute("DELETE FROM MROUTINGVERSION WHERE ROUTINGVERSIONID IN (913601, 913621)");
            TestDatabase.Execute("DELETE FROM MROUTING WHERE ROUTINGID IN (913601, 913621)");
            TestDatabase.Execute("DELETE FROM MITEMCATEGORY WHERE ITEMCATEGORYID = 913601");
            TestDatabase.Execute("INSERT INTO MITEMCATEGORY (ITEMCATEGORYID, ITEMCATEGORYCODE) VALUES (913601, 'COSTED')");
            TestDatabase.Execute("UPDATE MITEM SET CATEGORYID = 913601 WHERE ITEMID = 1331");
            // Process cost 6 is put on estimate 913101 only.
            TestDatabase.Execute("UPDATE MPRODUCTCOST SET PROCESSCOST = 6 WHERE PRODUCTCOSTID = 913101");
            TestDatabase.Execute("INSERT INTO MROUTING (ROUTINGID, ROUTINGCODE, ITEMID) VALUES (913621, 'R-GEAR', 1331)");
            TestDatabase.Execute("INSERT INTO MROUTINGVERSION (ROUTINGVERSIONID, ROUTINGID, VERSION, FROMDATE, TODATE) VALUES (913621, 913621, 1, '2026-01-01', '9999-12-31')");
            // LOCATIONTYPE 1 is set on the routing step whose output is item 1331 with SKU 1331.
            TestDatabase.Execute("INSERT INTO MROUTINGVERSIONDETAIL (ROUTINGDETAILID, ROUTINGVERSIONID, SLNO, OUTPUTITEMID, OUTPUTSKUID, LOCATIONTYPE) VALUES (913621, 913621, 1, 1331, 1331, 1)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"CostAnalysisId\",\"FieldValue\":\"1331\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("ProductCostBLL", "GetProductCostRegisterReport", new[] { "0", "0", "10", criteria }, TestDatabase.Login());

            // The 6 comes back as ProcessCost and all of it as ProcessSubcontract, with
            // ProcessInhouse 0, for the step's LOCATIONTYPE 1. The category code COSTED comes from
            // the item's CATEGORYID, and 913102 of the other analysis is absent.
            Assert.Equal(new[] { "CA1 GEAR STD 40 6 0 6 COSTED" }, JsonConvert.DeserializeObject<List<ProductCostRegisterReportDTO>>(json)
                .Select(r => r.CostAnalysisCode + " " + r.ItemCode + " " + r.SKUCode + " " + (double)r.TotalCost + " " + (double)r.ProcessCost + " " + (double)r.ProcessInhouse + " " + (double)r.ProcessSubcontract + " " + r.ItemCategoryCode));
        }
    }
}
