/*
 * Holds one operation performed within a ProductionProcess: which ProcessOperation, its start and
 * end, and the ProductionResource rows used. It sits between ProductionProcess, whose
 * ProductionOperationArray lists it, and ProductionResource, which it lists in
 * ProductionResourceArray. The back-reference and the list are plain fields that the caller keeps
 * in step.
 */
namespace TalraVia.Poco
{
    public class ProductionOperation
    {
        public ProductionOperation()
        {
        }

        private int id;
        private ProductionProcess productionprocess;
        private short slno;
        private ProcessOperation operation;
        /// <summary>
        /// Each moment is split into a DateTime and a short time. An unset date is
        /// DateTime.MinValue, an unset time is 0, and nothing checks that the end falls after the
        /// start.
        /// </summary>
        private System.DateTime startdate;
        private short starttime;
        private System.DateTime enddate;
        private short endtime;
        /// <summary>
        /// Starts null. Resources listed here carry their own ProductionOperation reference, which
        /// adding them does not set.
        /// </summary>
        private System.Collections.Generic.IList<ProductionResource> productionresourcearray;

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

        public virtual ProductionProcess ProductionProcess
        {
            get
            {
                return productionprocess;
            }
            set
            {
                productionprocess = value;
            }
        }

        public virtual short SlNo
        {
            get
            {
                return slno;
            }
            set
            {
                slno = value;
            }
        }

        public virtual ProcessOperation Operation
        {
            get
            {
                return operation;
            }
            set
            {
                operation = value;
            }
        }

        public virtual System.DateTime StartDate
        {
            get
            {
                return startdate;
            }
            set
            {
                startdate = value;
            }
        }

        public virtual short StartTime
        {
            get
            {
                return starttime;
            }
            set
            {
                starttime = value;
            }
        }

        public virtual System.DateTime EndDate
        {
            get
            {
                return enddate;
            }
            set
            {
                enddate = value;
            }
        }

        public virtual short EndTime
        {
            get
            {
                return endtime;
            }
            set
            {
                endtime = value;
            }
        }

        public virtual System.Collections.Generic.IList<ProductionResource> ProductionResourceArray
        {
            get
            {
                return productionresourcearray;
            }
            set
            {
                productionresourcearray = value;
            }
        }

    }
}
