using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.Allocation;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class AllocationBLLTests
    {
        /// <summary>
        /// Work orders 41 (WO/00041, for party branch 1248) and 42 (WO/00042), a material line each
        /// (4111 of 30, 4211 of 8), and the status allocations of both materials (51, 52).
        /// </summary>
        public AllocationBLLTests()
        {
            TestDatabase.Execute("DELETE FROM TALLOCATION WHERE ALLOCATIONID IN (51, 52)");
            TestDatabase.Execute("DELETE FROM TINDENTMATERIAL WHERE INDENTMATERIALID IN (4111, 4211)");
            TestDatabase.Execute("DELETE FROM TINDENTDETAIL WHERE INDENTDETAILID IN (411, 421)");
            TestDatabase.Execute("DELETE FROM TINDENT WHERE INDENTID IN (41, 42)");
            TestDatabase.Execute("DELETE FROM MPARTYBRANCH WHERE PARTYBRANCHID = 1248");
            TestDatabase.Execute("DELETE FROM MPARTY WHERE PARTYID = 1247");
            TestDatabase.Execute("INSERT INTO MPARTY (PARTYID, PARTYCODE, PARTYNAME) VALUES (1247, 'CUST', 'Customer')");
            TestDatabase.Execute("INSERT INTO MPARTYBRANCH (PARTYBRANCHID, PARTYBRANCHCODE, PARTYBRANCHNAME, PARTYID) VALUES (1248, 'CUST-1', 'Customer main', 1247)");
            TestDatabase.Execute("INSERT INTO TINDENT (INDENTID, BIZTRANSACTIONTYPEID, OUID, PERIODID, INDENTDATE, INDENTNUMBER, COMBINEINDENTID, PARTYBRANCHID, REFERENCEDATE, STATUS) VALUES "
                + "(41, 1241, 1, 1, '2026-05-04', 'WO/00041', 41, 1248, '2026-05-04', 1), (42, 1241, 1, 1, '2026-05-05', 'WO/00042', 42, 1248, '2026-05-05', 1)");
            TestDatabase.Execute("INSERT INTO TINDENTDETAIL (INDENTDETAILID, INDENTID, SLNO, RELEASEDATE) VALUES (411, 41, 1, '2026-05-04'), (421, 42, 1, '2026-05-05')");
            TestDatabase.Execute("INSERT INTO TINDENTMATERIAL (INDENTMATERIALID, INDENTDETAILID, SLNO, FINALQUANTITY) VALUES (4111, 411, 1, 30), (4211, 421, 1, 8)");
            TestDatabase.Execute("INSERT INTO TALLOCATION (ALLOCATIONID, BIZTRANSACTIONTYPEID, OBJECTHEADERTYPEID, OBJECTHEADERID, OBJECTTYPEID, OBJECTID, ALLOCATIONTYPE, QUANTITY) VALUES "
                + "(51, 1241, -1899997569, 41, -1899997494, 4111, 0, 30), (52, 1241, -1899997569, 42, -1899997494, 4211, 0, 8)");
        }

        static string Criteria(string HeaderName)
        {
            return "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ObjectHeaderTypeId\",\"FieldValue\":\"-1899997569\",\"OperationType\":\"EqualTo\"},"
                + "{\"FieldName\":\"HeaderName\",\"FieldValue\":\"" + HeaderName + "\",\"OperationType\":\"EqualTo\"}]}]}";
        }

        [Fact]
        public void GetPendingGivesTheAllocationsOfTheWorkOrderWithItsNumberAndPartyBranch()
        {
            string json = (string)Program.Run("AllocationBLL", "GetPending", new[] { Criteria("WO/00041") }, TestDatabase.Login());

            List<AllocationDTO> pending = JsonConvert.DeserializeObject<List<AllocationDTO>>(json);
            Assert.Equal(new[] { "51 41 4111 30 WO/00041 Customer main" }, pending.Select(p => p.AllocationId + " " + p.AllocationObjectHeaderId + " " + p.AllocationObjectId + " " + p.AllocationQuantity + " " + p.HeaderName + " " + p.PartyBranchName));
        }

        [Fact]
        public void GetPendingSelectListGivesEachPendingWorkOrderOnce()
        {
            string json = (string)Program.Run("AllocationBLL", "GetPendingSelectList", new[] { Criteria("WO/0004") }, TestDatabase.Login());

            List<AllocationDTO> headers = JsonConvert.DeserializeObject<List<AllocationDTO>>(json);
            Assert.Equal(new[] { "41 WO/00041", "42 WO/00042" }, headers.Select(h => h.AllocationObjectHeaderId + " " + h.HeaderName).OrderBy(h => h));
        }
    }
}
