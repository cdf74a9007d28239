using System;
using System.Collections.Generic;
using System.Reflection;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.MRPRun;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class MRPActionBLLTests
    {
        private static void SetUp()
        {
            TestDatabase.Execute("DELETE FROM TMRPACTION");
            TestDatabase.Execute("DELETE FROM TMRPRUNDETAILS WHERE MRPRUNID = 913501");
            TestDatabase.Execute("DELETE FROM TMRPRUN WHERE MRPRUNID = 913501");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 1371");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (1371, 'FG', 'Finished good')");
            TestDatabase.Execute("INSERT INTO TMRPRUN (MRPRUNID, MRPID, MRPDATE, TYPE) VALUES (913501, -1, '2026-12-13', 1)");
            TestDatabase.Execute("INSERT INTO TMRPRUNDETAILS (MRPRUNDETAILID, MRPRUNID, SLNO, PLANITEMID, PLANSKUID, REQUIREDPERIOD, PLANNEDORDERRELEASES) VALUES (913502, 913501, 1, 1371, -1, '2026-12-20', 25)");
        }

        private static MRPActionDTO Action(double Quantity)
        {
            return new MRPActionDTO { MRPRunId = 913501, MRPRunDetailId = 913502, MRPActionSlNo = 1, PlanItemId = 1371, PlanSKUId = -1, MRPActionPlanStatus = 1, MRPActionPlannedQuantity = Quantity,
                MRPActionPlannedStartDate = new DateTime(2026, 12, 15), MRPActionPlannedDueDate = new DateTime(2026, 12, 20), MRPActionPlannedOrderDate = new DateTime(2026, 12, 14),
                StoreId = -1, AllocationId = -1, ReleaseBizTransactionTypeId = -1, PartyId = -1, PartyBranchId = -1, AlternateBOMId = -1, AlternateRoutingId = -1 };
        }

        [Fact]
        public void SaveMRPActionStoresTheProposedOrders()
        {
            SetUp();

            Program.Run("MRPActionBLL", "SaveMRPAction", new[] { JsonConvert.SerializeObject(new List<MRPActionDTO> { Action(25) }) }, TestDatabase.Login());

            Assert.Equal(new[] { "913501 913502 1371 25 2026-12-20 1" }, TestDatabase.Rows("SELECT MRPRUNID, MRPRUNDETAILID, PLANITEMID, PLANNEDQUANTITY, TO_CHAR(PLANNEDDUEDATE, 'YYYY-MM-DD'), PLANSTATUS FROM TMRPACTION"));
        }

        [Fact]
        public void SaveMRPActionRefusesAnEmptyList()
        {
            SetUp();

            TargetInvocationException thrown = Assert.Throws<TargetInvocationException>(() => Program.Run("MRPActionBLL", "SaveMRPAction", new[] { "[]" }, TestDatabase.Login()));

            Assert.Contains("UNIB0105", thrown.InnerException.Message);
        }
    }
}
