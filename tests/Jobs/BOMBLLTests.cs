/*
 * Exercises the BOM business layer against a live test database, calling BOMBLL methods by name
 * through Program.Run with string arguments and a test login. SetUp resets items 1301 to 1304,
 * unit 1301 and parameter 1301. Most BOMs are built by NewBOM and stored through Save, whose
 * filling of codes, names and default ids the later reads rely on. A two-level structure recurs:
 * FG is made of 2 SUB and 5 RM1, and SUB of 3 RM2, so expanding for 10 gives 20 SUB, 60 RM2 and 50
 * RM1. ReportRows, ExpandedBOM and ConsumableRows add joined rows, and a trailing "true" argument
 * turns a report into a count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.MM.Example;
using Evrenia.Stubs.OutsideServices;
using Newtonsoft.Json;
using TalraVia.DTO.BOM;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class BOMBLLTests
    {
        /// <summary>
        /// Clears the BOM tables wholesale, not just the test's own rows, because several tests
        /// list or count all of MBOM and MBOMDETAIL. Parameters go before lines and lines before
        /// headers, following the parent chain. The four items, the unit and the parameter are
        /// deleted and re-inserted, so any column a test updates on them starts over in the next
        /// test.
        /// </summary>
        private static void SetUp()
        {
            TestDatabase.Execute("DELETE FROM MBOMDETAILPARAMETER");
            TestDatabase.Execute("DELETE FROM MBOMDETAIL");
            TestDatabase.Execute("DELETE FROM MBOM");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID BETWEEN 1301 AND 1304");
            TestDatabase.Execute("DELETE FROM MUOM WHERE UOMID = 1301");
            TestDatabase.Execute("DELETE FROM MPARAMETER WHERE PARAMETERID = 1301");
            // Only id, code and name are given, so every other item column starts at its table
            // default. FG, SUB, RM1 and RM2 are the codes the assertions print.
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (1301, 'FG', 'Finished good'), (1302, 'SUB', 'Sub assembly'), (1303, 'RM1', 'Raw one'), (1304, 'RM2', 'Raw two')");
            TestDatabase.Execute("INSERT INTO MUOM (UOMID, UOMCODE, UOMNAME) VALUES (1301, 'NOS', 'Numbers')");
            TestDatabase.Execute("INSERT INTO MPARAMETER (PARAMETERID, PARAMETERCODE, PARAMETERNAME) VALUES (1301, 'LEN', 'Length')");
        }

        /// <summary>
        /// A BOM as the screen sends it: type 2 (no versioning), open-ended from today, made its own
        /// default (-1), with one line per item given as (item, quantity per unit).
        /// </summary>
        private static BOMDTO NewBOM(int ItemId, int Type, params double[][] Lines)
        {
            // Links the test does not use are set to -1 throughout. The code and name stay empty,
            // and the GetBOM test shows the save filling them from the production item as FG and
            // Finished good.
            BOMDTO bom = new BOMDTO();
            bom.BOMType = Type;
            bom.BOMLinkId = -1;
            bom.BOMProductionItemId = ItemId;
            bom.BOMProductionQty = 1;
            bom.BOMRequiredProductionQuantity = 1;
            bom.UOMId = 1301;
            // The range runs from today to a far to-date. Moving either end makes Save refuse the
            // BOM, as the two date tests show.
            bom.BOMFromDate = DateTime.Today;
            bom.BOMToDate = new DateTime(9999, 12, 31);
            bom.RoutingId = -1;
            bom.DefaultBOMId = -1;
            bom.BOMCode = "";
            bom.BOMName = "";
            bom.LinkTypeId = -1;
            bom.LinkDetailTypeId = -1;
            bom.BOMDetailArray = new List<BOMDetailDTO>();
            foreach (double[] line in Lines)
            {
                BOMDetailDTO detail = new BOMDetailDTO();
                detail.BOMDetailSlNo = (short)(bom.BOMDetailArray.Count + 1);
                detail.BOMDetailItemId = (int)line[0];
                detail.BOMDetailUOMId = 1301;
                detail.ProductionUOMId = 1301;
                detail.SKUId = -1;
                detail.BOMDetailProductionProcessId = -1;
                detail.BOMDetailProcessId = -1;
                detail.SubItemId = -1;
                detail.ParentBOMLineLineId = -1;
                detail.ParameterSetId = -1;
                detail.CategoryId = -1;
                detail.SubCategoryId = -1;
                detail.ItemGroupId = -1;
                // Every line built here has IOType 1; reports that print IOTypeName show INPUT for
                // such lines.
                detail.BOMDetailIOType = 1;
                detail.BOMDetailUnitQuantityFormulaId = -1;
                detail.BOMDetailPerProductionQuantityFormulaId = -1;
                // The one quantity is copied into the per-production, required, net and final
                // fields alike, and the adjust quantity is left untouched. The FinalQuantity
                // refusal test breaks this agreement by setting adjust to 1.
                detail.BOMDetailPerProductionQuantity = line[1];
                detail.BOMDetailRequiredProductionQuantity = line[1];
                detail.BOMDetailNetQuantity = line[1];
                detail.BOMDetailFinalQuantity = line[1];
                // An empty list rather than null, so a test can add parameters directly, as the
                // first test does on SUB's line.
                detail.BOMDetailParameterArray = new List<BOMDetailParameterDTO>();
                bom.BOMDetailArray.Add(detail);
            }
            return bom;
        }

        /// <summary>
        /// Serialises the DTO and calls BOMBLL.Save by name. The result is cast to int and used as
        /// the new BOMID, both to read the BOM back and to tell the BOMs apart.
        /// </summary>
        private static int Save(BOMDTO BOM)
        {
            return (int)Program.Run("BOMBLL", "Save", new[] { JsonConvert.SerializeObject(BOM) }, TestDatabase.Login());
        }

        /// <summary>
        /// A refusal inside BOMBLL reaches the test wrapped in TargetInvocationException, the
        /// exception thrown for a failure inside a method invoked through reflection. The helper
        /// asserts that wrapper and returns the inner exception, so tests can check its type or
        /// message.
        /// </summary>
        private static Exception SaveFails(BOMDTO BOM)
        {
            TargetInvocationException thrown = Assert.Throws<TargetInvocationException>(() => Save(BOM));
            return thrown.InnerException;
        }

        [Fact]
        public void SaveStoresTheBOMWithItsLinesAndParametersAndGetBOMGivesThemBack()
        {
            SetUp();
            // SUB's own BOM carries one parameter, LEN at 12.5, on its RM2 line, so the test can
            // check that parameters survive the save and the read.
            BOMDTO sub = NewBOM(1302, 2, new[] { 1304.0, 3 });
            BOMDetailParameterDTO parameter = new BOMDetailParameterDTO();
            parameter.BOMDetailParameterSlNo = 1;
            parameter.ParameterId = 1301;
            parameter.BOMDetailParameterValue = 12.5;
            parameter.BOMDetailParameterFinalValue = 12.5;
            sub.BOMDetailArray[0].BOMDetailParameterArray.Add(parameter);
            int subId = Save(sub);
            int id = Save(NewBOM(1301, 2, new[] { 1302.0, 2 }, new[] { 1303.0, 5 }));

            string json = (string)Program.Run("BOMBLL", "GetBOM", new[] { id.ToString() }, TestDatabase.Login());

            BOMDTO bom = JsonConvert.DeserializeObject<BOMDTO>(json);
            // Blank code and name come back as FG and Finished good, the to-date comes back
            // unchanged, and DefaultBOMId comes back as the BOM's own id because NewBOM sent -1.
            Assert.Equal("FG Finished good FG 9999-12-31 " + id, bom.BOMCode + " " + bom.BOMName + " " + bom.BOMProductionItemCode + " " + bom.BOMToDate.ToString("yyyy-MM-dd") + " " + bom.DefaultBOMId);
            // Item and UOM codes are filled in by the read, since NewBOM sent only ids. The lines
            // come back in serial order.
            Assert.Equal(new[] { "1 SUB 2 NOS", "2 RM1 5 NOS" }, bom.BOMDetailArray.Select(l => l.BOMDetailSlNo + " " + l.BOMDetailItemCode + " " + l.BOMDetailFinalQuantity + " " + l.BOMDetailUOMCode));
            BOMDTO subBack = JsonConvert.DeserializeObject<BOMDTO>((string)Program.Run("BOMBLL", "GetBOM", new[] { subId.ToString() }, TestDatabase.Login()));
            // The parameter is read back from SUB's BOM, not FG's, because it was attached to
            // SUB's RM2 line.
            Assert.Equal(new[] { "1301 12.5" }, subBack.BOMDetailArray.Single().BOMDetailParameterArray.Select(p => p.ParameterId + " " + p.BOMDetailParameterValue));
        }

        [Fact]
        public void ExpansionStoresTheLowerLevelsWithQuantitiesMultipliedOut()
        {
            SetUp();
            Save(NewBOM(1302, 2, new[] { 1304.0, 3 }));
            int id = Save(NewBOM(1301, 2, new[] { 1302.0, 2 }, new[] { 1303.0, 5 }));
            LoginDTO login = TestDatabase.Login();
            login.UserPrimaryMailId = "planner@localhost";
            string expansion = JsonConvert.SerializeObject(new BOMAysncExpadeDTO { BOMId = id, Quantity = 10, LoginDTO = login });

            object done;
            List<MailServerStandInMessage> mails;
            using (MailServerStandIn mail = new MailServerStandIn(FrameworkSettings.CommonConfig("MailServer"), int.Parse(FrameworkSettings.CommonConfig("MailPort"))))
            {
                done = Program.Run("BOMBLL", "AsynchBomIdPost", new[] { expansion }, TestDatabase.Login());
                mails = mail.Messages;
            }

            // The expansion returns true, and the mail subject starts with the completion text and
            // the BOM code FG.
            Assert.Equal(true, done);
            Assert.Contains(mails, m => m.Subject.StartsWith("Bom expansion completed. Code FG"));
            // Expansion writes rows above level 0 under the same BOMID. FG is at level 1 for 10,
            // SUB is 2 × 10 = 20, RM2 under SUB is 3 × 20 = 60, and RM1 is 5 × 10 = 50. LEVELCODE
            // adds a three-digit segment per level, so ordering by it gives the tree depth first:
            // 001, 001-001, 001-001-001, 001-002.
            Assert.Equal(new[] { "1 001 FG 10", "2 001-001 SUB 20", "3 001-001-001 RM2 60", "2 001-002 RM1 50" },
                TestDatabase.Rows("SELECT d.BOMLEVEL, d.LEVELCODE, i.ITEMCODE, d.FINALQUANTITY FROM MBOMDETAIL d JOIN MITEM i ON i.ITEMID = d.ITEMID WHERE d.BOMID = $1 AND d.BOMLEVEL > 0 ORDER BY d.LEVELCODE", id));
        }

        [Fact]
        public void ExplosionDetailsListTheLowerLevelsItemsWithQuantitiesMultipliedOut()
        {
            SetUp();
            // Purchase units are pointed at the test unit for all four items before the BOMs are
            // saved.
            TestDatabase.Execute("UPDATE MITEM SET PURCHASEUOMID = 1301 WHERE ITEMID BETWEEN 1301 AND 1304");
            int subId = Save(NewBOM(1302, 2, new[] { 1304.0, 3 }));
            int id = Save(NewBOM(1301, 2, new[] { 1302.0, 2 }, new[] { 1303.0, 5 }));
            Program.Run("BOMBLL", "UpdateDefaultBOMToItem", new[] { subId.ToString(), "1302" }, TestDatabase.Login());
            Program.Run("BOMBLL", "UpdateDefaultBOMToItem", new[] { id.ToString(), "1301" }, TestDatabase.Login());
            LoginDTO login = TestDatabase.Login();
            login.UserPrimaryMailId = "planner@localhost";
            using (new MailServerStandIn(FrameworkSettings.CommonConfig("MailServer"), int.Parse(FrameworkSettings.CommonConfig("MailPort"))))
            {
                Program.Run("BOMBLL", "AsynchBomIdPost", new[] { JsonConvert.SerializeObject(new BOMAysncExpadeDTO { BOMId = id, Quantity = 10, LoginDTO = login }) }, TestDatabase.Login());
            }
            // quantityforbom is 1, yet the expected quantities are 20, 60 and 50. These match what
            // the expansion stored for 10.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"BOMId\",\"FieldValue\":\"" + id + "\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"quantityforbom\",\"FieldValue\":\"1\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("BOMBLL", "GetBOMExplosionDetails", new[] { "0", "100", criteria }, TestDatabase.Login());

            List<BOMItemDetailDTO> rows = JsonConvert.DeserializeObject<List<BOMItemDetailDTO>>(json);
            // The level-1 FG row is not among the listed rows; only the lines below it are.
            Assert.Equal(new[] { "001-001 SUB 20", "001-001-001 RM2 60", "001-002 RM1 50" },
                rows.OrderBy(r => r.Code).Select(r => r.Code + " " + r.DetailItemCode + " " + r.RequiredQuantity));
        }

        [Fact]
        public void UpdateDefaultBOMToItemMakesTheBOMTheItemsDefault()
        {
            SetUp();

            // No BOM 77 exists, since SetUp emptied MBOM, yet item 1302 still receives it. The
            // other item keeps -1, so only the named item changes.
            Program.Run("BOMBLL", "UpdateDefaultBOMToItem", new[] { "77", "1302" }, TestDatabase.Login());

            Assert.Equal(new[] { "1301 -1", "1302 77" }, TestDatabase.Rows("SELECT ITEMID, DEFAULTBOMID FROM MITEM WHERE ITEMID IN (1301, 1302) ORDER BY ITEMID"));
        }

        /// <summary>
        /// Builds the criteria JSON with one section and one EqualTo condition. Field and Value are
        /// inserted without escaping, so neither may hold a quote or a backslash.
        /// </summary>
        private static string Criteria(string Field, string Value)
        {
            return "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"" + Field + "\",\"FieldValue\":\"" + Value + "\",\"OperationType\":\"EqualTo\"}]}]}";
        }

        [Fact]
        public void GetSelectListBOMGivesOnlyTheBOMsOfTheItem()
        {
            SetUp();
            Save(NewBOM(1302, 2, new[] { 1304.0, 3 }));
            int id = Save(NewBOM(1301, 2, new[] { 1303.0, 5 }));

            // Two BOMs exist, and the BOMProductionItemId filter returns only FG's. Its Code and
            // Name are the item's, filled in on save.
            string json = (string)Program.Run("BOMBLL", "GetSelectListBOM", new[] { Criteria("BOMProductionItemId", "1301") }, TestDatabase.Login());

            Assert.Equal(new[] { id + " FG Finished good" }, JsonConvert.DeserializeObject<List<BOMPicklistDTO>>(json).Select(b => b.Id + " " + b.Code + " " + b.Name));
        }

        [Fact]
        public void GetSelectListBOMNewGivesOnlyTheBOMsOfTheItemWithTheirItem()
        {
            SetUp();
            int subId = Save(NewBOM(1302, 2, new[] { 1304.0, 3 }));
            Save(NewBOM(1301, 2, new[] { 1303.0, 5 }));

            // This picklist filters on ItemId instead. Its DefaultBOMId equals subId because a
            // saved -1 becomes the BOM's own id.
            string json = (string)Program.Run("BOMBLL", "GetSelectListBOMNew", new[] { Criteria("ItemId", "1302") }, TestDatabase.Login());

            Assert.Equal(new[] { subId + " SUB SUB" }, JsonConvert.DeserializeObject<List<BOMPicklistDTO>>(json).Select(b => b.DefaultBOMId + " " + b.Code + " " + b.ProductionItemCode));
        }

        [Fact]
        public void GetBOMDetailsAssemblyGivesTheLinesOfTheItemsCurrentBOM()
        {
            SetUp();
            Save(NewBOM(1302, 2, new[] { 1304.0, 3 }));
            Save(NewBOM(1301, 2, new[] { 1302.0, 2 }, new[] { 1303.0, 5 }));

            // Lists the level-0 lines of FG's BOM with their UOM name. SUB's own line (RM2) is not
            // included even though SUB is one of the inputs.
            string json = (string)Program.Run("BOMBLL", "GetBOMDetailsAssembly", new[] { Criteria("ProductionItemId", "1301") }, TestDatabase.Login());

            Assert.Equal(new[] { "1 SUB 2 NOS", "2 RM1 5 NOS" }, JsonConvert.DeserializeObject<List<BOMDetailDTO>>(json).OrderBy(l => l.BOMDetailSlNo)
                .Select(l => l.BOMDetailSlNo + " " + l.BOMDetailItemCode + " " + (double)l.BOMDetailORequiredProductionQuantity + " " + l.BOMDetailUOMName));
        }

        [Fact]
        public void GetBOMDetailsGivesTheLinesOfTheItemsBOM()
        {
            SetUp();
            TestDatabase.Execute("UPDATE MITEM SET PURCHASEUOMID = 1301 WHERE ITEMID BETWEEN 1301 AND 1304");
            Save(NewBOM(1302, 2, new[] { 1304.0, 3 }));
            Save(NewBOM(1301, 2, new[] { 1302.0, 2 }, new[] { 1303.0, 5 }));

            string json = (string)Program.Run("BOMBLL", "GetBOMDetails", new[] { "0", "10", Criteria("ItemId", "1301") }, TestDatabase.Login());

            // ItemCode is the production item on each line. UOMName reads Numbers, the unit's
            // name, on both lines.
            Assert.Equal(new[] { "FG 1 SUB 2 Numbers", "FG 2 RM1 5 Numbers" }, JsonConvert.DeserializeObject<List<BOMItemDetailDTO>>(json).OrderBy(l => l.SlNo)
                .Select(l => l.ItemCode + " " + l.SlNo + " " + l.DetailItemCode + " " + l.RequiredQuantity + " " + l.UOMName));
        }

        [Fact]
        public void GetBOMDetailsGivesTheLinesOfALaterPageTheirStock()
        {
            SetUp();
            TestDatabase.Execute("DELETE FROM TSTOCKPOSITION WHERE ITEMID BETWEEN 1301 AND 1304");
            TestDatabase.Execute("UPDATE MITEM SET PURCHASEUOMID = 1301 WHERE ITEMID BETWEEN 1301 AND 1304");
            // Stock rows in store 1 give SUB 4 and RM1 7. With StoreId 1 in the criteria, a line's
            // StockQuantity comes from these rows.
            TestDatabase.Execute("INSERT INTO TSTOCKPOSITION (OUID, STOREID, ITEMID, SKUID, QUANTITY) VALUES (1, 1, 1302, -1, 4), (1, 1, 1303, -1, 7)");
            Save(NewBOM(1301, 2, new[] { 1302.0, 2 }, new[] { 1303.0, 5 }));
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ItemId\",\"FieldValue\":\"1301\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"StoreId\",\"FieldValue\":\"1\",\"OperationType\":\"EqualTo\"}]}]}";

            // With the first two arguments set to 1 and 1, only the second line, RM1, is returned,
            // with its stock of 7.
            string json = (string)Program.Run("BOMBLL", "GetBOMDetails", new[] { "1", "1", criteria }, TestDatabase.Login());

            Assert.Equal(new[] { "2 RM1 7" }, JsonConvert.DeserializeObject<List<BOMItemDetailDTO>>(json).Select(l => l.SlNo + " " + l.DetailItemCode + " " + l.StockQuantity));
        }

        [Fact]
        public void GetBOMDetailsForTransactionGivesTheBOMsLinesWithQuantity()
        {
            SetUp();
            Save(NewBOM(1302, 2, new[] { 1304.0, 3 }));
            int id = Save(NewBOM(1301, 2, new[] { 1302.0, 2 }, new[] { 1303.0, 5 }));

            // The BOMId criterion picks FG's BOM, and the stored final quantities 2 and 5 come
            // back without SUB's lower line.
            string json = (string)Program.Run("BOMBLL", "GetBOMDetailsForTransaction", new[] { "0", "10", Criteria("BOMId", id.ToString()) }, TestDatabase.Login());

            Assert.Equal(new[] { "1 SUB 2", "2 RM1 5" }, JsonConvert.DeserializeObject<List<BOMDetailDTO>>(json).OrderBy(l => l.BOMDetailSlNo)
                .Select(l => l.BOMDetailSlNo + " " + l.BOMDetailItemCode + " " + l.BOMDetailFinalQuantity));
        }

        [Fact]
        public void InputItemCalculationBasedOnBomGivesTheInputsForTheOutputQuantity()
        {
            SetUp();
            Save(NewBOM(1301, 2, new[] { 1302.0, 2 }, new[] { 1303.0, 5 }));

            // The arguments are output item 1301, output quantity 10, and a JSON list of inputs.
            // The single row is RM1 at 5 per unit × 10 = 50. SUB, which the list leaves out, gets
            // no row.
            string json = (string)Program.Run("BOMBLL", "InputItemCalculationBasedOnBom", new[] { "1301", "10", "[{\"ItemId\":1303,\"Quantity\":100}]" }, TestDatabase.Login());

            Assert.Equal(new[] { "1303 50" }, JsonConvert.DeserializeObject<List<BomInputItemDTO>>(json).Select(i => i.ItemId + " " + i.Quantity));
        }

        [Fact]
        public void DeleteRemovesTheBOMWithItsLinesAndLeavesTheOthers()
        {
            SetUp();
            int subId = Save(NewBOM(1302, 2, new[] { 1304.0, 3 }));
            int id = Save(NewBOM(1301, 2, new[] { 1302.0, 2 }, new[] { 1303.0, 5 }));

            // Delete returns true. It removes FG's header and both of its lines, leaving SUB's BOM
            // and its RM2 line as the only rows in either table.
            object deleted = Program.Run("BOMBLL", "Delete", new[] { id.ToString() }, TestDatabase.Login());

            Assert.Equal(true, deleted);
            Assert.Equal(new[] { subId.ToString() }, TestDatabase.Rows("SELECT BOMID FROM MBOM"));
            Assert.Equal(new[] { subId + " 1304" }, TestDatabase.Rows("SELECT BOMID, ITEMID FROM MBOMDETAIL"));
        }

        [Fact]
        public void DeleteBOMDetailRemovesOnlyThatLine()
        {
            SetUp();
            int id = Save(NewBOM(1301, 2, new[] { 1302.0, 2 }, new[] { 1303.0, 5 }));
            // BOMLINEID is read from the table because Save returns only the header id.
            object line = TestDatabase.Scalar("SELECT BOMLINEID FROM MBOMDETAIL WHERE ITEMID = 1302");

            // Only SUB's line of FG's BOM is removed; the RM1 line and the header remain.
            object deleted = Program.Run("BOMBLL", "DeleteBOMDetail", new[] { line.ToString() }, TestDatabase.Login());

            Assert.Equal(true, deleted);
            Assert.Equal(new[] { id + " 1303" }, TestDatabase.Rows("SELECT BOMID, ITEMID FROM MBOMDETAIL"));
        }

        [Fact]
        public void SaveRefusesAFromDateAfterTheToDate()
        {
            SetUp();
            BOMDTO bom = NewBOM(1301, 2, new[] { 1303.0, 5 });
            // The to-date is set one day before today, the from-date. The refusal is a
            // MethodNotAllowedException, and MBOM is left empty.
            bom.BOMToDate = DateTime.Today.AddDays(-1);

            Assert.IsType<MethodNotAllowedException>(SaveFails(bom));
            // 0L because PostgreSQL's COUNT(*) yields a bigint, which arrives as a long.
            Assert.Equal(0L, TestDatabase.Scalar("SELECT COUNT(*) FROM MBOM"));
        }

        [Fact]
        public void SaveRefusesALineWhoseNetAndAdjustQuantitiesDoNotMakeItsFinalQuantity()
        {
            SetUp();
            BOMDTO bom = NewBOM(1301, 2, new[] { 1303.0, 5 });
            // Net and final stay at 5 while adjust becomes 1, so net plus adjust (6) no longer
            // equals final (5). The message names FinalQuantity.
            bom.BOMDetailArray[0].BOMDetailAdjustQuantity = 1;

            Assert.Contains("FinalQuantity", SaveFails(bom).Message);
            Assert.Equal(0L, TestDatabase.Scalar("SELECT COUNT(*) FROM MBOM"));
        }

        [Fact]
        public void SaveRefusesANewBOMStartingBeforeToday()
        {
            SetUp();
            BOMDTO bom = NewBOM(1301, 2, new[] { 1303.0, 5 });
            // The from-date is moved to yesterday with the to-date still open; the message carries
            // the code UNIB0170.
            bom.BOMFromDate = DateTime.Today.AddDays(-1);

            Assert.Contains("UNIB0170", SaveFails(bom).Message);
        }

        [Fact]
        public void SaveRefusesANewVersionNotStartingAfterTheLatestVersion()
        {
            SetUp();
            // A version-1 BOM of FG already exists, starting five days ahead, so a new BOM
            // starting today begins before it.
            TestDatabase.Execute("INSERT INTO MBOM (BOMID, PRODUCTIONITEMID, DEFAULTBOMID, VERSIONNAME, FROMDATE, TODATE) VALUES (1, 1301, -1, '1', $1, '9999-12-31')", DateTime.Today.AddDays(5));
            // Type 0 is used here because type 2, per NewBOM's summary, has no versioning.
            BOMDTO bom = NewBOM(1301, 0, new[] { 1303.0, 5 });

            Assert.Contains("Bom From Date should be gretater than", SaveFails(bom).Message);
        }

        /// <summary>
        /// Category CAT and group GRP for the BOM items, sales order SO-1 of customer CUST, and
        /// planner PL (the rows the BOM list and the make/buy reports join).
        /// </summary>
        private static void ReportRows()
        {
            // Each fixed id is deleted first so the inserts that follow never clash with rows left
            // by an earlier run.
            TestDatabase.Execute("DELETE FROM MITEMPARTYDETAIL WHERE ITEMPARTYDETAILID = 913301");
            TestDatabase.Execute("DELETE FROM MITEMPARTY WHERE ITEMPARTYID = 913301");
            TestDatabase.Execute("DELETE FROM MITEMOU WHERE ITEMID BETWEEN 1301 AND 1304");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID = 913301");
            TestDatabase.Execute("DELETE FROM MPARTY WHERE PARTYID = 913301");
            TestDatabase.Execute("DELETE FROM MEMPLOYEE WHERE EMPLOYEEID = 913301");
            TestDatabase.Execute("DELETE FROM MITEMCATEGORY WHERE ITEMCATEGORYID = 1301");
            TestDatabase.Execute("DELETE FROM MITEMGROUP WHERE ITEMGROUPID = 1301");
            TestDatabase.Execute("INSERT INTO MITEMCATEGORY (ITEMCATEGORYID, ITEMCATEGORYCODE, ITEMCATEGORYNAME) VALUES (1301, 'CAT', 'Category')");
            TestDatabase.Execute("INSERT INTO MITEMGROUP (ITEMGROUPID, ITEMGROUPCODE, ITEMGROUPNAME) VALUES (1301, 'GRP', 'Group')");
            TestDatabase.Execute("INSERT INTO MEMPLOYEE (EMPLOYEEID, EMPLOYEECODE, EMPLOYEENAME) VALUES (913301, 'PL', 'Planner')");
            TestDatabase.Execute("INSERT INTO MPARTY (PARTYID, PARTYCODE, PARTYNAME) VALUES (913301, 'CUST', 'Customer')");
            // SO-1 is document 913301 of party CUST. A BOM refers to it by carrying 913301 in
            // LINKID.
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, DOCUMENTNUMBER, REFERENCENUMBER, PARTYID) VALUES (913301, 'SO-1', 'REF-1', 913301)");
            // Category, group and planner are set on all four items, so any of them can show CAT,
            // GRP and PL in a report.
            TestDatabase.Execute("UPDATE MITEM SET CATEGORYID = 1301, ITEMGROUPID = 1301, PLANNERID = 913301 WHERE ITEMID BETWEEN 1301 AND 1304");
        }

        [Fact]
        public void GetBOMListGivesTheBOMsOfSalesOrdersWithTheirOrderAndParty()
        {
            SetUp();
            ReportRows();
            // B1 links to SO-1; B2 links to 913399, which no document has.
            TestDatabase.Execute("INSERT INTO MBOM (BOMID, BOMCODE, BOMNAME, PRODUCTIONITEMID, UOMID, LINKID, VERSIONNAME, FROMDATE, TODATE, PRODUCTIONQTY) VALUES "
                + "(913301, 'B1', 'Bom one', 1301, 1301, 913301, '1', '2026-01-01', '9999-12-31', 4), (913302, 'B2', 'Bom two', 1302, 1301, 913399, '1', '2026-01-01', '9999-12-31', 1)");

            string json = (string)Program.Run("BOMBLL", "GetBOMList", new[] { "0", "10", "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[]}]}" }, TestDatabase.Login());

            // Only B1 is listed, with its production quantity 4, the NOS unit, and the order
            // number, reference and party joined in.
            Assert.Equal(new[] { "913301 B1 FG CAT GRP 4 NOS SO-1 REF-1 CUST" }, JsonConvert.DeserializeObject<List<BOMListDTO>>(json)
                .Select(b => b.BOMId + " " + b.BOMCode + " " + b.ItemCode + " " + b.ItemCategoryCode + " " + b.ItemGroupCode + " " + (double)b.ProductionQty + " " + b.UOMCode + " " + b.OrderNumber + " " + b.OrderReferenceNumber + " " + b.PartyCode));
        }

        [Fact]
        public void GetBOMListCountsOnlyTheBOMsItLists()
        {
            SetUp();
            ReportRows();
            TestDatabase.Execute("INSERT INTO MBOM (BOMID, BOMCODE, BOMNAME, PRODUCTIONITEMID, UOMID, LINKID, VERSIONNAME, FROMDATE, TODATE, PRODUCTIONQTY) VALUES "
                + "(913301, 'B1', 'Bom one', 1301, 1301, 913301, '1', '2026-01-01', '9999-12-31', 4), (913302, 'B2', 'Bom two', 1302, 1301, 913399, '1', '2026-01-01', '9999-12-31', 1)");

            // The fourth argument "true" makes the same call return a count as a string. The count
            // is 1, matching the one BOM listed rather than the two rows in MBOM.
            string count = (string)Program.Run("BOMBLL", "GetBOMList", new[] { "0", "10", "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[]}]}", "true" }, TestDatabase.Login());

            Assert.Equal("1", count);
        }

        [Fact]
        public void GetMakeItemWithoutActiveBOMAndRoutingReportGivesTheMakeItemsWithoutACurrentBOM()
        {
            SetUp();
            // FG, SUB and RM1 are marked BOMTYPE 1, and RM2 is not.
            TestDatabase.Execute("UPDATE MITEM SET BOMTYPE = 1 WHERE ITEMID IN (1301, 1302, 1303)");
            TestDatabase.Execute("UPDATE MITEM SET ISMAKEORBUY = 1, ISMAKEAPPLICABLE = 1 WHERE ITEMID = 1303");
            // FG's BOM is still open, while SUB's ended in the past. RM1 has no BOM but carries
            // ISMAKEORBUY and ISMAKEAPPLICABLE 1.
            TestDatabase.Execute("INSERT INTO MBOM (BOMID, PRODUCTIONITEMID, UOMID, VERSIONNAME, FROMDATE, TODATE, PRODUCTIONQTY) VALUES "
                + "(913301, 1301, 1301, '1', '2026-01-01', '9999-12-31', 1), (913302, 1302, 1301, '1', '2020-01-01', '2020-12-31', 1)");

            string json = (string)Program.Run("BOMBLL", "GetMakeItemWithoutActiveBOMAndRoutingReport", new[] { "0", "0", "10", "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[]}]}" }, TestDatabase.Login());

            // Only SUB is reported, with type name Standard, so FG's open BOM and RM1's flags each
            // keep those items off the list. Other items in the database may qualify, so the
            // result is narrowed to the four test codes first.
            Assert.Equal(new[] { "SUB Sub assembly Standard" }, JsonConvert.DeserializeObject<List<MakeItemWithoutActiveBOMAndRoutingDTO>>(json)
                .Where(i => i.ItemCode == "FG" || i.ItemCode == "SUB" || i.ItemCode == "RM1" || i.ItemCode == "RM2").Select(i => i.ItemCode + " " + i.ItemName + " " + i.BOMType));
        }

        [Fact]
        public void GetPOItemWithoutActiveQuotationReportGivesTheBoughtItemsWithoutACurrentSupplierRate()
        {
            SetUp();
            ReportRows();
            // RM1 and RM2 are marked ISMAKEORBUY 1 and given OU 1 rows. Only RM2 gets a 100
            // percent supplier share whose detail stays effective long past today.
            TestDatabase.Execute("UPDATE MITEM SET ISMAKEORBUY = 1 WHERE ITEMID IN (1303, 1304)");
            TestDatabase.Execute("INSERT INTO MITEMOU (ITEMOUID, ITEMID, OUID) VALUES (913301, 1303, 1), (913302, 1304, 1)");
            TestDatabase.Execute("INSERT INTO MITEMPARTY (ITEMPARTYID, ITEMID, SHAREPERCENTAGE) VALUES (913301, 1304, 100)");
            TestDatabase.Execute("INSERT INTO MITEMPARTYDETAIL (ITEMPARTYDETAILID, ITEMPARTYID, EFFECTIVETO) VALUES (913301, 913301, '2099-12-31')");

            string json = (string)Program.Run("BOMBLL", "GetPOItemWithoutActiveQuotationReport", new[] { "0", "10", Criteria("CategoryId", "1301") }, TestDatabase.Login());

            // RM1 is the one item reported, with category and planner taken from ReportRows.
            Assert.Equal(new[] { "CAT RM1 Raw one PL Planner" }, JsonConvert.DeserializeObject<List<POItemWithoutActiveQuotationDTO>>(json)
                .Select(i => i.ItemCategoryCode + " " + i.ItemCode + " " + i.ItemName + " " + i.PlannerCode + " " + i.PlannerName));
        }

        /// <summary>
        /// The two-level BOM of FG (SUB 2 and RM1 5, SUB of RM2 3) saved through the start, made the
        /// items' defaults and expanded for 10, with one OU row for each item.
        /// </summary>
        private static int ExpandedBOM()
        {
            TestDatabase.Execute("UPDATE MITEM SET PURCHASEUOMID = 1301, STOCKUOMID = 1301 WHERE ITEMID BETWEEN 1301 AND 1304");
            TestDatabase.Execute("DELETE FROM MITEMOU WHERE ITEMID BETWEEN 1301 AND 1304");
            TestDatabase.Execute("INSERT INTO MITEMOU (ITEMOUID, ITEMID, OUID) VALUES (913311, 1301, 1), (913312, 1302, 1), (913313, 1303, 1), (913314, 1304, 1)");
            // The BOMs are saved only after the units and OU rows are in place, and both are then
            // made their items' defaults.
            int subId = Save(NewBOM(1302, 2, new[] { 1304.0, 3 }));
            int id = Save(NewBOM(1301, 2, new[] { 1302.0, 2 }, new[] { 1303.0, 5 }));
            Program.Run("BOMBLL", "UpdateDefaultBOMToItem", new[] { subId.ToString(), "1302" }, TestDatabase.Login());
            Program.Run("BOMBLL", "UpdateDefaultBOMToItem", new[] { id.ToString(), "1301" }, TestDatabase.Login());
            LoginDTO login = TestDatabase.Login();
            login.UserPrimaryMailId = "planner@localhost";
            using (new MailServerStandIn(FrameworkSettings.CommonConfig("MailServer"), int.Parse(FrameworkSettings.CommonConfig("MailPort"))))
            {
                Program.Run("BOMBLL", "AsynchBomIdPost", new[] { JsonConvert.SerializeObject(new BOMAysncExpadeDTO { BOMId = id, Quantity = 10, LoginDTO = login }) }, TestDatabase.Login());
            }
            return id;
        }

        [Fact]
        public void GetBOMExplosionTreeGivesTheExpandedLinesUnderTheirParents()
        {
            SetUp();
            int id = ExpandedBOM();
            // The criteria name the item, the BOM and quantityforbom 1. The quantities still come
            // back as the stored ones for 10.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ItemId\",\"FieldValue\":\"1301\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"BOMId\",\"FieldValue\":\"" + id + "\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"quantityforbom\",\"FieldValue\":\"1\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("BOMBLL", "GetBOMExplosionTree", new[] { "0", "100", criteria }, TestDatabase.Login());

            // ParentItemCode is the item one level up: FG for SUB and RM1, and SUB for RM2.
            Assert.Equal(new[] { "001-001 SUB 20 FG", "001-001-001 RM2 60 SUB", "001-002 RM1 50 FG" },
                JsonConvert.DeserializeObject<List<BOMItemDetailDTO>>(json).OrderBy(r => r.Code).Select(r => r.Code + " " + r.DetailItemCode + " " + r.RequiredQuantity + " " + r.ParentItemCode));
        }

        [Fact]
        public void GetBomDetailsWithPriceListGivesTheExpandedItemsWithTheirRates()
        {
            SetUp();
            ExpandedBOM();
            TestDatabase.Execute("DELETE FROM MPRICELIST WHERE PRICELISTID = 913301");
            // RM1 gets a price-list sales rate of 12 for OU 1.
            TestDatabase.Execute("INSERT INTO MPRICELIST (PRICELISTID, ITEMID, EFFECTIVEFROM, EFFECTIVETO, OUID, VERSIONSLNO, BASICSALESRATE) VALUES (913301, 1303, '2020-01-01', '2099-12-31', 1, 1, 12)");
            // RM2 gets no price-list row, a last purchase rate of 7 and ISMAKEORBUY 1.
            TestDatabase.Execute("UPDATE MITEM SET LASTPURCHASERATE = 7, ISMAKEORBUY = 1 WHERE ITEMID = 1304");
            // Dates in the criteria are given as Unix milliseconds, the form ConsumableCriteria
            // builds with ToUnixTimeMilliseconds.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ParentItemId\",\"FieldValue\":\"1301\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"OUId\",\"FieldValue\":\"1\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"PeriodToDate\",\"FieldValue\":\"1798675200000\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("BOMBLL", "GetBomDetailsWithPriceList", new[] { "0", "100", criteria }, TestDatabase.Login());

            // Each raw line shows the rate the test gave its item, 12 and 7. RM2 is printed as Buy
            // and RM1 as Make.
            Assert.Equal(new[] { "FG RM1 12 Make", "FG RM2 7 Buy" }, JsonConvert.DeserializeObject<List<BOMDetailWithPriceListDTO>>(json)
                .Where(r => r.DetailItemCode.StartsWith("RM")).OrderBy(r => r.DetailItemCode).Select(r => r.ItemCode + " " + r.DetailItemCode + " " + (double)r.SalesRate + " " + r.IsMakeBuyItem));
        }

        [Fact]
        public void GetCategoryWiseBOMReportGivesTheCurrentBOMsValuedAtTheirLinesCosts()
        {
            SetUp();
            ReportRows();
            Save(NewBOM(1301, 2, new[] { 1302.0, 2 }, new[] { 1303.0, 5 }));
            TestDatabase.Execute("DELETE FROM MPRODUCTCOST WHERE PRODUCTCOSTID IN (913301, 913302)");
            // OU 1 cost rows: SUB has material 10 and total 11; RM1 has material 4 and total 4.
            TestDatabase.Execute("INSERT INTO MPRODUCTCOST (PRODUCTCOSTID, ITEMID, SKUID, OUID, TYPE, FROMDATE, TODATE, MATERIALCOST, PROCESSCOST, TOTALCOST) VALUES "
                + "(913301, 1302, -1, 1, 0, '2020-01-01', '2099-12-31', 10, 1, 11), (913302, 1303, -1, 1, 0, '2020-01-01', '2099-12-31', 4, 0, 4)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ParentItemId\",\"FieldValue\":\"1301\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"OUId\",\"FieldValue\":\"1\",\"OperationType\":\"EqualTo\"},"
                + "{\"FieldName\":\"PeriodFromDate\",\"FieldValue\":\"1767225600000\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"PeriodToDate\",\"FieldValue\":\"1798675200000\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("BOMBLL", "GetCategoryWiseBOMReport", new[] { "1", "0", "100", criteria }, TestDatabase.Login());

            // FG's lines are 2 SUB and 5 RM1. Material value is 2 × 10 + 5 × 4 = 40, and total
            // value is 2 × 11 + 5 × 4 = 42.
            Assert.Equal(new[] { "FG FG CAT 40 42" }, JsonConvert.DeserializeObject<List<CategoryWiseBOMReportDTO>>(json)
                .Select(r => r.ParentItemCode + " " + r.BOMCode + " " + r.ItemCategoryCode + " " + (double)r.MaterialValue + " " + (double)r.TotalValue));
        }

        [Fact]
        public void GetCategoryWiseBOMReportOfSeveralUnitsValuesEachLineOnceFiltersOnItsCategoryAndCountsItsRows()
        {
            SetUp();
            ReportRows();
            Save(NewBOM(1301, 2, new[] { 1302.0, 2 }, new[] { 1303.0, 5 }));
            TestDatabase.Execute("DELETE FROM MPRODUCTCOST WHERE PRODUCTCOSTID IN (913301, 913302, 913303, 913304)");
            // OU 2 gets its own costs: SUB material 30 and total 33, RM1 material 6 and total 6.
            TestDatabase.Execute("INSERT INTO MPRODUCTCOST (PRODUCTCOSTID, ITEMID, SKUID, OUID, TYPE, FROMDATE, TODATE, MATERIALCOST, PROCESSCOST, TOTALCOST) VALUES "
                + "(913301, 1302, -1, 1, 0, '2020-01-01', '2099-12-31', 10, 1, 11), (913302, 1303, -1, 1, 0, '2020-01-01', '2099-12-31', 4, 0, 4), "
                + "(913303, 1302, -1, 2, 0, '2020-01-01', '2099-12-31', 30, 3, 33), (913304, 1303, -1, 2, 0, '2020-01-01', '2099-12-31', 6, 0, 6)");
            // OUId lists both units, and ItemCategoryId 1301 is FG's category from ReportRows.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ParentItemId\",\"FieldValue\":\"1301\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"OUId\",\"FieldValue\":\"1,2\",\"OperationType\":\"EqualTo\"},"
                + "{\"FieldName\":\"PeriodFromDate\",\"FieldValue\":\"1767225600000\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"PeriodToDate\",\"FieldValue\":\"1798675200000\",\"OperationType\":\"EqualTo\"},"
                + "{\"FieldName\":\"ItemCategoryId\",\"FieldValue\":\"1301\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("BOMBLL", "GetCategoryWiseBOMReport", new[] { "1", "0", "100", criteria }, TestDatabase.Login());
            string count = (string)Program.Run("BOMBLL", "GetCategoryWiseBOMReport", new[] { "1", "0", "100", criteria, "true" }, TestDatabase.Login());

            // The values stay 40 and 42, the OU 1 figures. OU 2 alone would give 2 × 30 + 5 × 6 =
            // 90 and 2 × 33 + 5 × 6 = 96, so the second unit's rows neither replace nor add to the
            // line values.
            Assert.Equal(new[] { "FG FG CAT 40 42" }, JsonConvert.DeserializeObject<List<CategoryWiseBOMReportDTO>>(json)
                .Select(r => r.ParentItemCode + " " + r.BOMCode + " " + r.ItemCategoryCode + " " + (double)r.MaterialValue + " " + (double)r.TotalValue));
            // The count call agrees with the listing: one row.
            Assert.Equal("1", count);
        }

        [Fact]
        public void RegenerationFromAnECNMakesANewRevisionWithTheChangedLines()
        {
            SetUp();
            int id = Save(NewBOM(1301, 2, new[] { 1302.0, 2 }, new[] { 1303.0, 5 }));
            TestDatabase.Execute("DELETE FROM TECRDETAIL WHERE ECRID = 913399");
            TestDatabase.Execute("DELETE FROM TECR WHERE ECRID = 913399");
            TestDatabase.Execute("INSERT INTO TECR (ECRID, ECRNUMBER, ECNNUMBER, ECNDATE, ITEMID) VALUES (913399, 'ECR-9', 'ECN-9', CURRENT_DATE, 1301)");
            // One ECR detail row per FG line, copying its line id and final quantity. SUB gets
            // change type 0 and RM1 change type 2, both with revised quantity 7.
            TestDatabase.Execute("INSERT INTO TECRDETAIL (ECRDETAILID, ECRID, SLNO, CHANGETYPE, OLDBOMLINEID, NEWBOMLINEID, ITEMID, SKUID, QUANTITY, REVISEDQTY) "
                + "SELECT 913390 + SLNO, 913399, SLNO, CASE WHEN ITEMID = 1302 THEN 0 ELSE 2 END, BOMLINEID, -1, ITEMID, -1, FINALQUANTITY, 7 FROM MBOMDETAIL WHERE BOMID = $1", id);
            LoginDTO login = TestDatabase.Login();
            login.UserPrimaryMailId = "planner@localhost";
            string regeneration = JsonConvert.SerializeObject(new BOMAysncExpadeDTO { BOMId = id, ECRId = 913399, NewItem = 1, IsECNEffectRequired = true, IsBomRevsionRequired = true, LoginDTO = login });

            object done;
            using (new MailServerStandIn(FrameworkSettings.CommonConfig("MailServer"), int.Parse(FrameworkSettings.CommonConfig("MailPort"))))
            {
                done = Program.Run("BOMBLL", "AsynchRegenrateBOMDetailBasedonECN", new[] { regeneration }, TestDatabase.Login());
            }

            Assert.Equal(true, done);
            // The old BOM is closed at yesterday, the day before the new revision can begin.
            Assert.Equal(new[] { "" + DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd") }, TestDatabase.Rows("SELECT TO_CHAR(TODATE, 'YYYY-MM-DD') FROM MBOM WHERE BOMID = $1", id));
            // A second FG header appears with version 2, ECN-9 in REMARKS, and an open to-date.
            Assert.Equal(new[] { "2 ECN-9 9999-12-31" }, TestDatabase.Rows("SELECT VERSIONNAME, REMARKS, TO_CHAR(TODATE, 'YYYY-MM-DD') FROM MBOM WHERE PRODUCTIONITEMID = 1301 AND BOMID <> $1", id));
            // In the new revision SUB keeps 2 while RM1 takes the revised 7, so only the
            // change-type-2 row applied its revised quantity.
            Assert.Equal(new[] { "1 1302 2", "2 1303 7" }, TestDatabase.Rows("SELECT d.SLNO, d.ITEMID, d.FINALQUANTITY FROM MBOMDETAIL d JOIN MBOM b ON b.BOMID = d.BOMID WHERE b.PRODUCTIONITEMID = 1301 AND b.BOMID <> $1 AND d.BOMLEVEL = 0 ORDER BY d.SLNO", id));
        }

        [Fact]
        public void RegenerationFromAnECRWithNoECNYetLeavesTheBOMAsItIs()
        {
            SetUp();
            int id = Save(NewBOM(1301, 2, new[] { 1302.0, 2 }, new[] { 1303.0, 5 }));
            TestDatabase.Execute("DELETE FROM TECRDETAIL WHERE ECRID = 913399");
            TestDatabase.Execute("DELETE FROM TECR WHERE ECRID = 913399");
            // ECNNUMBER is '0' here, and both detail rows use change type 2.
            TestDatabase.Execute("INSERT INTO TECR (ECRID, ECRNUMBER, ECNNUMBER, ECNDATE, ITEMID) VALUES (913399, 'ECR-9', '0', CURRENT_DATE, 1301)");
            TestDatabase.Execute("INSERT INTO TECRDETAIL (ECRDETAILID, ECRID, SLNO, CHANGETYPE, OLDBOMLINEID, NEWBOMLINEID, ITEMID, SKUID, QUANTITY, REVISEDQTY) "
                + "SELECT 913390 + SLNO, 913399, SLNO, 2, BOMLINEID, -1, ITEMID, -1, FINALQUANTITY, 7 FROM MBOMDETAIL WHERE BOMID = $1", id);
            LoginDTO login = TestDatabase.Login();
            login.UserPrimaryMailId = "planner@localhost";
            string regeneration = JsonConvert.SerializeObject(new BOMAysncExpadeDTO { BOMId = id, ECRId = 913399, NewItem = 1, IsECNEffectRequired = true, IsBomRevsionRequired = true, LoginDTO = login });

            using (new MailServerStandIn(FrameworkSettings.CommonConfig("MailServer"), int.Parse(FrameworkSettings.CommonConfig("MailPort"))))
            {
                // The call still returns true, so nothing in the result signals that no revision
                // was made.
                Assert.Equal(true, Program.Run("BOMBLL", "AsynchRegenrateBOMDetailBasedonECN", new[] { regeneration }, TestDatabase.Login()));
            }

            // No second header appears, and the BOM keeps its open to-date.
            Assert.Equal(new[] { id + " 9999-12-31" }, TestDatabase.Rows("SELECT BOMID, TO_CHAR(TODATE, 'YYYY-MM-DD') FROM MBOM WHERE PRODUCTIONITEMID = 1301"));
            // Both level-0 quantities are unchanged, so the revised 7 was not applied.
            Assert.Equal(new[] { "1 1302 2", "2 1303 5" }, TestDatabase.Rows("SELECT SLNO, ITEMID, FINALQUANTITY FROM MBOMDETAIL WHERE BOMID = $1 AND BOMLEVEL = 0 ORDER BY SLNO", id));
        }

        [Fact]
        public void LeadTimePostingSumsTheRoutingsLeadTimesAndResetsTheBoughtItems()
        {
            SetUp();
            TestDatabase.Execute("DELETE FROM MROUTINGVERSIONDETAIL WHERE ROUTINGVERSIONID = 913301");
            TestDatabase.Execute("DELETE FROM MROUTINGVERSION WHERE ROUTINGVERSIONID = 913301");
            TestDatabase.Execute("DELETE FROM MROUTING WHERE ROUTINGID = 913301");
            // FG is marked ISMANUFACTURABLE 0 with VARIABLEQUANTITY 0. RM1 is marked
            // ISMANUFACTURABLE 1 with fixed lead 9 and stage times 1, 2 and 3.
            TestDatabase.Execute("UPDATE MITEM SET ISMANUFACTURABLE = 0, VARIABLEQUANTITY = 0 WHERE ITEMID = 1301");
            TestDatabase.Execute("UPDATE MITEM SET ISMANUFACTURABLE = 1, FIXEDLEADTIME = 9, PREPROCESSINGLEADTIME = 1, PROCESSINGLEADTIME = 2, POSTPROCESSINGLEADTIME = 3 WHERE ITEMID = 1303");
            TestDatabase.Execute("INSERT INTO MROUTING (ROUTINGID, ROUTINGCODE, ITEMID) VALUES (913301, 'R-FG', 1301)");
            TestDatabase.Execute("INSERT INTO MROUTINGVERSION (ROUTINGVERSIONID, ROUTINGID, FROMDATE, TODATE) VALUES (913301, 913301, '2026-01-01', '9999-12-31')");
            // FG's current routing version has two steps, with fixed times 2 and 3 and variable
            // times 0.25 each.
            TestDatabase.Execute("INSERT INTO MROUTINGVERSIONDETAIL (ROUTINGDETAILID, ROUTINGVERSIONID, SLNO, FIXEDLEADTIME, VARIABLELEADTIME) VALUES (913301, 913301, 1, 2, 0.25), (913302, 913301, 2, 3, 0.25)");

            // The single argument is a date in Unix milliseconds, the same form the report
            // criteria use.
            object done = Program.Run("BOMBLL", "LeadTimePosting", new[] { "1797120000000" }, TestDatabase.Login());

            Assert.Equal(true, done);
            // FG now holds the step sums, fixed 2 + 3 = 5 and variable 0.25 + 0.25 = 0.5, and a
            // manufacturing lead time of 5. RM1's fixed and variable times drop to 0, and its
            // offset is 1 + 2 + 3 = 6.
            Assert.Equal(new[] { "1301 5 0.5 5", "1303 0 0 6" }, TestDatabase.Rows("SELECT ITEMID, FIXEDLEADTIME, VARIABLELEADTIME, CASE WHEN ITEMID = 1301 THEN MANUFACTURINGLEADTIME ELSE LEADTIMEOFFSET END FROM MITEM WHERE ITEMID IN (1301, 1303) ORDER BY ITEMID"));
        }

        [Fact]
        public void GetConsumbaleBOMReportGivesTheConsumablesOfEachRoutingStep()
        {
            SetUp();
            TestDatabase.Execute("DELETE FROM MROUTINGVERSIONDETAIL WHERE ROUTINGVERSIONID = 913301");
            TestDatabase.Execute("DELETE FROM MROUTINGVERSION WHERE ROUTINGVERSIONID = 913301");
            TestDatabase.Execute("DELETE FROM MROUTING WHERE ROUTINGID = 913301");
            TestDatabase.Execute("DELETE FROM MPROCESS WHERE PROCESSID = 913301");
            TestDatabase.Execute("UPDATE MITEM SET STOCKUOMID = 1301 WHERE ITEMID BETWEEN 1301 AND 1304");
            TestDatabase.Execute("INSERT INTO MPROCESS (PROCESSID, PROCESSCODE, PROCESSNAME) VALUES (913301, 'CUT', 'Cutting')");
            TestDatabase.Execute("INSERT INTO MROUTING (ROUTINGID, ROUTINGCODE, ITEMID) VALUES (913301, 'R-FG', 1301)");
            TestDatabase.Execute("INSERT INTO MROUTINGVERSION (ROUTINGVERSIONID, ROUTINGID, FROMDATE, TODATE) VALUES (913301, 913301, '2026-01-01', '9999-12-31')");
            TestDatabase.Execute("INSERT INTO MROUTINGVERSIONDETAIL (ROUTINGDETAILID, ROUTINGVERSIONID, SLNO, STAGE, PROCESSID, OUTPUTITEMID, OUTPUTSKUID, WORKCENTERID) VALUES (913301, 913301, 1, 'S1', 913301, 1302, -1, -1)");
            // FG has two BOMs: 913301 of type 0 without a routing, and 913302 of type 2 tied to
            // routing 913301.
            TestDatabase.Execute("INSERT INTO MBOM (BOMID, BOMCODE, BOMNAME, BOMTYPE, PRODUCTIONITEMID, UOMID, ROUTINGID, FROMDATE, TODATE, PRODUCTIONQTY) VALUES "
                + "(913301, 'FG', 'Finished good', 0, 1301, 1301, -1, '2026-01-01', '9999-12-31', 1), (913302, 'FG-C', 'Consumables', 2, 1301, 1301, 913301, '2026-01-01', '9999-12-31', 1)");
            // The type-2 BOM has RM2 at stage S1 and RM1 at stage S9. The routing has a step only
            // for S1.
            TestDatabase.Execute("INSERT INTO MBOMDETAIL (BOMLINEID, BOMID, SLNO, ITEMID, SKUID, BOMLEVEL, PRODUCTIONSTAGE, QUANTITY, NETQUANTITY, FINALQUANTITY) VALUES "
                + "(913301, 913302, 1, 1304, -1, 0, 'S1', 3, 3, 3), (913302, 913302, 2, 1303, -1, 0, 'S9', 1, 1, 1)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ParentItemId\",\"FieldValue\":\"1301\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"OUId\",\"FieldValue\":\"1\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"PeriodToDate\",\"FieldValue\":\"1797120000000\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("BOMBLL", "GetConsumbaleBOMReport", new[] { "0", "0", "100", criteria }, TestDatabase.Login());

            // Only the S1 line is reported, carrying the routing step's process CUT and output
            // SUB, quantity 3, and the type-0 BOM's id rather than the type-2 one's.
            Assert.Equal(new[] { "913301 FG S1 CUT SUB RM2 3 NOS" }, JsonConvert.DeserializeObject<List<ConsumableBOMReportDTO>>(json)
                .Select(r => r.BOMId + " " + r.ProductionItemCode + " " + r.Stage + " " + r.ProcessCode + " " + r.ItemCode + " " + r.DetailItemCode + " " + (double)r.NetQuantity + " " + r.UOM));
        }

        /// <summary>
        /// Two work order lines plan 5 and 3 of SUB (1302) on a press of the PRS department from 1 to
        /// 31 May 2026; SUB's consumable BOM takes 2 RM1 (1303) and 1 RM2 (1304) a piece at stage S1.
        /// </summary>
        private static void ConsumableRows()
        {
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTDETAILID IN (913311, 913312)");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID = 913311");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 913311");
            TestDatabase.Execute("DELETE FROM TINDENTRESOURCE WHERE INDENTRESOURCEID IN (913311, 913312)");
            TestDatabase.Execute("DELETE FROM TINDENTDETAIL WHERE INDENTDETAILID IN (913311, 913312)");
            TestDatabase.Execute("DELETE FROM TINDENT WHERE INDENTID = 913311");
            TestDatabase.Execute("DELETE FROM MROUTINGVERSIONDETAIL WHERE ROUTINGDETAILID = 913311");
            TestDatabase.Execute("DELETE FROM MPROCESS WHERE PROCESSID = 913311");
            TestDatabase.Execute("DELETE FROM MMACHINE WHERE MACHINEID = 913311");
            TestDatabase.Execute("DELETE FROM MRESOURCETYPE WHERE RESOURCETYPEID = 913311");
            TestDatabase.Execute("DELETE FROM MMACHINETYPE WHERE MACHINETYPEID = 913311");
            TestDatabase.Execute("DELETE FROM MWORKCENTER WHERE WORKCENTERID = 913311");
            TestDatabase.Execute("DELETE FROM MDEPARTMENT WHERE DEPARTMENTID = 913311");
            TestDatabase.Execute("UPDATE MITEM SET STOCKUOMID = 1301 WHERE ITEMID BETWEEN 1301 AND 1304");
            TestDatabase.Execute("INSERT INTO MDEPARTMENT (DEPARTMENTID, DEPARTMENTCODE, DEPARTMENTNAME) VALUES (913311, 'PRS', 'Press shop')");
            TestDatabase.Execute("INSERT INTO MWORKCENTER (WORKCENTERID, WORKCENTERCODE, WORKCENTERNAME, DEPARTMENTID) VALUES (913311, 'WC-PRS', 'Press line', 913311)");
            TestDatabase.Execute("INSERT INTO MMACHINETYPE (MACHINETYPEID, MACHINETYPECODE, MACHINETYPENAME) VALUES (913311, 'PRESS', 'Press')");
            TestDatabase.Execute("INSERT INTO MRESOURCETYPE (RESOURCETYPEID, RESOURCETYPECODE, RESOURCETYPENAME, MACHINETYPEID) VALUES (913311, 'MC', 'Machine', 913311)");
            TestDatabase.Execute("INSERT INTO MMACHINE (MACHINEID, MACHINECODE, MACHINENAME, MACHINETYPEID, WORKCENTERID) VALUES (913311, 'P1', 'Press 1', 913311, 913311)");
            TestDatabase.Execute("INSERT INTO MPROCESS (PROCESSID, PROCESSCODE, PROCESSNAME) VALUES (913311, 'PRESS', 'Pressing')");
            // The routing step has no version row. It ties stage S1 and process PRESS to output
            // SUB at the work centre of department PRS.
            TestDatabase.Execute("INSERT INTO MROUTINGVERSIONDETAIL (ROUTINGDETAILID, STAGE, PROCESSID, OUTPUTITEMID, OUTPUTSKUID, WORKCENTERID) VALUES (913311, 'S1', 913311, 1302, -1, 913311)");
            TestDatabase.Execute("INSERT INTO MBOM (BOMID, BOMCODE, BOMTYPE, PRODUCTIONITEMID, UOMID, PRODUCTIONQTY, FROMDATE, TODATE) VALUES (913311, 'SUB-C', 2, 1302, 1301, 1, '2026-01-01', '2026-12-31')");
            // SUB's consumable BOM gives only NETQUANTITY: 2 RM1 and 1 RM2 per piece.
            TestDatabase.Execute("INSERT INTO MBOMDETAIL (BOMLINEID, BOMID, SLNO, ITEMID, SKUID, BOMLEVEL, PRODUCTIONSTAGE, NETQUANTITY) VALUES (913311, 913311, 1, 1303, -1, 0, 'S1', 2), (913312, 913311, 2, 1304, -1, 0, 'S1', 1)");
            TestDatabase.Execute("INSERT INTO TINDENT (INDENTID, OUID, PERIODID, INDENTDATE, INDENTNUMBER, STATUS) VALUES (913311, 1, 1, '2026-05-01', 'WO/13311', 1)");
            // Two work order lines, 5 and 3 of SUB, both on that routing step. Each gets a
            // resource row for press P1 that covers the whole month.
            TestDatabase.Execute("INSERT INTO TINDENTDETAIL (INDENTDETAILID, INDENTID, SLNO, ITEMID, SKUID, ROUTINGDETAILID, PLANNEDQUANTITY) VALUES (913311, 913311, 1, 1302, -1, 913311, 5), (913312, 913311, 2, 1302, -1, 913311, 3)");
            TestDatabase.Execute("INSERT INTO TINDENTRESOURCE (INDENTRESOURCEID, INDENTDETAILID, SLNO, RESOURCETYPEID, MACHINEID, PLANSTARTDATE, PLANENDDATE) VALUES "
                + "(913311, 913311, 1, 913311, 913311, '2026-05-01', '2026-05-31'), (913312, 913312, 1, 913311, 913311, '2026-05-01', '2026-05-31')");
        }

        private static string ConsumableCriteria()
        {
            // The report date is built in UTC and passed as Unix milliseconds. It falls inside
            // both resource rows' plan window.
            long day = new DateTimeOffset(2026, 5, 10, 0, 0, 0, TimeSpan.Zero).ToUnixTimeMilliseconds();
            return "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"PeriodToDate\",\"FieldValue\":\"" + day + "\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"OUId\",\"FieldValue\":\"1\",\"OperationType\":\"EqualTo\"}]}]}";
        }

        [Fact]
        public void GetConsumbaleBOMReportGivesTheConsumablesOfTheWorkPlannedOverTheDatePerWorkCentre()
        {
            SetUp();
            ConsumableRows();

            string json = (string)Program.Run("BOMBLL", "GetConsumbaleBOMReport", new[] { "1", "0", "100", ConsumableCriteria() }, TestDatabase.Login());
            string count = (string)Program.Run("BOMBLL", "GetConsumbaleBOMReport", new[] { "1", "0", "100", ConsumableCriteria(), "true" }, TestDatabase.Login());

            // 5 + 3 = 8 SUB are planned, so RM1 needs 2 × 8 = 16 and RM2 needs 1 × 8 = 8, both
            // under work centre Press line.
            Assert.Equal(new[] { "Press line RM1 16 NOS", "Press line RM2 8 NOS" }, JsonConvert.DeserializeObject<List<ConsumableBOMReportDTO>>(json).OrderBy(r => r.ItemCode)
                .Select(r => r.WorkCenter + " " + r.ItemCode + " " + (double)r.RequiredQty + " " + r.UOM));
            // The count call gives 2, one row per item.
            Assert.Equal("2", count);
        }

        [Fact]
        public void GetConsumbaleBOMReportGrossRequirementLeavesOutWhatTheDaysIndentsAlreadyAskedFor()
        {
            SetUp();
            ConsumableRows();
            // A material indent type with ISSUETYPE 1 is added. Its document, dated the report
            // day, asks for 16 RM1 and 3 RM2.
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, ISSUETYPE, OUID, PERIODID) VALUES (913311, 'MI', 'Material indent', -1799999920, 1, 1, 1)");
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, BIZTRANSACTIONTYPEID, OUID, PERIODID, DOCUMENTNUMBER, DOCUMENTDATE, STATUS) VALUES (913311, 913311, 1, 1, 'MI/13311', '2026-05-10', 1)");
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, ITEMID, SKUID, TRANSACTIONQUANTITY) VALUES (913311, 913311, 1303, -1, 16), (913312, 913311, 1304, -1, 3)");

            string json = (string)Program.Run("BOMBLL", "GetConsumbaleBOMReport", new[] { "3", "0", "100", ConsumableCriteria() }, TestDatabase.Login());
            string count = (string)Program.Run("BOMBLL", "GetConsumbaleBOMReport", new[] { "3", "0", "100", ConsumableCriteria(), "true" }, TestDatabase.Login());

            // Report type 3 subtracts those requests. RM1 at 16 − 16 = 0 drops out, RM2 at 8 − 3 =
            // 5 remains under department 913311, and the count agrees at 1.
            Assert.Equal(new[] { "913311 RM2 5" }, JsonConvert.DeserializeObject<List<ConsumableBOMReportDTO>>(json).Select(r => r.DepartmentId + " " + r.ItemCode + " " + (double)r.RequiredQty));
            Assert.Equal("1", count);
        }

        [Fact]
        public void GetBOMDetailDataswithSalesOrderGivesTheExpandedLinesOfTheOrdersBOMForTheQuantity()
        {
            SetUp();
            ReportRows();
            TestDatabase.Execute("UPDATE MITEM SET PURCHASEUOMID = 1301 WHERE ITEMID BETWEEN 1301 AND 1304");
            // Two BOMs link to SO-1: B1 of type 1 and B2 of type 2, both making 2.
            TestDatabase.Execute("INSERT INTO MBOM (BOMID, BOMCODE, BOMTYPE, PRODUCTIONITEMID, UOMID, LINKID, VERSIONNAME, ISDEFAULTVERSION, FROMDATE, TODATE, PRODUCTIONQTY, REQUIREDPRODUCTIONQUANTITY) VALUES "
                + "(913301, 'B1', 1, 1301, 1301, 913301, '1', 0, '2026-01-01', '9999-12-31', 2, 2), (913302, 'B2', 2, 1301, 1301, 913301, '1', 0, '2026-01-01', '9999-12-31', 2, 2)");
            // B1 has SUB at level 0 and RM1 at level 1. B2 has only RM2 at level 1.
            TestDatabase.Execute("INSERT INTO MBOMDETAIL (BOMLINEID, BOMID, SLNO, ITEMID, SKUID, PROCESSID, CATEGORYID, SUBCATEGORYID, ITEMGROUPID, UOMID, IOTYPE, BOMLEVEL, LEVELCODE, QUANTITY, NETQUANTITY, FINALQUANTITY) VALUES "
                + "(913301, 913301, 1, 1302, -1, -1, -1, -1, -1, 1301, 1, 0, '001', 4, 4, 4), (913302, 913301, 2, 1303, -1, -1, -1, -1, -1, 1301, 1, 1, '001-001', 4, 4, 4), "
                + "(913303, 913302, 1, 1304, -1, -1, -1, -1, -1, 1301, 1, 1, '001-001', 4, 4, 4)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ItemId\",\"FieldValue\":\"1301\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"quantityforbom\",\"FieldValue\":\"5\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("BOMBLL", "GetBOMDetailDataswithSalesOrder", new[] { "0", "100", criteria }, TestDatabase.Login());

            // Only B1's level-1 RM1 line is returned. Its 4 per production quantity of 2 is 2 per
            // unit, and quantityforbom 5 gives the required 10, with order SO-1 and party CUST
            // joined in.
            Assert.Equal(new[] { "913301 FG 001-001 RM1 INPUT 4 10 SO-1 CUST" }, JsonConvert.DeserializeObject<List<BOMItemDetailDTO>>(json)
                .Select(r => r.BOMId + " " + r.ItemCode + " " + r.Code + " " + r.DetailItemCode + " " + r.IOTypeName + " " + r.BOMDetailItemQuantity + " " + r.RequiredQuantity + " " + r.SalesOrder + " " + r.PartyCode));
        }

        [Fact]
        public void TemplateItemsExpandsATemplateLineIntoItsTemplatesLinesForTheQuantity()
        {
            SetUp();
            // SUB becomes a template (ITEMORTEMPLATE 1). Its BOM 913302 makes 4 and needs 8 RM2 at
            // stage S2, which is 2 RM2 per SUB.
            TestDatabase.Execute("UPDATE MITEM SET ITEMORTEMPLATE = 1 WHERE ITEMID = 1302");
            TestDatabase.Execute("INSERT INTO MBOM (BOMID, BOMCODE, BOMTYPE, PRODUCTIONITEMID, UOMID, FROMDATE, TODATE, PRODUCTIONQTY, REQUIREDPRODUCTIONQUANTITY) VALUES (913302, 'T', 2, 1302, 1301, '2026-01-01', '9999-12-31', 4, 4)");
            TestDatabase.Execute("INSERT INTO MBOMDETAIL (BOMLINEID, BOMID, SLNO, ITEMID, SKUID, UOMID, PRODUCTIONPROCESSID, PRODUCTIONSTAGE, IOTYPE, BOMLEVEL, REQUIREDPRODUCTIONQUANTITY, PERPRODUCTIONQUANTITY, FINALQUANTITY) VALUES "
                + "(913302, 913302, 1, 1304, -1, 1301, -1, 'S2', 1, 0, 8, 8, 8)");
            // The input line puts 2 SUB per unit of BOM 913301 at stage S1, with line id 913301.
            string line = "[{\"LineId\":913301,\"ProductionStage\":\"S1\",\"PerProductionQuantity\":2,\"RequiredProductionQuantity\":2,"
                + "\"BOMDetailItem\":{\"Id\":1302,\"ItemorTemplate\":1},\"BOMDetailBOM\":{\"Id\":913301,\"ProductionQty\":1},\"BOMDetailUOM\":{\"Id\":1301},\"BOMDetailProductionProcess\":{\"Id\":-1}}]";

            // The result is cast straight to the list, not parsed from JSON.
            List<BOMDetailDTO> lines = (List<BOMDetailDTO>)Program.Run("BOMBLL", "TemplateItems", new[] { "[]", "913301", "3", line, "0", "1", "\"001\"" }, TestDatabase.Login());

            // With the 3 passed in, the template line becomes 2 × 3 = 6 SUB at level 1 under code
            // 001. Its template line becomes 2 × 6 = 12 RM2 at level 2, keeping stage S2. Each row
            // carries the id of the line it came from.
            Assert.Equal(new[] { "001-001 1 1302 S1 6 913301", "001-001-001 2 1304 S2 12 913302" },
                lines.Select(l => l.BOMDetailLevelCode + " " + l.BOMDetailLevel + " " + l.BOMDetailItemId + " " + l.BOMDetailProductionStage + " " + l.BOMDetailFinalQuantity + " " + l.ParentBOMLineLineId));
        }

        [Fact]
        public void GetBOMRoutingReportGivesTheLowerLinesWithTheirParentAndTheirItemsRoutingSteps()
        {
            SetUp();
            ReportRows();
            TestDatabase.Execute("DELETE FROM MROUTINGVERSIONDETAIL WHERE ROUTINGVERSIONID = 913301");
            TestDatabase.Execute("DELETE FROM MROUTINGVERSION WHERE ROUTINGVERSIONID = 913301");
            TestDatabase.Execute("DELETE FROM MROUTING WHERE ROUTINGID = 913301");
            TestDatabase.Execute("DELETE FROM MPROCESS WHERE PROCESSID = 913301");
            TestDatabase.Execute("DELETE FROM MWORKCENTER WHERE WORKCENTERID = 913301");
            TestDatabase.Execute("DELETE FROM MPROCESSGROUP WHERE PROCESSGROUPID = 913301");
            TestDatabase.Execute("INSERT INTO MPROCESS (PROCESSID, PROCESSCODE, PROCESSNAME) VALUES (913301, 'CUT', 'Cutting')");
            TestDatabase.Execute("INSERT INTO MWORKCENTER (WORKCENTERID, WORKCENTERCODE, WORKCENTERNAME) VALUES (913301, 'WC', 'Work centre')");
            TestDatabase.Execute("INSERT INTO MPROCESSGROUP (PROCESSGROUPID, PROCESSGROUPCODE, PROCESSGROUPNAME) VALUES (913301, 'PG', 'Process group')");
            // Only RM2 is marked ISMAKEORBUY 1, on the item and on its OU row. Every item gets
            // process group PG.
            TestDatabase.Execute("UPDATE MITEM SET STOCKUOMID = 1301, PROCESSGROUPID = 913301, ISMAKEORBUY = CASE WHEN ITEMID = 1304 THEN 1 ELSE 0 END WHERE ITEMID BETWEEN 1301 AND 1304");
            TestDatabase.Execute("INSERT INTO MITEMOU (ITEMOUID, ITEMID, OUID, ISMAKEORBUY) VALUES (913301, 1301, 1, 0), (913302, 1302, 1, 0), (913304, 1304, 1, 1)");
            // Only RM2 has a routing: version 3, with one CUT step at work centre WC taking 4.
            TestDatabase.Execute("INSERT INTO MROUTING (ROUTINGID, ROUTINGCODE, ITEMID) VALUES (913301, 'R-RM2', 1304)");
            TestDatabase.Execute("INSERT INTO MROUTINGVERSION (ROUTINGVERSIONID, ROUTINGID, VERSION, FROMDATE, TODATE) VALUES (913301, 913301, 3, '2020-01-01', '9999-12-31')");
            TestDatabase.Execute("INSERT INTO MROUTINGVERSIONDETAIL (ROUTINGDETAILID, ROUTINGVERSIONID, SLNO, PROCESSID, WORKCENTERID, PROCESSINGLEADTIME) VALUES (913301, 913301, 1, 913301, 913301, 4)");
            TestDatabase.Execute("INSERT INTO MBOM (BOMID, BOMCODE, BOMTYPE, PRODUCTIONITEMID, UOMID, VERSIONNAME, FROMDATE, TODATE, PRODUCTIONQTY, REQUIREDPRODUCTIONQUANTITY) VALUES (913301, 'B1', 2, 1301, 1301, '1', '2026-01-01', '9999-12-31', 2, 2)");
            // The lower RM2 line points to the SUB line through PARENTBOMLINEID.
            TestDatabase.Execute("INSERT INTO MBOMDETAIL (BOMLINEID, BOMID, SLNO, ITEMID, SKUID, CATEGORYID, SUBCATEGORYID, ITEMGROUPID, UOMID, IOTYPE, BOMLEVEL, LEVELCODE, PARENTBOMLINEID, FINALQUANTITY) VALUES "
                + "(913301, 913301, 1, 1302, -1, 1301, -1, 1301, 1301, 1, 0, '001', NULL, 2), (913302, 913301, 2, 1304, -1, 1301, -1, 1301, 1301, 1, 1, '001-001', 913301, 6)");

            string json = (string)Program.Run("BOMBLL", "GetBOMRoutingReport", new[] { "0", "100", Criteria("ProductionItemId", "1301") }, TestDatabase.Login());

            // Only the level-1 RM2 line is returned. It shows parent code 001, parent item FG,
            // make-or-buy B, and the routing's process, work centre, lead time 4 and version 3,
            // plus planner and process group from the item.
            Assert.Equal(new[] { "913301 FG 001-001 RM2 6 001 FG B Cutting Work centre 4 3 PL Process group" }, JsonConvert.DeserializeObject<List<BOMRoutingReportDTO>>(json)
                .Select(r => r.BOMId + " " + r.ItemCode + " " + r.Code + " " + r.DetailItemCode + " " + (double)r.BOMDetailItemQuantity + " " + r.Parent + " " + r.ParentItemCode + " " + r.BOMDetailItemMakeOrBuy
                    + " " + r.ProcessName + " " + r.WorkCenterName + " " + (double)r.ProcessLeadTime + " " + r.RoutingVersion + " " + r.PlannerCode + " " + r.ProcessGroupName));
        }

        [Fact]
        public void GetBOMExplosionSummaryGivesEachLowerItemsQuantityPerUnitSummedAndRoundedToItsUnit()
        {
            SetUp();
            // The unit now carries 2 decimals, and FG's BOM makes 3.
            TestDatabase.Execute("UPDATE MUOM SET NOOFDECIMALS = 2 WHERE UOMID = 1301");
            TestDatabase.Execute("UPDATE MITEM SET PURCHASEUOMID = 1301 WHERE ITEMID BETWEEN 1301 AND 1304");
            TestDatabase.Execute("INSERT INTO MBOM (BOMID, BOMCODE, BOMTYPE, PRODUCTIONITEMID, UOMID, VERSIONNAME, ISDEFAULTVERSION, FROMDATE, TODATE, PRODUCTIONQTY, REQUIREDPRODUCTIONQUANTITY) VALUES "
                + "(913301, 'B1', 2, 1301, 1301, '1', 0, '2026-01-01', '9999-12-31', 3, 3)");
            // RM1 appears on two lines, 5 and 2, and RM2 on one line with 1. SUB is at level 0.
            TestDatabase.Execute("INSERT INTO MBOMDETAIL (BOMLINEID, BOMID, SLNO, ITEMID, SKUID, UOMID, IOTYPE, BOMLEVEL, LEVELCODE, FINALQUANTITY) VALUES "
                + "(913301, 913301, 1, 1302, -1, 1301, 1, 0, '001', 2), (913302, 913301, 2, 1303, -1, 1301, 1, 1, '001-001', 5), (913303, 913301, 3, 1303, -1, 1301, 1, 1, '001-002', 2), (913304, 913301, 4, 1304, -1, 1301, 1, 2, '001-001-001', 1)");

            string json = (string)Program.Run("BOMBLL", "GetBOMExplosionSummary", new[] { "0", "100", Criteria("ItemId", "1301") }, TestDatabase.Login());

            // SUB is left out. The expected 2.34 matches rounding each line per unit before
            // adding, 5/3 → 1.67 and 2/3 → 0.67, whereas 7/3 would round to 2.33. RM2 gives 1/3 →
            // 0.33.
            Assert.Equal(new[] { "FG RM1 INPUT 2.34", "FG RM2 INPUT 0.33" }, JsonConvert.DeserializeObject<List<BOMItemDetailDTO>>(json).OrderBy(r => r.DetailItemCode)
                .Select(r => r.ItemCode + " " + r.DetailItemCode + " " + r.IOTypeName + " " + (double)r.BOMDetailProductionQuantity));
        }
    }
}
