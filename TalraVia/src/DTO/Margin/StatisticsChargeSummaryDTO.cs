/*
 * Holds one charge summary line: a serial number, particulars, received and paid amounts, code and
 * name, and the document's number and date.
 */
using System;

namespace TalraVia.DTO.Margin
{
    public class StatisticsChargeSummaryDTO
    {
        /// <summary>
        /// This field is declared above slno and its property; declaration order has no effect, and
        /// Particulars still uses this field.
        /// </summary>
        private string particulars;
        private int slno;
        public int SlNo
        {
            get { return slno; }
            set { slno = value; }
        }
        public string Particulars
        {
            get { return particulars; }
            set { particulars = value; }
        }
        private decimal received;
        public decimal Received
        {
            get { return received; }
            set { received = value; }
        }
        private decimal paid;
        public decimal Paid
        {
            get { return paid; }
            set { paid = value; }
        }
        private string code;
        public string Code
        {
            get { return code; }
            set { code = value; }
        }
        private string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        private string documentnumber;
        public string DocumentNumber
        {
            get { return documentnumber; }
            set { documentnumber = value; }
        }
        /// <summary>
        /// DocumentDate is a non-nullable DateTime, so a line whose date was never set reads
        /// DateTime.MinValue rather than null.
        /// </summary>
        private DateTime documentdate;
        public DateTime DocumentDate
        {
            get { return documentdate; }
            set { documentdate = value; }
        }
    }
}
