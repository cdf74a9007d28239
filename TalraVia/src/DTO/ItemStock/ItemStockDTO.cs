/*
 * Describes stock of one item SKU in one store: store, item, SKU and unit identity, stock on hand
 * and Rol, a critical flag, bin data, cycle class, a color flag, days since, modified time and row
 * number. Temp fields carry a second set of stock figures alongside the main ones. The main stock
 * figures are Double while the Temp figures are Decimal, so code that compares or copies them must
 * convert between the two. Every property stores and returns its field as is.
 */
using System;
using System.Dynamic;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.ItemStock
{
    public class ItemStockDTO
    {
        private Int32 itemstockid;
        private Int32 storeid;
        private String storecode;
        private String storename;
        private Int32 itemid;
        private String itemcode;
        private String itemname;
        private Int32 skuid;
        private String skucode;
        private String skuname;
        private Byte itemstockiscritical;
        /// <summary>
        /// The bin number text starts as "0", while binnumber below starts null and binid starts at
        /// -1. These bin fields are independent, so setting BinId or BinNumber leaves
        /// ItemStockBinNumber unchanged, and the reverse holds too.
        /// </summary>
        private String itemstockbinnumber = "0";
        /// <summary>
        /// Stock on hand and Rol are Double, which cannot hold a value such as 0.1 exactly. Sums of
        /// many stock moves may therefore show tiny remainders.
        /// </summary>
        private Double itemstockstockonhand;
        private Double itemstockrol;
        private Byte status;
        private Int32 uomid;
        private String uomcode;
        private String uomname;
        /// <summary>
        /// cycleclassid starts at -1, so an item without a cycle class reads -1, not 0.
        /// </summary>
        private Int32 cycleclassid = -1;
        private String cycleclasscycleclasso;
        private String cycleclassdescription;
        /// <summary>
        /// colorenabled is an Int32 flag rather than a bool, so any integer is accepted.
        /// </summary>
        private Int32 colorenabled;
        /// <summary>
        /// daysince backs the property spelled DaysSince and starts at 0.
        /// </summary>
        private Int32 daysince = 0;
        private DateTime itemstockmodifiedon;
        /// <summary>
        /// The Temp figures are Decimal, which holds base-10 amounts like 0.1 exactly. Casting a
        /// Double into them throws OverflowException for NaN, infinity or values beyond decimal's
        /// range.
        /// </summary>
        private Decimal tempitemstockstockonhand;
        private Decimal tempitemstockitemstockrol;
        private Int32 tempdocumentdetailid;
        private Decimal tempitemstockasnow;
        /// <summary>
        /// rownum is Int64 and starts at 0, so a row never numbered reads 0.
        /// </summary>
        private Int64 rownum = 0;
        /// <summary>
        /// binid starts at -1 here but at 0 in TempItemStockDTO and UnAssignedItemDTO. A check
        /// against -1 behaves differently for unset instances of those classes.
        /// </summary>
        private Int32 binid = -1;
        private String binnumber;

        
        /// <summary>
        /// Required without arguments never fails on the Byte, Int32, Int64, Double, Decimal or
        /// DateTime properties here. It reports only strings that are null, empty or whitespace.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public Byte Status { get { return status; } set { status = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public Int32 ItemStockId { get { return itemstockid; } set { itemstockid = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public Int32 StoreId { get { return storeid; } set { storeid = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public String StoreCode { get { return storecode; } set { storecode = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public String StoreName { get { return storename; } set { storename = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public Int32 ItemId { get { return itemid; } set { itemid = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public String ItemCode { get { return itemcode; } set { itemcode = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public String ItemName { get { return itemname; } set { itemname = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public Int32 SKUId { get { return skuid; } set { skuid = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public String SKUCode { get { return skucode; } set { skucode = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public String SKUName { get { return skuname; } set { skuname = value; } }

        /// <summary>
        /// ItemStockIsCritical is a byte set from outside. Nothing here derives it from
        /// ItemStockStockOnHand and ItemStockRol.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public Byte ItemStockIsCritical { get { return itemstockiscritical; } set { itemstockiscritical = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public Double ItemStockStockOnHand { get { return itemstockstockonhand; } set { itemstockstockonhand = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public Double ItemStockRol { get { return itemstockrol; } set { itemstockrol = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public String ItemStockBinNumber { get { return itemstockbinnumber; } set { itemstockbinnumber = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public Int32 UOMId { get { return uomid; } set { uomid = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public String UOMCode { get { return uomcode; } set { uomcode = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public String UOMName { get { return uomname; } set { uomname = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public Int32 ColorEnabled { get { return colorenabled; } set { colorenabled = value; } }

        /// <summary>
        /// ItemStockModifiedOn reads DateTime.MinValue if never assigned, and Required still
        /// passes.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public DateTime ItemStockModifiedOn { get { return itemstockmodifiedon; } set { itemstockmodifiedon = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public Decimal TempItemStockStockOnHand { get { return tempitemstockstockonhand; } set { tempitemstockstockonhand = value; } }

        /// <summary>
        /// TempItemStockItemStockRol has no counterpart in TempItemStockDTO, so copying into that
        /// class drops it.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public Decimal TempItemStockItemStockRol { get { return tempitemstockitemstockrol; } set { tempitemstockitemstockrol = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public Int32 TempDocumentDetailId { get { return tempdocumentdetailid; } set { tempdocumentdetailid = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public Int32 CycleClassId { get { return cycleclassid; } set { cycleclassid = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public String CycleClassCycleClasso { get { return cycleclasscycleclasso; } set { cycleclasscycleclasso = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public String CycleClassDescription { get { return cycleclassdescription; } set { cycleclassdescription = value; } }

        /// <summary>
        /// DaysSince holds whatever count was assigned. Nothing here computes it from
        /// ItemStockModifiedOn.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public Int32 DaysSince { get { return daysince; } set { daysince = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public Int64 RowNum { get { return rownum; } set { rownum = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public Decimal TempItemStockAsNow { get { return tempitemstockasnow; } set { tempitemstockasnow = value; } }

        /// <summary>
        /// BinId reads -1 until set, and -1 passes Required.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public Int32 BinId { get { return binid; } set { binid = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public String BinNumber { get { return binnumber; } set { binnumber = value; } }
    }
}
