/*
 * Carries a payment head and its lines as one object graph: the head fields are plain get/set
 * pairs, and the lines hang off PaymentDetailArray, each a PaymentDetailDTO with its own PaymentId
 * field, which this class does not set.
 */
using System;
using System.Collections.Generic;

namespace Evrenia.AccountsDAL.DTO.Payment
{
    /// <summary>
    /// A payment document (TPAYMENT) with the lines to be paid (PaymentDetailArray).
    /// </summary>
    public class PaymentDTO
    {
        int paymentid;
        public int PaymentId
        {
            get { return paymentid; }
            set { paymentid = value; }
        }

        int biztransactiontypeid;
        public int BizTransactionTypeId
        {
            get { return biztransactiontypeid; }
            set { biztransactiontypeid = value; }
        }

        int ouid;
        public int OUId
        {
            get { return ouid; }
            set { ouid = value; }
        }

        int periodid;
        public int PeriodId
        {
            get { return periodid; }
            set { periodid = value; }
        }

        string paymentnumber;
        public string PaymentNumber
        {
            get { return paymentnumber; }
            set { paymentnumber = value; }
        }

        DateTime paymentdate;
        public DateTime PaymentDate
        {
            get { return paymentdate; }
            set { paymentdate = value; }
        }

        string paymentreferencenumber;
        public string PaymentReferenceNumber
        {
            get { return paymentreferencenumber; }
            set { paymentreferencenumber = value; }
        }

        DateTime paymentreferencedate;
        public DateTime PaymentReferenceDate
        {
            get { return paymentreferencedate; }
            set { paymentreferencedate = value; }
        }

        int preparedbyid;
        public int PreparedById
        {
            get { return preparedbyid; }
            set { preparedbyid = value; }
        }

        /// <summary>
        /// Starts at 0, which matches neither PaymentStatus.Saved (1) nor PaymentStatus.Approved
        /// (2); inside this class the bare name PaymentStatus means this property, so those
        /// constants must be reached with a qualified name.
        /// </summary>
        byte paymentstatus;
        public byte PaymentStatus
        {
            get { return paymentstatus; }
            set { paymentstatus = value; }
        }

        /// <summary>
        /// Starts as an empty list, so lines can be added straight away; the setter stores whatever
        /// list it is given, null included, by reference.
        /// </summary>
        List<PaymentDetailDTO> paymentdetailarray = new List<PaymentDetailDTO>();
        public List<PaymentDetailDTO> PaymentDetailArray
        {
            get { return paymentdetailarray; }
            set { paymentdetailarray = value; }
        }
    }
}
