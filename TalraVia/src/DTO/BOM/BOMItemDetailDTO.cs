using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.BOM
{
    /// <summary>
    ///     // Description : This class is used to define the DTO class for BOM report
    /// </summary>
    public class BOMItemDetailDTO : ReportPaginationDTO
    {
        #region Decalarations

        private int bomid;
        private string bomversionname;
        private DateTime fromdate;
        private DateTime todate;
        private decimal productionqty;
        /// <summary>
        /// Production quantity is held three ways: productionqty as decimal, plus productionquaty
        /// and productionquantity as double. Each has its own property, and none of them is kept in
        /// step with the others here.
        /// </summary>
        private double productionquaty;
        private double productionquantity;
        private int itemid;
        private string itemcode;
        private string itemname;
        private string thumbnail;
        private int itemuomid;
        private string itemuomname;
        private short slno;
        private string productionstage;
        private string bomdetailproductionstage;
        private string productionstep;
        private int processid;
        private string processname;
        private int detailitemid;
        private string detailitemcode;
        private string detailitemname;
        private string detailthumbnail;
        private byte itemisbatchstock;
        private byte detailitemtollerancetype;
        private double detailitemtollerancevalue;
        private byte detailitemisfreeapplicable;
        private double detailitemweight;
        private double detailitemlowlevelcode;
        private byte detailitemmakeorbuy;
        private byte detailitemortemplate;
        /// <summary>
        /// The SKU ids default to -1 and their codes to an empty string, so a row without a SKU
        /// reads as -1 and empty rather than 0 and null. The SKU names stay null.
        /// </summary>
        private int skuid = -1;
        private string skucode = "";
        private string skuname;
        private int bomdetailskuid = -1;
        private string bomdetailskucode = "";
        private string bomdetailskuname;
        private string materialtype;
        private int categoryid;
        private string categorycode;
        private string categoryname;
        private int subcategoryid;
        private string subcategorycode;
        private string subcategoryname;
        private int itemgroupid;
        private string itemgroupcode;
        private string itemgroupname;
        private int uomid;
        private string uomname;
        private byte uomdecimals;
        private string iotypename;
        private double bomquantity;
        private double bomdetailitemquantity;
        private double requiredquantity;
        private int stage;
        private string code;
        /// <summary>
        /// Starts at -1, so a row whose stock was never filled can be told apart from one holding
        /// zero stock.
        /// </summary>
        private double stockquantity = -1;
        private int bomdetailid;
        private string parent;
        private int parentitemid;
        private string parentitemcode;
        private string parentitemname;
        private string parentthumbnail;
        private string bomdetailparentproductionstage;
        private double bomdetailparentitemquntity;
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
        private decimal finalproductionquantity;
        private string parentuomname;
        private string versionname;
        private decimal bomcost;
        private decimal bomvalue;
        /// <summary>
        /// -1 means no source item is set, matching the SKU id convention.
        /// </summary>
        private int fromitemid = -1;
        private string fromitemcode;
        private string fromitemname;
        private string salesorder;
        private string location;
        /// <summary>
        /// Explicitly 0, which is the same value a byte gets by default.
        /// </summary>
        private byte itembomtype = 0;
        private string bomcode;
        private string bomname;
        private string partycode;
        private string partyname;
        private string referencenumber;
        private byte defaultlocationtype;
        private decimal bomproductionvalue;
        /// <summary>
        /// BOMProductionQty and BOMProductionQuantity are separate decimal fields. Setting one
        /// leaves the other unchanged.
        /// </summary>
        private decimal bomproductionqty;
        private int uomnoofdecimal;
        private double pendinginspection;
        private double rate;
        private double stockvalue;
        private int itempackid;
        private string itempackcode;
        private string itempackname;
        private decimal d1;
        private decimal d2;
        private decimal d3;
        private decimal d4;
        private decimal d5;
        private string partnumber;
        private string partname;
        private decimal bomdetailproductionquantity;
        private decimal bomproductionquantity;
        private decimal soh;
        private string parentitemdrawingnumber;
        private int parentitemrevisionnumber;
        private string detailitemdrawingnumber;
        private int detailitemrevisionnumber;
        /// <summary>
        /// The misspelling is carried into the public property NumberOfReocrds, so renaming it
        /// means updating every caller that uses that name.
        /// </summary>
        private long numberofreocrds;

        private decimal totalfinalquantity;

        private decimal bomheadquantity;

        private decimal maxprod;
        /// <summary>
        /// The five level ids L1 to L5 all default to -1, so an unfilled level is distinct from an
        /// id of 0. The names beside them stay null.
        /// </summary>
        private int l1id = -1;
        private string l1name;
        private int l2id = -1;
        private string l2name;
        private int l3id = -1;
        private string l3name;
        private int l4id = -1;
        private string l4name;
        private int l5id = -1;
        private string l5name;

        #endregion

        #region Constructors

        #endregion

        #region Properties

        public string DetailItemDrawingNumber
        {
            get => detailitemdrawingnumber;
            set => detailitemdrawingnumber = value;
        }

        public int DetailItemRevisionNumber
        {
            get => detailitemrevisionnumber;
            set => detailitemrevisionnumber = value;
        }
        public string ParentItemDrawingNumber
        {
            get => parentitemdrawingnumber;
            set => parentitemdrawingnumber = value;
        }
        public int ParentItemRevisionNumber
        {
            get => parentitemrevisionnumber;
            set => parentitemrevisionnumber = value;
        }

        /// <summary>
        /// Independent of BOMProductionQty; the two are never synchronised here.
        /// </summary>
        public decimal BOMProductionQuantity
        {
            get => bomproductionquantity;
            set => bomproductionquantity = value;
        }

        public decimal BOMDetailProductionQuantity
        {
            get => bomdetailproductionquantity;
            set => bomdetailproductionquantity = value;
        }

        public decimal SOH
        {
            get => soh;
            set => soh = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for dimension1
        /// </summary>
        public decimal D1
        {
            get => d1;
            set => d1 = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for dimension2
        /// </summary>
        public decimal D2
        {
            get => d2;
            set => d2 = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for dimension3
        /// </summary>
        public decimal D3
        {
            get => d3;
            set => d3 = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for dimension4
        /// </summary>
        public decimal D4
        {
            get => d4;
            set => d4 = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for dimension5
        /// </summary>
        public decimal D5
        {
            get => d5;
            set => d5 = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for Part Number
        /// </summary>
        public string PartNumber
        {
            get => partnumber;
            set => partnumber = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for Part Name
        /// </summary>
        public string PartName
        {
            get => partname;
            set => partname = value;
        }

        public decimal BomProductionValue
        {
            get => bomproductionvalue;
            set => bomproductionvalue = value;
        }

        public decimal BOMProductionQty
        {
            get => bomproductionqty;
            set => bomproductionqty = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for BOMId
        /// </summary>
        public int BOMId
        {
            get => bomid;
            set => bomid = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for BOMVersionName
        /// </summary>
        public string BOMVersionName
        {
            get => bomversionname;
            set => bomversionname = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for FromDate
        /// </summary>
        public DateTime FromDate
        {
            get => fromdate;
            set => fromdate = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for Todate
        /// </summary>
        public DateTime ToDate
        {
            get => todate;
            set => todate = value;
        }


        /// <summary>
        /// Three production quantity properties coexist: ProductionQty is decimal, while
        /// ProductionQuaty and ProductionQuantity are double. Converting between the two types can
        /// lose precision.
        /// </summary>
        public decimal ProductionQty
        {
            get => productionqty;
            set => productionqty = value;
        }

        public double ProductionQuaty
        {
            get => productionquaty;
            set => productionquaty = value;
        }

        public double ProductionQuantity
        {
            get => productionquantity;
            set => productionquantity = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for ItemId
        /// </summary>
        public int ItemId
        {
            get => itemid;
            set => itemid = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for ItemCode
        /// </summary>
        public string ItemCode
        {
            get => itemcode;
            set => itemcode = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for ItemName
        /// </summary>
        public string ItemName
        {
            get => itemname;
            set => itemname = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for ThumbNail
        /// </summary>
        public string ThumbNail
        {
            get => thumbnail;
            set => thumbnail = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for ItemUOMId
        /// </summary>
        public int ItemUOMId
        {
            get => itemuomid;
            set => itemuomid = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for ItemUOMName
        /// </summary>
        public string ItemUOMName
        {
            get => itemuomname;
            set => itemuomname = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for SlNo
        /// </summary>
        public short SlNo
        {
            get => slno;
            set => slno = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for BomDetailProductionStage
        /// </summary>
        public string BomDetailProductionStage
        {
            get => bomdetailproductionstage;
            set => bomdetailproductionstage = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for ProductionStage
        /// </summary>
        public string ProductionStage
        {
            get => productionstage;
            set => productionstage = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for ProductionStep
        /// </summary>
        public string ProductionStep
        {
            get => productionstep;
            set => productionstep = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for ProcessId
        /// </summary>
        public int ProcessId
        {
            get => processid;
            set => processid = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for ProcessName
        /// </summary>
        public string ProcessName
        {
            get => processname;
            set => processname = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for DetailItemId
        /// </summary>
        public int DetailItemId
        {
            get => detailitemid;
            set => detailitemid = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for DetailItemCode
        /// </summary>
        public string DetailItemCode
        {
            get => detailitemcode;
            set => detailitemcode = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for DetailItemName
        /// </summary>
        public string DetailItemName
        {
            get => detailitemname;
            set => detailitemname = value;
        }

        public string DetailThumbNail
        {
            get => detailthumbnail;
            set => detailthumbnail = value;
        }

        public byte ItemIsBatchStock
        {
            get => itemisbatchstock;
            set => itemisbatchstock = value;
        }

        public byte DetailItemTolleranceType
        {
            get => detailitemtollerancetype;
            set => detailitemtollerancetype = value;
        }

        public double DetailItemTolleranceValue
        {
            get => detailitemtollerancevalue;
            set => detailitemtollerancevalue = value;
        }

        public byte DetailItemIsFreeApplicable
        {
            get => detailitemisfreeapplicable;
            set => detailitemisfreeapplicable = value;
        }

        public double DetailItemWeight
        {
            get => detailitemweight;
            set => detailitemweight = value;
        }

        /// <summary>
        /// Declared as double even though the name reads as a code, so a caller storing it
        /// elsewhere must keep it a floating value.
        /// </summary>
        public double DetailItemLowLevelCode
        {
            get => detailitemlowlevelcode;
            set => detailitemlowlevelcode = value;
        }

        public byte DetailItemMakeOrBuy
        {
            get => detailitemmakeorbuy;
            set => detailitemmakeorbuy = value;
        }

        public byte DetailItemOrTemplate
        {
            get => detailitemortemplate;
            set => detailitemortemplate = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for SKUId
        /// </summary>
        public int SKUId
        {
            get => skuid;
            set => skuid = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for SKUCode
        /// </summary>
        public string SKUCode
        {
            get => skucode;
            set => skucode = value;
        }


        /// <summary>
        ///     // Description : This property is used for getting and setting the values for SKUName
        /// </summary>
        public string SKUName
        {
            get => skuname;
            set => skuname = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for BomDetailSKUId
        /// </summary>
        public int BomDetailSKUId
        {
            get => bomdetailskuid;
            set => bomdetailskuid = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for BomDetailSKUCode
        /// </summary>
        public string BomDetailSKUCode
        {
            get => bomdetailskucode;
            set => bomdetailskucode = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for BomDetailSKUName
        /// </summary>
        public string BomDetailSKUName
        {
            get => bomdetailskuname;
            set => bomdetailskuname = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for MaterialType
        /// </summary>
        public string MaterialType
        {
            get => materialtype;
            set => materialtype = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for CategoryId
        /// </summary>
        public int CategoryId
        {
            get => categoryid;
            set => categoryid = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for CategoryCode
        /// </summary>
        public string CategoryCode
        {
            get => categorycode;
            set => categorycode = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for CategoryName
        /// </summary>
        public string CategoryName
        {
            get => categoryname;
            set => categoryname = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for SubCategoryId
        /// </summary>
        public int SubCategoryId
        {
            get => subcategoryid;
            set => subcategoryid = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for SubCategoryCode
        /// </summary>
        public string SubCategoryCode
        {
            get => subcategorycode;
            set => subcategorycode = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for SubCategoryName
        /// </summary>
        public string SubCategoryName
        {
            get => subcategoryname;
            set => subcategoryname = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for ItemGroupId
        /// </summary>
        public int ItemGroupId
        {
            get => itemgroupid;
            set => itemgroupid = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for ItemGroupCode
        /// </summary>
        public string ItemGroupCode
        {
            get => itemgroupcode;
            set => itemgroupcode = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for ItemGroupName
        /// </summary>
        public string ItemGroupName
        {
            get => itemgroupname;
            set => itemgroupname = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for UOMId
        /// </summary>
        public int UOMId
        {
            get => uomid;
            set => uomid = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for UOMName
        /// </summary>
        public string UOMName
        {
            get => uomname;
            set => uomname = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for UOMDecimals
        /// </summary>
        public byte UOMDecimals
        {
            get => uomdecimals;
            set => uomdecimals = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for IOTypeName
        /// </summary>
        public string IOTypeName
        {
            get => iotypename;
            set => iotypename = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for BOMQuantity
        /// </summary>
        public double BOMQuantity
        {
            get => bomquantity;
            set => bomquantity = value;
        }
        

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for BomDetailItemQuantity
        /// </summary>
        public double BOMDetailItemQuantity
        {
            get => bomdetailitemquantity;
            set => bomdetailitemquantity = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for RequiredQuantity
        /// </summary>
        public double RequiredQuantity
        {
            get => requiredquantity;
            set => requiredquantity = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for Stage
        /// </summary>
        public int Stage
        {
            get => stage;
            set => stage = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for Code
        /// </summary>
        public string Code
        {
            get => code;
            set => code = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for StockQuantity
        /// </summary>
        public double StockQuantity
        {
            // Returns -1 until something sets it; a -1 here means no stock figure was supplied,
            // not negative stock.
            get => stockquantity;
            set => stockquantity = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for BomDetailId
        /// </summary>
        public int BOMDetailId
        {
            get => bomdetailid;
            set => bomdetailid = value;
        }
       
        /// <summary>
        ///     // Description : This property is used for getting and setting the values for Parent
        /// </summary>
        public string Parent
        {
            get => parent;
            set => parent = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for ParentItemId
        /// </summary>
        public int ParentItemId
        {
            get => parentitemid;
            set => parentitemid = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for ParentItemCode
        /// </summary>
        public string ParentItemCode
        {
            get => parentitemcode;
            set => parentitemcode = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for ParentItemName
        /// </summary>
        public string ParentItemName
        {
            get => parentitemname;
            set => parentitemname = value;
        }

        public string ParentThumbNail
        {
            get => parentthumbnail;
            set => parentthumbnail = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for BomDetailParentProductionStage
        /// </summary>
        public string BomDetailParentProductionStage
        {
            get => bomdetailparentproductionstage;
            set => bomdetailparentproductionstage = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for BomDetailParentItemQuantity
        /// </summary>
        public double BOMDetailParentItemQuantity
        {
            get => bomdetailparentitemquntity;
            set => bomdetailparentitemquntity = value;
        }


        /// <summary>
        ///     // Description : This property is used for getting and setting the values for PerProductionQuantity
        /// </summary>
        public decimal PerProductionQuantity
        {
            get => perproductionquantity;
            set => perproductionquantity = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for RequiredProductionQuantity
        /// </summary>
        public decimal RequiredProductionQuantity
        {
            get => requiredproductionquantity;
            set => requiredproductionquantity = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for WastePercentage
        /// </summary>
        public decimal WastePercentage
        {
            get => wastepercentage;
            set => wastepercentage = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for NetQuantity
        /// </summary>
        public decimal NetQuantity
        {
            get => netquantity;
            set => netquantity = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for AdjustQuantity
        /// </summary>
        public decimal AdjustQuantity
        {
            get => adjustquantity;
            set => adjustquantity = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for FinalProductionQuantity
        /// </summary>
        public decimal FinalProductionQuantity
        {
            get => finalproductionquantity;
            set => finalproductionquantity = value;
        }


        /// <summary>
        ///     // Description : This property is used for getting and setting the values for MakeOrBuy
        /// </summary>
        public string MakeOrBuy
        {
            // MakeOrBuy and ChildMakeOrBuy are strings, whereas DetailItemMakeOrBuy is a byte.
            // Nothing here converts between them.
            get => makeorbuy;
            set => makeorbuy = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for ItemOrTemplate
        /// </summary>
        public string ItemOrTemplate
        {
            get => itemortemplate;
            set => itemortemplate = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for TemplateItemId
        /// </summary>
        public int TemplateItemId
        {
            get => templateitemid;
            set => templateitemid = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for TemplateItemCode
        /// </summary>
        public string TemplateItemCode
        {
            get => templateitemcode;
            set => templateitemcode = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for TemplateItemName
        /// </summary>
        public string TemplateItemName
        {
            get => templateitemname;
            set => templateitemname = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for Quantity
        /// </summary>
        public decimal Quantity
        {
            get => quantity;
            set => quantity = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for DetailIorT
        /// </summary>
        public string DetailIorT
        {
            // DetailIorT, ItemOrTemplate and ChildItemOrTemplate are strings here, while
            // DetailItemOrTemplate is a byte. The two kinds are not converted between each other.
            get => detailiort;
            set => detailiort = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for ChildItemOrTemplate
        /// </summary>
        public string ChildItemOrTemplate
        {
            get => childitemortemplate;
            set => childitemortemplate = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for LevelCode
        /// </summary>
        public string LevelCode
        {
            get => levelcode;
            set => levelcode = value;
        }

        public int MainSlno
        {
            get => mainslno;
            set => mainslno = value;
        }

        public int DetailSlno
        {
            get => detailslno;
            set => detailslno = value;
        }

        public int Level
        {
            get => level;
            set => level = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for ChildMakeOrBuy
        /// </summary>
        public string ChildMakeOrBuy
        {
            get => childmakeorbuy;
            set => childmakeorbuy = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for ParentUomName
        /// </summary>
        public string ParentUomName
        {
            get => parentuomname;
            set => parentuomname = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for VersionName
        /// </summary>
        public string VersionName
        {
            get => versionname;
            set => versionname = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for NumberOfReocrds
        /// </summary>
        public long NumberOfReocrds
        {
            // Spelling must match what existing callers bind to, so it is kept as written.
            get => numberofreocrds;
            set => numberofreocrds = value;
        }


        /// <summary>
        ///     // Description : This property is used for getting and setting the values for BomCost
        /// </summary>
        public decimal BomCost
        {
            get => bomcost;
            set => bomcost = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for BomValue
        /// </summary>
        public decimal BomValue
        {
            get => bomvalue;
            set => bomvalue = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for FromItemId
        /// </summary>
        public int FromItemId
        {
            // Reads -1 until a source item is assigned.
            get => fromitemid;
            set => fromitemid = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for FromItemCode
        /// </summary>
        public string FromItemCode
        {
            get => fromitemcode;
            set => fromitemcode = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for FromItemName
        /// </summary>
        public string FromItemName
        {
            get => fromitemname;
            set => fromitemname = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for ItemBomType
        /// </summary>
        public byte ItemBomType
        {
            get => itembomtype;
            set => itembomtype = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for Location
        /// </summary>
        public string Location
        {
            get => location;
            set => location = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for SalesOrder
        /// </summary>
        public string SalesOrder
        {
            get => salesorder;
            set => salesorder = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for BOMName
        /// </summary>
        public string BOMName
        {
            get => bomname;
            set => bomname = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for BomCode
        /// </summary>
        public string BOMCode
        {
            get => bomcode;
            set => bomcode = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for DefaultLocationType
        /// </summary>
        public byte DefaultLocationType
        {
            get => defaultlocationtype;
            set => defaultlocationtype = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for PartyCode
        /// </summary>
        public string PartyCode
        {
            get => partycode;
            set => partycode = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for PartyName
        /// </summary>
        public string PartyName
        {
            get => partyname;
            set => partyname = value;
        }

        /// <summary>
        ///     // Description : This property is used for getting and setting the values for ReferenceNumber
        /// </summary>
        public string ReferenceNumber
        {
            get => referencenumber;
            set => referencenumber = value;
        }

        /// <summary>
        /// An int, while UOMDecimals holds the same kind of figure as a byte. Each is set on its
        /// own.
        /// </summary>
        public int UomNoOfDecimal
        {
            get => uomnoofdecimal;
            set => uomnoofdecimal = value;
        }

        public decimal TotalFinalQuantity
        {
            get => totalfinalquantity;
            set => totalfinalquantity = value;
        }

        public decimal BomHeadQuantity
        {
            get => bomheadquantity;
            set => bomheadquantity = value;
        }

        public decimal MaxProd
        {
            get => maxprod;
            set => maxprod = value;
        }

        public double PendingInspection
        {
            get => pendinginspection;
            set => pendinginspection = value;
        }

        public double Rate
        {
            get => rate;
            set => rate = value;
        }

        public double StockValue
        {
            get => stockvalue;
            set => stockvalue = value;
        }

        public int ItemPackId
        {
            get => itempackid;
            set => itempackid = value;
        }

        public string ItemPackCode
        {
            get => itempackcode;
            set => itempackcode = value;
        }

        public string ItemPackName
        {
            get => itempackname;
            set => itempackname = value;
        }

        /// <summary>
        /// Level ids L1 to L5 read -1 until set, so a -1 check tells which levels a row actually
        /// fills.
        /// </summary>
        public int L1Id { get { return l1id; } set { l1id = value; } }
        public string L1Name { get { return l1name; } set { l1name = value; } }

        public int L2Id { get { return l2id; } set { l2id = value; } }
        public string L2Name { get { return l2name; } set { l2name = value; } }

        public int L3Id { get { return l3id; } set { l3id = value; } }
        public string L3Name { get { return l3name; } set { l3name = value; } }

        public int L4Id { get { return l4id; } set { l4id = value; } }
        public string L4Name { get { return l4name; } set { l4name = value; } }

        public int L5Id { get { return l5id; } set { l5id = value; } }
        public string L5Name { get { return l5name; } set { l5name = value; } }

        #endregion
    }
}
