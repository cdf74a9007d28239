/*
 * Holds one planned resource line of an indent detail. It records the bill-of-resource operation
 * and process, the resource type with its machine-type and employee-type variants, and the
 * assigned employee, machine or generic resource. It also records the calendar slot, the planned
 * window and the planned quantities. Each public property reads and writes its own private field,
 * with no checks, conversions or cross-field logic. Whoever fills the object must keep pairs
 * consistent, such as a numeric time and its string form. The field initializers supply the only
 * non-default starting values a new instance has.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;
using Evrenia.FrameworkDAL;

namespace TalraVia.DTO.Indent
{
        /// <summary>
        /// There is no constructor and no base class, so a new instance starts with exactly the
        /// initial values given in the field declarations below.
        /// </summary>
        public class IndentResourceDTO
        { 
            /// <summary>
            /// IndentResourceId and IndentDetailAllocationId start at 0, the int default, unlike
            /// the ids below that are initialised to -1.
            /// </summary>
            private int indentresourceid ;
        /// <summary>
        /// Indent detail, bill of resource, resource type, employee, machine, resource and calendar
        /// detail ids start at -1. A test for an unassigned value therefore compares against -1 for
        /// these and against 0 for the other int ids.
        /// </summary>
        private int indentdetailid = -1;
        private int indentdetailallocationid ;
        private int indentresourceslno ;
        private int billofresourceid = -1;
        private int billofresourceroutingoperationoperationid ;
        /// <summary>
        /// Code and name strings start as null rather than empty, so reading one before assignment
        /// yields null; only the remarks field starts as an empty string.
        /// </summary>
        private string billofresourceroutingoperationoperationcode ;
        private string billofresourceroutingoperationoperationname ;
        private int billofresourceroutingdetailprocessid ;
        private string billofresourceroutingdetailprocesscode ;
        private string billofresourceroutingdetailprocessname ;
        private int resourcetypeid = -1;
        private string resourcetypecode ;
        private string resourcetypename ;
        private int resourcetypemachinetypeid ;
        private string resourcetypemachinetypecode ;
        private string resourcetypemachinetypename ;
        private int resourcetypeemployeetypeid ;
        private string resourcetypeemployeetypecode ;
        private string resourcetypeemployeetypename ;
        /// <summary>
        /// A byte holds 0 to 255; this class stores the nature value as given and attaches no
        /// meaning to particular values.
        /// </summary>
        private byte resourcetyperesourcenature ;
        private int employeeid = -1;
        private string employeecode ;
        private string employeename ;
        private int machineid = -1;
        private string machinecode ;
        private string machinename ;
        /// <summary>
        /// The int duration and its Cal string counterpart are separate fields, so setting one
        /// never updates the other.
        /// </summary>
        private int indentresourceplanduration ;
        private string indentresourcecalplanduration ;
        /// <summary>
        /// Each DateTime starts at DateTime.MinValue until assigned. Dates and times are stored
        /// apart, with times as short (-32768 to 32767), and nothing combines them or checks that
        /// the end falls after the start.
        /// </summary>
        private DateTime indentresourceplanstartdate ;
        private short indentresourceplanstarttime ;
        private string indentresourcecalplanstarttime ;
        private DateTime indentresourceplanenddate ;
        private short indentresourceplanendtime ;
        private string indentresourcecalplanendtime ;
        private int resourceid = -1;
        private string resourcecode ;
        private string resourcename ;
        /// <summary>
        /// The calendar detail id starts at -1, while its byte type starts at 0.
        /// </summary>
        private int calendardetailid = -1;
        private byte calendardetailtype ;
        private int istask =1;
        /// <summary>
        /// Quantities are binary double values, so a decimal fraction such as 0.1 is not held
        /// exactly, unlike the decimal quantities in InputItemDTO and
        /// IndentStatusRegisterReportDTO.
        /// </summary>
        private double indentresourceplannedquantity ;
        private double indentresourceperquantity ;
        /// <summary>
        /// The time unit starts at 1 instead of 0. Remarks start as "", so a fresh object returns
        /// an empty string rather than null.
        /// </summary>
        private byte indentresourcetimeuom = 1;
        private string indentresourceremarks = "";

        /// <summary>
        /// Every property is an expression-bodied pass-through. Any value, including negatives,
        /// null strings or DateTime.MinValue, is stored unchanged.
        /// </summary>
        public int IndentResourceId { get => indentresourceid; set => indentresourceid = value; }
        public int IndentDetailId { get => indentdetailid; set => indentdetailid = value; }
        public int IndentDetailAllocationId { get => indentdetailallocationid; set => indentdetailallocationid = value; }
        public int IndentResourceSlNo { get => indentresourceslno; set => indentresourceslno = value; }
        public int BillofResourceId { get => billofresourceid; set => billofresourceid = value; }
        public int BillofResourceRoutingOperationOperationId { get => billofresourceroutingoperationoperationid; set => billofresourceroutingoperationoperationid = value; }
        public string BillofResourceRoutingOperationOperationCode { get => billofresourceroutingoperationoperationcode; set => billofresourceroutingoperationoperationcode = value; }
        public string BillofResourceRoutingOperationOperationName { get => billofresourceroutingoperationoperationname; set => billofresourceroutingoperationoperationname = value; }
        public int BillofResourceRoutingDetailProcessId { get => billofresourceroutingdetailprocessid; set => billofresourceroutingdetailprocessid = value; }
        public string BillofResourceRoutingDetailProcessCode { get => billofresourceroutingdetailprocesscode; set => billofresourceroutingdetailprocesscode = value; }
        public string BillofResourceRoutingDetailProcessName { get => billofresourceroutingdetailprocessname; set => billofresourceroutingdetailprocessname = value; }
        public int ResourceTypeId { get => resourcetypeid; set => resourcetypeid = value; }
        public string ResourceTypeCode { get => resourcetypecode; set => resourcetypecode = value; }
        public string ResourceTypeName { get => resourcetypename; set => resourcetypename = value; }
        public int ResourceTypeMachineTypeId { get => resourcetypemachinetypeid; set => resourcetypemachinetypeid = value; }
        public string ResourceTypeMachineTypeCode { get => resourcetypemachinetypecode; set => resourcetypemachinetypecode = value; }
        public string ResourceTypeMachineTypeName { get => resourcetypemachinetypename; set => resourcetypemachinetypename = value; }
        public int ResourceTypeEmployeeTypeId { get => resourcetypeemployeetypeid; set => resourcetypeemployeetypeid = value; }
        public string ResourceTypeEmployeeTypeCode { get => resourcetypeemployeetypecode; set => resourcetypeemployeetypecode = value; }
        public string ResourceTypeEmployeeTypeName { get => resourcetypeemployeetypename; set => resourcetypeemployeetypename = value; }
        public byte ResourceTypeResourceNature { get => resourcetyperesourcenature; set => resourcetyperesourcenature = value; }
        public int EmployeeId { get => employeeid; set => employeeid = value; }
        public string EmployeeCode { get => employeecode; set => employeecode = value; }
        public string EmployeeName { get => employeename; set => employeename = value; }
        public int MachineId { get => machineid; set => machineid = value; }
        public string MachineCode { get => machinecode; set => machinecode = value; }
        public string MachineName { get => machinename; set => machinename = value; }
        public int IndentResourcePlanDuration { get => indentresourceplanduration; set => indentresourceplanduration = value; }
        public string IndentResourceCalPlanDuration { get => indentresourcecalplanduration; set => indentresourcecalplanduration = value; }
        public DateTime IndentResourcePlanStartDate { get => indentresourceplanstartdate; set => indentresourceplanstartdate = value; }
        /// <summary>
        /// Int16 is the same type as the short backing field, so no conversion happens on get or
        /// set.
        /// </summary>
        public Int16 IndentResourcePlanStartTime { get => indentresourceplanstarttime; set => indentresourceplanstarttime = value; }
        public string IndentResourceCalPlanStartTime { get => indentresourcecalplanstarttime; set => indentresourcecalplanstarttime = value; }
        public DateTime IndentResourcePlanEndDate { get => indentresourceplanenddate; set => indentresourceplanenddate = value; }
        public Int16 IndentResourcePlanEndTime { get => indentresourceplanendtime; set => indentresourceplanendtime = value; }
        public string IndentResourceCalPlanEndTime { get => indentresourcecalplanendtime; set => indentresourcecalplanendtime = value; }
        public int ResourceId { get => resourceid; set => resourceid = value; }
        public string ResourceCode { get => resourcecode; set => resourcecode = value; }
        public string ResourceName { get => resourcename; set => resourcename = value; }
        public int CalendarDetailId { get => calendardetailid; set => calendardetailid = value; }
            public byte CalendarDetailType { get => calendardetailtype; set => calendardetailtype = value; }
            public double IndentResourcePlannedQuantity { get => indentresourceplannedquantity; set => indentresourceplannedquantity = value; }
        public double IndentResourcePERQuantity { get => indentresourceperquantity; set => indentresourceperquantity = value; }
        /// <summary>
        /// Assigning 0 here overwrites the starting value of 1 with no check.
        /// </summary>
        public byte IndentResourceTimeUOM { get => indentresourcetimeuom; set => indentresourcetimeuom = value; }
        /// <summary>
        /// Setting null replaces the empty-string default, so later readers may then see null.
        /// </summary>
        public string IndentResourceRemarks { get => indentresourceremarks; set => indentresourceremarks = value; }
    }
    
}
