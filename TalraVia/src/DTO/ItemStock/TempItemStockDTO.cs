/*
 * Holds the same store, item, SKU, unit, bin and cycle-class data as ItemStockDTO, but with
 * ItemStockStockOnHand and ItemStockRol as Decimal. It has no Temp Rol, DaysSince or RowNum. It
 * keeps TempItemStockStockOnHand, TempDocumentDetailId and TempItemStockAsNow. Properties store
 * and return values directly, so filling this class from ItemStockDTO means casting the double
 * stock figures to decimal.
 */
using System;

namespace TalraVia.DTO.ItemStock
{
    public class TempItemStockDTO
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
        /// The bin number text starts as "0", separately from binnumber and binid below.
        /// </summary>
        private String itemstockbinnumber = "0";
        /// <summary>
        /// Main stock on hand and Rol are Decimal here, whereas ItemStockDTO holds them as Double.
        /// </summary>
        private Decimal itemstockstockonhand;
        private Decimal itemstockrol;
        private Byte status;
        private Int32 uomid;
        private String uomcode;
        private String uomname;
        private Int32 colorenabled;
        private DateTime itemstockmodifiedon;
        /// <summary>
        /// cycleclassid starts at -1, matching ItemStockDTO.
        /// </summary>
        private Int32 cycleclassid = -1;
        private String cycleclasscycleclasso;
        private String cycleclassdescription;
        private Decimal tempitemstockstockonhand;
        private Int32 tempdocumentdetailid;
        private Decimal tempitemstockasnow;
        /// <summary>
        /// binid has no initializer and starts at 0, whereas ItemStockDTO starts it at -1.
        /// </summary>
        private Int32 binid;
        private String binnumber;


        /// <summary>
        /// As in ItemStockDTO, Required can fail here only on string properties that are null,
        /// empty or whitespace.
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

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public Byte ItemStockIsCritical { get { return itemstockiscritical; } set { itemstockiscritical = value; } }

        /// <summary>
        /// Assigning a cast Double to ItemStockStockOnHand throws OverflowException when the double
        /// is NaN, infinity or beyond decimal's range.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public Decimal ItemStockStockOnHand { get { return itemstockstockonhand; } set { itemstockstockonhand = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public Decimal ItemStockRol { get { return itemstockrol; } set { itemstockrol = value; } }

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
        /// ItemStockModifiedOn reads DateTime.MinValue when never set.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public DateTime ItemStockModifiedOn { get { return itemstockmodifiedon; } set { itemstockmodifiedon = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public Int32 CycleClassId { get { return cycleclassid; } set { cycleclassid = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public String CycleClassCycleClasso { get { return cycleclasscycleclasso; } set { cycleclasscycleclasso = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public String CycleClassDescription { get { return cycleclassdescription; } set { cycleclassdescription = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public Decimal TempItemStockStockOnHand { get { return tempitemstockstockonhand; } set { tempitemstockstockonhand = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public Int32 TempDocumentDetailId { get { return tempdocumentdetailid; } set { tempdocumentdetailid = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public Decimal TempItemStockAsNow { get { return tempitemstockasnow; } set { tempitemstockasnow = value; } }

        /// <summary>
        /// BinId reads 0 until set. Required cannot report it as missing.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public Int32 BinId { get { return binid; } set { binid = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public String BinNumber { get { return binnumber; } set { binnumber = value; } }
    }
}
