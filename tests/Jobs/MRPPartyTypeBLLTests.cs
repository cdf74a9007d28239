/*
 * Covers saving, reading, deleting and listing MRP party types through Program.Run, and reads the
 * stored rows back with TestDatabase.Rows, which gives one space-joined string per row. The
 * constructor resets the tables before each test and seeds item type 4 and business transaction 9,
 * which every detail line refers to. The Get test also relies on that seed for the item type code
 * it expects. The save tests use the returned header id to find what was written.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.MRPPartyType;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class MRPPartyTypeBLLTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this reset runs before every test. Detail
        /// rows are cleared before the header rows.
        /// </summary>
        public MRPPartyTypeBLLTests()
        {
            TestDatabase.Execute("DELETE FROM MMRPPARTYTYPEDETAIL");
            TestDatabase.Execute("DELETE FROM MMRPPARTYTYPE");
            // Only the ids this class seeds are deleted here, so the inserts below don't collide
            // with rows left by an earlier run.
            TestDatabase.Execute("DELETE FROM MGCM WHERE GCMID = 4");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTION WHERE BIZTRANSACTIONID = 9");
            TestDatabase.Execute("INSERT INTO MGCM (GCMID, GCMCODE, GCMNAME) VALUES (4, 'RM', 'Raw material')");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTION (BIZTRANSACTIONID) VALUES (9)");
        }

        [Fact]
        public void SaveInsertsANewPartyTypeWithNumberedLines()
        {
            // Id 0 asks for a new party type. The lines carry no SLNO, so the check below expects
            // the save to number them 1 and 2 in array order.
            string json = "{\"MRPPartyTypeId\":0,\"MRPPartyTypeCode\":\"SUP\",\"MRPPartyTypeName\":\"Supplier\",\"MRPPartyTypeDetailArray\":["
                + "{\"MRPItemTypeId\":4,\"MRPPartyTypeDetailNature\":1,\"BIZTransactionId\":9},"
                + "{\"MRPItemTypeId\":4,\"MRPPartyTypeDetailNature\":8,\"BIZTransactionId\":9}]}";

            // Program.Run returns an object; here it is the id of the new header, unboxed to int.
            int id = (int)Program.Run("MRPPartyTypeBLL", "SaveMRPPartyType", new[] { json }, TestDatabase.Login());

            Assert.Equal(new[] { "SUP Supplier" }, TestDatabase.Rows("SELECT MRPPARTYTYPECODE, MRPPARTYTYPENAME FROM MMRPPARTYTYPE WHERE MRPPARTYTYPEID = $1", id));
            // Each row joins SLNO, item type, nature and transaction. "1 4 1 9" is the first array
            // entry and "2 4 8 9" the second.
            Assert.Equal(new[] { "1 4 1 9", "2 4 8 9" }, TestDatabase.Rows("SELECT SLNO, MRPITEMTYPEID, NATURE, BIZTRANSACTIONID FROM MMRPPARTYTYPEDETAIL WHERE MRPPARTYTYPEID = $1 ORDER BY SLNO", id));
        }

        [Fact]
        public void SaveKeepsTheLinesOfANewPartyTypeInsideItsNumberBlock()
        {
            string json = "{\"MRPPartyTypeId\":0,\"MRPPartyTypeCode\":\"SUP\",\"MRPPartyTypeName\":\"Supplier\",\"MRPPartyTypeDetailArray\":[{\"MRPItemTypeId\":4,\"MRPPartyTypeDetailNature\":1,\"BIZTransactionId\":9}]}";
            int id = (int)Program.Run("MRPPartyTypeBLL", "SaveMRPPartyType", new[] { json }, TestDatabase.Login());
            // Single() fails the test unless exactly one line was stored, and yields that line's
            // id so it can be sent back.
            string line = TestDatabase.Rows("SELECT MRPPARTYTYPEDETAILID FROM MMRPPARTYTYPEDETAIL WHERE MRPPARTYTYPEID = $1", id).Single();

            // The second save names the saved header and its existing line, and adds a line with
            // no id. The check expects the kept line to stay at SLNO 1 and the new line to take
            // SLNO 2, not a renumbered or duplicated set.
            json = "{\"MRPPartyTypeId\":" + id + ",\"MRPPartyTypeCode\":\"SUP\",\"MRPPartyTypeName\":\"Supplier\",\"MRPPartyTypeDetailArray\":["
                + "{\"MRPPartyTypeDetailId\":" + line + ",\"MRPItemTypeId\":4,\"MRPPartyTypeDetailNature\":1,\"BIZTransactionId\":9},{\"MRPItemTypeId\":4,\"MRPPartyTypeDetailNature\":8,\"BIZTransactionId\":9}]}";
            Program.Run("MRPPartyTypeBLL", "SaveMRPPartyType", new[] { json }, TestDatabase.Login());

            Assert.Equal(new[] { "1 1", "2 8" }, TestDatabase.Rows("SELECT SLNO, NATURE FROM MMRPPARTYTYPEDETAIL WHERE MRPPARTYTYPEID = $1 ORDER BY SLNO", id));
        }

        [Fact]
        public void GetReturnsThePartyTypeWithItsLines()
        {
            TestDatabase.Execute("INSERT INTO MMRPPARTYTYPE (MRPPARTYTYPEID, MRPPARTYTYPECODE, MRPPARTYTYPENAME) VALUES (6, 'SUB', 'Subcontractor')");
            TestDatabase.Execute("INSERT INTO MMRPPARTYTYPEDETAIL (MRPPARTYTYPEDETAILID, MRPPARTYTYPEID, SLNO, MRPITEMTYPEID, NATURE, BIZTRANSACTIONID) VALUES (61, 6, 1, 4, 2, 9)");

            // The id is passed as a string, like every argument to Program.Run.
            string json = (string)Program.Run("MRPPartyTypeBLL", "GetMRPPartyType", new[] { "6" }, TestDatabase.Login());

            MRPPartyTypeDTO partyType = JsonConvert.DeserializeObject<MRPPartyTypeDTO>(json);
            Assert.Equal("6 SUB Subcontractor", partyType.MRPPartyTypeId + " " + partyType.MRPPartyTypeCode + " " + partyType.MRPPartyTypeName);
            // The expected code RM is held only by MGCM row 4, seeded in the constructor. So each
            // returned line must carry the code of its item type alongside the stored columns.
            Assert.Equal(new[] { "61 1 4 RM 2 9" }, partyType.MRPPartyTypeDetailArray.Select(d => d.MRPPartyTypeDetailId + " " + d.MRPPartyTypeDetailSlNo + " " + d.MRPItemTypeId + " " + d.MRPItemTypeCode + " " + d.MRPPartyTypeDetailNature + " " + d.BIZTransactionId));
        }

        [Fact]
        public void DeleteRemovesThePartyTypeWithItsLines()
        {
            TestDatabase.Execute("INSERT INTO MMRPPARTYTYPE (MRPPARTYTYPEID, MRPPARTYTYPECODE) VALUES (1, 'SUP'), (2, 'SUB')");
            TestDatabase.Execute("INSERT INTO MMRPPARTYTYPEDETAIL (MRPPARTYTYPEDETAILID, MRPPARTYTYPEID, SLNO) VALUES (11, 1, 1), (21, 2, 1)");

            bool deleted = (bool)Program.Run("MRPPartyTypeBLL", "DeleteMRPPartyType", new[] { "1" }, TestDatabase.Login());

            Assert.True(deleted);
            Assert.Equal(new[] { "2" }, TestDatabase.Rows("SELECT MRPPARTYTYPEID FROM MMRPPARTYTYPE"));
            Assert.Equal(new[] { "21" }, TestDatabase.Rows("SELECT MRPPARTYTYPEDETAILID FROM MMRPPARTYTYPEDETAIL"));
        }

        [Fact]
        public void SelectListHoldsOnlyThePartyTypesOfTheCriteria()
        {
            TestDatabase.Execute("INSERT INTO MMRPPARTYTYPE (MRPPARTYTYPEID, MRPPARTYTYPECODE, MRPPARTYTYPENAME) VALUES (1, 'SUP', 'Supplier'), (2, 'SUB', 'Subcontractor'), (3, 'OWN', 'Own plant')");
            // An EqualTo on Code with SUB must pick only row 2 of the three seeded rows.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Code\",\"FieldValue\":\"SUB\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("MRPPartyTypeBLL", "GetSelectListMRPPartyType", new[] { criteria }, TestDatabase.Login());

            List<MRPPartyTypePicklistDTO> partyTypes = JsonConvert.DeserializeObject<List<MRPPartyTypePicklistDTO>>(json);
            Assert.Equal(new[] { "2 SUB Subcontractor" }, partyTypes.Select(p => p.Id + " " + p.Code + " " + p.Name));
        }
    }
}
