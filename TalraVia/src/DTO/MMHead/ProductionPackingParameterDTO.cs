/*
 * Holds one quality-parameter reading for a production packing line. It carries document and
 * detail ids, the parameter set and parameter, the UOM, standard, actual, minimum and maximum
 * values with plus and minus tolerance percentages, item and lot, an input, and an inspection
 * number and date. Every property only stores and returns its field. No rule here compares Actual
 * with Minimum, Maximum, Standard or the tolerances, so out-of-range readings are accepted as set.
 */
using System;

namespace TalraVia.DTO.MMHead
{
    public class ProductionPackingParameterDTO
    {
        private int documentid;

        public int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }

        private int documentdetailid;
        public int DocumentDetailId
        {
            get { return documentdetailid; }
            set { documentdetailid = value; }
        }

        /// <summary>
        /// The parameter set id, code, name and section are stored independently of the parameter
        /// fields below, with no check that they match.
        /// </summary>
        private int qualityparametersetid;
        public int QualityParameterSetId
        {
            get { return qualityparametersetid; }
            set { qualityparametersetid = value; }
        }

        private string parametersetcode;
        public string ParameterSetCode
        {
            get { return parametersetcode; }
            set { parametersetcode = value; }
        }

        private string parametersetname;
        public string ParameterSetName
        {
            get { return parametersetname; }
            set { parametersetname = value; }
        }

        private string parametersetsection;
        public string ParameterSetSection
        {
            get { return parametersetsection; }
            set { parametersetsection = value; }
        }

        private int parameterid;
        public int ParameterId
        {
            get { return parameterid; }
            set { parameterid = value; }
        }

        private string parametercode;
        public string ParameterCode
        {
            get { return parametercode; }
            set { parametercode = value; }
        }

        private string parametername;
        public string ParameterName
        {
            get { return parametername; }
            set { parametername = value; }
        }

        private int uomid;
        public int UOMId
        {
            get { return uomid; }
            set { uomid = value; }
        }

        private string uomcode;
        public string UOMCode
        {
            get { return uomcode; }
            set { uomcode = value; }
        }

        private string uomname;
        public string UOMName
        {
            get { return uomname; }
            set { uomname = value; }
        }

        /// <summary>
        /// Standard is numeric while StandardText is a separate string; setting one does not update
        /// the other.
        /// </summary>
        private decimal standard;
        public decimal Standard
        {
            get { return standard; }
            set { standard = value; }
        }

        private string standardtext;
        public string StandardText
        {
            get { return standardtext; }
            set { standardtext = value; }
        }

        private decimal actual;
        public decimal Actual
        {
            get { return actual; }
            set { actual = value; }
        }

        /// <summary>
        /// Minimum and Maximum are not checked against each other, so a Minimum greater than
        /// Maximum is stored without error.
        /// </summary>
        private decimal minimum;
        public decimal Minimum
        {
            get { return minimum; }
            set { minimum = value; }
        }

        private decimal maximum;
        public decimal Maximum
        {
            get { return maximum; }
            set { maximum = value; }
        }

        /// <summary>
        /// Tolerances are stored as percentages only and no band is computed here: for example,
        /// Standard 100 with TollerancePlusPercent 5 does not set Maximum to 105, so the caller
        /// must do any such calculation.
        /// </summary>
        private decimal tollerancepluspercent;
        public decimal TollerancePlusPercent
        {
            get { return tollerancepluspercent; }
            set { tollerancepluspercent = value; }
        }

        private decimal tolleranceminuspercent;
        public decimal TolleranceMinusPercent
        {
            get { return tolleranceminuspercent; }
            set { tolleranceminuspercent = value; }
        }

        private string itemcode;
        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }

        private string itemname;
        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }

        /// <summary>
        /// Quantity is a double, unlike the decimal parameter values, so arithmetic mixing it with
        /// them needs an explicit conversion.
        /// </summary>
        private double quantity;
        public double Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }

        private string lotnumber;
        public string LotNumber
        {
            get { return lotnumber; }
            set { lotnumber = value; }
        }

        /// <summary>
        /// SlNo is an int here, while LoadPendingInDeliveryDTO in this namespace holds SlNo as a
        /// short.
        /// </summary>
        private int slno;
        public int SlNo
        {
            get { return slno; }
            set { slno = value; }
        }

        /// <summary>
        /// Input id, code and name form one triple with no consistency check among them.
        /// </summary>
        private int inputid;
        public int InputId
        {
            get { return inputid; }
            set { inputid = value; }
        }

        private string inputcode;

        public string InputCode
        {
            get { return inputcode; }
            set { inputcode = value; }
        }

        private string inputname;

        public string InputName
        {
            get { return inputname; }
            set { inputname = value; }
        }

        private string inspectionnumber;

        public string InspectionNumber
        {
            get { return inspectionnumber; }
            set { inspectionnumber = value; }
        }

        /// <summary>
        /// No initialiser, so InspectionDate reads DateTime.MinValue until set.
        /// </summary>
        private DateTime inspectiondate;

        public DateTime InspectionDate
        {
            get { return inspectiondate; }
            set { inspectiondate = value; }
        }
    }
}
