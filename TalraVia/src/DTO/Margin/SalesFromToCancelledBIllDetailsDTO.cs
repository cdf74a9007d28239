/*
 * Holds bill-number range figures for one transaction type: first and last numbers, a text of
 * cancelled numbers, and pending, active, cancelled and total counts.
 */
namespace TalraVia.DTO.Margin
{
    public class SalesFromToCancelledBillDetailsDTO
    {
        string biztransactiontypecode;
        string biztransactiontypename;
        /// <summary>
        /// The range bounds are strings, so ordering them compares text, not numbers: ordinally
        /// "10" sorts before "9".
        /// </summary>
        string fromnumber;
        string tonumber;
        /// <summary>
        /// One string, not a list; no separator or format is enforced here.
        /// </summary>
        string cancellednumbers;
        int pending;
        int active;
        int cancelled;
        /// <summary>
        /// Total is stored, not summed from Pending, Active and Cancelled, so the four can
        /// disagree.
        /// </summary>
        int total;
        public string BiztransactionTypeCode { get { return this.biztransactiontypecode; } set { this.biztransactiontypecode = value; } }
        public string BiztransactionTypeName { get { return this.biztransactiontypename; } set { this.biztransactiontypename = value; } }
        public string FromNumber { get { return this.fromnumber; } set { this.fromnumber = value; } }
        public string ToNumber { get { return this.tonumber; } set { this.tonumber = value; } }
        public string CancelledNumbers { get { return this.cancellednumbers; } set { this.cancellednumbers = value; } }
        public int Pending { get { return this.pending; } set { this.pending = value; } }
        public int Active { get { return this.active; } set { this.active = value; } }
        public int Cancelled { get { return this.cancelled; } set { this.cancelled = value; } }
        public int Total { get { return this.total; } set { this.total = value; } }
    }
}
