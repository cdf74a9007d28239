/*
 * Checks that CostCenterAllocationLib.CostCenterAllocationSave, given a JSON list of shares and
 * "1", replaces the cost-centre shares only for the document lines named in the list. Lines not in
 * the list keep the shares they had. SetUp writes three shares for document 913301, and Share
 * builds DTOs for the same document and object types, so the saved shares meet the seeded ones.
 */
using System.Collections.Generic;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.CostCenterAllocation;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class CostCenterAllocationLibTests
    {
        /// <summary>
        /// Bound as $1 and $2 in the seed insert and set on every DTO, so both refer to the same
        /// header and line types.
        /// </summary>
        private const int MMHead = -1899997952, MMDetail = -1899997854;

        /// <summary>
        /// Document 913301's lines already shared out: 913311 to cost centre 7 (10), 913312 to cost
        /// centre 8 (4) and 913313 to cost centre 8 (1).
        /// </summary>
        private static void SetUp()
        {
            // Deleting by header first leaves exactly the three seeded shares for every test.
            TestDatabase.Execute("DELETE FROM TCOSTCENTERALLOCATION WHERE OBJECTHEADERID = 913301");
            TestDatabase.Execute("INSERT INTO TCOSTCENTERALLOCATION (COSTCENTERALLOCATIONID, OBJECTHEADERTYPEID, OBJECTHEADERID, OBJECTTYPEID, OBJECTID, SLNO, COSTCATEGORYID, COSTCENTERID, ALLOCATEDQUANTITY) VALUES "
                + "(913301, $1, 913301, $2, 913311, 1, -1, 7, 10), (913302, $1, 913301, $2, 913312, 1, -1, 8, 4), (913303, $1, 913301, $2, 913313, 1, -1, 8, 1)", MMHead, MMDetail);
        }

        /// <summary>
        /// Every share gets serial 1 and cost category -1; only the line, the cost centre and the
        /// quantity change.
        /// </summary>
        private static CostCenterAllocationDTO Share(int LineId, int CostCenterId, double Quantity)
        {
            return new CostCenterAllocationDTO { ObjectHeaderTypeId = MMHead, CostCenterAllocationObjectHeaderId = 913301, ObjectTypeId = MMDetail, CostCenterAllocationObjectId = LineId,
                CostCenterAllocationSlno = 1, CostCategoryId = -1, CostCenterId = CostCenterId, CostCenterAllocationAllocatedQuantity = Quantity };
        }

        [Fact]
        public void CostCenterAllocationSaveReplacesTheLinesSharesWithTheNewOnes()
        {
            SetUp();
            List<CostCenterAllocationDTO> shares = new List<CostCenterAllocationDTO> { Share(913311, 9, 6), Share(913312, 7, 3) };

            object saved = Program.Run("CostCenterAllocationLib", "CostCenterAllocationSave", new[] { JsonConvert.SerializeObject(shares), "1" }, TestDatabase.Login());

            Assert.Equal(true, saved);
            Assert.Equal(new[] { "913311 1 9 6", "913312 1 7 3", "913313 1 8 1" },
                TestDatabase.Rows("SELECT OBJECTID, SLNO, COSTCENTERID, ALLOCATEDQUANTITY FROM TCOSTCENTERALLOCATION WHERE OBJECTHEADERID = 913301 ORDER BY OBJECTID, SLNO"));
        }

        [Fact]
        public void CostCenterAllocationSaveKeepsEveryShareOfALineSplitOverCostCentres()
        {
            SetUp();
            // Two shares of the same line with the same serial 1, so the save must not treat line
            // and serial as unique.
            List<CostCenterAllocationDTO> shares = new List<CostCenterAllocationDTO> { Share(913311, 9, 6), Share(913311, 7, 4) };

            Program.Run("CostCenterAllocationLib", "CostCenterAllocationSave", new[] { JsonConvert.SerializeObject(shares), "1" }, TestDatabase.Login());

            // The old share of 913311 (centre 7, 10) is gone, and both new shares (7 with 4, 9
            // with 6) are stored. The other two lines are unchanged.
            Assert.Equal(new[] { "913311 7 4", "913311 9 6", "913312 8 4", "913313 8 1" },
                TestDatabase.Rows("SELECT OBJECTID, COSTCENTERID, ALLOCATEDQUANTITY FROM TCOSTCENTERALLOCATION WHERE OBJECTHEADERID = 913301 ORDER BY OBJECTID, COSTCENTERID"));
        }
    }
}
