namespace Evrenia.MMBLL.MMHeadImport
{
    /// <summary>
    /// A bulk import definition (MBULKICE) with one of its files (MBULKICEDETAIL).
    /// </summary>
    public class BulkIceImportDTO
    {
        public int BulkIceId { get; set; }
        public string BulkIceCode { get; set; }
        public string BulkIceName { get; set; }
        public int NumberOfFiles { get; set; }
        public int ToType { get; set; }
        public string CustomeProcedure { get; set; }
        public string FileTemplate { get; set; }
        public string TempTableName { get; set; }
        public int SkipOverWrite { get; set; }
        public int ApprovalDuringImport { get; set; }
    }
}
