using System;

namespace TalraVia.Poco
{ 
    /// <summary>
    /// Defines the <see cref="WorkCenter"/>.
    /// </summary>
    [Serializable]
    public class WorkCenter : Evrenia.DevadminDAL.Poco.GB4Master
    {
        /// <summary>
        /// Master record, extending GB4Master rather than GB4Transaction, and used by production
        /// entries and allocations.
        /// </summary>
        private int id;

        private String code;

        private String name;

        private Evrenia.AdminDAL.Poco.OrganizationUnit organizationunit;

        private Evrenia.AdminDAL.Poco.Department department;

        private Process process;

        /// <summary>
        /// Int16 count, capped at 32767.
        /// </summary>
        private Int16 numberofunits;

        /// <summary>
        /// A plain double whose unit is given by UOM; the number means nothing without it.
        /// </summary>
        private double availablecapacity;

        private Evrenia.FrameworkDAL.Poco.UOM.UOM uom;

        /// <summary>
        /// Int16 minutes; a full day of 1440 fits.
        /// </summary>
        private Int16 workingminutes;

        /// <summary>
        /// Stored as given, not bounded to 0..100.
        /// </summary>
        private double utilizationpercentage;

        private double efficiencypercentage;

        /// <summary>
        /// Int16, not a DateTime or TimeSpan; its encoding is not set out in this class.
        /// </summary>
        private Int16 starttime;

        /// <summary>
        /// An Employee from the payroll data layer, unlike the User type used for weavers.
        /// </summary>
        private Evrenia.PayrollDAL.Poco.Employee incharge;

        private Evrenia.AccountsDAL.Poco.CostCenter costcenter;

        private Evrenia.AdminDAL.Poco.Calendar calendar;

        public WorkCenter() { }

        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        public virtual Int32 Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Gets or sets the Code.
        /// </summary>
        public virtual String Code
        {
            get { return code; }
            set { code = value; }
        }

        /// <summary>
        /// Gets or sets the Name.
        /// </summary>
        public virtual String Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Gets or sets the OrganizationUnit.
        /// </summary>
        public virtual Evrenia.AdminDAL.Poco.OrganizationUnit OrganizationUnit
        {
            get { return organizationunit; }
            set { organizationunit = value; }
        }

        /// <summary>
        /// Gets or sets the Department.
        /// </summary>
        public virtual Evrenia.AdminDAL.Poco.Department Department
        {
            get { return department; }
            set { department = value; }
        }

        /// <summary>
        /// Gets or sets the Process.
        /// </summary>
        public virtual Process Process
        {
            get { return process; }
            set { process = value; }
        }

        /// <summary>
        /// Gets or sets the NumberOfUnits.
        /// </summary>
        public virtual Int16 NumberOfUnits
        {
            get { return numberofunits; }
            set { numberofunits = value; }
        }

        /// <summary>
        /// Gets or sets the AvailableCapacity.
        /// </summary>
        public virtual double AvailableCapacity
        {
            get { return availablecapacity; }
            set { availablecapacity = value; }
        }

        /// <summary>
        /// Gets or sets the UOM.
        /// </summary>
        public virtual Evrenia.FrameworkDAL.Poco.UOM.UOM UOM
        {
            get { return uom; }
            set { uom = value; }
        }

        /// <summary>
        /// Gets or sets the WorkingMinutes.
        /// </summary>
        public virtual Int16 WorkingMinutes
        {
            get { return workingminutes; }
            set { workingminutes = value; }
        }

        /// <summary>
        /// Gets or sets the UtilizationPercentage.
        /// </summary>
        public virtual double UtilizationPercentage
        {
            get { return utilizationpercentage; }
            set { utilizationpercentage = value; }
        }

        /// <summary>
        /// Gets or sets the EfficiencyPercentage.
        /// </summary>
        public virtual double EfficiencyPercentage
        {
            get { return efficiencypercentage; }
            set { efficiencypercentage = value; }
        }

        /// <summary>
        /// Gets or sets the StartTime.
        /// </summary>
        public virtual Int16 StartTime
        {
            get { return starttime; }
            set { starttime = value; }
        }

        /// <summary>
        /// Gets or sets the Incharge.
        /// </summary>
        public virtual Evrenia.PayrollDAL.Poco.Employee Incharge
        {
            get { return incharge; }
            set { incharge = value; }
        }

        /// <summary>
        /// Gets or sets the CostCenter.
        /// </summary>
        public virtual Evrenia.AccountsDAL.Poco.CostCenter CostCenter
        {
            get { return costcenter; }
            set { costcenter = value; }
        }

        /// <summary>
        /// Gets or sets the Calendar.
        /// </summary>
        public virtual Evrenia.AdminDAL.Poco.Calendar Calendar
        {
            get { return calendar; }
            set { calendar = value; }
        }
    }
}
