/*
 * Holds a production plan header: its date and number, a reference number and date, the
 * organization unit and business transaction type, the process and work center planned for, who
 * planned it, batch totals, remarks and period. Its lines are ProductionPlanDetail rows in
 * ProductionPlanDetailArray, each pointing back through ProductionPlan, and ProductionDetail rows
 * can point at those lines. It derives from GB4Transaction, and every accessor here only stores or
 * returns its field.
 */
using System;
using System.Collections.Generic;

using Evrenia.DevadminDAL.Poco;
using Evrenia.AdminDAL.Poco;
using Evrenia.FrameworkDAL.Poco.User;

namespace TalraVia.Poco
{
    /// <summary>
    /// The constructor sets nothing, so dates start at DateTime.MinValue, strings and references at
    /// null, and batch totals at zero.
    /// </summary>
    public class ProductionPlan : GB4Transaction
    {
        public ProductionPlan()
        {
        }

        private int id;
        private DateTime productionplandate;
        private OrganizationUnit ou;
        private BIZTransactionType biztransactiontype;
        /// <summary>
        /// Plan and reference numbers are free strings, and nothing here makes them unique or
        /// non-empty.
        /// </summary>
        private string productionplannumber;
        private string referencenumber;
        private DateTime referencedate;
        private Process process;
        private WorkCenter workcenter;
        private User plannedby;
        /// <summary>
        /// Header totals are stored rather than summed from the lines. Adding a line with
        /// NumberOfBatches 3 leaves TotalNumberOfBatches as it was until the caller updates it.
        /// Both totals are doubles, so fractional batch counts are accepted.
        /// </summary>
        private double totalnumberofbatches;
        private double totalbatchquantity;
        private string remarks;
        private Period period;
        /// <summary>
        /// Named in the singular but holds the whole list of lines, and it starts null.
        /// </summary>
        private System.Collections.Generic.IList<ProductionPlanDetail> productionplandetail;

        public virtual int Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        public virtual DateTime ProductionPlanDate
        {
            get
            {
                return productionplandate;
            }
            set
            {
                productionplandate = value;
            }
        }

        public virtual OrganizationUnit OU
        {
            get
            {
                return ou;
            }
            set
            {
                ou = value;
            }
        }

        public virtual BIZTransactionType BizTransactionType
        {
            get
            {
                return biztransactiontype;
            }
            set
            {
                biztransactiontype = value;
            }
        }

        public virtual string ProductionPlanNumber
        {
            get
            {
                return productionplannumber;
            }
            set
            {
                productionplannumber = value;
            }
        }

        public virtual string ReferenceNumber
        {
            get
            {
                return referencenumber;
            }
            set
            {
                referencenumber = value;
            }
        }

        public virtual DateTime ReferenceDate
        {
            get
            {
                return referencedate;
            }
            set
            {
                referencedate = value;
            }
        }

        public virtual Process Process
        {
            get
            {
                return process;
            }
            set
            {
                process = value;
            }
        }

        public virtual WorkCenter WorkCenter
        {
            get
            {
                return workcenter;
            }
            set
            {
                workcenter = value;
            }
        }

        public virtual User PlannedBy
        {
            get
            {
                return plannedby;
            }
            set
            {
                plannedby = value;
            }
        }

        public virtual double TotalNumberOfBatches
        {
            get
            {
                return totalnumberofbatches;
            }
            set
            {
                totalnumberofbatches = value;
            }
        }

        public virtual double TotalBatchQuantity
        {
            get
            {
                return totalbatchquantity;
            }
            set
            {
                totalbatchquantity = value;
            }
        }

        public virtual string Remarks
        {
            get
            {
                return remarks;
            }
            set
            {
                remarks = value;
            }
        }

        public virtual Period Period
        {
            get
            {
                return period;
            }
            set
            {
                period = value;
            }
        }

        public virtual System.Collections.Generic.IList<ProductionPlanDetail> ProductionPlanDetailArray
        {
            get
            {
                return productionplandetail;
            }
            set
            {
                productionplandetail = value;
            }
        }
    }
}
