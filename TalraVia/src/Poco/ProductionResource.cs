/*
 * Holds one resource used in production: the Resource and ResourceType, the Machine or Employee
 * behind it, duration, start and end, a quantity in a unit, machine speed and the stoppages
 * recorded against it. It carries references to all four levels above it, Production,
 * ProductionDetail, ProductionProcess and ProductionOperation, and ProductionOperation lists it in
 * ProductionResourceArray. Every accessor only stores or returns its field, so the caller keeps
 * those references and the list consistent.
 */
using System;
using Evrenia.CostingDAL.Poco;
using Evrenia.PayrollDAL.Poco;

namespace TalraVia.Poco
{
    /// <summary>
    /// A new resource row starts with zero numbers, null references and lists, and
    /// DateTime.MinValue dates.
    /// </summary>
    public class ProductionResource
    {
        public ProductionResource()
        {
        }

        private int id;
        /// <summary>
        /// The four parent references are stored separately, so nothing stops them naming a detail,
        /// process or operation under different productions, and any of them may be null.
        /// </summary>
        private Production production;
        private ProductionDetail productiondetail;
        private ProductionProcess productionprocess;
        private ProductionOperation productionoperation;
        private short slno;
        private Resource resource;
        /// <summary>
        /// Machine and Employee are separate optional references. Nothing ties which one is set to
        /// ResourceType, and both may be set or both null.
        /// </summary>
        private ResourceType resourcetype;
        private Machine machine;
        private Employee employee;
        /// <summary>
        /// An int, wider than the short Duration on ProductionPlanDetail and the short
        /// StoppageDuration on ProductionStoppage, and not derived from the start and end fields.
        /// </summary>
        private int duration;
        /// <summary>
        /// Dates and times are split as on the other production rows, a DateTime and a short each,
        /// and only the caller combines them.
        /// </summary>
        private DateTime startdate;
        private short starttime;
        private DateTime enddate;
        private short endtime;
        /// <summary>
        /// Quantity is read in the UOM referenced here, which may differ from the UOM on the
        /// ProductionDetail.
        /// </summary>
        private double quantity;
        private Evrenia.FrameworkDAL.Poco.UOM.UOM uom;
        /// <summary>
        /// Starts null. A stoppage added here keeps its own ProductionResource reference unset
        /// until the caller assigns it.
        /// </summary>
        private System.Collections.Generic.IList<ProductionStoppage> productionstoppagearray;
        /// <summary>
        /// The only decimal among these numbers, so it holds base-ten fractions exactly.
        /// Multiplying it with the double quantities needs an explicit conversion, since C# does
        /// not mix decimal and double implicitly.
        /// </summary>
        private decimal machinespeed;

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

        public virtual Production Production
        {
            get
            {
                return production;
            }
            set
            {
                production = value;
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

        public virtual ProductionOperation ProductionOperation
        {
            get
            {
                return productionoperation;
            }
            set
            {
                productionoperation = value;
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

        public virtual Resource Resource
        {
            get
            {
                return resource;
            }
            set
            {
                resource = value;
            }
        }

        public virtual ResourceType ResourceType
        {
            get
            {
                return resourcetype;
            }
            set
            {
                resourcetype = value;
            }
        }

        public virtual Machine Machine
        {
            get
            {
                return machine;
            }
            set
            {
                machine = value;
            }
        }

        public virtual Employee Employee
        {
            get
            {
                return employee;
            }
            set
            {
                employee = value;
            }
        }

        public virtual int Duration
        {
            get
            {
                return duration;
            }
            set
            {
                duration = value;
            }
        }

        public virtual DateTime StartDate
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

        public virtual DateTime EndDate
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

        public virtual double Quantity
        {
            get
            {
                return quantity;
            }
            set
            {
                quantity = value;
            }
        }

        public virtual Evrenia.FrameworkDAL.Poco.UOM.UOM UOM
        {
            get
            {
                return uom;
            }
            set
            {
                uom = value;
            }
        }

        public virtual System.Collections.Generic.IList<ProductionStoppage> ProductionStoppageArray
        {
            get
            {
                return productionstoppagearray;
            }
            set
            {
                productionstoppagearray = value;
            }
        }

        public virtual decimal MachineSpeed
        {
            get
            {
                return machinespeed;
            }
            set
            {
                machinespeed = value;
            }
        }

    }
}
