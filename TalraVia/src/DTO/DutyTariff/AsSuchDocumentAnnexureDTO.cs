/*
 * Holds one record as plain settable properties. It carries a sales document line with its
 * account, item, duty tariff, quantity, assessable value and four duty percentage and amount
 * pairs. A second, unprefixed document line carries the same quantity and duty pairs plus
 * reference, party branch and duty-paid bill details. Excise register numbers, address, tax and
 * excise strings complete the record. No property computes, validates or links one value to
 * another, so each reads back what the caller last assigned, or the type default if never set.
 */
using System;

namespace TalraVia.DTO.DutyTariff
{
    public class AsSuchDocumentAnnexureDTO
    {
        /// <summary>
        /// Sales-side line fields. Percentages and amounts are stored side by side with no link:
        /// setting SalesAssesableValue to 1000 and SalesDutyPercentage to 12 leaves SalesDutyAmount
        /// at 0 until the caller assigns 120 itself. The same holds for the additional, CESS and
        /// HECESS pairs.
        /// </summary>
        private int salesdocumentid;
        private DateTime salesdocumentdate;
        private string salesdocumentnumber;
        private int salesaccountid;
        private string salesaccountcode;
        private string salesaccountname;
        /// <summary>
        /// Line serial numbers here and in slno are short, with a range of -32768 to 32767. An int
        /// cast into them wraps in an unchecked context, so 40000 would read back as -25536.
        /// </summary>
        private short salesslno;
        private int salesitemid;
        private string salesitemcode;
        private string salesitemname;
        private int salesdutytariffid;
        private string salesdutytariffcode;
        /// <summary>
        /// Quantities, values and duties are double, so decimal fractions such as 0.1 are held
        /// approximately and totals can drift by tiny amounts. The stock comparison type keeps its
        /// quantities as decimal, so moving values between the two needs an explicit cast.
        /// </summary>
        private double salesquantity;
        private double salesassesablevalue;
        private double salesdutypercentage;
        private double salesdutyamount;
        private double salesaddldutypercentage;
        private double salesaddldutyamount;
        private double salesCESSpercentage;
        private double salesCESSamount;
        private double salesHECESSpercentage;
        private double salesHECESSdutyamount;
        /// <summary>
        /// Second document line, unprefixed. Its quantity, value and duty fields mirror the sales
        /// group one for one, and nothing in this type ties the two groups together beyond sharing
        /// one object.
        /// </summary>
        private int documentid;
        /// <summary>
        /// DateTime fields cannot be null, so a date the caller never sets reads back as
        /// DateTime.MinValue rather than as missing. Code that prints or stores these dates meets
        /// that value for the unset case.
        /// </summary>
        private DateTime documentdate;
        private string documentnumber;
        private int accountid;
        private string accountcode;
        private string accountname;
        private short slno;
        private string referencenumber;
        private DateTime referencedate;
        private int partybranchId;
        private string partybranchcode;
        private string partybranchname;
        private string dutypaidbillnumber;
        private DateTime dutypaidbilldate;
        private double quantity;
        private double assesablevalue;
        private double dutypercentage;
        private double dutyamount;
        private double addldutypercentage;
        private double addldutyamount;
        private double CESSpercentage;
        private double CESSamount;
        private double HECESSpercentage;
        private double HECESSdutyamount;
        /// <summary>
        /// Held as long, so a record count above int.MaxValue still fits. It is a separate value
        /// per object and is not derived from anything in this type.
        /// </summary>
        private long numberofrecords;
        /// <summary>
        /// Register ids, last numbers and page numbers for sales and purchase heads and details.
        /// They are plain ints that default to 0 when unset, and nothing here advances a last
        /// number or page.
        /// </summary>
        private int salesheadexciseregisterid;
        private int salesheadexciseregisterlastno;
        private int salesdetailexciseregisterid;
        private int salesdetailexciseregisterlastno;
        private int salesdetailexciseregisterpageno;
        private int purchaseheadexciseregisterid;
        private int purchaseheadexciseregisterlastno;
        private int purchasedetailexciseregisterid;
        private int purchasedetailexciseregisterlastno;
        private int purchasedetailexciseregisterpageno;
        /// <summary>
        /// Address, tax and excise strings start out null, unlike label, so readers of these
        /// properties meet null when they were never assigned.
        /// </summary>
        private string addressline1;
        private string addressline2;
        private string addressline3;
        private string addressline4;
        private string addressline5;
        private string zipcode;
        private string vattinnumber;
        private string vatcstnumber;
        private string excisedivision;
        private string exciserange;
        private string excisecodenumber;
        private string excisenotification;
        private string excisecircle;
        private string excisecollectrate;
        private string exciseregisternumber;

        public int SalesDocumentId { get { return salesdocumentid; } set { salesdocumentid = value; } }
        public DateTime SalesDocumentDate { get { return salesdocumentdate; } set { salesdocumentdate = value; } }
        public string SalesDocumentNumber { get { return salesdocumentnumber; } set { salesdocumentnumber = value; } }
        public int SalesAccountId { get { return salesaccountid; } set { salesaccountid = value; } }
        public string SalesAccountCode { get { return salesaccountcode; } set { salesaccountcode = value; } }
        public string SalesAccountName { get { return salesaccountname; } set { salesaccountname = value; } }
        public short SalesSlNo { get { return salesslno; } set { salesslno = value; } }
        public int SalesItemId { get { return salesitemid; } set { salesitemid = value; } }
        public string SalesItemCode { get { return salesitemcode; } set { salesitemcode = value; } }
        public string SalesItemName { get { return salesitemname; } set { salesitemname = value; } }
        public int SalesDutyTariffId { get { return salesdutytariffid; } set { salesdutytariffid = value; } }
        public string SalesDutyTariffCode { get { return salesdutytariffcode; } set { salesdutytariffcode = value; } }
        public double SalesQuantity { get { return salesquantity; } set { salesquantity = value; } }
        public double SalesAssesableValue { get { return salesassesablevalue; } set { salesassesablevalue = value; } }
        public double SalesDutyPercentage { get { return salesdutypercentage; } set { salesdutypercentage = value; } }
        public double SalesDutyAmount { get { return salesdutyamount; } set { salesdutyamount = value; } }
        public double SalesAddlDutyPercentage { get { return salesaddldutypercentage; } set { salesaddldutypercentage = value; } }
        public double SalesAddlDutyAmount { get { return salesaddldutyamount; } set { salesaddldutyamount = value; } }
        public double SalesCESSPercentage { get { return salesCESSpercentage; } set { salesCESSpercentage = value; } }
        public double SalesCESSAmount { get { return salesCESSamount; } set { salesCESSamount = value; } }
        public double SalesHECESSPercentage { get { return salesHECESSpercentage; } set { salesHECESSpercentage = value; } }
        public double SalesHECESSDutyAmount { get { return salesHECESSdutyamount; } set { salesHECESSdutyamount = value; } }
        public int DocumentId { get { return documentid; } set { documentid = value; } }
        public DateTime DocumentDate { get { return documentdate; } set { documentdate = value; } }
        public string DocumentNumber { get { return documentnumber; } set { documentnumber = value; } }
        public int AccountId { get { return accountid; } set { accountid = value; } }
        public string AccountCode { get { return accountcode; } set { accountcode = value; } }
        public string AccountName { get { return accountname; } set { accountname = value; } }
        public short SlNo { get { return slno; } set { slno = value; } }
        public string ReferenceNumber { get { return referencenumber; } set { referencenumber = value; } }
        public DateTime ReferenceDate { get { return referencedate; } set { referencedate = value; } }
        public int PartyBranchId { get { return partybranchId; } set { partybranchId = value; } }
        public string PartyBranchCode { get { return partybranchcode; } set { partybranchcode = value; } }
        public string PartyBranchName { get { return partybranchname; } set { partybranchname = value; } }
        public string DutyPaidBillNumber { get { return dutypaidbillnumber; } set { dutypaidbillnumber = value; } }
        public DateTime DutyPaidBillDate { get { return dutypaidbilldate; } set { dutypaidbilldate = value; } }
        public double Quantity { get { return quantity; } set { quantity = value; } }
        public double AssesableValue { get { return assesablevalue; } set { assesablevalue = value; } }
        public double DutyPercentage { get { return dutypercentage; } set { dutypercentage = value; } }
        public double DutyAmount { get { return dutyamount; } set { dutyamount = value; } }
        public double AddlDutyPercentage { get { return addldutypercentage; } set { addldutypercentage = value; } }
        public double AddlDutyAmount { get { return addldutyamount; } set { addldutyamount = value; } }
        /// <summary>
        /// The private fields CESSpercentage and CESSamount differ from these properties only in
        /// letter case. Because C# names are case-sensitive, these accessors reach the fields, and
        /// renaming either side to match the other would make the names collide.
        /// </summary>
        public double CESSPercentage { get { return CESSpercentage; } set { CESSpercentage = value; } }
        public double CESSAmount { get { return CESSamount; } set { CESSamount = value; } }
        public double HECESSPercentage { get { return HECESSpercentage; } set { HECESSpercentage = value; } }
        /// <summary>
        /// This name ends in Dutyamount with a lowercase a, while its sales counterpart is
        /// SalesHECESSDutyAmount. Anything that looks properties up by a name string must use this
        /// exact spelling.
        /// </summary>
        public double HECESSDutyamount { get { return HECESSdutyamount; } set { HECESSdutyamount = value; } }
        public long NumberOfRecords { get { return numberofrecords; } set { numberofrecords = value; } }
        /// <summary>
        /// label is the only field with an initializer, so Label reads back an empty string rather
        /// than null on a fresh object.
        /// </summary>
        private string label = "";
        /// <summary>
        /// Label is the only virtual property, so a derived class can override how it is read or
        /// stored while every other property stays fixed.
        /// </summary>
        public virtual string Label { get { return label; } set { label = value; } }
        public int SalesHeadExciseRegisterId { get { return salesheadexciseregisterid; } set { salesheadexciseregisterid = value; } }
        public int SalesHeadExciseRegisterLastNo { get { return salesheadexciseregisterlastno; } set { salesheadexciseregisterlastno = value; } }
        /// <summary>
        /// The page number property is declared before the id here, unlike the field order. Pairing
        /// is by name only, so the order of either list has no effect.
        /// </summary>
        public int SalesDetailExciseRegisterPageNo { get { return salesdetailexciseregisterpageno; } set { salesdetailexciseregisterpageno = value; } }
        public int SalesDetailExciseRegisterId { get { return salesdetailexciseregisterid; } set { salesdetailexciseregisterid = value; } }
        public int SalesDetailExciseRegisterLastNo { get { return salesdetailexciseregisterlastno; } set { salesdetailexciseregisterlastno = value; } }
        public int PurchaseHeadExciseRegisterId { get { return purchaseheadexciseregisterid; } set { purchaseheadexciseregisterid = value; } }
        public int PurchaseHeadExciseRegisterLastNo { get { return purchaseheadexciseregisterlastno; } set { purchaseheadexciseregisterlastno = value; } }
        public int PurchaseDetailExciseRegisterId { get { return purchasedetailexciseregisterid; } set { purchasedetailexciseregisterid = value; } }
        public int PurchaseDetailExciseRegisterLastNo { get { return purchasedetailexciseregisterlastno; } set { purchasedetailexciseregisterlastno = value; } }
        public int PurchaseDetailExciseRegisterPageNo { get { return purchasedetailexciseregisterpageno; } set { purchasedetailexciseregisterpageno = value; } }
        public string AddressLine1 { get { return addressline1; } set { addressline1 = value; } }
        public string AddressLine2 { get { return addressline2; } set { addressline2 = value; } }
        public string AddressLine3 { get { return addressline3; } set { addressline3 = value; } }
        public string AddressLine4 { get { return addressline4; } set { addressline4 = value; } }
        public string AddressLine5 { get { return addressline5; } set { addressline5 = value; } }
        public string ZipCode { get { return zipcode; } set { zipcode = value; } }
        public string VATTINNumber { get { return vattinnumber; } set { vattinnumber = value; } }
        public string VATCSTNumber { get { return vatcstnumber; } set { vatcstnumber = value; } }
        public string ExciseDivision { get { return excisedivision; } set { excisedivision = value; } }
        public string ExciseRange { get { return exciserange; } set { exciserange = value; } }
        public string ExciseCodeNumber { get { return excisecodenumber; } set { excisecodenumber = value; } }
        public string ExciseNotification { get { return excisenotification; } set { excisenotification = value; } }
        public string ExciseCircle { get { return excisecircle; } set { excisecircle = value; } }
        public string ExciseCollectrate { get { return excisecollectrate; } set { excisecollectrate = value; } }
        public string ExciseRegisterNumber { get { return exciseregisternumber; } set { exciseregisternumber = value; } }
    }
}
