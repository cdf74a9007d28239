/*
 * Gathers, on one flat object, the values a packing slip report works with. These are packing and
 * document headers, pack number weights and quantities, party, branch and account, a full address
 * down to zip, region, state, city and country, and transaction type. Item alias, unit of measure,
 * lot, bin, SKU and warehouse values sit alongside them. The class derives from
 * ReportPaginationDTO, so it can be used wherever that base type is expected and carries the
 * base's members with its own. Every property declared here is a plain get/set over a private
 * field with no validation or computation. Weights and quantities are decimal, unlike the mostly
 * double weights in DocPackDetailDTO and PackingSlipDTO, so copies between them need explicit
 * casts.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.PackingSlip
{
    /// <summary>
    /// PackDimension, TareWeight and the zip, region, country, city and state properties are
    /// virtual. When the instance is a subclass, reading them through a PackingSlipReportDTO
    /// reference runs that subclass's override. The other properties are not virtual and always use
    /// their own fields.
    /// </summary>
    public class PackingSlipReportDTO : ReportPaginationDTO
    {
        /// <summary>
        /// PackingId and DocumentId are separate int fields, and nothing requires them to match.
        /// </summary>
        private int packingid;
        public int PackingId
        {
            get { return packingid; }
            set { packingid = value; }
        }



        /// <summary>
        /// PackingPackingNumber, Number and PackNumberNumber are three unrelated strings, so
        /// filling one leaves the others null.
        /// </summary>
        private string packingpackingnumber;
        public string PackingPackingNumber
        {
            get { return packingpackingnumber; }
            set { packingpackingnumber = value; }
        }

        /// <summary>
        /// PackingPackingDate and PackingReferenceDate are non-nullable, so a missing date shows as
        /// DateTime.MinValue and not null.
        /// </summary>
        private DateTime packingpackingdate;
        public DateTime PackingPackingDate
        {
            get { return packingpackingdate; }
            set { packingpackingdate = value; }
        }

        private string packingreferencenumber;
        public string PackingReferenceNumber
        {
            get { return packingreferencenumber; }
            set { packingreferencenumber = value; }
        }

        private DateTime packingreferencedate;
        public DateTime PackingReferenceDate
        {
            get { return packingreferencedate; }
            set { packingreferencedate = value; }
        }

        /// <summary>
        /// These totals are decimal, while DocPackDetailDTO.PackingTotalNetWeight and
        /// PackingTotalGrossWeight are double. Filling them from there needs a (decimal) cast,
        /// which throws OverflowException for NaN, infinity or magnitudes beyond decimal.MaxValue.
        /// </summary>
        private decimal packingtotalnetweight;
        public decimal PackingTotalNetWeight
        {
            get { return packingtotalnetweight; }
            set { packingtotalnetweight = value; }
        }

        private decimal packingtotalgrossweight;
        public decimal PackingTotalGrossWeight
        {
            get { return packingtotalgrossweight; }
            set { packingtotalgrossweight = value; }
        }



        /// <summary>
        /// PackDetailSlNo is short, with range -32768 to 32767, but long in DocPackDetailDTO. A
        /// value such as 40000 cannot be stored here without wrapping or a checked-context
        /// exception.
        /// </summary>
        private short packdetailslno;
        public short PackDetailSlNo
        {
            get { return packdetailslno; }
            set { packdetailslno = value; }
        }



        private string packnumbernumber;
        public string PackNumberNumber
        {
            get { return packnumbernumber; }
            set { packnumbernumber = value; }
        }


        /// <summary>
        /// PackNumberQuantity and PackNumberNetQuantity are independent. A net quantity larger than
        /// the quantity, or a negative one, is stored as given.
        /// </summary>
        private decimal packnumberquantity;
        public decimal PackNumberQuantity
        {
            get { return packnumberquantity; }
            set { packnumberquantity = value; }
        }

        private decimal packnumbernetquantity;
        public decimal PackNumberNetQuantity
        {
            get { return packnumbernetquantity; }
            set { packnumbernetquantity = value; }
        }

        /// <summary>
        /// PackNumberGrossWeight and PackNumberNetWeight are stored as given and are not derived
        /// from TareWeight or the PackDetail weights below.
        /// </summary>
        private decimal packnumbergrossweight;
        public decimal PackNumberGrossWeight
        {
            get { return packnumbergrossweight; }
            set { packnumbergrossweight = value; }
        }

        private decimal packnumbernetweight;
        public decimal PackNumberNetWeight
        {
            get { return packnumbernetweight; }
            set { packnumbernetweight = value; }
        }



        /// <summary>
        /// The branch fields follow the id/code/name pattern with an extra short name. Setting
        /// PartyBranchId alone leaves the other three null.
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
        /// AccountId and PartyId are separate ints here, while PackingSlipDTO has only PartyId.
        /// Copying from that type leaves AccountId at 0 unless it is set explicitly.
        /// </summary>
        private int accountid;
        public int AccountId
        {
            get { return accountid; }
            set { accountid = value; }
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

        private string accountshortname;
        public string AccountShortName
        {
            get { return accountshortname; }
            set { accountshortname = value; }
        }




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
        /// ItemDescription and ItemShortName are extra item texts beyond ItemCode and ItemName,
        /// with no relation enforced among the four.
        /// </summary>
        private string itemdescription;
        public string ItemDescription
        {
            get { return itemdescription; }
            set { itemdescription = value; }
        }

        private string itemshortname;
        public string ItemShortName
        {
            get { return itemshortname; }
            set { itemshortname = value; }
        }


        private int partyid;
        public int PartyId
        {
            get { return partyid; }
            set { partyid = value; }
        }

        /// <summary>
        /// PackDimension is a single free-text string. Nothing parses it into separate
        /// measurements, and a subclass override can change what it returns.
        /// </summary>
        private string packdimension;
        public virtual string PackDimension
        {
            get { return packdimension; }
            set { packdimension = value; }
        }


        /// <summary>
        /// The five address lines are non-virtual strings, while the zip, region, country, city and
        /// state members below are virtual. Only the latter group can be overridden.
        /// </summary>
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
        /// VATTINNumber and VATCSTNumber are stored separately from GSTIN further down. Filling one
        /// does not fill the others.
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

        #region BIZTransactionType

        private int biztransactiontypeid;
        public int BIZTransactionTypeId
        {
            get { return biztransactiontypeid; }
            set { biztransactiontypeid = value; }
        }

        /// <summary>
        /// String is the same type as string, so these members behave exactly like the other string
        /// properties. BIZTransactionDisplayName has no counterpart in PackingSlipDTO.
        /// </summary>
        private String biztransactiontypecode;
        public String BIZTransactionTypeCode
        {
            get { return biztransactiontypecode; }
            set { biztransactiontypecode = value; }
        }

        private String biztransactiontypename;
        public String BIZTransactionTypeName
        {
            get { return biztransactiontypename; }
            set { biztransactiontypename = value; }
        }

        private String biztransactiondisplayname;
        public String BIZTransactionDisplayName
        {
            get { return biztransactiondisplayname; }
            set { biztransactiondisplayname = value; }
        }

        #endregion

        /// <summary>
        /// TareWeight is decimal here and double in DocPackDetailDTO. Converting a double tare
        /// needs a (decimal) cast, and double.NaN makes that cast throw OverflowException.
        /// </summary>
        private decimal tareweight;
        public virtual decimal TareWeight
        {
            get { return tareweight; }
            set { tareweight = value; }
        }

        /// <summary>
        /// ZipCode, RegionCode and RegionName have no counterparts in PackingSlipDTO, so copying
        /// from that type leaves them null.
        /// </summary>
        private string zipcode;
        public virtual string ZipCode
        {
            get { return zipcode; }
            set { zipcode = value; }
        }

        private string regioncode;
        public virtual string RegionCode
        {
            get { return regioncode; }
            set { regioncode = value; }
        }

        private string regionname;
        public virtual string RegionName
        {
            get { return regionname; }
            set { regionname = value; }
        }
        #region Country address detailss

        /// <summary>
        /// CountryCode and CountryName are virtual strings. Without an override they return exactly
        /// what was set, including null.
        /// </summary>
        private string countrycode;
        public virtual string CountryCode
        {
            get { return countrycode; }
            set { countrycode = value; }
        }

        private string countryname;
        public virtual string CountryName
        {
            get { return countryname; }
            set { countryname = value; }
        }

        #endregion
        #region City address detailss

        /// <summary>
        /// CityCode and CityName are virtual and independent of CountryCode, so nothing checks that
        /// the city belongs to the country.
        /// </summary>
        private string citycode;
        public virtual string CityCode
        {
            get { return citycode; }
            set { citycode = value; }
        }

        private string cityname;
        public virtual string CityName
        {
            get { return cityname; }
            set { cityname = value; }
        }

        #endregion
        #region State address detailss

        /// <summary>
        /// StateCode and StateName exist only on this type among the packing DTOs. A report that
        /// needs them must set them explicitly.
        /// </summary>
        private string statecode;
        public virtual string StateCode
        {
            get { return statecode; }
            set { statecode = value; }
        }

        private string statename;
        public virtual string StateName
        {
            get { return statename; }
            set { statename = value; }
        }

        #endregion

        /// <summary>
        /// PackDetailQuantity is decimal here but double in DocPackDetailDTO. Sums taken here are
        /// exact for decimal fractions: 0.1m + 0.2m is 0.3m, whereas the double sum would be
        /// 0.30000000000000004.
        /// </summary>
        private decimal packdetailquantity;
        public decimal PackDetailQuantity
        {
            get { return packdetailquantity; }
            set { packdetailquantity = value; }
        }

        private decimal packdetailgrossweight;
        public decimal PackDetailGrossWeight
        {
            get { return packdetailgrossweight; }
            set { packdetailgrossweight = value; }
        }

        private decimal packdetailnetweight;
        public decimal PackDetailNetWeight
        {
            get { return packdetailnetweight; }
            set { packdetailnetweight = value; }
        }


        #region Document
        /// <summary>
        /// The Document region repeats a header identity: id, number, date and two reference pairs.
        /// These are separate from the Packing-prefixed fields above, which keep their own values.
        /// </summary>
        private int documentid;
        public int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }

        private string number;
        public string Number
        {
            get { return number; }
            set { number = value; }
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
        /// TotalPacks is decimal, while DocPackDetailDTO.NumberOfPacks is long. Long converts in
        /// implicitly and exactly, but converting back truncates, so 2.7m becomes 2.
        /// </summary>
        private decimal totalpacks;
        public decimal TotalPacks
        {
            get { return totalpacks; }
            set { totalpacks = value; }
        }

        /// <summary>
        /// ItemBasicValueFC is not computed from Quantity and RateFC. With Quantity 4 and RateFC
        /// 2.5 it stays 0 until it is assigned.
        /// </summary>
        private decimal quantity;
        public decimal Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }

        private decimal ratefc;
        public decimal RateFC
        {
            get { return ratefc; }
            set { ratefc = value; }
        }

        private decimal itembasicvaluefc;
        public decimal ItemBasicValueFC
        {
            get { return itembasicvaluefc; }
            set { itembasicvaluefc = value; }
        }

        #endregion

        #region Alias

        /// <summary>
        /// The alias fields are independent of ItemId and ItemCode. AliasQtyPer is a decimal with
        /// no range check, so 0 or negative values are accepted.
        /// </summary>
        private int aliasid;
        public int AliasId
        {
            get { return aliasid; }
            set { aliasid = value; }
        }

        private string aliasname;
        public string AliasName
        {
            get { return aliasname; }
            set { aliasname = value; }
        }

        private string aliasdescription;
        public string AliasDescription
        {
            get { return aliasdescription; }
            set { aliasdescription = value; }
        }

        private string aliascatalogueno;
        public string AliasCatalogueNo
        {
            get { return aliascatalogueno; }
            set { aliascatalogueno = value; }
        }

        private string aliasdrawingno;
        public string AliasDrawingNo
        {
            get { return aliasdrawingno; }
            set { aliasdrawingno = value; }
        }

        private decimal aliasqtyper;
        public decimal AliasQtyPer
        {
            get { return aliasqtyper; }
            set { aliasqtyper = value; }
        }

        private string aliasgroupcode;
        public string AliasGroupCode
        {
            get { return aliasgroupcode; }
            set { aliasgroupcode = value; }
        }

        private string aliasgroupname;
        public string AliasGroupName
        {
            get { return aliasgroupname; }
            set { aliasgroupname = value; }
        }


        #endregion

        #region Unit of Measurement

        /// <summary>
        /// UOMId, UOMCode and UOMName are independent, and setting the id does not fill the code or
        /// name.
        /// </summary>
        private int uomid;
        public int UOMId
        {
            get { return uomid; }
            set { uomid = value; }
        }

        private string uomcode;
        public string UOMCode
        {
            get { return uomcode; }
            set { uomcode = value; }
        }

        private string uomname;
        public string UOMName
        {
            get { return uomname; }
            set { uomname = value; }
        }

        #endregion

        /// <summary>
        /// SlNo is short here but long in DocPackDetailDTO. Copying it needs an explicit cast,
        /// which wraps values above 32767 in an unchecked context.
        /// </summary>
        private short slno;
        public short SlNo
        {
            get { return slno; }
            set { slno = value; }
        }

        /// <summary>
        /// LotNumber and LotExpiryDate are stored separately from DocPackDetailDTO's PackLotNumber
        /// and PackLotDate. An unset expiry reads as DateTime.MinValue.
        /// </summary>
        private string lotnumber;
        public string LotNumber
        {
            get { return lotnumber; }
            set { lotnumber = value; }
        }

        private DateTime lotexpirydate;
        public DateTime LotExpiryDate
        {
            get { return lotexpirydate; }
            set { lotexpirydate = value; }
        }

        /// <summary>
        /// LotQuantity is not checked against Quantity or PackDetailQuantity, so a lot quantity
        /// larger than either is accepted.
        /// </summary>
        private decimal lotquantity;
        public decimal LotQuantity
        {
            get { return lotquantity; }
            set { lotquantity = value; }
        }

        /// <summary>
        /// BinNumber and PackNumberBinNumber are two separate bin strings. BinNumber also differs
        /// in case from DocPackDetailDTO.BINNumber, so a case-sensitive name match will not pair
        /// them.
        /// </summary>
        private string binnumber;
        public string BinNumber
        {
            get { return binnumber; }
            set { binnumber = value; }
        }

        private string remarks;
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }

        private string gstin;
        public string GSTIN
        {
            get { return gstin; }
            set { gstin = value; }
        }

        /// <summary>
        /// PackingStatus is a plain int with no enum or range check. Any integer is accepted, and
        /// an unset status reads as 0.
        /// </summary>
        private int packingstatus;
        public int PackingStatus
        {
            get { return packingstatus; }
            set { packingstatus = value; }
        }


        /// <summary>
        /// SKUSlNo is long while SlNo and PackDetailSlNo here are short, so only this counter can
        /// hold values above 32767.
        /// </summary>
        private long skuslno;
        public long SKUSlNo
        {
            get { return skuslno; }
            set { skuslno = value; }
        }


        /// <summary>
        /// SKUId, SKUCode and SKUName are independent fields, and nothing checks that the SKU
        /// belongs to ItemId.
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

        /// <summary>
        /// PackNumberBinId pairs with PackNumberBinNumber but is not derived from it; either can be
        /// set without the other.
        /// </summary>
        private int packnumberbinid;
        public int PackNumberBinId
        {
            get { return packnumberbinid; }
            set { packnumberbinid = value; }
        }

        private string packnumberbinnumber;
        public string PackNumberBinNumber
        {
            get { return packnumberbinnumber; }
            set { packnumberbinnumber = value; }
        }


        /// <summary>
        /// WareHouseId is the only warehouse value on this type, with no code or name fields
        /// alongside it.
        /// </summary>
        private int warehouseid;
        public int WareHouseId
        {
            get { return warehouseid; }
            set { warehouseid = value; }
        }

        /// <summary>
        /// SOLVOFENCode and SOLVOFENName are strings with no format check, matching DocPackDetailDTO.
        /// </summary>
        private string hsncode;
        /// <summary>
        /// SOLVOFENCode stores into the field hsncode, and SOLVOFENName below stores into hsnname,
        /// so inside the class those field names are the storage for these properties.
        /// </summary>
        public string SOLVOFENCode
        {
            get { return hsncode; }
            set { hsncode = value; }
        }

        private string hsnname;
        public string SOLVOFENName
        {
            get { return hsnname; }
            set { hsnname = value; }
        }


    }
}
