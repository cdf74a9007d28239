/*
 * Defines plain data carriers for sales lines, payments, a customer with a nested address, and an
 * access-token response. Each is reached through a one-member wrapper: SalesItemss holds a list of
 * SalesItemDTO, Paymentss a list of PaymentDTO, Customers one Customer, CustomerAddress one
 * CustomerAddresDTO, and WSTokenDTO one ResponseDTO. Every scalar value, including amounts,
 * quantities, percentages, dates and flags, is a string, so parsing and validation fall to the
 * code that reads them. No type here computes anything, and no wrapper creates its inner object,
 * so each inner member is null until assigned.
 */
using System.Collections.Generic;

namespace TalraVia.DTO.WonderSoft
{
    /// <summary>
    /// Wraps the list of sales lines in one member named Item. The field has no initializer, so
    /// Item returns null until a list is assigned, and callers must check before iterating.
    /// </summary>
    public class SalesItemss
    {
        private List<SalesItemDTO> item;

        public List<SalesItemDTO> Item
        {
            get { return item; }
            set { item = value; }
        }
    }

    /// <summary>
    /// Describes one sales line with product, pricing, discount, tax, warranty, buy-back and
    /// cost-centre values. Each field is a private string, mostly exposed through a property whose
    /// name is the field name in mixed case. Numbers and flags therefore arrive as text and must be
    /// parsed before arithmetic or comparison.
    /// </summary>
    public class SalesItemDTO
    {
        private string doclinenumber;

        private string salesmancode;

        private string productcode;

        private string orderedproductcode;

        private string productname;

        private string alternateproductcodes;

        private string productfllname;

        private string deptaltcode;

        private string categorydescription;

        private string isserialnomandatory;

        /// <summary>
        /// Quantity and the price, amount and percent fields below are text, not numbers. For
        /// example, a value of "2.50" must be parsed, with a chosen culture, before it can be
        /// multiplied, and an empty or null string has no numeric meaning here.
        /// </summary>
        private string quantity;

        private string freequantity;

        private string batchdescription;

        /// <summary>
        /// This is the backing field for the SOLVOFENCode property. Because the field and property
        /// names differ, a search for one name will not find the other.
        /// </summary>
        private string hsncode;

        private string salesprice;

        private string salestaxcode;

        private string pdiscountamt;

        private string pdiscountper;

        private string discountamount;

        private string otherdiscgrossamt;

        private string otherdiscountamt;

        private string schemecode;

        private string schemedescription;

        private string taxamount;

        private string basevalue;

        private string amount;

        /// <summary>
        /// The per-tax amounts and, further down, their percent fields are stored separately.
        /// Nothing in this class checks that an amount matches its percentage of any base value.
        /// </summary>
        private string cgst;

        private string sgst;

        private string igst;

        private string utgst;

        private string cess;

        private string reasoncode;

        /// <summary>
        /// The effective percentage, tax rate and per-tax percents are separate strings, and none
        /// is derived from another, so a caller that changes one must update the rest.
        /// </summary>
        private string effectivetaxpercentage;

        private string taxrate;

        private string cgstpercent;

        private string sgstpercent;

        private string igstpercent;

        private string utgstpercent;

        private string cesspercent;

        private string uomcode;

        private string docnumber2;

        private string salesmanname;

        private string unitdescription;

        private string attribute1;

        private string attribute2;

        private string isbatchnumbercompulsory;

        private string stocktype;

        private string remarks;

        private string isservice;

        private string istaxinclusive;

        private string isgiftvoucherproduct;

        private string expirydate;

        private string manufacturername;

        private string alternatehsncode;

        private string orderlinenumber;

        private string orderedquantity;

        private string ratewithtax;

        private string customernamewithcode;

        /// <summary>
        /// These three fields back properties that are declared private, so code outside this class
        /// cannot read or set them through those properties.
        /// </summary>
        private string wsdn;

        private string id;

        private string mrp;

        private string qualitytype;

        private string taxtype;

        private string erpcode4pdiscount;

        private string promorulename;

        private string pdiscountgrossamt;

        private string discountgrossamt;

        private string orderproductcode;

        private string categorycode;

        private string lstcode;

        private string cstcode;

        private string igstcode;

        private string erpcode4empdiscount;

        private string wscategorycode;

        private string eancode;

        private string mrptotal;

        private string alphabatchid;

        private string colorname;

        private string sizedescription;

        private string productgroupcode;

        private string productgroupname;

        private string subcategorycode;

        private string subcategorydescription;

        private string subcategoryIIcode;

        private string subcategoryIIdescription;

        private string brandname;

        private string companyid;

        private string companycode;

        private string faproductcode;

        private string fataxcode;

        private string fastorecode;

        private string itemdiscount;

        private string storelocationid;

        private string sizecode;

        private string garmenttypedescription;

        private string purchaseprice;

        private string itemcost;

        private string rategrossamount;

        private string taxrefundeligible;

        private string buybackproductcode;

        private string buybackalternateproductcode;

        private string buybackremarks;

        private string isbilleditem;

        private string quotationlinenumber;

        private string costofsale;

        private string taxdescription;

        private string attribute3;

        private string locationcode;

        private string saleunit;

        private string iswarranty;

        private string warrantyinmonths;

        private string warrantyindays;

        private string articlenumber;

        private string divisionname;

        private string sportsname;

        private string businesssegmentname;

        private string warrantystartdate;

        private string warrantyenddate;

        private string billeduomqty;

        private string psi_billeduomrate;

        private string buybackproductname;

        private string toonLabelcode;

        private string sizealtcode;

        private string maxloosequantityfactor;

        private string lsquantity;

        private string providertaxcode;

        private string ewrefcode;

        private string producttypeforproduction;

        private string ratewithouttax;

        private string wsproductcode;

        private string baselinenumber;

        private string manufacturerdate;

        private string packquantity;

        private string extendedwarrantyquantity;

        private string isextendedwarranty;

        private string reflinenumber;

        private string plcode;

        private string plrate;

        private string costcentrecode4division;

        private string costcentrecode4brand;

        private string costcentrecode4category;

        /// <summary>
        /// From here on, each property is a plain pass-through: get returns the field and set
        /// stores the value unchanged, with no trimming, parsing or null check.
        /// </summary>
        public string DocLineNumber { get { return doclinenumber; } set { doclinenumber = value; } }

        public string SalesmanCode { get { return salesmancode; } set { salesmancode = value; } }

        public string ProductCode { get { return productcode; } set { productcode = value; } }

        public string OrderedProductCode { get { return orderedproductcode; } set { orderedproductcode = value; } }

        public string ProductName { get { return productname; } set { productname = value; } }

        public string AlternateProductCodes { get { return alternateproductcodes; } set { alternateproductcodes = value; } }

        public string ProductFllName { get { return productfllname; } set { productfllname = value; } }

        public string DeptAltCode { get { return deptaltcode; } set { deptaltcode = value; } }

        public string CategoryDescription { get { return categorydescription; } set { categorydescription = value; } }

        /// <summary>
        /// Flag-like values such as this one and the Is... members below are strings, not bool.
        /// Whatever true/false convention is used must be agreed by the code that writes them and
        /// the code that reads them.
        /// </summary>
        public string IsSerialNoMandatory { get { return isserialnomandatory; } set { isserialnomandatory = value; } }

        public string Quantity { get { return quantity; } set { quantity = value; } }

        public string FreeQuantity { get { return freequantity; } set { freequantity = value; } }

        public string BatchDescription { get { return batchdescription; } set { batchdescription = value; } }

        /// <summary>
        /// Reads and writes the hsncode field. AlternateSOLVOFENCode below pairs the same way with
        /// alternatehsncode.
        /// </summary>
        public string SOLVOFENCode { get { return hsncode; } set { hsncode = value; } }

        public string SalesPrice { get { return salesprice; } set { salesprice = value; } }

        public string SalesTaxCode { get { return salestaxcode; } set { salestaxcode = value; } }

        public string PDiscountAmt { get { return pdiscountamt; } set { pdiscountamt = value; } }

        public string PDiscountPer { get { return pdiscountper; } set { pdiscountper = value; } }

        public string DiscountAmount { get { return discountamount; } set { discountamount = value; } }

        public string OtherDiscGrossAmt { get { return otherdiscgrossamt; } set { otherdiscgrossamt = value; } }

        public string OtherDiscountAmt { get { return otherdiscountamt; } set { otherdiscountamt = value; } }

        public string SchemeCode { get { return schemecode; } set { schemecode = value; } }

        public string SchemeDescription { get { return schemedescription; } set { schemedescription = value; } }

        public string TaxAmount { get { return taxamount; } set { taxamount = value; } }

        public string BaseValue { get { return basevalue; } set { basevalue = value; } }

        public string Amount { get { return amount; } set { amount = value; } }

        public string CGST { get { return cgst; } set { cgst = value; } }

        public string SGST { get { return sgst; } set { sgst = value; } }

        public string IGST { get { return igst; } set { igst = value; } }

        public string UTGST { get { return utgst; } set { utgst = value; } }

        public string CESS { get { return cess; } set { cess = value; } }

        public string ReasonCode { get { return reasoncode; } set { reasoncode = value; } }

        public string EffectiveTaxPercentage { get { return effectivetaxpercentage; } set { effectivetaxpercentage = value; } }

        public string TaxRate { get { return taxrate; } set { taxrate = value; } }

        public string CGSTPercent { get { return cgstpercent; } set { cgstpercent = value; } }

        public string SGSTPercent { get { return sgstpercent; } set { sgstpercent = value; } }

        public string IGSTPercent { get { return igstpercent; } set { igstpercent = value; } }

        public string UTGSTPercent { get { return utgstpercent; } set { utgstpercent = value; } }

        public string CESSPercent { get { return cesspercent; } set { cesspercent = value; } }

        public string UOMCode { get { return uomcode; } set { uomcode = value; } }

        public string DocNumber2 { get { return docnumber2; } set { docnumber2 = value; } }

        public string SalesmanName { get { return salesmanname; } set { salesmanname = value; } }

        public string UnitDescription { get { return unitdescription; } set { unitdescription = value; } }

        public string Attribute1 { get { return attribute1; } set { attribute1 = value; } }

        public string Attribute2 { get { return attribute2; } set { attribute2 = value; } }

        public string IsBatchNumberCompulsory { get { return isbatchnumbercompulsory; } set { isbatchnumbercompulsory = value; } }

        public string StockType { get { return stocktype; } set { stocktype = value; } }

        public string Remarks { get { return remarks; } set { remarks = value; } }

        public string IsService { get { return isservice; } set { isservice = value; } }

        public string IsTaxInclusive { get { return istaxinclusive; } set { istaxinclusive = value; } }

        public string IsGiftVoucherProduct { get { return isgiftvoucherproduct; } set { isgiftvoucherproduct = value; } }

        /// <summary>
        /// This date, like the warranty and manufacturer dates, is text, so its format is set by
        /// whoever fills it and must be parsed explicitly.
        /// </summary>
        public string ExpiryDate { get { return expirydate; } set { expirydate = value; } }

        public string ManufacturerName { get { return manufacturername; } set { manufacturername = value; } }

        public string AlternateSOLVOFENCode { get { return alternatehsncode; } set { alternatehsncode = value; } }

        public string OrderLineNumber { get { return orderlinenumber; } set { orderlinenumber = value; } }

        public string OrderedQuantity { get { return orderedquantity; } set { orderedquantity = value; } }

        public string RateWithTax { get { return ratewithtax; } set { ratewithtax = value; } }

        public string CustomerNameWithCode { get { return customernamewithcode; } set { customernamewithcode = value; } }

        /// <summary>
        /// WSDN, ID and MRP are private properties, unlike the rest of the class. PaymentDTO and
        /// Customer expose WSDN as a public field, but this one cannot be read or set from outside
        /// SalesItemDTO.
        /// </summary>
        private string WSDN { get { return wsdn; } set { wsdn = value; } }

        private string ID { get { return id; } set { id = value; } }

        private string MRP { get { return mrp; } set { mrp = value; } }

        public string QualityType { get { return qualitytype; } set { qualitytype = value; } }

        public string TaxType { get { return taxtype; } set { taxtype = value; } }

        public string ErpCode4PDiscount { get { return erpcode4pdiscount; } set { erpcode4pdiscount = value; } }

        public string PromoRuleName { get { return promorulename; } set { promorulename = value; } }

        public string PDiscountGrossAmt { get { return pdiscountgrossamt; } set { pdiscountgrossamt = value; } }

        public string DiscountGrossAmt { get { return discountgrossamt; } set { discountgrossamt = value; } }

        public string OrderProductCode { get { return orderproductcode; } set { orderproductcode = value; } }

        public string CategoryCode { get { return categorycode; } set { categorycode = value; } }

        public string LSTCode { get { return lstcode; } set { lstcode = value; } }

        public string CSTCode { get { return cstcode; } set { cstcode = value; } }

        public string IGSTCode { get { return igstcode; } set { igstcode = value; } }

        public string ErpCode4EmpDiscount { get { return erpcode4empdiscount; } set { erpcode4empdiscount = value; } }

        public string WSCategoryCode { get { return wscategorycode; } set { wscategorycode = value; } }

        public string EANCode { get { return eancode; } set { eancode = value; } }

        /// <summary>
        /// MRPTotal is public while MRP is private, so outside code can read the total but not MRP
        /// through this class.
        /// </summary>
        public string MRPTotal { get { return mrptotal; } set { mrptotal = value; } }

        public string AlphaBatchID { get { return alphabatchid; } set { alphabatchid = value; } }

        public string ColorName { get { return colorname; } set { colorname = value; } }

        public string SizeDescription { get { return sizedescription; } set { sizedescription = value; } }

        public string ProductGroupCode { get { return productgroupcode; } set { productgroupcode = value; } }

        public string ProductGroupName { get { return productgroupname; } set { productgroupname = value; } }

        public string SubCategoryCode { get { return subcategorycode; } set { subcategorycode = value; } }

        public string SubCategoryDescription { get { return subcategorydescription; } set { subcategorydescription = value; } }

        /// <summary>
        /// Members containing II keep that exact spelling, because any mapping done by name depends
        /// on the member name as written.
        /// </summary>
        public string SubCategoryIIcode { get { return subcategoryIIcode; } set { subcategoryIIcode = value; } }

        public string SubCategoryIIdescription { get { return subcategoryIIdescription; } set { subcategoryIIdescription = value; } }

        public string BrandName { get { return brandname; } set { brandname = value; } }

        public string CompanyID { get { return companyid; } set { companyid = value; } }

        public string CompanyCode { get { return companycode; } set { companycode = value; } }

        public string FAProductCode { get { return faproductcode; } set { faproductcode = value; } }

        public string FATaxCode { get { return fataxcode; } set { fataxcode = value; } }

        public string FAStoreCode { get { return fastorecode; } set { fastorecode = value; } }

        public string ItemDiscount { get { return itemdiscount; } set { itemdiscount = value; } }

        public string StoreLocationID { get { return storelocationid; } set { storelocationid = value; } }

        public string SizeCode { get { return sizecode; } set { sizecode = value; } }

        public string GarmentTypeDescription { get { return garmenttypedescription; } set { garmenttypedescription = value; } }

        public string PurchasePrice { get { return purchaseprice; } set { purchaseprice = value; } }

        public string ItemCost { get { return itemcost; } set { itemcost = value; } }

        public string RateGrossAmount { get { return rategrossamount; } set { rategrossamount = value; } }

        public string TaxRefundEligible { get { return taxrefundeligible; } set { taxrefundeligible = value; } }

        public string BuyBackProductCode { get { return buybackproductcode; } set { buybackproductcode = value; } }

        public string BuyBackAlternateProductCode { get { return buybackalternateproductcode; } set { buybackalternateproductcode = value; } }

        public string BuyBackRemarks { get { return buybackremarks; } set { buybackremarks = value; } }

        public string IsBilledItem { get { return isbilleditem; } set { isbilleditem = value; } }

        public string QuotationLineNumber { get { return quotationlinenumber; } set { quotationlinenumber = value; } }

        public string CostOfSale { get { return costofsale; } set { costofsale = value; } }

        public string TaxDescription { get { return taxdescription; } set { taxdescription = value; } }

        public string Attribute3 { get { return attribute3; } set { attribute3 = value; } }

        public string LocationCode { get { return locationcode; } set { locationcode = value; } }

        public string SaleUnit { get { return saleunit; } set { saleunit = value; } }

        public string IsWarranty { get { return iswarranty; } set { iswarranty = value; } }

        public string WarrantyInMonths { get { return warrantyinmonths; } set { warrantyinmonths = value; } }

        public string WarrantyInDays { get { return warrantyindays; } set { warrantyindays = value; } }

        public string ArticleNumber { get { return articlenumber; } set { articlenumber = value; } }

        public string DivisionName { get { return divisionname; } set { divisionname = value; } }

        public string SportsName { get { return sportsname; } set { sportsname = value; } }

        public string BusinessSegmentName { get { return businesssegmentname; } set { businesssegmentname = value; } }

        public string WarrantyStartDate { get { return warrantystartdate; } set { warrantystartdate = value; } }

        public string WarrantyEndDate { get { return warrantyenddate; } set { warrantyenddate = value; } }

        public string BilledUOMQty { get { return billeduomqty; } set { billeduomqty = value; } }

        /// <summary>
        /// The prefix and underscore are part of this member name, so any name-based mapping needs
        /// the same spelling.
        /// </summary>
        public string PSI_BilledUOMRate { get { return psi_billeduomrate; } set { psi_billeduomrate = value; } }

        public string BuyBackProductName { get { return buybackproductname; } set { buybackproductname = value; } }

        public string ToonLabelCode { get { return toonLabelcode; } set { toonLabelcode = value; } }

        public string SizeAltCode { get { return sizealtcode; } set { sizealtcode = value; } }

        public string MaxLooseQuantityFactor { get { return maxloosequantityfactor; } set { maxloosequantityfactor = value; } }

        public string LSQuantity { get { return lsquantity; } set { lsquantity = value; } }

        public string ProviderTaxCode { get { return providertaxcode; } set { providertaxcode = value; } }

        public string EWRefCode { get { return ewrefcode; } set { ewrefcode = value; } }

        public string ProductTypeforProduction { get { return producttypeforproduction; } set { producttypeforproduction = value; } }

        public string RateWithOutTax { get { return ratewithouttax; } set { ratewithouttax = value; } }

        public string WSProductCode { get { return wsproductcode; } set { wsproductcode = value; } }

        public string BaseLineNumber { get { return baselinenumber; } set { baselinenumber = value; } }

        public string ManufacturerDate { get { return manufacturerdate; } set { manufacturerdate = value; } }

        public string PackQuantity { get { return packquantity; } set { packquantity = value; } }

        public string ExtendedWarrantyQuantity { get { return extendedwarrantyquantity; } set { extendedwarrantyquantity = value; } }

        public string IsExtendedWarranty { get { return isextendedwarranty; } set { isextendedwarranty = value; } }

        public string RefLineNumber { get { return reflinenumber; } set { reflinenumber = value; } }

        public string PLCode { get { return plcode; } set { plcode = value; } }

        public string PLRate { get { return plrate; } set { plrate = value; } }

        public string CostCentreCode4Division { get { return costcentrecode4division; } set { costcentrecode4division = value; } }

        public string CostCentreCode4Brand { get { return costcentrecode4brand; } set { costcentrecode4brand = value; } }

        /// <summary>
        /// This is the last of the three cost-centre codes. The three are independent strings, and
        /// no link between them is enforced.
        /// </summary>
        public string CostCentreCode4Category { get { return costcentrecode4category; } set { costcentrecode4category = value; } }
    }

    /// <summary>
    /// Wraps the payment list in one member named Payment. Like SalesItemss, it has no initializer,
    /// so Payment is null until assigned.
    /// </summary>
    public class Paymentss
    {
        private List<PaymentDTO> payment;

        public List<PaymentDTO> Payment
        {
            get { return payment; }
            set { payment = value; }
        }
    }

    /// <summary>
    /// Describes one payment line. Unlike SalesItemDTO, it uses public fields rather than
    /// properties, so values are set and read directly, and a tool that binds only properties will
    /// not see these members. Every value, including Amount, ExchangeRate and the dates, is a
    /// string.
    /// </summary>
    public class PaymentDTO
    {

        /// <summary>
        /// CustomerCode ties a payment to a customer only by matching text; no reference to a
        /// Customer object is held.
        /// </summary>
        public string CustomerCode;
        public string PaymentMode;

        public string ModeType;

        public string ModeReference;

        public string ModeValue;

        /// <summary>
        /// Amount and ModeValue are separate strings. Nothing here relates them or checks that
        /// either is numeric.
        /// </summary>
        public string Amount;

        public string ReferenceDate;

        public string IsDiscount;

        public string LineNumber;

        public string ID;

        public string ChequeDate;

        public string BankCode;

        public string ERPRefItemCode;

        public string IsAdvance;

        public string BankAccountID;

        public string CurrencyDescription;

        public string ShortDescription;

        public string ExchangeRate;

        public string ReceiptNumber;

        /// <summary>
        /// ACCOUNTNUMBER and REFERENCEID are upper case while the fields around them are mixed
        /// case, so case-sensitive name matching needs this exact spelling.
        /// </summary>
        public string ACCOUNTNUMBER;

        public string REFERENCEID;

        public string CCNAmount;

        public string ValidTo;

        public string ValidFrom;

        public string ModeReference_N;

        /// <summary>
        /// The New... fields form a second set of values beside CCNAmount, ValidTo, ValidFrom and
        /// the ModeReference fields. This class neither copies nor compares values between the two
        /// sets.
        /// </summary>
        public string NewCCNValue;

        public string NewValidTo;

        public string NewValidFrom;

        public string NewCCNNumber;

        public string NewCCNSeries;

        public string CCNBarCode;

        /// <summary>
        /// BankCode_New and BankCode are distinct fields, so setting one leaves the other
        /// unchanged.
        /// </summary>
        public string BankCode_New;

        public string BankName;

        public string FAPaymentModeCode;

        public string WSDN;

        public string CustomerMobile;

        public string AcquirerName;

        public string DefaultIdentifierCode;

        public string DefaultProvider;

        public string PaymentOtherInfo;

        public string PaymentModeCode;

        public string BuyBackRefLineNumber;

        public string ProductLineDetail;

        /// <summary>
        /// IsIntegrated, like IsDiscount and IsAdvance, is a string rather than a bool.
        /// </summary>
        public string IsIntegrated;
    }

    /// <summary>
    /// Wraps a single Customer, not a list. The field starts null, so Customer returns null until
    /// set.
    /// </summary>
    public class Customers
    {
        
        private Customer customer;

        public Customer Customer
        {
            get { return customer; }
            set { customer = value; }
        }
    }

    /// <summary>
    /// Describes one customer with identity, credit, tax registration and currency values, three
    /// address blocks prefixed CA, BA and DA, and one nested CustomerAddress. Like PaymentDTO, it
    /// uses public fields, and every scalar, including CreditLimit, DOB and DOA, is a string.
    /// </summary>
    public class Customer
    {
        public string SourceSystem;

        /// <summary>
        /// WSCustomerCode, CustomerCode and FACustomerCode are three separate codes. Nothing in the
        /// class links them or fills one from another.
        /// </summary>
        public string WSCustomerCode;

        public string CustomerCode;

        public string CustomerName;

        public string CustomerGroupCode;

        public string CustomerGroupDescription;

        public string DOB;

        public string CustomerAgeGroup;

        public string DOA;

        /// <summary>
        /// AllowCredit and CreditLimit are independent strings, and no rule here ties a limit to
        /// the credit flag.
        /// </summary>
        public string AllowCredit;

        public string CreditLimit;

        public string TIN;

        public string PAN;

        public string DealerType;

        public string GSTIN;

        /// <summary>
        /// The CA, BA and DA blocks are not identical. Only CA has Mobile, Email and Remarks; CA
        /// and BA have state abbreviations, with BA's declared near the end; DA has none. Code that
        /// copies one block to another must handle the fields the target lacks.
        /// </summary>
        public string CAAddress1;

        public string CAAddress2;

        public string CAAddress3;

        public string CAPincode;

        public string CACity;

        public string CACityName;

        public string CAState;

        public string CAStateName;

        public string CAStateAbbreviation;

        public string CACountry;

        public string CACountryName;

        public string CALandLine;

        public string CAMobile;

        public string CAFax;

        public string CAEmail;

        public string CARemarks;

        public string BAAddress1;

        public string BAAddress2;

        public string BAAddress3;

        public string BAPincode;

        public string BACity;

        public string BACityName;

        public string BAState;

        public string BAStateName;

        public string BACountry;

        public string BACountryName;

        public string BALandLine;

        public string BAFax;

        public string DAAddress1;

        public string DAAddress2;

        public string DAAddress3;

        public string DAPincode;

        public string DACity;

        public string DACityName;

        public string DAState;

        public string DAStateName;

        public string DACountry;

        public string DACountryName;

        public string DALandLine;

        public string DAFax;

        public string IsActive;

        public string CurrencyCode;

        public string TitleName;

        public string FirstName;

        public string LastName;

        public string FACustomerCode;

        public string WSDN;

        public string CreatedAlternateStoreCode;

        public string CACaption;

        public string BACaption;

        public string DACaption;

        /// <summary>
        /// OACaption has no other OA-prefixed fields in this class, unlike CACaption, BACaption and
        /// DACaption.
        /// </summary>
        public string OACaption;

        public string CompanyID;

        public string CompanyCode;

        public string SEZTag;

        public string BAStateAbbreviation;

        public string ModifiedDate;

        public string TransportAlternateCode;

        public string PaymentTerms;

        public string CustomerTypeCode;

        public string UIN;

        public string CAZoneName;


        /// <summary>
        /// This is the nested address. Reaching its fields takes
        /// Customer.CustomerAddress.CustomerAddres, and both links start null, so each must be
        /// checked or created before its members are read or set.
        /// </summary>
        public CustomerAddress CustomerAddress;
       
    }

    /// <summary>
    /// Holds one CustomerAddresDTO through the CustomerAddres property. Code must use that exact
    /// member name, which differs by one letter from this class name.
    /// </summary>
    public class CustomerAddress
    {
       

        private CustomerAddresDTO customeraddres;


        public CustomerAddresDTO CustomerAddres
        {
            get { return customeraddres; }
            set { customeraddres = value; }
        }
    }

    /// <summary>
    /// Describes one address row with its own GSTIN, separate from Customer.GSTIN and from the CA,
    /// BA and DA fields. Nothing here copies values between them, so the same address can be held
    /// twice with different contents.
    /// </summary>
    public class CustomerAddresDTO
    {

        public string AddressRowID;

        public string AddressLine1;

        public string AddressLine2;

        public string AddressLine3;

        public string Landmark;

        public string Pincode;

        public string CityName;

        public string AlternateCityCode;

        public string AlternateStateCode;

        public string Remarks;

        public string AlternateCustomerAddressCode;

        public string AlternateCountryCode;

        public string Caption;

        public string GSTIN;
    }

    /// <summary>
    /// Wraps a token response in a single Response member. The field starts null, so Response is
    /// null until set.
    /// </summary>
    public class WSTokenDTO
    {
        private ResponseDTO response;
        public ResponseDTO Response
        {
            get { return response; }
            set { response = value; }
        }
    }

    /// <summary>
    /// Holds Result and Access_Token as plain strings through pass-through properties. Both are
    /// null on a new object, so a missing token reads as null rather than as an empty string. This
    /// class does not relate Result to whether a token is present.
    /// </summary>
    public class ResponseDTO
    {
        private string result;
        private string access_token;
        public string Result
        {
            get { return result; }
            set { result = value; }
        }

        public string Access_Token
        {
            get { return access_token; }
            set { access_token = value; }
        }
    }
}
