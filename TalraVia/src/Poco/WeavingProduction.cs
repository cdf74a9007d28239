using System;
using System.Collections.Generic;

namespace TalraVia.Poco
{ 
    /// <summary>
    /// Defines the <see cref="WeavingProduction" />.
    /// </summary>
    [Serializable]
    public class WeavingProduction : Evrenia.DevadminDAL.Poco.GB4Transaction
    {
        /// <summary>
        /// Header of a weaving entry; its detail lines hang off WeavingProductionDetailArray.
        /// </summary>
        private int id;

        private DateTime date;

        private Evrenia.AdminDAL.Poco.OrganizationUnit ou;

        private Evrenia.AdminDAL.Poco.BIZTransactionType biztransactiontype;

        private String number;

        private String referencenumber;

        private DateTime referencedate;

        private WorkCenter workcenter;

        private Process process;

        private Shift shift;

        /// <summary>
        /// Shift start and end are stored separately from Shift and are not checked for order.
        /// </summary>
        private DateTime shiftstartdatetime;

        private DateTime shiftenddatetime;

        /// <summary>
        /// The totals are stored, not summed from the detail lines here; changing a detail line
        /// does not update them.
        /// </summary>
        private double totalcalculatedpicks;

        private double totalcalculatedmeters;

        private String remarks;

        /// <summary>
        /// Named like the class, so inside this class the bare name means this field. The property
        /// below reads and writes it through this. Renaming one without the other breaks the link.
        /// </summary>
        private IList<TalraVia.Poco.WeavingProductionDetail> WeavingProductionDetail;

        /// <summary>
        /// The detail list is not created here and stays null until set.
        /// </summary>
        public WeavingProduction() { }

        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        public virtual Int32 Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Gets or sets the Date.
        /// </summary>
        public virtual DateTime Date
        {
            get { return date; }
            set { date = value; }
        }

        /// <summary>
        /// Gets or sets the OU.
        /// </summary>
        public virtual Evrenia.AdminDAL.Poco.OrganizationUnit OU
        {
            get { return ou; }
            set { ou = value; }
        }

        /// <summary>
        /// Gets or sets the BizTransactionType.
        /// </summary>
        public virtual Evrenia.AdminDAL.Poco.BIZTransactionType BizTransactionType
        {
            get { return biztransactiontype; }
            set { biztransactiontype = value; }
        }

        /// <summary>
        /// Gets or sets the Number.
        /// </summary>
        public virtual String Number
        {
            get { return number; }
            set { number = value; }
        }

        /// <summary>
        /// Gets or sets the ReferenceNumber.
        /// </summary>
        public virtual String ReferenceNumber
        {
            get { return referencenumber; }
            set { referencenumber = value; }
        }

        /// <summary>
        /// Gets or sets the ReferenceDate.
        /// </summary>
        public virtual DateTime ReferenceDate
        {
            get { return referencedate; }
            set { referencedate = value; }
        }

        /// <summary>
        /// Gets or sets the WorkCenter.
        /// </summary>
        public virtual WorkCenter WorkCenter
        {
            get { return workcenter; }
            set { workcenter = value; }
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
        /// Gets or sets the Shift.
        /// </summary>
        public virtual Shift Shift
        {
            get { return shift; }
            set { shift = value; }
        }

        /// <summary>
        /// Gets or sets the ShiftStartDateTime.
        /// </summary>
        public virtual DateTime ShiftStartDateTime
        {
            get { return shiftstartdatetime; }
            set { shiftstartdatetime = value; }
        }

        /// <summary>
        /// Gets or sets the ShiftEndDateTime.
        /// </summary>
        public virtual DateTime ShiftEndDateTime
        {
            get { return shiftenddatetime; }
            set { shiftenddatetime = value; }
        }

        /// <summary>
        /// Gets or sets the TotalCalculatedPicks.
        /// </summary>
        public virtual double TotalCalculatedPicks
        {
            get { return totalcalculatedpicks; }
            set { totalcalculatedpicks = value; }
        }

        /// <summary>
        /// Gets or sets the TotalCalculatedMeters.
        /// </summary>
        public virtual double TotalCalculatedMeters
        {
            get { return totalcalculatedmeters; }
            set { totalcalculatedmeters = value; }
        }

        /// <summary>
        /// Gets or sets the Remarks.
        /// </summary>
        public virtual String Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }

        /// <summary>
        /// Gets or sets the WeavingProductionDetailArray.
        /// </summary>
        public virtual IList<TalraVia.Poco.WeavingProductionDetail> WeavingProductionDetailArray
        {
            get { return this.WeavingProductionDetail; }
            set { this.WeavingProductionDetail = value; }
        }
    }
}
