/*
 * Holds one line of process-cost data, made of a header part and a Detail-prefixed part. The
 * header holds a serial number, stage, step, process id, code and name, location type, cost, lot
 * size, setup, manufacturing and cycle times, quantity and value. The Detail part describes a
 * resource, its unit, number, workload, duration and value, and a second process. Routing
 * operation id, time unit, item type, filter ids and work-center and SKU labels sit alongside
 * them. Each property wraps one private field with no checks or arithmetic, and
 * ProcessCostReportDTO is the element type of CostingReportDTO.ProcessCost.
 */
namespace TalraVia.DTO.Costing
{
    /// <summary>
    /// Every field here is a value type or a string. There is no clone method, so assigning the
    /// variable shares the same instance, and a separate copy needs field-by-field assignment into
    /// a new object.
    /// </summary>
    public class ProcessCostReportDTO
    {
        /// <summary>
        /// Slno and DetailSlno are separate counters. Nothing here numbers them, so a row keeps
        /// whatever sequence values the filler gave it, and both read 0 when left unset.
        /// </summary>
        int slno;
        string stage;
        string step;
        int processid;
        string processcode;
        string processname;
        string locationtype;
        decimal cost;
        /// <summary>
        /// LotSize is a decimal and may be zero. Any per-unit figure a consumer derives by dividing
        /// by it must guard against 0, since decimal division by zero throws DivideByZeroException.
        /// </summary>
        decimal lotsize;
        /// <summary>
        /// The timing fields are stored as given, with no formula tying them together. With LotSize
        /// 50, SetupTime 30 and CycleTime 2, ManufacturingTime still reads only what was assigned,
        /// not 30 + 50 × 2 = 130.
        /// </summary>
        decimal setuptime;
        decimal manufacturingtime;
        decimal cycletime;
        decimal quantity;
        /// <summary>
        /// mvalue is the storage for the public Value property. Inside that setter, value is the
        /// implicit parameter and this.mvalue is the field.
        /// </summary>
        decimal mvalue;
        int detailslno;
        /// <summary>
        /// The Detail-prefixed fields describe a second level inside the same row, with their own
        /// process id, code and name. DetailProcessId can differ from ProcessId because each is set
        /// on its own.
        /// </summary>
        string detailtype;
        /// <summary>
        /// DetailResourceTypeId, Code and Name form an id-code-name triple, as do the Detail unit
        /// fields and the Detail process fields. Each member of a triple is set separately, and
        /// changing the id leaves the code and name as they were.
        /// </summary>
        int detailresourcetypeid;
        string detailresourcetypecode;
        string detailresourcetypename;
        decimal detailresourcecost;
        int detailuomid;
        string detailuomcode;
        string detailuomname;
        /// <summary>
        /// DetailNumber, DetailWorkLoad and DetailValue are decimals, while DetailDuration is a
        /// string. A duration therefore cannot be combined with the numeric fields without parsing
        /// it first, and this class defines no format for that parse.
        /// </summary>
        decimal detailnumber;
        decimal detailworkload;
        string detailduration;
        decimal detailvalue;
        int detailprocessid;
        string detailprocesscode;
        string detailprocessname;
        int detailroutingoperationid;
        /// <summary>
        /// TimeUom is a plain string kept apart from the three DetailUom fields, and setting one
        /// leaves the others unchanged.
        /// </summary>
        string timeuom;
        string itemtypecode;
        string itemtypename;
        /// <summary>
        /// FilterItemId and FilterSkuId are plain ints that default to 0. TCostingMaterialReportDTO
        /// carries the same pair, and neither class reads them itself.
        /// </summary>
        int filteritemid;
        int filterskuid;

        /// <summary>
        /// WorkCenterCode, WorkCenterName, SKUCode and SKUName are strings that start null. A
        /// report that prints them must handle rows where the filler left them unset.
        /// </summary>
        string workcentercode;
        string workcentername;
        string skucode;
        string skuname;

        public string WorkCenterCode
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.workcentercode;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.workcentercode = value;
            }
        }
        public string WorkCenterName
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.workcentername;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.workcentername = value;
            }
        }
        /// <summary>
        /// This property is spelled SKUCode here but SkuCode on CostingReportDTO and
        /// TCostingMaterialReportDTO. C# member names are case-sensitive, so code that maps between
        /// these classes by property name must use each class's own spelling.
        /// </summary>
        public string SKUCode
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.skucode;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.skucode = value;
            }
        }
        public string SKUName
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.skuname;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.skuname = value;
            }
        }

        public int Slno
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.slno;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.slno = value;
            }
        }
        /// <summary>
        /// Stage and Step are strings, so ordering rows by them sorts by text: with ordinal
        /// comparison, "10" comes before "9".
        /// </summary>
        public string Stage
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.stage;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.stage = value;
            }
        }
        public string Step
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.step;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.step = value;
            }
        }
        public int ProcessId
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.processid;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.processid = value;
            }
        }
        public string ProcessCode
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.processcode;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.processcode = value;
            }
        }
        public string ProcessName
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.processname;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.processname = value;
            }
        }
        /// <summary>
        /// LocationType is a free string that the class does not restrict to any set of values.
        /// Comparisons on it are only as consistent in case and spelling as the strings the filler
        /// supplies.
        /// </summary>
        public string LocationType
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.locationtype;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.locationtype = value;
            }
        }
        /// <summary>
        /// Cost and Value are separate decimals, and the class does not multiply Cost by Quantity
        /// or by any time to produce Value. With Cost 12 and Quantity 5, Value reads whatever was
        /// assigned, not 60.
        /// </summary>
        public decimal Cost
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.cost;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.cost = value;
            }
        }
        public decimal LotSize
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.lotsize;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.lotsize = value;
            }
        }
        public decimal SetupTime
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.setuptime;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.setuptime = value;
            }
        }        
        public decimal ManufacturingTime
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.manufacturingtime;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.manufacturingtime = value;
            }
        }
        public decimal CycleTime
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.cycletime;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.cycletime = value;
            }
        }
        /// <summary>
        /// Quantity is a decimal and keeps fractions, so 2.5 units are stored exactly and are not
        /// rounded to whole units here.
        /// </summary>
        public decimal Quantity
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.quantity;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.quantity = value;
            }
        }
        public decimal Value
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.mvalue;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.mvalue = value;
            }
        }
        public int DetailSlno
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.detailslno;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.detailslno = value;
            }
        }
        public string DetailType
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.detailtype;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.detailtype = value;
            }
        }
        public int DetailResourceTypeId
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.detailresourcetypeid;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.detailresourcetypeid = value;
            }
        }
        public string DetailResourceTypeCode
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.detailresourcetypecode;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.detailresourcetypecode = value;
            }
        }
        public string DetailResourceTypeName
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.detailresourcetypename;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.detailresourcetypename = value;
            }
        }
        /// <summary>
        /// DetailResourceCost sits beside the header Cost, and the two are independent, so a row
        /// can carry a detail resource cost while its header Cost is still 0.
        /// </summary>
        public decimal DetailResourceCost
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.detailresourcecost;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.detailresourcecost = value;
            }
        }
        public int DetailUomId
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.detailuomid;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.detailuomid = value;
            }
        }
        public string DetailUomCode
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.detailuomcode;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.detailuomcode = value;
            }
        }
        public string DetailUomName
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.detailuomname;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.detailuomname = value;
            }
        }
        public decimal DetailNumber
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.detailnumber;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.detailnumber = value;
            }
        }
        public decimal DetailWorkLoad
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.detailworkload;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.detailworkload = value;
            }
        }
        public string DetailDuration
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.detailduration;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.detailduration = value;
            }
        }
        /// <summary>
        /// DetailValue and Value are stored apart. Summing DetailValue over a group of rows does
        /// not update the Value of any row.
        /// </summary>
        public decimal DetailValue
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.detailvalue;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.detailvalue = value;
            }
        }
        public int DetailProcessId
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.detailprocessid;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.detailprocessid = value;
            }
        }
        public string DetailProcessCode
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.detailprocesscode;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.detailprocesscode = value;
            }
        }
        public string DetailProcessName
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.detailprocessname;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.detailprocessname = value;
            }
        }
        /// <summary>
        /// DetailRoutingOperationId is an int that defaults to 0, so an unset routing operation and
        /// one whose id is 0 read the same.
        /// </summary>
        public int DetailRoutingOperationId
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.detailroutingoperationid;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.detailroutingoperationid = value;
            }
        }
        public string TimeUom
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.timeuom;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.timeuom = value;
            }
        }
        public int FilterItemId
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.filteritemid;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.filteritemid = value;
            }
        }
        public int FilterSkuId
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.filterskuid;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.filterskuid = value;
            }
        }
        public string ItemTypeCode
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.itemtypecode;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.itemtypecode = value;
            }
        }
        public string ItemTypeName
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.itemtypename;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.itemtypename = value;
            }
        }      
    }
}
