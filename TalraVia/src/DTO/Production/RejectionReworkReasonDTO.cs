/*
 * Holds one row of a production rejection and rework reason report as a flat set of mutable
 * values. Every member except NumberOfRecords is a property that reads and writes its own private
 * field, with no validation, conversion or side effect. The values fall into several groups:
 * indent and production headers, item classification, work center and resource, process, reason
 * and lot details, and report aggregates. No constructor is declared, so a new instance holds zero
 * for every number, DateTime.MinValue for both dates and null for every string. There is no
 * required call order, and any property may be set or read at any time.
 */
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Production
{
    /// <summary>
    /// Carries rejection and rework reason data for production reports. Unlike the other report
    /// DTOs it does not inherit ReportPaginationDTO, so it has no paging fields of its own.
    /// </summary>
    public class RejectionReworkReasonDTO
    {
        /// <summary>
        /// The indent header is three independent values. Because System.DateTime is a value type,
        /// an indent that was never filled reads as a zero id and DateTime.MinValue rather than as
        /// null.
        /// </summary>
        private int indentid;
        private System.DateTime indentdate;
        private string indentnumber;
        /// <summary>
        /// The production header follows the same pattern as the indent header. Setting
        /// ProductionId does not look up or refresh ProductionDate or ProductionNumber.
        /// </summary>
        private int productionid;
        private System.DateTime productiondate;
        private string productionnumber;
        /// <summary>
        /// Quantity is a separate field from ProductionQuantity. Each has its own setter and
        /// neither is kept in step with the other.
        /// </summary>
        private decimal quantity;
        /// <summary>
        /// The decimal quantities in this class carry no unit of their own. Nothing here links them
        /// to UomId, so any unit they have comes only from how the caller reads this id.
        /// </summary>
        private int uomid;
        /// <summary>
        /// AllocationId is a plain int that stays 0 until a caller assigns it.
        /// </summary>
        private int allocationid;
        /// <summary>
        /// Nothing checks that GoodQuantity, RejectedQuantity, ReworkQuantity and OtherQuantity add
        /// up to ProductionQuantity. For example, 200 produced split as 190, 5, 5 and 0 is
        /// consistent, but a split of 190, 10, 10 and 0 would be stored just the same.
        /// </summary>
        private decimal productionquantity;
        private decimal goodquantity;
        private decimal rejectedquantity;
        private decimal reworkquantity;
        private decimal otherquantity;
        /// <summary>
        /// ReworkRejectQuantity and RejectReworkQuantity are two distinct fields. Setting one
        /// leaves the other unchanged.
        /// </summary>
        private decimal reworkrejectquantity;

        /// <summary>
        /// The item code, names and description are stored copies. Changing ItemId leaves them as
        /// they were, so the caller must set the whole group together.
        /// </summary>
        private int itemid;
        private string itemcode;
        private string itemname;
        private string itemshortname;
        private string itemdescription;

        /// <summary>
        /// The SKU triple is independent of the item fields, and no check ties SKUId to ItemId.
        /// </summary>
        private int skuid;
        private string skucode;
        private string skuname;

        /// <summary>
        /// The category, subcategory and group triples are each separate. Nothing enforces that a
        /// subcategory belongs to the category stored alongside it.
        /// </summary>
        private int itemcategoryid;
        private string itemcategorycode;
        private string itemcategoryname;

        private int itemsubcategoryid;
        private string itemsubcategorycode;
        private string itemsubcategoryname;

        private int itemgroupid;
        private string itemgroupcode;
        private string itemgroupname;

        /// <summary>
        /// The work center id, code and name are filled together by the caller. Like every field
        /// here, they are not resolved from one another.
        /// </summary>
        private int workcenterid;
        private string workcentercode;
        private string workcentername;

        /// <summary>
        /// The resource triple and the resource type triple below it are kept apart, and nothing
        /// links ResourceTypeId to ResourceId.
        /// </summary>
        private int resourceid;
        private string resourcecode;
        private string resourcename;

        private int resourcetypeid;
        private string resourcetypecode;
        private string resourcetypename;

        /// <summary>
        /// ResourceRemarks, Remarks and ReasonRemarks are three separate strings. Writing one does
        /// not touch the others.
        /// </summary>
        private string resourceremarks;

        /// <summary>
        /// The process id, code and name default to 0 and null until a caller assigns them.
        /// </summary>
        private int processid;
        private string processcode;
        private string processname;

        /// <summary>
        /// ReasonId, ReasonCode and ReasonName describe one reason per row. The five Reason1 to
        /// Reason5 strings further down are a separate set.
        /// </summary>
        private int reasonid;
        private string reasoncode;
        private string reasonname;
        private string remarks;

        /// <summary>
        /// The reason type triple sits beside the reason triple, but nothing checks that the reason
        /// belongs to that type.
        /// </summary>
        private int reasontypeid;
        private string reasontypecode;
        private string reasontypename;

        /// <summary>
        /// The Reason* quantities break the totals down by reason, while the header quantities hold
        /// the totals. Nothing here checks that the reason rows sum to the totals.
        /// </summary>
        private decimal reasongoodquantity;
        private decimal reasonrejectedquantity;
        private decimal reasonreworkquantity;
        private decimal reasonotherquantity;
        private string reasonremarks;
        /// <summary>
        /// LotId and LotNumber are independent. A zero LotId with a non-null LotNumber, or the
        /// reverse, is stored as given.
        /// </summary>
        private int lotid;
        private string lotnumber;
        /// <summary>
        /// RejectReworkQuantity is set only through its own property.
        /// </summary>
        private decimal rejectreworkquantity;

        /// <summary>
        /// The generic Id, Code and Name members are independent of the typed Item, Reason and
        /// Process ids and codes. Callers decide which entity they describe.
        /// </summary>
        private int id;
        private string code;
        private string name;

        /// <summary>
        /// Aggregate fields are filled by whoever builds the report. Per-row quantities are never
        /// summed here.
        /// </summary>
        private decimal sumofreasongoodquantity;
        /// <summary>
        /// These three sums have properties declared in a different order from these fields. Each
        /// property still maps to its matching field by name.
        /// </summary>
        private decimal sumofreasonrejectedquantity;
        private decimal sumofreasonreworkquantity;
        private decimal sumofreasonotherquantity;

        /// <summary>
        /// AvgOfProductionQuantity is not worked out from SumOfProductionQuantity and
        /// NumberOfRecords. For example, a sum of 600 over 3 records gives 200 only if the caller
        /// does that division, and a record count of 0 must be handled before dividing.
        /// </summary>
        private decimal sumofproductionquantity;
        private decimal avgofproductionquantity;
        private decimal sumofrejectedquantity;
        private decimal sumofreworkquantity;
        /// <summary>
        /// RejectionPercent and ReworkPercent are stored, not computed. For example, 5 rejected out
        /// of 200 produced would be supplied as 2.5 only if the caller uses a 0 to 100 scale, and a
        /// zero production total must be handled by the caller.
        /// </summary>
        private decimal rejectionpercent;
        /// <summary>
        /// ReworkPercent is supplied on whatever scale the caller picks. For example, 10 reworked
        /// out of 200 could be stored as 5 or as 0.05, so compare it with RejectionPercent only
        /// when both use the same scale.
        /// </summary>
        private decimal reworkpercent;

        /// <summary>
        /// Reason1 to Reason5 pair by index with ReasonSort1Quantity to ReasonSort5Quantity. Keep
        /// the pairs aligned when filling or reading them.
        /// </summary>
        private string reason1;
        private string reason2;
        private string reason3;
        private string reason4;
        private string reason5;

        /// <summary>
        /// Nothing in this class orders these five quantities. Any ranking by size, and which
        /// reason lands in which slot, is decided by the caller.
        /// </summary>
        private decimal reasonsort1quantity;
        private decimal reasonsort2quantity;
        private decimal reasonsort3quantity;
        private decimal reasonsort4quantity;
        private decimal reasonsort5quantity;
        /// <summary>
        /// OtherReasonQuantity holds whatever the caller assigns for reasons beyond the five named
        /// slots. It is not derived here.
        /// </summary>
        private decimal otherreasonquantity;

        public int IndentId
        {
            get { return indentid; }
            set { indentid = value; }
        }

        public System.DateTime IndentDate
        {
            get { return indentdate; }
            set { indentdate = value; }
        }

        public string IndentNumber
        {
            get { return indentnumber; }
            set { indentnumber = value; }
        }

        public int ProductionId
        {
            get { return productionid; }
            set { productionid = value; }
        }

        public System.DateTime ProductionDate
        {
            get { return productiondate; }
            set { productiondate = value; }
        }

        public string ProductionNumber
        {
            get { return productionnumber; }
            set { productionnumber = value; }
        }

        /// <summary>
        /// Quantity reads 0 until a caller sets it.
        /// </summary>
        public decimal Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }

        public int UomId
        {
            get { return uomid; }
            set { uomid = value; }
        }

        public int AllocationId
        {
            get { return allocationid; }
            set { allocationid = value; }
        }

        public decimal ProductionQuantity
        {
            get { return productionquantity; }
            set { productionquantity = value; }
        }

        public decimal GoodQuantity
        {
            get { return goodquantity; }
            set { goodquantity = value; }
        }

        public decimal RejectedQuantity
        {
            get { return rejectedquantity; }
            set { rejectedquantity = value; }
        }

        public decimal ReworkQuantity
        {
            get { return reworkquantity; }
            set { reworkquantity = value; }
        }

        public decimal OtherQuantity
        {
            get { return otherquantity; }
            set { otherquantity = value; }
        }

        /// <summary>
        /// The getter returns only the reworkrejectquantity field.
        /// </summary>
        public decimal ReworkRejectQuantity
        {
            get { return reworkrejectquantity; }
            set { reworkrejectquantity = value; }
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

        public string ItemShortName
        {
            get { return itemshortname; }
            set { itemshortname = value; }
        }

        public string ItemDescription
        {
            get { return itemdescription; }
            set { itemdescription = value; }
        }

        /// <summary>
        /// SKUId is a plain int with no link to ItemId.
        /// </summary>
        public int SKUId
        {
            get { return skuid; }
            set { skuid = value; }
        }

        public string SKUCode
        {
            get { return skucode; }
            set { skucode = value; }
        }

        public string SKUName
        {
            get { return skuname; }
            set { skuname = value; }
        }

        public int ItemCategoryId
        {
            get { return itemcategoryid; }
            set { itemcategoryid = value; }
        }

        public string ItemCategoryCode
        {
            get { return itemcategorycode; }
            set { itemcategorycode = value; }
        }

        public string ItemCategoryName
        {
            get { return itemcategoryname; }
            set { itemcategoryname = value; }
        }

        public int ItemSubCategoryId
        {
            get { return itemsubcategoryid; }
            set { itemsubcategoryid = value; }
        }

        public string ItemSubCategoryCode
        {
            get { return itemsubcategorycode; }
            set { itemsubcategorycode = value; }
        }

        public string ItemSubCategoryName
        {
            get { return itemsubcategoryname; }
            set { itemsubcategoryname = value; }
        }

        public int ItemGroupId
        {
            get { return itemgroupid; }
            set { itemgroupid = value; }
        }

        public string ItemGroupCode
        {
            get { return itemgroupcode; }
            set { itemgroupcode = value; }
        }

        public string ItemGroupName
        {
            get { return itemgroupname; }
            set { itemgroupname = value; }
        }

        public int WorkCenterId
        {
            get { return workcenterid; }
            set { workcenterid = value; }
        }

        public string WorkCenterCode
        {
            get { return workcentercode; }
            set { workcentercode = value; }
        }

        public string WorkCenterName
        {
            get { return workcentername; }
            set { workcentername = value; }
        }

        public int ResourceId
        {
            get { return resourceid; }
            set { resourceid = value; }
        }

        public string ResourceCode
        {
            get { return resourcecode; }
            set { resourcecode = value; }
        }

        public string ResourceName
        {
            get { return resourcename; }
            set { resourcename = value; }
        }

        public int ResourceTypeId
        {
            get { return resourcetypeid; }
            set { resourcetypeid = value; }
        }

        public string ResourceTypeCode
        {
            get { return resourcetypecode; }
            set { resourcetypecode = value; }
        }

        public string ResourceTypeName
        {
            get { return resourcetypename; }
            set { resourcetypename = value; }
        }

        /// <summary>
        /// ResourceRemarks may be null when no caller has set it.
        /// </summary>
        public string ResourceRemarks
        {
            get { return resourceremarks; }
            set { resourceremarks = value; }
        }

        public int ProcessId
        {
            get { return processid; }
            set { processid = value; }
        }

        public string ProcessCode
        {
            get { return processcode; }
            set { processcode = value; }
        }

        public string ProcessName
        {
            get { return processname; }
            set { processname = value; }
        }

        public int ReasonId
        {
            get { return reasonid; }
            set { reasonid = value; }
        }

        public string ReasonCode
        {
            get { return reasoncode; }
            set { reasoncode = value; }
        }

        public string ReasonName
        {
            get { return reasonname; }
            set { reasonname = value; }
        }

        /// <summary>
        /// Remarks is the general row remark and stays null unless a caller assigns it.
        /// </summary>
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }

        public int ReasonTypeId
        {
            get { return reasontypeid; }
            set { reasontypeid = value; }
        }

        public string ReasonTypeCode
        {
            get { return reasontypecode; }
            set { reasontypecode = value; }
        }

        public string ReasonTypeName
        {
            get { return reasontypename; }
            set { reasontypename = value; }
        }

        /// <summary>
        /// Reason quantities read 0 by default, so a reason row that was never filled looks the
        /// same as one with a real zero.
        /// </summary>
        public decimal ReasonGoodQuantity
        {
            get { return reasongoodquantity; }
            set { reasongoodquantity = value; }
        }

        public decimal ReasonRejectedQuantity
        {
            get { return reasonrejectedquantity; }
            set { reasonrejectedquantity = value; }
        }

        public decimal ReasonReworkQuantity
        {
            get { return reasonreworkquantity; }
            set { reasonreworkquantity = value; }
        }

        public decimal ReasonOtherQuantity
        {
            get { return reasonotherquantity; }
            set { reasonotherquantity = value; }
        }

        /// <summary>
        /// ReasonRemarks returns exactly the string last assigned, which may be null.
        /// </summary>
        public string ReasonRemarks
        {
            get { return reasonremarks; }
            set { reasonremarks = value; }
        }

        public int LotId
        {
            get { return lotid; }
            set { lotid = value; }
        }

        public string LotNumber
        {
            get { return lotnumber; }
            set { lotnumber = value; }
        }

        /// <summary>
        /// This getter reads rejectreworkquantity and nothing else.
        /// </summary>
        public decimal RejectReworkQuantity
        {
            get { return rejectreworkquantity; }
            set { rejectreworkquantity = value; }
        }

        /// <summary>
        /// NumberOfRecords is the only auto-property and has no field declared above. It defaults
        /// to 0 and is not kept in step with any collection size.
        /// </summary>
        public int NumberOfRecords { get; set; }

        /// <summary>
        /// The setter stores the value as given. It is not checked against any per-row
        /// ReasonGoodQuantity.
        /// </summary>
        public decimal SumOfReasonGoodQuantity
        {
            get { return sumofreasongoodquantity; }
            set { sumofreasongoodquantity = value; }
        }

        public decimal SumOfReasonOtherQuantity
        {
            get { return sumofreasonotherquantity; }
            set { sumofreasonotherquantity = value; }
        }

        /// <summary>
        /// Id holds whatever the caller assigns and is not copied to or from ItemId, ReasonId or
        /// ProcessId.
        /// </summary>
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        public string Code
        {
            get { return code; }
            set { code = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public decimal SumOfReasonRejectedQuantity
        {
            get { return sumofreasonrejectedquantity; }
            set { sumofreasonrejectedquantity = value; }
        }

        public decimal SumOfReasonReworkQuantity
        {
            get { return sumofreasonreworkquantity; }
            set { sumofreasonreworkquantity = value; }
        }

        /// <summary>
        /// SumOfProductionQuantity is stored exactly as supplied.
        /// </summary>
        public decimal SumOfProductionQuantity
        {
            get { return sumofproductionquantity; }
            set { sumofproductionquantity = value; }
        }

        public decimal AvgOfProductionQuantity
        {
            get { return avgofproductionquantity; }
            set { avgofproductionquantity = value; }
        }

        public decimal SumOfRejectedQuantity
        {
            get { return sumofrejectedquantity; }
            set { sumofrejectedquantity = value; }
        }

        public decimal SumOfReworkQuantity
        {
            get { return sumofreworkquantity; }
            set { sumofreworkquantity = value; }
        }

        /// <summary>
        /// RejectionPercent returns the stored value without range checks, so values below 0 or
        /// above 100 pass through unchanged.
        /// </summary>
        public decimal RejectionPercent
        {
            get { return rejectionpercent; }
            set { rejectionpercent = value; }
        }

        public decimal ReworkPercent
        {
            get { return reworkpercent; }
            set { reworkpercent = value; }
        }

        /// <summary>
        /// An unused reason slot reads null, and its paired quantity reads 0.
        /// </summary>
        public string Reason1
        {
            get { return reason1; }
            set { reason1 = value; }
        }

        public string Reason2
        {
            get { return reason2; }
            set { reason2 = value; }
        }

        public string Reason3
        {
            get { return reason3; }
            set { reason3 = value; }
        }

        public string Reason4
        {
            get { return reason4; }
            set { reason4 = value; }
        }

        public string Reason5
        {
            get { return reason5; }
            set { reason5 = value; }
        }

        /// <summary>
        /// ReasonSort1Quantity belongs with Reason1.
        /// </summary>
        public decimal ReasonSort1Quantity
        {
            get { return reasonsort1quantity; }
            set { reasonsort1quantity = value; }
        }

        public decimal ReasonSort2Quantity
        {
            get { return reasonsort2quantity; }
            set { reasonsort2quantity = value; }
        }

        public decimal ReasonSort3Quantity
        {
            get { return reasonsort3quantity; }
            set { reasonsort3quantity = value; }
        }

        public decimal ReasonSort4Quantity
        {
            get { return reasonsort4quantity; }
            set { reasonsort4quantity = value; }
        }

        /// <summary>
        /// ReasonSort5Quantity belongs with Reason5, the last named slot.
        /// </summary>
        public decimal ReasonSort5Quantity
        {
            get { return reasonsort5quantity; }
            set { reasonsort5quantity = value; }
        }

        /// <summary>
        /// For example, if the five slots hold 20, 12, 8, 5 and 3 out of 60 rejected, the remaining
        /// 12 appears here only when the caller assigns it.
        /// </summary>
        public decimal OtherReasonQuantity
        {
            get { return otherreasonquantity; }
            set { otherreasonquantity = value; }
        }
    }
}
