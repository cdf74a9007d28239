/*
 * Holds the rows of a customer order status report as plain get/set objects with no logic of their
 * own. CustomerOrderStatusPartyDTO is the top level, one per party, and holds three lists: order
 * detail rows, pending order rows and pending quotation rows. Each
 * CustomerOrderStatusOrderDetailDTO in turn holds three lists of
 * CustomerOrderStatusQuotationDetailsDTO. CustomerOrderStatusItemInvoiceDTO and
 * CustomerOrderStatusPendingOrderDTO are flat rows that carry the same PartyId and Slno fields as
 * the party object. None of these classes creates a list, so every list property is null until the
 * code that fills the report assigns one.
 */
namespace TalraVia.DTO.MMReports
{
    using System;
    using System.Collections.Generic;
    using TalraVia.DTO.MMReports;
    // Customer Order - Item - Quotation - Invoice
    public class CustomerOrderStatusItemInvoiceDTO
    {
        /// <summary>
        /// Held as a 64-bit Int64 rather than an int like the ids beside it, so it can go past the
        /// int limit of about 2.1 billion.
        /// </summary>
        private Int64 slno;
        private int partyid;
  
        private string invoicenumber;
        /// <summary>
        /// A DateTime, not a nullable one, so an invoice row whose date was never set reads
        /// DateTime.MinValue rather than null.
        /// </summary>
        private DateTime invoicedate;
        /// <summary>
        /// Quantity, rate, discount and value amounts are decimal, so money sums stay exact in base
        /// ten. ItemNetValue and InvoiceValue are not computed from Rate, quantity or discount
        /// here; each holds only what was last assigned.
        /// </summary>
        private decimal transactionquantity;
        private decimal rate;
        private decimal discountpercent;
        /// <summary>
        /// The discount percent and the discount amount are stored separately and nothing keeps
        /// them in step: setting DiscountPercent to 10 leaves Discount at whatever it held before.
        /// </summary>
        private decimal discount;
        private decimal itemnetvalue;
        private decimal invoicevalue;
        /// <summary>
        /// Kept apart from InvoiceValue with no balance derived here. A caller who wants what is
        /// still due must subtract it: an invoice of 1000 with 400 received leaves 600.
        /// </summary>
        private decimal receivedamount;
        /// <summary>
        /// The string fields start as null, so a row that has no transporter or LR details returns
        /// null from those getters, not an empty string.
        /// </summary>
        private string lrdetails;
        private string transporter;
        public string InvoiceNumber
        {
            get { return invoicenumber; }
            set { invoicenumber = value; }
        }
        public DateTime InvoiceDate
        {
            get { return invoicedate; }
            set { invoicedate = value; }
        }
        public int PartyId
        {
            get { return partyid; }
            set { partyid = value; }
        }
        public Int64 Slno
        {
            get { return slno; }
            set { slno = value; }
        }
        public decimal TransactionQuantity
        {
            get { return transactionquantity; }
            set { transactionquantity = value; }
        }
        public decimal Rate
        {
            get { return rate; }
            set { rate = value; }
        }
        public decimal DiscountPercent
        {
            get { return discountpercent; }
            set { discountpercent = value; }
        }
        public decimal Discount
        {
            get { return discount; }
            set { discount = value; }
        }
        public decimal ItemNetValue
        {
            get { return itemnetvalue; }
            set { itemnetvalue = value; }
        }
        public decimal InvoiceValue
        {
            get { return invoicevalue; }
            set { invoicevalue = value; }
        }
        public decimal ReceivedAmount
        {
            get { return receivedamount; }
            set { receivedamount = value; }
        }
        public string Transporter
        {
            get { return transporter; }
            set { transporter = value; }
        }
        public string LRDetails
        {
            get { return lrdetails; }
            set { lrdetails = value; }
        }
    }
    //Customer Order - Order Details - Quotation,Olrder,Invoice Details 
    public class CustomerOrderStatusOrderDetailDTO
    {
        /// <summary>
        /// The order detail row repeats PartyId so it can be matched to its
        /// CustomerOrderStatusPartyDTO. The class enforces no link between the two.
        /// </summary>
        private int partyid;
        /// <summary>
        /// TypeId and OrderType are separate fields. Changing one does not update the other.
        /// </summary>
        private int typeid;
        private string ordertype;
        private int documentdetailid;
        private int orderid;
        private string ordernumber;
        private DateTime orderdate;
        /// <summary>
        /// The customer's own order number and date are kept beside the internal OrderNumber and
        /// OrderDate, and neither pair is checked against the other.
        /// </summary>
        private string customerordernumber;
        private DateTime customerorderdate;
        private int gateid;
        private string gateinvoicenumber;
        /// <summary>
        /// Kept as a string, unlike OrderDate and CustomerOrderDate. Whatever text the filler
        /// writes passes through unparsed, and a missing date can be null.
        /// </summary>
        private string gateinvoicedate;
        private int salesinvoiceid;
        private int quotationid;
        private string quotationnumber;
        /// <summary>
        /// Also a string. The quotation date is not parsed or checked against OrderDate.
        /// </summary>
        private string quotationdate;
        /// <summary>
        /// All three lists share one element type. Only the property a row is placed in tells
        /// quotation rows, order-number rows and invoice rows apart. Each list stays null until it
        /// is assigned.
        /// </summary>
        private IList<CustomerOrderStatusQuotationDetailsDTO> customerorderstatusquotationdetailarray;
        private IList<CustomerOrderStatusQuotationDetailsDTO> customerorderstatusordernumberdetailarray;
        private IList<CustomerOrderStatusQuotationDetailsDTO> customerorderstatusorderinvoicedetailarray;
        /// <summary>
        /// The getter returns the stored list itself, not a copy. Adding to or clearing the
        /// returned list changes this object.
        /// </summary>
        public IList<CustomerOrderStatusQuotationDetailsDTO> CustomerOrderStatusQuotationDetailArray
        {
            get { return customerorderstatusquotationdetailarray; }
            set { customerorderstatusquotationdetailarray = value; }
        }
        public IList<CustomerOrderStatusQuotationDetailsDTO> CustomerOrderStatusOrderNumberDetailArray
        {
            get { return customerorderstatusordernumberdetailarray; }
            set { customerorderstatusordernumberdetailarray = value; }
        }
        public IList<CustomerOrderStatusQuotationDetailsDTO> CustomerOrderStatusOrderInvoiceDetailArray
        {
            get { return customerorderstatusorderinvoicedetailarray; }
            set { customerorderstatusorderinvoicedetailarray = value; }
        }
        public int PartyId
        {
            get { return partyid; }
            set { partyid = value; }
        }
        public int TypeId
        {
            get { return typeid; }
            set { typeid = value; }
        }
        public string OrderType
        {
            get { return ordertype; }
            set { ordertype = value; }
        }
        public int DocumentDetailId
        {
            get { return documentdetailid; }
            set { documentdetailid = value; }
        }
        public int OrderId
        {
            get { return orderid; }
            set { orderid = value; }
        }
        public string OrderNumber
        {
            get { return ordernumber; }
            set { ordernumber = value; }
        }
        public DateTime OrderDate
        {
            get { return orderdate; }
            set { orderdate = value; }
        }
        public string CustomerOrderNumber
        {
            get { return customerordernumber; }
            set { customerordernumber = value; }
        }
        public DateTime CustomerOrderDate
        {
            get { return customerorderdate; }
            set { customerorderdate = value; }
        }
        public int GateId
        {
            get { return gateid; }
            set { gateid = value; }
        }
        public string GateInvoiceNumber
        {
            get { return gateinvoicenumber; }
            set { gateinvoicenumber = value; }
        }
        public string GateInvoiceDate
        {
            get { return gateinvoicedate; }
            set { gateinvoicedate = value; }
        }
        public int SalesInvoiceId
        {
            get { return salesinvoiceid; }
            set { salesinvoiceid = value; }
        }
        public int QuotationId
        {
            get { return quotationid; }
            set { quotationid = value; }
        }
        public string QuotationNumber
        {
            get { return quotationnumber; }
            set { quotationnumber = value; }
        }
        public string QuotationDate
        {
            get { return quotationdate; }
            set { quotationdate = value; }
        }
    }
    // Customer Order - Quotation,Orders.Order Invoice
    public class CustomerOrderStatusPartyDTO
    {
        /// <summary>
        /// One party object per report party. Its child rows carry the same PartyId value.
        /// </summary>
        private int partyid;    
        private string partycode;
        private string partyname;
        /// <summary>
        /// The period bounds are strings, not DateTime. Nothing here checks that either one parses
        /// as a date or that PeriodFromDate comes before PeriodToDate.
        /// </summary>
        private string periodfromdate;
        private string periodtodate;
        private Int64 slno;
        /// <summary>
        /// These lists are not created by the class. A party with no rows may hold either null or
        /// an empty list, so readers have to handle both cases.
        /// </summary>
        private IList<CustomerOrderStatusOrderDetailDTO> customerorderstatusorderdetailarray;
        private IList<CustomerOrderStatusPendingOrderDTO> customerorderstatuspendingorderarray;

        /// <summary>
        /// The pending quotation list uses CustomerPendingQuotationDTO. That is a different element
        /// type from the quotation lists inside each order detail row.
        /// </summary>
        private IList<CustomerPendingQuotationDTO> customerpendingquotationarray;
        public IList<CustomerOrderStatusOrderDetailDTO> CustomerOrderStatusOrderDetailArray
        {
            get { return customerorderstatusorderdetailarray; }
            set { customerorderstatusorderdetailarray = value; }
        }
        /// <summary>
        /// Like the other list properties, the setter accepts any reference, including null, and
        /// replaces the stored list.
        /// </summary>
        public IList<CustomerOrderStatusPendingOrderDTO> CustomerOrderStatusPendingOrderArray
        {
            get { return customerorderstatuspendingorderarray; }
            set { customerorderstatuspendingorderarray = value; }
        }
        public IList<CustomerPendingQuotationDTO> CustomerPendingQuotationArray
        {
            get { return customerpendingquotationarray; }
            set { customerpendingquotationarray = value; }
        }
        /// <summary>
        /// An Int64 serial number, the same width as the Slno on the row classes.
        /// </summary>
        public Int64 Slno
        {
            get { return slno; }
            set { slno = value; }
        }
        public int PartyId
        {
            get { return partyid; }
            set { partyid = value; }
        }
        public string PartyCode
        {
            get { return partycode; }
            set { partycode = value; }
        }
        public string PartyName
        {
            get { return partyname; }
            set { partyname = value; }
        }
        public string PeriodFromDate
        {
            get { return periodfromdate; }
            set { periodfromdate = value; }
        }
        public string PeriodToDate
        {
            get { return periodtodate; }
            set { periodtodate = value; }
        }
    }
    //Customer Order - Pending Orders
    public class CustomerOrderStatusPendingOrderDTO
    {
        /// <summary>
        /// A pending order row carries both the quotation it came from and the sale order it
        /// belongs to, along with part, group, department and quantity fields.
        /// </summary>
        private int partyid;
        private int quotationid;
        private string quotationnumber;
        private Int64 slno;
        /// <summary>
        /// DocumentDetailId is the same field name as on the order detail row. No link between the
        /// two is checked here.
        /// </summary>
        private int documentdetailid;
        private string partno;
        private string partname;
        private string itemgroup;
        private string department;
        /// <summary>
        /// Rate is decimal, like the amounts on the invoice row.
        /// </summary>
        private decimal rate;
        /// <summary>
        /// The four quantities are stored as given. BalanceQuantity is not worked out from
        /// DocumentQuantity, InvoiceQuantity or ReturnQuantity, so changing any of them leaves
        /// BalanceQuantity unchanged.
        /// </summary>
        private decimal documentquantity;
        private decimal invoicequantity;
        private decimal returnquantity;
        private decimal balancequantity;
        private string saleordernumber;
        /// <summary>
        /// OrderDate is a DateTime, while the quotation on this row is identified only by id and
        /// number, with no date field.
        /// </summary>
        private DateTime orderdate;
        public int DocumentDetailId
        {
            get { return documentdetailid; }
            set { documentdetailid = value; }
        }
        public int PartyId
        {
            get { return partyid; }
            set { partyid = value; }
        }
        public int QuotationId
        {
            get { return quotationid; }
            set { quotationid = value; }
        }
        public string QuotationNumber
        {
            get { return quotationnumber; }
            set { quotationnumber = value; }
        }
        public Int64 Slno
        {
            get { return slno; }
            set { slno = value; }
        }
        public string PartNo
        {
            get { return partno; }
            set { partno = value; }
        }
        public string PartName
        {
            get { return partname; }
            set { partname = value; }
        }
        public string ItemGroup
        {
            get { return itemgroup; }
            set { itemgroup = value; }
        }
        public string Department
        {
            get { return department; }
            set { department = value; }
        }
        public decimal Rate
        {
            get { return rate; }
            set { rate = value; }
        }
        public decimal DocumentQuantity
        {
            get { return documentquantity; }
            set { documentquantity = value; }
        }
        public decimal InvoiceQuantity
        {
            get { return invoicequantity; }
            set { invoicequantity = value; }
        }
        public decimal ReturnQuantity
        {
            get { return returnquantity; }
            set { returnquantity = value; }
        }
        /// <summary>
        /// A plain store. The getter returns whatever was last set, even if that disagrees with the
        /// other three quantities.
        /// </summary>
        public decimal BalanceQuantity
        {
            get { return balancequantity; }
            set { balancequantity = value; }
        }
        public string SaleOrderNumber
        {
            get { return saleordernumber; }
            set { saleordernumber = value; }
        }
        /// <summary>
        /// Reads DateTime.MinValue until it is assigned.
        /// </summary>
        public DateTime OrderDate
        {
            get { return orderdate; }
            set { orderdate = value; }
        }
    }
}
