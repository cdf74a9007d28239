/*
 * Pairs a document and document detail with a lot id, two dates, a decimal quantity and remarks,
 * each stored exactly as given with no checks between them.
 */
using System;

namespace TalraVia.DTO.MMHead
{
    public class MMDocumentLotDetailWithQtyDTO
    {
        private int documentid;
        public int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }

        private int documentdetailid;
        public int DocumentDetailId
        {
            get { return documentdetailid; }
            set { documentdetailid = value; }
        }

        private int lotid;
        public int LotId
        {
            get { return lotid; }
            set { lotid = value; }
        }

        private string lotnumber;
        public string LotNumber
        {
            get { return lotnumber; }
            set { lotnumber = value; }
        }

        /// <summary>
        /// Both DateTime fields start at DateTime.MinValue, so an unset date cannot be told apart
        /// from one set to that value, and nothing here keeps LotExpiryDate after LotDate.
        /// </summary>
        private DateTime lotdate;
        public DateTime LotDate
        {
            get { return lotdate; }
            set { lotdate = value; }
        }

        private DateTime lotexpirydate;
        public DateTime LotExpiryDate
        {
            get { return lotexpirydate; }
            set { lotexpirydate = value; }
        }

        /// <summary>
        /// Decimal keeps base-ten fractions exact, so 0.1 stays 0.1; zero and negative quantities
        /// are stored unchanged.
        /// </summary>
        private decimal quantity;
        public decimal Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }

        private string remarks;
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }
    }
}
