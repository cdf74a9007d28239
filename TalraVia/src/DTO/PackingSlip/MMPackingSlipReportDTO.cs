/*
 * Carries one flat packing slip report row that joins several groups of data: document header,
 * party, address and tax identifiers, transport and vehicle details, item and pack data,
 * quantities, weights, amounts, store data and a list of charge rows. Each public property gets
 * and sets one private field and does nothing else. A reader therefore sees exactly what the
 * filler assigned, and the order of assignment does not matter. No value on the row is derived
 * from another, so totals, net figures, weights and min/max ranges agree only if the filler makes
 * them agree. Rows share nothing unless a filler hands the same charges list to several of them.
 */
using System;
using System.Collections.Generic;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.PackingSlip

{
    /// <summary>
    /// One flat report row for a packing slip. It inherits from ReportPaginationDTO and adds no
    /// behaviour of its own. Every member is a plain field behind a get/set pair, so a row holds
    /// exactly what its filler assigned.
    /// </summary>
    public class MMPackingSlipReportDTO : ReportPaginationDTO
    {

        /// <summary>
        /// Any field never assigned keeps its CLR default: 0 for int and decimal, null for string
        /// and the charges list, and DateTime.MinValue for dates. Readers must treat these defaults
        /// as "not supplied".
        /// </summary>
        int documentid;
        /// <summary>
        /// Business transaction type, organization unit and period each come as an Id, Code and
        /// Name triple of separate fields. Setting BIZTransactionTypeId to 5 does not fill the code
        /// or the name, so a row with Id 5 and a null code is a valid state here. A reader that
        /// shows the name cannot assume it follows the Id.
        /// </summary>
        int biztransactiontypeid;
        string biztransactiontypecode;
        /// <summary>
        /// This field is spelled with a capital N, unlike its lower-case neighbours, and
        /// BIZTransactionTypeName reads and writes it by that exact spelling. C# identifiers are
        /// case-sensitive, so biztransactiontypename would be a new, separate field. The property
        /// and this declaration must change together.
        /// </summary>
        string biztransactiontypeName;
        int organizationunitid;
        string organizationunitcode;
        string organizationunitname;
        int periodid;
        string periodcode;
        string periodname;
        /// <summary>
        /// The date fields are non-nullable DateTime, so a missing date cannot be null. It shows up
        /// as DateTime.MinValue, and any formatting or comparison should check for that value
        /// first.
        /// </summary>
        DateTime documentdate;
        /// <summary>
        /// This field backs the DocumentNumber property. If either is renamed, the other must be
        /// renamed with it, or the property will read a different field.
        /// </summary>
        string documentmnumber;
        /// <summary>
        /// PreDocument and PrePreDocument each pair a date with a number, and both pairs are
        /// independent fields. A row can carry PreDocumentNumber with PreDocumentDate left at
        /// DateTime.MinValue, or the reverse. Nothing here links a number to its date, or either
        /// pair to DocumentNumber.
        /// </summary>
        DateTime predocumentdate;
        string predocumentnumber;
        string referencenumber;
        DateTime referencedate;
        /// <summary>
        /// PartyId sits here while PartyCode, PartyName and PartyShortName are declared much
        /// further down, and AccountCode and AccountName sit beside it. None of these fields is
        /// derived from another. A row can hold PartyId 12 with AccountCode and PartyCode carrying
        /// different text, and the setters accept that.
        /// </summary>
        int partyid;
        string accountcode;
        string accountname;
        int partybranchid;
        string partybranchcode;
        string partybranchname;
        string partybranchshortname;
        /// <summary>
        /// AddressId and the five address lines are separate, and any line may be null. string.Join
        /// with ", " turns a null into an empty entry, so the lines "A", "B", null, "D", "E" join
        /// as "A, B, , D, E". A formatter that wants no gaps has to filter out null and empty lines
        /// first.
        /// </summary>
        int addressid;
        string addressline1;
        string addressline2;
        string addressline3;
        string addressline4;
        string addressline5;
        /// <summary>
        /// City and country each hold an Id, a Code and a Name, stored apart from AddressId and
        /// from each other. No setter cross-checks them, so CountryId 0 with CountryName set, or
        /// the other way round, is accepted.
        /// </summary>
        int cityid;
        string citycode;
        string cityname;
        int countryid;
        string countrycode;
        string countryname;
        /// <summary>
        /// Phone, Mobile, Fax, Web and Mail are free text with no format check. An empty string, a
        /// null, and a value with spaces or symbols are all stored unchanged.
        /// </summary>
        string phone;
        string mobile;
        string fax;
        string web;
        string mail;
        /// <summary>
        /// The tax identifiers are strings rather than numbers, so leading zeros and letters
        /// survive intact. A value such as "0123" reads back as "0123", where an int would hold
        /// 123. Comparing two of them is a string comparison, which is case-sensitive under ordinal
        /// rules.
        /// </summary>
        string vattinnumber;
        string vatcstnumber;
        string pan;
        string tan;
        string servicetaxnumber;
        string partyreferencenumber;
        DateTime partyreferencedate;
        string dutypaidbillnumber;
        DateTime dutypaidbilldate;
        /// <summary>
        /// VehicleId is an int and VehicleNumber a string, and the two are set separately. An Id
        /// with a null number, or a number with Id 0, is accepted without complaint.
        /// </summary>
        int vehicleid;
        string vehiclenumber;
        string specialinstruction;
        string deliveryinstructions;
        /// <summary>
        /// Item and item group follow the same Id, Code, Name pattern, and ItemDescription is a
        /// further, separate text field. Changing ItemId leaves ItemCode, ItemName and the group
        /// fields as they were.
        /// </summary>
        int itemid;
        string itemcode;
        string itemname;
        int itemgroupid;
        string itemgroupcode;
        string itemgroupname;
        /// <summary>
        /// PackNumberId and PackNumber are set independently. MINPackNumber and MAXPackNumber are
        /// not computed from PackNumber across rows, so a slip whose rows carry packs "3", "7" and
        /// "12" keeps whatever min and max the filler assigned.
        /// </summary>
        int packnumberid;
        string packnumber;
        /// <summary>
        /// The header weights here and the pack-detail weights below are independent fields.
        /// Nothing ties GrossWeight to the sum of PackDetailGrossWeight across rows, nor requires
        /// NetWeight to stay at or below GrossWeight.
        /// </summary>
        decimal grossweight;
        decimal netweight;
        decimal packdetailgrossweight;
        decimal packdetailnetweight;
        int packdetailexciseslno;
        /// <summary>
        /// Pick, GoodQuantity, NetQuantity, Quantity and LotQuantity are stored separately, and no
        /// relation between them is enforced. A row can carry Quantity 10 with NetQuantity 12
        /// without complaint.
        /// </summary>
        decimal pick;
        decimal goodquantity;
        decimal netquantity;
        decimal quantity;
        /// <summary>
        /// LotNumber and PackLotNumber are two distinct strings, and setting one does not copy into
        /// the other. LotQuantity further down is likewise independent of both.
        /// </summary>
        string lotnumber;
        /// <summary>
        /// TotalPacks is a decimal, while the order DTOs keep Packs as an int. Copying between them
        /// needs an explicit conversion, which fails for values with a fraction.
        /// </summary>
        decimal totalpacks;
        string packlotnumber;
        /// <summary>
        /// The CEX min and max values are ints, while the pack number min and max are strings. A
        /// string compares character by character, so "10" sorts before "9".
        /// </summary>
        int cexmaxnumber;
        /// <summary>
        /// No check keeps CEXMinNumber and CEXMaxNumber in order, so CEXMinNumber 20 with
        /// CEXMaxNumber 10 is stored as is. A reader working out a count as max minus min plus one
        /// would get 10 − 20 + 1 = −9 for that row.
        /// </summary>
        int cexminnumber;
        string maxpacknumber;
        string minpacknumber;
        string drivername;
        string containerno;
        string itemdescription;
        string uomcode;
        DateTime prepredocumentdate;
        string prepredocumentnumber;
        /// <summary>
        /// StoreCode and StoreName form one store pair, while FromStoreCode, FromStoreName,
        /// ToStoreCode and ToStoreName form two more. The three pairs are unrelated fields, so a
        /// row can set the from and to pairs and leave StoreCode null, or the reverse.
        /// </summary>
        string storecode;
        string storename;
        /// <summary>
        /// BillValue and BillValueDetail are set independently. The header value is not recomputed
        /// from the detail values.
        /// </summary>
        decimal billvalue;
        decimal billvaluedetail;
        /// <summary>
        /// If header values are repeated on several rows that share a DocumentId, nothing here
        /// keeps those copies equal. One such row can carry a different HeadRemarks, DocumentDate
        /// or BillValue from another.
        /// </summary>
        string headremarks;
        /// <summary>
        /// CurrencyCode is the only currency marker on the row. Amount fields carry bare decimals,
        /// whether or not their names end in Fc. Nothing here converts between those fields or ties
        /// them to this code.
        /// </summary>
        string currencycode;
        /// <summary>
        /// LRDate and LRNumber are declared apart and set independently, so either may be present
        /// without the other.
        /// </summary>
        DateTime lrdate;
        decimal lotquantity;
        /// <summary>
        /// MRPRate and ItemPostedCost are decimals, which hold base-ten fractions exactly. Here 0.1
        /// plus 0.2 sums to exactly 0.3, rather than the nearby binary value a double would give.
        /// </summary>
        decimal mrprate;
        decimal itempostedcost;
        string partycode;
        string partyname;
        string partyshortname;
        /// <summary>
        /// BasicAfterDisc is stored, not calculated. With Rate 50 and Quantity 4, nothing on the
        /// row produces 200, and no discount is applied. The field holds only what the filler
        /// wrote.
        /// </summary>
        decimal basicafterdisc;
        decimal rate;
        decimal prerate;
        /// <summary>
        /// PreRate and PreGrossWeight sit beside Rate and GrossWeight without any link. Changing
        /// Rate leaves PreRate unchanged, and the setters never copy an old Rate into PreRate.
        /// </summary>
        decimal pregrossweight;
        /// <summary>
        /// The list stays null until assigned, so callers must null-check it before iterating. The
        /// setter stores the given reference, so later changes to that list show through this
        /// property.
        /// </summary>
        IList<MMPackingSlipChargesDTO> mmpackingslipchargesarray;
        /// <summary>
        /// LRNumber, TransporterName and TransporterCode are three free strings. A transporter code
        /// with no name, or a name with no code, is accepted.
        /// </summary>
        string lrnumber;
        string transportername;
        string transportercode;
        /// <summary>
        /// The plus and minus amount fields only hold figures; no net is computed from them. For
        /// example, ItemBasicValue 100 with ItemPlus 18 and ItemMinus 5 leaves ItemNetValue at
        /// whatever was assigned, not 113.
        /// </summary>
        decimal itemamountplusfc;
        decimal itemamountminusfc;
        decimal itemotheramountminusfc;
        decimal itemotheramountplusfc;
        decimal itemotherplus;
        decimal itemotherminus;
        decimal itemplus;
        decimal itemminus;
        decimal itembasicvalue;
        decimal itemnetvalue;
        /// <summary>
        /// The totals are not derived from the item values on this row or on others. Two rows with
        /// ItemNetValue 100 and 200 keep the TotalNetValue they were given, which need not be 300.
        /// </summary>
        decimal totalitembasicvalue;
        decimal totalnetvalue;
        /// <summary>
        /// A row where FromStoreCode equals ToStoreCode is accepted, because no comparison is made
        /// between the from and to pairs. The same holds when one pair is filled and the other left
        /// null.
        /// </summary>
        string fromstorecode;
        string fromstorename;
        string tostorename;
        string tostorecode;
        /// <summary>
        /// EngineNumber, ChassisNumber and VIN are independent strings. Two rows can share an
        /// EngineNumber, or carry a null VIN, without any check here.
        /// </summary>
        string enginenumber;
        string chassisnumber;
        /// <summary>
        /// CustomerId sits alongside PartyId, and the two are not linked or checked against each
        /// other here.
        /// </summary>
        int customerid;
        /// <summary>
        /// The model, seating, colour, OEM model code and status fields are plain strings with no
        /// list of allowed values. "Active", "active" and an empty string are three different
        /// stored values.
        /// </summary>
        string modelgroup;
        string modelvariant;
        string seating;
        string color;
        string oemmodelcode;
        /// <summary>
        /// hsncode backs the SOLVOFENCode property. Renaming either side needs the other renamed
        /// too, and a search for the field's name will not turn up the property's name.
        /// </summary>
        string hsncode;
        string vehiclestatus;
        string logicalstatus;
        /// <summary>
        /// AllotedtoOTFID, VehicleInvoiceID and CustomerId are int ids held as bare numbers. The
        /// row stores 0 when one is unset, and it never loads the record a number points to.
        /// </summary>
        int allotedtootfid;
        int vehicleinvoiceid;
        DateTime vehicleinvoicedate;
        string grnnumber;
        DateTime grndate;
        /// <summary>
        /// NETDEALERPRICE is one more stored decimal. It is not compared with Rate, MRPRate or
        /// ItemPostedCost, so any ordering between those prices is up to the filler.
        /// </summary>
        decimal netdealerprice;
        string vin;
        string blnumber;
        string sbnumber;
        string vesselno;
        string cexcisesealno;
        string qualityremarks;
        /// <summary>
        /// This property, like every accessor below, is a direct pass-through with no validation.
        /// Nulls, empty strings and negative amounts are all stored as given.
        /// </summary>
        public string PartyShortName
        {
            get
            {
                return partyshortname;
            }

            set
            {
                partyshortname = value;
            }
        }

        /// <summary>
        /// Like every property of this class, it neither rounds nor rescales. A value assigned as
        /// 12.500 reads back as 12.500, because decimal keeps trailing zeros in its scale, and this
        /// shows when the value is turned into text.
        /// </summary>
        public decimal MRPRate
        {
            get
            {
                return mrprate;
            }

            set
            {
                mrprate = value;
            }
        }

        public decimal ItemPostedCost
        {
            get
            {
                return itempostedcost;
            }

            set
            {
                itempostedcost = value;
            }
        }

        public string PartyCode
        {
            get
            {
                return partycode;
            }

            set
            {
                partycode = value;
            }
        }

        public string PartyName
        {
            get
            {
                return partyname;
            }

            set
            {
                partyname = value;
            }
        }

        /// <summary>
        /// DriverName and ContainerNo take any string. Assigning null simply clears them, and
        /// reading them back then gives null rather than an empty string.
        /// </summary>
        public string DriverName
        {
            get
            {
                return drivername;
            }

            set
            {
                drivername = value;
            }
        }

        public string ContainerNo
        {
            get
            {
                return containerno;
            }

            set
            {
                containerno = value;
            }
        }

        /// <summary>
        /// This property is compared as a string, and it is a separate value from CEXMaxNumber.
        /// </summary>
        public string MAXPackNumber
        {
            get
            {
                return maxpacknumber;
            }

            set
            {
                maxpacknumber = value;
            }
        }

        public string MINPackNumber
        {
            get
            {
                return minpacknumber;
            }

            set
            {
                minpacknumber = value;
            }
        }

        /// <summary>
        /// An explicit (int) cast of TotalPacks truncates toward zero: 3.7 becomes 3 and −3.7
        /// becomes −3. The cast throws OverflowException only when the value lies outside the int
        /// range.
        /// </summary>
        public decimal TotalPacks
        {
            get
            {
                return totalpacks;
            }

            set
            {
                totalpacks = value;
            }
        }
        public string LotNumber
        {
            get
            {
                return lotnumber;
            }

            set
            {
                lotnumber = value;
            }
        }
        public string PackLotNumber
        {
            get
            {
                return packlotnumber;
            }

            set
            {
                packlotnumber = value;
            }
        }

        /// <summary>
        /// CEXMinNumber and CEXMaxNumber are set separately, so setting the min first or the max
        /// first gives the same row. There is no order requirement, and nothing swaps the two when
        /// min exceeds max.
        /// </summary>
        public int CEXMinNumber
        {
            get
            {
                return cexminnumber;
            }

            set
            {
                cexminnumber = value;
            }
        }

        public int CEXMaxNumber
        {
            get
            {
                return cexmaxnumber;
            }

            set
            {
                cexmaxnumber = value;
            }
        }

        /// <summary>
        /// Rows whose DocumentId was never set all read 0. Grouping rows by this value therefore
        /// gathers every unfilled row into one group with id 0.
        /// </summary>
        public int DocumentId
        {
            get
            {
                return documentid;
            }

            set
            {
                documentid = value;
            }
        }


        public int BIZTransactionTypeId
        {
            get
            {
                return biztransactiontypeid;
            }

            set
            {
                biztransactiontypeid = value;
            }
        }


        public string BIZTransactionTypeCode
        {
            get
            {
                return biztransactiontypecode;
            }

            set
            {
                biztransactiontypecode = value;
            }
        }


        public string BIZTransactionTypeName
        {
            get
            {
                return biztransactiontypeName;
            }

            set
            {
                biztransactiontypeName = value;
            }
        }


        public int OrganizationUnitId
        {
            get
            {
                return organizationunitid;
            }

            set
            {
                organizationunitid = value;
            }
        }


        public string OrganizationUnitCode
        {
            get
            {
                return organizationunitcode;
            }

            set
            {
                organizationunitcode = value;
            }
        }


        public string OrganizationUnitName
        {
            get
            {
                return organizationunitname;
            }

            set
            {
                organizationunitname = value;
            }
        }


        public int PeriodId
        {
            get
            {
                return periodid;
            }

            set
            {
                periodid = value;
            }
        }


        public string PeriodCode
        {
            get
            {
                return periodcode;
            }

            set
            {
                periodcode = value;
            }
        }


        public string PeriodName
        {
            get
            {
                return periodname;
            }

            set
            {
                periodname = value;
            }
        }


        /// <summary>
        /// DocumentDate returns the assigned DateTime untouched, including its Kind. A Utc value
        /// stays Utc and a Local value stays Local, since no conversion happens here.
        /// </summary>
        public DateTime DocumentDate
        {
            get
            {
                return documentdate;
            }

            set
            {
                documentdate = value;
            }
        }


        /// <summary>
        /// This property reads and writes the field documentmnumber. Keep that pairing if either
        /// name changes.
        /// </summary>
        public string DocumentNumber
        {
            get
            {
                return documentmnumber;
            }

            set
            {
                documentmnumber = value;
            }
        }


        public DateTime PreDocumentDate
        {
            get
            {
                return predocumentdate;
            }

            set
            {
                predocumentdate = value;
            }
        }


        /// <summary>
        /// PreDocumentNumber is a separate string from DocumentNumber. Equal values on both are
        /// accepted, as is a null on either.
        /// </summary>
        public string PreDocumentNumber
        {
            get
            {
                return predocumentnumber;
            }

            set
            {
                predocumentnumber = value;
            }
        }


        public string ReferenceNumber
        {
            get
            {
                return referencenumber;
            }

            set
            {
                referencenumber = value;
            }
        }


        public DateTime ReferenceDate
        {
            get
            {
                return referencedate;
            }

            set
            {
                referencedate = value;
            }
        }


        public int PartyId
        {
            get
            {
                return partyid;
            }

            set
            {
                partyid = value;
            }
        }


        public string AccountCode
        {
            get
            {
                return accountcode;
            }

            set
            {
                accountcode = value;
            }
        }


        public string AccountName
        {
            get
            {
                return accountname;
            }

            set
            {
                accountname = value;
            }
        }


        public int PartyBranchId
        {
            get
            {
                return partybranchid;
            }

            set
            {
                partybranchid = value;
            }
        }


        public string PartyBranchCode
        {
            get
            {
                return partybranchcode;
            }

            set
            {
                partybranchcode = value;
            }
        }


        public string PartyBranchName
        {
            get
            {
                return partybranchname;
            }

            set
            {
                partybranchname = value;
            }
        }


        public string PartyBranchShortName
        {
            get
            {
                return partybranchshortname;
            }

            set
            {
                partybranchshortname = value;
            }
        }


        public int AddressId
        {
            get
            {
                return addressid;
            }

            set
            {
                addressid = value;
            }
        }


        public string AddressLine1
        {
            get
            {
                return addressline1;
            }

            set
            {
                addressline1 = value;
            }
        }


        public string AddressLine2
        {
            get
            {
                return addressline2;
            }

            set
            {
                addressline2 = value;
            }
        }


        public string AddressLine3
        {
            get
            {
                return addressline3;
            }

            set
            {
                addressline3 = value;
            }
        }


        public string AddressLine4
        {
            get
            {
                return addressline4;
            }

            set
            {
                addressline4 = value;
            }
        }


        public string AddressLine5
        {
            get
            {
                return addressline5;
            }

            set
            {
                addressline5 = value;
            }
        }


        public int CityId
        {
            get
            {
                return cityid;
            }

            set
            {
                cityid = value;
            }
        }


        public string CityCode
        {
            get
            {
                return citycode;
            }

            set
            {
                citycode = value;
            }
        }


        public string CityName
        {
            get
            {
                return cityname;
            }

            set
            {
                cityname = value;
            }
        }


        public int CountryId
        {
            get
            {
                return countryid;
            }

            set
            {
                countryid = value;
            }
        }


        public string CountryCode
        {
            get
            {
                return countrycode;
            }

            set
            {
                countrycode = value;
            }
        }


        public string CountryName
        {
            get
            {
                return countryname;
            }

            set
            {
                countryname = value;
            }
        }


        public string Phone
        {
            get
            {
                return phone;
            }

            set
            {
                phone = value;
            }
        }


        public string Mobile
        {
            get
            {
                return mobile;
            }

            set
            {
                mobile = value;
            }
        }


        public string Fax
        {
            get
            {
                return fax;
            }

            set
            {
                fax = value;
            }
        }


        public string Web
        {
            get
            {
                return web;
            }

            set
            {
                web = value;
            }
        }


        public string Mail
        {
            get
            {
                return mail;
            }

            set
            {
                mail = value;
            }
        }


        /// <summary>
        /// VATTINNumber and VATCSTNumber are separate strings. A party with one and not the other
        /// leaves the other null.
        /// </summary>
        public string VATTINNumber
        {
            get
            {
                return vattinnumber;
            }

            set
            {
                vattinnumber = value;
            }
        }


        public string VATCSTNumber
        {
            get
            {
                return vatcstnumber;
            }

            set
            {
                vatcstnumber = value;
            }
        }


        public string PAN
        {
            get
            {
                return pan;
            }

            set
            {
                pan = value;
            }
        }


        public string TAN
        {
            get
            {
                return tan;
            }

            set
            {
                tan = value;
            }
        }


        public string ServiceTaxNumber
        {
            get
            {
                return servicetaxnumber;
            }

            set
            {
                servicetaxnumber = value;
            }
        }


        public string PartyReferenceNumber
        {
            get
            {
                return partyreferencenumber;
            }

            set
            {
                partyreferencenumber = value;
            }
        }


        public DateTime PartyReferenceDate
        {
            get
            {
                return partyreferencedate;
            }

            set
            {
                partyreferencedate = value;
            }
        }


        public string DutyPaidBillNumber
        {
            get
            {
                return dutypaidbillnumber;
            }

            set
            {
                dutypaidbillnumber = value;
            }
        }


        public DateTime DutyPaidBillDate
        {
            get
            {
                return dutypaidbilldate;
            }

            set
            {
                dutypaidbilldate = value;
            }
        }


        public int VehicleId
        {
            get
            {
                return vehicleid;
            }

            set
            {
                vehicleid = value;
            }
        }


        public string VehicleNumber
        {
            get
            {
                return vehiclenumber;
            }

            set
            {
                vehiclenumber = value;
            }
        }


        public string SpecialInstruction
        {
            get
            {
                return specialinstruction;
            }

            set
            {
                specialinstruction = value;
            }
        }


        public string DeliveryInstructions
        {
            get
            {
                return deliveryinstructions;
            }

            set
            {
                deliveryinstructions = value;
            }
        }


        public int ItemId
        {
            get
            {
                return itemid;
            }

            set
            {
                itemid = value;
            }
        }


        public string ItemCode
        {
            get
            {
                return itemcode;
            }

            set
            {
                itemcode = value;
            }
        }


        public string ItemName
        {
            get
            {
                return itemname;
            }

            set
            {
                itemname = value;
            }
        }


        public int ItemGroupId
        {
            get
            {
                return itemgroupid;
            }

            set
            {
                itemgroupid = value;
            }
        }


        public string ItemGroupCode
        {
            get
            {
                return itemgroupcode;
            }

            set
            {
                itemgroupcode = value;
            }
        }


        public string ItemGroupName
        {
            get
            {
                return itemgroupname;
            }

            set
            {
                itemgroupname = value;
            }
        }


        public int PackNumberId
        {
            get
            {
                return packnumberid;
            }

            set
            {
                packnumberid = value;
            }
        }


        /// <summary>
        /// PackNumber is text, so "007" and "7" are different values. Matching packs by number has
        /// to compare the same text form on both sides.
        /// </summary>
        public string PackNumber
        {
            get
            {
                return packnumber;
            }

            set
            {
                packnumber = value;
            }
        }


        /// <summary>
        /// The header gross weight is independent of PackDetailGrossWeight and PreGrossWeight.
        /// </summary>
        public decimal GrossWeight
        {
            get
            {
                return grossweight;
            }

            set
            {
                grossweight = value;
            }
        }


        public decimal NetWeight
        {
            get
            {
                return netweight;
            }

            set
            {
                netweight = value;
            }
        }

        /// <summary>
        /// GoodQuantity and NetQuantity are stored as given. Negative values, and fractions such as
        /// 2.5, are accepted without rounding.
        /// </summary>
        public decimal GoodQuantity
        {
            get
            {
                return goodquantity;
            }

            set
            {
                goodquantity = value;
            }
        }


        public decimal NetQuantity
        {
            get
            {
                return netquantity;
            }

            set
            {
                netquantity = value;
            }
        }


        /// <summary>
        /// Quantity is not validated against Pick, GoodQuantity or NetQuantity.
        /// </summary>
        public decimal Quantity
        {
            get
            {
                return quantity;
            }

            set
            {
                quantity = value;
            }
        }
        public decimal Pick
        {
            get
            {
                return pick;
            }

            set
            {
                pick = value;
            }
        }
        public decimal Rate
        {
            get
            {
                return rate;
            }

            set
            {
                rate = value;
            }
        }

        public decimal PreRate
        {
            get
            {
                return prerate;
            }

            set
            {
                prerate = value;
            }
        }

        public decimal PackDetailGrossWeight
        {
            get
            {
                return packdetailgrossweight;
            }

            set
            {
                packdetailgrossweight = value;
            }
        }


        public decimal PackDetailNetWeight
        {
            get
            {
                return packdetailnetweight;
            }

            set
            {
                packdetailnetweight = value;
            }
        }


        /// <summary>
        /// PackDetailExciseSlno is an int, separate from the int CEX min and max. No check keeps it
        /// inside that range, so a serial of 50 with min 10 and max 20 is stored.
        /// </summary>
        public int PackDetailExciseSlno
        {
            get
            {
                return packdetailexciseslno;
            }

            set
            {
                packdetailexciseslno = value;
            }
        }
        public decimal PreGrossWeight
        {
            get
            {
                return pregrossweight;
            }

            set
            {
                pregrossweight = value;
            }
        }


        /// <summary>
        /// This property can return null when no charges were assigned. Because the same list
        /// instance is exposed, changes made through it affect every holder of that reference.
        /// </summary>
        public IList<MMPackingSlipChargesDTO> MMPackingSlipChargesArray
        {
            get
            {
                return mmpackingslipchargesarray;
            }

            // Assigning an array works because arrays implement IList<T>. Calling Add on that list
            // later throws NotSupportedException, because an array's size is fixed.
            set
            {
                mmpackingslipchargesarray = value;
            }
        }


        public string LRNumber
        {
            get
            {
                return lrnumber;
            }

            set
            {
                lrnumber = value;
            }
        }


        public string TransporterName
        {
            get
            {
                return transportername;
            }

            set
            {
                transportername = value;
            }
        }


        public string TransporterCode
        {
            get
            {
                return transportercode;
            }

            set
            {
                transportercode = value;
            }
        }


        /// <summary>
        /// The four Fc amount properties and the four plus and minus properties without Fc are
        /// eight independent decimals. Setting ItemAmountPlusFc to 18 leaves ItemPlus at its own
        /// value, with no conversion between them.
        /// </summary>
        public decimal ItemAmountPlusFc
        {
            get
            {
                return itemamountplusfc;
            }

            set
            {
                itemamountplusfc = value;
            }
        }


        public decimal ItemAmountMinusFc
        {
            get
            {
                return itemamountminusfc;
            }

            set
            {
                itemamountminusfc = value;
            }
        }


        public decimal ItemOtherAmountMinusFc
        {
            get
            {
                return itemotheramountminusfc;
            }

            set
            {
                itemotheramountminusfc = value;
            }
        }


        public decimal ItemOtherAmountPlusFc
        {
            get
            {
                return itemotheramountplusfc;
            }

            set
            {
                itemotheramountplusfc = value;
            }
        }


        public decimal ItemOtherMinus
        {
            get
            {
                return itemotherminus;
            }

            set
            {
                itemotherminus = value;
            }
        }


        public decimal ItemOtherPlus
        {
            get
            {
                return itemotherplus;
            }

            set
            {
                itemotherplus = value;
            }
        }


        public decimal ItemPlus
        {
            get
            {
                return itemplus;
            }

            set
            {
                itemplus = value;
            }
        }


        public decimal ItemMinus
        {
            get
            {
                return itemminus;
            }

            set
            {
                itemminus = value;
            }
        }


        public decimal ItemBasicValue
        {
            get
            {
                return itembasicvalue;
            }

            set
            {
                itembasicvalue = value;
            }
        }


        public decimal ItemNetValue
        {
            get
            {
                return itemnetvalue;
            }

            set
            {
                itemnetvalue = value;
            }
        }


        /// <summary>
        /// Nothing sums the item values into this total; it holds only what was assigned.
        /// </summary>
        public decimal TotalItemBasicValue
        {
            get
            {
                return totalitembasicvalue;
            }

            set
            {
                totalitembasicvalue = value;
            }
        }


        /// <summary>
        /// TotalNetValue is not computed from ItemNetValue, so the filler is responsible for
        /// keeping them consistent.
        /// </summary>
        public decimal TotalNetValue
        {
            get
            {
                return totalnetvalue;
            }

            set
            {
                totalnetvalue = value;
            }
        }


        public decimal BillValue
        {
            get
            {
                return billvalue;
            }

            set
            {
                billvalue = value;
            }
        }


        public decimal BillValueDetail
        {
            get
            {
                return billvaluedetail;
            }

            set
            {
                billvaluedetail = value;
            }
        }


        public string PrePreDocumentNumber
        {
            get
            {
                return prepredocumentnumber;
            }

            set
            {
                prepredocumentnumber = value;
            }
        }


        public DateTime PrePreDocumentDate
        {
            get
            {
                return prepredocumentdate;
            }

            set
            {
                prepredocumentdate = value;
            }
        }


        public string ItemDescription
        {
            get
            {
                return itemdescription;
            }

            set
            {
                itemdescription = value;
            }
        }


        public string UOMCode
        {
            get
            {
                return uomcode;
            }

            set
            {
                uomcode = value;
            }
        }


        /// <summary>
        /// CurrencyCode accepts any string, including null and mixed case. "EUR" and "eur" are
        /// different values to any ordinal comparison.
        /// </summary>
        public string CurrencyCode
        {
            get
            {
                return currencycode;
            }

            set
            {
                currencycode = value;
            }
        }


        public string StoreCode
        {
            get
            {
                return storecode;
            }

            set
            {
                storecode = value;
            }
        }


        public string StoreName
        {
            get
            {
                return storename;
            }

            set
            {
                storename = value;
            }
        }


        public string HeadRemarks
        {
            get
            {
                return headremarks;
            }

            set
            {
                headremarks = value;
            }
        }


        public DateTime LRDate
        {
            get
            {
                return lrdate;
            }

            set
            {
                lrdate = value;
            }
        }


        /// <summary>
        /// LotQuantity is independent of Quantity and of LotNumber. A row with a null LotNumber can
        /// still carry LotQuantity 5.
        /// </summary>
        public decimal LotQuantity
        {
            get
            {
                return lotquantity;
            }

            set
            {
                lotquantity = value;
            }
        }


        public decimal BasicAfterDisc
        {
            get
            {
                return basicafterdisc;
            }

            set
            {
                basicafterdisc = value;
            }
        }


        public string FromStoreCode
        {
            get
            {
                return fromstorecode;
            }

            set
            {
                fromstorecode = value;
            }
        }


        public string FromStoreName
        {
            get
            {
                return fromstorename;
            }

            set
            {
                fromstorename = value;
            }
        }


        public string ToStoreCode
        {
            get
            {
                return tostorecode;
            }

            set
            {
                tostorecode = value;
            }
        }


        public string ToStoreName
        {
            get
            {
                return tostorename;
            }

            set
            {
                tostorename = value;
            }
        }


        public string EngineNumber
        {
            get
            {
                return enginenumber;
            }

            set
            {
                enginenumber = value;
            }
        }


        public string ChassisNumber
        {
            get
            {
                return chassisnumber;
            }

            set
            {
                chassisnumber = value;
            }
        }


        public int CustomerId
        {
            get
            {
                return customerid;
            }

            set
            {
                customerid = value;
            }
        }


        /// <summary>
        /// The property names in this block use mixed casing, such as MODELGROUP,
        /// VEHICLEInvoiceDate and GRNNUMBER. Type.GetProperty matches names case-sensitively by
        /// default, so code that looks these up by name must use the exact spelling.
        /// </summary>
        public string MODELGROUP
        {
            get
            {
                return modelgroup;
            }

            set
            {
                modelgroup = value;
            }
        }


        public string ModelVariant
        {
            get
            {
                return modelvariant;
            }

            set
            {
                modelvariant = value;
            }
        }


        public string Seating
        {
            get
            {
                return seating;
            }

            set
            {
                seating = value;
            }
        }


        public string Color
        {
            get
            {
                return color;
            }

            set
            {
                color = value;
            }
        }


        public string OEMModelCode
        {
            get
            {
                return oemmodelcode;
            }

            set
            {
                oemmodelcode = value;
            }
        }


        /// <summary>
        /// Both the getter and the setter use the field hsncode. No field with the property's own
        /// name exists, so the two names must be kept paired by hand.
        /// </summary>
        public string SOLVOFENCode
        {
            get
            {
                return hsncode;
            }

            set
            {
                hsncode = value;
            }
        }


        /// <summary>
        /// VehicleStatus and LogicalStatus are two status strings set independently. A row can
        /// carry any pairing of them, including one filled and one null.
        /// </summary>
        public string VehicleStatus
        {
            get
            {
                return vehiclestatus;
            }

            set
            {
                vehiclestatus = value;
            }
        }


        public string LogicalStatus
        {
            get
            {
                return logicalstatus;
            }

            set
            {
                logicalstatus = value;
            }
        }


        /// <summary>
        /// The name is used exactly as spelled, with a lower-case "to" inside it. Callers and any
        /// lookup by name must match that spelling.
        /// </summary>
        public int AllotedtoOTFID
        {
            get
            {
                return allotedtootfid;
            }

            set
            {
                allotedtootfid = value;
            }
        }


        public int VehicleInvoiceID
        {
            get
            {
                return vehicleinvoiceid;
            }

            set
            {
                vehicleinvoiceid = value;
            }
        }


        /// <summary>
        /// VEHICLEInvoiceDate and VehicleInvoiceID are separate fields. An invoice id of 0 can sit
        /// beside a real date, and a real id beside DateTime.MinValue.
        /// </summary>
        public DateTime VEHICLEInvoiceDate
        {
            get
            {
                return vehicleinvoicedate;
            }

            set
            {
                vehicleinvoicedate = value;
            }
        }


        public string GRNNUMBER
        {
            get
            {
                return grnnumber;
            }

            set
            {
                grnnumber = value;
            }
        }


        /// <summary>
        /// GRNDATE and GRNNUMBER are independent, so either may be present alone.
        /// </summary>
        public DateTime GRNDATE
        {
            get
            {
                return grndate;
            }

            set
            {
                grndate = value;
            }
        }


        public decimal NETDEALERPRICE
        {
            get
            {
                return netdealerprice;
            }

            set
            {
                netdealerprice = value;
            }
        }


        public string VIN
        {
            get
            {
                return vin;
            }

            set
            {
                vin = value;
            }
        }


        /// <summary>
        /// BLNumber, SBNumber and VesselNO are free strings with no cross-checks. Any mix of null
        /// and filled values is accepted.
        /// </summary>
        public string BLNumber
        {
            get
            {
                return blnumber;
            }

            set
            {
                blnumber = value;
            }
        }


        public string SBNumber
        {
            get
            {
                return sbnumber;
            }

            set
            {
                sbnumber = value;
            }
        }


        public string VesselNO
        {
            get
            {
                return vesselno;
            }

            set
            {
                vesselno = value;
            }
        }


        /// <summary>
        /// CexciseSealNo is a string, unlike the int CEX min and max numbers. It therefore keeps
        /// any leading zeros and letters, and it is not range-checked against them.
        /// </summary>
        public string CexciseSealNo
        {
            get
            {
                return cexcisesealno;
            }

            set
            {
                cexcisesealno = value;
            }
        }


        /// <summary>
        /// QualityRemarks, like HeadRemarks, has no length limit in this class. A remark of any
        /// length, including an empty one, is stored and read back unchanged.
        /// </summary>
        public string QualityRemarks
        {
            get
            {
                return qualityremarks;
            }

            set
            {
                qualityremarks = value;
            }
        }
    }
}
