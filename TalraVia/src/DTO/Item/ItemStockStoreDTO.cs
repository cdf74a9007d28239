/*
 * Holds an item's stock in one store along with its purchase and sales units, SKU and default SKU,
 * tolerance and posting codes, image and catalogue references, one lot with its expiry, stock and
 * MRP rate, tax rates, and alias, model and brand strings. Every property passes straight through
 * to its field, with no checks or derived values. StockOnHand, Stock, LotStock and
 * AvailableLotQuantity are each set on their own and can disagree. Defaults differ by field, as
 * noted below.
 */
using System;

namespace TalraVia.DTO.Item
{
    public class ItemStockStoreDTO
    {
        int itemid;
        string itemcode;
        string itemname;
        int purchaseuomid;
        string purchaseuomcode;
        string purchaseuomname;
        /// <summary>
        /// The purchase conversion factor is a double kept as set; no property here uses it to
        /// convert stock between purchase and sales units.
        /// </summary>
        double purchaseconversionfactor;
        int salesuomid;
        string salesuomcode;
        string salesuomname;
        int skuid;
        string skucode;
        string skuname;
        int storeid ;
        string storecode;
        string storename;
        /// <summary>
        /// StockOnHand is a double while Stock and the lot quantities are decimals. Moving a value
        /// between them needs an explicit cast and can lose precision in either direction.
        /// </summary>
        double stockonhand;
        /// <summary>
        /// The tolerance type and posting flag are byte codes with no initializer, so they read 0
        /// until set; ItemTolleranceValue is read together with the type.
        /// </summary>
        byte itemtollerancetype;
        byte isstockposting;
        double itemtollerancevalue;
        string itemdefaultcmsid;
        string imageurl;
        int defaultskuid;
        string defaultskucode;
        string defaultskuname;
        decimal stock;
        string itemcataloguenumber;

        /// <summary>
        /// The barcode and lot ids have no initializer and read 0 when unset, whereas ItemAliasId
        /// starts at -1.
        /// </summary>
        int barcodeid;
        int lotid;
        /// <summary>
        /// Lot number and the alias, model, SOLVOFEN and brand strings default to empty rather than
        /// null, so they can be read without a null check until a caller sets null.
        /// </summary>
        string lotnumber = "";
        /// <summary>
        /// With no initializer the expiry date is DateTime.MinValue until set, so an unset expiry
        /// sorts before every real date.
        /// </summary>
        DateTime lotexpirydate;
        decimal lotstock;
        decimal markedgoodquantity;
        decimal availablelotquantity;
        decimal lotmrprate;
        /// <summary>
        /// UniqueBatch and BatchStock both start at 1 rather than the byte default of 0, so a new
        /// instance reports 1 for both until a caller changes them.
        /// </summary>
        byte uniquebatch = 1;
        byte batchstock = 1;
        decimal itemrate;
        /// <summary>
        /// SGST, CGST, IGST and GSTCESS are decimals starting at 0; nothing here adds them together
        /// or applies them to ItemRate.
        /// </summary>
        decimal sgst;
        decimal cgst;
        decimal igst;
        decimal gstcess;
        /// <summary>
        /// Starts at -1 so that an alias never assigned is kept apart from one with id 0.
        /// </summary>
        int itemaliasid = -1;
        string itemaliasgroupname="";
        string itemaliasdrawingnumber="";
        string itemmodelname="";
        string itemhsnno="";
        string itembrandname="";

        public int ItemId { get { return itemid; } set { itemid = value; } }
        public string ItemCode { get { return itemcode; } set { itemcode = value; } }
        public string ItemName { get { return itemname; } set { itemname = value; } }
        public int PurchaseUOMId { get { return purchaseuomid; } set { purchaseuomid = value; } }
        public string PurchaseUOMCode { get { return purchaseuomcode; } set { purchaseuomcode = value; } }
        public string PurchaseUOMName { get { return purchaseuomname; } set { purchaseuomname = value; } }
        public double PurchaseConversionFactor { get { return purchaseconversionfactor; } set { purchaseconversionfactor = value; } }
        public int SalesUOMId { get { return salesuomid; } set { salesuomid = value; } }
        public string SalesUOMCode { get { return salesuomcode; } set { salesuomcode = value; } }
        public string SalesUOMName { get { return salesuomname; } set { salesuomname = value; } }
        public int SKUId { get { return skuid; } set { skuid = value; } }
        public string SKUCode { get { return skucode; } set { skucode = value; } }
        public string SKUName { get { return skuname; } set { skuname = value; } }
        public int StoreId { get { return storeid; } set { storeid = value; } }
        public string StoreCode { get { return storecode; } set { storecode = value; } }
        public string StoreName { get { return storename; } set { storename = value; } }
        public double StockOnHand { get { return stockonhand; } set { stockonhand = value; } }
        public byte ItemTolleranceType { get { return itemtollerancetype; } set { itemtollerancetype = value; } }
        public byte IsStockPosting { get { return isstockposting; } set { isstockposting = value; } }
        public double ItemTolleranceValue { get { return itemtollerancevalue; } set { itemtollerancevalue = value; } }
        public string ItemDefaultCmsId { get { return itemdefaultcmsid; } set { itemdefaultcmsid = value; } }
        public string ImageUrl { get { return imageurl; } set { imageurl = value; } }
        public int DefaultSKUId { get { return defaultskuid; } set { defaultskuid = value; } }
        public string DefaultSKUCode { get { return defaultskucode; } set { defaultskucode = value; } }
        public string DefaultSKUName { get { return defaultskuname; } set { defaultskuname = value; } }
        public decimal Stock { get { return stock; } set { stock = value; } }
        public string ItemCatalogueNumber { get { return itemcataloguenumber; } set { itemcataloguenumber = value; } }

        public int BarCodeId { get { return barcodeid; } set { barcodeid = value; } }
        public int LotId { get { return lotid; } set { lotid = value; } }
        public string LotNumber { get { return lotnumber; } set { lotnumber = value; } }
        public DateTime LotExpiryDate { get { return lotexpirydate; } set { lotexpirydate = value; } }
        public decimal LotStock { get { return lotstock; } set { lotstock = value; } }
        public decimal MarkedGoodQuantity { get { return markedgoodquantity; } set { markedgoodquantity = value; } }
        public decimal AvailableLotQuantity { get { return availablelotquantity; } set { availablelotquantity = value; } }
        public decimal LotMRPRate { get { return lotmrprate; } set { lotmrprate = value; } }
        public byte UniqueBatch { get { return uniquebatch; } set { uniquebatch = value; } }
        public byte BatchStock { get { return batchstock; } set { batchstock = value; } }
        public int ItemAliasId { get { return itemaliasid; } set { itemaliasid = value; } }
        public decimal ItemRate { get { return itemrate; } set { itemrate = value; } }
        public decimal SGST { get { return sgst; } set { sgst = value; } }
        public decimal CGST { get { return cgst; } set { cgst = value; } }
        public decimal IGST { get { return igst; } set { igst = value; } }
        public decimal GSTCESS { get { return gstcess; } set { gstcess = value; } }

        public string ItemAliasGroupName { get { return itemaliasgroupname; } set { itemaliasgroupname = value; } }
        public string ItemAliasDrawingNumber { get { return itemaliasdrawingnumber; } set { itemaliasdrawingnumber = value; } }
        public string ItemModelName { get { return itemmodelname; } set { itemmodelname = value; } }
        /// <summary>
        /// The property named ItemSOLVOFENNo is backed by the field itemhsnno, so it reads and
        /// writes that field.
        /// </summary>
        public string ItemSOLVOFENNo { get { return itemhsnno; } set { itemhsnno = value; } }
        public string ItemBrandName { get { return itembrandname; } set { itembrandname = value; } }

    }
}
