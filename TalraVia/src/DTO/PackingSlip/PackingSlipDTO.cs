/*
 * Carries a packing slip's header together with one item, one item group, one pack number and pack
 * weights. The header covers document identity, transaction type, organization unit, period, party
 * and branch, address, contact and tax numbers, vehicle and instructions. Every property is a
 * plain get/set over its own private field, with no validation, lookups or derived values, so the
 * object reflects whatever was last written. Ids are int, weights double and dates non-nullable
 * DateTime, and unset members read as 0, DateTime.MinValue or null. Because the item and pack
 * values are single fields, an instance can describe only one item and one pack number at a time.
 */
using System;

namespace TalraVia.DTO.PackingSlip
{
    /// <summary>
    /// No equality members are declared, so comparisons use reference identity. Copying values into
    /// PackingSlipReportDTO needs explicit casts for the weights, because that type stores them as
    /// decimal.
    /// </summary>
    public class PackingSlipDTO
    {

        private int documentid;
        public int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }
        /// <summary>
        /// This id/code/name triple, like the organization unit, period, party branch, city,
        /// country and item group triples below, is three independent fields. Setting only
        /// BIZTransactionTypeId leaves the code and name null, and a mismatched id and code are
        /// accepted.
        /// </summary>
        private int biztransactiontypeid;
        public int BIZTransactionTypeId
        {
            get { return biztransactiontypeid; }
            set { biztransactiontypeid = value; }
        }
        private string biztransactiontypecode;
        public string BIZTransactionTypeCode
        {
            get { return biztransactiontypecode; }
            set { biztransactiontypecode = value; }
        }
        private string biztransactiontypeName;
        public string BIZTransactionTypeName
        {
            get { return biztransactiontypeName; }
            set { biztransactiontypeName = value; }
        }
        private int organizationunitid;
        public int OrganizationUnitId
        {
            get { return organizationunitid; }
            set { organizationunitid = value; }
        }
        private string organizationunitcode;
        public string OrganizationUnitCode
        {
            get { return organizationunitcode; }
            set { organizationunitcode = value; }
        }
        private string organizationunitname;
        public string OrganizationUnitName
        {
            get { return organizationunitname; }
            set { organizationunitname = value; }
        }
        /// <summary>
        /// Nothing checks that DocumentDate falls inside the period named by PeriodId, PeriodCode
        /// or PeriodName.
        /// </summary>
        private int periodid;
        public int PeriodId
        {
            get { return periodid; }
            set { periodid = value; }
        }
        private string periodcode;
        public string PeriodCode
        {
            get { return periodcode; }
            set { periodcode = value; }
        }
        private string periodname;
        public string PeriodName
        {
            get { return periodname; }
            set { periodname = value; }
        }
        /// <summary>
        /// DocumentDate is non-nullable, so an unset date reads as DateTime.MinValue and the setter
        /// keeps the value's Kind unchanged.
        /// </summary>
        private DateTime documentdate;
        public DateTime DocumentDate
        {
            get { return documentdate; }
            set { documentdate = value; }
        }
        /// <summary>
        /// DocumentNumber is stored in the field documentmnumber, so code inside the class must use
        /// that spelling.
        /// </summary>
        private string documentmnumber;
        public string DocumentNumber
        {
            get { return documentmnumber; }
            set { documentmnumber = value; }
        }
        /// <summary>
        /// ReferenceNumber/ReferenceDate and PartyReferenceNumber/PartyReferenceDate below are two
        /// separate pairs, and setting one pair does not fill the other.
        /// </summary>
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
        /// This class has PartyId with AccountCode and AccountName but no AccountId, whereas
        /// PackingSlipReportDTO carries AccountId and PartyId separately. Mapping between them must
        /// decide which id fills which.
        /// </summary>
        private int partyid;
        public int PartyId
        {
            get { return partyid; }
            set { partyid = value; }
        }
        private string accountcode;
        public string AccountCode
        {
            get { return accountcode; }
            set { accountcode = value; }
        }
        private string accountname;
        public string AccountName
        {
            get { return accountname; }
            set { accountname = value; }
        }
        /// <summary>
        /// PartyBranchShortName is a fourth branch field with no link to PartyBranchName; an empty
        /// or null short name stays as set.
        /// </summary>
        private int partybranchid;
        public int PartyBranchId
        {
            get { return partybranchid; }
            set { partybranchid = value; }
        }
        private string partybranchcode;
        public string PartyBranchCode
        {
            get { return partybranchcode; }
            set { partybranchcode = value; }
        }
        private string partybranchname;
        public string PartyBranchName
        {
            get { return partybranchname; }
            set { partybranchname = value; }
        }
        private string partybranchshortname;
        public string PartyBranchShortName
        {
            get { return partybranchshortname; }
            set { partybranchshortname = value; }
        }
        /// <summary>
        /// AddressId does not populate the address lines. The five lines are independent strings,
        /// and any of them may be null or empty.
        /// </summary>
        private int addressid;
        public int AddressId
        {
            get { return addressid; }
            set { addressid = value; }
        }
        private string addressline1;
        public string AddressLine1
        {
            get { return addressline1; }
            set { addressline1 = value; }
        }
        private string addressline2;
        public string AddressLine2
        {
            get { return addressline2; }
            set { addressline2 = value; }
        }
        private string addressline3;
        public string AddressLine3
        {
            get { return addressline3; }
            set { addressline3 = value; }
        }
        private string addressline4;
        public string AddressLine4
        {
            get { return addressline4; }
            set { addressline4 = value; }
        }
        private string addressline5;
        public string AddressLine5
        {
            get { return addressline5; }
            set { addressline5 = value; }
        }
        /// <summary>
        /// Only city and country fields exist here. PackingSlipReportDTO also has state, region and
        /// zip fields, which have no source when copying from this type.
        /// </summary>
        private int cityid;
        public int CityId
        {
            get { return cityid; }
            set { cityid = value; }
        }
        private string citycode;
        public string CityCode
        {
            get { return citycode; }
            set { citycode = value; }
        }
        private string cityname;
        public string CityName
        {
            get { return cityname; }
            set { cityname = value; }
        }
        private int countryid;
        public int CountryId
        {
            get { return countryid; }
            set { countryid = value; }
        }
        private string countrycode;
        public string CountryCode
        {
            get { return countrycode; }
            set { countrycode = value; }
        }
        private string countryname;
        public string CountryName
        {
            get { return countryname; }
            set { countryname = value; }
        }
        /// <summary>
        /// Phone, Mobile, Fax, Web and Mail accept any string, including empty or null, with no
        /// format check.
        /// </summary>
        private string phone;
        public string Phone
        {
            get { return phone; }
            set { phone = value; }
        }
        private string mobile;
        public string Mobile
        {
            get { return mobile; }
            set { mobile = value; }
        }
        private string fax;
        public string Fax
        {
            get { return fax; }
            set { fax = value; }
        }
        private string web;
        public string Web
        {
            get { return web; }
            set { web = value; }
        }
        private string mail;
        public string Mail
        {
            get { return mail; }
            set { mail = value; }
        }
        /// <summary>
        /// VATTINNumber, VATCSTNumber, PAN, TAN and ServiceTaxNumber are stored without length or
        /// format checks.
        /// </summary>
        private string vattinnumber;
        public string VATTINNumber
        {
            get { return vattinnumber; }
            set { vattinnumber = value; }
        }
        private string vatcstnumber;
        public string VATCSTNumber
        {
            get { return vatcstnumber; }
            set { vatcstnumber = value; }
        }
        private string pan;
        public string PAN
        {
            get { return pan; }
            set { pan = value; }
        }
        private string tan;
        public string TAN
        {
            get { return tan; }
            set { tan = value; }
        }
        private string servicetaxnumber;
        public string ServiceTaxNumber
        {
            get { return servicetaxnumber; }
            set { servicetaxnumber = value; }
        }
        private string partyreferencenumber;
        public string PartyReferenceNumber
        {
            get { return partyreferencenumber; }
            set { partyreferencenumber = value; }
        }
        private DateTime partyreferencedate;
        public DateTime PartyReferenceDate
        {
            get { return partyreferencedate; }
            set { partyreferencedate = value; }
        }
        /// <summary>
        /// VehicleId and VehicleNumber are separate, and changing one does not update the other.
        /// </summary>
        private int vehicleid;
        public int VehicleId
        {
            get { return vehicleid; }
            set { vehicleid = value; }
        }
        private string vehiclenumber;
        public string VehicleNumber
        {
            get { return vehiclenumber; }
            set { vehiclenumber = value; }
        }
        /// <summary>
        /// SpecialInstruction and DeliveryInstructions are two distinct free-text fields with no
        /// length limit enforced here.
        /// </summary>
        private string specialinstruction;
        public string SpecialInstruction
        {
            get { return specialinstruction; }
            set { specialinstruction = value; }
        }
        private string deliveryinstructions;
        public string DeliveryInstructions
        {
            get { return deliveryinstructions; }
            set { deliveryinstructions = value; }
        }



        /// <summary>
        /// The item and item group fields hold one item each. Nothing checks that ItemGroupId is
        /// the group of ItemId.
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

        private int itemgroupid;
        public int ItemGroupId
        {
            get { return itemgroupid; }
            set { itemgroupid = value; }
        }
        private string itemgroupcode;
        public string ItemGroupCode
        {
            get { return itemgroupcode; }
            set { itemgroupcode = value; }
        }
        private string itemgroupname;
        public string ItemGroupName
        {
            get { return itemgroupname; }
            set { itemgroupname = value; }
        }



        /// <summary>
        /// PackNumberId is an int and PackNumber a string, and neither is derived from the other.
        /// </summary>
        private int packnumberid;
        public int PackNumberId
        {
            get { return packnumberid; }
            set { packnumberid = value; }
        }
        private string packnumber;
        public string PackNumber
        {
            get { return packnumber; }
            set { packnumber = value; }
        }
        /// <summary>
        /// GrossWeight is not checked against NetWeight. Gross 9.0 with net 10.0 is accepted, and
        /// neither weight is computed from the PackDetail weights.
        /// </summary>
        private double grossweight;
        public double GrossWeight
        {
            get { return grossweight; }
            set { grossweight = value; }
        }
        private double netweight;
        public double NetWeight
        {
            get { return netweight; }
            set { netweight = value; }
        }




        /// <summary>
        /// PackDetailGrossWeight and PackDetailNetWeight are double here and decimal in
        /// PackingSlipReportDTO. An explicit (decimal) cast is needed, and it throws
        /// OverflowException for NaN or infinity.
        /// </summary>
        private double packdetailgrossweight;
        public double PackDetailGrossWeight
        {
            get { return packdetailgrossweight; }
            set { packdetailgrossweight = value; }
        }
        private double packdetailnetweight;
        public double PackDetailNetWeight
        {
            get { return packdetailnetweight; }
            set { packdetailnetweight = value; }
        }
        /// <summary>
        /// PackDetailExciseSlno is int. Casting it to a short field wraps in an unchecked context:
        /// 70000 becomes 4464.
        /// </summary>
        private int packdetailexciseslno;
        public int PackDetailExciseSlno
        {
            get { return packdetailexciseslno; }
            set { packdetailexciseslno = value; }
        }



    }
}
