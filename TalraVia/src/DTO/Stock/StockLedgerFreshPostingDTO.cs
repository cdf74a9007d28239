/*
 * Holds a date range, a start and end time, a period name and an item name, all as strings.
 * Nothing here parses or validates them, so a malformed date or an end before the start is stored
 * unchanged, and any parsing happens in the code that reads the object.
 */
namespace TalraVia.DTO.Stock
{
    public class StockLedgerFreshPostingDTO
    {
        private string fromdate;

        public string FromDate
        {
            get { return fromdate; }
            set { fromdate = value; }
        }

        private string todate;

        public string ToDate
        {
            get { return todate; }
            set { todate = value; }
        }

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

        private string itemname;

        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }

    }
}
