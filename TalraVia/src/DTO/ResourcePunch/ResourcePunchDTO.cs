/*
 * Data holders for resource punches against work orders. ResourcePunchDTO, derived from
 * FinalRootFrame, carries one punch and its context: employee, machine, resource, work order,
 * allocation, task, shift and stores. It also holds the punch's time, status and quantities, its
 * timing as Duration plus start and end strings, a list of ProductionStoppageDTO and a list of
 * MMParameterDTO. ResourcePunchMissingProductionDTO, ResourcePunchTempDTO and ResourceStatusDTO
 * are smaller flat shapes with overlapping fields. Every property is a pass-through accessor; the
 * only behaviour lies in the field initialisers, which fix the defaults of a new instance.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.Poco.Base;
using TalraVia.DTO.MMHead;
using TalraVia.DTO.Production;

namespace TalraVia.DTO.ResourcePunch
{
    /// <summary>
    /// C# runs this class's field initialisers before the FinalRootFrame constructor, so the -1
    /// ids, empty lists and empty GuId are already in place while the base class is being
    /// constructed.
    /// </summary>
    public class ResourcePunchDTO : FinalRootFrame
    {
        private int resourcepunchid;
        private string employeecode;
        private string employeename;
        private string machinecode;
        private string machinename;
        private string resourcecode;
        private string resourcename;
        private int workorderid;
        private string workordernumber;
        private string workorderindentnumber;
        private string allocationname;
        /// <summary>
        /// This field and productionstartdate have no initialiser, so both read DateTime.MinValue
        /// until they are set.
        /// </summary>
        private DateTime resourcepunchpunchdatetime;
        private byte resourcepunchstatus;
        /// <summary>
        /// A double, while ResourceStatusDTO.Quantity is a decimal. Copying one into the other
        /// needs an explicit cast, and casting NaN, infinity or a magnitude beyond about 7.9e28 to
        /// decimal throws OverflowException.
        /// </summary>
        private double resourcepunchquantity;
        private string resourcepunchremarks;
        private DateTime productionstartdate;
        /// <summary>
        /// The five quantities are separate fields. Setting GoodQuantity 8, ReworkQuantity 1 and
        /// RejectedQuantity 1 leaves ProduceQuantity at its last assigned value (0 on a new
        /// instance), because nothing sums or checks them.
        /// </summary>
        private double goodquantity;
        private double reworkquantity;
        private double rejectedquantity;
        private double otherquantity;
        private double producequantity;
        /// <summary>
        /// A byte rather than a bool, so any value from 0 to 255 is stored as given.
        /// </summary>
        private byte isstockposting;
        /// <summary>
        /// Duration is an int, while StartTime and EndTime are strings. Each is set on its own:
        /// nothing parses the strings or derives Duration from them, so the three can disagree.
        /// </summary>
        private int duration;
        private string starttime;
        private string endtime;
        /// <summary>
        /// Starts at 0. It is an int, wider than the byte ResourcePunchStatus, and the two are not
        /// linked.
        /// </summary>
        private int ustatus;

        public int ResourcePunchId
        {
            get { return this.resourcepunchid; }
            set { this.resourcepunchid = value; }
        }

        public int EmployeeId
        {
            get { return this.employeeid; }
            set { this.employeeid = value; }
        }

        public string EmployeeCode
        {
            get { return this.employeecode; }
            set { this.employeecode = value; }
        }

        public string EmployeeName
        {
            get { return this.employeename; }
            set { this.employeename = value; }
        }

        public int MachineId
        {
            get { return this.machineid; }
            set { this.machineid = value; }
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

        public int ResourceId
        {
            get { return this.resourceid; }
            set { this.resourceid = value; }
        }

        public string ResourceCode
        {
            get { return this.resourcecode; }
            set { this.resourcecode = value; }
        }

        public string ResourceName
        {
            get { return this.resourcename; }
            set { this.resourcename = value; }
        }

        public int WorkOrderId
        {
            get { return this.workorderid; }
            set { this.workorderid = value; }
        }

        public string WorkOrderNumber
        {
            get { return this.workordernumber; }
            set { this.workordernumber = value; }
        }

        public string WorkOrderIndentNumber
        {
            get { return this.workorderindentnumber; }
            set { this.workorderindentnumber = value; }
        }

        public int AllocationId
        {
            get { return this.allocationid; }
            set { this.allocationid = value; }
        }

        public string AllocationName
        {
            get { return this.allocationname; }
            set { this.allocationname = value; }
        }

        public int ResourcePunchTaskId
        {
            get { return this.resourcepunchtaskid; }
            set { this.resourcepunchtaskid = value; }
        }

        public DateTime ResourcePunchPunchDateTime
        {
            get { return this.resourcepunchpunchdatetime; }
            set { this.resourcepunchpunchdatetime = value; }
        }

        public byte ResourcePunchStatus
        {
            get { return this.resourcepunchstatus; }
            set { this.resourcepunchstatus = value; }
        }

        public double ResourcePunchQuantity
        {
            get { return this.resourcepunchquantity; }
            set { this.resourcepunchquantity = value; }
        }

        public string ResourcePunchRemarks
        {
            get { return this.resourcepunchremarks; }
            set { this.resourcepunchremarks = value; }
        }

        public int ShiftId
        {
            get { return this.shiftid; }
            set { this.shiftid = value; }
        }

        public int FromStoreId
        {
            get { return this.fromstoreid; }
            set { this.fromstoreid = value; }
        }

        public int ToStoreId
        {
            get { return this.tostoreid; }
            set { this.tostoreid = value; }
        }

        public DateTime ProductionStartDate
        {
            get { return this.productionstartdate; }
            set { this.productionstartdate = value; }
        }

        public double GoodQuantity
        {
            get { return this.goodquantity; }
            set { this.goodquantity = value; }
        }

        public double ReworkQuantity
        {
            get { return this.reworkquantity; }
            set { this.reworkquantity = value; }
        }

        public double RejectedQuantity
        {
            get { return this.rejectedquantity; }
            set { this.rejectedquantity = value; }
        }

        public double OtherQuantity
        {
            get { return this.otherquantity; }
            set { this.otherquantity = value; }
        }

        public double ProduceQuantity
        {
            get { return this.producequantity; }
            set { this.producequantity = value; }
        }

        public int ResourceTypeId
        {
            get { return this.resourcetypeid; }
            set { this.resourcetypeid = value; }
        }

        public int BIZTransactionTypeId
        {
            get { return this.biztransactiontypeid; }
            set { this.biztransactiontypeid = value; }
        }

        public byte IsStockPosting
        {
            get { return this.isstockposting; }
            set { this.isstockposting = value; }
        }

        public int Duration
        {
            get { return this.duration; }
            set { this.duration = value; }
        }

        public string StartTime
        {
            get { return this.starttime; }
            set { this.starttime = value; }
        }

        public string EndTime
        {
            get { return this.endtime; }
            set { this.endtime = value; }
        }

        public int UStatus
        {
            get { return this.ustatus; }
            set { this.ustatus = value; }
        }

        public List<ProductionStoppageDTO> ProductionStoppageArray
        {
            get { return this.productionstoppagearray; }
            set { this.productionstoppagearray = value; }
        }

        public double TaskCompletionPercentage
        {
            get { return this.taskcompletionpercentage; }
            set { this.taskcompletionpercentage = value; }
        }

        public byte TaskIsCompleted
        {
            get { return this.taskiscompleted; }
            set { this.taskiscompleted = value; }
        }

        /// <summary>
        /// Backed by actionnumberoddata, which is declared near the bottom with 0.
        /// </summary>
        public int ActionNumberofData
        {
            get { return this.actionnumberoddata; }
            set { this.actionnumberoddata = value; }
        }

        public List<TalraVia.DTO.MMHead.MMParameterDTO> ParameterArray
        {
            get { return this.parameterarray; }
            set { this.parameterarray = value; }
        }

        /// <summary>
        /// Ten reference ids start at -1 rather than 0: EmployeeId, MachineId, ResourceId,
        /// AllocationId, ResourcePunchTaskId, ShiftId, FromStoreId, ToStoreId, ResourceTypeId and
        /// BIZTransactionTypeId. ResourcePunchId, WorkOrderId, Duration and UStatus have no
        /// initialiser and start at 0. A new punch therefore reports WorkOrderId 0 but MachineId
        /// -1, and a test for an unset id has to compare against that field's own starting value.
        /// </summary>
        private int employeeid = -1;
        private int machineid = -1;
        private int resourceid = -1;
        private int allocationid = -1;
        private int resourcepunchtaskid = -1;
        private int shiftid = -1;
        private int fromstoreid = -1;
        private int tostoreid = -1;
        private int resourcetypeid = -1;
        private int biztransactiontypeid = -1;
        /// <summary>
        /// Both lists start empty, so ProductionStoppageArray and ParameterArray return non-null on
        /// a new punch until someone assigns null. The setters store the given reference, so
        /// afterwards the DTO and the caller share the same list.
        /// </summary>
        List<ProductionStoppageDTO> productionstoppagearray = new List<ProductionStoppageDTO>();
        /// <summary>
        /// A new instance reports TaskIsCompleted 1 together with TaskCompletionPercentage 0. The
        /// two are set independently and never adjusted to match each other.
        /// </summary>
        private byte taskiscompleted = 1;
        double taskcompletionpercentage = 0;
        private int actionnumberoddata = 0;
        List<TalraVia.DTO.MMHead.MMParameterDTO> parameterarray = new List<MMParameterDTO>();
        /// <summary>
        /// Unique key the client or a batch save tags the record with, so a repeated submission
        /// can be recognised.
        /// </summary>
        string guid = "";
        /// <summary>
        /// Virtual, so a subclass can change how the key is read or stored. The backing field
        /// starts as an empty string, not null.
        /// </summary>
        public virtual string GuId
        {
            get { return guid; }
            set { guid = value; }
        }
    }

    /// <summary>
    /// Unlike ResourcePunchDTO, every int id here starts at 0, and the task id is called TaskId
    /// rather than ResourcePunchTaskId. StartDateTime, EndDateTime, the StartTime and EndTime
    /// strings and Duration are all independent fields; none is derived from another.
    /// </summary>
    public class ResourcePunchMissingProductionDTO
    {
        private int workorderid;
        private int resourceid;
        private int employeeid;
        private int machineid;
        private DateTime startdatetime;
        private DateTime enddatetime;
        private int allocationid;
        private int taskid;
        private string starttime;
        private string endtime;
        private int duration;

        public int WorkOrderId
        {
            get { return this.workorderid; }
            set { this.workorderid = value; }
        }

        public int ResourceId
        {
            get { return this.resourceid; }
            set { this.resourceid = value; }
        }

        public int EmployeeId
        {
            get { return this.employeeid; }
            set { this.employeeid = value; }
        }

        public int MachineId
        {
            get { return this.machineid; }
            set { this.machineid = value; }
        }

        public DateTime StartDateTime
        {
            get { return this.startdatetime; }
            set { this.startdatetime = value; }
        }

        public DateTime EndDateTime
        {
            get { return this.enddatetime; }
            set { this.enddatetime = value; }
        }

        public int AllocationId
        {
            get { return this.allocationid; }
            set { this.allocationid = value; }
        }

        public int TaskId
        {
            get { return this.taskid; }
            set { this.taskid = value; }
        }

        public string StartTime
        {
            get { return this.starttime; }
            set { this.starttime = value; }
        }

        public string EndTime
        {
            get { return this.endtime; }
            set { this.endtime = value; }
        }

        public int Duration
        {
            get { return this.duration; }
            set { this.duration = value; }
        }
    }

    /// <summary>
    /// Holds an indent's id, number and date with no defaults. A new instance has IndentId 0,
    /// IndentNumber null and IndentDate DateTime.MinValue.
    /// </summary>
    public class ResourcePunchTempDTO
    {
        DateTime indentdate;
        string indentnumber;
        int indentid;

        public DateTime IndentDate
        {
            get { return this.indentdate; }
            set { this.indentdate = value; }
        }

        public string IndentNumber
        {
            get { return this.indentnumber; }
            set { this.indentnumber = value; }
        }

        public int IndentId
        {
            get { return this.indentid; }
            set { this.indentid = value; }
        }
    }

    /// <summary>
    /// Carries a punch's ids, time, status and quantity, with every id starting at 0. Status is a
    /// byte like ResourcePunchStatus. Quantity is a decimal, so a double quantity taken from a
    /// punch needs the explicit conversion noted on resourcepunchquantity.
    /// </summary>
    public class ResourceStatusDTO
    {
        private int resourcepunchid;
        private int employeeid;
        private int machineid;
        private int resourceid;
        private int workorderid;
        private int allocationid;
        private int taskid;
        private DateTime punchdatetime;
        private byte status;
        private decimal quantity;

        public int ResourcePunchId
        {
            get { return this.resourcepunchid; }
            set { this.resourcepunchid = value; }
        }

        public int EmployeeId
        {
            get { return this.employeeid; }
            set { this.employeeid = value; }
        }

        public int MachineId
        {
            get { return this.machineid; }
            set { this.machineid = value; }
        }

        public int ResourceId
        {
            get { return this.resourceid; }
            set { this.resourceid = value; }
        }

        public int WorkOrderId
        {
            get { return this.workorderid; }
            set { this.workorderid = value; }
        }

        public int AllocationId
        {
            get { return this.allocationid; }
            set { this.allocationid = value; }
        }

        public int TaskId
        {
            get { return this.taskid; }
            set { this.taskid = value; }
        }

        public DateTime PunchDateTime
        {
            get { return this.punchdatetime; }
            set { this.punchdatetime = value; }
        }

        public byte Status
        {
            get { return this.status; }
            set { this.status = value; }
        }

        public decimal Quantity
        {
            get { return this.quantity; }
            set { this.quantity = value; }
        }
    }
}
