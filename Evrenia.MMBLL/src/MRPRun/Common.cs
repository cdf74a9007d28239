namespace Evrenia.MMBLL.MRPRun
{
    /// <summary>
    /// Codes the MRP run writes into master schedule lines, run headers and details.
    /// </summary>
    public static class Common
    {
        /// <summary>MMASTERSCHEDULEDETAIL.SOURCETYPE (0 forecast, 1 order, 5 BOM explosion, as the given SQL reads them).</summary>
        public enum MasterScheduleSourceTypes
        {
            BillOfMaterial = 5
        }

        /// <summary>Item BOMTYPE (1 standard, 2 non standard, 4 raw material, 5 nesting plan).</summary>
        public enum BomTypes
        {
            ProductionOrder = 1,
            RawMaterial = 4,
            NestingPlan = 5
        }

        /// <summary>TMRPRUN.TYPE: 0 MPS run, other MRP; ProductionOrder chosen as 1.</summary>
        public enum Types
        {
            ProductionOrder = 1
        }

        /// <summary>TMRPRUNDETAIL.LEVEL of a run detail (chosen: Level2 = 2).</summary>
        public enum MRPTypes
        {
            Level2 = 2
        }

        /// <summary>Event ids of the MRP run save and delete (chosen values, see README).</summary>
        public enum EnumList_EventDefaultList
        {
            SaveMRPRun = -1099999908,
            DeleteMRPRun = -1099999909
        }
    }
}
