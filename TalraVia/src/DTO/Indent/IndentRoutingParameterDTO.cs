/*
 * Holds one routing parameter line with no logic. It carries ids for the indent detail, indent,
 * input, parameter, routing version and parameter set, display text for the parameter and unit,
 * and a decimal minimum, maximum and input value beside a text actual value.
 */
namespace TalraVia.DTO.Indent
{
    public class IndentRoutingParameterDTO
    {
        private int indentdetailid;
        /// <summary>
        /// The field indenid backs the IndentId property, so a search for a field named indentid
        /// will not find it.
        /// </summary>
        private int indenid;
        private int inputid;
        private int parameterid;
        private int routingversionid;
        private int parametersetid;
        private string parametercode;
        private string parametername;
        private string parametersetname;
        private string uomcode;
        private int slno;
        /// <summary>
        /// Minimum, Maximum and InputValue are decimals, but Actual is a string, so comparing
        /// Actual with the range first needs a decimal.Parse or TryParse, whose handling of the
        /// decimal separator follows the current culture.
        /// </summary>
        private decimal minimum;
        private decimal maximum;
        private string actual;
        /// <summary>
        /// Nothing here checks InputValue against Minimum or Maximum, or checks that Minimum is not
        /// above Maximum; every setter stores what it is given.
        /// </summary>
        private decimal inputvalue;
        private string remarks;

        public int IndentDetailId { get { return indentdetailid; } set { indentdetailid = value; } }
        public int IndentId { get { return indenid; } set { indenid = value; } }
        public int InputId { get { return inputid; } set { inputid = value; } }
        public int ParameterId { get { return parameterid; } set { parameterid = value; } }
        public int RoutingVersionId { get { return routingversionid; } set { routingversionid = value; } }
        public int ParameterSetId { get { return parametersetid; } set { parametersetid = value; } }
        public int SlNo { get { return slno; } set { slno = value; } }
        public decimal Minimum { get { return minimum; } set { minimum = value; } }
        public decimal Maximum { get { return maximum; } set { maximum = value; } }
        public string Actual { get { return actual; } set { actual = value; } }
        public decimal InputValue { get { return inputvalue; } set { inputvalue = value; } }
        public string Remarks { get { return remarks; } set { remarks = value; } }

        public string ParameterCode { get { return parametercode; } set { parametercode = value; } }
        public string ParameterName { get { return parametername; } set { parametername = value; } }
        public string ParameterSetName { get { return parametersetname; } set { parametersetname = value; } }
        public string UOMCode { get { return uomcode; } set { uomcode = value; } }
    }
}
