/*
 * Stores the values for one routing row linking a bill-of-materials item to its detail and parent
 * items. The row also carries thumbnails, SKU, category, group and unit data, quantities, drawing
 * and revision data, process, work-centre, planner and process-group names, lead time, and routing
 * version. Each property is a plain get/set over one private field, with no calculation,
 * conversion or validation, so properties can be set in any order without affecting one another.
 * Several fields use narrower integer types than their counterparts in BOMItemDetailExpandedDTO,
 * which limits the values they can hold.
 */
namespace TalraVia.DTO.BOM
{
    using System;
    using Evrenia.DevadminDAL.DTO.Base;

    /// <summary>
    /// Public and derived from ReportPaginationDTO. It adds storage only and overrides nothing.
    /// </summary>
    public class BOMRoutingReportDTO : ReportPaginationDTO
    {
        private int bomid;
        private string bomversionname;
        private DateTime fromdate;
        private DateTime todate;
        private int itemid;
        private string itemcode;
        private string itemname;
        /// <summary>
        /// The thumbnail fields are plain strings that start null. Nothing here loads, checks or
        /// resizes what they refer to.
        /// </summary>
        private string thumbnail;
        private int itemuomid;
        private string itemuomname;
        /// <summary>
        /// slno is a short, holding −32768 to 32767. An int serial number above 32767 needs a cast,
        /// and an unchecked cast of 40000 wraps to −25536.
        /// </summary>
        private short slno;
        private string productionstage;
        private string productionstep;
        private int detailitemid;
        private string detailitemcode;
        private string detailitemname;
        private string detailthumbnail;
        private byte detailitemtollerancetype;
        private decimal detailitemtollerancevalue;
        private byte detailitemisfreeapplicable;
        private byte detailitemlowlevelcode;
        private byte detailitemmakeorbuy;
        private byte detailitemortemplate;
        private string bomdetailproductionstage;
        /// <summary>
        /// bomdetailskuid and skuid have no initialiser here, so they read 0 until set, unlike the
        /// -1 starting value in BOMItemDetailExpandedDTO.
        /// </summary>
        private int bomdetailskuid;
        private string bomdetailskucode;
        private string bomdetailskuname;
        /// <summary>
        /// stage is a byte, holding 0 to 255, while the same-named field in
        /// BOMItemDetailExpandedDTO is an int.
        /// </summary>
        private byte stage;
        private string code;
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
        private int bomdetailid;
        private string iotypename;
        private decimal bomquantity;
        private decimal bomdetailitemquantity;
        private decimal requiredquantity;
        private string parent;
        /// <summary>
        /// parentitemid is stored alongside the parent code and name, but nothing checks that the
        /// three describe the same item.
        /// </summary>
        private int parentitemid;
        private string parentitemcode;
        private string parentitemname;
        private string parentthumbnail;
        /// <summary>
        /// This parent quantity is a decimal here, while BOMItemDetailExpandedDTO uses a double.
        /// Copying between the two needs an explicit conversion in either direction.
        /// </summary>
        private decimal bomdetailparentitemquantity;
        private string bomdetailparentproductionstage;
        private int skuid;
        private string skucode;
        private string skuname;
        private string makeorbuy;
        private string itemortemplate;
        private string parentuomname;
        /// <summary>
        /// productionquantity is independent of bomquantity, bomdetailitemquantity and
        /// requiredquantity. None is multiplied or summed into another inside this type.
        /// </summary>
        private decimal productionquantity;
        private string drawingnumber;
        /// <summary>
        /// drawingrevisionnumber is a byte, so revisions above 255 cannot be stored. Casting a
        /// decimal above 255 to byte throws OverflowException, whatever the checked context.
        /// </summary>
        private byte drawingrevisionnumber;
        private string processname;
        private string workcentername;
        private string bomdetailitemmakeorbuy;
        /// <summary>
        /// processleadtime is stored as a decimal with no unit conversion or rounding applied.
        /// </summary>
        private decimal processleadtime;
        /// <summary>
        /// routingversion is a short; nothing compares it with bomversionname or ties the two
        /// together.
        /// </summary>
        private short routingversion;

        /// <summary>
        /// The planner and process-group fields are declared with their properties rather than with
        /// the field block above. They have no initialisers and start null.
        /// </summary>
        private string plannercode;
        public string PlannerCode
        {
            get
            {
                return this.plannercode;
            }
            set
            {
                this.plannercode = value;
            }
        }
        private string plannername;
        public string PlannerName
        {
            get
            {
                return this.plannername;
            }
            set
            {
                this.plannername = value;
            }
        }
        private string processgroupname;
        public string ProcessGroupName
        {
            get
            {
                return this.processgroupname;
            }
            set
            {
                this.processgroupname = value;
            }
        }

        /// <summary>
        /// Like every property in this class, this is a pass-through that stores and returns the
        /// value unchanged.
        /// </summary>
        public int BOMId
        {
            get
            {
                return this.bomid;
            }
            set
            {
                this.bomid = value;
            }
        }

        public string BOMVersionName
        {
            get
            {
                return this.bomversionname;
            }
            set
            {
                this.bomversionname = value;
            }
        }

        /// <summary>
        /// Neither date setter checks the other, so FromDate may be later than ToDate.
        /// </summary>
        public DateTime FromDate
        {
            get
            {
                return this.fromdate;
            }
            set
            {
                this.fromdate = value;
            }
        }

        public DateTime ToDate
        {
            get
            {
                return this.todate;
            }
            set
            {
                this.todate = value;
            }
        }

        public int ItemId
        {
            get
            {
                return this.itemid;
            }
            set
            {
                this.itemid = value;
            }
        }

        public string ItemCode
        {
            get
            {
                return this.itemcode;
            }
            set
            {
                this.itemcode = value;
            }
        }

        public string ItemName
        {
            get
            {
                return this.itemname;
            }
            set
            {
                this.itemname = value;
            }
        }

        /// <summary>
        /// Returns the stored string as is; a null or empty thumbnail is accepted.
        /// </summary>
        public string ThumbNail
        {
            get
            {
                return this.thumbnail;
            }
            set
            {
                this.thumbnail = value;
            }
        }

        public int ItemUOMId
        {
            get
            {
                return this.itemuomid;
            }
            set
            {
                this.itemuomid = value;
            }
        }

        public string ItemUOMName
        {
            get
            {
                return this.itemuomname;
            }
            set
            {
                this.itemuomname = value;
            }
        }

        /// <summary>
        /// Takes a short, so callers holding an int serial number must cast it, with the
        /// wrap-around noted on the field.
        /// </summary>
        public short SlNo
        {
            get
            {
                return this.slno;
            }
            set
            {
                this.slno = value;
            }
        }

        public string ProductionStage
        {
            get
            {
                return this.productionstage;
            }
            set
            {
                this.productionstage = value;
            }
        }

        public string ProductionStep
        {
            get
            {
                return this.productionstep;
            }
            set
            {
                this.productionstep = value;
            }
        }

        public int DetailItemId
        {
            get
            {
                return this.detailitemid;
            }
            set
            {
                this.detailitemid = value;
            }
        }

        public string DetailItemCode
        {
            get
            {
                return this.detailitemcode;
            }
            set
            {
                this.detailitemcode = value;
            }
        }

        public string DetailItemName
        {
            get
            {
                return this.detailitemname;
            }
            set
            {
                this.detailitemname = value;
            }
        }

        public string DetailThumbNail
        {
            get
            {
                return this.detailthumbnail;
            }
            set
            {
                this.detailthumbnail = value;
            }
        }

        /// <summary>
        /// The tolerance type is a bare byte with no allowed-code check; DetailItemTolleranceValue
        /// is stored separately and not validated against it.
        /// </summary>
        public byte DetailItemTolleranceType
        {
            get
            {
                return this.detailitemtollerancetype;
            }
            set
            {
                this.detailitemtollerancetype = value;
            }
        }

        public decimal DetailItemTolleranceValue
        {
            get
            {
                return this.detailitemtollerancevalue;
            }
            set
            {
                this.detailitemtollerancevalue = value;
            }
        }

        public byte DetailItemIsFreeApplicable
        {
            get
            {
                return this.detailitemisfreeapplicable;
            }
            set
            {
                this.detailitemisfreeapplicable = value;
            }
        }

        public byte DetailItemLowLevelCode
        {
            get
            {
                return this.detailitemlowlevelcode;
            }
            set
            {
                this.detailitemlowlevelcode = value;
            }
        }

        /// <summary>
        /// The byte DetailItemMakeOrBuy and the string properties MakeOrBuy and
        /// BOMDetailItemMakeOrBuy are separate stores that never update one another.
        /// </summary>
        public byte DetailItemMakeOrBuy
        {
            get
            {
                return this.detailitemmakeorbuy;
            }
            set
            {
                this.detailitemmakeorbuy = value;
            }
        }

        /// <summary>
        /// DetailItemOrTemplate is a byte, while ItemOrTemplate is a string; assigning one leaves
        /// the other unchanged.
        /// </summary>
        public byte DetailItemOrTemplate
        {
            get
            {
                return this.detailitemortemplate;
            }
            set
            {
                this.detailitemortemplate = value;
            }
        }


        public string BomDetailProductionStage
        {
            get
            {
                return this.bomdetailproductionstage;
            }
            set
            {
                this.bomdetailproductionstage = value;
            }
        }

        /// <summary>
        /// Reads 0 until assigned, because the field has no initialiser.
        /// </summary>
        public int BomDetailSKUId
        {
            get
            {
                return this.bomdetailskuid;
            }
            set
            {
                this.bomdetailskuid = value;
            }
        }

        public string BomDetailSKUCode
        {
            get
            {
                return this.bomdetailskucode;
            }
            set
            {
                this.bomdetailskucode = value;
            }
        }

        public string BomDetailSKUName
        {
            get
            {
                return this.bomdetailskuname;
            }
            set
            {
                this.bomdetailskuname = value;
            }
        }

        /// <summary>
        /// Accepts only 0 to 255, because the property type is byte.
        /// </summary>
        public byte Stage
        {
            get
            {
                return this.stage;
            }
            set
            {
                this.stage = value;
            }
        }

        public string Code
        {
            get
            {
                return this.code;
            }
            set
            {
                this.code = value;
            }
        }

        public string MaterialType
        {
            get
            {
                return this.materialtype;
            }
            set
            {
                this.materialtype = value;
            }
        }

        public int CategoryId
        {
            get
            {
                return this.categoryid;
            }
            set
            {
                this.categoryid = value;
            }
        }

        public string CategoryCode
        {
            get
            {
                return this.categorycode;
            }
            set
            {
                this.categorycode = value;
            }
        }

        public string CategoryName
        {
            get
            {
                return this.categoryname;
            }
            set
            {
                this.categoryname = value;
            }
        }

        public int SubCategoryId
        {
            get
            {
                return this.subcategoryid;
            }
            set
            {
                this.subcategoryid = value;
            }
        }

        public string SubCategoryCode
        {
            get
            {
                return this.subcategorycode;
            }
            set
            {
                this.subcategorycode = value;
            }
        }

        public string SubCategoryName
        {
            get
            {
                return this.subcategoryname;
            }
            set
            {
                this.subcategoryname = value;
            }
        }

        public int ItemGroupId
        {
            get
            {
                return this.itemgroupid;
            }
            set
            {
                this.itemgroupid = value;
            }
        }

        public string ItemGroupCode
        {
            get
            {
                return this.itemgroupcode;
            }
            set
            {
                this.itemgroupcode = value;
            }
        }

        public string ItemGroupName
        {
            get
            {
                return this.itemgroupname;
            }
            set
            {
                this.itemgroupname = value;
            }
        }

        public int UOMId
        {
            get
            {
                return this.uomid;
            }
            set
            {
                this.uomid = value;
            }
        }

        public string UOMName
        {
            get
            {
                return this.uomname;
            }
            set
            {
                this.uomname = value;
            }
        }

        /// <summary>
        /// Only stored. The quantity properties are not rounded to this many decimal places, so a
        /// value like 1.2345 stays 1.2345 even with UOMDecimals at 2.
        /// </summary>
        public byte UOMDecimals
        {
            get
            {
                return this.uomdecimals;
            }
            set
            {
                this.uomdecimals = value;
            }
        }

        public int BOMDetailId
        {
            get
            {
                return this.bomdetailid;
            }
            set
            {
                this.bomdetailid = value;
            }
        }

        public string IOTypeName
        {
            get
            {
                return this.iotypename;
            }
            set
            {
                this.iotypename = value;
            }
        }

        /// <summary>
        /// Any decimal, including zero or a negative number, is accepted, because no range check is
        /// made.
        /// </summary>
        public decimal BOMQuantity
        {
            get
            {
                return this.bomquantity;
            }
            set
            {
                this.bomquantity = value;
            }
        }

        public decimal BOMDetailItemQuantity
        {
            get
            {
                return this.bomdetailitemquantity;
            }
            set
            {
                this.bomdetailitemquantity = value;
            }
        }

        public decimal RequiredQuantity
        {
            get
            {
                return this.requiredquantity;
            }
            set
            {
                this.requiredquantity = value;
            }
        }

        public string Parent
        {
            get
            {
                return this.parent;
            }
            set
            {
                this.parent = value;
            }
        }

        public int ParentItemId
        {
            get
            {
                return this.parentitemid;
            }
            set
            {
                this.parentitemid = value;
            }
        }

        public string ParentItemCode
        {
            get
            {
                return this.parentitemcode;
            }
            set
            {
                this.parentitemcode = value;
            }
        }

        public string ParentItemName
        {
            get
            {
                return this.parentitemname;
            }
            set
            {
                this.parentitemname = value;
            }
        }

        public string ParentThumbNail
        {
            get
            {
                return this.parentthumbnail;
            }
            set
            {
                this.parentthumbnail = value;
            }
        }

        /// <summary>
        /// Returns the decimal as stored. Code moving it into
        /// BOMItemDetailExpandedDTO.BOMDetailParentItemQuantity must convert it to double
        /// explicitly.
        /// </summary>
        public decimal BOMDetailParentItemQuantity
        {
            get
            {
                return this.bomdetailparentitemquantity;
            }
            set
            {
                this.bomdetailparentitemquantity = value;
            }
        }

        /// <summary>
        /// Independent of ProductionStage and BomDetailProductionStage; setting one of the three
        /// stage strings leaves the others unchanged.
        /// </summary>
        public string BomDetailParentProductionStage
        {
            get
            {
                return this.bomdetailparentproductionstage;
            }
            set
            {
                this.bomdetailparentproductionstage = value;
            }
        }

        public int SKUId
        {
            get
            {
                return this.skuid;
            }
            set
            {
                this.skuid = value;
            }
        }

        public string SKUCode
        {
            get
            {
                return this.skucode;
            }
            set
            {
                this.skucode = value;
            }
        }

        public string SKUName
        {
            get
            {
                return this.skuname;
            }
            set
            {
                this.skuname = value;
            }
        }

        public string MakeOrBuy
        {
            get
            {
                return this.makeorbuy;
            }
            set
            {
                this.makeorbuy = value;
            }
        }

        public string ItemOrTemplate
        {
            get
            {
                return this.itemortemplate;
            }
            set
            {
                this.itemortemplate = value;
            }
        }

        public string ParentUomName
        {
            get
            {
                return this.parentuomname;
            }
            set
            {
                this.parentuomname = value;
            }
        }

        /// <summary>
        /// The production quantity is stored as given and is not derived from BOMQuantity or
        /// RequiredQuantity.
        /// </summary>
        public decimal ProductionQuantity
        {
            get
            {
                return this.productionquantity;
            }
            set
            {
                this.productionquantity = value;
            }
        }

        public string DrawingNumber
        {
            get
            {
                return this.drawingnumber;
            }
            set
            {
                this.drawingnumber = value;
            }
        }

        /// <summary>
        /// The byte type caps the revision at 255; larger revisions must be handled before
        /// assignment.
        /// </summary>
        public byte DrawingRevisionNumber
        {
            get
            {
                return this.drawingrevisionnumber;
            }
            set
            {
                this.drawingrevisionnumber = value;
            }
        }

        public string ProcessName
        {
            get
            {
                return this.processname;
            }
            set
            {
                this.processname = value;
            }
        }

        public string WorkCenterName
        {
            get
            {
                return this.workcentername;
            }
            set
            {
                this.workcentername = value;
            }
        }

        /// <summary>
        /// This string is separate from the byte DetailItemMakeOrBuy above; no conversion runs
        /// between them.
        /// </summary>
        public string BOMDetailItemMakeOrBuy
        {
            get
            {
                return this.bomdetailitemmakeorbuy;
            }
            set
            {
                this.bomdetailitemmakeorbuy = value;
            }
        }

        /// <summary>
        /// The lead time is returned unchanged, with no unit conversion or rounding.
        /// </summary>
        public decimal ProcessLeadTime
        {
            get
            {
                return this.processleadtime;
            }
            set
            {
                this.processleadtime = value;
            }
        }

        /// <summary>
        /// Takes a short, so an int version above 32767 does not fit without a cast.
        /// </summary>
        public short RoutingVersion
        {
            get
            {
                return this.routingversion;
            }
            set
            {
                this.routingversion = value;
            }
        }
    }
}
