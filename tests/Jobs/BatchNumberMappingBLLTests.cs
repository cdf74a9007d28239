/*
 * Tests BatchNumberMappingBLL through Program.Run on a small fixture: three items, a SKU, two lots
 * of the yarn and one document with two lines, the first already holding a lot line. The tests
 * load the document's lines with their lots, move lot lines between lots, save lot numbers per
 * document line, refuse an empty grid, and list a production's outputs and inputs that are not
 * kept by batch. Criteria builds the JSON filter each list call takes. ReceiptUnit and Productions
 * add the extra rows only some tests need. Results are read back as deserialized DTOs or as
 * flattened database rows.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.BatchNumberMapping;
using TalraVia.DTO.Item;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class BatchNumberMappingBLLTests
    {
        /// <summary>
        /// Items 3121 (yarn), 3122 (dye) and 3123 (kept by batch), SKU 3124; lots 3125 (LT-A) and 3126 (LT-B) of the
        /// yarn; document 3127 with line 31271 (yarn, lot line 3128 of lot 3125, 40) and line 31272 (dye, no lot line).
        /// </summary>
        public BatchNumberMappingBLLTests()
        {
            // Lot lines are deleted by id and also by header type and header id, so lines a save
            // test created for document 3127 under ids it did not choose are removed too. Lot DY-7
            // is deleted by number for the same reason.
            TestDatabase.Execute("DELETE FROM TLOTDETAIL WHERE LOTDETAILID BETWEEN 3128 AND 3131 OR (OBJECTHEADERTYPEID = -1899997952 AND OBJECTHEADERID = 3127)");
            TestDatabase.Execute("DELETE FROM TLOT WHERE LOTID IN (3125, 3126) OR LOTNUMBER = 'DY-7'");
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTID = 3127");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID = 3127");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID IN (3121, 3122, 3123)");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 3124");
            // Only item 3123 has ISBATCHSTOCK 1, and the two select-list tests expect it to be
            // left out.
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME, ISBATCHSTOCK) VALUES (3121, 'YARN', 'Yarn', 0), (3122, 'DYE', 'Dye', 0), (3123, 'BATCHED', 'Batched', 1)");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME) VALUES (3124, 'STD', 'Standard')");
            TestDatabase.Execute("INSERT INTO TLOT (LOTID, LOTNUMBER, ITEMID, SKUID, LOTDATE) VALUES (3125, 'LT-A', 3121, 3124, '2026-05-01'), (3126, 'LT-B', 3121, 3124, '2026-05-02')");
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, DOCUMENTNUMBER) VALUES (3127, 'GRN/1')");
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, ITEMID, SKUID) VALUES (31271, 3127, 3121, 3124), (31272, 3127, 3122, 3124)");
            // Its header and object type ids are the same pair the criteria and save entries below
            // use, so the load finds this line by them.
            TestDatabase.Execute("INSERT INTO TLOTDETAIL (LOTDETAILID, LOTID, OBJECTHEADERTYPEID, OBJECTHEADERID, OBJECTTYPEID, OBJECTID, QUANTITY, GOODQUANTITY) VALUES (3128, 3125, -1899997952, 3127, -1899997854, 31271, 40, 40)");
        }

        /// <summary>
        /// Arguments alternate field name and value, and each pair becomes one EqualTo attribute in
        /// a single section; Criteria("ProductionId", "3136") yields one attribute. An odd count
        /// throws IndexOutOfRangeException when the last name reads FieldsAndValues[i + 1].
        /// </summary>
        static string Criteria(params string[] FieldsAndValues)
        {
            List<string> Fields = new List<string>();
            for (int i = 0; i < FieldsAndValues.Length; i += 2)
            {
                Fields.Add("{\"FieldName\":\"" + FieldsAndValues[i] + "\",\"FieldValue\":\"" + FieldsAndValues[i + 1] + "\",\"OperationType\":\"EqualTo\"}");
            }
            return "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[" + string.Join(",", Fields) + "]}]}";
        }

        [Fact]
        public void LoadSeparateBatchNumberEntryGivesTheDocumentLinesWithTheirLots()
        {
            // The two keys together select every line of document 3127 under that header type.
            string json = (string)Program.Run("BatchNumberMappingBLL", "LoadSeparateBatchNumberEntry", new[] { Criteria("ObjectHeaderTypeId", "-1899997952", "ObjectHeaderId", "3127") }, TestDatabase.Login());

            List<SeparateBatchNumberEntryDTO> lines = JsonConvert.DeserializeObject<List<SeparateBatchNumberEntryDTO>>(json);
            Assert.Equal(new[] { "31271 YARN STD 3125 LT-A 40 3128", "31272 DYE STD -1 None 1 -1" },
                lines.OrderBy(l => l.DocumentDetailId).Select(l => l.DocumentDetailId + " " + l.ItemCode + " " + l.SkuCode + " " + l.LotId + " " + l.LotNumber + " " + (double)l.Quantity + " " + l.LotDetailId));
        }

        [Fact]
        public void SaveBatchNumberMappingMovesEachInputLotLineIntoTheChosenLot()
        {
            TestDatabase.Execute("INSERT INTO TLOTDETAIL (LOTDETAILID, LOTID, QUANTITY) VALUES (3129, 3125, 5), (3130, 3126, 5), (3131, 3126, 6)");
            string mapping = "[{\"LotId\":3125,\"OutputLotId\":3126,\"SelectedLotDetailId\":3129,\"InputLotDetailId\":3130,\"FindInputLotId\":-1},"
                + "{\"LotId\":-1,\"OutputLotId\":3126,\"SelectedLotDetailId\":3131,\"InputLotDetailId\":3131,\"FindInputLotId\":-1}]";

            bool saved = (bool)Program.Run("BatchNumberMappingBLL", "SaveBatchNumberMapping", new[] { mapping }, TestDatabase.Login());

            Assert.True(saved);
            Assert.Equal(new[] { "3129 3125 3126", "3130 3125 -1", "3131 3126 -1" }, TestDatabase.Rows("SELECT LOTDETAILID, LOTID, USEDINLOTID FROM TLOTDETAIL WHERE LOTDETAILID BETWEEN 3129 AND 3131 ORDER BY 1"));
        }

        /// <summary>A login working in unit 3132, whose store is 3133; receipt type 3135 of class 3134 (stock in).</summary>
        static LoginDTO ReceiptUnit()
        {
            // Store, type and class are deleted and reinserted so each call starts from the same
            // rows. The unit is never deleted here, so ON CONFLICT DO NOTHING keeps it when it is
            // already present.
            TestDatabase.Execute("DELETE FROM MSTORE WHERE STOREID = 3133");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 3135");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONCLASS WHERE BIZTRANSACTIONCLASSID = 3134");
            TestDatabase.Execute("INSERT INTO MORGANIZATIONUNIT (OUID, ORGANIZATIONUNITCODE, ORGANIZATIONUNITNAME) VALUES (3132, 'LOTOU', 'Lot unit') ON CONFLICT (OUID) DO NOTHING");
            TestDatabase.Execute("INSERT INTO MSTORE (STOREID, STORECODE, STORENAME, OUID) VALUES (3133, 'LOTS', 'Lot store', 3132)");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONCLASS (BIZTRANSACTIONCLASSID, BIZTRANSACTIONCLASSCODE, BIZTRANSACTIONCLASSNAME, STOCKPOSTTYPE) VALUES (3134, 'GRNX', 'Receipt', 0)");
            // Its id 3135 is the BizTransactionTypeId the save entries carry. The first save test
            // expects the new lot line to hold this type together with unit 3132 and store 3133.
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID, LOTTYPEID) VALUES (3135, 'GRNX', 'Receipt', 3134, 3132, 1, -1)");
            LoginDTO login = TestDatabase.Login();
            // The work unit is moved to 3132, whose store 3133 the new lot line is expected to
            // carry.
            login.WorkOUId = 3132;
            return login;
        }

        [Fact]
        public void SaveSeparateBatchNumberRenamesTheLotOfALineWithOneAndGivesTheOtherANewLot()
        {
            LoginDTO login = ReceiptUnit();
            string entries = "[{\"LoadFromDeliveryRunNumber\":1,\"BizTransactionTypeId\":3135,\"ObjectHeaderTypeId\":-1899997952,\"ObjectTypeId\":-1899997854,\"DocumentId\":3127,\"DocumentDetailId\":31271,"
                + "\"LotId\":3126,\"LotDetailId\":3128,\"LotNumber\":\"LT-B2\",\"ItemId\":3121,\"SkuId\":3124,\"Quantity\":40},"
                + "{\"LoadFromDeliveryRunNumber\":1,\"BizTransactionTypeId\":3135,\"ObjectHeaderTypeId\":-1899997952,\"ObjectTypeId\":-1899997854,\"DocumentId\":3127,\"DocumentDetailId\":31272,"
                + "\"LotId\":-1,\"LotDetailId\":-1,\"LotNumber\":\"DY-7\",\"ItemId\":3122,\"SkuId\":3124,\"Quantity\":12,\"ProductionNumber\":\"GRN/1\",\"ProductionDate\":\"2026-05-04T00:00:00\"}]";

            string result = (string)Program.Run("BatchNumberMappingBLL", "SaveSeparateBatchNumber", new[] { entries }, login);

            Assert.Equal("done", result);
            Assert.Equal(new[] { "31271 LT-B2 3121 40 -1 -1 - -1", "31272 DY-7 3122 12 3132 3133 GRN/1 3135" }, TestDatabase.Rows(
                "SELECT d.OBJECTID, l.LOTNUMBER, l.ITEMID, d.GOODQUANTITY, COALESCE(d.OUID, -1), COALESCE(d.STOREID, -1), COALESCE(d.STOCKLEDGERNUMBER, '-'), COALESCE(d.BIZTRANSACTIONTYPEID, -1) "
                + "FROM TLOTDETAIL d, TLOT l WHERE l.LOTID = d.LOTID AND d.OBJECTHEADERTYPEID = -1899997952 AND d.OBJECTHEADERID = 3127 ORDER BY 1"));
        }

        [Fact]
        public void SaveSeparateBatchNumberGivesALineWithNoLotYetANewLotAfterALineWithOne()
        {
            LoginDTO login = ReceiptUnit();
            // This time the second entry uses 0 instead of -1 for LotId and LotDetailId, and the
            // first keeps its existing lot 3125 and number LT-A.
            string entries = "[{\"LoadFromDeliveryRunNumber\":1,\"BizTransactionTypeId\":3135,\"ObjectHeaderTypeId\":-1899997952,\"ObjectTypeId\":-1899997854,\"DocumentId\":3127,\"DocumentDetailId\":31271,"
                + "\"LotId\":3125,\"LotDetailId\":3128,\"LotNumber\":\"LT-A\",\"ItemId\":3121,\"SkuId\":3124,\"Quantity\":40},"
                + "{\"LoadFromDeliveryRunNumber\":1,\"BizTransactionTypeId\":3135,\"ObjectHeaderTypeId\":-1899997952,\"ObjectTypeId\":-1899997854,\"DocumentId\":3127,\"DocumentDetailId\":31272,"
                + "\"LotId\":0,\"LotDetailId\":0,\"LotNumber\":\"DY-7\",\"ItemId\":3122,\"SkuId\":3124,\"Quantity\":12,\"ProductionNumber\":\"GRN/1\",\"ProductionDate\":\"2026-05-04T00:00:00\"}]";

            Assert.Equal("done", (string)Program.Run("BatchNumberMappingBLL", "SaveSeparateBatchNumber", new[] { entries }, login));
            // One row per document line: 31271 stays on LT-A with 40, and 31272 is on a new lot
            // DY-7 with 12.
            Assert.Equal(new[] { "31271 LT-A 40", "31272 DY-7 12" }, TestDatabase.Rows(
                "SELECT d.OBJECTID, l.LOTNUMBER, d.GOODQUANTITY FROM TLOTDETAIL d, TLOT l WHERE l.LOTID = d.LOTID AND d.OBJECTHEADERTYPEID = -1899997952 AND d.OBJECTHEADERID = 3127 ORDER BY 1"));
        }

        [Fact]
        public void SaveSeparateBatchNumberRefusesAnEmptyGrid()
        {
            // The error reaches the test wrapped in TargetInvocationException, so its message is
            // read from InnerException.
            System.Reflection.TargetInvocationException thrown = Assert.Throws<System.Reflection.TargetInvocationException>(() => Program.Run("BatchNumberMappingBLL", "SaveSeparateBatchNumber", new[] { "[]" }, TestDatabase.Login()));

            Assert.Equal("No details found in grid. Please check.", thrown.InnerException.Message);
        }

        /// <summary>Production 3136: output yarn (with input dye) and output batched item (with input batched item); production 3137: output dye.</summary>
        static void Productions()
        {
            TestDatabase.Execute("DELETE FROM TPRODUCTIONITEMS WHERE PRODUCTIONITEMID IN (313611, 313612, 313711)");
            TestDatabase.Execute("DELETE FROM TPRODUCTIONDETAIL WHERE PRODUCTIONID IN (3136, 3137)");
            TestDatabase.Execute("DELETE FROM TPRODUCTION WHERE PRODUCTIONID IN (3136, 3137)");
            // Production 3137 holds output dye with input yarn, so a filter on 3136 must leave
            // both of those rows out.
            TestDatabase.Execute("INSERT INTO TPRODUCTION (PRODUCTIONID) VALUES (3136), (3137)");
            TestDatabase.Execute("INSERT INTO TPRODUCTIONDETAIL (PRODUCTIONDETAILID, PRODUCTIONID, ITEMID, SKUID) VALUES (31361, 3136, 3121, 3124), (31362, 3136, 3123, 3124), (31371, 3137, 3122, 3124)");
            TestDatabase.Execute("INSERT INTO TPRODUCTIONITEMS (PRODUCTIONITEMID, PRODUCTIONDETAILID, ITEMID, SKUID) VALUES (313611, 31361, 3122, 3124), (313612, 31362, 3123, 3124), (313711, 31371, 3121, 3124)");
        }

        [Fact]
        public void OutputItemSelectListinBatchMappingGivesTheProductionsOutputsNotKeptByBatch()
        {
            Productions();

            // Production 3136 outputs yarn and item 3123; only yarn is expected, since 3123 has
            // ISBATCHSTOCK 1.
            string json = (string)Program.Run("BatchNumberMappingBLL", "OutputItemSelectListinBatchMapping", new[] { Criteria("ProductionId", "3136") }, TestDatabase.Login());

            List<ListItemDTO> items = JsonConvert.DeserializeObject<List<ListItemDTO>>(json);
            Assert.Equal(new[] { "3121 YARN 3124 STD" }, items.Select(i => i.ItemId + " " + i.ItemCode + " " + i.SKUId + " " + i.SKUCode));
        }

        [Fact]
        public void InputItemSelectListinBatchMappingGivesTheProductionsInputsNotKeptByBatch()
        {
            Productions();

            // Production 3136's inputs are dye and item 3123, and only dye is expected; the yarn
            // input belongs to 3137.
            string json = (string)Program.Run("BatchNumberMappingBLL", "InputItemSelectListinBatchMapping", new[] { Criteria("ProductionId", "3136") }, TestDatabase.Login());

            List<ListItemDTO> items = JsonConvert.DeserializeObject<List<ListItemDTO>>(json);
            Assert.Equal(new[] { "3122 DYE 3124 STD" }, items.Select(i => i.ItemId + " " + i.ItemCode + " " + i.SKUId + " " + i.SKUCode));
        }
    }
}
