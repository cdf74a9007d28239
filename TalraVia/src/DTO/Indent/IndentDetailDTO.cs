/*
 * Carries one indent detail row together with values from the records it refers to (the indent
 * header, a material movement document, routing, SKU, machine, allocation and others) as get/set
 * properties over private fields. It holds no logic beyond field initializers: many id fields
 * start at -1, while the remaining numeric fields start at the language default of 0. A few fields
 * have other starting values: an empty remarks string, empty child lists, a planned-for-allocation
 * quantity of 1 and a release date parsed from a string. No setter validates or cross-checks
 * anything, so related values stay consistent only if the caller sets them together.
 */
namespace TalraVia.DTO.Indent

{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// There is no explicit constructor, so each new instance runs every field initializer below,
    /// including one string-to-date parse and two list allocations. The class is not sealed, and
    /// five quantity properties near the end are virtual, so a derived type can change how those
    /// quantities are stored or reported.
    /// </summary>
    public class IndentDetailDTO
    {
        /// <summary>
        /// Task and call ids start at -1 rather than 0. Code that tests whether one of these ids
        /// was assigned must compare against -1, not 0. That differs from indentdetailid and
        /// indentid below, which have no initializer.
        /// </summary>
        private int taskid = -1;
        private string tasknumber;
        private int callid = -1;
        private string callnumber;

        /// <summary>
        /// With no initializer, these two ids read 0 on a fresh object. The -1 convention used by
        /// most other id fields does not apply to them, so a check such as IndentDetailId == -1
        /// never detects an unset detail.
        /// </summary>
        private int indentdetailid;
        private int indentid;

        /// <summary>
        /// The indent header values are copies held beside IndentId. Setting IndentId does not
        /// refresh the number, date or transaction type fields, and setting those does not change
        /// the id. Callers must assign the group together or it will describe two different
        /// indents.
        /// </summary>
        private string indentindentnumber;
        /// <summary>
        /// With no initializer this reads as DateTime.MinValue until assigned. The release date
        /// further down instead starts from an explicit far-future value, so the two date fields
        /// need different "not set" checks.
        /// </summary>
        private DateTime indentindentdate;
        private int indentbiztransactiontypeid;
        private string indentbiztransactiontypename;
        private int indentbiztransactiontypebiztransactiontypeclassid;
        private string indentbiztransactiontypebiztransactiontypeclassname;
        /// <summary>
        /// The serial number is a short, so it holds values from -32768 to 32767. Assigning an int
        /// to the property needs an explicit cast, and an unchecked cast of, for example, 40000
        /// wraps to a negative number.
        /// </summary>
        private short indentdetailslno;

        /// <summary>
        /// These entity fields are exposed through the LinkTypeId, LinkTypeCode and LinkTypeName
        /// properties, not through properties named Entity. Searching for the property names will
        /// not find the field names.
        /// </summary>
        private int entityid = -1;
        private string entitycode;
        private string entityname;

        /// <summary>
        /// Material movement detail ids start at -1. Nothing links MMDetailItemId to ItemId further
        /// down; the two are independent fields with separate defaults.
        /// </summary>
        private int mmdetailid = -1;
        private int mmdetaildocumentid = -1;
        private string mmdetaildocumentnumber;
        private int mmdetailitemid = -1;
        private string mmdetailitemname;
        /// <summary>
        /// Stored as double, so quantities such as 0.1 + 0.2 may not compare exactly equal to 0.3
        /// when totals are checked.
        /// </summary>
        private double mmdetailtransactionactualquantity;

        /// <summary>
        /// Party and merchandiser ids start at -1. The transaction type, department, store and
        /// allocation ids of the same document (from the next group of fields on) have no
        /// initializer and start at 0. A check for "no department" therefore compares against 0,
        /// while a check for "no party" compares against -1.
        /// </summary>
        private int mmdetaildocumentpartyid = -1;
        private string mmdetaildocumentpartyname;
        private int mmdetaildocumentmerchandiserid = -1;
        private string mmdetaildocumentmerchandisername;
        private int mmdetaildocumentbiztransactiontypeid;
        /// <summary>
        /// A byte field, so it defaults to 0 and holds 0 to 255. Nothing in this class limits it to
        /// particular codes.
        /// </summary>
        private byte mmdetaildocumentbiztransactiontypeselectiontype;
        private int mmdetaildocumentdepartmentid;
        private string mmdetaildocumentdepartmentname;
        private int mmdetaildocumentfromstoreid;
        private string mmdetaildocumentfromstorename;
        private int mmdetaildocumenttostoreid;
        private string mmdetaildocumenttostorename;
        private int mmdetaildocumentallocationid;
        private string mmdetaildocumentallocationname;

        /// <summary>
        /// The document id and its indent id start at -1, but the item id in this same group has no
        /// initializer and starts at 0. A caller copying only some of these values leaves that mix
        /// in place.
        /// </summary>
        private int indentdetaildocumentid = -1;
        private int indentdetaildocumentindentid = -1;
        private string indentdetaildocumentindentindentnumber;
        private double indentdetaildocumentplannedquantity;
        private int indentdetaildocumentmmdetailitemid;
        private string indentdetaildocumentmmdetailitemname;

        /// <summary>
        /// Process group id starts at -1. The group number and total output quantity are separate
        /// copies that do not change when the id is set.
        /// </summary>
        private int processgroupid = -1;
        private string processgroupprocessgroupnumber;
        private double processgrouptotalgroupoutputquantity;

        /// <summary>
        /// Only an id is kept for the work plan detail, with no code or name beside it, and it
        /// starts at -1.
        /// </summary>
        private int workplandetailid = -1;

        /// <summary>
        /// SKU, colour and count ids each start at -1, while the net weight starts at 0. The name
        /// strings start as null, not empty, so callers formatting them must handle null.
        /// </summary>
        private int skuid = -1;
        private string skuname;
        private int skucolorid = -1;
        private string skucolorname;
        private int skucountid = -1;
        private string skucountname;
        private double skunetweight;

        /// <summary>
        /// Routing and routing detail ids start at -1, as does the lot type id. The batch type and
        /// pack details flags below are bytes starting at 0.
        /// </summary>
        private int routingid = -1;
        private string routingcode;
        private string routingname;
        private int routingdetailid = -1;
        private byte routingdetailbatchtype;
        /// <summary>
        /// Stored as a byte rather than a bool, so it defaults to 0 and nothing here restricts it
        /// to 0 or 1.
        /// </summary>
        private byte routingdetailpackdetailsrequired;
        private int routingdetaillottypeid = -1;

        /// <summary>
        /// The planned quantity starts at 0, but the planned quantity for allocation on the next
        /// line starts at 1. Neither field is derived from the other.
        /// </summary>
        private double indentdetailplannedquantity;
        /// <summary>
        /// Starts at 1, not 0. A fresh object reports IndentDetailPlannedQuantity 0 and
        /// IndentDetailPlannedQuantityForAllocation 1. Code that sets only the planned quantity,
        /// for example to 250, leaves this field at 1.
        /// </summary>
        private double indentdetailplannedquantityforallocation = 1;
        private double indentdetailrate;
        /// <summary>
        /// Remarks start as an empty string, so reading them from a fresh object gives "" rather
        /// than null. A caller can still assign null through the setter, after which the getter
        /// returns null.
        /// </summary>
        private string indentdetailremarks = "";
        /// <summary>
        /// Priority and beam type are bytes starting at 0. Values above 255 cannot be stored, and
        /// an unchecked int-to-byte cast of 300 becomes 44.
        /// </summary>
        private byte indentdetailpriority;
        private byte indentdetailindentbeamtype;
        /// <summary>
        /// The revised width is a double with no initializer, so 0 is the value until it is
        /// assigned.
        /// </summary>
        private double indentdetailrevisedwidth;

        /// <summary>
        /// Machine type and machine ids start at -1; their code and name strings start as null.
        /// </summary>
        private int machinetypeid = -1;
        private string machinetypecode;
        private string machinetypename;
        private int machineid = -1;
        private string machinecode;
        private string machinename;
        /// <summary>
        /// Beam lot id starts at -1. The meters per piece, weave pick and weave width fields that
        /// follow start at 0.
        /// </summary>
        private int beamlotid = -1;
        private string beamlotcode;
        private string beamlotname;
        private double indentdetailmetersperpiece;
        private double indentdetailweavepick;
        private double indentdetailweavewidth;

        /// <summary>
        /// Item id starts at -1, but the stock unit of measure id has no initializer and starts at
        /// 0. The stock unit of measure code and name are declared much further down and also start
        /// as null.
        /// </summary>
        private int itemid = -1;
        private string itemcode;
        private string itemname;
        private int itemstockuomid;
        /// <summary>
        /// Convert.ToDateTime parses this string with the current culture every time an instance is
        /// created. The result is midnight at the start of the last day DateTime can represent. It
        /// is not equal to DateTime.MaxValue, which falls at the end of that same day, so a
        /// comparison against DateTime.MaxValue does not detect an unreleased default.
        /// </summary>
        private DateTime indentdetailreleasedate = System.Convert.ToDateTime("9999-12-31 00:00:00.000");
        /// <summary>
        /// Release status is a byte starting at 0, independent of the release date above. Setting a
        /// status does not change the date, and setting a date does not change the status.
        /// </summary>
        private byte indentdetailreleasestatus;

        /// <summary>
        /// Nesting plan id starts at -1 and its code starts as null.
        /// </summary>
        private int nestingplanid = -1;
        private string nestingplancode;

        /// <summary>
        /// Allocation id and all six alloted ids below start at -1. The process-or-despatch flag is
        /// a byte starting at 0.
        /// </summary>
        private int allocationid = -1;
        private string allocationcode;
        private string allocationname;
        private int allotedbiztransactiontypeid = -1;
        private int allotedbiztransactionclassid = -1;
        private int allotedheadertypeid = -1;
        private int allotedheaderobjectid = -1;
        private int allotedobjecttypeid = -1;
        private int allotedobjectid = -1;
        private byte allotedforprocessordespatch;

        /// <summary>
        /// The warping production quantities are doubles starting at 0. Nothing here compares the
        /// produced quantity against the original quantity or keeps one below the other.
        /// </summary>
        private double warpingproductionindentoriginalquantity;
        private double warpingproductionproducedquantity;

        /// <summary>
        /// The generate allocation fields are separate from AllocationId and from TempAllocationId.
        /// Each of the three ids starts at -1, and setting one never changes the others.
        /// </summary>
        private int generateallocationid = -1;
        private string generateallocationcode;
        private string generateallocationname;

        /// <summary>
        /// Both child lists are created empty for every instance, so their getters return a usable
        /// empty list rather than null unless a caller assigns null.
        /// </summary>
        private List<IndentMaterialDTO> indentmaterial = new List<IndentMaterialDTO>();
        private List<IndentResourceDTO> indentresource = new List<IndentResourceDTO>();
        /// <summary>
        /// The temporary allocation id is a separate field starting at -1; nothing copies it to or
        /// from AllocationId.
        /// </summary>
        private int tempallocationid = -1;

        /// <summary>
        /// BOM id starts at -1; its code and name start as null.
        /// </summary>
        private int bomid = -1;
        private string bomcode;
        private string bomname;

        /// <summary>
        /// The routing detail parameter set id starts at -1, independent of RoutingDetailId.
        /// </summary>
        private int routingdetailparametersetid = -1;

        /// <summary>
        /// This quantity is a decimal while most quantities in the class are doubles. Arithmetic or
        /// comparison between the two types in C# needs an explicit cast, which can lose precision
        /// or throw OverflowException when converting a large double to decimal.
        /// </summary>
        private decimal indentdetailnestingqunatity;
        /// <summary>
        /// Lead time is an int starting at 0; no unit is stored with it.
        /// </summary>
        private int indentdetailitemleadtime;
        private string itemstockuomcode;
        private string itemstockuomname;
        private double itemweight;

        /// <summary>
        /// This group of quantity fields are doubles starting at 0. The first five are exposed
        /// through virtual properties, the rest through ordinary ones. No field here is computed
        /// from another, so any sum or balance has to be worked out by the caller.
        /// </summary>
        private double indentdetailindentdetailquantity;
        private double indentdetailallotedgoodquantity;
        private double indentdetailallotedreworkquantity;
        private double indentdetailnextlevelquantity;
        private double indentdetailperquantity;
        private double wipgoodquantity;
        private double wipreworkquantity;
        private double pendingorderquantity;
        private double unlinkedwipgoodquantity;
        private double unlinkedwipreworkquantity;
        private double postedrejectedquantity;
        /// <summary>
        /// Stored as decimal, unlike the posted rejected quantity above, which is a double. Moving
        /// a value between the two requires an explicit conversion.
        /// </summary>
        private decimal temprejectedquantityduringsplit;

        /// <summary>
        /// The item code define id starts at -1, but its code and name start as empty strings
        /// rather than null. This differs from most other code and name pairs in the class, which
        /// start as null.
        /// </summary>
        private int itemcodedefineid = -1;
        private string itemcodedefinecode = "";
        private string itemcodedefinename = "";

        /// <summary>
        /// These stock position quantities are separate fields from the unlinked WIP quantities
        /// above. Setting UnlinkWIPGoodQuantity does not change
        /// StockPositionUnLinkedWIPGoodQuantity, and the reverse also holds.
        /// </summary>
        private double stockpositionunlinkedwipgoodquantity;
        private double stockpositionunlinkedwipreworkquantity;


        /// <summary>
        /// Like every non-virtual property here, it passes the value straight to or from its field.
        /// Any int, including -1 or another negative number, is accepted.
        /// </summary>
        public int TaskId
        {
            get { return this.taskid; }
            set { this.taskid = value; }
        }

        public string TaskNumber
        {
            get { return this.tasknumber; }
            set { this.tasknumber = value; }
        }

        public int CallId
        {
            get { return this.callid; }
            set { this.callid = value; }
        }

        public string CallNumber
        {
            get { return this.callnumber; }
            set { this.callnumber = value; }
        }

        /// <summary>
        /// Reads 0 on a new object because the field has no initializer, so 0 rather than -1 means
        /// "not assigned" for this property.
        /// </summary>
        public int IndentDetailId
        {
            get
            {
                return this.indentdetailid;
            }
            set
            {
                this.indentdetailid = value;
            }
        }

        public int IndentId
        {
            get
            {
                return this.indentid;
            }
            set
            {
                this.indentid = value;
            }
        }

        public string IndentIndentNumber
        {
            get { return this.indentindentnumber; }
            set { this.indentindentnumber = value; }
        }

        /// <summary>
        /// Returns DateTime.MinValue until assigned, since the backing field has no initializer.
        /// </summary>
        public DateTime IndentIndentDate
        {
            get
            {
                return this.indentindentdate;
            }
            set
            {
                this.indentindentdate = value;
            }
        }

        public int IndentBizTransactionTypeId
        {
            get
            {
                return this.indentbiztransactiontypeid;
            }
            set
            {
                this.indentbiztransactiontypeid = value;
            }
        }

        public string IndentBizTransactionTypeName
        {
            get { return this.indentbiztransactiontypename; }
            set { this.indentbiztransactiontypename = value; }
        }

        public int IndentBizTransactionTypeBIZTransactionTypeClassId
        {
            get
            {
                return this.indentbiztransactiontypebiztransactiontypeclassid;
            }
            set
            {
                this.indentbiztransactiontypebiztransactiontypeclassid = value;
            }
        }

        public string IndentBizTransactionTypeBIZTransactionTypeClassName
        {
            get { return this.indentbiztransactiontypebiztransactiontypeclassname; }
            set { this.indentbiztransactiontypebiztransactiontypeclassname = value; }
        }

        /// <summary>
        /// The property type is short, so assigning a larger integer needs an explicit cast and may
        /// wrap.
        /// </summary>
        public short IndentDetailSlNo
        {
            get
            {
                return this.indentdetailslno;
            }
            set
            {
                this.indentdetailslno = value;
            }
        }

        /// <summary>
        /// Backed by the entityid field, so a fresh object reports -1 here. LinkTypeCode and
        /// LinkTypeName below use entitycode and entityname.
        /// </summary>
        public int LinkTypeId
        {
            get
            {
                return this.entityid;
            }
            set
            {
                this.entityid = value;
            }
        }

        public string LinkTypeCode
        {
            get { return this.entitycode; }
            set { this.entitycode = value; }
        }

        public string LinkTypeName
        {
            get { return this.entityname; }
            set { this.entityname = value; }
        }

        public int MMDetailId
        {
            get { return this.mmdetailid; }
            set { this.mmdetailid = value; }
        }

        public int MMDetailDocumentId
        {
            get { return this.mmdetaildocumentid; }
            set { this.mmdetaildocumentid = value; }
        }

        public string MMDetailDocumentNumber
        {
            get { return this.mmdetaildocumentnumber; }
            set { this.mmdetaildocumentnumber = value; }
        }

        public int MMDetailItemId
        {
            get { return this.mmdetailitemid; }
            set { this.mmdetailitemid = value; }
        }

        public string MMDetailItemName
        {
            get { return this.mmdetailitemname; }
            set { this.mmdetailitemname = value; }
        }

        public double MMDetailTransactionActualQuantity
        {
            get { return this.mmdetailtransactionactualquantity; }
            set { this.mmdetailtransactionactualquantity = value; }
        }

        public int MMDetailDocumentPartyId
        {
            get { return this.mmdetaildocumentpartyid; }
            set { this.mmdetaildocumentpartyid = value; }
        }

        public string MMDetailDocumentPartyName
        {
            get { return this.mmdetaildocumentpartyname; }
            set { this.mmdetaildocumentpartyname = value; }
        }

        public int MMDetailDocumentMerchandiserId
        {
            get { return this.mmdetaildocumentmerchandiserid; }
            set { this.mmdetaildocumentmerchandiserid = value; }
        }

        public string MMDetailDocumentMerchandiserName
        {
            get { return this.mmdetaildocumentmerchandisername; }
            set { this.mmdetaildocumentmerchandisername = value; }
        }

        /// <summary>
        /// The backing field has no initializer, so this reads 0 on a fresh object, unlike
        /// MMDetailDocumentPartyId just above, which reads -1.
        /// </summary>
        public int MMDetailDocumentBizTransactionTypeId
        {
            get { return this.mmdetaildocumentbiztransactiontypeid; }
            set { this.mmdetaildocumentbiztransactiontypeid = value; }
        }

        public byte MMDetailDocumentBizTransactionTypeSelectionType
        {
            get { return this.mmdetaildocumentbiztransactiontypeselectiontype; }
            set { this.mmdetaildocumentbiztransactiontypeselectiontype = value; }
        }

        public int MMDetailDocumentDepartmentId
        {
            get { return this.mmdetaildocumentdepartmentid; }
            set { this.mmdetaildocumentdepartmentid = value; }
        }

        public string MMDetailDocumentDepartmentName
        {
            get { return this.mmdetaildocumentdepartmentname; }
            set { this.mmdetaildocumentdepartmentname = value; }
        }

        /// <summary>
        /// The allocation id of the material movement document starts at 0, while the AllocationId
        /// property further down starts at -1. The two are separate fields.
        /// </summary>
        public int MMDetailDocumentAllocationId
        {
            get { return this.mmdetaildocumentallocationid; }
            set { this.mmdetaildocumentallocationid = value; }
        }

        public string MMDetailDocumentAllocationName
        {
            get { return this.mmdetaildocumentallocationname; }
            set { this.mmdetaildocumentallocationname = value; }
        }

        public int MMDetailDocumentFromStoreId
        {
            get { return this.mmdetaildocumentfromstoreid; }
            set { this.mmdetaildocumentfromstoreid = value; }
        }

        public string MMDetailDocumentFromStoreName
        {
            get { return this.mmdetaildocumentfromstorename; }
            set { this.mmdetaildocumentfromstorename = value; }
        }

        public int MMDetailDocumentToStoreId
        {
            get { return this.mmdetaildocumenttostoreid; }
            set { this.mmdetaildocumenttostoreid = value; }
        }

        public string MMDetailDocumentToStoreName
        {
            get { return this.mmdetaildocumenttostorename; }
            set { this.mmdetaildocumenttostorename = value; }
        }

        public int IndentDetailDocumentId
        {
            get { return this.indentdetaildocumentid; }
            set { this.indentdetaildocumentid = value; }
        }

        public int IndentDetailDocumentIndentId
        {
            get { return this.indentdetaildocumentindentid; }
            set { this.indentdetaildocumentindentid = value; }
        }

        public string IndentDetailDocumentIndentIndentNumber
        {
            get { return this.indentdetaildocumentindentindentnumber; }
            set { this.indentdetaildocumentindentindentnumber = value; }
        }

        /// <summary>
        /// The planned quantity of the indent detail document is its own field. It is not tied to
        /// IndentDetailPlannedQuantity on this detail.
        /// </summary>
        public double IndentDetailDocumentPlannedQuantity
        {
            get { return this.indentdetaildocumentplannedquantity; }
            set { this.indentdetaildocumentplannedquantity = value; }
        }

        public int IndentDetailDocumentMMDetailItemId
        {
            get { return this.indentdetaildocumentmmdetailitemid; }
            set { this.indentdetaildocumentmmdetailitemid = value; }
        }

        public string IndentDetailDocumentMMDetailItemName
        {
            get { return this.indentdetaildocumentmmdetailitemname; }
            set { this.indentdetaildocumentmmdetailitemname = value; }
        }

        public int ProcessGroupId
        {
            get { return this.processgroupid; }
            set { this.processgroupid = value; }
        }

        public string ProcessGroupProcessGroupNumber
        {
            get { return this.processgroupprocessgroupnumber; }
            set { this.processgroupprocessgroupnumber = value; }
        }

        public double ProcessGroupTotalGroupOutputQuantity
        {
            get { return this.processgrouptotalgroupoutputquantity; }
            set { this.processgrouptotalgroupoutputquantity = value; }
        }

        public int WorkPlanDetailId
        {
            get
            {
                return this.workplandetailid;
            }
            set
            {
                this.workplandetailid = value;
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

        public string SKUName
        {
            get { return this.skuname; }
            set { this.skuname = value; }
        }

        public int SKUColorId
        {
            get
            {
                return this.skucolorid;
            }
            set
            {
                this.skucolorid = value;
            }
        }

        public string SKUColorName
        {
            get { return this.skucolorname; }
            set { this.skucolorname = value; }
        }

        public int SKUCountId
        {
            get
            {
                return this.skucountid;
            }
            set
            {
                this.skucountid = value;
            }
        }

        public string SKUCountName
        {
            get { return this.skucountname; }
            set { this.skucountname = value; }
        }

        public double SKUNetWeight
        {
            get { return this.skunetweight; }
            set { this.skunetweight = value; }
        }

        public int RoutingId
        {
            get
            {
                return this.routingid;
            }
            set
            {
                this.routingid = value;
            }
        }

        public string RoutingCode
        {
            get { return this.routingcode; }
            set { this.routingcode = value; }
        }

        public string RoutingName
        {
            get { return this.routingname; }
            set { this.routingname = value; }
        }

        public int RoutingDetailId
        {
            get
            {
                return this.routingdetailid;
            }
            set
            {
                this.routingdetailid = value;
            }
        }

        public byte RoutingDetailBatchType
        {
            get { return this.routingdetailbatchtype; }
            set { this.routingdetailbatchtype = value; }
        }

        public byte RoutingDetailPackdetailsRequired
        {
            get { return this.routingdetailpackdetailsrequired; }
            set { this.routingdetailpackdetailsrequired = value; }
        }

        public int RoutingDetailLotTypeId
        {
            get
            {
                return this.routingdetaillottypeid;
            }
            set
            {
                this.routingdetaillottypeid = value;
            }
        }

        /// <summary>
        /// No link is kept with IndentDetailPlannedQuantityForAllocation below. For example, after
        /// setting this to 500, the other still reads 1 on a fresh object.
        /// </summary>
        public double IndentDetailPlannedQuantity
        {
            get
            {
                return this.indentdetailplannedquantity;
            }
            set
            {
                this.indentdetailplannedquantity = value;
            }
        }

        /// <summary>
        /// Reads 1 until assigned because of the field initializer, not 0 like the other
        /// quantities.
        /// </summary>
        public double IndentDetailPlannedQuantityForAllocation
        {
            get
            {
                return this.indentdetailplannedquantityforallocation;
            }
            set
            {
                this.indentdetailplannedquantityforallocation = value;
            }
        }

        public double IndentDetailRate
        {
            get
            {
                return this.indentdetailrate;
            }
            set
            {
                this.indentdetailrate = value;
            }
        }

        public byte IndentDetailPriority
        {
            get
            {
                return this.indentdetailpriority;
            }
            set
            {
                this.indentdetailpriority = value;
            }
        }

        /// <summary>
        /// Returns an empty string on a fresh object, and null only after null has been assigned.
        /// </summary>
        public string IndentDetailRemarks
        {
            get { return this.indentdetailremarks; }
            set { this.indentdetailremarks = value; }
        }

        public byte IndentDetailIndentBeamType
        {
            get
            {
                return this.indentdetailindentbeamtype;
            }
            set
            {
                this.indentdetailindentbeamtype = value;
            }
        }

        public double IndentDetailRevisedWidth
        {
            get
            {
                return this.indentdetailrevisedwidth;
            }
            set
            {
                this.indentdetailrevisedwidth = value;
            }
        }

        public int MachineTypeId
        {
            get
            {
                return this.machinetypeid;
            }
            set
            {
                this.machinetypeid = value;
            }
        }

        public string MachineTypeCode
        {
            get { return this.machinetypecode; }
            set { this.machinetypecode = value; }
        }

        public string MachineTypeName
        {
            get { return this.machinetypename; }
            set { this.machinetypename = value; }
        }

        public int MachineId
        {
            get
            {
                return this.machineid;
            }
            set
            {
                this.machineid = value;
            }
        }

        public string MachineCode
        {
            get { return this.machinecode; }
            set { this.machinecode = value; }
        }

        public string MachineName
        {
            get { return this.machinename; }
            set { this.machinename = value; }
        }

        public int BeamLotId
        {
            get
            {
                return this.beamlotid;
            }
            set
            {
                this.beamlotid = value;
            }
        }

        public string BeamLotCode
        {
            get { return this.beamlotcode; }
            set { this.beamlotcode = value; }
        }

        public string BeamLotName
        {
            get { return this.beamlotname; }
            set { this.beamlotname = value; }
        }
        public double IndentDetailMetersPerPiece
        {
            get
            {
                return this.indentdetailmetersperpiece;
            }
            set
            {
                this.indentdetailmetersperpiece = value;
            }
        }

        public double IndentDetailWeavePick
        {
            get
            {
                return this.indentdetailweavepick;
            }
            set
            {
                this.indentdetailweavepick = value;
            }
        }

        public double IndentDetailWeaveWidth
        {
            get
            {
                return this.indentdetailweavewidth;
            }
            set
            {
                this.indentdetailweavewidth = value;
            }
        }

        /// <summary>
        /// The getter returns the value parsed when the object was built. Once another date is set,
        /// restoring the default needs the same string parsed again under the same culture.
        /// </summary>
        public DateTime IndentDetailReleaseDate
        {
            get { return this.indentdetailreleasedate; }
            set { this.indentdetailreleasedate = value; }
        }

        public byte IndentDetailReleaseStatus
        {
            get { return this.indentdetailreleasestatus; }
            set { this.indentdetailreleasestatus = value; }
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
            get { return this.itemcode; }
            set { this.itemcode = value; }
        }

        public string ItemName
        {
            get { return this.itemname; }
            set { this.itemname = value; }
        }

        public int ItemStockUOMId
        {
            get
            {
                return this.itemstockuomid;
            }
            set
            {
                this.itemstockuomid = value;
            }
        }

        public int NestingPlanId
        {
            get
            {
                return this.nestingplanid;
            }
            set
            {
                this.nestingplanid = value;
            }
        }

        public string NestingPlanCode
        {
            get { return this.nestingplancode; }
            set { this.nestingplancode = value; }
        }

        public int AllocationId
        {
            get
            {
                return this.allocationid;
            }
            set
            {
                this.allocationid = value;
            }
        }

        public string AllocationCode
        {
            get { return this.allocationcode; }
            set { this.allocationcode = value; }
        }

        public string AllocationName
        {
            get { return this.allocationname; }
            set { this.allocationname = value; }
        }

        public int AllotedBizTransactionTypeId
        {
            get
            {
                return this.allotedbiztransactiontypeid;
            }
            set
            {
                this.allotedbiztransactiontypeid = value;
            }
        }

        public int AllotedBizTransactionClassId
        {
            get
            {
                return this.allotedbiztransactionclassid;
            }
            set
            {
                this.allotedbiztransactionclassid = value;
            }
        }

        public int AllotedHeaderTypeId
        {
            get
            {
                return this.allotedheadertypeid;
            }
            set
            {
                this.allotedheadertypeid = value;
            }
        }

        public int AllotedHeaderObjectId
        {
            get
            {
                return this.allotedheaderobjectid;
            }
            set
            {
                this.allotedheaderobjectid = value;
            }
        }

        public int AllotedObjectTypeId
        {
            get
            {
                return this.allotedobjecttypeid;
            }
            set
            {
                this.allotedobjecttypeid = value;
            }
        }

        public int AllotedObjectId
        {
            get
            {
                return this.allotedobjectid;
            }
            set
            {
                this.allotedobjectid = value;
            }
        }

        public byte AllotedForProcessOrDespatch
        {
            get { return this.allotedforprocessordespatch; }
            set { this.allotedforprocessordespatch = value; }
        }

        public double WarpingProductionIndentOriginalQuantity
        {
            get { return this.warpingproductionindentoriginalquantity; }
            set { this.warpingproductionindentoriginalquantity = value; }
        }

        public double WarpingProductionProducedQuantity
        {
            get { return this.warpingproductionproducedquantity; }
            set { this.warpingproductionproducedquantity = value; }
        }

        public int GenerateAllocationId
        {
            get
            {
                return this.generateallocationid;
            }
            set
            {
                this.generateallocationid = value;
            }
        }

        public string GenerateAllocationCode
        {
            get { return this.generateallocationcode; }
            set { this.generateallocationcode = value; }
        }

        public string GenerateAllocationName
        {
            get { return this.generateallocationname; }
            set { this.generateallocationname = value; }
        }

        /// <summary>
        /// The getter hands out the list object itself, not a copy, so adding to or removing from
        /// the returned list changes this DTO. Assigning null through the setter makes later reads
        /// return null.
        /// </summary>
        public List<IndentMaterialDTO> IndentMaterialArray
        {
            get { return this.indentmaterial; }
            set { this.indentmaterial = value; }
        }

        /// <summary>
        /// As with IndentMaterialArray, the list instance is shared with callers, and assigning
        /// null replaces the empty list created at construction.
        /// </summary>
        public List<IndentResourceDTO> IndentResourceArray
        {
            get { return this.indentresource; }
            set { this.indentresource = value; }
        }

        public int TempAllocationId
        {
            get
            {
                return this.tempallocationid;
            }
            set
            {
                this.tempallocationid = value;
            }
        }

        public int BomId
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

        public string BomCode
        {
            get { return this.bomcode; }
            set { this.bomcode = value; }
        }

        public string BomName
        {
            get { return this.bomname; }
            set { this.bomname = value; }
        }

        public int RoutingDetailParameterSetId
        {
            get { return this.routingdetailparametersetid; }
            set { this.routingdetailparametersetid = value; }
        }

        /// <summary>
        /// The property name is spelled Qunatity, and that spelling is what callers must use. It
        /// returns a decimal, unlike the double quantity properties.
        /// </summary>
        public decimal IndentDetailNestingQunatity
        {
            get { return this.indentdetailnestingqunatity; }
            set { this.indentdetailnestingqunatity = value; }
        }

        public int IndentDetailItemLeadTime
        {
            get { return this.indentdetailitemleadtime; }
            set { this.indentdetailitemleadtime = value; }
        }

        public string ItemStockUOMCode
        {
            get { return this.itemstockuomcode; }
            set { this.itemstockuomcode = value; }
        }

        public string ItemStockUOMName
        {
            get { return this.itemstockuomname; }
            set { this.itemstockuomname = value; }
        }

        public double ItemWeight
        {
            get { return this.itemweight; }
            set { this.itemweight = value; }
        }

        /// <summary>
        /// Virtual, so a derived class can override the getter or setter. If an override does not
        /// call the base accessor, the private field keeps its old value, and reads through a
        /// base-typed reference still go to the override.
        /// </summary>
        public virtual double IndentDetailIndentDetailQuantity
        {
            get
            {
                return this.indentdetailindentdetailquantity;
            }
            set
            {
                this.indentdetailindentdetailquantity = value;
            }
        }

        /// <summary>
        /// Virtual like the other four quantity properties in this run. The base version simply
        /// stores the value and places no limit relative to IndentDetailIndentDetailQuantity.
        /// </summary>
        public virtual double IndentDetailAllotedGoodQuantity
        {
            get
            {
                return this.indentdetailallotedgoodquantity;
            }
            set
            {
                this.indentdetailallotedgoodquantity = value;
            }
        }

        /// <summary>
        /// The base accessors only store and return the rework quantity. Any relation to the good
        /// quantity is left to callers or overrides.
        /// </summary>
        public virtual double IndentDetailAllotedReworkQuantity
        {
            get
            {
                return this.indentdetailallotedreworkquantity;
            }
            set
            {
                this.indentdetailallotedreworkquantity = value;
            }
        }

        /// <summary>
        /// Virtual with a plain stored value in the base class; it is not calculated from the per
        /// quantity below.
        /// </summary>
        public virtual double IndentDetailNextLevelQuantity
        {
            get
            {
                return this.indentdetailnextlevelquantity;
            }
            set
            {
                this.indentdetailnextlevelquantity = value;
            }
        }

        /// <summary>
        /// Virtual and stored as given. A value of 0 is accepted, so any caller dividing by it has
        /// to check for 0 first.
        /// </summary>
        public virtual double IndentDetailPerQuantity
        {
            get
            {
                return this.indentdetailperquantity;
            }
            set
            {
                this.indentdetailperquantity = value;
            }
        }

        public double WIPGoodQuantity
        {
            get { return this.wipgoodquantity; }
            set { this.wipgoodquantity = value; }
        }

        public double WIPReWorkQuantity
        {
            get { return this.wipreworkquantity; }
            set { this.wipreworkquantity = value; }
        }

        public double PendingOrderQuantity
        {
            get { return this.pendingorderquantity; }
            set { this.pendingorderquantity = value; }
        }

        /// <summary>
        /// Backed by the unlinkedwipgoodquantity field. The property name says Unlink while the
        /// field says unlinked.
        /// </summary>
        public double UnlinkWIPGoodQuantity
        {
            get
            {
                return this.unlinkedwipgoodquantity;
            }
            set
            {
                this.unlinkedwipgoodquantity = value;
            }
        }

        /// <summary>
        /// Backed by unlinkedwipreworkquantity, separate from
        /// StockPositionUnLinkedWIPReworkQuantity.
        /// </summary>
        public double UnlinkWIPReworkQuantity
        {
            get { return this.unlinkedwipreworkquantity; }
            set { this.unlinkedwipreworkquantity = value; }
        }

        public double PostedRejectedQuantity
        {
            get { return this.postedrejectedquantity; }
            set { this.postedrejectedquantity = value; }
        }

        /// <summary>
        /// Returns a decimal, so combining it with the double PostedRejectedQuantity needs an
        /// explicit conversion.
        /// </summary>
        public decimal TempRejectedQuantityDuringSplit
        {
            get
            {
                return this.temprejectedquantityduringsplit;
            }
            set
            {
                this.temprejectedquantityduringsplit = value;
            }
        }

        public int ItemCodeDefineId
        {
            get
            {
                return this.itemcodedefineid;
            }
            set
            {
                this.itemcodedefineid = value;
            }
        }

        /// <summary>
        /// Reads an empty string rather than null on a fresh object because of the field
        /// initializer.
        /// </summary>
        public string ItemCodeDefineCode
        {
            get { return this.itemcodedefinecode; }
            set { this.itemcodedefinecode = value; }
        }

        public string ItemCodeDefineName
        {
            get { return this.itemcodedefinename; }
            set { this.itemcodedefinename = value; }
        }

        /// <summary>
        /// Separate storage from UnlinkWIPGoodQuantity. Both start at 0 and change only when set
        /// directly.
        /// </summary>
        public double StockPositionUnLinkedWIPGoodQuantity
        {
            get { return this.stockpositionunlinkedwipgoodquantity; }
            set { this.stockpositionunlinkedwipgoodquantity = value; }
        }

        public double StockPositionUnLinkedWIPReworkQuantity
        {
            get { return this.stockpositionunlinkedwipreworkquantity; }
            set { this.stockpositionunlinkedwipreworkquantity = value; }
        }


    }
}
