/*
 * Carries one voucher line's number, bill and allocation details, an instrument's type, number,
 * date, amount, bank and status, and OU, period and business-type ids, all as plain read/write
 * properties. Every getter and setter only returns or stores its field, so nothing is validated or
 * derived, and with no initializers a new instance reads null for every string and 0 for every
 * number.
 */
namespace TalraVia.DTO.MMHead
{
    public class DumpInvoiceToVoucherDTO
    {
        string number;
        /// <summary>
        /// BillSLNo, InstrumentSlno and Slno are three separate serial numbers, and the class
        /// neither assigns them nor checks their order.
        /// </summary>
        int billslno;
        string allocationtype;
        string allocationnumber;
        /// <summary>
        /// AllocationDate, DueDate and InstrumentDate are strings, not DateTime, so no date is
        /// parsed or checked here, and an unset one reads null rather than DateTime.MinValue.
        /// </summary>
        string allocationdate;
        string duedate;
        /// <summary>
        /// FullAmount, AllocationDebit and AllocationCredit are stored separately, and nothing here
        /// checks that debit and credit add up to FullAmount or that only one of them is non-zero.
        /// </summary>
        decimal fullamount;
        decimal allocationdebit;
        decimal allocationcredit;
        int instrumentslno;
        int instrumenttypeid;
        string instrumentno;
        string instrumentdate;
        /// <summary>
        /// Amount is a separate decimal from FullAmount and the allocation values and is not
        /// derived from them.
        /// </summary>
        decimal amount;
        /// <summary>
        /// CurrencyId is stored on its own, and this class converts neither Amount nor FullAmount
        /// by it.
        /// </summary>
        int currencyid;
        string bank;
        string branch;
        string favouring;
        string instrumentstatus;
        int slno;
        int ouid;
        int periodid;
        int biztypeid;
        /// <summary>
        /// AllocationLineId and AllocationReferenceNumber sit apart from AllocationNumber, so
        /// setting one leaves the others unchanged.
        /// </summary>
        int allocationlineid;
        string allocationreferencenumber;

        public string Number
        {
            get { return number; }
            set { number = value; }
        }

        public int BillSLNo
        {
            get { return billslno; }
            set { billslno = value; }
        }

        public string AllocationType
        {
            get { return allocationtype; }
            set { allocationtype = value; }
        }

        public string AllocationNumber
        {
            get { return allocationnumber; }
            set { allocationnumber = value; }
        }

        public string AllocationDate
        {
            get { return allocationdate; }
            set { allocationdate = value; }
        }

        public string DueDate
        {
            get { return duedate; }
            set { duedate = value; }
        }

        public decimal FullAmount
        {
            get { return fullamount; }
            set { fullamount = value; }
        }

        public decimal AllocationDebit
        {
            get { return allocationdebit; }
            set { allocationdebit = value; }
        }

        public decimal AllocationCredit
        {
            get { return allocationcredit; }
            set { allocationcredit = value; }
        }

        public int InstrumentSlno
        {
            get { return instrumentslno; }
            set { instrumentslno = value; }
        }

        public int InstrumentTypeId
        {
            get { return instrumenttypeid; }
            set { instrumenttypeid = value; }
        }

        public string InstrumentNo
        {
            get { return instrumentno; }
            set { instrumentno = value; }
        }

        public string InstrumentDate
        {
            get { return instrumentdate; }
            set { instrumentdate = value; }
        }

        public decimal Amount
        {
            get { return amount; }
            set { amount = value; }
        }

        public int CurrencyId
        {
            get { return currencyid; }
            set { currencyid = value; }
        }

        public string Bank
        {
            get { return bank; }
            set { bank = value; }
        }

        public string Branch
        {
            get { return branch; }
            set { branch = value; }
        }

        public string Favouring
        {
            get { return favouring; }
            set { favouring = value; }
        }

        public string InstrumentStatus
        {
            get { return instrumentstatus; }
            set { instrumentstatus = value; }
        }

        public int Slno
        {
            get { return slno; }
            set { slno = value; }
        }

        public int OuId
        {
            get { return ouid; }
            set { ouid = value; }
        }

        public int PeriodId
        {
            get { return periodid; }
            set { periodid = value; }
        }

        public int BizTypeId
        {
            get { return biztypeid; }
            set { biztypeid = value; }
        }

        public int AllocationLineId
        {
            get { return allocationlineid; }
            set { allocationlineid = value; }
        }

        public string AllocationReferenceNumber
        {
            get { return allocationreferencenumber; }
            set { allocationreferencenumber = value; }
        }
    }
}
