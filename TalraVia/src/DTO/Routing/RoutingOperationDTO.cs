/*
 * Carries one operation of a routing detail as a flat set of values: the operation's identity,
 * lead-time figures, rate and currency, the RatePerUOM unit, conversion and variable quantity, and
 * a parameter set. Each property reads or writes its private field directly, with no validation,
 * conversion or derived value, so whatever a caller stores comes back unchanged. Instances are
 * gathered in RoutingVersionDetailDTO.RoutingOperationArray, which makes this the lowest level of
 * the version, detail and operation tree.
 */
namespace TalraVia.DTO.Routing
{
    /// <summary>
    /// No constructor is declared and no field has an initializer, so a new instance has every
    /// number and byte at 0 and every string at null. The version and detail DTOs, by contrast,
    /// start several ids at -1.
    /// </summary>
    public class RoutingOperationDTO
    {
        #region Private Variables
        private int routingoperationid;
        /// <summary>
        /// Nothing here ties this id to the detail whose RoutingOperationArray holds the object;
        /// adding to that list leaves it unchanged, so the caller fills it.
        /// </summary>
        private int routingdetailid;
        /// <summary>
        /// A short holds -32768 to 32767, so an int sequence number must be cast when assigned. In
        /// an unchecked context, an int variable holding 32768 wraps to -32768.
        /// </summary>
        private short routingoperationslno;
        /// <summary>
        /// Id, code and name are three separate fields: setting OperationId does not refresh
        /// OperationCode or OperationName, so a caller changing the operation sets all three.
        /// </summary>
        private int operationid;
        private string operationcode;
        private string operationname;
        /// <summary>
        /// The seven lead-time doubles are stored independently, and none is computed from another
        /// in this class. Changing, say, the fixed or variable lead time leaves
        /// RoutingOperationManufacturingLeadTime at its old value until a caller sets it.
        /// </summary>
        private double routingoperationpreprocessingleadtime;
        private double routingoperationfixedleadtime;
        private double routingoperationleadtimelotsize;
        private double routingoperationvariableleadtime;
        private double routingoperationprocessingleadtime;
        private double routingoperationpostprocessingleadtime;
        private double routingoperationmanufacturingleadtime;
        /// <summary>
        /// The lead-time unit is a byte code, range 0 to 255. Assigning an int needs a cast, and an
        /// int variable holding 256 cast unchecked gives 0.
        /// </summary>
        private byte routingoperationleadtimeuom;
        private byte routingoperationratetype;
        /// <summary>
        /// Standard rate and rate are separate doubles; neither is copied into the other here, so
        /// each must be set on its own.
        /// </summary>
        private double routingoperationstandaredrate;
        private double routingoperationrate;
        /// <summary>
        /// Currency id, code and name are independent fields; nothing here keeps them in step, and
        /// the strings stay null until set.
        /// </summary>
        private int currencyid;
        private string currencycode;
        private string currencyname;
        /// <summary>
        /// RatePerUOM id, code and name follow the same pattern: three separate fields that the
        /// caller sets side by side.
        /// </summary>
        private int rateperuomid;
        private string rateperuomcode;
        private string rateperuomname;
        /// <summary>
        /// Conversion starts at 0. Because it is a double, dividing by an unset value gives
        /// infinity or NaN rather than an exception, so a zero check belongs at the point of use.
        /// </summary>
        private double routingoperationconversion;
        /// <summary>
        /// Variable quantity is a plain double with no lower bound; the setter accepts negative
        /// values.
        /// </summary>
        private double routingoperationvariablequantity;
        /// <summary>
        /// ParameterSetId starts at 0 here, whereas RoutingVersionDetailDTO starts its own
        /// ParameterSetId at -1, so a check for an unset parameter set differs between the two
        /// classes.
        /// </summary>
        private int parametersetid;
        private string parametersetcode;
        private string parametersetname;
        #endregion

        #region Public Variables
        public int RoutingOperationId
        {
            get
            {
                return routingoperationid;
            }

            set
            {
                routingoperationid = value;
            }
        }

        public int RoutingDetailId
        {
            get
            {
                return routingdetailid;
            }

            set
            {
                routingdetailid = value;
            }
        }

        public short RoutingOperationSlNo
        {
            get
            {
                return routingoperationslno;
            }

            set
            {
                routingoperationslno = value;
            }
        }

        public int OperationId
        {
            get
            {
                return operationid;
            }

            set
            {
                operationid = value;
            }
        }

        public string OperationCode
        {
            get
            {
                return operationcode;
            }

            set
            {
                operationcode = value;
            }
        }

        public string OperationName
        {
            get
            {
                return operationname;
            }

            set
            {
                operationname = value;
            }
        }

        public double RoutingOperationPreprocessingLeadTime
        {
            get
            {
                return routingoperationpreprocessingleadtime;
            }

            set
            {
                routingoperationpreprocessingleadtime = value;
            }
        }

        public double RoutingOperationFixedLeadTime
        {
            get
            {
                return routingoperationfixedleadtime;
            }

            set
            {
                routingoperationfixedleadtime = value;
            }
        }

        public double RoutingOperationLeadTimeLotSize
        {
            get
            {
                return routingoperationleadtimelotsize;
            }

            set
            {
                routingoperationleadtimelotsize = value;
            }
        }

        public double RoutingOperationVariableLeadTime
        {
            get
            {
                return routingoperationvariableleadtime;
            }

            set
            {
                routingoperationvariableleadtime = value;
            }
        }

        public double RoutingOperationProcessingLeadTime
        {
            get
            {
                return routingoperationprocessingleadtime;
            }

            set
            {
                routingoperationprocessingleadtime = value;
            }
        }

        public double RoutingOperationPostProcessingLeadTime
        {
            get
            {
                return routingoperationpostprocessingleadtime;
            }

            set
            {
                routingoperationpostprocessingleadtime = value;
            }
        }

        public double RoutingOperationManufacturingLeadTime
        {
            get
            {
                return routingoperationmanufacturingleadtime;
            }

            set
            {
                routingoperationmanufacturingleadtime = value;
            }
        }

        public byte RoutingOperationLeadTimeUOM
        {
            get
            {
                return routingoperationleadtimeuom;
            }

            set
            {
                routingoperationleadtimeuom = value;
            }
        }

        public byte RoutingOperationRateType
        {
            get
            {
                return routingoperationratetype;
            }

            set
            {
                routingoperationratetype = value;
            }
        }

        public double RoutingOperationStandaredRate
        {
            get
            {
                return routingoperationstandaredrate;
            }

            set
            {
                routingoperationstandaredrate = value;
            }
        }

        public double RoutingOperationRate
        {
            get
            {
                return routingoperationrate;
            }

            set
            {
                routingoperationrate = value;
            }
        }

        public int CurrencyId
        {
            get
            {
                return currencyid;
            }

            set
            {
                currencyid = value;
            }
        }

        public string CurrencyCode
        {
            get
            {
                return currencycode;
            }

            set
            {
                currencycode = value;
            }
        }

        public string CurrencyName
        {
            get
            {
                return currencyname;
            }

            set
            {
                currencyname = value;
            }
        }

        public int RatePerUOMId
        {
            get
            {
                return rateperuomid;
            }

            set
            {
                rateperuomid = value;
            }
        }

        public string RatePerUOMCode
        {
            get
            {
                return rateperuomcode;
            }

            set
            {
                rateperuomcode = value;
            }
        }

        public string RatePerUOMName
        {
            get
            {
                return rateperuomname;
            }

            set
            {
                rateperuomname = value;
            }
        }

        public double RoutingOperationConversion
        {
            get
            {
                return routingoperationconversion;
            }

            set
            {
                routingoperationconversion = value;
            }
        }

        public double RoutingOperationVariableQuantity
        {
            get
            {
                return routingoperationvariablequantity;
            }

            set
            {
                routingoperationvariablequantity = value;
            }
        }

        public int ParameterSetId
        {
            get
            {
                return parametersetid;
            }

            set
            {
                parametersetid = value;
            }
        }

        public string ParameterSetCode
        {
            get
            {
                return parametersetcode;
            }

            set
            {
                parametersetcode = value;
            }
        }

        /// <summary>
        /// Every string property, this one included, returns null on a fresh instance, so display
        /// or comparison code must handle null.
        /// </summary>
        public string ParameterSetName
        {
            get
            {
                return parametersetname;
            }

            set
            {
                parametersetname = value;
            }
        }
        #endregion
    }
}
