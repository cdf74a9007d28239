/*
 * Runs each allocation-master save of MAllocationLibBLL through Program.Run on a JSON document,
 * the shared TransactionType and an object type id, then reads back the MALLOCATION row of the
 * returned id. The expected strings show how each save builds the name from the number, any line
 * parts and the date written dd-MM-yyyy after "- DT :". They also show how the short name and
 * description are chosen, and that the object type, object id, OU and party are copied. The
 * columns are joined by spaces, so an empty column shows as a double space.
 */
using System.Collections.Generic;
using Evrenia.MM.Example;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class MAllocationLibBLLTests
    {
        /// <summary>The type's allocation type the masters are saved under (none, -1).</summary>
        const string TransactionType = "{\"Id\":1101,\"AllocationType\":{\"Id\":-1}}";

        /// <summary>
        /// Reads the ten columns the full-row tests compare, in this order; each expected row ends
        /// in sort order 9999, status 1 and creator 1.
        /// </summary>
        static List<string> Master(int Id)
        {
            return TestDatabase.Rows("SELECT ALLOCATIONNAME, ALLOCATIONSHORTNAME, DESCRIPTION, OBJECTTYPEID, OBJECTID, OUID, PARTYID, SORTORDER, STATUS, CREATEDBYID FROM MALLOCATION WHERE ALLOCATIONID = $1", Id);
        }

        [Fact]
        public void MAllocationSaveStoresTheDocumentsAllocationMasterUnderTheNextNumber()
        {
            string document = "{\"Id\":1303,\"Number\":\"PO/00007\",\"Date\":\"2026-05-04T00:00:00\",\"OU\":{\"Id\":1},\"Party\":{\"Id\":1316},\"Allocation\":{\"Id\":0},\"Version\":1,"
                + "\"Remarks\":\"Bolts\",\"MMDetailArray\":[{\"Item\":{\"Id\":5,\"Name\":\"Bolt M8\"}}]}";

            // The third argument is stored as OBJECTTYPEID and the document Id 1303 as OBJECTID;
            // the returned int is the new ALLOCATIONID.
            int id = (int)Program.Run("MAllocationLibBLL", "MAllocationSave", new[] { document, TransactionType, "-1899997952" }, TestDatabase.Login());

            // With a line present, the description is its item name Bolt M8 rather than the
            // remarks Bolts, and the short name is the whole eight-character number.
            Assert.Equal(new[] { "PO/00007- DT :04-05-2026 PO/00007 Bolt M8 -1899997952 1303 1 1316 9999 1 1" }, Master(id));
        }

        [Fact]
        public void MAllocationSaveDTONewStoresTheDocumentsAllocationMasterFromItsDTO()
        {
            string document = "{\"MMHeadId\":1304,\"MMHeadNumber\":\"SALESORDER/00001\",\"MMHeadDate\":\"2026-05-04T00:00:00\",\"OUId\":1,\"PartyId\":1316,\"AllocationId\":0,"
                + "\"MMHeadRemarks\":\"Shirts\",\"MMHeadVersion\":1,\"MMDetailArray\":[]}";

            int id = (int)Program.Run("MAllocationLibBLL", "MAllocationSaveDTONew", new[] { document, TransactionType, "-1899997952" }, TestDatabase.Login());

            // The short name keeps the number's last ten characters; with no lines the remarks describe it.
            Assert.Equal(new[] { "SALESORDER/00001- DT :04-05-2026 RDER/00001 Shirts -1899997952 1304 1 1316 9999 1 1" }, Master(id));
        }

        [Fact]
        public void MAllocationSaveDTOTailNewStoresAnAllocationMasterForTheDocumentLine()
        {
            string document = "{\"MMHeadId\":1305,\"MMHeadNumber\":\"SO/00005\",\"MMHeadDate\":\"2026-05-04T00:00:00\",\"OUId\":1,\"PartyId\":1316,\"AllocationId\":0,\"MMHeadVersion\":1,\"MMDetailArray\":[]}";

            // The two strings after the document are joined into the name as SO/00005-BOLT-2, and
            // 13052 becomes OBJECTID in place of the head id 1305; with no lines and no remarks
            // the description is empty, hence the double space.
            int id = (int)Program.Run("MAllocationLibBLL", "MAllocationSaveDTOTailNew", new[] { document, "BOLT", "2", "13052", TransactionType, "-1899997854" }, TestDatabase.Login());

            Assert.Equal(new[] { "SO/00005-BOLT-2- DT :04-05-2026 SO/00005  -1899997854 13052 1 1316 9999 1 1" }, Master(id));
        }

        [Fact]
        public void MAllocationSaveCallStoresTheCallsAllocationMaster()
        {
            string call = "{\"Id\":1401,\"Number\":\"CALL/0001\",\"Date\":\"2026-05-04T00:00:00\",\"OU\":{\"Id\":1},\"Party\":{\"Id\":1316},\"Allocation\":{\"Id\":0},\"Version\":1,\"Status\":1,"
                + "\"CallOnName\":\"Pump\",\"ReportedProblem\":\"Leak\"}";

            // Only six columns are compared: the short name is the call number and the description
            // is CallOnName Pump, not ReportedProblem.
            int id = (int)Program.Run("MAllocationLibBLL", "MAllocationSaveCall", new[] { call, TransactionType, "-1899997952" }, TestDatabase.Login());

            Assert.Equal(new[] { "CALL/0001 Pump -1899997952 1401 1 1316" }, TestDatabase.Rows("SELECT ALLOCATIONSHORTNAME, DESCRIPTION, OBJECTTYPEID, OBJECTID, OUID, PARTYID FROM MALLOCATION WHERE ALLOCATIONID = $1", id));
        }

        [Fact]
        public void MAllocationSaveIndentStoresTheWorkOrdersAllocationMasterForItsFirstLine()
        {
            string indent = "{\"Id\":21,\"IndentNumber\":\"WO/00021\",\"IndentDate\":\"2026-05-04T00:00:00\",\"OU\":{\"Id\":1},\"PartyBranch\":{\"Id\":1315,\"PartyBranchParty\":{\"Id\":1316}},\"Version\":1,"
                + "\"IndentDetailArray\":[{\"Id\":211,\"Item\":{\"Id\":1111,\"Name\":\"Shirt\"}}]}";

            // Name and short name are both the indent number, OBJECTID is the first detail line's
            // Id 211 rather than the indent Id 21, and the party 1316 comes from
            // PartyBranch.PartyBranchParty.
            int id = (int)Program.Run("MAllocationLibBLL", "MAllocationSaveIndent", new[] { indent, TransactionType, "-1899997569" }, TestDatabase.Login());

            Assert.Equal(new[] { "WO/00021 WO/00021 -1899997569 211 1 1316" }, TestDatabase.Rows("SELECT ALLOCATIONNAME, ALLOCATIONSHORTNAME, OBJECTTYPEID, OBJECTID, OUID, PARTYID FROM MALLOCATION WHERE ALLOCATIONID = $1", id));
        }

        [Fact]
        public void MAllocationSaveNCRStoresTheReportsAllocationMaster()
        {
            string ncr = "{\"Id\":1402,\"Number\":\"NCR/0001\",\"Date\":\"2026-05-04T00:00:00\",\"OU\":{\"Id\":1},\"Allocation\":{\"Id\":0},\"Version\":1,\"Status\":1,\"QAComments\":\"Burr on edge\"}";

            // The NCR carries no party, so PARTYID is not compared; the description is QAComments.
            int id = (int)Program.Run("MAllocationLibBLL", "MAllocationSaveNCR", new[] { ncr, TransactionType, "-1899996200" }, TestDatabase.Login());

            Assert.Equal(new[] { "NCR/0001 Burr on edge -1899996200 1402 1" }, TestDatabase.Rows("SELECT ALLOCATIONSHORTNAME, DESCRIPTION, OBJECTTYPEID, OBJECTID, OUID FROM MALLOCATION WHERE ALLOCATIONID = $1", id));
        }
    }
}
