/*
 * Holds one payment line as plain get/set pairs. The amount required and the amount paid are
 * stored separately, so nothing here derives one from the other or a balance between them; a
 * caller wanting the outstanding amount subtracts them, for example 1000 required minus 400 paid
 * leaves 600.
 */
using System;

namespace Evrenia.AccountsDAL.DTO.Payment
{
    /// <summary>
    /// One line of a payment: what is to be paid to which account, by when, and what is paid.
    /// </summary>
    public class PaymentDetailDTO
    {
        int paymentdetailid;
        public int PaymentDetailId
        {
            get { return paymentdetailid; }
            set { paymentdetailid = value; }
        }

        int paymentid;
        public int PaymentId
        {
            get { return paymentid; }
            set { paymentid = value; }
        }

        /// <summary>
        /// Serial number of the line within its payment; the class does not check it for uniqueness
        /// or order.
        /// </summary>
        int paymentdetailslno;
        public int PaymentDetailSlNo
        {
            get { return paymentdetailslno; }
            set { paymentdetailslno = value; }
        }

        byte paymentdetailpaymenttype;
        public byte PaymentDetailPaymentType
        {
            get { return paymentdetailpaymenttype; }
            set { paymentdetailpaymenttype = value; }
        }

        int objecttypeid;
        public int ObjectTypeId
        {
            get { return objecttypeid; }
            set { objecttypeid = value; }
        }

        /// <summary>
        /// Id of the object this line refers to, read together with ObjectTypeId; the class keeps
        /// no link between the two.
        /// </summary>
        int paymentdetailobjectid;
        public int PaymentDetailObjectId
        {
            get { return paymentdetailobjectid; }
            set { paymentdetailobjectid = value; }
        }

        int paytoaccountid;
        public int PayToAccountId
        {
            get { return paytoaccountid; }
            set { paytoaccountid = value; }
        }

        int instrumentid;
        public int InstrumentId
        {
            get { return instrumentid; }
            set { instrumentid = value; }
        }

        int currencyid;
        public int CurrencyId
        {
            get { return currencyid; }
            set { currencyid = value; }
        }

        /// <summary>
        /// Kept beside CurrencyId; updating the id does not change this name.
        /// </summary>
        string currencyname;
        public string CurrencyName
        {
            get { return currencyname; }
            set { currencyname = value; }
        }

        double paymentdetailamountrequired;
        public double PaymentDetailAmountRequired
        {
            get { return paymentdetailamountrequired; }
            set { paymentdetailamountrequired = value; }
        }

        /// <summary>
        /// A DateTime, which reads DateTime.MinValue when never set rather than null.
        /// </summary>
        DateTime paymentdetailrequireddate;
        public DateTime PaymentDetailRequiredDate
        {
            get { return paymentdetailrequireddate; }
            set { paymentdetailrequireddate = value; }
        }

        string paymentdetailremarks;
        public string PaymentDetailRemarks
        {
            get { return paymentdetailremarks; }
            set { paymentdetailremarks = value; }
        }

        double paymentdetailamountpaid;
        public double PaymentDetailAmountPaid
        {
            get { return paymentdetailamountpaid; }
            set { paymentdetailamountpaid = value; }
        }

        /// <summary>
        /// Line-level status, separate from the head's PaymentStatus; both bytes start at 0.
        /// </summary>
        byte paymentdetailpaymentstatus;
        public byte PaymentDetailPaymentStatus
        {
            get { return paymentdetailpaymentstatus; }
            set { paymentdetailpaymentstatus = value; }
        }

        /// <summary>
        /// Id of the voucher tied to this line, 0 while none is set.
        /// </summary>
        int voucherid;
        public int VoucherId
        {
            get { return voucherid; }
            set { voucherid = value; }
        }
    }
}
