using System;

namespace Evrenia.DevadminDAL.DTO.Base
{
    /// <summary>
    /// Base of the report rows that are loaded a page at a time: carries the total number of
    /// records the report has, so the caller can page through it.
    /// </summary>
    [Serializable]
    public class ReportPaginationDTO
    {
        long numberofrecords;
        public long NumberOfRecords { get { return numberofrecords; } set { numberofrecords = value; } }
    }
}
