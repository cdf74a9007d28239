/*
 * Holds one operation inside a routing version detail step: its serial number, the process
 * operation, its own lead times, rate settings with currency and rate unit, a conversion and
 * variable quantity, and a parameter set. These fields mirror those on RoutingVersionDetail but
 * hold separate values. This code neither takes an operation's lead times and rates from its step
 * nor pushes them to it. Each property is a virtual pass-through with no checks.
 */
using Evrenia.AdminDAL.Poco;
using Evrenia.AccountsDAL.Poco;
using Evrenia.FrameworkDAL.Poco.UOM;
using Evrenia.FrameworkDAL.Poco.Parameter;

namespace TalraVia.Poco
{
    public  class RoutingOperation
    {
        #region Variables
        private int id;
        /// <summary>
        /// Back-reference to the owning step, exposed as RoutingDetail. Setting it does not add
        /// this operation to that step's RoutingOperationArray, and adding the operation there does
        /// not set this.
        /// </summary>
        private RoutingVersionDetail routingdetail;
        /// <summary>
        /// A short, so -32768 to 32767. Nothing here keeps it unique within a step or matches it to
        /// list position.
        /// </summary>
        private short slno;
        private ProcessOperation operation;
        /// <summary>
        /// The lead-time values are stored as given. manufacturingleadtime is not computed from the
        /// pre-processing, processing and post-processing values, so after changing one of those
        /// the caller must set it too. The leadtimeuom byte is kept beside them and is not applied
        /// to them here.
        /// </summary>
        private double preprocessingleadtime;
        private double fixedleadtime;
        private double leadtimelotsize;
        private double variableleadtime;
        private double processingleadtime;
        private double postprocessingleadtime;
        private double manufacturingleadtime;
        private byte leadtimeuom;
        /// <summary>
        /// RateType is a raw byte. standaredrate and rate are both kept, and neither is picked or
        /// recomputed from the other here.
        /// </summary>
        private byte ratetype;
        private double standaredrate;
        private double rate;
        private Currency currency;
        private UOM rateperuom;
        /// <summary>
        /// Conversion and VariableQuantity are doubles with no bounds, so zero, negative and NaN
        /// values are accepted; nothing here multiplies or divides by them.
        /// </summary>
        private double conversion;
        private double variablequantity;
        private ParameterSet parameterset;
        #endregion
        #region Properties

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

        public virtual RoutingVersionDetail RoutingDetail
        {
            get
            {
                return routingdetail;
            }
            set
            {
                routingdetail = value;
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


        /// <summary>
        /// Spelled PreprocessingLeadTime here while RoutingVersionDetail uses
        /// PreProcessingLeadTime, so code copying between the two by property name must allow for
        /// the different casing.
        /// </summary>
        public virtual double PreprocessingLeadTime
        {
            get
            {
                return preprocessingleadtime;
            }
            set
            {
                preprocessingleadtime = value;
            }
        }
        public virtual double FixedLeadTime
        {
            get
            {
                return fixedleadtime;
            }
            set
            {
                fixedleadtime = value;
            }
        }
        public virtual double LeadTimeLotSize
        {
            get
            {
                return leadtimelotsize;
            }
            set
            {
                leadtimelotsize = value;
            }
        }
        public virtual double VariableLeadTime
        {
            get
            {
                return variableleadtime;
            }
            set
            {
                variableleadtime = value;
            }
        }
        public virtual double ProcessingLeadTime
        {
            get
            {
                return processingleadtime;
            }
            set
            {
                processingleadtime = value;
            }
        }
        public virtual double PostProcessingLeadTime
        {
            get
            {
                return postprocessingleadtime;
            }
            set
            {
                postprocessingleadtime = value;
            }
        }
        public virtual double ManufacturingLeadTime
        {
            get
            {
                return manufacturingleadtime;
            }
            set
            {
                manufacturingleadtime = value;
            }
        }
        public virtual byte LeadTimeUOM
        {
            get
            {
                return leadtimeuom;
            }
            set
            {
                leadtimeuom = value;
            }
        }
        public virtual byte RateType
        {
            get
            {
                return ratetype;
            }
            set
            {
                ratetype = value;
            }
        }
        public virtual double StandaredRate
        {
            get
            {
                return standaredrate;
            }
            set
            {
                standaredrate = value;
            }
        }
        public virtual double Rate
        {
            get
            {
                return rate;
            }
            set
            {
                rate = value;
            }
        }

        public virtual Currency Currency
        {
            get
            {
                return currency;
            }
            set
            {
                currency = value;
            }
        }

        public virtual UOM RatePerUOM
        {
            get
            {
                return rateperuom;
            }
            set
            {
                rateperuom = value;
            }
        }
        public virtual double Conversion
        {
            get
            {
                return conversion;
            }
            set
            {
                conversion = value;
            }
        }
        public virtual double VariableQuantity
        {
            get
            {
                return variablequantity;
            }
            set
            {
                variablequantity = value;
            }
        }
        public virtual ParameterSet ParameterSet
        {
            get
            {
                return parameterset;
            }
            set
            {
                parameterset = value;
            }
        }
        #endregion
    }
}
