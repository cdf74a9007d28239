/*
 * Carries one row of a price revision listing: document and party identity, item and department,
 * the previous revision date, existing and final rates, cost, quantity and foreign-currency rate.
 * It then holds full bill-to, ship-to and party-branch address blocks, ou tax details and header
 * remarks. It extends ReportPaginationDTO, so each row also carries whatever that base declares.
 * Every property is an expression-bodied pass-through to one private field, so nothing is
 * validated, trimmed or derived, and strings stay null until set.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.ItemParty
{
    public class PriceRevisionListDTO : ReportPaginationDTO
    {
        /// <summary>
        /// Status is a plain int; no range or named values are enforced here.
        /// </summary>
        private int status;
        private int documentid;
        private string documentnumber;
        private DateTime documentdate;
        private string partycode;
        private string partyname;
        private string itemcode;
        private string itemname;
        private string departmentcode;
        private string departmentname;
        /// <summary>
        /// Like DocumentDate, this defaults to DateTime.MinValue when not set, so a row whose date
        /// was never assigned reads that value, not null.
        /// </summary>
        private DateTime prevrevisionon;
        /// <summary>
        /// ExistingRate and FinalRate are stored side by side with nothing relating them. The class
        /// holds no difference or percentage, so for a change from 100 to 110 the reader must work
        /// out 10, or 10%, itself.
        /// </summary>
        private decimal existingrate;
        private decimal finalrate;
        private decimal cost;
        private string currencycode;
        private string uomcode;
        private string remarks;
        /// <summary>
        /// TransactionQuantity is a decimal, so fractional quantities such as 2.5 keep their exact
        /// value.
        /// </summary>
        private decimal transactionquantity;
        private decimal ratefc;
        /// <summary>
        /// The bill-to block stores its id, address lines, contact numbers and tax and excise
        /// references as separate strings. City, region and country come as code and name pairs,
        /// and only the city also carries an id.
        /// </summary>
        private int billtoaddressid;
        private string billtoaddressline1;
        private string billtoaddressline2;
        private string billtoaddressline3;
        private string billtoaddressline4;
        private string billtoaddressline5;
        private string billtoaddresszipcode;
        private string billtoaddressphoneno;
        private string billtoaddressmobileno;
        private string billtoaddressmail;
        private string billtoaddressvattinno;
        private string billtoaddressvatcstno;
        private string billtoaddresspan;
        private string billtoaddresstan;
        /// <summary>
        /// The bill-to service tax and excise code fields end in No, while their ship-to
        /// counterparts end in Number, so mapping by name must use each spelling as written.
        /// </summary>
        private string billtoaddressservicetaxno;
        private string billtoaddressexcisedivision;
        private string billtoaddressexciserange;
        private string billtoaddressexcisecodeno;
        private string billtoaddressexcisenotification;
        private string billtoaddressexcisecircle;
        private string billtoaddressexcisecollectrate;
        private string billtoaddressexciseregisterno;
        private int billtocityid;
        private string billtocitycode;
        private string billtocityname;
        private string billtocountrycode;
        private string billtocountryname;
        private string billtoregioncode;
        private string billtoregionname;
        /// <summary>
        /// The ship-to block mirrors bill-to field for field and adds a fax number,
        /// ShipToAddressFax, that bill-to lacks.
        /// </summary>
        private int shiptoaddressid;
        private string shiptoaddressline1;
        private string shiptoaddressline2;
        private string shiptoaddressline3;
        private string shiptoaddressline4;
        private string shiptoaddressline5;
        private string shiptoaddresszipcode;
        private string shiptoaddressphoneno;
        private string shiptoaddressmobileno;
        private string shiptoaddressmail;
        private string shiptoaddressvattinno;
        private string shiptoaddressvatcstno;
        private string shiptoaddresspan;
        private string shiptoaddresstan;
        private string shiptoaddressservicetaxnumber;
        private string shiptoaddressexcisedivision;
        private string shiptoaddressexciserange;
        private string shiptoaddressexcisecodenumber;
        private string shiptoaddressexcisenotification;
        private string shiptoaddressexcisecircle;
        private string shiptoaddressexcisecollectrate;
        private string shiptoaddressexciseregisterno;
        private int shiptocityid;
        private string shiptocitycode;
        private string shiptocityname;
        private string shiptocountrycode;
        private string shiptocountryname;
        private string shiptoregioncode;
        private string shiptoregionname;
        /// <summary>
        /// The party-branch address holds only lines, zip code, phone, mobile and fax. Unlike the
        /// bill-to and ship-to blocks, it has no mail, tax, city, region or country fields.
        /// </summary>
        private string partybranchaddressfax;
        private string partybranchaddressline1;
        private string partybranchaddressline2;
        private string partybranchaddressline3;
        private string partybranchaddressline4;
        private string partybranchaddressline5;
        private string partybranchaddresszipcode;
        private string partybranchaddressphoneno;
        private string partybranchaddressmobileno;
        private string shiptoaddressfax;
        /// <summary>
        /// A byte, so ShipmentTypeName holds an integer from 0 to 255; an int must be cast to fit,
        /// and an unchecked cast of 300 wraps to 44.
        /// </summary>
        private byte shipmenttypename;
        private string paymenttermremarks;
        /// <summary>
        /// The ou fields hold a code, a name, two VAT numbers and two excise references, with no
        /// address of their own.
        /// </summary>
        private string oucode;
        private string ouname;
        private string ouvattinno;
        private string ouvatcstno;
        private string ouexciserange;
        private string ouexciseregisterno;
        /// <summary>
        /// HeaderRemarks is separate from Remarks; the class keeps both and never copies one into
        /// the other.
        /// </summary>
        private string headerremarks;
        /// <summary>
        /// ItemPartyCode and ItemPartyName sit alongside ItemCode, ItemName, PartyCode and
        /// PartyName, with nothing linking their values.
        /// </summary>
        private string itempartycode;
        private string itempartyname;

        /// <summary>
        /// Property order here differs from field order. Each property still maps to the field with
        /// its lower-cased name, so reordering either list does not change how values are stored.
        /// </summary>
        public string ItemPartyName { get => itempartyname; set => itempartyname = value; }
        public string ItemPartyCode { get => itempartycode; set => itempartycode = value; }
        public string HeaderRemarks { get => headerremarks; set => headerremarks = value; }
        /// <summary>
        /// OUVATTINNo and OUVATCSTNo use an upper-case OU while OuCode and OuName do not, so
        /// name-matching code must use each casing as written.
        /// </summary>
        public string OUVATTINNo { get => ouvattinno; set => ouvattinno = value; }
        public string OUVATCSTNo { get => ouvatcstno; set => ouvatcstno = value; }
        public string OUExciseRange { get => ouexciserange; set => ouexciserange = value; }
        public string OUExciseRegisterNo { get => ouexciseregisterno; set => ouexciseregisterno = value; }
        public string OuCode { get => oucode; set => oucode = value; }
        public string OuName { get => ouname; set => ouname = value; }
        public string PaymentTermRemarks { get => paymenttermremarks; set => paymenttermremarks = value; }
        public byte ShipmentTypeName { get => shipmenttypename; set => shipmenttypename = value; }
        public int Status { get => status; set => status = value; }
        public int DocumentId { get => documentid; set => documentid = value; }
        public string DocumentNumber { get => documentnumber; set => documentnumber = value; }
        /// <summary>
        /// Dates are stored and returned unchanged, including their DateTimeKind, so any time-zone
        /// handling is up to the code that fills them.
        /// </summary>
        public DateTime DocumentDate { get => documentdate; set => documentdate = value; }
        public DateTime PrevRevisionOn { get => prevrevisionon; set => prevrevisionon = value; }
        public string PartyCode { get => partycode; set => partycode = value; }
        public string PartyName { get => partyname; set => partyname = value; }
        public string DepartmentCode { get => departmentcode; set => departmentcode = value; }
        public string DepartmentName { get => departmentname; set => departmentname = value; }
        public string ItemCode { get => itemcode; set => itemcode = value; }
        public string ItemName { get => itemname; set => itemname = value; }
        public string CurrencyCode { get => currencycode; set => currencycode = value; }
        public string UOMCode { get => uomcode; set => uomcode = value; }
        public string Remarks { get => remarks; set => remarks = value; }
        /// <summary>
        /// Rates and cost are decimal here, while ItemPartyDetailDTO uses double, so copying across
        /// needs an explicit cast. That cast rounds the double to at most 15 significant digits and
        /// throws OverflowException for NaN or infinity.
        /// </summary>
        public decimal ExistingRate { get => existingrate; set => existingrate = value; }
        public decimal FinalRate { get => finalrate; set => finalrate = value; }
        public decimal Cost { get => cost; set => cost = value; }
        public decimal TransactionQuantity { get => transactionquantity; set => transactionquantity = value; }
        /// <summary>
        /// Spelled RateFC here but RateFc in PriceEntryRegisterReportDTO, so case-sensitive name
        /// mapping treats these as different members.
        /// </summary>
        public decimal RateFC { get => ratefc; set => ratefc = value; }
        /// <summary>
        /// BillToAddressId and ShipToAddressId are plain ints that default to 0. Nothing here
        /// checks that the line, city or tax fields belong to that id.
        /// </summary>
        public int BillToAddressId { get => billtoaddressid; set => billtoaddressid = value; }
        public string BillToAddressLine1 { get => billtoaddressline1; set => billtoaddressline1 = value; }
        public string BillToAddressLine2 { get => billtoaddressline2; set => billtoaddressline2 = value; }
        public string BillToAddressLine3 { get => billtoaddressline3; set => billtoaddressline3 = value; }
        public string BillToAddressLine4 { get => billtoaddressline4; set => billtoaddressline4 = value; }
        public string BillToAddressLine5 { get => billtoaddressline5; set => billtoaddressline5 = value; }
        public string BillToAddressZipCode { get => billtoaddresszipcode; set => billtoaddresszipcode = value; }
        public string BillToAddressPhoneNo { get => billtoaddressphoneno; set => billtoaddressphoneno = value; }
        public string BillToAddressMobileNo { get => billtoaddressmobileno; set => billtoaddressmobileno = value; }
        public string BillToAddressMail { get => billtoaddressmail; set => billtoaddressmail = value; }
        /// <summary>
        /// Tax and excise references are all strings, so values with leading zeros or letters keep
        /// their form exactly as set.
        /// </summary>
        public string BillToAddressVATTINNo { get => billtoaddressvattinno; set => billtoaddressvattinno = value; }
        public string BillToAddressVATCSTNo { get => billtoaddressvatcstno; set => billtoaddressvatcstno = value; }
        public string BillToAddressPAN { get => billtoaddresspan; set => billtoaddresspan = value; }
        public string BillToAddressTAN { get => billtoaddresstan; set => billtoaddresstan = value; }
        public string BillToAddressServiceTaxNo { get => billtoaddressservicetaxno; set => billtoaddressservicetaxno = value; }
        public string BillToAddressExciseDivision { get => billtoaddressexcisedivision; set => billtoaddressexcisedivision = value; }
        public string BillToAddressExciseRange { get => billtoaddressexciserange; set => billtoaddressexciserange = value; }
        public string BillToAddressExciseCodeNo { get => billtoaddressexcisecodeno; set => billtoaddressexcisecodeno = value; }
        public string BillToAddressExciseNotification { get => billtoaddressexcisenotification; set => billtoaddressexcisenotification = value; }
        public string BillToAddressExciseCircle { get => billtoaddressexcisecircle; set => billtoaddressexcisecircle = value; }
        public string BillToAddressExciseCollectrate { get => billtoaddressexcisecollectrate; set => billtoaddressexcisecollectrate = value; }
        public string BillToAddressExciseRegisterNo { get => billtoaddressexciseregisterno; set => billtoaddressexciseregisterno = value; }
        /// <summary>
        /// BillToCityId defaults to 0 while the city code and name default to null, so an unset
        /// city reads as 0 with null text.
        /// </summary>
        public int BillToCityId { get => billtocityid; set => billtocityid = value; }
        public string BillToCityCode { get => billtocitycode; set => billtocitycode = value; }
        public string BillToCityName { get => billtocityname; set => billtocityname = value; }
        public string BillToCountryCode { get => billtocountrycode; set => billtocountrycode = value; }
        public string BillToCountryName { get => billtocountryname; set => billtocountryname = value; }
        public string BillToRegionCode { get => billtoregioncode; set => billtoregioncode = value; }
        public string BillToRegionName { get => billtoregionname; set => billtoregionname = value; }
        /// <summary>
        /// Setting a ship-to value never touches the bill-to fields, so a row whose two addresses
        /// are the same needs every field assigned twice.
        /// </summary>
        public int ShipToAddressId { get => shiptoaddressid; set => shiptoaddressid = value; }
        public string ShipToAddressLine1 { get => shiptoaddressline1; set => shiptoaddressline1 = value; }
        public string ShipToAddressLine2 { get => shiptoaddressline2; set => shiptoaddressline2 = value; }
        public string ShipToAddressLine3 { get => shiptoaddressline3; set => shiptoaddressline3 = value; }
        public string ShipToAddressLine4 { get => shiptoaddressline4; set => shiptoaddressline4 = value; }
        public string ShipToAddressLine5 { get => shiptoaddressline5; set => shiptoaddressline5 = value; }
        public string ShipToAddressZipCode { get => shiptoaddresszipcode; set => shiptoaddresszipcode = value; }
        public string ShipToAddressPhoneNo { get => shiptoaddressphoneno; set => shiptoaddressphoneno = value; }
        public string ShipToAddressMobileNo { get => shiptoaddressmobileno; set => shiptoaddressmobileno = value; }
        public string ShipToAddressMail { get => shiptoaddressmail; set => shiptoaddressmail = value; }
        public string ShipToAddressVATTINNo { get => shiptoaddressvattinno; set => shiptoaddressvattinno = value; }
        public string ShipToAddressVATCSTNo { get => shiptoaddressvatcstno; set => shiptoaddressvatcstno = value; }
        public string ShipToAddressPAN { get => shiptoaddresspan; set => shiptoaddresspan = value; }
        public string ShipToAddressTAN { get => shiptoaddresstan; set => shiptoaddresstan = value; }
        public string ShipToAddressServiceTaxNumber { get => shiptoaddressservicetaxnumber; set => shiptoaddressservicetaxnumber = value; }
        public string ShipToAddressExciseDivision { get => shiptoaddressexcisedivision; set => shiptoaddressexcisedivision = value; }
        public string ShipToAddressExciseRange { get => shiptoaddressexciserange; set => shiptoaddressexciserange = value; }
        public string ShipToAddressExciseCodeNumber { get => shiptoaddressexcisecodenumber; set => shiptoaddressexcisecodenumber = value; }
        public string ShipToAddressExciseNotification { get => shiptoaddressexcisenotification; set => shiptoaddressexcisenotification = value; }
        public string ShipToAddressExciseCircle { get => shiptoaddressexcisecircle; set => shiptoaddressexcisecircle = value; }
        public string ShipToAddressExciseCollectrate { get => shiptoaddressexcisecollectrate; set => shiptoaddressexcisecollectrate = value; }
        public string ShipToAddressExciseRegisterNo { get => shiptoaddressexciseregisterno; set => shiptoaddressexciseregisterno = value; }
        public int ShipToCityId { get => shiptocityid; set => shiptocityid = value; }
        public string ShipToCityCode { get => shiptocitycode; set => shiptocitycode = value; }
        public string ShipToCityName { get => shiptocityname; set => shiptocityname = value; }
        public string ShipToCountryCode { get => shiptocountrycode; set => shiptocountrycode = value; }
        public string ShipToCountryName { get => shiptocountryname; set => shiptocountryname = value; }
        public string ShipToRegionCode { get => shiptoregioncode; set => shiptoregioncode = value; }
        public string ShipToRegionName { get => shiptoregionname; set => shiptoregionname = value; }
        public string ShipToAddressFax { get => shiptoaddressfax; set => shiptoaddressfax = value; }
        /// <summary>
        /// The party-branch lines are independent of both bill-to and ship-to, and nothing fills
        /// one group from another.
        /// </summary>
        public string PartyBranchAddressLine1 { get => partybranchaddressline1; set => partybranchaddressline1 = value; }
        public string PartyBranchAddressLine2 { get => partybranchaddressline2; set => partybranchaddressline2 = value; }
        public string PartyBranchAddressLine3 { get => partybranchaddressline3; set => partybranchaddressline3 = value; }
        public string PartyBranchAddressLine4 { get => partybranchaddressline4; set => partybranchaddressline4 = value; }
        public string PartyBranchAddressLine5 { get => partybranchaddressline5; set => partybranchaddressline5 = value; }
        public string PartyBranchAddressZipCode { get => partybranchaddresszipcode; set => partybranchaddresszipcode = value; }
        public string PartyBranchAddressPhoneNo { get => partybranchaddressphoneno; set => partybranchaddressphoneno = value; }
        public string PartyBranchAddressMobileNo { get => partybranchaddressmobileno; set => partybranchaddressmobileno = value; }
        /// <summary>
        /// PartyBranchAddressFax, like every string property here, reads null until assigned.
        /// </summary>
        public string PartyBranchAddressFax { get => partybranchaddressfax; set => partybranchaddressfax = value; }
    }
}
