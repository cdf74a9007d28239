/*
 * Holds one process run under a ProductionDetail: which Process, its start and end, and the
 * operations carried out. It is listed in the detail's ProductionProcessArray and lists its own
 * ProductionOperation rows in ProductionOperationArray. It forms the middle of the chain detail,
 * process, operation, resource, and every accessor only stores or returns its field.
 */
namespace TalraVia.Poco
{
    public class ProductionProcess
    {
        public ProductionProcess()
        {
        }

        private int id;
        /// <summary>
        /// Back-reference only; setting it does not add this process to the detail's list.
        /// </summary>
        private ProductionDetail productiondetail;
        private short slno;
        private Process process;
        /// <summary>
        /// Start and end are each a DateTime plus a short time, as on ProductionOperation, and
        /// nothing checks that the process span covers its operations' spans.
        /// </summary>
        private System.DateTime startdate;
        private short starttime;
        private System.DateTime enddate;
        private short endtime;
        /// <summary>
        /// Starts null, so a caller adding operations must assign a list first.
        /// </summary>
        private System.Collections.Generic.IList<ProductionOperation> productionoperationarray;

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

        public virtual ProductionDetail ProductionDetail
        {
            get
            {
                return productiondetail;
            }
            set
            {
                productiondetail = value;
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

        public virtual System.Collections.Generic.IList<ProductionOperation> ProductionOperationArray
        {
            get
            {
                return productionoperationarray;
            }
            set
            {
                productionoperationarray = value;
            }
        }

    }
}
