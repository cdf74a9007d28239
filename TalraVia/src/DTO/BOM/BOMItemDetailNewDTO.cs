/*
 * Holds one bill-of-materials row as private fields behind get/set properties, with no
 * constructor, methods or logic of its own. A caller fills whichever properties it needs in any
 * order, and another part of the program reads them back unchanged. Nothing links one property to
 * another, so any derived figure, such as a required, net or final quantity, must be worked out
 * before it is assigned. Most fields start at the language defaults: 0 for numbers, null for
 * strings and DateTime.MinValue for dates. The few that start at -1 or an empty string act as
 * markers the reader has to test for.
 */
using System;

namespace TalraVia.DTO.BOM
{
    /// <summary>
    /// Flat data holder for one bill-of-materials row, carrying header, component, parent,
    /// template, stock and cost fields together. Every property is a plain get/set over its field,
    /// so no value is checked, rounded or derived here; whatever a caller assigns is what it reads
    /// back.
    /// </summary>
    public class BOMItemDetailNewDTO
    {
        #region Private Members

        /// <summary>
        /// Starts at 0 like every int field here without an explicit starting value, so an unfilled
        /// id reads back as 0 and cannot be told apart from a stored id of 0.
        /// </summary>
        private int bomid;
        /// <summary>
        /// Null until assigned. This differs from the SKU codes further down, which start at an
        /// empty string, so string fields in this class do not share one "empty" value.
        /// </summary>
        private string bomversionname;

        /// <summary>
        /// FromDate and ToDate are DateTime structs, so an unset date reads back as
        /// DateTime.MinValue, never null. A range check over them has to treat MinValue as not
        /// filled, and nothing here checks that FromDate is before ToDate.
        /// </summary>
        private DateTime fromdate;
        private DateTime todate;
        /// <summary>
        /// ProductionQty, ProductionQuaty and ProductionQuantity each have their own field, so
        /// setting one never changes the others. A reader or writer has to use the same one of the
        /// three as the code on the other side.
        /// </summary>
        private decimal productionqty;
        private decimal productionquaty;

        private decimal productionquantity;

        /// <summary>
        /// ItemId, ItemCode and ItemName form one of three separate id, code and name groups on a
        /// row. DetailItem* and ParentItem* are the other two, so one object can carry three
        /// different items at once, with no check that they differ or agree.
        /// </summary>
        private int itemid;
        private string itemcode;
        private string itemname;

        /// <summary>
        /// Kept as a plain string, and the class neither loads nor checks it. Whatever string is
        /// set, including null or an empty string, is returned as is.
        /// </summary>
        private string thumbnail;

        /// <summary>
        /// The item UOM id and name are separate from the UOMId and UOMName pair and from
        /// ParentUomName. Setting one group never fills another, so a reader must pick the group
        /// its writer filled.
        /// </summary>
        private int itemuomid;

        private string itemuomname;

        /// <summary>
        /// An int here, while the expanded-tree class declares its own slno as short. A value above
        /// 32767 fits in this field but not in that one.
        /// </summary>
        private int slno;

        /// <summary>
        /// ProductionStage, BomDetailProductionStage and BomDetailParentProductionStage are three
        /// independent strings. Changing the stage on one level does not carry over to the other
        /// two.
        /// </summary>
        private string productionstage;
        private string bomdetailproductionstage;

        /// <summary>
        /// Free text, with no link to ProcessId or ProcessName. A step string can be set while the
        /// process id stays at 0.
        /// </summary>
        private string productionstep;

        /// <summary>
        /// The process id and name are set separately. Nothing checks that the name belongs to the
        /// id, so a renamed process will only show here if a caller assigns the new name.
        /// </summary>
        private int processid;
        private string processname;

        /// <summary>
        /// The detail item id, code, name and thumbnail describe the component side of the row.
        /// They are filled independently of the ItemId group.
        /// </summary>
        private int detailitemid;
        private string detailitemcode;
        private string detailitemname;
        private string detailthumbnail;

        /// <summary>
        /// The tolerance type is an int code whose values are not defined in this class. The
        /// decimal tolerance value next to it is stored without any check against the type or
        /// against a sign.
        /// </summary>
        private int detailitemtollerancetype;

        private decimal detailitemtollerancevalue;

        /// <summary>
        /// An int rather than a bool, so any integer can be stored, not only 0 and 1. The
        /// expanded-tree class holds the same value as a byte, which only fits 0 to 255.
        /// </summary>
        private int detailitemisfreeapplicable;

        /// <summary>
        /// Stored as given, with no unit attached and no check against negative values.
        /// </summary>
        private decimal detailitemweight;

        /// <summary>
        /// The low level code, make-or-buy and item-or-template values here are int codes.
        /// MakeOrBuy, ItemOrTemplate and ChildMakeOrBuy further down are strings, and the class
        /// does not convert between the two forms.
        /// </summary>
        private int detailitemlowlevelcode;
        private int detailitemmakeorbuy;
        private int detailitemortemplate;

        /// <summary>
        /// SKU id starts at -1 and SKU code at an empty string rather than 0 and null. Code that
        /// tests for "no SKU" can compare against -1, and the code can be concatenated or compared
        /// without a null check until something else is assigned.
        /// </summary>
        private int skuid = -1;
        private string skucode = "";
        /// <summary>
        /// No starting value, so the SKU name is null even while the SKU id is -1 and the code is
        /// an empty string. A reader that shows all three must handle the null separately.
        /// </summary>
        private string skuname;

        /// <summary>
        /// Same -1 and empty-string starting values as the header SKU, kept separately for the
        /// component's SKU so that the two SKUs can differ on one row.
        /// </summary>
        private int bomdetailskuid = -1;
        private string bomdetailskucode = "";
        /// <summary>
        /// Also null at the start, unlike the component SKU code beside it, which starts at an
        /// empty string.
        /// </summary>
        private string bomdetailskuname;

        /// <summary>
        /// A free string. No list of allowed material types is enforced here.
        /// </summary>
        private string materialtype;

        /// <summary>
        /// Category, subcategory and item group each carry an id, a code and a name. All nine are
        /// set one by one, and nothing checks that a code or name matches its id.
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
        /// UOMId and UOMName are the general unit pair. They are separate from both the ItemUOM
        /// pair and ParentUomName.
        /// </summary>
        private int uomid;
        private string uomname;
        /// <summary>
        /// UOMDecimals and UomNoOfDecimal are separate fields with no link between them. Filling
        /// one leaves the other at 0.
        /// </summary>
        private int uomdecimals;

        /// <summary>
        /// The IO type is kept only as a name string. No id for it is held in this class.
        /// </summary>
        private string iotypename;

        /// <summary>
        /// BOMQuantity, BOMDetailItemQuantity and RequiredQuantity are separate decimals. For
        /// example, with BOMQuantity 10 and BOMDetailItemQuantity 2, RequiredQuantity stays 0 until
        /// assigned; it is not set to 20 or 0.2 here.
        /// </summary>
        private decimal bomquantity;

        private decimal bomdetailitemquantity;

        private decimal requiredquantity;
        /// <summary>
        /// Stock quantity starts at -1 instead of 0, so a row whose stock was never filled in can
        /// be told apart from a row with zero stock on hand. Any sum or comparison over stock has
        /// to treat -1 as "not set", or it will subtract one unit per unfilled row.
        /// </summary>
        private decimal stockquantity = -1;

        /// <summary>
        /// Stage is an int, while ProductionStage is a string. The two are separate fields and are
        /// not kept in step.
        /// </summary>
        private int stage;
        /// <summary>
        /// A general code string, separate from ItemCode, BOMCode, LevelCode and the SKU codes.
        /// </summary>
        private string code;

        /// <summary>
        /// The detail row id is an int starting at 0, independent of BOMId. Both have to be set to
        /// tie a row to its header.
        /// </summary>
        private int bomdetailid;

        /// <summary>
        /// Parent is a single string, separate from the ParentItemId, ParentItemCode and
        /// ParentItemName group.
        /// </summary>
        private string parent;
        private int parentitemid;
        private string parentitemcode;
        private string parentitemname;
        private string parentthumbnail;
        private string bomdetailparentproductionstage;

        /// <summary>
        /// The field name is spelled "quntity" but the property is BOMDetailParentItemQuantity.
        /// Only the property name matters to callers.
        /// </summary>
        private decimal bomdetailparentitemquntity;

        /// <summary>
        /// The make-or-buy and item-or-template strings sit alongside the int codes
        /// DetailItemMakeOrBuy and DetailItemOrTemplate. Filling one form leaves the other at its
        /// default.
        /// </summary>
        private string makeorbuy;
        private string itemortemplate;

        /// <summary>
        /// The template item id, code and name are a further item group, set independently of the
        /// item, detail and parent groups.
        /// </summary>
        private int templateitemid;
        private string templateitemcode;
        private string templateitemname;

        /// <summary>
        /// Plain Quantity is its own decimal, not tied to any other quantity field in the class.
        /// </summary>
        private decimal quantity;

        /// <summary>
        /// Another item-or-template marker, kept as a string next to ItemOrTemplate,
        /// ChildItemOrTemplate and the int DetailItemOrTemplate. The class keeps all four without
        /// comparing them.
        /// </summary>
        private string detailiort;

        private string childitemortemplate;

        /// <summary>
        /// LevelCode is a string, Level is an int and DetailItemLowLevelCode is another int. None
        /// of them is derived from another.
        /// </summary>
        private string levelcode;

        /// <summary>
        /// MainSlno and DetailSlno are separate ints from SlNo. Sorting rows by one of the three
        /// does not order them by the others.
        /// </summary>
        private int mainslno;

        private int detailslno;

        private int level;

        private string childmakeorbuy;

        /// <summary>
        /// PerProductionQuantity, RequiredProductionQuantity and ProductionQuantity do not affect
        /// one another. For example, 2 per production with a ProductionQuantity of 50 leaves
        /// RequiredProductionQuantity at 0, not 100, until a caller sets it.
        /// </summary>
        private decimal perproductionquantity;

        private decimal requiredproductionquantity;

        /// <summary>
        /// A decimal with no range check, so values below 0 or above 100 are kept as given. Whether
        /// 5 means five percent or a factor of five depends on whoever reads it.
        /// </summary>
        private decimal wastepercentage;

        /// <summary>
        /// Per-production, required, waste, net, adjust, final and total-final quantities are
        /// stored values only. No relation between them, such as net plus waste, is computed or
        /// enforced in this class.
        /// </summary>
        private decimal netquantity;

        /// <summary>
        /// The adjust quantity can be negative or positive. Nothing here applies it to NetQuantity
        /// or FinalProductionQuantity.
        /// </summary>
        private decimal adjustquantity;

        /// <summary>
        /// The final production quantity is separate from TotalFinalQuantity. A row total and a
        /// grand total are not added up in this class.
        /// </summary>
        private decimal finalproductionquantity;

        /// <summary>
        /// The parent's unit name is kept only as text, with no parent UOM id beside it.
        /// </summary>
        private string parentuomname;

        /// <summary>
        /// VersionName and BOMVersionName are distinct fields. Filling one does not fill the other.
        /// </summary>
        private string versionname;

        /// <summary>
        /// BomCost, BomValue, BomProductionValue, Rate and StockValue are independent decimals. No
        /// currency or rounding is applied to them.
        /// </summary>
        private decimal bomcost;

        private decimal bomvalue;

        /// <summary>
        /// From-item id starts at -1, while most other ids start at 0, so -1 marks a row with no
        /// from-item assigned.
        /// </summary>
        private int fromitemid = -1;
        /// <summary>
        /// The from-item code and name start null. A row whose FromItemId is still -1 therefore has
        /// a null code and name as well.
        /// </summary>
        private string fromitemcode;
        private string fromitemname;

        /// <summary>
        /// Item BOM type is explicitly 0, which is the same as the int default. The number's
        /// meaning is not defined in this class.
        /// </summary>
        private int itembomtype = 0;

        /// <summary>
        /// SalesOrder and Location are free strings. No id for either is held here.
        /// </summary>
        private string salesorder;
        private string location;

        /// <summary>
        /// BOMCode and BOMName are separate from BOMVersionName and VersionName. Any of the four
        /// can be filled without the others.
        /// </summary>
        private string bomcode;
        private string bomname;

        /// <summary>
        /// PartyCode, PartyName and ReferenceNumber are plain strings, each stored without format
        /// checks.
        /// </summary>
        private string partycode;
        private string partyname;
        private string referencenumber;

        /// <summary>
        /// The field and property keep the misspelling "Reocrds", and the type is long rather than
        /// int. Code that binds by name must use the spelling as it stands.
        /// </summary>
        private long numberofreocrds;

        /// <summary>
        /// An int code whose values are not defined in this class. It starts at 0.
        /// </summary>
        private int defaultlocationtype;

        private decimal bomproductionvalue;

        /// <summary>
        /// Another production quantity, distinct from ProductionQty, ProductionQuaty and
        /// ProductionQuantity. BOMProductionQty is a fourth independent value.
        /// </summary>
        private decimal bomproductionqty;

        /// <summary>
        /// An int with no range check, so a negative decimal count is stored as given. The
        /// expanded-tree class holds its UOM decimals as a byte instead.
        /// </summary>
        private int uomnoofdecimal;

        private decimal totalfinalquantity;

        private decimal bomheadquantity;

        private decimal maxprod;

        private decimal pendinginspection;

        private decimal rate;

        /// <summary>
        /// Not computed from Rate and StockQuantity. For example, Rate 12.5 with StockQuantity 4
        /// still leaves StockValue at 0 until assigned, not 50.
        /// </summary>
        private decimal stockvalue;

        /// <summary>
        /// The properties start here inside the same region as the fields. The region only groups
        /// code in an editor and has no effect at run time.
        /// </summary>
        public decimal BomProductionValue
        {
            get { return bomproductionvalue; }
            set { bomproductionvalue = value; }
        }

        /// <summary>
        /// This property differs from ProductionQty only by its BOM prefix. They are backed by
        /// different fields and hold different values.
        /// </summary>
        public decimal BOMProductionQty
        {
            get { return bomproductionqty; }
            set { bomproductionqty = value; }
        }

        /// <summary>
        /// Returns the field unchanged. A reader gets 0 until a caller sets it.
        /// </summary>
        public int BOMId
        {
            get { return bomid; }
            set { bomid = value; }
        }

        /// <summary>
        /// Reads and writes only bomversionname. VersionName further down is not touched.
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
        /// Returns its own field only. Callers that write ProductionQuantity and read ProductionQty
        /// will see 0.
        /// </summary>
        public decimal ProductionQty
        {
            get
            {
                return productionqty;
            }

            set
            {
                productionqty = value;
            }
        }

        public decimal ProductionQuaty
        {
            get
            {
                return productionquaty;
            }

            set
            {
                productionquaty = value;
            }
        }

        public decimal ProductionQuantity
        {
            get
            {
                return productionquantity;
            }

            set
            {
                productionquantity = value;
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

        public string ThumbNail
        {
            get
            {
                return thumbnail;
            }

            set
            {
                thumbnail = value;
            }
        }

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

        public int SlNo
        {
            get
            {
                return slno;
            }

            set
            {
                slno = value;
            }
        }

        /// <summary>
        /// Tied only to bomdetailproductionstage. Writing ProductionStage does not change what this
        /// returns.
        /// </summary>
        public string BomDetailProductionStage
        {
            get
            {
                return bomdetailproductionstage;
            }

            set
            {
                bomdetailproductionstage = value;
            }
        }

        public string ProductionStage
        {
            get
            {
                return productionstage;
            }

            set
            {
                productionstage = value;
            }
        }

        public string ProductionStep
        {
            get
            {
                return productionstep;
            }

            set
            {
                productionstep = value;
            }
        }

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

        public string DetailThumbNail
        {
            get
            {
                return detailthumbnail;
            }

            set
            {
                detailthumbnail = value;
            }
        }

        public int DetailItemTolleranceType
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
        /// Any int passes through, including values other than 0 and 1.
        /// </summary>
        public int DetailItemIsFreeApplicable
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

        public decimal DetailItemWeight
        {
            get
            {
                return detailitemweight;
            }

            set
            {
                detailitemweight = value;
            }
        }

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

        public int DetailItemMakeOrBuy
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

        public int DetailItemOrTemplate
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
        /// Returns the field as is, so assigning 0 replaces the -1 marker and makes the row look as
        /// if it had a stored SKU id of 0.
        /// </summary>
        public int SKUId
        {
            get
            {
                return skuid;
            }

            set
            {
                skuid = value;
            }
        }

        /// <summary>
        /// Assigning null here replaces the empty-string start. After a write, a reader can no
        /// longer rely on the code being non-null.
        /// </summary>
        public string SKUCode
        {
            get
            {
                return skucode;
            }

            set
            {
                skucode = value;
            }
        }

        public string SKUName
        {
            get
            {
                return skuname;
            }

            set
            {
                skuname = value;
            }
        }

        /// <summary>
        /// Independent of SKUId. Setting the component SKU leaves the header SKU at -1 unless it is
        /// set too.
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
        /// Tied only to uomdecimals. A caller that fills UomNoOfDecimal instead will read 0 here.
        /// </summary>
        public int UOMDecimals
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

        public string IOTypeName
        {
            get
            {
                return iotypename;
            }

            set
            {
                iotypename = value;
            }
        }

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

        public int Stage
        {
            get
            {
                return stage;
            }

            set
            {
                stage = value;
            }
        }

        public string Code
        {
            get
            {
                return code;
            }

            set
            {
                code = value;
            }
        }

        /// <summary>
        /// Assigning 0 overwrites the -1 marker. After that the row looks filled with zero stock,
        /// even if no stock was ever looked up.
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

        public int BOMDetailId
        {
            get
            {
                return bomdetailid;
            }

            set
            {
                bomdetailid = value;
            }
        }

        public string Parent
        {
            get
            {
                return parent;
            }

            set
            {
                parent = value;
            }
        }

        public int ParentItemId
        {
            get
            {
                return parentitemid;
            }

            set
            {
                parentitemid = value;
            }
        }

        public string ParentItemCode
        {
            get
            {
                return parentitemcode;
            }

            set
            {
                parentitemcode = value;
            }
        }

        public string ParentItemName
        {
            get
            {
                return parentitemname;
            }

            set
            {
                parentitemname = value;
            }
        }

        public string ParentThumbNail
        {
            get
            {
                return parentthumbnail;
            }

            set
            {
                parentthumbnail = value;
            }
        }

        /// <summary>
        /// Reads and writes bomdetailparentitemquntity, the only field behind this name.
        /// </summary>
        public decimal BOMDetailParentItemQuantity
        {
            get
            {
                return bomdetailparentitemquntity;
            }

            set
            {
                bomdetailparentitemquntity = value;
            }
        }

        public string BomDetailParentProductionStage
        {
            get
            {
                return bomdetailparentproductionstage;
            }

            set
            {
                bomdetailparentproductionstage = value;
            }
        }

        public decimal PerProductionQuantity
        {
            get
            {
                return perproductionquantity;
            }

            set
            {
                perproductionquantity = value;
            }
        }

        public decimal RequiredProductionQuantity
        {
            get
            {
                return requiredproductionquantity;
            }

            set
            {
                requiredproductionquantity = value;
            }
        }

        /// <summary>
        /// Passes the decimal through unchanged. No conversion between percent and fraction is done
        /// on get or set.
        /// </summary>
        public decimal WastePercentage
        {
            get
            {
                return wastepercentage;
            }

            set
            {
                wastepercentage = value;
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

        public decimal AdjustQuantity
        {
            get
            {
                return adjustquantity;
            }

            set
            {
                adjustquantity = value;
            }
        }

        public decimal FinalProductionQuantity
        {
            get
            {
                return finalproductionquantity;
            }

            set
            {
                finalproductionquantity = value;
            }
        }

        public string MakeOrBuy
        {
            get
            {
                return makeorbuy;
            }

            set
            {
                makeorbuy = value;
            }
        }

        public string ItemOrTemplate
        {
            get
            {
                return itemortemplate;
            }

            set
            {
                itemortemplate = value;
            }
        }

        public int TemplateItemId
        {
            get
            {
                return templateitemid;
            }

            set
            {
                templateitemid = value;
            }
        }

        public string TemplateItemCode
        {
            get
            {
                return templateitemcode;
            }

            set
            {
                templateitemcode = value;
            }
        }

        public string TemplateItemName
        {
            get
            {
                return templateitemname;
            }

            set
            {
                templateitemname = value;
            }
        }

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

        public string DetailIorT
        {
            get
            {
                return detailiort;
            }

            set
            {
                detailiort = value;
            }
        }

        public string ChildItemOrTemplate
        {
            get
            {
                return childitemortemplate;
            }

            set
            {
                childitemortemplate = value;
            }
        }

        public string LevelCode
        {
            get
            {
                return levelcode;
            }

            set
            {
                levelcode = value;
            }
        }

        public int MainSlno
        {
            get
            {
                return mainslno;
            }

            set
            {
                mainslno = value;
            }
        }

        public int DetailSlno
        {
            get
            {
                return detailslno;
            }

            set
            {
                detailslno = value;
            }
        }

        public int Level
        {
            get
            {
                return level;
            }

            set
            {
                level = value;
            }
        }

        public string ChildMakeOrBuy
        {
            get
            {
                return childmakeorbuy;
            }

            set
            {
                childmakeorbuy = value;
            }
        }

        public string ParentUomName
        {
            get
            {
                return parentuomname;
            }

            set
            {
                parentuomname = value;
            }
        }

        /// <summary>
        /// Separate from BOMVersionName. Code that writes one and reads the other sees null.
        /// </summary>
        public string VersionName
        {
            get
            {
                return versionname;
            }

            set
            {
                versionname = value;
            }
        }

        /// <summary>
        /// Property name is spelled NumberOfReocrds. Renaming it breaks any code or mapping that
        /// binds to the current spelling.
        /// </summary>
        public long NumberOfReocrds
        {
            get
            {
                return numberofreocrds;
            }

            set
            {
                numberofreocrds = value;
            }
        }

        public decimal BomCost
        {
            get
            {
                return bomcost;
            }

            set
            {
                bomcost = value;
            }
        }

        public decimal BomValue
        {
            get
            {
                return bomvalue;
            }

            set
            {
                bomvalue = value;
            }
        }

        /// <summary>
        /// Assigning 0 here clears the -1 "none" marker. The row then looks as if it had a
        /// from-item with id 0.
        /// </summary>
        public int FromItemId
        {
            get
            {
                return fromitemid;
            }

            set
            {
                fromitemid = value;
            }
        }
        public string FromItemCode
        {
            get
            {
                return fromitemcode;
            }

            set
            {
                fromitemcode = value;
            }
        }
        public string FromItemName
        {
            get
            {
                return fromitemname;
            }

            set
            {
                fromitemname = value;
            }
        }
        /// <summary>
        /// Returns 0 until set. Callers have to agree among themselves on what each number means.
        /// </summary>
        public int ItemBomType
        {
            get
            {
                return itembomtype;
            }

            set
            {
                itembomtype = value;
            }
        }

        public string Location
        {
            get
            {
                return location;
            }

            set
            {
                location = value;
            }
        }

        public string SalesOrder
        {
            get
            {
                return salesorder;
            }

            set
            {
                salesorder = value;
            }
        }

        public string BOMName
        {
            get
            {
                return bomname;
            }

            set
            {
                bomname = value;
            }
        }

        public string BOMCode
        {
            get
            {
                return bomcode;
            }

            set
            {
                bomcode = value;
            }
        }

        public int DefaultLocationType
        {
            get
            {
                return defaultlocationtype;
            }

            set
            {
                defaultlocationtype = value;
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

        /// <summary>
        /// An int, while UOMDecimals in the expanded-tree class is a byte. Copying across needs a
        /// cast, and values above 255 do not fit.
        /// </summary>
        public int UomNoOfDecimal
        {
            get
            {
                return uomnoofdecimal;
            }

            set
            {
                uomnoofdecimal = value;
            }
        }

        /// <summary>
        /// A stored total only. It is not a sum of FinalProductionQuantity over any rows.
        /// </summary>
        public decimal TotalFinalQuantity
        {
            get
            {
                return totalfinalquantity;
            }

            set
            {
                totalfinalquantity = value;
            }
        }

        public decimal BomHeadQuantity
        {
            get
            {
                return bomheadquantity;
            }

            set
            {
                bomheadquantity = value;
            }
        }

        /// <summary>
        /// MaxProd is stored as given. It is not calculated from stock or required quantities.
        /// </summary>
        public decimal MaxProd
        {
            get
            {
                return maxprod;
            }

            set
            {
                maxprod = value;
            }
        }

        /// <summary>
        /// A decimal count kept as assigned, not netted against StockQuantity.
        /// </summary>
        public decimal PendingInspection
        {
            get
            {
                return pendinginspection;
            }

            set
            {
                pendinginspection = value;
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

        /// <summary>
        /// The last property in the region, and it simply returns stockvalue.
        /// </summary>
        public decimal StockValue
        {
            get
            {
                return stockvalue;
            }

            set
            {
                stockvalue = value;
            }
        }
        #endregion
    }
}
