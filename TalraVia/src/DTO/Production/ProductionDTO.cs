/*
 * Holds one production entry as a mutable object: header fields (transaction type, unit, period,
 * shift, department, stores, work center, item, pattern, quantities, audit data) and the child
 * lists that belong to the entry. Those lists are detail rows, resources, lots, pack details,
 * parameters and previous-process rows. Every property is a plain get/set over a private field,
 * with no validation, computation or required call order. All starting values come from the field
 * initializers, so a new instance already carries -1 ids, zero quantities, DateTime.MinValue dates
 * and empty lists until a caller overwrites them.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.Poco.Base;
using TalraVia.DTO.LotDetail;
using TalraVia.DTO.MMHead;
using TalraVia.DTO.Pack;

namespace TalraVia.DTO.Production
{
    /// <summary>
    /// Each property reads or writes its field directly, so invalid or inconsistent values are
    /// stored as given and nothing links one field to another. Only the GuId property is virtual.
    /// Everything else here is fixed for subclasses.
    /// </summary>
    public class ProductionDTO : FinalRootFrame
    {
        #region Data Members

        /// <summary>
        /// This field has no initializer, so it starts at the int default 0. Most of the other id
        /// fields start at -1.
        /// </summary>
        private int productionid;
        /// <summary>
        /// Most id fields start at -1 rather than 0, so a freshly built instance reports -1 for
        /// them until a caller assigns a value. The matching code and name strings stay null.
        /// </summary>
        private int biztransactiontypeid = -1;
        private string biztransactiontypecode;
        private string biztransactiontypename;
        private int biztransactiontypebiztransactiontypeclassid = -1;
        private int ouid = -1;
        private string oucode;
        private string ouname;
        private int periodid = -1;
        private string periodcode;
        private string periodname;
        /// <summary>
        /// Date fields start at DateTime.MinValue rather than a current date. A caller that wants
        /// to know whether a date was ever set must compare against DateTime.MinValue.
        /// </summary>
        private DateTime periodfromdate = DateTime.MinValue;
        private DateTime periodtodate = DateTime.MinValue;
        private DateTime productiondate = DateTime.MinValue;
        private string productionnumber;
        private DateTime productionreferencedate = DateTime.MinValue;
        private string productionreferencenumber;
        private int inchargeid = -1;
        private string inchargecode;
        private string inchargename;
        private int shiftid = -1;
        private string shiftcode;
        private string shiftdescription;
        private int departmentid = -1;
        private string departmentcode;
        private string departmentname;
        private string productionremarks;
        /// <summary>
        /// These byte-typed codes hold only 0 to 255 and start at 0. The class defines no named
        /// values for them, so their meaning comes from whatever code fills them.
        /// </summary>
        private byte productionselecttype = 0;
        private int workcenterid = -1;
        private string workcentercode;
        private string workcentername;
        private int fromstoreid = -1;
        private string fromstorecode;
        private string fromstorename;
        private int tostoreid = -1;
        private string tostorecode;
        private string tostorename;
        private byte productiontype = 0;
        private byte productionisstockpost = 0;
        /// <summary>
        /// These two int flags start at 1 rather than 0. A new instance therefore reads 1 for them
        /// unless set, and, being int rather than bool, they accept any integer.
        /// </summary>
        private int productionoperationglobal = 1;
        private int isdismantlingproduction = 1;
        /// <summary>
        /// Held as a whole number (int), unlike the double quantities below. Assigning a fractional
        /// quantity here needs an explicit conversion that drops the fraction, for example 2.7
        /// becomes 2.
        /// </summary>
        private int dismantlingproductionquantity = 0;
        private byte productionstatus = 0;
        private short productionversion = 0;
        private byte productionsourcetype = 0;
        /// <summary>
        /// The creator and modifier ids start at 0, not -1, so an unassigned audit id reads as 0.
        /// </summary>
        private int productioncreatedbyid = 0;
        private string productioncreatedbyname;
        private DateTime productioncreatedon = DateTime.MinValue;
        private int productionmodifiedbyid = 0;
        private string productionmodifiedbyname;
        private DateTime productionmodifiedon = DateTime.MinValue;
        /// <summary>
        /// The child lists are created at construction, so the getters on a new instance return
        /// empty lists rather than null. The setters replace the whole list with whatever is
        /// passed, null included.
        /// </summary>
        private List<ProductionDetailDTO> productiondetailarray = new List<ProductionDetailDTO>();
        private List<ProductionResourceDTO> productionresourcearray = new List<ProductionResourceDTO>();
        private List<LotDetailDTO> productionlotarray = new List<LotDetailDTO>();

        private int productionindentid = -1;        
        /// <summary>
        /// No initializer here, so this id starts at 0, unlike allocationid and productionindentid
        /// beside it, which start at -1.
        /// </summary>
        private int workorderid;
        private int allocationid = -1;
        private string allocationcode;
        private string allocationname;
        
        /// <summary>
        /// Starts at 1, like the other int flags on this class that are not zero-based.
        /// </summary>
        private int isreprocess = 1;

        /// <summary>
        /// Starts as an empty string rather than null. Nothing in this class splits, parses or
        /// checks the text, so any list format is set by the code that fills it.
        /// </summary>
        private string workorderids = "";

        /// <summary>
        /// The per-category quantities are doubles that start at 0. The class does not enforce any
        /// relation between them; for example, good 8 plus rejected 2 is not checked against a
        /// produced quantity of 10.
        /// </summary>
        private double goodquantity = 0;
        private double reworkquantity = 0;
        private double rejectedquantity = 0;
        private double otherquantity = 0;
        private double producequantity = 0;
        private double excessshortagequantity = 0;

        /// <summary>
        /// These times are free text with no format check and start null. They are kept separately
        /// from the StartDate/EndDate fields below, and setting one pair does not update the other.
        /// </summary>
        private string starttime;
        private string endtime;

        private DateTime startdate = DateTime.MinValue;
        private DateTime enddate = DateTime.MinValue;

        /// <summary>
        /// These three ids have no initializer and start at 0, not -1.
        /// </summary>
        private int resourcetypeid;
        private int machineid;
        private int employeeid;

        /// <summary>
        /// A plain int that starts at 0. Its unit is not fixed or derived here, and it is not
        /// computed from the start and end fields.
        /// </summary>
        private int duration = 0;


        private int itemid = -1;
        private int patternid = -1;
        private string itemcode;
        private string itemname;

        private string tempindentnumber;
        
        /// <summary>
        /// These values are kept as strings, including the quantity, so they hold already-formatted
        /// text rather than numbers. Nothing here fills them from ItemCode, ItemName or
        /// ProductionQuantity.
        /// </summary>
        private string mailtempitemcode;
        private string mailtempitemname;
        private string mailtempskucode;
        private string mailtempskuname;
        private string mailtempproductionquantity;

        private string patterncode;
        private string patternname;
        /// <summary>
        /// A decimal, while ProduceQuantity and the other header quantities are doubles. Moving a
        /// value between them needs an explicit cast, and the two are never kept in step by this
        /// class.
        /// </summary>
        private decimal productionquantity = 0;

        /// <summary>
        /// The field is named differently from its property, PackDetailArray, which exposes it.
        /// </summary>
        private List<PackDetailDTO> packdetaildto = new List<PackDetailDTO>();
        private List<MMParameterDTO> parameterarray = new List<MMParameterDTO>();

        
        /// <summary>
        /// Typed as IList rather than List, so the setter accepts any IList implementation. Callers
        /// of the getter can use only IList members on it.
        /// </summary>
        private IList<ProductionPreviousProcessDTO> productionpreviousprocessarray =
            new List<ProductionPreviousProcessDTO>();

        /// <summary>
        /// This id and reasonId start at -1, while the reason-wise quantity starts at 0 and its
        /// remarks start as an empty string rather than null.
        /// </summary>
        private int temproutingdetailid = -1;
        private int reasonId = -1;
        private double rejectedreasonwisequantity = 0;

        private string rejectedreasonwiseremarks = "";


        #region InitiatedFromCutting
        /// <summary>
        /// Like the other int flags above, this one starts at 1 rather than 0.
        /// </summary>
        private int iscalledfromcuttingproductionscreen = 1;
        #endregion


        #endregion

        #region Method

        public int ProductionId
        {
            get { return productionid; }
            set { productionid = value; }
        }

        public int BIZTransactionTypeId
        {
            get { return biztransactiontypeid; }
            set { biztransactiontypeid = value; }
        }

        public string BIZTransactionTypeCode
        {
            get { return biztransactiontypecode; }
            set { biztransactiontypecode = value; }
        }

        public string BIZTransactionTypeName
        {
            get { return biztransactiontypename; }
            set { biztransactiontypename = value; }
        }

        public int BIZTransactionTypeBIZTransactionTypeClassId
        {
            get { return biztransactiontypebiztransactiontypeclassid; }
            set { biztransactiontypebiztransactiontypeclassid = value; }
        }

        public int OUId
        {
            get { return ouid; }
            set { ouid = value; }
        }

        public string OUCode
        {
            get { return oucode; }
            set { oucode = value; }
        }

        public string OUName
        {
            get { return ouname; }
            set { ouname = value; }
        }

        public int PeriodId
        {
            get { return periodid; }
            set { periodid = value; }
        }

        public string PeriodCode
        {
            get { return periodcode; }
            set { periodcode = value; }
        }

        public string PeriodName
        {
            get { return periodname; }
            set { periodname = value; }
        }

        public DateTime PeriodFromDate
        {
            get { return periodfromdate; }
            set { periodfromdate = value; }
        }

        public DateTime PeriodToDate
        {
            get { return periodtodate; }
            set { periodtodate = value; }
        }

        public DateTime ProductionDate
        {
            get { return productiondate; }
            set { productiondate = value; }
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

        public int InchargeId
        {
            get { return inchargeid; }
            set { inchargeid = value; }
        }

        public string InchargeCode
        {
            get { return inchargecode; }
            set { inchargecode = value; }
        }

        public string InchargeName
        {
            get { return inchargename; }
            set { inchargename = value; }
        }

        public int ShiftId
        {
            get { return shiftid; }
            set { shiftid = value; }
        }

        public string ShiftCode
        {
            get { return shiftcode; }
            set { shiftcode = value; }
        }

        public string ShiftDescription
        {
            get { return shiftdescription; }
            set { shiftdescription = value; }
        }

        public int DepartmentId
        {
            get { return departmentid; }
            set { departmentid = value; }
        }

        public string DepartmentCode
        {
            get { return departmentcode; }
            set { departmentcode = value; }
        }

        public string DepartmentName
        {
            get { return departmentname; }
            set { departmentname = value; }
        }

        public string ProductionRemarks
        {
            get { return productionremarks; }
            set { productionremarks = value; }
        }

        public byte ProductionSelectType
        {
            get { return productionselecttype; }
            set { productionselecttype = value; }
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

        public int FromStoreId
        {
            get { return fromstoreid; }
            set { fromstoreid = value; }
        }

        public string FromStoreCode
        {
            get { return fromstorecode; }
            set { fromstorecode = value; }
        }

        public string FromStoreName
        {
            get { return fromstorename; }
            set { fromstorename = value; }
        }

        public int ToStoreId
        {
            get { return tostoreid; }
            set { tostoreid = value; }
        }

        public string ToStoreCode
        {
            get { return tostorecode; }
            set { tostorecode = value; }
        }

        public string ToStoreName
        {
            get { return tostorename; }
            set { tostorename = value; }
        }

        /// <summary>
        /// A byte with no named values here; it is stored and returned unchanged.
        /// </summary>
        public byte ProductionType
        {
            get { return productiontype; }
            set { productiontype = value; }
        }
        public byte ProductionIsStockPost
        {
            get { return productionisstockpost; }
            set { productionisstockpost = value; }
        }

        public int ProductionOperationGlobal
        {
            get { return productionoperationglobal; }
            set { productionoperationglobal = value; }
        }

        /// <summary>
        /// Exposes the int flag that starts at 1; any integer written here is stored as given.
        /// </summary>
        public int IsDismantlingProduction
        {
            get { return isdismantlingproduction; }
            set { isdismantlingproduction = value; }
        }
        public int DismantlingProductionQuantity
        {
            get { return dismantlingproductionquantity; }
            set { dismantlingproductionquantity = value; }
        }

        public byte ProductionStatus
        {
            get { return productionstatus; }
            set { productionstatus = value; }
        }

        public short ProductionVersion
        {
            get { return productionversion; }
            set { productionversion = value; }
        }
        public byte ProductionSourcetype
        {
            get { return productionsourcetype; }
            set { productionsourcetype = value; }
        }

        public int ProductionCreatedById
        {
            get { return productioncreatedbyid; }
            set { productioncreatedbyid = value; }
        }

        public string ProductionCreatedByName
        {
            get { return productioncreatedbyname; }
            set { productioncreatedbyname = value; }
        }

        public DateTime ProductionCreatedOn
        {
            get { return productioncreatedon; }
            set { productioncreatedon = value; }
        }

        public int ProductionModifiedById
        {
            get { return productionmodifiedbyid; }
            set { productionmodifiedbyid = value; }
        }

        public string ProductionModifiedByName
        {
            get { return productionmodifiedbyname; }
            set { productionmodifiedbyname = value; }
        }

        public DateTime ProductionModifiedOn
        {
            get { return productionmodifiedon; }
            set { productionmodifiedon = value; }
        }
        /// <summary>
        /// The getter returns the stored list itself, not a copy. Adding or removing rows through
        /// it changes this object, and a list passed to the setter stays shared with the caller.
        /// </summary>
        public List<ProductionDetailDTO> ProductionDetailArray
        {
            get { return productiondetailarray; }
            set { productiondetailarray = value; }
        }
        public List<ProductionResourceDTO> ProductionResourceArray
        {
            get { return productionresourcearray; }
            set { productionresourcearray = value; }
        }

        public List<LotDetailDTO> ProductionLotArray
        {
            get { return productionlotarray; }
            set { productionlotarray = value; }
        }

        public int WorkOrderId
        {
            get { return workorderid; }
            set { workorderid = value; }
        }
        public int AllocationId
        {
            get { return allocationid; }
            set { allocationid = value; }
        }

        public string AllocationCode
        {
            get { return allocationcode; }
            set { allocationcode = value; }
        }

        public string AllocationName
        {
            get { return allocationname; }
            set { allocationname = value; }
        }

        public double GoodQuantity
        {
            get { return goodquantity; }
            set { goodquantity = value; }
        }

        public double ReworkQuantity
        {
            get { return reworkquantity; }
            set { reworkquantity = value; }
        }

        public double RejectedQuantity
        {
            get { return rejectedquantity; }
            set { rejectedquantity = value; }
        }

        public double OtherQuantity
        {
            get { return otherquantity; }
            set { otherquantity = value; }
        }

        public double ProduceQuantity
        {
            get { return producequantity; }
            set { producequantity = value; }
        }
        public double ExcessShortageQuantity
        {
            get { return excessshortagequantity; }
            set { excessshortagequantity = value; }
        }

        public string StartTime
        {
            get { return starttime; }
            set { starttime = value; }
        }

        public string EndTime
        {
            get { return endtime; }
            set { endtime = value; }
        }

        /// <summary>
        /// Starts at DateTime.MinValue. It is not derived from StartTime, and assigning it leaves
        /// that string untouched.
        /// </summary>
        public DateTime StartDate
        {
            get { return startdate; }
            set { startdate = value; }
        }

        public DateTime EndDate
        {
            get { return enddate; }
            set { enddate = value; }
        }

        public int ResourceTypeId
        {
            get { return resourcetypeid; }
            set { resourcetypeid = value; }
        }

        public int MachineId
        {
            get { return machineid; }
            set { machineid = value; }
        }

        public int EmployeeId
        {
            get { return employeeid; }
            set { employeeid = value; }
        }

        /// <summary>
        /// Stored and returned as set; it is not recalculated when the start or end values change.
        /// </summary>
        public int Duration
        {
            get { return duration; }
            set { duration = value; }
        }

        public int IsReprocess
        {
            get { return isreprocess; }
            set { isreprocess = value; }
        }

        public string TempIndentNumber
        {
            get { return tempindentnumber; }
            set { tempindentnumber = value; }
        }

        #region Mail Template
        public string MailTempItemCode
        {
            get { return mailtempitemcode; }
            set { mailtempitemcode = value; }
        }

        public string MailTempItemName
        {
            get { return mailtempitemname; }
            set { mailtempitemname = value; }
        }

        public string MailTempSKUCode
        {
            get { return mailtempskucode; }
            set { mailtempskucode = value; }
        }

        public string MailTempSKUName
        {
            get { return mailtempskuname; }
            set { mailtempskuname = value; }
        }

        public string MailTempProductionQuantity
        {
            get { return mailtempproductionquantity; }
            set { mailtempproductionquantity = value; }
        }
        #endregion 

        
        /// <summary>
        /// Returns the empty string, not null, until a caller assigns another value.
        /// </summary>
        public string WorkOrderIds
        {
            get { return workorderids; }
            set { workorderids = value; }
        }
        /// <summary>
        /// The decimal quantity field; see ProduceQuantity for the double one, which this property
        /// does not update.
        /// </summary>
        public decimal ProductionQuantity
        {
            get { return productionquantity; }
            set { productionquantity = value; }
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
        
        public int ProductionIndentId
        {
            get { return productionindentid; }
            set { productionindentid = value; }
        }
        public int PatternId
        {
            get { return patternid; }
            set { patternid = value; }
        }

        public string PatternCode
        {
            get { return patterncode; }
            set { patterncode = value; }
        }

        public string PatternName
        {
            get { return patternname; }
            set { patternname = value; }
        }
        /// <summary>
        /// The getter returns the live pack-detail list, so edits through it change this object.
        /// </summary>
        public List<PackDetailDTO> PackDetailArray
        {
            get { return packdetaildto; }
            set { packdetaildto = value; }
        }
        public List<MMParameterDTO> ParameterArray
        {
            get { return parameterarray; }
            set { parameterarray = value; }
        }

        /// <summary>
        /// The setter can swap in any IList, including a read-only one. In that case later Add
        /// calls through the getter would fail at run time.
        /// </summary>
        public IList<ProductionPreviousProcessDTO> ProductionPreviousProcessArray
        {
            get { return productionpreviousprocessarray; }
            set { productionpreviousprocessarray = value; }
        }

        public int TempRoutingDetailId
        {
            get { return temproutingdetailid; }
            set { temproutingdetailid = value; }
        }

        public int ReasonId
        {
            get { return reasonId; }
            set { reasonId = value; }
        }
        public double RejectedReasonwiseQuantity
        {
            get { return rejectedreasonwisequantity; }
            set { rejectedreasonwisequantity = value; }
        }

        public string RejectedReasonwiseRemarks
        {
            get { return rejectedreasonwiseremarks; }
            set { rejectedreasonwiseremarks = value; }
        }

        /// <summary>
        /// Returns 1 on a new instance unless a caller has assigned another value.
        /// </summary>
        public int IsCalledFromCuttingProductionScreen
        {
            get { return iscalledfromcuttingproductionscreen; }
            set { iscalledfromcuttingproductionscreen = value; }
        }

        #endregion
        /// <summary>
        /// Unique key the client or a batch save tags the record with, so a repeated submission
        /// can be recognised.
        /// </summary>
        string guid = "";
        /// <summary>
        /// Virtual, so a subclass can change how the key is read or stored. The base version starts
        /// from an empty string and returns exactly what was set.
        /// </summary>
        public virtual string GuId
        {
            get { return guid; }
            set { guid = value; }
        }
    }
}
