/*
 * Carries one process group detail row as a flat set of public get/set properties that only store
 * and return values. The properties fall into blocks: the process group id and number with a
 * serial number, an IndentMaterial block, an IndentDetail block, an SKU block, and six Alloted*
 * ids. The setters are independent, so callers may fill and read them in any order. Several ids
 * start at -1 while the others take the type default of 0, null or DateTime.MinValue. No setter
 * validates or cross-checks, so whoever fills the object must keep related blocks consistent.
 */
using System;
using TalraVia.DTO;
using TalraVia.DTO.ProcessGroup;
namespace TalraVia.DTO.ProcessGroup
{
    /// <summary>
    /// Because this is a class, instances are passed by reference. Two holders of the same object
    /// share one set of values, and a setter call through either reference is seen by both.
    /// </summary>
    public class  ProcessGroupDetailDTO
    {
        /// <summary>
        /// Starts at 0, unlike fields such as indentmaterialid that start at -1, so an unassigned
        /// detail id reads 0.
        /// </summary>
        private int processgroupdetailid;
        public int ProcessGroupDetailId
        {
            get { return processgroupdetailid; }
            set { processgroupdetailid = value; }
        }
        
        /// <summary>
        /// This field backs the public ProcessGroupId property. The field name and property name
        /// differ, so a text search for one will not find the other.
        /// </summary>
        private int processgroupprocessgroupid;
        public int ProcessGroupId
        {
            get { return processgroupprocessgroupid; }
            set { processgroupprocessgroupid = value; }
        }
        
        /// <summary>
        /// String fields here start as null, not empty. Reading Length or calling a method on an
        /// unset number throws NullReferenceException.
        /// </summary>
        private string processgroupprocessgroupnumber;
        public string ProcessGroupProcessGroupNumber
        {
            get { return processgroupprocessgroupnumber; }
            set { processgroupprocessgroupnumber = value; }
        }   
        
        /// <summary>
        /// Starts at -1 instead of 0. A check for "not yet assigned" on ProcessGroupOUId has to
        /// compare with -1.
        /// </summary>
        private int processgroupouid=-1;
        public int ProcessGroupOUId
        {
            get { return processgroupouid;}
            set { processgroupouid = value;}
        }   
        
        /// <summary>
        /// Held as short, so serial numbers range from -32768 to 32767. In an unchecked cast,
        /// (short)32768 wraps to -32768 instead of failing.
        /// </summary>
        private short processgroupslno;
        public short ProcessGroupDetailSlNo
        {
            get { return processgroupslno; }
            set { processgroupslno = value; }
        }

        /// <summary>
        /// This field backs the MMDetailId property, despite its different name. Like
        /// IndentMaterialId and IndentDetailId, it starts at -1.
        /// </summary>
        private int documentdetailid=-1;
        public int MMDetailId
        {
            get { return documentdetailid; }
            set { documentdetailid = value; }
        }

        private string documentdetailnumber;
        public string MMDetailNumber
        {
            get { return documentdetailnumber; }
            set { documentdetailnumber = value; }
        }

        /// <summary>
        /// Starts at -1, while the neighbouring IndentMaterialIndentDetailId and
        /// IndentMaterialIndentDetailIndentId start at 0. Defaults within this block are not
        /// uniform, so test each field against its own starting value.
        /// </summary>
        private int indentmaterialid=-1;
        public int IndentMaterialId
        {
            get { return indentmaterialid; }
            set { indentmaterialid = value; }
        }
        
        private int indentmaterialindentdetailid;
        public int IndentMaterialIndentDetailId
        {
            get { return indentmaterialindentdetailid; }
            set { indentmaterialindentdetailid = value; }
        }

        private int indentmaterialindentdetailindentid;
        public int IndentMaterialIndentDetailIndentId
        {
            get { return indentmaterialindentdetailindentid; }
            set { indentmaterialindentdetailindentid = value; }
        }

        private string indentmaterialindentdetailindentindentnumber;
        public string IndentMaterialIndentDetailIndentIndentNumber
        {
            get { return indentmaterialindentdetailindentindentnumber; }
            set { indentmaterialindentdetailindentindentnumber = value; }
        }

        /// <summary>
        /// With no initializer, this DateTime holds DateTime.MinValue with Kind Unspecified until
        /// set. IndentDetailIndentIndentDate behaves the same way.
        /// </summary>
        private DateTime indentmaterialindentdetailindentindentdate;
        public DateTime IndentMaterialIndentDetailIndentIndentDate
        {
            get { return indentmaterialindentdetailindentindentdate; }
            set { indentmaterialindentdetailindentindentdate = value; }
        }

        private int indentmaterialindentdetailindentbiztransactiontypeid;
        public int IndentMaterialIndentDetailIndentBizTransactionTypeId
        {
            get { return indentmaterialindentdetailindentbiztransactiontypeid; }
            set { indentmaterialindentdetailindentbiztransactiontypeid = value; }
        }

        /// <summary>
        /// Starts at 0, whereas the separate SKUCountId further down starts at -1. The two count
        /// ids are independent fields, and setting one leaves the other unchanged.
        /// </summary>
        private int indentmaterialskucountid;
        public int IndentMaterialSKUCountId
        {
            get { return indentmaterialskucountid; }
            set { indentmaterialskucountid = value; }
        }
        private string indentmaterialskucountname;
        public string IndentMaterialSKUCountName
        {
            get { return indentmaterialskucountname; }
            set { indentmaterialskucountname = value; }
        }

        private int indentmaterialskucolorid;
        public int IndentMaterialSKUColorId
        {
            get { return indentmaterialskucolorid; }
            set { indentmaterialskucolorid = value; }
        }

        private string indentmaterialskucolorname;
        public string IndentMaterialSKUColorName
        {
            get { return indentmaterialskucolorname; }
            set { indentmaterialskucolorname = value; }
        }

        /// <summary>
        /// Quantities are doubles, so arithmetic on them can pick up binary rounding. For example,
        /// 0.1 + 0.2 gives 0.30000000000000004, so exact equality tests on summed quantities can
        /// fail.
        /// </summary>
        private double indentmaterialfinalquantity;
        public double IndentMaterialFinalQuantity
        {
            get { return indentmaterialfinalquantity; }
            set { indentmaterialfinalquantity = value; }
        }

        private int indentmaterialprocessid;
        public int IndentMaterialProcessId
        {
            get { return indentmaterialprocessid; }
            set { indentmaterialprocessid = value; }
        }

        private string indentmaterialprocessname;
        public string IndentMaterialProcessName
        {
            get { return indentmaterialprocessname; }
            set { indentmaterialprocessname = value; }
        }

        private int indentmaterialitemid;
        public int IndentMaterialItemId
        {
            get { return indentmaterialitemid; }
            set { indentmaterialitemid = value; }
        }

        private string indentmaterialitemcode;
        public string IndentMaterialItemCode
        {
            get { return indentmaterialitemcode; }
            set { indentmaterialitemcode = value; }
        }

        private string indentmaterialitemname;
        public string IndentMaterialItemName
        {
            get { return indentmaterialitemname; }
            set { indentmaterialitemname = value; }
        }

        /// <summary>
        /// This is a second item id, code and name set, held apart from IndentMaterialItemId, Code
        /// and Name. Nothing ties an id to its code or name, so changing the id leaves the stored
        /// code and name as they were.
        /// </summary>
        private int indentmaterialprocessforitemid;
        public int IndentMaterialProcessForItemId
        {
            get { return indentmaterialprocessforitemid; }
            set { indentmaterialprocessforitemid = value; }
        }
        
        private string indentmaterialprocessforitemcode;
        public string IndentMaterialProcessForItemCode
        {
            get { return indentmaterialprocessforitemcode; }
            set { indentmaterialprocessforitemcode = value; }
        }
        private string indentmaterialprocessforitemname;
        public string IndentMaterialProcessForItemName
        {
            get { return indentmaterialprocessforitemname; }
            set { indentmaterialprocessforitemname = value; }
        }
        private int indentmaterialskuid;
        public int IndentMaterialSKUId
        {
            get { return indentmaterialskuid; }
            set { indentmaterialskuid = value; }
        }
        private int indentmaterialuomid;
        public int IndentMaterialUOMId
        {
            get { return indentmaterialuomid; }
            set { indentmaterialuomid = value; }
        }
        private string indentmaterialuomname;
        public string IndentMaterialUOMName
        {
            get { return indentmaterialuomname; }
            set { indentmaterialuomname = value; }
        }
        /// <summary>
        /// Input and output quantities are stored separately. No rule here links them to each other
        /// or to IndentMaterialFinalQuantity, and each setter stores its value alone.
        /// </summary>
        private double processgroupdetailprocessinputquantity;
        public double ProcessGroupDetailProcessInputQuantity
        {
            get { return processgroupdetailprocessinputquantity; }
            set { processgroupdetailprocessinputquantity = value; }
        }
        private double processgroupdetailprocessoutputquantity;
        public double ProcessGroupDetailProcessOutputQuantity
        {
            get { return processgroupdetailprocessoutputquantity; }
            set { processgroupdetailprocessoutputquantity = value; }
        }
        
        /// <summary>
        /// Starts at -1 like IndentMaterialId, while its companion IndentDetailIndentId starts at
        /// 0.
        /// </summary>
        private int indentdetailid=-1;
        public int IndentDetailId
        {
            get { return indentdetailid; }
            set { indentdetailid = value; }
        }
        
        private int indentdetailindentid;
        public int IndentDetailIndentId
        {
            get { return indentdetailindentid; }
            set { indentdetailindentid = value; }
        }

        private string indentdetailindentindentnumber;
        public string IndentDetailIndentIndentNumber
        {
            get { return indentdetailindentindentnumber; }
            set { indentdetailindentindentnumber = value; }
        }

        private DateTime indentdetailindentindentdate;
        public DateTime IndentDetailIndentIndentDate
        {
            get { return indentdetailindentindentdate; }
            set { indentdetailindentindentdate = value; }
        }

        /// <summary>
        /// IndentDetailSKUId and the IndentDetail count and colour ids start at 0. This differs
        /// from the -1 start of SKUId, SKUCountId and SKUColorId below.
        /// </summary>
        private int indentdetailskuid;
        public int IndentDetailSKUId
        {
            get { return indentdetailskuid; }
            set { indentdetailskuid = value; }
        }

        private int indentdetailskucountid;
        public int IndentDetailSKUCountId
        {
            get { return indentdetailskucountid; }
            set { indentdetailskucountid = value; }
        }

        private string indentdetailskucountname;
        public string IndentDetailSKUCountName
        {
            get { return indentdetailskucountname; }
            set { indentdetailskucountname = value; }
        }

        private int indentdetailskucolorid;
        public int IndentDetailSKUColorId
        {
            get { return indentdetailskucolorid; }
            set { indentdetailskucolorid = value; }
        }

        private string indentdetailskucolorname;
        public string IndentDetailSKUColorName
        {
            get { return indentdetailskucolorname; }
            set { indentdetailskucolorname = value; }
        }

        /// <summary>
        /// The planned quantity is kept apart from IndentMaterialFinalQuantity and from the process
        /// input and output quantities. The class copies none of these values into another.
        /// </summary>
        private double indentdetailplannedquantity;
        public double IndentDetailPlannedQuantity
        {
            get { return indentdetailplannedquantity; }
            set { indentdetailplannedquantity = value; }
        }

        /// <summary>
        /// A byte, so priority ranges from 0 to 255. Assigning an int needs an explicit cast, and
        /// in an unchecked context (byte)256 becomes 0.
        /// </summary>
        private byte indentdetailpriority;
        public byte IndentDetailPriority
        {
            get { return indentdetailpriority; }
            set { indentdetailpriority = value; }
        }

        private int indentdetailitemid;
        public int IndentDetailItemId
        {
            get { return indentdetailitemid; }
            set { indentdetailitemid = value; }
        }

        private string indentdetailitemcode;

        private string indentdetailitemname;
        public string IndentDetailItemName
        {
            get { return indentdetailitemname; }
            set { indentdetailitemname = value; }
        }
        /// <summary>
        /// This id and the SKU count and colour ids that follow start at -1. Their code and name
        /// strings start as null.
        /// </summary>
        private int skuid=-1;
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
        private int skucountid=-1;
        public int SKUCountId
        {
            get { return skucountid; }
            set { skucountid = value; }
        }

        private string skucountcode;
        public string SKUCountCode
        {
            get { return skucountcode; }
            set { skucountcode = value; }
        }

        private string skucountname;
        public string SKUCountName
        {
            get { return skucountname; }
            set { skucountname = value; }
        }
        private int skucolorid=-1;
        public int SKUColorId
        {
            get { return skucolorid; }
            set { skucolorid = value; }
        }
        private string skucolorname;
        public string SKUColorName
        {
            get { return skucolorname; }
            set { skucolorname = value; }
        }

        /// <summary>
        /// The six Alloted* ids all start at -1. They repeat with the same names and defaults in
        /// ProductionItemDTO and ProductionMaterialDTO, so values can be copied between these types
        /// property by property by name.
        /// </summary>
        private int allotedbiztransactiontypeid=-1;
        public int AllotedBizTransactionTypeId
        {
            get { return allotedbiztransactiontypeid; }
            set { allotedbiztransactiontypeid = value; }
        }

        private int allotedbiztransactionclassid=-1;
        public int AllotedBizTransactionClassId
        {
            get { return allotedbiztransactionclassid; }
            set { allotedbiztransactionclassid = value; }
        }

        private int allotedheadertypeid=-1;
        public int AllotedHeaderTypeId
        {
            get { return allotedheadertypeid; }
            set { allotedheadertypeid = value; }
        }

        private int allotedheaderobjectid=-1;
        public int AllotedHeaderObjectId
        {
            get { return allotedheaderobjectid; }
            set { allotedheaderobjectid = value; }
        }

        private int allotedobjecttypeid=-1;
        public int AllotedObjectTypeId
        {
            get { return allotedobjecttypeid; }
            set { allotedobjecttypeid = value; }
        }

        private int allotedobjectid=-1;
        public int AllotedObjectId
        {
            get { return allotedobjectid; }
            set { allotedobjectid = value; }
        }
    }
}
