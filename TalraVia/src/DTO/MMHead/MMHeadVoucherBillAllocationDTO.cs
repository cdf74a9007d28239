/*
 * Holds one bill allocation under a voucher line: the voucher detail id, a reference number and
 * date, due and plan dates, a detail number and date, due days and a due type, all as plain stored
 * values.
 */
using System;

namespace TalraVia.DTO.MMHead
{
    public class MMHeadVoucherBillAllocationDTO
    {
        //Voucher Details
        private int voucherdetailid;
        public int VoucherDetailId
        {
            get { return voucherdetailid; }
            set { voucherdetailid = value; }
        }

        private string referencenumber;
        public string ReferenceNumber
        {
            get { return referencenumber; }
            set { referencenumber = value; }
        }

        private DateTime referencedate;
        public DateTime ReferenceDate
        {
            get { return referencedate; }
            set { referencedate = value; }
        }



        private DateTime duedate;
        public DateTime DueDate
        {
            get { return duedate; }
            set { duedate = value; }
        }

        private DateTime plandate;
        public DateTime PlanDate
        {
            get { return plandate; }
            set { plandate = value; }
        }

        private string detailnumber;
        public string DetailNumber
        {
            get { return detailnumber; }
            set { detailnumber = value; }
        }

        private DateTime detaildate;
        public DateTime DetailDate
        {
            get { return detaildate; }
            set { detaildate = value; }
        }


        /// <summary>
        /// A short count of days kept apart from DueDate, and nothing adds it to a date. For
        /// example, DueDays 30 leaves DueDate at DateTime.MinValue until it is set.
        /// </summary>
        private short duedays;
        public short DueDays
        {
            get { return duedays; }
            set { duedays = value; }
        }

        /// <summary>
        /// A byte holds 0 to 255. This class does not define what each value means.
        /// </summary>
        private byte duetype;
        public byte DueType
        {
            get { return duetype; }
            set { duetype = value; }
        }

    }
}
