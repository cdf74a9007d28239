/*
 * Carries one node of the expanded item-wise BOM tree as private fields, of which only some have
 * get/set properties. The public properties cover the BOM header, dates, item, process, component
 * item and its codes, component SKU, classification, UOM and the BOM, detail, required and stock
 * quantities. Nothing is computed, validated or linked between properties. As in the detail DTO,
 * stock quantity and the SKU ids and codes start at -1 or an empty string, so those defaults mark
 * "not set".
 */
using System;

namespace TalraVia.DTO.BOM
{
    /// <summary>
    /// Reduced form of the BOM item detail row used for the expanded item-wise tree. Several fields
    /// are narrower than in BOMItemDetailNewDTO: short serial number, and byte tolerance type, free
    /// flag, make-or-buy, item-or-template and UOM decimals. Copying values in from int sources
    /// needs an explicit cast, which wraps or throws on values above the target's range, such as
    /// 255 for byte.
    /// </summary>
    public class BOMItemWiseExpandedTreeDTO
    {
        #region Private Members

        /// <summary>
        /// Starts at 0, so an unfilled BOM id reads the same as a stored id of 0.
        /// </summary>
        private int bomid;
        private string bomversionname;

        /// <summary>
        /// DateTime structs, so an unset date reads back as DateTime.MinValue, never null. The
        /// order of the two dates is not checked.
        /// </summary>
        private DateTime fromdate;
        private DateTime todate;

        /// <summary>
        /// The item id, code and name of the node are set independently. Nothing checks that the
        /// code and name belong to the id.
        /// </summary>
        private int itemid;
        private string itemcode;
        private string itemname;

        /// <summary>
        /// The item UOM pair is separate from the UOMId and UOMName pair below. Filling one leaves
        /// the other at its defaults.
        /// </summary>
        private int itemuomid;

        private string itemuomname;

        /// <summary>
        /// slno is declared short, but no property exposes it, so it cannot be read or set from
        /// outside.
        /// </summary>
        private short slno;

        private string productionstage;
        private string bomdetailproductionstage;

        private string productionstep;

        /// <summary>
        /// The process id and name are separate values with no lookup between them.
        /// </summary>
        private int processid;
        private string processname;

        /// <summary>
        /// The component item id, code and name are filled independently of the ItemId group, so
        /// one node carries two items.
        /// </summary>
        private int detailitemid;
        private string detailitemcode;
        private string detailitemname;

        /// <summary>
        /// A byte, so only 0 to 255 fit. For example, (byte)300 in an unchecked context stores 44,
        /// and (byte)-1 stores 255.
        /// </summary>
        private byte detailitemtollerancetype;

        /// <summary>
        /// Stored without any check against the tolerance type or against a sign.
        /// </summary>
        private decimal detailitemtollerancevalue;

        /// <summary>
        /// A byte rather than a bool, so values other than 0 and 1 can be stored.
        /// </summary>
        private byte detailitemisfreeapplicable;

        /// <summary>
        /// Still an int here, unlike the neighbouring make-or-buy and item-or-template codes, which
        /// are bytes.
        /// </summary>
        private int detailitemlowlevelcode;
        /// <summary>
        /// Both codes are bytes, where the detail DTO uses int. A source value above 255 does not
        /// survive the cast unchanged.
        /// </summary>
        private byte detailitemmakeorbuy;
        private byte detailitemortemplate;

        /// <summary>
        /// SKU id -1 and code "" are starting values, but this class exposes no property for the
        /// header SKU fields. Only the component SKU (BomDetailSKU*) can be read or set.
        /// </summary>
        private int skuid = -1;
        private string skucode = "";
        private string skuname;

        /// <summary>
        /// The component SKU reads -1 and an empty string until set. Assigning 0 or null replaces
        /// those markers.
        /// </summary>
        private int bomdetailskuid = -1;
        private string bomdetailskucode = "";
        /// <summary>
        /// No starting value, so the component SKU name stays null while the id is still -1.
        /// </summary>
        private string bomdetailskuname;

        /// <summary>
        /// A free string, with no list of allowed types.
        /// </summary>
        private string materialtype;

        /// <summary>
        /// Category, subcategory and item group each carry an id, a code and a name, set one by one
        /// with no check that they match.
        /// </summary>
        private int categoryid;
        private string categorycode;
        private string categoryname;

        private int subcategoryid;
        private string subcategorycode;
        private string subcategoryname;

        private int itemgroupid;
        private string itemgroupcode;
        private string itemgroupname;

        /// <summary>
        /// UOMId and UOMName are independent of each other and of the item UOM pair.
        /// </summary>
        private int uomid;
        private string uomname;
        /// <summary>
        /// Byte storage limits the decimal count to 0 through 255. Negative values cannot be held.
        /// </summary>
        private byte uomdecimals;

        private string iotypename;

        /// <summary>
        /// BOMQuantity, BOMDetailItemQuantity and RequiredQuantity are separate decimals. For
        /// example, 10 and 2 leave RequiredQuantity at 0 until it is assigned.
        /// </summary>
        private decimal bomquantity;

        private decimal bomdetailitemquantity;

        private decimal requiredquantity;
        /// <summary>
        /// Stock quantity starts at -1 so that "never filled" differs from zero stock, the same as
        /// in BOMItemDetailNewDTO.
        /// </summary>
        private decimal stockquantity = -1;

        /// <summary>
        /// The fields from stage through versionname have no property in this class. Any value they
        /// hold stays at its default, and serializers that only see public properties will not
        /// carry them.
        /// </summary>
        private int stage;
        private string code;

        private int bomdetailid;

        private string parent;

        private string parentitemcode;
        private string parentitemname;

        private decimal bomdetailparentitemquntity;

        private string makeorbuy;
        private string itemortemplate;

        private int templateitemid;
        private string templateitemcode;
        private string templateitemname;

        private decimal quantity;

        private string detailiort;

        private string childitemortemplate;

        private string levelcode;

        private int mainslno;

        private int detailslno;

        private int level;

        private string childmakeorbuy;

        private decimal perproductionquantity;

        private decimal requiredproductionquantity;

        private decimal wastepercentage;

        private decimal netquantity;

        private decimal adjustquantity;

        private string parentuomname;

        private string versionname;
        #endregion

        #region Public Members

        /// <summary>
        /// The public region holds only accessors. Each returns its field unchanged, and a set
        /// replaces it with no check.
        /// </summary>
        public int BOMId
        {
            get
            {
                return bomid;
            }

            set
            {
                bomid = value;
            }
        }

        /// <summary>
        /// Null until assigned, and no other version field exists behind a property in this class.
        /// </summary>
        public string BOMVersionName
        {
            get
            {
                return bomversionname;
            }

            set
            {
                bomversionname = value;
            }
        }

        public DateTime FromDate
        {
            get
            {
                return fromdate;
            }

            set
            {
                fromdate = value;
            }
        }

        public DateTime ToDate
        {
            get
            {
                return todate;
            }

            set
            {
                todate = value;
            }
        }

        /// <summary>
        /// Returns 0 until a caller sets it.
        /// </summary>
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

        /// <summary>
        /// Tied only to itemuomid. The UOMId property below is a different field.
        /// </summary>
        public int ItemUOMId
        {
            get
            {
                return itemuomid;
            }

            set
            {
                itemuomid = value;
            }
        }

        public string ItemUOMName
        {
            get
            {
                return itemuomname;
            }

            set
            {
                itemuomname = value;
            }
        }

        /// <summary>
        /// Reads and writes processid only. ProcessName is not updated with it.
        /// </summary>
        public int ProcessId
        {
            get
            {
                return processid;
            }

            set
            {
                processid = value;
            }
        }

        public string ProcessName
        {
            get
            {
                return processname;
            }

            set
            {
                processname = value;
            }
        }

        /// <summary>
        /// Independent of ItemId. A caller must set both to fill a node fully.
        /// </summary>
        public int DetailItemId
        {
            get
            {
                return detailitemid;
            }

            set
            {
                detailitemid = value;
            }
        }

        public string DetailItemCode
        {
            get
            {
                return detailitemcode;
            }

            set
            {
                detailitemcode = value;
            }
        }

        public string DetailItemName
        {
            get
            {
                return detailitemname;
            }

            set
            {
                detailitemname = value;
            }
        }

        /// <summary>
        /// Byte here, while the same property is int in BOMItemDetailNewDTO. Mapping between the
        /// two classes needs a cast.
        /// </summary>
        public byte DetailItemTolleranceType
        {
            get
            {
                return detailitemtollerancetype;
            }

            set
            {
                detailitemtollerancetype = value;
            }
        }

        public decimal DetailItemTolleranceValue
        {
            get
            {
                return detailitemtollerancevalue;
            }

            set
            {
                detailitemtollerancevalue = value;
            }
        }

        /// <summary>
        /// Passes any byte through unchanged, not only 0 and 1.
        /// </summary>
        public byte DetailItemIsFreeApplicable
        {
            get
            {
                return detailitemisfreeapplicable;
            }

            set
            {
                detailitemisfreeapplicable = value;
            }
        }

        /// <summary>
        /// The int accessor sits among byte ones. Copying from the detail DTO needs no cast here,
        /// unlike the neighbouring codes.
        /// </summary>
        public int DetailItemLowLevelCode
        {
            get
            {
                return detailitemlowlevelcode;
            }

            set
            {
                detailitemlowlevelcode = value;
            }
        }

        /// <summary>
        /// A byte accessor, so assigning an int from the detail DTO needs an explicit cast.
        /// </summary>
        public byte DetailItemMakeOrBuy
        {
            get
            {
                return detailitemmakeorbuy;
            }

            set
            {
                detailitemmakeorbuy = value;
            }
        }

        /// <summary>
        /// A byte like DetailItemMakeOrBuy. Values above 255 from an int source do not fit.
        /// </summary>
        public byte DetailItemOrTemplate
        {
            get
            {
                return detailitemortemplate;
            }

            set
            {
                detailitemortemplate = value;
            }
        }

        /// <summary>
        /// Returns -1 until set. Assigning 0 makes the node look as if it had a stored component
        /// SKU.
        /// </summary>
        public int BomDetailSKUId
        {
            get
            {
                return bomdetailskuid;
            }

            set
            {
                bomdetailskuid = value;
            }
        }

        /// <summary>
        /// Starts at an empty string. Assigning null replaces it, after which a reader must handle
        /// null.
        /// </summary>
        public string BomDetailSKUCode
        {
            get
            {
                return bomdetailskucode;
            }

            set
            {
                bomdetailskucode = value;
            }
        }

        public string BomDetailSKUName
        {
            get
            {
                return bomdetailskuname;
            }

            set
            {
                bomdetailskuname = value;
            }
        }

        /// <summary>
        /// Returns the string as stored, with no trimming or case change.
        /// </summary>
        public string MaterialType
        {
            get
            {
                return materialtype;
            }

            set
            {
                materialtype = value;
            }
        }

        /// <summary>
        /// Starts at 0, so "no category" and a stored id of 0 read the same.
        /// </summary>
        public int CategoryId
        {
            get
            {
                return categoryid;
            }

            set
            {
                categoryid = value;
            }
        }

        public string CategoryCode
        {
            get
            {
                return categorycode;
            }

            set
            {
                categorycode = value;
            }
        }

        public string CategoryName
        {
            get
            {
                return categoryname;
            }

            set
            {
                categoryname = value;
            }
        }

        public int SubCategoryId
        {
            get
            {
                return subcategoryid;
            }

            set
            {
                subcategoryid = value;
            }
        }

        public string SubCategoryCode
        {
            get
            {
                return subcategorycode;
            }

            set
            {
                subcategorycode = value;
            }
        }

        public string SubCategoryName
        {
            get
            {
                return subcategoryname;
            }

            set
            {
                subcategoryname = value;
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

        /// <summary>
        /// Separate from ItemUOMId. Setting one leaves the other at 0.
        /// </summary>
        public int UOMId
        {
            get
            {
                return uomid;
            }

            set
            {
                uomid = value;
            }
        }

        public string UOMName
        {
            get
            {
                return uomname;
            }

            set
            {
                uomname = value;
            }
        }

        /// <summary>
        /// Byte, so the range is 0 to 255. Assigning from an int needs a cast.
        /// </summary>
        public byte UOMDecimals
        {
            get
            {
                return uomdecimals;
            }

            set
            {
                uomdecimals = value;
            }
        }

        /// <summary>
        /// Stored as given. It is not related to RequiredQuantity in any way here.
        /// </summary>
        public decimal BOMQuantity
        {
            get
            {
                return bomquantity;
            }

            set
            {
                bomquantity = value;
            }
        }

        public decimal BOMDetailItemQuantity
        {
            get
            {
                return bomdetailitemquantity;
            }

            set
            {
                bomdetailitemquantity = value;
            }
        }

        /// <summary>
        /// Set by the caller only. It is never derived from the BOM or detail quantity.
        /// </summary>
        public decimal RequiredQuantity
        {
            get
            {
                return requiredquantity;
            }

            set
            {
                requiredquantity = value;
            }
        }

        /// <summary>
        /// Returns -1 until assigned. Setting 0 overwrites that marker, and the node then reads as
        /// zero stock on hand.
        /// </summary>
        public decimal StockQuantity
        {
            get
            {
                return stockquantity;
            }

            set
            {
                stockquantity = value;
            }
        }





        #endregion
    }
}
