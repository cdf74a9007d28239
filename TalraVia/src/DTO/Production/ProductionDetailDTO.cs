/*
 * Holds one line of a production entry: the source links (plan, process group, document, indent,
 * nesting plan, allocation), the item and SKU, the unit of measure, quantities, readings, times,
 * costs and weights. It also holds its own child lists of processes, items, stoppages and item
 * reasons. Instances sit in the header's ProductionDetailArray, and the header and line share no
 * state beyond what a caller copies across, such as the production id and number. Each property is
 * a plain get/set with no validation or derivation. The defaults come from the field initializers:
 * -1 for most ids, 0 for quantities, DateTime.MinValue for dates and empty lists for the children.
 */
using System;
using System.Collections.Generic;
using TalraVia.DTO.ItemReason;
using TalraVia.DTO.MMHead;

namespace TalraVia.DTO.Production
{
    /// <summary>
    /// Unlike the header, this class has no base type, so it carries only the members declared
    /// here. Id, code and name are stored side by side, and nothing keeps a code or name in step
    /// with its id.
    /// </summary>
    public class ProductionDetailDTO
    {

        #region Data Members
        /// <summary>
        /// The line's own id starts at 0, while its copy of the header id starts at -1. The
        /// header's ProductionId starts at 0, so the two read differently until a caller assigns
        /// the header id here.
        /// </summary>
        private int productiondetailid;
        private int productionid = -1;
        private string productionnumber;
        private DateTime productionreferencedate = DateTime.MinValue;
        private string productionreferencenumber;
        /// <summary>
        /// No initializer, so the shift id starts at 0, unlike the -1 default of most ids in this
        /// class.
        /// </summary>
        private int productionshiftid;
        private string productionshiftdescription;
        private DateTime productiondate = DateTime.MinValue;
        /// <summary>
        /// A short starting at 0, so line numbers are limited to 32767. Nothing here assigns or
        /// renumbers them when lines are added or removed.
        /// </summary>
        private short productiondetailslno = 0;
        /// <summary>
        /// Most link and reference ids start at -1, so a new line reports -1 until a caller assigns
        /// them. Their code and name strings stay null.
        /// </summary>
        private int linktypeid = -1;
        private string linktypecode;
        private string linktypename;
        private int productionplandetailid = -1;
        private int processgroupid = -1;
        private string processgroupprocessgroupnumber;
        private int documentdetailid = -1;
        private int indentdetailid = -1;
        /// <summary>
        /// Starts at 0, not -1, unlike indentdetailid just above it.
        /// </summary>
        private int indentdetailindentid;
        private string indentdetailindentindentnumber;
        private DateTime indentdetailindentreferencedate = DateTime.MinValue;
        private DateTime indentdetailindentindentdate = DateTime.MinValue;
        /// <summary>
        /// Planned quantity from the linked indent line. It is stored independently and nothing
        /// compares it with the quantities produced on this line.
        /// </summary>
        private double indentdetailplannedquantity = 0;
        private int indentdetailnestingplanid = -1;
        private string indentdetailnestingplancode;

        private int itemid = -1;
        private string itemcode;
        private string itemname;
        private int skuid = -1;
        private string skuname;
        private string skucode;
        /// <summary>
        /// The quantity breakdown is held as doubles that all start at 0. No total is computed and
        /// no relation is enforced; for example, good 95 plus rejected 5 is never checked against a
        /// production quantity of 100.
        /// </summary>
        private double productiondetailquantity = 0;
        private double productiondetailproductionquantity = 0;
        private double productiondetailgoodquantity = 0;
        private double productiondetailrejectedquantity = 0;
        private double productiondetailreworkquantity = 0;
        private double productiondetailotherquantity = 0;
        private double productiondetailexcessshortagequantity = 0;
        /// <summary>
        /// The readings are stored as given. Their difference (for example 120.5 to 130.0 gives
        /// 9.5) is not computed or checked against a quantity here.
        /// </summary>
        private double productiondetailreadingfrom = 0;
        private double productiondetailreadingto = 0;
        /// <summary>
        /// The start and end times are shorts starting at 0. The "00:00" strings below are separate
        /// fields with no conversion between them, so setting one form leaves the other unchanged.
        /// </summary>
        private short productiondetailstarttime = 0;
        private short productiondetailendtime = 0;
        private string productiondetailcalstarttime = "00:00";
        private string productiondetailcalendtime = "00:00";
        /// <summary>
        /// The unit id starts at -1, and its code and name stay null until set.
        /// </summary>
        private int uomid = -1;
        private string uomcode;
        private string uomname;
        private int allocationid = -1;
        private string allocationname;
        private string allocationshortname;
        /// <summary>
        /// A double total, while the header's dismantling quantity is an int. Copying between them
        /// needs an explicit conversion.
        /// </summary>
        private double productiondetailtotalquantitydismantle = 0;
        /// <summary>
        /// Both costs are doubles starting at 0. Nothing here adds them together or derives them
        /// from quantities.
        /// </summary>
        private double productiondetailprocesscost = 0;
        private double productiondetailmaterialcost = 0;

        /// <summary>
        /// A byte code starting at 0, so it holds only 0 to 255. Its values are not named in this
        /// class.
        /// </summary>
        private byte productiondetailstockposttype = 0;
        private double weight = 0;
        /// <summary>
        /// An int starting at 0. This class defines no states for it and never changes it itself.
        /// </summary>
        private int updatestatus = 0;
        /// <summary>
        /// The child lists are created at construction, so a new line returns empty lists rather
        /// than null. The setters replace them wholesale, null included.
        /// </summary>
        private List<ProductionProcessDTO> productionprocessarray = new List<ProductionProcessDTO>();
        private List<ProductionItemsDTO> productionitemsarray = new List<ProductionItemsDTO>();
        private List<ProductionStoppageDTO> productionstoppagearray = new List<ProductionStoppageDTO>();

        private List<ItemReasonDTO> itemreasonarray = new List<ItemReasonDTO>();
        /// <summary>
        /// The allotment ids all start at -1 and are independent of the header's business
        /// transaction type id. A caller must copy across any values that should match.
        /// </summary>
        private int allotedbiztransactiontypeid = -1;
        private int allotedbiztransactionclassid = -1;
        private int allotedheadertypeid = -1;
        private int allotedheaderobjectid = -1;
        private int allotedobjecttypeid = -1;
        private int allotedobjectid = -1;
        private int routingparametersetid = -1;
        /// <summary>
        /// These two weights and the plain Weight field are separate doubles starting at 0. No
        /// weight is calculated from another or from a quantity.
        /// </summary>
        private double productiondetailoutputweight = 0;
        private double productiondetailskuweight = 0;
        /// <summary>
        /// The lot type id has no initializer and starts at 0, as does the batch type.
        /// </summary>
        private int lottypeid;
        private int batchtype = 0;
        /// <summary>
        /// A decimal, while ProductionDetailGoodQuantity is a double. The two are not kept in step,
        /// and converting between them needs an explicit cast.
        /// </summary>
        private decimal finalgoodqty = 0;
        /// <summary>
        /// No initializer, so it starts at 0. The header's TempRoutingDetailId starts at -1
        /// instead.
        /// </summary>
        private int routingdetailid;
        #endregion

        #region Method

        public int ProductionDetailId
        {
            get { return productiondetailid; }
            set { productiondetailid = value; }
        }

        public int ProductionId
        {
            get { return productionid; }
            set { productionid = value; }
        }

        public string ProductionNumber
        {
            get { return productionnumber; }
            set { productionnumber = value; }
        }

        public DateTime ProductionReferenceDate
        {
            get { return productionreferencedate; }
            set { productionreferencedate = value; }
        }

        public string ProductionReferenceNumber
        {
            get { return productionreferencenumber; }
            set { productionreferencenumber = value; }
        }

        public int ProductionShiftId
        {
            get { return productionshiftid; }
            set { productionshiftid = value; }
        }

        public string ProductionShiftDescription
        {
            get { return productionshiftdescription; }
            set { productionshiftdescription = value; }
        }

        public DateTime ProductionDate
        {
            get { return productiondate; }
            set { productiondate = value; }
        }

        public short ProductionDetailSlNo
        {
            get { return productiondetailslno; }
            set { productiondetailslno = value; }
        }

        public int LinkTypeId
        {
            get { return linktypeid; }
            set { linktypeid = value; }
        }

        public string LinkTypeCode
        {
            get { return linktypecode; }
            set { linktypecode = value; }
        }

        public string LinkTypeName
        {
            get { return linktypename; }
            set { linktypename = value; }
        }

        public int ProductionPlanDetailId
        {
            get { return productionplandetailid; }
            set { productionplandetailid = value; }
        }

        public int ProcessGroupId
        {
            get { return processgroupid; }
            set { processgroupid = value; }
        }

        public string ProcessGroupProcessGroupNumber
        {
            get { return processgroupprocessgroupnumber; }
            set { processgroupprocessgroupnumber = value; }
        }

        public int DocumentDetailId
        {
            get { return documentdetailid; }
            set { documentdetailid = value; }
        }

        public int IndentDetailId
        {
            get { return indentdetailid; }
            set { indentdetailid = value; }
        }

        public int IndentDetailIndentId
        {
            get { return indentdetailindentid; }
            set { indentdetailindentid = value; }
        }

        public string IndentDetailIndentIndentNumber
        {
            get { return indentdetailindentindentnumber; }
            set { indentdetailindentindentnumber = value; }
        }

        public DateTime IndentDetailIndentReferenceDate
        {
            get { return indentdetailindentreferencedate; }
            set { indentdetailindentreferencedate = value; }
        }

        public DateTime IndentDetailIndentIndentDate
        {
            get { return indentdetailindentindentdate; }
            set { indentdetailindentindentdate = value; }
        }

        public double IndentDetailPlannedQuantity
        {
            get { return indentdetailplannedquantity; }
            set { indentdetailplannedquantity = value; }
        }

        public int IndentDetailNestingPlanId
        {
            get { return indentdetailnestingplanid; }
            set { indentdetailnestingplanid = value; }
        }

        public string IndentDetailNestingPlanCode
        {
            get { return indentdetailnestingplancode; }
            set { indentdetailnestingplancode = value; }
        }

        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }

        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }

        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }

        public int SKUId
        {
            get { return skuid; }
            set { skuid = value; }
        }

        public string SKUName
        {
            get { return skuname; }
            set { skuname = value; }
        }

        public string SKUCode
        {
            get { return skucode; }
            set { skucode = value; }
        }

        public double ProductionDetailQuantity
        {
            get { return productiondetailquantity; }
            set { productiondetailquantity = value; }
        }

        public double ProductionDetailProductionQuantity
        {
            get { return productiondetailproductionquantity; }
            set { productiondetailproductionquantity = value; }
        }

        public double ProductionDetailGoodQuantity
        {
            get { return productiondetailgoodquantity; }
            set { productiondetailgoodquantity = value; }
        }

        public double ProductionDetailRejectedQuantity
        {
            get { return productiondetailrejectedquantity; }
            set { productiondetailrejectedquantity = value; }
        }

        public double ProductionDetailReworkQuantity
        {
            get { return productiondetailreworkquantity; }
            set { productiondetailreworkquantity = value; }
        }

        public double ProductionDetailOtherQuantity
        {
            get { return productiondetailotherquantity; }
            set { productiondetailotherquantity = value; }
        }
        public double ProductionDetailExcessShortageQuantity
        {
            get { return productiondetailexcessshortagequantity; }
            set { productiondetailexcessshortagequantity = value; }
        }
        public double ProductionDetailProcessCost
        {
            get { return productiondetailprocesscost; }
            set { productiondetailprocesscost = value; }
        }
        public double ProductionDetailMaterialCost
        {
            get { return productiondetailmaterialcost; }
            set { productiondetailmaterialcost = value; }
        }

        public byte ProductionDetailStockPostType
        {
            get { return productiondetailstockposttype; }
            set { productiondetailstockposttype = value; }
        }

        public int UOMId
        {
            get { return uomid; }
            set { uomid = value; }
        }

        public string UOMCode
        {
            get { return uomcode; }
            set { uomcode = value; }
        }

        public string UOMName
        {
            get { return uomname; }
            set { uomname = value; }
        }
        public int AllocationId
        {
            get { return allocationid; }
            set { allocationid = value; }
        }

        public string AllocationName
        {
            get { return allocationname; }
            set { allocationname = value; }
        }

        public string AllocationShortName
        {
            get { return allocationshortname; }
            set { allocationshortname = value; }
        }

        public double ProductionDetailTotalQuantityDismantle
        {
            get { return productiondetailtotalquantitydismantle; }
            set { productiondetailtotalquantitydismantle = value; }
        }

        public double Weight
        {
            get { return weight; }
            set { weight = value; }
        }
        /// <summary>
        /// Returns 0 until a caller sets it; no other member of the class reads or writes it.
        /// </summary>
        public int UpdateStatus
        {
            get { return updatestatus; }
            set { updatestatus = value; }
        }

        public double ProductionDetailReadingFrom
        {
            get { return productiondetailreadingfrom; }
            set { productiondetailreadingfrom = value; }
        }
        public double ProductionDetailReadingTo
        {
            get { return productiondetailreadingto; }
            set { productiondetailreadingto = value; }
        }
        /// <summary>
        /// Returns the short field only; it does not parse or update ProductionDetailCalStartTime.
        /// </summary>
        public short ProductionDetailStartTime
        {
            get { return productiondetailstarttime; }
            set { productiondetailstarttime = value; }
        }
        public short ProductionDetailEndTime
        {
            get { return productiondetailendtime; }
            set { productiondetailendtime = value; }
        }
        /// <summary>
        /// Starts as "00:00" rather than null, and any string is accepted without a format check.
        /// </summary>
        public string ProductionDetailCalStartTime
        {
            get { return productiondetailcalstarttime; }
            set { productiondetailcalstarttime = value; }
        }
        public string ProductionDetailCalEndTime
        {
            get { return productiondetailcalendtime; }
            set { productiondetailcalendtime = value; }
        }
        /// <summary>
        /// The getter returns the stored list itself, so adding processes through it changes this
        /// line. A list given to the setter stays shared with the caller.
        /// </summary>
        public List<ProductionProcessDTO> ProductionProcessArray
        {
            get { return productionprocessarray; }
            set { productionprocessarray = value; }
        }
        public List<ProductionItemsDTO> ProductionItemsArray
        {
            get { return productionitemsarray; }
            set { productionitemsarray = value; }
        }
        public List<ProductionStoppageDTO> ProductionStoppageArray
        {
            get { return productionstoppagearray; }
            set { productionstoppagearray = value; }
        }
        /// <summary>
        /// Like the other child lists, this returns the live list and accepts replacement with any
        /// list or null.
        /// </summary>
        public List<ItemReasonDTO> ItemReasonArray
        {
            get { return itemreasonarray; }
            set { itemreasonarray = value; }
        }
        public int AllotedBIZTransactionTypeId
        {
            get { return allotedbiztransactiontypeid; }
            set { allotedbiztransactiontypeid = value; }
        }

        public int AllotedBIZTransactionClassId
        {
            get { return allotedbiztransactionclassid; }
            set { allotedbiztransactionclassid = value; }
        }

        public int AllotedHeaderTypeId
        {
            get { return allotedheadertypeid; }
            set { allotedheadertypeid = value; }
        }

        public int AllotedHeaderObjectId
        {
            get { return allotedheaderobjectid; }
            set { allotedheaderobjectid = value; }
        }

        public int AllotedObjectTypeId
        {
            get { return allotedobjecttypeid; }
            set { allotedobjecttypeid = value; }
        }

        public int AllotedObjectId
        {
            get { return allotedobjectid; }
            set { allotedobjectid = value; }
        }

        public int RoutingParameterSetId
        {
            get { return routingparametersetid; }
            set { routingparametersetid = value; }
        }

        public double ProductionDetailOutputWeight
        {
            get { return productiondetailoutputweight; }
            set { productiondetailoutputweight = value; }
        }
        public double ProductionDetailSKUWeight
        {
            get { return productiondetailskuweight; }
            set { productiondetailskuweight = value; }
        }        

        public int LotTypeId
        {
            get { return lottypeid; }
            set { lottypeid = value; }
        }
        public int BatchType
        {
            get { return batchtype; }
            set { batchtype = value; }
        }

        /// <summary>
        /// The decimal good quantity; writing it does not touch the double
        /// ProductionDetailGoodQuantity.
        /// </summary>
        public decimal FinalGoodQty
        {
            get { return finalgoodqty; }
            set { finalgoodqty = value; }
        }
        public int RoutingDetailId
        {
            get { return routingdetailid; }
            set { routingdetailid = value; }
        }
        #endregion
    }
}
