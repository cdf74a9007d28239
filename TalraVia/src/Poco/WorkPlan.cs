using System;
using System.Collections.Generic;

namespace TalraVia.Poco
{ 
    /// <summary>
    /// Defines the <see cref="WorkPlan" />.
    /// </summary>
    [Serializable]
    public class WorkPlan : Evrenia.DevadminDAL.Poco.GB4Transaction
    {
        /// <summary>
        /// Header of a work plan; lines hang off WorkPlanDetailArray and each line holds its
        /// allocations.
        /// </summary>
        private int id;

        private Evrenia.AdminDAL.Poco.BIZTransactionType biztransactiontype;

        private Evrenia.AdminDAL.Poco.OrganizationUnit ou;

        /// <summary>
        /// Period, plan date and reference date are stored without any check against one another.
        /// </summary>
        private Evrenia.AdminDAL.Poco.Period period;

        private String workplannumber;

        private DateTime workplandate;

        private String referencenumber;

        private DateTime referencedate;

        /// <summary>
        /// Starts null and is not created here.
        /// </summary>
        private IList<TalraVia.Poco.WorkPlanDetail> workplandetail;

        public WorkPlan() { }

        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        public virtual Int32 Id
        {
            get { return id; }
            set { id = value; }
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
        /// Gets or sets the OU.
        /// </summary>
        public virtual Evrenia.AdminDAL.Poco.OrganizationUnit OU
        {
            get { return ou; }
            set { ou = value; }
        }

        /// <summary>
        /// Gets or sets the Period.
        /// </summary>
        public virtual Evrenia.AdminDAL.Poco.Period Period
        {
            get { return period; }
            set { period = value; }
        }

        /// <summary>
        /// Gets or sets the WorkPlanNumber.
        /// </summary>
        public virtual String WorkPlanNumber
        {
            get { return workplannumber; }
            set { workplannumber = value; }
        }

        /// <summary>
        /// Gets or sets the WorkPlanDate.
        /// </summary>
        public virtual DateTime WorkPlanDate
        {
            get { return workplandate; }
            set { workplandate = value; }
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
        /// Gets or sets the WorkPlanDetailArray.
        /// </summary>
        public virtual IList<TalraVia.Poco.WorkPlanDetail> WorkPlanDetailArray
        {
            get { return workplandetail; }
            set { workplandetail = value; }
        }
    }
}
