/*
 * Data-carrying types with no behaviour: each class only stores values, through public fields,
 * auto-properties, or properties that each read and write one private field, with no validation or
 * conversion. Beyond the language's own defaults, the only preset values are three strings in
 * PostDoDetailsToBajaj. Types connect only through the nested members declared here:
 * BajajResponseDTO holds Dynamicwebservicecall items, BajajGetSKUDTO holds BajajSKUItemDTO rows
 * and a page_detail, the inventory envelopes hold item lists, and BajajGB3StructuredDTO holds
 * column and row lists. Many amounts, counts and dates are typed as string, so callers must parse
 * them before doing arithmetic or comparisons. Unset numeric members read as zero, unset DateTime
 * members as DateTime.MinValue, and unset strings and lists as null.
 */
using System;
using System.Collections.Generic;

namespace TalraVia.DTO.Bajaj
{
    /// <summary>
    /// Money amounts are declared first as decimal fields and everything else as string. The
    /// strings include values that look numeric or date-like, such as InvoiceAmount, Tenure,
    /// CreatedOn, TotalEMI and the promo percentages, so they pass through exactly as written and
    /// must be parsed before any arithmetic.
    /// </summary>
    public class DoDetails
    {

        /// <summary>
        /// The fifteen decimal fields start at 0m, so a record whose amounts were never assigned
        /// cannot be told apart from one that carries real zeros.
        /// </summary>
        private decimal netloanamount;
        private decimal othercharges;
        private decimal sfdcltv;
        private decimal cobrandcardcharges;
        private decimal customerdownpayment;
        private decimal subvention;
        private decimal marginmoney;
        private decimal netdisbursement;
        private decimal mfrsubvention;
        private decimal bflshare;
        private decimal processingfees;
        private decimal specialcharges;
        private decimal emicardfee;
        private decimal grossloanamount;
        private decimal emicardlimit;


        /// <summary>
        /// Every string field starts as null rather than empty, so readers must handle null for
        /// anything that was never assigned.
        /// </summary>
        private string donumber;
        private string advanceemi;
        private string createdon;
        private string schemeid;
        private string status;
        private string dueday;
        private string customername;
        private string dealid;
        private string cobrandcardlimit;
        private string tenure;
        private string make;
        private string dealercode;
        private string customerphoneno;
        private string dmeid;
        private string serialno;
        private string invoiceamount;
        private string parentid;
        /// <summary>
        /// Fifteen generic text slots whose meaning this type does not fix; whatever fills them
        /// defines their content, and Dynamicwebservicecall declares a matching set of the same
        /// fifteen.
        /// </summary>
        private string field1;
        private string field2;
        private string field3;
        private string field4;
        private string field5;
        private string field6;
        private string field7;
        private string field8;
        private string field9;
        private string field10;
        private string field11;
        private string field12;
        private string field13;
        private string field14;
        private string field15;
        private string van;
        private string customerpan;
        private string pincode;
        private string city;
        private string state;
        private string customergstin;
        private string invoiceexpirydate;
        private string assetcategory;
        private string manufacturername;
        private string dealername;
        private string customerfirstname;
        private string customermiddlename;
        private string customerlastname;
        private string customeremailid;
        private string addressline1;
        private string addressline2;
        private string addressline3;
        private string area;
        private string landmark;
        private string cdline;
        private string appliancesline;
        private string digitalline;
        private string addoncardrequested;
        private string addoncardcharges;
        private string instacardactivationfees;
        private string modelno;
        private string impscharges;
        private string nettenure;
        private string subventionpercentage;
        private string totalgstondbd;
        private string riskpoolamount;
        private string totaldeductions;
        private string productemi;
        private string totalemi;
        /// <summary>
        /// Promo amounts are split by payer into a percent and a value, next to TotalPromoValue and
        /// TotalPromoPrcent. Nothing here sums the parts, so the totals hold whatever was assigned
        /// and may not equal the parts.
        /// </summary>
        private string promopayablebybflprcent;
        private string promopayablebyretailerprcent;
        private string promopayablebymanufacturerprcent;
        private string promopayablebybflvalue;
        private string promopayablebyretailervalue;
        private string promopayablebymanufacturervalue;
        private string totalpromovalue;
        private string upfrontinterest;
        private string servicecharge;
        private string totalpromoprcent;

        /// <summary>
        /// Each property reads and writes its own private field with no checks, so negative
        /// amounts, out-of-range values and nulls are all stored unchanged.
        /// </summary>
        public decimal NetLoanAmount { get => netloanamount; set => netloanamount = value; }
        public decimal OtherCharges { get => othercharges; set => othercharges = value; }
        public decimal SFDCLTV { get => sfdcltv; set => sfdcltv = value; }
        public decimal CoBrandCardCharges { get => cobrandcardcharges; set => cobrandcardcharges = value; }
        public decimal CustomerDownPayment { get => customerdownpayment; set => customerdownpayment = value; }
        public decimal Subvention { get => subvention; set => subvention = value; }
        public decimal MarginMoney { get => marginmoney; set => marginmoney = value; }
        public decimal NetDisbursement { get => netdisbursement; set => netdisbursement = value; }
        public decimal MFRSubvention { get => mfrsubvention; set => mfrsubvention = value; }
        public decimal BFLShare { get => bflshare; set => bflshare = value; }
        public decimal ProcessingFees { get => processingfees; set => processingfees = value; }
        public decimal SpecialCharges { get => specialcharges; set => specialcharges = value; }
        public decimal EMICardFee { get => emicardfee; set => emicardfee = value; }
        public decimal GrossLoanAmount { get => grossloanamount; set => grossloanamount = value; }
        public decimal EMICardLimit { get => emicardlimit; set => emicardlimit = value; }
        /// <summary>
        /// DONumber is a string here, but Dynamicwebservicecall.DO_Number is an int. Moving a value
        /// across therefore needs int.Parse or int.TryParse, and text containing letters, such as
        /// "A12", will not convert.
        /// </summary>
        public string DONumber { get => donumber; set => donumber = value; }
        public string AdvanceEMI { get => advanceemi; set => advanceemi = value; }
        /// <summary>
        /// CreatedOn is text here, while Dynamicwebservicecall.Created_On is a DateTime, so moving
        /// between them needs a parse whose success depends on the text's format.
        /// </summary>
        public string CreatedOn { get => createdon; set => createdon = value; }
        public string SchemeId { get => schemeid; set => schemeid = value; }
        public string Status { get => status; set => status = value; }
        /// <summary>
        /// Spellings are mixed (DUEDAY, MAKE, CITY, STATE, customerGSTIN, assetCategory). Any
        /// mapping by exact member name sees them as written, so renaming one changes what such a
        /// mapping matches.
        /// </summary>
        public string DUEDAY { get => dueday; set => dueday = value; }
        public string CustomerName { get => customername; set => customername = value; }
        public string DealID { get => dealid; set => dealid = value; }
        /// <summary>
        /// CobrandCardLimit is text, while EMICardLimit is decimal, so the two limits cannot be
        /// compared or added without parsing this one first.
        /// </summary>
        public string CobrandCardLimit { get => cobrandcardlimit; set => cobrandcardlimit = value; }
        public string Tenure { get => tenure; set => tenure = value; }
        public string MAKE { get => make; set => make = value; }
        public string DealerCode { get => dealercode; set => dealercode = value; }
        public string CustomerPhoneNo { get => customerphoneno; set => customerphoneno = value; }
        public string DMEID { get => dmeid; set => dmeid = value; }
        public string SerialNo { get => serialno; set => serialno = value; }
        public string InvoiceAmount { get => invoiceamount; set => invoiceamount = value; }
        public string ParentID { get => parentid; set => parentid = value; }
        public string Field1 { get => field1; set => field1 = value; }
        public string Field2 { get => field2; set => field2 = value; }
        public string Field3 { get => field3; set => field3 = value; }
        public string Field4 { get => field4; set => field4 = value; }
        public string Field5 { get => field5; set => field5 = value; }
        public string Field6 { get => field6; set => field6 = value; }
        public string Field7 { get => field7; set => field7 = value; }
        public string Field8 { get => field8; set => field8 = value; }
        public string Field9 { get => field9; set => field9 = value; }
        public string Field10 { get => field10; set => field10 = value; }
        public string Field11 { get => field11; set => field11 = value; }
        public string Field12 { get => field12; set => field12 = value; }
        public string Field13 { get => field13; set => field13 = value; }
        public string Field14 { get => field14; set => field14 = value; }
        public string Field15 { get => field15; set => field15 = value; }
        public string VAN { get => van; set => van = value; }
        public string CustomerPAN { get => customerpan; set => customerpan = value; }
        public string PinCode { get => pincode; set => pincode = value; }
        public string CITY { get => city; set => city = value; }
        public string STATE { get => state; set => state = value; }
        public string customerGSTIN { get => customergstin; set => customergstin = value; }
        public string InvoiceExpiryDate { get => invoiceexpirydate; set => invoiceexpirydate = value; }
        public string assetCategory { get => assetcategory; set => assetcategory = value; }
        public string ManufacturerName { get => manufacturername; set => manufacturername = value; }
        public string DealerName { get => dealername; set => dealername = value; }
        public string CustomerFirstName { get => customerfirstname; set => customerfirstname = value; }
        public string CustomerMiddleName { get => customermiddlename; set => customermiddlename = value; }
        public string CustomerLastName { get => customerlastname; set => customerlastname = value; }
        public string CustomerEmailID { get => customeremailid; set => customeremailid = value; }
        public string AddressLine1 { get => addressline1; set => addressline1 = value; }
        public string AddressLine2 { get => addressline2; set => addressline2 = value; }
        public string AddressLine3 { get => addressline3; set => addressline3 = value; }
        public string Area { get => area; set => area = value; }
        public string Landmark { get => landmark; set => landmark = value; }
        public string CdLine { get => cdline; set => cdline = value; }
        public string AppliancesLine { get => appliancesline; set => appliancesline = value; }
        public string DigitalLine { get => digitalline; set => digitalline = value; }
        public string AddOnCardRequested { get => addoncardrequested; set => addoncardrequested = value; }
        public string AddOnCardCharges { get => addoncardcharges; set => addoncardcharges = value; }
        public string InstaCardActivationFees { get => instacardactivationfees; set => instacardactivationfees = value; }
        public string ModelNo { get => modelno; set => modelno = value; }
        public string ImpsCharges { get => impscharges; set => impscharges = value; }
        public string NetTenure { get => nettenure; set => nettenure = value; }
        public string SubventionPercentage { get => subventionpercentage; set => subventionpercentage = value; }
        public string TotalGSTOnDBD { get => totalgstondbd; set => totalgstondbd = value; }
        public string RiskPoolAmount { get => riskpoolamount; set => riskpoolamount = value; }
        public string TotalDeductions { get => totaldeductions; set => totaldeductions = value; }
        public string ProductEMI { get => productemi; set => productemi = value; }
        public string TotalEMI { get => totalemi; set => totalemi = value; }
        public string PromoPayableByBFLPrcent { get => promopayablebybflprcent; set => promopayablebybflprcent = value; }
        public string PromoPayableByRetailerPrcent { get => promopayablebyretailerprcent; set => promopayablebyretailerprcent = value; }
        public string PromoPayableByManufacturerPrcent { get => promopayablebymanufacturerprcent; set => promopayablebymanufacturerprcent = value; }
        public string PromoPayableByBFLValue { get => promopayablebybflvalue; set => promopayablebybflvalue = value; }
        public string PromoPayableByRetailerValue { get => promopayablebyretailervalue; set => promopayablebyretailervalue = value; }
        public string PromoPayableByManufacturerValue { get => promopayablebymanufacturervalue; set => promopayablebymanufacturervalue = value; }
        public string TotalPromoValue { get => totalpromovalue; set => totalpromovalue = value; }
        public string UpfrontInterest { get => upfrontinterest; set => upfrontinterest = value; }
        public string ServiceCharge { get => servicecharge; set => servicecharge = value; }
        public string TotalPromoPrcent { get => totalpromoprcent; set => totalpromoprcent = value; }
    }

    /// <summary>
    /// Members are public fields rather than properties. An instance bundles an id, an opportunity
    /// name, an invoice number and date as text, and a list of FilesDataForBajaj entries.
    /// </summary>
    public class PostDoDetailsToBajaj
    {
        public string id;
        /// <summary>
        /// Null on a new instance: a caller must create the list before adding any
        /// FilesDataForBajaj entry, or Add will throw NullReferenceException.
        /// </summary>
        public List<FilesDataForBajaj> files;
        public string opportunityName;
        /// <summary>
        /// txt1 to txt3 are the only members in the file with initializers. A new instance carries
        /// the literal text "string" in each, not null, until a caller overwrites it.
        /// </summary>
        public string txt1 = "string";
        public string txt2 = "string";
        public string txt3 = "string";
        public string invoiceNumber;
        /// <summary>
        /// invoiceDate is text here, while BajajHpFinanceDTO.INVOICEDATE is a DateTime, so going
        /// from one to the other needs formatting or parsing, and no format is fixed by these
        /// types.
        /// </summary>
        public string invoiceDate;
    }

    /// <summary>
    /// Four text values per file; body holds the content as one string, and this type applies no
    /// encoding or size limit to it.
    /// </summary>
    public class FilesDataForBajaj
    {
        public string name;
        public string fileType;
        public string body;
        public string docType;
    }
    
    /// <summary>
    /// Envelope with a text status and message, a list of BajajSKUItemDTO rows in data, and paging
    /// counts in page_detail; data and page_detail stay null when never assigned.
    /// </summary>
    public class BajajGetSKUDTO
    {
        public string status { get; set; }
        public string message { get; set; }
        public List<BajajSKUItemDTO> data { get; set; }
        /// <summary>
        /// The property shares its name with its type, which C# allows. Reading
        /// instance.page_detail.total throws NullReferenceException if this property was never set.
        /// </summary>
        public page_detail page_detail { get; set; }
    }

    /// <summary>
    /// sku and SKU_ID are two separate members, and nothing links them, so either may be filled
    /// without the other. MOP and MRP are text, so price comparisons need parsing.
    /// </summary>
    public class BajajSKUItemDTO
    {
        public string sku { get; set; }
        public string model_id { get; set; }
        public string SKU_ID { get; set; }
        public string MOP { get; set; }
        public string MRP { get; set; }
        public string asset_category { get; set; }
        public string EAN { get; set; }
        public string Dealers_SDM_Pass { get; set; }

    }

    /// <summary>
    /// Both counts are text, so a caller paging through results must parse pages first. int.Parse
    /// throws on null or non-numeric text such as "", while int.TryParse returns false and yields
    /// 0.
    /// </summary>
    public class page_detail
    {
        public string total { get; set; }
        public string pages { get; set; }
    }

    /// <summary>
    /// Public fields only. HPFINANCEID reads 0 and INVOICEDATE reads DateTime.MinValue when unset,
    /// and those defaults can be mistaken for real values.
    /// </summary>
    public class BajajHpFinanceDTO
    {
        public int HPFINANCEID ; 
        public string DONUMBER;
        public string INVOICENUMBER;
        public DateTime INVOICEDATE ;
    }

    public class BajajFileListResponseDTO
    {
        /// <summary>
        /// The field is named status and has the type status. C# resolves the name to the field
        /// inside member code, so response.status.responseCode reads through this field, and it
        /// throws if the field is null.
        /// </summary>
        public status status;
    }

    public class status
    {
        /// <summary>
        /// responseCode is an int, so an absent code reads 0 and cannot be told apart from a real
        /// 0. BajajResponseDTO.ResponseCode is a string, so comparing the two needs a conversion.
        /// </summary>
        public int responseCode;

        public string responseMessage;
    }

    /// <summary>
    /// One dealer group and seller id per request, with any number of items in data. data is null
    /// until assigned.
    /// </summary>
    public class BajajInPutInventoryDTO{
        public string dealer_grpid { get; set; }

        public string seller_id { get; set; }

        public List<BajajInPutInventoryItemDTO> data { get; set; }
    }
    
    public class BajajInPutInventoryItemDTO
    {
        public string sku { get; set; }
        /// <summary>
        /// price_value is text, while stock_value beside it is decimal, so the two are populated
        /// differently: price as preformatted text, stock as a number.
        /// </summary>
        public string price_value { get; set; }
        /// <summary>
        /// Decimal here while the reply type BajajInventoryItemDTO carries stock_value as string, so the sent and
        /// echoed values compare only after parsing.
        /// </summary>
        public decimal stock_value { get; set; }
        /// <summary>
        /// A byte holds only 0 to 255. Casting a larger int in an unchecked context wraps, so
        /// (byte)256 becomes 0, while in a checked context it throws OverflowException.
        /// </summary>
        public byte status { get; set; }
        public string logistics_by { get; set; }
        /// <summary>
        /// delivery_fee and logistics_fee are text, with logistics_by beside them; nothing here
        /// ties a fee to a logistics_by value.
        /// </summary>
        public string delivery_fee { get; set; }
        public string logistics_fee { get; set; }
    }

    /// <summary>
    /// Envelope with a top-level status and message plus per-item results in data. Each item also
    /// carries its own status_code and status_msg, so an overall success can sit next to failed
    /// items.
    /// </summary>
    public class BajajInventoryDTO
{
        public string status { get; set; }
        public string message { get; set; }
        public List<BajajInventoryItemDTO> data { get; set; }
    }

    /// <summary>
    /// Every member is text, including stock_value and status_value, which are numeric on
    /// BajajInPutInventoryItemDTO. Each item repeats seller_id and sku, which lets results be
    /// paired with sent items by sku, not by list position.
    /// </summary>
    public class BajajInventoryItemDTO
    {
        public string seller_id { get; set; }
        public string sku { get; set; }
        public string status_code { get; set; }
        public string status_msg { get; set; }
        public string stock_value { get; set; }
        public string price_value { get; set; }
        public string status_value { get; set; }
        public string logistics_fee { get; set; }
        public string delivery_fee { get; set; }
        public string logistics_by { get; set; }
    }

    public class BajajResponseDTO
    {
        /// <summary>
        /// responsemessage, responsecode and do_detailsfields are plain backing fields for the
        /// three properties below; all three start null.
        /// </summary>
        private string responsemessage;

        private string responsecode;

        private List<Dynamicwebservicecall> do_detailsfields;

        public string ResponseMessage { get => responsemessage; set => responsemessage = value; }
        

        public string ResponseCode { get => responsecode; set => responsecode = value; }
        

        /// <summary>
        /// A list of Dynamicwebservicecall records carried with the response code and message. It
        /// stays null when never assigned, so callers must check it before iterating.
        /// </summary>
        public List<Dynamicwebservicecall> Do_DetailsFields { get => do_detailsfields; set => do_detailsfields = value; }
        
    }

    /// <summary>
    /// InvoiceAmount is decimal here, while InvoiceDate and InvoiceNumber are text. Mixing those
    /// types needs conversions wherever this object is filled from DoDetails, whose InvoiceAmount
    /// is a string.
    /// </summary>
    public class BajajReturnDTO
    {
        private string invoicedate;

        private decimal invoiceamount;

        private string invoicenumber;

        private string softcopybase64encrypted;

        public string InvoiceDate { get => invoicedate; set => invoicedate = value; }

        public decimal InvoiceAmount { get => invoiceamount; set => invoiceamount = value; }

        public string InvoiceNumber { get => invoicenumber; set => invoicenumber = value; }

        /// <summary>
        /// The text is stored exactly as assigned; this type neither encodes, decodes nor decrypts
        /// it.
        /// </summary>
        public string SoftCopyBase64Encrypted { get => softcopybase64encrypted; set => softcopybase64encrypted = value; }
    }

    /// <summary>
    /// Broad record that mixes int, decimal, double, DateTime, byte and string members, with names
    /// close to DoDetails. Where the same name appears in both, the types often differ, so copying
    /// between them needs explicit conversions.
    /// </summary>
    public class Dynamicwebservicecall
    {
        private string uniqueno;

        /// <summary>
        /// An int keeps no leading zeros, so text "0457" parsed into OTP is held as 457, and
        /// printing it back gives "457" unless the caller pads it.
        /// </summary>
        private int otp;

        /// <summary>
        /// DO_Number is numeric here but DONumber in DoDetails is text, so only digit-only values
        /// can cross between the two.
        /// </summary>
        private int do_number;

        private int webserviceid;

        private string dealid;

        private int multiple_prod_id;

        private string customername;

        /// <summary>
        /// approved_loan_amount is text while loanamount below it is decimal, so the approved and
        /// requested figures cannot be compared without parsing this one.
        /// </summary>
        private string approved_loan_amount;

        private decimal loanamount;

        private string schemeid;

        private int manufacturerid;

        private string due_day;

        private string make;

        private string assetmodel;

        private string tenure;

        private decimal special_charges;

        private string advanceemi;

        private decimal sfdc_ltv;

        private string preferred_card_acceptance;

        private decimal preferred_card_limit;

        private decimal preferred_card_charges;

        private string emi_card_acceptance;

        private decimal emi_card_limit;

        private decimal emicardfee;

        /// <summary>
        /// invoice_amount and price_of_product are text, unlike the decimal amounts around them,
        /// and need parsing before any sum.
        /// </summary>
        private string invoice_amount;

        private string parentid;

        private string bar_code;

        private string accessoriesflag;

        private string email_id;

        private string mobileno;

        private decimal netdisbursement;

        private decimal customer_down_payment;

        private decimal other_charges;

        private string storeid;

        /// <summary>
        /// created_on, invoicedate and receivedon read DateTime.MinValue when unset, which is
        /// distinct from null and can pass a non-null check unnoticed.
        /// </summary>
        private DateTime created_on;

        private string status;

        private string customer_phone_no;

        private string dealer_code;

        private decimal subvention;

        private decimal mfrsubvention;

        private decimal margin_money;

        private decimal gross_loan_amount;

        private decimal net_loan_amount;

        private decimal processing_fees;

        private string cobrand_card_acceptance;

        /// <summary>
        /// cobrand_card_limit is text while preferred_card_limit and emi_card_limit are decimal,
        /// matching the same split seen in DoDetails.
        /// </summary>
        private string cobrand_card_limit;

        private decimal cobrand_card_charges;

        private string dmeid;

        private string price_of_product;

        private string is_swipe;

        private decimal bfl_share;

        private string serialno;

        private string field1;

        private string field2;

        private string field3;

        private string field4;

        private string field5;

        private string field6;

        private string field7;

        private string field8;

        private string field9;

        private string field10;

        private string field11;

        private string field12;

        private string field13;

        private string field14;

        private string field15;

        private string retail_pro_invoice_no;

        private string response;

        private string van;

        private int documentid;

        private string invoicenumber;

        private DateTime invoicedate;

        /// <summary>
        /// ourinvoiceamount, ourdueamount and amountreceived are double, not decimal. Binary
        /// floating point makes 0.1 + 0.2 equal 0.30000000000000004, and C# requires an explicit
        /// cast to mix double with the decimal members.
        /// </summary>
        private double ourinvoiceamount;

        /// <summary>
        /// ourdueamount is the backing field exposed by the OverDueAmount property.
        /// </summary>
        private double ourdueamount;

        private double amountreceived;

        private DateTime receivedon;

        /// <summary>
        /// Byte status limited to 0 to 255; no named values are declared here, so any meaning comes
        /// from code that reads it.
        /// </summary>
        private byte ourstatus;

        public string UniqueNo { get => uniqueno; set => uniqueno = value; }
        public int OTP { get => otp; set => otp = value; }
        public int DO_Number { get => do_number; set => do_number = value; }
        public int WebServiceId { get => webserviceid; set => webserviceid = value; }
        public string DealID { get => dealid; set => dealid = value; }
        public int Multiple_Prod_ID { get => multiple_prod_id; set => multiple_prod_id = value; }
        public string CustomerName { get => customername; set => customername = value; }
        public string Approved_Loan_Amount { get => approved_loan_amount; set => approved_loan_amount = value; }
        public decimal LoanAmount { get => loanamount; set => loanamount = value; }
        public string SchemeId { get => schemeid; set => schemeid = value; }
        public int ManufacturerId { get => manufacturerid; set => manufacturerid = value; }
        public string DUE_DAY { get => due_day; set => due_day = value; }
        public string MAKE { get => make; set => make = value; }
        public string AssetModel { get => assetmodel; set => assetmodel = value; }
        public string Tenure { get => tenure; set => tenure = value; }
        public decimal Special_Charges { get => special_charges; set => special_charges = value; }
        public string AdvanceEMI { get => advanceemi; set => advanceemi = value; }
        public decimal SFDC_LTV { get => sfdc_ltv; set => sfdc_ltv = value; }
        public string Preferred_Card_Acceptance { get => preferred_card_acceptance; set => preferred_card_acceptance = value; }
        public decimal Preferred_Card_Limit { get => preferred_card_limit; set => preferred_card_limit = value; }
        public decimal Preferred_Card_Charges { get => preferred_card_charges; set => preferred_card_charges = value; }
        public string EMI_Card_Acceptance { get => emi_card_acceptance; set => emi_card_acceptance = value; }
        public decimal EMI_Card_Limit { get => emi_card_limit; set => emi_card_limit = value; }
        public decimal EMICardFee { get => emicardfee; set => emicardfee = value; }
        public string Invoice_Amount { get => invoice_amount; set => invoice_amount = value; }
        public string ParentID { get => parentid; set => parentid = value; }
        public string Bar_Code { get => bar_code; set => bar_code = value; }
        public string AccessoriesFlag { get => accessoriesflag; set => accessoriesflag = value; }
        public string Email_Id { get => email_id; set => email_id = value; }
        public string MobileNo { get => mobileno; set => mobileno = value; }
        public decimal NetDisbursement { get => netdisbursement; set => netdisbursement = value; }
        public decimal Customer_Down_Payment { get => customer_down_payment; set => customer_down_payment = value; }
        public decimal Other_Charges { get => other_charges; set => other_charges = value; }
        public string StoreId { get => storeid; set => storeid = value; }
        public DateTime Created_On { get => created_on; set => created_on = value; }
        public string Status { get => status; set => status = value; }
        public string Customer_Phone_No { get => customer_phone_no; set => customer_phone_no = value; }
        public string Dealer_Code { get => dealer_code; set => dealer_code = value; }
        public decimal Subvention { get => subvention; set => subvention = value; }
        public decimal MFRSubvention { get => mfrsubvention; set => mfrsubvention = value; }
        public decimal Margin_Money { get => margin_money; set => margin_money = value; }
        public decimal Gross_Loan_Amount { get => gross_loan_amount; set => gross_loan_amount = value; }
        public decimal Net_Loan_Amount { get => net_loan_amount; set => net_loan_amount = value; }
        public decimal Processing_Fees { get => processing_fees; set => processing_fees = value; }
        public string Cobrand_card_Acceptance { get => cobrand_card_acceptance; set => cobrand_card_acceptance = value; }
        public string Cobrand_card_Limit { get => cobrand_card_limit; set => cobrand_card_limit = value; }
        public decimal CoBrand_Card_Charges { get => cobrand_card_charges; set => cobrand_card_charges = value; }
        public string DMEID { get => dmeid; set => dmeid = value; }
        public string Price_Of_Product { get => price_of_product; set => price_of_product = value; }
        public string Is_Swipe { get => is_swipe; set => is_swipe = value; }
        public decimal BFL_Share { get => bfl_share; set => bfl_share = value; }
        public string SerialNo { get => serialno; set => serialno = value; }
        public string Field1 { get => field1; set => field1 = value; }
        public string Field2 { get => field2; set => field2 = value; }
        public string Field3 { get => field3; set => field3 = value; }
        public string Field4 { get => field4; set => field4 = value; }
        public string Field5 { get => field5; set => field5 = value; }
        public string Field6 { get => field6; set => field6 = value; }
        public string Field7 { get => field7; set => field7 = value; }
        public string Field8 { get => field8; set => field8 = value; }
        public string Field9 { get => field9; set => field9 = value; }
        public string Field10 { get => field10; set => field10 = value; }
        public string Field11 { get => field11; set => field11 = value; }
        public string Field12 { get => field12; set => field12 = value; }
        public string Field13 { get => field13; set => field13 = value; }
        public string Field14 { get => field14; set => field14 = value; }
        public string Field15 { get => field15; set => field15 = value; }
        public int DocumentId { get => documentid; set => documentid = value; }
        public string InvoiceNumber { get => invoicenumber; set => invoicenumber = value; }
        public DateTime InvoiceDate { get => invoicedate; set => invoicedate = value; }
        public double OurInvoiceAmount { get => ourinvoiceamount; set => ourinvoiceamount = value; }
        /// <summary>
        /// The public name OverDueAmount reads and writes ourdueamount; code looking for the field
        /// by property name will not find a matching field name.
        /// </summary>
        public double OverDueAmount { get => ourdueamount; set => ourdueamount = value; }
        public double AmountReceived { get => amountreceived; set => amountreceived = value; }

        public DateTime ReceivedOn { get => receivedon; set => receivedon = value; }

        public byte OurStatus { get => ourstatus; set => ourstatus = value; }
        public string Retail_Pro_Invoice_No { get => retail_pro_invoice_no; set => retail_pro_invoice_no = value; }
        public string Response { get => response; set => response = value; }
        public string VAN { get => van; set => van = value; }
    }

    /// <summary>
    /// RecordCount, Fields and RowsCols are set independently, so nothing forces RecordCount to
    /// equal RowsCols.Count. ErrorMessage sits alongside them with no link to either list.
    /// </summary>
    public class BajajGB3StructuredDTO
    {
        private int recordcount;

        /// <summary>
        /// One Gb3FieldsDTO per column, describing its name, type text, key and nullability; the
        /// list order is whatever the setter supplied.
        /// </summary>
        private List<Gb3FieldsDTO> fields;

        /// <summary>
        /// Each row is a single OutPut string; this type does not split a row into columns, so
        /// relating it to Fields is left to the reader.
        /// </summary>
        private List<Gb3RowColsDTO> rowscols;

        private string errormessage;

        public int RecordCount { get => recordcount; set => recordcount = value; }

        public List<Gb3FieldsDTO> Fields { get => fields; set => fields = value; }

        public List<Gb3RowColsDTO> RowsCols { get => rowscols; set => rowscols = value; }

        public string ErrorMessage { get => errormessage; set => errormessage = value; }
    }
    /// <summary>
    /// Column descriptor. Type is free text, not a .NET type, and PrimaryKey and Nullable default
    /// to false, so an unset descriptor reads as a non-key, non-nullable column.
    /// </summary>
    public class Gb3FieldsDTO
    {
        private string name;

        private string type;

        private bool primarykey;

        private bool nullable;

        private string defaultvalue;

        public string Name { get => name; set => name = value; }

        public string Type { get => type; set => type = value; }

        public bool PrimaryKey { get => primarykey; set => primarykey = value; }

        public bool Nullable { get => nullable; set => nullable = value; }

        public string DefaultValue { get => defaultvalue; set => defaultvalue = value; }
    }
    /// <summary>
    /// Holds one row as a single text value with no per-column structure.
    /// </summary>
    public class Gb3RowColsDTO
    {
        private string output;

        public string OutPut { get => output; set => output = value; }
    }
}
