/*
 * Tests the processing-production business layer: saving a production with its process, item and
 * material lines plus its stock posting, listing, reading, and deleting under a user-right check.
 * The constructor runs before each test and Dispose after it, and both clear the four production
 * tables child-first. The constructor also rewrites transaction types 1701 and 1702 with -1 for
 * class, unit and period; tests then point 1701 at their own class and period. The delete tests
 * share a helper that writes two productions with ledger rows and removes user 1's right, so each
 * delete test decides whether that right exists.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.ProcessingProduction;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class ProcessingProductionBLLTests : System.IDisposable
    {
        /// <summary>
        /// The productions a test writes are removed after it, since the stock ledger's fresh posting
        /// (another class's test) reads every processing production of the unit.
        /// </summary>
        public void Dispose()
        {
            // Materials, process lines and items are removed before their production headers.
            TestDatabase.Execute("DELETE FROM TPRODUCTIONMATERIAL");
            TestDatabase.Execute("DELETE FROM TPROCESSINGDETAIL");
            TestDatabase.Execute("DELETE FROM TPRODUCTIONITEM");
            TestDatabase.Execute("DELETE FROM TPROCESSINGPRODUCTION");
        }

        public ProcessingProductionBLLTests()
        {
            TestDatabase.Execute("DELETE FROM TPRODUCTIONMATERIAL");
            TestDatabase.Execute("DELETE FROM TPROCESSINGDETAIL");
            TestDatabase.Execute("DELETE FROM TPRODUCTIONITEM");
            TestDatabase.Execute("DELETE FROM TPROCESSINGPRODUCTION");
            // Types 1701 and 1702 are reset on every run, because tests change 1701's class,
            // period and numbering type, and those changes must not carry into the next test.
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID IN (1701, 1702)");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (1701, 'DYE', -1, -1, -1), (1702, 'PRT', -1, -1, -1)");
        }

        [Fact]
        public void SaveOfANewProcessingProductionStoresItsLinesAndReceivesItsOutput()
        {
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONCLASS WHERE BIZTRANSACTIONCLASSID = 1701");
            TestDatabase.Execute("DELETE FROM TSTOCKLEDGER WHERE BIZTRANSACTIONTYPEID = 1701");
            // User 1 is written only if it is missing, so a database that already has it does not
            // make the insert fail.
            TestDatabase.Execute("INSERT INTO MUSER (USERID, USERCODE, USERNAME) VALUES (1, 'admin', 'Administrator') ON CONFLICT DO NOTHING");
            // The class's STOCKPOSTTYPE 0 is the value the ledger row checked at the end must
            // carry.
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONCLASS (BIZTRANSACTIONCLASSID, BIZTRANSACTIONCLASSCODE, STOCKPOSTTYPE, ISWIPPOSTING) VALUES (1701, 'DYE', 0, 1)");
            TestDatabase.Execute("UPDATE MBIZTRANSACTIONTYPE SET NOGENERATIONTYPE = 1, BIZTRANSACTIONCLASSID = 1701 WHERE BIZTRANSACTIONTYPEID = 1701");
            // Id 0 marks a new production. It nests one process line and one item, and under that
            // item one material line; the item takes 42 in and gives 40 out.
            string production = "{\"ProcessingProductionId\":0,\"BizTransactionTypeId\":1701,\"BizTransactionTypeBIZTransactionTypeClassId\":1701,\"OUId\":1,\"StoreId\":-1,"
                + "\"ProcessingProductionProductionNumber\":\"PP-9\",\"ProcessingProductionProcessingProductionDate\":\"2026-05-01T00:00:00\",\"ProcessingProductionTotalOutputQuantity\":40,"
                + "\"ProcessingDetailArray\":[{\"ProcessingDetailSlNo\":1,\"ProcessId\":31}],"
                + "\"ProductionItemArray\":[{\"ProductionItemSlNo\":1,\"ItemId\":1401,\"SKUId\":1404,\"ProductionItemInputQuantity\":42,\"ProductionItemOutputQuantity\":40,"
                + "\"ProductionMaterialArray\":[{\"ProductionMaterialSlNo\":1,\"ProductionMaterialPieceInputQuantity\":42,\"ProductionMaterialPieceOutputQuantity\":40,\"StoreId\":-1}]}]}";

            int id = (int)Program.Run("ProcessingProductionBLL", "Save", new[] { production }, TestDatabase.Login());

            // The stored number is PP-9 exactly as sent, and every line carries the id that Save
            // returned.
            Assert.Equal(new[] { id + " PP-9 1701 40" }, TestDatabase.Rows("SELECT PROCESSINGPRODUCTIONID, PRODUCTIONNUMBER, BIZTRANSACTIONTYPEID, TOTALOUTPUTQUANTITY FROM TPROCESSINGPRODUCTION"));
            Assert.Equal(new[] { id + " 1 31" }, TestDatabase.Rows("SELECT PROCESSINGPRODUCTIONID, SLNO, PROCESSID FROM TPROCESSINGDETAIL"));
            Assert.Equal(new[] { id + " 1 1401 1404 42 40" }, TestDatabase.Rows("SELECT PROCESSINGPRODUCTIONID, SLNO, ITEMID, SKUID, INPUTQUANTITY, OUTPUTQUANTITY FROM TPRODUCTIONITEM"));
            // The join to TPRODUCTIONITEM checks that the saved material row sits under a saved
            // item.
            Assert.Equal(new[] { "1 42 40" }, TestDatabase.Rows("SELECT m.SLNO, m.PIECEINPUTQUANTITY, m.PIECEOUTPUTQUANTITY FROM TPRODUCTIONMATERIAL m JOIN TPRODUCTIONITEM i ON i.PRODUCTIONITEMID = m.PRODUCTIONITEMID"));
            // The ledger row's OBJECTID is the production id. Its quantity is the output 40, not
            // the input 42, posted with the class's STOCKPOSTTYPE 0.
            Assert.Equal(new[] { id + " 1401 1404 0 40" }, TestDatabase.Rows("SELECT OBJECTID, ITEMID, SKUID, STOCKPOSTTYPE, QUANTITY FROM TSTOCKLEDGER WHERE BIZTRANSACTIONTYPEID = 1701"));
        }

        [Fact]
        public void GetSelectListProcessingProductionReturnsOnlyTheProductionsOfTheTypeThatHaveItems()
        {
            TestDatabase.Execute("INSERT INTO TPROCESSINGPRODUCTION (PROCESSINGPRODUCTIONID, OUID, BIZTRANSACTIONTYPEID, PRODUCTIONNUMBER) VALUES (1, 1, 1701, 'PP-1'), (2, 1, 1702, 'PP-2'), (3, 1, 1701, 'PP-3'), (4, 1, 1701, 'PP-4')");
            // Production 1 has two items, 2 is of type 1702, 3 has no item and 4 has one. The
            // expected rows 1 and 4 show three things: the type filter drops 2, a production
            // without items drops out (3), and two items do not list production 1 twice.
            TestDatabase.Execute("INSERT INTO TPRODUCTIONITEM (PRODUCTIONITEMID, PROCESSINGPRODUCTIONID, SLNO) VALUES (11, 1, 1), (12, 1, 2), (21, 2, 1), (41, 4, 1)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"BIZTransactionTypeId\",\"FieldValue\":\"1701\",\"OperationType\":\"Equal\"}]}]}";

            string json = (string)Program.Run("ProcessingProductionBLL", "GetSelectListProcessingProduction", new[] { criteria }, TestDatabase.Login());

            List<ProcessingProductionPicklistDTO> rows = JsonConvert.DeserializeObject<List<ProcessingProductionPicklistDTO>>(json);
            Assert.Equal(new[] { "1 PP-1", "4 PP-4" }, rows.Select(r => r.ProcessingProductionPicklistId + " " + r.ProcessingProductionPicklistProductionNumber));
        }

        [Fact]
        public void GetProcessingProductionReturnsTheProduction()
        {
            // Organization unit 1 is added only if absent, so the production's OUID 1 refers to an
            // existing unit.
            TestDatabase.Execute("INSERT INTO MORGANIZATIONUNIT (OUID, ORGANIZATIONUNITCODE, ORGANIZATIONUNITNAME) VALUES (1, 'OU1', 'Main') ON CONFLICT (OUID) DO NOTHING");
            TestDatabase.Execute("INSERT INTO TPROCESSINGPRODUCTION (PROCESSINGPRODUCTIONID, OUID, BIZTRANSACTIONTYPEID, PRODUCTIONNUMBER, PROCESSINGPRODUCTIONDATE, REMARKS) VALUES (1, 1, 1701, 'PP-1', '2026-04-01', 'first dye lot')");

            string json = (string)Program.Run("ProcessingProductionBLL", "GetProcessingProduction", new[] { "1" }, TestDatabase.Login());

            ProcessingProductionDTO production = JsonConvert.DeserializeObject<ProcessingProductionDTO>(json);
            // The date is formatted as yyyy-MM-dd, so only its day is compared, not its time.
            Assert.Equal("PP-1 1701 first dye lot 2026-04-01", production.ProcessingProductionProductionNumber + " " + production.BizTransactionTypeId + " " + production.ProcessingProductionRemarks + " " + production.ProcessingProductionProcessingProductionDate.ToString("yyyy-MM-dd"));
        }
            /// <summary>
            /// Writes transaction class 1701 and period FY26 for type 1701, and productions 1 and 2
            /// with one item each. It also writes ledger rows whose OBJECTID is the production id,
            /// with quantities 40 and 30. It deletes user 1's right row for that web service id, so
            /// every caller starts without the right and must grant it itself.
            /// </summary>
            private static void WriteTwoDyeProductionsOfWhichTheFirstPostedItsOutput()
        {
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONCLASS WHERE BIZTRANSACTIONCLASSID = 1701");
            TestDatabase.Execute("DELETE FROM MPERIOD WHERE PERIODID = 1703");
            TestDatabase.Execute("DELETE FROM TSTOCKLEDGER WHERE BIZTRANSACTIONTYPEID = 1701");
            TestDatabase.Execute("DELETE FROM MUSERRIGHT WHERE USERID = 1 AND WEBSERVICEID = -1899996812");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONCLASS (BIZTRANSACTIONCLASSID, BIZTRANSACTIONCLASSCODE, STOCKPOSTTYPE, ISWIPPOSTING) VALUES (1701, 'DYE', 0, 1)");
            TestDatabase.Execute("INSERT INTO MPERIOD (PERIODID, PERIODCODE, FROMDATE, TODATE) VALUES (1703, 'FY26', '2026-04-01', '2027-03-31')");
            TestDatabase.Execute("UPDATE MBIZTRANSACTIONTYPE SET BIZTRANSACTIONCLASSID = 1701, PERIODID = 1703 WHERE BIZTRANSACTIONTYPEID = 1701");
            TestDatabase.Execute("INSERT INTO TPROCESSINGPRODUCTION (PROCESSINGPRODUCTIONID, OUID, BIZTRANSACTIONTYPEID, PRODUCTIONNUMBER, PROCESSINGPRODUCTIONDATE) VALUES (1, 1, 1701, 'PP-1', '2026-05-01'), (2, 1, 1701, 'PP-2', '2026-05-02')");
            TestDatabase.Execute("INSERT INTO TPRODUCTIONITEM (PRODUCTIONITEMID, PROCESSINGPRODUCTIONID, SLNO) VALUES (11, 1, 1), (21, 2, 1)");
            TestDatabase.Execute("INSERT INTO TSTOCKLEDGER (OUID, BIZTRANSACTIONTYPEID, OBJECTTYPEID, OBJECTID, ITEMID, SKUID, QUANTITY) VALUES (1, 1701, -1899996204, 1, 1401, 1404, 40), (1, 1701, -1899996204, 2, 1401, 1404, 30)");
        }

        [Fact]
        public void DeleteRemovesOnlyTheProductionWithItsItemsAndItsStockLedgerRows()
        {
            WriteTwoDyeProductionsOfWhichTheFirstPostedItsOutput();
            // Grants user 1 the right on class 1701 with OPERATIONTYPE 13. Without this row,
            // Delete is refused, as the next test shows.
            TestDatabase.Execute("INSERT INTO MUSERRIGHT (USERID, WEBSERVICEID, BIZTRANSACTIONCLASSID, OPERATIONTYPE) VALUES (1, -1899996812, 1701, 13)");

            bool deleted = (bool)Program.Run("ProcessingProductionBLL", "Delete", new[] { "1" }, TestDatabase.Login());

            Assert.True(deleted);
            // Only production 1, its item 11 and its ledger row (object 1, quantity 40) may go.
            // Production 2, item 21 and the ledger row of 30 must stay.
            Assert.Equal(new[] { "2 PP-2" }, TestDatabase.Rows("SELECT PROCESSINGPRODUCTIONID, PRODUCTIONNUMBER FROM TPROCESSINGPRODUCTION"));
            Assert.Equal(new[] { "21 2" }, TestDatabase.Rows("SELECT PRODUCTIONITEMID, PROCESSINGPRODUCTIONID FROM TPRODUCTIONITEM"));
            Assert.Equal(new[] { "2 30" }, TestDatabase.Rows("SELECT OBJECTID, QUANTITY FROM TSTOCKLEDGER WHERE BIZTRANSACTIONTYPEID = 1701"));
            // The right is removed here because Dispose clears only the production tables, not
            // MUSERRIGHT.
            TestDatabase.Execute("DELETE FROM MUSERRIGHT WHERE USERID = 1 AND WEBSERVICEID = -1899996812");
        }

        [Fact]
        public void DeleteRefusesAUserWithoutTheRightAndKeepsTheProduction()
        {
            WriteTwoDyeProductionsOfWhichTheFirstPostedItsOutput();

            System.Exception refused = Assert.ThrowsAny<System.Exception>(() => Program.Run("ProcessingProductionBLL", "Delete", new[] { "1" }, TestDatabase.Login()));

            // The message may come wrapped or bare. The checks after it require both productions
            // and both ledger rows to remain, so the refusal must come before anything is removed.
            Assert.Contains("no right", (refused.InnerException ?? refused).Message);
            Assert.Equal(new[] { "1", "2" }, TestDatabase.Rows("SELECT PROCESSINGPRODUCTIONID FROM TPROCESSINGPRODUCTION ORDER BY 1"));
            Assert.Equal(2, TestDatabase.Rows("SELECT OBJECTID FROM TSTOCKLEDGER WHERE BIZTRANSACTIONTYPEID = 1701").Count);
        }
    }
}
