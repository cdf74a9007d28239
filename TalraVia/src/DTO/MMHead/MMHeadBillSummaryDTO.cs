/*
 * Holds the totals for one document: its number and date, a basic value, and SGST, CGST and IGST
 * amounts with their Input counterparts, all as decimal.
 */
using System;

namespace TalraVia.DTO.MMHead
{
    public class MMHeadBillSummaryDTO
    {
        private int documentid;
        public int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }

        private string documentnumber;
        public string DocumentNumber
        {
            get { return documentnumber; }
            set { documentnumber = value; }
        }

        private DateTime documentdate;
        public DateTime DocumentDate
        {
            get { return documentdate; }
            set { documentdate = value; }
        }

        /// <summary>
        /// No total is derived here, because TotalItemBasicValue and the six tax amounts are set
        /// independently; a grand total such as 1000 + 90 + 90 = 1180 has to be summed by the
        /// caller.
        /// </summary>
        private decimal totalitembasicvalue;
        public decimal TotalItemBasicValue
        {
            get { return totalitembasicvalue; }
            set { totalitembasicvalue = value; }
        }

        private decimal sgst;
        public decimal SGST
        {
            get { return sgst; }
            set { sgst = value; }
        }

        private decimal sgstinput;
        public decimal SGSTInput
        {
            get { return sgstinput; }
            set { sgstinput = value; }
        }

        private decimal cgst;
        public decimal CGST
        {
            get { return cgst; }
            set { cgst = value; }
        }

        private decimal cgstinput;
        public decimal CGSTInput
        {
            get { return cgstinput; }
            set { cgstinput = value; }
        }

        /// <summary>
        /// IGST and the SGST and CGST pair all default to 0, and nothing here stops a caller from
        /// filling both.
        /// </summary>
        private decimal igst;
        public decimal IGST
        {
            get { return igst; }
            set { igst = value; }
        }

        private decimal igstinput;
        public decimal IGSTInput
        {
            get { return igstinput; }
            set { igstinput = value; }
        }
    }
}
