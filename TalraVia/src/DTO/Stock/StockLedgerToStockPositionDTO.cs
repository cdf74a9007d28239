/*
 * Holds a start time, an end time and a period name as unvalidated strings, so any text, including
 * null or a badly formed time, is stored and returned unchanged.
 */
namespace TalraVia.DTO.Stock
{
    public class StockLedgerToStockPositionDTO
    {
        private string starttime;

        public string StartTime
        {
            get { return starttime; }
            set { starttime = value; }
        }

        private string endtime;

        public string EndTime
        {
            get { return endtime; }
            set { endtime = value; }
        }

        private string periodname;

        public string PeriodName
        {
            get { return periodname; }
            set { periodname = value; }
        }

    }
}
