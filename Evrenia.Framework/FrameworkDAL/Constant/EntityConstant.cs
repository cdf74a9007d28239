namespace Evrenia.FrameworkDAL.Constant
{
    /// <summary>
    /// Entity ids of the documents and their lines, as the OBJECTHEADERTYPEID and OBJECTTYPEID
    /// columns (allocations, pack details, item reasons, stock ledger) hold them.
    /// </summary>
    public static class EntityConstant
    {
        public const int ObjectItem = -1899999800;
        public const int ObjectMMHead = -1899997952;
        public const int ObjectMMDetail = -1899997854;
        public const int ObjectIndent = -1899997569;
        public const int ObjectIndentDetail = -1899997529;
        public const int ObjectIndentMaterial = -1899997494;
        public const int ObjectInspection = -1899996101;
        public const int ObjectInspectionDetail = -1899996098;
        public const int ObjectJobCard = -1899996464;
        public const int ObjectPacking = -1399999916;
        public const int ObjectProduction = -1399999705;
        public const int ObjectProcessingProduction = -1899996204;
        public const int ObjectProductionPlan = -1899996830;
        public const int ObjectProductionDetail = -1399999703;
        public const int ObjectProductionMaterial = -1399999702;
        public const int ObjectJobCardDetail = -1899996463;
        public const int ObjectJobCardMaterial = -1899996462;
        /// <summary>The ids the warping, sizing and weaving saves hand to AllocationLib (and its warping branch writes).</summary>
        public const int ObjectWarpingProduction = -1899996639;
        public const int ObjectSizingProduction = -1899996514;
        public const int ObjectWeavingProduction = -1899996197;
        public const int ObjectAllocationAdjust = -1899997400;
        public const int ObjectProcessGroup = -1899996300;
        /// <summary>The NCR (non-conformance report) document.</summary>
        public const int MNCR = -1899996200;
    }
}
