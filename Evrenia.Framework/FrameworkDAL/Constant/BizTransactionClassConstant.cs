namespace Evrenia.FrameworkDAL.Constant
{
    /// <summary>
    /// Business transaction class ids (MBIZTRANSACTIONCLASS.BIZTRANSACTIONCLASSID) that the
    /// business layer branches on.
    /// </summary>
    public static class BizTransactionClassConstant
    {
        public const int OpeningStock = -1799999919;
        public const int GreyInspection = -1399999870;
        public const int LotCreation = -1399999869;
        public const int DyeingIndent = -1399999868;
        public const int ProcessingJobCard = -1399999867;
        public const int ProcessingProduction = -1399999866;
        public const int Packing = -1399999865;
        public const int PackingProduction = -1399999864;
    }
}
