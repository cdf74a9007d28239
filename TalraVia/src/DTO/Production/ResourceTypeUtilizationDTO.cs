/*
 * Holds one row of a resource utilisation report, with paging data inherited from
 * ReportPaginationDTO. Every property is a bare get/set over its own field, so values come back
 * exactly as the caller stored them. Most figures appear twice: once as a number, and once as a
 * *Word or Call* string. Report-wide totals are repeated on each row the same way. Nothing here
 * converts between the forms or computes the totals, so whoever fills a row must set each form it
 * wants shown, in any order.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;
using TalraVia.DTO.Production;

namespace TalraVia.DTO.Production
{
    /// <summary>
    /// Report row for resource utilisation per resource type, resource, sub-period or day. It
    /// carries both raw numbers and their *Word display strings, which are set independently.
    /// </summary>
    public class ResourceTypeUtilizationDTO : ReportPaginationDTO
    {
        #region Declaration
 

        /// <summary>
        /// Identifiers and names have no initialiser, so the ids start at 0 and the strings at
        /// null. This differs from ProductionSummaryRegisterDTO, where ids start at -1, so an id of
        /// 0 here cannot tell an unfilled row from a real id of zero.
        /// </summary>
        private int resourcetypeid;
        private string resourcetypecode;
        private string resourcetypename;
        private int resourceid;
        private string resourcecode;
        private string resourcename;

        /// <summary>
        /// Project, Others, OTminutes and StoppageDuration are integers, while WorkMinutes is a
        /// decimal. Both kinds are read as minute counts.
        /// </summary>
        private int project;
        /// <summary>
        /// Text form of Project. It stays null until set, and a later change to Project does not
        /// update it.
        /// </summary>
        private string projectword;
        private int others;
        private string othersword;

        /// <summary>
        /// Work minutes are held as a decimal with a separate string, so fractional minutes can be
        /// stored while the text shows whatever the caller formatted.
        /// </summary>
        private decimal workminutes;
        private string workminutesword;
        private int otminutes;
        private string otminutesword;
        /// <summary>
        /// Sub-period and day names label the bucket a row belongs to. A row grouped another way
        /// leaves them null.
        /// </summary>
        private string subperiodname;
        private string thedayname;
        /// <summary>
        /// The stoppage duration, its text form and StoppagePercent are three separate values. None
        /// is derived from another here.
        /// </summary>
        private int stoppageduration;
        private string stoppagedurationword;
        /// <summary>
        /// UtilizationWord and CallUtilization are two distinct string fields, and neither is
        /// computed from UtilizationPercent. Setting one leaves the other unchanged.
        /// </summary>
        private string utilizationword;
         
        /// <summary>
        /// Percentages are held as given; this class does not compute them or limit them to 0-100.
        /// </summary>
        private decimal utilizationpercent;
        private decimal stoppagepercent;
        /// <summary>
        /// Type is free text; this class does not limit which values it may hold.
        /// </summary>
        private string type;
        /// <summary>
        /// These are the backing fields for EmployeeUtilizePercent, MachineUtilizePercent and
        /// ResourceUtilizePercent, declared here rather than next to their properties.
        /// </summary>
        private decimal employeeutilizepercent;
        private decimal machineutilizepercent;
        private decimal resourceutilizepercent;

        #endregion
        /// <summary>
        /// The Total* properties carry report-wide sums on each row. They are not computed here and
        /// must be filled by the caller.
        /// </summary>
        public int TotalProject
        {
            get { return totalproject; }
            set { totalproject = value; }
        }
        private int totalproject;
        public int TotalOTminutes
        {
            get { return totalotminutes; }
            set { totalotminutes = value; }
        }
        private int totalotminutes;
        public int TotalOthers
        {
            get { return totalothers; }
            set { totalothers = value; }
        }
        private int totalothers;
        public decimal TotalWorkMinutes
        {
            get { return totalworkminutes; }
            set { totalworkminutes = value; }
        }
        private decimal totalworkminutes;
        public int TotalStoppageDuration 
        {
            get { return totalstoppageduration; }
            set { totalstoppageduration = value; }
        }
        private int totalstoppageduration; 
        /// <summary>
        /// TotalTaskBooked is a decimal, unlike the integer totals above. Its text form is
        /// CallTotalTaskBooked.
        /// </summary>
        public decimal TotalTaskBooked 
        {
            get { return totaltaskbooked; }
            set { totaltaskbooked = value; }
        }
        private decimal totaltaskbooked;

        
        /// <summary>
        /// The Call* total strings are display forms of the Total* numbers. Each is set on its own
        /// and starts as null.
        /// </summary>
        public string CallTotalTaskBooked
        {
            get { return calltotaltaskbooked; }
            set { calltotaltaskbooked = value; }
        }
        private string calltotaltaskbooked;

        /// <summary>
        /// Text for TotalProject. Like the other Call* totals, it does not follow later changes to
        /// the number.
        /// </summary>
        public string CallTotalProject 
        {
            get { return calltotalproject; }
            set { calltotalproject = value; }
        }
        private string calltotalproject;

        public string CallTotalOTminutes
        {
            get { return calltotalotminutes; }
            set { calltotalotminutes = value; }
        }
        private string calltotalotminutes;

        public string CallTotalOthers 
        {
            get { return calltotalothers; }
            set { calltotalothers = value; }
        }
        private string calltotalothers;

        public string CallTotalWorkMinutes 
        {
            get { return calltotalworkminutes; }
            set { calltotalworkminutes = value; }
        }
        private string calltotalworkminutes;

        public string CallTotalStoppageDuration 
        {
            get { return calltotalstoppageduration; }
            set { calltotalstoppageduration = value; }
        }
        private string calltotalstoppageduration;

        /// <summary>
        /// Row-level utilisation text, held apart from the Total* figures and from UtilizationWord.
        /// </summary>
        public string CallUtilization 
        {
            get { return callutilization; }
            set { callutilization = value; }
        }
        private string callutilization;
        /// <summary>
        /// Employee, machine and resource utilisation percentages are separate fields, so each must
        /// be set on its own.
        /// </summary>
        public decimal EmployeeUtilizePercent 
        {
            get { return employeeutilizepercent; }
            set { employeeutilizepercent = value; }
        }
        public decimal MachineUtilizePercent 
        {
            get { return machineutilizepercent; }
            set { machineutilizepercent = value; }
        }
        public decimal ResourceUtilizePercent 
        {
            get { return resourceutilizepercent; }
            set { resourceutilizepercent = value; }
        }
        /// <summary>
        /// This property exposes the stoppageduration field declared in the region above;
        /// StoppageDurationWord is its text form.
        /// </summary>
        public int StoppageDuration
        {
            get { return stoppageduration; }
            set { stoppageduration = value; }
        }

        public DateTime ProductionDate
        {
            get { return productiondate; }
            set { productiondate = value; }
        }
        /// <summary>
        /// ProductionDate starts at DateTime.Now; it is the only date in this class with an
        /// initialiser.
        /// </summary>
        private DateTime productiondate = DateTime.Now;

        /// <summary>
        /// The three resource type properties and the three resource properties read the fields
        /// declared at the top of the region.
        /// </summary>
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

        /// <summary>
        /// Project and Others are integer minute counts that start at 0. Their text forms are
        /// ProjectWord and OthersWord.
        /// </summary>
        public int Project
        {
            get { return this.project; }
            set { this.project = value; }
        }
        public int Others
        {
            get { return this.others; }
            set { this.others = value; }
        }

        public decimal WorkMinutes
        {
            get { return this.workminutes; }
            set { this.workminutes = value; }
        }

        /// <summary>
        /// Utilisation and stoppage percentages are stored as given, with no rounding or scaling.
        /// </summary>
        public decimal UtilizationPercent
        {
            get { return this.utilizationpercent; }
            set { this.utilizationpercent = value; }
        }

        public decimal StoppagePercent
        {
            get { return this.stoppagepercent; }
            set { this.stoppagepercent = value; }
        }

        /// <summary>
        /// The property is spelled OTminutes, while its text form is spelled OtMinutesWord. Any
        /// binding by name must use each spelling exactly as it stands.
        /// </summary>
        public int OTminutes
        {
            get { return this.otminutes; }
            set { this.otminutes = value; }
        }
          
        public string WorkMinutesWord
        {
            get { return workminutesword; }
            set { workminutesword = value; }
        }
         
        public string SubPeriodName
        {
            get { return this.subperiodname; }
            set { this.subperiodname = value; }
        }

        public string TheDayName
        {
            get { return this.thedayname; }
            set { this.thedayname = value; }
        }

        public string ProjectWord
        {
            get { return this.projectword; }
            set { this.projectword = value; }
        }

        public string OthersWord
        {
            get { return this.othersword; }
            set { this.othersword = value; }
        }

        /// <summary>
        /// The casing differs from OTminutes and TotalOTminutes, so a column mapped by name must
        /// match OtMinutesWord as written.
        /// </summary>
        public string OtMinutesWord
        {
            get { return this.otminutesword; }
            set { this.otminutesword = value; }
        }

        public string UtilizationWord
        {
            get { return this.utilizationword; }
            set { this.utilizationword = value; }
        }

        public string Type
        {
            get { return type; }
            set { type = value; }
        }
         
        public string StoppageDurationWord
        {
            get { return this.stoppagedurationword; }
            set { this.stoppagedurationword = value; }
        }

        /// <summary>
        /// TaskBooked is a decimal that starts at 0. Its text form is TaskBookedHrs.
        /// </summary>
        public decimal TaskBooked
        {
            get { return taskbooked; }
            set { taskbooked = value; }
        }
        private decimal taskbooked;

        /// <summary>
        /// TaskBookedHrs is text, separate from the decimal TaskBooked.
        /// </summary>
        public string TaskBookedHrs
        {
            get { return this.taskbookedhrs; }
            set { this.taskbookedhrs = value; }
        }
        private string taskbookedhrs;

        /// <summary>
        /// GoodQuantity and ProductionQuantity are independent values. No ratio between them is
        /// formed here.
        /// </summary>
        public decimal GoodQuantity
        {
            get { return this.goodquantity; }
            set { this.goodquantity = value; }
        }
        private decimal goodquantity;

        /// <summary>
        /// Production quantity has no initialiser and starts at 0. Good and production quantities
        /// are filled separately by the caller.
        /// </summary>
        public decimal ProductionQuantity
        {
            get { return this.productionquantity; }
            set { this.productionquantity = value; }
        }
        private decimal productionquantity;
    }
}
