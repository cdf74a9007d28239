/*
 * Holds one stoppage during production: the Reason, its start and end, its duration and remarks.
 * It can be attached at any of five levels, Production, ProductionDetail, ProductionProcess,
 * ProductionOperation and ProductionResource, through separate references. ProductionDetail and
 * ProductionResource each keep a ProductionStoppageArray that may list it. Every accessor only
 * stores or returns its field, so the caller decides which references are set and which lists hold
 * the stoppage.
 */
using System;
using Evrenia.AdminDAL.Poco;

namespace TalraVia.Poco
{
    /// <summary>
    /// A new stoppage has null references and remarks, zero times and duration, and
    /// DateTime.MinValue dates.
    /// </summary>
    public class ProductionStoppage
    {
        public ProductionStoppage()
        {
        }

        private int id;
        /// <summary>
        /// Any mix of the five parent references may be set, and nothing here requires the lower
        /// ones to belong to the higher ones.
        /// </summary>
        private Production production;
        private ProductionDetail productiondetail;
        private ProductionProcess productionprocess;
        private ProductionOperation productionoperation;
        private ProductionResource productionresource;
        private short slno;
        /// <summary>
        /// Held as a Reason object rather than text; free notes go in Remarks.
        /// </summary>
        private Reason stoppagereason;
        /// <summary>
        /// Start and end are each split into a DateTime and a short time, as on the other
        /// production rows.
        /// </summary>
        private DateTime startdate;
        private short starttime;
        private DateTime enddate;
        private short endtime;
        /// <summary>
        /// Stored rather than worked out from the start and end fields, and as a short it stops at
        /// 32767. Changing EndTime leaves it unchanged.
        /// </summary>
        private short stoppageduration;
        private string remarks;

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

        public virtual ProductionResource ProductionResource
        {
            get
            {
                return productionresource;
            }
            set
            {
                productionresource = value;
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

        public virtual Reason StoppageReason
        {
            get
            {
                return stoppagereason;
            }
            set
            {
                stoppagereason = value;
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

        public virtual short StoppageDuration
        {
            get
            {
                return stoppageduration;
            }
            set
            {
                stoppageduration = value;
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
    }
}
