/*
 * Holds one row of a duty report as a mutable object. Every property reads and writes a single
 * private field, and nothing in the class computes one value from another. Callers create an
 * instance through the empty constructor and fill it property by property, so any total, balance
 * or duty amount must already be worked out before it is set. The only setter with logic is
 * SoldDocumentDate, which rewrites year-1 dates; every other setter stores its value unchanged.
 * Because the class extends ReportPaginationDTO, one instance carries both the row data and
 * whatever members that base adds.
 */
using System;
using System.ComponentModel.DataAnnotations;

using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.DutyTariff
{
    /// <summary>
    /// One report row for a duty-paid purchase line and the sale that consumed it. It carries the
    /// purchase quantities and duties, the sold document and party, what remains, and the address
    /// and excise details of the maker, the issuer and the supplier. Paging settings come from
    /// ReportPaginationDTO.
    /// </summary>
    public class AsSuchAvailedAvailableDTO : ReportPaginationDTO
    {
        /// <summary>
        /// The empty body leaves every field at its default: 0 for numbers, null for strings and
        /// DateTime.MinValue for dates. The one exception is label, which its initializer sets to
        /// an empty string. A public parameterless constructor is what lets code create the object
        /// first and assign properties afterwards.
        /// </summary>
        public AsSuchAvailedAvailableDTO()
        { }
        #region variables
        /// <summary>
        /// Each field backs exactly one property, and the fields run in the same order as the
        /// properties below. A field name is its property name in lower case, except for the CESS
        /// and HECESS fields, which keep their upper-case prefix.
        /// </summary>
        private int documentid;
        private string documentnumber;
        /// <summary>
        /// Like every DateTime field here, this one starts at DateTime.MinValue until its property
        /// is assigned.
        /// </summary>
        private DateTime documentdate;
        private string referencenumber;
        private DateTime referencedate;
        private int partyid;
        private string accountcode;
        private string accountname;
        private int dutypaidpartybranchid;
        private string partybranchcode;
        private string partybranchname;
        private string dutypaidbillnumber;
        private DateTime dutypaidbilldate;
        /// <summary>
        /// A short field defaults to 0, so a row that never had SlNo set reads as serial number 0
        /// rather than as missing.
        /// </summary>
        private short slno;
        private int itemid;
        private string itemcode;
        private string itemname;
        private int dutytariffid;
        private string dutytariffcode;
        /// <summary>
        /// The decimal fields start at 0m. They keep whatever scale they are given, so 12.500 stays
        /// 12.500 and is not rounded or trimmed.
        /// </summary>
        private decimal quantity;
        private decimal detaildutyamount;
        private decimal assesablevalue;
        private decimal dutypercentage;
        private decimal dutyamount;
        private decimal addldutypercentage;
        private decimal addldutyamount;
        private decimal servicetaxpercentage;
        private decimal servicetaxamount;
        /// <summary>
        /// These names differ from the properties CESSPercentage and CESSAmount only by the case of
        /// one letter. C# treats them as separate identifiers, so a rename that changes that letter
        /// would make the field and the property collide.
        /// </summary>
        private decimal CESSpercentage;
        private decimal CESSamount;
        private decimal HECESSpercentage;
        private decimal HECESSdutyamount;
        private decimal solddutyamount;
        private int solddocumentid;
        private string solddocumentnumber;
        /// <summary>
        /// The constructor never runs the SoldDocumentDate setter, so this field holds
        /// DateTime.MinValue (year 1) on a new object. The 1900-01-01 replacement happens only
        /// after something assigns SoldDocumentDate.
        /// </summary>
        private DateTime solddocumentdate;
        private int soldpartyid;
        private string soldaccountcode;
        private string soldaccountname;
        private decimal soldquantity;
        /// <summary>
        /// This field is written only through BalanceQuantity; no other member reads quantity or
        /// soldquantity to change it.
        /// </summary>
        private decimal balancequantity;
        private string manufaddress1;
        private string manufaddress2;
        private string manufaddress3;
        private string manufaddress4;
        private string manufaddress5;
        private string manufexcisecodenumber;
        private string manufexcisedivision;
        private string manufexcisenotification;
        private string manufexciserange;
        private string manufexciseregisternumber;
        private string manuffax;
        private string manufgeocode;
        private string manufmail;
        private string manufmobile;
        private string manufphone;
        private string issueaddress1;
        private string issueaddress2;
        private string issueaddress3;
        private string issueaddress4;
        private string issueaddress5;
        private string issueexcisecodenumber;
        private string issueexcisedivision;
        private string issueexcisenotification;
        private string issueexciserange;
        private string issueexciseregisternumber;
        private string issuefax;
        private string issuegeocode;
        private string issuemail;
        private string issuemobile;
        private string issuephone;
        private string supplieraddress1;
        private string supplieraddress2;
        private string supplieraddress3;
        private string supplieraddress4;
        private string supplieraddress5;
        private string supplierexcisecodenumber;
        private string supplierexcisedivision;
        private string supplierexcisenotification;
        private string supplierexciserange;
        private string supplierexciseregisternumber;
        private string supplierfax;
        private string suppliergeocode;
        private string suppliermail;
        private string suppliermobile;
        private string supplierphone;
        private int exciseregisterpageno;
        private int exciseregisterlastno;
        /// <summary>
        /// This is the only field with an initializer, so Label reads as an empty string rather
        /// than null on a fresh row. Assigning null through the setter still stores null.
        /// </summary>
        private string label = "";
        #endregion
        #region Properties
        /// <summary>
        /// Identifier properties such as this one accept any int, including 0 and negative values;
        /// nothing here checks that the id points to a real document.
        /// </summary>
        public int DocumentId { get { return documentid; } set { documentid = value; } }
        public string DocumentNumber { get { return documentnumber; } set { documentnumber = value; } }
        /// <summary>
        /// Unlike SoldDocumentDate, this and the other DateTime properties store DateTime.MinValue
        /// as given when unset.
        /// </summary>
        public DateTime DocumentDate { get { return documentdate; } set { documentdate = value; } }
        public string ReferenceNumber { get { return referencenumber; } set { referencenumber = value; } }
        /// <summary>
        /// ReferenceDate and DutyPaidBillDate store year-1 values as they are given. Code that
        /// writes them to a datetime column has to handle DateTime.MinValue itself.
        /// </summary>
        public DateTime ReferenceDate { get { return referencedate; } set { referencedate = value; } }
        public int PartyId { get { return partyid; } set { partyid = value; } }
        public string AccountCode { get { return accountcode; } set { accountcode = value; } }
        public string AccountName { get { return accountname; } set { accountname = value; } }
        /// <summary>
        /// DutyPaidPartyBranchId, PartyBranchCode and PartyBranchName are set separately. Nothing
        /// keeps the code and name in step with the id.
        /// </summary>
        public int DutyPaidPartyBranchId { get { return dutypaidpartybranchid; } set { dutypaidpartybranchid = value; } }
        public string PartyBranchCode { get { return partybranchcode; } set { partybranchcode = value; } }
        public string PartyBranchName { get { return partybranchname; } set { partybranchname = value; } }
        public string DutyPaidBillNumber { get { return dutypaidbillnumber; } set { dutypaidbillnumber = value; } }
        public DateTime DutyPaidBillDate { get { return dutypaidbilldate; } set { dutypaidbilldate = value; } }
        /// <summary>
        /// This is a short here but an int in AsSuchAvailedDocumentDTO. Values copied between the
        /// two must fit the short range of -32768 to 32767.
        /// </summary>
        public short SlNo { get { return slno; } set { slno = value; } }
        public int ItemId { get { return itemid; } set { itemid = value; } }
        public string ItemCode { get { return itemcode; } set { itemcode = value; } }
        public string ItemName { get { return itemname; } set { itemname = value; } }
        public int DutyTariffId { get { return dutytariffid; } set { dutytariffid = value; } }
        public string DutyTariffCode { get { return dutytariffcode; } set { dutytariffcode = value; } }
        /// <summary>
        /// Quantity is the purchase-side amount, while SoldQuantity and BalanceQuantity describe
        /// the sale. None of the three setters reads the others.
        /// </summary>
        public decimal Quantity { get { return quantity; } set { quantity = value; } }
        /// <summary>
        /// DetailDutyAmount and SoldDutyAmount are stored exactly as set. Nothing here derives them
        /// from DutyAmount or the other duty parts.
        /// </summary>
        public decimal DetailDutyAmount { get { return detaildutyamount; } set { detaildutyamount = value; } }
        public decimal AssesableValue { get { return assesablevalue; } set { assesablevalue = value; } }
        /// <summary>
        /// A percentage and its amount are separate values with no link between them. For example,
        /// an assessable value of 1000 and a DutyPercentage of 10 do not make DutyAmount 100 unless
        /// the caller sets it to 100.
        /// </summary>
        public decimal DutyPercentage { get { return dutypercentage; } set { dutypercentage = value; } }
        public decimal DutyAmount { get { return dutyamount; } set { dutyamount = value; } }
        public decimal AddlDutyPercentage { get { return addldutypercentage; } set { addldutypercentage = value; } }
        public decimal AddlDutyAmount { get { return addldutyamount; } set { addldutyamount = value; } }
        public decimal ServiceTaxPercentage { get { return servicetaxpercentage; } set { servicetaxpercentage = value; } }
        public decimal ServiceTaxAmount { get { return servicetaxamount; } set { servicetaxamount = value; } }
        /// <summary>
        /// The getter and setter go to the field CESSpercentage, whose name differs from this
        /// property only in case. The HECESS pair below follows the same pattern.
        /// </summary>
        public decimal CESSPercentage { get { return CESSpercentage; } set { CESSpercentage = value; } }
        public decimal CESSAmount { get { return CESSamount; } set { CESSamount = value; } }
        public decimal HECESSPercentage { get { return HECESSpercentage; } set { HECESSpercentage = value; } }
        /// <summary>
        /// The amount properties break the pattern: this one is HECESSDutyAmount, while its
        /// neighbours are named CESSAmount and ServiceTaxAmount. Code that maps by name has to use
        /// this exact spelling.
        /// </summary>
        public decimal HECESSDutyAmount { get { return HECESSdutyamount; } set { HECESSdutyamount = value; } }
        public decimal SoldDutyAmount { get { return solddutyamount; } set { solddutyamount = value; } }
        /// <summary>
        /// The Sold group (id, number, date, party, account code and name, quantity) describes the
        /// sale document matched to this purchase line. Its members are filled independently of the
        /// purchase-side fields above.
        /// </summary>
        public int SoldDocumentId { get { return solddocumentid; } set { solddocumentid = value; } }
        public string SoldDocumentNumber { get { return solddocumentnumber; } set { solddocumentnumber = value; } }
        /// <summary>
        /// Any date whose year is 1 is stored as 1900-01-01 midnight, so DateTime.MinValue (the
        /// default for an unset date) never reaches this field. Other dates pass through unchanged.
        /// This keeps the value inside the range a SQL Server datetime column accepts, whose lowest
        /// year is 1753. The check compares the year as the string "1", so only year 1 is replaced,
        /// never years like 10 or 100. Convert.ToDateTime parses the fixed ISO-style text the same
        /// way under any culture.
        /// </summary>
        public DateTime SoldDocumentDate { get { return solddocumentdate; } set { if (value.Year.ToString() == "1") solddocumentdate = Convert.ToDateTime("1900-01-01 00:00:00.000"); else solddocumentdate = value; } }
        /// <summary>
        /// SoldPartyId is a separate value from PartyId, so the purchase party and the sale party
        /// can differ on the same row.
        /// </summary>
        public int SoldPartyId { get { return soldpartyid; } set { soldpartyid = value; } }
        public string SoldAccountCode { get { return soldaccountcode; } set { soldaccountcode = value; } }
        public string SoldAccountName { get { return soldaccountname; } set { soldaccountname = value; } }
        /// <summary>
        /// Nothing here compares SoldQuantity with Quantity, so a value larger than the purchase
        /// quantity is stored as it is.
        /// </summary>
        public decimal SoldQuantity { get { return soldquantity; } set { soldquantity = value; } }
        /// <summary>
        /// BalanceQuantity is set independently and is never computed here from Quantity and
        /// SoldQuantity. If Quantity is 100 and SoldQuantity is 40, only the caller can make it 60.
        /// </summary>
        public decimal BalanceQuantity { get { return balancequantity; } set { balancequantity = value; } }
        /// <summary>
        /// The Manuf, Issue and Supplier groups share the same fifteen fields in the same order. A
        /// field added to one group should be added to the others so the report stays parallel.
        /// </summary>
        public string ManufAddress1 { get { return manufaddress1; } set { manufaddress1 = value; } }
        /// <summary>
        /// The five address lines are separate strings with no joining or trimming. Any line left
        /// unset stays null.
        /// </summary>
        public string ManufAddress2 { get { return manufaddress2; } set { manufaddress2 = value; } }
        public string ManufAddress3 { get { return manufaddress3; } set { manufaddress3 = value; } }
        public string ManufAddress4 { get { return manufaddress4; } set { manufaddress4 = value; } }
        public string ManufAddress5 { get { return manufaddress5; } set { manufaddress5 = value; } }
        /// <summary>
        /// The excise fields of each group are free-form strings with no format check. An empty
        /// string and null are both accepted and stay distinct.
        /// </summary>
        public string ManufExciseCodeNumber { get { return manufexcisecodenumber; } set { manufexcisecodenumber = value; } }
        public string ManufExciseDivision { get { return manufexcisedivision; } set { manufexcisedivision = value; } }
        public string ManufExciseNotification { get { return manufexcisenotification; } set { manufexcisenotification = value; } }
        public string ManufExciseRange { get { return manufexciserange; } set { manufexciserange = value; } }
        public string ManufExciseRegisterNumber { get { return manufexciseregisternumber; } set { manufexciseregisternumber = value; } }
        public string ManufFax { get { return manuffax; } set { manuffax = value; } }
        public string ManufGeoCode { get { return manufgeocode; } set { manufgeocode = value; } }
        public string ManufMail { get { return manufmail; } set { manufmail = value; } }
        public string ManufMobile { get { return manufmobile; } set { manufmobile = value; } }
        public string ManufPhone { get { return manufphone; } set { manufphone = value; } }
        /// <summary>
        /// The Issue group starts here and repeats the Manuf layout field for field: five address
        /// lines, then five excise fields, then fax, geo code, mail, mobile and phone.
        /// </summary>
        public string IssueAddress1 { get { return issueaddress1; } set { issueaddress1 = value; } }
        public string IssueAddress2 { get { return issueaddress2; } set { issueaddress2 = value; } }
        public string IssueAddress3 { get { return issueaddress3; } set { issueaddress3 = value; } }
        public string IssueAddress4 { get { return issueaddress4; } set { issueaddress4 = value; } }
        public string IssueAddress5 { get { return issueaddress5; } set { issueaddress5 = value; } }
        public string IssueExciseCodeNumber { get { return issueexcisecodenumber; } set { issueexcisecodenumber = value; } }
        public string IssueExciseDivision { get { return issueexcisedivision; } set { issueexcisedivision = value; } }
        public string IssueExciseNotification { get { return issueexcisenotification; } set { issueexcisenotification = value; } }
        public string IssueExciseRange { get { return issueexciserange; } set { issueexciserange = value; } }
        public string IssueExciseRegisterNumber { get { return issueexciseregisternumber; } set { issueexciseregisternumber = value; } }
        public string IssueFax { get { return issuefax; } set { issuefax = value; } }
        public string IssueGeoCode { get { return issuegeocode; } set { issuegeocode = value; } }
        public string IssueMail { get { return issuemail; } set { issuemail = value; } }
        public string IssueMobile { get { return issuemobile; } set { issuemobile = value; } }
        public string IssuePhone { get { return issuephone; } set { issuephone = value; } }
        /// <summary>
        /// The Supplier group starts here with the same fifteen-field layout as Manuf and Issue. It
        /// closes the three parallel blocks before the excise register numbers.
        /// </summary>
        public string SupplierAddress1 { get { return supplieraddress1; } set { supplieraddress1 = value; } }
        public string SupplierAddress2 { get { return supplieraddress2; } set { supplieraddress2 = value; } }
        public string SupplierAddress3 { get { return supplieraddress3; } set { supplieraddress3 = value; } }
        public string SupplierAddress4 { get { return supplieraddress4; } set { supplieraddress4 = value; } }
        public string SupplierAddress5 { get { return supplieraddress5; } set { supplieraddress5 = value; } }
        public string SupplierExciseCodeNumber { get { return supplierexcisecodenumber; } set { supplierexcisecodenumber = value; } }
        public string SupplierExciseDivision { get { return supplierexcisedivision; } set { supplierexcisedivision = value; } }
        public string SupplierExciseNotification { get { return supplierexcisenotification; } set { supplierexcisenotification = value; } }
        public string SupplierExciseRange { get { return supplierexciserange; } set { supplierexciserange = value; } }
        public string SupplierExciseRegisterNumber { get { return supplierexciseregisternumber; } set { supplierexciseregisternumber = value; } }
        public string SupplierFax { get { return supplierfax; } set { supplierfax = value; } }
        public string SupplierGeoCode { get { return suppliergeocode; } set { suppliergeocode = value; } }
        public string SupplierMail { get { return suppliermail; } set { suppliermail = value; } }
        public string SupplierMobile { get { return suppliermobile; } set { suppliermobile = value; } }
        public string SupplierPhone { get { return supplierphone; } set { supplierphone = value; } }
        /// <summary>
        /// These two are plain ints with no range check, so 0 is what an unset page or number looks
        /// like.
        /// </summary>
        public int ExciseRegisterPageNo { get { return exciseregisterpageno; } set { exciseregisterpageno = value; } }
        /// <summary>
        /// ExciseRegisterLastNo is stored independently of ExciseRegisterPageNo, and no ordering
        /// between the two is enforced.
        /// </summary>
        public int ExciseRegisterLastNo { get { return exciseregisterlastno; } set { exciseregisterlastno = value; } }
        /// <summary>
        /// On the grand-total row, the comma-separated names of the fields that carry totals.
        /// </summary>
        public string Label { get { return label; } set { label = value; } }
        #endregion
    }
}
