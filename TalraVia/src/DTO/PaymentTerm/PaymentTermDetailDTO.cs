/*
 * Holds one line of a payment term: a serial number, a payment type code, a number of days, a WEF
 * date type, a payment percentage and a cash discount reference by id, code and name. It repeats
 * the parent term's id, code and name beside its own detail id. Each property stores its value as
 * given.
 */
namespace TalraVia.DTO.PaymentTerm
{
    public class PaymentTermDetailDTO
    {
        private int paymenttermdetailid;
        private int paymenttermid;
        private string paymenttermcode;
        private string paymenttermname;
        private short paymenttermdetailslno;
        private byte paymenttermdetailpaymenttype;
        /// <summary>
        /// The number of days is a short, so it holds -32768 to 32767, and no sign or range check
        /// is made here.
        /// </summary>
        private short paymenttermdetailnumberofdays;
        /// <summary>
        /// The WEF date type is a string while the payment type is a byte code, and neither is
        /// checked against a set of allowed values here.
        /// </summary>
        private string paymenttermdetailwefdatetype;
        /// <summary>
        /// Each line holds its own percentage as a double, and nothing here checks that the lines
        /// of one term add up. Lines of 50 and 40 are accepted as they are.
        /// </summary>
        private double paymenttermdetailpaymentpercentage;
        private int cashdiscountid;
        private string cashdiscountcode;
        private string cashdiscountname;

        public int PaymentTermDetailId
        {
            get { return paymenttermdetailid; }
            set { paymenttermdetailid = value; }
        }

        public int PaymentTermId
        {
            get { return paymenttermid; }
            set { paymenttermid = value; }
        }

        public string PaymentTermCode
        {
            get { return paymenttermcode; }
            set { paymenttermcode = value; }
        }

        public string PaymentTermName
        {
            get { return paymenttermname; }
            set { paymenttermname = value; }
        }

        public short PaymentTermDetailSlNo
        {
            get { return paymenttermdetailslno; }
            set { paymenttermdetailslno = value; }
        }

        public byte PaymentTermDetailPaymentType
        {
            get { return paymenttermdetailpaymenttype; }
            set { paymenttermdetailpaymenttype = value; }
        }

        public short PaymentTermDetailNumberOfDays
        {
            get { return paymenttermdetailnumberofdays; }
            set { paymenttermdetailnumberofdays = value; }
        }

        public string PaymentTermDetailWEFDateType
        {
            get { return paymenttermdetailwefdatetype; }
            set { paymenttermdetailwefdatetype = value; }
        }

        public double PaymentTermDetailPaymentPercentage
        {
            get { return paymenttermdetailpaymentpercentage; }
            set { paymenttermdetailpaymentpercentage = value; }
        }

        public int CashDiscountId
        {
            get { return cashdiscountid; }
            set { cashdiscountid = value; }
        }

        public string CashDiscountCode
        {
            get { return cashdiscountcode; }
            set { cashdiscountcode = value; }
        }

        public string CashDiscountName
        {
            get { return cashdiscountname; }
            set { cashdiscountname = value; }
        }

        /// <summary>
        /// The explicit parameterless constructor sets nothing, so ids start at 0 and strings at
        /// null.
        /// </summary>
        public PaymentTermDetailDTO()
        {
        }


    }
}
