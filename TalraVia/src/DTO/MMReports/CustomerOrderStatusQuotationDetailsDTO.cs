/*
 * Carries one quotation line for a customer order status report. It holds ids for the party,
 * quotation, document and detail row, descriptive part fields, a rate, four quantities and a
 * single invoice reference, plus a list of CustomerOrderStatusItemInvoiceDTO rows. Every property
 * reads and writes its backing field directly, with no checks and no computed values, so the
 * object holds exactly what its filler assigns.
 */
using System.Collections.Generic;

namespace TalraVia.DTO.MMReports
{
    public class CustomerOrderStatusQuotationDetailsDTO
    {
        private int partyid;
        private int quotationid;
        private string quotationnumber;
        private int documentid;
        private long slno;
        private int documentdetailid;
        private string partno;
        private string partname;
        private string itemgroup;
        private string department;
        /// <summary>
        /// Decimal, so the rate and quantity values keep exact base-ten fractions. An unset value
        /// reads 0, which a reader cannot tell apart from an explicit zero.
        /// </summary>
        private decimal rate;
        private decimal documentquantity;
        private decimal invoicequantity;
        private decimal returnquantity;
        /// <summary>
        /// BalanceQuantity is stored, not derived from DocumentQuantity, InvoiceQuantity or
        /// ReturnQuantity. Whoever fills the object must set it, and it reads 0 if left unset.
        /// </summary>
        private decimal balancequantity;
        private int invoiceid;
        private string invoicenumber;
        private int objectheaderid;
        /// <summary>
        /// Stays null until assigned, since no constructor creates the list. Readers of
        /// CustomerOrderStatusItemInvoiceArray must handle null as well as an empty list.
        /// </summary>
        private IList<CustomerOrderStatusItemInvoiceDTO> customerorderstatusiteminvoicearray;

        public IList<CustomerOrderStatusItemInvoiceDTO> CustomerOrderStatusItemInvoiceArray { get => customerorderstatusiteminvoicearray; set => customerorderstatusiteminvoicearray = value; }





        
        public int DocumentId
        {
            get => documentid;
            set => documentid = value;
        }
        public int PartyId
        {
            get => partyid;
            set => partyid = value;
        }
        public int DocumentDetailId
        {
            get => documentdetailid;
            set => documentdetailid = value;
        }
 
        public int QuotationId
        {
            get => quotationid;
            set => quotationid = value;
        }
        public string QuotationNumber
        {
            get => quotationnumber;
            set => quotationnumber = value;
        }
        /// <summary>
        /// Typed long, unlike the int ids, so values above int.MaxValue (2147483647) fit without
        /// overflow.
        /// </summary>
        public long Slno
        {
            get => slno;
            set => slno = value;
        }
        public string PartNo
        {
            get => partno;
            set => partno = value;
        }
        public string PartName
        {
            get => partname;
            set => partname = value;
        }
        public string ItemGroup
        {
            get => itemgroup;
            set => itemgroup = value;
        }
        public string Department
        {
            get => department;
            set => department = value;
        }
        public decimal Rate
        {
            get => rate;
            set => rate = value;
        }
        public decimal DocumentQuantity
        {
            get => documentquantity;
            set => documentquantity = value;
        }
        public decimal InvoiceQuantity
        {
            get => invoicequantity;
            set => invoicequantity = value;
        }
        public decimal ReturnQuantity
        {
            get => returnquantity;
            set => returnquantity = value;
        }
        public decimal BalanceQuantity
        {
            get => balancequantity;
            set  => balancequantity =  value;
        }
        /// <summary>
        /// InvoiceId and InvoiceNumber hold one invoice on the line itself. They are separate from
        /// the rows in CustomerOrderStatusItemInvoiceArray, and nothing here keeps the two in step.
        /// </summary>
        public int InvoiceId
        {
            get => invoiceid;
            set => invoiceid = value;
        }
        public string InvoiceNumber
        {
            get =>  invoicenumber;
            set =>  invoicenumber = value;
        }
        public int ObjectHeaderId
        {
            get =>  objectheaderid;
            set =>  objectheaderid = value;
        }

    }
}
