/*
 * Defines three flat report-row shapes, each deriving from ReportPaginationDTO. RG23DReportDTO is
 * a per-line register row: supplier, manufacturer and issue party, each with five address lines
 * and excise identifiers, plus item, tariff, duty-component and sold-document values.
 * RG23ExciseReportDTO holds opening, duty and closing amounts per duty component.
 * TaxDifferentialDutyReportDTO compares purchase and sale rates with a differential value and
 * duty. Every property is a plain get/set over a private field with no initializer, so ints and
 * decimals read 0, strings null and dates DateTime.MinValue until assigned. No property is
 * computed from another, so amounts, percentages and balances hold only what the caller stored.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.DutyTariff
{
    /// <summary>
    /// One flat register line with no nested objects or lists. Every party, item, duty and sale
    /// detail lives in its own field on the line itself.
    /// </summary>
    public class RG23DReportDTO : ReportPaginationDTO
    {
        #region properties

        /// <summary>
        /// A free string; no allowed set of values is checked here.
        /// </summary>
        private string ttype;
        public string Ttype
        {
            get { return ttype; }
            set { ttype = value; }
        }

        private int documentid;
        public int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }

        private DateTime documentdate;
        public DateTime DocumentDate
        {
            get { return documentdate; }
            set { documentdate = value; }
        }

        /// <summary>
        /// Document number and date, and reference number and date, are independent pairs. A date
        /// reading DateTime.MinValue means it was never set, since the type cannot hold null.
        /// </summary>
        private string documentnumber;
        public string DocumentNumber
        {
            get { return documentnumber; }
            set { documentnumber = value; }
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

        /// <summary>
        /// SupplierId, SupplierCode and SupplierName are stored independently, so nothing keeps the
        /// code and name matching the id.
        /// </summary>
        private int supplierid;
        public int SupplierId
        {
            get { return supplierid; }
            set { supplierid = value; }
        }

        private string suppliercode;
        public string SupplierCode
        {
            get { return suppliercode; }
            set { suppliercode = value; }
        }

        private string suppliername;
        public string SupplierName
        {
            get { return suppliername; }
            set { suppliername = value; }
        }

        /// <summary>
        /// Held separately from Quantity and SoldQuantity further down. The class never sums or
        /// compares the three.
        /// </summary>
        private decimal supplierquantity;
        public decimal SupplierQuantity
        {
            get { return supplierquantity; }
            set { supplierquantity = value; }
        }

        private string supplieraddress1;
        public string SupplierAddress1
        {
            get { return supplieraddress1; }
            set { supplieraddress1 = value; }
        }

        private string supplieraddress2;
        public string SupplierAddress2
        {
            get { return supplieraddress2; }
            set { supplieraddress2 = value; }
        }

        private string supplieraddress3;
        public string SupplierAddress3
        {
            get { return supplieraddress3; }
            set { supplieraddress3 = value; }
        }

        private string supplieraddress4;
        public string SupplierAddress4
        {
            get { return supplieraddress4; }
            set { supplieraddress4 = value; }
        }

        private string supplieraddress5;
        public string SupplierAddress5
        {
            get { return supplieraddress5; }
            set { supplieraddress5 = value; }
        }

        /// <summary>
        /// The supplier's five excise identifiers (code number, division, notification, range and
        /// register number) are repeated by the Manuf and Issue groups below.
        /// </summary>
        private string supplierexcisecodenumber;
        public string SupplierExciseCodeNumber
        {
            get { return supplierexcisecodenumber; }
            set { supplierexcisecodenumber = value; }
        }

        private string supplierexcisedivision;
        public string SupplierExciseDivision
        {
            get { return supplierexcisedivision; }
            set { supplierexcisedivision = value; }
        }
        private string supplierexcisenotification;
        public string SupplierExciseNotification
        {
            get { return supplierexcisenotification; }
            set { supplierexcisenotification = value; }
        }
        private string supplierexciserange;
        public string SupplierExciseRange
        {
            get { return supplierexciserange; }
            set { supplierexciserange = value; }
        }
        private string supplierexciseregisternumber;
        public string SupplierExciseRegisterNumber
        {
            get { return supplierexciseregisternumber; }
            set { supplierexciseregisternumber = value; }
        }

        /// <summary>
        /// The id is named DutyPaidPartyBranchId, while its code and name are DutyPartyBranchCode
        /// and DutyPartyBranchName. Code that reaches these by name must use each exact spelling.
        /// </summary>
        private int dutypaidpartybranchid;
        public int DutyPaidPartyBranchId
        {
            get { return dutypaidpartybranchid; }
            set { dutypaidpartybranchid = value; }
        }

        private string dutypartybranchcode;
        public string DutyPartyBranchCode
        {
            get { return dutypartybranchcode; }
            set { dutypartybranchcode = value; }
        }

        private string dutypartybranchname;
        public string DutyPartyBranchName
        {
            get { return dutypartybranchname; }
            set { dutypartybranchname = value; }
        }

        private string dutypaidbillnumber;
        public string DutyPaidBillNumber
        {
            get { return dutypaidbillnumber; }
            set { dutypaidbillnumber = value; }
        }

        /// <summary>
        /// There is no null to mark a missing bill date, so an unset DutyPaidBillDate reads
        /// DateTime.MinValue.
        /// </summary>
        private DateTime dutypaidbilldate;
        public DateTime DutyPaidBillDate
        {
            get { return dutypaidbilldate; }
            set { dutypaidbilldate = value; }
        }

        /// <summary>
        /// The manufacturer address and excise fields repeat the supplier layout. The same
        /// five-line and five-identifier structure appears three times in this class, and each copy
        /// is set independently.
        /// </summary>
        private string manufaddress1;
        public string ManufAddress1
        {
            get { return manufaddress1; }
            set { manufaddress1 = value; }
        }

        private string manufaddress2;
        public string ManufAddress2
        {
            get { return manufaddress2; }
            set { manufaddress2 = value; }
        }

        private string manufaddress3;
        public string ManufAddress3
        {
            get { return manufaddress3; }
            set { manufaddress3 = value; }
        }

        private string manufaddress4;
        public string ManufAddress4
        {
            get { return manufaddress4; }
            set { manufaddress4 = value; }
        }

        private string manufaddress5;
        public string ManufAddress5
        {
            get { return manufaddress5; }
            set { manufaddress5 = value; }
        }

        private string manufexcisecodenumber;
        public string ManufExciseCodeNumber
        {
            get { return manufexcisecodenumber; }
            set { manufexcisecodenumber = value; }
        }

        private string manufexcisedivision;
        public string ManufExciseDivision
        {
            get { return manufexcisedivision; }
            set { manufexcisedivision = value; }
        }

        private string manufexcisenotification;
        public string ManufExciseNotification
        {
            get { return manufexcisenotification; }
            set { manufexcisenotification = value; }
        }

        private string manufexciserange;
        public string ManufExciseRange
        {
            get { return manufexciserange; }
            set { manufexciserange = value; }
        }

        private string manufexciseregisternumber;
        public string ManufExciseRegisterNumber
        {
            get { return manufexciseregisternumber; }
            set { manufexciseregisternumber = value; }
        }

        /// <summary>
        /// A short, unlike the int ids around it, so it holds only -32768 to 32767.
        /// </summary>
        private short slno;
        public short SlNo
        {
            get { return slno; }
            set { slno = value; }
        }

        /// <summary>
        /// ItemId, ItemCode and ItemName are separate values; none is looked up from another.
        /// </summary>
        private int itemid;
        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }

        private string itemcode;
        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }

        private string itemname;
        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }

        /// <summary>
        /// ExciseRegisterPageNo and ExciseRegisterLastNo are declared again, separately, on
        /// RG23ExciseReportDTO below. A value set on one type is not seen by the other.
        /// </summary>
        private int exciseregisterpageno;
        public int ExciseRegisterPageNo
        {
            get { return exciseregisterpageno; }
            set { exciseregisterpageno = value; }
        }
        private int exciseregisterlastno;
        public int ExciseRegisterLastNo
        {
            get { return exciseregisterlastno; }
            set { exciseregisterlastno = value; }
        }

        /// <summary>
        /// DutyTariffId comes with a code but no name here. RG23ExciseReportDTO has DutyTariffCode
        /// and DutyTariffName but no tariff id.
        /// </summary>
        private int dutytariffid;
        public int DutyTariffId
        {
            get { return dutytariffid; }
            set { dutytariffid = value; }
        }

        private string dutytariffcode;
        public string DutyTariffCode
        {
            get { return dutytariffcode; }
            set { dutytariffcode = value; }
        }

        /// <summary>
        /// Quantity, DutyPercentage and DutyAmount are independent, and DutyAmount is not derived
        /// from the other two. For example, with Quantity 10 and DutyPercentage 12, DutyAmount
        /// still reads 0 until it is set.
        /// </summary>
        private decimal quantity;
        public decimal Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }

        /// <summary>
        /// Kept apart from DutyAmount and the additional, service-tax and cess amounts. Nothing
        /// here adds them up.
        /// </summary>
        private decimal detaildutyamount;
        public decimal DetailDutyAmount
        {
            get { return detaildutyamount; }
            set { detaildutyamount = value; }
        }

        /// <summary>
        /// Percentages are plain decimals with no range check, so both 12 and 0.12 are accepted.
        /// The class does not fix which scale is meant.
        /// </summary>
        private decimal dutypercentage;
        public decimal DutyPercentage
        {
            get { return dutypercentage; }
            set { dutypercentage = value; }
        }

        private decimal dutyamount;
        public decimal DutyAmount
        {
            get { return dutyamount; }
            set { dutyamount = value; }
        }

        /// <summary>
        /// The additional-duty pair follows the same pattern: a stored percentage and a stored
        /// amount with no arithmetic between them.
        /// </summary>
        private decimal addldutypercentage;
        public decimal AddlDutyPercentage
        {
            get { return addldutypercentage; }
            set { addldutypercentage = value; }
        }

        private decimal addldutyamount;
        public decimal AddlDutyAmount
        {
            get { return addldutyamount; }
            set { addldutyamount = value; }
        }

        /// <summary>
        /// The service-tax percentage and amount are likewise independent of each other and of the
        /// base duty.
        /// </summary>
        private decimal servicetaxpercentage;
        public decimal ServiceTaxPercentage
        {
            get { return servicetaxpercentage; }
            set { servicetaxpercentage = value; }
        }

        private decimal servicetaxamount;
        public decimal ServiceTaxAmount
        {
            get { return servicetaxamount; }
            set { servicetaxamount = value; }
        }

        /// <summary>
        /// CESS has a percentage and an amount. The pair that follows names its amount
        /// HECESSDutyAmount rather than HECESSAmount.
        /// </summary>
        private decimal cesspercentage;
        public decimal CESSPercentage
        {
            get { return cesspercentage; }
            set { cesspercentage = value; }
        }
        private decimal cessamount;
        public decimal CESSAmount
        {
            get { return cessamount; }
            set { cessamount = value; }
        }
        /// <summary>
        /// H.E. Cess 
        /// </summary>
        private decimal hecesspercentage;
        public decimal HECESSPercentage
        {
            get { return hecesspercentage; }
            set { hecesspercentage = value; }
        }

        private decimal hecessdutyamount;
        /// <summary>
        /// H.E. Cess Duty
        /// </summary>
        public decimal HECESSDutyAmount
        {
            get { return hecessdutyamount; }
            set { hecessdutyamount = value; }
        }

        /// <summary>
        /// SoldDocumentId, SoldDocumentNumber and SoldDocumentDate form a second document reference
        /// on the same line. Nothing ties them to DocumentId above.
        /// </summary>
        private int solddocumentid;
        public int SoldDocumentId
        {
            get { return solddocumentid; }
            set { solddocumentid = value; }
        }

        private string solddocumentnumber;
        public string SoldDocumentNumber
        {
            get { return solddocumentnumber; }
            set { solddocumentnumber = value; }
        }

        private DateTime solddocumentdate;
        public DateTime SoldDocumentDate
        {
            get { return solddocumentdate; }
            set { solddocumentdate = value; }
        }

        /// <summary>
        /// SoldPartyId pairs with SoldAccountCode and SoldAccountName rather than a party code and
        /// name. Code that reaches these by name must use these spellings.
        /// </summary>
        private int soldpartyid;
        public int SoldPartyId
        {
            get { return soldpartyid; }
            set { soldpartyid = value; }
        }

        private string soldaccountcode;
        public string SoldAccountCode
        {
            get { return soldaccountcode; }
            set { soldaccountcode = value; }
        }

        private string soldaccountname;
        public string SoldAccountName
        {
            get { return soldaccountname; }
            set { soldaccountname = value; }
        }

        /// <summary>
        /// Independent of Quantity and SupplierQuantity. Nothing here checks that the sold quantity
        /// stays within either of them.
        /// </summary>
        private decimal soldquantity;
        public decimal SoldQuantity
        {
            get { return soldquantity; }
            set { soldquantity = value; }
        }
        /// <summary>
        /// The issue address and excise group mirrors the supplier and manufacturer groups field
        /// for field.
        /// </summary>
        private string issueaddress1;
        public string IssueAddress1
        {
            get { return issueaddress1; }
            set { issueaddress1 = value; }
        }

        private string issueaddress2;
        public string IssueAddress2
        {
            get { return issueaddress2; }
            set { issueaddress2 = value; }
        }

        private string issueaddress3;
        public string IssueAddress3
        {
            get { return issueaddress3; }
            set { issueaddress3 = value; }
        }

        private string issueaddress4;
        public string IssueAddress4
        {
            get { return issueaddress4; }
            set { issueaddress4 = value; }
        }

        private string issueaddress5;
        public string IssueAddress5
        {
            get { return issueaddress5; }
            set { issueaddress5 = value; }
        }

        private string issueexcisecodenumber;
        public string IssueExciseCodeNumber
        {
            get { return issueexcisecodenumber; }
            set { issueexcisecodenumber = value; }
        }

        private string issueexcisedivision;
        public string IssueExciseDivision
        {
            get { return issueexcisedivision; }
            set { issueexcisedivision = value; }
        }

        private string issueexcisenotification;
        public string IssueExciseNotification
        {
            get { return issueexcisenotification; }
            set { issueexcisenotification = value; }
        }

        /// <summary>
        /// In this group the register number is declared before the range, the reverse of the
        /// supplier and manufacturer groups; only the declaration order differs.
        /// </summary>
        private string issueexciseregisternumber;
        public string IssueExciseRegisterNumber
        {
            get { return issueexciseregisternumber; }
            set { issueexciseregisternumber = value; }
        }

        private string issueexciserange;
        public string IssueExciseRange
        {
            get { return issueexciserange; }
            set { issueexciserange = value; }
        }

        #endregion
    }

    /// <summary>
    /// One register row with opening, movement and closing amounts for each duty component, plus
    /// party, excise and tariff labels. The opening set covers BED, AED, CESS and HEDCESS. The duty
    /// set adds SED and service tax. The closing set has service tax but no SED.
    /// </summary>
    public class RG23ExciseReportDTO : ReportPaginationDTO
    {
        #region Properties

        private int exciseregisterlastno;
        public int ExciseRegisterLastNo
        {
            get { return exciseregisterlastno; }
            set { exciseregisterlastno = value; }
        }

        private int exciseregisterpageno;
        public int ExciseRegisterPageNo
        {
            get { return exciseregisterpageno; }
            set { exciseregisterpageno = value; }
        }

        /// <summary>
        /// DocumentNumber, ReferenceNumber and DutyPaidBillNumber each have a matching date, and
        /// each date reads DateTime.MinValue until it is set.
        /// </summary>
        private string documentnumber;
        public string DocumentNumber
        {
            get { return documentnumber; }
            set { documentnumber = value; }
        }

        private DateTime documentdate;
        public DateTime DocumentDate
        {
            get { return documentdate; }
            set { documentdate = value; }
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
        private string dutypaidbillnumber;
        public string DutyPaidBillNumber
        {
            get { return dutypaidbillnumber; }
            set { dutypaidbillnumber = value; }
        }

        private DateTime dutypaidbilldate;
        public DateTime DutyPaidBillDate
        {
            get { return dutypaidbilldate; }
            set { dutypaidbilldate = value; }
        }

        /// <summary>
        /// The party is identified only by code and name here, with no party id.
        /// DutyPaidPartyBranchId further down is an int id with no code or name.
        /// </summary>
        private string partycode;
        public string PartyCode
        {
            get { return partycode; }
            set { partycode = value; }
        }

        private string partyname;
        public string PartyName
        {
            get { return partyname; }
            set { partyname = value; }
        }

        /// <summary>
        /// A single set of excise division, range and code number, unlike the three per-party sets
        /// in RG23DReportDTO.
        /// </summary>
        private string excisedivision;
        public string ExciseDivision
        {
            get { return excisedivision; }
            set { excisedivision = value; }
        }

        private string exciserange;
        public string ExciseRange
        {
            get { return exciserange; }
            set { exciserange = value; }
        }

        private string excisecodenumber;
        public string ExciseCodeNumber
        {
            get { return excisecodenumber; }
            set { excisecodenumber = value; }
        }

        /// <summary>
        /// RegisterTypeCode, RegisterTypeName and ExciseRegisterName are free text. No lookup from
        /// code to name happens here.
        /// </summary>
        private string registertypecode;
        public string RegisterTypeCode
        {
            get { return registertypecode; }
            set { registertypecode = value; }
        }
        private string registertypename;
        public string RegisterTypeName
        {
            get { return registertypename; }
            set { registertypename = value; }
        }

        private string exciseregistername;
        public string ExciseRegisterName
        {
            get { return exciseregistername; }
            set { exciseregistername = value; }
        }

        /// <summary>
        /// Carries only a name, with no id or code for the transaction type.
        /// </summary>
        private string biztransactiontypename;
        public string BIZTransactionTypeName
        {
            get { return biztransactiontypename; }
            set { biztransactiontypename = value; }
        }

        private string dutytariffcode;
        public string DutyTariffCode
        {
            get { return dutytariffcode; }
            set { dutytariffcode = value; }
        }

        private string dutytariffname;
        public string DutyTariffName
        {
            get { return dutytariffname; }
            set { dutytariffname = value; }
        }

        /// <summary>
        /// A bare int with no enum or allowed range, so any value is accepted; it reads 0 before
        /// assignment.
        /// </summary>
        private int stockposttype;
        public int StockPostType
        {
            get { return stockposttype; }
            set { stockposttype = value; }
        }

        /// <summary>
        /// Unlike DocumentPeggingDTO.OUId, this field has no -1 initializer and reads 0 when unset.
        /// </summary>
        private int ouid;
        public int OUId
        {
            get { return ouid; }
            set { ouid = value; }
        }

        /// <summary>
        /// A long, while every other id in this file is an int or short, so it can carry values
        /// above int.MaxValue (2147483647).
        /// </summary>
        private long row;
        public long Row
        {
            get { return row; }
            set { row = value; }
        }

        private int documentid;
        public int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }

        private int dutypaidpartybranchid;
        public int DutyPaidPartyBranchId
        {
            get { return dutypaidpartybranchid; }
            set { dutypaidpartybranchid = value; }
        }
        /// <summary>
        /// Opening amounts are stored, not derived. The class does not carry one row's closing
        /// balance into the next row's opening.
        /// </summary>
        private decimal openingbedamount;
        public decimal OpeningBEDAmount
        {
            get { return openingbedamount; }
            set { openingbedamount = value; }
        }

        private decimal openingaedamount;
        public decimal OpeningAEDAmount
        {
            get { return openingaedamount; }
            set { openingaedamount = value; }
        }

        private decimal openingcessamount;
        public decimal OpeningCESSAmount
        {
            get { return openingcessamount; }
            set { openingcessamount = value; }
        }

        private decimal openinghedcessamount;
        public decimal OpeningHEDCESSAmount
        {
            get { return openinghedcessamount; }
            set { openinghedcessamount = value; }
        }

        /// <summary>
        /// The six duty movement amounts are independent decimals with no sign check, so both
        /// receipts and issues rely on how the caller fills them.
        /// </summary>
        private decimal dutybedamount;
        public decimal DutyBEDAmount
        {
            get { return dutybedamount; }
            set { dutybedamount = value; }
        }

        private decimal dutyaedamount;
        public decimal DutyAEDAmount
        {
            get { return dutyaedamount; }
            set { dutyaedamount = value; }
        }

        private decimal dutysedamount;
        public decimal DutySEDAmount
        {
            get { return dutysedamount; }
            set { dutysedamount = value; }
        }

        private decimal dutycessamount;
        public decimal DutyCESSAmount
        {
            get { return dutycessamount; }
            set { dutycessamount = value; }
        }

        private decimal dutyhedamount;
        public decimal DutyHEDAmount
        {
            get { return dutyhedamount; }
            set { dutyhedamount = value; }
        }

        /// <summary>
        /// The public name DutySerTaxamount has a lowercase "amount", unlike ClosingSerTaxAmount.
        /// Code that reaches it by name must match this spelling exactly.
        /// </summary>
        private decimal dutysertaxamount;
        public decimal DutySerTaxamount
        {
            get { return dutysertaxamount; }
            set { dutysertaxamount = value; }
        }

        /// <summary>
        /// Closing amounts are set as given, not computed as opening plus duty. For example, with
        /// OpeningBEDAmount 100 and DutyBEDAmount 25, ClosingBEDAmount still reads 0 until it is
        /// assigned.
        /// </summary>
        private decimal closingbedamount;
        public decimal ClosingBEDAmount
        {
            get { return closingbedamount; }
            set { closingbedamount = value; }
        }

        private decimal closingaedamount;
        public decimal ClosingAEDAmount
        {
            get { return closingaedamount; }
            set { closingaedamount = value; }
        }

        /// <summary>
        /// Casing varies between groups: OpeningCESSAmount, DutyCESSAmount and ClosingCessAmount;
        /// OpeningHEDCESSAmount, DutyHEDAmount and ClosingHECESSAmount. C# names are
        /// case-sensitive, so by-name access must match each spelling.
        /// </summary>
        private decimal closingcessamount;
        public decimal ClosingCessAmount
        {
            get { return closingcessamount; }
            set { closingcessamount = value; }
        }

        private decimal closinghecessamount;
        public decimal ClosingHECESSAmount
        {
            get { return closinghecessamount; }
            set { closinghecessamount = value; }
        }

        private decimal closingsertaxamount;
        public decimal ClosingSerTaxAmount
        {
            get { return closingsertaxamount; }
            set { closingsertaxamount = value; }
        }

        #endregion
    }

    /// <summary>
    /// One per-item, per-SKU row setting purchase figures against sales figures. The rate, value
    /// and duty differences are plain stored decimals, so none is recomputed when PurchaseRate or
    /// MaxSaleRate changes.
    /// </summary>
    public class TaxDifferentialDutyReportDTO : ReportPaginationDTO
    {
        #region Properties
        private int itemid;
        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }

        /// <summary>
        /// SKUId is carried alongside ItemId, each with its own code and name. Nothing checks that
        /// the SKU belongs to the item.
        /// </summary>
        private int skuid;
        public int SKUId
        {
            get { return skuid; }
            set { skuid = value; }
        }
        private string skucode;
        public string SKUCode
        {
            get { return skucode; }
            set { skucode = value; }
        }
        private string skuname;
        public string SKUName
        {
            get { return skuname; }
            set { skuname = value; }
        }
        private string itemcode;
        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }

        private string itemname;
        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }

        private decimal purchaserate;
        public decimal PurchaseRate
        {
            get { return purchaserate; }
            set { purchaserate = value; }
        }

        /// <summary>
        /// Not checked against PurchaseRate times PurchaseQuantity. For example, with a rate of 5
        /// and a quantity of 4, PurchaseCost stays 0 until it is set rather than becoming 20.
        /// </summary>
        private decimal purchasecost;
        public decimal PurchaseCost
        {
            get { return purchasecost; }
            set { purchasecost = value; }
        }

        /// <summary>
        /// SameRateSalesquantity, NetPurchaseQuantity and PurchaseQuantity are separate values, and
        /// the class never subtracts one from another. The lowercase "quantity" in the first name
        /// is part of the name as declared.
        /// </summary>
        private decimal sameratesalesquantity;
        public decimal SameRateSalesquantity
        {
            get { return sameratesalesquantity; }
            set { sameratesalesquantity = value; }
        }

        private decimal netpurchasequantity;
        public decimal NetPurchaseQuantity
        {
            get { return netpurchasequantity; }
            set { netpurchasequantity = value; }
        }

        private decimal maxsalerate;
        public decimal MaxSaleRate
        {
            get { return maxsalerate; }
            set { maxsalerate = value; }
        }

        /// <summary>
        /// CalculatedRate and Differencerate are stored independently. With MaxSaleRate 50 and
        /// CalculatedRate 45, Differencerate still reads 0 unless it is assigned.
        /// </summary>
        private decimal calculatedrate;
        public decimal CalculatedRate
        {
            get { return calculatedrate; }
            set { calculatedrate = value; }
        }

        private decimal differencerate;
        public decimal Differencerate
        {
            get { return differencerate; }
            set { differencerate = value; }
        }

        /// <summary>
        /// DifferenceValue is not derived from Differencerate and any quantity; it holds only what
        /// is stored.
        /// </summary>
        private decimal differencevalue;
        public decimal DifferenceValue
        {
            get { return differencevalue; }
            set { differencevalue = value; }
        }

        /// <summary>
        /// The public name DifferentialDuty is backed by a field named differenceduty, so code that
        /// reflects over fields sees a different name from the property.
        /// </summary>
        private decimal differenceduty;
        public decimal DifferentialDuty
        {
            get { return differenceduty; }
            set { differenceduty = value; }
        }

        /// <summary>
        /// PurchaseQuantity, like every decimal here, accepts any value including negatives and
        /// reads 0 before assignment.
        /// </summary>
        private decimal purchasequantity;
        public decimal PurchaseQuantity
        {
            get { return purchasequantity; }
            set { purchasequantity = value; }
        }
        #endregion
    }
}
