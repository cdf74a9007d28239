/*
 * Holds one financing record as a flat set of values, each exposed through a virtual get/set
 * property that only reads or writes its own private field. The class extends GB4Transaction, so
 * it also carries that base type's members. No setter validates, converts or cross-checks
 * anything. Amounts, ids and statuses are stored exactly as given, and none is computed from
 * another. Some money-like values are typed as double while others are kept as strings, so code
 * that compares or sums them must handle both forms. Properties can be set in any order, and an
 * unset one keeps its type's default.
 */
using System;

namespace TalraVia.Poco
{
    public class HPFinance : Evrenia.DevadminDAL.Poco.GB4Transaction
    {
        /// <summary>
        /// Backing field for HPFinanceId. No constructor assigns it, so it reads 0 until a caller
        /// sets it.
        /// </summary>
        private int hpfinanceid;
        /// <summary>
        /// A raw byte code, so it can only hold 0 to 255. There is no enum or range check, so any
        /// byte is accepted and its meaning is left to the code that reads it.
        /// </summary>
        private byte financiartype;
        /// <summary>
        /// An Account reference that stays null until assigned. Nothing in this class ties it to
        /// FinanciarType, so the two can be set independently or left inconsistent.
        /// </summary>
        private Evrenia.AccountsDAL.Poco.Account financiar;
        /// <summary>
        /// Organization unit reference, null until assigned.
        /// </summary>
        private Evrenia.AdminDAL.Poco.OrganizationUnit ou;
        private string uniquenumber;
        /// <summary>
        /// Held as ordinary string data, with no masking, hashing or expiry handling in this class.
        /// Whatever is assigned is returned unchanged by the OTP getter.
        /// </summary>
        private string otp;
        /// <summary>
        /// A plain int, 0 until assigned. It is independent of UniqueNumber and WebServiceId, which
        /// are stored separately.
        /// </summary>
        private int donumber;
        private int webserviceid;
        /// <summary>
        /// DateTime is a value type and cannot be null. A record that never had this set therefore
        /// reads DateTime.MinValue rather than an empty value.
        /// </summary>
        private DateTime financecreatedon;
        /// <summary>
        /// Free-form text. Nothing restricts it to a fixed set of statuses, and it is unrelated to
        /// the byte OurStatus at the end of the class.
        /// </summary>
        private string financestatus;
        private string dealercode;
        private string storeid;
        /// <summary>
        /// Customer id as an int, 0 until set. The name, e-mail and phone fields below are stored
        /// alongside it and are not looked up from it.
        /// </summary>
        private int customerid;
        private string customername;
       private string emailid;
        private string mobileno;
        private string customerphoneno;
        private int multipleproductid;
        private string make;
 private string assetmodel;
        /// <summary>
        /// Backs the property ManufactureId. The field and property names differ, so a search for
        /// one name will not find the other.
        /// </summary>
        private int manufacturerid;
        private string barcode;
        private string parentid;
        private string accessoriesflag;
        private string serialno;
        /// <summary>
        /// Product price and invoice amount are strings, unlike the double-typed amounts further
        /// down. Arithmetic or comparison on them needs a parse step first.
        /// </summary>
        private string priceofproduct;
        private string invoiceamount;
        private string dealid;
        private string schemeid;
        /// <summary>
        /// Tenure is text, so no numeric unit or range is enforced here.
        /// </summary>
        private string tenure;
        /// <summary>
        /// Backs the property ApprovdLoanAmount and is held as text. The double loanamount beside
        /// it is a separate field, and setting one leaves the other unchanged.
        /// </summary>
        private string approvedloanamount;
        /// <summary>
        /// Amounts typed as double are binary floating point, so some decimal sums are inexact. For
        /// example, 0.1 plus 0.2 gives 0.30000000000000004 rather than 0.3.
        /// </summary>
        private double loanamount;
        /// <summary>
        /// Due day is stored as text, so values outside a calendar day range are not rejected here.
        /// </summary>
        private string dueday;
        /// <summary>
        /// Backs the property NerDisbursement.
        /// </summary>
        private double netdisbursement;
        private double customerdownpayment;
        private double othercharge;
        /// <summary>
        /// Backs the singular-named property SpecialCharge.
        /// </summary>
        private double specialcharges;
        /// <summary>
        /// Text, not a number or flag, so any string is accepted.
        /// </summary>
        private string advanceemi;
        private double subvention;
        /// <summary>
        /// Stored separately from subvention. Neither value is derived from the other.
        /// </summary>
        private double mfrsubvention;
        private double marginmoney;
        /// <summary>
        /// Gross and net loan amounts are independent doubles. No formula here computes the net
        /// figure from the gross figure and the charges or fees.
        /// </summary>
        private double grossloanamount;
        private double netloanamount;
        private double processingfees;
        /// <summary>
        /// The co-brand card values mix types: acceptance and limit are strings, while charges are
        /// a double. These three fields back CoBrandAcceptance, CobardCardLimit and CoBrandCharges.
        /// </summary>
        private string cobrandcardacceptance;
        private string cobrandcardlimit;
        private double cobrandcardcharges;
        private string dmeid;
        /// <summary>
        /// Backs ISSwipe. It is a string rather than a bool, so any text is accepted and there is
        /// no single true or false value.
        /// </summary>
        private string isswipe;
        private double bflshare;
        private double sfdcltv;
        /// <summary>
        /// Unlike the co-brand set, the preferred-card limit and charges are doubles. These three
        /// fields back the PrefferedCard properties.
        /// </summary>
        private string preferredcardacceptance;
        private double preferredcardlimit;
        private double preferredcardcharges;
        /// <summary>
        /// EMI card acceptance is text, while its limit and fee below are doubles.
        /// </summary>
        private string emicardacceptance;
        private double emicardlimit;
        private double emicardfee;
        /// <summary>
        /// An int document id, 0 until set. It is not resolved to any document object in this
        /// class.
        /// </summary>
        private int documentid;
        private string invoicenumber;
        /// <summary>
        /// Reads DateTime.MinValue if no invoice date is assigned.
        /// </summary>
        private DateTime invoicedate;
        /// <summary>
        /// Kept apart from the string invoiceamount above. Each has its own property, and nothing
        /// here keeps them equal.
        /// </summary>
        private double ourinvoiceamount;
        /// <summary>
        /// Backs the property OverDueAmount. The field name and the property name differ.
        /// </summary>
        private double ourdueamount;
        private double amountreceived;
        /// <summary>
        /// Like the other DateTime fields, this reads DateTime.MinValue until set.
        /// </summary>
        private DateTime receivedon;
        /// <summary>
        /// A byte status code (0 to 255) with no enum behind it. A new instance starts at 0.
        /// </summary>
        private byte ourstatus;
        /// <summary>
        /// Virtual, like every property in this class, so a subclass can override the accessor. The
        /// code here just returns or stores the field.
        /// </summary>
        public virtual int HPFinanceId
        {
            get
            {
                return this.hpfinanceid;
            }
            set
            {
                this.hpfinanceid = value;
            }
        }

        public virtual byte FinanciarType
        {
            get
            {
                return this.financiartype;
            }
            set
            {
                this.financiartype = value;
            }
        }

        /// <summary>
        /// Returns the stored Account instance itself. Changes made through it are visible to every
        /// holder of that same object.
        /// </summary>
        public virtual Evrenia.AccountsDAL.Poco.Account Financiar
        {
            get
            {
                return this.financiar;
            }
            set
            {
                this.financiar = value;
            }
        }

        public virtual Evrenia.AdminDAL.Poco.OrganizationUnit OU
        {
            get
            {
                return this.ou;
            }
            set
            {
                this.ou = value;
            }
        }


        /// <summary>
        /// Declared as String, the System type that the string keyword names. It behaves exactly
        /// like the string-typed properties around it.
        /// </summary>
        public virtual String UniqueNumber
        {
            get
            {
                return this.uniquenumber;
            }
            set
            {
                this.uniquenumber = value;
            }
        }

        /// <summary>
        /// No transformation on either accessor: the getter returns exactly what the setter
        /// received, including null.
        /// </summary>
        public virtual string OTP
        {
            get
            {
                return this.otp;
            }
            set
            {
                this.otp = value;
            }
        }

        public virtual int DoNumber
        {
            get
            {
                return this.donumber;
            }
            set
            {
                this.donumber = value;
            }
        }

        public virtual int WebServiceId
        {
            get
            {
                return this.webserviceid;
            }
            set
            {
                this.webserviceid = value;
            }
        }

        /// <summary>
        /// Returns DateTime.MinValue for a record whose creation time was never assigned.
        /// </summary>
        public virtual DateTime FinanceCreatedOn
        {
            get
            {
                return this.financecreatedon;
            }
            set
            {
                this.financecreatedon = value;
            }
        }

        public virtual string FinanceStatus
        {
            get
            {
                return this.financestatus;
            }
            set
            {
                this.financestatus = value;
            }
        }

        public virtual string DealerCode
        {
            get
            {
                return this.dealercode;
            }
            set
            {
                this.dealercode = value;
            }
        }

        public virtual string StoreId
        {
            get
            {
                return this.storeid;
            }
            set
            {
                this.storeid = value;
            }
        }

        public virtual int CustomerId
        {
            get
            {
                return this.customerid;
            }
            set
            {
                this.customerid = value;
            }
        }

        public virtual string CustomerName
        {
            get
            {
                return this.customername;
            }
            set
            {
                this.customername = value;
            }
        }

        public virtual string EmailId
        {
            get
            {
                return this.emailid;
            }
            set
            {
                this.emailid = value;
            }
        }

        public virtual string MobileNo
        {
            get
            {
                return this.mobileno;
            }
            set
            {
                this.mobileno = value;
            }
        }

        public virtual string CustomerPhoneNo
        {
            get
            {
                return this.customerphoneno;
            }
            set
            {
                this.customerphoneno = value;
            }
        }

        public virtual int MultipleProductId
        {
            get
            {
                return this.multipleproductid;
            }
            set
            {
                this.multipleproductid = value;
            }
        }

        public virtual string Make
        {
            get
            {
                return this.make;
            }
            set
            {
                this.make = value;
            }
        }

        public virtual string AssetModel
        {
            get
            {
                return this.assetmodel;
            }
            set
            {
                this.assetmodel = value;
            }
        }

        /// <summary>
        /// Reads and writes manufacturerid, despite the shorter property name.
        /// </summary>
        public virtual int ManufactureId
        {
            get
            {
                return this.manufacturerid;
            }
            set
            {
                this.manufacturerid = value;
            }
        }

        public virtual string BarCode
        {
            get
            {
                return this.barcode;
            }
            set
            {
                this.barcode = value;
            }
        }

        public virtual string ParentId
        {
            get
            {
                return this.parentid;
            }
            set
            {
                this.parentid = value;
            }
        }

        public virtual string AccessoriesFlag
        {
            get
            {
                return this.accessoriesflag;
            }
            set
            {
                this.accessoriesflag = value;
            }
        }

        public virtual string SerialNo
        {
            get
            {
                return this.serialno;
            }
            set
            {
                this.serialno = value;
            }
        }

        /// <summary>
        /// Returns the raw string. An empty or non-numeric price passes through untouched.
        /// </summary>
        public virtual string PriceofProduct
        {
            get
            {
                return this.priceofproduct;
            }
            set
            {
                this.priceofproduct = value;
            }
        }

        public virtual string InvoiceAmount
        {
            get
            {
                return this.invoiceamount;
            }
            set
            {
                this.invoiceamount = value;
            }
        }

        public virtual string DealId
        {
            get
            {
                return this.dealid;
            }
            set
            {
                this.dealid = value;
            }
        }

        public virtual string SchemeId
        {
            get
            {
                return this.schemeid;
            }
            set
            {
                this.schemeid = value;
            }
        }

        public virtual string Tenure
        {
            get
            {
                return this.tenure;
            }
            set
            {
                this.tenure = value;
            }
        }

        /// <summary>
        /// Exposes the text field approvedloanamount. The name differs from the field by one
        /// letter.
        /// </summary>
        public virtual string ApprovdLoanAmount
        {
            get
            {
                return this.approvedloanamount;
            }
            set
            {
                this.approvedloanamount = value;
            }
        }

        /// <summary>
        /// Independent of ApprovdLoanAmount. Assigning one does not update the other.
        /// </summary>
        public virtual double LoanAmount
        {
            get
            {
                return this.loanamount;
            }
            set
            {
                this.loanamount = value;
            }
        }

        public virtual string DueDay
        {
            get
            {
                return this.dueday;
            }
            set
            {
                this.dueday = value;
            }
        }

        /// <summary>
        /// Reads and writes netdisbursement.
        /// </summary>
        public virtual double NerDisbursement
        {
            get
            {
                return this.netdisbursement;
            }
            set
            {
                this.netdisbursement = value;
            }
        }

        public virtual double CustomerDownPayment
        {
            get
            {
                return this.customerdownpayment;
            }
            set
            {
                this.customerdownpayment = value;
            }
        }

        public virtual double OtherCharge
        {
            get
            {
                return this.othercharge;
            }
            set
            {
                this.othercharge = value;
            }
        }

        /// <summary>
        /// Reads and writes specialcharges.
        /// </summary>
        public virtual double SpecialCharge
        {
            get
            {
                return this.specialcharges;
            }
            set
            {
                this.specialcharges = value;
            }
        }

        public virtual string AdvanceEmi
        {
            get
            {
                return this.advanceemi;
            }
            set
            {
                this.advanceemi = value;
            }
        }

        public virtual double Subvention
        {
            get
            {
                return this.subvention;
            }
            set
            {
                this.subvention = value;
            }
        }

        public virtual double MfrSubvention
        {
            get
            {
                return this.mfrsubvention;
            }
            set
            {
                this.mfrsubvention = value;
            }
        }

        public virtual double MarginMoney
        {
            get
            {
                return this.marginmoney;
            }
            set
            {
                this.marginmoney = value;
            }
        }

        public virtual double GrossLoanAmount
        {
            get
            {
                return this.grossloanamount;
            }
            set
            {
                this.grossloanamount = value;
            }
        }

        /// <summary>
        /// Stored, not calculated. Changing GrossLoanAmount, ProcessingFees or any charge leaves
        /// this value as it was.
        /// </summary>
        public virtual double NetLoanAmount
        {
            get
            {
                return this.netloanamount;
            }
            set
            {
                this.netloanamount = value;
            }
        }

        public virtual double ProcessingFees
        {
            get
            {
                return this.processingfees;
            }
            set
            {
                this.processingfees = value;
            }
        }

        public virtual string CoBrandAcceptance
        {
            get
            {
                return this.cobrandcardacceptance;
            }
            set
            {
                this.cobrandcardacceptance = value;
            }
        }

        /// <summary>
        /// Exposes cobrandcardlimit as text, while the preferred-card and EMI-card limits are
        /// doubles.
        /// </summary>
        public virtual string CobardCardLimit
        {
            get
            {
                return this.cobrandcardlimit;
            }
            set
            {
                this.cobrandcardlimit = value;
            }
        }

        public virtual double CoBrandCharges
        {
            get
            {
                return this.cobrandcardcharges;
            }
            set
            {
                this.cobrandcardcharges = value;
            }
        }

        public virtual string DmeId
        {
            get
            {
                return this.dmeid;
            }
            set
            {
                this.dmeid = value;
            }
        }

        /// <summary>
        /// Returns whatever text was stored, so callers must agree among themselves on the values
        /// that mean yes or no.
        /// </summary>
        public virtual string ISSwipe
        {
            get
            {
                return this.isswipe;
            }
            set
            {
                this.isswipe = value;
            }
        }

        public virtual double BFLShare
        {
            get
            {
                return this.bflshare;
            }
            set
            {
                this.bflshare = value;
            }
        }

        public virtual double SFDCLtv
        {
            get
            {
                return this.sfdcltv;
            }
            set
            {
                this.sfdcltv = value;
            }
        }

        /// <summary>
        /// Reads and writes preferredcardacceptance. The property name is spelled differently from
        /// the field.
        /// </summary>
        public virtual string PrefferedCardAcceptance
        {
            get
            {
                return this.preferredcardacceptance;
            }
            set
            {
                this.preferredcardacceptance = value;
            }
        }

        public virtual double PrefferedCardLimit
        {
            get
            {
                return this.preferredcardlimit;
            }
            set
            {
                this.preferredcardlimit = value;
            }
        }

        public virtual double PrefferedCardCharges
        {
            get
            {
                return this.preferredcardcharges;
            }
            set
            {
                this.preferredcardcharges = value;
            }
        }

        public virtual string EmiCardAcceptance
        {
            get
            {
                return this.emicardacceptance;
            }
            set
            {
                this.emicardacceptance = value;
            }
        }

        public virtual double EmiCardLimit
        {
            get
            {
                return this.emicardlimit;
            }
            set
            {
                this.emicardlimit = value;
            }
        }

        public virtual double EmiCardFee
        {
            get
            {
                return this.emicardfee;
            }
            set
            {
                this.emicardfee = value;
            }
        }

        public virtual int DocumentId
        {
            get
            {
                return this.documentid;
            }
            set
            {
                this.documentid = value;
            }
        }

        public virtual string InvoiceNumber
        {
            get
            {
                return this.invoicenumber;
            }
            set
            {
                this.invoicenumber = value;
            }
        }

        /// <summary>
        /// DateTime.MinValue is returned when no invoice date was set.
        /// </summary>
        public virtual DateTime InvoiceDate
        {
            get
            {
                return this.invoicedate;
            }
            set
            {
                this.invoicedate = value;
            }
        }

        public virtual double OurInvoiceAmount
        {
            get
            {
                return this.ourinvoiceamount;
            }
            set
            {
                this.ourinvoiceamount = value;
            }
        }

        /// <summary>
        /// Reads and writes ourdueamount.
        /// </summary>
        public virtual double OverDueAmount
        {
            get
            {
                return this.ourdueamount;
            }
            set
            {
                this.ourdueamount = value;
            }
        }

        public virtual double AmountReceived
        {
            get
            {
                return this.amountreceived;
            }
            set
            {
                this.amountreceived = value;
            }
        }

        public virtual DateTime ReceivedOn
        {
            get
            {
                return this.receivedon;
            }
            set
            {
                this.receivedon = value;
            }
        }

        /// <summary>
        /// Any byte from 0 to 255 is accepted. Only callers give the codes a meaning.
        /// </summary>
        public virtual byte OurStatus
        {
            get
            {
                return this.ourstatus;
            }
            set
            {
                this.ourstatus = value;
            }
        }
    }
}
