/*
 * Gathers in one flat object the values a barcode record can draw on: barcode quantities and
 * settings, item, SKU, pack and lot identifiers, descriptions and groupings, dates, company and
 * unit text, audit stamps, and document and party details. Every property is a plain get/set over
 * its own private field, so no value is derived from or checked against another. A small struct at
 * the end pairs an integer id with a code for pick lists.
 */
using System;

namespace TalraVia.DTO.BarCode
{
    /// <summary>
    /// Unset members keep their type defaults: 0 for numeric ids and quantities, null for strings
    /// and DateTime.MinValue for dates. So a zero id cannot be told apart from a missing one here.
    /// </summary>
    public class BarCodeDTO
    {
        private int barcodeid;
        public int BarCodeId
        {
            get { return barcodeid; }
            set { barcodeid = value; }
        }

        /// <summary>
        /// The barcode text is stored as given: it is null on a new object, and no length or format
        /// is checked when it is set.
        /// </summary>
        private string barcodecode;
        public string BarCodeCode
        {
            get { return barcodecode; }
            set { barcodecode = value; }
        }

        /// <summary>
        /// BarCodePackQuantity and BarCodeQuantity are decimal, while the double pair below is
        /// stored separately; setting one of a pair never updates the other.
        /// </summary>
        private decimal barcodepackquantity;
        public decimal BarCodePackQuantity
        {
            get { return barcodepackquantity; }
            set { barcodepackquantity = value; }
        }

        private decimal barcodequantity;
        public decimal BarCodeQuantity
        {
            get { return barcodequantity; }
            set { barcodequantity = value; }
        }

        /// <summary>
        /// Holds a double value only if the caller writes it; for example, setting
        /// BarCodePackQuantity to 12.5 leaves this at 0.0 until it is assigned too.
        /// </summary>
        private double barcodepackquantitys;
        public double BarCodePackQuantitys
        {
            get { return barcodepackquantitys; }
            set { barcodepackquantitys = value; }
        }

        private double barcodequantitys;
        public double BarCodeQuantitys
        {
            get { return barcodequantitys; }
            set { barcodequantitys = value; }
        }

        /// <summary>
        /// Stored as a byte, so only values 0 through 255 fit, and no mapping from these values to
        /// names is kept in this class.
        /// </summary>
        private byte barcodetype;
        public byte BarCodeType
        {
            get { return barcodetype; }
            set { barcodetype = value; }
        }

        private string barcodedescription;
        public string BarCodeDescription
        {
            get { return barcodedescription; }
            set { barcodedescription = value; }
        }

        /// <summary>
        /// Item, SKU, pack, pack number and lot each come as an integer id followed by text fields.
        /// Nothing here keeps an id and its code in step, so a caller that changes an id also has
        /// to update the matching code and name.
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

        private int packid;
        public int PackId
        {
            get { return packid; }
            set { packid = value; }
        }

        private string packcode;
        public string PackCode
        {
            get { return packcode; }
            set { packcode = value; }
        }

        private string packname;
        public string PackName
        {
            get { return packname; }
            set { packname = value; }
        }

        private int packnumberid;
        public int PackNumberId
        {
            get { return packnumberid; }
            set { packnumberid = value; }
        }

        /// <summary>
        /// Kept as a string while PackNumberId is an int, so leading zeros or letters in the number
        /// are kept as written.
        /// </summary>
        private string packnumbernumber;
        public string PackNumberNumber
        {
            get { return packnumbernumber; }
            set { packnumbernumber = value; }
        }

        private int lotid;
        public int LotId
        {
            get { return lotid; }
            set { lotid = value; }
        }

        /// <summary>
        /// Lot text paired with LotId above; the two are set independently.
        /// </summary>
        private string lotlotnumber;
        public string LotLotNumber
        {
            get { return lotlotnumber; }
            set { lotlotnumber = value; }
        }

        /// <summary>
        /// Stored beside ItemShortName as a separate value, and neither falls back to the other
        /// when null.
        /// </summary>
        private string newitemshortname;
        public string NewItemShortName
        {
            get { return newitemshortname; }
            set { newitemshortname = value; }
        }

        private string itemshortname;
        public string ItemShortName
        {
            get { return itemshortname; }
            set { itemshortname = value; }
        }

        private string itemdescription;
        public string ItemDescription
        {
            get { return itemdescription; }
            set { itemdescription = value; }
        }

        private string itemcataloguenumber;
        public string ItemCatalogueNumber
        {
            get { return itemcataloguenumber; }
            set { itemcataloguenumber = value; }
        }

        /// <summary>
        /// Decimal keeps money amounts exact in base ten: 0.1 + 0.2 gives exactly 0.3, which a
        /// double would not.
        /// </summary>
        private decimal itemmrprate;
        public decimal ItemMRPRate
        {
            get { return itemmrprate; }
            set { itemmrprate = value; }
        }

        /// <summary>
        /// Separate from BarCodeQuantity and NumberOfPacks, and no total is computed from them
        /// here. For example, 10 packs of 6 leave Quantity at whatever was assigned, not 60.
        /// </summary>
        private decimal quantity;
        public decimal Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }

        /// <summary>
        /// UOMCode and UOMName are text beside the int UOMId further down; nothing links the three,
        /// so each is set on its own.
        /// </summary>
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

        /// <summary>
        /// Group, model, colour, size and brand each come as plain text, with codes and names kept
        /// apart and no lookup between them.
        /// </summary>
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

        private string itemmodelcode;
        public string ItemModelCode
        {
            get { return itemmodelcode; }
            set { itemmodelcode = value; }
        }

        private string itemmodelname;
        public string ItemModelName
        {
            get { return itemmodelname; }
            set { itemmodelname = value; }
        }

        private string itemcolorcode;
        public string ItemColorCode
        {
            get { return itemcolorcode; }
            set { itemcolorcode = value; }
        }

        private string itemcolorname;
        public string ItemColorName
        {
            get { return itemcolorname; }
            set { itemcolorname = value; }
        }

        private string itemsizesetsize;
        public string ItemSizesetSize
        {
            get { return itemsizesetsize; }
            set { itemsizesetsize = value; }
        }

        private string itembrandcode;
        public string ItemBrandCode
        {
            get { return itembrandcode; }
            set { itembrandcode = value; }
        }

        private string itembrandname;
        public string ItemBrandName
        {
            get { return itembrandname; }
            set { itembrandname = value; }
        }

        /// <summary>
        /// Stored as given and never applied here: nothing in this class multiplies Quantity by it,
        /// so a factor of 12 does not turn a Quantity of 2 into 24.
        /// </summary>
        private decimal conversionfactor;
        public decimal ConversionFactor
        {
            get { return conversionfactor; }
            set { conversionfactor = value; }
        }

        /// <summary>
        /// Separate from ItemDescription above; neither is filled from the other.
        /// </summary>
        private string productdescription;
        public string ProductDescription
        {
            get { return productdescription; }
            set { productdescription = value; }
        }

        private int uomid;
        public int UOMId
        {
            get { return uomid; }
            set { uomid = value; }
        }

        /// <summary>
        /// ManufacturingDate, LifeInDays and ExpiryDate are independent. Setting a manufacturing
        /// date and a LifeInDays of 30 leaves ExpiryDate at DateTime.MinValue until it is assigned.
        /// </summary>
        private DateTime manufacturingdate;
        public DateTime ManufacturingDate
        {
            get { return manufacturingdate; }
            set { manufacturingdate = value; }
        }

        /// <summary>
        /// A short caps the life at 32767 days. An int cast to short wraps in an unchecked context,
        /// so (short)40000 becomes -25536.
        /// </summary>
        private short lifeindays;
        public short LifeInDays
        {
            get { return lifeindays; }
            set { lifeindays = value; }
        }

        private DateTime expirydate;
        public DateTime ExpiryDate
        {
            get { return expirydate; }
            set { expirydate = value; }
        }

        private DateTime documentdate;
        public DateTime DocumentDate
        {
            get { return documentdate; }
            set { documentdate = value; }
        }

        /// <summary>
        /// Company name and the two address lines are free text with no length limit; an unused
        /// second line stays null, not empty.
        /// </summary>
        private string companyname;
        public string CompanyName
        {
            get { return companyname; }
            set { companyname = value; }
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

        /// <summary>
        /// A double, unlike the decimal quantities, so a value such as 0.1 is held only
        /// approximately.
        /// </summary>
        private double netweight;
        public double NetWeight
        {
            get { return netweight; }
            set { netweight = value; }
        }

        private string ouname;
        public string OUName
        {
            get { return ouname; }
            set { ouname = value; }
        }

        private string oushortname;
        public string OUShortName
        {
            get { return oushortname; }
            set { oushortname = value; }
        }

        private string fssai;
        public string FSSAI
        {
            get { return fssai; }
            set { fssai = value; }
        }

        private string custcare;
        public string CUSTCARE
        {
            get { return custcare; }
            set { custcare = value; }
        }

        /// <summary>
        /// Audit stamps: creator and modifier are integer ids, and the times are DateTime values
        /// stored exactly as assigned, with no update on change.
        /// </summary>
        private int barcodecreatedbyid;
        public int BarCodeCreatedById
        {
            get { return barcodecreatedbyid; }
            set { barcodecreatedbyid = value; }
        }

        private DateTime barcodecreatedon;
        public DateTime BarCodeCreatedOn
        {
            get { return barcodecreatedon; }
            set { barcodecreatedon = value; }
        }

        private int barcodemodifiedbyid;
        public int BarCodeModifiedById
        {
            get { return barcodemodifiedbyid; }
            set { barcodemodifiedbyid = value; }
        }

        private DateTime barcodemodifiedon;
        public DateTime BarCodeModifiedOn
        {
            get { return barcodemodifiedon; }
            set { barcodemodifiedon = value; }
        }

        private int barcodebaseclinetid;
        public int BarCodeBaseClinetId
        {
            get { return barcodebaseclinetid; }
            set { barcodebaseclinetid = value; }
        }

        /// <summary>
        /// A short sort key ranging from -32768 to 32767; nothing in this class orders records by
        /// it.
        /// </summary>
        private short barcodesortorder;
        public short BarCodeSortOrder
        {
            get { return barcodesortorder; }
            set { barcodesortorder = value; }
        }

        /// <summary>
        /// Status and source type are bytes (0 to 255) and version is a short; none of them is
        /// incremented or validated on assignment.
        /// </summary>
        private byte barcodestatus;
        public byte BarCodeStatus
        {
            get { return barcodestatus; }
            set { barcodestatus = value; }
        }

        private short barcodeversion;
        public short BarCodeVersion
        {
            get { return barcodeversion; }
            set { barcodeversion = value; }
        }

        private byte barcodesourcetype;
        public byte BarCodeSourceType
        {
            get { return barcodesourcetype; }
            set { barcodesourcetype = value; }
        }

        /// <summary>
        /// Document number, party name and the two reference numbers are all text, and
        /// ReferenceNumber and PartyReferenceNumber are kept as separate values.
        /// </summary>
        private string documentnumber;
        public string DocumentNumber
        {
            get { return documentnumber; }
            set { documentnumber = value; }
        }

        private string partyname;
        public string PartyName
        {
            get { return partyname; }
            set { partyname = value; }
        }

        private string partyreferencenumber;
        public string PartyReferenceNumber
        {
            get { return partyreferencenumber; }
            set { partyreferencenumber = value; }
        }

        private string referencenumber;
        public string ReferenceNumber
        {
            get { return referencenumber; }
            set { referencenumber = value; }
        }

        /// <summary>
        /// SlNo and PackDetailSlNo further down are separate ints; neither is assigned
        /// automatically, so both read 0 unless set.
        /// </summary>
        private int slno;
        public int SlNo
        {
            get { return slno; }
            set { slno = value; }
        }

        /// <summary>
        /// Head-level remarks, kept apart from MMDetailRemarks at the end so the two texts can
        /// differ.
        /// </summary>
        private string mmheadremarks;
        public string MMHeadRemarks
        {
            get { return mmheadremarks; }
            set { mmheadremarks = value; }
        }

        /// <summary>
        /// The alias fields repeat item data (name, description, drawing and catalogue numbers,
        /// group) as separate values, and they do not fall back to the main item fields when left
        /// null.
        /// </summary>
        private string aliasitemname;
        public string AliasItemName
        {
            get { return aliasitemname; }
            set { aliasitemname = value; }
        }

        private string aliasitemdescription;
        public string AliasItemDescription
        {
            get { return aliasitemdescription; }
            set { aliasitemdescription = value; }
        }

        private string aliasitemdrawingnumber;
        public string AliasItemDrawingNumber
        {
            get { return aliasitemdrawingnumber; }
            set { aliasitemdrawingnumber = value; }
        }

        private string aliasitemcatalognumber;
        public string AliasItemCataLogNumber
        {
            get { return aliasitemcatalognumber; }
            set { aliasitemcatalognumber = value; }
        }

        private int aliasitemgroupid;
        public int AliasItemGroupId
        {
            get { return aliasitemgroupid; }
            set { aliasitemgroupid = value; }
        }

        private string aliasitemgroupcode;
        public string AliasItemGroupCode
        {
            get { return aliasitemgroupcode; }
            set { aliasitemgroupcode = value; }
        }

        private string aliasitemgroupname;
        public string AliasItemGroupName
        {
            get { return aliasitemgroupname; }
            set { aliasitemgroupname = value; }
        }

        /// <summary>
        /// Decimal, so a fractional pack count such as 2.5 can be held.
        /// </summary>
        private decimal numberofpacks;
        public decimal NumberOfPacks
        {
            get { return numberofpacks; }
            set { numberofpacks = value; }
        }

        private int packdetailslno;
        public int PackDetailSlNo
        {
            get { return packdetailslno; }
            set { packdetailslno = value; }
        }

        private string mmdetailremarks;
        public string MMDetailRemarks
        {
            get { return mmdetailremarks; }
            set { mmdetailremarks = value; }
        }
    }


    /// <summary>
    /// As a struct, each assignment copies Id and Code. A default instance has Id 0 and Code null,
    /// and an element read from a List cannot be changed in place through the indexer.
    /// </summary>
    public struct BarCodePicklistDTO
    {
        private int id;
        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        private string code;
        public string Code
        {
            get { return code; }
            set { code = value; }
        }
    }
}
